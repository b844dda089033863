/*
 * A podcast, as an episode list item carries it.
 */
namespace jData.broadcast.podcast
{
    public class Podcast
    {
    }
}
