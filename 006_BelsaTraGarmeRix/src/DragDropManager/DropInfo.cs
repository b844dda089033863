/*
 * Describes where over a target list the dragged data is: the list's collection, the container of
 * the item under the pointer (or, when a subresource name is given, the element of that name inside
 * it), whether the pointer is in the upper, middle or lower third of that item, or over empty space
 * when no item is under it. The data is what the drag carries in the format of the item type, else
 * what the pending drag holds. The effects start at None; the drag manager sets them.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using BelsaTra.Utils;

namespace DragDropManager
{
    public class DropInfo
    {
        public enum eDropSourceItemPosition
        {
            before,
            on,
            after
        }

        public DropInfo(object sender, DragEventArgs e, DragInfo dragInfo, Type itemType, string subresourceName)
        {
            DragInfo = dragInfo;
            Effects = DragDropEffects.None;

            if (e.Data.GetDataPresent(itemType))
                Data = e.Data.GetData(itemType);
            else if (dragInfo != null)
                Data = dragInfo.Data;

            ItemsControl itemsControl = sender as ItemsControl;
            if (itemsControl != null)
            {
                TargetCollection = itemsControl.ItemsSource ?? itemsControl.Items;

                UIElement container = ItemsControl.ContainerFromElement(itemsControl, e.OriginalSource as DependencyObject) as UIElement;
                if (container != null)
                    VisualTargetItem = GetVisualItem(container, subresourceName);
            }

            DropOnEmptySpace = VisualTargetItem == null;
            if (DropOnEmptySpace)
                return;

            double y = e.GetPosition(VisualTargetItem).Y;
            double height = VisualTargetItem.RenderSize.Height;
            if (y < height / 3)
                DropSourceItemPosition = eDropSourceItemPosition.before;
            else if (y > height * 2 / 3)
                DropSourceItemPosition = eDropSourceItemPosition.after;
            else
                DropSourceItemPosition = eDropSourceItemPosition.on;
        }

        /// <summary>
        /// The element named subresourceName inside the item container, else the container.
        /// </summary>
        internal static UIElement GetVisualItem(UIElement container, string subresourceName)
        {
            if (String.IsNullOrEmpty(subresourceName))
                return container;
            return GUIUtils.FindName<FrameworkElement>(subresourceName, container) ?? container;
        }

        public DragInfo DragInfo { get; private set; }
        public object Data { get; private set; }
        public IEnumerable TargetCollection { get; private set; }
        public UIElement VisualTargetItem { get; private set; }
        public bool DropOnEmptySpace { get; private set; }
        public eDropSourceItemPosition DropSourceItemPosition { get; private set; }

        public DragDropEffects Effects { get; set; }
    }
}
