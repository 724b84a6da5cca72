/*
 * Handles the charge-editing and trip-submission side of the billing screen. Edits reported by a
 * ChargeControl enable save buttons and set dirty flags. Saving posts trip charges first; when the
 * paid total also changed, the charges completion handler then sends the billing history. The
 * _modivCareChargeChange flag picks which grid, charge host border and button set each step uses.
 * Fetching trips for submission is a chain of async calls (vehicles, then employees, then trips),
 * with vehicles and employees cached in fields so later fetches skip straight to the trip call.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.Tools.MASAPI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using SVModel;

namespace CymeVel.User_Controls
{
	public partial class BillingMaintControl : UserControl, IComponentConnector, IStyleConnector
	{
		/// <summary>
		/// Raised when the hosted ChargeControl's paid total changes. While _modivCareChargeChange
		/// is set, the save/cancel pair of the submission-grid charge panel is enabled; otherwise
		/// only btnSaveChargeChanges is. _wasPaidChange tells both save paths that billing history
		/// still has to be sent.
		/// </summary>
		private void myChargeControl_OnTotalPaidChange(object chargeControl)
		{
			if (this._modivCareChargeChange)
			{
				this.btnSaveCharges.IsEnabled = true;
				this.btnCancelCharges.IsEnabled = true;
			}
			else
			{
				this.btnSaveChargeChanges.IsEnabled = true;
			}
			this._wasPaidChange = true;
		}

		/// <summary>
		/// Same button logic as the paid-total handler. _wasChargeChange makes the next save send
		/// TripCharges before anything else.
		/// </summary>
		private void myChargeControl_OnTotalChargeChange(object chargeControl)
		{
			if (this._modivCareChargeChange)
			{
				this.btnSaveCharges.IsEnabled = true;
				this.btnCancelCharges.IsEnabled = true;
			}
			else
			{
				this.btnSaveChargeChanges.IsEnabled = true;
			}
			this._wasChargeChange = true;
		}

		/// <summary>
		/// Saves the row selected in dgEDITrips, using the ChargeControl in borderChargeControl.
		/// Charges take priority: with both flags set, only SaveTripCharges is sent here. Its
		/// completion handler then sends billing history, because _wasPaidChange is still true at
		/// that point. With neither flag set, nothing is sent.
		/// </summary>
		private void btnSaveChargeChanges_Click(object sender, RoutedEventArgs e)
		{
			SchTripCharge schTripCharge = (SchTripCharge)this.dgEDITrips.SelectedItem;
			if (schTripCharge == null)
			{
				return;
			}
			// This is a direct cast: an empty border gives null and the method returns, while a
			// child of another type would throw InvalidCastException.
			ChargeControl chargeControl = (ChargeControl)this.borderChargeControl.Child;
			if (chargeControl == null)
			{
				return;
			}
			Service1Client sVServiceClient = ((App)Application.Current).GetSVServiceClient();
			if (this._wasChargeChange)
			{
				this.Cursor = Cursors.Wait;
				// The trip's TripCharge total is set from the control's ChargeTotal before the
				// per-line TripCharges collection is sent as an ObservableCollection.
				schTripCharge.Trip.TripCharge = new decimal?(chargeControl.ChargeTotal);
				// The completion handler is attached before the async call starts, and that
				// handler puts the cursor back to Arrow.
				sVServiceClient.SaveTripChargesCompleted += new EventHandler<AsyncCompletedEventArgs>(this.client_SaveTripChargesCompleted);
				sVServiceClient.SaveTripChargesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, schTripCharge.Trip.TripGUID, CollectionUtils.ToObservableCollection<TripCharge>(schTripCharge.Trip.TripCharges), ((App)Application.Current).User.Email);
				// Returning here defers any pending paid change to
				// client_SaveTripChargesCompleted, so the two saves never run at the same time.
				return;
			}
			if (this._wasPaidChange)
			{
				this.Cursor = Cursors.Wait;
				schTripCharge.Trip.AmountPaid = new decimal?(chargeControl.PaidTotal);
				sVServiceClient.SaveTripBillingHistoryCompleted += new EventHandler<AsyncCompletedEventArgs>(this.client_SaveTripBillingHistoryCompleted);
				sVServiceClient.SaveTripBillingHistoryAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, schTripCharge.Trip.TripGUID, CollectionUtils.ToObservableCollection<TripBillingHistory>(schTripCharge.Trip.TripBillingHistory), ((App)Application.Current).User.Email);
			}
		}

		/// <summary>
		/// Last step of a save. On error, the cursor is restored, but the flags and buttons are
		/// left as they were, so the user can press save again. On success, _wasPaidChange clears
		/// and the buttons matching _modivCareChargeChange are disabled; _modivCareChargeChange
		/// itself stays as it is.
		/// </summary>
		private void client_SaveTripBillingHistoryCompleted(object sender, AsyncCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message);
				return;
			}
			this._wasPaidChange = false;
			if (this._modivCareChargeChange)
			{
				this.btnSaveCharges.IsEnabled = false;
				this.btnCancelCharges.IsEnabled = false;
				return;
			}
			this.btnSaveChargeChanges.IsEnabled = false;
		}

		/// <summary>
		/// Runs after trip charges are saved and decides the next step. If a paid change is
		/// pending, it finds the trip and ChargeControl for the active panel and chains
		/// SaveTripBillingHistory, leaving the buttons enabled until that call completes. Otherwise
		/// it ends the edit. For the submission-grid panel, it copies ChargeTotal onto the row,
		/// then disables and hides the save/cancel pair and empties bdModivCareChargeControl. For
		/// dgEDITrips, it just disables the save button.
		/// </summary>
		private void client_SaveTripChargesCompleted(object sender, AsyncCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message);
				return;
			}
			this._wasChargeChange = false;
			LogisticareAPITrip logisticareAPITrip = null;
			if (this._wasPaidChange)
			{
				SchTripCharge schTripCharge;
				if (this._modivCareChargeChange)
				{
					logisticareAPITrip = (LogisticareAPITrip)this.dataGridLogisticareEDITrips.SelectedItem;
					schTripCharge = logisticareAPITrip.ModivCareTripCharge;
				}
				else
				{
					schTripCharge = (SchTripCharge)this.dgEDITrips.SelectedItem;
				}
				if (schTripCharge != null)
				{
					ChargeControl chargeControl = null;
					if (this._modivCareChargeChange)
					{
						chargeControl = (ChargeControl)this.bdModivCareChargeControl.Child;
					}
					else
					{
						chargeControl = (ChargeControl)this.borderChargeControl.Child;
					}
					if (chargeControl != null)
					{
						Service1Client sVServiceClient = ((App)Application.Current).GetSVServiceClient();
						schTripCharge.Trip.AmountPaid = new decimal?(chargeControl.PaidTotal);
						sVServiceClient.SaveTripBillingHistoryCompleted += new EventHandler<AsyncCompletedEventArgs>(this.client_SaveTripBillingHistoryCompleted);
						sVServiceClient.SaveTripBillingHistoryAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, schTripCharge.Trip.TripGUID, CollectionUtils.ToObservableCollection<TripBillingHistory>(schTripCharge.Trip.TripBillingHistory), ((App)Application.Current).User.Email);
						// The cursor was reset at the top of this handler, so it is set to Wait
						// again while the billing-history call runs.
						this.Cursor = Cursors.Wait;
						return;
					}
				}
			}
			else
			{
				if (this._modivCareChargeChange)
				{
					logisticareAPITrip = (LogisticareAPITrip)this.dataGridLogisticareEDITrips.SelectedItem;
					if (logisticareAPITrip != null)
					{
						ChargeControl chargeControl2 = (ChargeControl)this.bdModivCareChargeControl.Child;
						if (chargeControl2 != null)
						{
							// The saved total lives on the SchTrip inside ModivCareTripCharge, and
							// the row keeps its own TripCharge value, so the total is copied onto
							// the row.
							logisticareAPITrip.TripCharge = new decimal?(chargeControl2.ChargeTotal);
						}
					}
					this.btnSaveCharges.IsEnabled = false;
					this.btnCancelCharges.IsEnabled = false;
					this._modivCareChargeChange = false;
					// Emptying the border removes the charge editor. Together with clearing
					// _modivCareChargeChange, this sends later charge events back to the
					// dgEDITrips buttons.
					this.bdModivCareChargeControl.Child = null;
					this.btnSaveCharges.Visibility = Visibility.Collapsed;
					this.btnCancelCharges.Visibility = Visibility.Collapsed;
					return;
				}
				this.btnSaveChargeChanges.IsEnabled = false;
				this._modivCareChargeChange = false;
			}
		}

		/// <summary>
		/// Opens the modal column-layout dialog for dgEDITrips under the GRID_NAME_EDI_TRIPS key.
		/// </summary>
		private void dgEDITripsProp_Click(object sender, RoutedEventArgs e)
		{
			DataGridLayoutWindow dataGridLayoutWindow = new DataGridLayoutWindow(this.dgEDITrips, GRID_NAME_EDI_TRIPS);
			dataGridLayoutWindow.ShowDialog();
		}

		/// <summary>
		/// _bGridInitalized makes the stored column settings apply once per control instance; later
		/// calls do nothing.
		/// </summary>
		private void InitDataGrids()
		{
			if (!this._bGridInitalized)
			{
				new DataGridColumnManager(GRID_NAME_EDI_TRIPS, this.GetDataGridList()).InitalizeGrids();
				this._bGridInitalized = true;
			}
		}

		/// <summary>
		/// Only dgEDITrips is handed to DataGridColumnManager; the submission grid is not in this
		/// list.
		/// </summary>
		private List<DataGrid> GetDataGridList()
		{
			return new List<DataGrid>
			{
				this.dgEDITrips
			};
		}

		/// <summary>
		/// Reconfigures the submission panel for the chosen source's Brokerage, then clears
		/// results. The date labels are first reset to a single date and switched to a From/To
		/// range only for one brokerage, so changing sources never leaves the To picker visible by
		/// mistake. With no selection, only ClearEDIResults runs.
		/// </summary>
		private void cboEDIFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.cboEDIElectronicFundingSource.SelectedItem != null)
			{
				FundingSource fundingSource = (FundingSource)this.cboEDIElectronicFundingSource.SelectedItem;
				this.textBoxLogiticareEDIUserName.Text = fundingSource.ATMSUserName;
				// Submission is allowed for any source that names a brokerage; a null or empty
				// Brokerage disables it.
				this.btnSubmitTrips.IsEnabled = !string.IsNullOrEmpty(fundingSource.Brokerage);
				// Brokerage is compared with ==, so a null Brokerage simply does not match.
				if (fundingSource.Brokerage == "MAS")
				{
					// For the brokerage matched here, arrive stamps are forced off and the
					// checkbox is locked, so trip rows are built from perform stamps. The GPS
					// resubmit button is shown only in this case.
					this.checkBoxUseArrive.IsChecked = new bool?(false);
					this.checkBoxUseArrive.IsEnabled = false;
					this.btnResubmitGps.Visibility = Visibility.Visible;
					this.btnResubmitGps.IsEnabled = true;
				}
				else
				{
					this.checkBoxUseArrive.IsEnabled = true;
					this.btnResubmitGps.Visibility = Visibility.Collapsed;
					this.btnResubmitGps.IsEnabled = false;
				}
				this._forDateText.Text = "For Date";
				this._toDateText.Visibility = Visibility.Collapsed;
				this._ediModivcareDatePickerToDate.Visibility = Visibility.Collapsed;
				if (fundingSource.Brokerage == "Logisticare")
				{
					this._forDateText.Text = "From Date";
					this._toDateText.Visibility = Visibility.Visible;
					this._ediModivcareDatePickerToDate.Visibility = Visibility.Visible;
				}
				this.tbAPIName.Text = fundingSource.Brokerage;
				// The portal user-name row shows only for the range brokerage when UseATMSNewApi
				// is 0. It uses Hidden, not Collapsed, so the row keeps its space in the layout.
				this.stackPanelLogisticarePortalUserName.Visibility = (fundingSource.Brokerage == "Logisticare" && fundingSource.UseATMSNewApi == 0) ? Visibility.Visible : Visibility.Hidden;
				this.textBoxSETest.Text = string.Empty;
				// The chained assignment gives the test box and its panel the same visibility. The
				// box is emptied first so no typed value carries over to another source.
				this.stackPanelSE.Visibility = (this.textBoxSETest.Visibility = ((fundingSource.Brokerage == "Southeastrans") ? Visibility.Visible : Visibility.Hidden));
			}
			this.ClearEDIResults();
		}

		/// <summary>
		/// Any date change makes fetched trips stale, so results are cleared.
		/// </summary>
		private void _ediDatePickerFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			this.ClearEDIResults();
		}

		/// <summary>
		/// Same as the From picker: results are cleared on change.
		/// </summary>
		private void _ediDatePickerToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			this.ClearEDIResults();
		}

		/// <summary>
		/// The upload is refused when _unEditableLinks contains "Funding Sources" in any letter
		/// case. Otherwise, the dialog opens for _lastSelectedFundingSource, and wnd_Closed rebinds
		/// the authorization grid when it closes, whatever the dialog result. With no last selected
		/// source, nothing happens.
		/// </summary>
		private void btnAuthUpload_Click(object sender, RoutedEventArgs e)
		{
			if (this._unEditableLinks.Any((string a) => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have access to upload authorizations.");
				return;
			}
			FundingSource lastSelectedFundingSource = this._lastSelectedFundingSource;
			if (lastSelectedFundingSource != null)
			{
				AuthUploadChildWindow1 authUploadChildWindow = new AuthUploadChildWindow1();
				authUploadChildWindow.Closed += new EventHandler(this.wnd_Closed);
				authUploadChildWindow.FundingSourceId = lastSelectedFundingSource.FundingSourceId;
				authUploadChildWindow.FundingSourceName = lastSelectedFundingSource.Name;
				authUploadChildWindow.ShowDialog();
			}
		}

		private void wnd_Closed(object sender, EventArgs e)
		{
			this.BindTripAuthDataGrid();
		}

		/// <summary>
		/// Passes the expire dialog a list copy of the authorizations bound to
		/// dgFundingSourceTripAuth, plus the chosen date. Because ToList makes a copy, later
		/// changes to the grid's collection do not reach the dialog. The cast requires ItemsSource
		/// to be an ObservableCollection&lt;TripAuthorization&gt;.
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
				AuthList = authList.ToList<TripAuthorization>(),
				ExpireDate = selectedDate.Value
			}.ShowDialog();
		}

		/// <summary>
		/// Uses the same "Funding Sources" permission check as the upload, then opens
		/// UpdateChargePopupWindow in CopyFromCalendar mode for the last selected source.
		/// </summary>
		private void btnSyncCalendarCharges_Click(object sender, RoutedEventArgs e)
		{
			if (this._unEditableLinks.Any((string a) => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have access to sync Calendar Charges.");
				return;
			}
			UpdateChargePopupWindow updateChargePopupWindow = new UpdateChargePopupWindow
			{
				UIContext = UpdateChargePopupWindow.ChargeChangeContext.CopyFromCalendar,
				FundingSource = this._lastSelectedFundingSource
			};
			updateChargePopupWindow.Closed += new EventHandler(this.CopyTripChargesWindow_Closed);
			updateChargePopupWindow.ShowDialog();
		}

		/// <summary>
		/// The copy starts only when DialogResult is true (null counts as false through
		/// GetValueOrDefault) and the user confirms with OK. Dates are sent as current-culture
		/// short-date strings, and the user's email gets the " [Admin]" suffix.
		/// </summary>
		private void CopyTripChargesWindow_Closed(object sender, EventArgs e)
		{
			UpdateChargePopupWindow updateChargePopupWindow = (UpdateChargePopupWindow)sender;
			if (updateChargePopupWindow.DialogResult.GetValueOrDefault() && MessageBox.Show("Copy calendar trip charges to daily trips?", "Confirm Copy", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
			{
				ReportingServiceClient reportServiceClient = ((App)Application.Current).GetReportServiceClient();
				this.Cursor = Cursors.Wait;
				reportServiceClient.CopyCalendarTripChargesForDateRangeCompleted += new EventHandler<AsyncCompletedEventArgs>(this.CopyCalendarTripChargesProxy_CopyCalendarTripChargesForDateRangeCompleted);
				reportServiceClient.CopyCalendarTripChargesForDateRangeAsync(((App)Application.Current).User.SVClientId, updateChargePopupWindow.FundingSource.FundingSourceId, updateChargePopupWindow.FromDate.ToShortDateString(), updateChargePopupWindow.ToDate.ToShortDateString(), ((App)Application.Current).User.Email + " [Admin]");
			}
		}

		/// <summary>
		/// Restores the cursor and reports the submission; e.Error is not read here.
		/// </summary>
		private void CopyCalendarTripChargesProxy_CopyCalendarTripChargesForDateRangeCompleted(object sender, AsyncCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
			MessageBox.Show("Copy Calendar Trip Charges task has been submitted!");
		}

		/// <summary>
		/// Checks the From date and the funding source, then starts the fetch chain. On the first
		/// fetch, vehicles and employees load before trips; later fetches go straight to trips
		/// because _vehicleList is cached. The button updates below run at once, before any async
		/// result arrives.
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
			this.btnSubmitTrips.IsEnabled = !string.IsNullOrEmpty(fundingSource.Brokerage);
			// Brokerage is trimmed and upper-cased here, and ToUpper is called on it directly, so
			// Brokerage must be non-null at this point. This branch only shows the GPS button and
			// never hides it.
			if (fundingSource.Brokerage.ToUpper().Trim().Equals("MAS"))
			{
				this.btnResubmitGps.IsEnabled = true;
				this.btnResubmitGps.Visibility = Visibility.Visible;
			}
			this.tbTripChangeMessage.Visibility = Visibility.Collapsed;
		}

		private void GetVehicles()
		{
			Service1Client sVServiceClient = ((App)Application.Current).GetSVServiceClient();
			sVServiceClient.GetVehiclesCompleted += new EventHandler<GetVehiclesCompletedEventArgs>(this.getVehicleProxy_GetVehiclesCompleted);
			sVServiceClient.GetVehiclesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
		}

		/// <summary>
		/// Caches every vehicle in _vehicleList, but puts only active names into a fresh
		/// VehicleNameProvider list. It then chains the employee fetch, because building trip rows
		/// needs _employeeList.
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
			Service1Client sVServiceClient = ((App)Application.Current).GetSVServiceClient();
			sVServiceClient.GetEmployeesQuickCompleted += new EventHandler<GetEmployeesQuickCompletedEventArgs>(this.getEmployeesProxy_GetEmployeesQuickCompleted);
			sVServiceClient.GetEmployeesQuickAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
		}

		/// <summary>
		/// Caches all employees, publishes NameSummary of the active ones only, then requests
		/// trips.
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
			this.GetLogisticareAPITrips();
		}

		/// <summary>
		/// Requests trips with signature strokes for the single selected funding source. The two
		/// signature counters are zeroed first, so the completion handler counts from zero on every
		/// fetch.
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
		/// Builds the submission-grid rows. Trips without a run name are always dropped, and
		/// canceled and dry-run trips are normally dropped too. For the brokerage checked below,
		/// dry runs and canceled trips that have a pickup arrive time are added back after the
		/// regular ones. For example, normal A, dry run B and canceled-arrived C give [A, B, C] for
		/// that brokerage and [A] for others.
		/// </summary>
		private void client_GetSchTripsAsSchDayWithStrokesCompleted(object sender, GetSchTripsAsSchDayWithStrokesCompletedEventArgs e)
		{
			FundingSource fundingSource = (FundingSource)this.cboEDIElectronicFundingSource.SelectedItem;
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
			// Built from all employees, inactive ones included, so drivers who are now inactive
			// still resolve. Add throws on a duplicate EmployeeId.
			this._dictEmp = new Dictionary<int, NEmployee>();
			foreach (NEmployee nemployee in this._employeeList)
			{
				this._dictEmp.Add(nemployee.EmployeeId, nemployee);
			}
			foreach (NSchTrip nSchTrip in this._logisticareAPITrips)
			{
				nSchTrip.Customer = ((nSchTrip.PickupEvent.CustomerId == null) ? null : customers[nSchTrip.PickupEvent.CustomerId.Value]);
				// Takes the first vehicle whose Name equals the performed-by name, active or not.
				// With no match, the registration id stays empty and vehicleId stays null.
				Vehicle vehicle = (from x in this._vehicleList
				where x.Name == nSchTrip.PerformedByVehicleName
				select x).FirstOrDefault<Vehicle>();
				string vehicleRegId = string.Empty;
				int? vehicleId = null;
				if (vehicle != null)
				{
					string registrationExpiration;
					MASAPITool.GetRegAndExp(vehicle, out vehicleRegId, out registrationExpiration);
					vehicleId = new int?(vehicle.VehicleId);
				}
				// checkBoxUseArrive picks the source of the perform flags, times and coordinates:
				// checked reads Arrive fields, unchecked reads Perform fields, and missing
				// coordinates become 0.0. PickupArriveTime and DropoffArriveTime always take
				// arrive stamps. Driver fields are empty when DriverEmployeeId is null or 0.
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
				// The new SchTrip gives the charge panel its own trip object to edit and save,
				// separate from the grid row.
				SchTrip trip = new SchTrip(nSchTrip, logisticareAPITrip.Customer);
				SchTripCharge modivCareTripCharge = null;
				modivCareTripCharge = new SchTripCharge
				{
					Trip = trip
				};
				logisticareAPITrip.ModivCareTripCharge = modivCareTripCharge;
				// Pickup strokes are preferred over dropoff strokes. A trip with neither gets an
				// empty string and is not counted in _logisticareTripsWithSignature.
				string signatureStrokes = (!string.IsNullOrEmpty(nSchTrip.PickupEvent.StrokesXAML)) ? nSchTrip.PickupEvent.StrokesXAML : ((!string.IsNullOrEmpty(nSchTrip.DropoffEvent.StrokesXAML)) ? nSchTrip.DropoffEvent.StrokesXAML : string.Empty);
				this._logisticareTripsWithSignature += (string.IsNullOrEmpty(signatureStrokes) ? 0 : 1);
				// The handler is attached before PassengerSignatureStrokes is set, so any
				// PropertyChanged raised by that setter reaches
				// logisticareAPITrip_PropertyChanged.
				logisticareAPITrip.PropertyChanged += new PropertyChangedEventHandler(this.logisticareAPITrip_PropertyChanged);
				logisticareAPITrip.PassengerSignatureStrokes = signatureStrokes;
				this._logisticareImportTrips.Add(logisticareAPITrip);
			}
			// For that brokerage with UseATMSNewApi equal to 2, the response column is shown and
			// the vehicle, driver, will-call and pickup/dropoff time columns become read-only.
			if (fundingSource.Brokerage.ToUpper().Trim() == "LOGISTICARE" && fundingSource.UseATMSNewApi == 2)
			{
				this.dgtResponse.Visibility = Visibility.Visible;
				this.dgtVehicle.IsReadOnly = true;
				this.dgtDriver.IsReadOnly = true;
				this.dgtWillCallTime.IsReadOnly = true;
				this.dataGridLogisticareEDITrips_ColPickupTime.IsReadOnly = true;
				this.dataGridLogisticareEDITrips_ColDropoffTime.IsReadOnly = true;
			}
			// Caps the grid so the charge panel keeps at least its MinWidth beside it. For
			// example, a panel 1200 wide with a MinWidth of 300 limits the grid to 900.
			double actualWidth = this.spModivCareEDITrips.ActualWidth;
			this.dataGridLogisticareEDITrips.MaxWidth = actualWidth - this.bdModivCareChargeControl.MinWidth;
			this.dataGridLogisticareEDITrips.ItemsSource = this._logisticareImportTrips;
			// When any row has strokes, the grid is disabled and the return skips both the cursor
			// reset and UpdateLogisticareSubmissionSummary, so the wait cursor stays on.
			if (this._logisticareTripsWithSignature > 0)
			{
				this.dataGridLogisticareEDITrips.IsEnabled = false;
				return;
			}
			this.Cursor = Cursors.Arrow;
			this.UpdateLogisticareSubmissionSummary();
		}
	}
}
