/*
 * Checks model helpers that turn values into text and back: broker space type descriptions,
 * pending merge actions that carry a JSON payload, document keys for schedule days and runs, and
 * the CSV rows of KPI and unperformed-run reports. The constructor fixes the invariant culture, so
 * the expected dates and decimals do not depend on the machine.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using SVModel;
using SVModel.API.SpaceTypeMappings;
using SVModel.API.SpaceTypeMappings.Logisticare;
using SVModel.API.SpaceTypeMappings.MTM;
using SVModel.Documents;
using SVModel.KPI;
using SVModel.PendingAction.LogisticareActions;
using Xunit;

namespace SVModel.Tests
{
    public class ModelJobTests
    {
        public ModelJobTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void BrokerSpaceTypesMapToAndFromDescriptions()
        {
            Assert.Equal(LogisticareSpaceType.W, EnumUtility.GetEnumFromDescription<LogisticareSpaceType>("Wheelchair (W)"));
            Assert.Equal(MtmSpaceType.WheelChair, EnumUtility.GetEnumFromDescription<MtmSpaceType>("Wheel Chair"));
            Assert.Equal("Stretcher (S)", EnumUtility.GetEnumDescription(LogisticareSpaceType.S));
            Assert.Equal("MTM", EnumUtility.GetEnumDescription(SourceTypeMapping.MTM));
            // Description lookup is case-sensitive, so a description that differs only in case
            // throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => EnumUtility.GetEnumFromDescription<LogisticareSpaceType>("wheelchair (w)"));

            var items = EnumUtility.ToList<LogisticareSpaceType>();
            // Only A, W and S count toward the space type calculation; BS is listed but left out.
            Assert.Equal(new[] { "A", "W", "S" }, items.Where(x => x.IncludeInSpaceTypeCalculation).Select(x => x.Name));
            Assert.Equal("Bariatric Stretcher (BS)", items.Single(x => x.Name == "BS").Description);
        }

        [Fact]
        public void PendingMergeActionCarriesItsPayload()
        {
            var action = new ModivcareDriverMergeAction();
            // The arguments give id 5, action "Merge", state "UnMerged" and, last, the JSON
            // payload.
            action.FromSource(5, 1, "Modivcare", "Merge", new DateTime(2024, 3, 5), DateTime.MinValue, "UnMerged", "{\"Name\":\"Ann Lee\",\"Id\":42}");

            var payload = action.GetPayload<NameIdPair>();
            Assert.Equal(("Ann Lee", 42), (payload.Name, payload.Id));
            Assert.Equal(("Merge", "UnMerged", 5), (action.GetAction(), action.GetState(), action.Id));

            action.SetPayload(new NameIdPair { Name = "Bo", Id = 7 });
            Assert.Equal(7, action.GetPayload<NameIdPair>().Id);

            var empty = new LogisticareApiVehicleMergeAction();
            // An empty payload string reads back as a null payload.
            empty.FromSource(1, 1, null, null, DateTime.MinValue, DateTime.MinValue, "Merged", string.Empty);
            Assert.Null(empty.GetPayload<NameIdPair>());
            // The state must match exactly, so a lower-case "merged" is rejected with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => empty.FromSource(1, 1, null, null, DateTime.MinValue, DateTime.MinValue, "merged", null));
        }

        [Fact]
        public void ScheduleAndRunDocumentKeys()
        {
            // The day key keeps only the date, formatted month-day-year, so the 23:59 time does
            // not appear.
            Assert.Equal("schday-12:03-05-2024", ScheduleId.Create(12, new DateTime(2024, 3, 5, 23, 59, 0)).Id);
            Assert.Equal("schdayrun:7", RunId.Create(7).Id);
        }

        [Fact]
        public void KpiAndUnperformedRunCsvRows()
        {
            var kpi = new KPIByDay
            {
                ServiceDate = new DateTime(2024, 3, 5), NumTrip = 10, NumPerformedTrip = 8, NumUnPerformedTrip = 2, NumAdvanceCancel = 1, NumDriverCancel = 1,
                NumUnscheduledTrip = 0, TripRevenue = 100.255M, RunRevenue = null, TotalRevenue = 12.5M, RevenuePerTotalMile = 2M, RevenuePerCapacitatedMile = 3.333M,
                TotalMiles = 12.5, CapacitatedMiles = 10, EmptyMiles = 2.5,
                KPIFundingSource = new List<KPIRevenue> { new KPIRevenue(), new KPIRevenue() }, KPISpaceType = new List<KPIRevenue> { new KPIRevenue() }
            };
            // Revenues are rounded to two places, 100.255 to 100.26 and 3.333 to 3.33. A null
            // revenue leaves an empty field, and the miles show two decimals.
            Assert.Equal("\"03/05/2024\",10,8,2,1,1,0,100.26,,12.5,2,3.33,12.50,10.00,2.50,2,1,0,0,0\r\n", kpi.ToExcelRow());

            var revenue = new KPIRevenue { Title = "Van \"7\"", NumTrip = 3, RunRevenue = 4M, TotalHours = 1.5M };
            // Quotes inside the title are doubled, and unset values come out as zeros or empty
            // fields.
            Assert.Equal("\"Van \"\"7\"\"\",3,0,0,0,0,0,0,4,0,0,0,0.00,0.00,0.00,1.5,,,,0\r\n", revenue.ToExcelRow());

            var run = new UnperformedRun
            {
                WorkDate = new DateTime(2024, 3, 5), RunName = "Run 5", DriverName = "Lee, Ann", LoginVersion = "3.1", NumLogin = 2,
                TotalTrips = 9, UnperformedTrips = 1, WasPullOut = true, WasPullIn = false
            };
            Assert.Equal(9, UnperformedRun.ReportHeader().Split(',').Length);
            // Every field of the run row is quoted, numbers and booleans too, so the comma in
            // "Lee, Ann" stays inside one field.
            Assert.Equal("\"03/05/2024\",\"Run 5\",\"Lee, Ann\",\"3.1\",\"2\",\"9\",\"1\",\"True\",\"False\"", run.ReportRow());
        }

        [Fact]
        public void CsvFieldsDoubleEmbeddedQuotesAndDropLineBreaks()
        {
            // The carriage return and line feed are removed, leaving the space, and the embedded
            // quote is doubled.
            Assert.Equal("\"a\"\"b c\"", new KPIByDay().FormatCSVField("a\"b\r\n c"));
            // Null becomes an empty quoted field.
            Assert.Equal("\"\"", new KPIByDay().FormatCSVField(null));
        }
    }
}
