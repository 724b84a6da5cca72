// Stand-in for the Service Bus client: messages, topic and subscription clients, filters, of the in-process broker.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.ServiceBus.Messaging
{
    public class MessagingException : Exception
    {
        public MessagingException(string message) : base(message) { }
    }

    public class MessagingEntityAlreadyExistsException : MessagingException
    {
        public MessagingEntityAlreadyExistsException(string message) : base(message) { }
    }

    public class MessagingEntityNotFoundException : MessagingException
    {
        public MessagingEntityNotFoundException(string message) : base(message) { }
    }

    public class BrokeredMessage
    {
        public BrokeredMessage()
        {
            Properties = new Dictionary<string, object>();
            MessageId = Guid.NewGuid().ToString("N");
            TimeToLive = TimeSpan.MaxValue;
        }

        public IDictionary<string, object> Properties { get; private set; }
        public string CorrelationId { get; set; }
        public string MessageId { get; set; }
        public TimeSpan TimeToLive { get; set; }
        public DateTime EnqueuedTimeUtc { get; internal set; }

        internal Broker.Subscription Owner { get; set; }

        internal bool IsExpired(DateTime utcNow)
        {
            return TimeToLive != TimeSpan.MaxValue && utcNow - EnqueuedTimeUtc > TimeToLive;
        }

        internal BrokeredMessage CopyFor(Broker.Subscription owner)
        {
            BrokeredMessage copy = new BrokeredMessage
            {
                CorrelationId = CorrelationId,
                MessageId = MessageId,
                TimeToLive = TimeToLive,
                EnqueuedTimeUtc = EnqueuedTimeUtc,
                Owner = owner
            };
            foreach (KeyValuePair<string, object> p in Properties)
            {
                copy.Properties.Add(p.Key, p.Value);
            }
            return copy;
        }

        /// <summary>Settles the message: its subscription forgets it.</summary>
        public Task CompleteAsync()
        {
            if (Owner != null)
            {
                Owner.Complete(this);
            }
            return Task.CompletedTask;
        }

        public void Complete()
        {
            CompleteAsync().Wait();
        }
    }

    public class SubscriptionDescription
    {
        public SubscriptionDescription(string topicPath, string subscriptionName)
        {
            TopicPath = topicPath;
            Name = subscriptionName;
            AutoDeleteOnIdle = TimeSpan.MaxValue;
        }

        public string TopicPath { get; private set; }
        public string Name { get; private set; }
        /// <summary>A topic that every message this subscription takes is handed on to.</summary>
        public string ForwardTo { get; set; }
        public TimeSpan AutoDeleteOnIdle { get; set; }
    }

    public abstract class Filter
    {
        public abstract bool Match(BrokeredMessage message);
    }

    public class TrueFilter : Filter
    {
        public override bool Match(BrokeredMessage message)
        {
            return true;
        }
    }

    /// <summary>Passes the messages whose CorrelationId equals the filter's.</summary>
    public class CorrelationFilter : Filter
    {
        public CorrelationFilter() { }

        public CorrelationFilter(string correlationId)
        {
            CorrelationId = correlationId;
        }

        public string CorrelationId { get; set; }

        public override bool Match(BrokeredMessage message)
        {
            return string.Equals(CorrelationId, message.CorrelationId, StringComparison.Ordinal);
        }
    }

    public class TopicClient
    {
        private readonly Broker.Namespace _ns;
        private bool _closed;

        private TopicClient(Broker.Namespace ns, string path)
        {
            _ns = ns;
            Path = path;
        }

        public string Path { get; private set; }

        public static TopicClient CreateFromConnectionString(string connectionString, string path)
        {
            return new TopicClient(Broker.GetNamespace(connectionString), path);
        }

        public void Send(BrokeredMessage message)
        {
            if (_closed)
            {
                throw new ObjectDisposedException("TopicClient");
            }
            Broker.Topic topic = _ns.FindTopic(Path);
            if (topic == null)
            {
                throw new MessagingEntityNotFoundException("The topic '" + Path + "' does not exist.");
            }
            message.EnqueuedTimeUtc = DateTime.UtcNow;
            topic.Publish(message);
        }

        public Task SendAsync(BrokeredMessage message)
        {
            return Task.Run(() => Send(message));
        }

        public void Close()
        {
            _closed = true;
        }
    }

    public class SubscriptionClient
    {
        private readonly Broker.Namespace _ns;
        private Broker.Subscription _pumped;

        private SubscriptionClient(Broker.Namespace ns, string topicPath, string name)
        {
            _ns = ns;
            TopicPath = topicPath;
            Name = name;
        }

        public string TopicPath { get; private set; }
        public string Name { get; private set; }

        public static SubscriptionClient CreateFromConnectionString(string connectionString, string topicPath, string name)
        {
            return new SubscriptionClient(Broker.GetNamespace(connectionString), topicPath, name);
        }

        /// <summary>Hands each message of the subscription, one at a time and in order, to the callback.</summary>
        public void OnMessageAsync(Func<BrokeredMessage, Task> callback)
        {
            Broker.Topic topic = _ns.FindTopic(TopicPath);
            Broker.Subscription sub = topic == null ? null : topic.FindSubscription(Name);
            if (sub == null)
            {
                throw new MessagingEntityNotFoundException("The subscription '" + Name + "' does not exist.");
            }
            _pumped = sub;
            sub.StartPump(callback);
        }

        public void Close()
        {
            if (_pumped != null)
            {
                _pumped.StopPump();
                _pumped = null;
            }
        }
    }
}
