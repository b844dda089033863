/*
 * Keeps typed configuration values (string, int, double, bool) in memory, each registered with a
 * default whose type then fixes how the key is parsed and checked. A key is a dot path: its first
 * segment picks a base location (USER, MACHINE or GLOBAL), its middle segments become subkeys, and
 * its last segment is the value name. Init must run first, to set those bases and to switch to an
 * ini file when a marker file is present. Register then overlays stored values on the defaults.
 * Set writes values back and raises Changed, and in registry mode monitors re-read external
 * changes and raise Changed too.
 */
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using log4net;
using System.Runtime.InteropServices;
using System.IO;

namespace BelsaTra.BaseServicesNet
{
    internal class ConfigImpl : IConfig
    {
        private static readonly ILog log = LogManager.GetLogger("CsConfig");
        /// <summary>
        /// When this file sits beside the executing assembly, Init switches all reads and writes to
        /// the ini file named below instead of the registry.
        /// </summary>
        internal static String iniMarkerFile = "OnUSB.cfg";
        internal static String iniFileShortName = "RSConfig.ini";

        private bool isConfigOnIniFile = false;
        #region Dll imports
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defaultVal, StringBuilder retVal, int bufferSize, string filePath);
        #endregion

        /// <summary>
        /// With useRegistry false, every stored-value read returns null and writes and monitors are
        /// skipped, so only defaults and Set values live in memory. Calling Init again drops all
        /// registered values and monitors, so keys must be registered afresh.
        /// </summary>
        public void Init(String registryCompanyName, String generationName, bool useRegistry)
        {
            this.useRegistry = useRegistry;
            m_values.Clear();
            ClearRegMonitors();

            // With company C and generation G, m_strUser becomes HKEY_CURRENT_USER\Software\C\G,
            // while m_strGlobal becomes HKEY_LOCAL_MACHINE\SOFTWARE\C\RSconfig, which does not
            // depend on the generation.
            var appName = registryCompanyName + @"\" + generationName;
            m_strMachine = @"HKEY_LOCAL_MACHINE\SOFTWARE\" + appName;
            m_strGlobal = @"HKEY_LOCAL_MACHINE\SOFTWARE\" + registryCompanyName + @"\RSconfig";
            m_strUser = @"HKEY_CURRENT_USER\Software\" + appName;

            var currFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (File.Exists(Path.Combine(currFolder, iniMarkerFile)))
            {
                //config is on a USB disk so we have to use ini files
                isConfigOnIniFile = true;
                iniFileFullPath = Path.Combine(currFolder, iniFileShortName);
            }

            if (isConfigOnIniFile)
            {
                // In ini mode these strings serve only as ini section names;
                // GetRegRegPathForUnitTests strips exactly these short prefixes.
                m_strMachine = @"HKLM\SOFTWARE\" + appName;
                m_strGlobal = @"HKLM\SOFTWARE\" + registryCompanyName + @"\RSconfig";
                m_strUser = @"HKCU\Software\" + appName;
            }
        }

        /// <summary>
        /// Unsubscribes and stops any monitors still running when the instance is collected.
        /// </summary>
        ~ConfigImpl()
        {
            ClearRegMonitors();
        }

        void ClearRegMonitors()
        {
            foreach(var reg in m_regMonitors)
            {
                var monitor = reg.Value;
                monitor.RegChanged -= OnRegChanged;
                monitor.Stop();
            }
            m_regMonitors.Clear();
        }

        public void Register(String key, String defaultValue)
        {
            RegisterImpl(key, GetFromRegistryString, defaultValue);
        }

        public void Register(String key, int defaultValue)
        {
            RegisterImpl(key, GetFromRegistryInt, defaultValue);
        }

        public void Register(String key, Double defaultValue)
        {
            RegisterImpl(key, GetFromRegistryDouble, defaultValue);
        }

        public void Register(String key, bool defaultValue)
        {
            RegisterImpl(key, GetFromRegistryBool, defaultValue);
        }

        /// <summary>
        /// The default is stored before fn runs because LogParseFailure reads m_values[key] to
        /// report the type and the default when stored text fails to parse. A second registration
        /// of the same key throws ArgumentException. fn returns null when nothing is stored or
        /// parsing fails, which keeps the default.
        /// </summary>
        public void RegisterImpl(String key, Func<String, Object> fn, Object defaultValue)
        {
            lock (m_threadLock)
            {
                CheckNotRegistered(key);
                m_values[key] = defaultValue;

                //see if the registry contains the value already
                Object maybeValue = fn(key);
                if (maybeValue != null)
                {
                    m_values[key] = maybeValue;
                }

                AddRegistryMonitor(key);
            }
        }

        #region setter

        // setter +overrides

        public void Set(String key, String value)
        {
            SetImpl(key, value);
        }

        public void Set(String key, int value)
        {
            SetImpl(key, value);
        }

        public void Set(String key, Double value)
        {
            SetImpl(key, value);
        }

        public void Set(String key, bool value)
        {
            SetImpl(key, value);
        }

        /// <summary>
        /// The runtime type must equal the registered one exactly: Set("k", 5) on a key registered
        /// with 5.0 throws, since a boxed int is not a Double. Setting an equal value does nothing,
        /// so there is no write and no Changed event.
        /// </summary>
        void SetImpl(String key, Object value)
        {
            if (!m_values.ContainsKey(key))
            {
                throw new ArgumentException(String.Format("tried to set key '{0}' which is not registered", key));
            }

            var oldValue = m_values[key];
            if (oldValue.GetType() != value.GetType())
            {
                throw new ArgumentException(String.Format("type mismatch for key '{0}' which has registered type {1}", key, oldValue.GetType()));
            }

            if (!oldValue.Equals(value))
            {
                lock (m_threadLock)
                {
                    m_values[key] = value;

                    SaveAndNotify(key, value);
                    // This runs again after the write because AddRegistryMonitor only attaches to
                    // a subkey that exists, and the write may just have created it.
                    AddRegistryMonitor(key);
                }
            }
        }

        #endregion

        #region getter

        // getters

        public String GetString(String key)
        {
            // Each getter logs and throws ArgumentException when the key is unregistered or was
            // registered with another type; no conversion between int and double is made.
            CheckExistsAndHasExpectedType(key, typeof(String));

            return (String)m_values[key];
        }

        public int GetInt(String key)
        {
            CheckExistsAndHasExpectedType(key, typeof(int));

            return (int)m_values[key];
        }

        public Double GetDouble(String key)
        {
            CheckExistsAndHasExpectedType(key, typeof(Double));

            return (Double)m_values[key];
        }
        
        public bool Is(String key)
        {
            CheckExistsAndHasExpectedType(key, typeof(bool));

            return (bool)m_values[key];
        }

        void CheckExistsAndHasExpectedType(String key, Type type)
        {
            if (!m_values.ContainsKey(key))
            {
                String str = String.Format("unknown config key '{0}' (not registered?)", key);
                LogAndThrow(str);
            }

            var value = m_values[key];
            if (!value.GetType().Equals(type))
            {
                String str = String.Format("config key '{0}' type mismatch: expected '{1}' but has '{2}", key, type, value.GetType());
                LogAndThrow(str);
            }
        }

        void LogAndThrow(String msg)
        {
            // The message is logged, then an exception is thrown and caught only to capture its
            // stack trace text for a second log entry, and a new ArgumentException goes to the
            // caller.
            LogManager.GetLogger("Config").FatalFormat(msg);
            string stackTrace = "";
            try
            {
                throw new ArgumentException(msg);
            }
            catch (Exception ex)
            {
                stackTrace = ex.ToString();
            }
            LogManager.GetLogger("Config").FatalFormat("managed stack trace: " + stackTrace);
            throw new ArgumentException(msg);
        }

        #endregion

        /// <summary>
        /// Lists registered keys in sorted order as "key: value" lines, keeping those the pattern
        /// matches anywhere in the key. With pattern "Size", USER.App.Size passes; the default ".*"
        /// keeps all keys.
        /// </summary>
        public String ToString(String rxPattern = ".*")
        {
            var buf = new StringBuilder();
            var rx = new System.Text.RegularExpressions.Regex(rxPattern);
            foreach (var key in m_values.Keys.OrderBy(k => k))
            {
                if (!rx.IsMatch(key))
                {
                    continue;
                }
                
                buf.AppendFormat("{0}: {1}\n", key, m_values[key]);
            }

			return buf.ToString();
        }

        void CheckNotRegistered(String key)
        {
            if (m_values.ContainsKey(key))
            {
                throw new ArgumentException("");
            }
        }

        #region helpers

        // registry helpers

        Object GetFromRegistryString(String key)
        {
            String maybeValue = TryGetValueFromRegistry(key);
            if (maybeValue != null)
            {
                return maybeValue;
            }
            return null;
        }

        Object GetFromRegistryInt(String key)
        {
            String maybeValue = TryGetValueFromRegistry(key);
            if (maybeValue != null)
            {
                int result;
                if (int.TryParse(maybeValue, out result))
                {
                    return result;
                }

                // Unparseable text is logged and null is returned, so the registered default stays
                // in place.
                LogParseFailure(key, maybeValue);
            }
            return null;
        }

        Object GetFromRegistryDouble(String key)
        {
            String maybeValue = TryGetValueFromRegistry(key);
            if (maybeValue != null)
            {
                Double result;
                // Parsed with the invariant culture to match FormatValue, so "200.3" reads back as
                // 200.3 whatever the thread culture.
                if (double.TryParse(maybeValue, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
                {
                    return result;
                }

                LogParseFailure(key, maybeValue);
            }
            return null;
        }

        Object GetFromRegistryBool(String key)
        {
            String maybeValue = TryGetValueFromRegistry(key);
            if (maybeValue != null)
            {
                bool result;
                // Accepts "True" and "False" in any letter case, and also the "1" and "0" that
                // FormatValue writes for bools.
                if (bool.TryParse(maybeValue, out result))
                {
                    return result;
                }
                if (maybeValue == "1")
                {
                    return true;
                }
                if (maybeValue == "0")
                {
                    return false;
                }
                LogParseFailure(key, maybeValue);
            }
            return null;
        }

        void LogParseFailure(String key, String value)
        {
            // Shows the registered type and the value currently held, which is the default when
            // called during registration.
            log.ErrorFormat("Failed to parse {0} value from registry: key={1}, value={2}, using default={3}", m_values[key].GetType(), key, value, m_values[key]);
        }

        /// <summary>
        /// Persists only when useRegistry is set, but Changed fires either way, with a one-entry
        /// dictionary holding the new value.
        /// </summary>
        void SaveAndNotify(String key,Object value)
        {
            if (useRegistry)
            { 
                SaveInRegistry(key, value); 
            }

            var dict = new Dictionary<string,object>();
            dict[key] = value;
            NotifyChanges(dict);
        }

        void SaveInRegistry(String key, Object value)
        {
            // For key "USER.A.Name" this targets path m_strUser\A with value name Name, using the
            // value's stored text form.
            var regPath = GetRegKey(key);
            var regValueName = GetRegValueName(key);
            var regValueData = FormatValue(value);

            try
            {
                if (isConfigOnIniFile)
                {
                    WriteValueToIni(regPath, regValueName, regValueData);
                }
                else
                { 
                    Registry.SetValue(regPath, regValueName, regValueData); 
                }
                log.DebugFormat("Wrote {0}\\{1}: {2}", regPath, regValueName, regValueData);
            }
            catch (Exception)
            {
                log.ErrorFormat("FAILED TO WRITE INTO REGISTRY. Tried {0}\\{1}: {2}", regPath, regValueName, regValueData);
            }
        }

        /// <summary>
        /// Produces the text that the GetFromRegistry parsers read back; any type other than the
        /// four registered kinds throws.
        /// </summary>
        String FormatValue(Object value)
        {
            if (value is String)
            {
                return value.ToString();
            }
            if (value is int)
            {
                return value.ToString();
            }
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            if (value is Double)
            {
                //double.ToString() does not work the same way in all cultures! 
                //Example : 200.3 should be stored like "200.3" but in some cultures like Greek this will produce "200,3"
                //And more import: we read this value in some cultures it maybe fails to read it from config!!!
                return ((Double)value).ToString(CultureInfo.InvariantCulture);
            }
            throw new ArgumentException("FormatValue called with unexpected type: " + value);
        }

        /// <summary>
        /// Returns null when the registry is disabled, when the value is absent, or when it is
        /// stored as a non-string kind such as a DWORD, so callers fall back to the default.
        /// </summary>
        String TryGetValueFromRegistry(String key)
        {
            if (!useRegistry)
            { return null; }

            object maybeValue;
            if (isConfigOnIniFile)
            {
                maybeValue = GetValueFromIni(GetRegKey(key), GetRegValueName(key));
            }
            else
            {
                maybeValue = Registry.GetValue(GetRegKey(key), GetRegValueName(key), null);
            }
            if (maybeValue != null && maybeValue is String)
            {
                return maybeValue as String;
            }
            return null;
        }

        Object m_iniLock = new object();
        string iniFileFullPath = string.Empty;
        /// <summary>
        /// The section is the full path string from GetRegKey and the entry is the value name;
        /// m_iniLock serializes reads and writes of the file.
        /// </summary>
        Object GetValueFromIni(string sectionName, string valueName)
        {
            lock(m_iniLock)
            {
                var noDataValue = "sk4i89@uZ"; //arbitrary string that we cannot expect to find in ini
                var bufferSize = 1024;
                StringBuilder valueBuffer;
                for (; ;)
                {
                    valueBuffer = new StringBuilder(bufferSize);
                    // GetPrivateProfileString returns bufferSize - 1 when the value was cut off,
                    // so the buffer doubles (1024, 2048, 4096, ...) until the whole value fits.
                    if (GetPrivateProfileString(sectionName, valueName, noDataValue, valueBuffer, bufferSize, iniFileFullPath) == bufferSize - 1)
                    {
                        bufferSize = bufferSize * 2;
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                
                string result = valueBuffer.ToString();
                // The sentinel default comes back only when the entry is missing, which keeps an
                // empty entry distinct from a missing one.
                if (result == noDataValue)
                {
                    return null;
                }
                return result;
            }
        }

        void WriteValueToIni(string sectionName, string valueName, string valueData)
        {
            lock (m_iniLock)
            { 
                WritePrivateProfileString(sectionName, valueName, valueData, iniFileFullPath);
            }
        }
        #endregion

        #region registry change notifications

        /// <summary>
        /// Compares against the current value's ToString text without regard to case, so stored
        /// "true" equals a held True; an absent value counts as unchanged.
        /// </summary>
        bool IsRegistryValueChanged(String key)
        {
            String registryValue = TryGetValueFromRegistry(key);
            if (registryValue == null)
            {
                return false;
            }

            Object curValue = m_values[key];
            String curStrValueUC = null;
            if (curValue != null)
                curStrValueUC = curValue.ToString();
            if (curStrValueUC != null)
                curStrValueUC = curStrValueUC.ToUpper();
            if (registryValue.ToUpper() == curStrValueUC )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Picks the parser from the type of the value currently held; every write path keeps that
        /// the registered default's type.
        /// </summary>
        Object GetFromRegistry(String key)
        {
            Object value = m_values[key];
            if (value is String)
            {
                return GetFromRegistryString(key);
            }
            if (value is int)
            {
                return GetFromRegistryInt(key);
            }
            if (value is Double)
            {
                return GetFromRegistryDouble(key);
            }
            if (value is bool)
            {
                return GetFromRegistryBool(key);
            }
            throw new ArgumentException("");
        }

        /// <summary>
        /// "USER.A.B.Name" yields m_strUser\A\B, and "USER.Name" yields m_strUser alone; a key with
        /// fewer than two segments throws ArgumentException.
        /// </summary>
        String GetRegKey(String key)
        {
            var keyParts = key.Split('.').ToList();
            if (keyParts.Count() < 2)
            {
                throw new ArgumentException("");
            }
            var first = keyParts.First();
            keyParts.RemoveAt(0);
            var last = keyParts.Last();
            keyParts.RemoveAt(keyParts.Count()-1);
            String ret = GetBaseKey(first);
            if (keyParts.Count() > 0)
            {
                ret = ret + "\\" + string.Join(@"\", keyParts.ToArray());
            }
            return ret;
        }

        /// <summary>
        /// One monitor serves all keys that share their first two segments: "USER.A.X" and
        /// "USER.A.Y" both use identifier "USER.A" and watch m_strUser\A. Ini mode and a disabled
        /// registry get no monitors, so outside edits there go unnoticed.
        /// </summary>
        void AddRegistryMonitor(String key)
        {
            if (!useRegistry || isConfigOnIniFile)
            {
                // we don't notify changes im ini files
                return; 
            }

            var keyParts = key.Split('.').ToList();
            if (keyParts.Count() < 2)
            {
                throw new ArgumentException("");
            }
            var first = keyParts.First();
            keyParts.RemoveAt(0);
            var second = keyParts.First();
            String identifier = (first + "." + second).ToUpper();
            if (!m_regMonitors.ContainsKey(identifier))
            {
                String regKey = GetBaseKey(first);
                regKey = regKey + "\\" + second;
                //only add a registry monitor if the registry key exists otherwise an exception will raise
                if (IsRegistryKeyExisting(regKey))
                {
                    var monitor = new global::Utils.RegistryMonitor(regKey);
                    monitor.Identifier = identifier;
                    monitor.RegChangeNotifyFilter = global::Utils.RegChangeNotifyFilter.Value;
                    monitor.RegChanged += OnRegChanged;
                    monitor.Start();
                    m_regMonitors[identifier] = monitor;
                }
            }
        }
        /// <summary>
        /// Maps the upper-cased path's leading root name to its RegistryKey and opens the rest
        /// read-only. For example, HKEY_CURRENT_USER\SOFTWARE\C\G\A opens SOFTWARE\C\G\A under
        /// CurrentUser. Any failure to open counts as not existing.
        /// </summary>
        bool IsRegistryKeyExisting(String pathKey)
        {
            String[] regRootsStr = new[] { 
                "HKEY_CLASSES_ROOT",
                "HKEY_CURRENT_USER",
                "HKEY_LOCAL_MACHINE",
                "HKEY_USERS",
                "HKEY_CURRENT_CONFIG"
            };
            RegistryKey[] regRoots = new[] { 
                Registry.ClassesRoot,
                Registry.CurrentUser,
                Registry.LocalMachine,
                Registry.Users,
                Registry.CurrentConfig
            };
            var strPathKey = pathKey.ToUpper();
            string theKey = null;
            RegistryKey theRegRoot = null;
            for (int i = 0; i < regRootsStr.Length; ++i)
            {
                var regRootStr = regRootsStr[i];

                if (strPathKey.StartsWith(regRootStr))
                {
                    theRegRoot = regRoots[i];
                    // The extra 1 skips the backslash after the root name.
                    theKey = strPathKey.Substring(1 + regRootStr.Length);
                    break;
                }
            }

            if (theRegRoot == null)
            {
                throw new ArgumentException(String.Format("Invalid registry root in key '{0}'", strPathKey));
            }

            try
            {
                var openedKey = theRegRoot.OpenSubKey(theKey);
                if (openedKey != null)
                {
                    openedKey.Close();
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        

        /// <summary>
        /// m_strUser is unset until Init runs, so any path lookup before Init throws
        /// InvalidOperationException. The first key segment must be exactly "USER", "MACHINE" or
        /// "GLOBAL" in upper case; anything else throws ArgumentException.
        /// </summary>
        String GetBaseKey(String kind)
        {
            if (String.IsNullOrEmpty(m_strUser))
            {
                throw new System.InvalidOperationException("Config instance must first be initialized");
            }
            switch (kind)
            {
                case "USER":
                    return m_strUser;
                case "MACHINE":
                    return m_strMachine;
                case "GLOBAL":
                    return m_strGlobal;
                default:
                    {
                        throw new ArgumentException();
                    }
            }
        }

        String GetRegValueName(String key)
        {
            var keyParts = key.Split('.').ToList();
            return keyParts.Last();
        }
        #endregion

        #region Notifications

        /// <summary>
        /// Runs when a monitor reports a change. It re-reads every key whose upper-cased name
        /// starts with the monitor's identifier and updates those whose parsed stored value
        /// differs. Changed is raised once for the whole batch, after m_threadLock is released.
        /// Keys whose stored text is absent or fails to parse keep their current value.
        /// </summary>
        void OnRegChanged(object sender, EventArgs e)
        {
            var changedValues = new Dictionary<string, object>();
            lock (m_threadLock)
            {
                var monitor = (global::Utils.RegistryMonitor)sender;
                // Keys are taken from a snapshot, so writes into m_values during the loop do not
                // change which keys are visited.
                var copyOfValuesDict = new Dictionary<string, object>(m_values);
                foreach (var key in copyOfValuesDict.Keys)
                {
                    if (key.ToUpper().StartsWith(monitor.Identifier))
                    {
                        var regValue = GetFromRegistry(key);
                        if (regValue != null && !(regValue.Equals(m_values[key])))
                        {
                            log.DebugFormat("Detected key change {0}", key);
                            m_values[key] = regValue;
                            changedValues[key] = regValue;
                        }
                    }
                }
            }
            if (changedValues.Count > 0)
            {
                NotifyChanges(changedValues);
            }
        }

        /// <summary>
        /// Subscribers receive a ConfigChangeEventArgs carrying the changed keys and their new
        /// values; with no subscribers, only the debug entry is logged.
        /// </summary>
        void NotifyChanges(Dictionary<string, object> newValues)
        {
            log.DebugFormat("Notifying {0} key changes:  {1}", newValues.Keys.Count, string.Join(", ", newValues.Keys.ToArray()));
            if (this.Changed != null)
            {
                Changed(this, new ConfigChangeEventArgs(newValues));
            }
        }

        public event EventHandler Changed = null;
        #endregion

        /// <summary>
        /// pathValue gives the value name and pathKeyWithRoot the GetRegKey path. pathWithoutRoot
        /// gives the full path, including the value name, with its root prefix removed, so
        /// "USER.A.Name" gives Software\C\G\A\Name.
        /// </summary>
        public String GetRegRegPathForUnitTests(String key, unittestRegPath desiredPath)
        {
            switch (desiredPath)
            {
                case unittestRegPath.pathValue:
                    return GetRegValueName(key);
                case unittestRegPath.pathKeyWithRoot:
                    return GetRegKey(key);
                case unittestRegPath.pathWithoutRoot:
                    var keyParts = key.Split('.').ToList();
                    if (keyParts.Count() < 2)
                    {
                        throw new ArgumentException("");
                    }
                    var first = keyParts.First();
                    keyParts.RemoveAt(0);
                    
                    String k = GetBaseKey(first);
                    if (keyParts.Count() > 0)
                    {
                        k = k + @"\" + string.Join(@"\", keyParts.ToArray());
                    }

                    if (first.ToUpper() == "USER")
                    {
                        if (isConfigOnIniFile)
                            return k.Substring(@"HKCU\".Length);
                        else
                            return k.Substring(@"HKEY_CURRENT_USER\".Length);
                    }
                    else
                    {
                        // MACHINE and GLOBAL both sit under the local machine root, so the same
                        // prefix length is stripped for both.
                        if (isConfigOnIniFile)
                            return k.Substring(@"HKLM\".Length);
                        else
                            return k.Substring(@"HKEY_LOCAL_MACHINE\".Length);
                    }
                default:
                    throw new ArgumentException("");
            }
        }

        public bool HasRegisteredKey(string key)
        {
            return m_values.ContainsKey(key);
        }

        /// <summary>
        /// BuildKey("USER.App.Size", "x") returns "USER.App.Size_x". A null or empty terminator
        /// gives "USER.App.Size_undefined", and an empty base throws.
        /// </summary>
        public String BuildKey(String keyBase, String keyTerminator)
        {
            if (String.IsNullOrEmpty(keyBase))
            {
                throw new ArgumentException("");
            }
            String strKeyTerminator = keyTerminator;
            if (String.IsNullOrEmpty(strKeyTerminator))
            {
                strKeyTerminator = "undefined";
            }
            return keyBase + "_" + strKeyTerminator;
        }

        /// <summary>
        /// Applies value to every registered key that starts with keyStart, skipping keys that
        /// already hold an equal value. On a type mismatch the loop stops, keys handled before it
        /// keep their new, saved values, and ArgumentException is thrown once the lock is released.
        /// </summary>
        public void SetByGroup(String keyStart, Object value)
        {
            if (string.IsNullOrEmpty(keyStart))
            {
                throw new ArgumentException("cannot work with empty key name");
            }
            List<String> keys = new List<String>();
            bool typeMismatch = false;
            String requestType="?";
            lock (m_threadLock)
            {
                //we cannot iterate over m_values and perform the actions directly because the interator throws an error after we modified the content

                //search for keys
                foreach (var v in m_values.Keys)
                {
                    if (v.StartsWith(keyStart))
                    {
                        keys.Add(v);
                    }
                }
                //now modify the values
                foreach(string k in keys)
                { 
                    var oldValue = m_values[k];
                    if (oldValue.GetType() != value.GetType())
                    {
                        typeMismatch = true;
                        requestType = oldValue.GetType().ToString();
                        break;
                    }
                    if (!oldValue.Equals(value))
                    {
                        m_values[k] = value;

                        SaveAndNotify(k, value);
                    }
                }
            }
            if(typeMismatch)
            {
                throw new ArgumentException(String.Format("type mismatch for key '{0}_*' which has regsitered type {1}", keyStart, requestType));
            }
        }

        /// <summary>
        /// Base paths set by Init for the USER, MACHINE and GLOBAL key kinds; GetBaseKey treats an
        /// unset m_strUser as not initialized.
        /// </summary>
        private string m_strUser;
        private string m_strMachine;
        private string m_strGlobal;

        // concurrent: the registry monitor's thread writes while Set and the getters read
        ConcurrentDictionary<string, object> m_values = new ConcurrentDictionary<string, object>();
        /// <summary>
        /// Guards registration, Set, SetByGroup and change detection, so a registry notification
        /// cannot interleave with them.
        /// </summary>
        Object m_threadLock = new Object();
        /// <summary>
        /// Keyed by the upper-cased "FIRST.SECOND" identifier, with one RegistryMonitor per watched
        /// subkey; cleared by Init and by the finalizer.
        /// </summary>
        Dictionary<string, global::Utils.RegistryMonitor> m_regMonitors = new Dictionary<string, global::Utils.RegistryMonitor>();
        /// <summary>
        /// Stays true unless Init is called with useRegistry false.
        /// </summary>
        bool useRegistry = true;
    }
}
