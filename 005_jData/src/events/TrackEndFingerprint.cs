/*
 * A track-end event that adds a fingerprint ID and an overall missed count.
 */
namespace jData.events
{
    public class TrackEndFingerprint : TrackEndBase
    {
        public int fingerprintId { get; set; }
        public int fingerprintOverallMissed { get; set; }
    }
}
