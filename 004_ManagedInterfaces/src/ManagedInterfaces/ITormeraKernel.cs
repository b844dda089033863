/*
 * Data carriers for a tags menu. GenreOfArtist pairs a genre's internal name with the text shown
 * for it. TagsMenuActionsState gathers the menu's enabled and visible flags, an icon state, and
 * the artist and genre list for unifying genres. Neither class has any logic beyond storing
 * values.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ManagedInterfaces
{
    public class GenreOfArtist
    {
        public string GenreName { get; private set; }
        public string GenreDisplayValue { get; private set; }


        public GenreOfArtist(string name, string displayValue) 
        {
            GenreName = name;
            GenreDisplayValue = displayValue;
        }

        /// <summary>
        /// Returns the display value, so a WPF list showing these items without a display member
        /// path shows that text rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return GenreDisplayValue;
        }
    }

    /// <summary>
    /// Every flag starts false and the string and list start null until a caller fills them in.
    /// </summary>
    public class TagsMenuActionsState
    {
        /// <summary>
        /// Several actions have separate Visible and Enabled flags, so each can be set on its own.
        /// </summary>
        public bool IsSetReviewedEnabled { get; set; }
        public bool IsDownloadSearchResultEnabled { get; set; }
        public bool IsAudioCutterEnabled { get; set; }
        public int AudioCutIconState { get; set; }
        public bool IsInEditMode { get; set; }
        public bool IsTagsFromInternetEnabled { get; set; }
        public bool IsTagsFromInternetVisible { get; set; }
        public bool IsMovieTagsFromInternetEnabled { get; set; }
        public bool IsMovieTagsFromInternetVisible { get; set; }
        public bool IsUnifyGenreForArtistEnabled {get; set;}
        /// <summary>
        /// ArtistForUnifyGenre and GenresOfArtist go with IsUnifyGenreForArtistEnabled; nothing
        /// here fills the list, so it stays null unless assigned.
        /// </summary>
        public string ArtistForUnifyGenre {get; set;}
        public IList<GenreOfArtist> GenresOfArtist { get; set; }
        public bool IsEditInDialogVisible { get; set; }
        public bool IsNormalizeVolumeEnabled { get; set; }
        public bool IsReorderFilesEnabled { get; set; }
        public bool IsReorderFilesVisible { get; set; }
        public bool IsAppendToPlaylistEnabled { get; set; }
        public bool IsBuyMusicButtonEnabled { get; set; }
        public bool IsAnywhereEnabled { get; set; }
        public bool IsFavButtonVisible { get; set; }
        public bool IsUnfavButtonVisible { get; set; }
        public bool IsFavEnabled { get; set; }
        public bool IsWishButtonVisible { get; set; }
        public bool IsUnwishButtonVisible { get; set; }
        public bool IsWishEnabled { get; set; }
        public bool IsSearchEnabled { get; set; }
        public bool IsBrowseSourceEnabled { get; set; } 
        public bool IsConvertEnabled { get; set; }
        public bool IsShowInCollectionVisible { get; set; }
        public bool IsShowInCollectionEnabled { get; set; }
        public bool IsOpenFolderEnabled { get; set; }
        public bool IsSwitchToEditModeEnabled { get; set; }
        public bool IsCleanDuplicatesVisible { get; set; }
    }
}
