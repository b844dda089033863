/*
 * Disclaimer text with an optional more-info anchor and URL, both clearable through Reset.
 */
namespace MetaWebEx
{
    public class SiteHintsDisclaimer
    {
        public string Content { get; set; }
        public TMoreInfo MoreInfo { get; set; }

        /// <summary>
        /// MoreInfo starts null and is only set by assignment.
        /// </summary>
        public SiteHintsDisclaimer()
        {
        }

        public void Reset()
        {
            Content = string.Empty;
            // A null MoreInfo stays null; an existing one keeps its object and only has its fields
            // emptied.
            if (MoreInfo != null)
                MoreInfo.Reset();
        }

        public class TMoreInfo
        {
            /// <summary>
            /// Anchor and URL are both required up front; there is no parameterless constructor.
            /// </summary>
            public TMoreInfo(string anchor, string url)
            {
                Anchor = anchor;
                Url = url;
            }
    
            public string Anchor { get; set; }
            public string Url { get; set; }

            public void Reset()
            {
                Anchor = string.Empty;
                Url = string.Empty;
            }
        }
    }
}
