/*
 * Builds a one-time snapshot of which phone sync software, device traces and OS level are present
 * on this machine, by probing registry values, files on disk and cached device descriptions. The
 * constructor runs every probe through Detect; each probe sets private boolean flags, and the USB
 * storage scan also fills listFriendlyNames. Nothing is probed again afterwards. Some device
 * searches run only when an earlier probe found the matching sync software, and the two USB
 * parsing steps read the list that the storage scan filled. GetDetectionFlags and
 * GetDetectedDevices only read the flags, summarizing them as a bitmask or as os/vendor/name
 * records.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Xml;

namespace BelsaTra.Utils
{
    /// <summary>
    /// Helper class for device detection
    /// </summary>
    public class DeviceDetector
    {
        #region Fields

        /// <summary>
        /// Each has* flag starts false and can only be set to true, and only by a probe during
        /// construction; the result methods combine them in different ways.
        /// </summary>
        bool hasITunes = false;
        bool hasIPod = false;
        bool hasIPhone = false;
        bool hasIPad = false;
        bool hasIOther = false;
        /// <summary>
        /// hasSamsungKies marks the sync software itself. The next three flags mark Device.xml
        /// files found in its cache folders, with the Android/Windows split taken from an OS or
        /// PLATFORM attribute.
        /// </summary>
        bool hasSamsungKies = false;
        bool hasSamsungDevice = false;
        bool hasSamsungAndroidDevice = false;
        bool hasSamsungWindowsDevice = false;
        bool hasSonyPCCompanion = false;
        /// <summary>
        /// The HTC flags come in three groups: the sync software and its cached device XML, the
        /// ANDROIDUSB.sys driver file, and vendor entries parsed from the USB storage list.
        /// </summary>
        bool hasHTCSync = false;
        bool hasHTCSyncedDevice = false;
        bool hasHTCSyncingAndroid = false;
        bool hasHTCSyncingWin = false;
        bool hasHTCAndoidUSBDriver = false;
        bool hasHTCUSBDevice = false;
        bool hasHTCAndoidUSBDevice = false;
        bool hasHTCWinUSBDevice = false;

        /// <summary>
        /// The LG flags record the PC suite install, any of the listed driver files, and USB
        /// storage entries with vendor lge, split by Android or Windows in the product name.
        /// </summary>
        bool hasLGPCSuite = false;
        bool hasLGDriver = false;
        bool hasLGUSBAndroid = false;
        bool hasLGUSBWin = false;

        /// <summary>
        /// Set by DetectWin8 when the reported NT version is 6.2 or higher.
        /// </summary>
        bool hasWin8OrLater = false;

        /// <summary>
        /// Holds vendor/device pairs parsed by SearchByUSBSTOR, stripped of their prefixes and with
        /// underscores turned into spaces. An entry is added only when both parts are non-null, so
        /// the ParseUSBData methods can lower-case them without null checks.
        /// </summary>
        List<FriendlyNames> listFriendlyNames = new List<FriendlyNames>();

        /// <summary>
        /// The values are distinct powers of two, so GetDetectionFlags can OR several into one int
        /// and a caller can test each bit on its own; for example, hasIPhone together with
        /// hasWin8OrLater gives 1 | 256 = 257.
        /// </summary>
        enum flagsDevices
        {
            devIPhone    = 1,
            devIPad      = 2,
            devIPod      = 4,
            devSamsung   = 8,
            devSony      = 16,
            devHTC       = 32,
            devMotorola  = 64,
            devLG        = 128,
            devWin8      = 256,
        }

        /// <summary>
        /// Information about detected device
        /// </summary>
        public class DetectedDevice
        {
            /// <summary>
            /// Any of the three strings may be null when that detail is unknown, which
            /// GetDetectedDevices uses for vendor-only entries.
            /// </summary>
            public string   os;
            public string   vendor;
            public string   name;

            public DetectedDevice(string os, string vendor, string name)
            {
                this.os = os;
                this.vendor = vendor;
                this.name = name;
            }
        }

        #endregion // Fields

        #region Ctor

        /// <summary>
        /// Default constructor
        /// </summary>
        public DeviceDetector()
        {
            // All probing happens here, once. Later calls to the result methods read this snapshot
            // and never look at the machine again.
            Detect();
        }

        #endregion // Ctor

        #region Detect helpers

        /// <summary>
        /// Reading registry value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        string GetRegValue(string key, string val)
        {
            // Registry.GetValue takes a full path that starts with the hive name. It yields null
            // for a missing key, and a null or empty val reads the key's default value. Any
            // exception, including a failed cast of a non-string value, is swallowed, so the
            // caller just sees null.
            try
            {
                return (string) Microsoft.Win32.Registry.GetValue(key, val, null);
            }
            catch (Exception)
            {
            }
            return null;
        }//GetRegValue()

        /// <summary>
        /// Check if file exists on disk
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        bool FileExists(string path)
        {
            // Any exception from the check becomes false, so a probe treats the file as absent
            // instead of aborting.
            try
            {
                return File.Exists(path);
            }
            catch (Exception)
            {
            }
            return false;
        }//FileExists()


        #endregion // Detect helpers

        #region Detection

        /// <summary>
        /// Run detection
        /// </summary>
        void Detect()
        {
            /// Detect by CLSID_AppleMobileDeviceSupport
            SearchITunes();
            // Each device search runs only after its software probe has set the matching flag.
            // SearchSonyPCCompanion has no device step.
            if (hasITunes)
            {
                SearchITunesDevices();
            }

            SearchKies();
            if (hasSamsungKies)
            {
                SearchKiesDevices();
            }

            SearchSonyPCCompanion();

            /// Detect via LM\Software\HTC\HTC Sync
            SearchHTCSync();
            /// Search for driver ANDROIDUSB.sys
            SearchHTCAndroidUSBDriver();
            // The ANDROIDUSB.sys check runs whether or not hasHTCSync is set, while the cached
            // device XML is read only when the sync loader was found.
            if (hasHTCSync)
            {
                SearchHTCDevices();
            }

            // The two LG probes are independent of each other, and neither one gates a device
            // search.
            SearchLGPCSuite();
            SearchLGAndroidDriver();

            // SearchByUSBSTOR must run before the two parsers, which only read listFriendlyNames;
            // in the reverse order they would find an empty list and set nothing.
            SearchByUSBSTOR();
            ParseUSBDataForHTC();
            ParseUSBDataForLG();

            /// OS Win8 version search
            DetectWin8();
        }//Detect()

        /// <summary>
        /// Search for evidence of iTunes
        /// </summary>
        void SearchITunes()
        {
            // The AppID entry only gates the probe; its value is not used any further.
            string appGuid = GetRegValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\AppID\iTunes.exe", "AppID");
            if (string.IsNullOrEmpty(appGuid))
            {
                return;
            }

            // The server executable path is taken from the default value of this class's
            // LocalServer32 key. The probe counts as found only if that file exists.
            string clsData = GetRegValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{DC0C2640-1415-4644-875C-6F4D769839BA}\LocalServer32", "");
            if (!string.IsNullOrEmpty(clsData))
            {
                // Trim removes surrounding double quotes, e.g. "C:\dir\app.exe" becomes
                // C:\dir\app.exe, before the existence check.
                clsData = clsData.Trim('\"');
                if (FileExists(clsData))
                {
                    hasITunes = true;
                    AddAppleIDsToDictio();
                }
            }
        }//SearchITunes()

        void AddAppleIDsToDictio()
        {
        }//AddAppleIDsToDictio()

        /// <summary>
        /// Search for connected iPhone/iPad/iPod devices
        /// </summary>
        void SearchITunesDevices()
        {
            /// Look for iPodDevices.xml in C:\Users\<username>\AppData\Local\Apple Computer\iTunes
            try
            {
                // The target is iPodDevices.xml under the local application data folder, with the
                // path built by GenUtils.GetSpecialFolder.
                string iTunesPath = GenUtils.GetSpecialFolder(Environment.SpecialFolder.LocalApplicationData, false, @"Apple Computer\iTunes\iPodDevices.xml");

                    if (!FileExists(iTunesPath))
                    {
                        return;
                    }

                    string str;
                    // The file is scanned as plain text, one trimmed line at a time, rather than
                    // parsed as XML. nextLine records that the previous line was the Device Class
                    // key, so the value on the following line gets read.
                    StreamReader sr = new StreamReader(iTunesPath);
                    bool nextLine = false;
                    while ((str = sr.ReadLine()) != null)
                    {
                        str = str.Trim();
                        if (nextLine)
                        {
                            // Extracts the text between the first '>' and the next '<'. Example:
                            // <string>iPhone</string> gives p1 = 7, which becomes 8 after the
                            // increment, then p2 = 14, and Substring(8, 6) is iPhone.
                            int p1 = str.IndexOf('>');
                            if (p1 > 0)
                            {
                                p1++;
                                if (p1 < str.Length)
                                {
                                    int p2 = str.IndexOf('<', p1);
                                    if (p2 > 0)
                                    {
                                        str = str.Substring(p1, p2 - p1);
                                        // Matching is case-insensitive but exact. Any other class
                                        // name, including an empty one as in <string></string>,
                                        // sets only hasIOther.
                                        if (str.ToLower().Equals("iphone"))
                                        {
                                            hasIPhone = true;
                                        }
                                        else if (str.ToLower().Equals("ipad"))
                                        {
                                            hasIPad = true;
                                        }
                                        else if (str.ToLower().Equals("ipod"))
                                        {
                                            hasIPod = true;
                                        }
                                        else
                                        {
                                            hasIOther = true;
                                        }
                                    }
                                }
                            }//p1 > 0
                            // The flag is cleared after one line whether or not a value was
                            // extracted, so only the line directly after the key is examined.
                            nextLine = false;
                        }
                        else if (str.CompareTo("<key>Device Class</key>") == 0)
                        {
                            // The key line must match exactly after trimming, letter case
                            // included.
                            nextLine = true;
                        }
                        else
                        {
                            nextLine = false;
                        }
                    }//ReadLine()

                    // Reached only when the whole file has been read. An exception jumps to the
                    // empty catch, and every flag set before it is kept.
                    sr.Close();
            }
            catch (Exception)
            {
            }
        }//SearchITunesDevices()

        /// <summary>
        /// Looking for all historical device entries in the USBSTOR Registry location
        /// The main problem is iPad which lies in iTunes\iTunes Localization\iTunes_Control\Device\iPad\Manifest.plist
        /// </summary>
        void SearchByUSBSTOR()
        {
            try
            {
                // Every subkey name under this storage enumeration key is split on '&' to get its
                // vendor and product parts.
                string sk = @"SYSTEM\CurrentControlSet\Enum\USBSTOR";
                // If the key cannot be opened, rk is null and the resulting exception is caught,
                // which leaves listFriendlyNames empty.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(sk);
                foreach(string sub in rk.GetSubKeyNames())
                {
                    string str = sub.ToLower();
                    // The segment before the first '&' is dropped, the next segment becomes ven
                    // and the one after it becomes prod. Example:
                    // disk&ven_htc&prod_android_phone&rev_0100 gives ven = ven_htc and prod =
                    // prod_android_phone. A name with fewer than two '&' is skipped.
                    int p = str.IndexOf('&');
                    if (p >= 0)
                    {
                        str = str.Substring(p+1);

                        p = str.IndexOf('&');
                        if (p >= 0)
                        {
                            string ven, prod;
                            ven = str.Substring(0, p);
                            str = str.Substring(p+1);

                            p = str.IndexOf('&');
                            if (p < 0)
                            {
                                prod = str;
                            }
                            else
                            {
                                prod = str.Substring(0, p);
                            }

                            // The ven_ and prod_ prefixes are checked on both parts, so the pair
                            // is accepted in either order. If either prefix is missing, the entry
                            // is skipped and the loop continues.
                            FriendlyNames names = new FriendlyNames();
                            names.vendor = null;
                            names.device = null;
                            if (ven.StartsWith("ven_"))
                            {
                                names.vendor = ven;
                            }
                            if (prod.StartsWith("ven_"))
                            {
                                names.vendor = prod;
                            }
                            if (ven.StartsWith("prod_"))
                            {
                                names.device = ven;
                            }
                            if (prod.StartsWith("prod_"))
                            {
                                names.device = prod;
                            }
                            if (names.vendor == null || names.device == null)
                            {
                                continue; // parsing error: skip this entry, keep the others
                            }

                            // Strips the 4-character ven_ prefix and the 5-character prod_ prefix,
                            // then turns underscores into spaces. The example above yields vendor
                            // htc and device android phone, already in lower case.
                            names.vendor = names.vendor.Substring(4);
                            names.device = names.device.Substring(5);
                            names.vendor = names.vendor.Replace('_', ' ');
                            names.device = names.device.Replace('_', ' ');
                            // Duplicates are not filtered; several entries for one device just set
                            // the same flags again in the parsers.
                            listFriendlyNames.Add(names);
                        }
                    }
                }

                rk.Close();
            }
            catch (Exception)
            {
            }
        }//SearchByUSBSTOR()

        /// <summary>
        /// Search for evidence of Samsung Kies
        /// </summary>
        void SearchKies()
        {
            // Reads the default value of this class's in-process server key, which is a DLL path.
            // The native registry view is tried first, then Wow6432Node.
            string clsData = GetRegValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{051CAC4C-67FC-4c03-A16C-518E7D00C491}\InprocServer32", null);
            if (string.IsNullOrEmpty(clsData))
            {
                clsData = GetRegValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\Wow6432Node\CLSID\{051CAC4C-67FC-4c03-A16C-518E7D00C491}\InprocServer32", null);
            }
            // The SharedDlls fallback runs when neither key gave a path or when building the
            // Kies.exe path throws. A path that builds correctly but points to no file does not
            // trigger the fallback.
            bool searchSharedDlls = string.IsNullOrEmpty(clsData);
            if (!searchSharedDlls)
            {
                try
                {
                    string fileName = Path.GetDirectoryName(clsData);
                    // Kies.exe is looked for two directory levels above the registered DLL's
                    // folder; e.g. C:\A\B\C\x.dll leads to C:\A\B\C\..\..\Kies.exe, which is
                    // C:\A\Kies.exe.
                    fileName = Path.Combine(fileName, @"..\..\Kies.exe");
                    if (FileExists(fileName))
                    {
                        hasSamsungKies = true;
                    }
                }
                catch (Exception)
                {
                    searchSharedDlls = true;
                }
            }
            if (searchSharedDlls)
            {
                //for Win8 try different approach - search in HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\SharedDlls
                try
                {
                    // The value names from both SharedDlls keys are collected into one list,
                    // 32-bit view first. A missing key throws inside its own try and adds nothing.
                    List<string> keys = new List<string>();
                    try
                    {
                        RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\SharedDlls");
                        keys.AddRange(new List<string>(rk.GetValueNames()));
                        rk.Close();
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\SharedDLLs");
                        keys.AddRange(new List<string>(rk.GetValueNames()));
                        rk.Close();
                    }
                    catch (Exception)
                    {
                    }

                    foreach (string key in keys)
                    {
                        // A value name counts if it contains kies.exe in any letter case and the
                        // file exists. The first match ends the search.
                        if (key.ToLower().Contains("kies.exe") && FileExists(key))
                        {
                            hasSamsungKies = true;
                            return;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }//SearchKies()

        /// <summary>
        /// Search for connected Samsung devices
        /// </summary>
        void SearchKiesDevices()
        {
            try
            {
                // Device profile subfolders are gathered from two fixed cache folders; a missing
                // folder throws inside its own try and contributes nothing.
                List<string> dirs = new List<string>();
                try
                {
                    dirs.AddRange(new List<string>(Directory.GetDirectories(@"c:\ProgramData\Samsung\DeviceProfile\Cache")));
                }
                catch (Exception)
                {
                }

                try
                {
                    dirs.AddRange(new List<string>(Directory.GetDirectories(@"c:\Users\All Users\Samsung\DeviceProfile\Cache")));
                }
                catch (Exception)
                {
                }

                foreach (string dir in dirs)
                {
                    string deviceXML = Path.Combine(dir, "Device.xml");
                    // Any subfolder holding a Device.xml sets hasSamsungDevice, even if its OS
                    // cannot be read afterwards.
                    if (FileExists(deviceXML))
                    {
                        hasSamsungDevice = true;
                        XmlTextReader reader = null;
                        try
                        {
                            reader = new XmlTextReader(deviceXML);
                            // Elements are scanned until the first OS or PLATFORM element whose
                            // value attribute mentions android or windows. Reading stops at that
                            // match, so one file sets at most one of the two OS flags.
                            reader.WhitespaceHandling = WhitespaceHandling.None;

                            // <NAME value="Samsung Galaxy Note" />
                            // <MANUFACTURER value="SAMSUNG" />
                            // <OS value="ANDROID-4.0.4" />
                            // <PLATFORM value="SAMSUNG-EXYNOS4210" />
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    if (reader.Name.ToLower() == "os" || reader.Name.ToLower() == "platform")
                                    {
                                        string name = reader.GetAttribute("value");
                                        // If the element has no value attribute, GetAttribute
                                        // returns null and the ToLower call throws. The catch then
                                        // closes the reader and the loop moves on to the next
                                        // folder.
                                        if (name.ToLower().Contains("android"))
                                        {
                                            hasSamsungAndroidDevice = true;
                                            break;
                                        }
                                        else if (name.ToLower().Contains("windows"))
                                        {
                                            hasSamsungWindowsDevice = true;
                                            break;
                                        }
                                    }
                                }
                            }//reader.Read()
                            reader.Close();
                        }
                        catch (Exception)
                        {
                            // reader is null here only if the XmlTextReader constructor itself
                            // threw.
                            if (reader != null)
                            {
                                reader.Close();
                            }
                        }
                    }
                }//foreach(dir)
            }
            catch (Exception)
            {
            }
        }//SearchKiesDevices()

        /// <summary>
        /// Search for evidence of PCCompanion
        /// </summary>
        void SearchSonyPCCompanion()
        {
            // Follows the same pattern as SearchITunes: the AppID entry only gates the search. The
            // executable path is then taken from up to three registry default values, tried in
            // order until one is non-empty.
            string appGuid = GetRegValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\AppID\PCCompanion.exe", "AppID");
            if (string.IsNullOrEmpty(appGuid))
            {
                return;
            }

            string pccompPath = GetRegValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\PCCompanion.exe", "");
            if (string.IsNullOrEmpty(pccompPath))
            {
                pccompPath = GetRegValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{C5AAB499-EA65-48B7-8F70-876E58D704E4}\LocalServer32", "");
            }
            if (string.IsNullOrEmpty(pccompPath))
            {
                pccompPath = GetRegValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\TypeLib\{ECACF8FC-A7F3-43EA-8AD8-4A01BFCD712A}\1.0\0\win32", "");
            }
            if (!string.IsNullOrEmpty(pccompPath))
            {
                // Surrounding quotes are trimmed first, and the flag is set only when the resolved
                // file exists.
                pccompPath = pccompPath.Trim('\"');
                if (FileExists(pccompPath))
                {
                    hasSonyPCCompanion = true;
                }
            }
        }//SearchSonyPCCompanion()

        /// <summary>
        /// Search for evidence of HTC Sync
        /// for HKLM\SOFTWARE\HTC\HTC Sync value=InstallLocation
        /// or Software\Microsoft\Windows\CurrentVersion\Run HTC Sync Loader - "C:\Program Files (x86)\HTC\HTC Sync\htcUPCTLoader.exe"  /s
        /// </summary>
        void SearchHTCSync()
        {
            // Holds two candidate loader paths, one built from InstallLocation and one taken from
            // the Run entry. A slot stays null when its source is missing, and the first existing
            // file sets hasHTCSync.
            string[] loaders = new string[2];

            loaders[0] = null;
            string instLoc = GetRegValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\HTC\HTC Sync", "InstallLocation");
            if (!string.IsNullOrEmpty(instLoc))
            {
                loaders[0] = Path.Combine(instLoc, @"htcUPCTLoader.exe");
            }

            loaders[1] = null;
            string loader = GetRegValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Run", "HTC Sync Loader");
            if (!string.IsNullOrEmpty(loader))
            {
                // For a quoted command line, cutting at the last double quote and then trimming
                // quotes gives the path; e.g. "C:\X\htcUPCTLoader.exe"  /s becomes
                // C:\X\htcUPCTLoader.exe. With no quote, or with only one quote at index 0, the
                // slot stays null.
                int n = loader.LastIndexOf('\"');
                if (n > 0)
                {
                    loader = loader.Substring(0, n);
                    loaders[1] = loader.Trim('\"');
                }
            }

            foreach (string check in loaders)
            {
                if (!string.IsNullOrEmpty(check))
                {
                    if (FileExists(check))
                    {
                        hasHTCSync = true;
                        break;
                    }
                }
            }
        }//SearchHTCSync()

        /// <summary>
        /// Search for HTC driver ANDROIDUSB.sys
        /// </summary>
        void SearchHTCAndroidUSBDriver()
        {
            try
            {
                // Looks for ANDROIDUSB.sys under the path GenUtils.GetSpecialFolder builds from
                // the System folder. Finding the file is enough to set hasHTCAndoidUSBDriver.
                string sysDrivers = GenUtils.GetSpecialFolder(Environment.SpecialFolder.System, false, @"drivers\ANDROIDUSB.sys");
                if (FileExists(sysDrivers))
                {
                    hasHTCAndoidUSBDriver = true;
                }
            }
            catch (Exception)
            {
            }
        }//SearchHTCAndroidUSBDriver()

        /// <summary>
        /// Search for connected HTC devices
        /// </summary>
        void SearchHTCDevices()
        {
            try
            {
                // Both cached files are looked up in the same folder under the roaming application
                // data path, and each file can set flags on its own.
                string htcDevices = GenUtils.GetSpecialFolder(Environment.SpecialFolder.ApplicationData, false, @"HTC\Local Store\xml");
                string[] htcCache = new string[2];
                htcCache[0] = Path.Combine(htcDevices, "detecteddevice.xml");
                htcCache[1] = Path.Combine(htcDevices, "detecteddevice_resp.xml");

                foreach (string htcDeviceXML in htcCache)
                {
                    if (FileExists(htcDeviceXML))
                    {
                        XmlTextReader reader = null;
                        try
                        {
                            reader = new XmlTextReader(htcDeviceXML);
                            reader.WhitespaceHandling = WhitespaceHandling.None;

                            while (reader.Read())
                            {
                                // Every device element sets hasHTCSyncedDevice. The first
                                // devicetype containing android or windows sets the matching flag
                                // and stops reading that file. An element with no devicetype
                                // throws on ToLower, and the catch closes the reader.
                                if (reader.NodeType == XmlNodeType.Element && reader.Name.ToLower() == "device")
                                {
                                    hasHTCSyncedDevice = true;

                                    string deviceType = reader.GetAttribute("devicetype");
                                    if (deviceType.ToLower().Contains("android"))
                                    {
                                        hasHTCSyncingAndroid = true;
                                        break;
                                    }
                                    else if (deviceType.ToLower().Contains("windows"))
                                    {
                                        hasHTCSyncingWin = true;
                                        break;
                                    }
                                }
                            }//reader.Read()

                            reader.Close();
                        }
                        catch (Exception)
                        {
                            if (reader != null)
                            {
                                reader.Close();
                            }
                        }
                    }
                }//foreach(deviceXML)
            }
            catch (Exception)
            {
            }
        }//SearchHTCDevices()

        /// <summary>
        /// Parse found USB connected devices for HTC devices
        /// </summary>
        void ParseUSBDataForHTC()
        {
            foreach (FriendlyNames names in listFriendlyNames)
            {
                // The vendor must equal htc exactly after lower-casing. The OS flags depend on
                // words in the product part, and both can be set by different entries.
                if (names.vendor.ToLower() == "htc")
                {
                    hasHTCUSBDevice = true;
                    if (names.device.ToLower().Contains("android"))
                    {
                        hasHTCAndoidUSBDevice = true;
                    }
                    if (names.device.ToLower().Contains("windows"))
                    {
                        hasHTCWinUSBDevice = true;
                    }
                }
            }//foreach(names)
        }//ParseUSBDataForHTC()

        /// <summary>
        /// Search for evidence of LG PC Suite
        /// HKLM\SOFTWARE\LG Electronics [Path]
        /// </summary>
        void SearchLGPCSuite()
        {
            /// HKLM\SOFTWARE\LG Electronics [Path]
            string[] search = new string[2];
            // Both the native view and the Wow6432Node view are searched; the first view with a
            // confirmed install ends the loop.
            search[0] = @"SOFTWARE\LG Electronics";
            search[1] = @"SOFTWARE\Wow6432Node\LG Electronics";

            foreach (string keyName in search)
            {
                try
                {
                    bool found = false;
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey(keyName);
                    if (rk != null)
                    {
                        foreach (string keyName2 in rk.GetSubKeyNames())
                        {
                            // Any subkey whose name starts with lg pc suite is examined. Its own
                            // Path value is used, or, when that is empty, the Path of the first
                            // child subkey that has a non-empty one.
                            if (keyName2.ToLower().StartsWith("lg pc suite"))
                            {
                                RegistryKey rk2 = rk.OpenSubKey(keyName2);
                                string path = (string)rk2.GetValue(@"Path");
                                if (string.IsNullOrEmpty(path))
                                {
                                    // Some versions don't have Path on top level
                                    foreach (string keyName3 in rk2.GetSubKeyNames())
                                    {
                                        RegistryKey rk3 = rk2.OpenSubKey(keyName3);
                                        path = (string)rk3.GetValue(@"Path");
                                        rk3.Close();
                                        if (!string.IsNullOrEmpty(path))
                                        {
                                            break;
                                        }
                                    }
                                }
                                rk2.Close();
                                if(!string.IsNullOrEmpty(path))
                                {
                                    // The install is confirmed only when one of the two
                                    // executables exists in that folder. An exception anywhere
                                    // abandons the current view and moves on to the next.
                                    if (FileExists(Path.Combine(path, "LGPCSuite.exe")) || FileExists(Path.Combine(path, "LGUX.exe")))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                        }//foreach(keyName2)
                        rk.Close();
                    }

                    if (found)
                    {
                        hasLGPCSuite = true;
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }//foreach(keyName)
        }//SearchLGPCSuite()

        /// <summary>
        /// Search for LG drivers
        /// </summary>
        void SearchLGAndroidDriver()
        {
            // Any one of these eight driver files in the system drivers folder is enough to set
            // hasLGDriver.
            string[] search = {"lgandbus.sys", "lganddiag.sys", "lgandgps.sys", "lgandmodem.sys", "lgandbus64.sys", 
                "lganddiag64.sys", "lgandgps64.sys", "lgandmodem64.sys"};

            try
            {
                string sysDrivers = GenUtils.GetSpecialFolder(Environment.SpecialFolder.System, false, @"drivers");
                foreach (string driver in search)
                {
                    string path = Path.Combine(sysDrivers, driver);
                    if (FileExists(path))
                    {
                        hasLGDriver = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }//SearchLGAndroidDriver()

        /// <summary>
        /// Parse found USB connected devices for LG devices
        /// </summary>
        void ParseUSBDataForLG()
        {
            foreach (FriendlyNames names in listFriendlyNames)
            {
                if (names.vendor.ToLower() == "lge")
                {
                    if (names.device.ToLower().Contains("android"))
                    {
                        hasLGUSBAndroid = true;
                    }
                    if (names.device.ToLower().Contains("windows"))
                    {
                        hasLGUSBWin = true;
                    }
                }
            }//foreach(names)
        }//ParseUSBDataForLG()

        /// <summary>
        /// See if it is Win8 or later version
        /// </summary>
        void DetectWin8()
        {
            // Uses the version that Environment.OSVersion reports. 6.2 or any higher major/minor
            // passes, e.g. 6.3 and 10.0 pass while 6.1 does not.
            OperatingSystem OS = Environment.OSVersion;
            if (OS.Platform == PlatformID.Win32NT)
            {
                if (OS.Version.Major > 6 || (OS.Version.Major == 6 && OS.Version.Minor >= 2))
                {
                    hasWin8OrLater = true;
                }
            }
        }//DetectWin8()

        #endregion // Detection

        #region Result

        /// <summary>
        /// Detection result as a bitmask of device flags.
        /// </summary>
        /// <returns>detection bitmask</returns>
        public int GetDetectionFlags()
        {
            // Software-only evidence sets no bit here. For example, hasSamsungKies alone leaves
            // devSamsung clear, while hasHTCAndoidUSBDriver alone does set devHTC.
            int bitmask = 0;

            if (hasIPhone)
            {
                bitmask |= (int) flagsDevices.devIPhone;
            }

            if (hasIPad)
            {
                bitmask |= (int) flagsDevices.devIPad;
            }

            if (hasIPod)
            {
                bitmask |= (int) flagsDevices.devIPod;
            }

            if (hasSamsungDevice || hasSamsungAndroidDevice || hasSamsungWindowsDevice)
            {
                bitmask |= (int) flagsDevices.devSamsung;
            }

            if (hasSonyPCCompanion)
            {
                bitmask |= (int) flagsDevices.devSony;
            }

            if (hasHTCSyncedDevice || hasHTCSyncingAndroid || hasHTCSyncingWin || hasHTCAndoidUSBDevice || hasHTCWinUSBDevice || hasHTCUSBDevice || hasHTCAndoidUSBDriver)
            {
                bitmask |= (int) flagsDevices.devHTC;
            }

            // Only USB storage entries count for devLG; hasLGPCSuite and hasLGDriver are left out
            // here, even though GetDetectedDevices lists them.
            if (hasLGUSBAndroid || hasLGUSBWin)
            {
                bitmask |= (int) flagsDevices.devLG;
            }

            if (hasWin8OrLater)
            {
                bitmask |= (int) flagsDevices.devWin8;
            }

            return bitmask;
        }//GetDetectionFlags()

        /// <summary>
        /// As we search for multiple cases the final order is the following:
        /// [OS] [Vendor] [Device model].
        /// All fields are strings.
        /// ex.
        ///     iOS/Apple/iPhone
        ///     iOS/Apple/iPad
        ///     iOS/Apple/
        ///     Android/Samsung/
        ///     Windows/Samsung/
        ///     Samsung/
        ///     Windows8+/PC/PC
        /// </summary>
        /// <returns>Device collection</returns>
        public List <DetectedDevice> GetDetectedDevices()
        {
            // Entries are appended in a fixed vendor order. Within each vendor, OS-specific
            // entries take precedence: the generic entry with a null os is added only when none of
            // that vendor's OS flags is set.
            List<DetectedDevice> result = new List<DetectedDevice>();

            // The hasIPod entry has a null os, unlike the iPad and iPhone entries. The three
            // checks are independent, so several of these entries can appear together.
            if (hasIPod)
            {
                result.Add(new DetectedDevice(null, "Apple", "iPod"));
            }

            if (hasIPad)
            {
                result.Add(new DetectedDevice("iOS", "Apple", "iPad"));
            }

            if (hasIPhone)
            {
                result.Add(new DetectedDevice("iOS", "Apple", "iPhone"));
            }

            if (hasSamsungAndroidDevice || hasSamsungWindowsDevice)
            {
                if (hasSamsungAndroidDevice)
                {
                    result.Add(new DetectedDevice("Android", "Samsung", null));
                }
                if (hasSamsungWindowsDevice)
                {
                    result.Add(new DetectedDevice("Windows", "Samsung", null));
                }
            }
            else if (hasSamsungKies || hasSamsungDevice)
            {
                result.Add(new DetectedDevice(null, "Samsung", null));
            }

            if (hasSonyPCCompanion)
            {
                result.Add(new DetectedDevice(null, "Sony", null));
            }

            // hasHTCAndoidUSBDriver counts as Android evidence here, so the driver file alone
            // yields an Android/HTC entry rather than the generic one. The generic entry needs
            // hasHTCSync, hasHTCSyncedDevice or hasHTCUSBDevice with none of the OS flags set.
            if (hasHTCSyncingAndroid || hasHTCAndoidUSBDriver || hasHTCSyncingWin || hasHTCAndoidUSBDevice || hasHTCWinUSBDevice)
            {
                if (hasHTCSyncingAndroid || hasHTCAndoidUSBDriver || hasHTCAndoidUSBDevice)
                {
                    result.Add(new DetectedDevice("Android", "HTC", null));
                }
                if (hasHTCSyncingWin || hasHTCWinUSBDevice)
                {
                    result.Add(new DetectedDevice("Windows", "HTC", null));
                }
            }
            else if (hasHTCSync || hasHTCSyncedDevice || hasHTCUSBDevice)
            {
                result.Add(new DetectedDevice(null, "HTC", null));
            }

            if (hasLGUSBAndroid || hasLGUSBWin)
            {
                if (hasLGUSBAndroid)
                {
                    result.Add(new DetectedDevice("Android", "LG", null));
                }
                if (hasLGUSBWin)
                {
                    result.Add(new DetectedDevice("Windows", "LG", null));
                }
            }
            else if (hasLGPCSuite || hasLGDriver)
            {
                result.Add(new DetectedDevice(null, "LG", null));
            }

            // The OS entry comes last and uses fixed strings for both vendor and name.
            if (hasWin8OrLater)
            {
                result.Add(new DetectedDevice("Windows8+", "PC", "PC"));
            }

            return result;
        }//GetDetectedDevices()

        #endregion // Result
    }
}
