/*
 * Turns the trip and charge data loaded on the report page into delimited export text, and handles
 * the page's selection, checkbox and export button events. Each export method walks one source of
 * rows (_currentTripBillingHistory, _currentTripCharges, _allTripsGetSchDay or the list from
 * GetTripsBasedOnOptions). It appends a header and then one line per row to a StringBuilder, and
 * returns the finished text without touching the disk. The click handlers show a SaveFileDialog,
 * ask an export method for its text and write that text to the chosen file. Select-all handlers
 * set Selected on every item of a combo box's ItemsSource, and the checkbox handlers rebuild a
 * dropdown list.
 */
using SchAlgoLib.Model;
using CymeVel.Model;
using CymeVel.Tools;
using Microsoft.Win32;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using IList = System.Collections.IList;

namespace CymeVel.Views
{
	/// <summary>
	/// Interaction logic for Reports.xaml
	/// </summary>
	public partial class Reports : Page
	{
		#region Billing Export

		/// <summary>
		/// Builds comma-separated text with one line per entry in _currentTripBillingHistory. Each
		/// line holds the trip's ReportRow1 columns and then 18 quoted billing, customer and
		/// mailing columns, matching the ReportHeader1 header plus the column names appended after
		/// it. Returns an empty string when no history is loaded; an empty list still gives the
		/// header and a trailing blank line.
		/// </summary>
		public string ExportBillingHistoryDataGrid()
		{
			if (_currentTripBillingHistory == null)
			{
				return string.Empty;
			}

			// Create the CSV file to which grid data will be exported.
			StringBuilder stringWriter = new StringBuilder();

			// The header from ReportHeader1 carries no trailing separator, so the extra column
			// list starts with a comma. Its order must match the order of the Append calls in the
			// loop.
			stringWriter.Append(SchTrip.ReportHeader1());
			stringWriter.Append(",\"Type\",\"Created\",\"Amount\",\"Note\",\"DOB\",\"FS Account No\",\"Trip Id\",\"Mailing Address To\",\"Mailing Address\",\"Mailing Address1\",\"Mailing City\",\"Mailing State\",\"Mailing Zip\",\"Email\",\"Misc1\",\"Misc2\",\"Misc3\",\"Misc4\"");
			stringWriter.Append("\r\n");

			foreach (SchTripCharge charge in _currentTripBillingHistory)
			{
				// ReportRow1 likewise ends without a separator, so ",\"" both separates it and
				// opens the first quoted extra field. Each later field is closed and the next one
				// opened by "\",\"", and the line at the end of the row closes the last one.
				stringWriter.Append(charge.Trip.ReportRow1());

				stringWriter.Append(",\"");
				// A charge without BillingHistory still produces a row, with the Type, Created,
				// Amount and Note columns left empty.
				stringWriter.Append(charge.BillingHistory == null ? string.Empty : charge.BillingHistory.Type.ToString());
				stringWriter.Append("\",\"");
				stringWriter.Append(charge.BillingHistory == null ? string.Empty : charge.BillingHistory.CreDateTime.ToShortDateString());
				stringWriter.Append("\",\"");
				// This is a nested conditional. A missing history gives empty; a history with the
				// current user's HideChargeInfo set also gives empty; otherwise the amount is
				// written. Example: history present, HideChargeInfo false, amount 25.50 gives
				// "25.50".
				stringWriter.Append(charge.BillingHistory == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo ? string.Empty : charge.BillingHistory.Amount.Value.ToString());
				stringWriter.Append("\",\"");
				stringWriter.Append(charge.BillingHistory == null ? string.Empty : charge.BillingHistory.Note);
				stringWriter.Append("\",\"");

				// DOB uses the current culture's short date format and stays blank when the
				// customer has no birth date.
				stringWriter.Append(!charge.Trip.TripCustomer.DateOfBirth.HasValue ? string.Empty : charge.Trip.TripCustomer.DateOfBirth.Value.ToShortDateString());
				stringWriter.Append("\",\"");

				// The FS Account No column comes from the trip's funding source and is empty when
				// the trip has none.
				stringWriter.Append(charge.Trip.FundingSource != null ? charge.Trip.FundingSource.AccountNumber : string.Empty);
				stringWriter.Append("\",\"");

				// The Trip Id column is filled from the pickup event's ServiceId, not from an id
				// on the trip itself.
				stringWriter.Append(charge.Trip.PickupEvent.ServiceId);
				stringWriter.Append("\",\"");

				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.MailingAddressTo) ? string.Empty : charge.Trip.TripCustomer.MailingAddressTo);
				stringWriter.Append("\",\"");

				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.MailingAddress) ? string.Empty : charge.Trip.TripCustomer.MailingAddress);
				stringWriter.Append("\",\"");

				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.MailingAddress1) ? string.Empty : charge.Trip.TripCustomer.MailingAddress1);
				stringWriter.Append("\",\"");

				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.MailingCity) ? string.Empty : charge.Trip.TripCustomer.MailingCity);
				stringWriter.Append("\",\"");

				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.MailingState) ? string.Empty : charge.Trip.TripCustomer.MailingState);
				stringWriter.Append("\",\"");

				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.MailingZip) ? string.Empty : charge.Trip.TripCustomer.MailingZip);
				stringWriter.Append("\",\"");

				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.Email) ? string.Empty : charge.Trip.TripCustomer.Email);
				stringWriter.Append("\",\"");

				// ClientDefined1 through ClientDefined4 fill the Misc1 to Misc4 columns in that
				// order.
				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.ClientDefined1) ? string.Empty : charge.Trip.TripCustomer.ClientDefined1);
				stringWriter.Append("\",\"");
				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.ClientDefined2) ? string.Empty : charge.Trip.TripCustomer.ClientDefined2);
				stringWriter.Append("\",\"");
				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.ClientDefined3) ? string.Empty : charge.Trip.TripCustomer.ClientDefined3);
				stringWriter.Append("\",\"");
				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.ClientDefined4) ? string.Empty : charge.Trip.TripCustomer.ClientDefined4);

				// Closes the last quoted field and ends the row with CRLF.
				stringWriter.Append("\"");
				stringWriter.Append("\r\n");

			}
			// Every export in this region ends its text with one extra blank line after the last
			// row.
			stringWriter.Append("\r\n");

			return stringWriter.ToString();

		}

		/// <summary>
		/// Shows the save dialog first and builds the schedule-day trip text only after the user
		/// confirms a file. The wait cursor covers the build step. fileCreated stays false on
		/// cancel or when writing throws, so the success message appears only after the text was
		/// fully written. A write error is shown as its message text and the handler ends.
		/// </summary>
		private void _btnMTMExport_Click(object sender, RoutedEventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog()
			{
				DefaultExt = "csv",
				Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
				FilterIndex = 1
			};

			bool fileCreated = false;
			if (saveFileDialog.ShowDialog() == true)
			{
				this.Cursor = Cursors.Wait;
				// The whole text is built before OpenFile is called, so the chosen file is not
				// opened while the rows are still being produced.
				string fileText = ExportBillingDataGridForMTM();
				this.Cursor = Cursors.Arrow;
				try
				{
					using (Stream stream = saveFileDialog.OpenFile())
					{
						using (StreamWriter sw = new StreamWriter(stream))
						{
							sw.Write(fileText);
							sw.Close();
						}
						stream.Close();
						// Set only after the writer has been closed, which flushes the text into
						// the stream.
						fileCreated = true;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}

			if (fileCreated)
			{
				// SafeFileName holds just the file name without its folder path.
				MessageBox.Show("File '" + saveFileDialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
			}
		}

		/// <summary>
		/// Builds an eight-column CSV from _allTripsGetSchDay. Only trips that are not canceled and
		/// have a TripRun assigned are included, so unassigned trips never appear.
		/// </summary>
		public string ExportBillingDataGridForMTM()
		{

			// Create the CSV file to which grid data will be exported.
			StringBuilder stringWriter = new StringBuilder();

			stringWriter.Append("\"TRIP NUMBER\",\"DRIVERS LICENSE\",\"VEHICLE VIN\",\"SCHED PU\",\"ACTUAL PU\",\"PICK DEPART\",\"DEST ARRIVE\",\"SIGNATURE\"");
			stringWriter.Append("\r\n");
			// Loop through the rows, appending them to the stringWriter.

			foreach (SchTrip trip in _allTripsGetSchDay.Where(x => !x.IsCanceled && x.TripRun != null).ToList())
			{

				// The TRIP NUMBER column is filled from AuthorizationNumber.
				stringWriter.Append("\"");
				stringWriter.Append(string.IsNullOrEmpty(trip.AuthorizationNumber) ? string.Empty : trip.AuthorizationNumber);
				stringWriter.Append("\",\"");
				stringWriter.Append(string.IsNullOrEmpty(trip.DriverDLNumber) ? string.Empty : trip.DriverDLNumber);
				stringWriter.Append("\",\"");
				stringWriter.Append(string.IsNullOrEmpty(trip.PerformedByVehicleVIN) ? string.Empty : trip.PerformedByVehicleVIN);
				stringWriter.Append("\",\"");

				// SCHED PU is the requested pickup time in short time format, or blank when no
				// request time is set.
				stringWriter.Append(trip.PickupEvent.ReqTime.HasValue ? trip.PickupEvent.ReqTime.Value.ToShortTimeString() : string.Empty);
				stringWriter.Append("\",\"");
				// ACTUAL PU prefers the pickup arrive time and falls back to the perform time,
				// while PICK DEPART prefers perform and falls back to arrive. Example: arrive 9:05
				// and perform 9:12 give 9:05 and 9:12; with only perform 9:12 recorded, both
				// columns show 9:12.
				stringWriter.Append(
					trip.PickupEvent.ArriveDateTime.HasValue ? trip.PickupEvent.ArriveDateTime.Value.ToShortTimeString() :
						trip.PickupEvent.PerformDateTime.HasValue ? trip.PickupEvent.PerformDateTime.Value.ToShortTimeString() :
							string.Empty);
				stringWriter.Append("\",\"");
				stringWriter.Append(
					trip.PickupEvent.PerformDateTime.HasValue ? trip.PickupEvent.PerformDateTime.Value.ToShortTimeString() :
					trip.PickupEvent.ArriveDateTime.HasValue ? trip.PickupEvent.ArriveDateTime.Value.ToShortTimeString() :
						string.Empty);
				stringWriter.Append("\",\"");
				// DEST ARRIVE uses the same arrive-then-perform preference on the drop-off event.
				stringWriter.Append(
					trip.DropoffEvent.ArriveDateTime.HasValue ? trip.DropoffEvent.ArriveDateTime.Value.ToShortTimeString() :
						trip.DropoffEvent.PerformDateTime.HasValue ? trip.DropoffEvent.PerformDateTime.Value.ToShortTimeString() :
							string.Empty);
				stringWriter.Append("\",\"");
				// The SIGNATURE column is always written empty but kept so the column count
				// matches the header.
				stringWriter.Append(string.Empty);
				stringWriter.Append("\"");

				stringWriter.Append("\r\n");

			}
			stringWriter.Append("\r\n");

			return stringWriter.ToString();

		}

		/// <summary>
		/// Builds a 24-column CSV for every trip returned by GetTripsBasedOnOptions. No trip is
		/// filtered out; canceled and no-show trips are reported through the Trip Status column.
		/// </summary>
		public string ExportBillingDataGridForCallTheCar()
		{

			// Create the CSV file to which grid data will be exported.
			StringBuilder stringWriter = new StringBuilder();

			//header
			stringWriter.Append("\"Vendor Name\",\"Vendor Tax ID\",\"CTC Trip ID #\",\"Date of Service\",\"Member Last Name\",\"Member First Name\",\"Pick Up Address\",\"Drop Off Address\",\"Requested Arrival Time\",\"Appointment Time\",\"Actual Pickup Arrival Date\",\"Actual Pickup Arrival Time\",\"Actual Drop off Arrival Date\",\"Actual Drop off Arrival Time\",\"Level of Service\",\"Driver Name\",\"Driver License Number\",\"Vehicle VIN\",\"Trip Status\",\"Miles\",\"Wait Time Minutes\",\"Oxygen Provided\",\"Total Cost\",\"Comment\"");
			stringWriter.Append("\r\n");
			// Loop through the rows, appending them to the stringWriter.


			List<SchTrip> tripExportData = GetTripsBasedOnOptions();

			// The mileage format string is fetched once and reused for every row's Miles value.
			string mileagePrecision = UtilTool.GetMileagePrecisionToString();
			foreach (SchTrip trip in tripExportData)
			{
				// medicaidNo ends up holding the pickup space type's Description and is written to
				// the Level of Service column. accNo holds the funding source account number and
				// is written to the Vendor Tax ID column.
				string medicaidNo = string.Empty;
				string accNo = string.Empty;
				// Wheelchair
				if (((App)Application.Current).SpaceTypeDictionary.ContainsKey(trip.PickupEvent.SpaceType))
				{
					medicaidNo = ((App)Application.Current).SpaceTypeDictionary[trip.PickupEvent.SpaceType].Description;
				}
				var fs = trip.FundingSource;

				if (fs != null)
				{
					accNo = fs.AccountNumber;
				}

				stringWriter.Append("\"");
				// Vendor Name is the same company name from the application's ClientData on every
				// row.
				stringWriter.Append(((App)Application.Current).ClientData.CompanyName);
				stringWriter.Append("\",\"");
				stringWriter.Append(accNo);
				stringWriter.Append("\",\"");
				stringWriter.Append(string.IsNullOrEmpty(trip.AuthorizationNumber) ? string.Empty : trip.AuthorizationNumber);
				stringWriter.Append("\",\"");
				stringWriter.Append(trip.ServiceDate.ToShortDateString());
				stringWriter.Append("\",\"");
				stringWriter.Append(trip.TripCustomer.LastName);
				stringWriter.Append("\",\"");
				stringWriter.Append(trip.TripCustomer.FirstName);
				stringWriter.Append("\",\"");

				// Pick Up Address
				stringWriter.Append(trip.PickupEvent.EventLocation.AddressSummary);
				stringWriter.Append("\",\"");
				// Drop Off Address
				stringWriter.Append(trip.DropoffEvent.EventLocation.AddressSummary);
				stringWriter.Append("\",\"");
				// Requested Arrival Time

				stringWriter.Append(trip.PickupEvent.ReqTime.HasValue ? trip.PickupEvent.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
				stringWriter.Append("\",\"");

				// Appointment Time
				stringWriter.Append(trip.DropoffEvent.NoLaterThan.HasValue ? trip.DropoffEvent.NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
				stringWriter.Append("\",\"");

				// Actual Pickup Arrival Date
				stringWriter.Append(trip.PickupEvent.ArriveDateTime.HasValue ? trip.PickupEvent.ArriveDateTime.Value.ToShortDateString() : string.Empty);
				stringWriter.Append("\",\"");
				// Actual Pickup Arrival Time
				stringWriter.Append(trip.PickupEvent.ArriveDateTime.HasValue ? trip.PickupEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
				stringWriter.Append("\",\"");
				// Actual Drop Off Arrival Date
				stringWriter.Append(trip.DropoffEvent.ArriveDateTime.HasValue ? trip.DropoffEvent.ArriveDateTime.Value.ToShortDateString() : string.Empty);
				stringWriter.Append("\",\"");
				// Actual Drop Off Arrival Time
				stringWriter.Append(trip.DropoffEvent.ArriveDateTime.HasValue ? trip.DropoffEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
				stringWriter.Append("\",\"");
				// Mobility Aid
				stringWriter.Append(medicaidNo);
				stringWriter.Append("\",\"");

				// Driver Name
				stringWriter.Append(trip.DriverNameSummary);
				stringWriter.Append("\",\"");
				// Driver License Number
				stringWriter.Append(trip.DriverDLNumber);
				stringWriter.Append("\",\"");
				// Vehicle VIN
				stringWriter.Append(trip.PerformedByVehicleVIN);

				stringWriter.Append("\",\"");

				// Trip Status

				string tripStatus = trip.IsDryRun
					? "No Show"
					: trip.IsCanceled
						? "Canceled"
						: trip.DropoffEvent.PerformDateTime.HasValue
							? "Complete"
							: "Unperformed";
				// Status precedence is dry run, then canceled, then a drop-off perform time.
				// Example: a trip flagged both IsDryRun and IsCanceled is reported as "No Show",
				// and a live trip without a drop-off perform time as "Unperformed".
				stringWriter.Append(tripStatus);
				// Miles is ImportedDistance formatted with the precision string fetched before the
				// loop.
				stringWriter.Append("\",\"");

				//Miles
				stringWriter.Append(trip.ImportedDistance.ToString(mileagePrecision));
				stringWriter.Append("\",\"");

				//Wait Time
				stringWriter.Append(string.Empty);
				stringWriter.Append("\",\"");
				//Oxygen Required
				stringWriter.Append(string.Empty);
				// Total Cost treats a missing TripCharge as zero and rounds to two decimals.
				// decimal.Round uses banker's rounding by default, so 12.345 becomes 12.34 and
				// 12.355 becomes 12.36.
				stringWriter.Append("\",\"");
				//Cost
				stringWriter.Append(decimal.Round((trip.TripCharge.HasValue ? trip.TripCharge.Value : 0.0M), 2));
				stringWriter.Append("\",\"");
				// Note
				stringWriter.Append(string.Empty);

				stringWriter.Append("\"");
				stringWriter.Append("\r\n");
			}

			stringWriter.Append("\r\n");

			return stringWriter.ToString();

		}

		/// <summary>
		/// Builds a CSV with one line per entry in _currentTripCharges: the trip's own report row
		/// columns followed by 16 quoted charge, payment, adjustment and customer columns. Each
		/// entry's Charge, BillingHistory and BillingAdjustment may be absent independently, and
		/// each absent part leaves only its own columns empty. Returns an empty string when no
		/// charges are loaded.
		/// </summary>
		public string ExportBillingDataGridForZalvoLia()
		{
			if (_currentTripCharges == null)
			{
				return string.Empty;
			}

			// Create the CSV file to which grid data will be exported.
			StringBuilder stringWriter = new StringBuilder();

			stringWriter.Append(SchTrip.ReportHeaderZalvoLia());
			stringWriter.Append(",\"Charge\",\"Unit\",\"Qty\",\"Ext Amount\",\"Payment Type\",\"Payment Amount\",\"Adjustment Type\",\"Adjustment Amount\",\"DOB\",\"Authorization\",\"Procedure Code\",\"Vehicle\",\"Misc1\",\"Misc2\",\"Misc3\",\"Misc4\"");
			stringWriter.Append("\r\n");

			foreach (SchTripCharge charge in _currentTripCharges)
			{
				// As in the history export, the trip's row has no trailing separator, so ",\""
				// both separates it and opens the first extra field.
				stringWriter.Append(charge.Trip.ReportRowZalvoLia());

				stringWriter.Append(",\"");
				stringWriter.Append(charge.Charge == null ? string.Empty : charge.Charge.Description);
				stringWriter.Append("\",\"");
				stringWriter.Append(charge.Charge == null ? string.Empty : charge.Charge.Unit);
				stringWriter.Append("\",\"");
				stringWriter.Append(charge.Charge == null ? string.Empty : charge.Charge.Qty.ToString());
				stringWriter.Append("\",\"");
				stringWriter.Append(charge.Charge == null ? string.Empty : charge.Charge.ExtAmount.ToString());
				stringWriter.Append("\",\"");
				// Payment Type and Amount come from BillingHistory, and the two adjustment columns
				// come from BillingAdjustment.
				stringWriter.Append(charge.BillingHistory == null ? string.Empty : charge.BillingHistory.Type.ToString());
				stringWriter.Append("\",\"");
				stringWriter.Append(charge.BillingHistory == null ? string.Empty : charge.BillingHistory.Amount.Value.ToString());
				stringWriter.Append("\",\"");
				stringWriter.Append(charge.BillingAdjustment == null ? string.Empty : charge.BillingAdjustment.Type.ToString());
				stringWriter.Append("\",\"");
				stringWriter.Append(charge.BillingAdjustment == null ? string.Empty : charge.BillingAdjustment.Amount.Value.ToString());
				stringWriter.Append("\",\"");

				stringWriter.Append(!charge.Trip.TripCustomer.DateOfBirth.HasValue ? string.Empty : charge.Trip.TripCustomer.DateOfBirth.Value.ToShortDateString());
				stringWriter.Append("\",\"");

				stringWriter.Append(charge.Charge == null ? string.Empty : charge.Charge.AuthNo);
				stringWriter.Append("\",\"");
				stringWriter.Append(charge.Charge == null ? string.Empty : charge.Charge.ProcedureCode);
				stringWriter.Append("\",\"");
				// Vehicle stays empty when the trip has no run assigned or the run has no vehicle
				// name.
				stringWriter.Append(charge.Trip.TripRun == null || string.IsNullOrEmpty(charge.Trip.TripRun.VehicleName) ? string.Empty : charge.Trip.TripRun.VehicleName);
				stringWriter.Append("\",\"");
				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.ClientDefined1) ? string.Empty : charge.Trip.TripCustomer.ClientDefined1);
				stringWriter.Append("\",\"");
				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.ClientDefined2) ? string.Empty : charge.Trip.TripCustomer.ClientDefined2);
				stringWriter.Append("\",\"");
				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.ClientDefined3) ? string.Empty : charge.Trip.TripCustomer.ClientDefined3);
				stringWriter.Append("\",\"");
				stringWriter.Append(string.IsNullOrEmpty(charge.Trip.TripCustomer.ClientDefined4) ? string.Empty : charge.Trip.TripCustomer.ClientDefined4);

				stringWriter.Append("\"");
				stringWriter.Append("\r\n");

			}
			stringWriter.Append("\r\n");

			return stringWriter.ToString();

		}

		/// <summary>
		/// Builds pipe-separated text in which every value is wrapped in double quotes. Only trips
		/// whose AuthorizationNumber parses to a non-zero int are written. Example: "12345" is
		/// written as booking id 12345, "007" is written as 7, and null, "", "0", "A12" or a number
		/// too large for int are all skipped.
		/// </summary>
		public string ExportBillingDataGridForTNCarriers()
		{
			// Create the CSV file to which grid data will be exported.
			StringBuilder stringWriter = new StringBuilder();
			stringWriter.Append("\"ProviderId\"|\"ProviderName\"|\"Submission Date\"|\"BookingId\"|\"OperationalStatus\"|\"PU ActualArrivalTime\"|\"PU ActualDepartTime\"|\"DO ActualArrivalTime\"|\"DO ActualDepartTime\"|\"Driver LastName\"|\"Driver FirstName\"|\"Driver ID\"|\"VehicleLicensePlate\"|\"VIN\"|\"ReimbursementStatus\"");

			stringWriter.AppendLine();

			List<SchTrip> tripExportData = GetTripsBasedOnOptions();


			// The format string only wraps the value in quotes; the "|" separators are appended
			// separately after each field.
			string doubleQuoteAndCommaFormatString = "\"{0}\"";
			foreach (SchTrip trip in tripExportData)
			{
				int authNumber = 0;
				int.TryParse(trip.AuthorizationNumber, out authNumber);

				if (authNumber != 0)
				{
					// An authorized trip lacking a funding source gets an empty provider id.
					string medicaidNo = trip.FundingSource != null ? trip.FundingSource.AccountNumber : string.Empty;
					// PROVIDER ID
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, medicaidNo));
					stringWriter.Append("|");
					//PROVIDER_NAME
					String companyName = ((App)Application.Current).ClientInfo.ClientData.CompanyName;
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, companyName));
					//SUBMISSION DATE
					stringWriter.Append("|");
					// Submission Date is the time of export as an eight-digit year, month and day
					// string, so the same trips exported on another day give different text.
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, DateTime.Now.ToString("yyyyMMdd")));
					//BOOKING ID
					stringWriter.Append("|");
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, authNumber.ToString()));
					stringWriter.Append("|");
					// Status starts as "Performed" and is overridden in order: dry run gives "No
					// Show", canceled gives "Cancel at Door", and a missing pickup arrival gives
					// "Cancel Same Day". Example: a trip that is not canceled and has no pickup
					// arrival is reported as "Cancel Same Day".
					string operationalStatus = "Performed";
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
					// OPERATIONAL STATUS
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, operationalStatus));
					stringWriter.Append("|");
					// PICK UP ACTUAL PICKUP TIME
					string arrivalTime = string.Empty;
					// Each of the four actual times is blank when its event has no recorded value
					// and otherwise uses the short time format.
					if (trip.PickupEvent.ArriveDateTime.HasValue)
					{
						arrivalTime = trip.PickupEvent.ArriveDateTime.Value.ToShortTimeString();
					}
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, arrivalTime));
					stringWriter.Append("|");
					//PICK UP ACTUAL DEPART TIME
					string departTime = string.Empty;
					if (trip.PickupEvent.PerformDateTime.HasValue)
					{
						departTime = trip.PickupEvent.PerformDateTime.Value.ToShortTimeString();
					}
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, departTime));
					stringWriter.Append("|");
					//DROP OFF ACTUAL ARRIVED TIME
					string doAarivalTime = string.Empty;
					if (trip.DropoffEvent.ArriveDateTime.HasValue)
					{
						doAarivalTime = trip.DropoffEvent.ArriveDateTime.Value.ToShortTimeString();
					}
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, doAarivalTime));
					stringWriter.Append("|");
					// DROP OFF ACTUALDEPART TIME
					string doActulaTime = string.Empty;
					if (trip.DropoffEvent.PerformDateTime.HasValue)
					{
						doActulaTime = trip.DropoffEvent.PerformDateTime.Value.ToShortTimeString();
					}
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, doActulaTime));
					stringWriter.Append("|");
					//DRIVER LAST NAME
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, String.Empty));
					stringWriter.Append("|");
					//DRIVER_FIRST_NAME
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, String.Empty));
					stringWriter.Append("|");
					//DRIVER ID
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, String.Empty));
					stringWriter.Append("|");
					//VEHICLE_LICENSE_PLATE
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, String.Empty));
					stringWriter.Append("|");
					//VIN
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, String.Empty));
					stringWriter.Append("|");
					// Only a "Performed" status is reimbursed as "Invoice as Authorized"; No Show
					// and both cancel statuses are reported as "Cancelled". The ToUpper comparison
					// ignores letter case.
					string reimbursableStatus = "Cancelled";
					if (operationalStatus.ToUpper() == "PERFORMED")
					{
						reimbursableStatus = "Invoice as Authorized";
					}
					//REIMBUSEMENT_STATUS
					stringWriter.Append(String.Format(doubleQuoteAndCommaFormatString, reimbursableStatus));
					// AppendLine ends rows with Environment.NewLine rather than the explicit CRLF
					// used by the comma-separated exports.
					stringWriter.AppendLine();
				}
			}

			stringWriter.AppendLine();

			return stringWriter.ToString();

		}

		/// <summary>
		/// Builds unquoted pipe-separated text with 15 columns, one line for each trip from
		/// GetTripsBasedOnOptions that has a non-empty AuthorizationNumber. The number is written
		/// as is, with no numeric parsing.
		/// </summary>
		public string ExportBillingDataGridForWellTrans()
		{
			// Create the CSV file to which grid data will be exported.
			StringBuilder stringWriter = new StringBuilder();

			stringWriter.Append("BookingId|PU_Arrive|PU_Lon|PU_Lat|PU_Depart|PU_Odometer|DO_Arrive|DO_Lon|DO_Lat|DO_Depart|DO_Odometer|Driver_License|VIN|Has_Signature|Status");
			stringWriter.AppendLine();

			List<SchTrip> tripExportData = GetTripsBasedOnOptions();

			foreach (SchTrip trip in tripExportData)
			{
				if (string.IsNullOrEmpty(trip.AuthorizationNumber))
				{
					continue;
				}
				stringWriter.Append(trip.AuthorizationNumber);
				stringWriter.Append("|");
				// Arrive and depart times use the application's TimeFormatString and are blank
				// when not recorded.
				stringWriter.Append(trip.PickupEvent.ArriveDateTime.HasValue ? trip.PickupEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
				stringWriter.Append("|");
				// Longitude and latitude are appended with the default formatting of their type.
				stringWriter.Append(trip.PickupEvent.ArriveLon);
				stringWriter.Append("|");
				stringWriter.Append(trip.PickupEvent.ArriveLat);
				stringWriter.Append("|");
				stringWriter.Append(trip.PickupEvent.PerformDateTime.HasValue ? trip.PickupEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
				stringWriter.Append("|");
				// An odometer reading is written only when present; otherwise the column is blank.
				stringWriter.Append(trip.PickupEvent.Odometer.HasValue ? trip.PickupEvent.Odometer.ToString() : string.Empty);
				stringWriter.Append("|");
				stringWriter.Append(trip.DropoffEvent.ArriveDateTime.HasValue ? trip.DropoffEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
				stringWriter.Append("|");
				stringWriter.Append(trip.DropoffEvent.ArriveLon);
				stringWriter.Append("|");
				stringWriter.Append(trip.DropoffEvent.ArriveLat);
				stringWriter.Append("|");
				stringWriter.Append(trip.DropoffEvent.PerformDateTime.HasValue ? trip.DropoffEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
				stringWriter.Append("|");
				stringWriter.Append(trip.DropoffEvent.Odometer.HasValue ? trip.DropoffEvent.Odometer.ToString() : string.Empty);
				stringWriter.Append("|");

				stringWriter.Append(trip.DriverDLNumber);
				stringWriter.Append("|");
				stringWriter.Append(trip.PerformedByVehicleVIN);
				stringWriter.Append("|");

				// has signature
				byte hasSignature = 0;
				// Has_Signature is written as 1 when either the pickup or the drop-off event has
				// signature strokes, and as 0 otherwise.
				if (!string.IsNullOrEmpty(trip.PickupEvent.SignatureStrokes) || !string.IsNullOrEmpty(trip.DropoffEvent.SignatureStrokes))
				{
					hasSignature = 1;
				}
				stringWriter.Append(hasSignature);
				stringWriter.Append("|");

				int status = 0;
				// A missing drop-off perform time is replaced by a fixed sentinel date, so
				// comparing against the same sentinel below tells whether the trip was performed.
				DateTime trip_performDateTime = trip.DropoffEvent.PerformDateTime.HasValue ? trip.DropoffEvent.PerformDateTime.Value : new DateTime(1900, 1, 1);
				// Runs with no name, or whose name contains "PLACE HOLDER" in any letter case, get
				// 0. Other trips start at 10, rise to 30 once a drop-off perform date exists, and
				// then a dry run forces 200 or a cancellation forces 420. Example: a trip on a
				// named run that was performed and then canceled gets 420.
				DateTime defaultDateTime = new DateTime(1900, 1, 1);
				//Status
				//0 - None 
				//10 - Scheduled
				//30 - En-Route
				//100 - Performed
				//200 - No Show
				//420 - Cancel at Door
				//440 - Cancelled
				if (String.IsNullOrEmpty(trip.RunName) || trip.RunName.ToUpper().Contains("PLACE HOLDER"))
				{
					status = 0;
				}
				else
				{
					status = 10;
					if (trip_performDateTime.Date != defaultDateTime.Date)
					{
						status = 30;
					}
					if (trip.IsDryRun)
					{
						status = 200;
					}
					else if (trip.IsCanceled)
					{
						status = 420;
					}
				}
				stringWriter.Append(status);

				stringWriter.AppendLine();
			}

			stringWriter.AppendLine();

			return stringWriter.ToString();

		}
		#endregion

		#region FundingSource Tab

		/// <summary>
		/// Sends the GPS grid to the shared ExportToExcel routine.
		/// </summary>
		private void btnExcelExportGPS_Click(object sender, RoutedEventArgs e)
		{
			ExportToExcel(dgGPS);
		}

		/// <summary>
		/// Marks every funding source in the combo's list as selected. The ItemsSource must be a
		/// List&lt;FundingSourceSelect&gt; for the cast to succeed.
		/// </summary>
		private void btnSelectAllFundingSource_Click(object sender, RoutedEventArgs e)
		{
			foreach (FundingSourceSelect item in (List<FundingSourceSelect>)cboFundingSource.ItemsSource)
			{
				item.Selected = true;
			}
		}

		#endregion

		#region Vehicle Usage Tab

		/// <summary>
		/// Marks every vehicle in the combo's list as selected.
		/// </summary>
		private void btnSelectAllVehic_Click(object sender, RoutedEventArgs e)
		{
			foreach (VehicleSelect item in (List<VehicleSelect>)cboVehicle.ItemsSource)
			{
				item.Selected = true;
			}
		}
		#endregion

		#region Driver Tab

		/// <summary>
		/// Marks every employee in the combo's list as selected.
		/// </summary>
		private void btnSelectAllEmployee_Click(object sender, RoutedEventArgs e)
		{
			foreach (EmployeeSelect item in (List<EmployeeSelect>)cboEmployee.ItemsSource)
			{
				item.Selected = true;
			}
		}

		#endregion

		#region MileageEfficiency

		/// <summary>
		/// Marks every template run in the combo's list as selected.
		/// </summary>
		private void btnSelectAllRun_Click(object sender, RoutedEventArgs e)
		{
			foreach (TemplateRunSelect item in (List<TemplateRunSelect>)cboRun.ItemsSource)
			{
				item.Selected = true;
			}
		}
		/// <summary>
		/// Clears any shown results and then flags the picked vehicle as Selected; earlier picks
		/// are never unflagged, so choices add up. When the selection is cleared, SelectedItem is
		/// null, and the exception from the cast is swallowed by the empty catch.
		/// </summary>
		private void cboVehicle_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				ClearResults();
				((VehicleSelect)cboVehicle.SelectedItem).Selected = true;
			}
			catch { }
		}
		/// <summary>
		/// Same additive selection as the vehicle combo, applied to template runs.
		/// </summary>
		private void cboRun_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				ClearResults();
				((TemplateRunSelect)cboRun.SelectedItem).Selected = true;
			}
			catch { }
		}

		/// <summary>
		/// Run mileage mode shows and enables both time-source options and defaults to estimated
		/// times.
		/// </summary>
		private void radioRunMile_Checked(object sender, RoutedEventArgs e)
		{
			radioUseEstimatedTimes.IsEnabled = true;
			radioUseEstimatedTimes.IsChecked = true;
			radioUseEstimatedTimes.Visibility = Visibility.Visible;

			radioUseActualTimes.IsEnabled = true;
			radioUseActualTimes.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Leaving run mileage mode hides both options and forces estimated times on and actual
		/// times off. The hidden choice therefore always stays on estimated.
		/// </summary>
		private void radioRunMile_Unchecked(object sender, RoutedEventArgs e)
		{
			radioUseEstimatedTimes.IsEnabled = true;
			radioUseEstimatedTimes.IsChecked = true;
			radioUseEstimatedTimes.Visibility = Visibility.Hidden;

			radioUseActualTimes.IsChecked = false;
			radioUseActualTimes.IsEnabled = false;
			radioUseActualTimes.Visibility = Visibility.Hidden;
		}

		private void btnExcelExportSmartphoneMessages_Click(object sender, RoutedEventArgs e)
		{
			ExportToExcel(dataGridSmartphoneMessages);
		}

		#region quickbooks

		/// <summary>
		/// Shows a hand cursor while the pointer is over the export button and restores the arrow
		/// when it leaves.
		/// </summary>
		private void btnQuickBooksExport_MouseEnter(object sender, MouseEventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		private void btnQuickBooksExport_MouseLeave(object sender, MouseEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
		}

		#endregion

		/// <summary>
		/// Checking and unchecking both rebuild the employee dropdown, so the list always follows
		/// the checkbox state.
		/// </summary>
		private void _checkBoxShowInactiveEmployees_Checked(object sender, RoutedEventArgs e)
		{
			SetEmployeeDropdown();
		}

		private void _checkBoxShowInactiveEmployees_Unchecked(object sender, RoutedEventArgs e)
		{
			SetEmployeeDropdown();
		}



		#endregion

		private void _checkBoxShowInactiveRuns_Checked(object sender, RoutedEventArgs e)
		{
			SetTemplateRunDropDown();
		}

		private void _checkBoxShowInactiveRuns_Unchecked(object sender, RoutedEventArgs e)
		{
			SetTemplateRunDropDown();
		}

		/// <summary>
		/// Lists runs whose FromDate to ToDate range includes today, with both ends inclusive, or
		/// every run when inactive runs are shown. Example: a run ending yesterday is hidden unless
		/// the checkbox is checked.
		/// </summary>
		private void SetTemplateRunDropDown()
		{
			cboRun.ItemsSource =
				_templateRunList
					.Where(x => (x.Run.FromDate.Date <= DateTime.Today.Date && x.Run.ToDate.Date >= DateTime.Today.Date)
								|| _checkBoxShowInactiveRuns.IsChecked.Value)
					.ToList();
		}

		/// <summary>
		/// Merges the TripList of every selected authorization row into one new collection, binds
		/// it to the trips grid and puts the count in the tab header. Example: two selected rows
		/// with 3 and 2 trips give "Unauthorized Trips (5)". A trip listed under two rows appears
		/// twice.
		/// </summary>
		private void _dataGridTripAuth_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			TripAuthReportItem selectedAuthReportItem = (TripAuthReportItem)_dataGridTripAuth.SelectedItem;
			ObservableCollection<NSchTrip> unauthTrips = new ObservableCollection<NSchTrip>();
			foreach (TripAuthReportItem selectedRow in _dataGridTripAuth.SelectedItems)
			{
				foreach (var trip in selectedRow.TripList)
				{
					unauthTrips.Add(trip);
				}
			}
			_dataGridAuthTrips.ItemsSource = unauthTrips;
			_tabItemUnauthTrips.Header = "Unauthorized Trips (" + unauthTrips.Count().ToString() + ")";
		}

		private void _btnTripAuthExcelExport_Click(object sender, RoutedEventArgs e)
		{
			TripAuthExcelExport();
		}

		/// <summary>
		/// Builds the export text before the dialog is shown, so the work is done even when the
		/// user cancels. The file is then written without any confirmation message.
		/// </summary>
		private void TripAuthExcelExport()
		{
			string fileText = GetTripAuthExcelExportData();

			SaveFileDialog saveFileDialog = new SaveFileDialog()
			{
				DefaultExt = "csv",
				Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
				FilterIndex = 1
			};

			if (saveFileDialog.ShowDialog() == true)
			{
				using (Stream stream = saveFileDialog.OpenFile())
				{
					using (StreamWriter sw = new StreamWriter(stream))
					{
						sw.Write(fileText);
						sw.Close();
					}
					stream.Close();
				}
			}
		}
	}
}
