/*
 * Shared start, stop and mute contract; start takes a site hint source key.
 */
namespace MetaWebEx
{
    public interface IFeature
    {
        bool Start(string siteHintSourceKey);
        bool Stop();
        bool IsStarted();
        bool IsMuted { get; set; }
    }
}
