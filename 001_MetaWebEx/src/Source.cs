/*
 * Origin of an Item, read through its Source property, among three values.
 */
namespace MetaWebEx
{
	public enum Source
	{
		RadioRip = 0,
		StreamRecorder = 1,
		VideoHooking = 2
	}
}
