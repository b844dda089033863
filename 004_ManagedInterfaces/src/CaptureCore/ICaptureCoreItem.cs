/*
 * Describes one captured item as the UI and core share it. It carries its source flags, file
 * paths, tags, description, size and URL data, preview thumbnails, video-hooking frame-rate data,
 * recording feedback and statistics dictionaries. Callbacks are exposed as settable delegate
 * properties rather than events. Display data enters through setItemDisplayData and
 * setItemDisplayPreview.
 */
using System;
using System.Collections.Generic;
using ManagedInterfaces;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Windows;

namespace CaptureCore
{
    /// <summary>
    /// These delegates are stored in plain properties, so assigning one replaces any earlier
    /// handler instead of adding to a list, and the property may hold null.
    /// </summary>
    public delegate void VideoHookingStreamDestroyed_PropertyChangedDelegate();
    public delegate bool LoadPreviewThumbnailFromFileDelegate();

    public interface ICaptureCoreItem
    {
        // Performs a manual item reset.
        // Resets some artifical states to default values, but leaves untouched most of the item states. 
        // has to be called directly after item creation.
        void Reset();        

        SolneTor.TormeraItemData ItemData4PPQ { get;}
        int MetaWebId { get;}

        /// <summary>
        /// Creation time is a double, while RecTime below is a DateTime.
        /// </summary>
        double CreationTime { get; set;}        
        bool IsTagged { get; set;}
        bool HasUserTags { get; set;}       // do we take the tags or do we edit

        ICaptureCoreItemTags Tags { get;}
        
        bool HasSplitCandidate { get; set;}
        //Used for collecting items if there is a join operation

        // for joining, converting and archive browse
        string FilePath { get; set;} 
        string BackupFilePath { get; set;}
        /// <summary>
        /// Joining asks for its path through a method rather than through FilePath, so the path it
        /// uses is whatever the implementation returns.
        /// </summary>
        string GetFilePathForJoining();

        /// <summary>
        /// IsHardCaptured is read-only, while the soundcard, screen and video-hooking flags are
        /// settable.
        /// </summary>
        bool IsHardCaptured { get; }                

        bool IsSoundcardCaptured { get; set;}

        bool IsScreenCaptured { get; set;}

		bool IsVideoHookingCaptured { get; set;}
        
        VideoHookingStreamDestroyed_PropertyChangedDelegate VideoHookingStreamDestroyed_PropertyChanged { get; set;}

        bool VideoHookingStreamDestroyed { get; set;}

        bool IsStreamRecordingContinuous { get; set;}
        bool IsEncrypted { get; set;}
        bool IsVideo { get; set;}
        
        string AppMainProcessName { get; set;}

        string Description { get; set;}                                        
        bool HasUserDescription { get; set;}
        string Domain { get; set;}
        string DomainInfo { get; set;}
        DateTime RecTime { get; set;}
        long DownloadTotalSize { get; set;}
        /// <summary>
        /// ComparableSizeInfo is a number next to the string SizeInfo. Text sorts by character, so
        /// "9 MB" would sort after "10 MB", whereas the numbers 9 and 10 sort correctly.
        /// </summary>
        double ComparableSizeInfo { get; set;}
        string SizeInfo { get; set;}
        string TotalCompletedInfo { get; set;}
        string DownloadUrl { get; set; }
        bool UrlNeedsResolving { get; set; }
        bool PromptUserWhenUrlResolvingFails { get; set; }
        string SessionName { get; set;}
        bool HasAppliedSessionTags { get;set;}
        /// <summary>
        /// The thumbnails are WPF BitmapSource objects. An unfrozen BitmapSource can only be used
        /// on the thread that created it.
        /// </summary>
        BitmapSource PreviewThumbnail { get; set;}
        BitmapSource PreviewLiveThumbnail { get; set;}
        string PreviewThumbnailFilePath { get; set;}

        
        bool IsVideoWindowValid { get; set;}
        bool IsHidden { get; set;}               

        IVideoRecordingFeedback VideoRecordingFeedback { get;}
        
        bool IsHighlightedSoundcardCaptureAdvertisement { get; set;}
        bool IsHighlightedVideoCaptureAdvertisement { get; set;} 

        void setItemDisplayData(SolneTor.ItemDisplayData item);        
        void setItemDisplayPreview(BitmapSource image);
        /// <summary>
        /// Returns a bool, so a caller can tell whether loading the thumbnail from
        /// PreviewThumbnailFilePath worked.
        /// </summary>
        LoadPreviewThumbnailFromFileDelegate LoadPreviewThumbnailFromFile { get; set;}
        
        //Edit Tags Mode
        bool IsEditMode { get; set;}
        /// <summary>
        /// Get-only, so frame-rate changes are added to this one collection and observed through
        /// its notifications.
        /// </summary>
        ObservableCollection<double> VideoHookingFpsChanges { get;}
        
        string ItemFrameRate { get;}
        string OptionsFrameRate { get;}
        /// <summary>
        /// The hint flag has no setter. hideFrameRateDifferentThenInOptionsHint is the only way
        /// this interface offers to turn it off.
        /// </summary>
        bool ShowFrameRateDifferentThenInOptionsHint { get;}
        void hideFrameRateDifferentThenInOptionsHint();
                                        
        string AppMainWindowTitle { get;}

        string SiteHintName { get; set;}

        ManagedInterfaces.MovieNameQuality MovieNameQuality { get; set;}
        /// <summary>
        /// Two separate stats dictionaries cover the new and finished states.
        /// IVideoRecordingFeedback.ToStats writes into a dictionary that the caller passes in.
        /// </summary>
        Dictionary<string, string> NewItemStats { get; set;}
        Dictionary<string, string> FinishedItemStats { get; set;}
    }

    public interface ICaptureCoreItemTags
    {
        string Artist { get; set;}
        string Title { get; set;}
        string Album { get; set;}
        int TrackNumber { get; set;}
        string Genre { get; set;}
        int Year { get; set;}

        /// <summary>
        /// The four-argument overload takes no genre or year. What those fields keep after the call
        /// is decided by the implementation.
        /// </summary>
        void set(string artist, string title, string album, int trackNumber, string genre, int year);
        void set(string artist, string title, string album, int trackNumber);

        bool hasArtist();
        bool hasTitle();
        bool hasArtistOrTitle();
        bool hasYear();
    }

    /// <summary>
    /// Normal is first and so is the default value.
    /// </summary>
    public enum VideoRecordingFeedbackState
    {
        Normal,
        Warning,
        Error,
        NormalWithPastProblems
    }

    /// <summary>
    /// State has no setter, so it changes only inside the implementation. UpdateState and
    /// CanChangeState are the members exposed for that, and Copy takes every value from another
    /// instance.
    /// </summary>
    public interface IVideoRecordingFeedback
    {
        VideoRecordingFeedbackState State { get;}

        bool VideoBuffer_HasIssues { get;}
        int VideoBuffer_FreeBuffersPercent { get; set;}
        int VideoBuffer_DroppedVideoDurationSec { get; set;}
        int VideoBuffer_IssueCount { get; set;}

        bool Encoder_HasIssues { get;}
        double Encoder_OverallDroppedAndInsertedVideoFrameSec { get; set;}
        int Encoder_CurrentDroppedAndInsertedVideoFrameRate { get; set;}

        double OverallCapturedVideoFrameRate { get; set;}
        double CurrentCapturedVideoFrameRate { get; set;}

        void UpdateState();
        bool CanChangeState();
        void Copy(IVideoRecordingFeedback that);
        void ToStats(Dictionary<string, string> stats);
    }

    /// <summary>
    /// This struct holds the same two counters as ICaptureStatusDataModel. Being a value type, it
    /// is copied when returned, so changing the copy does not affect the core.
    /// </summary>
    public struct ItemsStatesInfo
    {
        public int caughtItems;
        public int newItems;
    }
}
