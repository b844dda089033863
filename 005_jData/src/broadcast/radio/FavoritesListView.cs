/*
 * Another browse list view subtype that adds nothing to its base.
 */
using jData.broadcast.podcast;

namespace jData.broadcast.radio
{
    public class FavoritesListView : BrowseListView
    {
    }
}
