/*
 * Creates equalizers for a sample rate, releases them again, and can hand a native buffer to an
 * external player.
 */
using System;

namespace MetaWebEx
{
    public abstract class IEqualizersManager : IClientAbstraction
    {
        public abstract IBand10EQStereoInt16 CreateIBand10EQStereoInt16(double samplesPerSec);
        /// <summary>
        /// Pass back each equalizer obtained from the create call above.
        /// </summary>
        public abstract void ReleaseIBand10EQStereoInt16(IBand10EQStereoInt16 pEqualizer);
        public abstract bool PlayWithExternalPlayer(IntPtr pData, int dwLen);
    }
}
