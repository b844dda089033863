/*
 * Describes a raw video frame: dimensions, row pitch, byte size, two format codes and bits per
 * pixel.
 */
using System;

namespace MetaWebEx
{
	public class VideoFrameDesc
	{
		public VideoFrameDesc()
		{
			// Reset sets every field to 0, so a new descriptor starts all zero.
			Reset();
		}

		/// <summary>
		/// Private, so zeroing happens only at construction.
		/// </summary>
		private void Reset()
		{
			Width = 0;
			Height = 0;
			Pitch = 0;
			Size = 0;
			FourCc = 0;
			FourCcEx = 0;
			Bpp = 0;
		}

		public UInt32 Width { get; set; }
		public UInt32 Height { get; set; }
		public UInt32 Pitch { get; set; }
		public UInt32 Size { get; set; }
		public UInt32 FourCc { get; set; }
		public UInt32 FourCcEx { get; set; }
		public UInt32 Bpp { get; set; }
	};
}
