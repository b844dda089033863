namespace ManagedInterfaces.VolumeTranslation
{
  public class VolumeStatusMessage
  {
  }
}
