using System.Collections.Generic;

namespace Wishlist
{
  using ManagedInterfaces;

  public interface IWishesTabBusinessLogic
  {
    // Returns the Tormera Interface for getting the correct ristbrowser.
    ITormeraInterfaces getTormeraInterfaces();

    // returns the wishes datamodel to be bound to the ListView.
    object getDataModel();

    // Sets the artist browser opener which should be used for opening the right artist browser.
    void setArtistBrowserOpener(IArtistBrowserOpener artistBrowserOpener);

    // event handlers - middleman calls 

    // handler for Activate button's click event
    void OnActivateClicked();
    void OnUpdateOwnTracksClicked();
    void OpenCommunityUrl();
    void UploadCurrentWishlistToCommunity();
    void AutoGenerateWishes();
    void UseDropedFile(string path);
    void onButtonAddWishes();
    void addWishesToWishlist(WishlistItem wishlistItem, IEnumerable<Wishlist.BaseWish> wishes);
    void SearchForSimilarArtists(string artist);
    void deleteSelectedWishes();
    void deleteAllWishes();
    void saveSelectedWishes();
    void saveAllWishes();
    void getPluginsNumber(out int allPlugins, out int checkedPlugins);
    void selectAllPlugins();

    // event handlers for related wishlists
    void switchToWishlist(WishlistItem item);
    void createAndSelectNewWishlist(string dialogCaption);
    void renameWishlist(WishlistItem wishlist, string dialogCaption);
    void saveWishlistAs(WishlistItem wishlist);
    void deleteWishlist(WishlistItem wishlist);
    void openWishlistFromFile();
    object getWishlistJobLimitsDataModel();
  }
}
