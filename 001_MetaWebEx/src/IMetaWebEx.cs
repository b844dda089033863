using System;

namespace MetaWebEx
{
	public interface IMetaWebEx : IServiceAbstraction
	{
		//
		// available before init
		//

		void SetIdGenerator(IIdGenerator idGenerator); // must
		void SetConfig(IConfig config); // must
		void SetProxyRetriever(IProxyRetriever proxyRetriever); // must
		void SetTextProvider(ITextProvider textProvider); // must
		void SetTagsReaderFactory(ITagsReaderFactory tagsReaderFactory);
		void SetMediaFileFactory(IMediaFileFactory mediaFileFactory);
		void SetAppMainWnd(IntPtr appMainWnd);
		void SetAppName(string appName);
		void SetLicenseChecker(ILicenseChecker licenseChecker);
		void SetDownloader(IDownloader downloader);
		void SetDriverChecker(IDriverChecker driverChecker);

		void SetListener(IMetaWebExListener listener); // must

		//
		// available after init
		//

		SiteMetadata SiteMetadata { get; }

		IInternetAudioFeature InternetAudioFeature { get; }
		IInternetVideoFeature InternetVideoFeature { get; }
	    IStreamRecorderWithTaggingFeature StreamRecorderWithTaggingFeature { get; }
		IStreamRecorderContinuousFeature StreamRecorderContinuousFeature { get; }

		void Init();
		void Start();
		void Stop();
		void Destroy();

		void ClearCache();

        bool StartItem(Int32 id); // note, that the operation typically starts with a delay from this call
        bool StopItem(Int32 id); // it does not block, so only started - its successful operation should be communicated by the listener
        bool FinalizeItem(Int32 id); // depending on that if the item is stoppable or not, it fires either the OnNewItem or OnItemDestroyed
        void RemoveItem(Int32 id);

		void DownloadVideoLink(VideoLinkParams param);
	}
}
