/*
 * The container that WPFListBox makes for its items. With selectItemsOnMouseUp, a press on an item
 * that is already selected leaves the selection as it is until the button is released, so a
 * selection of several items can be dragged.
 */
using System.Windows.Input;

namespace BelsaTra.GarmeRix
{
    public class WPFListBoxItem : WPFListViewBaseItem
    {
        private readonly bool selectItemsOnMouseUp;

        public WPFListBoxItem( bool selectItemsOnMouseUp )
        {
            this.selectItemsOnMouseUp = selectItemsOnMouseUp;
        }

        protected override void OnMouseLeftButtonDown( MouseButtonEventArgs e )
        {
            if( selectItemsOnMouseUp && IsSelected )
            {
                e.Handled = true;
                return;
            }
            base.OnMouseLeftButtonDown( e );
        }

        protected override void OnMouseLeftButtonUp( MouseButtonEventArgs e )
        {
            if( selectItemsOnMouseUp && IsSelected )
                base.OnMouseLeftButtonDown( e );
            base.OnMouseLeftButtonUp( e );
        }
    }
}
