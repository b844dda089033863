/*
 * Answers license questions: fingerprint permission, key and activation, and per-item limits;
 * changes are pushed to a listener.
 */
using System;

namespace MetaWebEx
{
    public abstract class ILicenseChecker : IClientAbstraction
    {
        public abstract void SetListener(ILicenseCheckerListener listener);
        public abstract Boolean IsFingerprintServiceAllowed();
        public abstract String GetFingerprintServiceKey();
        public abstract Boolean ActivateFingerprintService(FingerprintService fingerprintService);
        /// <summary>
        /// Returns an ItemLimits; its defaults are allowed, both limits -1 and neither reached.
        /// </summary>
        public abstract ItemLimits GetItemLimits(Item item);
    }
}
