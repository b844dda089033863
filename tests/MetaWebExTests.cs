/*
 * Tests the site-hint lookup: FindSite matching on SourceKey without regard to case, the
 * audio-before-video search order of SiteMetadata, and what Reset leaves in hints and disclaimers.
 */
using MetaWebEx;
using Xunit;

namespace Tests
{
    public class MetaWebExTests
    {
        /// <summary>
        /// Empty subclass that only lets the tests create a SiteMetadata.
        /// </summary>
        private class Metadata : SiteMetadata
        {
        }

        private static SiteHint Hint(string key, string name)
        {
            return new SiteHint { SourceKey = key, Name = name };
        }

        [Fact]
        public void SiteHintsFindSiteIgnoresCaseAndResetEmpties()
        {
            var hints = new SiteHints();
            hints.Sites.Add(Hint("YouTube", "yt"));
            hints.Disclaimer.Content = "text";
            hints.Disclaimer.MoreInfo = new SiteHintsDisclaimer.TMoreInfo("a", "http://x");

            Assert.Equal("yt", hints.FindSite("youtube").Name);
            Assert.Null(hints.FindSite("vimeo"));

            // Reset clears Sites and sets the disclaimer strings, including those inside an
            // existing MoreInfo, to empty.
            hints.Reset();
            Assert.Empty(hints.Sites);
            Assert.Equal("", hints.Disclaimer.Content);
            Assert.Equal("", hints.Disclaimer.MoreInfo.Url);
            Assert.Equal("", hints.Disclaimer.MoreInfo.Anchor);
        }

        [Fact]
        public void SiteMetadataLooksAtAudioHintsBeforeVideoHints()
        {
            var metadata = new Metadata();
            metadata.AudioSiteHints.Sites.Add(Hint("site", "audio"));
            metadata.VideoSiteHints.Sites.Add(Hint("SITE", "video"));
            metadata.VideoSiteHints.Sites.Add(Hint("other", "video only"));

            // "Site" matches an entry in both lists; the audio one wins, and the video list is
            // searched only when audio has no match.
            Assert.Equal("audio", metadata.FindSite("Site").Name);
            Assert.Equal("video only", metadata.FindSite("OTHER").Name);
            Assert.Null(metadata.FindSite("none"));
        }

        [Fact]
        public void DisclaimerResetWithoutMoreInfo()
        {
            var disclaimer = new SiteHintsDisclaimer { Content = "c" };
            disclaimer.Reset();
            Assert.Equal("", disclaimer.Content);
            // A missing MoreInfo stays null after Reset.
            Assert.Null(disclaimer.MoreInfo);
        }
    }
}
