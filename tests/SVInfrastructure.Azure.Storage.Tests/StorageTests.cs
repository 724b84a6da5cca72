/*
 * Integration tests for the SVStorageClient wrappers against a running azurite. Each test makes
 * its own queue, container or table under a random name, so tests neither clash nor need cleanup.
 * They pin down three things: that clients are cached per name, that merely getting a client
 * creates nothing while the create calls still do, and that SVTableQuery filters and ETags behave
 * on the server as expected.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Azure;
using Azure.Data.Tables;
using SVInfrastructure.Azure.Storage.Tables;
using Xunit;

namespace SVInfrastructure.Azure.Storage.Tests
{
    public class StorageTests
    {
        /// <summary>
        /// The parameterless constructor lets the table SDK build Row objects from query and
        /// GetEntity results. Note is the one extra column.
        /// </summary>
        private class Row : SVTableEntity
        {
            public Row() { }
            public Row(string pk, string rk, string note) : base(pk, rk) { Note = note; }
            public string Note { get; set; }
        }

        [Fact]
        public async Task Queue_IsCreated_AndMessageIsSentAndReceived()
        {
            var queues = Azurite.NewClient().SVQueueClient;
            var name = Azurite.Name("q");

            var queue = queues.CreateQueue(name);
            await queue.SendMessageAsync("hello");
            var msg = (await queue.ReceiveMessageAsync()).Value;

            Assert.Equal("hello", msg.MessageText);
            // Assert.Same shows that later calls on the same name return the very client made by
            // CreateQueue.
            Assert.Same(queue, await queues.CreateQueueAsync(name));
            Assert.Same(queue, queues.GetQueueClient(name));
        }

        [Fact]
        public async Task Queue_FromGetQueueClient_IsCreatedByCreateQueue()
        {
            var queues = Azurite.NewClient().SVQueueClient;
            var name = Azurite.Name("q");
            var asyncName = Azurite.Name("q");
            // Getting the clients first puts them in the cache. The sends below succeed only if
            // CreateQueue and CreateQueueAsync still create the queues rather than return the
            // cached client as is.
            queues.GetQueueClient(name);
            queues.GetQueueClient(asyncName);

            await queues.CreateQueue(name).SendMessageAsync("hello");
            await (await queues.CreateQueueAsync(asyncName)).SendMessageAsync("hello");
        }

        [Fact]
        public async Task Container_IsCreated_AndBlobIsUploadedAndDownloaded()
        {
            var blobs = Azurite.NewClient().SVBlobClient;
            var container = Azurite.Name("c");

            var created = await blobs.CreateContainerAsync(container);
            // Addressed by container name and blob path, the upload lands in the container the
            // cached client points at, as the download through that client shows.
            await blobs.GetBlobClient(container, "dir/a.txt").UploadAsync(BinaryData.FromString("payload"));

            Assert.Same(created, blobs.GetBlobContainerClient(container));
            Assert.Equal("payload", (await created.GetBlobClient("dir/a.txt").DownloadContentAsync()).Value.Content.ToString());
        }

        [Fact]
        public async Task CreateContainer_ThatExists_Throws409_AndKeepsCachedClient()
        {
            var blobs = Azurite.NewClient().SVBlobClient;
            var container = Azurite.Name("c");
            var created = await blobs.CreateContainerAsync(container);

            // Creating the container again is not treated as success: the service's 409 comes
            // through, and the cached client stays in place.
            var ex = await Assert.ThrowsAsync<RequestFailedException>(() => blobs.CreateContainerAsync(container));

            Assert.Equal(409, ex.Status);
            Assert.Equal("ContainerAlreadyExists", ex.ErrorCode);
            Assert.Same(created, blobs.GetBlobContainerClient(container));
        }

        [Fact]
        public async Task TableQuery_FiltersRowsOnTheServer()
        {
            var table = await Azurite.NewClient().SVTableClient.GetTableClientAndCreateTableIfNotExistsAsync(Azurite.Name("t"));
            foreach (var (pk, rk) in new[] { ("1", "a"), ("1", "b"), ("2", "a"), ("3", "c") })
                await table.AddEntityAsync(new Row(pk, rk, pk + rk));

            string filter = SVTableQuery.Filter("PartitionKey eq '1'").And("RowKey eq 'b'").Or("PartitionKey eq '3'");

            // Clauses are joined in order with lower-case and/or and no parentheses. Since OData's
            // and binds tighter than or, the filter matches partition 1 row b plus all of
            // partition 3, which leaves 1b and 3c.
            Assert.Equal("PartitionKey eq '1' and RowKey eq 'b' or PartitionKey eq '3'", filter);
            var notes = table.Query<Row>(filter).Select(r => r.Note).OrderBy(n => n).ToList();
            Assert.Equal(new[] { "1b", "3c" }, notes);
        }

        [Fact]
        public async Task Table_FromGetTableClient_IsNotCreated_UntilAskedFor()
        {
            var tables = Azurite.NewClient().SVTableClient;
            var name = Azurite.Name("t");

            // GetTableClient does not create the table, so the insert fails with 404 until
            // CreateTableIfNotExistsAsync runs.
            var ex = await Assert.ThrowsAsync<RequestFailedException>(() => tables.GetTableClient(name).AddEntityAsync(new Row("p", "r", "x")));
            Assert.Equal(404, ex.Status);

            await tables.CreateTableIfNotExistsAsync(name);
            await tables.GetTableClient(name).AddEntityAsync(new Row("p", "r", "x"));
            Assert.Equal("x", tables.GetTableClient(name).GetEntity<Row>("p", "r").Value.Note);
        }

        [Fact]
        public async Task Table_FromGetTableClient_IsCreatedByGetTableClientIfNotExists()
        {
            var tables = Azurite.NewClient().SVTableClient;
            var name = Azurite.Name("t");
            tables.GetTableClient(name);

            // A client for this name was already fetched, yet GetTableClientIfNotExists still
            // creates the table; otherwise the insert would fail.
            await tables.GetTableClientIfNotExists(name).AddEntityAsync(new Row("p", "r", "x"));
        }

        [Fact]
        public async Task Entity_DefaultETag_OverwritesChangedRow_WhileStaleETagFails()
        {
            var table = Azurite.NewClient().SVTableClient.GetTableClientIfNotExists(Azurite.Name("t"));
            await table.AddEntityAsync(new Row("p", "r", "first"));
            var stale = table.GetEntity<Row>("p", "r").Value;
            // ETag.All replaces the row unconditionally and gives it a new ETag, which leaves the
            // ETag read into stale out of date.
            await table.UpdateEntityAsync(new Row("p", "r", "second"), ETag.All, TableUpdateMode.Replace);

            stale.Note = "third";
            var ex = await Assert.ThrowsAsync<RequestFailedException>(() => table.UpdateEntityAsync(stale, stale.ETag, TableUpdateMode.Replace));
            Assert.Equal(412, ex.Status);

            // A Row built in code has never been read, so its ETag is the default, and the replace
            // with it goes through and overwrites the row.
            var fresh = new Row("p", "r", "fourth");
            await table.UpdateEntityAsync(fresh, fresh.ETag, TableUpdateMode.Replace);
            Assert.Equal("fourth", table.GetEntity<Row>("p", "r").Value.Note);
        }
    }
}
