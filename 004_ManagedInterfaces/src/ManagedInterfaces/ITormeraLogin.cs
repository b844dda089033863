namespace ManagedInterfaces
{
  public interface ITormeraLogin
  {
  }
}
