namespace ManagedInterfaces
{
  public interface IArtistTrackInMO
  {
  }
}
