/*
 * One episode of a programme, as the tv episode list item carries it.
 */
namespace jData.broadcast.tv
{
    public class ProgramEpisode
    {
    }
}
