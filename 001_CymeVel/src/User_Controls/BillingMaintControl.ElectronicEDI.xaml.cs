/*
 * Runs three tabs of the billing maintenance control: expiring and exporting trip authorizations
 * to CSV, copying calendar trip charges to daily trips, and loading trips for electronic EDI
 * submission. On the EDI tab, btnGetData_Click starts a chain of service calls. The first time,
 * vehicles load, then employees, then trips. After that, _vehicleList is already set and the chain
 * goes straight to the trip fetch. The trip handler turns each scheduled trip into a
 * LogisticareAPITrip row and attaches logisticareAPITrip_PropertyChanged, so grid edits are
 * written back to the service. Rows, lookup lists and signature counters live in fields shared by
 * these handlers, and the wait cursor stays on until rows are built or every signature has been
 * fetched.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Tools.MASAPI;
using Newtonsoft.Json;
using SVModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Net.Http;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl : UserControl
    {
        #region Trip Auth
		/// <summary>
		/// Needs a from date. It passes the grid's current rows and that date to a modal child
		/// window. The cast assumes the grid is bound to an
		/// ObservableCollection&lt;TripAuthorization&gt;; any other source type throws
		/// InvalidCastException.
		/// </summary>
		private void btnExpireAuths_Click(object sender, RoutedEventArgs e)
		{
			DateTime? selectedDate = this._tripAutDatePicker.SelectedDate;
			if (!selectedDate.HasValue)
			{
				MessageBox.Show("Please select a date.");
				return;
			}
			ObservableCollection<TripAuthorization> authList = (ObservableCollection<TripAuthorization>)this.dgFundingSourceTripAuth.ItemsSource;
			new TripAuthExpireChildWindow1
			{
				// ToList hands the window a new list, but the authorization objects in it are the
				// same ones the grid shows.
				AuthList = authList.ToList<TripAuthorization>(),
				ExpireDate = selectedDate.Value
			}.ShowDialog();
		}

        /// <summary>
        /// Asks for a target file and writes the CSV text built by
        /// GetTripAutorizationsExcelFileContents. Any exception while opening or writing the file
        /// is shown as a message instead of being thrown.
        /// </summary>
        private void btnAuthExport_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            // ShowDialog returns bool?, so both Cancel (false) and null mean no export.
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                try
                {
                    using (System.IO.Stream stream = dialog.OpenFile())
                    {
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                        {
                            writer.Write(GetTripAutorizationsExcelFileContents());
                            writer.Close();
                        }
                        stream.Close();
                        // The message is shown only after the writer and stream are closed, so the
                        // text has been flushed to disk by then. SafeFileName holds the file name
                        // without its folder.
                        MessageBox.Show("File '" + dialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Builds a header row of 20 columns and then one row per authorization, with the values in
        /// the same order. Both lists must change together or values will sit under the wrong
        /// headers. Lines end with CRLF.
        /// </summary>
        private string GetTripAutorizationsExcelFileContents()
        {
            // Rows are written in the order of the bound collection, with the same cast assumption
            // as the expire button.
            ObservableCollection<TripAuthorization> tripAuthList = (ObservableCollection<TripAuthorization>)dgFundingSourceTripAuth.ItemsSource;

            StringBuilder sbExportData = new StringBuilder();

            List<string> headerList = new List<string>();
            headerList.Add("Customer First Name");
            headerList.Add("Customer Last Name");
            headerList.Add("Authorization");
            headerList.Add("Description");
            headerList.Add("From Date");
            headerList.Add("To Date");
            headerList.Add("Trips");
            headerList.Add("Past");
            headerList.Add("Future");
            headerList.Add("Remaining");
            headerList.Add("Unauthorized");
            headerList.Add("Interval");
            headerList.Add("Procedure Code");
            headerList.Add("Case Manager");
            headerList.Add("Case Manager Phone");
            headerList.Add("Comment");
            headerList.Add("Allowed Miles");
            headerList.Add("Past Miles");
            headerList.Add("Future Miles");
            headerList.Add("Unauthorized Miles");
            // The header names contain no commas, so they are joined without quoting.
            sbExportData.Append(String.Join(",", headerList.ToArray())).Append("\r\n");

            foreach (TripAuthorization tripAuthorization in tripAuthList)
            {
                List<string> lineData = new List<string>();

                // CustomerName is expected as "Last,First": the part after the comma goes to the
                // first-name column and the part before it to the last-name column. A name with no
                // comma has only one part, so the first-name column is left empty. Any text after
                // a second comma is dropped.
                string[] parts = tripAuthorization.CustomerName.Split(new char[] { ',' });
                // Split does not trim, so "Smith, John" puts " John" (with its leading space) in
                // the first-name column and "Smith" in the last-name column.
                lineData.Add(parts.Length > 1 ? parts[1] : string.Empty);
                lineData.Add(parts[0]);

                // The authorization number, procedure code and case manager phone are written
                // as-is, without FormatCSVField.
                lineData.Add(tripAuthorization.AuthNo);
                // As in the funding source export, the description, comment and case manager name
                // are passed through FormatCSVField, so a comma in them stays within its column.
                lineData.Add(SchTrip.FormatCSVField(tripAuthorization.Description));
                // ToShortDateString and the numeric ToString calls below use the current culture,
                // so the date and number formats follow the machine's regional settings.
                lineData.Add(tripAuthorization.FromDate.ToShortDateString());
                lineData.Add(tripAuthorization.ToDate.ToShortDateString());
                lineData.Add(tripAuthorization.NumTrip.ToString());
                lineData.Add(tripAuthorization.PastPerformedTrips.ToString());
                lineData.Add(tripAuthorization.FutureTrips.ToString());
                lineData.Add(tripAuthorization.TripsRemaining.ToString());
                lineData.Add(tripAuthorization.UnauthorizedTrips.ToString());
                lineData.Add(tripAuthorization.CountInterval.ToString());
                lineData.Add(tripAuthorization.ProcedureCode);
                lineData.Add(SchTrip.FormatCSVField(tripAuthorization.CaseManagerName));
                lineData.Add(tripAuthorization.CaseManagerPhone);
                lineData.Add(SchTrip.FormatCSVField(tripAuthorization.Comment));
                lineData.Add(tripAuthorization.MaxChargedMiles.ToString());
                lineData.Add(tripAuthorization.PastPerformedMiles.ToString());
                lineData.Add(tripAuthorization.FutureMiles.ToString());
                lineData.Add(tripAuthorization.UnauthroizedMiles.ToString());

                // Every data row ends with CRLF, like the header.
                sbExportData.Append(String.Join(",", lineData.ToArray())).Append("\r\n");
            }
            return sbExportData.ToString();
        }

        private void _tripAutDateToPicker_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_tripAutDatePicker.SelectedDate.HasValue && _tripAutDateToPicker.SelectedDate.HasValue)
            {
                // The dates are compared only when both pickers have a date. When the from date is
                // later than the to date it is pulled back to the to date. That assignment raises
                // SelectedDateChanged again, and the grid is rebound from that second event, so
                // this pass returns without binding.
                if (this._tripAutDatePicker.SelectedDate.Value.Date > this._tripAutDateToPicker.SelectedDate.Value.Date)
                {
                    this._tripAutDatePicker.SelectedDate = this._tripAutDateToPicker.SelectedDate;
                    return;
                }
            }
            // If either picker is empty, the grid is rebound without comparing the dates.
            BindTripAuthDataGrid();
        }
        #endregion
        #region Calendar Charges
        /// <summary>
        /// Users whose _unEditableLinks contains "Funding Sources" (any letter case) cannot sync.
        /// Everyone else gets the charge popup in CopyFromCalendar mode for the funding source
        /// selected last. The copy request itself is sent from the window's Closed handler.
        /// </summary>
        private void btnSyncCalendarCharges_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to sync Calendar Charges.");
                return;
            }

            var win = new UpdateChargePopupWindow();
            win.UIContext = UpdateChargePopupWindow.ChargeChangeContext.CopyFromCalendar;
            win.FundingSource = _lastSelectedFundingSource;

            // Closed is subscribed before the modal ShowDialog, so the handler runs when the popup
            // closes.
            win.Closed += CopyTripChargesWindow_Closed;
            win.ShowDialog();

        }
        /// <summary>
        /// Sends the copy request only when the popup returned true and the user then confirms with
        /// OK. It uses the popup's funding source and date range, not the control's, and sends the
        /// dates as culture-formatted short date strings.
        /// </summary>
        void CopyTripChargesWindow_Closed(object sender, EventArgs e)
        {
            UpdateChargePopupWindow win = (UpdateChargePopupWindow)sender;
            if (win.DialogResult == true)
            {
                if (MessageBox.Show("Copy calendar trip charges to daily trips?", "Confirm Copy", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    var proxy = App.Current.GetReportServiceClient();
                    this.Cursor = Cursors.Wait;
                    // The completion handler is attached before the async call is started. The
                    // wait cursor set here is reset there.
                    proxy.CopyCalendarTripChargesForDateRangeCompleted += CopyCalendarTripChargesProxy_CopyCalendarTripChargesForDateRangeCompleted;
                    // The user's email goes in with an " [Admin]" suffix. The same field gets "
                    // [Billing]" in the EDI grid updates.
                    proxy.CopyCalendarTripChargesForDateRangeAsync(
                        ((App)Application.Current).User.SVClientId,
                        win.FundingSource.FundingSourceId,
                        win.FromDate.ToShortDateString(),
                        win.ToDate.ToShortDateString(),
                        ((App)Application.Current).User.Email + " [Admin]");
                }
            }
        }
        /// <summary>
        /// Restores the arrow cursor set before the request and tells the user the copy was
        /// submitted.
        /// </summary>
        void CopyCalendarTripChargesProxy_CopyCalendarTripChargesForDateRangeCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            MessageBox.Show("Copy Calendar Trip Charges task has been submitted!");


        }
        #endregion

        #region Electronic EDI
		/// <summary>
		/// Checks that a from date and a funding source are selected, then turns on the wait
		/// cursor, which the trip handler or the signature counting turns off later. Only the first
		/// click loads vehicles and employees; later clicks reuse _vehicleList and _employeeList
		/// and fetch trips directly. The button settings below run at once, before any async result
		/// arrives.
		/// </summary>
		private void btnGetData_Click(object sender, RoutedEventArgs e)
		{
			if (!this._ediDatePickerForDate.SelectedDate.HasValue)
			{
				MessageBox.Show("Please select a date.");
				return;
			}
			if (this.cboEDIElectronicFundingSource.SelectedItem == null)
			{
				MessageBox.Show("Please select a Funding Source");
				return;
			}
			this.Cursor = Cursors.Wait;
			if (this._vehicleList == null)
			{
				this.GetVehicles();
			}
			else
			{
				this.GetLogisticareAPITrips();
			}
			this.btnSubmitTrips.ToolTip = string.Empty;
			FundingSource fundingSource = (FundingSource)this.cboEDIElectronicFundingSource.SelectedItem;
			// Submitting is allowed only when the funding source has a brokerage value.
			this.btnSubmitTrips.IsEnabled = !string.IsNullOrEmpty(fundingSource.Brokerage);
			// The match is trimmed and case-insensitive, so " mas " also counts. This method only
			// shows and enables Resubmit GPS; for other brokerages it leaves the button as it was.
			if (fundingSource.Brokerage.ToUpper().Trim().Equals("MAS"))
			{
				this.btnResubmitGps.IsEnabled = true;
				this.btnResubmitGps.Visibility = Visibility.Visible;
			}
			this.tbTripChangeMessage.Visibility = Visibility.Collapsed;
		}

        /// <summary>
        /// Resends GPS data for completed trips in one API session. It opens the session with the
        /// funding source's ATMSAPIKey, resubmits, ends the session and shows the response text.
        /// The button is disabled while the awaits run so it cannot be clicked again. The finally
        /// block restores it and the cursor on success and on failure.
        /// </summary>
        private async void btnResubmitGps_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidateSubmissionRequest())
            {
                return;
            }

            btnResubmitGps.IsEnabled = false;

            this.Cursor = Cursors.Wait;

            try
            {
                FundingSource fundingSource = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;

                var session = new MASAPITool();

                await session.StartSession(fundingSource.ATMSAPIKey);

                // Only rows whose TripGUID is in _completedTripGUIDList are sent. If that list is
                // empty, an empty trip list is resubmitted.
                var tripData = _logisticareImportTrips.Where(x => _completedTripGUIDList.Contains(x.TripGUID)).ToList();

                string resp = await session.ResubmitTrips(tripData, session.SessionId);

                await session.EndSession();

                // ToUpper makes the check case-insensitive, so "Status: 2050" also gets the
                // explanation. Any other response is shown unchanged.
                if (resp.ToUpper().Contains("STATUS: 2050"))
                {
                    string rejectionText = "One or more trips has been rejected by MAS for reason \"2050 - " +
                        "Please verify that all driver and vehicle information has been submitted to MAS prior to sending for attestation\"";


                    string correctionText = "To correct this, make certain that all of your drivers and vehicles have a valid MAS ID and then click on Resubmit GPS.";

                    resp = rejectionText + Environment.NewLine + Environment.NewLine + correctionText;
                }

                MessageBox.Show(resp, "MAS GPS Resubmit", MessageBoxButton.OK);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "Error Resubmitting GPS",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;

                btnResubmitGps.IsEnabled = true;
            }
        }

        /// <summary>
        /// Copying the from date into the to date makes a one-day range the default. This
        /// assignment raises the to-date handler, which sees two equal dates and does nothing.
        /// </summary>
        private void _ediDatePickerForDate_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_ediDatePickerForDate.SelectedDate.HasValue)
            {
                this._ediModivcareDatePickerToDate.SelectedDate = this._ediDatePickerForDate.SelectedDate;
            }
        }

        /// <summary>
        /// Compares the full DateTime values. A to date earlier than the from date is reset to the
        /// from date. That reset raises this handler once more, and it then finds the dates equal
        /// and stops.
        /// </summary>
        private void _ediModivcareDatePickerToDate_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_ediModivcareDatePickerToDate.SelectedDate.HasValue && _ediDatePickerForDate.SelectedDate.HasValue)
            {
                if (this._ediModivcareDatePickerToDate.SelectedDate.Value < this._ediDatePickerForDate.SelectedDate.Value)
                {
                    MessageBox.Show("The to date cannot be before the from date", "Date Range Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    this._ediModivcareDatePickerToDate.SelectedDate = this._ediDatePickerForDate.SelectedDate;
                }
            }
        }
		/// <summary>
		/// First step of the loading chain. Its completion handler loads employees, and the
		/// employee handler then fetches trips.
		/// </summary>
		private void GetVehicles()
		{
			Service1Client sVServiceClient = ((App)Application.Current).GetSVServiceClient();
			sVServiceClient.GetVehiclesCompleted += new EventHandler<GetVehiclesCompletedEventArgs>(this.getVehicleProxy_GetVehiclesCompleted);
			sVServiceClient.GetVehiclesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
		}

		/// <summary>
		/// _vehicleList keeps every vehicle, inactive ones included, for the trip handler's name
		/// lookup. The grid's vehicle choices get only active names, in the order the service
		/// returns them.
		/// </summary>
		private void getVehicleProxy_GetVehiclesCompleted(object sender, GetVehiclesCompletedEventArgs e)
		{
			this._vehicleList = e.Result;
			VehicleNameProvider.VehicleNameList = new ObservableCollection<string>();
			foreach (Vehicle vehicle in (from x in this._vehicleList
			where !x.Inactive
			select x).ToList<Vehicle>())
			{
				VehicleNameProvider.VehicleNameList.Add(vehicle.Name);
			}
			dgtVehicle.ItemsSource = VehicleNameProvider.VehicleNameList;
			// Employees are requested only after vehicles arrive. The trip handler needs both
			// _vehicleList and _employeeList.
			Service1Client sVServiceClient = ((App)Application.Current).GetSVServiceClient();
			sVServiceClient.GetEmployeesQuickCompleted += new EventHandler<GetEmployeesQuickCompletedEventArgs>(this.getEmployeesProxy_GetEmployeesQuickCompleted);
			sVServiceClient.GetEmployeesQuickAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
		}

		/// <summary>
		/// As with vehicles, _employeeList keeps every employee, while the driver column lists only
		/// active NameSummary values. The trip fetch starts from here, so on the first click trips
		/// always arrive after both lists.
		/// </summary>
		private void getEmployeesProxy_GetEmployeesQuickCompleted(object sender, GetEmployeesQuickCompletedEventArgs e)
		{
			this._employeeList = e.Result;
			EmployeeNameProvider.EmployeeNameList = new ObservableCollection<string>();
			foreach (NEmployee nemployee in (from x in this._employeeList
			where !x.Inactive
			select x).ToList<NEmployee>())
			{
				EmployeeNameProvider.EmployeeNameList.Add(nemployee.NameSummary);
			}
			dgtDriver.ItemsSource = EmployeeNameProvider.EmployeeNameList;
			this.GetLogisticareAPITrips();
		}

		/// <summary>
		/// Sends one request for the selected funding source over the chosen date range. The
		/// signature counters are reset first, because the trip handler counts signatures and the
		/// SignatureImage notifications count how many have been fetched.
		/// </summary>
		private void GetLogisticareAPITrips()
		{
			FundingSource fundingSource = (FundingSource)this.cboEDIElectronicFundingSource.SelectedItem;
			Service1Client sVServiceClient = ((App)Application.Current).GetSVServiceClient();
			ObservableCollection<int> fundingSourceIds = new ObservableCollection<int>();
			fundingSourceIds.Add(fundingSource.FundingSourceId);
			this._logisticareSignaturesUpdated = 0;
			this._logisticareTripsWithSignature = 0;
			sVServiceClient.GetSchTripsAsSchDayWithStrokesCompleted += new EventHandler<GetSchTripsAsSchDayWithStrokesCompletedEventArgs>(this.client_GetSchTripsAsSchDayWithStrokesCompleted);
			// When the To picker has no date, as when it is hidden for non-Logisticare
			// brokerages, the From date is used for both. btnGetData only checks the From picker.
			sVServiceClient.GetSchTripsAsSchDayWithStrokesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, this._ediDatePickerForDate.SelectedDate.Value.ToShortDateString(), (this._ediModivcareDatePickerToDate.SelectedDate ?? this._ediDatePickerForDate.SelectedDate).Value.ToShortDateString(), fundingSourceIds, new ObservableCollection<int>(), new ObservableCollection<int>(), new ObservableCollection<int>(), new ObservableCollection<string>(), 0, Guid.Empty);
		}

		/// <summary>
		/// Builds the grid rows. Non-MAS sources get only trips that are neither canceled nor dry
		/// runs and have a run name. MAS sources also get dry runs and canceled trips whose pickup
		/// has an arrive time, added after the base trips. Example: 7 plain trips, 1 dry run, 1
		/// canceled-and-arrived and 1 canceled-not-arrived, all with run names, give 7 rows for
		/// other sources and 9 for MAS.
		/// </summary>
		private void client_GetSchTripsAsSchDayWithStrokesCompleted(object sender, GetSchTripsAsSchDayWithStrokesCompletedEventArgs e)
		{
			FundingSource fundingSource = (FundingSource)this.cboEDIElectronicFundingSource.SelectedItem;
			// A new collection is made on each load and becomes the grid's ItemsSource further
			// down, replacing the previous rows.
			this._logisticareImportTrips = new ObservableCollection<LogisticareAPITrip>();
			Dictionary<int, Customer> customers;
			((App)Application.Current).BuildCustomerDictionary(e.Result.CustomerList, out customers);
			this._logisticareAPITrips = (from x in e.Result.NSchTripList
			where !x.IsCanceled && !x.IsDryRun && x.RunName != null && x.RunName.Length > 0
			select x).ToList<NSchTrip>();
			if (fundingSource.Brokerage.Equals("MAS", StringComparison.InvariantCultureIgnoreCase))
			{
				List<NSchTrip> dryRunTrips = (from x in e.Result.NSchTripList
				where x.IsDryRun && x.RunName != null && x.RunName.Length > 0
				select x).ToList<NSchTrip>();
				if (dryRunTrips.Count > 0)
				{
					this._logisticareAPITrips.AddRange(dryRunTrips);
				}
				List<NSchTrip> canceledArrivedTrips = (from x in e.Result.NSchTripList
				where x.IsCanceled && x.PickupEvent.ArriveDateTime != null && (x.RunName != null && x.RunName.Length > 0)
				select x).ToList<NSchTrip>();
				if (canceledArrivedTrips.Count > 0)
				{
					this._logisticareAPITrips.AddRange(canceledArrivedTrips);
				}
			}
			// Built from every employee, inactive ones included, so a trip with an inactive driver
			// still gets a name. A duplicate EmployeeId would make Add throw ArgumentException,
			// and a driver id missing from the list would make the indexer throw.
			this._dictEmp = new Dictionary<int, NEmployee>();
			foreach (NEmployee nemployee in this._employeeList)
			{
				this._dictEmp.Add(nemployee.EmployeeId, nemployee);
			}
			foreach (NSchTrip nSchTrip in this._logisticareAPITrips)
			{
				nSchTrip.Customer = ((nSchTrip.PickupEvent.CustomerId == null) ? null : customers[nSchTrip.PickupEvent.CustomerId.Value]);
				// Matches by exact name against all vehicles, inactive ones included, and takes
				// the first match. With no match, the registration id stays empty and the vehicle
				// id stays null.
				Vehicle vehicle = (from x in this._vehicleList
				where x.Name == nSchTrip.PerformedByVehicleName
				select x).FirstOrDefault<Vehicle>();
				string vehicleRegId = string.Empty;
				int? vehicleId = null;
				if (vehicle != null)
				{
					string registrationExpiration;
					// Only the registration id is kept; the expiration out value is not used here.
					MASAPITool.GetRegAndExp(vehicle, out vehicleRegId, out registrationExpiration);
					vehicleId = new int?(vehicle.VehicleId);
				}
				// checkBoxUseArrive is read once per row here and picks arrive or perform times
				// and coordinates. Changing the checkbox later does not change rows already built,
				// although the edit handler reads it again when writing back. Missing coordinates
				// become 0.0, and a null or 0 driver id gives an empty driver name and license
				// number.
				LogisticareAPITrip logisticareAPITrip = new LogisticareAPITrip
				{
					CustomerName = ((nSchTrip.PickupEvent.CustomerId == null) ? string.Empty : customers[nSchTrip.PickupEvent.CustomerId.Value].NameSummary),
					DropoffServiceId = nSchTrip.DropoffEvent.ServiceId,
					HasDriver = (nSchTrip.DriverEmployeeId != null && nSchTrip.DriverEmployeeId.Value != 0),
					HasDropoffPerform = (this.checkBoxUseArrive.IsChecked.GetValueOrDefault() ? (nSchTrip.DropoffEvent.ArriveDateTime != null) : (nSchTrip.DropoffEvent.PerformDateTime != null)),
					HasPickupPerform = (this.checkBoxUseArrive.IsChecked.GetValueOrDefault() ? (nSchTrip.PickupEvent.ArriveDateTime != null) : (nSchTrip.PickupEvent.PerformDateTime != null)),
					HasVehicle = !string.IsNullOrEmpty(nSchTrip.PerformedByVehicleName),
					LogisticareJobNumber = nSchTrip.AuthNo,
					PickupArriveTime = nSchTrip.PickupEvent.ArriveDateTime,
					PickupPerformTime = (this.checkBoxUseArrive.IsChecked.GetValueOrDefault() ? nSchTrip.PickupEvent.ArriveDateTime : nSchTrip.PickupEvent.PerformDateTime),
					PickupServiceId = nSchTrip.PickupEvent.ServiceId,
					RunName = nSchTrip.RunName,
					TripGUID = nSchTrip.TripGUID,
					DropoffArriveTime = nSchTrip.DropoffEvent.ArriveDateTime,
					DropoffPerformTime = (this.checkBoxUseArrive.IsChecked.GetValueOrDefault() ? nSchTrip.DropoffEvent.ArriveDateTime : nSchTrip.DropoffEvent.PerformDateTime),
					WillCallTime = nSchTrip.WillCallTime,
					TripCharge = nSchTrip.TripCharge,
					Customer = ((nSchTrip.PickupEvent.CustomerId == null) ? null : customers[nSchTrip.PickupEvent.CustomerId.Value]),
					Distance = nSchTrip.ImportDistanceDouble,
					VehicleName = nSchTrip.PerformedByVehicleName,
					DriverName = ((nSchTrip.DriverEmployeeId.GetValueOrDefault() == 0) ? string.Empty : this._dictEmp[nSchTrip.DriverEmployeeId.Value].NameSummary),
					DriverDLNumber = ((nSchTrip.DriverEmployeeId.GetValueOrDefault() == 0) ? string.Empty : this._dictEmp[nSchTrip.DriverEmployeeId.Value].DLNumber),
					VehicleRegId = vehicleRegId,
					PickupLat = (this.checkBoxUseArrive.IsChecked.GetValueOrDefault() ? nSchTrip.PickupEvent.ArriveLat.GetValueOrDefault(0.0) : nSchTrip.PickupEvent.PerformLat.GetValueOrDefault(0.0)),
					PickupLon = (this.checkBoxUseArrive.IsChecked.GetValueOrDefault() ? nSchTrip.PickupEvent.ArriveLon.GetValueOrDefault(0.0) : nSchTrip.PickupEvent.PerformLon.GetValueOrDefault(0.0)),
					DropoffLat = (this.checkBoxUseArrive.IsChecked.GetValueOrDefault() ? nSchTrip.DropoffEvent.ArriveLat.GetValueOrDefault(0.0) : nSchTrip.DropoffEvent.PerformLat.GetValueOrDefault(0.0)),
					DropoffLon = (this.checkBoxUseArrive.IsChecked.GetValueOrDefault() ? nSchTrip.DropoffEvent.ArriveLon.GetValueOrDefault(0.0) : nSchTrip.DropoffEvent.PerformLon.GetValueOrDefault(0.0)),
					IsCancelled = nSchTrip.IsCanceled,
					IsDryRun = nSchTrip.IsDryRun,
					DropoffETA = nSchTrip.DropoffEvent.ETA,
					ScheduleViewerDriverId = nSchTrip.DriverEmployeeId,
					ScheduleViewerVehicleId = vehicleId
				};
				// Each row also gets a SchTripCharge wrapping a SchTrip made from the same
				// scheduled trip and customer, available as ModivCareTripCharge.
				SchTrip trip = new SchTrip(nSchTrip, logisticareAPITrip.Customer);
				SchTripCharge modivCareTripCharge = null;
				modivCareTripCharge = new SchTripCharge
				{
					Trip = trip
				};
				logisticareAPITrip.ModivCareTripCharge = modivCareTripCharge;
				// Uses the pickup signature strokes if there are any, otherwise the dropoff
				// strokes, otherwise an empty string. Only rows with strokes add to
				// _logisticareTripsWithSignature.
				string signatureStrokes = (!string.IsNullOrEmpty(nSchTrip.PickupEvent.StrokesXAML)) ? nSchTrip.PickupEvent.StrokesXAML : ((!string.IsNullOrEmpty(nSchTrip.DropoffEvent.StrokesXAML)) ? nSchTrip.DropoffEvent.StrokesXAML : string.Empty);
				this._logisticareTripsWithSignature += (string.IsNullOrEmpty(signatureStrokes) ? 0 : 1);
				// The object initializer runs before this handler is attached, so loading the
				// values does not write anything back to the service. The strokes are assigned
				// after the handler is attached, so change notifications that follow that
				// assignment, such as SignatureImage, reach logisticareAPITrip_PropertyChanged.
				logisticareAPITrip.PropertyChanged += new PropertyChangedEventHandler(this.logisticareAPITrip_PropertyChanged);
				logisticareAPITrip.PassengerSignatureStrokes = signatureStrokes;
				this._logisticareImportTrips.Add(logisticareAPITrip);
			}
			// For a Logisticare source with UseATMSNewApi equal to 2, the response column is shown
			// and the vehicle, driver, will-call, pickup and dropoff columns become read-only.
			if (fundingSource.Brokerage.ToUpper().Trim() == "LOGISTICARE" && fundingSource.UseATMSNewApi == 2)
			{
				this.dgtResponse.Visibility = Visibility.Visible;
				this.dgtVehicle.IsReadOnly = true;
				this.dgtDriver.IsReadOnly = true;
				this.dgtWillCallTime.IsReadOnly = true;
				this.dataGridLogisticareEDITrips_ColPickupTime.IsReadOnly = true;
				this.dataGridLogisticareEDITrips_ColDropoffTime.IsReadOnly = true;
			}
			double actualWidth = this.spModivCareEDITrips.ActualWidth;
			// Leaves room for the charge panel. For example, a 1200-wide panel and a charge
			// control with MinWidth 300 give the grid a MaxWidth of 900.
			this.dataGridLogisticareEDITrips.MaxWidth = actualWidth - this.bdModivCareChargeControl.MinWidth;
			this.dataGridLogisticareEDITrips.ItemsSource = this._logisticareImportTrips;
			// While signatures are still being fetched, the grid is disabled and the wait cursor
			// stays on. The SignatureImage case in logisticareAPITrip_PropertyChanged restores the
			// cursor and updates the summary once the last signature arrives.
			if (this._logisticareTripsWithSignature > 0)
			{
				this.dataGridLogisticareEDITrips.IsEnabled = false;
				return;
			}
			this.Cursor = Cursors.Arrow;
			this.UpdateLogisticareSubmissionSummary();
		}

        /// <summary>
        /// Writes grid edits back to the service. Time edits keep their hour, minute and second,
        /// are placed on the selected from date, are shifted by -UtilTool.TimeZoneDif hours,
        /// converted to UTC and sent as a short time string. Null times and vehicle or driver names
        /// that match no active item send nothing. Pickup and will-call updates go to the pickup
        /// service id; vehicle, driver and dropoff updates go to the dropoff service id.
        /// </summary>
        void logisticareAPITrip_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var proxyForAPI = ((App)Application.Current).GetSVServiceClient();
            LogisticareAPITrip myTrip = (LogisticareAPITrip)sender;
            switch (e.PropertyName)
            {
                case "PickupPerformTime":
                    if (myTrip.PickupPerformTime == null) return;
                    DateTime dt = _ediDatePickerForDate.SelectedDate.Value;
                    // Example: an edit of 9:30 with TimeZoneDif 2 becomes 7:30. That DateTime has
                    // Unspecified kind, so ToUniversalTime treats it as local time; on a machine
                    // at UTC-5 it becomes 12:30 UTC and is sent as "12:30 PM" under en-US
                    // formatting.
                    DateTime pt = new DateTime(dt.Year, dt.Month, dt.Day, myTrip.PickupPerformTime.Value.Hour, myTrip.PickupPerformTime.Value.Minute, myTrip.PickupPerformTime.Value.Second);
                    proxyForAPI.UpdateEventFieldArrivePerformAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.PickupServiceId,
                        checkBoxUseArrive.IsChecked == true ? NSchEvent.Field.ArriveDateTime : NSchEvent.Field.PerformDateTime, pt.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)Application.Current).User.Email);
                    UpdateLogisticareSubmissionSummary();
                    break;
                case "VehicleName":
                    Vehicle veh = _vehicleList.Where(x => x.Inactive == false && x.Name == myTrip.VehicleName).FirstOrDefault();
                    if (veh == null) return;
                    proxyForAPI.UpdateEventField1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.DropoffServiceId,
                    NSchEvent.Field.PerformedByVehicleId, veh.VehicleId.ToString(), ((App)Application.Current).User.Email + " [Billing]");
                    UpdateLogisticareSubmissionSummary();
                    break;
                case "DriverName":
                    NEmployee emp = _employeeList.Where(x => x.Inactive == false && x.NameSummary == myTrip.DriverName).FirstOrDefault();
                    if (emp == null) return;
                    proxyForAPI.UpdateEventField1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.DropoffServiceId,
                        NSchEvent.Field.DriverEmployeeId, emp.EmployeeId.ToString(), ((App)Application.Current).User.Email + " [Billing]");
                    UpdateLogisticareSubmissionSummary();
                    break;
                // Will-call edits are written back but do not refresh the submission summary.
                case "WillCallTime":
                    if (myTrip.WillCallTime == null) return;
                    DateTime wc = _ediDatePickerForDate.SelectedDate.Value;
                    DateTime wcp = new DateTime(wc.Year, wc.Month, wc.Day, myTrip.WillCallTime.Value.Hour, myTrip.WillCallTime.Value.Minute, myTrip.WillCallTime.Value.Second);
                    proxyForAPI.UpdateEventFieldArrivePerformAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.PickupServiceId,
                        NSchEvent.Field.WillCallTime, wcp.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)Application.Current).User.Email);
                    break;
                case "DropoffPerformTime":
                    if (myTrip.DropoffPerformTime == null) return;
                    DateTime ddt = _ediDatePickerForDate.SelectedDate.Value;
                    DateTime dpt = new DateTime(ddt.Year, ddt.Month, ddt.Day, myTrip.DropoffPerformTime.Value.Hour, myTrip.DropoffPerformTime.Value.Minute, myTrip.DropoffPerformTime.Value.Second);
                    proxyForAPI.UpdateEventFieldArrivePerformAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.DropoffServiceId,
                        checkBoxUseArrive.IsChecked == true ? NSchEvent.Field.ArriveDateTime : NSchEvent.Field.PerformDateTime, dpt.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)Application.Current).User.Email);
                    UpdateLogisticareSubmissionSummary();
                    break;
                // Counts fetched signatures and updates the progress text through the dispatcher.
                // When the count reaches the number of rows with signatures, for example the third
                // of 3, the cursor is restored and the summary refresh is queued.
                case "SignatureImage":
                    _logisticareSignaturesUpdated += 1;
                    this.Dispatcher.BeginInvoke(new Action(UpdateSigReadStatus));
                    if (_logisticareTripsWithSignature == _logisticareSignaturesUpdated)
                    {
                        this.Cursor = Cursors.Arrow;
                        this.Dispatcher.BeginInvoke(new Action(UpdateLogisticareSubmissionSummary));
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows signature progress, for example "2 of 5 signatures fetched."
        /// </summary>
        void UpdateSigReadStatus()
        {
            textBlockGetTripsSummary.Text = _logisticareSignaturesUpdated.ToString() + " of " + _logisticareTripsWithSignature.ToString() + " signatures fetched.";
        }
        #endregion
    }
}
