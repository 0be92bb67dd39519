using System.Collections.Generic;
using System.Threading;

namespace BelriMex.Utility
{
    /// <summary>
    /// Blocking Dequeue-only queue.  Blocks on dequeue until something
    /// is removed from the queue.
    /// Usage:
    /// BlockingQueue<int> q = new BlockingQueue<int>();
    /// int i = q.Dequeue(2000);
    /// </summary>
    public class BlockingQueue<T>
    {
        private readonly Queue<T> queue;
        private readonly int maxCapacity;
        private const int DEFAULT_CAPACITY = 50;

        /// <summary>
        /// Blocking Dequeue-only queue. Default capacity is 50.
        /// </summary>
        public BlockingQueue()
            : this(DEFAULT_CAPACITY)
        {
        }

        /// <summary>
        /// Blocking Dequeue-only queue.
        /// </summary>
        /// <param name="maxCapacity">Maximum capacity the queue can hold</param>
        public BlockingQueue(int maxCapacity)
        {
            this.queue = new Queue<T>();
            // With maxCapacity of zero or less the loop in Enqueue never ends, so untimed adds
            // block for good.
            this.maxCapacity = maxCapacity;
        }

        /// <summary>
        /// Removes an item from the queue (or waits until an item becomes available)
        /// </summary>
        /// <param name="millisecondsTimeout">Number of ms to wait for an item to become
        /// available</param>
        public T Dequeue(int millisecondsTimeout)
        {
            lock (queue)
            {
                // When the queue is empty this waits for a single pulse only, not in a loop. If
                // the wait times out, or the pulse leaves the queue still empty, the call returns
                // default(T).
                if (queue.Count > 0 || (Monitor.Wait(queue, millisecondsTimeout) && queue.Count > 0))
                {
                    T t = queue.Dequeue();
                    // Wakes one waiter, which may be a producer blocked in Enqueue at full
                    // capacity.
                    Monitor.Pulse(queue);
                    return t;
                }
            }
            // Reached on timeout. A caller cannot tell this from a dequeued item equal to
            // default(T).
            return default(T);
        }

        /// <summary>
        /// Add an item to the queue (waits forever until it's enqueued)
        /// </summary>
        public void Enqueue(T t)
        {
            this.Enqueue(t, null);
        }

        /// <summary>
        /// Add an item to the queue
        /// </summary>
        /// <param name="millisecondsTimeout">Number of ms to wait to Enqueue the item
        /// before giving up (if null waits forever)</param>
        public bool Enqueue(T t, int? millisecondsTimeout)
        {
            lock (queue)
            {
                // Capacity is checked again after every wake, because a pulse can come from
                // another Enqueue. Each wait gets the full timeout anew, so the total wait can
                // exceed millisecondsTimeout.
                while (queue.Count >= maxCapacity)
                {
                    if (millisecondsTimeout.HasValue)
                    {
                        if (!Monitor.Wait(queue, millisecondsTimeout.Value))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        Monitor.Wait(queue);
                    }
                }

                queue.Enqueue(t);
                Monitor.Pulse(queue);

                return true;
            }
        }

        public int Count
        {
            get
            {
                lock (queue)
                {
                    return queue.Count;
                }
            }
        }

    }
}
