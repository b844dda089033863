namespace ManagedInterfaces
{
  public interface ITormeraNotifierListener
  {
  }
}
