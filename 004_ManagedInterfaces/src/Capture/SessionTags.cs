namespace Capture
{
    /// <summary>
    /// Common set of tags used by the MP3 profiles to tag
    /// output files.
    /// </summary>
    public class SessionTags
    {
        public SessionTags()
        {
            Reset();
        }

        public string Artist
        {
            get;
            set;
        }

        public string Album
        {
            get;
            set;
        }

        public int Year
        {
            get;
            set;
        }

        public int TrackNumber
        {
            get;
            set;
        }

        public string Genre
        {
            get;
            set;
        }

        /// <summary>
        /// For the internal radio list, the session manager
        /// uses the next file index as a track number instead
        /// of appending to an existing counter.
        /// </summary>
        public bool AutoIncrementTrackNumber
        {
            get;
            set;
        }

        public void Reset()
        {
            Artist = "";
            Album = "";
            Year = 0;
            TrackNumber = 1;
            Genre = "";
            AutoIncrementTrackNumber = false;
        }
    }
}
