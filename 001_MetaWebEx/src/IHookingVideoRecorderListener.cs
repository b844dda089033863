using System;

namespace MetaWebEx
{
    public interface IHookingVideoRecorderListener : IServiceAbstraction
    {
        void OnVideoRecordingStarted(Int32 itemId);
        // Stop()'s OperationResult res parameter gives back:
        //   UserCanceled: if user canceled stop
        //   Error: temp $TEMP/mwe/<item_id>.mmf file is not found OR does not exist
        //   Ok: stopped process and recorded the item successfully
        //   Error: duration of the recorded temp $TEMP/mwe/<item_id>.mmf media file is 0 ms-s, so this is a bad recording
        //   Ok + Warning: recording stopped partly ok, and there was a problme with the muxer and writer filters as well
        //   Error + Other: recording was stopped partly ok (media file is physically available, non 0 valid duration), but it may
        //   have had sync errors
        void OnVideoRecordingStopped(Int32 itemId, String filePath, OperationResult res, Boolean timeLimitReached, Stats stats);
        void OnVideoRecordingProgress(Int32 itemId, Int64 recordedDuration);
        void OnVideoRecordingThumbnailProperties(Int32 itemId, ThumbnailProperties thumbnailProperties);
        void OnVideoRecordingThumbnail(Int32 itemId, Thumbnail thumbnail);
        void OnVideoRecordingCaptureStatus(Int32 itemId, VideoCaptureStatus videoCaptureStatus);
    }
}
