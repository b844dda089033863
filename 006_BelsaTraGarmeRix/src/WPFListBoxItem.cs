/*
 * The container that WPFListBox makes for its items. With selectItemsOnMouseUp, a press on an item
 * that is already selected leaves the selection as it is until the button is released, so a
 * selection of several items can be dragged; only such a deferred press is replayed on release.
 */
using System.Windows.Input;

namespace BelsaTra.GarmeRix
{
    public class WPFListBoxItem : WPFListViewBaseItem
    {
        private readonly bool selectItemsOnMouseUp;

        /// <summary>
        /// True only between a press that was deferred and the following release.
        /// </summary>
        private bool deferred;

        public WPFListBoxItem( bool selectItemsOnMouseUp )
        {
            this.selectItemsOnMouseUp = selectItemsOnMouseUp;
        }

        protected override void OnMouseLeftButtonDown( MouseButtonEventArgs e )
        {
            deferred = selectItemsOnMouseUp && IsSelected;
            if( deferred )
            {
                e.Handled = true;
                return;
            }
            base.OnMouseLeftButtonDown( e );
        }

        protected override void OnMouseLeftButtonUp( MouseButtonEventArgs e )
        {
            if( deferred )
                base.OnMouseLeftButtonDown( e );
            deferred = false;
            base.OnMouseLeftButtonUp( e );
        }
    }
}
