/*
 * Run is the concrete vehicle run: mostly auto-properties, plus two methods that derive text and
 * distance from its events. UpdateEstimatedDistance writes EstimatedDistanceInMiles, and
 * UpdateSummary reads that value along with NumTrip and the violation flags, so calling
 * UpdateEstimatedDistance first keeps the summary current. Both methods return at once when Events
 * is null and leave earlier values in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SchAlgoLib.Model
{
    /// <summary>
    /// Runtime serialization follows the whole object graph, so the concrete objects behind Events,
    /// LastPing and the garage locations must be serializable too.
    /// </summary>
    [Serializable]
    public class Run : IRun
    {
        public Guid? VehicleGroupId { get; set; }
        public int EmployeeId { get; set; }
        public int VehicleId { get; set; }
        public string VehicleName { get; set; }
        public string VehicleVIN { get; set; }
        public string VehicleLPNum { get; set; }
        public List<IRunEvent> Events { get; set; }
        public string CapacityType { get; set; }
        public double EstimatedDistanceInMiles { get; set; }
        public double TotalEstimatedDistanceInMiles { get; set; }
        public bool HasCapacityViolation { get; set; }
        public bool HasOBTViolation { get; set; }
        public double OBTViolationTotalMinutes { get; set; }
        public bool HasApptDropoffAllowedSchLateViolation { get; set; }
        public bool HasApptPickupAllowedSchLateViolation { get; set; }
        /// <summary>
        /// This flag is declared only on Run, not on IRun, so it can be set only through the class
        /// type; UpdateSummary still reads it for the Sch Early label.
        /// </summary>
        public bool HasApptDropoffAllowedSchEarlyViolation { get; set; }
        public bool HasApptPickupAllowedSchEarlyViolation { get; set; }
        public bool HasReturnPickupAllowedSchLateViolation { get; set; }
        public bool HasReturnPickupAllowedSchEarlyViolation { get; set; }
        public double ApptDropoffSchLateViolationTotalMinute { get; set; }
        /// <summary>
        /// Like LastModDateTime below, this is declared only on Run and nothing in this class reads
        /// it.
        /// </summary>
        public double ApptDropoffSchEarlyViolationTotalMinutes { get; set; }
        public double ApptPickupSchLateViolationTotalMinutes { get; set; }
        public double ApptPickupSchEarlyViolationTotalMinutes { get; set; }
        public double ReturnPickupSchLateViolationTotalMinutes { get; set; }
        public double ReturnPickupSchEarlyViolationTotalMinutes { get; set; }
        public List<int> ExclusiveToFundingSourceIds { get; set; }
        public DateTime LastModDateTime { get; set; }

        public int NumTrip
        {
            get
            {
                // Assumes two bracketing events besides the trips' pickup and dropoff pairs, e.g.
                // 8 events gives (8 - 2) / 2 = 3 trips. With fewer than two events the count is
                // held at 0.
                if (Events != null) return Math.Max(0, (Events.Count - 2) / 2); else return 0;
            }
        }

        public TimeSpan Slack { get; set; }
        public IGPSPing LastPing { get; set; }
        public NAddressLocation GarageAddressLocation { get; set; }
        public NAddressLocation ToGarageAddressLocation { get; set; }

        public DateTime FromDateTime { get; set; }
        public DateTime ToDateTime { get; set; }

        public int RunId { get; set; }
        public string RunName { get; set; }
        public string Summary { get; set; }
        public DateTime? PulloutDateTime { get; set; }
        public DateTime? PullinDateTime { get; set; }
        public bool IsCanceled { get; set; }

        public string ViolationString { get; set; }

        /// <summary>
        /// Rebuilds ViolationString from the run-level flags, and Summary from NumTrip and
        /// EstimatedDistanceInMiles, so those flags must already be set before the call.
        /// </summary>
        public void UpdateSummary()
        {
            if (Events == null) return;

            var violationString = string.Empty;
            // Walks five labels in a fixed order: OBT, Sch Early, Dropoff Sch Late, Capacity,
            // Pickup Sch Late. Several flags can share one label; for example, any of the three
            // early flags yields a single Sch Early.
            for (int i = 0; i < 5; i++)
            {
                var label = string.Empty;
                if (i == 0)
                {
                    label = this.HasOBTViolation ? "OBT" : string.Empty;
                }
                else if (i == 1)
                {
                    label = this.HasApptDropoffAllowedSchEarlyViolation || this.HasApptPickupAllowedSchEarlyViolation || this.HasReturnPickupAllowedSchEarlyViolation ? "Sch Early" : string.Empty;
                }
                else if (i == 2)
                {
                    label = this.HasApptDropoffAllowedSchLateViolation ? "Dropoff Sch Late" : string.Empty;
                }
                else if (i == 3)
                {
                    label = this.HasCapacityViolation ? "Capacity" : string.Empty;
                }
                else if (i == 4)
                {
                    label = this.HasApptPickupAllowedSchLateViolation || this.HasReturnPickupAllowedSchLateViolation ? "Pickup Sch Late" : string.Empty;
                }

                // A comma goes only between labels, so with the OBT and capacity flags set the
                // result is "OBT, Capacity", and with no flags set it stays empty.
                if (label.Length > 0)
                {
                    violationString += violationString.Length > 0 ? ", " : string.Empty;
                    violationString += label;
                }
            }
            this.ViolationString = violationString;
            // The distance is shown with one decimal in the current culture; for example, 8 events
            // and 12.34 miles give "3 trips, estimated distance: 12.3 miles".
            this.Summary = this.NumTrip.ToString() + " trips, estimated distance: " + this.EstimatedDistanceInMiles.ToString("f1") + " miles";
        }

        public void UpdateEstimatedDistance()
        {
            if (this.Events == null) return;

            // Adds Distance over every event whose type is neither PullIn nor PullOut, and an
            // empty list gives 0. TotalEstimatedDistanceInMiles is not changed here.
            this.EstimatedDistanceInMiles = this.Events.Where(x => x.EventType != RunEventEnum.RunEventType.PullIn && x.EventType != RunEventEnum.RunEventType.PullOut).Select(x => x.Distance).Sum();
        }

    }

    /// <summary>
    /// Pairs a run with a double named Dist; it has no logic.
    /// </summary>
    [Serializable]
    public class RunAndDist
    {
        public IRun Run { get; set; }
        public double Dist { get; set; }
    }
}
