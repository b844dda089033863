using System;
using System.Collections.Generic;

namespace MetaWebEx
{
	public class VideoLinkParams
	{
		public String Url { get; set; }

		public Int32 AlternativeQualityFormatNumber { get; set; }

		// to specify the alternative quality format number, first choice alternative quality format numbers should be added first
		// so e.g. to specify a quality for Youtube, which is able to record mp4 AudioVideo mode and wmv mode, the first choice should be added first
		// which is the mp4 AudioVideo format (music sites will ignore this setting)
		public List<AlternativeQualityFormat> AlternativeQualityFormatList { get; protected set; }

        public Boolean AsAudio { get; set; }

		public VideoLinkParams()
		{
			AlternativeQualityFormatNumber = -1;
			AlternativeQualityFormatList = new List<AlternativeQualityFormat>();
            AsAudio = false;
		}
	}
}
