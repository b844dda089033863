/*
 * The web content that an extended station stream carries.
 */
namespace jData.staticinfo
{
    public class WebContent
    {
    }
}
