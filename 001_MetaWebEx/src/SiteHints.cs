/*
 * A list of site hints plus a disclaimer, with a reset and a case-insensitive lookup by source
 * key.
 */
using System;
using System.Collections.Generic;

namespace MetaWebEx
{
	public class SiteHints
	{
		public List<SiteHint> Sites { get; set; }
		public SiteHintsDisclaimer Disclaimer { get; set; }

		/// <summary>
		/// Both members are created here, so Reset and FindSite can use them without null checks.
		/// </summary>
		public SiteHints()
		{
			Sites = new List<SiteHint>();
			Disclaimer = new SiteHintsDisclaimer();
		}

		public void Reset()
		{
			Sites.Clear();
			Disclaimer.Reset();
		}

		public SiteHint FindSite(string sourceKey)
		{
			foreach (var site in Sites)
			{
				if (site.SourceKey.Equals(sourceKey, StringComparison.OrdinalIgnoreCase))
					return site;
			}

            // No match, including an empty list, returns null.
            return null;
		}
	}
}
