/*
 * Checks the scheduler's rules on runs built with the Day fixture: seating capacity, on-board
 * time, appointment and return grace minutes, funding-source exclusivity, and the choice of
 * violation set by funding source. Most tests place events by hand and call Fill, then change a
 * rule or an event and fill again to show a flag appear or clear. The exclusivity test instead
 * hands all trips to a BatchScheduler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SchAlgoLib.Model;
using Xunit;

namespace SchAlgoLib.Tests
{
    public class SchedulerRuleTests
    {
        [Fact]
        public void Capacity_IsBreachedWhenNoSeatingLayoutHoldsTheLoad()
        {
            var day = new Day();
            var run = day.AddRun(1);
            // Pickups at 8:00, 8:10 and 8:20 all come before any dropoff, so three ambulatory
            // riders are aboard at once in a van that seats two.
            var trips = new[] { 0, 1, 2 }.Select(i => day.AddTrip(Day.At(8, 10 * i), Day.At(9), 2, i, 2, 6)).ToList();
            run.Events.InsertRange(1, trips.Select(t => t.PickupEvent).Concat(trips.Select(t => t.DropoffEvent)));

            day.Fill(run);

            Assert.True(run.HasCapacityViolation);
            // Only the third pickup, the one that overfills the van, is flagged.
            Assert.Equal(new[] { false, false, true }, trips.Select(t => t.PickupEvent.HasCapacityViolation));
            Assert.Equal("Capacity", trips[2].PickupEvent.Violation);

            // A second layout of the van: three ambulatory seats, no wheelchair.
            day.Constants.CapacityTypeDictionary["VAN"].SpaceTypeCapcities.AddRange(new[]
            {
                new NSpaceTypeCapacity { SpaceType = "AMB", Capapcity = 3, Sequence = 2 },
                new NSpaceTypeCapacity { SpaceType = "WC", Capapcity = 0, Sequence = 2 }
            });
            // With a second layout that holds all three, the load fits one layout and the breach
            // clears.
            day.Fill(run);
            Assert.False(run.HasCapacityViolation);
        }

        [Fact]
        public void OnBoardTime_IsBreachedPastTheMaximumAndAStandingBreachDoesNotBarLaterTrips()
        {
            var day = new Day();
            // The shared set applies to every funding source, so this limits all trips.
            day.VioSet.MaxOBTMinutes = 10;
            var run = day.AddRun(1);
            var t1 = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6);
            var t2 = day.AddTrip(Day.At(8, 10), Day.At(9), 2, 1, 2, 6);
            day.Put(t1, run, 1, 2);
            // t2's pickup goes at index 2 and its dropoff at 3, both inside t1's ride: pull-out,
            // t1 pickup, t2 pickup, t2 dropoff, t1 dropoff, pull-in.
            day.Put(t2, run, 2, 3);

            // t1 rides while t2 is picked up and dropped off; t2 rides alone and is not checked.
            double ride = (t1.DropoffEvent.ETA.Value - t1.PickupEvent.ETA.Value).TotalMinutes;
            Assert.True(ride > 10);
            Assert.True(run.HasOBTViolation && t1.DropoffEvent.HasOBTViolation);
            Assert.False(t2.DropoffEvent.HasOBTViolation);
            // The run total is t1's excess alone: its ride minus the 10 minutes allowed.
            Assert.Equal(ride - 10, run.OBTViolationTotalMinutes, 6);

            var later = day.AddTrip(Day.At(13), null, 2, 6, 2, 0);
            var result = new SchAlgo1().FindBestForceForRun(later.PickupEvent, later.DropoffEvent, run, false, false, day.Constants, true);
            Assert.NotNull(result);
            // Index 5 is just before the pull-in and after t1's dropoff, so the existing breach
            // does not stop the later trip being placed.
            Assert.Equal(5, result.PickupIndex);
        }

        [Fact]
        public void AppointmentGrace_AllowsAnEarlyPickupAndALateDropoffWithinTheirMinutes()
        {
            var day = new Day();
            var run = day.AddRun(1);
            var trip = day.AddTrip(Day.At(8), Day.At(8, 5), 2, 0, 2, 6);
            day.Put(trip, run, 1, 2);
            // The pickup may be 15 minutes early, so the van reaches it at 7:45 and the dropoff is
            // not late.
            Assert.Equal(Day.At(7, 45), trip.PickupEvent.ETA);
            Assert.False(run.HasApptDropoffAllowedSchLateViolation);

            // Without early pickup, 2 minutes loading and 3.18 miles at 30 mph arrive at 8:08.
            day.VioSet.ApptPickupAllowedSchEarlyMinutes = 0;
            day.Fill(run);
            Assert.Equal(Day.At(8), trip.PickupEvent.ETA);
            Assert.True(run.HasApptDropoffAllowedSchLateViolation && trip.DropoffEvent.HasSchLateViolation);
            // Lateness is measured from the 8:05 appointment, about 3 minutes given the 8:08
            // arrival.
            double late = (trip.DropoffEvent.ETA.Value - Day.At(8, 5)).TotalMinutes;
            Assert.Equal(late, run.ApptDropoffSchLateViolationTotalMinute, 6);
            Assert.StartsWith("Sch Late:", trip.DropoffEvent.Violation);

            // Five allowed late minutes now cover the 3-minute delay.
            day.VioSet.ApptDropoffAllowedSchLateMinutes = 5;
            day.Fill(run);
            Assert.False(run.HasApptDropoffAllowedSchLateViolation || trip.DropoffEvent.HasSchLateViolation);
        }

        [Fact]
        public void ReturnGrace_FlagsAReturnPickupLaterThanItsAllowedMinutes()
        {
            var day = new Day();
            var run = day.AddRun(1);
            // Both are return trips: pickup no sooner than 13:00 and no due time for the dropoff.
            var first = day.AddTrip(Day.At(13), null, 2, 6, 2, 0);
            var nearby = day.AddTrip(Day.At(13), null, 2, 1, 2, 0);
            day.Put(first, run, 1, 2);
            // nearby goes after first's dropoff, so its pickup waits for that leg but stays within
            // the 30 minutes allowed.
            day.Put(nearby, run, 3, 4);
            Assert.True(nearby.PickupEvent.ETA > Day.At(13));
            Assert.False(run.HasReturnPickupAllowedSchLateViolation);

            // About 38 miles away: at 30 mph the van cannot be there within the 30 minutes allowed.
            var farAway = day.AddTrip(Day.At(13), null, -30, -30, 2, 0);
            day.Put(farAway, run, 5, 6);
            // Lateness counts from 13:30, the end of the 30 allowed minutes.
            double late = (farAway.PickupEvent.ETA.Value - Day.At(13, 30)).TotalMinutes;
            Assert.True(late > 0);
            Assert.True(run.HasReturnPickupAllowedSchLateViolation && farAway.PickupEvent.HasSchLateViolation);
            Assert.Equal(late, run.ReturnPickupSchLateViolationTotalMinutes, 6);
            // Only the return rule is flagged, not the appointment pickup rule.
            Assert.False(run.HasApptPickupAllowedSchLateViolation);
        }

        [Fact]
        public void FundingSources_KeepTripsOffRunsExclusiveToOtherSources()
        {
            var day = new Day();
            var onlySource2 = day.AddRun(1, 0, 2);
            var open = day.AddRun(2);
            // Three funding-source-1 appointments two hours apart: 8 to 9, 10 to 11 and 12 to 13.
            var source1 = new[] { 0, 1, 2 }.Select(i => day.AddTrip(Day.At(8 + 2 * i), Day.At(9 + 2 * i), 2, i, 2, 6, fundingSourceId: 1)).ToList();
            var source2 = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6, fundingSourceId: 2);
            // Each run is filled first, so the scheduler starts from computed runs.
            foreach (var run in day.Runs) day.Fill(run);
            var toSchedule = day.Trips.Select(t => t.TripGUID).ToList();

            var scheduler = new BatchScheduler(day.Runs, day.Trips, day.Trips, 0, Day.Date, day.Constants);
            scheduler.Batch(toSchedule, false);
            SchedulerJobTests.WaitUntilDone(scheduler);

            // The list of ids handed to Batch is expected to be emptied as the trips are
            // scheduled.
            Assert.Empty(toSchedule);
            Assert.All(source1, t => Assert.Same(open, t.TripRun));
            Assert.DoesNotContain(onlySource2.Events, e => e.FundingSourceId == 1);
            Assert.NotNull(source2.TripRun);
        }

        [Fact]
        public void ViolationSet_IsTakenFromEachEventsFundingSource()
        {
            var day = new Day();
            var strict = Day.NewVioSet();
            strict.MaxOBTMinutes = 5;
            day.Constants.DictUseFundingSourceVioSet[2] = strict;
            var run = day.AddRun(1);
            var outer = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6, fundingSourceId: 2);
            var inner = day.AddTrip(Day.At(8), Day.At(9), 2, 0, 2, 6, fundingSourceId: 2);
            // inner rides entirely within outer's ride, so outer is aboard longer than inner.
            run.Events.InsertRange(1, new[] { outer.PickupEvent, inner.PickupEvent, inner.DropoffEvent, outer.DropoffEvent });

            day.Fill(run);
            // Under source 2's strict five-minute limit, outer's ride breaches.
            Assert.True(outer.DropoffEvent.HasOBTViolation);

            outer.PickupEvent.FundingSourceId = outer.DropoffEvent.FundingSourceId = 1;
            day.Fill(run);
            // Moved to source 1, outer is judged by the 60-minute set and clears. inner, still on
            // source 2, does not breach either.
            Assert.False(outer.DropoffEvent.HasOBTViolation || run.HasOBTViolation);
        }
    }
}
