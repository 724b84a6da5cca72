/*
 * Checks plain model calculations: a run's trip count, distance and summary text, an address's
 * joined summary, and the world coordinates an address keeps for measuring distances.
 */
using System.Collections.Generic;
using SchAlgoLib.Model;
using Xunit;

namespace SchAlgoLib.Tests
{
    public class ModelTests
    {
        [Fact]
        public void Run_SummaryCountsTripsAndSumsDistanceBetweenStopsOnly()
        {
            var run = new Run
            {
                HasOBTViolation = true, HasCapacityViolation = true,
                Events = new List<IRunEvent>
                {
                    new RunEvent { EventType = RunEventEnum.RunEventType.PullOut, Distance = 5 },
                    new RunEvent { EventType = RunEventEnum.RunEventType.Pickup, Distance = 1.25 },
                    new RunEvent { EventType = RunEventEnum.RunEventType.Pickup, Distance = 2 },
                    new RunEvent { EventType = RunEventEnum.RunEventType.Dropoff, Distance = 3 },
                    new RunEvent { EventType = RunEventEnum.RunEventType.Dropoff, Distance = 0.5 },
                    new RunEvent { EventType = RunEventEnum.RunEventType.PullIn, Distance = 7 }
                }
            };

            // Distance sums the pickups and dropoffs only, 1.25 + 2 + 3 + 0.5 = 6.75, leaving out
            // the pull-out's 5 and the pull-in's 7. Trips count as the two pickups, and the
            // summary shows one decimal, 6.8.
            run.UpdateEstimatedDistance();
            run.UpdateSummary();

            Assert.Equal(2, run.NumTrip);
            Assert.Equal(6.75, run.EstimatedDistanceInMiles);
            Assert.Equal("2 trips, estimated distance: 6.8 miles", run.Summary);
            // Each violation flag set on the run adds its name to the list.
            Assert.Equal("OBT, Capacity", run.ViolationString);

            run.Events = null;
            // With no events the count drops to 0, but the summary keeps its earlier text.
            run.UpdateSummary();
            Assert.Equal(0, run.NumTrip);
            Assert.Equal("2 trips, estimated distance: 6.8 miles", run.Summary);
        }

        [Fact]
        public void AddressLocation_SummaryJoinsTheFilledFields()
        {
            var address = new NAddressLocation { LocationName = "Clinic", Address = "1 Main St", Address1 = "Suite 2", City = "Dover", State = "DE", Zip = "19901" };
            // Filled fields are joined with commas, and an empty one is skipped rather than
            // leaving a blank.
            Assert.Equal("Clinic, 1 Main St, Suite 2, Dover, DE, 19901", address.AddressSummary);

            address.Address1 = null;
            Assert.Equal("Clinic, 1 Main St, Dover, DE, 19901", address.AddressSummary);
            // The copy constructor keeps every field that feeds the summary.
            Assert.Equal(address.AddressSummary, new NAddressLocation(address).AddressSummary);
        }

        [Fact]
        public void AddressLocation_KeepsItsWorldPointForDistancesInMetres()
        {
            var philadelphia = new NAddressLocation { Latitude = 39.9526, Longitude = -75.1652 };
            var newYork = new NAddressLocation { Latitude = 40.7128, Longitude = -74.0060 };
            // The addresses' X and Y serve as world points for the line between the two cities.
            var line = new WorldLine(new WorldPoint(philadelphia.X, philadelphia.Y), new WorldPoint(newYork.X, newYork.Y));

            // About 130 km apart as the crow flies.
            Assert.InRange(line.DistanceInMeters(), 129000, 130500);
            // The orthogonal distance is longer than the straight line between the same points.
            Assert.True(line.OrthogonalDistanceInMeters() > line.DistanceInMeters());
            // Miles are metres divided by 1609.344, compared to nine decimals.
            Assert.Equal(line.OrthogonalDistanceInMeters() / 1609.344, line.OrthogonalDistanceInMiles(), 9);
            var point = new GeometricsBLL().ToWorld(new NLocation(40.7128, -74.0060));
            // Converting the same latitude and longitude through GeometricsBLL gives the address's
            // own X and Y.
            Assert.Equal((newYork.X, newYork.Y), (point.X, point.Y));
        }
    }
}
