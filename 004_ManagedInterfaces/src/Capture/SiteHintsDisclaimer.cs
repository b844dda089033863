/*
 * Carries a disclaimer text for a site together with an optional link, given in TMoreInfo as
 * anchor text and URL. Both strings start empty, and MoreInfo starts as a TMoreInfo with empty
 * anchor and URL. Readers therefore get non-null values until a setter stores null.
 */
using System;

namespace Capture
{
    public class SiteHintsDisclaimer
    {
        public class TMoreInfo
        {
            private string _anchor = String.Empty;
            private string _url = String.Empty;

            /// <summary>
            /// Stores the arguments as given, so passing null replaces the empty-string defaults
            /// with null.
            /// </summary>
            public TMoreInfo(string anchor, string url)
            {
                _anchor = anchor;
                _url = url;
            }

            public string Anchor
            {
                get
                {
                    return _anchor;
                }
                set
                {
                    _anchor = value;
                }
            }

            public string Url
            {
                get
                {
                    return _url;
                }
                set
                {
                    _url = value;
                }
            }
        }

        private string _content = String.Empty;
        private TMoreInfo _moreInfo = new TMoreInfo(String.Empty, String.Empty);

        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }

        public TMoreInfo MoreInfo
        {
            get
            {
                return this._moreInfo;
            }
            set
            {
                this._moreInfo = value;
            }
        }
    }
}
