/*
 * Prepares scheduling inputs for the SchAlgoLib algorithm from the running App's settings and two
 * static tables, and passes the algorithm's results back into CymeVel's model. CreateConstants
 * builds a new SchAlgoConstants on each call. It copies space types, speeds, capacities and the
 * batch, force and single-insert violation sets, then maps each funding source id to a violation
 * set and picks one map according to the requested set type. Each public wrapper builds these
 * constants and calls a SchAlgo1 method. The wrapper then either converts NForceResult values into
 * Model.ForceResult or refreshes each event's CanInsertBreak flag. _speedList and
 * _capacityTypeDictionary must be assigned before CreateConstants runs, and TravelTime builds its
 * constants once and keeps them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SchAlgoLib;
using SchAlgoLib.Model;

namespace CymeVel.Tools
{
    /// <summary>
    /// Avoid to use variables in model class for violation checking and forcing.
    /// Thus restrict objects from changing them independently
    /// </summary>
    public class SchAlgoLibHelper
    {
        private const int _reqPickupTimeSchLateMinutes = 60;

        /// <summary>
        /// Shared across the process and read by every CreateConstants call. It must be assigned
        /// before that call, because iterating a null dictionary throws NullReferenceException. The
        /// algorithm only ever gets copies of these entries.
        /// </summary>
        public static Dictionary<string, NCapcityType> _capacityTypeDictionary = null;
        /// <summary>
        /// Same rule as _capacityTypeDictionary: it must be set before CreateConstants runs, and
        /// each call copies it into a new list.
        /// </summary>
        public static List<Speed> _speedList = null;

        /// <summary>
        /// Starts as true and keeps its value for the whole process until the property below
        /// changes it.
        /// </summary>
        private static bool _trivialRejection = true;

        /// <summary>
        /// Reads and writes the static _trivialRejection field directly, so a value set here
        /// applies to every caller.
        /// </summary>
        public static bool TrivialRecection
        {
            get
            {
                return _trivialRejection;
            }

            set
            {
                _trivialRejection = value;
            }
        }

        public static SchAlgoConstants CreateConstants(NViolationSet.SetType vioSetType)
        {
            // A new object is built on every call. The algorithm therefore works on its own space
            // types, speeds, capacities and violation sets, so two calls never share mutable state
            // through it.
            SchAlgoConstants constants = new SchAlgoConstants();

            // Space Types
            constants.SpaceTypes = new List<NSpaceType>();
            // For speeding up, create a ssesion based version;
            constants.SpaceTypeDict = new Dictionary<string, NSpaceType>();

            // The cast requires Application.Current to be the App type, otherwise it throws
            // InvalidCastException. Each space type is rebuilt field by field, so only these five
            // fields reach the algorithm.
            foreach (NSpaceType spaceType in ((App)System.Windows.Application.Current).SpaceTypes)
            {
                NSpaceType spaceTypeCopy = new NSpaceType()
                {
                    Inactive = spaceType.Inactive,
                    LoadTime = spaceType.LoadTime,
                    Description = spaceType.Description,
                    SpaceType = spaceType.SpaceType,
                    UnloadTime = spaceType.UnloadTime,
                };
                constants.SpaceTypes.Add(spaceTypeCopy);
                // The list and the dictionary hold the same copy objects. Two app space types with
                // the same SpaceType code would make Add throw ArgumentException.
                constants.SpaceTypeDict.Add(spaceTypeCopy.SpaceType, spaceTypeCopy);
            }

            // Speed List
            constants.SpeedList = new List<Speed>();
            // Each Speed is rebuilt with its distance and time bounds, id and MPH, so the
            // algorithm's speed table cannot alter the static _speedList.
            foreach (Speed speed in _speedList)
            {
                constants.SpeedList.Add(new Speed()
                {
                    FromDistance = speed.FromDistance,
                    FromTime = speed.FromTime,
                    SpeedId = speed.SpeedId,
                    SpeedMPH = speed.SpeedMPH,
                    ToDistance = speed.ToDistance,
                    ToTime = speed.ToTime
                });
            }

            // Build a deep copy of _capacityTypeDictionary
            constants.CapacityTypeDictionary = new Dictionary<string, NCapcityType>();
            // The copy goes two levels deep: each capacity type gets a new object and a new
            // SpaceTypeCapcities list holding new NSpaceTypeCapacity entries.
            foreach (KeyValuePair<string, NCapcityType> item in _capacityTypeDictionary)
            {
                NCapcityType capacity = new NCapcityType()
                { CapacityType = item.Value.CapacityType, Description = item.Value.Description, SpaceTypeCapcities = new List<NSpaceTypeCapacity>() };
                foreach (var spaceTypeCapacity in item.Value.SpaceTypeCapcities)
                {
                    capacity.SpaceTypeCapcities.Add(new NSpaceTypeCapacity()
                    {
                        Capapcity = spaceTypeCapacity.Capapcity,
                        Sequence = spaceTypeCapacity.Sequence,
                        SpaceType = spaceTypeCapacity.SpaceType
                    });
                }
                // Keeps the same key as the static dictionary, so lookups by capacity type code
                // work the same on the copy.
                constants.CapacityTypeDictionary.Add(item.Key, capacity);
            }

            // Build violation sets
            constants.VioSetBatch = new NViolationSet()
            {
                AllowCapacityViolation = ((App)System.Windows.Application.Current).VioSetBatch.AllowCapacityViolation,
                AllowOBTViolation = ((App)System.Windows.Application.Current).VioSetBatch.AllowOBTViolation,
                ApptTimeOffset = ((App)System.Windows.Application.Current).VioSetBatch.ApptTimeOffset,
                MaxDistancePerRun = ((App)System.Windows.Application.Current).VioSetBatch.MaxDistancePerRun,
                MaxEventsPerRun = ((App)System.Windows.Application.Current).VioSetBatch.MaxEventsPerRun,
                MaxOBTMinutes = ((App)System.Windows.Application.Current).VioSetBatch.MaxOBTMinutes,
                ApptPickupAllowedSchEarlyMinutes = ((App)System.Windows.Application.Current).VioSetBatch.ApptPickupAllowedSchEarlyMinutes,
                ApptPickupAllowedSchLateMinutes = ((App)System.Windows.Application.Current).VioSetBatch.ApptPickupAllowedSchLateMinutes,
                ApptDropoffAllowedSchEarlyMinutes = ((App)System.Windows.Application.Current).VioSetBatch.ApptDropoffAllowedSchEarlyMinutes,
                ApptDropoffAllowedSchLateMinutes = ((App)System.Windows.Application.Current).VioSetBatch.ApptDropoffAllowedSchLateMinutes,
                ReturnPickupAllowedSchEarlyMinutes = ((App)System.Windows.Application.Current).VioSetBatch.ReturnPickupAllowedSchEarlyMinutes,
                ReturnPickupAllowedSchLateMinutes = ((App)System.Windows.Application.Current).VioSetBatch.ReturnPickupAllowedSchLateMinutes,
                ApptPickupAllowWaitMinutes = ((App)System.Windows.Application.Current).VioSetBatch.ApptPickupAllowWaitMinutes,
                ApptDropoffAllowWaitMinutes = ((App)System.Windows.Application.Current).VioSetBatch.ApptDropoffAllowWaitMinutes,
                ReturnPickupAllowWaitMinutes = ((App)System.Windows.Application.Current).VioSetBatch.ReturnPickupAllowWaitMinutes,
                Type = NViolationSet.SetType.Batch,
                ViolationSetId = ((App)System.Windows.Application.Current).VioSetBatch.ViolationSetId
            };

            // Force
            constants.VioSetForce = new NViolationSet()
            {
                AllowCapacityViolation = true,
                AllowOBTViolation = true,
                ApptTimeOffset = 0,
                MaxDistancePerRun = ((App)System.Windows.Application.Current).VioSetForce.MaxDistancePerRun,
                MaxEventsPerRun = ((App)System.Windows.Application.Current).VioSetForce.MaxEventsPerRun,
                MaxOBTMinutes = ((App)System.Windows.Application.Current).VioSetForce.MaxOBTMinutes,
                ApptPickupAllowedSchEarlyMinutes = ((App)System.Windows.Application.Current).VioSetForce.ApptPickupAllowedSchEarlyMinutes,
                ApptPickupAllowedSchLateMinutes = 4320,
                ApptDropoffAllowedSchEarlyMinutes = 30,
                ApptDropoffAllowedSchLateMinutes = 4320,
                ReturnPickupAllowedSchEarlyMinutes = 30,
                ReturnPickupAllowedSchLateMinutes = 4320,
                ApptPickupAllowWaitMinutes = 15,
                ApptDropoffAllowWaitMinutes = 15,
                ReturnPickupAllowWaitMinutes = 15,
                Type = NViolationSet.SetType.Force,
                ViolationSetId = ((App)System.Windows.Application.Current).VioSetForce.ViolationSetId
            };

            // Single
            constants.VioSetSingle = new NViolationSet()
            {
                AllowCapacityViolation = ((App)System.Windows.Application.Current).VioSetSingle.AllowCapacityViolation,
                AllowOBTViolation = ((App)System.Windows.Application.Current).VioSetSingle.AllowOBTViolation,
                ApptTimeOffset = ((App)System.Windows.Application.Current).VioSetSingle.ApptTimeOffset,
                MaxDistancePerRun = ((App)System.Windows.Application.Current).VioSetSingle.MaxDistancePerRun,
                MaxEventsPerRun = ((App)System.Windows.Application.Current).VioSetSingle.MaxEventsPerRun,
                MaxOBTMinutes = ((App)System.Windows.Application.Current).VioSetSingle.MaxOBTMinutes,
                ApptPickupAllowedSchEarlyMinutes = ((App)System.Windows.Application.Current).VioSetSingle.ApptPickupAllowedSchEarlyMinutes,
                ApptPickupAllowedSchLateMinutes = ((App)System.Windows.Application.Current).VioSetSingle.ApptPickupAllowedSchLateMinutes,
                ApptDropoffAllowedSchEarlyMinutes = ((App)System.Windows.Application.Current).VioSetSingle.ApptDropoffAllowedSchEarlyMinutes,
                ApptDropoffAllowedSchLateMinutes = ((App)System.Windows.Application.Current).VioSetSingle.ApptDropoffAllowedSchLateMinutes,
                ReturnPickupAllowedSchEarlyMinutes = ((App)System.Windows.Application.Current).VioSetSingle.ReturnPickupAllowedSchEarlyMinutes,
                ReturnPickupAllowedSchLateMinutes = ((App)System.Windows.Application.Current).VioSetSingle.ReturnPickupAllowedSchLateMinutes,
                ApptPickupAllowWaitMinutes = ((App)System.Windows.Application.Current).VioSetSingle.ApptPickupAllowWaitMinutes,
                ApptDropoffAllowWaitMinutes = ((App)System.Windows.Application.Current).VioSetSingle.ApptDropoffAllowWaitMinutes,
                ReturnPickupAllowWaitMinutes = ((App)System.Windows.Application.Current).VioSetSingle.ReturnPickupAllowWaitMinutes,
                Type = NViolationSet.SetType.SingleInsert,
                ViolationSetId = ((App)System.Windows.Application.Current).VioSetSingle.ViolationSetId
            };

            // Above this, VioSetBatch and VioSetSingle copy every limit from the app's matching
            // sets. VioSetForce takes only its distance, event count, OBT and pickup-early limits
            // and its id from the app; it fixes the rest and allows capacity and OBT violations.
            // Key 0 is seeded first with the base single set.
            constants.DictSingleInsertFundingSourceVioSet = new Dictionary<int, NViolationSet>();
            constants.DictSingleInsertFundingSourceVioSet.Add(0, constants.VioSetSingle);
            // Every funding source gets an entry. A source whose FundingSourceId is 0 or appears
            // twice makes Add throw ArgumentException, because dictionary keys must be unique.
            foreach (SVModel.FundingSource fs in ((App)System.Windows.Application.Current).CompleteFundingSourceList)
            {
                // Add if PVS exist
                if (fs.ViolationSetId.HasValue)
                {
                    // Takes the first app violation set with the source's id. If none matches, the
                    // source falls back to the base single set below.
                    var hasMVS = ((App)System.Windows.Application.Current).AllViolationSets.Where(x => x.ViolationSetId == fs.ViolationSetId.Value).FirstOrDefault();
                    if (hasMVS != null)
                    {
                        // The matched set is added as found, without the field-by-field rebuild
                        // the base sets get.
                        constants.DictSingleInsertFundingSourceVioSet.Add(fs.FundingSourceId, hasMVS);
                    }
                    else
                    {
                        constants.DictSingleInsertFundingSourceVioSet.Add(fs.FundingSourceId, constants.VioSetSingle);
                    }
                }
                else
                {
                    constants.DictSingleInsertFundingSourceVioSet.Add(fs.FundingSourceId, constants.VioSetSingle);
                }
            }

            // Follows the same rule as the single-insert map, except that fallbacks use
            // VioSetBatch. A source with its own set therefore maps to that same set in both maps.
            constants.DictBatchFundingSourceVioSet = new Dictionary<int, NViolationSet>();
            constants.DictBatchFundingSourceVioSet.Add(0, constants.VioSetBatch);

            foreach (SVModel.FundingSource fs in ((App)System.Windows.Application.Current).CompleteFundingSourceList)
            {
                // Add if PVS exist
                if (fs.ViolationSetId.HasValue)
                {
                    var hasMVS = ((App)System.Windows.Application.Current).AllViolationSets.Where(x => x.ViolationSetId == fs.ViolationSetId.Value).FirstOrDefault();
                    if (hasMVS != null)
                    {
                        constants.DictBatchFundingSourceVioSet.Add(fs.FundingSourceId, hasMVS);
                    }
                    else
                    {
                        constants.DictBatchFundingSourceVioSet.Add(fs.FundingSourceId, constants.VioSetBatch);
                    }
                }
                else
                {
                    constants.DictBatchFundingSourceVioSet.Add(fs.FundingSourceId, constants.VioSetBatch);
                }
            }

            // Per-source violation sets are ignored here: key 0 and every funding source id map to
            // VioSetForce.
            constants.DictForceFundingSourceVioSet = new Dictionary<int, NViolationSet>();
            constants.DictForceFundingSourceVioSet.Add(0, constants.VioSetForce);
            foreach (SVModel.FundingSource fs in ((App)System.Windows.Application.Current).CompleteFundingSourceList)
            {
                constants.DictForceFundingSourceVioSet.Add(fs.FundingSourceId, constants.VioSetForce);
            }

            // All three maps are always built; only the chosen one becomes
            // DictUseFundingSourceVioSet. For any other set type it is not assigned here.
            switch (vioSetType)
            {
                case NViolationSet.SetType.Batch:
                    {
                        constants.DictUseFundingSourceVioSet = constants.DictBatchFundingSourceVioSet;
                        break;
                    }
                case NViolationSet.SetType.SingleInsert:
                    {
                        constants.DictUseFundingSourceVioSet = constants.DictSingleInsertFundingSourceVioSet;
                        break;
                    }
                case NViolationSet.SetType.Force:
                    {
                        constants.DictUseFundingSourceVioSet = constants.DictForceFundingSourceVioSet;
                        break;
                    }
                default:
                    break;
            }

            return constants;
        }

        /// <summary>
        /// Filled on the first TravelTime call and never rebuilt. Later changes to App settings,
        /// _speedList or _capacityTypeDictionary are not seen by TravelTime.
        /// </summary>
        private static SchAlgoConstants _StaticConstants = null;
        public static TimeSpan TravelTime(WorldLine wl, DateTime timeOfDay)
        {
            // The cached constants use the SingleInsert type. The first TravelTime call therefore
            // needs the static tables assigned.
            if (_StaticConstants == null)
            {
                _StaticConstants = CreateConstants(NViolationSet.SetType.SingleInsert);
            }
            // Builds a new line from the X and Y of each endpoint, so the algorithm gets its own
            // points rather than the caller's.
            WorldLine newwl = new WorldLine(new WorldPoint(wl.A.X, wl.A.Y),
                new WorldPoint(wl.B.X, wl.B.Y));
            return (new SchAlgoLib.SchAlgo1()).TravelTime(newwl, timeOfDay, _StaticConstants);
        }


        /// <summary>
        /// Returns only the base set for the type and never a funding-source override. Any type
        /// other than the three handled gives null.
        /// </summary>
        public static NViolationSet GetVioSet(NViolationSet.SetType setType, SchAlgoConstants constants)
        {
            NViolationSet vioSet = null;
            switch (setType)
            {
                case NViolationSet.SetType.Batch:
                    {
                        vioSet = constants.VioSetBatch;
                        break;
                    }
                case NViolationSet.SetType.SingleInsert:
                    {
                        vioSet = constants.VioSetSingle;
                        break;
                    }
                case NViolationSet.SetType.Force:
                    {
                        vioSet = constants.VioSetForce;
                        break;
                    }
                default:
                    break;
            }

            return vioSet;
        }

        /// <summary>
        /// Unlike PublicFillInRunInfo, this always refreshes the break flags after filling the run.
        /// dictTravelTime is passed through as given and is null by default.
        /// </summary>
        public static void PublicFillInRunInfoNew(Model.SchRun run, NViolationSet.SetType setType,
            bool isSameDay, Dictionary<int, TimeSpan> dictTravelTime = null)
        {
            SchAlgoConstants constants = CreateConstants(setType);
            NViolationSet vioSet = GetVioSet(setType, constants);
            new SchAlgoLib.SchAlgo1().PublicFillInRunInfo(run, isSameDay, constants, UtilTool.NowForClient(), dictTravelTime);
            UpdateCanInsertBreak(run);
        }

        /// <summary>
        /// Break positions are refreshed only when allowInsertBreak is true. Otherwise the existing
        /// CanInsertBreak flags stay as they were. Routed travel times the run holds (see the
        /// schedule's run summary) are used in place of the speed table.
        /// </summary>
        public static void PublicFillInRunInfo(Model.SchRun run, NViolationSet.SetType setType, bool isSameDay, bool allowInsertBreak = false)
        {
            SchAlgoConstants constants = CreateConstants(setType);
            NViolationSet vioSet = GetVioSet(setType, constants);
            new SchAlgoLib.SchAlgo1().PublicFillInRunInfo(run, isSameDay, constants, UtilTool.NowForClient(), run.TravelTimes);
            if (allowInsertBreak)
            {
                UpdateCanInsertBreak(run);
            }
        }

        /// <summary>
        /// Flags each non-canceled event with whether a break may be inserted at it. An event
        /// qualifies only if it is a dropoff or pickup, has nobody on board, has no arrive or perform
        /// time, is not a break itself and sits between two non-break events.
        /// </summary>
        private static void UpdateCanInsertBreak(CymeVel.Model.SchRun run)
        {
            CymeVel.Model.SchEvent prevEvent = null;
            // Canceled events are dropped first, so i-1 and i+1 refer to the nearest non-canceled
            // neighbours and canceled events keep their old flag.
            List<SchAlgoLib.Model.IRunEvent> effectiveEventList = run.Events.Where(x => x.IsCanceled == false).ToList();
            for (int i = 0; i < effectiveEventList.Count; i++)
            {
                // The cast assumes every event in the run is a CymeVel.Model.SchEvent. Any other
                // IRunEvent implementation throws InvalidCastException here.
                CymeVel.Model.SchEvent currentEvent = (CymeVel.Model.SchEvent)effectiveEventList[i];

                CymeVel.Model.SchEvent tempEvent = currentEvent;

                // Example: for non-canceled [Pickup, break, Dropoff, Dropoff], all with zero on
                // board, the first fails because its next event is the break. The second is the
                // break itself, the third follows the break, and the fourth is last, so none is
                // flagged.
                if (  // Not Break, not empty trip
                    (
                        currentEvent.EventType == RunEventEnum.RunEventType.Dropoff ||
                    currentEvent.EventType == RunEventEnum.RunEventType.Pickup
                    ) &&
                    // no load/unload, no perform, not break, prevEvent not break
                    (
                        currentEvent.OnBoard == 0 &&
                        !(currentEvent.ArriveDateTime.HasValue) &&
                        !(currentEvent.PerformDateTime.HasValue) &&
                        currentEvent.SpaceType != "[BRK]" &&
                        (prevEvent == null || prevEvent.SpaceType != "[BRK]") &&
                        (i < effectiveEventList.Count - 1 && effectiveEventList[i+1].SpaceType != "[BRK]")
                    ))
                {
                    currentEvent.CanInsertBreak = true;
                }
                else
                {
                    currentEvent.CanInsertBreak = false;
                }
                // OnBoard = 0;
                // No ArriveDateTime and NoPerformDateTime 
                // Not break
                // Prev ! Break
                prevEvent = currentEvent;
            }
        }

        /// <summary>
        /// Builds fresh constants for the set type, and a null algorithm result is passed back as
        /// null rather than an empty ForceResult.
        /// </summary>
        public static Model.ForceResult FindBestForceForRun1(Model.SchEvent puEvent, Model.SchEvent doEvent,
            Model.SchRun run, NViolationSet.SetType setType, bool isSameDay, bool useTimeWindow)
        {
            NForceResult fr;

            SchAlgoConstants constants = CreateConstants(setType);
            NViolationSet vioSet = GetVioSet(setType, constants);
            fr = (new SchAlgoLib.SchAlgo1()).FindBestForceForRun1(puEvent, doEvent, run, isSameDay, useTimeWindow, constants, false);
            if (fr == null)
            {
                return null;
            }
            else
            {
                Model.ForceResult result = new Model.ForceResult()
                {
                    DistanceAfterForce = fr.DistanceAfterForce,
                    DistanceDifference = fr.DistanceDifference,
                    TotalDistanceAfterForce = fr.TotalDistanceAfterForce,
                    TotalDistanceBeforeForce = fr.TotalDistanceBeforeForce,
                    TotalDistanceDifference = fr.TotalDistanceDifference,
                    DropoffIndex = fr.DropoffIndex,
                    HasCapacityViolation = fr.HasCapacityViolation,
                    HasOBTViolation = fr.HasOBTViolation,
                };

                // The pickup-late flag combines appointment and return pickups. The overall late
                // flag also includes the appointment dropoff.
                result.HasPickupSchLateViolation = fr.HasApptPickupAllowedSchLateViolation || fr.HasReturnPickupAllowedSchLateViolation;
                result.HasSchEarlyViolation = fr.HasApptPickupAllowedSchEarlyViolation || fr.HasReturnPickupAllowedSchEarlyViolation;
                result.HasSchLateViolation = (fr.HasApptPickupAllowedSchLateViolation || fr.HasApptDropoffAllowedSchLateViolation || fr.HasReturnPickupAllowedSchLateViolation);

                result.IsSelected = false;
                result.OBTViolationTotalMinutes = fr.OBTViolationTotalMinutes;
                result.PickupIndex = fr.PickupIndex;

                var trivialForReq = fr.ApptPickupSchLateViolationTotalMinutes;
                var trivialForReturn = fr.ReturnPickupSchLateViolationTotalMinutes;

                // The two pickup totals are summed only when both have values: 5 and 3 give 8,
                // while 5 and null give null.
                result.PickupSchLateViolationTotalMinutes = ((trivialForReq != null && trivialForReturn != null) ? 
                    (trivialForReq + trivialForReturn) : null);
                result.Run = run;
                trivialForReturn = fr.ReturnPickupSchEarlyViolationTotalMinutes;
                trivialForReq = fr.ApptPickupSchEarlyViolationTotalMinutes;
                result.SchEarlyViolationTotalMinutes = ((trivialForReturn != null && trivialForReq != null) ? 
                    (trivialForReturn + trivialForReq) : null);
                // Here the late total holds only the appointment dropoff minutes. FindBestSolution
                // adds the pickup late minutes to it.
                result.SchLateViolationTotalMinutes = fr.ApptDropoffSchLateViolationTotalMinute;
                // The trip id comes from the pickup event, not from the algorithm's result.
                result.TripGUID = puEvent.TripGUID;

                return result;
            }
        }

        public static List<CymeVel.Model.ForceResult> FindBestSolution(List<CymeVel.Model.SchRun> runList, CymeVel.Model.SchEvent puEvent,
            CymeVel.Model.SchEvent doEvent, NViolationSet.SetType vioSetType,
            Dictionary<Guid, Dictionary<NSpaceType, int>> spaceTypeCountDict, bool isSameDay, bool useTimeWindow)
        {
            SchAlgoConstants constants = CreateConstants(vioSetType);
            NViolationSet vioSet = GetVioSet(vioSetType, constants);
                
            SchAlgoLib.SchAlgo1 algo = new SchAlgoLib.SchAlgo1();
            Stopwatch stopWatch = Stopwatch.StartNew();
            // ToList<IRun>() makes a new list holding the same run objects, so the algorithm can
            // reorder its list without touching runList.
            List<NForceResult> lstNFResult = algo.FindBestSolution(runList.ToList<IRun>(), puEvent, doEvent, null, isSameDay, useTimeWindow, constants, false, true);

            // The first log line is written before Stop and the second after it, so both report
            // nearly the same elapsed time for the FindBestSolution call.
            Console.WriteLine("********Find Best Solution Ellapsed milliseconds " + stopWatch.ElapsedMilliseconds + " which is " + stopWatch.Elapsed.TotalSeconds + " seconds.");

            stopWatch.Stop();
            Console.WriteLine("********Find Best Solution Finalized milliseconds " + stopWatch.ElapsedMilliseconds + " which is " + stopWatch.Elapsed.TotalSeconds + " seconds.");

            List<CymeVel.Model.ForceResult> result = new List<CymeVel.Model.ForceResult>();
            // Results are converted in the order the algorithm returned them.
            foreach (NForceResult fr in lstNFResult)
            {
                // Unlike FindBestForceForRun1, this also fills DistanceToPickup. The cast to
                // SchRun throws InvalidCastException if a result's Run is another IRun type. The
                // late total adds the dropoff minutes to the combined pickup minutes: 10, 5 and 3
                // give 18, and it is null if any part is null.
                result.Add(new CymeVel.Model.ForceResult()
                {
                    DistanceAfterForce = fr.DistanceAfterForce,
                    DistanceDifference = fr.DistanceDifference,
                    TotalDistanceDifference = fr.TotalDistanceDifference,
                    TotalDistanceAfterForce = fr.TotalDistanceAfterForce,
                    TotalDistanceBeforeForce = fr.TotalDistanceBeforeForce,
                    DistanceToPickup = fr.DistanceToPickup,
                    DropoffIndex = fr.DropoffIndex,
                    HasCapacityViolation = fr.HasCapacityViolation,
                    HasOBTViolation = fr.HasOBTViolation,

                    HasPickupSchLateViolation = (fr.HasApptPickupAllowedSchLateViolation || fr.HasReturnPickupAllowedSchLateViolation),
                    HasSchEarlyViolation = (fr.HasApptPickupAllowedSchEarlyViolation || fr.HasReturnPickupAllowedSchEarlyViolation),
                    HasSchLateViolation = (fr.HasApptPickupAllowedSchLateViolation || fr.HasApptDropoffAllowedSchLateViolation || fr.HasReturnPickupAllowedSchLateViolation),

                    IsSelected = false,
                    OBTViolationTotalMinutes = fr.OBTViolationTotalMinutes,
                    PickupIndex = fr.PickupIndex,

                    PickupSchLateViolationTotalMinutes = (fr.ApptPickupSchLateViolationTotalMinutes != null && fr.ReturnPickupSchLateViolationTotalMinutes != null) ?
                    (fr.ApptPickupSchLateViolationTotalMinutes + fr.ReturnPickupSchLateViolationTotalMinutes) : null,
                    Run = (CymeVel.Model.SchRun)fr.Run,
                    SchEarlyViolationTotalMinutes = (fr.ReturnPickupSchEarlyViolationTotalMinutes != null && fr.ApptPickupSchEarlyViolationTotalMinutes != null) ?
                    (fr.ReturnPickupSchEarlyViolationTotalMinutes + fr.ApptPickupSchEarlyViolationTotalMinutes) : null,
                    SchLateViolationTotalMinutes = fr.ApptDropoffSchLateViolationTotalMinute + 
                    (fr.ApptPickupSchLateViolationTotalMinutes != null &&  fr.ReturnPickupSchLateViolationTotalMinutes != null ?
                    (fr.ApptPickupSchLateViolationTotalMinutes +  fr.ReturnPickupSchLateViolationTotalMinutes) : null),
                    TripGUID = puEvent.TripGUID
                });
            }

            return result;
        }

        public static void MoveEvent(IRun run, int fromSeq, int toSeq, NViolationSet.SetType vioSetType)
        {
            SchAlgoConstants constants = CreateConstants(vioSetType);
            NViolationSet vioSet = GetVioSet(vioSetType, constants);
            SchAlgo1 algo = new SchAlgo1();
            // Single throws InvalidOperationException unless exactly one event has fromSeq. The
            // event is fetched before the move so that its space type and event type describe the
            // event that moved.
            IRunEvent fromEvent = run.Events.Where(x => x.EventSequence == fromSeq).Single();
            algo.MoveEvent(run, fromSeq, toSeq, constants);
            // A moved break event drags along the event beside it. For example, moving a break
            // dropoff from 4 to 7 is followed by moving sequence 5 to 8.
            if (fromEvent.SpaceType == "[BRK]")
            {
                if(fromEvent.EventType == RunEventEnum.RunEventType.Dropoff)
                {
                    algo.MoveEvent(run, fromSeq + 1, toSeq + 1, constants);
                    // The FindBestForceForRun1 has inserted break right after the drapoff in the run (before source),
                    // when inserting for a break drapoff followed by a replace of normal event on the break PU spot(after source),
                    // single insertion logic of replace will move the break also. (MoveEvent(run, fromSeq, toSeq, constants))
                    // To restore the original place of the break on PU spot,
                    // another move operation would be required to reverse the break to its original location.
                    // In addition to this there may be a scenario where break is on last of the run.
                }
                else
                {
                    // For a break event that is not a dropoff, the event before it is moved too.
                    // For example, moving from 6 to 2 is followed by moving 5 to 1.
                    algo.MoveEvent(run, fromSeq - 1, toSeq - 1, constants);
                }
            }
        }

        /// <summary>
        /// For internal and debug use.
        /// </summary>
        /// <param name="run"></param>
        /// <param name="vioSet"></param>
        /// <param name="corruptTrips"></param>
        /// <param name="isSameDay"></param>
        public static void PublicFillInRunInfoGetCorruptTrips(CymeVel.Model.SchRun run, NViolationSet vioSet,
            out List<Guid> corruptTrips, bool isSameDay, SchAlgoConstants constants)
        {
            (new SchAlgoLib.SchAlgo1()).PublicFillInRunInfoGetCorruptTrips(run, out corruptTrips, isSameDay, constants, UtilTool.NowForClient());
            // Break flags are refreshed after every fill. The constants come from the caller here
            // rather than from CreateConstants.
            UpdateCanInsertBreak(run);
        }
    }
}
