/*
 * Maps one event row of a trip schedule response onto a plain object, using the same XmlSerializer
 * attribute pattern as Run. Each public string property is filled from the child element named in
 * its XmlElement attribute; unknown elements are skipped and absent ones leave null. No value is
 * typed, so flags, times, distances, counts and costs all arrive as raw text that the caller must
 * convert. Unlike Run, it declares no XML attributes, so attributes on its row element are not
 * captured.
 */
using System;

namespace CymeVel.Tools.MASAPI
{
    /// <summary>
    /// As with Run, the _row_ root name takes effect only when a TripEvent is the top element being
    /// read.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(ElementName = "_row_")]
    public class TripEvent
    {
        /// <summary>
        /// HasNote and IsReadOnly are strings, so a test such as HasNote == "true" is
        /// case-sensitive and misses "1", which a bool property would have read as true.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "hasNote")]
        public string HasNote { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "noteGroupId")]
        public string NoteGroupId { get; set; }

        /// <summary>
        /// EstTime, SchedTime, NegTime and the arrive/depart pairs are independent text fields;
        /// nothing here relates or validates them, so one may be present while another is null.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "estTime")]
        public string EstTime { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "scheduleStatus")]
        public string ScheduleStatus { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "activity")]
        public string Activity { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "activityNum")]
        public string ActivityNum { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "clientName")]
        public string ClientName { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "isReadOnly")]
        public string IsReadOnly { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "clientCode")]
        public string ClientCode { get; set; }

        /// <summary>
        /// RunId and RunName use the same element names as in Run; relating an event to its run
        /// means comparing these strings, which is exact and case-sensitive.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "runId")]
        public string RunId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "runName")]
        public string RunName { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "providerId")]
        public string ProviderId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "providerName")]
        public string ProviderName { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "city")]
        public string City { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "address")]
        public string Address { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "violations")]
        public string Violations { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "distance")]
        public string Distance { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "travelTime")]
        public string TravelTime { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "slack")]
        public string Slack { get; set; }

        /// <summary>
        /// PassOnOff and SpaceOnOff are single strings, so any on/off split inside them has to be
        /// parsed out by the caller.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "passOnOff")]
        public string PassOnOff { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "spaceOnOff")]
        public string SpaceOnOff { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "eventId")]
        public string EventId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "bookingId")]
        public string BookingId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "status")]
        public string Status { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "clientId")]
        public string ClientId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "estimatedArrive")]
        public string EstimatedArrive { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "estimatedDepart")]
        public string EstimatedDepart { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "schedTime")]
        public string SchedTime { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "negTime")]
        public string NegTime { get; set; }

        /// <summary>
        /// An empty actual time gives an empty string, while an absent one gives null, so a check
        /// for a missing actual time must handle both.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "actualArrive")]
        public string ActualArrive { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "actualDepart")]
        public string ActualDepart { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "scheduleStatusCode")]
        public string ScheduleStatusCode { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "odometer")]
        public string Odometer { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "reimbursement")]
        public string Reimbursement { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "polyId")]
        public string PolyId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "polyName")]
        public string PolyName { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "polyColor")]
        public string PolyColor { get; set; }

        /// <summary>
        /// RequestedEarly, RequestedTime and RequestedLate are read independently, and no ordering
        /// among the three is checked here.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "requestedEarly")]
        public string RequestedEarly { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "requestedTime")]
        public string RequestedTime { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "requestedLate")]
        public string RequestedLate { get; set; }

        /// <summary>
        /// The cost fields repeat Run's cost elements and add two distance variants; as strings,
        /// summing them across events needs a numeric parse per value.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "providerCost")]
        public string ProviderCost { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "providerCostDistance")]
        public string ProviderCostDistance { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "providerCostBreakdown")]
        public string ProviderCostBreakdown { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "providerCostAdjustment")]
        public string ProviderCostAdjustment { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "actProviderCost")]
        public string ActProviderCost { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "actProviderCostDistance")]
        public string ActProviderCostDistance { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "actProviderCostBreakdown")]
        public string ActProviderCostBreakdown { get; set; }

        /// <summary>
        /// ActualVehicleId and ActualEmployeeId are plain text like every other field, so any match
        /// against Run's VehicleId or EmployeeId is an exact string comparison.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "actualVehicleId")]
        public string ActualVehicleId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "actualEmployeeId")]
        public string ActualEmployeeId { get; set; }
    }
}
