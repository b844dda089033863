/*
 * Base of the event messages that an event wait returns.
 */
namespace jData.events
{
    public class TormeraAPIEventBase
    {
    }
}
