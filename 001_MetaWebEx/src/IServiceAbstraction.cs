namespace MetaWebEx
{
    public interface IServiceAbstraction
    {
    }
}
