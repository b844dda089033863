/*
 * Declares the contracts that connect the radio ripping presenter, its business logic and the
 * native ripper manager, together with the enums and delegates they exchange. IRadioBussinessLogic
 * is the side the presenter holds. It exposes an IManagedRadioBussinessLogic through a settable
 * property and receives an IRipManagerWrapper through SetRipManagerWrapper. That wrapper turns
 * each IRTRippingItem into an IRippingWrapper, which starts, switches and stops one stream. Status
 * and reports flow back through On*, Update* and Report* methods, almost all keyed by a stream UID
 * string. Favorite stations go through FavoriteStationsDbInterface, where removal is split between
 * marking and a later DeleteMarkedFavorites, and through FavoriteStationsRepositoryInterface,
 * whose calls are bracketed by BeginSession and EndSession.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using ManagedInterfaces;
using System.Windows;
using SolneTor;

namespace AutoRip
{
    /// <summary>
    /// The handler receives the failed-job list already formatted as one string, so the raiser
    /// decides its layout and the handler only shows it.
    /// </summary>
    public delegate void showRecordingJobFailedMessage_Delegate(string formatedFailedJobList);
    /// <summary>
    /// Its signature matches ShowSoftStopFinnishMessage, so that UI call can forward its bForceStop
    /// flag unchanged to showSoftStopFinnishMessageEvent subscribers.
    /// </summary>
    public delegate void showSoftStopMessageDelegate(bool bForceStop);
    public delegate void showViewServerErrorCodeMessage_Delegate(HttpStatusCode erCode);
    /// <summary>
    /// This is the only delegate here that returns a value. If several handlers are attached to one
    /// multicast instance, invoking it returns only the last handler's result. The Window parameter
    /// is passed in so a handler has a parent for the warning it shows.
    /// </summary>
    public delegate bool showRadioRestrictionsWishHuntingWarningMessage_Delegate(Window parent);
    /// <summary>
    /// The server is identified by an int here, while most other radio callbacks use a string
    /// stream UID.
    /// </summary>
    public delegate void OnPreTaggingFinishedDelegate(int serverID, string filePath);

    /// <summary>
    /// The numbers are explicit, so an int status, such as the one UpdateServerStatus receives,
    /// maps to a member by cast. For example, 2 becomes connecting. An int outside 0 to 4 still
    /// casts without error but matches no named member.
    /// </summary>
    public enum eServerStatus
    {
        idle = 0,
        running = 1,
        connecting = 2,
        disconecting = 3,
        reconecting = 4,
    }

    /// <summary>
    /// Numbering starts at 1 and UNKNOWN is 100. An unset field of this type therefore holds 0,
    /// which is neither a named member nor UNKNOWN.
    /// </summary>
    public enum eStreamType
    {
        ICY_MP3 = 1,
        ICY_AAC = 2,
        MP3 = 3,
        ASF_WMA = 4,
        ASF_MP3 = 5,
        UNKNOWN = 100,
    }

    /// <summary>
    /// none is 0 and so is the default value. This type travels with the connect, disconnect and
    /// record reports to say which kind of rip a stream is running.
    /// </summary>
    public enum eRecordRipType
    {
        none = 0,
        manual = 1,
        automatic = 2,
        whislist = 3,
    }

    public enum EnumAddRemoveFavoriteButtonState
    {
        Add,
        Remove
    }

    public enum EnumManualRipButtonState
    {
        RecordSelected,
        StopSelected
    }

    /// <summary>
    /// IRadioDataModel.RippingButtonState holds one of these three states, so the ripping button
    /// has a Finish state in addition to Start and Stop.
    /// </summary>
    public enum EnumRippingButtonState
    {
        Start,
        Stop,
        Finish
    }

    public enum RecordingStateType
    {
        Yellow = 0,
        Green = 1
    }

    /// <summary>
    /// ShowStopAllDialog returns this value, so callers must handle all three outcomes, including
    /// cancel, which leaves ripping as it is.
    /// </summary>
    public enum eStopAutomaticDialogReturnCode
    {
        finish_and_stop = 0,
        stop_now = 1,
        cancel = 2,
    }

    /// <summary>
    /// ShowCutWarningDlg returns this value. Only rip_and_cut and continuos choose a way to record,
    /// while cancel chooses neither.
    /// </summary>
    public enum eCutWarningReturnType
    {
        rip_and_cut = 0,
        continuos = 1,
        cancel = 2
    }

    public enum ePinButtonState
    {
        pin = 0,
        unpin = 1       
    }

    /// <summary>
    /// Implementing IEquatable means List lookups such as Contains and IndexOf compare lists
    /// through the implementation's Equals rather than by reference.
    /// </summary>
    public interface FavoriteListInterface : IEquatable<FavoriteListInterface>
    {
        string Name { get;}
        int FavoritesCount { get;}
        bool IsSelectable { get;}
    }

    public interface FavoriteStationInterface : IEquatable<FavoriteStationInterface>
    {
        string Id { get;}        
        /// <summary>
        /// Modified and sortIndex are the only settable members. Modified is a double, the same
        /// type the ModifiedSince queries on both favorites interfaces take as their argument.
        /// </summary>
        double Modified { get; set;}
        int StationId { get;}
        int UberId { get;}
        bool IsMarkedToDelete { get;}
        string ListName { get;}
        int sortIndex { get; set; }
        bool IsNew { get;}
    }

    public interface FavoriteStationsDbInterface
    {        
        /// <summary>
        /// Open, IsOpen and Close bracket every other call on this interface, and IsOpen lets a
        /// caller check the state before selecting or writing.
        /// </summary>
        void Open();

        //Selects
        List<FavoriteListInterface> SelectAllFavoriteLists();
        List<FavoriteStationInterface> SelectFavoritesByListName(string listName);
        List<FavoriteStationInterface> SelectFavoritesModifiedSince(double modified);

        //Insert, Delete
        void InsertFavoritesList(string name);        
        void DeleteFavoriteList(string name);        
        void InsertOrReplaceFavorites(List<FavoriteStationInterface> favoriteStations);
         
        //Update
        void UpdateFavoritesTimeStamp(List<FavoriteStationInterface> favoriteStations);
        
        // mark to delete (for delete with ppq sync)
        void MarkFavoritesToDeleteById(List<string> favouriteIdList);
        /// <summary>
        /// Marking leaves rows in place, and they stay visible through
        /// FavoriteStationInterface.IsMarkedToDelete. They disappear only when
        /// DeleteMarkedFavorites runs.
        /// </summary>
        void MarkFavoritesToDeleteByListName(string name);

        // delete        
        void DeleteMarkedFavorites();

        void Close();
        bool IsOpen();        
    }

    /// <summary>
    /// Covers much the same favorite operations as the database interface, with BeginSession and
    /// EndSession around them, and adds renaming and clearing unused favorites.
    /// </summary>
    public interface FavoriteStationsRepositoryInterface
    {
        void BeginSession();
        List<FavoriteListInterface> GetFavoriteLists(bool counOnlyValidFavorites);
        List<FavoriteStationInterface> GetFavoritesForList(string listName);
        List<FavoriteStationInterface> GetFavoritesModifiedSince(double modified);
        void AddFavoritesList(string name);
        void RemoveFavoriteList(string name);
        void RenameFavoriteList(string originalName, string newName);
        void AddOrUpdateFavorites(List<FavoriteStationInterface> favoriteStations);
        void UpdateFavoritesTimeStamp(List<FavoriteStationInterface> favoriteStations);
        void RemoveFavorites(List<string> favoriteIdList);        
        void ClearUnusedFavorites();        
        void EndSession(); 
    }

    /// <summary>
    /// Radio business logic interface. The presenter gets this.
    /// </summary>
    public interface IRadioBussinessLogic
    {
        /// <summary>
        /// Only ManagedRadioBussinessLogic among these four properties has a setter, so the manager
        /// side can be attached after the business logic object exists.
        /// </summary>
        IRadioDataModel DataModel { get; }
        IManagedRadioBussinessLogic ManagedRadioBussinessLogic { get; set; }
        IRadioWishSettings RadioWishSettings { get; }
        JobLimit.IJobLimitBussinessLogic JobLimitBusinessLogic { get; }

        void OpenPlsOrM3UFile(string filePath);

        void AddFailedServer(string streamUid);

        void AddManualFavoriteStation(ManualAddedStation ms);

        // Open message boxes
        event showSoftStopMessageDelegate showSoftStopFinnishMessageEvent;
        event showRecordingJobFailedMessage_Delegate showRecordingJobFailedMessageEvent;

        //Called by UI
        void ShowSoftStopFinnishMessage(bool bForceStop);

        //Called by ripper backends through the Manager
        void OnPlayStarted(string streamUID);
        void OnPlayStopped(string streamUID);
        void OnLicenseChanged();

        void StopAll();
        void StopAllRipping();
        void StopAutomatic();
        void StopManual();

        /// <summary>
        /// Supplies the factory whose CreateRippingWrapper turns an IRTRippingItem into the
        /// IRippingWrapper that controls that stream.
        /// </summary>
        void SetRipManagerWrapper(IRipManagerWrapper r);

        void UpdateHistoryButton(string streamUID,bool hasHistory);
        void UpdateTrackName(string streamUID,TrackName track);
        /// <summary>
        /// The status arrives as an int. Casting it to eServerStatus relies on that enum's fixed
        /// numbers 0 to 4.
        /// </summary>
        void UpdateServerStatus(string streamUID,int status);
        void UpdateJustStartedState(string streamUID,bool justStatrted);
        void UpdateDownloadedBytes(string streamUID, long dwonloadedBytes);
        void UpdateRipModeChanged(string streamUID, bool isRecording, bool isContinous, bool isPlaying);    

        /// <summary>
        /// The ManagedTrackChange type here is the same one IRippingWrapper.StartWishHunting takes,
        /// which lets an observer's track change be handed on to a stream wrapper.
        /// </summary>
        void StartRTItemRippingFromObserver(ManagedTrackChange tc);

        void StartWishHunting();
        void StopWishHunting();
        void StopStreamWishHunting(string StreamID);

        /// <summary>
        /// A settable flag sits next to a query method. IManagedRadioBussinessLogic has its own
        /// IsCriticalOperationActive, together with InitCO, EndCO and IsCOInit.
        /// </summary>
        bool CriticalOperationState { get; set;}
        bool IsCriticalOperationActive();       
        void SetTrackId(string streamUID, string trackId);
        /// <summary>
        /// The stop code is an int here and in IRippingWrapper.Stop, but ReportDisconnectState
        /// takes its stopCode as a string.
        /// </summary>
        void OnRipperStopped(string streamUID, int stopCode);
        void OnRipperStarted(string streamUID);
        void OnTrackDone(string streamUID);
        
        void OnExit();

        //Manual added stations and autorecord urls.
        void LoadRecordingJobs(string defaultStationName);
        
        //Social Radio
        void OnSocialRadiosToggled();
        void OnSocialRadioTrackStarted(ISocialRadioTrack track);
        void OnSocialRadioTrackEnded(ISocialRadioTrack track);
        void OnSocialRadioTrackDownloadedSizeChanged(ISocialRadioTrack track);

        // Get extended stream information
        ExtendedStreamData GetExtendedStreamBase(string streamUId);

        void ShowFailedRecordingJobMessage();

        // reporter        
        void ReportConnectState(string streamUId, string stationUId, string mirrorUrl, bool connectOk, bool useFPLib, eRecordRipType recType, bool isPlay);
        void ReportDisconnectState(string streamUId, eRecordRipType recType, bool isPlay, string stopCode);
        void ReportPlayState(string streamUId, bool start);
        void ReportRecordState(string streamUId, eRecordRipType recType, bool start);
        /// <summary>
        /// Lengths use mixed units: lengthSec is in seconds, while missingBeginMs and missingEndMs
        /// are in milliseconds. For example, 2.5 seconds cut off at the start arrives as
        /// missingBeginMs 2500.
        /// </summary>
        void ReportTrackEndEvent(string uid, string streamUId, bool fpCut, int lengthSec, string trackName, string origTrackName, bool bSuccess, int missingBeginMs, int missingEndMs, string separationQuality, int ripMode);
        
        // restrictions
        bool IsRadioRestrictionsOkForWishHunting();
        void UpdateRippingLimits();
        bool CanExitTormera();
        /// <summary>
        /// Registers a Func&lt;bool&gt; to be invoked later instead of answering now. Its result is
        /// a yes or no about exit, the same kind of answer CanExitTormera returns.
        /// </summary>
        void SetHandlerForShowingInfoThatTimersAreRunning(Func<bool> scheduledTimersAllowTormeraToExit);
        // observer report
        void ReportBroadcastStreamConnectionSucceeded(string streamUId, string mirrorUrl, string icyHeader, long timeStamp, WishTrackChange wishtrackChange, int requestNumber);        
        void ReportBroadcastStreamConnectionEnded(string streamUId, string reason, string mirrorUrl, int requestNumber);        
        void ReportBroadcastTagChanged(string streamUId, string tagString, Broadcast_TrackPosition pos, int requestNumber);        
        void ReportBroadcastStreamConnectionFailed(string streamUId, string mirrorUrl, string httpStatus);        
        /// <summary>
        /// The cut begin and cut end reports share one signature: a song id, a position, a quality
        /// string and an int silence threshold level.
        /// </summary>
        void ReportBroadcastTrackCutBegin(string streamUId, string songId, Broadcast_TrackPosition pos, string quality, int silenceQualityThresholdLevel, int requestNumber);        
        void ReportBroadcastTrackCutEnd(string streamUId, string songId, Broadcast_TrackPosition pos, string quality, int silenceQualityThresholdLevel, int requestNumber);        
    }

    public interface IRadioDataModel
    {
        EnumRippingButtonState RippingButtonState { get; set;}
        bool IsSocialRadiosVisible { get; set;}
        bool IsSocialRadiosEnabled { get; set;}
        bool IsSocialRadiosChecked { get; set;}
        /// <summary>
        /// Because this is a plain List, changing its contents raises no change notification. Only
        /// replacing it through the setter gives implementations a point to notice the change.
        /// </summary>
        List<ISocialRadioLink> SocialRadioLinks { get; set;}
        string RippingGenre { get; set; }
    }
    
    public interface ISocialRadioLink
    {
        string Name { get;set;}
        string Url { get;set; }
    }

    /// <summary>
    /// A completion fraction would be DownloadedSize divided by TotalSize. For example, 512 of 2048
    /// gives 0.25. Both are int, so dividing them directly truncates to 0, and a TotalSize of 0
    /// would divide by zero.
    /// </summary>
    public interface ISocialRadioTrack
    {
        string Name { get; set;}
        string ArtistTitle { get; set;}
        int Id { get; set;}
        int DownloadedSize { get; set;}
        int TotalSize { get; set;}
    }

    /// <summary>
    /// Manager interface, ripperManagerClass
    /// </summary>    
    public interface IManagedRadioBussinessLogic
    {
        ManagedInterfaces.IUnmanagedDialogWrapper getRipperDlgWrapper();
        void OnPlayStarted(string streamUid);
        /// <summary>
        /// Several members repeat names from IRadioBussinessLogic, such as OnPlayStarted,
        /// OnLicenseChanged, StopAllRipping and the social radio track events. Here, however,
        /// OnPlayStopped returns a bool.
        /// </summary>
        bool OnPlayStopped(string streamUid);
        void OnPlayPause(bool bPause);
        /// <summary>
        /// Returns an ObservableCollection, so a bound history list follows additions and removals
        /// without being reloaded.
        /// </summary>
        ObservableCollection<HistoryItem> GetSongHistory(string streamUID);

        bool IsSocialRadioDriverInstalled();
        void SendHistorySongToPPQ(HistoryItem item);

        bool StartSocialRadios();
        void StopSocialRadios();
        void OnLicenseChanged();

        int GetRadioRipCount();
        
        /// <summary>
        /// Follows the bool-plus-out pattern. The language requires both out strings to be assigned
        /// before the method returns, so callers get values even when it returns false.
        /// </summary>
        bool ParseTrackname(string trckName, out string artst, out string trck, bool isFarEast);
        /// <summary>
        /// Takes the same artist and track pair that ParseTrackname produces through its out
        /// parameters.
        /// </summary>
        bool CheckNegativeFilter(string art, string trck);
        
        void DestroyHelpers();

        void OnTormeraIsClosing();        
        void OnTormeraIsOperational(ITormeraActionsMaster act);

        void StopAllRipping();
        void StopCurrentJob();
        
        /// <summary>
        /// Receives only an IntPtr, which carries no size. The signature therefore says nothing
        /// about the buffer's length or about who frees it, and the same holds for
        /// ProcessTrackDone.
        /// </summary>
        void PlayMp3Buffer(IntPtr mp3Buffer);        
        void ProcessTrackDone(IntPtr autoRipFilePtr);
        
        //we need the callback exposed in a single interface so we can pass a reference to it to the JobLimit business logic when we create it.
        void IncrementDownloadKBForWishlimitJob(int kb);         
        /// <summary>
        /// The running server count is passed in so the dialog can show it. The caller acts on the
        /// returned finish, stop or cancel code.
        /// </summary>
        eStopAutomaticDialogReturnCode ShowStopAllDialog(int runningServers);
        
        void StartReporter();
        void StopReporter();

        void UploadCutStatistics();
        /// <summary>
        /// Takes the five values IRadioWishSettings exposes, but in min-then-max order, while the
        /// settings interface lists max before min.
        /// </summary>
        void UpdateWishObserverBitrates(int mp3MinBitrate, int mp3MaxBitrate, int aacMinBitrate, int aacMaxBitrate, bool enableAac);
        List<string> GetServerListWithHistory();
        /// <summary>
        /// InitCO and EndCO form a pair, and IsCOInit reports which side of that pair is current.
        /// </summary>
        void InitCO();
        void EndCO();
        bool IsCOInit();
        bool IsCriticalOperationActive();

        //Social Radio
        void OnSocialRadionInternetMediaChangeState(bool bStarted);
        void OnSocialRadioUpdateFinished();
        void OnSocialRadioTrackEnded(ISocialRadioTrack track);
        void OnSocialRadioTrackStarted(ISocialRadioTrack track);
        void OnSocialRadioTrackDownloadedSizeChanged(ISocialRadioTrack track);
        void OnSocialRadioDownloadedBytes(long bytes);
        void OnSocialRadiosAutoDownloadChanged();
        /// <summary>
        /// The track is identified by an int, the same type as ISocialRadioTrack.Id.
        /// </summary>
        void StopSocialRadioTrack(int downalodID);
        int GetNumberOfActiveAutoRipsFromPPQ(); 

        // dialogs
        void OpenAddManuallyStationMFCDialog(String filePath);
        void AddManualStationLocaly(ManualAddedStation st);
        /// <summary>
        /// Returns eCutWarningReturnType, so the caller learns whether to rip and cut, record
        /// continuously, or cancel.
        /// </summary>
        eCutWarningReturnType ShowCutWarningDlg();
        void AddArtistsToCurrentWishList(List<string> artists);
        void CleanUpTempFolder();

        // translations
        string GetTranslatableStringsValue(string key);
        string FormatFileSizeLowPrecision(long v);
        void StopStreamWishHunting(string streamUID);
    }

    /// <summary>
    /// A single factory method. Each call creates the wrapper for one ripping item.
    /// </summary>
    public interface IRipManagerWrapper
    {
        IRippingWrapper CreateRippingWrapper(IRTRippingItem itm);
    }

    /// <summary>
    /// notInit is 0, so an unassigned value of this type reads as notInit.
    /// </summary>
    public enum eSearchRestrictions
    {
        notInit = 0,
        proposal = 1,
        wish = 2
    }

    /// <summary>
    /// All five values are read-only here. LoadFromConfig is the only member through which they can
    /// change.
    /// </summary>
    public interface IRadioWishSettings
    {
        int ObserverMaxMp3Bitrate { get; }
        int ObserverMinMp3Bitrate { get; }
        
        int ObserverMaxAacBitrate { get; }
        int ObserverMinAacBitrate { get; }
        
        bool ObserverIsAacEnabled { get; }

        void LoadFromConfig();
    }

    /// <summary>
    /// Every collection is get-only, so consumers keep one instance and follow its
    /// CollectionChanged notifications rather than receiving a new list.
    /// </summary>
    public interface IStationProposalsDataModel
    {
        ObservableCollection<StationProposal> Stations
        {
            get;
        }

        ObservableCollection<string> Artists
        {
            get;
        }

        bool IsArtistSectionVisible
        {
            get;
        }

        bool IsLicenseColumnVisible
        {
            get;
        }
    }

    /// <summary>
    /// Start methods begin a mode, while the Set methods and SwitchPlayOnly change flags on a
    /// wrapper that already exists. Stop takes an int code.
    /// </summary>
    public interface IRippingWrapper
    {
        void StartManual(bool countinous);
        void StartAutomatic();
        void StartRecordingTimer(string recordingJobComment);
        /// <summary>
        /// StartWishHunting is the only start method that returns a result, so a caller can see
        /// whether the track change was accepted.
        /// </summary>
        bool StartWishHunting(ManagedTrackChange tc);
        void Stop(int stopCode);
        void StartPlayOnly();
        void SetPlay(bool bSet);
        void SetManual(bool continous);
        void SetRecordingTimer();
        void SwitchPlayOnly();
        String StreamUID { get; }


        /// <summary>
        /// There are two overloads each for begin and end events. C# picks one by the argument's
        /// static type, so a Shoutcast event and a Fingerprint event go to different
        /// implementations.
        /// </summary>
        void NotifyBroadcast_ReceiveTrackBeginEvent(ManagedTrackBeginShoutcast_Event beginEvent);
        void NotifyBroadcast_ReceiveTrackBeginEvent(ManagedTrackBeginFingerprint_Event beginEvent);
        void NotifyBroadcast_ReceiveTrackEndEvent(ManagedTrackEndShoutcast_Event endEvent);
        void NotifyBroadcast_ReceiveTrackEndEvent(ManagedTrackEndFingerprint_Event endEvent);
        void ResetRequestNumber();
    }

    /// <summary>
    /// Pairs a bool switch with an int limit. This interface does not fix the limit's unit.
    /// </summary>
    public interface IRippingContextConfig
    {
        bool StopIfTrackIsTooLong { get; }
        int StopIfTrackIsLongerThan { get; }
        bool StopIfStationIsFarEast { get; }
    }

    /// <summary>
    /// A stream has both a string StreamUID and an int StreamID, and the station likewise has both
    /// forms. Most callbacks in this namespace key on the string UID.
    /// </summary>
    public interface IRTStreamItem
    {
        string StreamName { get; }
        string StreamUID { get; } // current RT
        int StreamID { get; }
        string StationUID { get; }
        int StationID { get; }
        bool MetaTags { get; }
        eStreamType StreamType { get;}
        int Bitrate { get;}
        string Country { get;}
        bool PerfectCut { get;}
        string WebSite { get;}
        bool IsFavorite { get; }
        List<string> GenreNames { get; }
        string LogoLocalFilePath { get; }
    }

    /// <summary>
    /// The mode flags are settable and can be combined, such as manual with continuous. IsActive,
    /// IsJustStarted and HasValidTrack are read-only.
    /// </summary>
    public interface IRTRippingItem
    {
        IRTStreamItem StreamItem { get; }        
        bool IsListening { get; set;}
        bool IsAutomatic { get; set;}
        bool IsManual { get; set;}
        bool IsWishHunting { get; set;}
        bool IsRecordingTimer { get; set;}
        bool IsContinous { get; set;}
        bool IsActive { get;}
        bool IsJustStarted { get;}
        bool HasValidTrack { get;}
        bool IsFavorite { get; }        
    }

    /// <summary>
    /// As an example, Set_AutoRip_Limits(-1, 500) leaves the thread count unlimited and caps only
    /// bandwidth at 500 of whatever unit the implementation uses.
    /// </summary>
    public interface IRipperManagerLimits
    {
        /// <summary>
        /// Sets the autorip Limits.
        /// </summary>
        /// <param name="maxRippingThreads">The max rippin threads. -1 ==> unlimited.</param>
        /// <param name="maxBandwidth">The max bandwidth. -1 ==> unlimited.</param>
        void Set_AutoRip_Limits(int maxRippingThreads, int maxBandwidth);

        /// <summary>
        /// Sets the WishHunting Limits.
        /// </summary>
        /// <param name="maxRippingThreads">The max rippin threads. -1 ==> unlimited.</param>
        /// <param name="maxBandwidth">The max bandwidth. -1 ==> unlimited.</param>
        void Set_WishHunting_Limits(int maxRippingThreads, int maxBandwidth);
    }
}
