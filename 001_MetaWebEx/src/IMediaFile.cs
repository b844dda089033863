using System;

namespace MetaWebEx
{
	public abstract class IMediaFile : IClientAbstraction
	{
        public abstract Boolean IsValid();
		public abstract Boolean IsProtected();

		// returns duration (in milliseconds, -1 if encrypted or undefined).
		public abstract long GetDuration();

		// returns true whenever file does not has video, regardless of protection or validity
		public abstract Boolean IsAudioBook();

		// returns true whenever file has video, regardless of protection or validity
		public abstract Boolean HasVideo();

		public abstract Boolean GetVideoSize(ref Int32 width, ref Int32 height);
        public abstract Boolean GetVideoFrameRate(ref double frameRate);
        public abstract Boolean GetVideoBitrate(ref UInt32 videoBitrate);
        public abstract Boolean GetAudioBitrate(ref UInt32 audioBitrate);
        public abstract Boolean IsAudioVBR();
        public abstract Boolean IsVideoVBR();

        public abstract String GetFileName();
        public abstract String GetFileExtension();
        public abstract String GetFilePath();

        public abstract Boolean FileExists();
    }
}
