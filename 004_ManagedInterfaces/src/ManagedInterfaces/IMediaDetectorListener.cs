namespace ManagedInterfaces
{
  public interface IMediaDetectorListener
  {
    // volumeName is used only to check for another unit with same name
    // volumeName will be the volume of mirror (it must be OTFXXXXXXX if is MBS mirror)
    void onMediaInserted(string driveLetter, string volumeName); // called for every media inserted in any drive even fixed
    void onMediaRemoved(string driveLetter); // called when a device is removed
  }
}
