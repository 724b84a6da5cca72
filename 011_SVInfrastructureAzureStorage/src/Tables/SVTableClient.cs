using System;
using System.Threading;
using System.Threading.Tasks;
using Azure;
using Azure.Data.Tables;
using Azure.Data.Tables.Models;
using SVInfrastructure.Azure.Storage;
using System.Collections.Concurrent;

namespace SVInfrastructure.Azure.Storage.Tables
{
    /// <summary>
    /// Caches one TableClient per table name for the life of this instance; names are matched
    /// case-sensitively by the dictionary.
    /// </summary>
    public class SVTableClient
    {
        private readonly string _connectionString;
        private readonly TableServiceClient _tableServiceClient;
        public TableServiceClient ServiceClient => _tableServiceClient;
        private readonly ConcurrentDictionary<string, TableClient> _tableClients;
        private readonly ConcurrentDictionary<string, bool> _createdTables = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// 实例化SVTableClient对象
        /// </summary>
        /// <param name="connectionString"></param>
        internal SVTableClient(string connectionString)
        {
            _connectionString = connectionString;
            _tableServiceClient = new TableServiceClient(connectionString);
            //缓存的TableClient
            _tableClients = new ConcurrentDictionary<string, TableClient>();
        }

        /// <summary>
        /// 获取TableClient
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public TableClient GetTableClientIfNotExists(string tableName, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The create call runs inside a factory keyed by the created table names, so a table
            // is created at most once per name per instance. GetOrAdd may run the factory on two
            // threads at once, so the create call can still be sent twice for the same name.
            _createdTables.GetOrAdd(tableName, k =>
            {
                // If this throws, nothing is recorded and the next call tries again.
                _tableServiceClient.CreateTableIfNotExists(tableName: tableName, cancellationToken: cancellationToken);
                return true;
            });
            return _tableClients.GetOrAdd(tableName, k =>
            {
                return _tableServiceClient.GetTableClient(tableName);
            });
        }

        /// <summary>
        /// 创建表 
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<Response<TableItem>> CreateTableIfNotExistsAsync(string tableName, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await _tableServiceClient.CreateTableIfNotExistsAsync(tableName: tableName, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// 获取TableClient
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<TableClient> GetTableClientAndCreateTableIfNotExistsAsync(string tableName, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The create request is sent on every call, even when a client for this name is
            // already cached.
            await _tableServiceClient.CreateTableIfNotExistsAsync(tableName: tableName, cancellationToken: cancellationToken);
            return _tableClients.GetOrAdd(tableName, k =>
            {
                return _tableServiceClient.GetTableClient(tableName);
            });
        }

        /// <summary>
        /// 获取TableClient
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public TableClient GetTableClient(string tableName)
        {
            // No service call is made here, so the table may not exist yet.
            return _tableClients.GetOrAdd(tableName, k =>
            {
                return _tableServiceClient.GetTableClient(tableName);
            });
        }
    }
}
