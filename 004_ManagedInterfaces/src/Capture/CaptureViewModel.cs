/*
 * Declares the contracts for the sticker windows that frame a screen-recording area, together with
 * the capture features, their Inactive, Ready and Busy states, and the caught-item counters.
 * IRecordScreenVideoSticker extends IVideoSticker with an area rectangle and a header. The sticker
 * raises IsVisibleChanged and LocationChanged so other code can follow it.
 */
namespace Capture
{
    public delegate void IsVisibleChangedDelegate(bool isVisible);
    public delegate void LocationChangedDelegate();

    public interface IVideoSticker
    {
        bool IsVisible { get; set; }
        bool IsLocked { get; set; }
        /// <summary>
        /// IsAlert is set-only, so it cannot be read back through this interface.
        /// </summary>
        bool IsAlert { set; }

        IVideoStickerFrame Frame {get;}
        
        int BorderThickness { get;}

        event IsVisibleChangedDelegate IsVisibleChanged;
        event LocationChangedDelegate LocationChanged;
    }

    public interface IVideoStickerHeader
    {
        int Left { get; set; }
        int Top { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        
        int GetScaledY(int y);
        int GetScaledBackY(int y);

        void Minimize();
        void RestorePosition();
    }

    public interface IVideoStickerFrame
    {
        bool Open();
        void Close();
        bool IsVisible { set; }
        void SetTopmost();
    }

    /// <summary>
    /// The Min values are read-only next to a settable rectangle. This interface itself does not
    /// keep Left, Top, Width or Height at or above them.
    /// </summary>
    public interface IRecordScreenVideoArea
    {
        int Left { get; set; }
        int Top { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        
        int MinLeft { get; }
        int MinTop { get; }
        int MinWidth { get; }
        int MinHeight { get; }
    }

    public interface IRecordScreenVideoSticker : IVideoSticker
    {
        IRecordScreenVideoArea Area { get; }
        IVideoStickerHeader Header { get; }
    }

    public enum LastSelected
    {
        None,
        Method,
        Site
    }
}
namespace Capture
{
    /// <summary>
    /// None comes first, so it is the default value.
    /// </summary>
    public enum CapturedItemAction{ None, Save, Cancel, Finalize, Remove }

    public interface ICaptureStatusDataModel
    {
        int CaughtItems { get; set;}             // caught items page item text
        int NewItems { get; set;}                // caught items page new items text  
    }

    public enum CaptureFeature
    {
        InternetAudioRecording,
        InternetVideoRecording,
        ScreenRecording,
        SoundRecordingWithTagging,
        SoundRecordingContinuosly
    }

    public enum FeatureState
    {
        Inactive,
        Ready,
        Busy
    }

    /// <summary>
    /// CaptureFeature has five members but this interface has four state properties, so the two
    /// sound recording features have no separate states here.
    /// </summary>
    public interface ICaptureFeaturesStates
    {
        FeatureState RecordInternetAudioFeatureState{ get; set;}
        FeatureState RecordInternetVideoFeatureState{ get; set;}
        FeatureState ScreenCaptureFeatureState{ get; set;}
        FeatureState RecordSoundcardFeatureState{ get; set;}
    }

}
