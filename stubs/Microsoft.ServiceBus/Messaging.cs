// Stand-in for the Service Bus client: messages, topic and subscription clients, filters, of the in-process broker.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.ServiceBus.Messaging
{
    public class MessagingEntityAlreadyExistsException : Exception
    {
        internal MessagingEntityAlreadyExistsException(string message) : base(message) { }
    }

    public class BrokeredMessage
    {
        public BrokeredMessage()
        {
            Properties = new Dictionary<string, object>();
            // A message with no TimeToLive set never expires here. In Service Bus, an unset
            // TimeToLive takes the topic's default message time to live.
            TimeToLive = TimeSpan.MaxValue;
        }

        public IDictionary<string, object> Properties { get; private set; }
        public string CorrelationId { get; set; }
        public TimeSpan TimeToLive { get; set; }
        internal DateTime EnqueuedTimeUtc { get; set; }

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
    }

    public class SubscriptionDescription
    {
        public SubscriptionDescription(string topicPath, string subscriptionName)
        {
            TopicPath = topicPath;
            Name = subscriptionName;
            AutoDeleteOnIdle = TimeSpan.MaxValue;
        }

        /// <summary>
        /// TopicPath and Name are internal here, while Service Bus's SubscriptionDescription makes
        /// them public.
        /// </summary>
        internal string TopicPath { get; private set; }
        internal string Name { get; private set; }
        /// <summary>A topic that every message this subscription takes is handed on to.</summary>
        public string ForwardTo { get; set; }
        /// <summary>
        /// AutoDeleteOnIdle is stored but never acted on, so an idle subscription is never removed
        /// here. Service Bus deletes a subscription once it has been idle that long.
        /// </summary>
        public TimeSpan AutoDeleteOnIdle { get; set; }
    }

    /// <summary>Passes the messages whose CorrelationId equals the filter's.</summary>
    public class CorrelationFilter
    {
        public string CorrelationId { get; set; }

        internal bool Match(BrokeredMessage message)
        {
            return string.Equals(CorrelationId, message.CorrelationId, StringComparison.Ordinal);
        }
    }

    public class TopicClient
    {
        private readonly Broker.Namespace _ns;
        private readonly string _path;
        private bool _closed;

        private TopicClient(Broker.Namespace ns, string path)
        {
            _ns = ns;
            _path = path;
        }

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
            Broker.Topic topic = _ns.FindTopic(_path);
            if (topic == null)
            {
                throw new InvalidOperationException("The topic '" + _path + "' does not exist.");
            }
            message.EnqueuedTimeUtc = DateTime.UtcNow;
            topic.Publish(message);
        }

        public void Close()
        {
            _closed = true;
        }
    }

    public class SubscriptionClient
    {
        private readonly Broker.Namespace _ns;
        private readonly string _topicPath;
        private readonly string _name;
        private Broker.Subscription _pumped;

        private SubscriptionClient(Broker.Namespace ns, string topicPath, string name)
        {
            _ns = ns;
            _topicPath = topicPath;
            _name = name;
        }

        public static SubscriptionClient CreateFromConnectionString(string connectionString, string topicPath, string name)
        {
            return new SubscriptionClient(Broker.GetNamespace(connectionString), topicPath, name);
        }

        /// <summary>Hands each message of the subscription, one at a time and in order, to the callback.</summary>
        public void OnMessageAsync(Func<BrokeredMessage, Task> callback)
        {
            Broker.Topic topic = _ns.FindTopic(_topicPath);
            Broker.Subscription sub = topic == null ? null : topic.FindSubscription(_name);
            if (sub == null)
            {
                throw new InvalidOperationException("The subscription '" + _name + "' does not exist.");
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
