using System;
using System.Runtime.InteropServices;

namespace BelsaTra.Utils
{
    public static class User32
    {
        [DllImport("user32.dll")]
        public static extern IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetMonitorInfo(IntPtr hMonitor, ref Win32Structures.MONITORINFO lpmi);

        [DllImport("user32.dll")]
        public static extern bool FlashWindow(IntPtr hwnd, bool bInvert);

        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out Win32Structures.POINT lpPoint);

        [DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(Win32Structures.POINT point);

        [DllImport("user32.dll")]
        public static extern IntPtr GetAncestor(IntPtr hwnd, Win32Enums.GetAncestorFlags flags);
    }
}
