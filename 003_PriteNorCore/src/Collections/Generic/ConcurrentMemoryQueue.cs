/*
 * Adapts the concurrent queue to IQueue; Dequeue and Peek return default(T) on an empty queue
 * instead of throwing.
 */
using System.Collections.Concurrent;

namespace PriteNor.Core.Collections.Generic
{
    public class ConcurrentMemoryQueue<T> : ConcurrentQueue<T>, IQueue<T>
    {
        public void Clear()
        {
            while (!base.IsEmpty)
            {
                Dequeue();
            }
        }

        public T Dequeue()
        {
            T ret = default(T);
            // An empty queue leaves ret at default, indistinguishable from a stored default item.
            base.TryDequeue(out ret);
            return ret;
        }

        void IQueue<T>.Enqueue(T item)
        {
            base.Enqueue(item);
        }

        public T Peek()
        {
            T ret = default(T);
            base.TryPeek(out ret);
            return ret;
        }
    }
}
