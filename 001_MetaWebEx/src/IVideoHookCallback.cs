/*
 * Notified when a hooked video stream with a given id is created or destroyed.
 */
using System;

namespace MetaWebEx
{
    public abstract class IVideoHookCallback : IClientAbstraction
    {
        public abstract void OnVideoStreamCreated(Int32 id, VideoHookStreamDesc videoDesc);
        public abstract void OnVideoStreamDestroyed(Int32 id);
    }
}
