using System.Runtime.InteropServices;

namespace BelsaTra.Utils
{
    public static class Kernel32
    {
        [DllImport("kernel32.dll")]
        public static extern bool QueryPerformanceFrequency(out long frequency);

        [DllImport("kernel32.dll")]
        public static extern bool QueryPerformanceCounter(out long count);
    }
}
