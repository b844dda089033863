/*
 * Bindable view model holding one item's tags as strings (music fields, movie credits and TV
 * episode data) plus a three-state flag for fetching full tags. Each string property starts as an
 * empty string, is virtual, and its setter hands its backing field to SetAndNotify with the
 * property's name. Whether the item is a movie or a TV episode is not stored but derived from
 * TvShow, and ImageIndex follows that. notifyTagsChanged forwards to NotifyAll from the base
 * class.
 */
using SolneTor;

namespace ManagedInterfaces
{
	public class TagsViewModel : BindableObject
	{
		/// <summary>
		/// IsRequestingFullTags and HasFullTags both compare against this one state, so at most one
		/// of them is true at a time.
		/// </summary>
		public enum EFullTagsState { NoFullTags, IsRequestingFullTags, HasFullTags };
		protected EFullTagsState fullTagsState;
		/// <summary>
		/// IsMovie and IsTvEpisode are exact complements on TvShow's length, so TvShow must not be
		/// null; it starts as an empty string.
		/// </summary>
		public bool IsMovie { get { return TvShow.Length == 0; } }
		public bool IsTvEpisode { get { return TvShow.Length > 0; } }
	    /// <summary>
	    /// Gives 0 when TvShow is empty and 1 otherwise; for example, TvShow set to "Lost" gives 1.
	    /// </summary>
	    public int ImageIndex 
		{ 
			get 
			{ 
				if (IsMovie) 
					return 0; 
				else if (IsTvEpisode) 
					return 1;
				else
					return 0;
			} 
		} 

		public EFullTagsState FullTagsState 
		{ 
			get 
			{
				return fullTagsState;
			} 
			set 
			{ 
				// Besides its own name, the setter also names the two derived flags, which have no
				// setters of their own and change whenever this state changes.
				SetAndNotify( ref fullTagsState, value, "FullTagsState", "IsRequestingFullTags", "HasFullTags" ); 
			} 
		}
		public bool IsRequestingFullTags { get { return (FullTagsState == EFullTagsState.IsRequestingFullTags); } }
		public bool HasFullTags { get { return (FullTagsState == EFullTagsState.HasFullTags); } }

		public void notifyTagsChanged()
		{
			NotifyAll();
		}

		/// <summary>
		/// The field would already default to NoFullTags, the enum's first value; assigning through
		/// the property sends even this initial value through SetAndNotify.
		/// </summary>
		public TagsViewModel()
		{
			this.FullTagsState = EFullTagsState.NoFullTags;
		}

		/// <summary>
		/// Backing fields are protected, so subclasses overriding the virtual properties can read
		/// and write them directly, which skips SetAndNotify.
		/// </summary>
		protected string title = string.Empty;
		public virtual string Title 
		{
			get 
			{ 
				return title; 
			}
			set 
			{ 
				SetAndNotify( ref title, value, "Title" ); 
			}
		}

		protected string pureTitle = string.Empty;
		public virtual string PureTitle 
		{
			get 
			{ 
				return pureTitle; 
			}
			set 
			{ 
				SetAndNotify( ref pureTitle, value, "PureTitle" ); 
			}
		}

		protected string titleSuffix = string.Empty;
		public virtual string TitleSuffix
		{
			get 
			{ 
				return titleSuffix; 
			}
			set 
			{ 
				SetAndNotify( ref titleSuffix, value, "TitleSuffix" ); 
			}
		}

		protected string artist = string.Empty;
		public virtual string Artist 
		{
			get 
			{ 
				return artist; 
			}
			set 
			{ 
				SetAndNotify( ref artist, value, "Artist" ); 
			}
		}

		protected string albumArtist = string.Empty;
		public virtual string AlbumArtist
		{
			get
			{
				return albumArtist;
			}
			set
			{
				SetAndNotify( ref albumArtist, value, "AlbumArtist");
			}
		}

		protected string album = string.Empty;
        public virtual string Album
        {
            get
            {
                return album;
            }
            set
            {
                SetAndNotify( ref album, value, "Album" );
            }
        }

		/// <summary>
		/// Year, track number, duration, bitrate and size are held as strings, so this class does
		/// no parsing or range checks on them.
		/// </summary>
		protected string year = string.Empty;
		public virtual string Year
		{
			get 
			{ 
				return year; 
			}
			set 
			{ 
				SetAndNotify( ref year, value, "Year" ); 
			}
		}

		protected string trackNumber = string.Empty;
		public virtual string TrackNumber 
		{
			get 
			{ 
				return trackNumber; 
			}
			set 
			{ 
				SetAndNotify( ref trackNumber, value, "TrackNumber" ); 
			}
		}

		protected string genre = string.Empty;
        public virtual string Genre
        {
            get
            {
                return genre;
            }
            set
            {
                SetAndNotify( ref genre, value, "Genre" );
            }
        }

		protected string image = string.Empty;
		public virtual string Image
		{
			get
			{
				return image;
			}
			set
			{
				SetAndNotify( ref image, value, "Image" );
			}
		}

		protected string lyrics = string.Empty;
		public virtual string Lyrics 
		{
			get 
			{ 
				return lyrics; 
			}
			set 
			{ 
				SetAndNotify( ref lyrics, value, "Lyrics" ); 
			}
		}

		protected string songDuration = string.Empty;
		public virtual string SongDuration 
		{
			get 
			{ 
				return songDuration; 
			}
			set 
			{ 
				SetAndNotify( ref songDuration, value, "SongDuration" ); 
			}
		}

		protected string recordingTime = string.Empty;
		public virtual string RecordingTime
		{
			get 
			{ 
				return recordingTime; 
			}
			set 
			{ 
				SetAndNotify( ref recordingTime, value, "RecordingTime" ); 
			}
		}

		protected string bitrate = string.Empty;
		public virtual string Bitrate
        {
			get 
			{ 
				return bitrate; 
			}
			set 
			{ 
				SetAndNotify( ref bitrate, value, "Bitrate" ); 
			}
		}

		protected string size = string.Empty;
		public virtual string Size
		{
			get 
			{ 
				return size; 
			}
			set 
			{ 
				SetAndNotify( ref size, value, "Size" ); 
			}
		}

		protected string fileName = string.Empty;
		public virtual string FileName
        {
			get 
			{ 
				return fileName; 
			}
			set 
			{ 
				SetAndNotify( ref fileName, value, "FileName" );
            }
		}

		protected string format = string.Empty;
        public virtual string Format
        {
			get 
			{ 
				return format; 
			}
			set 
			{ 
				SetAndNotify( ref format, value, "Format"); 
			}
		}

		protected string source = string.Empty;
		public virtual string Source
        {
			get 
			{ 
				return source; 
			}
			set 
			{ 
				SetAndNotify( ref source, value, "Source" ); 
			}
		}

		protected string countries = string.Empty;
		public virtual string Countries
		{
			get
			{
				return countries;
			}
			set
			{
				SetAndNotify( ref countries, value, "Countries" );
			}
		}

		protected string movieActors = string.Empty;
		public virtual string MovieActors
		{
			get
			{
				return movieActors;
			}
			set
			{
				SetAndNotify( ref movieActors, value, "MovieActors" );
			}
		}

		protected string movieDirectors = string.Empty;
		public virtual string MovieDirectors
		{
			get
			{
				return movieDirectors;
			}
			set
			{
				SetAndNotify( ref movieDirectors, value, "MovieDirectors" );
			}
		}

		protected string movieProducers = string.Empty;
		public virtual string MovieProducers
		{
			get
			{
				return movieProducers;
			}
			set
			{
				SetAndNotify( ref movieProducers, value, "MovieProducers" );
			}
		}

		protected string movieWriters = string.Empty;
		public virtual string MovieWriters
		{
			get
			{
				return movieWriters;
			}
			set
			{
				SetAndNotify( ref movieWriters, value, "MovieWriters" );
			}
		}

		protected string movieStudio = string.Empty;
		public virtual string MovieStudio
		{
			get
			{
				return movieStudio;
			}
			set
			{
				SetAndNotify( ref movieStudio, value, "MovieStudio" );
			}
		}

		protected string tvShow = string.Empty;
		/// <summary>
		/// Changing this value changes IsMovie, IsTvEpisode and ImageIndex, but the setter passes
		/// only the name TvShow to SetAndNotify.
		/// </summary>
		public virtual string TvShow
		{
			get
			{
				return tvShow;
			}
			set
			{
				SetAndNotify( ref tvShow, value, "TvShow" );
			}
		}

		protected string tvSeasonNumber = string.Empty;
		public virtual string TvSeasonNumber
		{
			get
			{
				return tvSeasonNumber;
			}
			set
			{
				SetAndNotify( ref tvSeasonNumber, value, "TvSeasonNumber" );
			}
		}

		protected string tvEpisodeNumber = string.Empty;
		public virtual string TvEpisodeNumber
		{
			get
			{
				return tvEpisodeNumber;
			}
			set
			{
				SetAndNotify( ref tvEpisodeNumber, value, "TvEpisodeNumber" );
			}
		}

		protected string tvNetworkName = string.Empty;
		public virtual string TvNetworkName
		{
			get
			{
				return tvNetworkName;
			}
			set
			{
				SetAndNotify( ref tvNetworkName, value, "TvNetworkName" );
			}
		}

		protected string language = string.Empty;
		public virtual string Language
		{
			get
			{
				return language;
			}
			set
			{
				SetAndNotify( ref language, value, "Language" );
			}
		}

		protected string tagsSourceName = string.Empty;
		public virtual string TagsSourceName
		{
			get { return tagsSourceName; }
			set { SetAndNotify(ref tagsSourceName, value, "TagsSourceName"); }
		}

		protected string tagsSourceUrl = string.Empty;
		public virtual string TagsSourceUrl
		{
			get { return tagsSourceUrl; }
			set { SetAndNotify(ref tagsSourceUrl, value, "TagsSourceUrl"); }
		}
    }

	/// <summary>
	/// A non-generic name for ObservableCollection&lt;TagsViewModel&gt;, with no members of its
	/// own.
	/// </summary>
	public class TagsListViewModel : System.Collections.ObjectModel.ObservableCollection<TagsViewModel>
	{
	}
}
