using CymeVel.AtmsProblemsService;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.ProfileService;
using CymeVel.ReportService;
using CymeVel.RoutingBoardService;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Tools.ExportTools;
using CymeVel.Tools.FuelTools;
using CymeVel.Tools.LogisticareAPITools;
using CymeVel.Tools.MagTekTools;
using CymeVel.Tools.MASAPI;
using CymeVel.Tools.MDSoftTools;
using CymeVel.Tools.ModivCareTools;
using CymeVel.Tools.SpreadSheetTools;
using CymeVel.Tools.TripStatisticsTools;
using CymeVel.Tools.UinTools;
using CymeVel.Tools.UtilTools;
using CymeVel.VehileMaintenanceServiceReference;
using Newtonsoft.Json;
using SVData.ExceptionLogging;
using SVModel;
using System;
using System.Collections.Generic;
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
using CymeVel.Tools.NonEmergencyTripTools;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl : UserControl
    {
        #region Trip Auth
        private void btnExpireAuths_Click(object sender, RoutedEventArgs e)
        {
            DateTime? tmpNullableDate = _tripAutDatePicker.SelectedDate;
            // Expects the grid to be bound to an ObservableCollection of authorizations.
            // SelectedDate must be set, because .Value throws when no date is picked.
            ObservableCollection<TripAuthorization> _activeTripAuths = (ObservableCollection<TripAuthorization>)dgFundingSourceTripAuth.ItemsSource;

            var win = new CymeVel.PopupWindows.TripAuthExpireChildWindow1();
            win.AuthList = _activeTripAuths.ToList();
            win.ExpireDate = tmpNullableDate.Value;
            win.ShowDialog();
        }
        #endregion
        #region Calendar Charges
        private void btnSyncCalendarCharges_Click(object sender, RoutedEventArgs e)
        {
            // A user who cannot edit the Funding Sources link may not copy calendar charges
            // either.
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to sync Calendar Charges.");
                return;
            }

            var win = new UpdateChargePopupWindow();
            win.UIContext = UpdateChargePopupWindow.ChargeChangeContext.CopyFromCalendar;
            win.FundingSource = _lastSelectedFundingSource;

            win.Closed += CopyTripChargesWindow_Closed;
            win.ShowDialog();

        }
        void CopyTripChargesWindow_Closed(object sender, EventArgs e)
        {
            UpdateChargePopupWindow win = (UpdateChargePopupWindow)sender;
            // The copy runs only when the dialog was accepted and the user also confirms the
            // prompt.
            if (win.DialogResult == true)
            {
                if (MessageBox.Show("Copy calendar trip charges to daily trips?", "Confirm Copy", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    var proxy = ((App)App.Current).GetReportServiceClient();
                    this.Cursor = Cursors.Wait;
                    proxy.CopyCalendarTripChargesForDateRangeCompleted += CopyCalendarTripChargesProxy_CopyCalendarTripChargesForDateRangeCompleted;
                    proxy.CopyCalendarTripChargesForDateRangeAsync(
                        ((App)Application.Current).User.SVClientId,
                        win.FundingSource.FundingSourceId,
                        win.FromDate.ToShortDateString(),
                        win.ToDate.ToShortDateString(),
                        ((App)Application.Current).User.Email + " [Admin]");
                }
            }
        }
        void CopyCalendarTripChargesProxy_CopyCalendarTripChargesForDateRangeCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // Shown on any completion, including a failure, since e.Error is not checked. The copy
            // runs as a submitted task rather than finishing here.
            MessageBox.Show("Copy Calendar Trip Charges task has been submitted!");


        }
        #endregion

        #region Electronic EDI
        private void btnGetData_Click(object sender, RoutedEventArgs e)
        {
            if (_ediDatePickerForDate.SelectedDate == null)
            {
                MessageBox.Show("Please select a date.");
                return;
            }
            if (cboEDIElectronicFundingSource.SelectedItem == null)
            {
                MessageBox.Show("Please select a Funding Source");
                return;
            }

            this.Cursor = Cursors.Wait;
            // Vehicles and employees are loaded once and cached. The first load chains vehicles,
            // then employees, then trips. Later loads go straight to trips. New vehicles or
            // drivers therefore do not appear until the control is recreated.
            if (_vehicleList == null)
            {
                GetVehicles();
            }
            else
            {
                GetLogisticareAPITrips();
            }
        }
        void GetVehicles()
        {
            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetVehiclesCompleted += getVehicleProxy_GetVehiclesCompleted;
            proxy.GetVehiclesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        void getVehicleProxy_GetVehiclesCompleted(object sender, GetVehiclesCompletedEventArgs e)
        {
            _vehicleList = e.Result;
            VehicleNameProvider.VehicleNameList = new ObservableCollection<string>();
            // Only active vehicles appear as picker choices. The full list is kept for matching
            // names on trips already performed.
            List<Vehicle> activeList = _vehicleList.Where(x => x.Inactive == false).ToList();
            foreach (Vehicle v in activeList)
            {
                VehicleNameProvider.VehicleNameList.Add(v.Name);
            }
            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetEmployeesQuickCompleted += getEmployeesProxy_GetEmployeesQuickCompleted;
            proxy.GetEmployeesQuickAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        void getEmployeesProxy_GetEmployeesQuickCompleted(object sender, GetEmployeesQuickCompletedEventArgs e)
        {
            _employeeList = e.Result;
            EmployeeNameProvider.EmployeeNameList = new ObservableCollection<string>();
            List<NEmployee> activeList = _employeeList.Where(x => x.Inactive == false).ToList();
            foreach (NEmployee emp in activeList)
            {
                EmployeeNameProvider.EmployeeNameList.Add(emp.NameSummary);
            }
            GetLogisticareAPITrips();
        }

        void GetLogisticareAPITrips()
        {
            FundingSource selFS = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;

            var proxyForAPI = ((App)Application.Current).GetSVServiceClient();
            ObservableCollection<Int32> fsList = new ObservableCollection<Int32>();
            fsList.Add(selFS.FundingSourceId);
            // Both signature counters reset before each load, so counts from the previous day or
            // payer do not carry into the completion check.
            _logisticareSignaturesUpdated = 0;
            _logisticareTripsWithSignature = 0;
            proxyForAPI.GetSchTripsAsSchDayWithStrokesCompleted += client_GetSchTripsAsSchDayWithStrokesCompleted;

            proxyForAPI.GetSchTripsAsSchDayWithStrokesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _ediDatePickerForDate.SelectedDate.Value.ToShortDateString(), _ediDatePickerForDate.SelectedDate.Value.ToShortDateString(),
                  fsList, new ObservableCollection<Int32>(), new ObservableCollection<Int32>(), new ObservableCollection<Int32>(), new ObservableCollection<string>(), 0, Guid.Empty);

        }

        void client_GetSchTripsAsSchDayWithStrokesCompleted(object sender, GetSchTripsAsSchDayWithStrokesCompletedEventArgs e)
        {
            FundingSource selFS = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;

            _logisticareImportTrips = new ObservableCollection<LogisticareAPITrip>();
            Dictionary<Int32, Customer> dictCust;
            ((App)Application.Current).BuildCustomerDictionary(e.Result.CustomerList, out dictCust);
            // Canceled trips, dry runs and trips with no run name are left out of the review grid
            // altogether.
            _logisticareAPITrips = e.Result.NSchTripList.Where(x => x.IsCanceled == false && x.IsDryRun == false && !string.IsNullOrEmpty(x.RunName)).ToList();
            _dictEmp = new Dictionary<int, NEmployee>();

            // Add throws on a duplicate EmployeeId. Driver lookups below throw when a trip names a
            // driver id that is not in the cached employee list.
            foreach (NEmployee Employee in _employeeList)
            {
                _dictEmp.Add(Employee.EmployeeId, Employee);
            }

            foreach (NSchTrip schTrip in _logisticareAPITrips)
            {
                // CustomerId must be present in the customer list returned with the trips. An
                // unmatched id throws KeyNotFoundException.
                schTrip.Customer = schTrip.PickupEvent.CustomerId == null ? null : dictCust[schTrip.PickupEvent.CustomerId.Value];
                Vehicle vehicle = _vehicleList.Where(x => x.Name == schTrip.PerformedByVehicleName).FirstOrDefault();

                string regId = string.Empty;
                if (vehicle != null)
                {
                    MASAPITool.GetRegAndExp(vehicle, out regId, out string expireDate);  // also has expire date 
                }
                var item = new LogisticareAPITrip()
                {
                    CustomerName = schTrip.PickupEvent.CustomerId == null ? string.Empty : dictCust[schTrip.PickupEvent.CustomerId.Value].NameSummary,
                    DropoffServiceId = schTrip.DropoffEvent.ServiceId,
                    HasDriver = schTrip.DriverEmployeeId != null && schTrip.DriverEmployeeId.Value != 0 ? true : false,
                    HasDropoffPerform = checkBoxUseArrive.IsChecked == true ? schTrip.DropoffEvent.ArriveDateTime != null ? true : false : schTrip.DropoffEvent.PerformDateTime != null ? true : false,
                    HasPickupPerform = checkBoxUseArrive.IsChecked == true ? schTrip.PickupEvent.ArriveDateTime != null ? true : false : schTrip.PickupEvent.PerformDateTime != null ? true : false,
                    HasVehicle = string.IsNullOrEmpty(schTrip.PerformedByVehicleName) ? false : true,
                    LogisticareJobNumber = schTrip.AuthNo,
                    PickupPerformTime = checkBoxUseArrive.IsChecked == true ? schTrip.PickupEvent.ArriveDateTime : schTrip.PickupEvent.PerformDateTime,
                    PickupServiceId = schTrip.PickupEvent.ServiceId,
                    RunName = schTrip.RunName,
                    TripGUID = schTrip.TripGUID,
                    DropoffPerformTime = checkBoxUseArrive.IsChecked == true ? schTrip.DropoffEvent.ArriveDateTime : schTrip.DropoffEvent.PerformDateTime,
                    WillCallTime = schTrip.WillCallTime,
                    TripCharge = schTrip.TripCharge,
                    Customer = schTrip.PickupEvent.CustomerId == null ? null : dictCust[schTrip.PickupEvent.CustomerId.Value],
                    Distance = schTrip.ImportDistanceDouble,
                    VehicleName = schTrip.PerformedByVehicleName,
                    DriverName = schTrip.DriverEmployeeId == null ? string.Empty : _dictEmp[schTrip.DriverEmployeeId.Value].NameSummary,
                    DriverDLNumber = schTrip.DriverEmployeeId == null ? string.Empty : _dictEmp[schTrip.DriverEmployeeId.Value].DLNumber,
                    VehicleRegId = regId,
                    PickupLat = checkBoxUseArrive.IsChecked == true ? schTrip.PickupEvent.ArriveLat.GetValueOrDefault(0.0) : schTrip.PickupEvent.PerformLat.GetValueOrDefault(0.0),
                    PickupLon = checkBoxUseArrive.IsChecked == true ? schTrip.PickupEvent.ArriveLon.GetValueOrDefault(0.0) : schTrip.PickupEvent.PerformLon.GetValueOrDefault(0.0),
                    DropoffLat = checkBoxUseArrive.IsChecked == true ? schTrip.DropoffEvent.ArriveLat.GetValueOrDefault(0.0) : schTrip.DropoffEvent.PerformLat.GetValueOrDefault(0.0),
                    DropoffLon = checkBoxUseArrive.IsChecked == true ? schTrip.DropoffEvent.ArriveLon.GetValueOrDefault(0.0) : schTrip.DropoffEvent.PerformLon.GetValueOrDefault(0.0),
                };

                var trip = new Model.SchTrip(schTrip, item.Customer);
                Model.SchTripCharge charge = null;
                charge = new Model.SchTripCharge() { Trip = trip };

                item.ModivCareTripCharge = charge;

                var sig = !string.IsNullOrEmpty(schTrip.PickupEvent.StrokesXAML) ? schTrip.PickupEvent.StrokesXAML : !string.IsNullOrEmpty(schTrip.DropoffEvent.StrokesXAML) ? schTrip.DropoffEvent.StrokesXAML : string.Empty;
                // Counts a trip once, whether its strokes came from pickup or dropoff. Pickup
                // strokes win when both are present.
                _logisticareTripsWithSignature += string.IsNullOrEmpty(sig) ? 0 : 1;
                // The handler is attached before the strokes are assigned. This lets the
                // SignatureImage change raised from that assignment reach the fetch counter.
                // Attaching it afterwards would leave the grid disabled.
                item.PropertyChanged += logisticareAPITrip_PropertyChanged;
                item.PassengerSignatureStrokes = sig;

                _logisticareImportTrips.Add(item);
            }
            // For this brokerage with the new API setting of 2, the response column is shown.
            // Vehicle, driver, will-call and perform-time columns become read-only, so the
            // PropertyChanged update paths are not reached from the grid.
            if ((selFS.Brokerage.ToUpper().Trim() == "LOGISTICARE") && selFS.UseATMSNewApi == 2)
            {
                dgtResponse.Visibility = Visibility.Visible;
                dgtVehicle.IsReadOnly = true;
                dgtDriver.IsReadOnly = true;
                dgtWillCallTime.IsReadOnly = true;
                dataGridLogisticareEDITrips_ColPickupTime.IsReadOnly = true;
                dataGridLogisticareEDITrips_ColDropoffTime.IsReadOnly = true;
            }
            var newWidth = spModivCareEDITrips.ActualWidth;
            // Leaves room beside the grid for the charge panel's minimum width.
            dataGridLogisticareEDITrips.MaxWidth = newWidth - bdModivCareChargeControl.MinWidth;
            dataGridLogisticareEDITrips.ItemsSource = _logisticareImportTrips;
            // When any trip carries strokes, the grid stays disabled and the wait cursor stays on.
            // The SignatureImage branch of logisticareAPITrip_PropertyChanged restores them once
            // every signature has reported in. With no signatures, the summary is built right
            // away.
            if (_logisticareTripsWithSignature > 0)
            {
                dataGridLogisticareEDITrips.IsEnabled = false;
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                UpdateLogisticareSubmissionSummary();
            }

        }

        void logisticareAPITrip_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var proxyForAPI = ((App)Application.Current).GetSVServiceClient();
            LogisticareAPITrip myTrip = (LogisticareAPITrip)sender;
            switch (e.PropertyName)
            {
                case "PickupPerformTime":
                    if (myTrip.PickupPerformTime == null) return;
                    DateTime dt = _ediDatePickerForDate.SelectedDate.Value;
                    // Only the time of day comes from the edited cell. The date comes from the
                    // picker. For example, an edited 14:05:30 on a picked date of 3 March becomes
                    // 3 March 14:05:30, before the offset and UTC conversion. Only the short time
                    // string is sent, so the date part is dropped.
                    DateTime pt = new DateTime(dt.Year, dt.Month, dt.Day, myTrip.PickupPerformTime.Value.Hour, myTrip.PickupPerformTime.Value.Minute, myTrip.PickupPerformTime.Value.Second);
                    proxyForAPI.UpdateEventFieldArrivePerformAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.PickupServiceId,
                        checkBoxUseArrive.IsChecked == true ? NSchEvent.Field.ArriveDateTime : NSchEvent.Field.PerformDateTime, pt.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)Application.Current).User.Email);
                    UpdateLogisticareSubmissionSummary();
                    break;
                case "VehicleName":
                    // Vehicle and driver edits are sent only when the typed name matches an active
                    // record. Any other name is ignored silently, so the server is not updated.
                    Vehicle veh = _vehicleList.Where(x => x.Inactive == false && x.Name == myTrip.VehicleName).FirstOrDefault();
                    if (veh == null) return;
                    // Vehicle and driver are written to the dropoff event. Time fields go to the
                    // pickup or dropoff event that matches the edited column.
                    proxyForAPI.UpdateEventField1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.DropoffServiceId,
                    NSchEvent.Field.PerformedByVehicleId, veh.VehicleId.ToString(), ((App)Application.Current).User.Email + " [Billing]");
                    UpdateLogisticareSubmissionSummary();
                    break;
                case "DriverName":
                    NEmployee emp = _employeeList.Where(x => x.Inactive == false && x.NameSummary == myTrip.DriverName).FirstOrDefault();
                    if (emp == null) return;
                    proxyForAPI.UpdateEventField1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.DropoffServiceId,
                        NSchEvent.Field.DriverId, emp.EmployeeId.ToString(), ((App)Application.Current).User.Email + " [Billing]");
                    UpdateLogisticareSubmissionSummary();
                    break;
                case "WillCallTime":
                    if (myTrip.WillCallTime == null) return;
                    // Same date-plus-time rebuild as the pickup time. This branch skips the
                    // submission summary refresh.
                    DateTime wc = _ediDatePickerForDate.SelectedDate.Value;
                    DateTime wcp = new DateTime(wc.Year, wc.Month, wc.Day, myTrip.WillCallTime.Value.Hour, myTrip.WillCallTime.Value.Minute, myTrip.WillCallTime.Value.Second);
                    proxyForAPI.UpdateEventFieldArrivePerformAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.PickupServiceId,
                        NSchEvent.Field.WillCallTime, wcp.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)Application.Current).User.Email);
                    break;
                case "DropoffPerformTime":
                    if (myTrip.DropoffPerformTime == null) return;
                    // Same date-plus-time rebuild, sent against the dropoff service rather than
                    // the pickup one.
                    DateTime ddt = _ediDatePickerForDate.SelectedDate.Value;
                    DateTime dpt = new DateTime(ddt.Year, ddt.Month, ddt.Day, myTrip.DropoffPerformTime.Value.Hour, myTrip.DropoffPerformTime.Value.Minute, myTrip.DropoffPerformTime.Value.Second);
                    proxyForAPI.UpdateEventFieldArrivePerformAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.DropoffServiceId,
                        checkBoxUseArrive.IsChecked == true ? NSchEvent.Field.ArriveDateTime : NSchEvent.Field.PerformDateTime, dpt.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)Application.Current).User.Email);
                    UpdateLogisticareSubmissionSummary();
                    break;
                case "SignatureImage":
                    _logisticareSignaturesUpdated += 1;
                    // Runs every time a SignatureImage change arrives, and pushes the progress
                    // text back onto the UI thread. Neither the counter nor the text depends on
                    // which trip raised the change.
                    this.Dispatcher.BeginInvoke(new Action(UpdateSigReadStatus));
                    // Counts up to the total fixed while the trips loaded. The cursor and summary
                    // reset only when the two are exactly equal. If fewer signature changes arrive
                    // than trips with strokes, the grid stays disabled and the wait cursor stays
                    // on.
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

        void UpdateSigReadStatus()
        {
            textBlockGetTripsSummary.Text = _logisticareSignaturesUpdated.ToString() + " of " + _logisticareTripsWithSignature.ToString() + " signatures fetched.";
        }
        #endregion
    }
}
