/*
 * Draws drop-target feedback over an element during drag and drop: a thin insertion line and a
 * filled rectangle, laid out as two visual children. The caller first turns a DropInfo into a drop
 * position with UpdatePosition, then sizes the shapes with SetAdornerBounds. SetOffsets or
 * OffsetLeft then move the adorner and ask the adorner layer to refresh, after which
 * ArrangeOverride places the shapes according to the position. The constructor adds the adorner to
 * the element's layer, and it stays there until Detatch removes it.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DragDropManager {
    public class DropAdorner : Adorner {

        /// <summary>
        /// Where the pointer is relative to the target item. It is set by UpdatePosition and read
        /// by both SetAdornerBounds and ArrangeOverride.
        /// </summary>
        enum eMousePositionOnItem {
            top, // above the middle line
            middle,
            bottom, // below the middle line
            full, // full item height (without middle line)
            emptySpace, // The space of the ItemsControl that is empty.
            none, // no drop allowed

        }

        /// <summary>
        /// Thickness, in layout units, of the insertion line shown for the top and bottom
        /// positions.
        /// </summary>
        private static double LINE_HEIGHT = 4;

        private AdornerLayer adornerLayer;

        private Rectangle line;
        private Rectangle rectangle;
        private double offsetLeft;
        private double offsetTop;

        /// <summary>
        /// Height and horizontal offset of the target item, measured once in the constructor. Both
        /// stay 0 when no target item is given.
        /// </summary>
        private double adorningElementHeight = 0;
        private double adorningElementOffsetX = 0;

        private eMousePositionOnItem DropPosition = eMousePositionOnItem.full;

        /// <summary>
        /// Scale applied to the offsets in GetDesiredTransform, read from the application-wide
        /// appZoom resource. It is 1 when that resource is missing or is not a double.
        /// </summary>
        private double zoomFactor = 1;

        public DropAdorner(UIElement adornedElement, Size size, UIElement targetItemElement)
            : base(adornedElement) {
            var zoomFactorObj = Application.Current.TryFindResource("appZoom") as double?;
            zoomFactor = zoomFactorObj.HasValue ? zoomFactorObj.Value : 1.0;

            // The element must already have an adorner layer above it. The layer found here is
            // kept so Detatch can remove the adorner from it.
            adornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
            adornerLayer.Add(this);

            this.line = new Rectangle();
            // Both brushes come from application resources by key, and each is cast to
            // SolidColorBrush, so the resource must be of that type.
            this.line.Fill = (SolidColorBrush)Application.Current.Resources["TormeraSkinFGColor"];
            this.line.Width = size.Width;
            this.line.Height = LINE_HEIGHT;
            // Neither shape takes hit tests, so the drag keeps reaching the elements underneath.
            this.line.IsHitTestVisible = false;

            this.rectangle = new Rectangle();
            this.rectangle.Fill = this.GetBrush_PreviewToLocal();
            this.rectangle.StrokeThickness = 2.0;
            this.rectangle.Width = size.Width;

            if (targetItemElement != null) {
                this.rectangle.Height = (targetItemElement as FrameworkElement != null) ? (targetItemElement as FrameworkElement).ActualHeight : 0;
                this.adorningElementHeight = this.rectangle.Height;
                // PointFromScreen of the screen origin gives minus each element's screen position,
                // so the difference is how far right the target item sits from the adorned
                // element. For example, an element at screen X 100 and an item at 140 give -100 -
                // (-140) = 40.
                this.adorningElementOffsetX = adornedElement.PointFromScreen(new Point(0, 0)).X - targetItemElement.PointFromScreen(new Point(0, 0)).X;
            }

            this.rectangle.IsHitTestVisible = false;
        }

        private SolidColorBrush GetBrush_PreviewToLocal() {
            return (SolidColorBrush)Application.Current.Resources["RS_Brush_DnD_Preview_ToLocal"];
        }

        public void Detatch() {
            adornerLayer.Remove(this);
        }

        /// <summary>
        /// Maps the DropInfo position to a drop position, defaulting to none. A drop on empty space
        /// overrides that result. When drops onto items are allowed but drops into the list are
        /// not, any item position becomes full, so no insertion line is offered.
        /// </summary>
        public void UpdatePosition(DropInfo dropInfo, bool isDropOnItemAllowed, bool isDropOnListAllowed) {
            DropPosition = eMousePositionOnItem.none;
            if (dropInfo.DropSourceItemPosition == DropInfo.eDropSourceItemPosition.after) {
                DropPosition = eMousePositionOnItem.bottom;
            } else if (dropInfo.DropSourceItemPosition == DropInfo.eDropSourceItemPosition.on) {
                DropPosition = eMousePositionOnItem.middle;
            } else if (dropInfo.DropSourceItemPosition == DropInfo.eDropSourceItemPosition.before) {
                DropPosition = eMousePositionOnItem.top;
            }

            if (dropInfo.DropOnEmptySpace) {
                DropPosition = eMousePositionOnItem.emptySpace;
            }

            if (DropPosition != eMousePositionOnItem.emptySpace && DropPosition != eMousePositionOnItem.none) {
                if (isDropOnItemAllowed && !isDropOnListAllowed) {
                    DropPosition = eMousePositionOnItem.full;
                }
            }
        }

        public void SetAdornerBounds(Rect itemUnderDrag, bool isDropOnItemAllowed) {
            // The item height is split into three bands when drops onto the item are allowed, and
            // two otherwise. For example, a 30-high item with three bands gives bands 10 high, so
            // the bottom band starts at Y+20.
            int divider = isDropOnItemAllowed ? 3 : 2;
            double lineHeight = itemUnderDrag.Height / divider;
            Size sizeOneLine = new Size(itemUnderDrag.Width, lineHeight);
            Rect lineFrame = new Rect(0, 0, 0, 0);
            // The line keeps a size only for top and bottom. Every other position collapses it to
            // 0 by 0, so only the rectangle shows.
            switch (DropPosition) {
                case eMousePositionOnItem.none:
                    lineFrame = new Rect(0, 0, 0, 0);
                    this.line.Width = 0;
                    this.line.Height = 0;
                    break;
                case eMousePositionOnItem.full:
                    lineFrame = itemUnderDrag;
                    this.line.Width = 0;
                    this.line.Height = 0;
                    break;
                case eMousePositionOnItem.top:
                    lineFrame = new Rect(itemUnderDrag.TopLeft, sizeOneLine);
                    this.line.Width = lineFrame.Size.Width;
                    this.line.Height = LINE_HEIGHT;
                    break;
                case eMousePositionOnItem.middle:
                    Point topleft = itemUnderDrag.TopLeft;
                    lineFrame = new Rect(new Point(topleft.X, itemUnderDrag.TopLeft.Y + lineHeight), sizeOneLine);
                    this.line.Width = 0;
                    this.line.Height = 0;
                    break;
                case eMousePositionOnItem.bottom:
                    Point topleft2 = itemUnderDrag.TopLeft;
                    lineFrame = new Rect(new Point(topleft2.X, itemUnderDrag.TopLeft.Y + 2 * lineHeight), sizeOneLine);
                    this.line.Width = lineFrame.Size.Width;
                    this.line.Height = LINE_HEIGHT;
                    break;
                case eMousePositionOnItem.emptySpace:
                    lineFrame = itemUnderDrag;
                    this.line.Width = 0;
                    this.line.Height = 0;
                    break;
            }
            // Only the frame's size is used. The rectangle becomes one band for top, middle and
            // bottom, the whole item for full and empty space, and 0 by 0 for none; its position
            // comes from ArrangeOverride.
            this.rectangle.Height = lineFrame.Size.Height;
            this.rectangle.Width = lineFrame.Size.Width;
        }

        /// <summary>
        /// Adds the stored offsets after the layer's own transform, scaled by the zoom factor. For
        /// example, an offset of 10 at zoom 1.5 moves the adorner 15 units.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform) {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(this.offsetLeft * zoomFactor, this.offsetTop * zoomFactor));

            return result;
        }

        public double OffsetLeft {
            get { return this.offsetLeft; }
            set {
                this.offsetLeft = value;
                this.UpdateLocation();
            }
        }

        /// <summary>
        /// Stores both offsets and then asks the layer to update, which re-reads
        /// GetDesiredTransform.
        /// </summary>
        public void SetOffsets(double left, double topOffset) {
            this.offsetLeft = left;
            this.offsetTop = topOffset;
            this.UpdateLocation();
        }

        protected override Size MeasureOverride(Size availableSize) {
            this.line.Measure(availableSize);
            // The rectangle is measured in the height left after the line, while the adorner
            // itself claims all the space offered.
            this.rectangle.Measure(new Size(availableSize.Width, availableSize.Height - this.line.DesiredSize.Height));
            return availableSize;
        }

        /// <summary>
        /// Positions are relative to the adorned element and shifted right by the target item's
        /// offset. Top puts the line above the rectangle. Bottom puts the line at the item's lower
        /// edge with the rectangle just above it. Middle centres the rectangle on the item height,
        /// so a 10-high band in a 30-high item sits at Y 10. Full and empty space put the rectangle
        /// at the top, and for none nothing is arranged.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize) {

            if (this.DropPosition == eMousePositionOnItem.top) {
                this.line.Arrange(new Rect(adorningElementOffsetX, 0, this.line.DesiredSize.Width, this.line.DesiredSize.Height));
                this.rectangle.Arrange(new Rect(adorningElementOffsetX, this.line.DesiredSize.Height, this.rectangle.DesiredSize.Width, this.rectangle.DesiredSize.Height));
            } else if (this.DropPosition == eMousePositionOnItem.middle) {
                this.line.Arrange(new Rect(0, 0, 0, 0));
                this.rectangle.Arrange(new Rect(adorningElementOffsetX, adorningElementHeight / 2 - this.rectangle.DesiredSize.Height / 2, this.rectangle.DesiredSize.Width, this.rectangle.DesiredSize.Height));
            } else if (this.DropPosition == eMousePositionOnItem.bottom) {
                this.line.Arrange(new Rect(adorningElementOffsetX, adorningElementHeight - this.line.DesiredSize.Height, this.line.DesiredSize.Width, this.line.DesiredSize.Height));
                this.rectangle.Arrange(new Rect(adorningElementOffsetX, adorningElementHeight - this.line.DesiredSize.Height - this.rectangle.DesiredSize.Height, this.rectangle.DesiredSize.Width, this.rectangle.DesiredSize.Height));
            } else if (this.DropPosition == eMousePositionOnItem.full) {
                this.line.Arrange(new Rect(0, 0, 0, 0));
                this.rectangle.Arrange(new Rect(adorningElementOffsetX, 0, this.rectangle.DesiredSize.Width, this.rectangle.DesiredSize.Height));
            } else if (this.DropPosition == eMousePositionOnItem.emptySpace) {
                this.line.Arrange(new Rect(0, 0, 0, 0));
                this.rectangle.Arrange(new Rect(adorningElementOffsetX, 0, this.rectangle.DesiredSize.Width, this.rectangle.DesiredSize.Height));
            }
            return finalSize;
        }

        /// <summary>
        /// Index 0 is the line and index 1 the rectangle, matching the fixed count of two. Because
        /// the rectangle comes second, it is drawn over the line where they overlap.
        /// </summary>
        protected override Visual GetVisualChild(int index) {
            if (index == 0) {
                return this.line;
            }
            if (index == 1) {
                return this.rectangle;
            }
            return null;
        }

        protected override int VisualChildrenCount {
            get { return 2; }
        }

        /// <summary>
        /// When the adorner's parent is an adorner layer, asks that layer to update the adorned
        /// element's adorners, which re-reads GetDesiredTransform. Otherwise nothing happens.
        /// </summary>
        private void UpdateLocation() {
            AdornerLayer adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null) {
                adornerLayer.Update(this.AdornedElement);
            }
        }
    }
}
