/*
 * Describes a raw video frame's format and dimensions and derives the padded row stride, the
 * buffer size and the WPF pixel format from them.
 */
using System;
using System.Windows.Media;

namespace Converter
{
    public class FrameDesc
    {
        public UInt32 fourCC;
        public int width;
        public int height;
        public int bitsPerPixel;
        public bool isUpsideDown;

        public int Stride
        {
            get
            {
                // Addition binds tighter than &, so the row byte count is rounded up to a multiple
                // of four: width 101 at 24 bits gives 303+3=306, masked to 304.
                return width * (bitsPerPixel / 8) + 3 & (~3);
            }
        }

        public int Size
        {
            get 
            { 
                return this.Stride * height; 
            }
        }

        public PixelFormat PixelFormat
        {
            get
            {
                // Any depth other than 32 bits maps to Bgr24.
                return bitsPerPixel == 32 ? PixelFormats.Bgr32 : PixelFormats.Bgr24;
            }
        }

        public FrameDesc(UInt32 fourCC, int width, int height, int bitsPerPixel, bool isUpsideDown)
        {
            this.fourCC = fourCC;
            this.width = width;
            this.height = height;
            this.bitsPerPixel = bitsPerPixel;
            this.isUpsideDown = isUpsideDown;
        }
    }


}
