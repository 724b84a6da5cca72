/*
 * Bundles lookup lists and settings, including the client's SVClient record, into one object made
 * only of auto-properties; every list stays null until assigned.
 */
using System;
using System.Collections.Generic;
using SchAlgoLib.Model;

namespace SVModel
{
    public class StartupObject
    {
        public List<NSpaceType> SpaceTypes { get; set; }
        public List<NCapcityType> CapacityTypes { get; set; }
        public List<NCapacityTypeDetail> CapacityTypeDetail { get; set; }
        public List<Speed> Speeds { get; set; }
        public List<NViolationSet> ViolationSets { get; set; }
        public List<TripOther> TripOther { get; set; }
        public int CalendarMaintainDaysInAdvance { get; set; }
        public List<VehicleGroup> VehicleGroups { get; set; }
        /// <summary>
        /// The base offset and the daylight-saving flag are stored separately, and nothing here
        /// combines them into a current offset.
        /// </summary>
        public TimeSpan BaseTimeZoneOffset { get; set; }
        public bool IsDaylightSavingsTime { get; set; }
        public List<HICFAValues> AdditionalCompanys { get; set; }
        public SVClient ClientData { get; set; }
        public List<TwilioLanguageCodes> LanguageCodes { get; set; }
        public int TripSchLateAlertOffsetMinutes { get; set; }
        public bool KilometerOrMileIsKilometer { get; set; }
        public List<BrokerageCancelAndRerouteReasons> BrokerageCancelAndRerouteReasons { get; set; }
        public List<BrokerageSpaceTypes> BrokerageSpaceTypes { get; set; }
        public List<DriverNoShowReason> DriverNoShowReasons { get; set; }
    }
}
