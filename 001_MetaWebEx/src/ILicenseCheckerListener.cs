/*
 * Receives a parameterless notice that the license changed.
 */
namespace MetaWebEx
{
    public interface ILicenseCheckerListener : IServiceAbstraction
    {
        void OnLicenseChanged();
    }
}
