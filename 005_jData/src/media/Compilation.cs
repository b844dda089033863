/*
 * A compilation as the web API sends it in search proposals.
 */
namespace jData.media
{
    public class Compilation
    {
    }
}
