/*
 * Adds a radio rip check and access to the URL ignore list to the basic feature contract.
 */
namespace MetaWebEx
{
    public interface IInternetFeature : IFeature
    {
        bool CheckRadioRip();
        IUrlIgnoreList GetUrlIgnoreList();
    }
}
