/*
 * Static helpers: one marks the dropoff events that belong to canceled trips in a run, and the
 * other builds CSV text for a list of employees. The employee report writes one header line and
 * then one CRLF-terminated row per employee, with fields quoted by SchTrip.FormatCSVField in the
 * same order as the headers. CurrentTripSheetDisplayContext is a static field, so one value is
 * shared across the whole process.
 */
using CymeVel.Model;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.PopupWindows;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CymeVel.Utils
{
    public class GeneralUtils
    {
        public static TripSheetColWindow.DisplayContext CurrentTripSheetDisplayContext;
        /// <summary>
        /// Updates the canceled dropoffs. The dropoff of every canceled event's trip is marked as canceled.
        /// </summary>
        /// <param name="selRun">The sel run.</param>
        public static void UpdateCanceledDropoffs(SchRun selRun)
        {
            // ToList takes a snapshot of the canceled events before the loop starts. For each one,
            // the single DropOff event with the same TripGUID is found and flagged. If the
            // canceled event is itself that dropoff, it is flagged as well.
            foreach (IRunEvent canceledDropoff in (from x in selRun.Events where x.IsCanceled == true select x).ToList())
            {
                // Single throws when a trip has no dropoff or more than one, and the cast throws
                // when the event is not a SchEvent. Both are swallowed, so that trip is left
                // unchanged and the loop goes on.
                try
                {
                    //find the dropoffs to be marked as canceled and update
                    ((SchEvent)(from x in selRun.Events where x.TripGUID == canceledDropoff.TripGUID && x.EventType == RunEventEnum.RunEventType.DropOff select x).Single()).DropoffCanceled = true;
                }
                catch
                {
                    ;
                }
            }
        }

        #region Excel Report Generation
        /// <summary>
        /// The column order here must match the cell order in CreateEmpExcelRow, or values land
        /// under the wrong headers.
        /// </summary>
        private static string EmployeeExcelHeader()
        {
            List<string> headers = new List<string>();
            
            //Add headers
            headers.Add(SchTrip.FormatCSVField("First Name"));
            headers.Add(SchTrip.FormatCSVField("Last Name"));
            headers.Add(SchTrip.FormatCSVField("Email"));
            headers.Add(SchTrip.FormatCSVField("Mobile Phone"));
            headers.Add(SchTrip.FormatCSVField("Drivers License Number"));
            headers.Add(SchTrip.FormatCSVField("Signature"));
            headers.Add(SchTrip.FormatCSVField("Driver Insights Enabled"));
            headers.Add(SchTrip.FormatCSVField("Address"));
            headers.Add(SchTrip.FormatCSVField("Address1"));
            headers.Add(SchTrip.FormatCSVField("City"));
            headers.Add(SchTrip.FormatCSVField("State"));
            headers.Add(SchTrip.FormatCSVField("Zip"));

            var sb = new StringBuilder();
            sb.Append(string.Join(",", headers.ToArray()))
                .Append("\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// An empty list gives only the header line. Rows are joined in list order.
        /// </summary>
        public static string GetEmployeeExcelReport(List<NEmployee> empList)
        {
            string rpt = string.Empty;
            foreach (var emp in empList)
            {
                rpt += CreateEmpExcelRow(emp);
            }
            return EmployeeExcelHeader() + rpt;
        }

        /// <summary>
        /// A null HomeAddress throws NullReferenceException here. It is not caught, so the whole
        /// report fails.
        /// </summary>
        static string CreateEmpExcelRow(NEmployee emp)
        {
            
            List<string> cells = new List<string>();
            cells.Add(SchTrip.FormatCSVField(emp.FirstName));
            cells.Add(SchTrip.FormatCSVField(emp.LastName));
            cells.Add(SchTrip.FormatCSVField(emp.Email));
            cells.Add(SchTrip.FormatCSVField(emp.MobilePhone));
            cells.Add(SchTrip.FormatCSVField(emp.DLNumber));
            cells.Add(SchTrip.FormatCSVField(emp.SignatureImageURL));
            cells.Add(SchTrip.FormatCSVField(emp.ZenDriveEnabled.ToString()));
            cells.Add(SchTrip.FormatCSVField(emp.HomeAddress.Address));
            cells.Add(SchTrip.FormatCSVField(emp.HomeAddress.Address1));
            cells.Add(SchTrip.FormatCSVField(emp.HomeAddress.City));
            cells.Add(SchTrip.FormatCSVField(emp.HomeAddress.State));
            cells.Add(SchTrip.FormatCSVField(emp.HomeAddress.Zip));
            
            var sb = new StringBuilder();
            sb.Append(string.Join(",", cells.ToArray()))
            .Append("\r\n");
            
            return sb.ToString(); 
        }
        #endregion
	}
}
