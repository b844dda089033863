using System.Runtime.CompilerServices;

namespace MetaWebEx
{
    public abstract class IClientAbstraction
    {
    }
}
