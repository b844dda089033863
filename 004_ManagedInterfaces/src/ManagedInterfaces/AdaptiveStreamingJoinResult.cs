/*
 * Immutable join outcome: a success flag and the resulting file path, both fixed by the
 * constructor.
 */
namespace ManagedInterfaces
{
	public class AdaptiveStreamingJoinResult
	{
		public AdaptiveStreamingJoinResult(bool isSuccessful, string filePath)
		{
			this.IsSuccessful = isSuccessful;
			this.FilePath = filePath;
		}
		public bool IsSuccessful { get; private set; }
		public string FilePath { get; private set; }
	}
}
