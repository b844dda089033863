/*
 * A list item that carries one programme episode.
 */
namespace jData.broadcast.tv
{
    public class EpisodeDetailListItem: ListItem
    {
        public ProgramEpisode episode { get; set; }
    }
}
