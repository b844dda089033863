/*
 * Processes a native sample buffer of given length; created and released through
 * IEqualizersManager.
 */
using System;

namespace MetaWebEx
{
    public abstract class IBand10EQStereoInt16 : IClientAbstraction
    {
        public abstract void Process(IntPtr pData, int dwLen);
    }
}
