/*
 * Opens the wish settings dialog, told whether the call came from the options.
 */
namespace ManagedInterfaces
{
  public interface IWishSettingsStarter
  {
    void ShowWishSettingsDialog(bool isOpenedFromOptions);
  }
}
