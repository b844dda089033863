/*
 * Holds audio and video site hints and categorized web links; the setters are protected, so only
 * subclasses can replace these objects.
 */
namespace MetaWebEx
{
    public abstract class SiteMetadata : IServiceAbstraction
    {
        public SiteHints AudioSiteHints { get; protected set; }
        public SiteHints VideoSiteHints { get; protected set; }
        public SourcesByCategory WebLinks { get; protected set; }

        /// <summary>
        /// All three collections exist from construction, so readers get a non-null object until a
        /// subclass replaces one.
        /// </summary>
        public SiteMetadata()
        {
            AudioSiteHints = new SiteHints();
            VideoSiteHints = new SiteHints();
            WebLinks = new SourcesByCategory();
        }

        /// <summary>
        /// Searches audio hints first, so when both lists share a source key the audio entry wins;
        /// returns null if neither matches.
        /// </summary>
        public SiteHint FindSite(string sourceKey)
        {
            SiteHint site = AudioSiteHints.FindSite(sourceKey);
            if (site != null)
                return site;

            site = VideoSiteHints.FindSite(sourceKey);
            if (site != null)
                return site;

            return null;
        }
    }
}
