/*
 * One row of a report on runs with unperformed trips, with CSV output. ReportHeader gives nine
 * quoted column titles, and ReportRow gives the matching values in the same order.
 */
using System;

namespace SVModel
{
  public class UnperformedRun
    {
        public string LoginVersion { get; set; }
        public int NumLogin { get; set; }
        public string RunName { get; set; }
        public int WorkDayId { get; set; }
        public string DriverName { get; set; }
        public int TotalTrips { get; set; }
        public int UnperformedTrips { get; set; }
        public bool WasPullIn {get; set;}
        public bool WasPullOut {get;set;}
        public DateTime WorkDate { get; set; }
        /// <summary>
        /// The column order here must match ReportRow, which also puts Was Pull Out before Was Pull
        /// In.
        /// </summary>
        public static string ReportHeader()
        {
            return "\"Date\",\"Run Name\",\"Driver\",\"Device Version\",\"Num Login\",\"Total Trips\",\"Unperformed Trips\",\"Was Pull Out\",\"Was Pull In\"";
    
        }
        /// <summary>
        /// Each value is wrapped in double quotes and separated by commas. The date follows the
        /// current culture's short format, and the flags print as True or False, so a run pulled
        /// out but not in ends with "True","False".
        /// </summary>
        public string ReportRow()
        {
            return "\"" + WorkDate.ToShortDateString() + "\"," +
                 "\"" + RunName + "\"," +
                 "\"" + DriverName + "\"," +
                 "\"" + LoginVersion + "\"," +
                 "\"" + NumLogin.ToString() + "\"," +
                 "\"" + TotalTrips.ToString()  + "\"," +
                 "\"" + UnperformedTrips.ToString() + "\"," + 
                 "\"" + WasPullOut.ToString() + "\"," + 
                 "\"" + WasPullIn.ToString() + "\"";

        }

    }
}
