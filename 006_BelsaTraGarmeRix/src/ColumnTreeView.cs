/*
 * Tree view that creates ColumnTreeViewItem containers for its top-level items and holds one
 * column collection that item templates can share.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelsaTra.GarmeRix {
    public class ColumnTreeView : WPFTreeView {
        private GridViewColumnCollection _columns;

        protected override DependencyObject GetContainerForItemOverride() {
            return new ColumnTreeViewItem();
        }
        protected override bool IsItemItsOwnContainerOverride(object item) {
            return item is ColumnTreeViewItem;
        }

        /// <summary>
        /// Created on first read and then kept, so every reader gets the same collection. Nothing
        /// here adds columns to it.
        /// </summary>
        public GridViewColumnCollection Columns {
            get {
                if (_columns == null) {
                    _columns = new GridViewColumnCollection();
                }
                return _columns;
            }
        }
    }
}
