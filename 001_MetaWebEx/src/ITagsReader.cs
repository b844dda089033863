/*
 * Reads tags into a Tags object passed by reference.
 */
using System;

namespace MetaWebEx
{
	public abstract class ITagsReader : IClientAbstraction
	{
		public abstract Boolean Read(ref Tags tags);
	}
}
