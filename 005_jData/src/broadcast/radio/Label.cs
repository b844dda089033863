/*
 * One breadcrumb label of a station view.
 */
namespace jData.broadcast.radio
{
    public class Label
    {
    }
}
