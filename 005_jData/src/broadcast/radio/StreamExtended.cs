/*
 * A station stream that additionally carries a web content object.
 */
using jData.staticinfo;

namespace jData.broadcast.radio
{
    public class StreamExtended : Stream
    {
        public WebContent webContent {get;set;}
    }
}
