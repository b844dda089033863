/*
 * Notified when a hooked audio stream with a given id is created or destroyed.
 */
using System;

namespace MetaWebEx
{
    public abstract class IAudioHookCallback : IClientAbstraction
    {
        public abstract void OnAudioStreamCreated(Int32 id, AudioHookStreamDesc audioDesc);
        public abstract void OnAudioStreamDestroyed(Int32 id);
    }
}
