/*
 * Parameters for a video resizer, and the resizer contract itself, driven like the joiner:
 * initialize, start, poll, stop.
 */
using System;

namespace MetaWebEx
{
    public class VideoResizerParams
    {
        public string InputFilePath { get; set; }
        public int NewWidth { get; set; }
        public int NewHeight { get; set; }
        public bool KeepAspectRatio { get; set; }
        public string OutputFilePath { get; set; }
        public int DemoLimitationIntervalSeconds { get; set; }

        /// <summary>
        /// Defaults: 320 by 240 with aspect ratio kept and demo interval -1; both file paths stay
        /// null until set.
        /// </summary>
        public VideoResizerParams()
        {
            NewWidth = 320;
            NewHeight = 240;
            KeepAspectRatio = true;
            DemoLimitationIntervalSeconds = -1;
        }
    }

    public abstract class IVideoResizer : IClientAbstraction
    {
        public abstract Boolean Initialize(VideoResizerParams param);
        public abstract Boolean IsRunning();
        public abstract Boolean Start();
        /// <summary>
        /// Stop takes a flag telling whether the run was canceled.
        /// </summary>
        public abstract void Stop(Boolean wasCanceled);
    };
}
