/*
 * Holds the display data for one proposed station: logo, names, genre, country, bitrate, stream
 * type, licence icon and tooltip, and rank and cut quality percentages. Every property just stores
 * and returns its backing field, with no checks and no change events. A bound view therefore shows
 * whatever values are present when the binding reads them.
 */
using System;
using System.Windows.Media;

namespace AutoRip
{
    public class StationProposal
    {
        private ImageSource bitmapLogo = null;
        private String serverDisplayName;
        private String stationGenreDescription;
        private String countryCode;
        private String rippBitrate;
        private String streamType;
        private int    iconIndexLicense;
        private String iconLicenseToolTip;        
        private int    rankPercentage;
        private int    cutQualityPercentage;

        /// <summary>
        /// These are public fields rather than properties, so WPF bindings cannot target them; code
        /// must read them directly.
        /// </summary>
        public int serverID;
        public int stationCategory;
        public bool isSocialRadio;
        public string socialRadioUrl;

        /// <summary>
        /// Fields not set here keep their defaults: null for the names, genre, country, bitrate,
        /// stream type, tooltip and social radio URL, and 0 for stationCategory.
        /// </summary>
        public StationProposal()
        {
            isSocialRadio = false;
            this.serverID = 0;
            this.bitmapLogo = null;         // Must be NULL to avoid problems with "Binding" of an empty StationProposal object 
            this.iconIndexLicense = 0;
            this.rankPercentage = 0;
            this.cutQualityPercentage = 0;
        }

        public ImageSource BitmapLogo
        {
            get {
                return bitmapLogo;
            }
            set {
                bitmapLogo = value;
            }
        }

        public String ServerDisplayName
        {
            get
            {
                return serverDisplayName;
            }
            set
            {
                serverDisplayName = value;
            }
        }

        public String StationGenreDescription
        {
            get {
                return stationGenreDescription;
            }
            set {
                stationGenreDescription = value;
            }
        }

        public String CountryCode
        {
            get {
                return countryCode;
            }
            set {
                countryCode = value;
            }
        }

        public String RippBitrate
        {
            get {
                return rippBitrate;
            }
            set {
                rippBitrate = value;
            }
        }

        public String StreamType
        {
            get
            {
                return streamType;
            }
            set
            {
                streamType = value;
            }
        }

        /// <summary>
        /// Holds an index that is 0 after construction; no range is checked here.
        /// </summary>
        public int IconIndexLicense
        {
            get
            {
                return iconIndexLicense;
            }
            set
            {
                iconIndexLicense = value;
            }
        }

        public String IconLicenseToolTip
        {
            get {
                return iconLicenseToolTip;
            }
            set {
                iconLicenseToolTip = value;
            }
        }

        /// <summary>
        /// Called a percentage, but no range is enforced, so values outside 0 to 100 are stored as
        /// given.
        /// </summary>
        public int RankPercentage
        {
            get
            {
                return rankPercentage;
            }
            set
            {
                rankPercentage = value;
            }
        }

        /// <summary>
        /// As with RankPercentage, the value is stored unchecked.
        /// </summary>
        public int CutQualityPercentage
        {
            get
            {
                return cutQualityPercentage;
            }
            set
            {
                cutQualityPercentage = value;
            }
        }
    }
}
