/*
 * Holds a country name, country code, latitude and longitude, all kept as strings rather than
 * numbers.
 */
namespace jData
{
    public class Location
    {
        #region Variables
        public string country_name { get; set; }
        public string country_code { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public Location()
            : base()
        {
            // All four values start as empty strings rather than null.
            this.country_name = string.Empty;
            this.country_code = string.Empty;
            this.latitude = string.Empty;
            this.longitude = string.Empty;
        }
    }
}
