/*
 * Session-wide tags handed to the stream recorder; the track number can be set to auto-increment.
 */
using System;

namespace MetaWebEx
{
	public class SessionTags
	{
		public String Artist { get; set; }
		public String Album { get; set; }
		public Int32 Year { get; set; }
		public String Genre { get; set; }
		public Int32 TrackNumber { get; set; }
		public Boolean AutoIncrementTrackNumber { get; set; }
	}
}
