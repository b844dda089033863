/*
 * Per-item record for the processing queue. TormeraItemData creates one instance of each detail
 * class (ripped file, file tags, capture, podcast, search, converter, original file) in its field
 * initializers, so none is null after construction. Several numeric fields start at -1 instead of
 * 0, and the native handles start at IntPtr.Zero. Tag edits made while the item is queued go
 * through two methods that share a lock on the TagsInformation instance: modifyTagsWhileInPPQ
 * copies tags and rebuilds DescriptionInPPQ while edits are accepted, and
 * requestModifiedTagsWhileInPPQ returns the collected tags and can close further edits.
 */
using ManagedInterfaces;

namespace SolneTor
{
    public class FileTagsData
    {
        public string artist;
        public string albumArtist;
        public string title;
        public string titleSuffix;
        public string genre;
        public string album;
        public string lyrics;
        public string trackNumber;
        public string year;
        /// <summary>
        /// Starts at -1, unlike the other tag fields, which start null.
        /// </summary>
        public int duration = -1;
        public string pictureFilePath;
    }

    public class RippedFileData
    {
        public string rippedFileTitle;
        public string rippedFileArtist;
        public string stationName;
        public int streamId;
        public string streamUId;
        public int cutQuality;
        public bool needsFPCut;
        public bool isContinuousRip;
        public long recStartTime;
        public long recEndTime;
        public bool isFromPerfectCutStation;
        public bool isListenHistory;
        public int stationCutability;
        public string songId;
        public int beginFading = -1;
        public int endFading = -1;
        public long beginTrack = -1;
        public long endTrack = -1;
        public int beginMissingMiliSec = -1;
        public int endMissingMiliSec = -1;
        /// <summary>
        /// Both native handles start as IntPtr.Zero; nothing in this class allocates or frees them.
        /// </summary>
        public System.IntPtr audioCutterTrackID = System.IntPtr.Zero;
        public System.IntPtr fpCutInfo = System.IntPtr.Zero;
    }

    public class CaptureData
    {
        public bool isStreamRecordingContinuous;
    }

    public class PodcastData
    {

    }

    public class SearchData
    {
        public bool isSubjectToCopyrigth;
        public bool isCriticalCopyright;
        public string clipUID;
        public string resultXML;
        public int rating;
    }

    public class ConverterData
    {
        public string profileName;
        public bool automaticQuality;
        public bool halveSizeUsed;
        public int recordingMethod;
        public int conversionResult;
        public int droppedFrames = -1;
        public int correctedFrames = -1;
        public int deliveredFrames = -1;
        public double conversionQualityPercent = -1;
        /// <summary>
        /// Always starts as a four-element array of zeros.
        /// </summary>
        public int[] captureErrors = new int[4];
        public bool useCustomOutputFolder;
        public string customOutputFolderPath;
        public bool isAudioBook;
        public int playerType = -1;
    }

    public class OriginalFileData
    {
        public bool hasVideo;
        public bool isProtected;
        public string filePath = string.Empty;
        public string desiredFilename = string.Empty;
        public string originalFileFormat = string.Empty;
    }

    public class TagsInformation
    {
        /// <summary>
        /// Sets TrackNumber to 0, the same as the int default; the string tags start null.
        /// </summary>
        public TagsInformation()
        {
            TrackNumber = 0;
        }

        public string Artist { get; set; }

        public string Title { get; set; }

        public string Album { get; set; }

        public int TrackNumber { get; set; }

    }

    public class TormeraItemData : BindableObject
    {
        public RippedFileData rippedFileData = new RippedFileData();
        public FileTagsData fileTagsData = new FileTagsData();
        public CaptureData captureData = new CaptureData();
        public PodcastData podcastData = new PodcastData();
        public SearchData searchData = new SearchData();
        public ConverterData converterData = new ConverterData();
        public OriginalFileData originalFileData = new OriginalFileData();
        public SourceType sourceType;
        public string tormeraID;
        public EnumTormeraFeatures licenseLimitType;
        public int sessionID;
        public string currentFilePath;
        public string sourceName;
        public string sourceUrl;
        public bool taggingRequired;
        public string browserTitle;
        public string movieNameQuality;
        public int songLengthInMilliseconds;
        public bool hasVideo;
        public bool isJingle;

        /// <summary>
        /// Bitrate starts at -1 and isMusic starts true until a caller sets them.
        /// </summary>
        public int songBitrateInKbps = -1;
        public bool isMusic = true;

        private string descriptionInPPQ;
        public string DescriptionInPPQ
        {
            get { return descriptionInPPQ; }
            set { SetAndNotify(ref descriptionInPPQ, value, "DescriptionInPPQ"); }
        }

        /// <summary>
        /// While this is true, modifyTagsWhileInPPQ applies edits;
        /// requestModifiedTagsWhileInPPQ(true) clears it, and passing false sets it back to true.
        /// </summary>
        private bool acceptTagsModificationWhileInPPQ = true;

        /// <summary>
        /// Holds the tags and also serves as the lock object; no code in this class reassigns it,
        /// so both methods lock the same monitor.
        /// </summary>
        private TagsInformation tagsInformation = new TagsInformation();

        public TormeraItemData(SourceType itemSource)
        {
            sourceType = itemSource;
        }

        /// <summary>
        /// Lets subclasses start with SourceType.NotInitialized instead of a given source.
        /// </summary>
        protected TormeraItemData()
        {
            sourceType = SourceType.NotInitialized;
        }

        /// <summary>
        /// Only the two ripped source types count; every other source gives false.
        /// </summary>
        public bool isRippedItem()
        {
            return (SourceType.RippedTrack == sourceType || SourceType.RippedWish == sourceType);
        }

        /// <summary>
        /// Once edits are closed, returns false and changes nothing. Otherwise copies artist, title
        /// and track number but no other tags, then builds the description: an empty artist gives
        /// just the title, an empty title gives just the artist, and otherwise "Artist - Title".
        /// For example, artist "Queen" with an empty title gives "Queen"; if both are empty, the
        /// title's own value is used.
        /// </summary>
        public bool modifyTagsWhileInPPQ(TagsInformation tags)
        {
            lock (this.tagsInformation)
            {             
                if (acceptTagsModificationWhileInPPQ)
                {
                    tagsInformation.Artist = tags.Artist;
                    tagsInformation.Title = tags.Title;
                    tagsInformation.TrackNumber = tags.TrackNumber;
                
                    if ( string.IsNullOrEmpty(tags.Artist) )
                    {
                        this.DescriptionInPPQ = tags.Title;
                    }
                    else if ( string.IsNullOrEmpty(tags.Title) )
                    {
                        this.DescriptionInPPQ = tags.Artist;
                    }
                    else
                    {
                        this.DescriptionInPPQ = tags.Artist + " - " + tags.Title;
                    }
                                    
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Because it takes the same lock, a modification already running finishes before the flag
        /// changes, so the caller never sees a half-updated set. It returns the shared instance
        /// itself, not a copy.
        /// </summary>
        public TagsInformation requestModifiedTagsWhileInPPQ(bool dontAcceptFurtherModificationsWhileInPPQ)
        {
            lock (this.tagsInformation)
            {
                this.acceptTagsModificationWhileInPPQ = !dontAcceptFurtherModificationsWhileInPPQ;
                return tagsInformation;
            }
        }
    }

}
