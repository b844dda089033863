/*
 * Plain pair of a file path and its modbID number.
 */
namespace ManagedInterfaces
{
    public class MoFileInfo
    {
        public int modbID;
        public string path;
    }
}
