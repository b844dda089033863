/*
 * Holds a list of episode download records, which starts null because no constructor sets it.
 */
using System.Collections.Generic;

namespace jData.broadcast.podcast
{
    public class SubscribedEpisodes
    {
        public List<EpisodeDownload> episodes { get; set; }
    }
}
