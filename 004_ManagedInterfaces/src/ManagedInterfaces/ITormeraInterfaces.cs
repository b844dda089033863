namespace ManagedInterfaces
{
  public interface ITormeraInterfaces
  {
  }
}
