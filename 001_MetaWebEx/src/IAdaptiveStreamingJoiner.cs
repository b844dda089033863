/*
 * Contract for a joiner that is started, polled for running state and progress percent, stopped,
 * then asked for its output path through a ref argument.
 */
namespace MetaWebEx
{
	public interface IAdaptiveStreamingJoiner : IServiceAbstraction
	{
		bool Start();
		void Stop();
		bool IsRunning();
		int GetProgressPercent();
		bool WasSuccessful(ref string filePath);
	}
}
