/*
 * A distinct browse list view type that adds no members to BrowseListView.
 */
namespace jData.broadcast.radio
{
    public class WishListView : BrowseListView
    {
    }
}
