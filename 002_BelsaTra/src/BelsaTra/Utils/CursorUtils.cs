using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.IO;

namespace BelsaTra.Utils
{
    /// <summary>
    /// Utility class for custom runtime cursors initialization and setting
    /// </summary>
    public class CursorUtils
    {
        /// <summary>
        /// Initialize cursor with file name
        /// </summary>
        /// <param name="cursorType">Cursor type for Resources dictionary</param>
        /// <param name="fileName">File name in app.exe directory</param>
        private static void InitCursor(RSCursors cursorType, string fileName)
        {
            try
            {
                string cursorFilePath = Path.Combine(GenUtils.GetAppDir(), fileName);
                if (File.Exists(cursorFilePath))
                {
                    Application.Current.Resources[cursorType.ToString()] = new Cursor(cursorFilePath);
                }
            }
            catch (Exception)
            {
            }
        }//InitCursor()

        /// <summary>
        /// Initialize drag cursors
        /// </summary>
        public static void InitDragCursors()
        {
            InitCursor(RSCursors.CursorDrag, "drag32.cur");
            InitCursor(RSCursors.CursorForbidden, "no32.cur");
        }//InitDragCursors()

        /// <summary>
        /// Setting custom runtime cursor has much longer effect then XAML Style setter, this method changes
        /// cursor on the fly
        /// </summary>
        /// <param name="element">Element to set cursor on</param>
        /// <param name="cursorType">Custom cursor type</param>
        public static void ChangeCursor(FrameworkElement element, RSCursors cursorType)
        {
            // Check if it present
            if (Application.Current.Resources.Contains(cursorType.ToString()))
            {
                element.Cursor = (Cursor)Application.Current.Resources[cursorType.ToString()];
            }
        }//ChangeCursor()

    }//CursorUtils
}
