namespace Wishlist
{
  public interface ITrackNameNormalizer
  {
    // this interface method implements the algorithm of normalizing track titles
    string NormalizeTrackTitle(string artist, string title);
  }
}
