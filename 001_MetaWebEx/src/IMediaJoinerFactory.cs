/*
 * Creates a media joiner bound to the listener that receives its events.
 */
namespace MetaWebEx
{
	public abstract class IMediaJoinerFactory : IClientAbstraction
	{
		public abstract IMediaJoiner CreateMediaJoiner(IMediaJoinerListener listener);
	}
}
