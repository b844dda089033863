/*
 * Stream recorder feature contract: the host injects a playback device provider, equalizers
 * manager and default device resetter, then reads volume levels and recording state, starts joins
 * and sets session tags.
 */
using System;
using System.Collections.Generic;

namespace MetaWebEx
{
    public interface IStreamRecorderFeature : IFeature
    {
        void SetPlaybackDeviceProvider(IPlaybackDeviceProvider playbackDeviceProvider);
        void SetEqualizersManager(IEqualizersManager equalizersManager);
        void SetSystemDefaultPlaybackDeviceResetter(ISystemDefaultPlaybackDeviceResetter defaultPlaybackDeviceResetter);

		double GetAvgVolumeLevel();
		/// <summary>
		/// Left and right levels come back through ref arguments alongside the returned value.
		/// </summary>
		double GetVolumeLevel(ref double left, ref double right);

        Boolean IsRecording();

		/// <summary>
		/// Joins the listed item ids; isAuto marks a join not started by the user.
		/// </summary>
		void StartJoin(List<Int32> itemIds, Boolean isAuto);

		Boolean IsHighSpeedHooking { get; set; }

		void SetSessionTags(SessionTags sessionTags);
		void SetSessionTagsActive(Boolean value);
    }
}
