/*
 * Flags describing an item, such as link kind, encryption, adaptive streaming and whether it is
 * handled as audio.
 */
namespace MetaWebEx
{
	public class ItemAttribs
	{
		/// <summary>
		/// All six flags start false, the same value bool properties would get anyway.
		/// </summary>
		public ItemAttribs()
		{
			IsSocialRadio = false;
			IsMp3Link = false;
			IsEncrypted = false;
			IsVideoLink = false;
			IsAdaptiveStreaming = false;
            AsAudio = false;
		}

		public bool IsSocialRadio { get; set; }
		public bool IsMp3Link { get; set; }
		public bool IsEncrypted { get; set; }
		public bool IsVideoLink { get; set; }
		public bool IsAdaptiveStreaming { get; set; }
        public bool AsAudio { get; set; }
	}
}
