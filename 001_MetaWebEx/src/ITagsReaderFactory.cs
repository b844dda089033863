/*
 * Creates a tags reader for a given file path.
 */
using System;

namespace MetaWebEx
{
	public abstract class ITagsReaderFactory : IClientAbstraction
	{
		public abstract ITagsReader CreateTagsReader(String filePath);
	}
}
