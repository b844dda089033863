/*
 * Gathers what is shown for one station: its details, related artists, shows, suggestions and
 * breadcrumbs. It also holds the title, station counts, back and delete flags, the active
 * favourite list, the query, and optional pin flags. No constructor runs, so the lists start null
 * and so do the nullable pin flags.
 */
using System.Collections.Generic;
namespace jData.broadcast.radio
{
    public class SingleStationView
    {
        public string basePath { get; set; }
        public string resource { get; set; }
        public int revision { get; set; }
        public StreamListItem stationDetails { get; set; }
        public List<Artist> relatedArtists { get; set; }
        public List<ListItem> shows { get; set; }
        public List<ListItem> suggestions { get; set; }
        public List<Label> breadcrumbs { get; set; }
        public string title { get; set; }
        public int allStationsCount { get; set; }
        public int filteredStationsCount { get; set; }
        public bool isBackEnabled { get; set; }
        public bool isDeleteFavListEnabled { get; set; }
        public string activeFavList { get; set; }
        public string favListName { get; set; }
        public string query { get; set; }
        public int? isPinnable { get; set; }
        public int? isPinned { get; set; }
    }
}
