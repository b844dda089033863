/*
 * Decides whether the machine runs under Parallels from the WMI display configuration and caches
 * the answer twice: in a static field for the process and as a registry value under the current
 * user for later runs. isRunningInParallels checks the field, then the registry, then runs
 * detection, which a local machine registry flag can force to true. It also reads the CPU name
 * through WMI.
 */
using System;
using System.Management;
using Microsoft.Win32;
using BelsaTra.BaseServices.DebugUtils;

namespace BelsaTra.Utils
{
    public class MachineConfiguration
    {
        /// <summary>
        /// Null until the first isRunningInParallels call fills it.
        /// </summary>
        static private bool? runningInParallels = null;
        // to store the detected value
        static private string REG_KEY_CACHE = @"HKEY_CURRENT_USER\SOFTWARE\BelsaTra";
        static private string REG_VALUE_CACHE = "IsParallels";



        public static bool isRunningInParallels()
        {
            if (!runningInParallels.HasValue)
            {
                runningInParallels = isOnParallels();
            }
            return runningInParallels.Value;
        }

        private static bool isOnParallels()
        {
			bool? cachedValue = getCachedValue();
			if( cachedValue.HasValue )
			{
				return cachedValue.Value;
			}

			bool? result = detectParallels();
			if( result.HasValue )
			{
				cacheValue( result.Value );
			}
			// A failed query gives false for this process, but nothing is written, so the next
			// process detects again.
			return result ?? false;
        }

        // null when the query fails, so that nothing is cached and a later run detects again
        private static bool? detectParallels()
        {
            using (ScopedTraceNET trace = new ScopedTraceNET("MachineConfiguration.detectParallels"))
            {
				if( isFakeParallels() )
				{
					return true;
				}

                try
                {
                    string wmiQuery = "SELECT * FROM Win32_DisplayConfiguration";
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQuery))
                    using (ManagementObjectCollection results = searcher.Get())
                    foreach (ManagementObject item in results)
                    {
                        foreach (PropertyData p in item.Properties)
                        {
                            if (p.Name == "Description")
                            {
                                // The first Description found decides; a row without one moves on
                                // to the next row, and if no row has one the method returns false
                                // below.
                                return p.Value.ToString().Contains("Parallels");
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return null;
                }

                return false;
            }
        }

        private static void cacheValue( bool value )
        {
            try
            {
                // getCachedValue reads "1" as true and any other stored string as false.
                string strValue = value ? "1" : "0";
                Registry.SetValue(REG_KEY_CACHE, REG_VALUE_CACHE, strValue);
            }
            catch (Exception)
            {
            }
        }

		public static bool? getCachedValue()
		{
			string regVal = (string)Registry.GetValue(REG_KEY_CACHE, REG_VALUE_CACHE, null);
			// A missing value gives null, which makes isOnParallels run detection.
			return regVal != null ? ( regVal == "1" ): (bool?)null;
		}

        public static bool isFakeParallels()
        {
            // Only the presence of the value counts; its content is ignored.
            return null != Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\BelsaTra", "FakeParallels", null);
        }

		public static string getCpuName()
		{
			try
			{
				string wmiQuery = "SELECT * FROM Win32_processor";
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQuery))
				using (ManagementObjectCollection results = searcher.Get())
				foreach (ManagementBaseObject item in results)
				{
					// Only the first processor row is read; a failure or an empty result gives the
					// empty string below.
					return item["name"].ToString();
				}
			}
			catch (Exception)
			{
			}

			return "";
		}
    }
}
