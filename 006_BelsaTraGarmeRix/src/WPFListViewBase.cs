/*
 * A `ListView` base that marks double-clicks handled unless they land on a list item, and that
 * produces `WPFListViewBaseItem` containers so items can report whether the mouse is truly over
 * them.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;

using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    public class WPFListViewBase : ListView
    {
        public WPFListViewBase() : base()
        {
            PreviewMouseDoubleClick += new MouseButtonEventHandler( RSListViewBase_PreviewMouseDoubleClick );
        }
        private void RSListViewBase_PreviewMouseDoubleClick( object sender, MouseButtonEventArgs e )
        {
            MouseEventHandlerHelper( e );
        }
        public static void MouseEventHandlerHelper( RoutedEventArgs e )
        {
            // Only the nearest `Control` ancestor counts. A click on a control inside an item's
            // template, such as a button, or on a scrollbar has a nearest `Control` that is not a
            // `ListViewItem`, so it is marked handled.
            DependencyObject dep = (DependencyObject)e.OriginalSource;

            // iteratively traverse the visual tree
            while( dep != null && !( dep is Control ) )
                dep = VisualTreeHelper.GetParent( dep );

            // if clicked inside the listviewitem, it's ok
            // otherwise stop routing event
            if( dep is ListViewItem )
                return;

            e.Handled = true;
        }
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new WPFListViewBaseItem();
        }
    }
}
