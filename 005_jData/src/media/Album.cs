/*
 * An album as the web API sends it in search proposals and album result sets.
 */
namespace jData.media
{
    public class Album
    {
    }
}
