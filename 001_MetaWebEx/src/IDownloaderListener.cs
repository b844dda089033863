/*
 * Receives a download's events keyed by item id: start, URL resolution with its result, byte
 * progress and completion.
 */
namespace MetaWebEx
{
	public interface IDownloaderListener : IServiceAbstraction
	{
		void OnDownloadStarted(int itemId);
		void OnDownloadUrlResolved(int itemId, ResolvingResult result, bool failed);
		void OnDownloadProgress(int itemId, long totalBytesTransfered);
		/// <summary>
		/// Deprecated form; DownloadFinishedParams carries subtype, result and file path together.
		/// </summary>
		[System.Obsolete("OnDownloadFinished is deprecated, please use OnDownloadFinished with DownloadFinishedParams instead.")]
		void OnDownloadFinished(int itemId, string mimeContentSubtype, OperationResult result);
		void OnDownloadFinished(int itemId, DownloadFinishedParams param);
	}
}
