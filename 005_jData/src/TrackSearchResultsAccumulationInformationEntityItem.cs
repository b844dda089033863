/*
 * Describes how far a track search has accumulated: how many tracks a response shows, how many
 * exist for the query, and a state string. It inherits the favourite flag from EntityItem.
 */
namespace jData
{
    /// <summary>
    /// Collects the accumulation meta information of track search results.
    /// </summary>
    public class TrackSearchResultsAccumulationInformationEntityItem : EntityItem
    {
        /// <summary>
        /// Indicates the number of tracks that are returned in a response.
        /// </summary>
        public int resultsDisplayed { get; set; }

        /// <summary>
        /// Indicates the maximum number of tracks available for given character sequence.
        /// </summary>
        public int resultsAvailable { get; set; }

        /// <summary>
        /// Indicates if the search results are complete (final) or still changes.
        /// </summary>
        public string searchState { get; set; }

        public TrackSearchResultsAccumulationInformationEntityItem()
            : base()
        {
            // Both counts start at 0 and the state starts as an empty string.
            resultsDisplayed = 0;
            resultsAvailable = 0;
            searchState = string.Empty;
        }

        public override string ToString()
        {
            // For displayed 20, available 150 and state final, this gives AccInfo[displayed=20,
            // available=150, state=final]. A null state prints as nothing, because string
            // concatenation treats null as empty.
            return "AccInfo[displayed=" + resultsDisplayed + ", available=" + resultsAvailable + ", state=" + searchState + "]";
        }
    }
}
