/*
 * Ranks naming quality upward, from no movie at 0 to a perfect name at 3.
 */
namespace MetaWebEx
{
    public enum MovieNameQuality
    {
        NoMovie = 0,
        MovieNoName = 1,
        MovieGoodName = 2,
        MoviePerfectName = 3
    }
}
