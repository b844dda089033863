/*
 * An event message that carries a resource name, a revision number, an artist and a title.
 */
namespace jData.events
{
    public class GetLocalTracks : TormeraAPIEventBase
    {
        public string resource { get; set; }
        public int revision { get; set; }

        public string artist { get; set; }
        public string title { get; set; }
    }
}
