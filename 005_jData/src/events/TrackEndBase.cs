/*
 * Base of the track-end events.
 */
namespace jData.events
{
    public class TrackEndBase
    {
    }
}
