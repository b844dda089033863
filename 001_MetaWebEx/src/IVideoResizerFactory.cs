/*
 * Creates a video resizer wired to the listener for its events.
 */
namespace MetaWebEx
{
    public abstract class IVideoResizerFactory : IClientAbstraction
    {
        public abstract IVideoResizer CreateVideoResizer(IVideoResizerListener listener);
    }
}
