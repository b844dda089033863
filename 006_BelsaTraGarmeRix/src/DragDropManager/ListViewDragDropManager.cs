/*
 * Attaches drag-and-drop handling to a ListBox. A left press records a DragInfo. A mouse move
 * beyond the system drag distance asks the host whether the selection may move, packs one item or
 * a list into a DataObject and starts a blocking DoDragDrop. On each drag-over the code builds a
 * DropInfo, asks the host through GetDragTarget what kind of target the position is, picks Copy or
 * None, places the drop marker and scrolls near the edges. The pending DragInfo sits in a static
 * field shared by every manager of the same ItemType, which is how a target list sees the source's
 * drag; a drop raises OnDrop and removes the marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BelsaTra.Utils;
using BelsaTra.GarmeRix;

namespace DragDropManager
{
    public class ListViewDragDropManager<ItemType> where ItemType : class
    {
        /// <summary>
        /// Created on the first accepted drag-over and reused; detached and cleared when the
        /// pointer leaves or drops.
        /// </summary>
        private DropAdorner dropAdorner;

        public delegate DragInfo.eDropTarget GetDragTarget_event(DropInfo dropInfo);
        public delegate void OnDropEvent(DropInfo dropInfo);
        public delegate bool SelectedItemDraggable(DragInfo dragInfo);

        public bool MultipleDragDrop { get; set; }
        /// <summary>
        /// With no handler every selection may be dragged; with several handlers only the last
        /// one's result counts, as with any multicast delegate that returns a value.
        /// </summary>
        public event SelectedItemDraggable IsSelectedItemDraggable;
        /// <summary>
        /// Decides for each position whether items, the list, both or nothing may take the drop;
        /// with no handler the target stays none and every position is refused.
        /// </summary>
        public event GetDragTarget_event GetDragTarget;
        public event OnDropEvent OnDrop;


		private ListBox listBox;
        private string subresourceName;
		/// <summary>
		/// Static fields of a generic class exist once per ItemType, so all managers of one
		/// ItemType share the pending drag, while a list managed for another ItemType finds it null
		/// during drag-over.
		/// </summary>
		private static DragInfo m_DragInfo;


		public ListViewDragDropManager(ListBox listBox,string subresourceName)
		{
            this.subresourceName = subresourceName;
            this.ListBox = listBox;
			// Off by default, so only a one-item selection is packed for dragging unless the host
			// enables it.
			this.MultipleDragDrop = false;
		}



		public ListBox ListBox
		{

			get
			{
				return this.listBox;
			}

			set
			{
				// Handlers leave the old list first, so it stops driving this manager and
				// reassigning the same list does not attach them twice.
				if (this.listBox != null)
				{
					this.listBox.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(listView_PreviewMouseLeftButtonDown);
					this.listBox.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(listView_PreviewMouseLeftButtonUp);
					this.listBox.PreviewMouseMove -= new MouseEventHandler(listView_PreviewMouseMove);
					this.listBox.PreviewDragOver -= new DragEventHandler(listView_PreviewDragOver);
					this.listBox.PreviewDragLeave -= new DragEventHandler(listView_PreviewDragLeave);
					this.listBox.PreviewDragEnter -= new DragEventHandler(listView_PreviewDragEnter);
					this.listBox.PreviewDrop -= new DragEventHandler(listView_PreviewDrop);
				}

				this.listBox = value;

				if (this.listBox != null)
				{
					// WPF raises drag events only on elements with AllowDrop set, so the drop side
					// depends on this.
					if (!this.listBox.AllowDrop)
					{
						this.listBox.AllowDrop = true;
					}

					this.listBox.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(listView_PreviewMouseLeftButtonDown);
					this.listBox.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(listView_PreviewMouseLeftButtonUp);
					this.listBox.PreviewMouseMove += new MouseEventHandler(listView_PreviewMouseMove);
					this.listBox.PreviewDragOver += new DragEventHandler(listView_PreviewDragOver);
					this.listBox.PreviewDragLeave += new DragEventHandler(listView_PreviewDragLeave);
					this.listBox.PreviewDragEnter += new DragEventHandler(listView_PreviewDragEnter);
					this.listBox.PreviewDrop += new DragEventHandler(listView_PreviewDrop);
				}
			}
		}



        /// <summary>
        /// Sums container heights for indexes start to start + count - 1; unmeasurable items add 0.
        /// </summary>
        private double getItemsHeight(int start, int count)
        {
            double height = 0;

            for (int i = start; i < start + count; i++)
            {
                height += CalculateItemsHeight(i);
            }

            return height;
        }

        private double CalculateItemsHeight(int index)
        {
            ListBoxItem lvi = this.GetListViewItem(index);

            if (lvi != null)
            {
                // A synchronous Invoke at Loaded priority returns only after queued
                // higher-priority dispatcher work, including layout, has run, so ActualHeight is
                // current.
                lvi.Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Loaded,
                    new Action(delegate { }));

                return lvi.ActualHeight;
            }

            return 0;
        }

        private static void Scroll(DependencyObject o, DragEventArgs e)
        {
            ScrollViewer viewer = GUIUtils.FindVisualDescendantByType<ScrollViewer>(o);

            if ( viewer != null ) {

                Point p = e.GetPosition( viewer ) ;
                // Edge band is twice the font size but at most half the viewer height; FontSize 12
                // and ActualHeight 30 give min(24, 15) = 15.
                double scrollMargin = Math.Min( viewer.FontSize * 2, viewer.ActualHeight / 2 ) ;

                // One direction per event, tested right, left, down, up; each moves one line and
                // only while the offset has room.
                if ( p.X >= viewer.ActualWidth - scrollMargin && viewer.HorizontalOffset < viewer.ExtentWidth - viewer.ViewportWidth ) {
                    viewer.LineRight( ) ;

                    return ;
                }

            

                if ( p.X < scrollMargin && viewer.HorizontalOffset > 0 ) {
                    viewer.LineLeft( ) ;

                    return ;
                }

                if ( p.Y >= viewer.ActualHeight - scrollMargin && viewer.VerticalOffset < viewer.ExtentHeight - viewer.ViewportHeight ) {
                    viewer.LineDown( ) ;

                    return ;
                }

                if ( p.Y < scrollMargin && viewer.VerticalOffset > 0 ) {
                    viewer.LineUp( ) ;
                }
            }
        }

        private void listView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A plain click leaves no pending drag for later drag-over events.
            if (m_DragInfo != null)
            {
                m_DragInfo = null;
            }
        }

        private void listView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
            // When the helper reports a scroll bar hit, no drag is recorded, so dragging a thumb
            // starts no drag-and-drop.
            if ( DropManagerHelper.HitTestScrollBar( sender, e ) ) {
                m_DragInfo = null ;

                return ;
            }

			// Supplies the start position and source items that PreviewMouseMove later measures
			// and packs.
			m_DragInfo = new DragInfo(sender, e, subresourceName);

			ItemsControl itemsControl = sender as ItemsControl;

			if (m_DragInfo.VisualSourceItem != null && itemsControl != null && ItemsControlExtensions.CanSelectMultipleItems(itemsControl) )
			{
				IEnumerable selectedItems = itemsControl.GetSelectedItems() ;

				bool isSourceItemInSelectedItems = false ;

				foreach ( object item in selectedItems ) {
					if ( item == m_DragInfo.SourceItem )
						isSourceItemInSelectedItems = true;
				}
				
			}
		}

		private void listView_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			if ( e.LeftButton != MouseButtonState.Pressed )
				return;
            
            if ( m_DragInfo == null )
                return;

            Point mousePos = m_DragInfo.DragStartPosition;

            // The mouse must have moved at least the minimum horizontal and vertical distance before we can start a Drag/Drop operation.
            // This helps to avoid accidentally starting a drag operation if the mouse moves slightly when the user clicks.
            Vector diff = e.GetPosition( sender as IInputElement ) - mousePos ;

            // Either axis suffices: with both minimums at 4, a move of (3, 5) starts the drag.
            if ( Math.Abs( diff.X ) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs( diff.Y ) > SystemParameters.MinimumVerticalDragDistance ) {
				this.InitializeDrag(m_DragInfo);

				if (m_DragInfo.Effects != DragDropEffects.None && m_DragInfo.Data != null)
				{
	                //Initialize the drag & drop operation
	                DataObject dragData = new DataObject(typeof(ItemType), m_DragInfo.Data);
	                // DoDragDrop returns only after the drop or cancel, so every drag-over and
	                // drop handler has run before the field is cleared.
	                DragDrop.DoDragDrop( m_DragInfo.VisualSource, dragData, m_DragInfo.Effects );

	                // in case the drop operation doesn't get called, the DragInfo is cleared after the DoDragDrop is done.
	                m_DragInfo = null;
				}
            }
		}

    
        private void listView_PreviewDragEnter( object sender, DragEventArgs e )
        {
            // Entering is treated as a drag-over, so marker and effect appear at once.
            listView_PreviewDragOver( sender, e ) ;
        }



        private void listView_PreviewDragLeave( object sender, DragEventArgs e )
        {
            if ( this.dropAdorner != null ) {
                this.dropAdorner.Detatch( ) ;
                this.dropAdorner = null ;
            }
        }


        private void listView_PreviewDragOver( object sender, DragEventArgs e )
        {
            // Without a pending drag from a manager of this ItemType the event stays unhandled.
            if ( m_DragInfo == null )
                return ;

            DropInfo dropInfo = new DropInfo(sender, e,m_DragInfo,typeof(ItemType),subresourceName);

			this.DragOver(dropInfo);


			if (dropInfo.Effects != DragDropEffects.None)
			{
				// show the DropTargetAdorner
				if (this.dropAdorner == null)
				{
					this.dropAdorner = new DropAdorner(this.listBox, this.listBox.RenderSize, dropInfo.VisualTargetItem);
				}

                this.UpdateDropAdornerLocation( dropInfo );
			}

			e.Effects = dropInfo.Effects;
			// Marking the event handled keeps later handlers on the route from changing these
			// effects.
			e.Handled = true;



            // Scrolling runs even where the drop is refused, so hidden items can be reached.
            Scroll( (DependencyObject)sender, e );
        }

        private void listView_PreviewDrop(object sender, DragEventArgs e)
		{
            DropInfo dropInfo = new DropInfo(sender, e, m_DragInfo,typeof(ItemType),subresourceName);

            if ( OnDrop != null )
            {
                // Raised for every drop reaching this list; the drag-over effect is not rechecked.
                OnDrop(dropInfo);
            }
            

			e.Handled = true;

			if (this.dropAdorner != null)
			{
				this.dropAdorner.Detatch();
				this.dropAdorner = null;
			}
		}

        public void Drop( DropInfo dropInfo ) {

        }


        private void DragOver( DropInfo dropInfo ) {
            // Reset each event so an earlier position's target kind never carries over.
            dropInfo.DragInfo.DropTarget = DragInfo.eDropTarget.none;

            if ( this.GetDragTarget != null ) {
                dropInfo.DragInfo.DropTarget = this.GetDragTarget( dropInfo );
            }

            if ( dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.none ) {
                dropInfo.Effects = DragDropEffects.None;

                return ;
            }

            // Copy also needs CanAcceptData; otherwise Effects keeps the value DropInfo started
            // with.
            if ( DropManagerHelper.CanAcceptData( dropInfo ) ) {
                dropInfo.Effects = DragDropEffects.Copy ;
            }
        }


        private void InitializeDrag( DragInfo dragInfo ) {
            // A veto yields None, so PreviewMouseMove never calls DoDragDrop.
            if ( this.IsSelectedItemDraggable != null && !this.IsSelectedItemDraggable( dragInfo ) ) {
                dragInfo.Effects = DragDropEffects.None;
                
                return ;
            }


            int selectedItemCount = dragInfo.SourceItems.Cast<object>( ).Count( );

            // One item is sent as itself and several as one list only with MultipleDragDrop on;
            // three items with it off leave Data unchanged.
            if ( selectedItemCount == 1 ) {
                // only source items
                dragInfo.Data = dragInfo.SourceItems.Cast<object>( ).First( );
            }
            else if ( this.MultipleDragDrop && selectedItemCount > 1 ) {
                // source and selected items
                dragInfo.Data = DropManagerHelper.CreateDynamicallyTypedList( dragInfo.SourceItems );

            }

			dragInfo.Effects = (dragInfo.Data != null) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private ListBoxItem GetListViewItem(int index)
		{
			// Until containers are generated nothing can be measured, so heights count as 0.
			if (this.listBox.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
			{
				return null;
            }

            return listBox.ItemContainerGenerator.ContainerFromIndex(index) as ListBoxItem;
		}

        private void UpdateDropAdornerLocation(DropInfo dropInfo)
        {
            if ( this.dropAdorner != null ) {
                if ( dropInfo.DropOnEmptySpace ) {
                    int firstIndex = 0, count = 0;

                    firstIndex = listBox.GetFirstVisibleIndex( ) ;
                    count = listBox.GetLastVisibleIndex( ) - firstIndex + 1 ;

                    double height = getItemsHeight(
                        firstIndex,
                        count            
                        );

                    ItemsPresenter itemsPresenter = listBox.FindVisualChild<ItemsPresenter>( ) ;

                    
	                // First flag: items may take the drop (item_target or both); second: the list
	                // may (list_target or both).
	                this.dropAdorner.UpdatePosition(dropInfo, (dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.both || dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.item_target), (dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.both || dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.list_target));


                    // ListBox 300, presenter 290 and visible items 120 high give a 170-high area
                    // offset by 300 - 290 + 120 = 130, just under the last visible item.
                    this.dropAdorner.SetAdornerBounds(new Rect(new Size(
                                                itemsPresenter.ActualWidth, 
                                                itemsPresenter.ActualHeight - height)), true);

                    this.dropAdorner.SetOffsets( 0, listBox.ActualHeight - itemsPresenter.ActualHeight + height) ;
                }
                else {
                    Rect itemBounds = new Rect(new Point(0.0, 0.0), dropInfo.VisualTargetItem.RenderSize);

					this.dropAdorner.UpdatePosition(
						dropInfo, 
						(dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.both || dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.item_target), 
						(dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.both || dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.list_target) );

					this.dropAdorner.SetAdornerBounds( itemBounds, (dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.both || dropInfo.DragInfo.DropTarget == DragInfo.eDropTarget.item_target ) ) ;
					// Only the Y of the translated point is used, placing the item-sized bounds at
					// the item's top in list coordinates.
					this.dropAdorner.SetOffsets( 0, dropInfo.VisualTargetItem.TranslatePoint( new Point( 5, 0 ), this.listBox ).Y ) ;
                }
            }
		}
    }
}
