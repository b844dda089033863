/*
 * Inputs for a media joiner: a list of source paths, one output path and a demo interval.
 */
using System;
using System.Collections.Generic;

namespace MetaWebEx
{
    public class MediaJoinerParams
    {
        public List<String> InputFilePaths { get; set; }
        public String OutputFilePath { get; set; }
        public int DemoLimitationIntervalSeconds { get; set; }

        /// <summary>
        /// Only the demo interval gets a default, -1; InputFilePaths stays null until assigned.
        /// </summary>
        public MediaJoinerParams()
        {
            DemoLimitationIntervalSeconds = -1;
        }
    }
}
