/*
 * A lock-guarded first-in, first-out queue whose Dequeue blocks until an item arrives or the queue
 * is closed. Enqueue and Close wake waiting readers by pulsing the same lock object that Dequeue
 * waits on. TryDequeue and IsEmpty never block.
 */
using System.Collections.Generic;
using System.Threading;

namespace BelsaTra.Utils
{
    public class ConcurrenntQueue<T>
    {
        private object syncObject = new object();
        private readonly Queue<T> queue = new Queue<T>();
        private bool closing;

        public void Close()
        {
            lock ( syncObject )
            {
                closing = true;
                Monitor.PulseAll( syncObject );
            }
        }

        public bool HasBeenClosed()
        {
            lock ( syncObject )
            {
                return closing;
            }
        }

        public void Enqueue( T item )
        {
            lock ( syncObject )
            {
                queue.Enqueue( item );
                // Readers wait only while the queue is empty, so a pulse is needed only when the
                // count goes from zero to one.
                if ( queue.Count == 1 )
                    Monitor.PulseAll( syncObject );
            }
        }

        public bool IsEmpty()
        {
            lock ( syncObject )
            {
                return queue.Count == 0;
            }
        }

        public T Dequeue()
        {
            T result;

            lock ( syncObject )
            {
                // Monitor.Wait releases the lock while it waits and takes it again before the loop
                // checks once more. Items enqueued before Close are still returned, and only an
                // empty, closed queue throws.
                while ( queue.Count == 0 )
                {
                    if ( closing )
                        throw new ThreadInterruptedException();
                    Monitor.Wait( syncObject );
                }
                result = queue.Dequeue();
            }

            return result;
        }

        public bool TryDequeue( out T value )
        {
            lock ( syncObject )
            {
                if ( queue.Count == 0 )
                {
                    value = default( T );
                    return false;
                }

                value = queue.Dequeue();
                return true;
            }
        }
    }
}
