/*
 * Carries a trip with its two events, rider and billing lists as plain properties. The only logic
 * is the copy constructor, which clones the trip through a JSON round trip.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SchAlgoLib.Model;

namespace SVModel
{
    /// <summary>
    /// A scheduled trip: its pickup and dropoff events, the rider and the trip's billing details.
    /// </summary>
    public class NSchTrip
    {
        public NSchTrip()
        {
        }

        /// <summary>
        /// A copy of trip whose events, rider and lists are new objects, so the copy can be
        /// changed (for example into the return leg) without changing trip.
        /// </summary>
        public NSchTrip(NSchTrip trip)
        {
            // Serializes trip to JSON with Json.NET and fills this new object from that JSON, so
            // nested events, the rider and the collections become fresh objects. Default settings
            // write no type names, so an NSchEventExt held in PickupEvent or DropoffEvent comes
            // back as a plain NSchEvent. Only members that Json.NET serializes are copied.
            Newtonsoft.Json.JsonConvert.PopulateObject(Newtonsoft.Json.JsonConvert.SerializeObject(trip), this);
        }

        /// <summary>
        /// The values run 0 to 5 in the listed order, so reordering or inserting a name changes
        /// what any stored or compared number means.
        /// </summary>
        public enum Field
        {
            TripId,
            Other,
            Other1,
            OtherMulti,
            Caller,
            AuthorizationNumber
        }

        public Guid TripGUID { get; set; }
        public DateTime ServiceDate { get; set; }
        public NSchEvent PickupEvent { get; set; }
        public NSchEvent DropoffEvent { get; set; }
        public Customer Customer { get; set; }
        /// <summary>
        /// SpaceType is a single string and SpaceCountList a separate collection; neither is
        /// derived from the other. The ObservableCollections raise events when items are added or
        /// removed, but assigning a whole new collection raises nothing, because these are plain
        /// auto-properties.
        /// </summary>
        public string SpaceType { get; set; }
        public ObservableCollection<NSpaceTypeCount> SpaceCountList { get; set; }
        public int FundingSourceId { get; set; }
        public int? PayeeFundingSourceId { get; set; }
        public string FundingSourceName { get; set; }
        public decimal? TripCharge { get; set; }
        public decimal? PayeeTripCharge { get; set; }
        public decimal? AmountPaid { get; set; }
        public ObservableCollection<TripCharge> TripCharges { get; set; }
        public ObservableCollection<TripCharge> PayeeTripCharges { get; set; }
        public ObservableCollection<TripBillingHistory> TripBillingAdjustments { get; set; }
        public string AuthNo { get; set; }
        public string Caller { get; set; }
        public string Other { get; set; }
        public string Other1 { get; set; }
        public string OtherMulti { get; set; }
        public string NotificationStatus { get; set; }
        public string TripPurpose { get; set; }
        public string ServiceLevel { get; set; }
        public string DOWTemplate { get; set; }
        public int? DriverEmployeeId { get; set; }
        public int RunId { get; set; }
        public string RunName { get; set; }
        public double Distance { get; set; }
        public double DistanceSort { get; set; }
        public double EstimatedDistance { get; set; }
        public int ImportDistance { get; set; }
        public double? ImportDistanceDouble { get; set; }
        public TimeSpan TravelTime { get; set; }
        public bool IsCanceled { get; set; }
        public bool IsDryRun { get; set; }
        public bool IsScheduled { get; set; }
        public bool IsUnauthorized { get; set; }
        public string LegacyCustomerId { get; set; }
        /// <summary>
        /// Uses the same byte encoding as NSchEventExt.WillCallStatus: 0 or 1, as the
        /// WillCallStatus enum defines.
        /// </summary>
        public byte WillCallStatus { get; set; }
        public DateTime? WillCallTime { get; set; }
        public CreBy CreByObject { get; set; }
        public string PerformedByVehicleName { get; set; }
        public string PerformedByVehicleVIN { get; set; }
        /// <summary>
        /// A List of NSchEvent, so finding one event means scanning the list.
        /// </summary>
        public List<NSchEvent> RunEventDictionary { get; set; }
        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Field3 { get; set; }
        public string Field4 { get; set; }
        public string Field5 { get; set; }
    }
}
