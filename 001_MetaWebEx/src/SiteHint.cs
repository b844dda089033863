/*
 * Describes supported sites: each SiteHint holds a name, URL, method, source key, help texts,
 * quality and hooking switches, plus browsers that can open it.
 */
using System.Collections.Generic;

namespace MetaWebEx
{
    /// <summary>
    /// Browser entry; concrete subclasses decide how Launch opens a URL.
    /// </summary>
    public abstract class SiteHintBrowser
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsProtected { get; set; }
        public bool IsInstalled { get; set; }
        public bool IsDefault { get; set; }

        public abstract bool Launch(string url);
    }

    public class SiteHint
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public Method Method { get; set; }
        /// <summary>
        /// Lookup key for SiteHints.FindSite, compared ignoring case.
        /// </summary>
        public string SourceKey { get; set; }

        public string Text1 { get; set; }
        public string HelpSection1 { get; set; }
        public string HelpSection2 { get; set; }
        public string HelpSection3 { get; set; }

        public MovieNameQuality MovieNameQuality { get; set; }
        public bool EnableHighSpeedHooking { get; set; }
        public bool HideInitialTagsDialog { get; set; }

        /// <summary>
        /// Starts null; nothing here creates the list.
        /// </summary>
        public List<SiteHintBrowser> Browsers { get; set; }
        public bool DisableVideoHookingOnUrlArrival { get; set; }
    }
}
