namespace PostProcessing
{
  using System;

  // adapted from ManagedInterfaces.PodcastItemData which remains used within CaptureCoreManaged and Converter
  // PostProcessing::IPostProcessing::AddPodcastItem(..) is to be called from NMA and will get converted to this interface
  
  // stuff comes via extension methods in PodcastManaged
  public interface IPodcastItem4PPQ
  {
    string getEpisodeUID();

    string getDescription();
    bool recordAsAudio();

    // used in managedPODM_dropOnPPQ_ignoringPPQ to make Downloader (eDownloaderApp) think it starts download, though here it came from rippingSource directly
    void setDownloadUrl(string url);
  }
}
