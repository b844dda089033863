/*
 * Empty common base for the abstract provider and callback classes here.
 */
namespace MetaWebEx
{
    public abstract class IClientAbstraction
    {
    }
}
