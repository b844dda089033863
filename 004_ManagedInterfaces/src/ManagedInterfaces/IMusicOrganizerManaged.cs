namespace ManagedInterfaces
{
  using System.Collections.Generic;
  using System.Windows.Controls.Primitives;

  public interface IMusicOrganizerManaged
  {
    bool hasUnsavedTags();  // checks if there are any unsaved tags in current tree (all albums)
    void setTab(ETabButtonsSelection tab);
    void onActiveTabStateChanged(ETabButtonsSelection tabSelection); // called when tab state changes: disabled -> active

    ETypeOfMODraggedFiles_SecondDeviceActivated GetTypeOfDraggedFiles_SecondDeviceActivated(string[] dragFilePaths);
    void Drop_SecondDeviceActivated(string[] dragFilePaths, bool copyToSecondDevice);
    bool SecondDeviceIsEjected();
    void DropToMOTab(ETabButtonsSelection tab, string[] dragFilePaths);
    void LoadSkin(); // load skin for controls that cannot be shared through skinBasic.rc

    void setActiveDevice(char drive);

    bool scanMusicCollection(string installerMusicCollectionFolder);
    TagsMenuActionsState getTagsMenuActionsState(MoFunctionsLocation location);
    void onTagsMenuAction(TagsMenuActions action, object parameter = null);

    IEnumerable<string> getMusicCollectionGenresList();

    bool IsArtistInMusicCollection(string artist);
    void SelectArtistInMusicCollection(string artist);

    List<string> getMusicArtists();

    // try to mark tracks in Wishlist tab as available in the opened MO collection
    // input param tracks: list of triples [track, artist and album] to be marked as available
    // expected results is that all tracks from tracks list that can be found in MO collection to be marked with
    // green tick and the found files will be assigned to them
    void markTracksAvailableInMO(IEnumerable<IArtistTrackInMO> tracks);

    bool setMovieTags(string uid, TagsViewModel tags);
  }

  public enum MovieNameQuality
  {
    NoMovie,
    MovieNoName,
    MovieGoodName,
    MoviePerfectName
  }

  public enum MoFunctionsLocation
  {
    MoTab,         // menu for tags in Music Organizer main tab
    PlaylistTab,   // menu for tags in Music Organizer playlist 
    Miniplay,      // shortcut keys for Media Player tags
    ItemDisplay    // shortcut keys for tags
  }

  public enum TagsMenuActions
  {
    //----- Quality --------
    SetReviewed,
    DownloadSearchResult,
    //----- Edit ----------
    AudioCutter,
    NormalizeVolume,
    ReorderFiles,
    AppendToPlaylist,
    //------ Tags ----------
    SwitchEditMode,
    SaveCurrent,
    ResetCurrent,
    SaveAll,
    ResetAll,
    TagsFromInternet,
    MovieTagsFromInternet,
    UnifyGenreForArtist,
    //------ edit ----------
    EditInDialog,
    //------ buy -------
    BuyMusic,
    //---- Music Shortcuts---
    Anywhere,
    ToggleFav,
    ToggleWish,
    Search,
    BrowseSource,
    //--- Files -----
    Convert,
    ShowInCollection,
    OpenFolder,
    CleanDuplicates
  }

  public enum ETabButtonsSelection
  {
  }

  public enum ETypeOfMODraggedFiles_SecondDeviceActivated
  {
  }

}
