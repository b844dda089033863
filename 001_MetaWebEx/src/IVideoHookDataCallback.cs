/*
 * Asked per stream whether frame data is needed, and receives each frame with its timestamp.
 */
using System;

namespace MetaWebEx
{
    public abstract class IVideoHookDataCallback : IClientAbstraction
    {
        public abstract Boolean NeedsVideoStremData(Int32 id);
        public abstract void OnVideoStreamData(Int32 id, IntPtr lpFrame, double timeStamp);
    }
}
