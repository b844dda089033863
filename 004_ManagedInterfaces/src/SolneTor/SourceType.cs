/*
 * Lists where a SolneTor item comes from, with values numbered implicitly from 0. NotInitialized
 * is therefore the default, and inserting a member would shift every later value.
 */
namespace SolneTor
{
#pragma warning disable 1591

    public enum SourceType
    {
        NotInitialized,
        Search,
        AutoLoad,
        ConvertFile,
        RippedTrack,
        SurfNCatch,
        Podcast,
        SocialRadio,
        RippedWish,
        ConvertProtectedFile,
        StreamRecorder,
        ScreenCapture,
        SearchResult,
        DvdRip,
        VideoHooking,
        RTRecordingItem
    }
}
