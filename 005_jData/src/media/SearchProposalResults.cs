/*
 * Carries one search-suggestion payload: an autocomplete item number and suffix, plus suggested
 * artists, compilations, tracks, tracks for any artist and albums.
 */
using System;
using System.Collections.Generic;

namespace jData.media
{
    /// <summary>
    /// This represents the payload of a search suggestion.
    /// It consists of
    /// - autocompleteItem that represents the autocomplete item
    /// - autocompleteSuffix that represents the autocomplete suffix
    /// - the suggested artists, compilations, tracks and albums
    /// </summary>
    public class SearchProposalResults
    {
        public Int32 autocompleteItem { get; set; }
        public String autocompleteSuffix { get; set; }

        public List<Artist> artists { get; set; }
        public List<Compilation> compilations { get; set; }
        public List<Track> tracks { get; set; }
        public List<Track> tracksForAnyArtist { get; set; }
        public List<Album> albums { get; set; }

        public SearchProposalResults()
        {
            // The item number starts at -1 and the suffix at null, while all five lists start
            // empty rather than null, so a fresh instance can be enumerated directly.
            this.autocompleteItem = -1;
            this.autocompleteSuffix = null;

            this.artists = new List<Artist>();
            this.compilations = new List<Compilation>();
            this.tracks = new List<Track>();
            this.tracksForAnyArtist = new List<Track>();
            this.albums = new List<Album>();
        }
    }
}
