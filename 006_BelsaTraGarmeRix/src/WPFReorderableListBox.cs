using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;

using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    public class WPFReorderableListBox : WPFListBox
    {
        //
        // event to signal element was dropped in new place
        // 
        public static readonly RoutedEvent ItemsReorderedEvent 
            = EventManager.RegisterRoutedEvent( "ItemsReordered", RoutingStrategy.Bubble, typeof( RoutedEventHandler ), typeof( WPFReorderableListBox ) );

        public event RoutedEventHandler ItemsReordered
        {
            add { AddHandler( ItemsReorderedEvent, value ); }
            remove { RemoveHandler( ItemsReorderedEvent, value ); }
        }

        //
        // mouse over position in list box units
        //
        protected Point dragStartPoint = new Point( 0, 0 );
        protected bool dragging = false;
        // left mouse button was pressed and item drag started
        protected bool dragItemSelected = false;
        // prevent list box from reordering itself
        protected bool isReorderingAllowed = true;

        
        // callback to parent window to check if the item from the given object is allowed to be dragged by mouse
        public delegate bool CheckIfParentAllowItemDrag( DependencyObject obj );
        public CheckIfParentAllowItemDrag checkIfParentAllowItemDrag { get; set; }

        // callback to parent window to check if drop is allowed between the two items
        public delegate bool CheckIfParentAllowDropOnSource( DependencyObject dropSource, DependencyObject dropTarget );
        public CheckIfParentAllowDropOnSource checkIfParentAllowDropOnSource { get; set; }

        public int OriginalItemIndex
        {
            get { return originalItemIndex; }
            set { originalItemIndex = value; }
        }
        // index of the dragged item
        protected int originalItemIndex;

        // where the item was dropped...
        public int FinalItemIndex { get { return finalItemIndex; } }
        protected int finalItemIndex;


        // Adorner layer with element to show drag drop preview
        protected AdornerLayer adornerLayer;
        public AdornerLayer AdornerLayer
        {
            get
            {
                if( adornerLayer != null )
                    return adornerLayer;

                adornerLayer = AdornerLayer.GetAdornerLayer( this );
                return adornerLayer;
            }
        }
        // element to draw drag drop preview
        protected DropPreviewAdorner overlayElement;


        public WPFReorderableListBox() : base() 
        {
        }
        protected override void OnInitialized( EventArgs e )
        {
            base.OnInitialized( e );

            this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler( OnPreviewMouseLeftButtonDown );
            this.PreviewMouseLeftButtonUp += new MouseButtonEventHandler( OnPreviewMouseLeftButtonUp );
            this.SelectionChanged += new SelectionChangedEventHandler( OnSelectionChanged );
            this.PreviewMouseMove += new MouseEventHandler( OnPreviewMouseMove );
            this.LostMouseCapture += new MouseEventHandler( OnLostMouseCapture );
            this.PreviewKeyDown += new KeyEventHandler( OnPreviewKeyDown );

            PreviewMouseRightButtonDown += new MouseButtonEventHandler( MyPreviewMouseRightButtonDown );
        }
        private void MyPreviewMouseRightButtonDown( object sender, MouseButtonEventArgs e )
        {
            CancelDrag();
        }
        private void OnPreviewKeyDown( object sender, KeyEventArgs e )
        {
            if( e.Key == Key.Escape )
                CancelDrag();
        }
        // cancel drag
        private void CancelDrag()
        {
            dragStartPoint = new Point( 0, 0 );
            if( dragging && dragItemSelected )
            {
                dragging = false;
                dragItemSelected = false;

                Cursor = Cursors.Arrow;

                adornerLayer.Remove( overlayElement );
            }
        }
        private void OnLostMouseCapture( object sender, MouseEventArgs e )
        {
            CancelDrag();
        }
        private void OnSelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            if( !dragging )
                originalItemIndex = this.SelectedIndex;
        }

        // check if the event was on the item, and not on the vertical/horizontal scrollbars of the list box
        // needed to drag list box by scrollbars by mouse
        private bool EventWasOnItem( RoutedEventArgs e )
        {
            DependencyObject dep = (DependencyObject)e.OriginalSource;

            if( !IsDragAllowedFromItem( e.OriginalSource ) ) 
                return false;

            while( dep != null && !( dep is Control && !( dep is UserControl ) ) )
                dep = VisualTreeHelper.GetParent( dep );

            return dep is WPFListBoxItem;
        }
        private void OnPreviewMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
        {
            // store the mouse position
            if( EventWasOnItem( e ) )
                dragStartPoint = e.GetPosition( this );
        }
        // dragged item landing
        private void OnPreviewMouseLeftButtonUp( object sender, MouseButtonEventArgs e )
        {
            // left mouse button was released, so end the drag process...
            if( dragging && dragItemSelected )
            {
                dragging = false;
                dragItemSelected = false;

                Cursor = Cursors.Arrow;
                dragStartPoint = new Point( 0, 0 );

                adornerLayer.Remove( overlayElement );

                // call the event that an item has been reordered only if it is in the list bounds
                if( overlayElement.Visibility == Visibility.Visible && finalItemIndex >= 0 && finalItemIndex < Items.Count )
                {
                    RoutedEventArgs args = new RoutedEventArgs( ItemsReorderedEvent, this );
                    RaiseEvent( args );
                }
            }
        }

        // track mouse move and draw the drag drop preview (with drag item mirror)
        private void OnPreviewMouseMove( object sender, MouseEventArgs e )
        {
            // if reordering is not allowed, exit straight away
            if( !isReorderingAllowed )
                return;

            // non-null if left mouse button was pressed
            if( e.LeftButton == MouseButtonState.Pressed )
            {
                if( !dragging && !EventWasOnItem( e ) )
                    return;

                Point curPos = e.GetPosition( this );

                // if the mouse was being held down but a drag event did not start
                // and now we're off by a little bit, ignore.
                if( dragStartPoint.X == 0.0 && dragStartPoint.Y == 0.0 )
                    return;

                Vector vc = Point.Subtract( dragStartPoint, curPos );

                if( Math.Abs( vc.X ) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs( vc.Y ) > SystemParameters.MinimumVerticalDragDistance )
                {
                    WPFListBoxItem dragItem = null;

                    if( !dragItemSelected )
                    {
                        // fist time only -> contruct the adorn layer for drag preview

                        var hitObj = InputHitTest( curPos ) as DependencyObject;
                        GUIUtils.FindVisualAncestorByType<WPFListBoxItem>( hitObj );

                        dragItemSelected = true;

                        // Find Correct ListBoxItem
                        dragItem = ItemContainerGenerator.ContainerFromIndex( originalItemIndex ) as WPFListBoxItem;

                        overlayElement = new DropPreviewAdorner( this, dragItem );
                        AdornerLayer.Add( overlayElement );
                    }

                    dragging = true;

                    if( overlayElement != null )
                    {
                        DependencyObject obj = InputHitTest( curPos ) as DependencyObject;
                        dragItem = ItemContainerGenerator.ContainerFromIndex( originalItemIndex ) as WPFListBoxItem;

                        if( !IsDropAllowedOnItem( dragItem, obj ) )
                        {
                            CursorUtils.ChangeCursor( this, RSCursors.Max );
                            overlayElement.Visibility = Visibility.Hidden;

                            return;
                        }

                        // if we're over a listboxitem itself
                        UIElement ui = GUIUtils.FindVisualAncestorByType<WPFListBoxItem>( obj );
                        if( ui != null )
                            CalculateLineByItem( curPos.Y, ui );
                        else
                        {
                            // check if the element is in the list box, top offset
                            if( obj is ScrollViewer )
                            {
                                dragItem = ItemContainerGenerator.ContainerFromIndex( Items.Count - 1 ) as WPFListBoxItem;
                                if( dragItem != null )
                                {
                                    overlayElement.TopOffset = dragItem.TranslatePoint( new Point( 5.0, dragItem.RenderSize.Height ), this ).Y;
                                    finalItemIndex = Items.Count - 1;
                                }
                            }
                            // we're right/left of the listboxitem but on some row
                            else if( GUIUtils.FindVisualAncestorByType<ScrollViewer>( obj ) != null )
                            {
                                // get that row and the item on it
                                Point hitPoint = new Point( curPos.X - 20, curPos.Y );
                                DependencyObject hit = InputHitTest( hitPoint ) as DependencyObject;
                                UIElement sibling = GUIUtils.FindVisualAncestorByType<WPFListBoxItem>( hit );

                                if( sibling != null )
                                    CalculateLineByItem( hitPoint.Y, sibling );
                            }
                        }
                        // change the cursor if it's moving out of the client
                        if( curPos.X < 0 || curPos.X > RenderSize.Width || curPos.Y < 0 || curPos.Y > RenderSize.Height )
                        {
                            CursorUtils.ChangeCursor( this, RSCursors.Max );
                            overlayElement.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            CursorUtils.ChangeCursor( this, RSCursors.Move );
                            overlayElement.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
        }
        private void CalculateLineByItem( double yPos, UIElement ui )
        {
            Point  pnt      = ui.TranslatePoint( new Point( 5.0, ( ui.RenderSize.Height / 2 ) ), this );
            double offset   = pnt.Y - yPos >= 0 ?  0.0 : ui.RenderSize.Height;

            overlayElement.TopOffset = ui.TranslatePoint( new Point( 5.0, offset ), this ).Y;

            finalItemIndex = ItemContainerGenerator.IndexFromContainer( ui );

            // adjust new index to be inserted after the hovered item, especially if that is the item being drug
            if( finalItemIndex <= originalItemIndex )
                finalItemIndex++;

            if( offset == 0 && finalItemIndex > 0 )
                finalItemIndex--;
            if( finalItemIndex < 0 )
                finalItemIndex = 0;
            if( finalItemIndex >= Items.Count )
                finalItemIndex = Items.Count - 1;
        }
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new WPFListBoxItem( true );
        }
        // toggle item movements
        public void AllowReordering( bool bAllow )
        {
            if( bAllow == isReorderingAllowed )
                return;

            isReorderingAllowed = bAllow;
            if( !bAllow )
                CancelDrag();
        }
        // allow to implement rule like 'playing queue element cannot be reordered'
        protected virtual bool IsDragAllowedFromItem( object obj )
        {
            if( checkIfParentAllowItemDrag != null && !checkIfParentAllowItemDrag( obj as DependencyObject ) )
                return false;

            return true;
        }
        protected virtual bool IsDropAllowedOnItem( object dropSource, object dropTaget )
        {
            if( checkIfParentAllowDropOnSource != null &&
               !checkIfParentAllowDropOnSource( dropSource as DependencyObject, dropTaget as DependencyObject ) )
                return false;

            return true;
        }
    }
}
