/*
 * Checks jData value types directly through their fields: equality and ToString of
 * TrackSearchResult, which navigation target type names count as valid, and the starting values of
 * several data classes. No state is shared between cases.
 */
using jData;
using jData.broadcast.podcast;
using jData.broadcast.radio;
using jData.events;
using jData.media;
using Xunit;

namespace Tests
{
    public class JDataTests
    {
        /// <summary>
        /// Sets only the fields that equality is expected to use. A null resolver leaves
        /// resolvingInformation null, and the url varies with the item id.
        /// </summary>
        private static TrackSearchResult Result(int item, int group, string source, string resolver)
        {
            return new TrackSearchResult
            {
                itemID = item, groupID = group, source = source,
                resolvingInformation = resolver == null ? null : new ResolvingInformation { resolver = resolver, url = "http://h/" + item }
            };
        }

        [Fact]
        public void TrackSearchResultsAreEqualByIdsSourceAndResolvingInformation()
        {
            TrackSearchResult result = Result(7, 3, "Local", "web");
            // Source differs only in case, and title, rating, duration and av differ too. The
            // results are still expected equal, so equality ignores those fields and the case of
            // source.
            TrackSearchResult same = Result(7, 3, "local", "web");
            same.title = "other title";
            same.rating = 5;
            same.duration = 100;
            same.av = "x";

            Assert.True(result.Equals(same));
            Assert.True(result.Equals((object)same));
            // Finding the equal copy in a HashSet also needs GetHashCode to agree with Equals.
            Assert.Contains(same, new System.Collections.Generic.HashSet<TrackSearchResult> { result });
            Assert.True(Result(7, 3, "a", null).Equals(Result(7, 3, "A", null)));
            Assert.False(result.Equals(Result(8, 3, "Local", "web")));
            Assert.False(result.Equals(Result(7, 4, "Local", "web")));
            Assert.False(result.Equals(Result(7, 3, "Remote", "web")));
            Assert.False(result.Equals(Result(7, 3, "Local", "file")));
            // Resolving information on one side only makes the results differ, while null on both
            // sides still counts as equal.
            Assert.False(result.Equals(Result(7, 3, "Local", null)));
            Assert.False(result.Equals((TrackSearchResult)null));
            // Comparing with an object of another type, even a string of the type's name, gives
            // false.
            Assert.False(result.Equals("TrackSearchResult"));

            result.title = "Song";
            // ToString shows the item and group ids and then the title.
            Assert.Equal("TrackSearchResult[i=7,g=3][Song]", result.ToString());
        }

        [Fact]
        public void NavigationTargetTypeIsValidWhenEmptyOrResolvable()
        {
            Assert.True(ValidateJsonHelper.IsNavigationTargetTypeValid(null));
            Assert.True(ValidateJsonHelper.IsNavigationTargetTypeValid(""));
            // Null and empty are valid; any other name must resolve to a type.
            Assert.True(ValidateJsonHelper.IsNavigationTargetTypeValid("System.String"));
            Assert.True(ValidateJsonHelper.IsNavigationTargetTypeValid("jData.Location"));
            Assert.False(ValidateJsonHelper.IsNavigationTargetTypeValid("jData.NoSuchView"));
            // A malformed generic type name is expected to give false rather than throw.
            Assert.False(ValidateJsonHelper.IsNavigationTargetTypeValid("System.Collections.Generic.List`1[[System.String"));
        }

        [Fact]
        public void AccumulationInformationToStringAndStartingValues()
        {
            var info = new TrackSearchResultsAccumulationInformationEntityItem();
            // A fresh accumulation item prints zeros and an empty state.
            Assert.Equal("AccInfo[displayed=0, available=0, state=]", info.ToString());
            info.resultsDisplayed = 20;
            info.resultsAvailable = 150;
            info.searchState = "final";
            Assert.Equal("AccInfo[displayed=20, available=150, state=final]", info.ToString());
            Assert.Equal(0, info.isFavorite);

            var events = new EventList();
            // Fresh objects start with empty strings and empty collections rather than null, apart
            // from the fields asserted null.
            Assert.Equal("", events.session);
            Assert.Null(events.sequenceNumber);
            Assert.Empty(events.events);

            var location = new Location();
            Assert.Equal(new[] { "", "", "", "" }, new[] { location.country_name, location.country_code, location.latitude, location.longitude });

            var stream = new Stream();
            Assert.Empty(stream.genreNames);
            Assert.Equal(0, stream.isBlacklisted);

            var proposals = new SearchProposalResults();
            // autocompleteItem starts at -1, not 0.
            Assert.Equal(-1, proposals.autocompleteItem);
            Assert.Null(proposals.autocompleteSuffix);
            Assert.Empty(proposals.artists);
            Assert.Empty(proposals.compilations);
            Assert.Empty(proposals.tracks);
            Assert.Empty(proposals.tracksForAnyArtist);
            Assert.Empty(proposals.albums);

            var episode = new EpisodeListItem();
            Assert.Equal(0, episode.isSubscribed);
            Assert.Null(episode.episode);
            Assert.Null(episode.podcast);
        }
    }
}
