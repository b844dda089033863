/*
 * Receives audio data per stream id as a native pointer, a size and a timestamp.
 */
using System;

namespace MetaWebEx
{
    public abstract class IAudioHookDataCallback : IClientAbstraction
    {
        public abstract void OnAudioStreamData(Int32 id, IntPtr pData, Int32 dwSize, double timestamp);
    }
}
