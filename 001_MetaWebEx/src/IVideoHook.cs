/*
 * Video counterpart of the audio hook: inject into a process with a frame rate and site hint key,
 * then prepare, start, stop and describe each stream by id.
 */
using System;

namespace MetaWebEx
{
    public interface IVideoHook : IServiceAbstraction
    {
        Boolean Inject(string processName, double frameRate, String siteHintSourceKey);
        Boolean Eject();
        Boolean IsInjected();

        /// <summary>
        /// Lifecycle callbacks and per-frame data callbacks are registered separately.
        /// </summary>
        void AddCallback(IVideoHookCallback callback);
        void RemoveCallback(IVideoHookCallback callback);

        void AddDataCallback(IVideoHookDataCallback dataCallback);
        void RemoveDataCallback(IVideoHookDataCallback dataCallback);

        /// <summary>
        /// The frame rate is given again for each stream when preparing it.
        /// </summary>
        Boolean PrepareStream(Int32 id, double frameRate);
        Boolean UnprepareStream(Int32 id);
        Boolean StartStream(Int32 id);
        Boolean StopStream(Int32 id);
        Boolean GetStreamDesc(Int32 id, ref VideoHookStreamDesc videoDesc);
    }
}
