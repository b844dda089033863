/*
 * Adorner that paints a solid rectangle over part of its owner element, sized and offset by a
 * given Rect. The rectangle is its single visual child. It is laid out at the adorner's origin and
 * then shifted into place by GetDesiredTransform.
 */
namespace BelsaTra.GarmeRix {
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Shapes;

    public class BrushAdorner : Adorner {

        private UIElement _child;
        private Rect _childRect;
        private double zoom = 1;

        public BrushAdorner(UIElement owner, SolidColorBrush brush, Rect childRect) : base(owner) {
            Init(brush, childRect);
        }

        private void Init(SolidColorBrush brush, Rect childRect) {
            _childRect = childRect;

            _child = new System.Windows.Shapes.Rectangle {
                Width = childRect.Width,
                Height = childRect.Height,
                Fill = brush
            };

            // The offset is scaled by the application resource appZoom, which is read only once,
            // here. A missing resource, or one that is not a double, gives a scale of 1.
            double? currZoom = Application.Current.TryFindResource("appZoom") as double?;
            zoom = (currZoom.HasValue) ? currZoom.Value : 1.0;
        }

        protected override int VisualChildrenCount {
            get {
                return 1;
            }
        }

        protected override Visual GetVisualChild(int index) {
            return _child;
        }

        protected override Size MeasureOverride(Size finalSize) {
            _child.Measure(finalSize);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize) {
            _child.Arrange(new Rect(_child.DesiredSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform) {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // This offset is applied after the owner's transform. For example, a childRect at (10,
            // 20) with appZoom 1.5 moves the rectangle by (15, 30); its width and height are not
            // scaled.
            result.Children.Add(new TranslateTransform(_childRect.X * zoom, _childRect.Y * zoom));
            return result;
        }
    }

}
