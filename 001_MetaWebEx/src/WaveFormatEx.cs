/*
 * Audio format fields laid out like the Windows WAVEFORMATEX structure, used to describe hooked
 * audio streams.
 */
using System;

namespace MetaWebEx
{
    public class WaveFormatEx
    {
        public UInt16 FormatTag { get; set; }
        public UInt16 Channels { get; set; }
        public UInt32 SamplesPerSec { get; set; }
        public UInt32 AvgBytesPerSec { get; set; }
        public UInt16 BlockAlign { get; set; }
        public UInt16 BitsPerSample { get; set; }
        /// <summary>
        /// As cbSize in WAVEFORMATEX: the count of extra format bytes that follow the structure.
        /// </summary>
        public UInt16 Size { get; set; }
    }
}
