/*
 * A `ListBox` that keeps double-clicks outside any item from going further along the event route.
 * It creates `WPFListBoxItem` containers configured by `SelectItemsOnMouseUp`, can total the
 * heights of its generated item containers, and forwards scrolling to `ListBoxHelper`.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    public class WPFListBox : ListBox
    {
        #region Standard dependency properties...

        /// <summary>
        /// Defaults to `TwoLine`; `AffectsRender` makes a change trigger a re-render.
        /// </summary>
        public static readonly DependencyProperty SizeOfListItemProperty =
            DependencyProperty.Register( "SizeOfListItem", typeof( ESizeOfListItem ), typeof( WPFListBox ),
            new FrameworkPropertyMetadata( ESizeOfListItem.TwoLine, FrameworkPropertyMetadataOptions.AffectsRender ) );

        public ESizeOfListItem SizeOfListItem
        {
            get { return (ESizeOfListItem)GetValue( SizeOfListItemProperty ); }
            set { SetValue( SizeOfListItemProperty, value ); }
        }

        /// <summary>
        /// Registered as an attached property but read through an instance wrapper. Its value is
        /// passed to each container when `GetContainerForItemOverride` creates it, so it should be
        /// set before items are generated.
        /// </summary>
        public static readonly DependencyProperty SelectItemsOnMouseUpProperty =
            DependencyProperty.RegisterAttached("SelectItemsOnMouseUp", typeof(bool), typeof(WPFListBox),
            new PropertyMetadata(false));

        public bool SelectItemsOnMouseUp
        {
            get { return (bool)GetValue(SelectItemsOnMouseUpProperty); }
            set { SetValue(SelectItemsOnMouseUpProperty, value); }
        }

        #endregion
        //-------------------------------------------------------------
        //
        // Constructors
        //
        //-------------------------------------------------------------

        #region Constructors

        public WPFListBox() : base()
        {
            PreviewMouseDoubleClick += new MouseButtonEventHandler( RSListBox_PreviewMouseDoubleClick );
        }
        private void RSListBox_PreviewMouseDoubleClick( object sender, MouseButtonEventArgs e )
        {
            MouseEventHandlerHelper( e );
        }
        /// <summary>
        /// Climbs the logical tree past `Inline` elements, such as text runs that are not
        /// `Visual`s, because the visual ancestor search below needs a visual starting point.
        /// </summary>
        public static void MouseEventHandlerHelper( RoutedEventArgs e )
        {
            // stop routing the event to the root element (e.g. window) to prevent it to process the message

            DependencyObject dep = (DependencyObject)e.OriginalSource;

            // iteratively traverse the logical tree
            while( dep != null && ( ( dep is Inline ) && !( dep is Visual ) ) )
                dep = LogicalTreeHelper.GetParent( dep );

            // if clicked inside the listboxitem, it's ok
            // otherwise stop routing event

            ListBoxItem lbi = GUIUtils.FindVisualAncestorByType<ListBoxItem>( dep );
            if( lbi != null )
                return;

            // Marking the preview event handled also suppresses the paired bubbling
            // `MouseDoubleClick` for handlers that do not ask for handled events.
            e.Handled = true;
        }
        #endregion Constructors

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new WPFListBoxItem( SelectItemsOnMouseUp );
        }
        /// <summary>
        /// Sums `ActualHeight` over container indices 0 to `count`-1. Indices with no generated
        /// container, whether virtualized or out of range, add 0. Example: three containers of
        /// heights 20, 20 and 40 with `count` 3 give 80.
        /// </summary>
        public double computeSizeOfItems( int count )
	    {
		    double totalHeight = 0;

			for( int i = 0; i < count; ++i )
			{
                ListBoxItem item = this.ItemContainerGenerator.ContainerFromIndex( i ) as ListBoxItem;
				if( item != null )
				{
                    // Invoking an empty action at `Loaded` priority lets queued work of higher
                    // priority, such as layout and render, run first, so `ActualHeight` reflects
                    // the current layout.
                    item.Dispatcher.Invoke( DispatcherPriority.Loaded, ( Action ) ( () => { }) );
					totalHeight += item.ActualHeight;
				}
			}
		    return totalHeight;
	    }
        public void scrollToTop()
        {
            ListBoxHelper.ScrollToTop( this );
        }
        public void scrollToBottom()
        {
            ListBoxHelper.ScrollToBottom( this );
        }
    }
}
