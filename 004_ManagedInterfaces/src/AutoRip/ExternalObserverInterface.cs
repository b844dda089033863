namespace AutoRip
{
	#region TrackChange struct
	/// <summary>
	/// this is going to replace the raw TrackTags object from Shoutcast of last resort
	/// </summary>
	public class ManagedTrackChange			// used as INPUT only ANDROID shall not use it as parameter in delegate!
	{
		public string url;					// account for potentially more mirrors in the future!
		public int streamID;				// may be -1 if between several stations (AnyStream wish)

		public string artistName;
		public string trackTitle;
	
		// wish hit info, if any
		public string wishedTrack;			// original wish string   "artist=blue oyster cult, title=godzilla"
		public int wishId;					// wish index number; mostly only needed for delete
		public byte[] origIcyTag;			// for troubleshooting only, is ignored by ANDROID
	}
	#endregion
}

namespace AutoRip
{
	#region TrackTags struct
	public class ManagedTrackTags				// used as OUTPUT only by ANDROID
	{
		public string title { get; set; }
		/// <summary>
		/// original version originally purported by the station like "yesterday (remastered)"
		/// </summary>
		public string titleBase { get; set; }		
		/// <summary>
		/// normalized version intended for matching thus "remastered"
		/// </summary>
		public string titleAppendix { get; set; }		
		/// <summary>
		/// including possible disc number like "5-12" added in front of published track number
		/// </summary>
		public string trackNr { get; set; }			

		public int duration { get; set; }
		public string album { get; set; }
		public string year { get; set; }
		/// <summary>
		/// URL pointing to a walkable but probably generic set of jpg images;
		/// called after(Track_End) update has been seen
		/// </summary>
		public string coverURL { get; set; }			
		// technically external aggregators retrieved this cover; add file location here as local copy for playback

		/// <summary>
		/// internal artist name, unified by aggregator compared to broadcast transient forms
		/// </summary>
		public string artist { get; set; }			
		/// <summary>
		/// may be multiple genres split by ','  "Rock, Modern; Country" 
		/// </summary>
		public string genre { get; set; }			

		public string ToStringDebug()
		{
			return artist + "-" + title;
		}
	}
	#endregion
}

namespace AutoRip
{
	#region Track events structs
	// this is the primary data structure of Android track recognition system;
	// queried from DLL/Content Provider via JNI/ACORE without-delegates 

	public class ManagedTrackBase_Event				// used as OUTPUT only by ANDROID
	{
		public string streamId;

		public string songId;
		public Broadcast_TrackPosition position;
		public ManagedTrackTags trackTags;

		/// <summary>
		/// use monitor to detect songs too short to be fingerprinted from overall length, suppress trackend events
		/// </summary>
		public int silenceDetection;			
	}

	public class ManagedTrackBeginBase_Event : ManagedTrackBase_Event				// used as OUTPUT only by ANDROID
	{
		public bool maybeIncomplete;
		public string match;		
	}
		
	public class ManagedTrackBeginShoutcast_Event : ManagedTrackBeginBase_Event
	{
		/// <summary>
		/// received event full raw tag for research purposes only, not for android parsing
		/// the separate tag elements to be queried using separate accessors
		/// </summary>
		public string tagstring;		
	}

	public class ManagedTrackBeginFingerprint_Event : ManagedTrackBeginBase_Event
	{
		public int fingerprintId;
		public int fingerprintStartMissed;
		public string matchError;
	}

	public class ManagedTrackEndBase_Event : ManagedTrackBase_Event				// used as OUTPUT only by ANDROID
	{
		public string status;
		public int fingerprintCutting;
	}

	public class ManagedTrackEndShoutcast_Event : ManagedTrackEndBase_Event
	{
	}

	public class ManagedTrackEndFingerprint_Event : ManagedTrackEndBase_Event
	{
		/// <summary>
		/// more verbose information added here in case of error= silence end not found, overall start-end mismatch?
		/// </summary>
		public int fingerprintId;		
		public int fingerprintOverallMissed;
	}

	#endregion
}

namespace AutoRip
{
	#region Helper structs
	// helper structures for managed representation;
	// never accessed directly from the outside of this file

	public class Broadcast_TrackPosition		// used as OUTPUT only by ANDROID
	{
		public string characteristicSequence;
		public long sequenceOffset;
		public long bytecount;
		public long bytecountLocal;
		public long time;
		// includes pollutedPartMs; either one may have been detected, not both usually;
		public int pollutedPart;	
		// overall pollution length is FPpollutedPart*0.2+FPpollutedPartMs
		public int pollutedPartMs;	
	}

	public class ExtendedStreamData				// used as OUTPUT only by ANDROID
	{
		public int fingerprintRecording = 0;	// 0= disabled; 1= enabled
		public int silenceLength = 0;
		public int offsetFromTagChange = 0;		// same in milliseconds
		public int preSearchWindowSize = 0;		// in milliseconds
		public int postSearchWindowSize = 0;	// in milliseconds
		public int prePad = 0;					// in milliseconds
		public int postPad = 0;					// in milliseconds

		public System.Collections.Generic.List<string> mirrorUrlList = new System.Collections.Generic.List<string>();
		public string fingerprintSecret = "";
	}

	public class TrackName : System.IEquatable<TrackName>		// used as OUTPUT only by ANDROID
	{
		public string artist;
		public string title;
		public bool isContinous;
		public bool isStarting;

		public string songId;
		public bool isPlayOnly;

		public string Artist_Title()
		{
			return artist + " - " + title;
		}

		#region IEquatable

		public virtual bool Equals(TrackName obj)
		{
			if (obj == null)
				return false;
			else
				return songId.Equals(obj.songId);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as TrackName);
		}

		public override int GetHashCode()
		{
			return songId.GetHashCode();
		}
		#endregion		// IEquatable

	}

	public class WishTrackChange			// used as INPUT only ANDROID shall not use it as parameter in delegate!
	{
		public string artist;
		public string title;
		public string tagschanged;

		public string ToDebugString()
		{
			return string.Format("artist={0}, title={1}, tagschanged={2}", artist, title, tagschanged); 
		}
	}

	#endregion
}
