/*
 * Sets the system default playback device by name, or resets it.
 */
namespace MetaWebEx
{
	public abstract class ISystemDefaultPlaybackDeviceResetter : IClientAbstraction
	{
		public abstract bool SetDevice(string deviceName);
		public abstract bool ResetDevice();
	}
}
