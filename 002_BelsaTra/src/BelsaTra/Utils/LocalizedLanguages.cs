/*
 * Maps two-letter ISO 639-1 language codes to a short display name, using a table built once in
 * the static constructor from the neutral cultures the runtime knows.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System.Globalization;
using BelsaTra.BaseServices.DebugUtils;

namespace BelsaTra.Utils
{
    /// <summary>
    /// Collection of culture related utilities.
    /// </summary>
    public class LocalizedLanguages
    {
        private static readonly Dictionary<string, string> languages;

        static LocalizedLanguages()
        {
            using( new ScopedTraceNET("LocalizedLanguages") )
            {
                // Cultures that share a two-letter code are grouped, and the first one's
                // DisplayName is cut at the first " (", e.g. "Name (Variant)" becomes "Name".
                // Groups with an empty code are dropped.
                languages = CultureInfo.GetCultures(CultureTypes.NeutralCultures).GroupBy(cultureInfo => cultureInfo.TwoLetterISOLanguageName).Where(cultureGroup => !string.IsNullOrEmpty(cultureGroup.Key)).ToDictionary(group => group.Key, group => Regex.Split(group.First().DisplayName, @"( \()")[0]);
            }
        }

        public static string GetDisplayName(string iso639_1LanguageCode)
        {
            try
            {
                // The lookup is case-sensitive, and an unknown code returns an empty string.
                return languages[iso639_1LanguageCode];
            }
            catch (KeyNotFoundException)
            {
                return string.Empty;
            }
        }
    }

    
}
