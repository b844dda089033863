/*
 * A list item that pairs a podcast episode with its podcast and an integer subscription flag. The
 * constructor sets the flag to 0 and both references to null.
 */
namespace jData.broadcast.podcast
{
    public class EpisodeListItem: ListItem
    {
        public int isSubscribed { get; set; }
        public PodcastEpisode episode { get; set; }
        public Podcast podcast { get; set; }

        public EpisodeListItem()
        {
            this.isSubscribed = 0;
            this.episode = null;
            this.podcast = null;
        }
    }
}
