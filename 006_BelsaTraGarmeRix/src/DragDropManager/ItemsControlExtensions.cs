/*
 * Reads the selection of any ItemsControl. Only a ListBox outside Single mode counts as
 * multi-select. Selected items come from a ListBox's SelectedItems, otherwise from another
 * Selector's single SelectedItem, otherwise nothing.
 */
using System.Collections;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DragDropManager
{
    public static class ItemsControlExtensions
    {
        public static bool CanSelectMultipleItems(ItemsControl itemsControl)
        {
            ListBox listBox = itemsControl as ListBox;
            // Multiple and Extended both pass; any other selector returns false.
            return listBox != null && listBox.SelectionMode != SelectionMode.Single;
        }

        /// <summary>
        /// The selected items of a list box, the selected item of another selector, else none.
        /// </summary>
        public static IEnumerable GetSelectedItems(this ItemsControl itemsControl)
        {
            ListBox listBox = itemsControl as ListBox;
            if (listBox != null)
                return listBox.SelectedItems;

            Selector selector = itemsControl as Selector;
            if (selector != null && selector.SelectedItem != null)
                return new[] { selector.SelectedItem };

            // An empty array, never null, so callers can always enumerate the result.
            return new object[0];
        }
    }
}
