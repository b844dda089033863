/*
 * Gives the engine every display string it uses as an abstract read-only property, so the wording
 * comes from the host implementation rather than being fixed in the engine. The strings cover
 * naming of parts and movies, recording captions with recorded or downloaded times, a fallback for
 * unknown values, and captions for soundcard, video link and internet recordings.
 */
namespace MetaWebEx
{
    public abstract class ITextProvider : IClientAbstraction
    {
        public abstract string BusyStoppingOperation { get; }
        public abstract string Part { get; }
        public abstract string Movie { get; }
        public abstract string MoviePart { get; }
        public abstract string Recording { get; }
        public abstract string RecordingOf { get; }
        public abstract string RecordedAt { get; }
        public abstract string DownloadedAt { get; }
        public abstract string Unknown { get; }
        public abstract string Soundcard { get; }
        public abstract string SoundcardRecording { get; }
        public abstract string EncryptedMediaFile { get; }
        public abstract string VideoLink { get; }
        public abstract string InternetAudioRecording { get; }
        public abstract string InternetVideoRecording { get; }
        public abstract string SoundcardRecordingIntoTracks { get; }
        public abstract string SoundcardRecordingContinuously { get; }
    }
}
