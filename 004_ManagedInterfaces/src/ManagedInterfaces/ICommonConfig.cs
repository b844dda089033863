namespace ManagedInterfaces
{
  public interface ICommonConfig
  {
  }
}
