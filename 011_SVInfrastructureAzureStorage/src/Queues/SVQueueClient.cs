using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Azure;
using Azure.Storage.Queues;
using System.Collections.Concurrent;

namespace SVInfrastructure.Azure.Storage.Queues
{
    /// <summary>
    /// Caches one QueueClient per queue name for the life of this instance.
    /// </summary>
    public class SVQueueClient
    {
        private readonly string _connectionString;
        private readonly QueueServiceClient _queueServiceClient;
        public QueueServiceClient ServiceClient => _queueServiceClient;
        private readonly ConcurrentDictionary<string, QueueClient> _queueClients;

        internal SVQueueClient(string connectionString)
        {
            _connectionString = connectionString;

            _queueServiceClient = new QueueServiceClient(connectionString);
            _queueClients = new ConcurrentDictionary<string, QueueClient>();
        }

        /// <summary>
        /// 创建队列
        /// </summary>
        /// <param name="queueName">队列名</param>
        /// <param name="metadata">可选的元数据</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public QueueClient CreateQueue(string queueName, IDictionary<string, string> metadata = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            QueueClient cachedClient;
            // A cached name only gets a create-if-missing call, so metadata passed on a later call
            // is not applied to a queue that already exists.
            if (_queueClients.TryGetValue(queueName, out cachedClient))
            {
                cachedClient.CreateIfNotExists(metadata, cancellationToken);
                return cachedClient;
            }

            // The result is cached under the name reported by the returned client, not the name
            // passed in. The cache check above only finds it again when the two are equal.
            var resp = _queueServiceClient.CreateQueue(queueName, metadata, cancellationToken);
            if (resp.Value != null)
            {
                // AddOrUpdate lets a later create replace a client another thread cached for the
                // same name.
                _queueClients.AddOrUpdate(resp.Value.Name, resp.Value, (k, v) => resp.Value);
            }

            // Converts implicitly from Response<QueueClient> to the client.
            return resp;
        }

        /// <summary>
        /// 创建队列
        /// </summary>
        /// <param name="queueName">队列名</param>
        /// <param name="metadata">可选的元数据</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<QueueClient> CreateQueueAsync(
            string queueName, 
            IDictionary<string, string> metadata = null, 
            CancellationToken cancellationToken = default(CancellationToken))
        {
            QueueClient cachedClient;
            // Same cache rule as CreateQueue: a cached name gets a create-if-missing call and
            // then returns the cached client.
            if (_queueClients.TryGetValue(queueName, out cachedClient))
            {
                await cachedClient.CreateIfNotExistsAsync(metadata, cancellationToken);
                return cachedClient;
            }

            var resp = await _queueServiceClient.CreateQueueAsync(queueName, metadata, cancellationToken);
            if (resp.Value != null)
            {
                _queueClients.AddOrUpdate(resp.Value.Name, resp.Value, (k, v) => resp.Value);
            }

            return resp;
        }

        /// <summary>
        /// 获得队列
        /// </summary>
        /// <param name="queueName">队列名</param>
        /// <returns></returns>
        public QueueClient GetQueueClient(string queueName)
        {
            // Gives a client without creating the queue; this entry is then returned by
            // CreateQueue, which still creates the queue if it is missing.
            return _queueClients.GetOrAdd(queueName, k =>
            {
                return _queueServiceClient.GetQueueClient(queueName);
            });
        }
    }
}
