/*
 * Base of the radio station streams.
 */
namespace jData.broadcast.radio
{
    public class StreamBase
    {
    }
}
