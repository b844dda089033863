/*
 * Converts a source frame described by VideoFrameDesc into an RGB output buffer, reporting the
 * output size by ref.
 */
using System;

namespace MetaWebEx
{
    public interface IVideoFrameConverter : IServiceAbstraction
    {
        bool ConvertToRgb(IntPtr pData, uint dwSize, ref uint dwOutSize, IntPtr pSrcData, VideoFrameDesc srcDesc);
    }
}
