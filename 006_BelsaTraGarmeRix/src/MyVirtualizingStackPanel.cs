/*
 * Exposes the protected index scroll so callers can bring the item at an index into view.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelsaTra.GarmeRix {
    public class MyVirtualizingStackPanel : VirtualizingStackPanel {
        public void BringIntoView(int index) {
            BringIndexIntoView(index);
        }
    }
}
