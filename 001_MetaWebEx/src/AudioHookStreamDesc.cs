/*
 * Describes one hooked audio stream: its wave format and the main process it belongs to.
 */
namespace MetaWebEx
{
    public class AudioHookStreamDesc
    {
        public WaveFormatEx Format { get; set; }
    	public string MainProcessName { get; set; }
    }
}
