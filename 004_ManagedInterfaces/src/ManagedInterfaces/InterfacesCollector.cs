/*
 * Receives the program's service implementations one setter at a time: kernel, post-processing,
 * capture, music organizer, wishlist logic, feature validation, licensing, login, media detection,
 * converter track adding and service, search-result download and stream joining. The interface
 * fixes no order of calls, and each setter takes a single service reference.
 */
namespace ManagedInterfaces
{
  using CaptureCore;
  using PostProcessing;
  using Wishlist;
  using Converter;
  using MetaWebEx;

  public interface InterfacesCollector
  {
    void setTormeraKernel(ITormeraKernel kernel);
    void setPostProcessing(PostProcessing.IPostProcessing postProcessing);
    void setCaptureCoreManaged(ICaptureCoreManaged captureCoreManaged);
    void setMusicOrganizerManaged(IMusicOrganizerManaged mobl);
    void setWishlistBussinessLogic(WishlistBusinessLogicInterface wishlistBussinessLogic);
    void setFeaturesValidator(IFeaturesValidator featuresValidator);
    void setLicenseManager(ILicenseManager lm);
    void setTormeraLogin(ITormeraLogin al);
    void setMediaDetector(IMediaDetector mediaDetector);
    void setConverterTrackCollectionAdder(IConverterTrackCollectionAdder trackCollectionAdder);
    void setConverterService(IConverterService converterService);
    void setSearchResultDownloader(ISearchResultDownloader srd);
    void setAdaptiveStreamingJoiner(IAdaptiveStreamingJoiner value);
  };
}
