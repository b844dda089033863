/*
 * Counters and rates describing video capture for an item, passed through the recording video
 * status callbacks.
 */
using System;

namespace MetaWebEx
{
    public class VideoCaptureStatus
    {
        public double VideoFrameDurationSec { get; set; }
        /// <summary>
        /// Frame counts from the capturer stage: captured, missed, inserted, dropped and
        /// reconstructed.
        /// </summary>
        public Int64 CapturedVideoFrames_byCapturer { get; set; }
        public Int64 MissedVideoFrames_byCapturer { get; set; }
        public Int64 InsertedVideoFrames_byCapturer { get; set; }
        public Int64 DroppedVideoFrames_byCapturer { get; set; }
        public Int64 ReconstructedVideoFrames_byCapturer { get; set; }
        public double ReconstructedVideoFrameDurationMSec { get; set; }
        public double OverallCapturedVideoFrameRate_byCapturer { get; set; }
        public double CurrentCapturedVideoFrameRate_byCapturer { get; set; }
        /// <summary>
        /// Buffer pool totals, free buffers, overflow count and frames dropped by overflow.
        /// </summary>
        public Int32 AllVideoBuffers { get; set; }
        public Int32 FreeVideoBuffers { get; set; }
        public Int32 VideoBufferOverflowCount { get; set; }
        public Int64 DroppedVideoFrames_byVideoBufferOverflow { get; set; }
        /// <summary>
        /// Quality figures for the current moment and for the whole run.
        /// </summary>
        public double CurrentQuality { get; set; }
        public double TotalQuality { get; set; }
        /// <summary>
        /// Encoder stage counts, then the dropped-plus-inserted seconds and current rate attributed
        /// to the encoder.
        /// </summary>
        public Int64 DroppedVideoFrames_byEncoder { get; set; }
        public Int64 InsertedVideoFrames_byEncoder { get; set; }
        public double OverallDroppedAndInsertedVideoFrameSec_byEncoder { get; set; }
        public double CurrentDroppedAndInsertedVideoFrameRate_byEncoder { get; set; }
    };
}
