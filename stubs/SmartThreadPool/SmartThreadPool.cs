/*
 * Stand-in for the SmartThreadPool library (namespace Amib.Threading), which no package registry
 * here serves. It holds only what this project calls: the constructor and QueueWorkItem. Queued
 * work items run in the order queued on at most maxWorkerThreads threads; a worker that finds no
 * work for idleTimeout milliseconds ends, while minWorkerThreads of them stay.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
    public class SmartThreadPool
    {
        private readonly Queue<Action> workItems = new Queue<Action>();
        private readonly int idleTimeout;
        private readonly int maxWorkerThreads;
        private readonly int minWorkerThreads;
        private int workerThreads;
        private int idleWorkers;

        public SmartThreadPool(int idleTimeout, int maxWorkerThreads, int minWorkerThreads)
        {
            this.idleTimeout = idleTimeout;
            this.maxWorkerThreads = Math.Max(1, maxWorkerThreads);
            this.minWorkerThreads = minWorkerThreads;
        }

        public void QueueWorkItem(Action action)
        {
            lock (workItems)
            {
                workItems.Enqueue(action);
                if (idleWorkers > 0)
                {
                    Monitor.Pulse(workItems);
                    return;
                }
                if (workerThreads >= maxWorkerThreads)
                    return;
                workerThreads++;
            }
            new Thread(Work) { IsBackground = true, Name = "SmartThreadPool worker" }.Start();
        }

        private void Work()
        {
            while (true)
            {
                Action action;
                lock (workItems)
                {
                    while (workItems.Count == 0)
                    {
                        idleWorkers++;
                        bool woken = Monitor.Wait(workItems, idleTimeout);
                        idleWorkers--;
                        if (!woken && workItems.Count == 0 && workerThreads > minWorkerThreads)
                        {
                            workerThreads--;
                            return;
                        }
                    }
                    action = workItems.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception)
                {
                    // a failing work item does not end its worker
                }
            }
        }
    }
}
