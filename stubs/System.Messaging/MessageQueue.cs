// Stand-in for MSMQ's System.Messaging, with only the members that PriteNor.Core.MsmqQueue calls.
// A queue is a folder per path under the system temp folder; each message is one file holding the
// formatter's XML, named so that the files sort in send order.
using System.IO;
using System.Linq;
using System.Threading;

namespace System.Messaging
{
    /// <summary>
    /// A message queue kept as a folder of message files.
    /// </summary>
    public class MessageQueue : IDisposable
    {
        private readonly string folder;

        public MessageQueue(string path)
        {
            this.folder = GetFolder(path);
        }

        public static bool Exists(string path)
        {
            return Directory.Exists(GetFolder(path));
        }

        public static MessageQueue Create(string path)
        {
            Directory.CreateDirectory(GetFolder(path));
            return new MessageQueue(path);
        }

        private static string GetFolder(string path)
        {
            var name = string.Join("_", path.Split(Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/' }).ToArray()));
            return Path.Combine(Path.GetTempPath(), "msmq", name);
        }

        private string[] GetFiles()
        {
            return Directory.GetFiles(this.folder, "*.xml").OrderBy(file => file, StringComparer.Ordinal).ToArray();
        }

        public void Send(object obj)
        {
            var message = (Message)obj;
            var xml = message.Formatter.Write(message.Body);
            for (var number = DateTime.UtcNow.Ticks; ; number++)
            {
                var file = Path.Combine(this.folder, number.ToString("D20") + ".xml");
                if (!File.Exists(file))
                {
                    File.WriteAllText(file, xml);
                    return;
                }
            }
        }

        /// <summary>
        /// Waits for the message at the head of the queue and removes it.
        /// </summary>
        public Message Receive()
        {
            while (true)
            {
                foreach (var file in this.GetFiles())
                {
                    try
                    {
                        var xml = File.ReadAllText(file);
                        File.Delete(file);
                        return new Message { Xml = xml };
                    }
                    catch (IOException)
                    {
                    }
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for the message at the head of the queue and leaves it there.
        /// </summary>
        public Message Peek()
        {
            while (true)
            {
                var file = this.GetFiles().FirstOrDefault();
                if (file != null)
                {
                    return new Message { Xml = File.ReadAllText(file) };
                }
                Thread.Sleep(50);
            }
        }

        public void Purge()
        {
            foreach (var file in Directory.GetFiles(this.folder))
            {
                File.Delete(file);
            }
        }

        public Message[] GetAllMessages()
        {
            return this.GetFiles().Select(file => new Message { Xml = File.ReadAllText(file) }).ToArray();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A message: its body, and the formatter that reads and writes it.
    /// </summary>
    public class Message
    {
        private object body;

        internal string Xml { get; set; }

        public XmlMessageFormatter Formatter { get; set; }

        public object Body
        {
            get { return this.body ?? (this.Xml == null ? null : this.body = this.Formatter.Read(this.Xml)); }
            set { this.body = value; }
        }
    }

    /// <summary>
    /// Writes a body as XML, and reads it back as the first of the target types that fits.
    /// </summary>
    public class XmlMessageFormatter
    {
        private readonly Type[] targetTypes;

        public XmlMessageFormatter(Type[] targetTypes)
        {
            this.targetTypes = targetTypes;
        }

        internal string Write(object body)
        {
            using (var writer = new StringWriter())
            {
                new Xml.Serialization.XmlSerializer(body.GetType()).Serialize(writer, body);
                return writer.ToString();
            }
        }

        internal object Read(string xml)
        {
            foreach (var type in this.targetTypes)
            {
                var serializer = new Xml.Serialization.XmlSerializer(type);
                using (var reader = Xml.XmlReader.Create(new StringReader(xml)))
                {
                    if (serializer.CanDeserialize(reader))
                    {
                        return serializer.Deserialize(reader);
                    }
                }
            }
            throw new InvalidOperationException("The message body is none of the target types.");
        }
    }
}
