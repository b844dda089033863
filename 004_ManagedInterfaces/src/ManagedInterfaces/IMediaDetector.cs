using System;

namespace ManagedInterfaces
{
  // interface for device changed and utility functions for PortableMediaUnit
  public interface IMediaDetector
  {
    // called if a message DEVICECHANGE is received
    void deviceChanged(IntPtr wParam, IntPtr lParam);
    void addListener(IMediaDetectorListener listener);
    void removeListener(IMediaDetectorListener listener);
  }
}
