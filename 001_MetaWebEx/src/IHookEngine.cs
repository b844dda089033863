/*
 * Gives access to the audio hook, video hook and frame converter.
 */
namespace MetaWebEx
{
    public interface IHookEngine : IServiceAbstraction
    {
        IAudioHook GetAudioHook();
        IVideoHook GetVideoHook();
        IVideoFrameConverter GetVideoFrameConverter();
    }
}
