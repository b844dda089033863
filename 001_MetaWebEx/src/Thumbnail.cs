/*
 * Native pointer and size of a thumbnail buffer.
 */
using System;

namespace MetaWebEx
{
    public class Thumbnail
    {
        public IntPtr BufferPtr { get; set; }
        public UInt32 BufferSize { get; set; }
    }
}
