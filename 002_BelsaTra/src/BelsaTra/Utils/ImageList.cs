/*
 * Splits a bitmap into a row of equally sized icons, laid out left to right, and returns one icon
 * by index as a cropped bitmap. The source and icon size come either from constructor arguments or
 * from three dependency properties. Each property's change callback runs Init again with the
 * current property values. An optional transparent colour makes Init build a second image through
 * ImageUtils, and GetIcon crops that image instead of the original.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BelsaTra.Utils
{
    public class ImageList : DependencyObject
    {
        BitmapImage m_biSourceImage;
        BitmapSource m_bsSourceImage;
        int m_nIconWidth;
        int m_nIconHeight;
        private Color m_colorTransparent;
        private bool m_bHasTransparentColor;

        #region Dependency properties
        public static readonly DependencyProperty BitmapImageProperty =
            DependencyProperty.Register(
                "BitmapImage", typeof(BitmapImage), typeof(ImageList),
                new FrameworkPropertyMetadata(null, OnBitmapImageChanged));

        public static readonly DependencyProperty IconWidthProperty =
            DependencyProperty.Register(
                "IconWidth", typeof(int), typeof(ImageList),
                new FrameworkPropertyMetadata(0, OnIconWidthChanged));

        public static readonly DependencyProperty IconHeightProperty =
            DependencyProperty.Register(
                "IconHeight", typeof(int), typeof(ImageList),
                new FrameworkPropertyMetadata(0, OnIconHeightChanged));

        public BitmapImage BitmapImage
        {
            get { return (BitmapImage)GetValue(BitmapImageProperty); }
            set { SetValue(BitmapImageProperty, value); }
        }
       
        public int IconWidth
        {
            get { return (int)GetValue(IconWidthProperty); }
            set { SetValue(IconWidthProperty, value); }
        }

        public int IconHeight
        {
            get { return (int)GetValue(IconHeightProperty); }
            set { SetValue(IconHeightProperty, value); }
        }
        #endregion
        #region Setters
        /// <summary>
        /// Each callback passes all three current property values, so setting them one by one in
        /// any order ends in the same state. The constructors set fields, not these properties. A
        /// later property change therefore sets up the list again from the property values, which
        /// start at null and 0.
        /// </summary>
        private static void OnBitmapImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageList target = d as ImageList;
            target.Init(target.BitmapImage, target.IconWidth, target.IconHeight);
        }
        private static void OnIconWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageList target = d as ImageList;
            target.Init(target.BitmapImage, target.IconWidth, target.IconHeight);
        }

        private static void OnIconHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageList target = d as ImageList;
            target.Init(target.BitmapImage, target.IconWidth, target.IconHeight);
        }
        #endregion

        public ImageList()
        {
            m_bHasTransparentColor = false;
        }

        public ImageList( BitmapImage bi, int iconSize )
        {
            m_bHasTransparentColor = false;
            Init( bi, iconSize );
        }

        public ImageList( BitmapImage bi, int width, int height )
        {
            m_bHasTransparentColor = false;
            Init( bi, width, height );
        }

        /// <summary>
        /// Only the transparent-colour constructors set m_bHasTransparentColor. An instance built
        /// through the default constructor and the properties never gets the transparent image.
        /// </summary>
        public ImageList( BitmapImage bi, int iconSize, Color colorTransparent )
        {
            m_colorTransparent = colorTransparent;
            m_bHasTransparentColor = true;
            Init( bi, iconSize );
        }

        public ImageList( BitmapImage bi, int width, int height, Color colorTransparent )
        {
            m_colorTransparent = colorTransparent;
            m_bHasTransparentColor = true;
            Init( bi, width, height );
        }

        /// <summary>
        /// A height of 0 makes Init use the full height of the bitmap.
        /// </summary>
        private void Init( BitmapImage bi, int iconWidth )
        {
            Init( bi, iconWidth, 0 );
        }

        private void Init( BitmapImage bi, int width, int height )
        {
            // A null bitmap sets both sizes to zero but leaves m_biSourceImage as it was, so
            // IconCount still returns 0.
            if ( bi == null )
            {
                m_nIconWidth = m_nIconHeight = 0;
            }
            else
            {
                // A width or height of 0 or less falls back to the bitmap's full pixel width or
                // height. A width that falls back this way yields exactly one icon.
                m_nIconWidth = width > 0 ? width : ( bi == null ? 0 : bi.PixelWidth );
                m_nIconHeight = height > 0 ? height : ( bi == null ? 0 : bi.PixelHeight );

                if ( m_bHasTransparentColor )
                {
                    m_bsSourceImage = ImageUtils.GetImageWithTransparentBackground( bi, m_colorTransparent );
                }

                m_biSourceImage = bi;
            }
        }

        public int IconCount()
        {
            if ( m_biSourceImage == null || m_nIconHeight == 0 || m_nIconWidth == 0 )
                return 0;
            // Integer division drops a partial icon at the right edge: a strip 100 pixels wide
            // with 16-pixel icons gives 6 icons.
            return m_biSourceImage.PixelWidth / m_nIconWidth;
        }

        public CroppedBitmap GetIcon( int counter )
        {
            using (new HpcHelperNET("ImageList.GetIcon"))
            {
                int imageCount = IconCount();
                // An index equal to the count is accepted and moved to the last icon. With 6
                // icons, index 6 becomes 5 and the crop starts at x = 5 × 16 = 80. Negative or
                // larger indexes return null.
                if ( imageCount == 0 || counter < 0 || counter > imageCount )
                {
                    return null;
                }

                if ( counter == imageCount )
                    counter--;

                return ImageUtils.GetPartOfImage( m_bHasTransparentColor ? m_bsSourceImage : m_biSourceImage, counter * m_nIconWidth, 0, m_nIconWidth, m_nIconHeight );
            }
        }
    }
}
