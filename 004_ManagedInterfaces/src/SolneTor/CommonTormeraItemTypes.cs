namespace SolneTor
{
	/// <summary>
	/// Describes the state of this activity (inactive, running,stopped...)
	/// </summary>
	public enum ActivityStateType : int
	{
		Inactive,
		Running,
		Stopped,
		Failed,
	};

	/// <summary>
	/// content type for ProcessingState==Finished
	/// (audio already converted to MP3, video only recorded)
	/// </summary>
	public enum ContentType : int
	{
		None,
		Video,
		Audio,
	};

	public enum IconType : int
	{
		Idle,
		QueuedForDownloading,
		Downloading,
		PostProcessing,
		Finished,
		Failed,	
	};

	/// <summary>
	/// Gathers all avaliable properties of an itemDisplay
	/// </summary>
	public enum ItemDisplayPropertiesTypes : int
	{
		Artist,
		Title,
		TrackNumber,
		Album,
		Year,
		Genre,
		Lyrics,
		FileName,
		PrimaryPicture,
		PureTitle,
		TitleSuffix,
		AlbumArtist
	}

	/// <summary>
	/// Internally used to store the processing status of queued items
	/// </summary>
	public enum ProcessingStateType : int
	{
		Init,
		Queued,
		Caching,
		Cached,
		Downloading,
		WaitingForCutting,
		Cutting,
		WaitingForConverting,
		Converting,
		Inactive,
		PostProcessing = 10,
		MovingToMO,
		Finished
	};

	/// <summary>
	/// Always keep in sync with PropertiesContainer in ItemDisplayColumn.cs
	/// </summary>
	public interface IItemDisplayActionsExecutor
	{
		void onPropertyValueChanged(ItemDisplayData item, ItemDisplayPropertiesTypes propertyType);
	}

	public interface IItemDisplayDataProvider
	{
		ItemDisplayData getDisplayItem();
	}
}
