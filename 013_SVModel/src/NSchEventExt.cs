/*
 * Extends NSchEvent with run, billing and trip fields that NSchTrip also carries under the same
 * names, so an event holds its trip's details by itself. The class only stores values.
 */
using System;
using System.Collections.Generic;
using SchAlgoLib.Model;

namespace SVModel
{
    /// <summary>
    /// Event with its run, trip and billing details.
    /// </summary>
    public class NSchEventExt : NSchEvent
    {
        public int RunId { get; set; }
        public decimal? AmountPaid { get; set; }
        public decimal? PayeeTripCharge { get; set; }
        public DateTime ServiceDate { get; set; }
        public string DOWTemplate { get; set; }
        public bool IsUnauthorized { get; set; }
        /// <summary>
        /// Holds a WillCallStatus value as a byte: 0 is Unscheduled and 1 is Scheduled. NeedsRide
        /// shares 1, so casting 1 back to the enum equals both names.
        /// </summary>
        public byte WillCallStatus { get; set; }
        public DateTime? WillCallTime { get; set; }
        /// <summary>
        /// ImportDistance and ImportDistanceDouble are kept separately; neither is set from the
        /// other here.
        /// </summary>
        public int ImportDistance { get; set; }
        public double? ImportDistanceDouble { get; set; }
        public TimeSpan TravelTime { get; set; }
        public string AuthNo { get; set; }
        public string ServiceLevel { get; set; }
        public string RunName { get; set; }
        public List<NSpaceTypeCount> SpaceCountList { get; set; }
        public string Other { get; set; }
        public string Other1 { get; set; }
        public string OtherMulti { get; set; }
        public string Caller { get; set; }
        public string NotificationStatus { get; set; }
        public CreBy CreByObject { get; set; }
        public int? DriverEmployeeId { get; set; }
    }
}
