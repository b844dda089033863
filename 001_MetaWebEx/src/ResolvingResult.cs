/*
 * Outcome of URL resolution: resolved URL, full title, plugin name and file extension.
 */
using System;

namespace MetaWebEx
{
	public class ResolvingResult
	{
		public String ResolvedUrl { get; set; }
		public String FullTitle { get; set; }
		public String PluginName { get; set; }
		public String FileExt { get; set; }
	}
}
