using System;

namespace MetaWebEx
{
	public class VideoHookStreamDesc
	{
		public VideoHookStreamDesc()
		{
			Format = new VideoFrameDesc();
			HWnd = IntPtr.Zero;
		}

        public VideoFrameDesc Format { get; set; }

		// window handle from where we were able to acquire the original, window-relative and overlapped frame size
		public IntPtr HWnd { get; set; }
        public int OriginalWidth { get; set; }
        public int OriginalHeight { get; set; }
        public bool OriginalWidthHeightCanBeExtractedFromWindow { get; set; }
	}
}
