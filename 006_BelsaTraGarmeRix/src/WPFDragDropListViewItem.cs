/*
 * Selects an unselected list item on mouse press as usual, but defers an already-selected item's
 * press handling until release, so pressing on it to start a drag keeps the current selection.
 */
using System.Windows.Input;

namespace BelsaTra.GarmeRix {
    public class WPFDragDropListViewItem : WPFListViewBaseItem {
        /// <summary>
        /// True only between a press that selected the item itself and the following release.
        /// </summary>
        private bool selected;

        protected override void OnMouseEnter(MouseEventArgs e) {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
            selected = false;
            if(!IsSelected) {
                base.OnMouseLeftButtonDown(e);
                selected = true;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
            // When the press did nothing, the base press handling runs here on release, so
            // clicking a selected item without dragging still updates the selection.
            if(!selected)
                base.OnMouseLeftButtonDown(e);
            selected = false;
        }
    }
}
