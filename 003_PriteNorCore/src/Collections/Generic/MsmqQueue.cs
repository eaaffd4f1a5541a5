using System;
using System.Collections.Generic;
using System.Messaging;

namespace PriteNor.Core.Collections.Generic
{
    /// <summary>
    /// MSMQ queue class <see cref="IQueue{T}"/>.
    /// </summary>
    /// <typeparam name="T">Queue item type</typeparam>
    public class MsmqQueue<T> : IQueue<T>, IDisposable
    {
        private MessageQueue queue;
        private readonly string name;

        private string prefix = @".\private$";
        /// <summary>
        /// Local or remote message server queue name prefix.
        /// </summary>
        public string Prefix
        {
            get { return prefix; }
            set
            {
                prefix = value;
                // A prefix set after construction moves the queue to that path.
                queue.Dispose();
                queue = new MessageQueue(string.Format(@"{0}\{1}", value, name));
            }
        }

        /// <summary>
        /// Initiate MSMQ queue class.
        /// </summary>
        /// <param name="name">The MSMQ name</param>
        public MsmqQueue(string name)
        {
            // The default local private prefix is used here; setting Prefix later moves the queue.
            // Example: name "orders" gives ".\private$\orders".
            this.name = name;
            string path = string.Format(@"{0}\{1}", Prefix, name);
            // Exists then Create is not atomic; another process creating the queue between the two
            // calls makes Create throw.
            if (!MessageQueue.Exists(path))
            {
                queue = MessageQueue.Create(path);
            }
            else
            {
                queue = new MessageQueue(path);
            }
        }

        /// <summary>
        /// Clear all the message in the queue.
        /// </summary>
        public void Clear()
        {
            queue.Purge();
        }

        /// <summary>
        /// Convert Message to T
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private T Convert(Message message)
        {
            T result = default(T);
            // The formatter must be set before Body is read, and T must match the type written by
            // Enqueue.
            message.Formatter = new XmlMessageFormatter(new[] { typeof(T) });
            result = (T)message.Body;
            return result;
        }

        /// <summary>
        /// Dequeue the item at the head of the queue.
        /// </summary>
        /// <returns>Dequeued Item</returns>
        public T Dequeue()
        {
            // Receive blocks until a message arrives, so on an empty queue this waits instead of
            // returning default.
            return Convert(queue.Receive());
        }

        /// <summary>
        /// Dispose the message queue.
        /// </summary>
        public void Dispose()
        {
            if (queue != null)
                queue.Dispose();
        }

        /// <summary>
        /// Enqueue the item
        /// </summary>
        /// <param name="item">Item</param>
        public void Enqueue(T item)
        {
            var data = new Message();
            data.Body = item;
            // Uses the same XML formatter and type list as Convert so the reader can decode the
            // body.
            data.Formatter = new XmlMessageFormatter(new[] { typeof(T) });
            queue.Send(data);
        }

        /// <summary>
        /// Peek at the item at the head of the queue.
        /// </summary>
        /// <returns>Item at the head of the queue</returns>
        public T Peek()
        {
            // Peek also blocks on an empty queue and leaves the message in place.
            return Convert(queue.Peek());
        }

        /// <summary>
        /// Number of item in the queue
        /// </summary>
        public int Count
        {
            // Copies every message to count them, so the cost grows with queue length.
            get { return queue.GetAllMessages().Length; }
        }
    }
}
