/*
 * A list item that carries a single podcast episode.
 */
namespace jData.broadcast.podcast
{
    public class EpisodeDetailListItem: ListItem
    {
        public PodcastEpisode episode { get; set; }
    }
}
