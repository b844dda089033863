using System;

namespace MetaWebEx
{
    public abstract class IMetaWebExListener : IClientAbstraction
    {
        public class ItemRecordingFinishedParams
        {
            //RRNetCap: true, when download url wasn't found. false otherwise.
            //StreamRecorder: true, when download url wasn't found AND site needs url resolving. false otherwise.
            //VideoHooking: true, when download url wasn't found AND site needs url resolving. false otherwise.
            //Common: false, when itemrec was dropped.
            public bool UrlResolvingFailed { get; set; }
            //RRNetCap: url's duration in seconds - if defined, 0 otherwise.
            //StreamRecorder: always 0.
            //VideoHooking: always 0.
            //Common: -1, when itemrec was dropped.
            public long DurationSec { get; set; }
            //RRNetCap: download size limit reached?
            //StreamRecorder: always false.
            //VideoHooking: always false.
            public bool SizeLimitReached { get; set; }
            //RRNetCap: time limit ms reached?
            //StreamRecorder: durection limit ms reached?
            //VideoHooking: durection limit ms reached?
            public bool TimeLimitReached { get; set; }
        }

        public class ItemJoiningStartedParams
        {
            public string FilePath { get; set; }
            public string FileName { get; set; }
            public string Description { get; set; }
            public bool IsTagged { get; set; }
            public Tags Tags { get; set; }
            public long TotalDuration { get; set; }
        }

        public class ItemMetadataParams
        {
            public bool IsTagged { get; set; }
            public Tags Tags { get; set; }
            public string Description { get; set; }
            public string DomainName { get; set; }
        }

        public abstract void OnFeatureStateChanged(Feature feature, FeatureState state); // fires as soon as feature finishes it's operation or according to FeatureState

        public abstract void OnNewItem(Int32 id, Item mweItem, Stats stats); // fires when item is added to itemmanager
        public abstract void OnItemDropped(Int32 id, Boolean isStopOnlyDrop); // fires in case of error in mwe - item should be removed from item manager
        public abstract void OnItemDestroyed(Int32 id); // fires when item is removed from item manager
        // fires when item is "officially" stopped (either by manual manipulation of the current item, or when fires DialogClosed event when RR with 'stop record' option is closed)
        // item might not be "finished" (this is where OnItemRecordingFinished event fires)
        // (for example Direct-X recording session: Start -> SetTag -> Stop -> FinishRecordingItem -> user specifies media file -> JoinItem)
        // note, that this event fires together w/ OnItemRecordingProcessStopped event with the parameters included
        public abstract void OnItemRecordingFinished(Int32 id, OperationResult result, Boolean dropItem, Stats stats, ItemRecordingFinishedParams param);
        public abstract void OnItemRecordingStarted(Int32 id);
        public abstract void OnItemRecordingProgress_Size(Int32 id, Int64 bytesDownloaded);
        public abstract void OnItemRecordingProgress_Time(Int32 id, Int64 elapsedSeconds);
        public abstract void OnItemRecordingVideoStatus(Int32 id, VideoCaptureStatus videoCaptureStatus);
        public abstract void OnItemRecordingVideoFpsChanged(Int32 id, Double fps, Double var);

        public abstract void OnItemJoiningStarted(Int32 id, ItemJoiningStartedParams param);	// item toolbar button should start spinning
        public abstract void OnItemJoiningEnded(Int32 id, OperationResult result, Int64 joinedDuration); // item toolbar button should stop spinning

        public abstract void OnItemMetadata(Int32 id, ItemMetadataParams param); // mde modes can set these fields after item is recorded
        public abstract void OnItemThumbnailProperties(Int32 id, ThumbnailProperties thumbnailProperties); // thumbnail image properties ... must be followed by OnItemThumbnail
        public abstract void OnItemThumbnail(Int32 id, Thumbnail thumbnail); // thumbnail buffer should be filled

        public abstract void OnItemHasSplitCandidate(Int32 id, Boolean hasSplitCandidate);

        public abstract Boolean CanOverwriteItemMetadata(Int32 id); // Decides if regular metadata filling logic (MWE defined) should be ignored or not for that specific item, and use the itemrecplugin's metadata capabilities instead
    }
}
