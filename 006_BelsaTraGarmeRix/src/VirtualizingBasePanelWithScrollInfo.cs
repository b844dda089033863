/*
 * Provides a virtualizing panel base that implements IScrollInfo itself, keeping the scroll
 * offset, extent and viewport. It scrolls by shifting all children with a TranslateTransform
 * rather than moving them. Subclasses supply layout through the abstract methods, giving each item
 * a rectangle in content coordinates. Each measure first updates scroll info, recycles containers
 * outside the extended visible range, and then generates, inserts and measures those in the
 * visible range. Arrange maps each realized child back to its item index for the subclass to
 * place, and every offset change clamps the value, moves the transform and invalidates measure.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Specialized;
using System.Windows.Controls.Primitives;

namespace BelsaTra.GarmeRix
{
    public abstract class VirtualizingBasePanelWithScrollInfo : VirtualizingBasePanel, IScrollInfo
    {
        /// <summary>
        /// When set and returning true, OnItemsChanged still removes affected containers but skips
        /// computeSizeOfItems.
        /// </summary>
        public delegate Boolean DontComputeItemsSizeOnItemsChangeDelegate();
        public DontComputeItemsSizeOnItemsChangeDelegate DontComputeItemsSizeOnItemsChanged;

        private ScrollViewer _owner = null;
        private Boolean _canHScroll = false;
        private Boolean _canVScroll = false;
        /// <summary>
        /// Scroll position in content coordinates; its negation is applied to _trans.
        /// </summary>
        protected Point _offset = new Point(0, 0);
        /// <summary>
        /// Only used when horizontal scrolling is allowed: Width is the widest child's desired
        /// width and serves as panel size for extent and arrange.
        /// </summary>
        protected Size _desired = new Size(0.0, 0.0);
        /// <summary>
        /// Children are arranged at full-content positions; this transform, set as RenderTransform,
        /// shifts them by the negative offset to scroll.
        /// </summary>
        private TranslateTransform _trans = new TranslateTransform();
        /// <summary>
        /// Last extent and viewport; UpdateScrollInfo compares new values against these to decide
        /// whether the ScrollViewer must be told.
        /// </summary>
        protected Size _extent = new Size(0.0, 0.0);
        protected Size _viewport = new Size(0.0, 0.0);

        protected abstract void ArrangeChild(UIElement child, Int32 itemIndex, Size finalSize);
        protected abstract Size CalculateExtent(Size availableSize, Int32 itemCount);
        protected abstract void computeSizeOfItems();
        protected abstract void GetVisibleRange(out Int32 firstVisibleItemIndex, out Int32 lastVisibleItemIndex);
        protected abstract void GetExtendedVisibleRange(out Int32 firstVisibleItemIndex, out Int32 lastVisibleItemIndex);
        protected abstract Size GetChildSize(Int32 itemIndex, Size panelSize);
        protected abstract Point GetChildPos(Int32 itemIndex);
        protected abstract Double getVerticalScrollLineSize();
        protected abstract Double getWheelScrollSize();

        public VirtualizingBasePanelWithScrollInfo()
        {
            this.RenderTransform = _trans;
        }

        /// <summary>
        /// Default false: children are measured at their layout size and arranged within the
        /// available size rather than _desired.
        /// </summary>
        protected virtual Boolean AllowHorizontalScrolling()
        {
            return false;
        }

        /// <summary>
        /// Recycles every realized container whose item index is outside the given range. It walks
        /// children from the end, so removing one does not shift the indexes still to be visited;
        /// GeneratorPosition(i, 0) names the item realized as child i.
        /// </summary>
        private void CleanUpItems(Int32 minDesiredGenerated, Int32 maxDesiredGenerated)
        {
            UIElementCollection children = this.InternalChildren;
            IRecyclingItemContainerGenerator generator = (IRecyclingItemContainerGenerator)this.ItemContainerGenerator;

            for (Int32 i = children.Count - 1; i >= 0; i--)
            {
                GeneratorPosition childGeneratorPos = new GeneratorPosition(i, 0);
                Int32 itemIndex = generator.IndexFromGeneratorPosition(childGeneratorPos);

                if (itemIndex < minDesiredGenerated || itemIndex > maxDesiredGenerated)
                {
                    generator.Recycle(childGeneratorPos, 1);
                    RemoveInternalChildRange(i, 1);
                }
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            return ProfileHelper.Profile("MeasureOverride", this, () => MeasureOverrideImpl(availableSize));
        }

        /// <summary>
        /// Order matters: UpdateScrollInfo may rebuild the subclass layout, the extended range then
        /// decides what is recycled, and only after that is the visible range realized and
        /// measured.
        /// </summary>
        private Size MeasureOverrideImpl(Size availableSize)
        {
            UpdateScrollInfo(availableSize);

            Int32 first, last;
            GetExtendedVisibleRange(out first, out last);

            // Reset so the loop below finds the widest child of this pass.
            _desired.Width = 0;

            CleanUpItems(first, last);

            GetVisibleRange(out first, out last);

            UIElementCollection children = this.InternalChildren;
            IItemContainerGenerator generator = this.ItemContainerGenerator;

            GeneratorPosition startPos = generator.GeneratorPositionFromIndex(first);
            // Offset 0 means the first visible item is already realized at child Index; otherwise
            // it is not realized and its container belongs right after child Index.
            Int32 childIndex = (startPos.Offset == 0) ? startPos.Index : startPos.Index + 1;

            using (generator.StartAt(startPos, GeneratorDirection.Forward, true))
            {
                for (Int32 itemIndex = first; itemIndex <= last; ++itemIndex, ++childIndex)
                {
                    Boolean newlyRealized;

                    UIElement child = generator.GenerateNext(out newlyRealized) as UIElement;
                    if (child != null)
                    {
                        if (newlyRealized)
                        {
                            // Keeps children in item order, appending when past the end, since
                            // arrange maps child i back to its item through the generator.
                            if (childIndex >= children.Count)
                            {
                                AddInternalChild(child);
                            }
                            else
                            {
                                InsertInternalChild(childIndex, child);
                            }
                            generator.PrepareItemContainer(child);
                        }
                        else
                        {
                            // check if item is already a child
                            if (!InternalChildren.Contains(child))
                            {
                                InsertInternalChild(childIndex, child);
                                generator.PrepareItemContainer(child);
                            }
                        }

                        Size childSize = GetChildSize(itemIndex, availableSize);

                        // With horizontal scrolling the child gets unbounded width, and the widest
                        // desired width is kept in _desired.
                        if (AllowHorizontalScrolling())
                            child.Measure(new Size(Double.PositiveInfinity, childSize.Height));
                        else
                            child.Measure(childSize);

                        if (AllowHorizontalScrolling())
                        {
                            Size _childSize = child.DesiredSize;
                            _desired.Width = Math.Max(_desired.Width, _childSize.Width);
                        }
                    }
                }
            }

            // Under unbounded height the panel asks for its extent height; otherwise it takes all
            // the available size.
            if (availableSize.Height == Double.PositiveInfinity)
                availableSize = CalculateExtent(availableSize, children.Count);

            // When children are wider than the available width, scroll info is updated again so
            // the extent is computed from the new _desired.
            if (AllowHorizontalScrolling())
            {
                _desired.Height = availableSize.Height;
                if (availableSize.Width < _desired.Width)
                    UpdateScrollInfo(availableSize);
            }

            return availableSize;
        }

        /// <summary>
        /// Updates scroll info for the final size, then lets the subclass place each realized
        /// child; positions are in content coordinates and _trans provides the scroll.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            UIElementCollection children = this.InternalChildren;
            IItemContainerGenerator generator = this.ItemContainerGenerator;

            UpdateScrollInfo(finalSize);

            for (Int32 i = 0; i < this.Children.Count; ++i)
            {
                UIElement child = Children[i];

                // Map the child offset to an item offset
                Int32 itemIndex = generator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));

                Size panelSize = AllowHorizontalScrolling() ? _desired : finalSize;
                ArrangeChild(child, itemIndex, panelSize);
            }

            return finalSize;
        }

        /// <summary>
        /// Removed, replaced or moved items drop their containers so child order stays aligned with
        /// item order; the layout is then rebuilt unless the delegate vetoes it.
        /// </summary>
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            base.OnItemsChanged(sender, args);
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                break;
                case NotifyCollectionChangedAction.Move:
                    RemoveInternalChildRange(args.OldPosition.Index, args.ItemUICount);
                break;
            }

            if (DontComputeItemsSizeOnItemsChanged != null && DontComputeItemsSizeOnItemsChanged())
                return;

            computeSizeOfItems();
        }

        public override Int32 GetFirstVisibleIndex()
        {
            Int32 first, last;
            GetVisibleRange(out first, out last);
            return first;
        }

        public override void SetFirstVisibleIndex(Int32 index)
        {
            BringIndexIntoView(index);
        }

        public override Int32 GetLastVisibleIndex()
        {
            Int32 first, last;
            GetVisibleRange(out first, out last);
            return last;
        }

        /// <summary>
        /// Scrolls so the item's top is at the viewport top, subject to the clamping in
        /// SetVerticalOffset; the position comes from the subclass's GetChildPos.
        /// </summary>
        protected override void BringIndexIntoView(Int32 index)
        {
            Double offset = GetOffsetForFirstVisibleIndex(index);
            SetVerticalOffset(offset);
        }

        protected Double GetOffsetForFirstVisibleIndex(Int32 index)
        {
            return GetChildPos(index).Y;
        }

        /// <summary>
        /// Default horizontal step of 20 for LineLeft and LineRight.
        /// </summary>
        protected virtual Double getHorizontalScrollLineSize()
        {
            return 20;
        }

        /// <summary>
        /// Recomputes the extent from the subclass, using _desired as panel size when horizontal
        /// scrolling is allowed, and stores it along with the new viewport. Each change notifies
        /// the ScrollViewer. The result is true if either changed, which
        /// VirtualWrapPanelWithTilesAndLines uses to rebuild its layout.
        /// </summary>
        protected virtual Boolean UpdateScrollInfo(Size availableSize)
        {
            Boolean changed = false;

            ItemsControl itemsOwner = ItemsControl.GetItemsOwner(this);
            // An owner without items counts as zero items.
            Int32 count = itemsOwner.HasItems ? itemsOwner.Items.Count : 0;
            Size panelSize = AllowHorizontalScrolling() ? _desired : availableSize;
            Size extent = CalculateExtent(panelSize, count);

            if (extent != _extent)
            {
                _extent = extent;
                changed = true;
                if (_owner != null)
                {
                    _owner.InvalidateScrollInfo();
                }
            }

            // The viewport is the size passed in, unchanged.
            if (availableSize != _viewport)
            {
                _viewport = availableSize;
                changed = true;
                if (_owner != null)
                {
                    _owner.InvalidateScrollInfo();
                }
            }

            return changed;
        }

        #region IScrollInfo Members

        /// <summary>
        /// Set by the ScrollViewer hosting this panel; it is notified through InvalidateScrollInfo
        /// when extent, viewport or offset changes.
        /// </summary>
        public ScrollViewer ScrollOwner
        {
            get
            {
                return _owner;
            }
            set
            {
                _owner = value;
            }
        }

        public Boolean CanHorizontallyScroll
        {
            get
            {
                return _canHScroll;
            }
            set
            {
                _canHScroll = value;
            }
        }

        public Boolean CanVerticallyScroll
        {
            get
            {
                return _canVScroll;
            }
            set
            {
                _canVScroll = value;
            }
        }

        public Double ExtentHeight
        {
            get
            {
                return _extent.Height;
            }
        }

        public Double ExtentWidth
        {
            get
            {
                return _extent.Width;
            }
        }

        public Double HorizontalOffset
        {
            get
            {
                return _offset.X;
            }
        }

        public override Double VerticalOffset
        {
            get
            {
                return _offset.Y;
            }
        }

        public Double ViewportHeight
        {
            get
            {
                return _viewport.Height;
            }
        }

        public Double ViewportWidth
        {
            get
            {
                return _viewport.Width;
            }
        }

        /// <summary>
        /// Virtual line steps; VirtualWrapPanelWithTilesAndLines overrides these to snap to item
        /// tops.
        /// </summary>
        public virtual void LineUp()
        {
            SetVerticalOffset(VerticalOffset - getVerticalScrollLineSize());
        }

        public virtual void LineDown()
        {
            SetVerticalOffset(VerticalOffset + getVerticalScrollLineSize());
        }

        /// <summary>
        /// Moves by one full viewport height; SetVerticalOffset clamps the result.
        /// </summary>
        public void PageUp()
        {
            SetVerticalOffset(VerticalOffset - _viewport.Height);
        }

        public void PageDown()
        {
            SetVerticalOffset(VerticalOffset + _viewport.Height);
        }

        public virtual void MouseWheelUp()
        {
            SetVerticalOffset(VerticalOffset - getWheelScrollSize());
        }

        public virtual void MouseWheelDown()
        {
            SetVerticalOffset(VerticalOffset + getWheelScrollSize());
        }

        public void LineLeft()
        {
            SetHorizontalOffset(HorizontalOffset - getHorizontalScrollLineSize());
        }

        public void LineRight()
        {
            SetHorizontalOffset(HorizontalOffset + getHorizontalScrollLineSize());
        }

        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            return new Rect();
        }

        /// <summary>
        /// Horizontal wheel steps reuse the wheel size supplied by the subclass.
        /// </summary>
        public void MouseWheelLeft()
        {
            SetHorizontalOffset(HorizontalOffset - getWheelScrollSize());
        }

        public void MouseWheelRight()
        {
            SetHorizontalOffset(HorizontalOffset + getWheelScrollSize());
        }

        public void PageLeft()
        {
            SetHorizontalOffset(HorizontalOffset - _viewport.Width);
        }

        public void PageRight()
        {
            SetHorizontalOffset(HorizontalOffset + _viewport.Width);
        }

        /// <summary>
        /// Clamps to the range 0 to extent minus viewport, and to 0 when the content fits. Example:
        /// extent 1000, viewport 300 and a request of 800 give 700.
        /// </summary>
        public void SetHorizontalOffset(Double offset)
        {
            if (offset < 0 || _viewport.Width >= _extent.Width)
            {
                offset = 0;
            }
            else
            {
                if ((offset + _viewport.Width) >= _extent.Width)
                {
                    offset = _extent.Width - _viewport.Width;
                }
            }

            _offset.X = offset;

            if (_owner != null)
                _owner.InvalidateScrollInfo();

            _trans.X = -offset;

            // Force us to realize the correct children
            InvalidateMeasure();
        }

        /// <summary>
        /// Same clamping vertically: with extent 550 and viewport 250, a request of 400 becomes 300
        /// and a negative one becomes 0.
        /// </summary>
        public override void SetVerticalOffset(Double offset)
        {
            if (offset < 0 || _viewport.Height >= _extent.Height)
            {
                offset = 0;
            }
            else
            {
                if (offset + _viewport.Height >= _extent.Height)
                {
                    offset = _extent.Height - _viewport.Height;
                }
            }

            _offset.Y = offset;

            if (_owner != null)
                _owner.InvalidateScrollInfo();

            _trans.Y = -offset;

            // Force us to realize the correct children
            InvalidateMeasure();
        }

        /// <summary>
        /// Returns the extent stored by the last UpdateScrollInfo.
        /// </summary>
        protected Size getCurrentExtent()
        {
            return _extent;
        }

        #endregion
    }
}
