/*
 * Holds one run as settable properties with no logic of its own. Every value, including derived
 * ones such as DriverNameSummary, the violation flags and the minute totals, is whatever the code
 * that fills it set. Events and ExclusiveToFundingSourceIds are list references that stay null
 * until assigned.
 */
using System;
using System.Collections.Generic;
using SchAlgoLib.Model;

namespace SVModel
{
    /// <summary>
    /// A run of one service day: vehicle, driver, garage addresses, its events and its violation
    /// totals.
    /// </summary>
    public class NRun
    {
        public int RunId { get; set; }
        public string RunName { get; set; }
        public string Description { get; set; }
        public int WorkTemplateId { get; set; }
        public DateTime FromDateTime { get; set; }
        public DateTime ToDateTime { get; set; }
        public DateTime LastModDateTime { get; set; }
        public int VehicleId { get; set; }
        public string VehicleName { get; set; }
        public string VIN { get; set; }
        public string VehicleLPNum { get; set; }
        public string CapacityType { get; set; }
        public Guid? VehicleGroupId { get; set; }
        public int EmployeeId { get; set; }
        public string DriverFirstName { get; set; }
        public string DirverMiddleName { get; set; }
        public string DriverLastName { get; set; }
        public string DriverNameSummary { get; set; }
        public string DriverEmail { get; set; }
        public string DriverLicenceNum { get; set; }
        public List<NSchEventExt> Events { get; set; }
        public List<int> ExclusiveToFundingSourceIds { get; set; }
        public int? FundingSourceId { get; set; }
        /// <summary>
        /// Kept apart from ToGarageAddressLocation, and nothing here copies one into the other, so
        /// a run can start and end at different addresses.
        /// </summary>
        public NAddressLocation GarageAddressLocation { get; set; }
        public NAddressLocation ToGarageAddressLocation { get; set; }
        public NPolygon ServiceAreaPolygon { get; set; }
        public double EstimatedDistanceInMiles { get; set; }
        /// <summary>
        /// TotalMiles, OdometerBegin and OdometerEnd are nullable, so an unrecorded value reads
        /// null rather than 0. TotalMiles is not computed from the two readings here, and
        /// EstimatedDistanceInMiles is a separate plain double.
        /// </summary>
        public int? TotalMiles { get; set; }
        public int? OdometerBegin { get; set; }
        public int? OdometerEnd { get; set; }
        public decimal? RunCharge { get; set; }
        /// <summary>
        /// Each flag is set on its own: nothing ties HasSchLateViolation to a nonzero
        /// SchLateViolationTotalMinutes, and nothing ties the early pair together either.
        /// </summary>
        public bool HasCapacityViolation { get; set; }
        public bool HasOBTViolation { get; set; }
        public bool HasSchEarlyViolation { get; set; }
        public bool HasSchLateViolation { get; set; }
        public double SchEarlyViolationTotalMinutes { get; set; }
        public double SchLateViolationTotalMinutes { get; set; }
        public bool IsCanceled { get; set; }
        public bool MapDisplay { get; set; }
        public bool WasSmartphoneLogin { get; set; }
        public string XAMLStrokes { get; set; }
        /// <summary>
        /// Time, latitude and longitude are each nullable on their own, so a pullout or pullin can
        /// have a time without a position; check each value before using them together.
        /// </summary>
        public DateTime? PulloutDateTime { get; set; }
        public double? PulloutLat { get; set; }
        public double? PulloutLon { get; set; }
        public DateTime? PullinDateTime { get; set; }
        public double? PullinLat { get; set; }
        public double? PullinLon { get; set; }
        public GPSPing LastPing { get; set; }
    }
}
