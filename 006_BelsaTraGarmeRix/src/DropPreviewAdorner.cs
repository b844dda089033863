/*
 * Shows a half-transparent image of the dragged item of a WPFReorderableListBox, centred on the
 * line where it would be dropped; TopOffset moves it to that line. Without a dragged item it shows
 * nothing.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelsaTra.GarmeRix
{
    public class DropPreviewAdorner : Adorner
    {
        /// <summary>
        /// The only visual child. Its fill is a VisualBrush of the dragged item, so it shows that
        /// item as currently rendered.
        /// </summary>
        private readonly Rectangle preview;
        /// <summary>
        /// Distance of the drop line from the top of the adorned list box; the preview's centre is
        /// placed on it.
        /// </summary>
        private double topOffset;

        public DropPreviewAdorner( WPFReorderableListBox listBox, WPFListBoxItem dragItem )
            : base( listBox )
        {
            preview = new Rectangle();
            preview.Opacity = 0.7;
            // With no dragged item the rectangle gets no size or fill, so nothing is drawn.
            if( dragItem != null )
            {
                preview.Width = dragItem.RenderSize.Width;
                preview.Height = dragItem.RenderSize.Height;
                preview.Fill = new VisualBrush( dragItem );
            }
            // Neither the preview nor the adorner takes hit tests, so the drag's mouse events
            // still reach the list box beneath.
            preview.IsHitTestVisible = false;
            IsHitTestVisible = false;
            AddVisualChild( preview );
        }

        public double TopOffset
        {
            get { return topOffset; }
            set
            {
                topOffset = value;
                // Updating the layer re-runs GetDesiredTransform, which is what moves the preview.
                // Before the adorner sits in a layer, the value is only stored.
                AdornerLayer layer = Parent as AdornerLayer;
                if( layer != null )
                    layer.Update( AdornedElement );
            }
        }

        public override GeneralTransform GetDesiredTransform( GeneralTransform transform )
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add( base.GetDesiredTransform( transform ) );
            // Shifts down by the offset less half the preview height, so the preview's centre
            // lands on the line. For example, an offset of 40 and a height of 20 put its top at
            // 30.
            result.Children.Add( new TranslateTransform( 0, topOffset - preview.DesiredSize.Height / 2 ) );
            return result;
        }

        protected override Size MeasureOverride( Size constraint )
        {
            preview.Measure( constraint );
            return preview.DesiredSize;
        }

        protected override Size ArrangeOverride( Size finalSize )
        {
            // Arranged at the origin at its measured size; the position comes only from the
            // transform.
            preview.Arrange( new Rect( preview.DesiredSize ) );
            return finalSize;
        }

        protected override Visual GetVisualChild( int index )
        {
            // Returns the preview for any index, since VisualChildrenCount is one.
            return preview;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }
    }
}
