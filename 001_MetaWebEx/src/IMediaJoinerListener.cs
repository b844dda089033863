/*
 * Reports a join's total seconds at start, progress in seconds, then success and cancellation at
 * the end.
 */
namespace MetaWebEx
{
    public interface IMediaJoinerListener : IServiceAbstraction
    {
	    void OnVideoJoinerStarted(int totalSeconds);
	    void OnVideoJoinerProgress(int seconds);
	    void OnVideoJoinerEnded(bool isSucceeded, bool wasCanceled);
    };
}
