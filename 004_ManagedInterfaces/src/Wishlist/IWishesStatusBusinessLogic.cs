/*
 * Receives music finder status: state with station count, found tracks, activation and updates.
 */
namespace Wishlist
{
  public interface IWishesStatusBusinessLogic
  {
    void SetMusicFinderStatus(int state, int nStationsCount);
    void FoundTrack();
    void SetMusicFinderActivate(bool bActive);
    void Update();
  }
}
