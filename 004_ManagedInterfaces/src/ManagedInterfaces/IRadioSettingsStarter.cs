/*
 * Single entry point whose implementer shows the radio settings dialog.
 */
namespace ManagedInterfaces
{
  public interface IRadioSettingsStarter
  {
    void ShowRadioSettingsDialog();
  }
}
