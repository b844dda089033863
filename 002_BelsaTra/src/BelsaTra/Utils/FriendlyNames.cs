/*
 * Holds a vendor name and a device name as two public string fields.
 */
using System;

namespace BelsaTra.Utils
    {
    class FriendlyNames
        {
        public String vendor;
        public String device;
        }
    }
