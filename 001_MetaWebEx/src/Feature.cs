/*
 * Numbers the four recording features with explicit values, so each feature keeps a fixed integer.
 */
namespace MetaWebEx
{
	public enum Feature
	{
        InternetAudio = 0,
        InternetVideo = 1,
		StreamRecorderWithTagging = 2,
		StreamRecorderContinuous = 3
	}
}
