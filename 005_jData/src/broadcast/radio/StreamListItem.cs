/*
 * A list item that shows a station's details.
 */
namespace jData.broadcast.radio
{
    public class StreamListItem : ListItem
    {
    }
}
