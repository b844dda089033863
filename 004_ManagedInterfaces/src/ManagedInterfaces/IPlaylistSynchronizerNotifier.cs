/*
 * Callbacks telling a listener that the playlist sync account changed or that a refresh is needed.
 */
namespace ManagedInterfaces
{
  public interface IPlaylistSynchronizerNotifier
  {
    void playlistSynchronizerAccountChanged();
    void playlistSynchronizerRefresh();
  }
}
