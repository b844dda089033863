/*
 * Image helpers of ImageList: makes one colour of an image transparent, and cuts a part out of an
 * image.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BelsaTra.Utils
{
    public static class ImageUtils
    {
        public static BitmapSource GetImageWithTransparentBackground(BitmapImage image, Color transparentColor)
        {
            FormatConvertedBitmap bgra = new FormatConvertedBitmap(image, PixelFormats.Bgra32, null, 0);
            int stride = bgra.PixelWidth * 4;
            byte[] pixels = new byte[stride * bgra.PixelHeight];
            bgra.CopyPixels(pixels, stride, 0);

            for (int i = 0; i < pixels.Length; i += 4)
            {
                if (pixels[i] == transparentColor.B && pixels[i + 1] == transparentColor.G && pixels[i + 2] == transparentColor.R)
                    pixels[i + 3] = 0;
            }

            return BitmapSource.Create(bgra.PixelWidth, bgra.PixelHeight, image.DpiX, image.DpiY, PixelFormats.Bgra32, null, pixels, stride);
        }

        public static CroppedBitmap GetPartOfImage(BitmapSource image, int x, int y, int width, int height)
        {
            return new CroppedBitmap(image, new Int32Rect(x, y, width, height));
        }
    }
}
