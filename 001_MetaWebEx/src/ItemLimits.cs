/*
 * Per-item limits and whether they were reached, as returned by ILicenseChecker.GetItemLimits.
 */
namespace MetaWebEx
{
	public class ItemLimits
	{
		/// <summary>
		/// Defaults: allowed, size and time limits both -1, neither limit reached.
		/// </summary>
		public ItemLimits()
		{
			IsAllowed = true;
			SizeLimit = -1;
			TimeLimit = -1;
			SizeLimitReached = false;
			TimeLimitReached = false;
		}

		public bool IsAllowed { get; set; }
		public long SizeLimit { get; set; }
		public int TimeLimit { get; set; }
		public bool SizeLimitReached { get; set; }
		public bool TimeLimitReached { get; set; }
	}
}
