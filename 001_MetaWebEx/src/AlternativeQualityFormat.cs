using System;

namespace MetaWebEx
{
	public class AlternativeQualityFormat
	{
		public AlternativeQualityFormat()
		{
			Number = -1;
			Ext = String.Empty;
			Type = FormatType.None;
		}

		public enum FormatType
		{
			// don't change the order of the entries! Due to legacy reasons, the values need to remain in the exact order as they are.
			None = -1,
			AudioVideo = 0,
			AudioOnly = 1,
			VideoOnly = 2
		};

		public Int32 Number { get; set; }
		public String Ext { get; set; }
		public FormatType Type { get; set; }
	}
}
