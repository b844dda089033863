/*
 * An artist as the web API sends it, in search proposals and as a station's related artist.
 */
namespace jData
{
    public class Artist
    {
    }
}
