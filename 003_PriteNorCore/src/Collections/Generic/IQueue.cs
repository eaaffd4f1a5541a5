using System.Collections.Generic;

namespace PriteNor.Core.Collections.Generic
{
    /// <summary>
    /// Interface for queue.
    /// </summary>
    /// <typeparam name="T">Queue item type</typeparam>
    public interface IQueue<T>
    {
        /// <summary>
        /// Clear the items in the queue.
        /// </summary>
        void Clear();

        /// <summary>
        /// Dequeue the item at the head of the queue.
        /// </summary>
        /// <returns>Dequeued Item</returns>
        T Dequeue();

        /// <summary>
        /// Enqueue the item
        /// </summary>
        /// <param name="item">Item</param>
        void Enqueue(T item);

        /// <summary>
        /// Peek at the item at the head of the queue.
        /// </summary>
        /// <returns>Item at the head of the queue</returns>
        T Peek();

        /// <summary>
        /// Number of item in the queue
        /// </summary>
        int Count { get; }
    }
}
