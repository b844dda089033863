/*
 * Creates performance counters from fixed counter names by translating them into the names used by
 * the system's display language. The constructor builds a name-to-index map once from the Perflib
 * registry key. CreatePerfCounter then localizes both the category and the counter name, through
 * that map and the PDH index lookup.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace Utils
{
    public class PerfCounterHelper
    {
        private string instanceName;
        /// <summary>
        /// Maps each counter name to its index, kept as text. A name listed twice keeps the later
        /// index.
        /// </summary>
        private Dictionary<string, string> name2idMap;

        public PerfCounterHelper(string instanceName)
        {
            this.instanceName = instanceName;

            name2idMap = new Dictionary<string, string>();
            RegistryKey localMachine = Registry.LocalMachine;
            using (RegistryKey perflib = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Perflib\009"))
            {
                string[] perfCounters = perflib.GetValue("Counter") as string[];
                // The Counter value alternates index and name entries. Stepping by two pairs them,
                // and i + 1 < Length drops a trailing entry that has no pair.
                for (int i = 0; i + 1 < perfCounters.Length; i += 2)
                {
                    string counterId = perfCounters[i];
                    string counterName = perfCounters[i + 1];
                    name2idMap[counterName] = counterId;
                }
            }

        }

        public PerformanceCounter CreatePerfCounter(string englishCategoryName, string englishName)
        {
            string categoryName = Localize(englishCategoryName);
            string name = Localize(englishName);

            // The final true opens the counter read-only. instanceName applies to every counter
            // this helper creates.
            return new PerformanceCounter(categoryName, name, instanceName, true);
        }

        private string Localize(string englishName)
        {
            // A name that is not in the map throws KeyNotFoundException from the dictionary
            // indexer.
            string counterId = name2idMap[englishName];
            uint localCounterId = uint.Parse(counterId);

            StringBuilder localizedPerfCounterName = new StringBuilder(1000);
            uint size = 1000;
            // A null machine name means the local computer. size passes the buffer capacity of
            // 1000 characters, and the name is read back from the builder.
            PdhLookupPerfNameByIndex(null, localCounterId, localizedPerfCounterName, ref size);
            return localizedPerfCounterName.ToString();
        }

        [DllImport("pdh.dll", EntryPoint = "PdhLookupPerfNameByIndex", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint PdhLookupPerfNameByIndex(string szMachineName, uint dwNameIndex, StringBuilder szNameBuffer, ref uint pcchNameBufferSize);
    }
}
