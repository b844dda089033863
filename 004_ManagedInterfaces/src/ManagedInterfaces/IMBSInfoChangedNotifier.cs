/*
 * Callback receiving a device name and a string describing what changed on it.
 */
namespace ManagedInterfaces
{
  public interface IMBSInfoChangedNotifier
  {
    void mbsInfoChanged(string device, string changes);
  }
}
