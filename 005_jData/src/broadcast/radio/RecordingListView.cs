/*
 * A browse list view subtype that declares nothing beyond BrowseListView.
 */
namespace jData.broadcast.radio
{
    public class RecordingListView : BrowseListView
    {
    }
}
