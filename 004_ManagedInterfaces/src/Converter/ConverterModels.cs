/*
 * Declares the converter service contract. IConverterService gathers its configuration,
 * installed-player checks, track collection, progress formatting, conversion progress and preview
 * event sources, and the Vcdw part. It also runs sessions through StartConversion and
 * StopConversion and reports on them with session events. The track collection adds files in the
 * background, reports the outcome through IConverterFileAdditionProgress counts, and raises events
 * as tracks are added, removed or change processing state. The many delegates define the exact
 * signatures those events use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Converter
{
    /// <summary>
    /// Both session delegates carry the begin time, but in different forms: a uint at the start and
    /// a DateTime at the end.
    /// </summary>
    public delegate void SessionBeginDelegate(uint beginTime);
    public delegate void SessionEndDelegate(DateTime beginDateTime);
    
    /// <summary>
    /// Used both for ProtectedVideoPlayer and for the installed and required version queries.
    /// </summary>
    public enum ConverterPlayer
    {
        ConverterPlayer_iTunes,
        ConverterPlayer_QuickTime,
    }

    public enum UserConfirmationResult
    {
    }

    public delegate void SessionProgressInitDelegate();
    public delegate void SessionProgressUpdateDurationDelegate(uint currentSeconds);
    public delegate void SessionProgressUpdateCaptureSpeedDelegate(uint speedKb);
    /// <summary>
    /// For example, 3 processed of 10 total can be turned into 30 percent. Since the counts are
    /// uint, neither can be negative.
    /// </summary>
    public delegate void SessionProgressUpdateTracksCountDelegate(uint processedTrackCount, uint totalCount);
    public delegate void SessionStatusTextUpdateDelegate(string text);

    /// <summary>
    /// The status is a VolumeStatusMessage, the type that IConverterTrackStatusMessages supplies.
    /// </summary>
    public delegate void TrackStatusSetDelegate(IConverterTrack track, ManagedInterfaces.VolumeTranslation.VolumeStatusMessage status);
    public delegate void TrackStatusResetDelegate(IConverterTrack track);
    public delegate void TrackSetVideoWindowRectDelegate(IConverterTrack track, int left, int top, int width, int height);
    /// <summary>
    /// Begin gives the total and Update gives the current position, both in seconds, so progress is
    /// current over total. For example, 45 of 180 is 25 percent. End carries no values.
    /// </summary>
    public delegate void TrackProgressBeginDelegate(IConverterTrack track, uint totalSeconds);
    public delegate void TrackProgressUpdateDelegate(IConverterTrack track, uint currentSeconds);
    public delegate void TrackProgressEndDelegate(IConverterTrack track);
    public delegate void TrackAssemblingProgressBeginDelegate(IConverterTrack track, uint totalSeconds);
    public delegate void TrackAssemblingProgressUpdateDelegate(IConverterTrack track, uint currentSeconds);
    public delegate void TrackAssemblingProgressEndDelegate(IConverterTrack track);
    public delegate void TrackPreviewBeginDelegate(IConverterTrack track);
    public delegate void TrackPreviewEndDelegate(IConverterTrack track);
    public delegate void TrackPreviewVideoCaptureStatusUpdateDelegate(IConverterTrack track, ManagedInterfaces.VideoCaptureStatus status);
    public delegate void TrackAssemblingPreviewBeginDelegate(IConverterTrack track);
    public delegate void TrackAssemblingPreviewEndDelegate(IConverterTrack track);
    /// <summary>
    /// Frame properties arrive as a FrameDesc, while the frame pixels arrive separately as a bare
    /// IntPtr that carries no size of its own.
    /// </summary>
    public delegate void TrackFramePreviewPropertiesDelegate(IConverterTrack track, FrameDesc frameDesc);
    public delegate void TrackVideoFramePreviewDelegate(IConverterTrack track, IntPtr frameData);

    /// <summary>
    /// A bool? gives three states, so null is passed on as a state distinct from true and false.
    /// </summary>
    public delegate void SearchCoverId3TagsAndLyricsChangedDelegate(bool? searchCoverId3TagsAndLyrics);
    public delegate void MaxSimultaneousEncodingsChangedDelegate(uint maxSimultaneousEncodings);

    public interface IConverterService
    {
        IConverterServiceConfig Config { get;}
        IConverterServiceEnvironment Environment { get;}
        IConverterTrackCollection TrackCollection { get;}
        IConverterTrackProgressFormatter TrackProgressFormatter { get;}
        IConverterTrackConversionProgress TrackConversionProgress { get;}
        IConverterTrackConversionPreview TrackConversionPreview { get;}
        IConverterVcdw Vcdw { get;}

        void OnUIReady();
        void AddFolder();
        void FindDrm();
        void ShutdownPc();
        void InvokeHelp(string section);
        /// <summary>
        /// The default of 0 is built into each call site, so StartConversion(false) passes
        /// vcdSessionId 0.
        /// </summary>
        void StartConversion(bool isVcdSession, int vcdSessionId = 0);
        UserConfirmationResult StopConversion(bool askUserConfirmation);

        event SessionBeginDelegate SessionBegin;
        event SessionEndDelegate SessionEnd;
        event SessionProgressInitDelegate SessionProgressInit;
        event SessionProgressUpdateDurationDelegate SessionProgressUpdateDuration;
        event SessionProgressUpdateCaptureSpeedDelegate SessionProgressUpdateCaptureSpeed;
        event SessionProgressUpdateTracksCountDelegate SessionProgressUpdateTracksCount;
        event SessionStatusTextUpdateDelegate SessionStatusTextUpdate;
    }

    public interface IConverterServiceConfig
    {
        /// <summary>
        /// This flag is configuration, while IConverterService.ShutdownPc is the separate action.
        /// </summary>
        bool ShutdowdPcWhenFinished { get; set;}
        bool? SearchCoverId3TagsAndLyrics { get; set;}
        bool IsHighSpeedConversion { get; set;}
        bool IsPerfectAudio { get;}
        bool IsPerfectVideo { get;}
        bool IsSaveToOriginalFolder { get; set;}
        bool ConvertVideoAsAudio { get; set;}
        
        /// <summary>
        /// The maximum is read-only and the current value is settable. This interface alone does
        /// not keep MaxSimultaneousEncodings at or below MAX_ALLOWED_SIMULTANEOUS_ENCODINGS.
        /// </summary>
        uint MAX_ALLOWED_SIMULTANEOUS_ENCODINGS { get;}
        uint MaxSimultaneousEncodings { get; set;}
        
        string AddFilesFilter { get;}
        string AddAudiobookFilesFilter { get;}
        string AddFilesInitialFolder { get; set;} // Not initialized from outsite. Used internally to store last selection.
        
        string ItunesDownloadUrl { get;}

        ConverterPlayer ProtectedVideoPlayer { get; set;}
        
        event SearchCoverId3TagsAndLyricsChangedDelegate SearchCoverId3TagsAndLyricsChanged;
        event MaxSimultaneousEncodingsChangedDelegate MaxSimultaneousEncodingsChanged;
    }

    public interface IConverterServiceEnvironment
    {
        /// <summary>
        /// Versions are compared as major numbers only, installed against required.
        /// </summary>
        bool IsPlayerInstalled(ConverterPlayer player);
        uint GetInstalledMajorVersionNumber(ConverterPlayer player);
        uint GetRequiredMajorVersionNumber(ConverterPlayer player);
    }

    public delegate void FileAdditionStartedDelegate(IConverterFileAdditionProgress progress, bool silent);
    public delegate void FileAdditionFinishedDelegate();
    public delegate void TrackAddedDelegate(IConverterTrack track);
    public delegate void TrackRemovedDelegate(IConverterTrack item);
    public delegate void AllTracksRemovedDelegate();
    public delegate void TrackProcessingStateChangedDelegate(IConverterTrack track);
    public delegate void AllTracksProcessingStateResetDelegate();

    public interface IConverterFileAdditionProgress
    {
        uint AddedCount { get;}         // Added to list
        uint DuplicateCount { get;}     // Added to list
        uint NotProtectedCount { get; } // Not added to list
        uint NotSupportedCount { get;}  // Not added to list but removed if added to list, already
        uint AlreadyCopiedCount { get; } // Not added to list
    }

    /// <summary>
    /// IConverterTrackCollection extends this interface, so code given only the adder can add files
    /// but cannot remove or count tracks.
    /// </summary>
    public interface IConverterTrackCollectionAdder
    {
        void AddFiles(List<string> filePaths);
    }

    public interface IConverterTrack
    {
        string FilePath { get; set;}
        bool HasVideo { get; set;}
        bool IsProtected { get; set;}
        bool IsAudioBook { get; set;}
        bool IsFittedForPerfectAudio { get; set;}
    }

    public interface IConverterTrackCollection : IConverterTrackCollectionAdder
    {
        void AddFilesOrFolders(List<string> filePaths);
        void CancelFileAddition();
        /// <summary>
        /// Tracks are removed by file path strings, the same value as IConverterTrack.FilePath.
        /// </summary>
        void RemoveTracks(List<string> filePaths);
        void RemoveAllTracks();
        bool HasAudiobooks(List<string> filePaths);

        uint TrackCount { get;}
        uint ProtectedVideoTrackCount { get;}
        uint ProtectedVideoRequiringItunesTrackCount { get;}
        uint ProtectedAudioBookRequiringItunesTrackCount { get;}

        List<string> GetProtectedAudioBookTracksRequiringItunes();

        
        /// <summary>
        /// Started hands over a progress object and a silent flag, while Finished carries nothing.
        /// The counts are read from the object passed at the start.
        /// </summary>
        event FileAdditionStartedDelegate FileAdditionStarted;
        event FileAdditionFinishedDelegate FileAdditionFinished;
        event TrackAddedDelegate TrackAdded;
        event TrackRemovedDelegate TrackRemoved;
        event AllTracksRemovedDelegate AllTracksRemoved;
        /// <summary>
        /// There is a per-track change event and a separate reset for all tracks, so handlers react
        /// to both.
        /// </summary>
        event TrackProcessingStateChangedDelegate TrackProcessingStateChanged;
        event AllTracksProcessingStateResetDelegate AllTracksProcessingStateReset;
    }
}
