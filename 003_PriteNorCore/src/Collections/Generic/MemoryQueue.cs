/*
 * Adapts Queue to IQueue with explicit members forwarding to the inherited methods, so Dequeue and
 * Peek still throw on an empty queue.
 */
using System.Collections.Generic;

namespace PriteNor.Core.Collections.Generic
{
    public class MemoryQueue<T> : Queue<T>, IQueue<T>
    {
        void IQueue<T>.Clear()
        {
            this.Clear();
        }

        T IQueue<T>.Dequeue()
        {
            return this.Dequeue();
        }

        void IQueue<T>.Enqueue(T item)
        {
            this.Enqueue(item);
        }

        T IQueue<T>.Peek()
        {
            return this.Peek();
        }
    }
}
