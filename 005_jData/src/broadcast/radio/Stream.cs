/*
 * Describes a radio station stream. On top of the stream base it adds station identity, logo and
 * its size, web and country details, ranking and cut-quality figures, genre names, favourite-list
 * status counters and a blacklist flag.
 */
using System.Collections.Generic;

namespace jData.broadcast.radio
{
    public class Stream : StreamBase
    {
        #region Getter and Setter properties
        public string stationUID { get; set; }
        public string logo { get; set; }
        public int logo_w { get; set; }
        public int logo_h { get; set; }
        public string web { get; set; }
        public string country { get; set; }
        public string flag { get; set; }
        public int ranking { get; set; }
        public int cutQuality { get; set; }
        public int perfectCuts { get; set; }
        public string streamDisplayType { get; set; }
        public List<string> genreNames { get; set; }
        public string favoriteType { get; set; }
        public int favstatStreamActiveList { get; set; }
        public int favstatStreamOtherList { get; set; }
        public int favstatSiblingActiveList { get; set; }
        public int favstatSiblingOtherList { get; set; }
        public int isBlacklisted { get; set; }
        #endregion

        public Stream()
            : base()
        {
            // Genre names start as an empty list and the blacklist flag at 0. The other integers
            // default to 0 and the strings to null.
            this.genreNames = new List<string>();
            this.isBlacklisted = 0;
        }
    }
}
