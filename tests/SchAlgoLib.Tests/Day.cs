/*
 * Fixture that the scheduler tests use to build a day step by step. The constructor sets up the
 * constants, AddRun and AddTrip create runs and trips and record them in Runs and Trips, and Put
 * places a trip's two events on a run. Fill recomputes a run through the scheduler, and tests call
 * it after changing a run's events or the constants, before reading ETAs or violation flags.
 */
using System;
using System.Collections.Generic;
using SchAlgoLib;
using SchAlgoLib.Model;

namespace SchAlgoLib.Tests
{
    /// <summary>
    /// Builds a service day as the scheduler wants it on good input: space types "AMB" and "WC",
    /// capacity type "VAN" (2 AMB, 1 WC), 30 mph all day, one violation set under key 0 and
    /// funding sources 1 and 2, runs from 6:00 to 18:00 with a pull-out and a pull-in. Places are
    /// given in hundredths of a degree from the garage at 40.00 N, 75.00 W.
    /// </summary>
    public class Day
    {
        public static readonly DateTime Date = new DateTime(2024, 5, 1);
        public const double GarageLat = 40.0, GarageLon = -75.0;

        public SchAlgoConstants Constants;
        /// <summary>
        /// One violation set object is registered under keys 0, 1 and 2, so changing it changes the
        /// rules for all three funding sources at once.
        /// </summary>
        public NViolationSet VioSet;
        public List<IRun> Runs = new List<IRun>();
        public List<ITrip> Trips = new List<ITrip>();
        /// <summary>
        /// Incremented for each event, so every pickup and dropoff made by this day gets its own
        /// service id.
        /// </summary>
        private int _serviceId = 1;

        public Day()
        {
            var amb = new NSpaceType { SpaceType = "AMB", LoadTime = TimeSpan.FromMinutes(2), UnloadTime = TimeSpan.FromMinutes(2) };
            var wc = new NSpaceType { SpaceType = "WC", LoadTime = TimeSpan.FromMinutes(5), UnloadTime = TimeSpan.FromMinutes(5) };
            VioSet = NewVioSet();
            // The single speed band covers distances 0 to 1000, with times on 1 January 1900
            // spanning 0:00 to 23:59:59. Both VAN capacity entries share Sequence 1 and so form
            // one seating layout; tests add Sequence 2 entries as an alternative layout.
            Constants = new SchAlgoConstants
            {
                SpaceTypes = new List<NSpaceType> { amb, wc },
                SpaceTypeDict = new Dictionary<string, NSpaceType> { { "AMB", amb }, { "WC", wc } },
                SpeedList = new List<Speed> { new Speed { FromDistance = 0, ToDistance = 1000, FromTime = new DateTime(1900, 1, 1), ToTime = new DateTime(1900, 1, 1, 23, 59, 59), SpeedMPH = 30 } },
                CapacityTypeDictionary = new Dictionary<string, NCapcityType>
                {
                    { "VAN", new NCapcityType { CapacityType = "VAN", SpaceTypeCapcities = new List<NSpaceTypeCapacity> {
                        new NSpaceTypeCapacity { SpaceType = "AMB", Capapcity = 2, Sequence = 1 },
                        new NSpaceTypeCapacity { SpaceType = "WC", Capapcity = 1, Sequence = 1 } } } }
                },
                DictUseFundingSourceVioSet = new Dictionary<int, NViolationSet> { { 0, VioSet }, { 1, VioSet }, { 2, VioSet } }
            };
        }

        public static NViolationSet NewVioSet()
        {
            return new NViolationSet
            {
                Type = NViolationSet.SetType.Batch, MaxEventsPerRun = 40, MaxDistancePerRun = 500, MaxOBTMinutes = 60,
                ApptPickupAllowedSchEarlyMinutes = 15, ApptPickupAllowedSchLateMinutes = 15, ApptDropoffAllowedSchLateMinutes = 0,
                ReturnPickupAllowedSchEarlyMinutes = 0, ReturnPickupAllowedSchLateMinutes = 30,
                ApptPickupAllowWaitMinutes = 15, ApptDropoffAllowWaitMinutes = 15, ReturnPickupAllowWaitMinutes = 15
            };
        }

        /// <summary>
        /// Offsets are hundredths of a degree, so Place(2, 6) is 0.02 degrees north and 0.06
        /// degrees east of the garage.
        /// </summary>
        public static NAddressLocation Place(double north, double east)
        {
            return new NAddressLocation { Latitude = GarageLat + north / 100, Longitude = GarageLon + east / 100 };
        }

        /// <summary>
        /// Times are offsets from midnight of Date, so At(8, 10) is 8:10 on Date.
        /// </summary>
        public static DateTime At(int hour, int minute = 0)
        {
            return Date.AddHours(hour).AddMinutes(minute);
        }

        /// <summary>
        /// Each run starts and ends at the garage, with only a pull-out at index 0 and a pull-in at
        /// index 1, so trip events go between them. Giving no exclusive funding sources leaves the
        /// list empty.
        /// </summary>
        public Run AddRun(int runId, int employeeId = 0, params int[] exclusiveToFundingSources)
        {
            var run = new Run
            {
                RunId = runId, RunName = "R" + runId, EmployeeId = employeeId, VehicleId = runId, CapacityType = "VAN",
                FromDateTime = At(6), ToDateTime = At(18), GarageAddressLocation = Place(0, 0), ToGarageAddressLocation = Place(0, 0),
                ExclusiveToFundingSourceIds = new List<int>(exclusiveToFundingSources),
                Events = new List<IRunEvent>
                {
                    new RunEvent { EventType = RunEventEnum.RunEventType.PullOut, EventLocation = Place(0, 0), RunId = runId, AdditionalPassengerString = "" },
                    new RunEvent { EventType = RunEventEnum.RunEventType.PullIn, EventLocation = Place(0, 0), RunId = runId, AdditionalPassengerString = "", NoLaterThan = At(18) }
                }
            };
            Runs.Add(run);
            return run;
        }

        /// <summary>
        /// An appointment trip: picked up at pickupTime from (puN, puE), due at apptTime at
        /// (doN, doE). A return trip has no due time; its pickup may not be before pickupTime.
        /// </summary>
        public Trip AddTrip(DateTime pickupTime, DateTime? apptTime, double puN, double puE, double doN, double doE,
                            string spaceType = "AMB", int fundingSourceId = 1, int customerId = 0, string addlPassengers = "")
        {
            // An appointment time makes an appointment trip whose dropoff must be no later than
            // that time. Without one, the trip is a return: its events are typed Subsequent and
            // its dropoff has no bound.
            var tripType = apptTime.HasValue ? RunEventEnum.RunEventTripType.Appointment : RunEventEnum.RunEventTripType.Subsequent;
            var guid = Guid.NewGuid();
            var trip = new Trip
            {
                ServiceDate = Date, TripGUID = guid, CustomerId = customerId, CustomerName = "C" + customerId,
                TheTripType = apptTime.HasValue ? RunEventEnum.TripType.Appointment : RunEventEnum.TripType.Return,
                PickupEvent = new RunEvent
                {
                    EventType = RunEventEnum.RunEventType.Pickup, TripType = tripType, TripGUID = guid, ServiceId = _serviceId++,
                    SpaceType = spaceType, AdditionalPassengerString = addlPassengers, FundingSourceId = fundingSourceId,
                    ReqTime = pickupTime, NoSoonerThan = pickupTime, EventLocation = Place(puN, puE)
                },
                DropoffEvent = new RunEvent
                {
                    EventType = RunEventEnum.RunEventType.Dropoff, TripType = tripType, TripGUID = guid, ServiceId = _serviceId++,
                    SpaceType = spaceType, AdditionalPassengerString = addlPassengers, FundingSourceId = fundingSourceId,
                    NoLaterThan = apptTime, EventLocation = Place(doN, doE)
                }
            };
            Trips.Add(trip);
            return trip;
        }

        /// <summary>
        /// Puts the trip's events on the run in the given positions and recalculates the run.
        /// </summary>
        public void Put(Trip trip, IRun run, int pickupIndex, int dropoffIndex)
        {
            // The pickup goes in first, so dropoffIndex counts positions after that insertion.
            // Put(t, run, 1, 2) on a fresh run gives pull-out, pickup, dropoff, pull-in.
            run.Events.Insert(pickupIndex, trip.PickupEvent);
            run.Events.Insert(dropoffIndex, trip.DropoffEvent);
            trip.TripRun = run;
            // Both events take the id of the run they were inserted into.
            trip.PickupEvent.RunId = trip.DropoffEvent.RunId = run.RunId;
            Fill(run);
        }

        public void Fill(IRun run)
        {
            // Recomputes the run from its current events and Constants; tests read ETAs and
            // violation flags off the run afterwards.
            new SchAlgo1().PublicFillInRunInfo(run, false, Constants, Date);
        }
    }
}
