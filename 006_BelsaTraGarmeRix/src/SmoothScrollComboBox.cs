/*
 * Combo box that, once its template is applied, finds the scroll viewer inside its drop-down
 * popup. It sets that viewer to scroll by pixels and to open no context menu.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix {
    public class SmoothScrollComboBox : ComboBox {

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // If the template has no part with this name, or the part is not a Popup, the
            // drop-down keeps its default scrolling.
            Popup popup = GetTemplateChild("PART_Popup") as Popup;
            if (popup != null) {
                // Switch the underlying scrollviewer to pixel
                // scrolling. This stops it
                // from skipping forward by entire items
                ScrollViewer scrollviewer = GUIUtils.FindVisualChild<ScrollViewer>(popup.Child);
                if (scrollviewer != null) {
                    scrollviewer.CanContentScroll = false;
                    // Marking the event handled stops a context menu from opening over the list.
                    scrollviewer.ContextMenuOpening += (obje, e) => e.Handled = true;
                }
            }
        }
    }
}
