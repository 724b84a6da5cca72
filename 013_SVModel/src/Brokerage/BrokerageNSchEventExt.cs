/*
 * Extends NSchEvent with provider identity and flat trip details: run, charges, service date,
 * funding source, cancel and authorization flags, space types, distances, travel time, will-call
 * data and driver.
 */
using System;
using System.Collections.Generic;
using SchAlgoLib.Model;

namespace SVModel.Brokerage
{
    public class BrokerageNSchEventExt : NSchEvent
    {
        public string ProviderName { get; set; }
        public int ProviderSVClientId { get; set; }
        public int RunId { get; set; }
        /// <summary>
        /// TripCharge and AmountPaid are nullable, so a missing amount stays distinct from zero.
        /// </summary>
        public decimal? TripCharge { get; set; }
        public decimal? AmountPaid { get; set; }
        public DateTime ServiceDate { get; set; }
        public string DOWTemplate { get; set; }
        public int? FundingSourceId { get; set; }
        public bool IsCanceled { get; set; }
        public bool IsUnauthorized { get; set; }
        public string SpaceType { get; set; }
        public byte WillCallStatus { get; set; }
        public double Distance { get; set; }
        /// <summary>
        /// The import distance is held twice, as an int and as a nullable double, while Distance
        /// itself is a plain double.
        /// </summary>
        public int ImportDistance { get; set; }
        public double? ImportDistanceDouble { get; set; }
        public TimeSpan TravelTime { get; set; }
        public string AuthNo { get; set; }
        public string ServiceLevel { get; set; }
        public string RunName { get; set; }
        public List<NSpaceTypeCount> SpaceCountList { get; set; }
        public string Other { get; set; }
        public string Caller { get; set; }

        public CreBy CreByObject { get; set; }
        public int? DriverEmployeeId { get; set; }
        public DateTime? WillCallTime { get; set; }
    }
}
