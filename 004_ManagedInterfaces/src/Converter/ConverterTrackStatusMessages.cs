/*
 * Declares helpers that turn time strings and seconds into display text, the fixed status messages
 * a track can show, and the event sources that report each track's conversion and preview
 * progress. Progress events carry total and current seconds, which the formatter can turn into
 * percent or time strings.
 */
using System;
using ManagedInterfaces.VolumeTranslation;

namespace Converter
{
    public interface IConverterTrackProgressFormatter
    {
        uint TimeToSeconds(string timeSpan);
        /// <summary>
        /// hundredPercent defaults to true, and that default is built into each call site. For
        /// example, 45 and 180 give the percent string for 25.
        /// </summary>
        String SecondsToPercentString(uint numerator, uint total, bool hundredPercent = true);
        String SecondsToTimeString(uint currentSeconds);
    }

    public interface IConverterTrackStatusMessages
    {
        VolumeStatusMessage LOADING_TRACK { get;}
        VolumeStatusMessage WAITING_IN_QUEUE { get;}
        VolumeStatusMessage GETTING_CD_INFO { get;}
        VolumeStatusMessage ASSEMBLING_TRACK { get;}
        /// <summary>
        /// The name ends in overall_percent, so the message is used with a percentage value.
        /// </summary>
        VolumeStatusMessage CONVERTING_TRACK_overall_percent { get;}
    }

    public interface IConverterTrackConversionProgress
    {
        event TrackStatusSetDelegate TrackStatusSet;
        event TrackStatusResetDelegate TrackStatusReset;

        event TrackSetVideoWindowRectDelegate TrackSetVideoWindowRect;

        event TrackProgressBeginDelegate TrackProgressBegin;
        event TrackProgressUpdateDelegate TrackProgressUpdate;
        event TrackProgressEndDelegate TrackProgressEnd;

        event TrackAssemblingProgressBeginDelegate TrackAssemblingProgressBegin;
        event TrackAssemblingProgressUpdateDelegate TrackAssemblingProgressUpdate;
        event TrackAssemblingProgressEndDelegate TrackAssemblingProgressEnd;
    }

    public interface IConverterTrackConversionPreview
    {
        event TrackPreviewBeginDelegate TrackPreviewBegin;
        event TrackPreviewEndDelegate TrackPreviewEnd;
        event TrackPreviewVideoCaptureStatusUpdateDelegate TrackPreviewVideoCaptureStatusUpdate;

        event TrackAssemblingPreviewBeginDelegate TrackAssemblingPreviewBegin;
        event TrackAssemblingPreviewEndDelegate TrackAssemblingPreviewEnd;

        event TrackFramePreviewPropertiesDelegate TrackFramePreviewProperties;
        event TrackVideoFramePreviewDelegate TrackVideoFramePreview;
    }
}
