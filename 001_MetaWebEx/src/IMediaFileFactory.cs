/*
 * Creates a media file object for a given path.
 */
using System;

namespace MetaWebEx
{
	public abstract class IMediaFileFactory : IClientAbstraction
	{
		public abstract IMediaFile CreateMediaFile(String filePath);
	}
}
