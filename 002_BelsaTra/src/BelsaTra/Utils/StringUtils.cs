/*
 * String helpers for title-casing text and for turning any text into a usable file name.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace BelsaTra.Utils {
    public static class StringUtils {

        /// <summary>
        /// Example: "the lord OF the rings" is lowercased, each word is capitalized to "The Lord Of
        /// The Rings", and then the listed short words are lowered to "The Lord of the Rings". A
        /// listed word that starts or ends the string keeps its capital, because the pattern needs
        /// whitespace on both sides.
        /// </summary>
        public static string Capitalize(this string s) {

            string result = rxMatchWords.Replace(s.ToLower(), m => m.Value.ToUpper());
            result = rxSpecialWords.Replace(result, m => m.Value.ToLower());
            return result;
        }
        private static readonly Regex rxMatchWords = new Regex(@"\b(\w)");
        private static readonly Regex rxSpecialWords = new Regex(@"\s(a|the|of|in|by|and)(?=\s)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Each character that is invalid in a file name or a path becomes an underscore, so
        /// "a/b:c" gives "a_b_c".
        /// </summary>
        public static string getValidFileName(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            else
            {
                return FileNameRegex.Replace(value, "_");
            }
            
        }

        private static Regex FileNameRegex = new Regex(string.Format("[{0}]",
              Regex.Escape(new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars()))));
        

    }
   

}
