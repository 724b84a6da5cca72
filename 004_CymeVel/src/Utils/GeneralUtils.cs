/*
 * Holds static helpers: one marks the dropoff of each canceled trip in a run, and the others build
 * CSV text listing employees. GetEmployeeExcelReport puts a fixed 14-column header first, then one
 * row per employee from CreateEmpExcelRow. Each field is passed through SchTrip.FormatCSVField and
 * each line ends with CRLF. The header and row builders list their columns in the same order, so a
 * change to one needs the same change to the other.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using SchAlgoLib.Model;
using SVInfrastructure.SvShared;
using SVModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CymeVel.Utils
{
    public class GeneralUtils
    {
        public static TripSheetColWindow.DisplayContext CurrentTripSheetDisplayContext;

        public static void UpdateCanceledDropoffs(SchRun selRun)
        {
            // For every canceled event, sets DropoffCanceled on the one dropoff event sharing its
            // TripGUID; when none or more than one match, Single throws and the catch skips that
            // trip.
            foreach (IRunEvent canceledDropoff in selRun.Events.Where(x => x.IsCanceled))
            {
                try
                {
                    ((SchEvent)selRun.Events.Where(x => x.TripGUID == canceledDropoff.TripGUID && x.EventType == RunEventEnum.RunEventType.Dropoff).Single()).DropoffCanceled = true;
                }
                catch
                {

                }
            }
        }

        private static string EmployeeExcelHeader()
        {
            var header = new List<string>();

            header.Add(SchTrip.FormatCSVField("First Name"));
            header.Add(SchTrip.FormatCSVField("Last Name"));
            header.Add(SchTrip.FormatCSVField("Email"));
            header.Add(SchTrip.FormatCSVField("Mobile Phone"));
            header.Add(SchTrip.FormatCSVField("Drivers License Number"));
            header.Add(SchTrip.FormatCSVField("Signature"));
            header.Add(SchTrip.FormatCSVField("Driver Insights Enabled"));
            header.Add(SchTrip.FormatCSVField("Address"));
            header.Add(SchTrip.FormatCSVField("Address1"));
            header.Add(SchTrip.FormatCSVField("City"));
            header.Add(SchTrip.FormatCSVField("State"));
            header.Add(SchTrip.FormatCSVField("Zip"));
            header.Add(SchTrip.FormatCSVField("DL Expiration"));
            header.Add(SchTrip.FormatCSVField("DL State"));

            var sb = new StringBuilder();
            sb.Append(string.Join(",", header.ToArray())).Append("\r\n");
            return sb.ToString();
        }
        /// <summary>
        /// An empty list yields just the header line.
        /// </summary>
        public static string GetEmployeeExcelReport(List<NEmployee> empList)
        {
            string sb = string.Empty;
            foreach (NEmployee trip in empList)
            {
                sb += CreateEmpExcelRow(trip);
            }

            return EmployeeExcelHeader() + sb;
        }

        private static string CreateEmpExcelRow(NEmployee emp)
        {
            // Stays empty when there is no expiration date, so that column is an empty field;
            // otherwise the date is written in the current culture's short form.
            string lastDate = string.Empty;

            if (emp.DriversLicenseExpirationDate.HasValue)
            {
                lastDate = emp.DriversLicenseExpirationDate.Value.ToShortDateString();
            }

            var data = new List<string>();

            data.Add(SchTrip.FormatCSVField(emp.FirstName));
            data.Add(SchTrip.FormatCSVField(emp.LastName));
            data.Add(SchTrip.FormatCSVField(emp.Email));
            data.Add(SchTrip.FormatCSVField(emp.MobilePhone));
            data.Add(SchTrip.FormatCSVField(emp.DLNumber));
            data.Add(SchTrip.FormatCSVField(emp.SignatureImageURL));
            // The flag is written as True or False through bool.ToString.
            data.Add(SchTrip.FormatCSVField(emp.ZenDriveEnabled.ToString()));
            // These address columns read HomeAddress directly, so it must be non-null for each
            // employee.
            data.Add(SchTrip.FormatCSVField(emp.HomeAddress.Address));
            data.Add(SchTrip.FormatCSVField(emp.HomeAddress.Address1));
            data.Add(SchTrip.FormatCSVField(emp.HomeAddress.City));
            data.Add(SchTrip.FormatCSVField(emp.HomeAddress.State));
            data.Add(SchTrip.FormatCSVField(emp.HomeAddress.Zip));
            data.Add(SchTrip.FormatCSVField(lastDate));
            data.Add(SchTrip.FormatCSVField(emp.DriversLicenseState));

            var sb = new StringBuilder();

            sb.Append(string.Join(",", data.ToArray()))
                .Append("\r\n");
            return sb.ToString();
        }
    }
}
