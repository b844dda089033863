/*
 * Reports total seconds at start, seconds done while resizing, then success and cancellation at
 * the end.
 */
namespace MetaWebEx
{
    public interface IVideoResizerListener : IServiceAbstraction
    {
        void OnVideoResizeStarted(int totalSeconds);
        void OnVideoResizeProgress(int seconds);
        void OnVideoResizeEnded(bool isSucceeded, bool wasCanceled);
    }
}
