/*
 * Wishlist operations: add or remove wishes on the current list, fetch wished artists, albums and
 * tracks separately, and test one item.
 */
using System.Collections.Generic;

namespace Wishlist
{
  public interface WishlistBusinessLogicInterface
  {
    void addWishesToCurrentWishlist(IEnumerable<BaseWish> wishes);
    void removeWishesFromCurrentWishlist(IEnumerable<BaseWish> wishes);
    IList<BaseWish> RetrieveWishedArtists();
    IList<BaseWish> RetrieveWishedAlbums();
    IList<BaseWish> RetrieveWishedTracks();
    bool isItemWished(BaseWish item);
  }
}
