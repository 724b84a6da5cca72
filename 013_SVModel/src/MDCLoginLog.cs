/*
 * One login record linking a time, employee, unit, client, vehicle and work day, plus the
 * reporting smartphone version.
 */
namespace SVModel {
    public class MDCLoginLog {
        public System.DateTime LoginDateTime { get; set; }
        public int EmployeeId { get; set; }

        public int MDCID { get; set; }

        public int ScheduleViewerClientId { get; set; }

        public int VehicleId { get; set; }

        public int WorkDayId { get; set; }

        public string SmartphoneVersion { get; set; }
    }
}
