/*
 * Abstract base for history entries whose constructor starts the stream UID and display text as
 * empty strings and the duration as zero, so derived types never start from null; only subclasses
 * can set those three. IsDownloaded passes its field to SetAndNotify.
 */
using ManagedInterfaces;

namespace AutoRip
{
    // ======================================================================
    // HistoryItem
    //
    public abstract class HistoryItem : BindableObject
    {
        protected HistoryItem()
        {
            this.StreamUID = string.Empty;
            this.DisplayText = string.Empty;
            this.Duration = new System.TimeSpan();
        }

		public string StreamUID { get; protected set; }
        public string DisplayText { get; protected set; }
        public System.TimeSpan Duration { get; protected set; }

		private bool isDownloaded = false;
		public bool IsDownloaded
		{
			get { return isDownloaded; }
			set { SetAndNotify( ref isDownloaded, value, "IsDownloaded" ); }
		}
    }
}
