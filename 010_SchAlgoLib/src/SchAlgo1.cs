/*
 * Scores where a new trip's pickup and dropoff could be inserted into vehicle runs, and recomputes
 * a run's estimated times, distances, seat use and schedule violations. FindBestSolution and
 * FindBestForceForRun call GetForceResults. GetForceResults copies a run with CreateTempRun,
 * inserts the pair at each allowed pickup and dropoff position, re-simulates the copy with
 * FillInRunInfo, records an NForceResult and resets the copy with RestoreRunValues. FindBestForce
 * then filters and ranks those results. FillInRunInfo reads per-trip seat counts from the shared
 * _spaceTypeCountDict, so every entry point builds or replaces that dictionary before simulating.
 * The public fill-in methods and MoveEvent run the same simulation directly on a caller's run,
 * changing it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SchAlgoLib.Model;
using SchAlgoLib;

namespace SchAlgoLib
{
    /// <summary>
    /// An instance carries state between calls: the per-trip seat counts in _spaceTypeCountDict,
    /// which each scoring or fill-in call rebuilds or replaces, and the two trivial-rejection
    /// settings that GetForceResults reads.
    /// </summary>
    public class SchAlgo1
    {
        /// <summary>
        /// Space-type code of a break row. Breaks add no distance or travel time and never move the
        /// current leg's endpoint. CreateCapcityDict leaves them out of its load count. In
        /// GetForceResults the new pickup never goes straight after a break start (a pickup with
        /// this code), and the new dropoff never goes straight before one. Most break checks also
        /// accept the bare literal "BRK".
        /// </summary>
        private const string _BREAK_SPACE_TYPE = "[BRK]";

        private const int _reqPickupTimeSchLateMinutes = 60;
        /// <summary>
        /// Seat counts per trip GUID, each a space-type-to-count map built by CreateSpaceCountDict
        /// from that trip's pickup. FillInRunInfo and FillInRunEtas list a trip missing here as
        /// corrupt and skip its row. CreateCapcityDict has no such guard and needs every trip it
        /// counts to be present.
        /// </summary>
        private Dictionary<Guid, Dictionary<ISpaceType, int>> _spaceTypeCountDict;

        /// <summary>
        /// On by default. When set, GetForceResults may narrow the not-same-day search range using
        /// TrivialRejectionWindow. When cleared, the whole run is searched unless a time window
        /// applies.
        /// </summary>
        private bool _trivialRejection = true;
        public bool TrivialRecection
        {
            get { return _trivialRejection; }
            set { _trivialRejection = value; }
        }

        /// <summary>
        /// Minutes, 60 by default. GetForceResults compares it with the gap between the new trip's
        /// reference time and each existing row's NoSoonerThan or NoLaterThan.
        /// </summary>
        public double _trivRejectWindowMinutes = 60;
        public double TrivialRejectionWindow
        {
            get { return _trivRejectWindowMinutes; }
            set { _trivRejectWindowMinutes = value; }
        }

        /// <summary>
        /// Builds one trip's seat demand. The main rider counts as one seat of its own SpaceType.
        /// AdditionalPassengerString adds entries separated by ';', each a space-type code and a
        /// count joined by '|'. Example: SpaceType S with "S|2;T|1" gives S=3 and T=1. Codes are
        /// resolved through constants.SpaceTypeDict, whose indexer throws KeyNotFoundException for
        /// an unknown code; a non-numeric count makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public Dictionary<ISpaceType, int> CreateSpaceCountDict(IRunEvent myEvent, SchAlgoConstants constants)
        {
            Dictionary<ISpaceType, int> _spaceCountDict = new Dictionary<ISpaceType, int>();
            if (myEvent.SpaceType != null)
                _spaceCountDict.Add(constants.SpaceTypeDict[myEvent.SpaceType], 1);

            // With no extra riders, the map holds just the main rider, or nothing at all when
            // SpaceType is null.
            if (string.IsNullOrEmpty(myEvent.AdditionalPassengerString))
                return _spaceCountDict;

            foreach (string passengerEntry in myEvent.AdditionalPassengerString.Split(';'))
            {
                // Splitting on ';' keeps empty pieces, so a trailing or doubled ';' is skipped
                // here. A piece that does not give exactly two non-empty parts around '|' is
                // ignored.
                if (!string.IsNullOrEmpty(passengerEntry))
                {
                    string[] entryParts = passengerEntry.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    if (entryParts.Length == 2)
                    {
                        ISpaceType spaceType = constants.SpaceTypeDict[entryParts[0]];
                        int count = Convert.ToInt32(entryParts[1]);
                        // A code listed twice, or one matching the main rider's type, adds to the
                        // existing count rather than replacing it.
                        if (_spaceCountDict.ContainsKey(spaceType))
                            _spaceCountDict[spaceType] += count;
                        else
                            _spaceCountDict.Add(spaceType, count);

                    }
                }
            }

            return _spaceCountDict;
        }

        /// <summary>
        /// Returns every run's best insert, ranked. Each run still under MaxEventsPerRun is scored
        /// by FindBestForceForRun, and the per-run winners are then pulled out one at a time with
        /// FindBestForce. A run with no acceptable insert contributes nothing, so the list may be
        /// empty. Limits come from the violation set at key 0 of DictUseFundingSourceVioSet.
        /// </summary>
        public List<NForceResult> FindBestSolution(List<IRun> runList, IRunEvent puEvent, IRunEvent doEvent, Dictionary<Guid, Dictionary<ISpaceType, int>> spaceTypeCountDict, bool isSameDay, bool useTimeWindow, SchAlgoConstants constants, bool doingBatch, bool includeDistToPickup)
        {
            // Caller-supplied counts are used as given. Otherwise they are built from every run's
            // pickups plus the new trip, keeping the first map for a duplicate GUID.
            // GetForceResults rebuilds the field for each run it scores.
            if (spaceTypeCountDict != null)
            {
                _spaceTypeCountDict = spaceTypeCountDict;
            }
            else
            {
                _spaceTypeCountDict = new Dictionary<Guid, Dictionary<ISpaceType, int>>();
                foreach (IRun run in runList)
                {
                    foreach (IRunEvent checkRow in (from x in run.Events where x.EventType == RunEventEnum.RunEventType.Pickup select x))
                    {
                        if (!_spaceTypeCountDict.ContainsKey(checkRow.TripGUID))
                            _spaceTypeCountDict.Add(checkRow.TripGUID, CreateSpaceCountDict(checkRow, constants));
                    }
                }
                if (!_spaceTypeCountDict.ContainsKey(puEvent.TripGUID))
                    _spaceTypeCountDict.Add(puEvent.TripGUID, CreateSpaceCountDict(puEvent, constants));
            }

            List<NForceResult> retList = new List<NForceResult>();
            List<NForceResult> forceResultList = new List<NForceResult>();
            foreach (IRun checkRun in runList)
            {
                // The event count includes the pull-out and pull-in rows, so a limit of 10 admits
                // runs of at most 9 rows before the insert.
                if (checkRun.Events.Count < constants.DictUseFundingSourceVioSet[0].MaxEventsPerRun)
                {
                    // The final true requests DistanceToPickup for every scored insert.
                    NForceResult forceResult = FindBestForceForRun(puEvent, doEvent, checkRun, isSameDay, useTimeWindow, constants, doingBatch, true);
                    if (forceResult != null)
                        forceResultList.Add(forceResult);
                }
            }

            NForceResult best;
            // Each pass takes the top acceptable result and removes it, so the list ends up
            // best-first. It stops once FindBestForce finds nothing left that passes its filter.
            // Example: winners A (no violations), B (a capacity violation the set allows) and C
            // (over the distance limit) give [A, B].
            while ((best = FindBestForce(forceResultList, constants.DictUseFundingSourceVioSet[0])) != null)
            {
                retList.Add(best);
                forceResultList.Remove(best);
            }

            return retList;
        }

        /// <summary>
        /// Scores every position in the run and picks one without FindBestForce's acceptance
        /// filter, so it returns a result whenever any position was tried. It skips the capacity
        /// trivial rejection and never fills DistanceToPickup. Tiers, in order: no capacity or OBT
        /// violation; then no capacity violation; then no OBT violation; then anything. The first
        /// tier sorts by summed violation minutes, then DistanceDifference; the others sort by
        /// minutes only.
        /// </summary>
        public NForceResult FindBestForceForRun1(IRunEvent puEvent, IRunEvent doEvent, IRun run, bool isSameDay, bool useTimeWindow, SchAlgoConstants constants, bool doingBatch)
        {
            // The two false arguments turn off the capacity trivial rejection and
            // DistanceToPickup.
            List<NForceResult> forceResultList = GetForceResults(puEvent, doEvent, run, false, isSameDay, useTimeWindow, constants, doingBatch, false);
            if (forceResultList == null)
                return null;

            var possible = from f in forceResultList.Where(f => f != null) // has a valid force
                           orderby f.ApptPickupSchEarlyViolationTotalMinutes + f.ApptPickupSchLateViolationTotalMinutes +
                                     f.ApptDropoffSchLateViolationTotalMinute + f.ReturnPickupSchLateViolationTotalMinutes + f.ReturnPickupSchEarlyViolationTotalMinutes ascending, f.DistanceDifference
                           select f;

            // Example: option X has 0 late minutes but a capacity violation, and option Y has 10
            // late minutes and no violation flags. Y wins, because the tiers are checked before
            // the minutes.
            if (possible.Count() > 0)
            {
                var possibleNoViolations = from f in possible
                                where f != null && !f.HasCapacityViolation && !f.HasOBTViolation
                                orderby f.ApptPickupSchEarlyViolationTotalMinutes + f.ApptPickupSchLateViolationTotalMinutes +
                                          f.ApptDropoffSchLateViolationTotalMinute + f.ReturnPickupSchLateViolationTotalMinutes + f.ReturnPickupSchEarlyViolationTotalMinutes ascending, f.DistanceDifference
                                select f;
                if (possibleNoViolations.Count() > 0)
                {
                    return possibleNoViolations.First();
                }
                else
                {
                    var possibleNoCapacityViolations = from f in possible
                                    where f != null && !f.HasCapacityViolation
                                    orderby f.ApptPickupSchEarlyViolationTotalMinutes + f.ApptPickupSchLateViolationTotalMinutes +
                                              f.ApptDropoffSchLateViolationTotalMinute + f.ReturnPickupSchLateViolationTotalMinutes + f.ReturnPickupSchEarlyViolationTotalMinutes ascending
                                    select f;
                    if (possibleNoCapacityViolations.Count() > 0)
                    {
                        return possibleNoCapacityViolations.First();
                    }
                    else
                    {
                        var possibleNoOBTViolations = from f in possible
                                        where f != null && !f.HasOBTViolation
                                        orderby f.ApptPickupSchEarlyViolationTotalMinutes + f.ApptPickupSchLateViolationTotalMinutes +
                                                  f.ApptDropoffSchLateViolationTotalMinute + f.ReturnPickupSchLateViolationTotalMinutes + f.ReturnPickupSchEarlyViolationTotalMinutes ascending
                                        select f;
                        if (possibleNoOBTViolations.Count() > 0)
                        {
                            return possibleNoOBTViolations.First();
                        }
                        else
                        {
                            return possible.First();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Core scoring for one run. It works on a copy from CreateTempRun, so the caller's event
        /// rows are not re-simulated. It narrows the pickup range by trivial rejection or a time
        /// window. Then, for each pickup slot i and dropoff slot j, it inserts the pair,
        /// re-simulates, records an NForceResult and undoes the insert. It returns null for a null
        /// run or when the trivial capacity check rejects the run, otherwise a possibly empty list.
        /// Reported indexes are positions in the original run.
        /// </summary>
        private List<NForceResult> GetForceResults(IRunEvent puEvent, IRunEvent doEvent, IRun run, bool doCapacityTrivialRecjection, bool isSameDay, bool useTimeWindow, SchAlgoConstants contants, bool isPartOfBatch, bool includeDistToPickup)
        {
            // checkpoint and details record which branches ran, as a counter and as text.
            List<Guid> corruptTrips; int checkpoint = 0;
            string details = string.Empty;
            if (run == null)
                return null;

            // Trivial capacity rejection: a run whose capacity type lists no positive capacity for
            // the pickup's main SpaceType is dropped before any simulation. Extra riders are not
            // considered. The empty catch means a failed lookup, such as a CapacityType missing
            // from the dictionary, leaves the run in play.
            if (!contants.DictUseFundingSourceVioSet[0].AllowCapacityViolation && doCapacityTrivialRecjection)
            {
                details = "!vioSet.AllowCapacityViolation && doCapacityTrivialRecjection";
                checkpoint++;
                try
                {
                    // Only entries with Capapcity above zero count, so a type listed with zero
                    // capacity rejects the run just like an unlisted one.
                    if ((from x in contants.CapacityTypeDictionary[run.CapacityType].SpaceTypeCapcities where x.SpaceType == puEvent.SpaceType && x.Capapcity > 0 select x).Count() == 0)
                        return null;
                }
                catch { }
            }

            checkpoint++;
            // Counts for this run's pickups plus the new trip replace whatever the field held, so
            // FillInRunInfo does not report the new pickup and dropoff as corrupt.
            _spaceTypeCountDict = new Dictionary<Guid, Dictionary<ISpaceType, int>>();
            foreach (IRunEvent checkRow in (from x in run.Events where x.EventType == RunEventEnum.RunEventType.Pickup select x))
            {
                if (!_spaceTypeCountDict.ContainsKey(checkRow.TripGUID))
                    _spaceTypeCountDict.Add(checkRow.TripGUID, CreateSpaceCountDict(checkRow, contants));
            }
            if (!_spaceTypeCountDict.ContainsKey(puEvent.TripGUID))
                _spaceTypeCountDict.Add(puEvent.TripGUID, CreateSpaceCountDict(puEvent, contants));

            checkpoint++;

            int count = 0, curIndex;
            List<NForceResult> forceResultList = new List<NForceResult>();
            // tempRun is the copy the inserts are tried on. In same-day mode it may start with a
            // pull-out placed at the last ping, leaving out every row up to the last one with
            // actual times, and count receives that offset. oneDayRun is a full copy, used only to
            // measure distances over the whole day.
            Run tempRun = CreateTempRun(run, isSameDay, out count);

            Run oneDayRun = null;
            if (isSameDay)
                oneDayRun = CreateTempRun(run, false, out curIndex);

            // Default range: every row of the copy may precede the new pickup.
            int startIndex = 0;
            int endIndex = tempRun.Events.Count;

            // Maps each original row's ServiceId to that row, keeping the first row for a
            // duplicate id. RestoreRunValues uses it to reset each copied row after a try, so
            // every row left in the copy at that point needs a matching ServiceId here.
            Dictionary<int, IRunEvent> runEventDict = new Dictionary<int, IRunEvent>();
            foreach (IRunEvent rowEvent in run.Events)
            {
                if (!runEventDict.ContainsKey(rowEvent.ServiceId))
                    runEventDict.Add(rowEvent.ServiceId, rowEvent);
            }
            // Trivial rejection by time, for runs on other days. The new trip's reference time is
            // the pickup's NoSoonerThan, or the dropoff's NoLaterThan when that is null. The range
            // is only narrowed for copies with more than two rows.
            if (!isSameDay)
            {
                details += " not same day ";
                DateTime? noSoonerThan;
                noSoonerThan = puEvent.NoSoonerThan ?? doEvent.NoLaterThan ?? null;
                if (tempRun.Events.Count > 2 && noSoonerThan != null && TrivialRecection)
                {
                    details += " tempRun.Events.Count > 2 ";
                    int i;
                    int testStartIndex = 1;
                    bool endIndexMoved = false;
                    // If any row has an arrive or perform time, the search starts at the last
                    // interior row that has one, found by scanning back from the row before
                    // pull-in. The next loop then stops above that row.
                    if ((from x in tempRun.Events where x.PerformDateTime != null || x.ArriveDateTime != null select x).Count() > 0)
                    {
                        for (int checkRow = tempRun.Events.Count - 2; checkRow >= 1; checkRow--)
                        {
                            if (tempRun.Events[checkRow].ArriveDateTime == null && tempRun.Events[checkRow].PerformDateTime == null)
                                continue;

                            startIndex = testStartIndex = checkRow;
                            break;
                        }
                    }
                    details += "; after first loop ";
                    // Scans back from the row before pull-in, skipping canceled rows and rows with
                    // neither bound. The first row met that is at least the window after the
                    // reference time sets endIndex one past it, once. While startIndex is still 0,
                    // the first row at least the window before it sets startIndex one row earlier
                    // and ends the scan. Example, window 60, reference 10:00: a row at 12:00
                    // closes the range after it, and a row at 8:30 further back opens it one row
                    // before that row.
                    for (i = tempRun.Events.Count - 2; i > testStartIndex; i--)
                    {
                        if (tempRun.Events[i].IsCanceled == true)
                            continue;

                        DateTime? diffDate = null;
                        if (tempRun.Events[i].NoSoonerThan != null)
                            diffDate = tempRun.Events[i].NoSoonerThan;
                        else if (tempRun.Events[i].NoLaterThan != null)
                            diffDate = tempRun.Events[i].NoLaterThan;

                        if (diffDate != null)
                        {
                            // Positive when the row's time is earlier than the new trip's
                            // reference time.
                            TimeSpan? timeAfterEvent = noSoonerThan.Value - diffDate.Value;
                            if (!endIndexMoved)
                            {
                                // diffDate minus the reference time, positive when the row is
                                // later than the new trip.
                                if ((diffDate.Value - noSoonerThan.Value).TotalMinutes >= TrivialRejectionWindow)
                                {
                                    endIndex = i + 1;
                                    endIndexMoved = true;
                                }
                            }
                            if (startIndex == 0)
                            {
                                if (timeAfterEvent.Value.TotalMinutes >= TrivialRejectionWindow)
                                {
                                    startIndex = i - 1;
                                    break;
                                }

                                if (tempRun.Events[i].ArriveDateTime == null && tempRun.Events[i].PerformDateTime == null)
                                    continue;

                                // When a row with actual times is met first, startIndex goes just
                                // after it, capped at the row before pull-in, and endIndex goes to
                                // the row before pull-in. If the two are equal, the single-insert
                                // path below runs.
                                startIndex = i < tempRun.Events.Count - 2 ? i + 1 : tempRun.Events.Count - 2;
                                endIndex = tempRun.Events.Count - 2;
                                break;
                            }
                        }
                    }
                    details += "; after second loop ";
                }
            }

            checkpoint++;
            Dictionary<string, int> rowCapacity = null;
            int onBoard = 0;
            // In same-day mode with dropped rows, the load already aboard is replayed from the
            // original run up to the last row with actual times. The copy then starts with the
            // right per-type counts and onBoard.
            if (count > 0 & isSameDay)
            {
                details = details + " CreateCapcityDict up to:" + count.ToString();
                rowCapacity = CreateCapcityDict(run, run.Events[count].ServiceId, out onBoard, contants);
            }

            checkpoint++; details += " before FillInRunInfo ";

            // Baseline pass over the unchanged copy; it sets the ETAs that CalcTimeWindowsIndex
            // reads. Batch runs use the funding-source sets directly. Otherwise, when the key-0
            // set has type SingleInsert, the single-insert sets are used instead. The same choice
            // is made before every later pass.
            if (isPartOfBatch)
            {
                FillInRunInfo(tempRun, isSameDay, rowCapacity, onBoard, out corruptTrips, contants, contants.DictUseFundingSourceVioSet);
            }
            else
            {
                Dictionary<int, NViolationSet> vioDict = (contants.DictUseFundingSourceVioSet[0].Type == NViolationSet.SetType.SingleInsert)
                                        ? contants.DictSingleInsertFundingSourceVioSet : contants.DictUseFundingSourceVioSet;

                FillInRunInfo(tempRun, isSameDay, rowCapacity, onBoard, out corruptTrips, contants, vioDict);
            }

            details += " after FillInRunInfo ";
            double totalDistance = tempRun.EstimatedDistanceInMiles;
            // When the range collapses to one spot, only one layout is tried: the pickup right
            // after row startIndex and the dropoff right after the pickup.
            if (startIndex == endIndex)
            {
                details += " startIndex == endIndex ";
                // only loop once since we don't have info moving pickups up or down
                tempRun.Events.Insert(startIndex + 1, puEvent);
                // After the pickup goes in at startIndex + 1, the dropoff at startIndex + 2 lands
                // directly behind it.
                tempRun.Events.Insert(startIndex + 2, doEvent);

                if (isPartOfBatch)
                {
                    FillInRunInfo(tempRun, isSameDay, rowCapacity, onBoard, out corruptTrips, contants, contants.DictUseFundingSourceVioSet);
                }
                else
                {
                    Dictionary<int, NViolationSet> vioDict = (contants.DictUseFundingSourceVioSet[0].Type == NViolationSet.SetType.SingleInsert)
                                            ? contants.DictSingleInsertFundingSourceVioSet : contants.DictUseFundingSourceVioSet;

                    FillInRunInfo(tempRun, isSameDay, rowCapacity, onBoard, out corruptTrips, contants, vioDict);
                }

                // DistanceToPickup is the Distance of the first row of the new trip that has a
                // ReqTime, which is the leg into that row. It is null unless requested.
                NForceResult forceResult = new NForceResult
                {
                    Run = run,
                    DropoffIndex = startIndex + 2 + count,
                    DistanceAfterForce = tempRun.EstimatedDistanceInMiles,
                    DistanceDifference = (tempRun.EstimatedDistanceInMiles - run.EstimatedDistanceInMiles),
                    TotalDistanceAfterForce = tempRun.TotalEstimatedDistanceInMiles,
                    TotalDistanceDifference = tempRun.TotalEstimatedDistanceInMiles - run.TotalEstimatedDistanceInMiles,
                    TotalDistanceBeforeForce = run.TotalEstimatedDistanceInMiles,
                    DistanceToPickup = includeDistToPickup ? tempRun.Events.Where(e => e.TripGUID == puEvent.TripGUID && e.ReqTime.HasValue).Select(d => d.Distance).FirstOrDefault() : (double?)null,
                    PickupIndex = startIndex + 1 + count,
                    HasCapacityViolation = tempRun.HasCapacityViolation,
                    HasOBTViolation = tempRun.HasOBTViolation,
                    HasApptPickupAllowedSchEarlyViolation = tempRun.HasApptPickupAllowedSchEarlyViolation,
                    HasApptPickupAllowedSchLateViolation = tempRun.HasApptPickupAllowedSchLateViolation,
                    HasApptDropoffAllowedSchLateViolation = tempRun.HasApptDropoffAllowedSchLateViolation,
                    HasReturnPickupAllowedSchLateViolation = tempRun.HasReturnPickupAllowedSchLateViolation,
                    HasReturnPickupAllowedSchEarlyViolation = tempRun.HasReturnPickupAllowedSchEarlyViolation,
                    ApptDropoffSchLateViolationTotalMinute = tempRun.ApptDropoffSchLateViolationTotalMinute,
                    ApptPickupSchLateViolationTotalMinutes = tempRun.ApptPickupSchLateViolationTotalMinutes,
                    ApptPickupSchEarlyViolationTotalMinutes = tempRun.ApptPickupSchEarlyViolationTotalMinutes,
                    ReturnPickupSchEarlyViolationTotalMinutes = tempRun.ReturnPickupSchEarlyViolationTotalMinutes,
                    ReturnPickupSchLateViolationTotalMinutes = tempRun.ReturnPickupSchLateViolationTotalMinutes,
                    IsSelected = false
                };
                forceResultList.Add(forceResult);
                
                // The pair is removed by reference before RestoreRunValues runs, because the
                // restore looks up every remaining row by ServiceId.
                tempRun.Events.Remove(puEvent);
                tempRun.Events.Remove(doEvent);
                RestoreRunValues(tempRun, run, runEventDict);
                return forceResultList;
            }
            
            details += " else ";

            // A time window replaces the range only when CalcTimeWindowsIndex found both ends in
            // order. It uses the violation set for the pickup's funding source.
            if (useTimeWindow)
            {
                int startTime, endTime;
                CalcTimeWindowsIndex(tempRun, puEvent, doEvent, contants.DictUseFundingSourceVioSet[puEvent.FundingSourceId], out startTime, out endTime, contants);
                // Example: a window returning 1 and 4 limits the pickup to follow rows 1 through
                // 3.
                if (startTime >= 0 && endTime > startTime)
                {
                    startIndex = startTime;
                    endIndex = endTime;
                }
            }

            // loop, moving from startIndex to endIndex performing the insert at each version (i+j*2)
            for (int i = startIndex; i < endIndex; i++)
            {
                // Row i is the row the new pickup follows.
                if (tempRun.Events[i].SpaceType == _BREAK_SPACE_TYPE && tempRun.Events[i].EventType == RunEventEnum.RunEventType.Pickup)
                    continue; // can't insert on top of another break

                // Dropoff slot j runs up to the last row, so the dropoff can end up just before
                // pull-in. The pickup is inserted first, so the dropoff lands just before original
                // row j. Example, with pull-out PO and pull-in PI, rows [PO, A, B, PI], i=0 and
                // j=2: the pickup gives [PO, pu, A, B, PI], and inserting at 3 gives [PO, pu, A,
                // do, B, PI].
                for (int j = i + 1; j < tempRun.Events.Count; j++)
                {
                    // A break start at j would be the row directly after the new dropoff.
                    if (tempRun.Events[j].SpaceType == _BREAK_SPACE_TYPE && tempRun.Events[j].EventType == RunEventEnum.RunEventType.Pickup)
                        continue; // can't insert on top of another break

                    //can't insert a break at the first location, they can't start with a break
                    if (i == 0 && j == 1 && tempRun.Events[j].SpaceType == _BREAK_SPACE_TYPE)
                        break;

                    //cannot put a drop after a break in the first position
                    if (i == 0 && j == 2 && tempRun.Events[j].SpaceType == _BREAK_SPACE_TYPE && tempRun.Events[j].EventType == RunEventEnum.RunEventType.Dropoff)
                        break;
                    
                    // With j equal to i + 1, the dropoff lands directly after the pickup.
                    tempRun.Events.Insert(i + 1, puEvent);
                    tempRun.Events.Insert(j + 1, doEvent);

                    if (isPartOfBatch)
                    {
                        FillInRunInfo(tempRun, isSameDay, rowCapacity, onBoard, out corruptTrips, contants, contants.DictUseFundingSourceVioSet);
                    }
                    else
                    {
                        Dictionary<int, NViolationSet> vioDict = (contants.DictUseFundingSourceVioSet[0].Type == NViolationSet.SetType.SingleInsert)
                                                ? contants.DictSingleInsertFundingSourceVioSet : contants.DictUseFundingSourceVioSet;

                        FillInRunInfo(tempRun, isSameDay, rowCapacity, onBoard, out corruptTrips, contants, vioDict);
                    }

                    // Same-day copies lack the dropped rows. The pair is therefore also inserted
                    // into the full-day copy, and only distances are recomputed there. Those
                    // whole-day totals replace the copy's, so the comparison with the original run
                    // covers the whole day.
                    if (isSameDay)
                    {
                        // Row k of the copy is row k + count of the run, so these are the same
                        // slots in the full-day list.
                        oneDayRun.Events.Insert(i + 1 + count, puEvent);
                        oneDayRun.Events.Insert(j + 1 + count, doEvent);
                        FillInRunDistances(oneDayRun);

                        tempRun.EstimatedDistanceInMiles = oneDayRun.EstimatedDistanceInMiles;
                        tempRun.TotalEstimatedDistanceInMiles = oneDayRun.TotalEstimatedDistanceInMiles;
                    }

                    // PickupIndex and DropoffIndex give where the pair now sits in the full run.
                    // Example: count 2, i=3, j=5. The pickup is at 4 in the copy and 6 in the run;
                    // the dropoff is at 6 in the copy and 8 in the run.
                    NForceResult forceResult = new NForceResult
                    {
                        Run = run,
                        DropoffIndex = j + 1 + count,
                        DistanceAfterForce = tempRun.EstimatedDistanceInMiles,
                        DistanceDifference = tempRun.EstimatedDistanceInMiles - run.EstimatedDistanceInMiles,
                        TotalDistanceDifference = tempRun.TotalEstimatedDistanceInMiles - run.TotalEstimatedDistanceInMiles,
                        TotalDistanceAfterForce = tempRun.TotalEstimatedDistanceInMiles,
                        DistanceToPickup = includeDistToPickup ? tempRun.Events.Where(e => e.TripGUID == puEvent.TripGUID && e.ReqTime.HasValue).Select(d => d.Distance).FirstOrDefault() : (double?)null,
                        TotalDistanceBeforeForce = run.TotalEstimatedDistanceInMiles,
                        PickupIndex = i + 1 + count,
                        HasCapacityViolation = tempRun.HasCapacityViolation,
                        HasOBTViolation = tempRun.HasOBTViolation,
                        HasApptPickupAllowedSchEarlyViolation = tempRun.HasApptPickupAllowedSchEarlyViolation,
                        HasApptPickupAllowedSchLateViolation = tempRun.HasApptPickupAllowedSchLateViolation,
                        HasApptDropoffAllowedSchLateViolation = tempRun.HasApptDropoffAllowedSchLateViolation,
                        HasReturnPickupAllowedSchLateViolation = tempRun.HasReturnPickupAllowedSchLateViolation,
                        HasReturnPickupAllowedSchEarlyViolation = tempRun.HasReturnPickupAllowedSchEarlyViolation,
                        ApptDropoffSchLateViolationTotalMinute = tempRun.ApptDropoffSchLateViolationTotalMinute,
                        ApptPickupSchLateViolationTotalMinutes = tempRun.ApptPickupSchLateViolationTotalMinutes,
                        ApptPickupSchEarlyViolationTotalMinutes = tempRun.ApptPickupSchEarlyViolationTotalMinutes,
                        ReturnPickupSchEarlyViolationTotalMinutes = tempRun.ReturnPickupSchEarlyViolationTotalMinutes,
                        ReturnPickupSchLateViolationTotalMinutes = tempRun.ReturnPickupSchLateViolationTotalMinutes,
                        IsSelected = false
                    };
                    forceResultList.Add(forceResult);

                    // Undone in the same order as in the single-insert path, for both copies, so
                    // the next try starts from the baseline values.
                    tempRun.Events.Remove(puEvent);
                    tempRun.Events.Remove(doEvent);
                    RestoreRunValues(tempRun, run, runEventDict);

                    if (isSameDay)
                    {
                        oneDayRun.Events.Remove(puEvent);
                        oneDayRun.Events.Remove(doEvent);
                        RestoreRunValues(oneDayRun, run, runEventDict);
                    }
                }
            }
            return forceResultList;
        }

        /// <summary>
        /// Finds a range of rows whose baseline ETAs fall around the new pickup. The window opens
        /// at the pickup's ReqTime less ApptPickupAllowedSchEarlyMinutes and lasts twice the direct
        /// pickup-to-dropoff travel time. startIndex is one before the first row with an ETA past
        /// the opening; endIndex is the first later row past the close. Either stays -1 if not
        /// found. Example: ReqTime 9:00, early 15 and travel 20 give a window of 8:45 to 9:25. ETAs
        /// 8:30, 8:50, 9:10 and 9:40 at rows 1 to 4 give startIndex 1 and endIndex 4.
        /// </summary>
        private void CalcTimeWindowsIndex(IRun myRun, IRunEvent puEvent, IRunEvent doEvent, NViolationSet vioSet, out int startIndex, out int endIndex, SchAlgoConstants constants)
        {
            startIndex = -1;
            endIndex = -1;

            // Both ends are converted with GeometricsBLL.ToWorld so the leg can be measured as a
            // WorldLine.
            GeometricsBLL geomBLL = new GeometricsBLL();

            NLocation puLocation = new NLocation();
            puLocation.Latitude = puEvent.EventLocation.Latitude;
            puLocation.Longitude = puEvent.EventLocation.Longitude;
            NLocation doLocation = new NLocation();
            doLocation.Latitude = doEvent.EventLocation.Latitude;
            doLocation.Longitude = doEvent.EventLocation.Longitude;

            WorldPoint wPickup = geomBLL.ToWorld(puLocation);
            WorldPoint wDropoff = geomBLL.ToWorld(doLocation);

            WorldLine newLine = new WorldLine(wPickup, wDropoff);

            TimeSpan travelTime = new TimeSpan();
            // A break gets zero travel time, so its window has no width. The pickup needs a
            // ReqTime, because .Value on a null one throws InvalidOperationException.
            if (puEvent.SpaceType != "BRK" && puEvent.SpaceType != _BREAK_SPACE_TYPE)
                travelTime = TravelTime(newLine, puEvent.ReqTime.Value, constants);

            DateTime schEtaEarlyStart = puEvent.ReqTime.Value.AddMinutes(-vioSet.ApptPickupAllowedSchEarlyMinutes);
            // Twice the direct travel time bounds how far past the opening the ETAs may run.
            DateTime schEtaEarlyEnd = schEtaEarlyStart.AddMinutes(travelTime.TotalMinutes * 2);

            for (int i = 1; i < myRun.Events.Count - 1; i++)
            {
                if (startIndex == -1)
                {
                    if (myRun.Events[i].ETA.HasValue)
                    {
                        if (myRun.Events[i].ETA.Value > schEtaEarlyStart)
                        {
                            startIndex = i - 1;
                            // The row that opens the range is not tested against the close.
                            continue;
                        }
                    }
                }
                if (endIndex == -1)
                {
                    if (myRun.Events[i].ETA.HasValue)
                    {
                        if (myRun.Events[i].ETA.Value > schEtaEarlyEnd)
                        {
                            endIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scores one run with the trivial capacity check on. Returns the best result that passes
        /// FindBestForce's filter under the key-0 set, or null.
        /// </summary>
        public NForceResult FindBestForceForRun(IRunEvent puEvent, IRunEvent doEvent, IRun run, bool isSameDay, bool useTimeWindow, SchAlgoConstants constants, bool doingBatch, bool includeDistToPickup = false)
        {
            List<NForceResult> forceResultList = GetForceResults(puEvent, doEvent, run, true, isSameDay, useTimeWindow, constants, doingBatch, includeDistToPickup);
            return FindBestForce(forceResultList, constants.DictUseFundingSourceVioSet[0]);
        }

        /// <summary>
        /// Resets the copy's run totals and each row's simulated fields to the original's values,
        /// so every candidate insert starts from the same state.
        /// </summary>
        private void RestoreRunValues(IRun tempRun, IRun run, Dictionary<int, IRunEvent> runEventDict)
        {
            tempRun.EstimatedDistanceInMiles = run.EstimatedDistanceInMiles;
            tempRun.HasCapacityViolation = run.HasCapacityViolation;
            tempRun.HasOBTViolation = run.HasOBTViolation;

            tempRun.HasApptPickupAllowedSchEarlyViolation = run.HasApptPickupAllowedSchEarlyViolation;
            tempRun.HasApptPickupAllowedSchLateViolation = run.HasApptPickupAllowedSchLateViolation;
            tempRun.HasApptDropoffAllowedSchLateViolation = run.HasApptDropoffAllowedSchLateViolation;
            tempRun.HasReturnPickupAllowedSchLateViolation = run.HasReturnPickupAllowedSchLateViolation;
            tempRun.HasReturnPickupAllowedSchEarlyViolation = run.HasReturnPickupAllowedSchEarlyViolation;

            tempRun.ApptDropoffSchLateViolationTotalMinute = run.ApptDropoffSchLateViolationTotalMinute;
            tempRun.ApptPickupSchLateViolationTotalMinutes = run.ApptPickupSchLateViolationTotalMinutes;
            tempRun.ApptPickupSchEarlyViolationTotalMinutes = run.ApptPickupSchEarlyViolationTotalMinutes;

            tempRun.ReturnPickupSchEarlyViolationTotalMinutes = run.ReturnPickupSchEarlyViolationTotalMinutes;
            tempRun.ReturnPickupSchLateViolationTotalMinutes = run.ReturnPickupSchLateViolationTotalMinutes;

            tempRun.Slack = run.Slack;

            for (int rowIndex = 0; rowIndex < tempRun.Events.Count; rowIndex++)
            {
                IRunEvent tempEvent = tempRun.Events[rowIndex];
                // Rows are matched by ServiceId. A row whose id is missing from runEventDict makes
                // the indexer throw KeyNotFoundException, so the inserted pair must be removed
                // before this runs.
                IRunEvent orgEvent = runEventDict[tempEvent.ServiceId];
                tempEvent.IsCanceled = orgEvent.IsCanceled;
                tempEvent.ETA = orgEvent.ETA;
                tempEvent.Distance = orgEvent.Distance;
                tempEvent.EventSequence = orgEvent.EventSequence;
                tempEvent.HasSchEarlyViolation = orgEvent.HasSchEarlyViolation;
                tempEvent.HasCapacityViolation = orgEvent.HasCapacityViolation;
                tempEvent.HasOBTViolation = orgEvent.HasOBTViolation;
                tempEvent.HasSchLateViolation = orgEvent.HasSchLateViolation;
                tempEvent.OBTViolationTotalMinutes = orgEvent.OBTViolationTotalMinutes;
                tempEvent.OnBoard = orgEvent.OnBoard;
                tempEvent.ReqTime = orgEvent.ReqTime;
                tempEvent.SchEarlyViolationTotalMinutes = orgEvent.SchEarlyViolationTotalMinutes;
                tempEvent.SchLateViolationTotalMinutes = orgEvent.SchLateViolationTotalMinutes;
                tempEvent.TravelTime = orgEvent.TravelTime;
                tempEvent.TravelTimeString = orgEvent.TravelTimeString;
                tempEvent.Violation = orgEvent.Violation;
            }
        }

        /// <summary>
        /// Copies a run's header and rows into new Run and RunEvent objects. The special case is a
        /// same-day run with a last ping, more than two rows and at least one performed row. There,
        /// every row up to the last one with an arrive or perform time is replaced by a single
        /// pull-out placed at the ping. startedAtIndex then returns the index of that last row, so
        /// copy positions can be shifted back. Otherwise all rows are copied and startedAtIndex is
        /// 0.
        /// </summary>
        private Run CreateTempRun(IRun run, bool isSameDay, out int startedAtIndex)
        {
            startedAtIndex = 0;
            Run tempRun = new Run
            {
                ExclusiveToFundingSourceIds = run.ExclusiveToFundingSourceIds,
                LastPing = run.LastPing,
                CapacityType = run.CapacityType,
                ToGarageAddressLocation = run.ToGarageAddressLocation,
                EstimatedDistanceInMiles = run.EstimatedDistanceInMiles,
                FromDateTime = run.FromDateTime,
                HasCapacityViolation = run.HasCapacityViolation,
                HasOBTViolation = run.HasOBTViolation,
                HasApptPickupAllowedSchEarlyViolation = run.HasApptPickupAllowedSchEarlyViolation,
                HasApptPickupAllowedSchLateViolation = run.HasApptPickupAllowedSchLateViolation,
                HasApptDropoffAllowedSchLateViolation = run.HasApptDropoffAllowedSchLateViolation,
                HasReturnPickupAllowedSchLateViolation = run.HasReturnPickupAllowedSchLateViolation,
                HasReturnPickupAllowedSchEarlyViolation = run.HasReturnPickupAllowedSchEarlyViolation,
                ApptDropoffSchLateViolationTotalMinute = run.ApptDropoffSchLateViolationTotalMinute,
                ApptPickupSchLateViolationTotalMinutes = run.ApptPickupSchLateViolationTotalMinutes,
                ApptPickupSchEarlyViolationTotalMinutes = run.ApptPickupSchEarlyViolationTotalMinutes,
                ReturnPickupSchEarlyViolationTotalMinutes = run.ReturnPickupSchEarlyViolationTotalMinutes,
                ReturnPickupSchLateViolationTotalMinutes = run.ReturnPickupSchLateViolationTotalMinutes,
                OBTViolationTotalMinutes = run.OBTViolationTotalMinutes,
                RunId = run.RunId,
                Events = new List<IRunEvent>(),
                RunName = run.RunName,
                Slack = run.Slack,
                Summary = run.Summary,
                ToDateTime = run.ToDateTime
            };
            int count = 0;
            startedAtIndex = 0;
            if (isSameDay && run.LastPing != null && run.Events.Count() > 2)
            {
                // Example, with pull-out PO and pull-in PI: rows [PO, A performed, B arrived, C,
                // PI]. The scan from C finds B at 2, so count is 3, the copy is [pull-out at ping,
                // C, PI] and startedAtIndex is 2.
                if ((from x in run.Events where x.PerformDateTime != null select x).Count() > 0)
                {
                    for (int i = run.Events.Count - 2; i >= 0; i--)
                    {
                        if (run.Events[i].ArriveDateTime == null && run.Events[i].PerformDateTime == null)
                            continue;

                        count = i + 1;
                        // Single throws unless the run has exactly one PullOut row.
                        IRunEvent row = (from x in run.Events where x.EventType == RunEventEnum.RunEventType.PullOut select x).Single();
                        // The synthetic row keeps the pull-out's identity, ServiceId and violation
                        // fields. Its arrive, perform, ETA and request times become the ping time,
                        // its TripType is Appointment, and its location becomes the ping's
                        // coordinates.
                        RunEvent newRow = new RunEvent
                        {
                            IsCanceled = row.IsCanceled,
                            ArriveLat = run.LastPing.Latitude,
                            ArriveLon = run.LastPing.Longitude,
                            ArriveDateTime = run.LastPing.DateTime,
                            ETA = run.LastPing.DateTime,
                            EventLocation = new NAddressLocation(row.EventLocation),
                            CustomerId = row.CustomerId,
                            Distance = row.Distance,
                            EventSequence = row.EventSequence,
                            EventType = row.EventType,
                            TripType = RunEventEnum.RunEventTripType.Appointment,
                            HasSchEarlyViolation = row.HasSchEarlyViolation,
                            HasCapacityViolation = row.HasCapacityViolation,
                            HasOBTViolation = row.HasOBTViolation,
                            HasSchLateViolation = row.HasSchLateViolation,
                            NoLaterThan = row.NoLaterThan,
                            NoSoonerThan = row.NoSoonerThan,
                            OBTViolationTotalMinutes = row.OBTViolationTotalMinutes,
                            OnBoard = row.OnBoard,
                            PerformLat = run.LastPing.Latitude,
                            PerformLon = run.LastPing.Longitude,
                            PerformDateTime = run.LastPing.DateTime,
                            ReqTime = run.LastPing.DateTime,
                            RunId = row.RunId,
                            SchEarlyViolationTotalMinutes = row.SchEarlyViolationTotalMinutes,
                            SchLateViolationTotalMinutes = row.SchLateViolationTotalMinutes,
                            ServiceId = row.ServiceId,
                            FundingSourceId = row.FundingSourceId,
                            PayeeFundingSourceId = row.PayeeFundingSourceId,
                            SpaceType = row.SpaceType,
                            TravelTime = row.TravelTime,
                            TravelTimeString = row.TravelTimeString,
                            TripGUID = row.TripGUID,
                            Violation = row.Violation
                        };
                        // This changes the original run, not the copy; tempRun has already taken
                        // the old FromDateTime.
                        run.FromDateTime = run.LastPing.DateTime;
                        newRow.EventLocation.Latitude = run.LastPing.Latitude;
                        newRow.EventLocation.Longitude = run.LastPing.Longitude;
                        tempRun.Events.Add(newRow);

                        break;
                    }
                    // startedAtIndex is the last row with actual times. The copy's row 1 is
                    // original row count, so adding startedAtIndex to a copy index gives the
                    // original index.
                    startedAtIndex = count - 1;
                }
            }
            // Rows from count onward are copied field by field; with count 0, this is every row.
            for (int i = count; i < run.Events.Count; i++)
            {
                IRunEvent row = run.Events[i];
                RunEvent newRow = new RunEvent
                {
                    IsCanceled = row.IsCanceled,
                    ArriveLat = row.ArriveLat,
                    ArriveLon = row.ArriveLon,
                    ArriveDateTime = row.ArriveDateTime,
                    ETA = row.ETA,
                    EventLocation = row.EventLocation,
                    CustomerId = row.CustomerId,
                    Distance = row.Distance,
                    EventSequence = row.EventSequence,
                    EventType = row.EventType,
                    TripType = row.TripType,
                    AdditionalPassengerString = row.AdditionalPassengerString,
                    DriverReqCancel = row.DriverReqCancel,
                    HasSchEarlyViolation = row.HasSchEarlyViolation,
                    HasCapacityViolation = row.HasCapacityViolation,
                    HasOBTViolation = row.HasOBTViolation,
                    HasSchLateViolation = row.HasSchLateViolation,
                    NoLaterThan = row.NoLaterThan,
                    NoSoonerThan = row.NoSoonerThan,
                    OBTViolationTotalMinutes = row.OBTViolationTotalMinutes,
                    OnBoard = row.OnBoard,
                    PerformLat = row.PerformLat,
                    PerformLon = row.PerformLon,
                    PerformDateTime = row.PerformDateTime,
                    ReqTime = row.ReqTime,
                    RunId = row.RunId,
                    SchEarlyViolationTotalMinutes = row.SchEarlyViolationTotalMinutes,
                    SchLateViolationTotalMinutes = row.SchLateViolationTotalMinutes,
                    ServiceId = row.ServiceId,
                    FundingSourceId = row.FundingSourceId,
                    PayeeFundingSourceId = row.PayeeFundingSourceId,
                    SpaceType = row.SpaceType,
                    TravelTime = row.TravelTime,
                    TravelTimeString = row.TravelTimeString,
                    TripGUID = row.TripGUID,
                    Violation = row.Violation
                };

                tempRun.Events.Add(newRow);
            }
            return tempRun;
        }

        /// <summary>
        /// Recomputes a run in place with the funding-source violation sets. Returns the GUIDs of
        /// trips that have no seat counts, or null when there are none. Counts come only from this
        /// run's pickups, so a trip whose dropoff is on the run but whose pickup is not gets
        /// listed. The simulation only runs when NumTrip is above zero.
        /// </summary>
        public void PublicFillInRunInfoGetCorruptTrips(IRun run, out List<Guid> corruptTrips, bool isSameDay, SchAlgoConstants contstants, DateTime nowForClient)
        {
            corruptTrips = null;

            if (run != null)
            {
                // Distance is cleared for any non-null run, even when the simulation below does
                // not run.
                run.EstimatedDistanceInMiles = 0;
            }
            if (run != null && run.Events != null && run.NumTrip > 0)
            {
                _spaceTypeCountDict = new Dictionary<Guid, Dictionary<ISpaceType, int>>();
                foreach (IRunEvent checkRow in (from x in run.Events where x.EventType == RunEventEnum.RunEventType.Pickup select x))
                {
                    if (!_spaceTypeCountDict.ContainsKey(checkRow.TripGUID))
                        _spaceTypeCountDict.Add(checkRow.TripGUID, CreateSpaceCountDict(checkRow, contstants));
                }
                FillInRunInfo(run, isSameDay, null, 0, out corruptTrips, contstants, contstants.DictUseFundingSourceVioSet, nowForClient);
            }
        }

        /// <summary>
        /// Same recomputation, but without the NumTrip check and without returning corrupt trips.
        /// dictTravelTime, keyed by ServiceId, supplies travel times that replace the computed ones
        /// for the rows it covers.
        /// </summary>
        public void PublicFillInRunInfo(IRun run, bool isSameDay, SchAlgoConstants constants, DateTime nowForClient, Dictionary<int, TimeSpan> dictTravelTime = null)
        {
            List<Guid> corruptTrips = null;
            if (run != null)
            {
                run.EstimatedDistanceInMiles = 0;
            }
            if (run != null && run.Events != null)
            {
                _spaceTypeCountDict = new Dictionary<Guid, Dictionary<ISpaceType, int>>();
                foreach (IRunEvent checkRow in (from x in run.Events where x.EventType == RunEventEnum.RunEventType.Pickup select x))
                {
                    if (!_spaceTypeCountDict.ContainsKey(checkRow.TripGUID))
                        _spaceTypeCountDict.Add(checkRow.TripGUID, CreateSpaceCountDict(checkRow, constants));
                }
                FillInRunInfo(run, isSameDay, null, 0, out corruptTrips, constants, constants.DictUseFundingSourceVioSet, nowForClient, dictTravelTime);
            }
        }

        /// <summary>
        /// Recomputes a run with the caller's counts, or builds them from the run's pickups. That
        /// build uses Add, so two pickups with the same TripGUID make it throw ArgumentException.
        /// No load is carried in, and no live ping adjustment applies because nowForClient is not
        /// passed.
        /// </summary>
        public void FillInRunInfo(IRun run, Dictionary<Guid, Dictionary<ISpaceType, int>> spaceTypeCountDict, bool isSameDay, out List<Guid> corruptTrips, SchAlgoConstants constants)
        {
            if (spaceTypeCountDict == null)
            {
                _spaceTypeCountDict = new Dictionary<Guid, Dictionary<ISpaceType, int>>();
                foreach (IRunEvent checkRow in (from x in run.Events where x.EventType == RunEventEnum.RunEventType.Pickup select x))
                {
                    _spaceTypeCountDict.Add(checkRow.TripGUID, CreateSpaceCountDict(checkRow, constants));
                }
            }
            else
                _spaceTypeCountDict = spaceTypeCountDict;

            FillInRunInfo(run, isSameDay, null, 0, out corruptTrips, constants, constants.DictUseFundingSourceVioSet);
        }

        /// <summary>
        /// Replays seat use from the first interior row through the row whose ServiceId is
        /// upToPickupServiceId. Returns the per-type seats taken and the total onBoard. Example: a
        /// pickup of T1 {S:1, T:1} then a pickup of T2 {S:2}, stopping at T2, gives S=3, T=1 and
        /// onBoard 4.
        /// </summary>
        private Dictionary<string, int> CreateCapcityDict(IRun run, int upToPickupServiceId, out int onBoard, SchAlgoConstants constants)
        {
            onBoard = 0;
            // Trips whose dropoff is canceled. Add throws ArgumentException if one trip has two
            // canceled dropoffs.
            Dictionary<Guid, IRunEvent> cancelledDropoffs = new Dictionary<Guid, IRunEvent>();
            foreach (IRunEvent drop in (from x in run.Events where x.EventType == RunEventEnum.RunEventType.Dropoff && x.IsCanceled == true select x))
                cancelledDropoffs.Add(drop.TripGUID, drop);

            Dictionary<string, int> rowCapacity = new Dictionary<string, int>();
            // Every known space type starts at zero, so the += and -= below find a key.
            foreach (ISpaceType capType in constants.SpaceTypes)
                rowCapacity.Add(capType.SpaceType, 0);

            for (int i = 1; i < run.Events.Count - 1; i++)
            {
                IRunEvent checkRow = run.Events[i];
                // Canceled, untyped, break, pull-out and pull-in rows change nothing. Every
                // counted row needs its trip in _spaceTypeCountDict, otherwise the indexer throws.
                if (!checkRow.IsCanceled && checkRow != null && checkRow.SpaceType != null && checkRow.SpaceType != _BREAK_SPACE_TYPE && checkRow.EventType != RunEventEnum.RunEventType.PullOut && checkRow.EventType != RunEventEnum.RunEventType.PullIn)
                {
                    Dictionary<ISpaceType, int> spaceTypeCountDict = _spaceTypeCountDict[checkRow.TripGUID];
                    // sumSpaceType is the trip's total seats across all types, the unit that
                    // onBoard counts in.
                    int sumSpaceType = Enumerable.Sum(Enumerable.Select(spaceTypeCountDict.ToList(), x => x.Value));

                    if (checkRow.EventType == RunEventEnum.RunEventType.Pickup)
                    {
                        // A pickup whose dropoff is canceled adds no load, since that dropoff
                        // would never take the load off again.
                        if (!cancelledDropoffs.ContainsKey(checkRow.TripGUID))
                        {
                            //update capacity
                            if (rowCapacity != null)
                            {
                                foreach (KeyValuePair<ISpaceType, int> pair in spaceTypeCountDict.ToList())
                                {
                                    // The empty catch skips space types missing from rowCapacity.
                                    try
                                    {
                                        rowCapacity[pair.Key.SpaceType] += pair.Value;
                                    }
                                    catch { }
                                }
                            }
                            onBoard += sumSpaceType;
                        }
                    }
                    else if (checkRow.EventType == RunEventEnum.RunEventType.Dropoff)
                    {
                        if (rowCapacity != null)
                        {
                            foreach (KeyValuePair<ISpaceType, int> pair in spaceTypeCountDict.ToList())
                            {
                                try
                                {
                                    rowCapacity[pair.Key.SpaceType] -= pair.Value;
                                }
                                catch { }
                            }
                        }
                        onBoard -= sumSpaceType;

                        // onBoard never goes below zero, but the per-type counts are not floored.
                        if (onBoard < 0) onBoard = 0;
                    }
                }
                // Checked after the row is handled, so the target row is included. The check also
                // stops the walk at a skipped target row.
                if (checkRow.ServiceId == upToPickupServiceId)
                    break;
            }

            return rowCapacity;
        }

        /// <summary>
        /// Main simulation, changing run and its rows in place. It walks interior rows in order,
        /// carrying prevDateTime (when the vehicle is ready to leave the last stop) and myLine (the
        /// current leg). For each row it assigns a number, resets the violations, updates seat
        /// counts and prices the leg. It derives the ETA from the ready time, waits and actual
        /// arrivals, checks early, late, capacity and on-board time, and adds slack. Finally it
        /// prices the leg back to the start and checks the end time. Most run totals count only
        /// rows not yet arrived.
        /// </summary>
        private void FillInRunInfo(IRun run, bool isSameDay, Dictionary<string, int> exrowCapacity, int exOnBoard, out List<Guid> corruptTrips, SchAlgoConstants constants, Dictionary<int, NViolationSet> dictUseVioSets, DateTime? nowForClient = null, Dictionary<int, TimeSpan> dictTravelTime = null)
        {
            corruptTrips = null;
            // Totals are reset first, so calling this again on the same run does not stack
            // results.
            run.Slack = TimeSpan.FromSeconds(0);
            run.HasCapacityViolation = run.HasOBTViolation = run.HasApptPickupAllowedSchEarlyViolation = run.HasApptPickupAllowedSchLateViolation =
                run.HasApptDropoffAllowedSchLateViolation = run.HasReturnPickupAllowedSchLateViolation = run.HasReturnPickupAllowedSchEarlyViolation = false;
            run.ApptPickupSchEarlyViolationTotalMinutes = run.ApptPickupSchLateViolationTotalMinutes = run.ApptDropoffSchLateViolationTotalMinute = run.OBTViolationTotalMinutes
                = run.ReturnPickupSchEarlyViolationTotalMinutes = run.ReturnPickupSchLateViolationTotalMinutes = 0;

            // With fewer than two rows, only the reset happens.
            if (run.Events.Count < 2)
                return;

            int count = 1;
            IRunEvent prevEvent = run.Events[0];
            // The sentinel sequence numbers keep the pull-out first and the pull-in last when
            // MoveEvent sorts by EventSequence. Interior rows are numbered from 1 by count.
            prevEvent.EventSequence = int.MinValue;
            run.Events[run.Events.Count - 1].EventSequence = int.MaxValue;
            WorldLine myLine = new WorldLine(new WorldPoint(), new WorldPoint());
            prevEvent.ServiceId = int.MaxValue;
            DateTime? prevDateTime = null;
            // The pull-out leaves at PulloutDateTime when set, otherwise at FromDateTime. prevEta
            // holds the time of day used to look up the next leg's speed.
            prevEvent.ETA = run.PulloutDateTime != null ? run.PulloutDateTime.Value : run.FromDateTime;
            DateTime prevEta = prevEvent.ETA.Value;
            prevEvent.NoSoonerThan = prevEvent.NoLaterThan = new DateTime(run.FromDateTime.Ticks);
            prevEvent.TravelTime = new TimeSpan(0);
            prevEvent.Distance = 0;

            WorldPoint prevPoint = new WorldPoint(prevEvent.EventLocation.X, prevEvent.EventLocation.Y);
            double prevPointX = prevEvent.EventLocation.X;
            double prevPointY = prevEvent.EventLocation.Y;

            // myLine's A end is where the vehicle is and its B end is the next stop. It starts at
            // the pull-out's location, which prevPointX and prevPointY keep for the final leg.
            myLine = new WorldLine(prevPoint, new WorldPoint());
            myLine.B.X = myLine.A.X;
            myLine.B.Y = myLine.B.Y;

            // In same-day scoring, seat counts start from the carried-in values; otherwise every
            // known space type starts from zero.
            int onBoard = exOnBoard;
            DateTime? lastPingPerformDateTimeForClient = isSameDay && run.LastPing != null ? run.LastPing.DateTime : (DateTime?)null;


            RunEventEnum.RunEventType prevEventType = RunEventEnum.RunEventType.PullOut;
            NCapcityType capType = null;
            try
            {
                // If the run's CapacityType has no entry, capType stays null and CapacityViolation
                // reports nothing.
                capType = constants.CapacityTypeDictionary[run.CapacityType];
            }
            catch { }

            Dictionary<string, int> rowCapacity = exrowCapacity;
            if (rowCapacity == null)
            {
                rowCapacity = new Dictionary<string, int>();
                foreach (ISpaceType spaceType in constants.SpaceTypes)
                    rowCapacity.Add(spaceType.SpaceType, 0);
            }

            run.EstimatedDistanceInMiles = 0;

            // Trips whose dropoff is canceled; their pickup adds no load. A second canceled
            // dropoff for one trip makes Add throw ArgumentException.
            Dictionary<Guid, IRunEvent> cancelledDropoffs = new Dictionary<Guid, IRunEvent>();
            foreach (IRunEvent drop in (from x in run.Events where x.EventType == RunEventEnum.RunEventType.Dropoff && x.IsCanceled == true select x))
                cancelledDropoffs.Add(drop.TripGUID, drop);

            NViolationSet vioSet = null;

            for (int rowCount = 1; rowCount < run.Events.Count - 1; rowCount++)
            {
                IRunEvent evRow = run.Events[rowCount];
                // Each row uses the violation set of its own FundingSourceId. The lookup happens
                // before the skip test, so every interior row needs a key there.
                vioSet = dictUseVioSets[evRow.FundingSourceId];
                TimeSpan maxOBT = TimeSpan.FromMinutes(vioSet.MaxOBTMinutes);
                // Skipped rows keep their earlier values and do not become prevEvent.
                if (evRow == null || evRow.IsCanceled || evRow.SpaceType == null || evRow.EventType == RunEventEnum.RunEventType.PullOut || evRow.EventType == RunEventEnum.RunEventType.PullIn)
                    continue;

                Dictionary<ISpaceType, int> spaceTypeCountDict = null;
                try
                {
                    // A trip missing from the seat counts is listed as corrupt. Its row is
                    // skipped, with no sequence number and no new ETA.
                    spaceTypeCountDict = _spaceTypeCountDict[evRow.TripGUID];
                }
                catch
                {
                    if (corruptTrips == null)
                        corruptTrips = new List<Guid>();

                    corruptTrips.Add(evRow.TripGUID);
                    continue;
                }

                int sumSpaceType = Enumerable.Sum(Enumerable.Select(spaceTypeCountDict.ToList(), x => x.Value));
                bool needToFindArrive = false;
                evRow.EventSequence = count++;
                // Per-row violation fields are cleared so this pass rebuilds them. The Violation
                // text starts empty and each check appends to it, comma-separated.
                evRow.Violation = string.Empty; evRow.HasCapacityViolation = evRow.HasOBTViolation = evRow.HasSchEarlyViolation = evRow.HasSchLateViolation = false;
                evRow.SchEarlyViolationTotalMinutes = evRow.SchLateViolationTotalMinutes = evRow.OBTViolationTotalMinutes = 0;
                string rowSpaceType = evRow.SpaceType;
                // Load and unload times come from the row's own space type, so break types also
                // need an entry in SpaceTypeDict.
                TimeSpan loadTime = constants.SpaceTypeDict[rowSpaceType].LoadTime;
                TimeSpan unloadTime = constants.SpaceTypeDict[rowSpaceType].UnloadTime;

                // Breaks leave B in place, so the next real stop's leg is measured from the last
                // real location.
                if (evRow.SpaceType != "BRK" && evRow.SpaceType != _BREAK_SPACE_TYPE)
                {
                    myLine.B.X = evRow.EventLocation.X;
                    myLine.B.Y = evRow.EventLocation.Y;
                }
                if (evRow.EventType == RunEventEnum.RunEventType.Pickup)
                {
                    // needToFindArrive is set for every pickup, so every pickup adds to slack
                    // below.
                    needToFindArrive = true;
                    // The first pickup seeds prevDateTime with its actual arrival or its ReqTime.
                    // Without a ReqTime, the seed is FromDateTime plus the drive from the first
                    // row, or plain FromDateTime for a break.
                    if (prevDateTime == null)
                    {
                        if (evRow.ReqTime != null)
                            prevDateTime = evRow.ArriveDateTime ?? evRow.ReqTime.Value;
                        else
                        {
                            if (!(evRow.SpaceType == "BRK" || evRow.SpaceType == _BREAK_SPACE_TYPE))
                            {
                                IRunEvent firstTrip = run.Events[0];
                                WorldPoint firstPoint = new WorldPoint(firstTrip.EventLocation.X, firstTrip.EventLocation.Y);
                                WorldPoint curPoint = new WorldPoint(evRow.EventLocation.X, evRow.EventLocation.Y);
                                WorldLine newLine = new WorldLine(firstPoint, curPoint);

                                prevDateTime = run.FromDateTime + TravelTime(newLine, run.FromDateTime, constants);
                            }
                            else
                            {
                                prevDateTime = run.FromDateTime;
                            }
                        }

                    }

                    if (!cancelledDropoffs.ContainsKey(evRow.TripGUID))
                    {
                        //update capacity
                        if (rowCapacity != null)
                        {
                            foreach (KeyValuePair<ISpaceType, int> pair in spaceTypeCountDict.ToList())
                            {
                                try
                                {
                                    rowCapacity[pair.Key.SpaceType] += pair.Value;
                                }
                                catch { }
                            }
                        }
                        onBoard += sumSpaceType;
                    }
                }
                else if (evRow.EventType == RunEventEnum.RunEventType.Dropoff)
                {
                    if (rowCapacity != null)
                    {
                        foreach (KeyValuePair<ISpaceType, int> pair in spaceTypeCountDict.ToList())
                        {
                            try
                            {
                                rowCapacity[pair.Key.SpaceType] -= pair.Value;
                            }
                            catch { }
                        }
                    }

                    // A dropoff that is the first interior row, with nothing seeded yet, starts
                    // from the last ping plus the drive along the current leg. This needs LastPing
                    // to be set.
                    if (prevDateTime == null && rowCount == 1)
                    {
                        DateTime lastPingTime = run.LastPing.DateTime;
                        TimeSpan driveFromLastPing = !(evRow.SpaceType == "BRK" || evRow.SpaceType == _BREAK_SPACE_TYPE) ? TravelTime(myLine, run.LastPing.DateTime, constants) : new TimeSpan(0);

                        prevDateTime = lastPingTime + driveFromLastPing;
                    }

                    onBoard -= sumSpaceType;

                    if (onBoard < 0) onBoard = 0;
                }

                // The stored OnBoard is read by the next row's wait rule and by the live ETA
                // projection.
                evRow.OnBoard = onBoard;
                
                if (evRow.SpaceType == "BRK" || evRow.SpaceType == _BREAK_SPACE_TYPE)
                {
                    // Breaks add no distance and take no travel time.
                    evRow.Distance = 0;
                    evRow.TravelTime = new TimeSpan(0);
                }
                else
                {
                    // Leg length is OrthogonalDistanceInMeters converted to miles (1609.344 m
                    // each), falling back to DistanceInMeters above 100 miles. Travel time comes
                    // from TravelTime at prevEta's time of day. With a dictTravelTime entry, only
                    // the time is replaced, and the row's existing Distance still adds to the
                    // total.
                    if (dictTravelTime == null || !dictTravelTime.ContainsKey(evRow.ServiceId))
                    {
                        evRow.Distance = myLine.OrthogonalDistanceInMeters() / 1609.344;
                        if (evRow.Distance > 100)
                        {
                            evRow.Distance = myLine.DistanceInMeters() / 1609.344;
                        }
                        evRow.TravelTime = TravelTime(myLine, prevEta, constants);
                    }
                    else
                        evRow.TravelTime = dictTravelTime[evRow.ServiceId];

                    run.EstimatedDistanceInMiles += evRow.Distance;
                }

                // First stop after the pull-out: the computed arrival is departure plus travel. If
                // that is later than the seeded time, it is used (or the actual arrival). If
                // earlier, the vehicle arrives as computed when within the early allowance,
                // otherwise at the seeded time less that allowance. Example: seed 9:00, departure
                // 8:00, travel 20. Arrival 8:20 is 40 minutes early, so with 15 allowed,
                // prevDateTime becomes 8:45.
                if (prevEventType == RunEventEnum.RunEventType.PullOut)
                {
                    DateTime arrivalFromPullout = (run.PulloutDateTime != null ? run.PulloutDateTime.Value : run.FromDateTime) + evRow.TravelTime;
                    if (arrivalFromPullout > prevDateTime)
                    {
                        prevDateTime = evRow.ArriveDateTime ?? arrivalFromPullout;
                    }
                    else
                    {
                        double grace = evRow.TripType == RunEventEnum.RunEventTripType.Appointment ? vioSet.ApptPickupAllowedSchEarlyMinutes : vioSet.ReturnPickupAllowedSchEarlyMinutes;

                        // In C#, a comparison with a null prevDateTime is false, so an unseeded
                        // time lands here and is seeded from the pull-out's own times.
                        if (prevDateTime == null)
                            prevDateTime = prevEvent.PerformDateTime ?? prevEvent.ReqTime ?? prevEvent.NoSoonerThan;

                        // How long before the seeded time the computed arrival falls.
                        TimeSpan early = prevDateTime.Value - arrivalFromPullout;

                        if (early.TotalMinutes <= grace)
                        {
                            prevDateTime = evRow.ArriveDateTime ?? arrivalFromPullout;
                        }
                        else
                        {
                            prevDateTime = evRow.ArriveDateTime ?? prevDateTime - TimeSpan.FromMinutes(grace);
                        }
                    }
                    // Without a fixed pull-out time, the pull-out is moved later so the vehicle
                    // leaves just in time. With 8:45 and 20 minutes of travel, it becomes 8:25.
                    if (prevDateTime - evRow.TravelTime > run.FromDateTime && run.PulloutDateTime == null)
                        prevEvent.ETA = prevDateTime - evRow.TravelTime;
                }
                else
                {
                    // A row not yet arrived gets a computed time; an arrived row takes its
                    // ArriveDateTime.
                    if (evRow.ArriveDateTime == null)
                    {
                        // grace is how long the vehicle may wait for a time boundary instead of
                        // arriving early. It is a wait allowance chosen by trip and event type,
                        // and zero for non-appointment dropoffs.
                        double grace = evRow.TripType == RunEventEnum.RunEventTripType.Appointment ? (evRow.EventType == RunEventEnum.RunEventType.Pickup ? vioSet.ApptPickupAllowWaitMinutes : vioSet.ApptDropoffAllowWaitMinutes) :
                            (evRow.EventType == RunEventEnum.RunEventType.Pickup ? vioSet.ReturnPickupAllowWaitMinutes : 0);

                        // A break end that directly follows a break start ends after the planned
                        // length: the start's ETA plus the span from the start's ReqTime to this
                        // row's NoLaterThan. Otherwise it ends at the previous row's ETA.
                        if (evRow.EventType == RunEventEnum.RunEventType.Dropoff && evRow.SpaceType == _BREAK_SPACE_TYPE)
                        {
                            if (prevEvent.SpaceType == _BREAK_SPACE_TYPE && prevEvent.EventType == RunEventEnum.RunEventType.Pickup)
                            {
                                prevDateTime = prevEvent.ETA + (evRow.NoLaterThan - prevEvent.ReqTime);
                            }
                            else
                            {
                                prevDateTime = prevEvent.ETA;
                            }
                        }
                        else
                        {

                            // For pickups, a Subsequent trip is early before NoSoonerThan, and an
                            // Appointment trip is early before NoSoonerThan less the early
                            // allowance; other trip types are not tested. An early vehicle that
                            // can wait within grace waits until that boundary; otherwise it
                            // arrives early. Example, Appointment: ready 8:30, travel 10,
                            // NoSoonerThan 9:00, allowance 15. Arrival 8:40 is before 8:45; with
                            // 10 minutes of wait it becomes 8:45, with 0 it stays 8:40.
                            if (evRow.EventType == RunEventEnum.RunEventType.Pickup)
                            {
                                bool isEarly = false;
                                if (evRow.TripType == RunEventEnum.RunEventTripType.Subsequent)
                                    isEarly = prevDateTime + evRow.TravelTime < evRow.NoSoonerThan;
                                else if (evRow.TripType == RunEventEnum.RunEventTripType.Appointment)
                                    isEarly = (prevDateTime + evRow.TravelTime) < evRow.NoSoonerThan - TimeSpan.FromMinutes(vioSet.ApptPickupAllowedSchEarlyMinutes);

                                if (isEarly)
                                {
                                    // Waiting within grace moves the arrival to the boundary.
                                    if (evRow.TripType == RunEventEnum.RunEventTripType.Subsequent && (prevDateTime + evRow.TravelTime + TimeSpan.FromMinutes(grace)) >= evRow.NoSoonerThan)
                                    {
                                        prevDateTime = evRow.NoSoonerThan;
                                    }
                                    else if (evRow.TripType == RunEventEnum.RunEventTripType.Appointment && (prevDateTime + evRow.TravelTime + TimeSpan.FromMinutes(grace)) >= evRow.NoSoonerThan - TimeSpan.FromMinutes(vioSet.ApptPickupAllowedSchEarlyMinutes))
                                    {
                                        prevDateTime = evRow.NoSoonerThan - TimeSpan.FromMinutes(vioSet.ApptPickupAllowedSchEarlyMinutes);
                                    }
                                    else
                                    {
                                        prevDateTime = prevDateTime + evRow.TravelTime;
                                    }
                                }
                                else
                                {
                                    prevDateTime = prevDateTime + evRow.TravelTime;
                                }
                            }
                            else if (evRow.TripType == RunEventEnum.RunEventTripType.Appointment && evRow.EventType == RunEventEnum.RunEventType.Dropoff)
                            {
                                // Appointment dropoffs follow the same rule against NoLaterThan
                                // less ApptDropoffAllowedSchEarlyMinutes, waiting up to
                                // ApptDropoffAllowWaitMinutes.
                                if (prevDateTime + evRow.TravelTime < evRow.NoLaterThan - TimeSpan.FromMinutes(vioSet.ApptDropoffAllowedSchEarlyMinutes))
                                {
                                    if ((prevDateTime + evRow.TravelTime + TimeSpan.FromMinutes(vioSet.ApptDropoffAllowWaitMinutes))
                                       >= (evRow.NoLaterThan - TimeSpan.FromMinutes(vioSet.ApptDropoffAllowedSchEarlyMinutes)))
                                    {
                                        prevDateTime = evRow.NoLaterThan - TimeSpan.FromMinutes(vioSet.ApptDropoffAllowedSchEarlyMinutes);
                                    }
                                    else
                                    {
                                        prevDateTime = prevDateTime + evRow.TravelTime;
                                    }
                                }
                                else
                                {
                                    prevDateTime = prevDateTime + evRow.TravelTime;
                                }
                            }
                            else
                            {
                                prevDateTime = prevDateTime + evRow.TravelTime;
                            }
                        }
                    }
                    else
                    {
                        prevDateTime = evRow.ArriveDateTime;
                    }
                }

                // A row with a NoSoonerThan gets its ETA here in three cases: there is no ready
                // time; a pickup is reached before NoSoonerThan after a row with nobody on board;
                // or the row comes straight after the pull-out. The on-board test reads the list's
                // previous row, which may be a skipped one.
                if (evRow.NoSoonerThan != null)
                {
                    if (prevDateTime == null || (prevDateTime < evRow.NoSoonerThan && evRow.EventType == RunEventEnum.RunEventType.Pickup && run.Events[rowCount - 1].OnBoard == 0) || prevEventType == RunEventEnum.RunEventType.PullOut)
                    {
                        double grace = evRow.TripType == RunEventEnum.RunEventTripType.Appointment ? vioSet.ApptPickupAllowedSchEarlyMinutes : vioSet.ReturnPickupAllowedSchEarlyMinutes;
                        // This branch covers a row that is not the first interior row and is
                        // followed by a row of the same trip with a NoLaterThan. Its ETA is the
                        // later of the ready time and NoSoonerThan less grace, or else the actual
                        // arrival. Events[rowCount + 1] stays in range because the loop ends
                        // before the last row.
                        if (rowCount > 1 && run.Events[rowCount + 1].TripGUID == evRow.TripGUID && run.Events[rowCount + 1].NoLaterThan != null)
                        {
                            if (evRow.ArriveDateTime == null)
                            {
                                DateTime requiredTime = evRow.NoSoonerThan.Value;
                                DateTime arrivalTime = requiredTime.AddMinutes(-grace);
                                if (prevDateTime >= arrivalTime)
                                {
                                    evRow.ETA = prevDateTime;
                                }
                                else
                                {
                                    prevDateTime = evRow.ETA = evRow.NoSoonerThan.Value.AddMinutes(-grace);
                                }
                            }
                            else
                            {
                                prevDateTime = evRow.ETA = evRow.ArriveDateTime;
                            }
                            needToFindArrive = true;
                        }
                        else if (rowCount == 1 && (isSameDay || (prevEventType == RunEventEnum.RunEventType.PullOut && prevDateTime > run.FromDateTime)))
                        {
                            // The first interior row keeps its computed time in same-day mode, or
                            // when it follows a pull-out that leaves after FromDateTime.
                            evRow.ETA = prevDateTime.Value;
                        }
                        else
                        {
                            // Otherwise the same rule applies: the ETA is the ready time, raised
                            // to NoSoonerThan less grace if that is later. Example: NoSoonerThan
                            // 9:00, grace 15; ready 8:30 gives 8:45, and ready 8:50 stays 8:50.
                            if (evRow.ArriveDateTime == null)
                            {
                                DateTime requiredTime = evRow.NoSoonerThan.Value;
                                DateTime arrivalTime = requiredTime.AddMinutes(-grace);
                                if (prevDateTime >= arrivalTime)
                                {
                                    evRow.ETA = prevDateTime;
                                }
                                else
                                {
                                    prevDateTime = evRow.ETA = evRow.NoSoonerThan.Value.AddMinutes(-grace);
                                }
                            }
                            else
                            {
                                prevDateTime = evRow.ETA = evRow.ArriveDateTime;
                            }
                            needToFindArrive = true;
                        }
                        // When the run starts later than the first row's NoSoonerThan allows, the
                        // gap from FromDateTime is recorded as early time. Example: FromDateTime
                        // 7:00, NoSoonerThan 6:30, grace 15. Since 6:30 is before 6:45, 30 minutes
                        // are recorded.
                        if (prevEventType == RunEventEnum.RunEventType.PullOut)
                        {
                            if (evRow.NoSoonerThan < run.FromDateTime.AddMinutes(-grace))
                            {
                                TimeSpan leadTime = run.FromDateTime - ((DateTime)evRow.NoSoonerThan);
                                evRow.Violation += evRow.Violation.Length > 0 ? "," : string.Empty;
                                // The row records the lead regardless; the run total takes it only
                                // when the row has not arrived.
                                run.ApptPickupSchEarlyViolationTotalMinutes += evRow.ArriveDateTime == null ? leadTime.TotalMinutes : 0;
                                evRow.SchEarlyViolationTotalMinutes += leadTime.TotalMinutes;
                                evRow.Violation += "Sch Early:" + leadTime.TotalMinutes.ToString("f2");
                                evRow.HasSchEarlyViolation = true;
                                if (evRow.ArriveDateTime == null)
                                    run.HasApptPickupAllowedSchEarlyViolation = true;
                            }
                        }
                    }
                }

                // prevDateTime becomes the ETA, unless same-day scoring has a ping less than 5
                // minutes older than nowForClient; then the ETA is projected live.
                if (prevDateTime != null)
                {
                    TimeSpan prevLoadTime = TimeSpan.Zero;
                    TimeSpan prevUnloadTime = TimeSpan.Zero;
                    if (prevEvent.EventType != RunEventEnum.RunEventType.PullOut)
                    {
                        string pePrevType = prevEvent.SpaceType;
                        prevLoadTime = constants.SpaceTypeDict[pePrevType].LoadTime;
                        prevUnloadTime = constants.SpaceTypeDict[pePrevType].UnloadTime;
                    }
                    if (isSameDay && run.LastPing != null && nowForClient != null)
                    {
                        // Age of the last ping relative to the client's current time.
                        TimeSpan perfTime = (TimeSpan)(nowForClient - run.LastPing.DateTime);
                        if (perfTime.TotalMinutes < 5)
                        {
                            // If the previous row was performed and this one is not reached, the
                            // ETA is projected from the ping. The projection is kept if it is
                            // later than planned or if anyone was aboard at the previous row. A
                            // break takes its NoLaterThan while that is still ahead of now,
                            // otherwise now.
                            if (prevEvent != null && (prevEvent.PerformDateTime != null && (evRow.ArriveDateTime == null && evRow.PerformDateTime == null)))
                            {
                                if (evRow.SpaceType != _BREAK_SPACE_TYPE)
                                {
                                    GeometricsBLL geom = new GeometricsBLL();
                                    WorldPoint lastPingPoint = geom.ToWorld(new NLocation(run.LastPing.Latitude, run.LastPing.Longitude));
                                    WorldPoint evPoint = geom.ToWorld(new NLocation(evRow.EventLocation.Latitude, evRow.EventLocation.Longitude));
                                    // Projection: ping time plus travel from the ping position to
                                    // this row, plus the previous row's load (for a pickup) or
                                    // unload.
                                    DateTime calcLastPingToCurPing = run.LastPing.DateTime + TravelTime(new WorldLine(lastPingPoint, evPoint), run.LastPing.DateTime, constants);
                                    calcLastPingToCurPing += prevEvent.EventType == RunEventEnum.RunEventType.Pickup ? prevLoadTime : prevUnloadTime;
                                    evRow.ETA = (DateTime)(prevDateTime);
                                    if (calcLastPingToCurPing > prevDateTime || prevEvent.OnBoard > 0)
                                    {
                                        evRow.ETA = calcLastPingToCurPing;
                                    }
                                }
                                else
                                {
                                    if (evRow.NoLaterThan != null && nowForClient.Value < evRow.NoLaterThan.Value)
                                    {
                                        evRow.ETA = evRow.NoLaterThan.Value;
                                    }
                                    else
                                    {
                                        evRow.ETA = nowForClient;
                                    }
                                }
                            }
                            else
                            {
                                // If the previous row was not performed, the ETA is projected from
                                // its ETA plus travel and dwell, with speed looked up at the
                                // ping's time. Any zero coordinate falls back to the planned time.
                                if (prevEvent != null && prevEvent.PerformDateTime == null && prevEvent.EventLocation != null && evRow.EventLocation != null)
                                {
                                    if (prevEvent.EventLocation.Latitude != 0 && prevEvent.EventLocation.Longitude != 0 && evRow.EventLocation.Latitude != 0 && evRow.EventLocation.Longitude != 0)
                                    {
                                        GeometricsBLL geom = new GeometricsBLL();
                                        WorldPoint prevEventPoint = geom.ToWorld(new NLocation(prevEvent.EventLocation.Latitude, prevEvent.EventLocation.Longitude));
                                        WorldPoint evPoint = geom.ToWorld(new NLocation(evRow.EventLocation.Latitude, evRow.EventLocation.Longitude));
                                        DateTime? propCalcLasPingToCurPing = prevEvent.ETA + TravelTime(new WorldLine(prevEventPoint, evPoint), run.LastPing.DateTime, constants);
                                        propCalcLasPingToCurPing += prevEvent.EventType == RunEventEnum.RunEventType.Pickup ? prevLoadTime : prevUnloadTime;
                                        evRow.ETA = (DateTime)(prevDateTime);
                                        if (propCalcLasPingToCurPing > prevDateTime || prevEvent.OnBoard > 0)
                                        {
                                            evRow.ETA = propCalcLasPingToCurPing;
                                        }
                                    }
                                    else
                                        evRow.ETA = (DateTime)(prevDateTime);
                                }
                                else
                                    evRow.ETA = (DateTime)(prevDateTime);
                            }
                        }
                        else
                        {
                            evRow.ETA = (DateTime)(prevDateTime);
                        }
                    }
                    else
                    {
                        evRow.ETA = (DateTime)(prevDateTime);
                    }
                }

                // Two consecutive rows of the same type at the same coordinates share the stop, so
                // each dwell is halved, for example 10 minutes to 5.
                if (prevEvent != null && prevEvent.EventType == evRow.EventType && prevEvent.EventLocation.Latitude == evRow.EventLocation.Latitude && prevEvent.EventLocation.Longitude == evRow.EventLocation.Longitude)
                {
                    loadTime = loadTime - TimeSpan.FromMinutes(loadTime.TotalMinutes / 2);
                    unloadTime = unloadTime - TimeSpan.FromMinutes(unloadTime.TotalMinutes / 2);
                }
                // prevDateTime becomes the ready time: the arrival plus load for a pickup, or plus
                // unload for any other type.
                prevDateTime = prevDateTime + (evRow.EventType == RunEventEnum.RunEventType.Pickup ? loadTime : unloadTime);
                if (evRow.SpaceType != "BRK" && evRow.SpaceType != _BREAK_SPACE_TYPE)
                {
                    myLine.A.X = myLine.B.X;
                    myLine.A.Y = myLine.B.Y;
                }

                // Appointment trips use ApptPickupAllowedSchEarlyMinutes for pickups and dropoffs
                // alike; other trips use ReturnPickupAllowedSchEarlyMinutes.
                double earlyGrace = evRow.TripType == RunEventEnum.RunEventTripType.Appointment ? (evRow.EventType == RunEventEnum.RunEventType.Pickup ? vioSet.ApptPickupAllowedSchEarlyMinutes : vioSet.ApptPickupAllowedSchEarlyMinutes) :
                                            vioSet.ReturnPickupAllowedSchEarlyMinutes;

                // Early check: the ETA is before NoSoonerThan less earlyGrace. The row records the
                // lead. Run totals count it only for pickups not yet arrived, under the
                // appointment or return total according to trip type. Example: NoSoonerThan 9:00,
                // grace 15, ETA 8:30 gives a lead of 15 minutes.
                if (evRow.NoSoonerThan != null && evRow.ETA < ((DateTime)evRow.NoSoonerThan).AddMinutes(-earlyGrace))
                {
                    TimeSpan leadTime = ((DateTime)evRow.NoSoonerThan).AddMinutes(-earlyGrace) - ((DateTime)evRow.ETA);
                    evRow.Violation += evRow.Violation.Length > 0 ? "," : string.Empty;
                    // Rows already arrived add 0 to the run totals.
                    double violation = evRow.ArriveDateTime == null ? leadTime.TotalMinutes : 0;

                    if (evRow.TripType == RunEventEnum.RunEventTripType.Appointment)
                    {
                        if (evRow.EventType == RunEventEnum.RunEventType.Pickup ||
                                evRow.EventType == RunEventEnum.RunEventType.PullOut)
                        {

                            run.ApptPickupSchEarlyViolationTotalMinutes += violation;
                            if (evRow.ArriveDateTime == null)
                                run.HasApptPickupAllowedSchEarlyViolation = true;
                        }
                        else if (evRow.EventType == RunEventEnum.RunEventType.PullIn)
                        {
                            run.ReturnPickupSchEarlyViolationTotalMinutes += violation;
                            if (evRow.ArriveDateTime == null)
                                run.HasReturnPickupAllowedSchEarlyViolation = true;
                        }
                    }
                    else
                    {
                        if (evRow.EventType == RunEventEnum.RunEventType.Pickup ||
                                    evRow.EventType == RunEventEnum.RunEventType.PullOut)
                        {

                            run.ReturnPickupSchEarlyViolationTotalMinutes += violation;
                            if (evRow.ArriveDateTime == null)
                                run.HasReturnPickupAllowedSchEarlyViolation = true;
                        }
                    }
                    evRow.SchEarlyViolationTotalMinutes += leadTime.TotalMinutes;
                    evRow.Violation += "Sch Early:" + leadTime.TotalMinutes.ToString("f2");
                    evRow.HasSchEarlyViolation = true;
                }
                else if (evRow.NoLaterThan != null && evRow.ETA > ((DateTime)evRow.NoLaterThan).AddMinutes(-vioSet.ApptTimeOffset))
                {
                    // Late check, made only when the row is not early. The limit is NoLaterThan
                    // moved earlier by ApptTimeOffset and later by
                    // ApptDropoffAllowedSchLateMinutes. Example: 10:00, offset 10, allowed 5 give
                    // a limit of 9:55, so an ETA of 10:05 is 10 minutes late. Any row with a
                    // NoLaterThan can add to ApptDropoffSchLateViolationTotalMinute.
                    if (evRow.ETA > ((DateTime)evRow.NoLaterThan).AddMinutes(-(vioSet.ApptTimeOffset)).AddMinutes(vioSet.ApptDropoffAllowedSchLateMinutes))
                    {
                        TimeSpan lateness = (TimeSpan)(evRow.ETA - ((DateTime)evRow.NoLaterThan).AddMinutes(-vioSet.ApptTimeOffset).AddMinutes(vioSet.ApptDropoffAllowedSchLateMinutes));
                        evRow.Violation += evRow.Violation.Length > 0 ? "," : string.Empty;
                        run.ApptDropoffSchLateViolationTotalMinute += evRow.ArriveDateTime == null ? lateness.TotalMinutes : 0;
                        evRow.SchLateViolationTotalMinutes += lateness.TotalMinutes;
                        evRow.Violation += "Sch Late:" + lateness.TotalMinutes.ToString("f2");
                        evRow.HasSchLateViolation = true;
                        if (evRow.ArriveDateTime == null)
                            run.HasApptDropoffAllowedSchLateViolation = true;
                    }
                }
                // Pickup lateness is the ETA past ReqTime plus the late allowance for the trip
                // type. Example: ReqTime 9:00, 15 allowed, ETA 9:20 gives 5 minutes. The row is
                // marked for any event type; run totals count only pickups not yet arrived.
                if (evRow.ReqTime != null)
                {
                    if (evRow.ETA > ((DateTime)evRow.ReqTime).AddMinutes(evRow.TripType == RunEventEnum.RunEventTripType.Appointment ? vioSet.ApptPickupAllowedSchLateMinutes : vioSet.ReturnPickupAllowedSchLateMinutes))
                    {
                        TimeSpan lateness = (TimeSpan)(evRow.ETA - ((DateTime)evRow.ReqTime).AddMinutes(evRow.TripType == RunEventEnum.RunEventTripType.Appointment ? vioSet.ApptPickupAllowedSchLateMinutes : vioSet.ReturnPickupAllowedSchLateMinutes));
                        evRow.Violation += evRow.Violation.Length > 0 ? "," : string.Empty;
                        double violation = evRow.ArriveDateTime == null ? lateness.TotalMinutes : 0;
                        if (evRow.TripType == RunEventEnum.RunEventTripType.Appointment)
                        {
                            if (evRow.EventType == RunEventEnum.RunEventType.Pickup || evRow.EventType == RunEventEnum.RunEventType.PullOut)
                            {

                                run.ApptPickupSchLateViolationTotalMinutes += violation;
                                if (evRow.ArriveDateTime == null)
                                    run.HasApptPickupAllowedSchLateViolation = true;
                            }
                        }
                        else
                        {
                            if (evRow.EventType == RunEventEnum.RunEventType.Pickup || evRow.EventType == RunEventEnum.RunEventType.PullOut)
                            {
                                run.ReturnPickupSchLateViolationTotalMinutes += violation;
                                if (evRow.ArriveDateTime == null)
                                    run.HasReturnPickupAllowedSchLateViolation = true;
                            }
                        }
                        evRow.SchLateViolationTotalMinutes += lateness.TotalMinutes;
                        evRow.Violation += "Pickup Sch Late:" + lateness.TotalMinutes.ToString("f2");
                        evRow.HasSchLateViolation = true;
                    }
                }
                // Checks an Appointment dropoff arriving more than
                // ApptDropoffAllowedSchEarlyMinutes before NoLaterThan; skipped when that setting
                // is 0. Only the row fields change here, not run totals or prevDateTime.
                if (vioSet.ApptDropoffAllowedSchEarlyMinutes != 0 && evRow.EventType == RunEventEnum.RunEventType.Dropoff && evRow.TripType == RunEventEnum.RunEventTripType.Appointment)
                {
                    if (evRow.NoLaterThan != null)
                    {
                        if (evRow.ETA < ((DateTime)evRow.NoLaterThan).AddMinutes(-vioSet.ApptDropoffAllowedSchEarlyMinutes))
                        {
                            if (evRow.ETA != null)
                            {
                                // When the dropoff directly follows its own clean, not-yet-arrived
                                // pickup, both are pushed later; otherwise the early minutes are
                                // recorded. Example: NoLaterThan 10:00, allowance 30: the dropoff
                                // moves to 9:30, and with 20 minutes of travel and 5 of load, the
                                // pickup moves to 9:05. If ReqTime is 8:45 with 15 late allowed,
                                // the pickup is held at 9:00, the dropoff becomes 9:25, and 5
                                // early minutes are recorded.
                                if ((prevEvent.TripGUID == evRow.TripGUID) && string.IsNullOrEmpty(prevEvent.Violation) && prevEvent.ArriveDateTime == null)
                                {
                                    evRow.ETA = ((DateTime)evRow.NoLaterThan).AddMinutes(-vioSet.ApptDropoffAllowedSchEarlyMinutes);
                                    // The pickup is set back from the new dropoff time by the
                                    // dropoff's travel time and loadTime.
                                    prevEvent.ETA = ((DateTime)evRow.ETA) - evRow.TravelTime - loadTime;
                                    if (prevEvent.ETA > ((DateTime)prevEvent.ReqTime).AddMinutes(vioSet.ApptPickupAllowedSchLateMinutes))
                                    {
                                        prevEvent.ETA = ((DateTime)prevEvent.ReqTime).AddMinutes(vioSet.ApptPickupAllowedSchLateMinutes);
                                        evRow.ETA = prevEvent.ETA + loadTime + evRow.TravelTime;

                                        if (((DateTime)evRow.ETA) < ((DateTime)evRow.NoLaterThan).AddMinutes(-vioSet.ApptDropoffAllowedSchEarlyMinutes))
                                        {
                                            TimeSpan lead = ((DateTime)evRow.NoLaterThan).AddMinutes(-vioSet.ApptDropoffAllowedSchEarlyMinutes) - ((DateTime)evRow.ETA);
                                            evRow.SchEarlyViolationTotalMinutes += lead.TotalMinutes;
                                            evRow.Violation += "Sch Early:" + lead.TotalMinutes.ToString("f2");
                                            evRow.HasSchEarlyViolation = true;
                                        }
                                    }
                                }
                                else
                                {
                                    TimeSpan lead = ((DateTime)evRow.NoLaterThan).AddMinutes(-vioSet.ApptDropoffAllowedSchEarlyMinutes) - ((DateTime)evRow.ETA);
                                    evRow.SchEarlyViolationTotalMinutes += lead.TotalMinutes;
                                    evRow.Violation += "Sch Early:" + lead.TotalMinutes.ToString("f2");
                                    evRow.HasSchEarlyViolation = true;
                                }
                            }
                        }
                    }
                }

                // Capacity is checked against the running per-type load after this row.
                if (CapacityViolation(capType, rowCapacity))
                {
                    evRow.Violation += evRow.Violation.Length > 0 ? "," : string.Empty;
                    evRow.Violation += "Capacity";
                    evRow.HasCapacityViolation = true;
                    if (evRow.ArriveDateTime == null)
                        run.HasCapacityViolation = true;
                }

                // On-board time: for a non-break dropoff that does not directly follow its own
                // pickup, the time since the trip's first other row's ETA is compared with
                // MaxOBTMinutes. Example: 60 allowed, pickup 9:00, dropoff 10:15 gives 15 minutes
                // over.
                if (evRow.EventType == RunEventEnum.RunEventType.Dropoff)
                {
                    if (evRow.SpaceType != "BRK" && evRow.SpaceType != _BREAK_SPACE_TYPE)
                    {
                        if (run.Events[rowCount - 1].TripGUID.ToString() != evRow.TripGUID.ToString())
                        {
                            IEnumerable<IRunEvent> pickUps = run.Events.Where(ev => ev.TripGUID == evRow.TripGUID && ev.ServiceId != evRow.ServiceId);

                            if (pickUps.Count() > 0)
                            {
                                IRunEvent pickUp = pickUps.First();
                                WorldPoint pickupPoint = new WorldPoint(pickUp.EventLocation.X, pickUp.EventLocation.Y);
                                WorldPoint curPoint = new WorldPoint(evRow.EventLocation.X, evRow.EventLocation.Y);
                                WorldLine newLine = new WorldLine(pickupPoint, curPoint);
                                TimeSpan directTravelTime = TravelTime(newLine, evRow.ReqTime ?? evRow.ETA.Value, constants) + loadTime;
                                // Time aboard is the difference between the two ETAs.
                                TimeSpan minTimeSinceLastPickup = (TimeSpan)(evRow.ETA - pickUp.ETA);

                                double distInMiles = newLine.OrthogonalDistanceInMeters() / 1609.344;
                                if (distInMiles > 100)
                                {
                                    distInMiles = newLine.DistanceInMeters() / 1609.344;
                                }
                                double speedInMPH = distInMiles / minTimeSinceLastPickup.TotalHours;
                                if (minTimeSinceLastPickup > maxOBT)
                                {
                                    TimeSpan overOBT = minTimeSinceLastPickup - maxOBT;
                                    evRow.OBTViolationTotalMinutes = overOBT.TotalMinutes;
                                    // The run total counts only dropoffs not yet arrived.
                                    run.OBTViolationTotalMinutes += evRow.ArriveDateTime == null ? evRow.OBTViolationTotalMinutes : 0;
                                    evRow.Violation += evRow.Violation.Length > 0 ? "," : string.Empty;
                                    evRow.Violation += "OBT " + overOBT.TotalMinutes.ToString("f0");
                                    evRow.HasOBTViolation = true;
                                    if (evRow.ArriveDateTime == null)
                                        run.HasOBTViolation = true;
                                }
                            }
                        }
                    }
                }

                // Slack adds the idle time before each pickup: the ready time (which now includes
                // load) less the previous ETA and the leg, and less the previous row's unload
                // unless that row was the pull-out. Example: previous ETA 8:00, unload 5, travel
                // 20, ready 8:45 gives 20 minutes.
                if (evRow.EventType == RunEventEnum.RunEventType.Pickup && needToFindArrive)
                {
                    if (prevEvent.EventType == RunEventEnum.RunEventType.PullOut)
                        run.Slack += ((DateTime)prevDateTime) - ((DateTime)prevEvent.ETA) - evRow.TravelTime;
                    else
                        run.Slack += ((DateTime)prevDateTime) - ((DateTime)prevEvent.ETA) - evRow.TravelTime - constants.SpaceTypeDict[prevEvent.SpaceType].UnloadTime;
                }
                // prevEta takes the ready time, which becomes the time of day for the next leg's
                // speed and is used in the closing slack.
                prevEvent = evRow;
                prevEta = prevDateTime.Value;
                prevEventType = evRow.EventType;
            }
            // The closing leg runs back to the pull-out's location, not to the pull-in row's own
            // location.
            myLine.B.X = prevPointX;
            myLine.B.Y = prevPointY;

            IRunEvent endRow = run.Events[run.Events.Count - 1];
            // The pull-in row's violations are cleared and then rebuilt by the end check.
            endRow.Violation = string.Empty;
            endRow.HasCapacityViolation = endRow.HasOBTViolation = endRow.HasSchEarlyViolation = endRow.HasSchLateViolation = false;
            endRow.SchEarlyViolationTotalMinutes = endRow.SchLateViolationTotalMinutes = 0;

            if (dictTravelTime == null || !dictTravelTime.ContainsKey(endRow.ServiceId))
            {
                endRow.Distance = myLine.OrthogonalDistanceInMeters() / 1609.344;
                if (endRow.Distance > 100)
                {
                    endRow.Distance = myLine.DistanceInMeters() / 1609.344;
                }
                // Speed for the closing leg is looked up at ToDateTime's time of day.
                endRow.TravelTime = TravelTime(myLine, run.ToDateTime, constants);
            }
            else
            {
                endRow.TravelTime = dictTravelTime[endRow.ServiceId];
            }

            run.EstimatedDistanceInMiles += endRow.Distance;
            // Total distance is set before the early-return branch below, which trims only
            // EstimatedDistanceInMiles.
            run.TotalEstimatedDistanceInMiles = run.EstimatedDistanceInMiles;
            endRow.ETA = prevDateTime + endRow.TravelTime;
            // Reads the pull-in's NoLaterThan before the next lines overwrite it with ToDateTime.
            // A null NoLaterThan on entry makes the cast throw InvalidOperationException.
            run.Slack += ((DateTime)endRow.NoLaterThan) - prevEta - endRow.TravelTime - (prevEvent.EventType == RunEventEnum.RunEventType.PullOut ? TimeSpan.FromSeconds(0) : constants.SpaceTypeDict[prevEvent.SpaceType].UnloadTime);

            endRow.TripGUID = Guid.Empty;
            // The pull-in row takes ToDateTime as both bounds, an empty trip GUID, and
            // int.MinValue as ServiceId to pair with the pull-out's int.MaxValue.
            endRow.NoSoonerThan = endRow.NoLaterThan = (DateTime?)run.ToDateTime;
            endRow.ServiceId = int.MinValue;
            // The end-of-run checks use the key-0 set.
            vioSet = dictUseVioSets[0];

            // Arriving back more than the early allowance before ToDateTime drops the closing leg
            // from EstimatedDistanceInMiles and stops there. Arriving more than the late allowance
            // after it records lateness.
            if ((endRow.NoSoonerThan != null && endRow.NoSoonerThan != DateTime.MinValue && endRow.ETA < ((DateTime)endRow.NoSoonerThan).AddMinutes(-vioSet.ApptPickupAllowedSchEarlyMinutes))
                || (endRow.NoLaterThan != null && endRow.NoLaterThan != DateTime.MinValue && endRow.ETA > ((DateTime)endRow.NoLaterThan).AddMinutes(vioSet.ApptDropoffAllowedSchLateMinutes)))
            {
                if (endRow.NoSoonerThan != null)
                {
                    if (endRow.ETA < endRow.NoSoonerThan)
                    {
                        run.EstimatedDistanceInMiles -= endRow.Distance;
                        return;
                    }
                }

                // Lateness is counted from ToDateTime itself, not from the allowance. Example:
                // ToDateTime 17:00, 10 allowed, ETA 17:25 gives 25 minutes late.
                TimeSpan lateness = ((DateTime)(endRow.ETA)) - ((DateTime)(endRow.NoLaterThan));
                endRow.Violation += endRow.Violation.Length > 0 ? "," : string.Empty;
                run.ApptDropoffSchLateViolationTotalMinute += lateness.TotalMinutes;
                endRow.SchLateViolationTotalMinutes += lateness.TotalMinutes;
                endRow.Violation += "Sch Late:" + lateness.TotalMinutes.ToString("f2");

                run.HasApptDropoffAllowedSchLateViolation = endRow.HasSchLateViolation = true;
            }
        }

        /// <summary>
        /// Distance-only pass using the same leg rules as FillInRunInfo: canceled rows are skipped,
        /// breaks get zero and do not move the leg, and the closing leg returns to the first row's
        /// location. Both distance totals are set; times and violations are left as they were.
        /// </summary>
        private void FillInRunDistances(IRun run)
        {
            if (run.Events.Count < 2)
                return;

            IRunEvent prevEvent = run.Events[0];

            WorldLine myLine = new WorldLine(new WorldPoint(), new WorldPoint());
            prevEvent.Distance = 0;

            WorldPoint prevPoint = new WorldPoint(prevEvent.EventLocation.X, prevEvent.EventLocation.Y);
            double prevPointX = prevEvent.EventLocation.X;
            double prevPointY = prevEvent.EventLocation.Y;

            myLine = new WorldLine(prevPoint, new WorldPoint());
            myLine.B.X = myLine.A.X;
            myLine.B.Y = myLine.B.Y;
            run.EstimatedDistanceInMiles = 0;

            for (int i = 1; i < run.Events.Count - 1; i++)
            {
                IRunEvent checkRow = run.Events[i];

                // Canceled rows keep their old Distance and are not counted.
                if (checkRow.IsCanceled)
                    continue;

                if (checkRow.SpaceType != "BRK" && checkRow.SpaceType != _BREAK_SPACE_TYPE)
                {
                    myLine.B.X = checkRow.EventLocation.X;
                    myLine.B.Y = checkRow.EventLocation.Y;
                    checkRow.Distance = myLine.OrthogonalDistanceInMeters() / 1609.344;
                    if (checkRow.Distance > 100)
                    {
                        checkRow.Distance = myLine.DistanceInMeters() / 1609.344;
                    }
                    run.EstimatedDistanceInMiles += checkRow.Distance;
                    myLine.A.X = myLine.B.X;
                    myLine.A.Y = myLine.B.Y;
                }
                else
                {
                    checkRow.Distance = 0;
                }

            }
            myLine.B.X = prevPointX;
            myLine.B.Y = prevPointY;
            IRunEvent endRow = run.Events[run.Events.Count - 1];
            // Closing leg back to the first row's location.
            endRow.Distance = myLine.OrthogonalDistanceInMeters() / 1609.344;
            if (endRow.Distance > 100)
            {
                endRow.Distance = myLine.DistanceInMeters() / 1609.344;
            }
            run.EstimatedDistanceInMiles += endRow.Distance;
            run.TotalEstimatedDistanceInMiles = run.EstimatedDistanceInMiles;
        }

        /// <summary>
        /// Groups a capacity type's seat entries by Sequence, each group acting as one alternative
        /// layout. There is no violation as soon as one group has every listed type within its
        /// capacity; types a group does not list are not checked by it. Example: groups {S:4} and
        /// {S:2, T:1}. A load of S=3 passes the first group, while S=5 fails both. A capacity type
        /// with no seat entries reports a violation. A null input reports none.
        /// </summary>
        protected bool CapacityViolation(NCapcityType capType, Dictionary<string, int> rowCapacity)
        {
            if (rowCapacity == null || capType == null)
                return false;

            foreach (int curSeq in Enumerable.Distinct(Enumerable.Select(capType.SpaceTypeCapcities, x => x.Sequence)).ToList())
            {
                IEnumerable<NSpaceTypeCapacity> listCheck = from capacity in capType.SpaceTypeCapcities
                                                            where capacity.Sequence == curSeq
                                                            select capacity;
                int countCheck = 0;
                bool violation = false;
                foreach (NSpaceTypeCapacity cap in listCheck)
                {
                    countCheck++;
                    // One type over its capacity rules out this group.
                    if (rowCapacity[cap.SpaceType] > cap.Capapcity)
                    {
                        violation = true;
                        break;
                    }
                }
                if (countCheck > 0 && !violation)
                    return false;
            }

            return true;

        }

        /// <summary>
        /// Filters the results against the set, then picks by the same tiers as
        /// FindBestForceForRun1. A SingleInsert set passes every result. Otherwise a result must
        /// also keep DistanceAfterForce within MaxDistancePerRun. Returns null for a null list or
        /// when nothing passes.
        /// </summary>
        private NForceResult FindBestForce(List<NForceResult> forceResultList, NViolationSet vioSet)
        {
            if (forceResultList == null)
                return null;

            // Capacity and OBT breaches pass when the set allows them, or when the run already had
            // that breach before the insert. Each minute total is compared both with the
            // allowance and with the run's own total before the insert. For example, a run already
            // 12 minutes late at a dropoff accepts an option that is 10 minutes late, even if the
            // allowance is 5.
            var possible = from force in forceResultList
                               where force != null && (vioSet.Type == NViolationSet.SetType.SingleInsert || !force.HasCapacityViolation || vioSet.AllowCapacityViolation || force.Run.HasCapacityViolation)
                                     && (force != null && (vioSet.Type == NViolationSet.SetType.SingleInsert || !force.HasOBTViolation || vioSet.AllowOBTViolation || force.Run.HasOBTViolation))
                                     && (force != null && ((vioSet.Type == NViolationSet.SetType.SingleInsert || !force.HasApptDropoffAllowedSchLateViolation) || ((force.ApptDropoffSchLateViolationTotalMinute <= vioSet.ApptDropoffAllowedSchLateMinutes)
                                     || ( force.ApptDropoffSchLateViolationTotalMinute <= force.Run.ApptDropoffSchLateViolationTotalMinute))))
                                     && (force != null && ((vioSet.Type == NViolationSet.SetType.SingleInsert || !force.HasApptPickupAllowedSchLateViolation) || ((force.ApptPickupSchLateViolationTotalMinutes <= vioSet.ApptPickupAllowedSchLateMinutes)
                                     || (force.ApptPickupSchLateViolationTotalMinutes <= force.Run.ApptPickupSchLateViolationTotalMinutes))))
                               && (force != null && ((vioSet.Type == NViolationSet.SetType.SingleInsert || !force.HasApptPickupAllowedSchEarlyViolation) || ((force.ApptPickupSchEarlyViolationTotalMinutes <= vioSet.ApptPickupAllowedSchEarlyMinutes)
                                   || ( force.ApptPickupSchEarlyViolationTotalMinutes <= force.Run.ApptPickupSchEarlyViolationTotalMinutes))))
                               && (force != null && ((vioSet.Type == NViolationSet.SetType.SingleInsert || !force.HasReturnPickupAllowedSchEarlyViolation) || ((force.ReturnPickupSchEarlyViolationTotalMinutes <= vioSet.ReturnPickupAllowedSchEarlyMinutes)
                                   || ( force.ReturnPickupSchEarlyViolationTotalMinutes <= force.Run.ReturnPickupSchEarlyViolationTotalMinutes))))
                               && (force != null && ((vioSet.Type == NViolationSet.SetType.SingleInsert || !force.HasReturnPickupAllowedSchLateViolation) || ((force.ReturnPickupSchLateViolationTotalMinutes <= vioSet.ReturnPickupAllowedSchLateMinutes)
                                       || ( force.ReturnPickupSchLateViolationTotalMinutes <= force.Run.ReturnPickupSchLateViolationTotalMinutes))))
                               && (force != null && (vioSet.Type == NViolationSet.SetType.SingleInsert || force.DistanceAfterForce <= vioSet.MaxDistancePerRun))                               
                         orderby force.ApptPickupSchEarlyViolationTotalMinutes + force.ApptPickupSchLateViolationTotalMinutes + force.ApptDropoffSchLateViolationTotalMinute + force.ReturnPickupSchLateViolationTotalMinutes + force.ReturnPickupSchEarlyViolationTotalMinutes ascending, force.DistanceDifference
                               select force;

            // Tiers, in order: no capacity or OBT violation, ranked by total minutes then
            // DistanceDifference; then no capacity violation; then no OBT violation; then the
            // first result that passed. The middle two rank by minutes only, but LINQ's OrderBy is
            // stable, so ties keep the distance order of the filtered list.
            if (possible.Count() > 0)
            {
                var possibleNoViolations = from check in possible
                         where check != null && !check.HasCapacityViolation && !check.HasOBTViolation
                         orderby check.ApptPickupSchEarlyViolationTotalMinutes + check.ApptPickupSchLateViolationTotalMinutes + check.ApptDropoffSchLateViolationTotalMinute + check.ReturnPickupSchLateViolationTotalMinutes + check.ReturnPickupSchEarlyViolationTotalMinutes ascending, check.DistanceDifference
                         select check;

                if (possibleNoViolations.Count() > 0)
                {
                    return possibleNoViolations.First();
                }

                var possibleNoCapacityViolations = from check in possible
                         where check != null && !check.HasCapacityViolation
                         orderby check.ApptPickupSchEarlyViolationTotalMinutes + check.ApptPickupSchLateViolationTotalMinutes + check.ApptDropoffSchLateViolationTotalMinute + check.ReturnPickupSchLateViolationTotalMinutes + check.ReturnPickupSchEarlyViolationTotalMinutes ascending
                         select check;

                if (possibleNoCapacityViolations.Count() > 0)
                {
                    return possibleNoCapacityViolations.First();
                }

                var possibleNoOBTViolations = from check in possible
                         where check != null && !check.HasOBTViolation
                         orderby check.ApptPickupSchEarlyViolationTotalMinutes + check.ApptPickupSchLateViolationTotalMinutes + check.ApptDropoffSchLateViolationTotalMinute + check.ReturnPickupSchLateViolationTotalMinutes + check.ReturnPickupSchEarlyViolationTotalMinutes ascending
                         select check;

                if (possibleNoOBTViolations.Count() > 0)
                {
                    return possibleNoOBTViolations.First();
                }
                return possible.First();
            }
            return null;
        }

        /// <summary>
        /// Estimates driving time for a leg. Miles come from OrthogonalDistanceInMeters, or from
        /// DistanceInMeters above 100 miles. The speed comes from the first SpeedList entry whose
        /// distance band holds the distance (capped at 100 for matching) and whose time band holds
        /// the time of day; it is 55 mph when none matches. Example: 10 miles at 30 mph takes 1200
        /// seconds.
        /// </summary>
        public TimeSpan TravelTime(WorldLine wl, DateTime timeOfDay, SchAlgoConstants constants)
        {
            // Only the time of day counts: the date is fixed to 1900-01-01 before comparing with
            // each band's FromTime and ToTime.
            DateTime queryDateTime = new DateTime(1900, 1, 1, timeOfDay.Hour, timeOfDay.Minute, timeOfDay.Second);
            double distanceInMiles = wl.OrthogonalDistanceInMeters() / 1609.344;

            if (distanceInMiles > 100)
            {
                distanceInMiles = wl.DistanceInMeters() / 1609.344;
            }
            double speedInMPH = 55;
            double bandDistance = distanceInMiles > 100 ? 100 : distanceInMiles;
            // FirstOrDefault takes the first matching band in SpeedList order, and both ends of
            // each band are inclusive.
            Speed curSpeed = constants.SpeedList.Where(speed => bandDistance >= speed.FromDistance && bandDistance <= speed.ToDistance &&
                                                        queryDateTime >= speed.FromTime && queryDateTime <= speed.ToTime).FirstOrDefault();
            if (curSpeed != null)
            {
                speedInMPH = curSpeed.SpeedMPH;
            }
            double milesPerSecond = speedInMPH / 3600;
            // Distance divided by miles per second (mph / 3600) gives seconds.
            return TimeSpan.FromSeconds(distanceInMiles / milesPerSecond);
        }

        /// <summary>
        /// Moves the non-canceled row numbered fromSeq to toSeq, renumbers the rows in between,
        /// sorts Events by EventSequence and recomputes the run. Single throws unless exactly one
        /// non-canceled row has fromSeq. The seat-count build uses Add, so duplicate pickups throw
        /// ArgumentException.
        /// </summary>
        public void MoveEvent(IRun run, int fromSeq, int toSeq, SchAlgoConstants constants)
        {
            _spaceTypeCountDict = new Dictionary<Guid, Dictionary<ISpaceType, int>>();
            foreach (IRunEvent checkRow in (from x in run.Events where x.EventType == RunEventEnum.RunEventType.Pickup select x))
            {
                _spaceTypeCountDict.Add(checkRow.TripGUID, CreateSpaceCountDict(checkRow, constants));
            }
            IRunEvent update = (from e in run.Events where e.EventSequence == fromSeq && e.IsCanceled == false select e).Single();
            if (fromSeq < toSeq)
            {
                // Moving later: the events after the old position up to the new one each move up
                // one. For example, moving 2 to 5 turns 3, 4 and 5 into 2, 3 and 4.
                foreach (IRunEvent change in (from x in run.Events where x.EventSequence > fromSeq && x.EventSequence <= toSeq select x))
                    change.EventSequence--;

                update.EventSequence = toSeq;
            }
            else
            {
                // Moving earlier: rows from toSeq up to fromSeq - 1 each move down by one, so
                // moving 5 to 2 turns 2, 3 and 4 into 3, 4 and 5. In either direction, canceled
                // rows in the range shift too.
                foreach (IRunEvent change in (from x in run.Events where x.EventSequence < fromSeq && x.EventSequence >= toSeq select x))
                    change.EventSequence++;

                update.EventSequence = toSeq;
            }

            // Sorting by the new sequence puts the moved row in place. The pull-out and pull-in
            // sort to the ends when they carry FillInRunInfo's int.MinValue and int.MaxValue.
            IOrderedEnumerable<IRunEvent> orderedList = Enumerable.OrderBy(run.Events, x => x.EventSequence);
            List<IRunEvent> newList = new List<IRunEvent>();
            foreach (IRunEvent newSort in orderedList)
                newList.Add(newSort);
            // Events gets a new list, so code holding the old list does not see the new order.
            run.Events = newList;

            List<Guid> corruptTrips;
            // Recomputes without same-day adjustments, carried-in load or corrupt-trip reporting.
            FillInRunInfo(run, false, null, 0, out corruptTrips, constants, constants.DictUseFundingSourceVioSet);
        }

        /// <summary>
        /// Lighter pass that sets ETAs without per-row violation checks. A row with actual times
        /// takes ArriveDateTime, else PerformDateTime. Otherwise it gets a live estimate from the
        /// last ping, or the previous processed row's ETA plus travel. It also numbers rows, resets
        /// run totals, and prices the closing leg, slack and end check as FillInRunInfo does.
        /// Interior Distance values and seat counts are not updated.
        /// </summary>
        private void FillInRunEtas(IRun run, NViolationSet vioSet, bool isSameDay, Dictionary<string, int> exrowCapacity, int exOnBoard, out List<Guid> corruptTrips, SchAlgoConstants constants, DateTime? nowForClient = null, Dictionary<int, TimeSpan> dictTravelTime = null)
        {
            corruptTrips = null;
            TimeSpan maxOBT = TimeSpan.FromMinutes(vioSet.MaxOBTMinutes);
            run.Slack = TimeSpan.FromSeconds(0);
            run.HasCapacityViolation = run.HasOBTViolation = run.HasApptPickupAllowedSchEarlyViolation = run.HasApptPickupAllowedSchLateViolation =
                run.HasApptDropoffAllowedSchLateViolation = run.HasReturnPickupAllowedSchLateViolation = run.HasReturnPickupAllowedSchEarlyViolation = false;
            run.ApptPickupSchEarlyViolationTotalMinutes = run.ApptPickupSchLateViolationTotalMinutes = run.ApptDropoffSchLateViolationTotalMinute = run.OBTViolationTotalMinutes
                = run.ReturnPickupSchEarlyViolationTotalMinutes = run.ReturnPickupSchLateViolationTotalMinutes = 0;

            if (run.Events.Count < 2)
                return;

            int count = 1;
            IRunEvent prevEvent = run.Events[0];
            prevEvent.EventSequence = int.MinValue;
            run.Events[run.Events.Count - 1].EventSequence = int.MaxValue;
            WorldLine myLine = new WorldLine(new WorldPoint(), new WorldPoint());
            prevEvent.ServiceId = int.MaxValue;
            // Same starting point as FillInRunInfo: sentinel numbers, the pull-out's departure
            // time and a zero first leg.
            prevEvent.ETA = run.PulloutDateTime != null ? run.PulloutDateTime.Value : run.FromDateTime;
            prevEvent.NoSoonerThan = prevEvent.NoLaterThan = new DateTime(run.FromDateTime.Ticks);
            prevEvent.TravelTime = new TimeSpan(0);
            prevEvent.Distance = 0;

            WorldPoint prevPoint = new WorldPoint(prevEvent.EventLocation.X, prevEvent.EventLocation.Y);
            double prevPointX = prevEvent.EventLocation.X;
            double prevPointY = prevEvent.EventLocation.Y;

            myLine = new WorldLine(prevPoint, new WorldPoint());
            myLine.B.X = myLine.A.X;
            myLine.B.Y = myLine.B.Y;

            DateTime? lastPingPerformDateTimeForClient = isSameDay && run.LastPing != null ? run.LastPing.DateTime : (DateTime?)null;

            NCapcityType capType = null;
            try
            {
                capType = constants.CapacityTypeDictionary[run.CapacityType];
            }
            catch { }

            Dictionary<string, int> rowCapacity = exrowCapacity;
            if (rowCapacity == null)
            {
                rowCapacity = new Dictionary<string, int>();
                foreach (ISpaceType spaceType in constants.SpaceTypes)
                    rowCapacity.Add(spaceType.SpaceType, 0);
            }

            IRunEvent tempPrevEvent = run.Events[0];
            run.EstimatedDistanceInMiles = 0;

            Dictionary<Guid, IRunEvent> cancelledDropoffs = new Dictionary<Guid, IRunEvent>();
            foreach (IRunEvent drop in (from x in run.Events where x.EventType == RunEventEnum.RunEventType.Dropoff && x.IsCanceled == true select x))
                cancelledDropoffs.Add(drop.TripGUID, drop);

            tempPrevEvent = run.Events[0];

            for (int rowCount = 1; rowCount < run.Events.Count - 1; rowCount++)
            {
                IRunEvent evRow = run.Events[rowCount];
                if (evRow == null || evRow.IsCanceled || evRow.EventType == RunEventEnum.RunEventType.PullOut || evRow.EventType == RunEventEnum.RunEventType.PullIn)
                    continue;

                evRow.EventSequence = count++;
                evRow.Violation = string.Empty; evRow.HasCapacityViolation = evRow.HasOBTViolation = evRow.HasSchEarlyViolation = evRow.HasSchLateViolation = false;
                evRow.SchEarlyViolationTotalMinutes = evRow.SchLateViolationTotalMinutes = evRow.OBTViolationTotalMinutes = 0;

                Dictionary<ISpaceType, int> spaceTypeCountDict = null;
                try
                {
                    spaceTypeCountDict = _spaceTypeCountDict[evRow.TripGUID];
                }
                catch
                {
                    if (corruptTrips == null)
                        corruptTrips = new List<Guid>();

                    corruptTrips.Add(evRow.TripGUID);
                    continue;
                }

                int sumSpaceType = Enumerable.Sum(Enumerable.Select(spaceTypeCountDict.ToList(), x => x.Value));
                string rowSpaceType = evRow.SpaceType;
                TimeSpan loadTime = constants.SpaceTypeDict[rowSpaceType].LoadTime;
                TimeSpan unloadTime = constants.SpaceTypeDict[rowSpaceType].UnloadTime;

                if (evRow.SpaceType != "BRK" && evRow.SpaceType != _BREAK_SPACE_TYPE)
                {
                    myLine.B.X = evRow.EventLocation.X;
                    myLine.B.Y = evRow.EventLocation.Y;
                }
                if (evRow.ArriveDateTime != null || evRow.PerformDateTime != null)
                    evRow.ETA = evRow.ArriveDateTime ?? evRow.PerformDateTime ?? null;
                else
                {
                    bool etaFromLastPing = false;
                    // A live estimate is made only when the previous processed row has actual
                    // times, in same-day mode, with a ping no more than 3 minutes older than
                    // nowForClient. It is the ping time plus travel, pushed to one minute after
                    // now if not later than now. Example: ping 10:00, now 10:02, travel 1 minute;
                    // 10:01 becomes 10:03.
                    if ((tempPrevEvent.ArriveDateTime != null || tempPrevEvent.PerformDateTime != null) && isSameDay && lastPingPerformDateTimeForClient != null && nowForClient != null)
                    {
                        TimeSpan perfTimespan = (TimeSpan)(nowForClient - lastPingPerformDateTimeForClient);
                        if (perfTimespan.TotalMinutes <= 3)
                        {
                            if (dictTravelTime != null && dictTravelTime.ContainsKey(evRow.ServiceId))
                                evRow.ETA = lastPingPerformDateTimeForClient + dictTravelTime[evRow.ServiceId];
                            else
                                evRow.ETA = lastPingPerformDateTimeForClient + TravelTime(myLine, lastPingPerformDateTimeForClient.Value, constants);

                            if (evRow.ETA <= nowForClient)
                                evRow.ETA = nowForClient.Value.AddMinutes(1);

                            etaFromLastPing = true;
                        }
                    }
                    if (!etaFromLastPing)
                    {
                        if (evRow.EventType == RunEventEnum.RunEventType.Pickup)
                        {
                            TimeSpan reqTime = evRow.TripType == RunEventEnum.RunEventTripType.Appointment
                                ? TimeSpan.FromMinutes(vioSet.ApptPickupAllowedSchEarlyMinutes)
                                : TimeSpan.FromMinutes(vioSet.ReturnPickupAllowedSchEarlyMinutes);

                            if (dictTravelTime != null && dictTravelTime.ContainsKey(evRow.ServiceId))
                                evRow.ETA = tempPrevEvent.ETA + dictTravelTime[evRow.ServiceId];
                            else
                                evRow.ETA = tempPrevEvent.ETA + TravelTime(myLine, evRow.ReqTime.Value, constants);

                            // Pickups are not scheduled earlier than ReqTime less the early
                            // allowance: ReqTime 9:00 with 15 allowed gives at least 8:45. A
                            // pickup without a ReqTime makes .Value throw
                            // InvalidOperationException.
                            if (evRow.ETA < evRow.ReqTime.Value - reqTime)
                            {
                                evRow.ETA = evRow.ReqTime.Value - reqTime;
                            }
                        }
                        else
                        {
                            if (dictTravelTime != null && dictTravelTime.ContainsKey(evRow.ServiceId))
                                evRow.ETA = tempPrevEvent.ETA + dictTravelTime[evRow.ServiceId];
                            else
                                evRow.ETA = tempPrevEvent.ETA + TravelTime(myLine, (DateTime)(evRow.ReqTime ?? tempPrevEvent.ETA), constants);
                        }
                    }
                }
                // Only processed rows become the base for the next estimate.
                tempPrevEvent = evRow;
            }
            myLine.B.X = prevPointX;
            myLine.B.Y = prevPointY;

            IRunEvent endRow = run.Events[run.Events.Count - 1];
            endRow.Violation = string.Empty;
            endRow.HasCapacityViolation = endRow.HasOBTViolation = endRow.HasSchEarlyViolation = endRow.HasSchLateViolation = false;
            endRow.SchEarlyViolationTotalMinutes = endRow.SchLateViolationTotalMinutes = 0;

            endRow.Distance = myLine.OrthogonalDistanceInMeters() / 1609.344;
            if (endRow.Distance > 100)
            {
                endRow.Distance = myLine.DistanceInMeters() / 1609.344;
            }
            run.EstimatedDistanceInMiles += endRow.Distance;

            if (dictTravelTime != null && dictTravelTime.ContainsKey(endRow.ServiceId))
            {
                endRow.TravelTime = dictTravelTime[endRow.ServiceId];
            }
            else
            {
                endRow.TravelTime = TravelTime(myLine, run.ToDateTime, constants);
            }
            // Closing leg and slack work as in FillInRunInfo, but start from the last processed
            // row's ETA rather than its ready time.
            endRow.ETA = tempPrevEvent.ETA + endRow.TravelTime;
            run.Slack += ((DateTime)endRow.NoLaterThan) - ((DateTime)tempPrevEvent.ETA) - endRow.TravelTime - (tempPrevEvent.EventType == RunEventEnum.RunEventType.PullOut ? TimeSpan.FromSeconds(0) : constants.SpaceTypeDict[tempPrevEvent.SpaceType].UnloadTime);

            endRow.TripGUID = Guid.Empty;
            endRow.NoSoonerThan = endRow.NoLaterThan = (DateTime?)run.ToDateTime;
            endRow.ServiceId = int.MinValue;

            // End check as in FillInRunInfo, using the single vioSet passed in.
            if ((endRow.NoSoonerThan != null && endRow.ETA < ((DateTime)endRow.NoSoonerThan).AddMinutes(-vioSet.ApptPickupAllowedSchEarlyMinutes))
                || (endRow.NoLaterThan != null && endRow.ETA > ((DateTime)endRow.NoLaterThan).AddMinutes(vioSet.ApptDropoffAllowedSchLateMinutes)))
            {
                if (endRow.NoSoonerThan != null)
                {
                    if (endRow.ETA < endRow.NoSoonerThan)
                    {
                        // Arriving back early by more than the allowance drops the closing leg
                        // from the distance, as in FillInRunInfo.
                        run.EstimatedDistanceInMiles -= endRow.Distance;
                        return;
                    }
                }

                TimeSpan lateness = ((DateTime)(endRow.ETA)) - ((DateTime)(endRow.NoLaterThan));
                endRow.Violation += endRow.Violation.Length > 0 ? "," : string.Empty;
                run.ApptDropoffSchLateViolationTotalMinute += lateness.TotalMinutes;
                endRow.SchLateViolationTotalMinutes += lateness.TotalMinutes;
                endRow.Violation += "Sch Late:" + lateness.TotalMinutes.ToString("f2");

                run.HasApptDropoffAllowedSchLateViolation = endRow.HasSchLateViolation = true;
            }
        }
    }
}
