/*
 * Makes a GridView column fill whatever horizontal space the other columns leave in its container.
 * Setting Container hooks the container's Loaded and SizeChanged events and its inner
 * ScrollViewer's ScrollChanged event, and each of these re-runs width coercion. Coercion subtracts
 * the actual widths of all other columns, plus the scrollbar width when a vertical scrollbar is
 * visible, from the available width. It then splits the remainder evenly among every
 * AutoStretchColumn in the collection. Columns are read from a ListView whose View is a GridView,
 * or from a ColumnTreeView.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelsaTra.GarmeRix
{
    public class AutoStretchColumn : GridViewColumn
    {
        /// <summary>
        /// Changes to this property go to OnContainerChanged, which subscribes to the container's
        /// events and forces a first coercion.
        /// </summary>
        public static readonly DependencyProperty ContainerProperty =
            DependencyProperty.Register("Container", typeof(ItemsControl), typeof(AutoStretchColumn),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(OnContainerChanged)));

        static AutoStretchColumn()
        {
            // Overriding the Width metadata sends every Width value of this column type through
            // OnCoerceWidth, including values set by styles or by layout.
            WidthProperty.OverrideMetadata(typeof(AutoStretchColumn),
                new FrameworkPropertyMetadata(null, new CoerceValueCallback(OnCoerceWidth)));
        }

        /// <summary>
        /// Returns null for any other container, or for a ListView whose View is not a GridView;
        /// the caller then keeps the base width.
        /// </summary>
        private static GridViewColumnCollection getColumns(ItemsControl container)
        {
            if (container is ListView)
            {
                GridView view = (container as ListView).View as GridView;
                if (view != null)
                {
                    return view.Columns;
                }
            }
            else if (container is ColumnTreeView)
            {
                return (container as ColumnTreeView).Columns;
            }

            return null;
        }

        /// <summary>
        /// Example: container 500 wide, visible scrollbar 17, and other columns 100 and 80 wide
        /// give a used width of 197. With two stretch columns, each gets (500 - 197) / 2 = 151.5.
        /// The incoming value comes back unchanged when the container is not loaded, has no column
        /// collection, or is no wider than the used width.
        /// </summary>
        private static object OnCoerceWidth(DependencyObject depObject, object baseValue)
        {
            AutoStretchColumn column = depObject as AutoStretchColumn;

            ItemsControl container = column.Container;

            if (container != null && container.IsLoaded)
            {
                GridViewColumnCollection columns = getColumns(container);

                if (columns != null)
                {
                    double width = 0;
                    // A visible vertical scrollbar takes horizontal room, so its system width is
                    // counted as space already used.
                    ScrollViewer scrollViewer = FindScrollViewer(container);
                    if ((scrollViewer != null) &&
                        (scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible))
                    {
                        width = SystemParameters.VerticalScrollBarWidth;
                    }

                    int stretchColumnCount = 0;

                    for (int i = 0; i < columns.Count; i++)
                    {
                        // Stretch columns are counted rather than summed, because their own widths
                        // are the values being computed.
                        if (columns[i] is AutoStretchColumn)
                            stretchColumnCount++;
                        else
                            width += columns[i].ActualWidth;
                    }

                    if (container.ActualWidth > width)
                    {
                        double calculatedWidth;
                        // If list not fill the actual width, then set width of the control for actualWidth of the ScrollViewer
                        if ((scrollViewer != null) && (scrollViewer.ActualWidth > width))
                        {
                            calculatedWidth = (scrollViewer.ActualWidth - width) / stretchColumnCount;
                        }
                        else
                        {
                            calculatedWidth = (container.ActualWidth - width) / stretchColumnCount;
                        }
                        return calculatedWidth;
                    }
                }
            }

            return baseValue;
        }

        /// <summary>
        /// Depth-first search that returns the first ScrollViewer in the visual tree. It returns
        /// null when none exists, for example before the template is applied.
        /// </summary>
        private static ScrollViewer FindScrollViewer(DependencyObject parent)
        {
            int childCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < childCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                if (child is ScrollViewer)
                    return child as ScrollViewer;
                else
                {
                    ScrollViewer scrollViewer = FindScrollViewer(child);
                    if (scrollViewer != null)
                        return scrollViewer;
                }
            }

            return null;
        }

        public ItemsControl Container
        {
            get { return (ItemsControl)GetValue(ContainerProperty); }
            set { SetValue(ContainerProperty, value); }
        }

        private static void OnContainerChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            AutoStretchColumn column = sender as AutoStretchColumn;

            if (column != null && e.NewValue != null)
            {
                var newContainer = e.NewValue as ItemsControl;
                // Skips the wiring when the property's current value is no longer this new
                // container.
                if (column.Container == newContainer)
                {
                    if (!newContainer.IsLoaded)
                    {
                        // Coercion keeps the base value until the container is loaded, so one
                        // coercion is queued for the Loaded event.
                        newContainer.Loaded += (d, eh) => { column.CoerceValue(WidthProperty); };
                    }

                    // This assignment itself passes through OnCoerceWidth, so the column does not
                    // simply take the full container width once loaded.
                    column.Width = newContainer.ActualWidth;

                    //
                    // Sometimes when control is loading Column.Width is overwritten implicitly
                    // by something (probably the View itself or the default style for the column).
                    // This takes care of that case. When you re-size using Columns Width Property still behaves like it should.
                    //
                    newContainer.SizeChanged += (d, eh) => { column.CoerceValue(WidthProperty); };

                    // ScrollChanged also fires when the extent or viewport changes, so the width
                    // is recomputed when the vertical scrollbar appears or disappears.
                    var scrollViewer = FindScrollViewer(newContainer);
                    if (scrollViewer != null)
                    {
                        scrollViewer.ScrollChanged += (d, eh) => { column.CoerceValue(WidthProperty); };
                    }
                }
                //
                // Loaded event is not always triggered
                // (if coerceValue is not invalidated gets called before event triggers) so original
                // activation on Loaded event replaced by this code. (If loaded event is not triggered
                // we never get coerceValue to be invalidated implicitly)
                //
                column.CoerceValue(WidthProperty);
            }
        }
    }
}
