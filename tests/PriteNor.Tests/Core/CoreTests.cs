using System;
using System.Collections.Generic;
using System.Messaging;
using PriteNor.Core;
using PriteNor.Core.Collections.Generic;
using PriteNor.Core.Pipes;
using PriteNor.Core.Serialization;
using PriteNor.Core.Utilities;
using Xunit;

namespace PriteNor.Tests.Core
{
    public class CoreTests
    {
        public class Sample
        {
            public string Name { get; set; }
            public List<int> Numbers { get; set; }
        }

        private class RuleFilter : IFilter<string>
        {
            public Func<string, bool> Rule;
            public int Runs;

            public bool DoFilter(string context)
            {
                this.Runs++;
                return this.Rule(context);
            }
        }

        private class StringPipe : PipeBase<string>
        {
        }

        public static IEnumerable<object[]> Queues()
        {
            yield return new object[] { new MemoryQueue<string>() };
            yield return new object[] { new ConcurrentMemoryQueue<string>() };
            yield return new object[] { new MsmqQueue<string>("tests-queue") };
        }

        [Theory]
        [MemberData(nameof(Queues))]
        public void QueueKeepsSendOrder(IQueue<string> queue)
        {
            queue.Clear();
            queue.Enqueue("a");
            queue.Enqueue("b");
            queue.Enqueue("c");
            Assert.Equal(3, queue.Count);
            Assert.Equal("a", queue.Peek());
            Assert.Equal(new[] { "a", "b", "c" }, new[] { queue.Dequeue(), queue.Dequeue(), queue.Dequeue() });
            Assert.Equal(0, queue.Count);
        }

        [Fact]
        public void EmptyQueues()
        {
            IQueue<string> memory = new MemoryQueue<string>();
            Assert.Throws<InvalidOperationException>(() => memory.Dequeue());
            Assert.Throws<InvalidOperationException>(() => memory.Peek());
            IQueue<int> concurrent = new ConcurrentMemoryQueue<int>();
            Assert.Equal(0, concurrent.Dequeue());
            Assert.Equal(0, concurrent.Peek());
            using (var msmq = new MsmqQueue<string>("tests-never-sent-" + Guid.NewGuid().ToString("N")))
            {
                msmq.Clear();
                Assert.Equal(0, msmq.Count);
            }
        }

        [Fact]
        public void MsmqQueueMovesToAPrefixSetLater()
        {
            var name = "tests-prefix-" + Guid.NewGuid().ToString("N");
            MessageQueue.Create(@".\private$\other\" + name).Dispose();
            using (var local = new MsmqQueue<string>(name))
            using (var moved = new MsmqQueue<string>(name) { Prefix = @".\private$\other" })
            {
                moved.Enqueue("a");
                Assert.Equal(0, local.Count);
                Assert.Equal(1, moved.Count);
            }
        }

        [Fact]
        public void ObjectFactoryCreatesFromAppSettingsAndCaches()
        {
            var queue = ObjectFactory<IQueue<string>>.GetObject("MemoryQueue");
            Assert.IsType<MemoryQueue<string>>(queue);
            Assert.Same(queue, ObjectFactory<IQueue<string>>.GetObject("MemoryQueue"));
            using (var msmq = (MsmqQueue<string>)ObjectFactory<IQueue<string>>.GetObject("MsmqQueue"))
            {
                msmq.Clear();
                Assert.Equal(0, msmq.Count);
            }
        }

        [Fact]
        public void ObjectFactoryWithFunction()
        {
            var calls = new List<string>();
            Func<string, object[], object> func = (typeName, args) => { calls.Add(typeName + args[0]); return args[0] == null ? null : typeName; };
            Assert.Equal("made", ObjectFactory<object>.GetObject("made", func, "x"));
            Assert.Equal("made", ObjectFactory<object>.GetObject("made", func, "y"));
            Assert.Null(ObjectFactory<object>.GetObject(" ", func, "x"));
            Assert.Null(ObjectFactory<object>.GetObject("nothing", func, new object[] { null }));
            Assert.Null(ObjectFactory<object>.GetObject("nothing", func, new object[] { null }));
            Assert.Equal(new[] { "madex", "nothing", "nothing" }, calls);
        }

        [Fact]
        public void AndOrFiltersThroughPipe()
        {
            var longWord = new RuleFilter { Rule = word => word.Length > 3 };
            var capital = new RuleFilter { Rule = word => char.IsUpper(word[0]) };
            var and = new StringPipe { Filter = new AndFilter<string> { Filters = { longWord, capital } } };
            var or = new StringPipe { Filter = new OrFilter<string> { Filters = { longWord, capital } } };
            Assert.True(and.Execute("Word"));
            Assert.False(and.Execute("word"));
            Assert.True(or.Execute("Abc"));
            Assert.False(or.Execute("abc"));
            Assert.Equal(4, capital.Runs);
            Assert.False(and.Execute("abc"));
            Assert.Equal(4, capital.Runs);
        }

        [Fact]
        public void AndPassesAndOrFailsWithNoFilters()
        {
            Assert.True(new StringPipe { Filter = new AndFilter<string>() }.Execute("x"));
            Assert.False(new StringPipe { Filter = new OrFilter<string>() }.Execute("x"));
        }

        [Fact]
        public void SerializersRoundTrip()
        {
            var sample = new Sample { Name = "a<b", Numbers = new List<int> { 1, 2 } };
            foreach (ISerializer serializer in new ISerializer[] { new JsonSerializer(), new XmlSerializer() })
            {
                var back = serializer.Deserialize<Sample>(serializer.Serialize(sample));
                Assert.Equal("a<b", back.Name);
                Assert.Equal(new[] { 1, 2 }, back.Numbers);
            }
        }

        [Fact]
        public void XmlSerializerBlankInputAndNullObject()
        {
            var serializer = new XmlSerializer();
            Assert.Null(serializer.Deserialize<Sample>(" "));
            Assert.Null(serializer.Serialize(null));
        }

        [Fact]
        public void CamelAndPascal()
        {
            Assert.Equal("fooBar", "FooBar".ToCamel());
            Assert.Equal("xmlparser", "XMLParser".ToCamel());
            Assert.Equal("FooBar", "fooBar".ToPascal());
            Assert.Equal("", "".ToPascal());
        }
    }
}
