/*
 * Creates one adaptive streaming joiner for a given item id.
 */
namespace MetaWebEx
{
	public interface IAdaptiveStreamingJoinerFactory : IServiceAbstraction
	{
		IAdaptiveStreamingJoiner CreateAdaptiveStreamingJoiner(int itemId);
	}
}
