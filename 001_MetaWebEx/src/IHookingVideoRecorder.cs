/*
 * Records a hooked video stream and audio stream pair for an item, reporting its events to one
 * listener.
 */
using System;

namespace MetaWebEx
{
    public abstract class IHookingVideoRecorder : IClientAbstraction
    {
        public abstract void SetListener(IHookingVideoRecorderListener listener);
        /// <summary>
        /// Fake frame width and height travel with their flag; the time limit is passed in as well.
        /// </summary>
        public abstract Boolean Start(Int32 itemId, UInt32 videoStreamId, UInt32 audioStreamId, Boolean useFakeOriginalFrameSize, Int32 fakeOriginalFrameWidth, Int32 fakeOriginalFrameHeight, Int32 timeLimit);
        /// <summary>
        /// One Stop overload targets a single item id; the one below takes no id.
        /// </summary>
        public abstract Boolean Stop(Int32 itemId, Boolean cancel);
        public abstract void Stop(Boolean cancel);
    }
}
