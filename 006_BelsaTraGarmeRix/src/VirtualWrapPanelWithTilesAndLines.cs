/*
 * Lays out a virtualized vertical list in which each item is either a fixed-size tile, packed left
 * to right into rows, or a line that spans the full width with LineHeight. computeSizeOfItems
 * precomputes one rectangle per item into panelItemsData. The base panel's measure and arrange
 * read that array back through CalculateExtent, GetVisibleRange, GetChildSize and ArrangeChild.
 * The array is rebuilt when UpdateScrollInfo reports a changed extent or viewport, and the base
 * also rebuilds it on item changes. Line and wheel scrolling snap the offset to item tops, and
 * arrow and page keys move keyboard focus between item containers, scrolling the target into view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace BelsaTra.GarmeRix
{
    public abstract class VirtualWrapPanelWithTilesAndLines : VirtualizingBasePanelWithScrollInfo
    {
        private const Boolean LOG_COMPUTESIZE = false;

        #region DependencyProperty
        /// <summary>
        /// Width of a tile in normal mode, default 200; any change invalidates both measure and
        /// arrange of the panel.
        /// </summary>
        public static readonly DependencyProperty TileWidthProperty =
            DependencyProperty.RegisterAttached("TileWidth", typeof(Double), typeof(VirtualWrapPanelWithTilesAndLines),
            new FrameworkPropertyMetadata(200.0d, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Tile width that TileWidth returns while UseExtraLargeTileWidth is true, default 300.
        /// </summary>
        public static readonly DependencyProperty TileWidthExtraLargeProperty =
            DependencyProperty.RegisterAttached("TileWidthExtraLarge", typeof(Double), typeof(VirtualWrapPanelWithTilesAndLines),
            new FrameworkPropertyMetadata(300.0d, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Height of every tile row, default 100.
        /// </summary>
        public static readonly DependencyProperty TileHeightProperty =
            DependencyProperty.RegisterAttached("TileHeight", typeof(Double), typeof(VirtualWrapPanelWithTilesAndLines),
            new FrameworkPropertyMetadata(100.0d, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Height of each non-tile line item, default 50; also the step this panel reports for line
        /// and wheel scrolling.
        /// </summary>
        public static readonly DependencyProperty LineHeightProperty =
            DependencyProperty.RegisterAttached("LineHeight", typeof(Double), typeof(VirtualWrapPanelWithTilesAndLines),
            new FrameworkPropertyMetadata(50.0d, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsMeasure));
        #endregion

        #region Private Data
        /// <summary>
        /// While true, computeSizeOfItems returns at once and panelItemsData keeps its last layout.
        /// </summary>
        private Boolean doNOTcomputeSizeOfItems = false;

        /// <summary>
        /// Movement requested by a key; NavigateNext turns it into a target item index.
        /// </summary>
        private enum Navigation
        {
            OneLineDown,
            OneLineUp,
            OnePageDown,
            OnePageUp,
        }
                
        /// <summary>
        /// Precomputed placement of one item in content coordinates, before the scroll offset is
        /// applied.
        /// </summary>
        private class PanelItemData
        {
            public PanelItemData(Rect pos, Boolean isTile, Boolean isFirstInRow)
            {
                Position = pos;
                IsTile = isTile;
                IsFirstInRow = isFirstInRow;
            }

            /// <summary>
            /// For line items Width is 0, which GetChildSize and ArrangeChild read as the full
            /// panel width.
            /// </summary>
            public Rect Position
            {
                get; private set;
            }

            /// <summary>
            /// True for the first tile of each row and for every line; CalculateExtent adds only
            /// these heights, so a row of tiles counts once.
            /// </summary>
            public Boolean IsFirstInRow
            {
                get; private set;
            }

            public Boolean IsTile
            {
                get; private set;
            }
        }
        #endregion

        #region abstract methods
        /// <summary>
        /// Decides per item whether it is laid out as a tile or as a full-width line; called for
        /// each item on every layout rebuild.
        /// </summary>
        protected abstract Boolean useTileForItem(Object obj);
        /// <summary>
        /// Returning false makes keyboard navigation skip the item and continue in the same
        /// direction.
        /// </summary>
        protected abstract Boolean allowNavigateToItem(Object obj);
        #endregion

        #region Dependency Property
            /// <summary>
            /// Plain property without change notification; it takes effect the next time TileWidth
            /// is read, for example by computeSizeOfItems.
            /// </summary>
            public Boolean UseExtraLargeTileWidth { get; set; }

            /// <summary>
            /// The getter picks the width by UseExtraLargeTileWidth, but the setter always writes
            /// the normal width, so while the flag is true a value set here is not read back.
            /// </summary>
            public Double TileWidth
            {
                get
                {
                    if (!UseExtraLargeTileWidth)
                        return (Double)GetValue(TileWidthProperty);
                    else
                        return (Double)GetValue(TileWidthExtraLargeProperty);
                }

                set
                {
                    SetValue(TileWidthProperty, value);
                }
            }

            public Double TileWidthExtraLarge
            {
                get { return (Double)GetValue(TileWidthExtraLargeProperty); }
                set { SetValue(TileWidthExtraLargeProperty, value); }
            }

            public Double TileHeight
            {
                get { return (Double)GetValue(TileHeightProperty); }
                set { SetValue(TileHeightProperty, value); }
            }

            public Double LineHeight
            {
                get { return (Double)GetValue(LineHeightProperty); }
                set { SetValue(LineHeightProperty, value); }
            }
        #endregion



        /// <summary>
        /// One entry per item of the owning ItemsControl, at the same index as in its Items; empty
        /// until the first rebuild, so the searches below then find nothing.
        /// </summary>
        private PanelItemData[] panelItemsData = new PanelItemData[0];



        public VirtualWrapPanelWithTilesAndLines()
        {
            UseExtraLargeTileWidth = false;
        }



        protected override Double getVerticalScrollLineSize()
        {
            return LineHeight;
        }

        /// <summary>
        /// The base also uses this for horizontal wheel scrolling; vertical wheel scrolling is
        /// overridden below to snap to item tops.
        /// </summary>
        protected override Double getWheelScrollSize()
        {
            return LineHeight;
        }



        /// <summary>
        /// Rebuilds item rectangles only when the extent or viewport changed; a new available width
        /// changes ExtentWidth and with it the tiles-per-row count.
        /// </summary>
        protected override Boolean UpdateScrollInfo(Size availableSize)
        {
            if (base.UpdateScrollInfo(availableSize))
            {
                computeSizeOfItems();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Height is the sum of row heights plus padding, so that the largest scroll offset lands
        /// on an item boundary. With five 100-high rows (500) and a 250 viewport, offset is 250;
        /// the last item starting above it has top 200 and bottom 300, so 50 is added. The extent
        /// becomes 550, and the largest offset, 550 - 250 = 300, is exactly the top of the fourth
        /// row. If content fits the viewport, no item starts above the negative offset and nothing
        /// is added.
        /// </summary>
        protected override Size CalculateExtent(Size availableSize, Int32 itemCount)
        {
            Size extent = new Size(availableSize.Width, 0);

            Array.ForEach(panelItemsData, delegate (PanelItemData itemData) { extent.Height += (itemData.IsFirstInRow) ? itemData.Position.Height : 0.0; });

            Double offset = extent.Height - ViewportHeight;
            Int32 lastItemIndex = Array.FindLastIndex(panelItemsData, (PanelItemData item) => item.Position.Top < offset);

            if (lastItemIndex != -1)
                extent.Height += panelItemsData[lastItemIndex].Position.Bottom - offset;

            return extent;
        }

        /// <summary>
        /// With an unbounded width all realized children go into one row; otherwise as many whole
        /// tiles as fit, at least one. Example: width 650 and TileWidth 200 give floor(3.25) = 3.
        /// </summary>
        private Int32 calculateTilesPerRow()
        {
            if (ExtentWidth == Double.PositiveInfinity)
                return Math.Max(1, this.Children.Count);
            else
                return Math.Max(1, (Int32)Math.Floor((ExtentWidth / TileWidth)));
        }

        /// <summary>
        /// Sets the flag checked at the start of computeSizeOfItems.
        /// </summary>
        public void setDoNOTcomputeSizeOfItems(Boolean value, String logText)
        {
            this.doNOTcomputeSizeOfItems = value;
        }

        /// <summary>
        /// Walks the items in order: tiles fill columns left to right, and a new row starts when
        /// the column wraps to 0. A line item takes its own row and resets the column, so the next
        /// tile opens a new row. With 3 tiles per row and items tile, tile, line, tile, the tiles
        /// go to (0,0) and (200,0), the line to y 100, and the last tile to (0,150) as first in its
        /// row.
        /// </summary>
        protected override void computeSizeOfItems()
        {
            if (doNOTcomputeSizeOfItems)
                return;

            ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
            if (itemsControl == null)
                return;

            ItemCollection items = itemsControl.Items;
            if (items == null)
                return;

            // Replaced on each rebuild and sized to the item count, so indexes match Items
            // indexes.
            panelItemsData = new PanelItemData[items.Count];

            Int32 tilesPerRow = calculateTilesPerRow();

            Int32 currentColumn = 0;
            // currentTop is the top of the row tiles are being placed in; lastTop is where the
            // next row or line starts.
            Double currentTop = 0d;
            Double lastTop = 0d;

            for (Int32 i = 0; i < items.Count; i++)
            {
                Rect itemPos = new Rect();

                Boolean isTile = useTileForItem(items[i]);

                Boolean isFirstInRow = false;

                if (isTile)
                {
                    isFirstInRow = (0 == currentColumn);
                    if (isFirstInRow)
                    {
                        // Opening a row: it starts below everything placed so far and reserves one
                        // TileHeight.
                        currentTop = lastTop;
                        lastTop += TileHeight;
                    }

                    itemPos.X = currentColumn * TileWidth;
                    itemPos.Y = currentTop;
                    itemPos.Width = TileWidth;
                    itemPos.Height = TileHeight;

                    // Advances and wraps the column; with 3 per row, column 2 becomes 0 and the
                    // next tile opens a row.
                    currentColumn = ++currentColumn % tilesPerRow;
                }
                else
                {
                    itemPos.X = 0;
                    itemPos.Y = lastTop;
                    itemPos.Width = 0;
                    itemPos.Height = LineHeight;

                    // A line always starts its own row and forces the next tile to start a new
                    // one.
                    isFirstInRow = true;
                    currentColumn = 0;
                    lastTop += LineHeight;
                }

                PanelItemData itemData = new PanelItemData(itemPos, isTile, isFirstInRow);
                panelItemsData[i] = itemData;
            }
        }

        /// <summary>
        /// Tiles whose right edge passes the panel width are hidden instead of arranged, as happens
        /// when tiles were laid out in one row for an unbounded width. Other items are made visible
        /// again and arranged at their stored rectangle.
        /// </summary>
        protected override void ArrangeChild(UIElement child, Int32 itemIndex, Size panelSize)
        {
            PanelItemData data = panelItemsData[itemIndex];
            Rect pos = data.Position;
            if (data.IsTile && (pos.Left + pos.Width) > panelSize.Width)
            {
                // ignore elements, which are not visible
                child.Visibility = Visibility.Hidden;
            }
            else
            {
                child.Visibility = Visibility.Visible;
                child.Arrange(new Rect(pos.Left, pos.Top, pos.Width > 0 ? pos.Width : panelSize.Width, pos.Height));
            }
        }

        /// <summary>
        /// Size handed to child.Measure by the base; a zero width means the full panel width.
        /// </summary>
        protected override Size GetChildSize(Int32 itemIndex, Size panelSize)
        {
            Rect pos = panelItemsData[itemIndex].Position;
            return new Size(pos.Width > 0 ? pos.Width : panelSize.Width, pos.Height);
        }

        /// <summary>
        /// The extended range equals the visible range, so base cleanup recycles every container
        /// outside the viewport.
        /// </summary>
        protected override void GetExtendedVisibleRange(out Int32 firstVisibleItemIndex, out Int32 lastVisibleItemIndex)
        {
            GetVisibleRange(out firstVisibleItemIndex, out lastVisibleItemIndex);
        }

        /// <summary>
        /// First item whose bottom is below the offset and last item whose top is above the
        /// viewport bottom. With 100-high rows, offset 120 and viewport 200, the first is the row
        /// at 100 and the last the row at 300, since 300 &lt; 320. An empty array gives first 0 and
        /// last -1, so the base realizes nothing.
        /// </summary>
        protected override void GetVisibleRange(out Int32 firstVisibleItemIndex, out Int32 lastVisibleItemIndex)
        {
            firstVisibleItemIndex = Array.FindIndex(panelItemsData, (PanelItemData item) => VerticalOffset < item.Position.Bottom);

            Double viewportBottom = VerticalOffset + ViewportHeight;
            lastVisibleItemIndex = Array.FindLastIndex(panelItemsData, (PanelItemData item) => item.Position.Top < viewportBottom);

            if (firstVisibleItemIndex == -1)
                firstVisibleItemIndex = 0;
        }

        /// <summary>
        /// An index out of range yields the origin, so BringIndexIntoView then scrolls to the top.
        /// </summary>
        protected override Point GetChildPos(Int32 itemIndex)
        {
            if (0 <= itemIndex && itemIndex < panelItemsData.Length)
                return panelItemsData[itemIndex].Position.TopLeft;

            return new Point(0, 0);
        }

        /// <summary>
        /// Snaps to the top of the nearest item starting above the floored offset; if none does,
        /// the offset stays. Example: at offset 150.7 over rows at 0, 100 and 150, the floor gives
        /// 150, so the target is 100 rather than 150.
        /// </summary>
        public override void LineUp()
        {
            Double offset = Math.Floor(VerticalOffset);
            Int32 itemIndex = Array.FindLastIndex(panelItemsData, item => offset > item.Position.Top);
            if (itemIndex != -1)
            {
                SetVerticalOffset(panelItemsData[itemIndex].Position.Top);
            }
        }

        /// <summary>
        /// Snaps to the top of the first item starting below the floored offset; on the last row
        /// nothing matches and the offset stays.
        /// </summary>
        public override void LineDown()
        {
            Double offset = Math.Floor(VerticalOffset);
            Int32 itemIndex = Array.FindIndex(panelItemsData, item => offset < item.Position.Top);
            if (itemIndex != -1)
            {
                SetVerticalOffset(panelItemsData[itemIndex].Position.Top);
            }
        }

        /// <summary>
        /// Like LineUp but takes the item one index earlier, clamped at 0. When that item shares
        /// the row, the offset is the same as for LineUp; over lines it moves two lines.
        /// </summary>
        public override void MouseWheelUp()
        {
            Double offset = Math.Floor(VerticalOffset);
            Int32 itemIndex = Array.FindLastIndex(panelItemsData, item => offset > item.Position.Top);
            if (itemIndex != -1)
            {
                itemIndex--;
                if (itemIndex < 0)
                    itemIndex = 0;

                SetVerticalOffset(panelItemsData[itemIndex].Position.Top);
            }
        }

        /// <summary>
        /// Like LineDown but one index later, clamped to the last item. When that item shares the
        /// row, it matches LineDown; over lines it moves two lines.
        /// </summary>
        public override void MouseWheelDown()
        {
            Double offset = Math.Floor(VerticalOffset);
            Int32 itemIndex = Array.FindIndex(panelItemsData, item => offset < item.Position.Top);
            if (itemIndex != -1)
            {
                itemIndex++;
                if (itemIndex > panelItemsData.GetUpperBound(0))
                    itemIndex = panelItemsData.GetUpperBound(0);

                SetVerticalOffset(panelItemsData[itemIndex].Position.Top);
            }
        }

        #region Key handling
        /// <summary>
        /// Right and Down both move to the next item, Left and Up to the previous one; handled keys
        /// are marked so they are not processed further, and other keys go to the base.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Right:
                case Key.Down:
                NavigateNext(Navigation.OneLineDown);
                e.Handled = true;
                break;

                case Key.Left:
                case Key.Up:
                NavigateNext(Navigation.OneLineUp);
                e.Handled = true;
                break;

                case Key.Next:
                NavigateNext(Navigation.OnePageDown);
                e.Handled = true;
                break;

                case Key.Prior:
                NavigateNext(Navigation.OnePageUp);
                e.Handled = true;
                break;

                default:
                base.OnKeyDown(e);
                break;
            }
        }

        /// <summary>
        /// Finds the item container holding the focused element, counting in i how many visual
        /// levels above that element the container is. It then computes the target index and skips
        /// items allowNavigateToItem rejects. Finally it scrolls the target into view and focuses
        /// the element i levels below the new container.
        /// </summary>
        private void NavigateNext(Navigation nav)
        {
            ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
            if (!itemsControl.HasItems)
                return;

            ItemContainerGenerator generator = base.ItemContainerGenerator.GetItemContainerGeneratorForPanel(this);

            UIElementCollection children = this.InternalChildren;
            Int32 itemsCount = itemsControl.Items.Count;


            UIElement focusedElm = Keyboard.FocusedElement as UIElement;
            Int32 focusedElmeIndex = focusedElm == null ? -1 : generator.IndexFromContainer(focusedElm);

            Int32 i = 0;
            // Climbs visual parents from the focused element until one is an item container,
            // counting the steps in i.
            while (focusedElmeIndex == -1)
            {
                // focus outside every item container: there is no item to move from
                if (focusedElm == null)
                    return;
                focusedElm = VisualTreeHelper.GetParent(focusedElm) as UIElement;
                focusedElmeIndex = focusedElm == null ? -1 : generator.IndexFromContainer(focusedElm);
                i++;
            }

            Int32 itemIndex = -1;
            Int32 iteratoreSign = 0;

            switch (nav)
            {
                case Navigation.OneLineDown:
                iteratoreSign = 1;
                itemIndex = focusedElmeIndex + 1;
                break;
                case Navigation.OnePageDown:
                iteratoreSign = 1;
                {
                    // Target is the last item whose bottom lies inside the floored viewport,
                    // clamped to the extent. If focus is already at or past it, the search instead
                    // spans one viewport below the focused item's bottom. Example: with 100-high
                    // lines, a 300 viewport and focus on the line at 200, the bound becomes 600
                    // and the target is the line ending at 600.
                    Double viewportBottom = Math.Floor(VerticalOffset + ViewportHeight);
                    if (viewportBottom > ExtentHeight)
                        viewportBottom = Math.Floor(ExtentHeight);

                    itemIndex = Array.FindLastIndex(panelItemsData, (PanelItemData item) => viewportBottom >= item.Position.Bottom);

                    // No item ends inside the bound, so the last item is the target.
                    if (itemIndex == -1)
                    {
                        itemIndex = itemsCount - 1;
                    }

                    if (focusedElmeIndex >= itemIndex)
                    {
                        viewportBottom = Math.Floor(panelItemsData[focusedElmeIndex].Position.Bottom + ViewportHeight);
                        itemIndex = Array.FindLastIndex(panelItemsData, (PanelItemData item) => viewportBottom >= item.Position.Bottom);
                        if (itemIndex == -1)
                        {
                            itemIndex = itemsCount - 1;
                        }
                    }
                }
                break;
                case Navigation.OneLineUp:
                iteratoreSign = -1;
                itemIndex = focusedElmeIndex - 1;
                break;
                case Navigation.OnePageUp:
                iteratoreSign = -1;
                {
                    // Target is the first item whose top is at or below the floored offset; if
                    // focus is at or before it, the search starts one viewport above the focused
                    // item's top.
                    Double viewportTop = Math.Floor(VerticalOffset);


                    itemIndex = Array.FindIndex(panelItemsData, (PanelItemData item) => viewportTop <= item.Position.Top);

                    if (itemIndex == -1)
                    {
                        itemIndex = 0;
                    }

                    if (focusedElmeIndex <= itemIndex)
                    {
                        viewportTop = Math.Floor(panelItemsData[focusedElmeIndex].Position.Top - ViewportHeight);
                        itemIndex = Array.FindIndex(panelItemsData, (PanelItemData item) => viewportTop <= item.Position.Top);
                        if (itemIndex == -1)
                        {
                            itemIndex = 0;
                        }
                    }
                }
                break;
            }

            // try to find next visible item
            while ((itemIndex >= 0) && (itemIndex < itemsCount))
            {
                // Moves in the direction of travel past rejected items; leaving the list ends
                // navigation with focus unchanged.
                if (allowNavigateToItem(itemsControl.Items[itemIndex]))
                    break;

                itemIndex = itemIndex + iteratoreSign;
            }

            if (itemIndex < 0 || itemIndex >= itemsCount)
                return;

            // New item is out of viewport. We should update the scroll information
            Rect pos = panelItemsData[itemIndex].Position;
            Double itemTop = pos.Top;
            Double itemBottom = panelItemsData[itemIndex].Position.Bottom;

            // Scrolls only as far as needed, aligning the item's top or bottom with the viewport
            // edge. UpdateLayout runs measure at once, so the target's container is realized
            // before ContainerFromIndex below.
            if (itemTop < VerticalOffset)
            {
                SetVerticalOffset(itemTop);
                this.UpdateLayout();
            }
            else if (itemBottom > (VerticalOffset + ViewportHeight))
            {
                SetVerticalOffset(itemBottom - ViewportHeight);
                this.UpdateLayout();
            }

            // get new UI element and set the focus to it
            System.Windows.DependencyObject elmToFocus = generator.ContainerFromIndex(itemIndex);
            if (elmToFocus != null)
            {
                // Descends i levels through each first visual child to reach the element matching
                // the one that had focus in the old container.
                while (i != 0)
                {
                    elmToFocus = VisualTreeHelper.GetChild(elmToFocus, 0);
                    i--;
                }

                (elmToFocus as UIElement).Focus();
            }
        }
        #endregion
    }
}
