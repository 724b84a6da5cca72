using System;

namespace CymeVel.Model
{
    /// <summary>
    /// Model class for an incident reported on a map between two coordinates
    /// </summary>
    public class Incident
    {
        /// <summary>
        /// An incident for a section of road between two points
        /// </summary>
        /// <param name="fromPoint">Start point of the incident (e.g. start of a closure). If the road closure is caused by a single event, this would be where the blockage occured.</param>
        /// <param name="toPoint">End point of the incident (e.g. end of a road closure). Null if there is no end point of incident.</param>
        /// <param name="description">Incident description e.g. "Construction on road RA-1207 near Culver City"</param>
        /// <param name="severity">An impact value from None (no impact) to Serious (said to be 'a serious or life threatening event')</param>
        public Incident(Waypoint fromPoint, Waypoint toPoint, string description, SeverityLevelEnum severity)
        {
            // Only the four required values are set here. IsRoadClosed, the times, the type and
            // the id stay null until their setters run, and ToPoint may itself be null.
            FromPoint = fromPoint;
            ToPoint = toPoint;
            Description = description;
            Severity = severity;
        }


        #region PROPERTIES

        public Waypoint FromPoint { get; private set; }

        public Waypoint ToPoint { get; private set; }

        public string Description { get; private set; }

        public bool? IsRoadClosed { get; private set; }

        public SeverityLevelEnum Severity { get; private set; }

        public Nullable<DateTime> FromDateTime { get; private set; }

        public Nullable<DateTime> ToDateTime { get; private set; }

        public Nullable<IncidentTypeEnum> IncidentType { get; private set; }

        public Nullable<long> IncidentId { get; private set; }
        #endregion

        /// <summary>
        /// Members carry explicit numbers starting at 1, so an integer cast to this enum lands on
        /// the matching member. Renumbering changes that mapping.
        /// </summary>
        public enum IncidentTypeEnum
        {
            Accident = 1,
            Congestion = 2,
            DisabledVehicle = 3,
            MassTransit = 4,
            Miscellaneous = 5,
            OtherNews = 6,
            PlannedEvent = 7,
            RoadHazard = 8,
            Construction = 9,
            Alert = 10,
            Weather = 11,
            Unknown = 12
        }

        /// <summary>
        /// Ordered from no impact (0) to most serious (4), so numeric comparison ranks severity.
        /// </summary>
        public enum SeverityLevelEnum
        {
            None = 0,
            LowImpact = 1,
            Minor = 2,
            Moderate = 3,
            Serious = 4
        }

        /// <summary>
        /// Each setter may be called again, and the last value wins.
        /// </summary>
        public void SetStartDateTime(DateTime fromDateTime)
        {
            FromDateTime = fromDateTime;
        }

        public void SetEndDateTime(DateTime toDateTime)
        {
            ToDateTime = toDateTime;
        }

        public void SetRoadClosure(bool isRoadClosed)
        {
            IsRoadClosed = isRoadClosed;
        }

        public void SetIncidentType(IncidentTypeEnum incidentType)
        {
            IncidentType = incidentType;
        }
        public void SetIncidentId(long incidentId)
        {
            IncidentId = incidentId;
        }
    }
}
