/*
 * Capture methods numbered 0 to 6, with NONE at -1 meaning no method.
 */
namespace MetaWebEx
{
    public enum Method
    {
        NONE = -1,
        SoundcardAuto = 0,
        SoundcardManual = 1,
        RadioRipAudio = 2,
        PickVideos = 3,
        SaveAllVideos = 4,
        ScreenCaptureAuto = 5,
        ScreenCaptureManual = 6
    }
}
