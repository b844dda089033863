/*
 * Contract for injecting an audio hook into a process by name, ejecting it again, and driving
 * capture of each stream by integer id.
 */
using System;

namespace MetaWebEx
{
    public interface IAudioHook : IServiceAbstraction
    {
        Boolean Inject(string processName);
        Boolean Eject();
        Boolean IsInjected();

        /// <summary>
        /// Lifecycle callbacks and raw data callbacks are registered and removed separately.
        /// </summary>
        void AddCallback(IAudioHookCallback callback);
        void RemoveCallback(IAudioHookCallback callback);

        void AddDataCallback(IAudioHookDataCallback dataCallback);
        void RemoveDataCallback(IAudioHookDataCallback dataCallback);

        Boolean PrepareStream(Int32 id);
        Boolean UnprepareStream(Int32 id);
        Boolean StartStream(Int32 id);
        Boolean StopStream(Int32 id);
        /// <summary>
        /// Writes the stream's description into the caller's ref argument.
        /// </summary>
        Boolean GetStreamDesc(Int32 id, ref AudioHookStreamDesc audioDesc);
    }
}
