/*
 * Contract for a unit of work started through Run.
 */
using System.Windows.Threading;

namespace Utils
{
    public interface Task
    {
        void Run();
    }
}
