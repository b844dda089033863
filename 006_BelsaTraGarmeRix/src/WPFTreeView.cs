/*
 * Filters double-clicks on a tree view. The constructor hooks the tunnelling preview double-click,
 * and the shared static check lets the click go on only when it started inside a tree item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix {
    public class WPFTreeView : TreeView {
        public WPFTreeView()
            : base() {
            PreviewMouseDoubleClick += new MouseButtonEventHandler(WPFTreeView_PreviewMouseDoubleClick);
        }

        void WPFTreeView_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            StopEventsWhenOnScrollBar(e);
        }

        /// <summary>
        /// Walks up from the clicked visual to the nearest Control. If there is no Control, or it
        /// is not a TreeViewItem, the event is marked handled and goes no further.
        /// </summary>
        public static void StopEventsWhenOnScrollBar(RoutedEventArgs e) {
            DependencyObject originator = (DependencyObject)e.OriginalSource;
            while (originator != null && !(originator is System.Windows.Controls.Control)) {
                originator = VisualTreeHelper.GetParent(originator);
            }
            if (originator is TreeViewItem) {
                 return; 
            }
            e.Handled = true;
        }
    }
}
