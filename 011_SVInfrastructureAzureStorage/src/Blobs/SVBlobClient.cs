/*
 * Wraps a BlobServiceClient built from a connection string and hands out container and blob
 * clients, caching each in a thread-safe dictionary so repeated lookups return the same client
 * object. Container clients are keyed by container name, and blob clients by container and blob
 * name joined with a slash. A blob lookup goes through the container cache first. Only
 * CreateContainerAsync contacts the service; the lookups build clients without checking that the
 * container or blob exists.
 */
using Azure;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SVInfrastructure.Azure.Storage.Blobs
{
    public class SVBlobClient
    {
        private readonly string _connectionString;
        private readonly BlobServiceClient _blobServiceClient;

        /// <summary>
        /// 已经缓存的BlobContainer
        /// </summary>
        private readonly ConcurrentDictionary<string, BlobContainerClient> _containerClients;

        /// <summary>
        /// 已经缓存的Blob
        /// </summary>
        private readonly ConcurrentDictionary<string, BlobClient> _blobClients;

        /// <summary>
        /// Internal; SVStorageClient creates it lazily, once per storage client.
        /// </summary>
        internal SVBlobClient(string connectionString)
        {
            _connectionString = connectionString;
            _blobServiceClient = new BlobServiceClient(connectionString);
            _containerClients = new ConcurrentDictionary<string, BlobContainerClient>();
            _blobClients = new ConcurrentDictionary<string, BlobClient>();
        }

        /// <summary>
        /// 创建Blob Container
        /// </summary>
        /// <param name="blobContainerName"></param>
        /// <param name="publicAccessType"></param>
        /// <param name="metadata"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<BlobContainerClient> CreateContainerAsync(
            string blobContainerName, 
            PublicAccessType publicAccessType = PublicAccessType.None, 
            Dictionary<string, string> metadata = null, 
            CancellationToken cancellationToken = default(CancellationToken))
        {
            //新创建的Blob Container加入到缓存
            var resp = await _blobServiceClient.CreateBlobContainerAsync(blobContainerName: blobContainerName, publicAccessType: publicAccessType, metadata: metadata, cancellationToken: cancellationToken);
            if (resp.Value != null)
            {
                // Replaces rather than only adds, so a client cached earlier by
                // GetBlobContainerClient under this name gives way to the one the create call
                // returned.
                _containerClients.AddOrUpdate(resp.Value.Name, resp.Value, (k, v) => resp.Value);
            }
            
            // The Response converts implicitly to its BlobContainerClient value.
            return resp;
        }

        /// <summary>
        /// 获得Blob Container
        /// </summary>
        /// <param name="blobContainerName"></param>
        /// <returns></returns>
        public BlobContainerClient GetBlobContainerClient(string blobContainerName)
        {
            // GetOrAdd may run the factory on two threads at once, but only one result is stored
            // and both callers get it.
            return _containerClients.GetOrAdd(blobContainerName, k =>
            {
                return _blobServiceClient.GetBlobContainerClient(blobContainerName);
            });
        }

        /// <summary>
        /// 获得Blob
        /// </summary>
        /// <param name="blobContainerName"></param>
        /// <param name="blobName"></param>
        /// <returns></returns>
        public BlobClient GetBlobClient(string blobContainerName, string blobName)
        {
            // Example: container "docs" and blob "a.txt" give the key "docs/a.txt".
            return _blobClients.GetOrAdd(blobContainerName + "/" + blobName, k =>
            {
                // Going through GetBlobContainerClient also caches the container client.
                return GetBlobContainerClient(blobContainerName).GetBlobClient(blobName);
            });
        }
    }
}
