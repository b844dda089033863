/*
 * Watches a registry key, given with its root as in HKEY_CURRENT_USER\Software\..., and raises
 * RegChanged when what RegChangeNotifyFilter names changes under it: its values (Value) or its
 * subkeys (Key), over the whole subtree. It compares snapshots taken through
 * Microsoft.Win32.Registry at a short interval, which works where the native change notification
 * does not exist.
 */
using System;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace Utils
{
    public class RegistryMonitor
    {
        private const int PollIntervalMs = 200;

        private readonly object sync = new object();
        private readonly RegistryKey root;
        private readonly string subKey;
        private Thread thread;
        private ManualResetEvent stopEvent;

        public string Identifier { get; set; }
        public RegChangeNotifyFilter RegChangeNotifyFilter { get; set; }
        public event EventHandler RegChanged;

        public RegistryMonitor(string name)
        {
            int separator = name.IndexOf('\\');
            string rootName = separator < 0 ? name : name.Substring(0, separator);
            subKey = separator < 0 ? "" : name.Substring(separator + 1);
            switch (rootName.ToUpperInvariant())
            {
                case "HKEY_CLASSES_ROOT": root = Registry.ClassesRoot; break;
                case "HKEY_CURRENT_USER": root = Registry.CurrentUser; break;
                case "HKEY_LOCAL_MACHINE": root = Registry.LocalMachine; break;
                case "HKEY_USERS": root = Registry.Users; break;
                case "HKEY_CURRENT_CONFIG": root = Registry.CurrentConfig; break;
                default: throw new ArgumentException("Invalid registry root in key " + name);
            }
            RegChangeNotifyFilter = RegChangeNotifyFilter.Key | RegChangeNotifyFilter.Attribute | RegChangeNotifyFilter.Value | RegChangeNotifyFilter.Security;
        }

        public void Start()
        {
            lock (sync)
            {
                if (thread != null)
                    return;
                ManualResetEvent stop = stopEvent = new ManualResetEvent(false);
                string first = Snapshot();
                thread = new Thread(() => Watch(stop, first)) { IsBackground = true, Name = "RegistryMonitor " + subKey };
                thread.Start();
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                if (thread == null)
                    return;
                stopEvent.Set();
                thread = null;
            }
        }

        private void Watch(ManualResetEvent stop, string last)
        {
            while (!stop.WaitOne(PollIntervalMs))
            {
                string now = Snapshot();
                if (now == last)
                    continue;
                last = now;
                var handler = RegChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        private string Snapshot()
        {
            var snapshot = new StringBuilder();
            try
            {
                using (RegistryKey key = root.OpenSubKey(subKey))
                {
                    AppendKey(key, snapshot);
                }
            }
            catch (Exception)
            {
                // a key that can't be read counts as absent
            }
            return snapshot.ToString();
        }

        private void AppendKey(RegistryKey key, StringBuilder snapshot)
        {
            if (key == null)
                return;
            if ((RegChangeNotifyFilter & RegChangeNotifyFilter.Value) != 0)
            {
                foreach (string valueName in key.GetValueNames())
                    snapshot.Append(valueName).Append('=').Append(key.GetValue(valueName)).Append('\0');
            }
            foreach (string subKeyName in key.GetSubKeyNames())
            {
                if ((RegChangeNotifyFilter & RegChangeNotifyFilter.Key) != 0)
                    snapshot.Append('[').Append(subKeyName).Append(']');
                using (RegistryKey child = key.OpenSubKey(subKeyName))
                {
                    AppendKey(child, snapshot);
                }
            }
        }
    }
}
