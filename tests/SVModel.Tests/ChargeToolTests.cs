/*
 * Exercises how a funding source's billing items become charge lines for a trip. The Item and Trip
 * helpers build AMB items valid one year either side of Day and an AMB trip picked up at 9:00.
 * Each test either runs a whole trip through GetTripCharges or probes one step on its own:
 * distance rounding, mileage limits, quantity and charge limits, percent items and item selection.
 * Some checks touch the static rounding precision shared across calls, so they confirm it is left
 * as it was.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SchAlgoLib.Model;
using SVManager;
using SVModel;
using Xunit;

namespace SVModel.Tests
{
    public class ChargeToolTests
    {
        static readonly DateTime Day = new DateTime(2024, 3, 5);

        /// <summary>
        /// Ids are derived from the description length only to give each item a value, so
        /// descriptions of equal length, such as Base and Fuel, get the same ids.
        /// </summary>
        static FundingSourceBillingItem Item(string description, string unit, decimal rate, bool isDefault = true, string code = null)
        {
            return new FundingSourceBillingItem
            {
                FundingSourceBillingItemId = description.Length, BillingItemId = description.Length + 100, FundingSourceId = 1, SpaceType = "AMB",
                Description = description, Unit = unit, Rate = rate, IsDefault = isDefault, ProcedureCode = code,
                FromDate = Day.AddYears(-1), ToDate = Day.AddYears(1)
            };
        }

        static NSchTrip Trip(double distance, decimal? tripCharge = null)
        {
            return new NSchTrip
            {
                TripGUID = Guid.NewGuid(), ServiceDate = Day, SpaceType = "AMB", ImportDistanceDouble = distance, TripCharge = tripCharge,
                PickupEvent = new NSchEvent { ReqTime = Day.AddHours(9) }
            };
        }

        [Fact]
        public void TripChargeLinesComeFromTheFundingSourceItems()
        {
            var mileage = Item("Mileage", "MILE", 2.00M, code: "A0425");
            mileage.FreeQty = 5;
            mileage.MileageRoundingDecimalPrecision = 0;
            var items = new ObservableCollection<FundingSourceBillingItem>
            {
                Item("Base", "EACH", 25M, code: "A0100 U1 U2"), mileage, Item("Import Adjustment", "EACH", 1M, isDefault: false)
            };
            var trip = Trip(12.5, 60.00M);

            var lines = new ChargeTool(items, 2).GetTripCharges(trip, string.Empty);

            Assert.Equal(3, lines.Count);
            var baseLine = lines[0];
            // The procedure code "A0100 U1 U2" is split on spaces into the code and its two
            // modifiers.
            Assert.Equal(("A0100", "U1", "U2", 1.0, 25M), (baseLine.ProcedureCode, baseLine.Modifier, baseLine.Modifier1, baseLine.Qty, baseLine.ExtAmount));
            Assert.Equal(trip.TripGUID, baseLine.TripGUID);
            // 12.5 miles round to 13 at precision 0; 5 are free.
            Assert.Equal((8.0, 16M), (lines[1].Qty, lines[1].ExtAmount));
            // 19 is the trip charge of 60 less the base 25 and the mileage 16, charged as 19 units
            // at rate 1, so the lines sum back to 60.
            Assert.Equal(("Import Adjustment", 19M, 19.0), (lines[2].Description, lines[2].ExtAmount, lines[2].Qty));
            Assert.Equal(60M, lines.Sum(x => x.ExtAmount));
        }

        [Fact]
        public void DistanceRoundsHalfUpAtPrecisionZeroElseToEven()
        {
            // Kept so the test can show that calls with an explicit precision leave the shared
            // value unchanged.
            int shared = ChargeTool.MileagePrecision;
            // At precision 0 a half rounds up, 2.5 to 3; at precision 1 the half in 2.25 rounds to
            // the even 2.2.
            Assert.Equal(3.0, ChargeTool.DistanceRoundedUp(2.5, 0));
            Assert.Equal(2.0, ChargeTool.DistanceRoundedUp(2.49, 0));
            Assert.Equal(2.2, ChargeTool.DistanceRoundedUp(2.25, 1));
            Assert.Equal(2.4, ChargeTool.DistanceRoundedUp(2.35, 1));
            // A precision given holds for that call only.
            Assert.Equal(shared, ChargeTool.MileagePrecision);
        }

        [Fact]
        public void AnItemsOwnPrecisionDoesNotCarryToTheNextItem()
        {
            var own = Item("Base mileage", "MILE", 1M);
            own.MileageRoundingDecimalPrecision = 0;
            var items = new ObservableCollection<FundingSourceBillingItem> { own, Item("Mileage", "MILE", 2M) };

            var lines = new ChargeTool(items, 2).GetTripCharges(Trip(12.25), string.Empty);

            // The first item's precision 0 rounds 12.25 to 12 at rate 1. The second item has no
            // precision of its own, so 12.25 is kept and charged at rate 2 as 24.5.
            Assert.Equal(new[] { (12.0, 12M), (12.25, 24.5M) }, lines.Select(x => (x.Qty, x.ExtAmount)));
        }

        [Fact]
        public void MileLimitsExcludeTheMinimumAndIncludeTheMaximum()
        {
            var mile = Item("Mileage", "MILE", 1M);
            mile.MinQty = 10;
            mile.MaxQty = 20;
            // Exactly the minimum of 10 fails while 10.4 passes, and exactly the maximum of 20
            // passes while 20.5 fails.
            Assert.False(ChargeTool.PassMileQtyTest(10, mile, 0));
            Assert.True(ChargeTool.PassMileQtyTest(10.4, mile, 0));
            Assert.True(ChargeTool.PassMileQtyTest(20, mile, 0));
            Assert.False(ChargeTool.PassMileQtyTest(20.5, mile, 0));
            // An EACH item with no limits set passes even at 50.
            Assert.True(ChargeTool.PassMileQtyTest(50, Item("Base", "EACH", 1M) , 0));

            // The item's own precision rounds its limits, whatever precision was used before.
            mile.MinQty = 10.25;
            // If this precision of 0 lingered, it would round the 10.25 minimum to 10. At
            // precision 2 the minimum stays 10.25, which 10.1 does not exceed.
            ChargeTool.DistanceRoundedUp(1, 0);
            Assert.False(ChargeTool.PassMileQtyTest(10.1, mile, 2));
        }

        [Fact]
        public void QuantityAndChargeLimitsApply()
        {
            var mile = Item("Mileage", "MILE", 2M);
            mile.MinQty = 5;
            mile.MaxQty = 10;
            // Quantities outside the limits are clamped: 3 miles are charged as the minimum 5 at
            // rate 2, and 14 as the maximum 10.
            Assert.Equal((5.0, 10M), Line(mile, 3));
            Assert.Equal((10.0, 20M), Line(mile, 14));

            mile.MinQty = mile.MaxQty = null;
            mile.FreeQty = 4;
            // Free miles beyond the distance give zero rather than a negative quantity.
            Assert.Equal((0.0, 0M), Line(mile, 3));
            mile.FreeQty = null;
            mile.MinCharge = 15M;
            mile.MaxCharge = 30M;
            // Charge limits move only the amount: 3 miles at 2 is 6, raised to 15, and 40 miles at
            // 2 is 80, cut to 30, while the quantity stays the distance.
            Assert.Equal((3.0, 15M), Line(mile, 3));
            Assert.Equal((40.0, 30M), Line(mile, 40));

            var flat = Item("Base", "EACH", 7M);
            // An EACH item is one unit at its rate, whatever the distance.
            Assert.Equal((1.0, 7M), Line(flat, 40));
        }

        static (double, decimal) Line(FundingSourceBillingItem item, double miles)
        {
            var c = ChargeTool.CreateRCharge(Guid.Empty, miles, "AUTH1", item);
            return (c.Qty, c.ExtAmount);
        }

        [Fact]
        public void PercentItemsTakeAShareOfTheTripCharge()
        {
            var percent = Item("Fuel", "PERCENT", 10M);
            var charged = ChargeTool.CreateRCharge(Guid.Empty, 12, "AUTH1", percent, 80M);
            // A PERCENT item's rate is a percentage of the trip charge passed in: 10 percent of 80
            // gives one unit of 8.
            Assert.Equal((1.0, 8M), (charged.Qty, charged.ExtAmount));
            // The percent line carries no authorization number, even though one was given.
            Assert.Equal(string.Empty, charged.AuthNo);
            var uncharged = ChargeTool.CreateRCharge(Guid.Empty, 12, "AUTH1", percent);
            // Without a trip charge the percent line is zero.
            Assert.Equal((0.0, 0M), (uncharged.Qty, uncharged.ExtAmount));
        }

        [Fact]
        public void ItemsAreChosenBySpaceTypeMatchTimeWindowAndFundingSource()
        {
            var night = Item("Night", "EACH", 5M);
            night.ChargeFromTime = Day.AddHours(20);
            night.ChargeToTime = Day.AddHours(23);
            var other = Item("Wheelchair", "EACH", 3M);
            other.SpaceType = "WC";
            var items = new ObservableCollection<FundingSourceBillingItem> { Item("Base", "EACH", 25M), night, other, Item("Extra stop", "EACH", 4M, isDefault: false) };
            var tool = new ChargeTool(items, 0);
            var trip = Trip(3);

            // With no text only Base qualifies: Night is outside its 20:00 to 23:00 window at the
            // 9:00 pickup, Wheelchair wants WC, and Extra stop is not a default item.
            Assert.Equal(new[] { "Base" }, tool.GetTripCharges(trip, null).Select(x => x.Description));
            // Passing "Extra" adds the non-default item whose description matches that text.
            Assert.Equal(new[] { "Base", "Extra stop" }, tool.GetTripCharges(trip, "Extra").Select(x => x.Description));

            trip.PickupEvent.ReqTime = Day.AddHours(21);
            Assert.Equal(new[] { "Base", "Night" }, tool.GetTripCharges(trip, null).Select(x => x.Description));
            trip.WillCallStatus = 1;
            // With WillCallStatus 1 the time-window item is dropped, even at 21:00.
            Assert.Equal(new[] { "Base" }, tool.GetTripCharges(trip, null).Select(x => x.Description));

            var byFundingSource = new System.Collections.Generic.Dictionary<int, ObservableCollection<FundingSourceBillingItem>> { { 1, items } };
            // GetTripCharges1 takes the items from the map by funding source. Source 1 gives Base
            // alone, and source 2, absent from the map, gives nothing.
            Assert.Single(tool.GetTripCharges1(trip, null, 1, byFundingSource));
            Assert.Empty(tool.GetTripCharges1(trip, null, 2, byFundingSource));
        }
    }
}
