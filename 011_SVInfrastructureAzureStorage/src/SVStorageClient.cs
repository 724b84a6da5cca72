/*
 * Gives one entry point for blob, queue and table access from a single connection string. Each
 * wrapper is built on first read of its property. ExecutionAndPublication makes concurrent first
 * reads run the factory once and share the result, so each storage client holds at most one
 * wrapper of each kind, along with its caches.
 */
using System;
using SVInfrastructure.Azure.Storage.Blobs;
using SVInfrastructure.Azure.Storage.Queues;
using SVInfrastructure.Azure.Storage.Tables;

namespace SVInfrastructure.Azure.Storage
{
    public class SVStorageClient
    {
        private readonly string _connectionString;

        private readonly Lazy<SVBlobClient> _blobClient;
        public SVBlobClient SVBlobClient => _blobClient.Value;

        private readonly Lazy<SVQueueClient> _queueClient;
        public SVQueueClient SVQueueClient => _queueClient.Value;

        private readonly Lazy<SVTableClient> _tableClient;
        public SVTableClient SVTableClient => _tableClient.Value;

        public SVStorageClient(string connectionString)
        {
            _connectionString = connectionString;

            // If a factory throws, Lazy keeps the exception and rethrows it on every later read.
            _blobClient = new Lazy<SVBlobClient>(() =>
            {
                return new SVBlobClient(_connectionString);
            }, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);

            _queueClient = new Lazy<SVQueueClient>(() =>
            {
                return new SVQueueClient(_connectionString);
            }, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);

            _tableClient = new Lazy<SVTableClient>(() =>
            {
                return new SVTableClient(_connectionString);
            }, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
        }
    }
}
