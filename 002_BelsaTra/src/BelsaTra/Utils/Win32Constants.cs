namespace BelsaTra.Utils
{
    public static class Win32Constants
    {
        public const uint MONITOR_DEFAULTTONEAREST = 0x00000002;
    }
}
