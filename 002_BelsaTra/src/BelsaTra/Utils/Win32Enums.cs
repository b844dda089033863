namespace BelsaTra.Utils
{
    public static class Win32Enums
    {
        public enum GetAncestorFlags : uint
        {
            GetParent = 1,
            GetRoot = 2,
            GetRootOwner = 3
        }
    }
}
