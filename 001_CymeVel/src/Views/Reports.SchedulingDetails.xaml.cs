/*
 * Builds the scheduling details report for the Reports page and turns it, or the day's trips, into
 * CSV text. CreateSchedulingDetailsReport reads the trips in _allTripsGetSchDay and fetches their
 * change log from the report service. From that log it works out who last scheduled, unscheduled,
 * resequenced and canceled each trip, binds the rows to the grid and caches them in
 * schedulingDeatilsReport. ExportSchedulingDetailsDataGrid reads only that cache, so it yields
 * just a header until the report has been built, while ExportBillingDataGridForMTMLink reads the
 * trips directly. The click handlers ask for a target file, build the CSV string, write it and
 * show the outcome; _btnQuickBooksExport_Click instead passes the trips of _currentTripCharges to
 * a separate window.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using Microsoft.Win32;
using SVModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CymeVel.Views
{
    /// <summary>
    /// What the 004 copy of Reports adds: the MTM Link and QuickBooks billing exports and the
    /// scheduling details report of the Operational tab.
    /// </summary>
    public partial class Reports : Page
    {
        /// <summary>
        /// Rows from the last CreateSchedulingDetailsReport run, shared with
        /// ExportSchedulingDetailsDataGrid; null until the report has been built once.
        /// </summary>
        private List<SchedulingDetails> schedulingDeatilsReport;

        /// <summary>
        /// Builds the scheduling details grid of the Operational tab from the loaded trips and
        /// their change log.
        /// </summary>
        private void CreateSchedulingDetailsReport()
        {
            List<SchedulingDetails> scheduling = new List<SchedulingDetails>();
            SchedulingDetails scheduling_details = new SchedulingDetails();
            // The service client is taken from the running App, so this must run inside the WPF
            // application.
            var getHistoryProxy = ((App)Application.Current).GetReportServiceClient();
            // The fixed early start and the end one year after today make the query cover the full
            // stored history of these trips; both dates are sent as short date strings of the
            // current culture.
            DateTime fromDate = new DateTime(2000, 1, 1);
            // ToList takes a snapshot, so later changes to _allTripsGetSchDay do not affect this
            // pass.
            var trips = _allTripsGetSchDay.ToList();
            // The HashSet drops repeated GUIDs, so a trip listed twice is requested only once.
            var uniqueGuids = new HashSet<Guid>(trips.Select(g => g.TripGUID).ToList());

            // The service call runs on a thread pool thread, but Wait below blocks the calling
            // thread until it returns; a service failure surfaces there as an AggregateException.
            var changeLogTask = Task.Run(() =>
            {
                return getHistoryProxy.GetChangeLogByTripGuids(((App) Application.Current).User.SVClientId,
                    fromDate.ToShortDateString(), DateTime.Today.AddYears(1).ToShortDateString(),
                    CollectionUtils.ToObservableCollection(uniqueGuids));
            });

            changeLogTask.Wait();

            List<ChangeLog> changeLog_list = new List<ChangeLog>();
            
            // changeLogTask is never null here; a null Result from the service would fail on
            // ToList.
            if(changeLogTask != null)
                changeLog_list = changeLogTask.Result.ToList();


            // Each lookup below scans the whole change log and keeps the newest matching entry for
            // this trip, so the work grows with trips times log entries.
            foreach (var trip in trips)
            {
                // Street lines are joined and trimmed first, so an empty Address1 leaves no
                // trailing space; for example "12 Oak Ave" and "" with city Town, state ST and zip
                // 00000 give "12 Oak Ave, Town ST 00000".
                string addr1 = string.Format("{0} {1}", trip.PickupEvent.EventLocation.Address, trip.PickupEvent.EventLocation.Address1).Trim();
                addr1 = string.Format("{0} {1}, {2} {3}", addr1, trip.PickupEvent.EventLocation.City, trip.PickupEvent.EventLocation.State, trip.PickupEvent.EventLocation.Zip);
                string addr2 = string.Format("{0} {1}", trip.DropoffEvent.EventLocation.Address, trip.DropoffEvent.EventLocation.Address1).Trim();
                addr2 = string.Format("{0} {1}, {2} {3}", addr2, trip.DropoffEvent.EventLocation.City, trip.DropoffEvent.EventLocation.State, trip.DropoffEvent.EventLocation.Zip);

                // All columns start empty and cost starts at zero, so a trip with no matching log
                // entry or no charge still gets a row with blank history columns.
                decimal tripsCost = 0.0M;
                string last_sch = string.Empty;
                string last_sch_del = string.Empty;
                string last_sch_method = string.Empty;
                string last_unsch = string.Empty;
                string last_unsch_del = string.Empty;
                string seqChanged = string.Empty;
                string seqChanged_del = string.Empty;
                string validnow = string.Empty;
                string validnow_del = string.Empty;

                //Get log
                if (changeLog_list.Count > 0)
                {

                    // An entry whose prior value mentions "unscheduled" is a move out of the
                    // unscheduled state, so the newest one gives the last scheduling.
                    var changelog = changeLog_list.Where(c => c.PriorValue.ToLower().Contains("unscheduled") &&
                        c.ObjectGuid.Equals(trip.TripGUID)).OrderByDescending(c => c.ChangeDateTime).FirstOrDefault();
                    if (changelog != null)
                    {
                        // UserName is read as "Name [Method]": splitting on '[' gives "Name " and
                        // "Method]", so the name is part 0 and the method is part 1 with the
                        // bracket removed, for example "Name [Method]" gives "Name" and "Method".
                        var userNameParts = changelog.UserName.Split('[');

                        last_sch = userNameParts[0].Trim();
                        if (userNameParts.Count() > 1)
                            last_sch_method = userNameParts[1].Replace('[', ' ').Replace(']', ' ').Trim();

                        last_sch_del = string.Format("{0} {1}", changelog.ChangeDateTime.ToShortDateString(), changelog.ChangeDateTime.ToShortTimeString());
                    }

                    // The reverse test, with the new value mentioning "unscheduled", finds the
                    // newest move back to unscheduled; its full UserName is kept without
                    // splitting.
                    changelog = changeLog_list.Where(c => c.NewValue.ToLower().Contains("unscheduled") &&
                       c.ObjectGuid.Equals(trip.TripGUID)).OrderByDescending(c => c.ChangeDateTime).FirstOrDefault();
                    if (changelog != null)
                    {
                        last_unsch = changelog.UserName;
                        last_unsch_del = string.Format("{0} {1}", changelog.ChangeDateTime.ToShortDateString(), changelog.ChangeDateTime.ToShortTimeString());
                    }

                    // Sequence changes are recognised by "events moved" in the UserName text, and
                    // only the part before any '[' is kept.
                    changelog = changeLog_list.Where(c => c.UserName.ToLower().Contains("events moved") &&
                       c.ObjectGuid.Equals(trip.TripGUID)).OrderByDescending(c => c.ChangeDateTime).FirstOrDefault();
                    if (changelog != null)
                    {
                        seqChanged = changelog.UserName.Split('[')[0].Trim();
                        seqChanged_del = string.Format("{0} {1}", changelog.ChangeDateTime.ToShortDateString(), changelog.ChangeDateTime.ToShortTimeString());
                    }

                    // Only the newest IsCanceled change counts, and it is reported only when its
                    // prior value was "false", that is when it turned cancellation on; a newest
                    // change that reinstated the trip leaves both cancel columns empty.
                    changelog = changeLog_list.Where(c => c.FieldName.ToLower().Contains("iscanceled") &&
                       c.ObjectGuid.Equals(trip.TripGUID)).OrderByDescending(c => c.ChangeDateTime).FirstOrDefault();
                    if (changelog!=null && changelog.PriorValue.ToLower().Equals("false"))
                    {
                        validnow = changelog.UserName;
                        validnow_del = string.Format("{0} {1}", changelog.ChangeDateTime.ToShortDateString(), changelog.ChangeDateTime.ToShortTimeString());
                    }
                }

                // The trip charge wins over the payee charge; with neither set the cost stays 0
                // and shows as zero currency.
                if (trip.TripCharge.HasValue)
                    tripsCost = trip.TripCharge.Value;
                else if (trip.PayeeTripCharge.HasValue)
                    tripsCost = trip.PayeeTripCharge.Value;


                // Times are stored as short time strings, empty when the event has no time, so the
                // grid and the CSV show the same text.
                scheduling_details = new SchedulingDetails()
                {
                    PassengerFirstName = trip.TripCustomer.FirstName,
                    PassengerLastName = trip.TripCustomer.LastName,
                    DateOfService = trip.ServiceDate,
                    SpaceType = trip.PickupEvent.SpaceType,
                    PickupScheduledTime = trip.PickupEvent.ReqTime.HasValue ? trip.PickupEvent.ReqTime.Value.ToShortTimeString() : string.Empty,
                    AppointmentScheduledTime = trip.DropoffEvent.NoLaterThan.HasValue ? trip.DropoffEvent.NoLaterThan.Value.ToShortTimeString() : string.Empty,
                    Run = trip.RunName,
                    Driver = trip.DriverNameSummary,
                    Vehicle = trip.PerformedByVehicleName,
                    PickupAddress = addr1,
                    DropoffAddress = addr2,
                    TripCost = tripsCost.ToString("C"),

                    TripMiles = Math.Round(trip.BillingDistance, 3).ToString("N3"),
                    LastScheduledBy = last_sch,
                    LastScheduledOn = last_sch_del,
                    LastScheduledMethod = last_sch_method,
                    LastUnscheduledBy = last_unsch,
                    LastUnscheduledOn = last_unsch_del,
                    LastSequenceChangeBy = seqChanged,
                    LastSequenceChangeOn = seqChanged_del,
                    Canceled = trip.IsCanceled,
                    CanceledByUser = validnow,
                    CanceledOn = validnow_del,
                    DryRun = trip.IsDryRun

                };
                scheduling.Add(scheduling_details);

            }
            // The same list is bound to the grid and cached, so the CSV export writes exactly the
            // rows on screen.
            _datagridSchedulingDetails.ItemsSource = scheduling;
            schedulingDeatilsReport = scheduling;

            // Runs only after the grid and cache are set, since the change log call above has
            // already finished.
            FadeOutProgress();
        }

        /// <summary>
        /// Builds CSV text for non-canceled trips that have a run, with one quoted row per trip and
        /// CRLF line ends. The "Trip Number", "Driver" and "Vehicle" columns hold the authorization
        /// number, driver licence number and vehicle VIN. Missing times become empty fields, and
        /// the last column is Y when either event has signature strokes, otherwise N.
        /// </summary>
        public string ExportBillingDataGridForMTMLink()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\"Trip Number\",\"Driver\",\"Vehicle\",\"ScheduledPickupTime\",\"ReportedPickupArriveTime\",\"ReportedPickupPerformTime\",\"ScheduledDropoffTime\",\"ReportedDropoffArriveTime\",\"ReportedDropoffPerformTime\",\"TripLogSignature\"");
            sb.Append("\r\n");

            // Trips without a TripRun are left out along with canceled ones, so unassigned trips
            // never reach this file.
            List<SchTrip> tripList = _allTripsGetSchDay.Where(x => x.IsCanceled == false && x.TripRun != null).ToList();
            foreach (var credit in tripList)
            {
                // Each field is closed by the "\",\"" that follows it, and the final Y or N
                // appends its own closing quote.
                sb.Append("\"");
                sb.Append(String.IsNullOrEmpty(credit.AuthorizationNumber) ? String.Empty : credit.AuthorizationNumber);
                sb.Append("\",\"");
                sb.Append(String.IsNullOrEmpty(credit.DriverDLNumber) ? String.Empty : credit.DriverDLNumber);
                sb.Append("\",\"");
                sb.Append(String.IsNullOrEmpty(credit.PerformedByVehicleVIN) ? String.Empty : credit.PerformedByVehicleVIN);
                sb.Append("\",\"");
                sb.Append(credit.PickupEvent.ReqTime == null ? String.Empty : credit.PickupEvent.ReqTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                sb.Append(credit.PickupEvent.ArriveDateTime == null ? String.Empty : credit.PickupEvent.ArriveDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                sb.Append(credit.PickupEvent.PerformDateTime == null ? String.Empty : credit.PickupEvent.PerformDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                sb.Append(credit.DropoffEvent.NoLaterThan == null ? String.Empty : credit.DropoffEvent.NoLaterThan.Value.ToShortTimeString());
                sb.Append("\",\"");
                sb.Append(credit.DropoffEvent.ArriveDateTime == null ? String.Empty : credit.DropoffEvent.ArriveDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                sb.Append(credit.DropoffEvent.PerformDateTime == null ? String.Empty : credit.DropoffEvent.PerformDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                if (!string.IsNullOrEmpty(credit.PickupEvent.SignatureStrokes) || !string.IsNullOrEmpty(credit.DropoffEvent.SignatureStrokes))
                {
                    sb.Append("Y\"");
                }
                else
                {
                    sb.Append("N\"");
                }

                sb.Append("\r\n");
            }
            // The text ends with one blank line after the last row.
            sb.Append("\r\n");          
            return sb.ToString();
        }

        /// <summary>
        /// Serialises the cached report rows, wrapping each value in quotes with the txt pattern.
        /// Booleans come out as True or False, the service date as a short date, and every other
        /// column is written as the text already stored in the row.
        /// </summary>
        public string ExportSchedulingDetailsDataGrid()
        {
            // Without a built report the result is the header line followed by a blank line.
            if(schedulingDeatilsReport==null)
            {
                schedulingDeatilsReport = new List<SchedulingDetails>();
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("\"Passenger First Name\",\"Passenger Last Name\",\"Date Of Service\",\"Space Type\",\"Run\",\"Driver\",\"Vehicle\",\"PU Address\",\"DO Address\",\"PU Scheduled Time\",\"Appt Scheduled Time\",\"Trip Cost\",\"Trip Miles\",\"Last Scheduled By\",\"Last Scheduled On\",\"Last Scheduled Method\",\"Last Unscheduled By\",\"Last Unscheduled On\",\"Last Sequence Change By\",\"Last Sequence Change On\",\"Canceled\",\"Canceled By User\",\"Canceled On\",\"Dry Run\"");
            // AppendLine uses the platform newline, not the explicit "\r\n" of the billing export.
            sb.AppendLine();
            var txt = "\"{0}\"";

            foreach (var schedulingDetails in schedulingDeatilsReport)
            {
                sb.Append(string.Format(txt, schedulingDetails.PassengerFirstName));  
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.PassengerLastName));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.DateOfService.ToShortDateString()));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.SpaceType));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.Run));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.Driver));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.Vehicle));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.PickupAddress));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.DropoffAddress));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.PickupScheduledTime));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.AppointmentScheduledTime));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.TripCost));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.TripMiles));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.LastScheduledBy));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.LastScheduledOn));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.LastScheduledMethod));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.LastUnscheduledBy));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.LastUnscheduledOn));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.LastSequenceChangeBy));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.LastSequenceChangeOn));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.Canceled));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.CanceledByUser));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.CanceledOn));
                sb.Append(",");

                sb.Append(string.Format(txt, schedulingDetails.DryRun));

                sb.AppendLine();
            }
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// Writes the output of ExportBillingDataGridForMTMLink to a file the user picks.
        /// </summary>
        private void _btnMTMLinkExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            Boolean bSavedFile = false;

            // ShowDialog returns a nullable bool, so a cancelled or closed dialog counts as false
            // and nothing is written.
            if (saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                // The wait cursor covers only building the text, not the file write.
                this.Cursor = Cursors.Wait;
                var data = ExportBillingDataGridForMTMLink();
                this.Cursor = Cursors.Arrow;
                try
                {
                    // OpenFile opens the chosen file for writing; any open or write error is shown
                    // in a message box and leaves bSavedFile false, so no success message follows.
                    using (Stream stream = saveFileDialog.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(stream))
                        {
                            sw.Write(data);
                            sw.Close();
                        }

                        stream.Close();
                        // Set only after the write has finished without an exception.
                        bSavedFile = true;
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
            if (bSavedFile)
            {
                MessageBox.Show("File '" + saveFileDialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Opens the export window with the trips behind the current charge list, and does nothing
        /// until charges have been loaded.
        /// </summary>
        private void _btnQuickBooksExport_Click(object sender, RoutedEventArgs e)
        {
            if (_currentTripCharges == null)
            {
                return;
            }
            List<SchTrip> trips = new List<SchTrip>();
            // Adds one entry per charge, in charge order.
            foreach (SchTripCharge charge in _currentTripCharges)
            {
                trips.Add(charge.Trip);
            }
            QuickBooksExportWindow qbooksWindow = new QuickBooksExportWindow(trips);
            // Show opens the window modelessly, so the Reports page stays usable while it is open.
            qbooksWindow.Show();
        }

        /// <summary>
        /// Writes the output of ExportSchedulingDetailsDataGrid to a file the user picks. Cancel,
        /// error and success are handled as in _btnMTMLinkExport_Click.
        /// </summary>
        private void btnSchedulingDetailsExcelExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            Boolean bSavedFile = false;

            if (saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                this.Cursor = Cursors.Wait;
                var data = ExportSchedulingDetailsDataGrid();
                this.Cursor = Cursors.Arrow;
                try
                {
                    using (Stream stream = saveFileDialog.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(stream))
                        {
                            sw.Write(data);
                            sw.Close();
                        }

                        bSavedFile = true;
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
            if (bSavedFile)
            {
                MessageBox.Show("File '" + saveFileDialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Changes the shared log sheet style, then clears the current results so nothing built
        /// with the previous style stays on screen.
        /// </summary>
        private void radioAccess2Care_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.Access2Care;
            ClearResults();
        }
    }

    /// <summary>
    /// One row of the scheduling details report: a trip with who last scheduled, unscheduled,
    /// resequenced and canceled it.
    /// </summary>
    public class SchedulingDetails
    {
        /// <summary>
        /// The time, cost and miles properties hold text formatted by
        /// CreateSchedulingDetailsReport, which ExportSchedulingDetailsDataGrid writes unchanged.
        /// </summary>
        public string PassengerFirstName { get; set; }
        public string PassengerLastName { get; set; }
        public DateTime DateOfService { get; set; }
        public string SpaceType { get; set; }
        public string PickupScheduledTime { get; set; }
        public string AppointmentScheduledTime { get; set; }
        public string Run { get; set; }
        public string Driver { get; set; }
        public string Vehicle { get; set; }
        public string PickupAddress { get; set; }
        public string DropoffAddress { get; set; }
        public string TripCost { get; set; }
        public string TripMiles { get; set; }
        /// <summary>
        /// Empty when the trip's change log has no matching entry.
        /// </summary>
        public string LastScheduledBy { get; set; }
        public string LastScheduledOn { get; set; }
        public string LastScheduledMethod { get; set; }
        public string LastUnscheduledBy { get; set; }
        public string LastUnscheduledOn { get; set; }
        public string LastSequenceChangeBy { get; set; }
        public string LastSequenceChangeOn { get; set; }
        /// <summary>
        /// Copied from the trip's IsCanceled; the CanceledByUser and CanceledOn properties are
        /// filled only from a log entry that turned cancellation on.
        /// </summary>
        public bool Canceled { get; set; }
        public string CanceledByUser { get; set; }
        public string CanceledOn { get; set; }
        public bool DryRun { get; set; }
    }
}
