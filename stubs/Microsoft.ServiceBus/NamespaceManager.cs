// Stand-in for the Service Bus client: an in-process replacement of its namespace, topics and subscriptions.
using System;
using Microsoft.ServiceBus.Messaging;

namespace Microsoft.ServiceBus
{
    public enum ConnectivityMode
    {
        Https
    }

    public class ConnectivitySettings
    {
        public ConnectivityMode Mode { get; set; }
    }

    public static class ServiceBusEnvironment
    {
        private static readonly ConnectivitySettings _systemConnectivity = new ConnectivitySettings();

        /// <summary>How clients would reach a remote namespace; the in-process broker needs no transport.</summary>
        public static ConnectivitySettings SystemConnectivity { get { return _systemConnectivity; } }
    }

    /// <summary>Creates and removes the topics and subscriptions of one namespace (named by its connection string's Endpoint).</summary>
    public class NamespaceManager
    {
        private readonly Broker.Namespace _ns;

        private NamespaceManager(Broker.Namespace ns)
        {
            _ns = ns;
        }

        public static NamespaceManager CreateFromConnectionString(string connectionString)
        {
            return new NamespaceManager(Broker.GetNamespace(connectionString));
        }

        public bool TopicExists(string path)
        {
            return _ns.FindTopic(path) != null;
        }

        public void CreateTopic(string path)
        {
            if (!_ns.TryAddTopic(path))
            {
                throw new MessagingEntityAlreadyExistsException("The topic '" + path + "' already exists.");
            }
        }

        public bool SubscriptionExists(string topicPath, string name)
        {
            Broker.Topic topic = _ns.FindTopic(topicPath);
            return topic != null && topic.FindSubscription(name) != null;
        }

        public SubscriptionDescription CreateSubscription(SubscriptionDescription description)
        {
            return CreateSubscription(description, null);
        }

        /// <summary>A subscription takes the messages its filter passes; with no filter, every message.</summary>
        public SubscriptionDescription CreateSubscription(SubscriptionDescription description, CorrelationFilter filter)
        {
            Broker.Topic topic = _ns.FindTopic(description.TopicPath);
            if (topic == null)
            {
                throw new InvalidOperationException("The topic '" + description.TopicPath + "' does not exist.");
            }
            if (!topic.TryAddSubscription(description, filter))
            {
                throw new MessagingEntityAlreadyExistsException("The subscription '" + description.Name + "' already exists.");
            }
            return description;
        }

        public void DeleteSubscription(string topicPath, string name)
        {
            Broker.Topic topic = _ns.FindTopic(topicPath);
            if (topic == null || !topic.RemoveSubscription(name))
            {
                throw new InvalidOperationException("The subscription '" + name + "' does not exist.");
            }
        }
    }
}
