/*
 * Exercises the batch scheduler and the SchAlgo1 routines on small days of runs and trips built in
 * memory. The batch tests build a BatchScheduler, start one of its entry points with a list of
 * trip ids, and poll StatusMessage through WaitUntilDone before checking where each trip landed
 * and what is left in the list. The SchAlgo1 tests call ranking, forcing, run filling, travel
 * time, event moves and seat counting directly. They check positions, distances, ETAs, loads and
 * sequences against numbers traced by hand. TripIdsOn turns a run's pickups into an ordered id
 * list so assertions can compare both membership and order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using SchAlgoLib.Model;
using Xunit;

namespace SchAlgoLib.Tests
{
    public class SchedulerJobTests
    {
        /// <summary>
        /// Polls every 10 ms until the scheduler reports "Done!" or 60 seconds pass, then asserts
        /// the status. A scheduler that never finishes fails the test with the last status it
        /// showed instead of hanging the test run.
        /// </summary>
        internal static void WaitUntilDone(BatchScheduler scheduler)
        {
            var clock = Stopwatch.StartNew();
            while (scheduler.StatusMessage != "Done!" && clock.Elapsed < TimeSpan.FromSeconds(60))
                Thread.Sleep(10);
            Assert.Equal("Done!", scheduler.StatusMessage);
        }

        /// <summary>
        /// Keeps only pickup events, so each trip appears once, in the order the run visits them;
        /// tests use that order to see where a trip was inserted.
        /// </summary>
        private static List<Guid> TripIdsOn(IRun run)
        {
            return run.Events.Where(e => e.EventType == RunEventEnum.RunEventType.Pickup).Select(e => e.TripGUID).ToList();
        }

        [Fact]
        public void Batch_PlacesTheDaysTripsOnRunsOnItsThreadAndEndsDone()
        {
            var day = new Day();
            var r1 = day.AddRun(1);
            var r2 = day.AddRun(2);
            // AddTrip's four numbers place the pickup and dropoff in hundredths of a degree north
            // and east of the garage, as the distances traced in the PublicFillInRunInfo test
            // show. These two 8:00 riders are 0.01 degrees apart and share a destination; the
            // wheelchair trip mirrors them south and west; the two 13:00 trips are returns with no
            // appointment.
            day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6);
            day.AddTrip(Day.At(8, 10), Day.At(9), 2, 1, 2, 6);
            day.AddTrip(Day.At(8), Day.At(9), -3, 0, -3, -6, "WC");
            day.AddTrip(Day.At(13), null, 2, 6, 2, 0);
            day.AddTrip(Day.At(13, 5), null, 2, 6, 2, 1);
            foreach (var run in day.Runs) day.Fill(run);
            var toSchedule = day.Trips.Select(t => t.TripGUID).ToList();

            // The first trip list is the work set and the second is every trip of the day; the
            // return-trip test below passes only the returns first.
            var scheduler = new BatchScheduler(day.Runs, day.Trips, day.Trips, 0, Day.Date, day.Constants);
            scheduler.Batch(toSchedule, false);
            WaitUntilDone(scheduler);

            // Batch consumes the caller's list: each id it places is removed, and the Force tests
            // read what remains to see which trips were not placed.
            Assert.Empty(toSchedule);
            Assert.Equal(0, scheduler.NumRemainingToSchedule);
            foreach (var trip in day.Trips)
            {
                // Both sides of the link are checked: the run's events hold the trip, and the trip
                // and its pickup event name that same run.
                Assert.Contains(trip.TripGUID, TripIdsOn(trip.TripRun));
                Assert.Equal(trip.TripRun.RunId, trip.PickupEvent.RunId);
            }
            // Five trips over two runs means none was left out and none was counted twice.
            Assert.Equal(5, r1.NumTrip + r2.NumTrip);
            Assert.All(day.Runs, r => Assert.Equal(string.Empty, r.ViolationString));
            // Only the prefix is checked, since the distance figure depends on the route the
            // scheduler chose.
            Assert.StartsWith(r1.NumTrip + " trips, estimated distance: ", r1.Summary);
        }

        [Fact]
        public void Batch_LeavesCancelledRunsEmpty()
        {
            var day = new Day();
            var cancelled = day.AddRun(1);
            // Apart from IsCanceled the two runs are built alike, so the flag alone must keep the
            // scheduler off run 1.
            cancelled.IsCanceled = true;
            var open = day.AddRun(2);
            day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6);
            day.AddTrip(Day.At(13), null, 2, 6, 2, 0);
            foreach (var run in day.Runs) day.Fill(run);
            var toSchedule = day.Trips.Select(t => t.TripGUID).ToList();

            var scheduler = new BatchScheduler(day.Runs, day.Trips, day.Trips, 0, Day.Date, day.Constants);
            scheduler.Batch(toSchedule, false);
            WaitUntilDone(scheduler);

            Assert.Empty(TripIdsOn(cancelled));
            Assert.All(day.Trips, t => Assert.Same(open, t.TripRun));
        }

        [Fact]
        public void Batch_PlacesTripsWithoutAnExtraPassengerString()
        {
            var day = new Day();
            var run = day.AddRun(1);
            // A null extra-passenger string must not stop seat counting; the seat-count test at
            // the end shows the "TYPE|count;..." form such a string otherwise takes.
            var trip = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6, addlPassengers: null);
            day.Fill(run);
            var toSchedule = new List<Guid> { trip.TripGUID };

            var scheduler = new BatchScheduler(day.Runs, day.Trips, day.Trips, 0, Day.Date, day.Constants);
            scheduler.Batch(toSchedule, false);
            WaitUntilDone(scheduler);

            Assert.Same(run, trip.TripRun);
        }

        [Fact]
        public void Batch_ASecondBatchKeepsTheTripsAlreadyOnRunsAndPlacesTheNewOne()
        {
            var day = new Day();
            var run = day.AddRun(1);
            var first = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6);
            // Put places the morning trip at positions 1 and 2, right after the pull-out, so the
            // batch starts from a run that already carries work and only the new id is in the work
            // set.
            day.Put(first, run, 1, 2);
            var added = day.AddTrip(Day.At(13), null, 2, 6, 2, 0);
            var toSchedule = new List<Guid> { added.TripGUID };

            var scheduler = new BatchScheduler(day.Runs, day.Trips, day.Trips, 0, Day.Date, day.Constants);
            scheduler.Batch(toSchedule, false);
            WaitUntilDone(scheduler);

            // The morning trip stays first and the 13:00 return follows it, so the batch left the
            // existing events in place.
            Assert.Equal(new List<Guid> { first.TripGUID, added.TripGUID }, TripIdsOn(run));
            Assert.Same(run, added.TripRun);
        }

        [Fact]
        public void ForceReturnsToApptRuns_PutsEachReturnOnTheRunOfItsAppointmentTrip()
        {
            var day = new Day();
            var r1 = day.AddRun(1);
            var r2 = day.AddRun(2);
            // Customer 8's appointment trip is on run 1 and customer 7's on run 2, mirrored
            // through the garage, so distance alone does not point the return toward either run.
            day.Put(day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6, customerId: 8), r1, 1, 2);
            day.Put(day.AddTrip(Day.At(8), Day.At(9), -2, 0, -2, -6, customerId: 7), r2, 1, 2);
            var return7 = day.AddTrip(Day.At(13), null, 2, 6, 2, 0, customerId: 7);
            var return9 = day.AddTrip(Day.At(13), null, 2, 6, 2, 0, customerId: 9);
            var returns = new List<ITrip> { return7, return9 };
            var toSchedule = returns.Select(t => t.TripGUID).ToList();

            // Only the returns form the work set; the appointment trips are reached through the
            // all-trips list passed second.
            var scheduler = new BatchScheduler(day.Runs, returns, day.Trips, 0, Day.Date, day.Constants);
            scheduler.ForceReturnsToApptRuns(toSchedule);
            WaitUntilDone(scheduler);

            // Run 1 is as near, but only run 2 carries customer 7's appointment; customer 9 has none.
            Assert.Same(r2, return7.TripRun);
            Assert.Contains(return7.TripGUID, TripIdsOn(r2));
            // With no appointment trip to follow, customer 9's return stays unplaced and its id
            // remains in the list for a later pass.
            Assert.Null(return9.TripRun);
            Assert.Equal(new List<Guid> { return9.TripGUID }, toSchedule);
        }

        [Fact]
        public void ForceToDefaultDrivers_PutsTripsOnTheirDriversRunsAndLeavesTheRest()
        {
            var day = new Day();
            var r1 = day.AddRun(1, employeeId: 11);
            var r2 = day.AddRun(2, employeeId: 12);
            // Each trip's DefaultDriverId is matched against the runs' employee ids; driver 13 has
            // no run.
            var forDriver12 = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6);
            var forDriver11 = day.AddTrip(Day.At(10), Day.At(11), 2, 0, 2, 6);
            var forDriver13 = day.AddTrip(Day.At(12), Day.At(13), 2, 0, 2, 6);
            forDriver12.DefaultDriverId = 12;
            forDriver11.DefaultDriverId = 11;
            forDriver13.DefaultDriverId = 13;
            foreach (var run in day.Runs) day.Fill(run);
            var toSchedule = day.Trips.Select(t => t.TripGUID).ToList();

            var scheduler = new BatchScheduler(day.Runs, day.Trips, day.Trips, 0, Day.Date, day.Constants);
            scheduler.ForceToDefaultDrivers(toSchedule);
            WaitUntilDone(scheduler);

            // The trips are placed by driver, not by time: the 10:00 trip goes to run 1 and the
            // 8:00 trip to run 2.
            Assert.Equal(new List<Guid> { forDriver11.TripGUID }, TripIdsOn(r1));
            Assert.Equal(new List<Guid> { forDriver12.TripGUID }, TripIdsOn(r2));
            Assert.Equal(new List<Guid> { forDriver13.TripGUID }, toSchedule);
        }

        [Fact]
        public void FindBestSolution_RanksRunsByAddedDistanceAndSkipsFullRuns()
        {
            var day = new Day();
            var near = day.AddRun(1);
            var empty = day.AddRun(2);
            day.Put(day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6), near, 1, 2);
            day.Fill(empty);
            // The new rider boards 0.01 degrees east of the near run's 8:00 pickup and shares its
            // destination.
            var trip = day.AddTrip(Day.At(8, 10), Day.At(9), 2, 1, 2, 6);
            var algo = new SchAlgo1();

            var ranked = algo.FindBestSolution(day.Runs, trip.PickupEvent, trip.DropoffEvent, null, false, false, day.Constants, true, false);

            // Candidates come back sorted by added distance, smallest first.
            Assert.Equal(new[] { near, empty }, ranked.Select(f => f.Run));
            // On run 1 the new rider rides along the same street to the same door: no added miles.
            Assert.Equal(0, ranked[0].DistanceDifference.Value, 2);
            // On the empty run 4.56 is 1.91 miles from the garage to the pickup (1.38 north plus
            // 0.53 east) plus 2.65 to the dropoff. The drive back is left out, as in
            // EstimatedDistanceInMiles in the fill test.
            Assert.Equal(4.56, ranked[1].DistanceDifference.Value, 2);

            // A new run already holds a pull-out and a pull-in. With the cap at 4 events the empty
            // run reaches exactly 4 after the insert, while the near run would reach 6 and is
            // dropped.
            day.VioSet.MaxEventsPerRun = 4;
            ranked = algo.FindBestSolution(day.Runs, trip.PickupEvent, trip.DropoffEvent, null, false, false, day.Constants, true, false);
            Assert.Equal(new IRun[] { empty }, ranked.Select(f => f.Run));
        }

        [Fact]
        public void FindBestForceForRun_PicksThePositionAddingLeastDistance()
        {
            var day = new Day();
            var run = day.AddRun(1);
            day.Put(day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6), run, 1, 2);
            day.Put(day.AddTrip(Day.At(13), null, 2, 6, 2, 0), run, 3, 4);
            var trip = day.AddTrip(Day.At(8, 10), Day.At(9), 2, 1, 2, 6);

            // Only a single run is tried, and the method returns the best pickup and dropoff
            // indexes for it without changing the run.
            var result = new SchAlgo1().FindBestForceForRun(trip.PickupEvent, trip.DropoffEvent, run, false, false, day.Constants, true);

            // After the 8:00 pickup, before its dropoff: [pull-out, pu1, new pu, new do, do1, ...].
            Assert.Equal(2, result.PickupIndex);
            Assert.Equal(3, result.DropoffIndex);
            // The route before is 1.38 to the first pickup plus 3.18 east to the shared door;
            // after, 1.38 + 0.53 + 2.65 + 0 gives the same 4.56.
            Assert.Equal(0, result.DistanceDifference.Value, 2);
            Assert.False(result.HasCapacityViolation || result.HasOBTViolation || result.HasApptDropoffAllowedSchLateViolation);
            Assert.Equal(6, run.Events.Count); // the run itself is left as it was
        }

        [Fact]
        public void FindBestForceForRun_SameDayGivesTheDistanceOfThePositionItReturns()
        {
            var day = new Day();
            var run = day.AddRun(1);
            day.Put(day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6), run, 1, 2);
            day.Put(day.AddTrip(Day.At(13), null, 2, 6, 2, 0), run, 3, 4);
            // The pull-out and the morning trip are done; the van waits near the garage.
            foreach (var e in run.Events.Take(3)) e.ArriveDateTime = e.PerformDateTime = Day.At(9);
            run.LastPing = new NGPSPing { DateTime = Day.At(10), Latitude = Day.GarageLat + 0.01, Longitude = Day.GarageLon };
            var trip = day.AddTrip(Day.At(13, 10), null, 2, 6, 2, 1);

            // The true fourth argument is the only call difference from the previous test.
            var result = new SchAlgo1().FindBestForceForRun(trip.PickupEvent, trip.DropoffEvent, run, true, false, day.Constants, true);

            Assert.Equal(Day.GarageLat, run.Events[0].EventLocation.Latitude); // the pull-out stays at the garage
            // Applying the returned indexes with Put must give a run total equal to the predicted
            // one, so the prediction must come from the route the indexes describe.
            day.Put(trip, run, result.PickupIndex, result.DropoffIndex);
            Assert.Equal(run.TotalEstimatedDistanceInMiles, result.TotalDistanceAfterForce.Value, 2);
        }

        [Fact]
        public void FindBestForceForRun_RejectsARunWithNoSeatOfTheTripsTypeWhileFindBestForceForRun1ReportsIt()
        {
            var day = new Day();
            // SEDAN offers three ambulatory seats and no wheelchair seat.
            day.Constants.CapacityTypeDictionary.Add("SEDAN", new NCapcityType
            {
                CapacityType = "SEDAN",
                SpaceTypeCapcities = new List<NSpaceTypeCapacity>
                {
                    new NSpaceTypeCapacity { SpaceType = "AMB", Capapcity = 3, Sequence = 1 },
                    new NSpaceTypeCapacity { SpaceType = "WC", Capapcity = 0, Sequence = 1 }
                }
            });
            var sedan = day.AddRun(1);
            sedan.CapacityType = "SEDAN";
            day.Put(day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6), sedan, 1, 2);
            var wheelchair = day.AddTrip(Day.At(10), Day.At(11), 2, 0, 2, 6, "WC");
            var algo = new SchAlgo1();

            // FindBestForceForRun refuses the run outright, while FindBestForceForRun1 still
            // returns a placement on it that carries a capacity-violation flag.
            Assert.Null(algo.FindBestForceForRun(wheelchair.PickupEvent, wheelchair.DropoffEvent, sedan, false, false, day.Constants, true));
            var forced = algo.FindBestForceForRun1(wheelchair.PickupEvent, wheelchair.DropoffEvent, sedan, false, false, day.Constants, true);
            Assert.True(forced.HasCapacityViolation);
            Assert.Same(sedan, forced.Run);
        }

        [Fact]
        public void PublicFillInRunInfo_SetsEtasDistancesLoadAndSequence()
        {
            var day = new Day();
            var run = day.AddRun(1);
            var t1 = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6);
            var t2 = day.AddTrip(Day.At(8, 10), Day.At(9), 2, 1, 2, 6);
            // The events are inserted by hand in the order pickup 1, pickup 2, dropoff 2, dropoff
            // 1, so only PublicFillInRunInfo computes their figures.
            run.Events.InsertRange(1, new[] { t1.PickupEvent, t2.PickupEvent, t2.DropoffEvent, t1.DropoffEvent });

            new SchAlgo1().PublicFillInRunInfo(run, false, day.Constants, Day.Date);

            var inner = run.Events.Skip(1).Take(4).ToList();
            // 0.02 degrees north is 1.38 miles; 0.01 and 0.05 degrees east at 40 N are 0.53 and 2.65.
            Assert.Equal(new[] { 1.38, 0.53, 2.65, 0.0 }, inner.Select(e => Math.Round(e.Distance, 2)));
            // OnBoard is the load after each event: two riders board, then two leave.
            Assert.Equal(new[] { 1, 2, 1, 0 }, inner.Select(e => e.OnBoard));
            Assert.Equal(new[] { 1, 2, 3, 4 }, inner.Select(e => e.EventSequence));
            // The first pickup may be 15 minutes early; 1.38 miles at 30 mph is 2.8 minutes.
            Assert.Equal(Day.At(7, 45), t1.PickupEvent.ETA);
            Assert.Equal(2.77, t1.PickupEvent.TravelTime.TotalMinutes, 2);
            // The pull-out ETA is set back from 7:45 by the travel time to the first pickup, so
            // the van leaves just in time.
            Assert.Equal(Day.At(7, 45) - t1.PickupEvent.TravelTime, run.Events[0].ETA);
            // 0.53 miles at 30 mph adds about 1.06 minutes after 7:45, so the van arrives near
            // 7:48.8. It is held until 7:55, 15 minutes before the 8:10 pickup.
            Assert.Equal(Day.At(7, 55), t2.PickupEvent.ETA);
            Assert.True(t2.DropoffEvent.ETA > t2.PickupEvent.ETA && t1.DropoffEvent.ETA > t2.DropoffEvent.ETA);
            // The pull-in leg counts in the total only, as the van is back before the run ends.
            Assert.Equal(4.56, run.EstimatedDistanceInMiles, 2);
            // 9.12 adds the 4.56-mile pull-in leg: 1.38 south and 3.18 west back to the garage.
            Assert.Equal(9.12, run.TotalEstimatedDistanceInMiles, 2);
            Assert.False(run.HasCapacityViolation || run.HasOBTViolation || run.HasApptDropoffAllowedSchLateViolation);
        }

        [Fact]
        public void FillInRunInfo_ListsTripsMissingFromTheSeatCountsAsCorrupt()
        {
            var day = new Day();
            var run = day.AddRun(1);
            var counted = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6);
            var missing = day.AddTrip(Day.At(10), Day.At(11), 2, 0, 2, 6);
            run.Events.InsertRange(1, new[] { counted.PickupEvent, counted.DropoffEvent, missing.PickupEvent, missing.DropoffEvent });
            var algo = new SchAlgo1();
            // The seat dictionary holds only the first trip, so the second trip's events have no
            // seat count.
            var seats = new Dictionary<Guid, Dictionary<ISpaceType, int>> { { counted.TripGUID, algo.CreateSpaceCountDict(counted.PickupEvent, day.Constants) } };

            algo.FillInRunInfo(run, seats, false, out List<Guid> corrupt, day.Constants);

            // The missing trip is listed once for each of its two events.
            Assert.Equal(new List<Guid> { missing.TripGUID, missing.TripGUID }, corrupt);
            Assert.NotNull(counted.DropoffEvent.ETA);
            // Events of a trip without seat counts get no ETA, while the counted trip's events
            // still do.
            Assert.Null(missing.PickupEvent.ETA);
        }

        [Fact]
        public void TravelTime_UsesTheSpeedForTheTimeOfDayAndDistanceElse55Mph()
        {
            var day = new Day();
            // Both entries cover 0 to 10 miles. The 15 mph entry covers 7:00 to 9:00 and the 30
            // mph entry the whole day, so at 8:00 both match and the test expects 15.
            day.Constants.SpeedList = new List<Speed>
            {
                new Speed { FromDistance = 0, ToDistance = 10, FromTime = new DateTime(1900, 1, 1, 7, 0, 0), ToTime = new DateTime(1900, 1, 1, 9, 0, 0), SpeedMPH = 15 },
                new Speed { FromDistance = 0, ToDistance = 10, FromTime = new DateTime(1900, 1, 1), ToTime = new DateTime(1900, 1, 1, 23, 59, 59), SpeedMPH = 30 }
            };
            var geo = new GeometricsBLL();
            var algo = new SchAlgo1();
            // 0.05 degrees north is about 3.45 miles, inside the 10-mile ranges; 0.3 degrees is
            // about 20.7 miles, beyond them.
            var shortLine = new WorldLine(geo.ToWorld(40, -75), geo.ToWorld(40.05, -75));
            var longLine = new WorldLine(geo.ToWorld(40, -75), geo.ToWorld(40.3, -75));
            double shortMiles = shortLine.OrthogonalDistanceInMiles(), longMiles = longLine.OrthogonalDistanceInMiles();

            // The date does not matter, only the clock time.
            Assert.Equal(shortMiles / 15 * 60, algo.TravelTime(shortLine, new DateTime(2030, 2, 3, 8, 0, 0), day.Constants).TotalMinutes, 3);
            Assert.Equal(shortMiles / 30 * 60, algo.TravelTime(shortLine, Day.At(12), day.Constants).TotalMinutes, 3);
            // At 20.7 miles no entry's distance range matches even inside the 7:00 to 9:00 window,
            // so travel falls back to 55 mph.
            Assert.Equal(longMiles / 55 * 60, algo.TravelTime(longLine, Day.At(8), day.Constants).TotalMinutes, 3);
        }

        [Fact]
        public void MoveEvent_MovesOneEventShiftsTheOthersAndRecalculates()
        {
            var day = new Day();
            var run = day.AddRun(1);
            var t1 = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6);
            var t2 = day.AddTrip(Day.At(8, 10), Day.At(9), 2, 1, 2, 6);
            day.Put(t1, run, 1, 2);
            day.Put(t2, run, 3, 4);
            // After the two Puts each trip is carried alone: the load goes 1, 0, 1, 0.
            Assert.Equal(new[] { 1, 0, 1, 0 }, run.Events.Skip(1).Take(4).Select(e => e.OnBoard));

            // The event at index 3 (the second pickup) moves to index 2, and the first dropoff
            // shifts down one.
            new SchAlgo1().MoveEvent(run, 3, 2, day.Constants);

            Assert.Equal(new[] { t1.PickupEvent, t2.PickupEvent, t1.DropoffEvent, t2.DropoffEvent }, run.Events.Skip(1).Take(4));
            Assert.Equal(new[] { 1, 2, 3, 4 }, run.Events.Skip(1).Take(4).Select(e => e.EventSequence));
            // Loads and sequence numbers are recomputed after the move, and the pull-in stays
            // last.
            Assert.Equal(new[] { 1, 2, 1, 0 }, run.Events.Skip(1).Take(4).Select(e => e.OnBoard));
            Assert.Equal(RunEventEnum.RunEventType.PullIn, run.Events.Last().EventType);

            // Moving later: the event takes the target's place and the target moves up one.
            new SchAlgo1().MoveEvent(run, 2, 3, day.Constants);

            // Moving index 2 to 3 undoes the first move and restores the original order and
            // numbering.
            Assert.Equal(new[] { t1.PickupEvent, t1.DropoffEvent, t2.PickupEvent, t2.DropoffEvent }, run.Events.Skip(1).Take(4));
            Assert.Equal(new[] { 1, 2, 3, 4 }, run.Events.Skip(1).Take(4).Select(e => e.EventSequence));
        }

        [Fact]
        public void SeatCounts_PerSpaceTypeFromTheRiderAndExtraPassengers()
        {
            var day = new Day();
            var amb = day.Constants.SpaceTypeDict["AMB"];
            var wc = day.Constants.SpaceTypeDict["WC"];
            // The rider's own seat is AMB, so "WC|2;AMB|1" gives 1 + 1 = 2 AMB and 2 WC.
            var trip = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6, addlPassengers: "WC|2;AMB|1");

            var counts = new SchAlgo1().CreateSpaceCountDict(trip.PickupEvent, day.Constants);
            Assert.Equal(2, counts[amb]);
            Assert.Equal(2, counts[wc]);

            // The batch counts the seats each extra-passenger entry gives, as above.
            trip.SpaceCountList = new List<ISpaceTypeCount> { new NSpaceTypeCount { SpaceType = wc, Count = 2 } };
            var onRun = day.AddTrip(Day.At(10), Day.At(11), 2, 0, 2, 6, addlPassengers: "WC|2;AMB|1");
            day.Put(onRun, day.AddRun(1), 1, 2);
            // The seat counts are read right after construction, with no batch started.
            var scheduler = new BatchScheduler(day.Runs, new List<ITrip> { trip }, day.Trips, 0, Day.Date, day.Constants);
            // With a SpaceCountList set, the trip to schedule counts AMB 1, the rider's seat
            // alone, plus the list's 2 WC; the string's AMB entry is not added. The trip on the
            // run has no list and still counts 2 and 2.
            Assert.Equal(1, scheduler.SpaceTypeCountDict[trip.TripGUID][amb]);
            Assert.Equal(2, scheduler.SpaceTypeCountDict[trip.TripGUID][wc]);
            Assert.Equal(2, scheduler.SpaceTypeCountDict[onRun.TripGUID][amb]);
            Assert.Equal(2, scheduler.SpaceTypeCountDict[onRun.TripGUID][wc]);
        }
    }
}
