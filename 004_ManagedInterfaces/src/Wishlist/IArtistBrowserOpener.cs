namespace Wishlist
{
  // this interface is the one which knows how to open ArtistBrowser 
  // we need to pass it to the data model used in Wishlist browser to pass the message when function is called by this interface
  
  public interface IArtistBrowserOpener
  {
    void openArtistBrowser(string artistName);
  }
}
