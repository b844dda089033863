/*
 * Track tags: text fields plus an unsigned track number and year.
 */
using System;

namespace MetaWebEx
{
	public class Tags
	{
		/// <summary>
		/// Track number and year start at 0; the text fields stay null.
		/// </summary>
		public Tags()
		{
			TrackNumber = 0;
			Year = 0;
		}

		public String Artist { get; set; }
		public String Title { get; set; }
		public String Album { get; set; }
		public String Genre { get; set; }
		public UInt32 TrackNumber { get; set; }
		public UInt32 Year { get; set; }
	}
}
