/*
 * Base for table entities that supplies the four ITableEntity properties. ETag defaults to
 * ETag.All, which matches any version, so writes that use it are unconditional.
 */
using System;
using Azure;
using Azure.Data.Tables;

namespace SVInfrastructure.Azure.Storage.Tables
{
    public abstract class SVTableEntity : ITableEntity
    {
        public string PartitionKey { get; set; }

        public string RowKey { get; set; }

        public DateTimeOffset? Timestamp { get; set; } = DateTime.UtcNow;

        public ETag ETag { get; set; } = ETag.All;

        public SVTableEntity(string partitionKey, string rowKey)
        {
            PartitionKey = partitionKey;
            RowKey = rowKey;
        }

        public SVTableEntity()
        { }
    }
}
