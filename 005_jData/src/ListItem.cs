/*
 * Base of the list items of the web API: the item and group IDs that identify an entry of a list.
 */
namespace jData
{
    public class ListItem
    {
        public int itemID { get; set; }
        public int groupID { get; set; }
    }
}
