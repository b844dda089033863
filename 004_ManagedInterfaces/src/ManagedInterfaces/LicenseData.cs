/*
 * Pairs a licence display text with its ID, which starts at 0.
 */
namespace ManagedInterfaces
{
    public class LicenseData
    {
        public LicenseData() { licenseId = 0; }

        public string displayString;
        public int    licenseId;
    }
}
