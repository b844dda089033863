/*
 * Base of the radio browse list views.
 */
namespace jData.broadcast.radio
{
    public class BrowseListView
    {
    }
}
