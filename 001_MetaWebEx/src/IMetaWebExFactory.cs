/*
 * Creates a new engine instance implementing IMetaWebEx.
 */
namespace MetaWebEx
{
	public interface IMetaWebExFactory : IServiceAbstraction
	{
		IMetaWebEx CreateMetaWebEx();
	}
}
