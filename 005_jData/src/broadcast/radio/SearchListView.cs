namespace jData.broadcast.radio
{
    /// <summary>
    /// A browse list view subtype with no members of its own.
    /// </summary>
    public class SearchListView : BrowseListView
    {
    }
}
