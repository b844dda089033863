/*
 * Wraps a list of albums in a data property that starts null.
 */
using System.Collections.Generic;

namespace jData.media
{
    public class AlbumResultSet
    {
        public List<Album> data { get; set; }
    }
}
