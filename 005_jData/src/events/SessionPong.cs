/*
 * An event message that carries a command string and a time string.
 */
namespace jData.events
{
    public class SessionPong : TormeraAPIEventBase
    {
        public string command { get; set; }
        public string time { get; set; }
    }
}
