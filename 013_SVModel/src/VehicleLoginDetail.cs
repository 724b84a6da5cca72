/*
 * One login event for a vehicle: when it happened, and the driver, run, employee and MDCID.
 */
using System;

namespace SVModel
{
    public class VehicleLoginDetail
    {
        public DateTime LoginDateTime { get; set; }
        public string DriverName { get; set; }
        public string RunName { get; set; }
        public int RunId { get; set; }
        public int EmployeeId { get; set; }
        public int MDCID { get; set; }
    };
}
