/*
 * Single method asking an implementer to refresh its news URLs.
 */
namespace ManagedInterfaces
{
  public interface INewsRefresh
  {
    void RefreshNewsURLs();
  }
}
