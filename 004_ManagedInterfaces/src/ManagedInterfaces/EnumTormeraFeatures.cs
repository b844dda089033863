namespace ManagedInterfaces
{
  public enum EnumTormeraFeatures
  {
  }
}
