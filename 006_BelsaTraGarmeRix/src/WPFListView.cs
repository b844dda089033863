/*
 * A `ListView` that sorts its data when a `GridView` column header is clicked. After layout it
 * scans the visual tree for header gripper thumbs, finds each thumb's column and subscribes to
 * that column's header `Click`. A click maps the column's position to a name in the list given to
 * `SetSortFieldsForColumns`, sorts the default collection view of `ItemsSource` by that name, and
 * swaps header styles to show an arrow. `m_lastHeaderClicked` and `m_lastSortDirection` are shared
 * by click sorting, `SetStartingSort` and the two getters. Nothing sorts until field names have
 * been supplied.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Data;

using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    public class WPFListView : WPFListViewBase
    {
        public WPFListView() : base()
        {
            Loaded += new RoutedEventHandler( OnLoaded );

            LayoutUpdated += WPFListView_LayoutUpdated;
        }
        protected override void OnItemsChanged( NotifyCollectionChangedEventArgs e )
	    {
            base.OnItemsChanged( e );
	    }
        private void OnLoaded( object sender, RoutedEventArgs e )
        {
            ApplyTemplate();

            // prevent reodering columns
            GridView gridView = this.View as GridView;
            if( gridView != null )
                gridView.AllowsColumnReorder = allowColumnReorder();
		}
        protected virtual bool allowColumnReorder()
        {
            return false;
	    }

        /// <summary>
        /// `LayoutUpdated` fires on every layout pass. The flag is only set once a header thumb
        /// with a column has been found, so scanning repeats on each pass until then and stops
        /// afterwards.
        /// </summary>
        private void WPFListView_LayoutUpdated( object sender, EventArgs e )
        {
            if( !m_bRegisterDone )
                RegisterListHeaderEvents( this );
        }
        /// <summary>
        /// Returns `null` when no `GridViewColumnHeader` is found among the visual ancestors.
        /// </summary>
        private GridViewColumn FindParentColumn( DependencyObject element )
        {
            while( element != null )
            {
                if( element is GridViewColumnHeader )
                    return ( (GridViewColumnHeader)element ).Column;
                element = VisualTreeHelper.GetParent( element );
            }
            return null;
        }
        //
        // needed to process the sort column event
        //
        private void RegisterListHeaderEvents( DependencyObject start )
        {
            // A depth-first walk over every visual descendant; it keeps going after a match so
            // that each column header gets hooked in the same pass.
            for( int i = 0; i < VisualTreeHelper.GetChildrenCount( start ); ++i )
            {
                Visual child = VisualTreeHelper.GetChild( start, i ) as Visual;
                if( child is System.Windows.Controls.Primitives.Thumb )
                {
                    GridViewColumn column = FindParentColumn( child );                                          // find correspondent column
                    if( column != null )
                    {
                        // found allright.. done
                        m_bRegisterDone = true;

                        // Only headers set as `GridViewColumnHeader` objects get the handler; a
                        // header given as plain text is skipped.
                        GridViewColumnHeader cHeader = column.Header as GridViewColumnHeader;
                        if( cHeader != null )
                            cHeader.Click += new RoutedEventHandler( GridViewColumnHeader_Click ); // subscribe on Click event
                    }
                }
                RegisterListHeaderEvents( child );
            }
        }

        private void GridViewColumnHeader_Click( object sender, RoutedEventArgs e )
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            // The padding header fills the space to the right of the last column and has no column
            // to sort.
            if( headerClicked == null || headerClicked.Role == GridViewColumnHeaderRole.Padding )
                return;

            // A different header always starts ascending, while the same header flips. Example: A
            // gives Ascending, A again gives Descending, B gives Ascending, then A gives Ascending
            // because the last header was B.
            ListSortDirection direction =
                ( headerClicked != m_lastHeaderClicked ) ?
                    ListSortDirection.Ascending :
                    ( m_lastSortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending );

            // find the needed sort criteria
            string sortBy = GetSortFieldName( headerClicked.Column );
            if( sortBy == null )
                return;

            // When no sort happens, the header styles and the saved header and direction stay as
            // they were.
            if( !Sort( sortBy, direction ) )
                return;

            ApplySortGraphics( headerClicked, direction );
        }

        /// <summary>
        /// Change caption icon depended on sorting direction
        /// </summary>
        private void ApplySortGraphics( GridViewColumnHeader headerClicked, ListSortDirection direction )
        {
            // Saved state is updated here, so it changes only after a successful sort.
            headerClicked.SetResourceReference( StyleProperty, direction == ListSortDirection.Ascending ? "Style_GridViewColumnHeader_SortUp" : "Style_GridViewColumnHeader_SortDown" );

            // Remove arrow from previously sorted header
            if( m_lastHeaderClicked != null && m_lastHeaderClicked != headerClicked )
                m_lastHeaderClicked.SetResourceReference( StyleProperty, "Style_GridViewColumnHeader" );
            // save state
            m_lastHeaderClicked  = headerClicked;
            m_lastSortDirection = direction;
        }

        /// <summary>
        /// Sort the list by given direction
        /// </summary>
        private bool Sort( string sortBy, ListSortDirection direction )
        {
            // Clearing before adding keeps exactly one sort key; `Refresh` reapplies the sort to
            // the view.
            ICollectionView dataView = CollectionViewSource.GetDefaultView( ItemsSource );
            if( dataView == null )
                return false;

            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription( sortBy, direction );
            dataView.SortDescriptions.Add( sd );
            dataView.Refresh();
            return true;
        }
        /// <summary>
        /// set sorting field names for the columns
        /// </summary>
        public void SetSortFieldsForColumns( List< string > sortFields )
        {
            // The list is indexed by column position and stored by reference, so later changes the
            // caller makes to it are seen.
            m_listSortFields = sortFields;
        }

        /// <summary>
        /// Compares by reference against `gv.Columns`; returns -1 when the view is not a `GridView`
        /// or the column is absent.
        /// </summary>
        private int ColumnIDByColumn( GridViewColumn gwc )
        {
            // The GridView itself
            GridView gv = this.View as GridView;
            if( gv == null )
                return -1;

            for( int i = 0; i < gv.Columns.Count; ++i )
                if( gv.Columns[ i ] == gwc )
                    return i;

            return -1;
        }
        private string GetSortFieldName( GridViewColumn gwc )
        {
            if( m_listSortFields == null )
                return null;

            int colID = ColumnIDByColumn( gwc );
            if( colID == -1 )
                return null;

            // Columns beyond the end of the list are not sortable, and a `null` entry also yields
            // `null`.
            if( m_listSortFields.Count <= colID )
                return null;

            return m_listSortFields[ colID ];
        }
        /// <summary>
        /// Set list sort field parameters: number of the column numbering from zero
        /// </summary>
        public bool SetStartingSort( int column, string direction )
        {
            if( column < 0 || direction == null )
                return false;

            if( m_listSortFields == null )
                return false;

            GridView view = this.View as GridView;
            if( view == null )
                return false;

            // Only the exact, case-sensitive text "Ascending" gives `Ascending`; any other text,
            // such as "ascending", gives `Descending`. This matches what `GetLastSortDirection`
            // returns, so saved values round-trip.
            ListSortDirection dir = (direction.Equals( ListSortDirection.Ascending.ToString() ) ?
                ListSortDirection.Ascending : ListSortDirection.Descending );

            if( view.Columns.Count <= column )
                return false;

            string sortBy = GetSortFieldName( view.Columns[ column ] );
            if( sortBy == null )
                return false;

            if( !Sort( sortBy, dir ) )
                return false;

            // a header given as plain text has no sort arrow to show
            GridViewColumnHeader headerClicked = view.Columns[ column ].Header as GridViewColumnHeader;
            if( headerClicked != null )
            {
                ApplySortGraphics( headerClicked, dir );
            }
            return true;
        }
        /// <summary>
        /// get the number of sortable column (0 for first column and so on)
        /// </summary>
        public int GetLastSortField()
        {
            // Stays -1 until a sort has gone through `ApplySortGraphics`.
            if( m_lastHeaderClicked == null )
                return -1;

            return ColumnIDByColumn( m_lastHeaderClicked.Column );
        }
        /// <summary>
        /// get last sort direction
        /// </summary>
        public string GetLastSortDirection()
        {
            // Before any sort this reports the enum default, `Ascending`.
            return m_lastSortDirection.ToString();
        }
        //
        // Class members to implement sort of the list...
        //
		bool m_bRegisterDone; // check is the call done or not to RegisterListHeaderEvents() function
        GridViewColumnHeader m_lastHeaderClicked; // keep track when list header was clicked: new or palyed with?
        ListSortDirection m_lastSortDirection;    // store current sort direction
        List< string > m_listSortFields;          // sort field names by column
    }
}
