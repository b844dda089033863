/*
 * Map of named statistics as strings, passed along with item and recording events.
 */
using System.Collections.Generic;

namespace MetaWebEx
{
	public class Stats : Dictionary<string, string>
	{
	}
}
