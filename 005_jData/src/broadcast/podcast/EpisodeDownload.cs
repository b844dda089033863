/*
 * A flat record of one podcast episode: author, display date, description, episode and podcast
 * names and IDs, media type, URL, web address and logo. Every field is a string that defaults to
 * null.
 */
namespace jData.broadcast.podcast
{
    public class EpisodeDownload
    {
        public string author { get; set; }
        public string displayPubDate { get; set; }
        public string episodeDescription { get; set; }
        public string episodeName { get; set; }
        public string episodeUID { get; set; }
        public string mediaType { get; set; }
        public string podcastName { get; set; }
        public string podcastUID { get; set; }
        public string url { get; set; }
        public string web { get; set; }
        public string logo { get; set; }
    }
}
