using System;
using SVInfrastructure.Azure.Storage;

namespace SVInfrastructure.Azure.Storage.Tests
{
    /// <summary>
    /// Reaches the azurite started by .ci/azurite.sh; SV_STORAGE_CONNECTION_STRING overrides the
    /// development-storage default (127.0.0.1:10000-10002).
    /// </summary>
    internal static class Azurite
    {
        public static string ConnectionString =>
            Environment.GetEnvironmentVariable("SV_STORAGE_CONNECTION_STRING") ?? "UseDevelopmentStorage=true";

        public static SVStorageClient NewClient() => new SVStorageClient(ConnectionString);

        /// <summary>A fresh lower-case name, valid for tables, queues and containers.</summary>
        public static string Name(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
    }
}
