/*
 * Tracks whether the cursor is really over this item rather than just inside its bounds. On mouse
 * enter it hit-tests at the cursor position and checks that the nearest enclosing item is this
 * one. The flag is cleared on leave and recomputed only on the next enter.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Represents that mouse is really over the list box item, not only by the rectangle of item
    /// </summary>
    public class WPFListViewBaseItem : ListViewItem
    {
        /// <summary>
        /// Defaults to `false`; set only by the mouse enter and leave overrides below.
        /// </summary>
        public static readonly DependencyProperty IsMouseReallyOverProperty =
            DependencyProperty.Register( "IsMouseReallyOver", typeof( bool ), typeof( WPFListViewBaseItem ) );

        public bool IsMouseReallyOver
        {
            get { return (bool)GetValue( IsMouseReallyOverProperty ); }
            set { SetValue( IsMouseReallyOverProperty, value ); }
        }

        protected override void OnMouseEnter( MouseEventArgs e )
        {
            Win32Structures.POINT curr;
            // The cursor is read in screen coordinates through `User32.GetCursorPos`, then
            // `PointFromScreen` converts it into this item's space for `InputHitTest`.
            User32.GetCursorPos( out curr );

            var hitObj = InputHitTest( PointFromScreen( new Point( curr.x, curr.y ) ) ) as DependencyObject;
            var correspondentListBoxItem = hitObj == null ? null : GUIUtils.FindVisualAncestorByType<WPFListViewBaseItem>( hitObj );

            // `false` when the hit lands on nothing or when the nearest enclosing item is another
            // `WPFListViewBaseItem`.
            IsMouseReallyOver = correspondentListBoxItem == this;
        }
        protected override void OnMouseLeave( MouseEventArgs e )
        {
            IsMouseReallyOver = false;
        }
    }
}
