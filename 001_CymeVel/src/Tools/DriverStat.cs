using System;
using System.Collections.Generic;
using System.Linq;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Tools
{
    /// <summary>
    /// One driver's totals for the driver statistics report: miles, hours, trips, and trips per
    /// seating type in Col0..Col25 (in the order of the app's space types).
    /// </summary>
    public class DriverStat
    {
        public string DriverNameSummary { get; set; }
        public string VehicleNameSummary { get; set; }
        public double BillableMiles { get; set; }
        public double? OdometerMiles { get; set; }
        public double? PercentBillableMiles { get; set; }
        public double PayableHours { get; set; }
        public int TotalTrips { get; set; }
        public int NoShowTrips { get; set; }
        public List<DriverTripStatDetail> TripStatDetail { get; set; }
        public List<DriverRunStatDetail> RunStatDetail { get; set; }
        public int? Col0 { get; set; }
        public int? Col1 { get; set; }
        public int? Col2 { get; set; }
        public int? Col3 { get; set; }
        public int? Col4 { get; set; }
        public int? Col5 { get; set; }
        public int? Col6 { get; set; }
        public int? Col7 { get; set; }
        public int? Col8 { get; set; }
        public int? Col9 { get; set; }
        public int? Col10 { get; set; }
        public int? Col11 { get; set; }
        public int? Col12 { get; set; }
        public int? Col13 { get; set; }
        public int? Col14 { get; set; }
        public int? Col15 { get; set; }
        public int? Col16 { get; set; }
        public int? Col17 { get; set; }
        public int? Col18 { get; set; }
        public int? Col19 { get; set; }
        public int? Col20 { get; set; }
        public int? Col21 { get; set; }
        public int? Col22 { get; set; }
        public int? Col23 { get; set; }
        public int? Col24 { get; set; }
        public int? Col25 { get; set; }
    }

    /// <summary>
    /// One trip of a driver's statistics.
    /// </summary>
    public class DriverTripStatDetail
    {
        public string DriverNameSummary { get; set; }
        public double BillableMiles { get; set; }
        public bool IsNoShow { get; set; }
        public string SpaceType { get; set; }
        public DateTime ServiceDate { get; set; }
        public string PassengerName { get; set; }
        public string PickupAddress { get; set; }
        public string DropoffAddress { get; set; }
        public DateTime? ApptTime { get; set; }
    }

    /// <summary>
    /// A passenger on board: from the performed pickup, less the pickup buffer, to the performed
    /// dropoff, plus the dropoff buffer. PayableHours is the part of that span that no earlier
    /// span of the run already covers.
    /// </summary>
    public class DriverRunHourEvent
    {
        public string PickupEventName { get; set; }
        public string DropoffEventName { get; set; }
        public DateTime ActualPickupTime { get; set; }
        public DateTime ActualDropoffTime { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public double PayableHours { get; set; }
    }

    /// <summary>
    /// One run of a driver's statistics: odometer and billable miles, the payable hours of its
    /// performed trips, and how long the driver took from pulling out to the first pickup.
    /// </summary>
    public class DriverRunStatDetail
    {
        public DateTime ServiceDate { get; set; }
        public string DriverNameSummary { get; set; }
        public string VehicleName { get; set; }
        public string RunName { get; set; }
        public double BillableMiles { get; set; }
        public double? OdometerMiles { get; set; }
        public double? PercentBillableMiles { get; set; }
        public double PayableHours { get; set; }
        public DateTime? PullOutTime { get; set; }
        public DateTime? PullInTime { get; set; }
        public int? OdometerBegin { get; set; }
        public int? OdometerEnd { get; set; }
        public DateTime? FirstPickupTime { get; set; }
        public TimeSpan? TimeFromPullOutToFirstPickup { get; set; }
        public List<DriverRunHourEvent> RunEvents { get; set; }

        /// <summary>
        /// With a driverId only the trips that driver performed count; without one, every
        /// performed trip of the run counts. The time to the first pickup starts at the actual
        /// pull-out, or at the run's scheduled start for UseDepotTime.
        /// </summary>
        public DriverRunStatDetail(NRun run, double billableMiles, int? driverId, TimeSpan pickupTimeBuffer, TimeSpan dropoffTimeBuffer,
            DriverStatTool.PullOutToFirstPickupUse pullOutToFirstPickupUse)
        {
            ServiceDate = run.FromDateTime.Date;
            DriverNameSummary = run.DriverNameSummary;
            VehicleName = run.VehicleName;
            RunName = run.RunName;
            BillableMiles = billableMiles;
            PullOutTime = run.PulloutDateTime;
            PullInTime = run.PullinDateTime;
            OdometerBegin = run.OdometerBegin;
            OdometerEnd = run.OdometerEnd;
            if (OdometerBegin.HasValue && OdometerEnd.HasValue)
            {
                OdometerMiles = OdometerEnd.Value - OdometerBegin.Value;
                if (OdometerMiles > 0)
                    PercentBillableMiles = billableMiles / OdometerMiles * 100;
            }

            List<NSchEventExt> performed = (run.Events ?? new List<NSchEventExt>())
                .Where(x => !x.IsCanceled && x.PerformDateTime.HasValue && x.SpaceType != "[BRK]"
                    && (x.EventType == RunEventEnum.RunEventType.Pickup || x.EventType == RunEventEnum.RunEventType.Dropoff)
                    && (!driverId.HasValue || x.DriverEmployeeId == driverId))
                .ToList();

            RunEvents = new List<DriverRunHourEvent>();
            foreach (NSchEventExt pickup in performed.Where(x => x.EventType == RunEventEnum.RunEventType.Pickup))
            {
                NSchEventExt dropoff = performed.FirstOrDefault(x => x.TripGUID == pickup.TripGUID && x.EventType == RunEventEnum.RunEventType.Dropoff);
                if (dropoff == null)
                    continue;
                RunEvents.Add(new DriverRunHourEvent
                {
                    PickupEventName = pickup.EventName,
                    DropoffEventName = dropoff.EventName,
                    ActualPickupTime = pickup.PerformDateTime.Value,
                    ActualDropoffTime = dropoff.PerformDateTime.Value,
                    StartTime = pickup.PerformDateTime.Value - pickupTimeBuffer,
                    EndTime = dropoff.PerformDateTime.Value + dropoffTimeBuffer
                });
            }
            RunEvents = RunEvents.OrderBy(x => x.StartTime).ToList();

            // Overlapping spans are paid once: each span pays only past the latest end so far.
            DateTime paidUntil = DateTime.MinValue;
            foreach (DriverRunHourEvent hourEvent in RunEvents)
            {
                DateTime from = hourEvent.StartTime > paidUntil ? hourEvent.StartTime : paidUntil;
                hourEvent.PayableHours = hourEvent.EndTime > from ? (hourEvent.EndTime - from).TotalHours : 0;
                if (hourEvent.EndTime > paidUntil)
                    paidUntil = hourEvent.EndTime;
            }
            PayableHours = RunEvents.Sum(x => x.PayableHours);

            FirstPickupTime = performed.Where(x => x.EventType == RunEventEnum.RunEventType.Pickup).Select(x => x.PerformDateTime).Min();
            DateTime? pulledOut = pullOutToFirstPickupUse == DriverStatTool.PullOutToFirstPickupUse.UseActuals ? run.PulloutDateTime : run.FromDateTime;
            if (FirstPickupTime.HasValue && pulledOut.HasValue)
                TimeFromPullOutToFirstPickup = FirstPickupTime.Value - pulledOut.Value;
        }
    }
}
