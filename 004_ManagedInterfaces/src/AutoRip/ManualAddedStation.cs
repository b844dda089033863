/*
 * Plain record of a manually added station: name, mirror URL, bitrate, stream type, country code.
 */
namespace AutoRip
{
	public class ManualAddedStation
	{
		public string Name { get; set; }
		public string MirrorUrl { get; set; }
		public int Bitrate { get; set; }
		public eStreamType StreamType { get; set; }
		public string CountryCode { get; set; }
	}
}
