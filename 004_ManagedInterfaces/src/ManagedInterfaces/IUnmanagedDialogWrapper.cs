/*
 * Creates a dialog under a parent window handle, returning its own handle, and later destroys it.
 */
using System;

namespace ManagedInterfaces
{
  public interface IUnmanagedDialogWrapper
  {
    IntPtr createDialog(IntPtr hwnd);
    void destroyDialog();
  }
}
