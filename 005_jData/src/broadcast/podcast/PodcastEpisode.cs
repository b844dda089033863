/*
 * One episode of a podcast, as the podcast list items carry it.
 */
namespace jData.broadcast.podcast
{
    public class PodcastEpisode
    {
    }
}
