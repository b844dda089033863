/*
 * Layout of a thumbnail image: pixel format code, dimensions, bits per pixel and whether rows are
 * stored upside down.
 */
using System;

namespace MetaWebEx
{
    public class ThumbnailProperties
    {
        public UInt32 FourCC { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int BitsPerPixel { get; set; }
        public bool IsUpsideDown { get; set; }
    }
}
