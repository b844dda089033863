namespace BelsaTra.BaseServicesNet
{
    /// <summary>
    /// Which part of a key's registry location GetRegRegPathForUnitTests returns.
    /// </summary>
    public enum unittestRegPath
    {
        pathValue,
        pathKeyWithRoot,
        pathWithoutRoot
    }
}
