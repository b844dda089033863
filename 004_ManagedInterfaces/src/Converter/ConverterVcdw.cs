/*
 * Defines the VCD project settings value that IConverterVcdw exposes, with Reset giving start
 * values.
 */
using System;

namespace Converter
{
    public struct VcdwProject
    {
        // Project Settings
        public uint id;
        public string title;
        public string picturePath;
        public uint tracksPerVcd;

        public uint timestamp;
        
        /// <summary>
        /// Unlike default(VcdwProject), which leaves the strings null and tracksPerVcd at 0, Reset
        /// sets empty strings and tracksPerVcd to 80.
        /// </summary>
        public void Reset()
        {
            id = 0;
            title = "";
            picturePath = "";
            tracksPerVcd = 80;
            timestamp = 0;
        }
    }

    public interface IConverterVcdw
    {
        /// <summary>
        /// Project is a struct, so reading it gives a copy. To change a field, read the value,
        /// change the copy and assign it back.
        /// </summary>
        VcdwProject Project { get; set;}
        void RetriggerTrackSwitchAssemblerToCustom(string filePath, uint vcdSessionId);
    }

}
