/*
 * Public fields describing one licence; nothing here sets or checks them.
 */
namespace ManagedInterfaces
{
    public class LicenseDetailedInfo
    {
        public int    productid;
        public int    regtype;
        public string license;
        public int    serial;
        public string licensedversion;
    }
}
