/*
 * Bundles the settings for opening the licence edit dialog. showModal and exitsTormera default to
 * true, and every other field stays null unless set.
 */
using System;

namespace ManagedInterfaces
{
    public class LicenseEditDialogParams
    {
        public ILicenseManager licenseManager;
        public String captionOverride;
        public String contentOveride;
        public object dialogAPIPosistioningData;

        public System.Action actionAfterDialogClosing;

        public ICommonConfig commonConfig;

        public bool showModal = true;
        public bool exitsTormera = true;
    }
}
