using System;
using System.Collections.Generic;

namespace MetaWebEx
{
	public abstract class IConfig : IClientAbstraction
	{
		public abstract String CommonAppDataPath { get; }
		public abstract String TempFolder { get; }
		public abstract String LogFolder { get; }
		public abstract String TraceLevel { get; } // none, normal, full
		public abstract String CountryCode { get; }

		public abstract Boolean ConvertVideoAsAudio { get; }

		public abstract bool MapVideoHookingAndRadioRipItems { get; }

		// radio.rip settings
		public abstract Int32 SoundcardCaptureMinTrackDurationSec { get; }
		public abstract Int32 SoundcardCaptureAdvertisementMaxDuration { get; }

		// adaptive streaming settings
		public abstract Int32 VideoHookingAdaptiveStreamingMaxIntervalBetweenFragmentsSec { get; }
		public abstract bool VideoHookingAdaptiveStreamingKeepFragments { get; }

		public abstract List<String> GenericHookedAppProcesses { get; }

		// if enabled, radio.rip will monitor processes in process white list to determine if new
		// applications started recording; if not, only internet hooking application will trigger
		// a recording
		public abstract bool RadioRipEnableApplicationFilter { get; }

        // if enabled, stream recorder hsd driver mirrors playback device to AUX device instead muting it
        public abstract bool StreamRecorderHsdPlaybackMuted { get; }
	}
}
