/*
 * Supplies the playback device name as a string.
 */
namespace MetaWebEx
{
	public abstract class IPlaybackDeviceProvider : IClientAbstraction
	{
		public abstract string GetPlaybackDevice();
	}
}
