namespace ManagedInterfaces
{
  using SolneTor;

  public interface ISearchResultDownloader
  {
    // returns final state of item
    ManagedSolneTorState start_Download(string resultXml, ref bool showLicenseDialog);
  }
}
