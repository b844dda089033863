/*
 * Video internet feature: the host plugs in resizer, joiner and recorder implementations, then
 * reads back the hook engine and adaptive streaming joiner factory.
 */
namespace MetaWebEx
{
    public interface IInternetVideoFeature : IInternetFeature, IFeature
    {
        void SetVideoResizerFactory(IVideoResizerFactory videoResizerFactory);
        void SetMediaJoinerFactory(IMediaJoinerFactory mediaJoinerFactory);
        void SetHookingVideoRecorder(IHookingVideoRecorder hookingVideoRecorder);
        
        IHookEngine GetHookEngine();

        IAdaptiveStreamingJoinerFactory GetAdaptiveStreamingJoinerFactory();
    }
}
