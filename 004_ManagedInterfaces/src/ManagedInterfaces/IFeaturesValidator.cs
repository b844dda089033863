namespace ManagedInterfaces
{
  public interface IFeaturesValidator
  {
  }
}
