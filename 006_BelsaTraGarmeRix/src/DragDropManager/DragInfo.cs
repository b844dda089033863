/*
 * Describes a drag that starts at the pressed item of a source list: the list, the item's container
 * (or, when a subresource name is given, the element of that name inside it), the item, the items
 * that go with it, the collection they come from and where the press was. The drag manager fills
 * in the data and effects, and the kind of drop target the pointer is over.
 */
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DragDropManager
{
    public class DragInfo
    {
        public enum eDropTarget
        {
            none,
            item_target,
            list_target,
            both
        }

        public DragInfo(object sender, MouseButtonEventArgs e, string subresourceName)
        {
            VisualSource = sender as UIElement;
            DragStartPosition = e.GetPosition(sender as IInputElement);
            Effects = DragDropEffects.None;
            SourceItems = new object[0];

            ItemsControl itemsControl = sender as ItemsControl;
            if (itemsControl == null)
                return;

            SourceCollection = itemsControl.ItemsSource ?? itemsControl.Items;

            UIElement container = ItemsControl.ContainerFromElement(itemsControl, e.OriginalSource as DependencyObject) as UIElement;
            if (container == null)
                return;

            VisualSourceItem = DropInfo.GetVisualItem(container, subresourceName);
            SourceItem = itemsControl.ItemContainerGenerator.ItemFromContainer(container);

            // a press inside a selection of several items drags all of them
            IEnumerable selectedItems = itemsControl.GetSelectedItems();
            if (ItemsControlExtensions.CanSelectMultipleItems(itemsControl) && selectedItems.Cast<object>().Contains(SourceItem))
                SourceItems = selectedItems.Cast<object>().ToList();
            else
                SourceItems = new[] { SourceItem };
        }

        public UIElement VisualSource { get; private set; }
        public UIElement VisualSourceItem { get; private set; }
        public object SourceItem { get; private set; }
        public IEnumerable SourceItems { get; private set; }
        public IEnumerable SourceCollection { get; private set; }
        public Point DragStartPosition { get; private set; }

        public DragDropEffects Effects { get; set; }
        public object Data { get; set; }
        public eDropTarget DropTarget { get; set; }
    }
}
