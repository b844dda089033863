/*
 * Web links grouped by category: a dictionary from SourceCategory to its list of name and URL
 * elements.
 */
using System.Collections.Generic;

namespace MetaWebEx
{
	public class SourceElement
	{
		/// <summary>
		/// Set only through the constructor or by a subclass.
		/// </summary>
		public string Name { get; protected set; }
		public string Url { get; protected set; }

		public SourceElement(string name, string url)
		{
			Name = name;
			Url = url;
		}
	}

	/// <summary>
	/// No Equals or GetHashCode override, so dictionary keys match by reference: two categories
	/// with equal names are separate keys.
	/// </summary>
	public class SourceCategory
	{
		public string Name { get; protected set; }
		public bool IsSocialRadio { get; protected set; }

		public SourceCategory(string name, bool isSocialRadio)
		{
			Name = name;
			IsSocialRadio = isSocialRadio;
		}
	}

	public class SourcesByCategory : Dictionary<SourceCategory, List<SourceElement>>
	{
		public SourcesByCategory()
		{
		}
	}
}
