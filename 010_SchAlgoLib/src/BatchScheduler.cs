/*
 * Places unscheduled trips onto vehicle runs on a background thread, editing each run's event list
 * and each trip's TripRun and event RunIds in place. The constructor records which trips already
 * sit on runs (frozen) and how many seats of each space type every trip needs. Batch,
 * ForceReturnsToApptRuns and ForceToDefaultDrivers each store the caller's trip list and start a
 * thread, and callers poll the status properties until StatusMessage reads "Done!". The full pass
 * forces groups of trips that share a spot and time onto one run. It then sweeps the day in
 * two-hour windows, letting every run greedily insert trips in parallel and settling trips claimed
 * by several runs. Trips still left are then placed one at a time. After each insert or removal,
 * SchAlgo1.FillInRunInfo is called on the run before its violation flags are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SchAlgoLib.Model;
using System.Threading;


namespace SchAlgoLib
{
    /// <summary>
    /// The start methods return as soon as their thread is started, while that thread keeps
    /// changing the runs, the trips and _tripsToSchedule. Progress is visible only through
    /// StatusMessage, StatusMessage1, StatusMessage2 and NumRemainingToSchedule.
    /// </summary>
    public class BatchScheduler
    {
        SchAlgoConstants _schAlgoConstants;
        /// <summary>
        /// Stored by the constructor only.
        /// </summary>
        DateTime _forDate; 
        /// <summary>
        /// The three status strings are written by the worker thread as it moves through its stages
        /// and are read by whoever polls the public properties.
        /// </summary>
        private string _statusMessage = string.Empty;
        private string _statusMessage1 = string.Empty;
        private string _statusMessage2 = string.Empty;
        /// <summary>
        /// RunId written into both events of a trip that ends up on no run.
        /// </summary>
        protected int _unscheduledRunId;
        protected List<IRun> _runList;
        /// <summary>
        /// Trips are looked up by TripGUID with Single throughout, so each GUID must occur exactly
        /// once here or the lookup throws.
        /// </summary>
        protected List<ITrip> _allTripList;
        /// <summary>
        /// Only BatchThreadForce reads this list, searching it for a customer's appointment trip
        /// that already has a run.
        /// </summary>
        protected List<ITrip> _allOriginalTripList;
        /// <summary>
        /// Holds the caller's list by reference, which the worker threads shrink as trips are
        /// placed and grow again when the cleanup step pulls trips back off runs.
        /// </summary>
        protected List<Guid> _tripsToSchedule;
        /// <summary>
        /// Trips whose pickups were on any run at construction, plus groups placed by
        /// ForceDistinct. Violation-based cleanup never removes them, and a late violation on one
        /// of them blocks any new insertion on that run.
        /// </summary>
        protected List<Guid> _frozenTrips = new List<Guid>();
        /// <summary>
        /// Seats needed per space type, keyed by trip GUID, handed to every FillInRunInfo call.
        /// BatchThreadFullPass replaces the whole dictionary at its start.
        /// </summary>
        private Dictionary<Guid, Dictionary<ISpaceType, int>> _spaceTypeCountDict;
        /// <summary>
        /// Maps each non-canceled RunId to the GUIDs of trips whose pickup funding source that run
        /// accepts.
        /// </summary>
        private Dictionary<int, List<Guid>> _validRunPerTripDict;
        /// <summary>
        /// When set, the full pass runs twice, first with every violation set capped at
        /// _maxEventsPerRun and then with the original caps restored.
        /// </summary>
        private bool _attemptLoadBallance;
        private int _maxEventsPerRun;
        public string StatusMessage { get { return _statusMessage; } set { _statusMessage = value; } }
        public string StatusMessage1 { get { return _statusMessage1; } set { _statusMessage1 = value; } }
        public string StatusMessage2 { get { return _statusMessage2; } set { _statusMessage2 = value; } }
        /// <summary>
        /// Reads 0 until a start method has supplied a list.
        /// </summary>
        public int NumRemainingToSchedule { get { return _tripsToSchedule == null ? 0 : _tripsToSchedule.Count(); } }
        
        /// <summary>
        /// Hands out the live dictionary, so a caller holding it from before Batch runs keeps the
        /// old instance after the full pass replaces it.
        /// </summary>
        public Dictionary<Guid, Dictionary<ISpaceType, int>> SpaceTypeCountDict { get { return _spaceTypeCountDict;} }
        
        /// <summary>
        /// allTripList holds the trips to work on, and allIncusiveTripList is kept apart for the
        /// appointment-run lookup. Building the seat counts here means the dictionary is ready
        /// before any start method runs.
        /// </summary>
        public BatchScheduler(List<IRun> runList, List<ITrip> allTripList, List<ITrip> allIncusiveTripList, int unRunId, DateTime forDate, SchAlgoConstants constants)
        {
            _schAlgoConstants = constants;
            _forDate = forDate;
            _allTripList = allTripList;
            _allOriginalTripList = allIncusiveTripList;
            _unscheduledRunId = unRunId;
            _runList = runList;

            // Canceled runs are included here, so their pickups are frozen too.
            foreach (var run in _runList)
            {
                foreach (var pickup in run.Events.Where(x => x.EventType == RunEventEnum.RunEventType.Pickup))
                {
                    _frozenTrips.Add(pickup.TripGUID);
                }
            }

            _spaceTypeCountDict = new Dictionary<Guid, Dictionary<ISpaceType, int>>();
            _validRunPerTripDict = new Dictionary<int, List<Guid>>();
            
            // Dictionary.Add throws ArgumentException if two trips in _allTripList share a
            // TripGUID.
            foreach (var trip in _allTripList)
            {
                _spaceTypeCountDict.Add(trip.TripGUID, CreateSpaceCountDict(trip));
            }

            // Canceled runs get neither seat counts from their events nor an entry in
            // _validRunPerTripDict.
            foreach (var run in _runList.Where(x => !x.IsCanceled).ToList())
            {
                foreach (var pickup in run.Events.Where(x => x.EventType == RunEventEnum.RunEventType.Pickup).ToList())
                {
                    // Pickups already on runs are counted from their event fields, as they may not
                    // appear in _allTripList; a trip on a run that also appears in _allTripList
                    // takes its count from that run's event.
                    _spaceTypeCountDict[pickup.TripGUID] = CreateSpaceCountDict(pickup.SpaceType, pickup.AdditionalPassengerString);
                }

                // Throws if two non-canceled runs share a RunId.
                _validRunPerTripDict.Add(run.RunId, new List<Guid>());
                foreach (var trip in _allTripList)
                {
                    // An empty exclusivity list means the run takes every funding source.
                    // Otherwise the trip's pickup funding source must be listed.
                    if (run.ExclusiveToFundingSourceIds.Count == 0 || run.ExclusiveToFundingSourceIds.Contains(trip.PickupEvent.FundingSourceId))
                        _validRunPerTripDict[run.RunId].Add(trip.TripGUID);
                }
            }
        }

        /// <summary>
        /// Counts seats by space type: one for the rider's own space type, plus each entry's count
        /// in SpaceCountList.
        /// </summary>
        private Dictionary<ISpaceType, int> CreateSpaceCountDict(ITrip myTrip)
        {
            // Example: a rider of type W whose SpaceCountList holds W with count 1 and A with
            // count 2 gives W = 2 and A = 2.
            Dictionary<ISpaceType, int> retDict = new Dictionary<ISpaceType, int>();
            if (myTrip.PickupEvent.SpaceType != null)
            {
                // SpaceTypeDict maps the stored type string to its ISpaceType. A string missing
                // from it makes the indexer throw KeyNotFoundException.
                retDict.Add(_schAlgoConstants.SpaceTypeDict[myTrip.PickupEvent.SpaceType], 1);
            }
            if (myTrip.SpaceCountList != null)
            {
                foreach (var spaceCountObject in myTrip.SpaceCountList)
                {
                    if (retDict.ContainsKey(_schAlgoConstants.SpaceTypeDict[spaceCountObject.SpaceType.SpaceType]))
                    {
                        // A null Count adds 0, so the key can exist with value 0.
                        retDict[_schAlgoConstants.SpaceTypeDict[spaceCountObject.SpaceType.SpaceType]] += spaceCountObject.Count.GetValueOrDefault();
                    }
                    else
                    {
                        retDict.Add(_schAlgoConstants.SpaceTypeDict[spaceCountObject.SpaceType.SpaceType], spaceCountObject.Count.GetValueOrDefault());
                    }
                }
            }
            return retDict;
        }

        /// <summary>
        /// Same count built from an event's fields. The passenger string holds entries like
        /// "A|2;B|1", split on ';' then '|'; each entry adds the number it gives.
        /// </summary>
        private Dictionary<ISpaceType, int> CreateSpaceCountDict(string spaceType, string addlPassString)
        {
            // Gives the same result as the ITrip overload, but read from an event. It is used for
            // pickups already on runs, whose trips may have no SpaceCountList.
            Dictionary<ISpaceType, int> retDict = new Dictionary<ISpaceType, int>();
            if (!string.IsNullOrEmpty(spaceType))
            {
                retDict.Add(_schAlgoConstants.SpaceTypeDict[spaceType], 1);
            }
            if (!string.IsNullOrEmpty(addlPassString))
            {
                // The parser returns null only for an empty string, which the check above already
                // rules out, so the loop always gets a list.
                var spaceCountObject = CreateSpaceTypeCountListFromString(addlPassString);
                foreach (var spaceCount in spaceCountObject)
                {
                    if (retDict.ContainsKey(_schAlgoConstants.SpaceTypeDict[spaceCount.SpaceType.SpaceType]))
                    {
                        // Counts produced by the parser are never null, so Value does not throw
                        // here.
                        retDict[_schAlgoConstants.SpaceTypeDict[spaceCount.SpaceType.SpaceType]] += spaceCount.Count.Value;
                    }
                    else
                    {
                        retDict.Add(_schAlgoConstants.SpaceTypeDict[spaceCount.SpaceType.SpaceType], spaceCount.Count.Value);
                    }
                }
            }
            return retDict;
        }

        /// <summary>
        /// Every ';'-separated entry must have the form type|count. An entry without '|' makes
        /// innerSplit[1] throw, and a non-numeric count makes Convert.ToInt32 throw. Unlike
        /// GetAddlPass, nothing is skipped.
        /// </summary>
        private List<NSpaceTypeCount> CreateSpaceTypeCountListFromString(string addlPassengerString)
        {
            if (string.IsNullOrEmpty(addlPassengerString))
                return null;

            List<NSpaceTypeCount> stcList = new List<NSpaceTypeCount>();
            char[] cOutterSplit = { ';' };
            char[] cInnerSplit = { '|' };

            string[] outterSplit = addlPassengerString.Split(cOutterSplit);

            for (int i = 0; i < outterSplit.Count(); i++)
            {
                var passengerEntry = outterSplit[i];
                string[] innerSplit = passengerEntry.Split(cInnerSplit);
                stcList.Add(new NSpaceTypeCount()
                {
                    SpaceType = new NSpaceType() { SpaceType = innerSplit[0] },
                    Count = Convert.ToInt32(innerSplit[1])
                });
            }
            return stcList;
        }

        /// <summary>
        /// Returns the non-canceled runs of _runList sorted by straight-line distance from each
        /// run's garage to myLoc, nearest first.
        /// </summary>
        private List<IRun> OrderRunsByDistanceToPoint(ILocation myLoc, List<IRun> listToOrder)
        {
            List<RunAndDist> runDist = new List<RunAndDist>();

            GeometricsBLL map = new GeometricsBLL();
            // One WorldLine is reused. Its A end stays at myLoc, and the placeholder B end is
            // overwritten for each run before the distance is taken.
            WorldLine lineToGarage = new WorldLine(map.ToWorld(myLoc), new WorldPoint(0, 0));

            foreach (var run in _runList.Where(x => !x.IsCanceled).ToList())
            {
                NLocation loc = new NLocation(run.GarageAddressLocation.Latitude, run.GarageAddressLocation.Longitude);
                lineToGarage.B = map.ToWorld(loc);
                runDist.Add(new RunAndDist() { Run = run, Dist = lineToGarage.DistanceInMeters() });
            }

            // OrderBy is stable, so runs at equal distance keep their _runList order.
            return runDist.OrderBy(x => x.Dist).Select(x => x.Run).ToList();
        }

        /// <summary>
        /// Sorts groups by the distance from the group's rounded point to the closest garage of any
        /// non-canceled run. With no such run every group gets double.MaxValue and keeps its input
        /// order.
        /// </summary>
        private List<DistinctPickup> OrderByMinDistToRun(List<DistinctPickup> distinctPickupList, List<IRun> runList)
        {
            List<DistinctPickupAndDist> pickupsWithDist = new List<DistinctPickupAndDist>();

            GeometricsBLL map = new GeometricsBLL();
            foreach (DistinctPickup dp in distinctPickupList)
            {
                WorldLine lineToGarage = new WorldLine(new WorldPoint(), new WorldPoint());
                lineToGarage.A = map.ToWorld(Convert.ToDouble(dp.Latitude), Convert.ToDouble(dp.Longitude));
                double minDist = double.MaxValue;
                foreach (var run in runList.Where(x => !x.IsCanceled).ToList())
                {
                    lineToGarage.B = map.ToWorld(run.GarageAddressLocation.Latitude, run.GarageAddressLocation.Longitude);
                    var dist = lineToGarage.DistanceInMeters();
                    if (dist < minDist)
                    {
                        minDist = dist;
                    }
                }
                pickupsWithDist.Add(new DistinctPickupAndDist() { DistinctPickupObject = dp, MinDistToGarage = minDist });
            }

            return pickupsWithDist.OrderBy(x => x.MinDistToGarage).Select(x => x.DistinctPickupObject).ToList();
        }

        /// <summary>
        /// Groups nearest a garage are handled first. Each group tries runs from the nearest garage
        /// outward and lands all of its trips on one run or none. A trip fails on a funding source
        /// the run excludes, on a null result, or on any of the seven violation flags. On failure
        /// the group's trips already inserted are pulled back off that run.
        /// </summary>
        private void ForceDistinct(List<DistinctPickup> distinctPickupList, SchAlgo1 schAlgo)
        {
            int count = 0;
            foreach (DistinctPickup dPickup in OrderByMinDistToRun(distinctPickupList, _runList))
            {
                bool firstPassIsGood = false;
                int dupCount = 0;
                NLocation newLoc = new NLocation();
                newLoc.Latitude = Convert.ToDouble(dPickup.Latitude);
                newLoc.Longitude = Convert.ToDouble(dPickup.Longitude);
                foreach(IRun run in OrderRunsByDistanceToPoint(newLoc, _runList))
                {
                    dupCount++;
                    List<ITrip> tripList = new List<ITrip>();
                    bool goodBoth = true;
                    foreach (var guid in dPickup.TripGUIDList)
                    {
                        // The group's GUIDs come from _allTripList, so Single finds exactly one
                        // trip when GUIDs there are unique.
                        var myTrip = _allTripList.Where(x => x.TripGUID == guid).Single();
                        if (run.ExclusiveToFundingSourceIds.Count > 0 && !run.ExclusiveToFundingSourceIds.Contains(myTrip.PickupEvent.FundingSourceId))
                        {
                            goodBoth = false;
                            break;
                        }

                        // Tested against the run as it now stands, including group members
                        // inserted earlier in this loop, so later members are checked with earlier
                        // ones already aboard.
                        var result = schAlgo.FindBestForceForRun(myTrip.PickupEvent, myTrip.DropoffEvent, run, false, false, _schAlgoConstants, true, false);
                        if (result == null
                            || result.HasApptDropoffAllowedSchLateViolation
                            || result.HasApptPickupAllowedSchEarlyViolation
                            || result.HasApptPickupAllowedSchLateViolation
                            || result.HasCapacityViolation
                            || result.HasOBTViolation
                            || result.HasReturnPickupAllowedSchEarlyViolation
                            || result.HasReturnPickupAllowedSchLateViolation)
                        {
                            goodBoth = false;
                            break;
                        }
                        
                        tripList.Add(myTrip);
                        // The pickup goes in first, so DropoffIndex applies to a list that already
                        // holds the pickup. The same order is kept everywhere in this class.
                        run.Events.Insert(result.PickupIndex, myTrip.PickupEvent);
                        run.Events.Insert(result.DropoffIndex, myTrip.DropoffEvent);
                        List<Guid> corruptTrips;
                        // The run is refreshed before the next member is tested, so the next
                        // FindBestForceForRun sees current timings and loads. The corrupt-trip
                        // list is not read.
                        schAlgo.FillInRunInfo(run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                        myTrip.TripRun = run;
                        myTrip.PickupEvent.RunId = myTrip.DropoffEvent.RunId = myTrip.TripRun.RunId;
                        run.UpdateSummary();
                    }

                    if(!goodBoth)
                    {
                        // Rolls back only the members this loop inserted. Trips that were on the
                        // run before stay put.
                        foreach(var trip in tripList)
                        {
                            for(int i = 0; i < run.Events.Count(); i++)
                            {
                                if(run.Events[i].TripGUID == trip.TripGUID)
                                {
                                    // After RemoveAt the next event slides into slot i, so i is
                                    // stepped back to test that slot again.
                                    run.Events.RemoveAt(i);
                                    i--;
                                }
                            }
                            trip.TripRun = null;
                            // The run's state is refreshed once all of the group's events are
                            // gone.
                            trip.PickupEvent.RunId = trip.DropoffEvent.RunId = _unscheduledRunId;
                        }
                        List<Guid> corruptTrips;
                        schAlgo.FillInRunInfo(run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                        run.UpdateSummary();
                    }
                    else
                    {
                        firstPassIsGood = true;
                        foreach (var guid in dPickup.TripGUIDList)
                        {
                            // A trip belongs to exactly one group, because groups are keyed on one
                            // rounded point and one time. Each GUID therefore appears once in
                            // _tripsToSchedule, and Single succeeds.
                            var tripid = _tripsToSchedule.Where(x => x == guid).Single();
                            _frozenTrips.Add(guid);
                            _tripsToSchedule.Remove(tripid);
                            StatusMessage1 = _tripsToSchedule.Count().ToString() + " of " + _allTripList.Count().ToString() + " remain unscheduled";
                        }
                        count++;
                        // Once the group has landed, no further runs are tried for it.
                        break;
                    }
                }

                // Refreshed after every group, whether or not the group landed.
                StatusMessage1 = _tripsToSchedule.Count().ToString() + " of " + _allTripList.Count().ToString() + " remain unscheduled";
                
            }

            
        }

        /// <summary>
        /// Groups pending trips by pickup point, rounded to hundredths of a degree, and by
        /// requested time. Only groups with two or more trips are kept. Each kept group's trips get
        /// one shared ScheduleSortOrder counting up from 1, and schSortOrder returns the next
        /// unused number. Example: two kept groups number their trips 1 and 2, and schSortOrder
        /// comes back as 3.
        /// </summary>
        private List<DistinctPickup> GetDistinctPickup(out int schSortOrder)
        {
            // Candidate keys come from every trip with a ReqTime, and anonymous types compare by
            // value, so Distinct leaves one entry per point and time.
            var distPickup = (from pickup in _allTripList.Where(x => x.PickupEvent.ReqTime != null)
                              select new { 
                                  Lat = decimal.Round((decimal)pickup.PickupEvent.EventLocation.Latitude, 2),
                                  Lon = decimal.Round((decimal)pickup.PickupEvent.EventLocation.Longitude, 2),
                                  pickup.PickupEvent.ReqTime } ).Distinct();

            List<DistinctPickup> distPickupList = new List<DistinctPickup>();
            schSortOrder = 1;
            foreach (var dp in distPickup)
            {
                // Members are limited to trips still in _tripsToSchedule and are matched with the
                // same rounding as the key, so a key whose trips are all placed already gives an
                // empty list.
                List<Guid> tripsDist = (from x in _allTripList
                               where _tripsToSchedule.Contains(x.TripGUID) && x.PickupEvent.ReqTime == dp.ReqTime && decimal.Round((decimal)x.PickupEvent.EventLocation.Latitude, 2) == dp.Lat
                               && decimal.Round((decimal)x.PickupEvent.EventLocation.Longitude, 2) == dp.Lon
                               select x.TripGUID).ToList();
                // A lone trip forms no group. It is numbered later in BatchThreadFullPass instead.
                if (tripsDist.Count() > 1)
                {
                    DistinctPickup distinctPickupObj = new DistinctPickup() { Latitude = dp.Lat, Longitude = dp.Lon, ReqTime = dp.ReqTime.Value, TripGUIDList = tripsDist };
                    distPickupList.Add(distinctPickupObj);
                    foreach (var tripGuid in distinctPickupObj.TripGUIDList)
                    {
                        _allTripList.Where(x => x.TripGUID == tripGuid).Single().ScheduleSortOrder = schSortOrder;
                    }
                    schSortOrder++;
                }
            }

            return distPickupList;
        }

        /// <summary>
        /// Mirrors GetDistinctPickup but groups on dropoff point and NoLaterThan, storing that time
        /// in ReqTime. Numbering continues from initSortOrder.
        /// </summary>
        private List<DistinctPickup> GetDistinctDropoff(out int schSortOrder, int initSortOrder)
        {
            // A trip that also belonged to a pickup group but was not placed by the first
            // ForceDistinct gets its ScheduleSortOrder overwritten by the dropoff group's number.
            schSortOrder = initSortOrder;
            var distDropoff = (from dropoff in _allTripList.Where(x => x.DropoffEvent.NoLaterThan != null)
                              select new
                              {
                                  Lat = decimal.Round((decimal)dropoff.DropoffEvent.EventLocation.Latitude, 2),
                                  Lon = decimal.Round((decimal)dropoff.DropoffEvent.EventLocation.Longitude, 2),
                                  dropoff.DropoffEvent.NoLaterThan
                              }).Distinct();

            List<DistinctPickup> distDropoffList = new List<DistinctPickup>();
            foreach (var dp in distDropoff)
            {
                // Reads _tripsToSchedule after the pickup groups have been forced, so trips placed
                // then are left out.
                List<Guid> tripsDist = (from x in _allTripList
                                        where _tripsToSchedule.Contains(x.TripGUID) && x.DropoffEvent.NoLaterThan == dp.NoLaterThan && decimal.Round((decimal)x.DropoffEvent.EventLocation.Latitude, 2) == dp.Lat
                                        && decimal.Round((decimal)x.DropoffEvent.EventLocation.Longitude, 2) == dp.Lon
                                        select x.TripGUID).ToList();
                if (tripsDist.Count() > 1)
                {
                    DistinctPickup distinctPickupObj = new DistinctPickup() { Latitude = dp.Lat, Longitude = dp.Lon, ReqTime = dp.NoLaterThan.Value, TripGUIDList = tripsDist };
                    distDropoffList.Add(distinctPickupObj);
                    foreach (var tripGuid in distinctPickupObj.TripGUIDList)
                    {
                        _allTripList.Where(x => x.TripGUID == tripGuid).Single().ScheduleSortOrder = schSortOrder;
                    }
                    schSortOrder++;
                }
            }

            return distDropoffList;
        }

        /// <summary>
        /// Tracks how many riders are aboard as it walks the run: each pickup adds one plus its
        /// extra passengers, and each dropoff subtracts the same. Every pickup made with nobody
        /// aboard must have a Distance no greater than dist. A null dist means no limit. Example:
        /// with dist 1.5, such a pickup with Distance 2.0 fails. After the full pass doubles the
        /// limit to 3.0, the same pickup passes.
        /// </summary>
        private bool PassesDeheadTest(IRun run, double? dist)
        {
            if (dist == null)
                return true;

            int inAssignmentCount = 0;
            List<IRunEvent> pickupEventList = new List<IRunEvent>();
            for (int i = 0; i < run.Events.Count(); i++)
            {
                IRunEvent ev = run.Events[i];
                if (ev.EventType == RunEventEnum.RunEventType.Pickup)
                {
                    // Only pickups reached with an empty vehicle are tested. Pickups made while
                    // riders are aboard are never limited.
                    if (inAssignmentCount == 0)
                    {
                        if (ev.Distance > dist)
                        {
                            return false;
                        }
                    }

                    inAssignmentCount = inAssignmentCount + 1 + GetAddlPass(ev.AdditionalPassengerString, _schAlgoConstants);
                }
                else if (ev.EventType == RunEventEnum.RunEventType.Dropoff)
                {
                    inAssignmentCount = inAssignmentCount - 1 - GetAddlPass(ev.AdditionalPassengerString, _schAlgoConstants);
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the same aboard count as PassesDeheadTest but returns the first pickup over the
        /// limit together with its dropoff, or an empty list if none is over.
        /// </summary>
        private List<IRunEvent> FindFirstDeadheadAbove(IRun run, double dist)
        {
            int inAssignmentCount = 0;
            List<IRunEvent> pickupEventList = new List<IRunEvent>();
            for (int i = 0; i < run.Events.Count(); i++)
            {
                IRunEvent ev = run.Events[i];
                if (ev.EventType == RunEventEnum.RunEventType.Pickup)
                {
                    if (inAssignmentCount == 0)
                    {
                        if (ev.Distance > dist)
                        {
                            pickupEventList.Add(ev);
                            // Single throws unless the run holds exactly one dropoff for that
                            // trip.
                            var dropEvent = run.Events.Where(x => x.TripGUID == ev.TripGUID && x.EventType == RunEventEnum.RunEventType.Dropoff);
                            pickupEventList.Add(dropEvent.Single());
                            break;
                        }
                    }

                    inAssignmentCount = inAssignmentCount + 1 + GetAddlPass(ev.AdditionalPassengerString, _schAlgoConstants);
                }
                else if (ev.EventType == RunEventEnum.RunEventType.Dropoff)
                {
                    inAssignmentCount = inAssignmentCount - 1 - GetAddlPass(ev.AdditionalPassengerString, _schAlgoConstants);
                }
            }

            return pickupEventList;
        }


        /// <summary>
        /// Starts a background pass that tries to put each listed trip on the run of the same
        /// customer's appointment trip.
        /// </summary>
        public void ForceReturnsToApptRuns(List<Guid> tripToSchedule)
        {
            // The list is kept by reference, so trips placed by the thread disappear from the
            // caller's list too.
            _tripsToSchedule = tripToSchedule;
            Thread batchThread = new Thread(BatchThreadForce);
            batchThread.Start();
        }

        /// <summary>
        /// This will force all trips to their default driver for the day
        /// this is used during the modify case where given the choice between
        /// keeping a trip with its default driver or moving that trip to a 
        /// different driver, the selection would be keeping the trip with the
        /// default driver
        /// </summary>
        /// <param name="tripToSchedule"></param>
        public void ForceToDefaultDrivers(List<Guid> tripToSchedule)
        {
            // As in ForceReturnsToApptRuns, the caller's list is shrunk in place by the thread.
            _tripsToSchedule = tripToSchedule;

            Thread batchThread = new Thread(BatchThreadForceDefaultDriver);
            batchThread.Start();
        }

        /// <summary>
        /// Trips are grouped by DefaultDriverId, and each driver gets the first non-canceled run
        /// whose EmployeeId matches. Trips with no default driver, or whose driver has no such run,
        /// stay in _tripsToSchedule.
        /// </summary>
        protected void BatchThreadForceDefaultDriver()
        {
            SchAlgo1 schAlgo = new SchAlgo1();
            StatusMessage = "Starting schedule to default driver...";

            List<ITrip> theTrips = new List<ITrip>();

            for (int i = 0; i < _tripsToSchedule.Count(); i++)
            {
                // Throws unless each GUID to schedule occurs once in _allTripList.
                ITrip theTrip = _allTripList.Where(x => x.TripGUID.Equals(_tripsToSchedule[i])).Single();
                theTrips.Add(theTrip);
            }

            foreach (int driverId in theTrips.Where(x => x.DefaultDriverId != null).Select(x => x.DefaultDriverId.Value).Distinct())
            {
                IRun run = _runList.Where(x => x.EmployeeId == driverId && !x.IsCanceled).FirstOrDefault();
                if (run != null)
                {
                    foreach (ITrip trip in theTrips.Where(x => x.DefaultDriverId == driverId))
                    {
                        // Any non-null result is accepted. Unlike ForceDistinct, no violation
                        // flags are checked here.
                        NForceResult result = schAlgo.FindBestForceForRun1(trip.PickupEvent, trip.DropoffEvent, run, false, false, _schAlgoConstants, true);
                        StatusMessage = trip.CustomerName;
                        if (result != null)
                        {
                            // The trip is tied to the run given in the result rather than to the
                            // local run variable.
                            trip.TripRun = result.Run;
                            result.Run.Events.Insert(result.PickupIndex, trip.PickupEvent);
                            result.Run.Events.Insert(result.DropoffIndex, trip.DropoffEvent);
                            
                            // remove it from the trips to schedule so that we can batch everything left over
                            for (int tripIndex = 0; tripIndex < _tripsToSchedule.Count; tripIndex++)
                            {
                                if (_tripsToSchedule[tripIndex].Equals(trip.TripGUID))
                                {
                                    _tripsToSchedule.RemoveAt(tripIndex);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            StatusMessage = "Done!";
        }

        /// <summary>
        /// For each listed trip, the first appointment trip of the same customer that has a run is
        /// taken from _allOriginalTripList. The trip is then forced onto that run, and a trip with
        /// no such match is left in the list.
        /// </summary>
        protected void BatchThreadForce()
        {
            SchAlgo1 schAlgo = new SchAlgo1();
            StatusMessage = "Starting force of return trips...";
            for (int i = 0; i < _tripsToSchedule.Count(); i++)
            {
                Guid thisTripGuid = _tripsToSchedule[i];
                ITrip theTrip = _allTripList.Where(x => x.TripGUID.Equals(thisTripGuid)).Single();
                // Looks in the full trip list for an appointment trip of the same customer that
                // already has a run.
                ITrip matchingReturnTrip = _allOriginalTripList.Where(x => x.CustomerId == theTrip.CustomerId && x.TheTripType == RunEventEnum.TripType.Appointment && x.TripRun != null).FirstOrDefault();
                if (matchingReturnTrip != null)
                {
                    NForceResult result = schAlgo.FindBestForceForRun1(theTrip.PickupEvent, theTrip.DropoffEvent, matchingReturnTrip.TripRun, false, false, _schAlgoConstants, true);
                    StatusMessage = theTrip.CustomerName;
                    if (result != null)
                    {
                        theTrip.TripRun = result.Run;
                        result.Run.Events.Insert(result.PickupIndex, theTrip.PickupEvent);
                        result.Run.Events.Insert(result.DropoffIndex, theTrip.DropoffEvent);
                        // After RemoveAt the next GUID slides into slot i, so i is stepped back to
                        // read it on the next pass.
                        _tripsToSchedule.RemoveAt(i);
                        i--;
                    }
                }
            }
            StatusMessage = "Done!";
        }

        /// <summary>
        /// Builds detached copies of each non-canceled trip's pickup and dropoff events, pickup
        /// immediately followed by dropoff, in subList order. The copies carry fresh RunEvent and
        /// NAddressLocation objects, so the scheduling passes work on these rather than on the
        /// trips' own events.
        /// </summary>
        private List<IRunEvent> CreateSaveAllServiceTable(List<ITrip> subList, DateTime? fromTime, DateTime? toTime)
        {
            List<IRunEvent> saveAllTable = new List<IRunEvent>();
            foreach (ITrip trip in subList)
            {
                if (trip.IsCanceled)
                    continue;

                    // With both bounds set, pickups outside the half-open span [fromTime, toTime)
                    // are dropped. Example: for 08:00 to 10:00, a 09:59 pickup stays and a 10:00
                    // pickup waits for the next window. A trip with no ReqTime is kept in every
                    // window, and a missing bound turns the filter off.
                    if (fromTime.HasValue && toTime.HasValue)
                    {
                        if (trip.PickupEvent.ReqTime != null && (trip.PickupEvent.ReqTime < fromTime || trip.PickupEvent.ReqTime >= toTime))
                            continue;
                    }

                    // The RunId is copied as it stands, which GetOptimumSchForRun and
                    // GetSchForRunInTimeOrder later use to skip trips held by other runs.
                    saveAllTable.Add(new RunEvent()
                    {
                        AdditionalPassengerString = trip.PickupEvent.AdditionalPassengerString,
                        ETA = trip.PickupEvent.ETA,
                        Distance = trip.PickupEvent.Distance,
                        EventLocation = new NAddressLocation()
                        {
                            Latitude = trip.PickupEvent.EventLocation.Latitude,
                            Longitude = trip.PickupEvent.EventLocation.Longitude,
                            Zip = trip.PickupEvent.EventLocation.Zip,
                            X = trip.PickupEvent.EventLocation.X,
                            Y = trip.PickupEvent.EventLocation.Y       
                        },
                        EventSequence = trip.PickupEvent.EventSequence,
                        EventType = trip.PickupEvent.EventType,
                        TripType = trip.PickupEvent.TripType,
                        HasCapacityViolation = trip.PickupEvent.HasCapacityViolation,
                        HasOBTViolation = trip.PickupEvent.HasOBTViolation,
                        HasSchEarlyViolation = trip.PickupEvent.HasSchEarlyViolation,
                        HasSchLateViolation = trip.PickupEvent.HasSchLateViolation,
                        NoLaterThan = trip.PickupEvent.NoLaterThan,
                        NoSoonerThan = trip.PickupEvent.NoSoonerThan,
                        OnBoard = trip.PickupEvent.OnBoard,
                        ReqTime = trip.PickupEvent.ReqTime,
                        RunId = trip.PickupEvent.RunId,
                        SchEarlyViolationTotalMinutes = trip.PickupEvent.SchEarlyViolationTotalMinutes,
                        SchLateViolationTotalMinutes = trip.PickupEvent.SchLateViolationTotalMinutes,
                        ServiceId = trip.PickupEvent.ServiceId,
                        FundingSourceId = trip.PickupEvent.FundingSourceId,
                        PayeeFundingSourceId = trip.PickupEvent.PayeeFundingSourceId,
                        SpaceType = trip.PickupEvent.SpaceType,
                        TravelTime = trip.PickupEvent.TravelTime,
                        TravelTimeString = trip.PickupEvent.TravelTimeString,
                        TripGUID = trip.PickupEvent.TripGUID,
                        Violation = trip.PickupEvent.Violation
                    });
                    saveAllTable.Add(new RunEvent()
                    {
                        AdditionalPassengerString = trip.DropoffEvent.AdditionalPassengerString,
                        ETA = trip.DropoffEvent.ETA,
                        Distance = trip.DropoffEvent.Distance,
                        EventLocation = new NAddressLocation()
                        {
                            Latitude = trip.DropoffEvent.EventLocation.Latitude,
                            Longitude = trip.DropoffEvent.EventLocation.Longitude,
                            X = trip.DropoffEvent.EventLocation.X,
                            Y = trip.DropoffEvent.EventLocation.Y,
                            Zip = trip.DropoffEvent.EventLocation.Zip
                        },
                        EventSequence = trip.DropoffEvent.EventSequence,
                        EventType = trip.DropoffEvent.EventType,
                        TripType = trip.DropoffEvent.TripType,
                        HasCapacityViolation = trip.DropoffEvent.HasCapacityViolation,
                        HasOBTViolation = trip.DropoffEvent.HasOBTViolation,
                        HasSchEarlyViolation = trip.DropoffEvent.HasSchEarlyViolation,
                        HasSchLateViolation = trip.DropoffEvent.HasSchLateViolation,
                        NoLaterThan = trip.DropoffEvent.NoLaterThan,
                        NoSoonerThan = trip.DropoffEvent.NoSoonerThan,
                        OnBoard = trip.DropoffEvent.OnBoard,
                        ReqTime = trip.DropoffEvent.ReqTime,
                        RunId = trip.DropoffEvent.RunId,
                        SchEarlyViolationTotalMinutes = trip.DropoffEvent.SchEarlyViolationTotalMinutes,
                        SchLateViolationTotalMinutes = trip.DropoffEvent.SchLateViolationTotalMinutes,
                        ServiceId = trip.DropoffEvent.ServiceId,
                        FundingSourceId = trip.DropoffEvent.FundingSourceId,
                        PayeeFundingSourceId = trip.DropoffEvent.PayeeFundingSourceId,
                        SpaceType = trip.DropoffEvent.SpaceType,
                        TravelTime = trip.DropoffEvent.TravelTime,
                        TravelTimeString = trip.DropoffEvent.TravelTimeString,
                        TripGUID = trip.DropoffEvent.TripGUID,
                        Violation = trip.DropoffEvent.Violation
                    });
            }
            return saveAllTable;
        }

        /// <summary>
        /// Single-run form of BatchThread. After the greedy fill, every trip from the table whose
        /// GUID now appears on the run is tied to that run.
        /// </summary>
        protected void BatchThreadForRun(IRun run, List<IRunEvent> exSaveAllServiceTable, double? deadHeadMax)
        {
            GetOptimumSchForRun(run, exSaveAllServiceTable, deadHeadMax);

            foreach (var sEvent in exSaveAllServiceTable.Where(pEvent => pEvent.EventType == RunEventEnum.RunEventType.Pickup).OrderBy(pEvent => pEvent.ReqTime))
            {
                if (run.Events.Where(RunEvent => RunEvent.TripGUID == sEvent.TripGUID).Count() > 0)
                {
                    ITrip theTrip = _allTripList.Where(x => x.TripGUID == sEvent.TripGUID).Single();
                    theTrip.TripRun = run;
                    theTrip.PickupEvent.RunId = theTrip.DropoffEvent.RunId = run.RunId;
                }
            }
        }
        /// <summary>
        /// Sequential form of BatchThreadParallel, which fills every run in _runList, canceled ones
        /// included, one after another. Each run builds its own candidate copies from the shared
        /// table, so one trip can land on several runs. The loop below then keeps it on just one.
        /// </summary>
        protected void BatchThread(List<IRunEvent> exSaveAllServiceTable, double? deadHeadMax, SchAlgo1 schAlgo)
        {
            List<Guid> corruptTrips = null;
            foreach (var run in _runList)
            {
                GetOptimumSchForRun(run, exSaveAllServiceTable, deadHeadMax);
            }

            // Only pickups are walked, earliest ReqTime first, so earlier trips settle their
            // conflicts first.
            var sortedSaveAll = exSaveAllServiceTable.Where(pEvent => pEvent.EventType == RunEventEnum.RunEventType.Pickup).OrderBy(pEvent => pEvent.ReqTime);
            int tripsToMoveCount = sortedSaveAll.Count();
            int countFinished = 0;

            foreach (var sEvent in sortedSaveAll)
            {
                countFinished++;
                List<IRun> runsWithID = new List<IRun>();
                List<int> runIndex = new List<int>();
                int currentRunIndex = 0;
                foreach (var run in _runList)
                {
                    if (run.Events.Where(RunEvent => RunEvent.TripGUID == sEvent.TripGUID).Count() > 0)
                    {
                        runsWithID.Add(run);
                        runIndex.Add(currentRunIndex);
                    }
                    currentRunIndex++;
                }
                // When several runs claim the trip, each is scored with PassengersPerMile and the
                // highest score wins. A tie goes to the run with the smaller distToGetThere.
                if (runsWithID.Count() > 1)
                {
                    double pass = double.MinValue;
                    double dist = double.MaxValue; // in case it's a tie... we'll choose the one with the shortest sch distance
                    IRun bestRun = null;
                    List<Guid> bestAffectedTrips = null;
                    List<double> testPass = new List<double>();
                    foreach (var run in runsWithID)
                    {
                        List<Guid> affectedTrips = new List<Guid>();
                        double newDist;
                        double passengersPerMile = PassengersPerMile(run, sEvent, out affectedTrips, out newDist);
                        testPass.Add(passengersPerMile);
                        if (passengersPerMile > pass || (passengersPerMile == pass && newDist < dist))
                        {
                            dist = newDist;
                            bestAffectedTrips = affectedTrips;
                            pass = passengersPerMile;
                            bestRun = run;
                        }
                    }
                    // Every other claiming run loses each trip of the winner's affected stretch
                    // that it also holds, with its state refreshed after each removal.
                    foreach (var run in runsWithID)
                    {
                        if (run != bestRun)
                        {
                            foreach (var affectedTripGuid in bestAffectedTrips)
                            {
                                if (run.Events.Where(pEvent => pEvent.EventType == RunEventEnum.RunEventType.Pickup && pEvent.TripGUID == affectedTripGuid).Count() > 0)
                                {
                                    IRunEvent puEvent = run.Events.Where(pEvent => pEvent.EventType == RunEventEnum.RunEventType.Pickup && pEvent.TripGUID == affectedTripGuid).First();
                                    IRunEvent doEvent = run.Events.Where(pEvent => pEvent.EventType == RunEventEnum.RunEventType.Dropoff && pEvent.TripGUID == affectedTripGuid).First();
                                    run.Events.Remove(puEvent);
                                    run.Events.Remove(doEvent);
                                    schAlgo.FillInRunInfo(run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                                }
                            }
                        }
                        else
                        {
                            // Both event copies on the winning run and the trip's own events now
                            // carry the winner's RunId.
                            ITrip theTrip = _allTripList.Where(x => x.TripGUID == sEvent.TripGUID).Single();
                            theTrip.TripRun = run;
                            theTrip.PickupEvent.RunId = theTrip.DropoffEvent.RunId = run.RunId;
                        }
                    }
                }
                else if (runsWithID.Count == 1)
                {
                    IRun run = runsWithID[0];
                    ITrip theTrip = _allTripList.Where(x => x.TripGUID == sEvent.TripGUID).Single();
                    theTrip.TripRun = run;
                    theTrip.PickupEvent.RunId = theTrip.DropoffEvent.RunId = run.RunId;
                }
                else
                {
                    ITrip theTrip = _allTripList.Where(x => x.TripGUID == sEvent.TripGUID).Single();
                    theTrip.TripRun = null;
                    theTrip.PickupEvent.RunId = theTrip.DropoffEvent.RunId = _unscheduledRunId;
                }
            }
            // --- this will remove pickupevent from well overcapacity runs - something that shouldn't happen
            foreach (var run in _runList)
            {
                // Used as a set of GUIDs for trips on this run that carry any violation flag.
                // Frozen trips and events with an empty GUID are ignored.
                Dictionary<Guid, Guid> idsToRemove = new Dictionary<Guid, Guid>();
                foreach (RunEvent rEvent in run.Events.Where(x => !_frozenTrips.Contains(x.TripGUID) && (x.HasOBTViolation || x.HasSchEarlyViolation || x.HasSchLateViolation || x.HasCapacityViolation) && x.TripGUID != Guid.Empty))
                {
                    if (!idsToRemove.ContainsKey(rEvent.TripGUID))
                        idsToRemove.Add(rEvent.TripGUID, rEvent.TripGUID);
                }
                if (idsToRemove.Count() > 0)
                {
                    foreach (KeyValuePair<Guid, Guid> guid in idsToRemove.ToList())
                    {
                        // Single throws unless the run holds exactly one pickup and one dropoff
                        // for the trip.
                        IRunEvent puEvent = run.Events.Where(x => x.TripGUID == guid.Value && x.EventType == RunEventEnum.RunEventType.Pickup).Single();
                        IRunEvent doEvent = run.Events.Where(x => x.TripGUID == guid.Value && x.EventType == RunEventEnum.RunEventType.Dropoff).Single();
                        run.Events.Remove(puEvent);
                        run.Events.Remove(doEvent);
                        ITrip theTrip = _allTripList.Where(x => x.TripGUID == puEvent.TripGUID).Single();
                        theTrip.TripRun = null;
                        theTrip.PickupEvent.RunId = theTrip.DropoffEvent.RunId = _unscheduledRunId;
                        // The trip goes back into _tripsToSchedule so a later pass or the final
                        // phase can try it again.
                        if (!_tripsToSchedule.Contains(theTrip.TripGUID))
                            _tripsToSchedule.Add(theTrip.TripGUID);
                    }
                    // Refreshed once per run, after all of its flagged trips are gone.
                    schAlgo.FillInRunInfo(run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                }
            }

        }

        /// <summary>
        /// Starts one thread per non-canceled run, each running GetSchForRunInTimeOrder on its own
        /// run. Then it waits for all of them before settling shared trips and clearing flagged
        /// ones, as BatchThread does.
        /// </summary>
        protected void BatchThreadParallel(List<IRunEvent> exSaveAllServiceTable, double? deadHeadMax, SchAlgo1 schAlgo)
        {
            List<IRun> activeRuns = _runList.Where(x => !x.IsCanceled).ToList();
            // Starts signalled when there are no active runs, so WaitOne below returns at once
            // instead of waiting for a thread that never starts.
            ManualResetEvent resetEvent = new ManualResetEvent(activeRuns.Count == 0);
            int toProcess = activeRuns.Count;
            foreach (var run in activeRuns)
            {
                // Since C# 5 each foreach iteration has its own run variable, so each thread
                // captures a different run.
                new Thread(() =>
                {
                    GetSchForRunInTimeOrder(run, exSaveAllServiceTable, deadHeadMax);
                    // Only the thread that brings the counter to zero sets the event, whatever
                    // order the threads finish in.
                    if (Interlocked.Decrement(ref toProcess) == 0)
                        resetEvent.Set();
                }).Start();
            }
            // Blocks until every run has finished its greedy fill, because the conflict settling
            // below reads all runs' event lists.
            resetEvent.WaitOne();


            var sortedSaveAll = exSaveAllServiceTable.Where(pEvent => pEvent.EventType == RunEventEnum.RunEventType.Pickup).OrderBy(pEvent => pEvent.ReqTime);
            int tripsToMoveCount = sortedSaveAll.Count();
            int countFinished = 0;
            List<Guid> corruptTrips;
            // Settling follows the same rule as BatchThread, but only after all runs have been
            // filled at once.
            foreach (var sEvent in sortedSaveAll)
            {
                countFinished++;
                List<IRun> runsWithID = new List<IRun>();
                List<int> runIndex = new List<int>();
                int currentRunIndex = 0;
                foreach (var run in _runList)
                {
                    if (run.Events.Where(RunEvent => RunEvent.TripGUID == sEvent.TripGUID).Count() > 0)
                    {
                        runsWithID.Add(run);
                        runIndex.Add(currentRunIndex);
                    }
                    currentRunIndex++;
                }
                if (runsWithID.Count() > 1)
                {
                    double pass = double.MinValue;
                    double dist = double.MaxValue; // in case it's a tie... we'll choose the one with the shortest sch distance
                    IRun bestRun = null;
                    List<Guid> bestAffectedTrips = null;
                    List<double> testPass = new List<double>();
                    foreach (var run in runsWithID)
                    {
                        List<Guid> affectedTrips = new List<Guid>();
                        double newDist;
                        // Example: if run A scores 0.8 and run B scores 0.8 with a smaller
                        // distToGetThere, B wins the tie.
                        double passengersPerMile = PassengersPerMile(run, sEvent, out affectedTrips, out newDist);
                        testPass.Add(passengersPerMile);
                        if (passengersPerMile > pass || (passengersPerMile == pass && newDist < dist))
                        {
                            dist = newDist;
                            bestAffectedTrips = affectedTrips;
                            pass = passengersPerMile;
                            bestRun = run;
                        }
                    }
                    foreach (var run in runsWithID)
                    {
                        if (run != bestRun)
                        {
                            // The losing runs are told which trips to drop by the winner's
                            // affected list, not by their own.
                            foreach (var affectedTripGuid in bestAffectedTrips)
                            {
                                if (run.Events.Where(pEvent => pEvent.EventType == RunEventEnum.RunEventType.Pickup && pEvent.TripGUID == affectedTripGuid).Count() > 0)
                                {
                                    IRunEvent puEvent = run.Events.Where(pEvent => pEvent.EventType == RunEventEnum.RunEventType.Pickup && pEvent.TripGUID == affectedTripGuid).First();
                                    IRunEvent doEvent = run.Events.Where(pEvent => pEvent.EventType == RunEventEnum.RunEventType.Dropoff && pEvent.TripGUID == affectedTripGuid).First();
                                    run.Events.Remove(puEvent);
                                    run.Events.Remove(doEvent);
                                    schAlgo.FillInRunInfo(run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                                }
                            }
                        }
                        else
                        {
                            ITrip theTrip = _allTripList.Where(x => x.TripGUID == sEvent.TripGUID).Single();
                            theTrip.TripRun = run;
                            theTrip.PickupEvent.RunId = theTrip.DropoffEvent.RunId = run.RunId;
                        }
                    }
                }
                else if (runsWithID.Count == 1)
                {
                    IRun run = runsWithID[0];
                    ITrip theTrip = _allTripList.Where(x => x.TripGUID == sEvent.TripGUID).Single();
                    theTrip.TripRun = run;
                    theTrip.PickupEvent.RunId = theTrip.DropoffEvent.RunId = run.RunId;
                }
                else
                {
                    ITrip theTrip = _allTripList.Where(x => x.TripGUID == sEvent.TripGUID).Single();
                    theTrip.TripRun = null;
                    theTrip.PickupEvent.RunId = theTrip.DropoffEvent.RunId = _unscheduledRunId;
                }
            }
            // --- this will remove pickupevent from well overcapacity runs - something that shouldn't happen
            foreach (var run in _runList)
            {
                Dictionary<Guid, Guid> idsToRemove = new Dictionary<Guid, Guid>();
                foreach (IRunEvent rEvent in run.Events.Where(x => !_frozenTrips.Contains(x.TripGUID) && (x.HasOBTViolation || x.HasSchEarlyViolation || x.HasSchLateViolation || x.HasCapacityViolation) && x.TripGUID != Guid.Empty))
                {
                    if (!idsToRemove.ContainsKey(rEvent.TripGUID))
                        idsToRemove.Add(rEvent.TripGUID, rEvent.TripGUID);
                }
                if (idsToRemove.Count() > 0)
                {
                    foreach (KeyValuePair<Guid, Guid> guid in idsToRemove.ToList())
                    {
                        IRunEvent puEvent = run.Events.Where(x => x.TripGUID == guid.Value && x.EventType == RunEventEnum.RunEventType.Pickup).Single();
                        IRunEvent doEvent = run.Events.Where(x => x.TripGUID == guid.Value && x.EventType == RunEventEnum.RunEventType.Dropoff).Single();
                        run.Events.Remove(puEvent);
                        run.Events.Remove(doEvent);
                        ITrip theTrip = _allTripList.Where(x => x.TripGUID == puEvent.TripGUID).Single();
                        theTrip.TripRun = null;
                        theTrip.PickupEvent.RunId = theTrip.DropoffEvent.RunId = _unscheduledRunId;
                        if (!_tripsToSchedule.Contains(theTrip.TripGUID))
                            _tripsToSchedule.Add(theTrip.TripGUID);
                    }
                    schAlgo.FillInRunInfo(run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                }
            }
            
        }


        /// <summary>
        /// Sums the Distance of this run's events that share the pickup's ServiceId, plus the first
        /// event of another service after them. It then adds the straight-line distance from garage
        /// to pickup, converted from meters to miles. Example: matching events of 2 and 3 plus a
        /// following 1 give 6, and a 3218.688 m garage line adds 2, for 8.
        /// </summary>
        protected double SchDist(IRun run, IRunEvent puEvent)
        {
            double dist = 0;
            foreach (IRunEvent rEvent in run.Events)
            {
                if (rEvent.ServiceId == puEvent.ServiceId)
                {
                    dist += rEvent.Distance;
                }
                else if (dist > 0)
                {
                    dist += rEvent.Distance;
                    break;
                }
            }
            WorldLine lineToGarage = new WorldLine(new WorldPoint(run.GarageAddressLocation.X, run.GarageAddressLocation.Y), new WorldPoint(puEvent.EventLocation.X, puEvent.EventLocation.Y));
            
            double distanceToGetThere = (lineToGarage.DistanceInMeters() / 1609.344);
            return dist + distanceToGetThere;
        }

        /// <summary>
        /// From the first event sharing puEvent's ServiceId, it adds the previous event's OnBoard
        /// divided by each event's Distance. It also collects each event's trip GUID into
        /// affectedTrips. Example: an event with Distance 4 after one with OnBoard 2 adds 0.5, and
        /// an event with Distance 0 adds nothing. distToGetThere ends as the Distance of the last
        /// event sharing the ServiceId.
        /// </summary>
        public double PassengersPerMile(IRun run, IRunEvent puEvent, out List<Guid> affectedTrips, out double distToGetThere)
        {
            affectedTrips = new List<Guid>();
            double dist = 0;
            bool inAssigment = false;
            int lastOnBoard = 0;
            distToGetThere = 0;
            foreach (IRunEvent rEvent in run.Events)
            {
                if (rEvent.ServiceId == puEvent.ServiceId)
                {
                    distToGetThere = rEvent.Distance;
                    affectedTrips.Add(rEvent.TripGUID);
                    dist += rEvent.Distance > 0 ? ((double)lastOnBoard / rEvent.Distance) : 0;
                    inAssigment = true;
                }
                else if (inAssigment)
                {
                    affectedTrips.Add(rEvent.TripGUID);
                    dist += rEvent.Distance > 0 ? ((double)lastOnBoard / rEvent.Distance) : 0;
                    // The walk stops only at a dropoff of puEvent's trip reached through this
                    // branch, meaning one whose ServiceId differs from puEvent's. Otherwise it
                    // runs to the end of the list.
                    if (rEvent.TripGUID == puEvent.TripGUID && rEvent.EventType == RunEventEnum.RunEventType.Dropoff)
                        break;
                }
                // Read by the next event, so each ratio uses the load carried into that event.
                lastOnBoard = rEvent.OnBoard;
            }
            return dist;

        }


        /// <summary>
        /// Greedily fills one run from copies of the trips it may take. It picks the earliest
        /// unconsidered pickup inside the run's time span each time, tries the insertion and keeps
        /// it only if the run stays within its rules. Every pass marks at least one more trip as
        /// considered, so the loop ends.
        /// </summary>
        protected void GetOptimumSchForRun(IRun run, List<IRunEvent> saveAllEvents, double? deadHeadMax)
        {
            SchAlgo1 schAlgo = new SchAlgo1();

            DateTime date = run.FromDateTime;

            List<Guid> corruptTrips;
            List<IRunEvent> servTable = CreateServTableForArea(run, saveAllEvents);
            // Trips already on this run are dropped from the candidates so they are not inserted
            // twice.
            foreach (var runEvent in run.Events)
            {
                if (runEvent.TripGUID != Guid.Empty)
                {
                    foreach (var remSchEvent in servTable.Where(mySchEvent => mySchEvent.TripGUID == runEvent.TripGUID).ToList())
                    {
                        servTable.Remove(remSchEvent);
                    }
                }
            }
            // Candidates whose copied RunId names another run belong there and are dropped.
            foreach (RunEvent remEvent in servTable.Where(nevent => nevent.RunId != _unscheduledRunId && nevent.RunId != run.RunId).ToList())
            {
                servTable.Remove(remEvent);
            }
            
            IRunEvent qEvent;

            List<Guid> consideredTrips = new List<Guid>();
            // Pickups with no ReqTime, or outside FromDateTime to ToDateTime, are never picked, so
            // they stay on this run's table untouched.
            while (((qEvent = servTable.Where(sevent => sevent.EventType == RunEventEnum.RunEventType.Pickup && (sevent.ReqTime >= run.FromDateTime && sevent.ReqTime <= run.ToDateTime) && !consideredTrips.Contains(sevent.TripGUID)).OrderBy(sevent => sevent.ReqTime).FirstOrDefault()) != null))
            {
                // does anyone on the servtable have the same time as qevent?
                var coincidence = servTable.Where(sevent => sevent.EventType == RunEventEnum.RunEventType.Pickup && sevent.ReqTime == qEvent.ReqTime && !consideredTrips.Contains(sevent.TripGUID)).OrderBy(sevent => sevent.ReqTime);
                NForceResult result = null;
                IRunEvent bestPuEvent = null;
                // When several pickups share the earliest time, each is tried and the one whose
                // insertion gives the smallest DistanceDifference goes first. The others stay
                // unconsidered and come up on later passes.
                if(coincidence.Count() > 1)
                {
                    double dist = double.MaxValue;
                    Guid initialFinalKeyGuid = Guid.Empty;
                    foreach(var puEvent in coincidence)
                    {
                        IRunEvent doEvent = servTable.Where(sevent => sevent.EventType == RunEventEnum.RunEventType.Dropoff && sevent.TripGUID == puEvent.TripGUID).First();

                        NForceResult startingResult = schAlgo.FindBestForceForRun(puEvent, doEvent, run, false, false, _schAlgoConstants, true, false);
                        if (startingResult != null)
                        {
                            // A null DistanceDifference compares false here, so such results are
                            // skipped.
                            if (startingResult.DistanceDifference < dist)
                            {
                                dist = startingResult.DistanceDifference.Value;
                                bestPuEvent = puEvent;
                                result = startingResult;
                                initialFinalKeyGuid = puEvent.TripGUID;
                            }
                        }
                    }

                    if (initialFinalKeyGuid != Guid.Empty)
                    {
                        consideredTrips.Add(bestPuEvent.TripGUID);
                    }
                    else
                    {
                        foreach (var puEvent in coincidence)
                        {
                            consideredTrips.Add(puEvent.TripGUID);
                        }
                    }

                    
                    
                }
                else
                {
                    bestPuEvent = servTable.Where(sevent => sevent.EventType == RunEventEnum.RunEventType.Pickup && sevent.ReqTime == qEvent.ReqTime && !consideredTrips.Contains(sevent.TripGUID)).First();
                    IRunEvent doEvent = servTable.Where(sevent => sevent.EventType == RunEventEnum.RunEventType.Dropoff && sevent.TripGUID == bestPuEvent.TripGUID).First();
                    result = schAlgo.FindBestForceForRun(bestPuEvent, doEvent, run, false, false, _schAlgoConstants, true, false);
                    consideredTrips.Add(bestPuEvent.TripGUID);
                }

                if (result != null)
                {

                    // Inserts the candidate copies themselves, so the run ends up holding these
                    // detached events and not the trip's own ones.
                    run.Events.Insert(result.PickupIndex, bestPuEvent);
                    run.Events.Insert(result.DropoffIndex, servTable.Where(sevent => sevent.EventType == RunEventEnum.RunEventType.Dropoff && sevent.TripGUID == bestPuEvent.TripGUID).First());
                    schAlgo.FillInRunInfo(run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                    // Kept only if no empty-vehicle pickup is over the deadhead limit and no event
                    // has an early, on-board-time or capacity violation. Late violations block
                    // only when they fall on frozen trips.
                    if (PassesDeheadTest(run, deadHeadMax))
                    {
                        if (run.Events.Where(x => (_frozenTrips.Contains(x.TripGUID) && x.HasSchLateViolation) || x.HasSchEarlyViolation || x.HasOBTViolation || x.HasCapacityViolation).Count() == 0)
                        {
                            // Accepted pairs leave the candidate table, and continue skips the
                            // rollback below.
                            servTable.Remove(bestPuEvent);
                            servTable.Remove(servTable.Where(sevent => sevent.TripGUID == bestPuEvent.TripGUID && sevent.EventType == RunEventEnum.RunEventType.Dropoff).First());
                            continue;
                        }
                    }
                    // Rejected pairs are taken back off the run and the run is refreshed, leaving
                    // it as it was before the try.
                    run.Events.Remove(bestPuEvent);
                    run.Events.Remove(servTable.Where(sevent => sevent.TripGUID == bestPuEvent.TripGUID && sevent.EventType == RunEventEnum.RunEventType.Dropoff).First());
                    schAlgo.FillInRunInfo(run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                }

            }
        }

        /// <summary>
        /// Same greedy fill as GetOptimumSchForRun without the distance tie-break. Among same-time
        /// pickups the first in table order goes, which in the full pass is ScheduleSortOrder order
        /// because the table is built from a list sorted that way. It inserts only into its own
        /// run's event list, so one copy can run per run at once.
        /// </summary>
        protected void GetSchForRunInTimeOrder(IRun run, List<IRunEvent> saveAllEvents, double? deadHeadMax)
        {
            SchAlgo1 schAlgo = new SchAlgo1();

            DateTime startedAt = DateTime.Now;

            DateTime date = run.FromDateTime;

            List<Guid> corruptTrips;
            // Each call builds its own candidate copies, so threads for different runs never share
            // candidate event objects.
            List<IRunEvent> servTable = CreateServTableForArea(run, saveAllEvents);
            foreach (var runEvent in run.Events)
            {
                if (runEvent.TripGUID != Guid.Empty)
                {
                    foreach (var remSchEvent in servTable.Where(mySchEvent => mySchEvent.TripGUID == runEvent.TripGUID).ToList())
                    {
                        servTable.Remove(remSchEvent);
                    }
                }
            }
            foreach (RunEvent remEvent in servTable.Where(nevent => nevent.RunId != _unscheduledRunId && nevent.RunId != run.RunId).ToList())
            {
                servTable.Remove(remEvent);
            }


            IRunEvent qEvent;

            IRunEvent bestPuEvent;

            List<Guid> consideredTrips = new List<Guid>();
            while (((qEvent = servTable.Where(sevent => sevent.EventType == RunEventEnum.RunEventType.Pickup && (sevent.ReqTime >= run.FromDateTime && sevent.ReqTime <= run.ToDateTime) && !consideredTrips.Contains(sevent.TripGUID)).OrderBy(sevent => sevent.ReqTime).FirstOrDefault()) != null))
            {
                var coincidence = servTable.Where(sevent => sevent.EventType == RunEventEnum.RunEventType.Pickup && sevent.ReqTime == qEvent.ReqTime && !consideredTrips.Contains(sevent.TripGUID));
                bestPuEvent = null;
                IRunEvent doEvent = null;
                
                // OrderBy is stable and every match has the same ReqTime, so this takes the
                // earliest candidate in table order.
                bestPuEvent = servTable.Where(sevent => sevent.EventType == RunEventEnum.RunEventType.Pickup && sevent.ReqTime == qEvent.ReqTime && !consideredTrips.Contains(sevent.TripGUID)).OrderBy(sevent => sevent.ReqTime).First();
                doEvent = servTable.Where(sevent => sevent.EventType == RunEventEnum.RunEventType.Dropoff && sevent.TripGUID == bestPuEvent.TripGUID).First();


                NForceResult result = schAlgo.FindBestForceForRun(bestPuEvent, doEvent, run, false, false, _schAlgoConstants, true, false);
                // Marked considered whether or not it fits, so each pass retires exactly one trip
                // and the loop ends.
                consideredTrips.Add(bestPuEvent.TripGUID);
                if (result != null)
                {

                    run.Events.Insert(result.PickupIndex, bestPuEvent);
                    run.Events.Insert(result.DropoffIndex, doEvent);
                    schAlgo.FillInRunInfo(run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                    // Keeps the pair only under the same rules as GetOptimumSchForRun.
                    if (PassesDeheadTest(run, deadHeadMax))
                    {
                        if (run.Events.Where(x => (_frozenTrips.Contains(x.TripGUID) && x.HasSchLateViolation) || x.HasSchEarlyViolation || x.HasOBTViolation || x.HasCapacityViolation).Count() == 0)
                        {
                            servTable.Remove(bestPuEvent);
                            servTable.Remove(doEvent);
                            continue;
                        }
                    }
                    run.Events.Remove(bestPuEvent);
                    run.Events.Remove(doEvent);
                    schAlgo.FillInRunInfo(run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                }

            }
        }

        /// <summary>
        /// Copies only the pickups this run's funding-source exclusivity allows, each paired with
        /// the first dropoff of the same trip. The copies are returned pickup then dropoff, in the
        /// input order.
        /// </summary>
        private List<IRunEvent> CreateServTableForArea(IRun Run, List<IRunEvent> allServiceTable)
        {
            List<IRunEvent> servTable = new List<IRunEvent>();

            foreach (var puEvent in allServiceTable.Where(nevent => nevent.EventType == RunEventEnum.RunEventType.Pickup && (Run.ExclusiveToFundingSourceIds.Count == 0 || Run.ExclusiveToFundingSourceIds.Contains(nevent.FundingSourceId))))
            {
                // First throws if the table holds no dropoff for that trip.
                var doEvent = allServiceTable.Where(nevent => nevent.EventType == RunEventEnum.RunEventType.Dropoff && nevent.TripGUID == puEvent.TripGUID).First();
                WorldPoint puPoint = new WorldPoint(puEvent.EventLocation.X, puEvent.EventLocation.Y);
                WorldPoint doPoint = new WorldPoint(doEvent.EventLocation.X, doEvent.EventLocation.Y);
                servTable.Add(new RunEvent()
                {
                    AdditionalPassengerString = puEvent.AdditionalPassengerString,
                    ETA = puEvent.ETA,
                    Distance = puEvent.Distance,
                    EventLocation = new NAddressLocation()
                    {
                        Latitude = puEvent.EventLocation.Latitude,
                        Longitude = puEvent.EventLocation.Longitude,
                        X = puEvent.EventLocation.X,
                        Y = puEvent.EventLocation.Y,
                        Zip = puEvent.EventLocation.Zip
                    },
                    EventSequence = puEvent.EventSequence,
                    EventType = puEvent.EventType,
                    TripType = puEvent.TripType,
                    HasCapacityViolation = puEvent.HasCapacityViolation,
                    HasOBTViolation = puEvent.HasOBTViolation,
                    HasSchEarlyViolation = puEvent.HasSchEarlyViolation,
                    HasSchLateViolation = puEvent.HasSchLateViolation,
                    NoLaterThan = puEvent.NoLaterThan,
                    NoSoonerThan = puEvent.NoSoonerThan,
                    OnBoard = puEvent.OnBoard,
                    ReqTime = puEvent.ReqTime,
                    RunId = puEvent.RunId,
                    SchEarlyViolationTotalMinutes = puEvent.SchEarlyViolationTotalMinutes,
                    SchLateViolationTotalMinutes = puEvent.SchLateViolationTotalMinutes,
                    ServiceId = puEvent.ServiceId,
                    FundingSourceId = puEvent.FundingSourceId,
                    PayeeFundingSourceId = puEvent.PayeeFundingSourceId,
                    SpaceType = puEvent.SpaceType,
                    TravelTime = puEvent.TravelTime,
                    TravelTimeString = puEvent.TravelTimeString,
                    TripGUID = puEvent.TripGUID,
                    Violation = puEvent.Violation
                });
                servTable.Add(new RunEvent()
                {
                    AdditionalPassengerString = doEvent.AdditionalPassengerString,
                    ETA = doEvent.ETA,
                    Distance = doEvent.Distance,
                    EventLocation = new NAddressLocation()
                    {
                        Latitude = doEvent.EventLocation.Latitude,
                        Longitude = doEvent.EventLocation.Longitude,
                        X = doEvent.EventLocation.X,
                        Y = doEvent.EventLocation.Y,
                        Zip = doEvent.EventLocation.Zip
                    },
                    EventSequence = doEvent.EventSequence,
                    EventType = doEvent.EventType,
                    TripType = doEvent.TripType,
                    HasCapacityViolation = doEvent.HasCapacityViolation,
                    HasOBTViolation = doEvent.HasOBTViolation,
                    HasSchEarlyViolation = doEvent.HasSchEarlyViolation,
                    HasSchLateViolation = doEvent.HasSchLateViolation,
                    NoLaterThan = doEvent.NoLaterThan,
                    NoSoonerThan = doEvent.NoSoonerThan,
                    OnBoard = doEvent.OnBoard,
                    ReqTime = doEvent.ReqTime,
                    RunId = doEvent.RunId,
                    SchEarlyViolationTotalMinutes = doEvent.SchEarlyViolationTotalMinutes,
                    SchLateViolationTotalMinutes = doEvent.SchLateViolationTotalMinutes,
                    ServiceId = doEvent.ServiceId,
                    FundingSourceId = doEvent.FundingSourceId,
                    PayeeFundingSourceId = doEvent.PayeeFundingSourceId,
                    SpaceType = doEvent.SpaceType,
                    TravelTime = doEvent.TravelTime,
                    TravelTimeString = doEvent.TravelTimeString,
                    TripGUID = doEvent.TripGUID,
                    Violation = doEvent.Violation
                });
            }
            return servTable;
        }

        /// <summary>
        /// Sums the counts in a passenger string such as "A|2;B|1", giving 3. Malformed entries are
        /// skipped; an unknown space type throws on the dictionary lookup; a null string gives 0.
        /// </summary>
        private int GetAddlPass(string addPassString, SchAlgoConstants constants)
        {
            string[] entries = (addPassString ?? string.Empty).Split(';');
            int count = 0;
            for(int i = 0; i < entries.Length; i++)
            {
                string entry = entries[i];
                if (!string.IsNullOrEmpty(entry))
                {
                    string[] entryParts = entry.Split('|');
                    if (entryParts.Length == 2)
                    {
                        var id = constants.SpaceTypeDict[entryParts[0]];
                        // A count that is not a whole number makes Convert.ToInt32 throw
                        // FormatException.
                        count += Convert.ToInt32(entryParts[1]);
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// maxEventsPerRun matters only when attemptLoadBallance is true, where it caps runs during
        /// the first of the two passes.
        /// </summary>
        public void Batch(List<Guid> tripsToSch, bool attemptLoadBallance, int maxEventsPerRun = 0)
        {
            _attemptLoadBallance = attemptLoadBallance;
            _maxEventsPerRun = maxEventsPerRun;
            _tripsToSchedule = tripsToSch;
            Thread batchThread = new Thread(BatchThreadFullPass);
            batchThread.Start();
        }

        /// <summary>
        /// Rebuilds the seat counts, groups and forces trips that share a pickup or dropoff, then
        /// sweeps the day in two-hour windows with parallel greedy fills. Trips still left are
        /// placed one by one with FindBestSolution, and all runs are refreshed at the end. With
        /// load balancing this all runs twice, once capped and once with the original caps.
        /// </summary>
        protected void BatchThreadFullPass()
        {
            DateTime startTime = DateTime.Now;

            int seedForSchedulingPriority = 1;
            // Rebuilt here, not reused from the constructor, because runs may have gained events
            // since then; a trip already sitting on a run as a pickup takes its count from that
            // run's event.
            _spaceTypeCountDict = new Dictionary<Guid, Dictionary<ISpaceType, int>>();
            // Rebuilt from scratch so runs added since the constructor get an entry, since Add
            // would throw on an existing key.
            _validRunPerTripDict = new Dictionary<int, List<Guid>>();

            foreach (var trip in _allTripList)
            {
                _spaceTypeCountDict.Add(trip.TripGUID, CreateSpaceCountDict(trip));
            }

            foreach (var run in _runList.Where(x => !x.IsCanceled).ToList())
            {
                foreach (var pickup in run.Events.Where(x => x.EventType == RunEventEnum.RunEventType.Pickup).ToList())
                {
                    _spaceTypeCountDict[pickup.TripGUID] = CreateSpaceCountDict(pickup.SpaceType, pickup.AdditionalPassengerString);
                }

                _validRunPerTripDict.Add(run.RunId, new List<Guid>());
                foreach (var trip in _allTripList)
                {
                    if (run.ExclusiveToFundingSourceIds.Count == 0 || run.ExclusiveToFundingSourceIds.Contains(trip.PickupEvent.FundingSourceId))
                        _validRunPerTripDict[run.RunId].Add(trip.TripGUID);
                }
            }

            //**** Force Like Trips ****//
            int schSortOrder = 1;
            // Grouped trips are numbered first. Then every remaining trip to schedule with no
            // number yet (below 1) is numbered by pickup time, dropoff deadline and ServiceId.
            // Example: three pickup groups use 1 to 3, so the next lone trip gets 4.
            List<DistinctPickup> distinctList = GetDistinctPickup(out schSortOrder);
            foreach(ITrip trip in _allTripList.Where(x=>_tripsToSchedule.Contains(x.TripGUID) && x.ScheduleSortOrder < 1).OrderBy(x => x.PickupEvent.ReqTime).ThenBy(x => x.DropoffEvent.NoLaterThan).ThenBy(x=>x.PickupEvent.ServiceId))
            {
                trip.ScheduleSortOrder = schSortOrder++;

            }

            StatusMessage2 = "Initalizing schedule optimization";

            SchAlgo1 schAlgo = new SchAlgo1();
            // Pickup groups are forced first. Dropoff groups are found afterwards, from trips
            // still unplaced, and numbered after every number already given out.
            ForceDistinct(distinctList, schAlgo);
            List<DistinctPickup> distDropoffList = GetDistinctDropoff(out schSortOrder, schSortOrder);
            ForceDistinct(distDropoffList, schAlgo);

            //**** END FORCE *******//


            int loopCount = _attemptLoadBallance ? 2 : 1;

            // Remembers each violation set's original MaxEventsPerRun so the second pass can put
            // it back.
            Dictionary<int, int> memoryVioSet = new Dictionary<int, int>();

            for (int loadBalanceIndex = 0; loadBalanceIndex < loopCount; loadBalanceIndex++)
            {
                if (_attemptLoadBallance)
                {
                    if (loadBalanceIndex == 0)
                    {
                        foreach (NViolationSet myVioSet in _schAlgoConstants.DictUseFundingSourceVioSet.Values)
                        {
                            // Only the first value per ViolationSetId is stored, so a set met
                            // twice keeps its original cap rather than the one just written.
                            if (!memoryVioSet.ContainsKey(myVioSet.ViolationSetId))
                                    memoryVioSet.Add(myVioSet.ViolationSetId, myVioSet.MaxEventsPerRun);
                            // This writes into the shared constants object, so every later
                            // placement in this pass is capped too.
                            myVioSet.MaxEventsPerRun = _maxEventsPerRun;
                        }
                    }
                    else
                    {
                        foreach (NViolationSet myVioSet in _schAlgoConstants.DictUseFundingSourceVioSet.Values)
                        {
                            myVioSet.MaxEventsPerRun = memoryVioSet[myVioSet.ViolationSetId] ;
                        }
                    }
                }

                // Set to 30 when more than 200 trips remain and to 60 otherwise.
                schAlgo.TrivialRejectionWindow = _tripsToSchedule.Count() > 200 ? 30 : 60;

                int firstPassCnt = 0;
                int loopcnt = 0;

                // Min and Max throw if no trip has a ReqTime, and the lines below throw if
                // _allTripList is empty.
                var minTime = (from timeCheck in _allTripList where timeCheck.PickupEvent.ReqTime.HasValue select timeCheck.PickupEvent.ReqTime.Value).Min();
                var maxTime = (from timeCheck in _allTripList where timeCheck.PickupEvent.ReqTime.HasValue select timeCheck.PickupEvent.ReqTime.Value).Max();

                // Only the time of day is kept, placed on the first trip's ServiceDate, so every
                // trip is read as falling on that date. Example: pickups from 06:15 to 18:40 give
                // windows 06:15 to 08:15, 08:15 to 10:15 and so on, until the window start passes
                // 18:40.
                maxTime = new DateTime(this._allTripList[0].ServiceDate.Year, this._allTripList[0].ServiceDate.Month, this._allTripList[0].ServiceDate.Day, maxTime.Hour, maxTime.Minute, maxTime.Second);
                DateTime? useFromDateTime = new DateTime(this._allTripList[0].ServiceDate.Year, this._allTripList[0].ServiceDate.Month, this._allTripList[0].ServiceDate.Day, minTime.Hour, minTime.Minute, minTime.Second);
                DateTime? useToDateTime = useFromDateTime.Value.AddHours(2);

                // The deadhead limit starts at 1.5 in each window and doubles on every pass: 1.5,
                // 3, 6 and so on.
                double? deadHeadMax = 1.5;

                int superLoopCount = 0;

                while (useFromDateTime <= maxTime)
                {
                    loopcnt = 0;
                    deadHeadMax = 1.5;
                    firstPassCnt = 0;
                    int prevNumLeft = 0;
                    int prevOpenCount = 0;
                    // Repeats while the last pass changed how many trips have no run, and always
                    // runs at least three passes. The count covers every trip in _allTripList, not
                    // only those to schedule.
                    while (_allTripList.Where(x => x.TripRun == null).Count() != firstPassCnt || loopcnt < 3)
                    {
                        loopcnt++;

                        var openCount = _allTripList.Where(x => x.TripRun == null).Count();
                        // If cleanup left more trips open than before, and the same pair of counts
                        // has been seen twice after the third pass, the window gives up instead of
                        // looping forever.
                        if ((firstPassCnt != 0) && (openCount > firstPassCnt))
                        {
                            if (prevNumLeft == firstPassCnt && prevOpenCount == openCount && loopcnt > 3)
                                break;
                            prevNumLeft = firstPassCnt;
                            prevOpenCount = openCount;
                        }
                        firstPassCnt = openCount;
                        List<ITrip> openTripsInWindow = _allTripList.Where(x => x.TripRun == null && x.PickupEvent.ReqTime >= useFromDateTime && x.PickupEvent.ReqTime < useToDateTime).ToList();

                        StatusMessage1 = _tripsToSchedule.Count().ToString() + " of " + _allTripList.Count().ToString() + " remain unscheduled";

                        // Only trips still to schedule whose pickup falls in this window go in,
                        // ordered by ScheduleSortOrder, which sets tie order in the greedy fill.
                        List<IRunEvent> saveAllServiceTable = CreateSaveAllServiceTable(_allTripList.Where(x => _tripsToSchedule.Contains(x.TripGUID)).OrderBy(x => x.ScheduleSortOrder).ToList(), useFromDateTime, useToDateTime);
                        StatusMessage2 = "Optimizing schedule step #" + (++superLoopCount).ToString();

                        BatchThreadParallel(saveAllServiceTable, deadHeadMax, schAlgo);
                        deadHeadMax = deadHeadMax * 2;

                        // Trips that now have a run leave _tripsToSchedule, with i stepped back
                        // after each removal. Trips the cleanup unassigned stay in.
                        for (int i = 0; i < _tripsToSchedule.Count(); i++)
                        {
                            if (_allTripList.Where(x => x.TripGUID == _tripsToSchedule[i] && x.TripRun == null).Count() == 0)
                            {
                                _tripsToSchedule.RemoveAt(i);
                                i--;
                            }
                        }
                        seedForSchedulingPriority++;
                    }
                    // Windows are contiguous and half-open, so each timed pickup falls in exactly
                    // one window.
                    useFromDateTime = useToDateTime;
                    useToDateTime = useToDateTime + TimeSpan.FromHours(2);
                }

                StatusMessage2 = "Finalizing schedule";
                int forceLoopCnt = 0;
                // Each round tries every remaining trip in pickup-time order and stops once a
                // round places nothing.
                while (_tripsToSchedule.Count() > 0)
                {
                    forceLoopCnt++;

                    StatusMessage1 = string.Empty;
                    firstPassCnt = _tripsToSchedule.Count();

                    var passStartTime = DateTime.Now;

                    var pendingTripsByPickupTime = this._allTripList.Where(x => _tripsToSchedule.Contains(x.TripGUID)).OrderBy(x => x.PickupEvent.ReqTime).ToList();

                    // From here on _tripsToSchedule is a new list, so the list the caller passed
                    // to Batch stops changing.
                    _tripsToSchedule = new List<Guid>();

                    foreach (ITrip pendingTrip in pendingTripsByPickupTime)
                    {
                        _tripsToSchedule.Add(pendingTrip.TripGUID);
                    }

                    for (int i = 0; i < _tripsToSchedule.Count(); i++)
                    {
                        Guid myGuid = _tripsToSchedule[i];
                        ITrip Trip = this._allTripList.Where(x => x.TripGUID == myGuid).Single();
                        StatusMessage1 = _tripsToSchedule.Count().ToString() + " of " + _allTripList.Count().ToString() + " remain unscheduled";

                        // Only non-canceled runs that accept the trip's funding source are
                        // offered. The flag that follows becomes true from the second round on.
                        var forceOutputList = schAlgo.FindBestSolution(_runList.Where(x => !x.IsCanceled && (x.ExclusiveToFundingSourceIds.Count == 0 || x.ExclusiveToFundingSourceIds.Contains(Trip.PickupEvent.FundingSourceId))).ToList(),
                                                                        Trip.PickupEvent, Trip.DropoffEvent, _spaceTypeCountDict, false, forceLoopCnt > 1, _schAlgoConstants, true, false);
                        if (forceOutputList.Count() > 0)
                        {
                            // The violation set under key 0 decides whether capacity and
                            // on-board-time violations are allowed, and the lookup throws if that
                            // key is absent.
                            NViolationSet vSet = _schAlgoConstants.DictUseFundingSourceVioSet[0];
                            NForceResult nResult = forceOutputList[0];
                            // A violation the new placement brings is accepted only if the
                            // violation set allows it, which holds for capacity and on-board time
                            // alone, or if the run already has that violation. Example: a capacity
                            // violation on a run already flagged for capacity passes even when the
                            // set forbids it.
                            if ((!nResult.HasCapacityViolation || vSet.AllowCapacityViolation || nResult.Run.HasCapacityViolation)
                                && (!nResult.HasOBTViolation || vSet.AllowOBTViolation || nResult.Run.HasOBTViolation)
                                && (!nResult.HasApptDropoffAllowedSchLateViolation || nResult.Run.HasApptDropoffAllowedSchLateViolation)
                                && (!nResult.HasApptPickupAllowedSchEarlyViolation || nResult.Run.HasApptPickupAllowedSchEarlyViolation)
                                && (!nResult.HasApptPickupAllowedSchLateViolation || nResult.Run.HasApptPickupAllowedSchLateViolation)
                                && (!nResult.HasReturnPickupAllowedSchEarlyViolation || nResult.Run.HasReturnPickupAllowedSchEarlyViolation)
                                && (!nResult.HasReturnPickupAllowedSchLateViolation || nResult.Run.HasReturnPickupAllowedSchLateViolation)
                                )
                            {
                                // Only the first, best-ranked result is used. If it is rejected,
                                // the trip waits for the next round.
                                forceOutputList[0].Run.Events.Insert(forceOutputList[0].PickupIndex, Trip.PickupEvent);
                                forceOutputList[0].Run.Events.Insert(forceOutputList[0].DropoffIndex, Trip.DropoffEvent);
                                List<Guid> corruptTrips;
                                schAlgo.FillInRunInfo(forceOutputList[0].Run, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                                Trip.TripRun = forceOutputList[0].Run;
                                Trip.DropoffEvent.RunId = Trip.PickupEvent.RunId = Trip.TripRun.RunId;
                                forceOutputList[0].Run.UpdateSummary();
                                _tripsToSchedule.RemoveAt(i);
                                i--;
                            }
                        }
                    }

                    // No trip was placed this round, so more rounds would change nothing.
                    if (firstPassCnt == _tripsToSchedule.Count())
                        break;
                }
            }

            // Every run, canceled ones included, is refreshed and summarized so callers read
            // current figures.
            foreach (IRun myRun in _runList)
            {
                List<Guid> corruptTrips;
                schAlgo.FillInRunInfo(myRun, _spaceTypeCountDict, false, out corruptTrips, _schAlgoConstants);
                myRun.UpdateSummary();
            }
            TimeSpan elapsed = DateTime.Now - startTime;

            // Set last, after every run is refreshed, so a poller that sees "Done!" reads finished
            // runs.
            StatusMessage = "Done!";

        }
    }
}
