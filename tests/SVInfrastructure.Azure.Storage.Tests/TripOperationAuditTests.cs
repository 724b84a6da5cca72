/*
 * Adds one trip operation audit to a freshly named table and asks for the table twice, so the
 * second request must return the existing table. It then reads the entity back and compares its
 * fields.
 */
using System;
using SVModel;
using Xunit;

namespace SVInfrastructure.Azure.Storage.Tests
{
    public class TripOperationAuditTests
    {
        [Fact]
        public void Table_IsCreatedWhenMissing_AndAuditRowIsWrittenAndReadBack()
        {
            var tables = Azurite.NewClient().SVTableClient;
            var name = Azurite.Name("audit");
            var trip = Guid.NewGuid();

            var table = tables.GetTableClientIfNotExists(name);
            table.AddEntity(new TripOperationAudit(trip, 42, EnumTripOperationType.Cancel, EnumTripOperationStatus.Failure, "ann", "timeout", "run 7"));
            // The partition key "42" and the row key of the trip id string show that the audit's
            // number and trip id become its table keys.
            var row = tables.GetTableClientIfNotExists(name).GetEntity<TripOperationAudit>("42", trip.ToString()).Value;

            Assert.Equal(EnumTripOperationType.Cancel, row.TripOperationType);
            Assert.Equal(EnumTripOperationStatus.Failure, row.TripOperationStatus);
            Assert.Equal(new[] { "ann", "timeout", "run 7" }, new[] { row.UserName, row.ErrorMessage, row.Details });
        }
    }
}
