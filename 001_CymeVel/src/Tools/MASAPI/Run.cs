/*
 * Maps one run row from an XML response onto a plain object through System.Xml.Serialization
 * attributes. XmlSerializer fills each public property from the child element or attribute named
 * in its attribute, and XML names match case-sensitively. Every property is a string, so
 * deserialization never parses numbers, times or flags and never fails on their format; callers
 * convert the text themselves. An absent element leaves its property null, while an empty element
 * yields an empty string. Run objects are read either directly as a _row_ root or as items of
 * RunSets.Runs.
 */
using System;

namespace CymeVel.Tools.MASAPI
{
    /// <summary>
    /// XmlSerializer does not need [Serializable]; it uses the implicit public parameterless
    /// constructor and the public read-write properties.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(ElementName = "_row_")]
    public class Run
    {
        [System.Xml.Serialization.XmlElement(ElementName = "runId")]
        public string RunId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "planningMode")]
        public string PlanningMode { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "runState")]
        public string RunState { get; set; }

        /// <summary>
        /// Kept as text rather than bool, so a value other than true, false, 1 or 0 still loads
        /// instead of throwing during deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "isLocked")]
        public string IsLocked { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "runName")]
        public string RunName { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "runType")]
        public string RunType { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "providerId")]
        public string ProviderId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "providerName")]
        public string ProviderName { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "providerCost")]
        public string ProviderCost { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "providerCostBreakdown")]
        public string ProviderCostBreakdown { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "providerCostAdjustment")]
        public string ProviderCostAdjustment { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "actProviderCost")]
        public string ActProviderCost { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "actProviderCostBreakdown")]
        public string ActProviderCostBreakdown { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "employeeId")]
        public string EmployeeId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "employeeName")]
        public string EmployeeName { get; set; }

        /// <summary>
        /// No format is enforced on load, so comparing or ordering runs by time needs an explicit
        /// parse first, because string order need not match time order.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "fromTime")]
        public string FromTime { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "toTime")]
        public string ToTime { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "violations")]
        public string Violations { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vehicleNumber")]
        public string VehicleNumber { get; set; }

        /// <summary>
        /// PassengerCount and TripCount stay as text, so arithmetic on them needs a parse that can
        /// fail on empty or non-numeric content.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "passengerCount")]
        public string PassengerCount { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "tripCount")]
        public string TripCount { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "runTime")]
        public string RunTime { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "revenueRunTime")]
        public string RevenueRunTime { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "scheduleId")]
        public string ScheduleId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vehicleId")]
        public string VehicleId { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "fromGarage")]
        public string FromGarage { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "toGarage")]
        public string ToGarage { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "fromGarageName")]
        public string FromGarageName { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "toGarageName")]
        public string ToGarageName { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "acceptanceStatus")]
        public string AcceptanceStatus { get; set; }

        /// <summary>
        /// These three map to XML attributes on the row element itself rather than to child
        /// elements, and a same-named child element would not fill them.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "rowsetMode")]
        public string RowsetMode { get; set; }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "rowsetFlags")]
        public string RowsetFlags { get; set; }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }
}
