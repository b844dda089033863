namespace ManagedInterfaces
{
  public interface ITormeraActionsMaster
  {
  }
}
