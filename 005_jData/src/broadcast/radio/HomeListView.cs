/*
 * A separate browse list view type with no members of its own.
 */
namespace jData.broadcast.radio
{
    public class HomeListView : BrowseListView
    {
    }
}
