using System;
using System.Collections.Generic;

namespace MetaWebEx
{
	public abstract class IDownloader : IClientAbstraction
	{
		public class StartParams
		{
			public StartParams()
			{
				AlternativeQualityFormatNumber = -1;
				AlternativeQualityFormatList = new List<AlternativeQualityFormat>();
				DownloadSizeLimit = -1;
			}

			public String Url { get; set; }
			public String UrlExtraData { get; set; }
			public bool UrlNeedsResolving { get; set; }
			public String RRPartsFilePath { get; set; }

			[Obsolete("AlternativeQualityFormatNumber is deprecated, please use AlternativeQualityFormatList instead.")]
			public Int32 AlternativeQualityFormatNumber { get; set; }

			// to specify the alternative quality format number, first choice alternative quality format numbers should be added first
			// so e.g. to specify a quality for Youtube, which is able to record mp4 AudioVideo mode and wmv mode, the first choice should be added first
			// which is the mp4 AudioVideo format (music sites will ignore this setting)
			public List<AlternativeQualityFormat> AlternativeQualityFormatList { get; set; }

			public String FilePath { get; set; }
			public ProxySettings ProxySettings { get; set; }

			// if the download size limit in bytes is reached, the download job finishes with OperationResultOk,
			// so the user can still work with downloaded parts
			public long DownloadSizeLimit { get; set; }
		}

		public abstract void SetListener(IDownloaderListener listener);
		public abstract Boolean Start(Int32 itemId, StartParams param);
		public abstract void Stop(Int32 itemId);
		public abstract void Abort(Int32 itemId); // for least TBF scan troubles (hv doesn't eject player in case of video)
	}
}
