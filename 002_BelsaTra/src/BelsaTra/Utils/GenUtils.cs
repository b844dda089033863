/*
 * Static helpers for a WPF desktop app. They read files and packed resources into strings or byte
 * arrays, convert boxed values tolerantly, compute MD5 and hex encodings, pull payloads out of
 * drag-and-drop data, scale rectangles, clean up file and station names, and read registry
 * settings for the default browser and the proxy. Most file and registry helpers catch exceptions,
 * then log or swallow them. Instead of throwing, they return null, false, zero or a fallback. The
 * only shared state is the generation value, read from generation.ini on first use, cached in a
 * static field and used by GetSpecialFolder to build a per-generation folder.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Windows.Controls;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Management;
using Microsoft.Win32;

namespace BelsaTra.Utils
    {
    public class GenUtils
        {
        #region Constants

        /// <summary>
        /// Custom clipboard format names that GetDragMOPFilePaths and GetDragSearchLinks look for
        /// in a drop's data object; the drag source has to put its data under exactly these
        /// strings.
        /// </summary>
        public const string STR_MOP_FILE_DROP = "{DD1A23AC-52C5-4C01-9F75-AB8FC636B769}";
        public const string STR_SEARCH_LINK_DROP = "{C81CDA3A-1D5C-11E0-96B0-577ADFD72085}";

        public const string tormera_company_name = "BelsaTra";
        /// <summary>
        /// Used whenever generation.ini is missing, has no usable generation entry, or cannot be
        /// read.
        /// </summary>
        public const string tormera_app_generation_fallback = "2016";
        /// <summary>
        /// GetSpecialFolder appends the generation value to this relative prefix, so with the
        /// fallback the subfolder is this prefix followed by 2016.
        /// </summary>
        public const string tormera_path_base = @"BelsaTra\Tormera_";
        #endregion


        #region File System

        /// <summary>
        /// Reads the whole file, letting StreamReader detect the encoding. Any failure, such as a
        /// missing file or denied access, is logged at debug level and yields null, so callers must
        /// check for null.
        /// </summary>
        public static string FileToString(string path)
            {
            try
                {
                TextReader tr = new StreamReader(path);
                string fileContents = tr.ReadToEnd();
                tr.Close();
                return fileContents;
                }
            catch (Exception ex)
                {
                Logger.Instance().WriteLog(LogLevels.Debug, ex.Message);
                }
            return null;
            }

        /// <summary>
        /// Path.GetExtension returns only the last extension with its leading dot, so
        /// "archive.tar.gz" gives "gz" and "readme" gives an empty string.
        /// </summary>
        public static string FileExtensionWithoutDot(string filePath)
        {
            string ext = Path.GetExtension(filePath);
            if (!string.IsNullOrEmpty(ext))
            {
                return ext.Replace(".", string.Empty);
            }
            return string.Empty;
        }
        public static Stream StreamFromString(string data)
            {
            // ASCII encoding turns every non-ASCII character into '?', so the stream only
            // reproduces ASCII text exactly.
            byte[] byteArray = Encoding.ASCII.GetBytes(data);
            return new MemoryStream(byteArray);
            }

        /// <summary>
        /// Lowercases the path, converts forward slashes to the platform separator and strips a
        /// single trailing separator, so paths differing only in case or slash style compare equal;
        /// "C:/Data/" becomes "c:\data" on Windows.
        /// </summary>
        public static string NormalizePath(string path)
            {
            if (path == null)
                return path;

            string normalized = path.ToLower();
            normalized = normalized.Replace('/', Path.DirectorySeparatorChar);

            // remove trailing slash if existing
            if (normalized.EndsWith(Path.DirectorySeparatorChar.ToString()))
                normalized = normalized.Substring(0, normalized.Length - 1);

            return normalized;
            }

        #endregion



        /// <summary>
        /// Turns the two-character sequence backslash-n into a real newline character; null and
        /// empty strings are returned unchanged.
        /// </summary>
        public static string MakeMultiline(string str)
        {
            if (str == null || str == string.Empty)
                return str;

            return str.Replace("\\n", "\n");
        }


        #region executable location
        public static string GetAppDir()
            {
            // Uses the assembly containing this class, which can differ from the entry assembly
            // used by GetAppPath when this code sits in a library; generation.ini is looked up
            // here.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }

        public static string GetAppPath()
            {
            return Assembly.GetEntryAssembly().Location;
            }
        #endregion

        public static int MakeInt(int? val)
            {
            return val ?? 0;
            }

        /// <summary>
        /// Allocates an array of the stream's full length, reads into it and closes the stream, so
        /// the caller's stream is consumed and disposed here. Convert.ToInt32 throws
        /// OverflowException for lengths above int.MaxValue, and the callers' catch blocks turn
        /// that into a false result.
        /// </summary>
        private static void ReadStreamBytes(Stream stream, out byte[] bytes, out long size)
            {
            size = stream.Length;
            bytes = new byte[size];
            stream.Read(bytes, 0, Convert.ToInt32(size));
            stream.Close();
            }

        #region read from file
        /// <summary>
        /// FileShare.Read lets other readers keep the file open while it is read. On any failure,
        /// bytes is null, size is 0 and false is returned.
        /// </summary>
        public static bool FileToBytes(string path, out byte[] bytes, out long size)
            {
            try
                {
                FileStream sr = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);

                ReadStreamBytes(sr, out bytes, out size);

                return true;
                }
            catch (Exception ex)
                {
                Logger.Instance().WriteLog(LogLevels.Debug, ex.Message);

                bytes = null;
                size = 0;
                }

            return false;
            }

        public static bool ResourceFileToBytes(string resPath, out byte[] bytes, out long size)
            {
            try
                {
                // Relative pack URI into the Resources folder of the TormeraGUI assembly, so
                // resPath "img/a.png" resolves to TormeraGUI;component/Resources/img/a.png.
                string resource = @"TormeraGUI;component/Resources/" + resPath;
                System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri(resource, UriKind.Relative));

                ReadStreamBytes(streamInfo.Stream, out bytes, out size);

                return true;
                }
            catch (Exception ex)
                {
                // A resource that cannot be found or read ends up here, so the method logs it and
                // returns false with null bytes.
                Logger.Instance().WriteLog(LogLevels.Debug, ex.Message);

                bytes = null;
                size = 0;
                }

            return false;
            }
        #endregion

        #region conversion
        /// <summary>
        /// Null, values without IConvertible and values that fail to convert all give 0, so a real
        /// 0 cannot be told apart from a failure. The invariant culture makes the string "1.5" give
        /// 1.5 under any user locale.
        /// </summary>
        public static double ObjectToDouble(object o)
            {
            double val = 0;
            try
                {
                IConvertible convertible = o as IConvertible;
                if (convertible != null)
                    val = Convert.ToDouble(convertible, CultureInfo.InvariantCulture);
                }
            catch (Exception)
                {
                // silently catch exception
                }

            return val;
            }

        /// <summary>
        /// Doubles are rounded to the nearest even integer (2.5 gives 2), but the string "2.5"
        /// fails integer parsing and gives 0, as does any value outside the int range.
        /// </summary>
        public static int ObjectToInt(object o)
            {
            int val = 0;
            try
                {
                IConvertible convertible = o as IConvertible;
                if (convertible != null)
                    val = Convert.ToInt32(convertible, CultureInfo.InvariantCulture);
                }
            catch (Exception)
                {
                // silently catch exception
                }

            return val;
            }

        /// <summary>
        /// Strings convert only if they read "true" or "false" in any case, numbers convert as
        /// nonzero-is-true, and everything else, including null, gives false.
        /// </summary>
        public static bool ObjectToBool(object o)
            {
            bool val = false;
            try
                {
                IConvertible convertible = o as IConvertible;
                if (convertible != null)
                    val = Convert.ToBoolean(convertible, CultureInfo.InvariantCulture);
                }
            catch (Exception)
                {
                // silently catch exception
                }

            return val;
            }
        #endregion

        #region MD5
            public static string CalculateMD5Hash(string input)
                {
                // step 1, calculate MD5 hash from input
                MD5 md5 = System.Security.Cryptography.MD5.Create();
                // ASCII encoding maps non-ASCII characters to '?', so strings differing only in
                // such characters produce the same hash.
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hash = md5.ComputeHash(inputBytes);

                // step 2, convert byte array to hex string
                StringBuilder sb = new StringBuilder();
                // Each of the 16 hash bytes becomes two lowercase hex digits, giving a
                // 32-character string.
                for (int i = 0; i < hash.Length; i++)
                        {
                        sb.Append(hash[i].ToString("x2"));
                        }
                return sb.ToString();
                }

            #region Binascii
            /// <summary>
            /// Decodes consecutive pairs of hex digits. The size rounds down, so a trailing odd
            /// character is ignored: "abc" gives the single byte 0xAB. A non-hex pair makes
            /// Convert.ToByte throw FormatException.
            /// </summary>
            public static byte[] unhexlify(string hexString)
                {
                int size = hexString.Length / 2;
                byte[] decoded = new byte[size];
                for (int c = 0; c < size; c++)
                    {
                    decoded[c] = Convert.ToByte(hexString.Substring((2 * c), 2), 16);
                    }

                return decoded;
                }

            /// <summary>
            /// Inverse of unhexlify, writing two lowercase hex digits per byte; an empty array
            /// gives an empty string.
            /// </summary>
            public static string hexlify(byte[] byteArray)
                {
                StringBuilder hex = new StringBuilder(2 * byteArray.Length);
                foreach (byte b in byteArray)
                    {
                    hex.AppendFormat("{0:x2}", b);
                    }
                return hex.ToString();
                }
            #endregion
        #endregion

        #region File Stream Methods

        /// <summary>
        /// Opens the file read-only with FileShare.Read so other readers can share it. The caller
        /// owns the returned reader, and disposing it also closes the underlying FileStream.
        /// </summary>
        public static StreamReader GetSharedStreamReader(string filePath)
            {
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            return new StreamReader(fs);
            }

        /// <summary>
        /// Returns null when the custom format is absent or its payload is not a string array.
        /// </summary>
        public static string[] GetDragMOPFilePaths(IDataObject dataObject)
            {

            if(dataObject.GetDataPresent(STR_MOP_FILE_DROP))
                return dataObject.GetData(STR_MOP_FILE_DROP) as string[];

            return null;
            }
        /// <summary>
        /// Uses the standard Explorer file-drop format; returns null when no files are being
        /// dropped.
        /// </summary>
        public static string[] GetDragFilePaths(IDataObject dataObject)
            {

            if (dataObject.GetDataPresent(DataFormats.FileDrop))
                return dataObject.GetData(DataFormats.FileDrop) as string[];

            return null;
            }

        /// <summary>
        /// Search links travel as a MemoryStream under the custom format; returns null when the
        /// format is absent or holds another type.
        /// </summary>
        public static MemoryStream GetDragSearchLinks(IDataObject dataObject)
            {
            if (dataObject.GetDataPresent(STR_SEARCH_LINK_DROP))
                return dataObject.GetData(STR_SEARCH_LINK_DROP) as MemoryStream;

            return null;
            }
        #endregion

        #region win touch device
        /// <summary>
        /// Returns true at the first tablet device WPF reports as Touch; stylus-only tablets and
        /// machines with no tablet devices give false.
        /// </summary>
        public static bool IsTouchDevice()
            {
            // check if any tablet device in collection supports touch
            foreach (TabletDevice tabletDevice in Tablet.TabletDevices)
                {
                if (tabletDevice.Type == TabletDeviceType.Touch)
                    {
                    return true;
                    }
                }

            // pc does not support touch
            return false;
            }
        #endregion

        /// <summary>
        /// X and Y are always divided by zoom, while the flag decides whether Width and Height are
        /// scaled as well. For (10,20,100,50) at zoom 2, the flag gives (5,10,50,25); without it
        /// the result is (5,10,100,50).
        /// </summary>
        public static Rect UnzoomRect(Rect r, double zoom, bool bAlsoMoveRect)
            {
            Rect rRes = r;
            rRes.X /= zoom;
            rRes.Y /= zoom;
            if(bAlsoMoveRect)
                {
                rRes.Width /= zoom;
                rRes.Height /= zoom;
                }

            return rRes;
            }
        /// <summary>
        /// Mirror of UnzoomRect using multiplication, so zooming an unzoomed rectangle with the
        /// same zoom and flag restores it, apart from floating-point rounding.
        /// </summary>
        public static Rect ZoomRect(Rect r, double zoom, bool bAlsoMoveRect)
            {
            Rect rRes = r;
            rRes.X *= zoom;
            rRes.Y *= zoom;
            if (bAlsoMoveRect)
                {
                rRes.Width *= zoom;
                rRes.Height *= zoom;
                }

            return rRes;
            }

        /// <summary>
        /// Replaces each character from Path.GetInvalidFileNameChars, which on Windows includes
        /// path separators and ':', writing back into the caller's variable; "a:b/c" becomes
        /// "a_b_c".
        /// </summary>
        public static void FileNameMakeSystemCompliant(ref string fileName, char replacement = '_')
            {
            char[] invalids = Path.GetInvalidFileNameChars();
            foreach (char ch in invalids)
                {
                fileName = fileName.Replace(ch, replacement);
                }
            }

        /// <summary>
        /// Keeps the dot plus the leading run of letters and digits of the extension and cuts at
        /// the first other character. The loop starts at 1 to skip the dot, so "photo.jpg#1" yields
        /// ".jpg". A URL without an extension yields an empty string.
        /// </summary>
        public static string ExtractAndFixExtensionFromUrl(string url)
            {
            string ext = Path.GetExtension(url);
            if (!string.IsNullOrEmpty(ext))
                {
                for (int i = 1; i < ext.Length; ++i)
                    {
                    if (!Char.IsLetterOrDigit(ext[i]))
                        {
                        ext = ext.Substring(0, i);
                        break;
                        }
                    }
                }

            return ext;
            }

        /// <summary>
        /// Builds a lowercase slug from at most the first 40 characters. ASCII letters and digits
        /// are kept, the listed lowercase accented letters are transliterated, and every other
        /// character, including uppercase umlauts, becomes a hyphen. Once those other characters
        /// reach half the examined length (integer division), an empty string is returned instead.
        /// For "Radio 1 FM", length 10 gives a limit of 5, two spaces pass, and the result is
        /// "radio-1-fm". A one-character name has a limit of 0, so one unlisted character empties
        /// it.
        /// </summary>
        public static string normalizeStationName4DirectLinks(string originalName)
            {
            int strLengthMax = ((originalName.Length > 40) ? 40 : originalName.Length);
            int strErrMax = strLengthMax / 2;

            StringBuilder strBuild = new StringBuilder();
            int strErr = 0;
            for (int i = 0; i < strLengthMax; ++i)
                {
                char curChar = originalName[i];
                if ((curChar >= 'A' && curChar <= 'Z') || (curChar >= 'a' && curChar <= 'z') || (curChar >= '0' && curChar <= '9'))
                    {
                    strBuild.Append(curChar);
                    continue;
                    }

                switch (curChar)
                    {
                    case 'ä':
                        strBuild.Append("ae");
                        break;

                    case 'ü':
                        strBuild.Append("ue");
                        break;

                    case 'ö':
                        strBuild.Append("oe");
                        break;

                    case 'é':
                        strBuild.Append("e");
                        break;

                    case 'è':
                        strBuild.Append("e");
                        break;

                    case 'ê':
                        strBuild.Append("e");
                        break;

                    case 'ß':
                        strBuild.Append("ss");
                        break;

                    default:
                        ++strErr;
                        if (strErr >= strErrMax)
                            return String.Empty;

                        strBuild.Append("-");
                        break;
                    }
                }

            return strBuild.ToString().ToLower();
            }

        private enum browsers { none, InternetExplorer, Firefox, Chrome, Opera, unknown };
        /// <summary>
        /// Reads the default command of the http protocol handler, lowercases it and tests the
        /// executable names in the order shown, with Opera matched on its name alone. A missing
        /// value or any registry error gives none, and an unmatched command gives unknown.
        /// </summary>
        private static browsers GetDefaultBrowser()
            {
            try
                {
                string path = Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\http\shell\open\command", null, null) as string;
                if (String.IsNullOrEmpty(path))
                    {
                    return browsers.none;
                    }

                path = path.ToLower();
                if (path.IndexOf("iexplore.exe") >= 0)
                    return browsers.InternetExplorer;

                if (path.IndexOf("firefox.exe") >= 0)
                    return browsers.Firefox;

                if (path.IndexOf("chrome.exe") >= 0)
                    return browsers.Chrome;

                if (path.IndexOf("opera") >= 0)
                    return browsers.Opera;

                return browsers.unknown;
                }
            catch (Exception)
                {
                }

            return browsers.none;
            }

        public static bool IsDefaultBrowserIE()
            {
            return GetDefaultBrowser() == browsers.InternetExplorer;
            }

        public static bool IsIEProxyEnabled()
            {
            try
                {
                // Registry.GetValue returns null when the key or the ProxyEnable value is missing;
                // ObjectToInt turns that into 0, so a missing setting reads as disabled, and any
                // nonzero DWORD counts as enabled.
                int val = ObjectToInt(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings","ProxyEnable", null));
                return val == 0 ? false : true;
                }
            catch (Exception)
                {
                }
            return false;
            }

        /// <summary>
        /// Generation value shared by all calls. It is filled on the first call, and since it then
        /// always holds a non-empty string, the file is never read again.
        /// </summary>
        static string generation;
        /// <summary>
        /// Looks for generation.ini in the GetAppDir folder. After the "[Settings]" line, it takes
        /// the first line beginning with "generation" that contains '=' and returns the trimmed
        /// text after the first '='. The line "generation = 17" gives strGen " = 17", idx 1 and the
        /// value "17". Later sections are searched too, because no section end is detected.
        /// </summary>
        public static string GetTormeraAppGeneration()
            {
            if (string.IsNullOrEmpty(generation))
                {
                try
                    {
                    string gen = null;
                    string generationFileName = GetAppDir() + @"\generation.ini";
                    if (File.Exists(generationFileName))
                        {
                        StreamReader file = new StreamReader(generationFileName);
                        // search for [Settings] section
                        string section;
                        // The empty loop body discards lines up to and including one exactly equal
                        // to "[Settings]". A header with other case or surrounding spaces is not
                        // matched, so the whole file is consumed and the fallback applies.
                        while ((section = file.ReadLine()) != null && "[Settings]" != section)
                            ;
                        // read generation no.
                        string line;
                        while ((line = file.ReadLine()) != null)
                            {
                            if (line.Length >= "generation".Length)
                                {
                                if ("generation" == line.Substring(0, "generation".Length))
                                    {
                                    string strGen = line.Substring("generation".Length);
                                    if (!string.IsNullOrEmpty(strGen))
                                        {
                                        int idx = strGen.IndexOf('=');
                                        if (idx >= 0 && strGen.Length > idx)
                                            {
                                            // return trimmed value
                                            gen = strGen.Substring(idx + 1).Trim();
                                            break;
                                            }
                                        }
                                    }
                                }
                            }
                        file.Close();
                        }

                    // An empty or missing value also falls back, which keeps the cache non-empty
                    // after this point.
                    if (string.IsNullOrEmpty(gen))
                            {
                            generation = tormera_app_generation_fallback;
                            }
                        else
                            generation = gen;
                        }
                    catch (Exception)
                        {
                        // Any error while opening or reading the file also falls back to the fixed
                        // generation.
                        generation = tormera_app_generation_fallback;
                        }
                    }

                return generation;
                }

        /// <summary>
        /// Joins the system folder, an optional per-generation subfolder and a trailing relative
        /// part. ApplicationData with isTormeraFolder true and extension "logs" gives the roaming
        /// AppData path, then the prefix plus the generation, then "logs". Empty parts leave the
        /// path unchanged, but a rooted extension replaces the whole result, as Path.Combine does.
        /// </summary>
        public static string GetSpecialFolder(Environment.SpecialFolder rootType, bool isTormeraFolder = false, string extension = "")
            {
            string appData = Environment.GetFolderPath(rootType);
            string subFolder = "";
            if (isTormeraFolder)
                {
                subFolder = tormera_path_base + GetTormeraAppGeneration();
                }
            string pathA = Path.Combine(appData, subFolder);
            return Path.Combine(pathA, extension);
            }
        /// <summary>
        /// Returns defaultValue when the dictionary is null, the name is empty or the key is
        /// absent. A stored entry is returned as is, even when it is null.
        /// </summary>
        public static Object GetResource(ResourceDictionary dictionary, string resName, Object defaultValue)
            {
            if (dictionary == null || string.IsNullOrEmpty(resName))
                return defaultValue;

            if (dictionary.Contains(resName))
                return dictionary[resName];

            return defaultValue;
            }


        /// <summary>
        /// Streams the file through MD5 without loading it whole and returns 32 lowercase hex
        /// characters. Unlike the other file helpers, it lets I/O exceptions reach the caller.
        /// </summary>
        public static string GetFileHash(string filePath)
            {
            using (var md5 = MD5.Create())
                {
                using (var stream = File.OpenRead(filePath))
                    {
                    byte[] hash = md5.ComputeHash(stream);

                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < hash.Length; i++)
                        {
                        sb.Append(hash[i].ToString("x2"));
                        }

                    return sb.ToString();
                    }
                }
            }

        /// <summary>
        /// Recreates the directory tree first, then copies every file and overwrites existing ones.
        /// Each destination path is made by textual replacement of source with destination inside
        /// the found path, so both arguments need the same spelling as the enumerated paths. The
        /// first exception stops the copy and returns false, leaving already copied items in place.
        /// </summary>
        public static bool XCopy(string source, string destination)
            {
            try
                {
                //Now Create all of the directories
                foreach (string dirPath in Directory.GetDirectories(source, "*", SearchOption.AllDirectories))
                    {
                    Directory.CreateDirectory(dirPath.Replace(source, destination));
                    }
                // Creates the destination root even when source has no subdirectories, since files
                // at the top level are copied straight into it.
                Directory.CreateDirectory(destination);

                //Copy all the files
                foreach (string newPath in Directory.GetFiles(source, "*.*", SearchOption.AllDirectories))
                    {
                    File.Copy(newPath, newPath.Replace(source, destination), true);
                    }

                }
            catch (Exception)
                {
                return false;
                }

            return true;
            }
        }
    }
