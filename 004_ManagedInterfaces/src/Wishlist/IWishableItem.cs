namespace Wishlist
{
  // wrapper interface for objects which have to have the possibility to join them to Wishes functionality
  public interface IWishableItem
  {
    // read wished status
    bool isWished();

    // set wished status should not be called on the managed side
    // when the session is Recording until it will be switched to browsing
    void setWished(bool wished);

    // retrieves the wish as WishItem involved in this interface object
    // should return NULL if isWished() == false
    BaseWish getWishItem();
  }
}
