using System;
using System.Collections.Generic;
using System.Linq;
using PriteNor.Core;
using PriteNor.Core.Collections.Generic;
using PriteNor.Core.Pipes;
using PriteNor.Core.Serialization;
using PriteNor.Core.Utilities;

namespace PriteNor.Examples
{
    /// <summary>
    /// Runs PriteNor.Core's queues, string case, serializers, filters and object factory on the words
    /// given: CoreExample QUEUE-NAME WORD...
    /// </summary>
    public class Program
    {
        public class Sample
        {
            public string Name { get; set; }
            public List<string> Words { get; set; }
        }

        public class WordFilter : IFilter<string>
        {
            public Func<string, bool> Rule { get; set; }

            public bool DoFilter(string context)
            {
                return this.Rule(context);
            }
        }

        public class WordPipe : PipeBase<string>
        {
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: CoreExample QUEUE-NAME WORD...");
                return 1;
            }
            var words = args.Skip(1).ToList();
            using (var msmq = new MsmqQueue<string>(args[0]))
            {
                var queues = new Dictionary<string, IQueue<string>>
                {
                    { "MemoryQueue", new MemoryQueue<string>() },
                    { "ConcurrentMemoryQueue", new ConcurrentMemoryQueue<string>() },
                    { "MsmqQueue", msmq }
                };
                foreach (var queue in queues)
                {
                    queue.Value.Clear();
                    words.ForEach(queue.Value.Enqueue);
                    Console.Write("{0}: Count {1}, Peek {2}, Dequeue", queue.Key, queue.Value.Count, queue.Value.Peek());
                    while (queue.Value.Count > 0)
                    {
                        Console.Write(" " + queue.Value.Dequeue());
                    }
                    Console.WriteLine();
                }
            }
            foreach (var word in words)
            {
                Console.WriteLine("{0}: ToCamel {1}, ToPascal {2}", word, word.ToCamel(), word.ToPascal());
            }
            var sample = new Sample { Name = words[0], Words = words };
            foreach (ISerializer serializer in new ISerializer[] { new JsonSerializer(), new XmlSerializer() })
            {
                var text = serializer.Serialize(sample);
                var back = serializer.Deserialize<Sample>(text);
                Console.WriteLine("{0}: {1} -> Name {2}, Words {3}", serializer.GetType().Name, text.Replace(Environment.NewLine, ""), back.Name, string.Join(",", back.Words));
            }
            var filters = new List<IFilter<string>>
            {
                new WordFilter { Rule = word => word.Length > 3 },
                new WordFilter { Rule = word => char.IsUpper(word[0]) }
            };
            var andPipe = new WordPipe { Filter = new AndFilter<string> { Filters = filters } };
            var orPipe = new WordPipe { Filter = new OrFilter<string> { Filters = filters } };
            foreach (var word in words)
            {
                Console.WriteLine("{0}: longer than 3 AND capital {1}, OR {2}", word, andPipe.Execute(word), orPipe.Execute(word));
            }
            var factoryQueue = ObjectFactory<IQueue<string>>.GetObject("FactoryQueue");
            Console.WriteLine("ObjectFactory FactoryQueue: {0}, same object again {1}", factoryQueue.GetType().Name, ReferenceEquals(factoryQueue, ObjectFactory<IQueue<string>>.GetObject("FactoryQueue")));
            return 0;
        }
    }
}
