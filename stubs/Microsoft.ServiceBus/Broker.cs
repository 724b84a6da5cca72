// Stand-in for the Service Bus client: the in-process broker behind it. Namespaces are keyed by the
// connection string's Endpoint; a topic copies each message to every subscription whose filter passes it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.ServiceBus.Messaging
{
    internal static class Broker
    {
        private static readonly Dictionary<string, Namespace> _namespaces = new Dictionary<string, Namespace>(StringComparer.OrdinalIgnoreCase);

        internal static Namespace GetNamespace(string connectionString)
        {
            // Only the Endpoint part of the connection string is read. SharedAccessKeyName and
            // SharedAccessKey are never checked, whereas Service Bus rejects a connection whose
            // key does not match.
            string endpoint = (connectionString ?? string.Empty).Split(';')
                .Select(p => p.Trim())
                .Where(p => p.StartsWith("Endpoint=", StringComparison.OrdinalIgnoreCase))
                .Select(p => p.Substring("Endpoint=".Length))
                .FirstOrDefault() ?? string.Empty;
            lock (_namespaces)
            {
                Namespace ns;
                if (!_namespaces.TryGetValue(endpoint, out ns))
                {
                    ns = new Namespace();
                    _namespaces.Add(endpoint, ns);
                }
                return ns;
            }
        }

        internal class Namespace
        {
            private readonly Dictionary<string, Topic> _topics = new Dictionary<string, Topic>(StringComparer.OrdinalIgnoreCase);

            internal Topic FindTopic(string path)
            {
                lock (_topics)
                {
                    Topic t;
                    return _topics.TryGetValue(path, out t) ? t : null;
                }
            }

            internal bool TryAddTopic(string path)
            {
                lock (_topics)
                {
                    if (_topics.ContainsKey(path))
                    {
                        return false;
                    }
                    _topics.Add(path, new Topic(this, path));
                    return true;
                }
            }
        }

        internal class Topic
        {
            private readonly Namespace _ns;
            private readonly List<Subscription> _subscriptions = new List<Subscription>();

            internal Topic(Namespace ns, string path)
            {
                _ns = ns;
                Path = path;
            }

            internal string Path { get; private set; }

            internal Subscription FindSubscription(string name)
            {
                lock (_subscriptions)
                {
                    return _subscriptions.FirstOrDefault(s => string.Equals(s.Description.Name, name, StringComparison.OrdinalIgnoreCase));
                }
            }

            internal bool TryAddSubscription(SubscriptionDescription description, CorrelationFilter filter)
            {
                lock (_subscriptions)
                {
                    if (_subscriptions.Any(s => string.Equals(s.Description.Name, description.Name, StringComparison.OrdinalIgnoreCase)))
                    {
                        return false;
                    }
                    _subscriptions.Add(new Subscription(description, filter));
                    return true;
                }
            }

            internal bool RemoveSubscription(string name)
            {
                Subscription sub = FindSubscription(name);
                if (sub == null)
                {
                    return false;
                }
                sub.StopPump();
                lock (_subscriptions)
                {
                    _subscriptions.Remove(sub);
                }
                return true;
            }

            internal void Publish(BrokeredMessage message)
            {
                List<Subscription> subs;
                lock (_subscriptions)
                {
                    subs = _subscriptions.ToList();
                }
                foreach (Subscription sub in subs.Where(s => s.Filter == null || s.Filter.Match(message)))
                {
                    if (!string.IsNullOrEmpty(sub.Description.ForwardTo))
                    {
                        Topic target = _ns.FindTopic(sub.Description.ForwardTo);
                        if (target != null && target != this)
                        {
                            target.Publish(message);
                        }
                    }
                    else
                    {
                        sub.Enqueue(message.CopyFor(sub));
                    }
                }
            }
        }

        internal class Subscription
        {
            private readonly Queue<BrokeredMessage> _queue = new Queue<BrokeredMessage>();
            private Func<BrokeredMessage, Task> _callback;
            private bool _pumping;

            internal Subscription(SubscriptionDescription description, CorrelationFilter filter)
            {
                Description = description;
                Filter = filter;
            }

            internal SubscriptionDescription Description { get; private set; }
            internal CorrelationFilter Filter { get; private set; }

            internal void Enqueue(BrokeredMessage message)
            {
                lock (_queue)
                {
                    _queue.Enqueue(message);
                }
                Pump();
            }

            internal void Complete(BrokeredMessage message)
            {
                // Completing only drops the owner link. A message leaves the queue as soon as it
                // is handed to the callback, so one that is never completed is not delivered
                // again. Service Bus's peek-lock mode, by contrast, redelivers such a message when
                // its lock expires.
                message.Owner = null;
            }

            internal void StartPump(Func<BrokeredMessage, Task> callback)
            {
                lock (_queue)
                {
                    _callback = callback;
                }
                Pump();
            }

            internal void StopPump()
            {
                lock (_queue)
                {
                    _callback = null;
                }
            }

            /// <summary>Runs the callback on the queued messages one after another, off the caller's thread.</summary>
            private void Pump()
            {
                lock (_queue)
                {
                    if (_pumping || _callback == null || _queue.Count == 0)
                    {
                        return;
                    }
                    _pumping = true;
                }
                Task.Run(async () =>
                {
                    while (true)
                    {
                        BrokeredMessage next;
                        Func<BrokeredMessage, Task> callback;
                        lock (_queue)
                        {
                            if (_callback == null || _queue.Count == 0)
                            {
                                _pumping = false;
                                return;
                            }
                            next = _queue.Dequeue();
                            callback = _callback;
                        }
                        if (next.IsExpired(DateTime.UtcNow))
                        {
                            continue;
                        }
                        // The message was dequeued before the call, so after a throw it is not
                        // offered again. Service Bus redelivers an abandoned message until its
                        // maximum delivery count is reached, and then dead-letters it.
                        try
                        {
                            await callback(next).ConfigureAwait(false);
                        }
                        catch
                        {
                            // a failing handler leaves the message unsettled, as an abandoned one
                        }
                    }
                });
            }
        }
    }
}
