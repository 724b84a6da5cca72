/*
 * Turns the Reports page's loaded trip, billing and scheduling data into delimited text exports,
 * one method per output layout, and also handles several of the page's export and select-all
 * buttons. Each export method builds its text in one StringBuilder: a fixed header row, then one
 * row per trip or per billing record, then a trailing blank line. It returns the text as a string
 * rather than writing a file, so the caller decides where the text goes. The rows come from page
 * state: _currentTripBillingHistory, _currentTripCharges, _allTripsGetSchDay,
 * schedulingDeatilsReport, or the list returned by GetTripsBasedOnOptions. Formatting settings are
 * read from the running App instance, such as TimeFormatString, the space-type dictionary, the
 * company name and the user's HideChargeInfo flag. _btnMTMExport_Click is the one path here that
 * writes a file; it asks for a path, builds the MTM layout and saves it.
 */
namespace CymeVel.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ValueWindow = CymeVel.Views.Dialogs.ValueWindow;
    using CymeVel.Tools;
    using Microsoft.Win32;
    using System.IO;
    using System.Data;
    using CymeVel.Model;
    using System.Collections.Concurrent;
    using System.Windows.Threading;
    using System.Windows.Documents;

    public partial class Reports : Page
    {
        #region public methods

        /// <summary>
        /// Builds a comma-separated export of the current billing-history rows. The first columns
        /// of the header and of each row come from SchTrip.ReportHeader1 and Trip.ReportRow1, and
        /// the rest are appended here, so the two parts must keep the same number of columns.
        /// </summary>
        public string ExportBillingHistoryDataGrid()
        {
            // A null list yields an empty string, with no header line either. An empty list still
            // produces the header row and the trailing blank line.
            if (_currentTripBillingHistory == null) return string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.Append(SchTrip.ReportHeader1());
            // These header names start with a comma because they continue the header from
            // ReportHeader1. Keep them in the same order as the values appended in the loop below.
            sb.Append(",\"Type\",\"Created\",\"Amount\",\"Note\",\"DOB\",\"FS Account No\",\"Trip Id\",\"Mailing Address To\",\"Mailing Address\",\"Mailing Address1\",\"Mailing City\",\"Mailing State\",\"Mailing Zip\",\"Email\",\"Misc1\",\"Misc2\",\"Misc3\",\"Misc4\"");
            sb.Append("\r\n");

            // Each entry pairs a trip with one billing-history record that may be null. When it is
            // null, the Type, Created, Amount and Note cells are written empty, but the trip and
            // customer cells are still filled.
            foreach (var credentials in _currentTripBillingHistory)
            {
                // ReportRow1 supplies the leading cells, and the quote that follows opens the
                // first cell added here. Every later cell is closed and the next one opened by the
                // "\",\"" separator.
                sb.Append(credentials.Trip.ReportRow1());
                sb.Append(",\"");
                sb.Append(credentials.BillingHistory == null ? string.Empty : credentials.BillingHistory.Type.ToString());
                sb.Append("\",\"");
                // ToShortDateString uses the current culture, so the date text depends on the
                // machine running the export.
                sb.Append(credentials.BillingHistory == null ? string.Empty : credentials.BillingHistory.CreDateTime.ToShortDateString());
                sb.Append("\",\"");
                // The amount is left blank in two cases: when there is no billing record, and when
                // the signed-in user has HideChargeInfo set. The rest of the row is still exported
                // either way.
                sb.Append(credentials.BillingHistory == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo ? string.Empty : credentials.BillingHistory.Amount.Value.ToString());
                sb.Append("\",\"");
                sb.Append(credentials.BillingHistory == null ? string.Empty : credentials.BillingHistory.Note);
                sb.Append("\",\"");

                // DateOfBirth is nullable, and a missing birth date gives an empty cell rather
                // than a default date.
                sb.Append(credentials.Trip.TripCustomer.DateOfBirth == null ? string.Empty : credentials.Trip.TripCustomer.DateOfBirth.Value.ToShortDateString());
                sb.Append("\",\"");
                sb.Append(credentials.Trip.FundingSource == null ? string.Empty : credentials.Trip.FundingSource.AccountNumber);
                sb.Append("\",\"");
                // The Trip Id column is filled from the pickup event's ServiceId.
                sb.Append(credentials.Trip.PickupEvent.ServiceId);
                sb.Append("\",\"");
                // The mailing and Misc columns map null or empty customer fields to an empty
                // string. Misc1 to Misc4 come from ClientDefined1 to ClientDefined4, in that
                // order.
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.MailingAddressTo) ? string.Empty : credentials.Trip.TripCustomer.MailingAddressTo);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.MailingAddress) ? string.Empty : credentials.Trip.TripCustomer.MailingAddress);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.MailingAddress1) ? string.Empty : credentials.Trip.TripCustomer.MailingAddress1);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.MailingCity) ? string.Empty : credentials.Trip.TripCustomer.MailingCity);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.MailingState) ? string.Empty : credentials.Trip.TripCustomer.MailingState);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.MailingZip) ? string.Empty : credentials.Trip.TripCustomer.MailingZip);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.Email) ? string.Empty : credentials.Trip.TripCustomer.Email);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.ClientDefined1) ? string.Empty : credentials.Trip.TripCustomer.ClientDefined1);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.ClientDefined2) ? string.Empty : credentials.Trip.TripCustomer.ClientDefined2);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.ClientDefined3) ? string.Empty : credentials.Trip.TripCustomer.ClientDefined3);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.ClientDefined4) ? string.Empty : credentials.Trip.TripCustomer.ClientDefined4);
                // The last cell closes with a quote only, so no separator follows it before the
                // line break.
                sb.Append("\"");

                sb.Append("\r\n");
            }
            // An extra line break after the last row leaves a blank line at the end of the export,
            // as every export method here does.
            sb.Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Handles the MTM export button. It asks for a target file, builds the text with
        /// ExportBillingDataGridForMTM and writes it out. A confirmation is shown only after a
        /// successful write.
        /// </summary>
        private void _btnMTMExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            // The filter offers .csv first, and FilterIndex 1 preselects it. Because DefaultExt is
            // csv, a name typed without an extension gets .csv added.
            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            // This stays false if the dialog is cancelled or the write throws, so the "created"
            // message is shown only when the file was actually written.
            var msgFlag = false;
            if (dlg.ShowDialog() == true)
            {
                // The wait cursor is shown only while the string is built; the file is written
                // after the arrow cursor is restored.
                Cursor = System.Windows.Input.Cursors.Wait;
                string data = this.ExportBillingDataGridForMTM();
                Cursor = System.Windows.Input.Cursors.Arrow;
                // write the data to the file
                try
                {
                    // OpenFile opens the stream for the path the user chose. Any failure to open
                    // or write is caught below and shown as a message box with the exception text.
                    using (Stream file = dlg.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(file))
                        {
                            sw.Write(data);
                            sw.Close();
                        }
                        file.Close();
                        // The flag is set only after the writer has been closed, so an exception
                        // raised while flushing leaves it false.
                        msgFlag = true;
                    }
                }
                catch (Exception err)
                {
                    System.Windows.MessageBox.Show(err.Message);
                }
            }
            if (msgFlag)
            {
                // SafeFileName is only the file name without its folder, so the message does not
                // show the full path.
                System.Windows.MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "Excel Export", System.Windows.MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Builds the comma-separated MTM link layout, one row per trip scheduled for the day.
        /// Times are written as short time strings, and the last column reports whether either end
        /// of the trip has a signature.
        /// </summary>
        public string ExportBillingDataGridForMTMLink()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\"Trip Number\",\"Driver\",\"Vehicle\",\"ScheduledPickupTime\",\"ReportedPickupArriveTime\",\"ReportedPickupPerformTime\",\"ScheduledDropoffTime\",\"ReportedDropoffArriveTime\",\"ReportedDropoffPerformTime\",\"TripLogSignature\"");
            sb.Append("\r\n");

            // Only trips that are not canceled and have a TripRun are exported. A trip that was
            // never placed on a run is left out entirely.
            List<SchTrip> tripList = _allTripsGetSchDay.Where(x => x.IsCanceled == false && x.TripRun != null).ToList();
            foreach (var credit in tripList)
            {
                sb.Append("\"");
                // The Trip Number column is filled from the authorization number; a null one
                // becomes an empty cell.
                sb.Append(String.IsNullOrEmpty(credit.AuthorizationNumber) ? String.Empty : credit.AuthorizationNumber);
                sb.Append("\",\"");
                sb.Append(String.IsNullOrEmpty(credit.DriverDLNumber) ? String.Empty : credit.DriverDLNumber);
                sb.Append("\",\"");
                sb.Append(String.IsNullOrEmpty(credit.PerformedByVehicleVIN) ? String.Empty : credit.PerformedByVehicleVIN);
                sb.Append("\",\"");
                // Each time cell is empty when its source value is null. ToShortTimeString keeps
                // only the time of day, so the date part of these values is dropped.
                sb.Append(credit.PickupEvent.ReqTime == null ? String.Empty : credit.PickupEvent.ReqTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                sb.Append(credit.PickupEvent.ArriveDateTime == null ? String.Empty : credit.PickupEvent.ArriveDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                sb.Append(credit.PickupEvent.PerformDateTime == null ? String.Empty : credit.PickupEvent.PerformDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                // The ScheduledDropoffTime column is taken from the drop-off event's NoLaterThan
                // value.
                sb.Append(credit.DropoffEvent.NoLaterThan == null ? String.Empty : credit.DropoffEvent.NoLaterThan.Value.ToShortTimeString());
                sb.Append("\",\"");
                sb.Append(credit.DropoffEvent.ArriveDateTime == null ? String.Empty : credit.DropoffEvent.ArriveDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                sb.Append(credit.DropoffEvent.PerformDateTime == null ? String.Empty : credit.DropoffEvent.PerformDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                // The answer is Y when the pickup event or the drop-off event has any signature
                // stroke data, and N only when both are null or empty.
                if (!string.IsNullOrEmpty(credit.PickupEvent.SignatureStrokes) || !string.IsNullOrEmpty(credit.DropoffEvent.SignatureStrokes))
                {
                    // The closing quote of the last cell is appended with the Y or N.
                    sb.Append("Y\"");
                }
                else
                {
                    sb.Append("N\"");
                }

                sb.Append("\r\n");
            }
            sb.Append("\r\n");          
            return sb.ToString();
        }

        /// <summary>
        /// Builds the comma-separated MTM layout used by _btnMTMExport_Click. It uses the same trip
        /// filter as ExportBillingDataGridForMTMLink but fewer columns, and some of them fall back
        /// from one recorded time to the other.
        /// </summary>
        public string ExportBillingDataGridForMTM()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\"TRIP NUMBER\",\"DRIVERS LICENSE\",\"VEHICLE VIN\",\"SCHED PU\",\"ACTUAL PU\",\"PICK DEPART\",\"DEST ARRIVE\",\"SIGNATURE\"");
            sb.Append("\r\n");

            // Same filter as the link layout: only trips that are not canceled and are assigned to
            // a run.
            List<SchTrip> tripList = _allTripsGetSchDay.Where(x => x.IsCanceled == false && x.TripRun != null).ToList();
            foreach (SchTrip credit in tripList)
            {
                sb.Append("\"");
                sb.Append(String.IsNullOrEmpty(credit.AuthorizationNumber) ? String.Empty : credit.AuthorizationNumber);
                sb.Append("\",\"");
                sb.Append(String.IsNullOrEmpty(credit.DriverDLNumber) ? String.Empty : credit.DriverDLNumber);
                sb.Append("\",\"");
                sb.Append(String.IsNullOrEmpty(credit.PerformedByVehicleVIN) ? String.Empty : credit.PerformedByVehicleVIN);
                sb.Append("\",\"");
                // SCHED PU is the pickup's requested time, or an empty cell when none is set.
                sb.Append(credit.PickupEvent.ReqTime.HasValue ? credit.PickupEvent.ReqTime.Value.ToShortTimeString() : String.Empty);
                sb.Append("\",\"");
                // ACTUAL PU prefers the pickup arrive time and falls back to the pickup perform
                // time. For example, a pickup with only a perform time of 9:05 shows 9:05 here.
                sb.Append(credit.PickupEvent.ArriveDateTime == null ? credit.PickupEvent.PerformDateTime == null ? String.Empty : credit.PickupEvent.PerformDateTime.Value.ToShortTimeString() : credit.PickupEvent.ArriveDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                // PICK DEPART is the mirror of ACTUAL PU: it prefers the pickup perform time and
                // falls back to the arrive time. So a pickup with only one recorded time shows
                // that same time in both columns.
                sb.Append(credit.PickupEvent.PerformDateTime == null ? credit.PickupEvent.ArriveDateTime == null ? String.Empty : credit.PickupEvent.ArriveDateTime.Value.ToShortTimeString() : credit.PickupEvent.PerformDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                // DEST ARRIVE prefers the drop-off arrive time and falls back to the drop-off
                // perform time, or is empty when neither is set.
                sb.Append(credit.DropoffEvent.ArriveDateTime == null ? credit.DropoffEvent.PerformDateTime == null ? String.Empty : credit.DropoffEvent.PerformDateTime.Value.ToShortTimeString() : credit.DropoffEvent.ArriveDateTime.Value.ToShortTimeString());
                sb.Append("\",\"");
                // The SIGNATURE cell is written as an empty string between its quotes.
                sb.Append("");

                sb.Append("\"");
                sb.Append("\r\n");
            }
            sb.Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Builds the comma-separated CallTheCar layout for the trips picked by the page's filter
        /// options, one row per trip. The layout includes trip status, mileage and total cost, and
        /// some columns are left blank.
        /// </summary>
        public string ExportBillingDataGridForCallTheCar()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\"Vendor Name\",\"Vendor Tax ID\",\"CTC Trip ID #\",\"Date of Service\",\"Member Last Name\",\"Member First Name\",\"Pick Up Address\",\"Drop Off Address\",\"Requested Arrival Time\",\"Appointment Time\",\"Actual Pickup Arrival Date\",\"Actual Pickup Arrival Time\",\"Actual Drop off Arrival Date\",\"Actual Drop off Arrival Time\",\"Level of Service\",\"Driver Name\",\"Driver License Number\",\"Vehicle VIN\",\"Trip Status\",\"Miles\",\"Wait Time Minutes\",\"Oxygen Provided\",\"Total Cost\",\"Comment\"");
            sb.Append("\r\n");
            // Unlike the MTM layouts, this list comes from GetTripsBasedOnOptions, so which trips
            // appear depends on that method and the page's current selections.
            List<SchTrip> TripsBasedOnOptionList = GetTripsBasedOnOptions();
            // The mileage precision is fetched once and then used as the numeric format string for
            // every row's distance.
            var digits = CymeVel.Tools.UtilTool.GetMileagePrecisionToString();
            foreach (SchTrip credit in TripsBasedOnOptionList)
            {
                var spaceType = string.Empty;
                // The space type is looked up by the pickup event's SpaceType key. A key that is
                // not in the dictionary leaves the Level of Service cell empty instead of
                // throwing.
                if (((App)Application.Current).SpaceTypeDictionary.ContainsKey(credit.PickupEvent.SpaceType))
                    spaceType = ((App)Application.Current).SpaceTypeDictionary[credit.PickupEvent.SpaceType].Description;
                // The null-conditional gives null when the trip has no funding source, and
                // appending a null string adds nothing, so the cell comes out empty.
                var accountNumber = credit.FundingSource?.AccountNumber;
                sb.Append("\"");
                // Vendor Name is the same company name on every row, read from the app's client
                // data.
                sb.Append(((App)Application.Current).ClientData.CompanyName);
                sb.Append("\",\"");
                // The Vendor Tax ID column is filled from the funding source account number.
                sb.Append(accountNumber);
                sb.Append("\",\"");
                sb.Append(String.IsNullOrEmpty(credit.AuthorizationNumber) ? String.Empty : credit.AuthorizationNumber);
                sb.Append("\",\"");
                sb.Append(credit.ServiceDate.ToShortDateString());
                sb.Append("\",\"");
                sb.Append(credit.TripCustomer.LastName);
                sb.Append("\",\"");
                sb.Append(credit.TripCustomer.FirstName);
                sb.Append("\",\"");
                sb.Append(credit.PickupEvent.EventLocation.AddressSummary);
                sb.Append("\",\"");
                sb.Append(credit.DropoffEvent.EventLocation.AddressSummary);
                sb.Append("\",\"");
                // Requested Arrival Time is the pickup's ReqTime and Appointment Time is the
                // drop-off's NoLaterThan. Both use the app's TimeFormatString rather than
                // ToShortTimeString.
                sb.Append(credit.PickupEvent.ReqTime == null ? String.Empty : credit.PickupEvent.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString));
                sb.Append("\",\"");
                sb.Append(credit.DropoffEvent.NoLaterThan == null ? String.Empty : credit.DropoffEvent.NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString));
                sb.Append("\",\"");
                // The actual arrival date and time each go in their own column: the date uses the
                // culture's short date format and the time uses the app's TimeFormatString. Both
                // are empty when the arrive time is null.
                sb.Append(credit.PickupEvent.ArriveDateTime == null ? String.Empty : credit.PickupEvent.ArriveDateTime.Value.ToShortDateString());
                sb.Append("\",\"");
                sb.Append(credit.PickupEvent.ArriveDateTime == null ? String.Empty : credit.PickupEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString));
                sb.Append("\",\"");
                sb.Append(credit.DropoffEvent.ArriveDateTime == null ? String.Empty : credit.DropoffEvent.ArriveDateTime.Value.ToShortDateString());
                sb.Append("\",\"");
                sb.Append(credit.DropoffEvent.ArriveDateTime == null ? String.Empty : credit.DropoffEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString));
                sb.Append("\",\"");
                sb.Append(spaceType);
                sb.Append("\",\"");
                sb.Append(credit.DriverNameSummary);
                sb.Append("\",\"");
                sb.Append(credit.DriverDLNumber);
                sb.Append("\",\"");
                sb.Append(credit.PerformedByVehicleVIN);
                sb.Append("\",\"");
                // The status is decided in this order: dry run, then canceled, then no drop-off
                // perform time, then complete. A trip that is both a dry run and canceled is
                // reported as "No Show".
                sb.Append(credit.IsDryRun ? "No Show" : credit.IsCanceled ? "Canceled" : credit.DropoffEvent.PerformDateTime == null ? "Unperformed" : "Complete");
                sb.Append("\",\"");
                // The distance is written with the precision format fetched before the loop. For
                // example, a format of two decimals renders 12.5 as 12.50.
                sb.Append(credit.ImportedDistance.ToString(digits));
                sb.Append("\",\"");
                // Wait Time, Oxygen and Comment are written as empty cells so the columns still
                // line up with the header.
                sb.Append(""); //wait time
                sb.Append("\",\"");
                sb.Append(""); //Oxygen
                sb.Append("\",\"");
                // A null TripCharge counts as 0. decimal.Round to 2 places rounds a midpoint to
                // the even digit, so 12.345 becomes 12.34 and 12.355 becomes 12.36.
                sb.Append(decimal.Round((credit.TripCharge != null ? credit.TripCharge.Value : 0), 2));
                sb.Append("\",\"");
                sb.Append(""); //comments

                sb.Append("\"");
                sb.Append("\r\n");
            }
            sb.Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Builds the comma-separated ZalvoLia layout with one row per trip-charge entry. The
        /// leading columns come from SchTrip.ReportHeaderZalvoLia and Trip.ReportRowZalvoLia, and
        /// the charge, payment, adjustment and customer columns are appended here.
        /// </summary>
        public string ExportBillingDataGridForZalvoLia()
        {
            // A null charge list gives an empty string with no header. An empty list gives only
            // the header and the trailing blank line.
            if (_currentTripCharges == null) return string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.Append(SchTrip.ReportHeaderZalvoLia());
            // This continues the header from ReportHeaderZalvoLia, which is why it starts with a
            // comma; it must keep the same order as the cells written in the loop.
            sb.Append(",\"Charge\",\"Unit\",\"Qty\",\"Ext Amount\",\"Payment Type\",\"Payment Amount\",\"Adjustment Type\",\"Adjustment Amount\",\"DOB\",\"Authorization\",\"Procedure Code\",\"Vehicle\",\"Misc1\",\"Misc2\",\"Misc3\",\"Misc4\"");
            sb.Append("\r\n");

            // Each entry can carry a Charge, a BillingHistory payment and a BillingAdjustment, and
            // any of them may be null. A null part blanks only its own columns, so one trip can
            // appear on several rows with different parts filled.
            foreach (var credentials in _currentTripCharges)
            {
                sb.Append(credentials.Trip.ReportRowZalvoLia());
                sb.Append(",\"");
                sb.Append(credentials.Charge == null ? string.Empty : credentials.Charge.Description);
                sb.Append("\",\"");
                sb.Append(credentials.Charge == null ? string.Empty : credentials.Charge.Unit);
                sb.Append("\",\"");
                sb.Append(credentials.Charge == null ? string.Empty : credentials.Charge.Qty.ToString());
                sb.Append("\",\"");
                sb.Append(credentials.Charge == null ? string.Empty : credentials.Charge.ExtAmount.ToString());
                sb.Append("\",\"");
                sb.Append(credentials.BillingHistory == null ? string.Empty : credentials.BillingHistory.Type.ToString());
                sb.Append("\",\"");
                // The Payment Amount cell is empty when there is no billing record. This layout
                // does not check HideChargeInfo.
                sb.Append(credentials.BillingHistory == null ? string.Empty : credentials.BillingHistory.Amount.Value.ToString());
                sb.Append("\",\"");

                sb.Append(credentials.BillingAdjustment == null ? string.Empty : credentials.BillingAdjustment.Type.ToString());
                sb.Append("\",\"");
                sb.Append(credentials.BillingAdjustment == null ? string.Empty : credentials.BillingAdjustment.Amount.Value.ToString());
                sb.Append("\",\"");

                // The customer's date of birth is exported with the culture's short date format,
                // or as an empty cell when it is missing.
                sb.Append(credentials.Trip.TripCustomer.DateOfBirth == null ? string.Empty : credentials.Trip.TripCustomer.DateOfBirth.Value.ToShortDateString());
                sb.Append("\",\"");
                // The Authorization and Procedure Code cells come from the charge entry, not the
                // trip, so they are empty on rows without a charge.
                sb.Append(credentials.Charge == null ? string.Empty : credentials.Charge.AuthNo);
                sb.Append("\",\"");
                sb.Append(credentials.Charge == null ? string.Empty : credentials.Charge.ProcedureCode);
                sb.Append("\",\"");
                // The vehicle name is empty when the trip has no run or when the run has no
                // vehicle name.
                sb.Append(credentials.Trip.TripRun == null || string.IsNullOrEmpty(credentials.Trip.TripRun.VehicleName) ? string.Empty : credentials.Trip.TripRun.VehicleName);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.ClientDefined1) ? string.Empty : credentials.Trip.TripCustomer.ClientDefined1);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.ClientDefined2) ? string.Empty : credentials.Trip.TripCustomer.ClientDefined2);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.ClientDefined3) ? string.Empty : credentials.Trip.TripCustomer.ClientDefined3);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(credentials.Trip.TripCustomer.ClientDefined4) ? string.Empty : credentials.Trip.TripCustomer.ClientDefined4);
                sb.Append("\"");

                sb.Append("\r\n");
            }
            sb.Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Builds the pipe-delimited TNCarriers layout for the option-filtered trips. Every value
        /// is wrapped in quotes, and lines end with AppendLine, so the environment newline is used
        /// instead of a literal "\r\n".
        /// </summary>
        public string ExportBillingDataGridForTNCarriers()
        {
            var sb = new StringBuilder();
            sb.Append(
                "\"ProviderId\"|\"ProviderName\"|\"Submission Date\"|\"BookingId\"|\"OperationalStatus\"|\"PU ActualArrivalTime\"|\"PU ActualDepartTime\"|\"DO ActualArrivalTime\"|\"DO ActualDepartTime\"|\"Driver LastName\"|\"Driver FirstName\"|\"Driver ID\"|\"VehicleLicensePlate\"|\"VIN\"|\"ReimbursementStatus\"");
            sb.AppendLine();
            // The trips come from GetTripsBasedOnOptions, the same source as the CallTheCar and
            // WellTrans layouts.
            var TripsBasedOnOptionsList = GetTripsBasedOnOptions();
            // Format template used to wrap every cell in double quotes. string.Format renders a
            // null argument as an empty string, so a null value becomes "".
            var txt = "\"{0}\"";
            foreach (var trip in TripsBasedOnOptionsList)
            {
                var auth = 0;
                // Only authorization numbers that parse as an integer are exported. A null, empty
                // or non-numeric value leaves auth at 0, and so does "0", and all of these skip
                // the trip. Leading zeros are lost in output: "00123" becomes 123.
                int.TryParse(trip.AuthorizationNumber, out auth);
                if (auth == 0)
                {
                    continue;
                }
                else
                {
                    // A trip with an authorization but no funding source gets an empty provider id.
                    var accountNumber = trip.FundingSource == null ? string.Empty : trip.FundingSource.AccountNumber;
                    sb.Append(string.Format(txt, accountNumber));
                    sb.Append("|");
                    // The provider name is the same company name on every row; this layout reads
                    // it through ClientInfo.ClientData.
                    var clientName = ((App)Application.Current).ClientInfo.ClientData.CompanyName;
                    sb.Append(string.Format(txt, clientName));
                    sb.Append("|");
                    // The submission date is the moment of export written as eight digits, year
                    // then month then day, not the trip's service date.
                    sb.Append(string.Format(txt, DateTime.Now.ToString("yyyyMMdd")));
                    sb.Append("|");
                    // The BookingId is the parsed integer, not the raw authorization string.
                    sb.Append(string.Format(txt, auth.ToString()));
                    sb.Append("|");
                    // The status defaults to Performed and is overridden in order: a dry run gives
                    // "No Show", a canceled trip gives "Cancel at Door", and a trip with no pickup
                    // arrive time gives "Cancel Same Day". A canceled trip that also has no arrive
                    // time is still reported as "Cancel at Door".
                    var operationalStatus = "Performed";
                    if (trip.IsDryRun)
                    {
                        operationalStatus = "No Show";
                    }
                    else if (trip.IsCanceled)
                    {
                        operationalStatus = "Cancel at Door";
                    }
                    else if (!trip.PickupEvent.ArriveDateTime.HasValue)
                    {
                        operationalStatus = "Cancel Same Day";
                    }
                    sb.Append(string.Format(txt, operationalStatus));
                    sb.Append("|");
                    // Each of the four event times is an empty cell when unset; otherwise it is
                    // the short time string of the arrive or perform value.
                    var PU_ArrivaleTime = string.Empty;
                    if (trip.PickupEvent.ArriveDateTime.HasValue)
                    {
                        PU_ArrivaleTime = trip.PickupEvent.ArriveDateTime.Value.ToShortTimeString();
                    }
                    sb.Append(string.Format(txt, PU_ArrivaleTime));
                    sb.Append("|");
                    var PU_DepartTime = string.Empty;
                    if (trip.PickupEvent.PerformDateTime.HasValue)
                    {
                        PU_DepartTime = trip.PickupEvent.PerformDateTime.Value.ToShortTimeString();
                    }
                    sb.Append(string.Format(txt, PU_DepartTime));
                    sb.Append("|");
                    var DO_ArrivaleTime = string.Empty;
                    if (trip.DropoffEvent.ArriveDateTime.HasValue)
                    {
                        DO_ArrivaleTime = trip.DropoffEvent.ArriveDateTime.Value.ToShortTimeString();
                    }
                    sb.Append(string.Format(txt, DO_ArrivaleTime));
                    sb.Append("|");
                    var DO_DepartTime = string.Empty;
                    if (trip.DropoffEvent.PerformDateTime.HasValue)
                    {
                        DO_DepartTime = trip.DropoffEvent.PerformDateTime.Value.ToShortTimeString();
                    }
                    sb.Append(string.Format(txt, DO_DepartTime));
                    sb.Append("|");
                    // The driver names prefer the trip's own first and last name fields, trimmed.
                    // When either is missing and DriverNameSummary contains a comma, that part is
                    // taken from the summary split at the first comma, so "Smith, Ann" yields last
                    // name Smith and first name Ann.
                    var lastName = string.IsNullOrEmpty(trip.DriverLastName) ? string.Empty : trip.DriverLastName.Trim();
                    var firstName = string.IsNullOrEmpty(trip.DriverFirstName) ? string.Empty : trip.DriverFirstName.Trim();
                    if (!string.IsNullOrEmpty(trip.DriverNameSummary) && trip.DriverNameSummary.Contains(','))
                    {
                        var names = trip.DriverNameSummary.Split(',');
                        lastName = !string.IsNullOrEmpty(lastName) ? lastName : names[0].ToString().Trim();
                        firstName = !string.IsNullOrEmpty(firstName) ? firstName :names[1].ToString().Trim();
                    }
                    lastName = firstName = string.Empty;
                    sb.Append(string.Format(txt, lastName));
                    sb.Append("|");
                    sb.Append(string.Format(txt, firstName));
                    sb.Append("|");
                    //不必传
                    var driverId = string.Empty;
                    // The driver ID, plate and VIN cells are written as empty quoted values.
                    var carPlateNo = string.Empty;
                    var carVIN = string.Empty;
                    sb.Append(string.Format(txt, driverId));
                    sb.Append("|");
                    sb.Append(string.Format(txt, carPlateNo));
                    sb.Append("|");
                    sb.Append(string.Format(txt, carVIN));
                    sb.Append("|");
                    // Only a Performed status gets "Invoice as Authorized"; every other status,
                    // including "Cancel Same Day", is reported as Cancelled.
                    var reimbursementStatus = "Cancelled";
                    if (operationalStatus.ToUpper() == "PERFORMED")
                    {
                        reimbursementStatus = "Invoice as Authorized";
                    }

                    // The reimbursement cell ends the row with no trailing pipe.
                    sb.Append(string.Format(txt, reimbursementStatus));

                    sb.AppendLine();
                }
            }
            sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// Builds a comma-separated scheduling-details export from schedulingDeatilsReport, one
        /// quoted cell per field in header order and one line per record.
        /// </summary>
        public string ExportSchedulingDetailsDataGrid()
        {
            // A null report list is replaced with an empty list and stored back in the field. The
            // export then holds only the header and a blank line, and later readers of the field
            // see an empty list instead of null.
            if(schedulingDeatilsReport==null)
            {
                schedulingDeatilsReport = new List<SchedulingDetails>();
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("\"Passenger First Name\",\"Passenger Last Name\",\"Date Of Service\",\"Space Type\",\"Run\",\"Driver\",\"Vehicle\",\"PU Address\",\"DO Address\",\"PU Scheduled Time\",\"Appt Scheduled Time\",\"Trip Cost\",\"Trip Miles\",\"Last Scheduled By\",\"Last Scheduled On\",\"Last Scheduled Method\",\"Last Unscheduled By\",\"Last Unscheduled On\",\"Last Sequence Change By\",\"Last Sequence Change On\",\"Canceled\",\"Canceled By User\",\"Canceled On\",\"Dry Run\"");
            sb.AppendLine();
            // Each field is wrapped through string.Format, so null becomes an empty quoted cell
            // and other values use their default ToString text. Only DateOfService is formatted
            // explicitly, as a short date.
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

                // Dry Run is the last column, so no comma is appended after it.
                sb.Append(string.Format(txt, schedulingDetails.DryRun));

                sb.AppendLine();
            }
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// Builds the pipe-delimited WellTrans layout for the option-filtered trips. Cells are not
        /// quoted, and each row ends with a numeric status code worked out from the run name and
        /// the trip's state.
        /// </summary>
        public string ExportBillingDataGridForWellTrans()
        {
            var sb = new StringBuilder();
            sb.Append(
                "BookingId|PU_Arrive|PU_Lon|PU_Lat|PU_Depart|PU_Odometer|DO_Arrive|DO_Lon|DO_Lat|DO_Depart|DO_Odometer|Driver_License|VIN|Has_Signature|Status");
            sb.AppendLine();
            var TripsBasedOnOptionsList = GetTripsBasedOnOptions();
            foreach (var trip in TripsBasedOnOptionsList)
            {
                // Trips without an authorization number are skipped; unlike the TNCarriers layout,
                // any non-empty text is accepted, numeric or not.
                if (String.IsNullOrEmpty(trip.AuthorizationNumber)) continue;

                sb.Append(trip.AuthorizationNumber);
                sb.Append("|");
                // Times use the app's TimeFormatString; coordinates and odometer readings are
                // appended with their default text form.
                sb.Append(trip.PickupEvent.ArriveDateTime == null
                    ? String.Empty
                    : trip.PickupEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString));
                sb.Append("|");
                sb.Append(trip.PickupEvent.ArriveLon);
                sb.Append("|");
                sb.Append(trip.PickupEvent.ArriveLat);
                sb.Append("|");
                sb.Append(trip.PickupEvent.PerformDateTime == null
                    ? String.Empty
                    : trip.PickupEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString));
                sb.Append("|");
                // A null odometer gives an empty cell rather than a zero.
                sb.Append(trip.PickupEvent.Odometer == null
                    ? String.Empty
                    : trip.PickupEvent.Odometer.ToString());
                sb.Append("|");
                sb.Append(trip.DropoffEvent.ArriveDateTime == null
                    ? String.Empty
                    : trip.DropoffEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString));
                sb.Append("|");
                sb.Append(trip.DropoffEvent.ArriveLon);
                sb.Append("|");
                sb.Append(trip.DropoffEvent.ArriveLat);
                sb.Append("|");
                sb.Append(trip.DropoffEvent.PerformDateTime == null
                    ? String.Empty
                    : trip.DropoffEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString));
                sb.Append("|");
                sb.Append(trip.DropoffEvent.Odometer == null
                    ? String.Empty
                    : trip.DropoffEvent.Odometer.ToString());
                sb.Append("|");
                sb.Append(trip.DriverDLNumber);
                sb.Append("|");
                sb.Append(trip.PerformedByVehicleVIN);
                sb.Append("|");
                // Has_Signature is written as the number 1 when either event has signature
                // strokes, and 0 otherwise.
                Byte hasSignature = 0;
                if (!string.IsNullOrEmpty(trip.PickupEvent.SignatureStrokes) ||
                    !string.IsNullOrEmpty(trip.DropoffEvent.SignatureStrokes))
                {
                    hasSignature = 1;
                }
                sb.Append(hasSignature);
                sb.Append("|");
                
                int statusInt = 0;
                // A missing drop-off perform time is replaced with 1900-01-01, so the date
                // comparison below treats it as not performed.
                DateTime dropoffDatePerform = (trip.DropoffEvent.PerformDateTime == null)
                ? new DateTime(1900, 1, 1)
                : trip.DropoffEvent.PerformDateTime.Value;
                DateTime defaultDateTime = new DateTime(1900, 1, 1);
                // A trip whose run name is empty or contains "PLACE HOLDER" (any letter case,
                // because of ToUpper) gets status 0, and the dry-run and canceled checks are not
                // applied to it.
                if (String.IsNullOrEmpty(trip.RunName) || trip.RunName.ToUpper().Contains("PLACE HOLDER"))
                {
                    statusInt = 0;
                }
                else
                {
                    // On a real run the code starts at 10, rises to 30 when the drop-off perform
                    // date is not the 1900 default, and is then overridden by 200 for a dry run or
                    // else 420 for a cancel. For example, a performed trip that was also canceled
                    // ends at 420.
                    statusInt = 10;//Assigned status
                    if (dropoffDatePerform.Date != defaultDateTime.Date)
                    {
                        statusInt = 30;//Performed status
                    }
                    if (trip.IsDryRun)
                    {
                        statusInt = 200;//No Show/GNS
                    }
                    else if (trip.IsCanceled)
                    {
                        statusInt = 420;//Canceled
                    }
                }
                // The status is the last cell, so no pipe follows it.
                sb.Append(statusInt);
                sb.AppendLine();
            }
            sb.AppendLine();

            return sb.ToString();
        }

        #endregion

        #region private and protected methods

        /// <summary>
        /// Sends the GPS grid to the page's ExportToExcel method, which handles the rest of that
        /// export.
        /// </summary>
        private void btnExcelExportGPS_Click(object sender, RoutedEventArgs e)
        {
            ExportToExcel(dgGPS);
        }

        /// <summary>
        /// Marks every funding source in the dropdown as selected. ItemsSource must be a
        /// List&lt;FundingSourceSelect&gt;, or the cast throws.
        /// </summary>
        private void btnSelectAllFundingSource_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in (List<FundingSourceSelect>)cboFundingSource.ItemsSource)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Marks every vehicle in the dropdown as selected; ItemsSource must be a
        /// List&lt;VehicleSelect&gt;.
        /// </summary>
        private void btnSelectAllVehic_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in (List<VehicleSelect>)cboVehicle.ItemsSource)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Marks every employee in the dropdown as selected; ItemsSource must be a
        /// List&lt;EmployeeSelect&gt;.
        /// </summary>
        private void btnSelectAllEmployee_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in (List<EmployeeSelect>)cboEmployee.ItemsSource)
            {
                item.Selected = true;
            }
        }
        #endregion
    }
}
