/*
 * Tree item that knows its depth and makes its own children the same type, so the depth count
 * works along the whole chain.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelsaTra.GarmeRix {

    public class ColumnTreeViewItem : TreeViewItem {
        private int _level = -1;

        /// <summary>
        /// Computed on first read and cached, with -1 meaning not yet known. A top-level item's
        /// owner is the tree view rather than an item, so it gets 0; its child gets 1 and a
        /// grandchild 2.
        /// </summary>
        public int Level {
            get {
                if (_level == -1) {
                    ColumnTreeViewItem parent =
                        ItemsControl.ItemsControlFromItemContainer(this) as ColumnTreeViewItem;
                    _level = (parent != null) ? parent.Level + 1 : 0;
                }
                return _level;
            }
        }

        protected override DependencyObject GetContainerForItemOverride() {
            return new ColumnTreeViewItem();
        }
        protected override bool IsItemItsOwnContainerOverride(object item) {
            return item is ColumnTreeViewItem;
        }
    }
}
