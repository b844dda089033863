using System;
using System.Windows;
using System.Threading;
using BelsaTra.BaseServices.DebugUtils;
using Amib.Threading;

namespace Utils
{
    /// <summary>
    /// Collection of threadpools used in Tormera Base (Startup, Radio, Podcast, Youtube)
    /// </summary>
    public class TormeraThreadPools
    {
        /// <summary>
        /// Threadpool for the sole purpose of BG executing actions 
        /// as those coming from ABaseWrap. This applies when there's no need for blocking until
        /// an action is completed.
        /// </summary>
        public static SmartThreadPool StartupTaskThreadPool
        {
            get
            {
                return startupTaskThreadPool;
            }
        }
        private static SmartThreadPool startupTaskThreadPool =
            new SmartThreadPool(5000, 1, 0); // idle timeout ... max threads ... min threads

        /// <summary>
        /// Wraper for adding task to a threadpool queue
        /// </summary>
        /// <param name="task"></param>
        public static void SubmitStartupTask(Task task)
        {
            using( ScopedTraceNET funcTrace = new ScopedTraceNET("TormeraThreadPools.SubmitStartupTask") )
            {
                StartupTaskThreadPool.QueueWorkItem(task.Run);
            }
        }

        /// <summary>
        /// Try to set the required minimum of CLR worker threads in .NET's default ThreadPool.
        /// These worker threads will primarily serve the ABase startup task management
        /// as well as async HTTP calls.
        /// 
        /// NOTE: If the requested min worker threads is bigger than the max, 
        ///       then the request will actually set the count of min worker threads to the max value.
        /// </summary>
        /// <param name="workerThreadsCount">The requested count of min worker threads</param>
        /// <returns>Returns true on success</returns>
        /// <remarks>
        /// Information from MSDN:
        /// ----------------------
        /// This method allows you to increase the number of threads only if the values specified in the xworkerThreads and ioCompletionThreads parameters are greater than 
        ///  the value returned by the GetMinThreads method.
        /// This method allows you to set the number of threads to any value between the number of processors on the machine and the values returned 
        /// by the GetMaxThreads method.
        /// To specify the maximum number of threads, call the SetMaxThreads method.
        /// </remarks>
        public static bool SetMinWorkerThreads(int workerThreadsCount)
        {
            int minWorkerThreads = 0;
            int minIOCompletionThreads = 0;
            ThreadPool.GetMinThreads(out minWorkerThreads, out minIOCompletionThreads);

            int maxWorkerThreads = 0;
            int maxIOCompletionThreads = 0;
            ThreadPool.GetMaxThreads(out maxWorkerThreads, out maxIOCompletionThreads);

            return ThreadPool.SetMinThreads(Math.Min(workerThreadsCount, maxWorkerThreads), minIOCompletionThreads);
        }


        // NOTE: Setting min worker threads in .NET may fail due to the fact that all worker threads in the pool are already busy.
        //       If ABase STartup manager or any of the underlying parts attempt to add a new Startup task in this state 
        //       then it will block and potentially hang indefinitely because the active thread pool tasks become busy waiting 
        //       for the added Startup task which in turn would never be run again because it still remains waiting to be added.
        // WORKAROUND: To handle the situation described above we to make sure that we are increasing the number 
        //             of the available worker threads so that ABase can add Startup tasks without the risk of blocking.
        // NOTE: The concept of min/max may become confusing because we use it in this context: (min + available)/max, because of that:
        //       total available worker threads = min + available
        public static bool EnsureEnoughWorkerThreads()
        {
            // Get the number of total available worker threads and the max allowed
            int minWorkerThreads = 0;
            int minIOThreads = 0;
            ThreadPool.GetMinThreads(out minWorkerThreads, out minIOThreads);

            int maxWorkerThreads = 0;
            int maxIOThreads = 0;
            ThreadPool.GetMaxThreads(out maxWorkerThreads, out maxIOThreads);

            int availableWorkerThreads = 0;
            int availableIOThreads = 0;
            ThreadPool.GetAvailableThreads(out availableWorkerThreads, out availableIOThreads);

            int busyWorkerThradsCount = maxWorkerThreads - availableWorkerThreads;
            int totalAvailableWorkerThreads = minWorkerThreads - busyWorkerThradsCount;

            // If there are enough total worker threads, do nothing
            if (totalAvailableWorkerThreads >= MinAvailableWorkerThreads)
            {
                return true;
            }

            int newMinWorkerThreads = Math.Min((int)(MinWorkerThreadsEncreaseRatio * minWorkerThreads), maxWorkerThreads);
            return ThreadPool.SetMinThreads(newMinWorkerThreads, minIOThreads);
        }

        /// <summary>
        /// Leaving this number of min available worker threads will probably prevent blocking 
        /// because of ABase Startup Manager unability to queue in ThreadPool's pool of available workers.
        /// </summary>
        private const int MinAvailableWorkerThreads = 2;

        /// <summary>
        /// Arbitrary number by how many the encrease the total minimum worker threads count in case there is a lack
        /// of available worker threads for ABase Startup Manager;
        /// NOTE: This number affects directly the count of total min worker threads. See comments at EnsureEnoughWorkerThreads()
        ///       for more details.
        /// </summary>
        private const double MinWorkerThreadsEncreaseRatio = 1.5;
    }
}
