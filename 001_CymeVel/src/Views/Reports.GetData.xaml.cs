/*
 * Handles the Reports page's Get Data button by reading the header of the selected main tab and
 * starting the data load for that tab, and holds the callbacks that finish those loads. Each tab
 * checks its own inputs first, such as dates through DateCheck, exactly one funding source, one
 * employee or vehicle, or at least one run, and returns after a message box when a check fails, so
 * no service call is made. Most loads are asynchronous: a service client's Completed event is
 * wired to a handler here, the cursor is set to Wait, and the handler later binds the result to
 * that tab's grid. The trip-authorization check runs as a loop: the authorization list is consumed
 * from its head in batches of up to ten, and each completion removes what it processed and
 * requests the next batch until the list is empty. Long loads share one progress bar and overlay,
 * which whichever load starts it resets and which is faded out when that load finishes.
 */
namespace CymeVel.Views {
    using CymeVel;
    using CymeVel.User_Controls;
    using CymeVel.Utils;
    using System;
    using SVModel;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Controls;
    using System.Linq;
    
    
    /// <summary>
    /// Reports
    /// </summary>
    public partial class Reports : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        #region Methods
        
        /// <summary>
        /// Dispatches on the upper-cased header text of the selected tab, so a header must match a
        /// case label apart from letter case; a tab with any other header, or no selected tab at
        /// all, does nothing beyond saving the checkbox settings.
        /// </summary>
        private void btnGetData_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Controls.TabItem selTabItem = ((System.Windows.Controls.TabItem)(this.tabControlMain.SelectedItem));
            // The checkbox settings are saved before any validation, so they are kept even when a
            // later check rejects the request.
            SaveCheckboxLocalSettings();
            if ((selTabItem != null)) {
                // Upper-casing lets "Trip Sheet" and "TRIP SHEET" reach the same case label.
                string tabHeader = selTabItem.Header.ToString().ToUpper();
                switch (tabHeader) {
                    // The runs, trip sheet and drivers tabs all share the same trips load.
                    case "RUNS":
                    case "TRIP SHEET":
                    case "DRIVERS":
                        if (!DateCheck()) return;
                        this.BeginGetTripsWithStrokes();
                        break;
                    case "LOGIN HISTORY":
                        if (!DateCheck()) return;
                        // Login history reuses the change-log button's handler and passes it the
                        // same sender and event args.
                        this.btnGetDataChangeLog_Click(sender, e);
                        break;
                    case "BILLING":
                        if (!DateCheck()) return;
                        try {
                            // IsChecked is a nullable bool; the HasValue test treats an
                            // indeterminate radio as unchecked, so that case takes the
                            // funding-source path.
                            if ((this.radioTrips.IsChecked.HasValue && this.radioTrips.IsChecked.Value)) {
                                this.BeginGetTripsWithStrokes();
                            }
                            else {
                                System.Collections.ObjectModel.ObservableCollection<int> fundingSources = this.GetSelectedFundingSources();
                                // An empty selection stops here, before the first element of the
                                // collection is read below.
                                if ((System.Linq.Enumerable.Count(fundingSources) == 0)) {
                                    System.Windows.MessageBox.Show("A funding source must be selected");
                                    return;
                                }
                                // More than one source goes ahead only after the user presses OK
                                // on the warning; Cancel ends the click with nothing loaded.
                                if (((System.Linq.Enumerable.Count(fundingSources) > 1) 
                                            && (System.Windows.MessageBoxResult.Cancel == System.Windows.MessageBox.Show("WARNING! More than one Funding Source has been selected. Charge Amounts will NOT be correct. However, Mileage and Hour values will be valid.", "Report Warning", System.Windows.MessageBoxButton.OKCancel)))) {
                                    return;
                                }
                                // Only the element at index 0 is used, so with ids 4 and 9
                                // selected in that order the billing load runs for 4 alone, which
                                // matches the warning about charge amounts.
                                this.FundingSourceId = fundingSources[0];
                                // FundingSourceId is assigned first, so it already holds the
                                // chosen id when the billing load starts.
                                this.BeginGetRunBillingData();
                            }
                        }
                        catch (System.Exception exception) {
                            // Any exception in the billing branch, including one thrown while
                            // starting either load, is shown as its message instead of leaving the
                            // click handler.
                            System.Windows.MessageBox.Show(exception.Message);
                        }
                        break;
                    case "GPS":
                        // GPS and smartphone messages check only the start date picker and skip
                        // DateCheck, so an empty To date does not block them.
                        if ((this.datePickerTripSheet.SelectedDate == null)) {
                            System.Windows.MessageBox.Show("A date is required.");
                            return;
                        }
                        // Each row in the combo boxes' ItemsSource lists carries its own Selected
                        // flag, so several rows can be flagged at once; counting the flags decides
                        // the single target that is sent.
                        System.Collections.Generic.List<CymeVel.Model.EmployeeSelect> selEmployees = ((System.Collections.Generic.List<CymeVel.Model.EmployeeSelect>)(this.cboEmployee.ItemsSource));
                        System.Collections.Generic.List<CymeVel.Model.VehicleSelect> selVehicles = ((System.Collections.Generic.List<CymeVel.Model.VehicleSelect>)(this.cboVehicle.ItemsSource));
                        int numVehicles = System.Linq.Enumerable.Count(
                            System.Linq.Enumerable.Where(selVehicles, x => x.Selected));
                        int numEmployee = System.Linq.Enumerable.Count(System.Linq.Enumerable.Where(selEmployees, 
                                        (CymeVel.Model.EmployeeSelect x) => x.Selected));
                        NEmployee selEmp = null;
                        SVModel.Vehicle selVehicle = null;
                        // Worked cases: 0 vehicles and 0 employees is an error; 1 employee with 2
                        // vehicles asks for confirmation and then uses the first flagged vehicle;
                        // 2 employees with 0 vehicles is an error; 1 employee alone uses that
                        // employee.
                        if (((numVehicles == 0) 
                                    && (numEmployee == 0))) {
                            System.Windows.MessageBox.Show("Either a Vehicle or an Employee must be selected.");
                            return;
                        }
                        if (((numEmployee > 0) 
                                    && (numVehicles > 0))) {
                            if ((System.Windows.MessageBox.Show("Both a Vehicle and an Employee are selected. The selected Vehicle will be used. Continue?", string.Empty, System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.Cancel)) {
                                return;
                            }
                            // Only the employee combo's SelectedItem is cleared; the Selected
                            // flags in its list stay as they are.
                            this.cboEmployee.SelectedItem = null;
                            selVehicle = System.Linq.Enumerable.First(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(selVehicles, (CymeVel.Model.VehicleSelect x) => x.Selected), 
                                            x => x.Vehicle));
                        }
                        else {
                            // At this point one of the two counts is zero, so a count above one on
                            // the other side is the only error left.
                            if (((numEmployee > 1) 
                                        || (numVehicles > 1))) {
                                System.Windows.MessageBox.Show("Only one selection allowed. Either one employee or one vehicle.");
                                return;
                            }
                            if ((numEmployee == 1)) {
                                selEmp = System.Linq.Enumerable.First(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(selEmployees, (CymeVel.Model.EmployeeSelect x) => x.Selected), 
                                                x => x.Employee));
                            }
                            else {
                                // This branch is reached only with numEmployee at 0 and
                                // numVehicles at 1.
                                selVehicle = System.Linq.Enumerable.First(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(selVehicles, (CymeVel.Model.VehicleSelect x) => x.Selected), 
                                                x => x.Vehicle));
                            }
                        }
                        CymeVel.SVServiceReference.Service1Client svClient = ((App)(System.Windows.Application.Current)).GetSVServiceClient();
                        // The id that is not used stays 0, so the call carries one chosen id and
                        // one zero.
                        int SelEmpId = 0;
                        int selVehicleId = 0;
                        if ((selVehicle != null)) {
                            selVehicleId = selVehicle.VehicleId;
                        }
                        else {
                            if ((selEmp != null)) {
                                SelEmpId = selEmp.EmployeeId;
                            }
                        }
                        svClient.GetGPSCompleted += new System.EventHandler<CymeVel.SVServiceReference.GetGPSCompletedEventArgs>(this.getGPSProxy_GetGPSCompleted);
                        // The start date is passed as both the from and the to argument, so the
                        // request covers one day; ToShortDateString formats the date in the
                        // current culture.
                        svClient.GetGPSAsync(((App)(System.Windows.Application.Current)).WCFToken, ((App)(System.Windows.Application.Current)).User.SVClientId, selVehicleId, SelEmpId, this.datePickerTripSheet.SelectedDate.Value.ToShortDateString(), this.datePickerTripSheet.SelectedDate.Value.ToShortDateString());
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        break;
                    case "SMARTPHONE MESSAGES":
                        if ((this.datePickerTripSheet.SelectedDate == null)) {
                            System.Windows.MessageBox.Show("A date is required.");
                            return;
                        }
                        // A new collection replaces any messages from an earlier load before the
                        // new request begins.
                        _mdcDispatchMessages = new System.Collections.ObjectModel.ObservableCollection<SVModel.MDCDispatchMessageExt>();
                        System.Collections.Generic.List<CymeVel.Model.TemplateRunSelect> selRuns = ((System.Collections.Generic.List<CymeVel.Model.TemplateRunSelect>)(this.cboRun.ItemsSource));
                        // The ids are kept in a field, not a local, so the selected run templates
                        // remain available after this handler returns.
                        _selectedRunTemplateIdList = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(selRuns, (CymeVel.Model.TemplateRunSelect x) => x.Selected), 
                                        (CymeVel.Model.TemplateRunSelect x) => x.Run.WorkTemplateId));
                        if ((_selectedRunTemplateIdList.Count == 0)) {
                            System.Windows.MessageBox.Show("At least one run must be selected.");
                            return;
                        }
                        CymeVel.ReportService.ReportingServiceClient reportClient = ((App)(System.Windows.Application.Current)).GetReportServiceClient();
                        // prevent multiple open async gets from clogging things up when lots of runs selected
                        if ((_selectedRunTemplateIdList.Count > 3)) {
                            // The bar counts runs: with 5 runs selected its range is 0 to 5, and
                            // with 3 or fewer the overlay is not shown.
                            this.progressBar2.Value = 0;
                            this.progressBar2.Minimum = 0;
                            this.progressBar2.Maximum = System.Linq.Enumerable.Count(_selectedRunTemplateIdList);
                            this.gridProgress.Visibility = System.Windows.Visibility.Visible;
                            // Opacity starts at 0 so the fade-in storyboard animates the overlay
                            // up from invisible.
                            this.gridProgress.Opacity = 0;
                            this.StoryboardProgressFadeIn.Begin();
                        }
                        // The tab control is disabled so the user cannot switch tabs while the
                        // messages are fetched.
                        this.tabControlMain.IsEnabled = false;
                        reportClient.GetDispatchMessagesCompleted += new System.EventHandler<CymeVel.ReportService.GetDispatchMessagesCompletedEventArgs>(this.getSmartphoneMessagesProxy_GetDispatchMessagesCompleted);
                        // This call requests only the first selected run template id.
                        reportClient.GetDispatchMessagesAsync(((App)(System.Windows.Application.Current)).User.SVClientId, _selectedRunTemplateIdList[0], this.datePickerTripSheet.SelectedDate.Value.ToShortDateString());
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        break;
                    case "TRIP AUTHORIZATIONS":
                        System.Collections.Generic.List<CymeVel.Model.FundingSourceSelect> selFundingSources = 
                                ((System.Collections.Generic.List<CymeVel.Model.FundingSourceSelect>)(this.cboFundingSource.ItemsSource));
                        // Exactly one flagged funding source is required; zero and several both
                        // show the same message.
                        if ((System.Linq.Enumerable.Count(System.Linq.Enumerable.Where(selFundingSources, (CymeVel.Model.FundingSourceSelect x) => x.Selected)) == 1)) {
                            this._selFundingSource = System.Linq.Enumerable.First(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(selFundingSources, 
                                                (CymeVel.Model.FundingSourceSelect x) => x.Selected), 
                                                x => x.FundingSource));
                        }
                        else {
                            System.Windows.MessageBox.Show("One Funding Source must be selected.");
                            return;
                        }
                        // The report list is replaced with an empty one before the service call
                        // because the completion chain appends to it.
                        this._tripAuthReportItemList = new System.Collections.Generic.List<SVModel.TripAuthReportItem>();
                        CymeVel.SVServiceReference.Service1Client svClientAuth = ((App)(System.Windows.Application.Current)).GetSVServiceClient();
                        svClientAuth.GetTripAuthorizationsCompleted += new System.EventHandler<CymeVel.SVServiceReference.GetTripAuthorizationsCompletedEventArgs>(this.getAuthProxy_GetTripAuthorizationsCompleted);
                        // Authorizations are requested for the chosen funding source as of today's
                        // date, with null as the third argument.
                        svClientAuth.GetTripAuthorizationsAsync(((App)(System.Windows.Application.Current)).WCFToken, ((App)(System.Windows.Application.Current)).User.SVClientId, null, this._selFundingSource.FundingSourceId, System.DateTime.Today.Date);
                        // getAuthProxy_GetTripAuthorizationsCompleted turns the tab control back
                        // on when it gets an error or an empty result.
                        this.tabControlMain.IsEnabled = false;
                        if ((this._tripAuthList != null)) {
                            this._tripAuthList.Clear();
                        }
                        if ((this._tripAuthReportItemList != null)) {
                            this._tripAuthReportItemList.Clear();
                        }
                        // Both grids are unbound so an earlier result is not shown while the new
                        // one loads.
                        this._dataGridAuthTrips.ItemsSource = null;
                        this._dataGridTripAuth.ItemsSource = null;
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        break;
                    case "OPERATIONAL":
                        if (!DateCheck()) return;
                        // When the To date falls on or before _culledDate a notice is shown, but
                        // the load still goes ahead; DateCheck has already passed, so
                        // SelectedDate.Value is read without a null test.
                        if (datePickerTripSheetTo.SelectedDate.Value.Date <= _culledDate.Date)
                        {
                            DisplayCulledMessage();
                        }
                        // The Scheduling Details sub-tab is built from the trips; only On Time
                        // Performance goes to the OTP control.
                        if (!((System.Windows.Controls.TabItem)this.tcOperational.SelectedItem).Header.ToString().Equals("On Time Performance", System.StringComparison.InvariantCultureIgnoreCase)) {
                            try {
                                this.BeginGetTripsWithStrokes();
                            }
                            catch (System.Exception ex) {
                                System.Windows.MessageBox.Show(ex.Message);
                            }
                            break;
                        }
                        int customerId;
                        // The customer lookup's DataContext holds the chosen customer; null means
                        // no customer filter and is sent as id 0.
                        Customer selCustomer = (Customer)custLookupControl.DataContext;

                        if(selCustomer == null)
                        {
                            customerId = 0;
                        }
                        else
                        {
                            customerId = selCustomer.CustomerId;
                        }
                        
                        // The OTP control is taken as the first child of _gridOTPControl, and the
                        // cast expects nothing else to sit ahead of it.
                        OPTReportControl1 OPTReportUserControl = (OPTReportControl1)_gridOTPControl.Children[0];

                        // The OTP control loads its own data from the page's current selections;
                        // this handler sets no cursor or progress for that load.
                        OPTReportUserControl.GetData(datePickerTripSheet.SelectedDate.Value,
                                                    datePickerTripSheetTo.SelectedDate.Value,
                                                    GetSelectedFundingSources(),
                                                    GetSelectedRuns(),
                                                    GetSelectedDrivers(),
                                                    GetSelectedVehicles(),
                                                    customerId,
                                                    _dictEmp,
                                                    GetSelectedSpaceTypes());
                        break;
                    case "VEHICLE LOGIN":
                        if (!DateCheck()) return;
                        CymeVel.ReportService.ReportingServiceClient reportClient1 = ((App)(System.Windows.Application.Current)).GetReportServiceClient();
                        reportClient1.GetVehicleLoginCountsCompleted += new System.EventHandler<CymeVel.ReportService.GetVehicleLoginCountsCompletedEventArgs>(this.getVehicLoginsProxy_GetVehicleLoginCountsCompleted);
                        // The third argument is the negation of the by-run radio: true when it is
                        // unchecked or indeterminate, false when counts are grouped by run.
                        reportClient1.GetVehicleLoginCountsAsync(((App)(System.Windows.Application.Current)).WCFToken, ((App)(System.Windows.Application.Current)).User.SVClientId, (this.radioDLByRun.IsChecked.HasValue ? !this.radioDLByRun.IsChecked.Value : true), this.datePickerTripSheet.SelectedDate.Value.ToShortDateString(), this.datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
                        break;
                    case "UNPERFORMED RUNS":
                        if (!DateCheck()) return;
                        this.BeginGetUnperformedRuns();
                        break;
                    case "TIME KEEPING":
                        if (!DateCheck()) return;
                        // The time sheets of the selected employees; the advanced report is on the
                        // page's link.
                        _timeKeepngPrintUtil = new CymeVel.Utils.TimeKeepingPrintUtil();
                        _timeKeepngPrintUtil.OnDataLoaded += new CymeVel.Utils.TimeKeepingPrintUtil.DataLoaded(this.timeKeepngPrintUtil_OnDataLoaded);
                        _timeKeepngPrintUtil.GenerateReport(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, this.GetSelectedDrivers());
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        break;
                    case "REVENUE":
                        if (!DateCheck()) return;
                        if (datePickerTripSheetTo.SelectedDate.Value.Date <= _culledDate.Date)
                        {
                            DisplayCulledMessage();
                        }
                        // The tab control is hidden during the revenue load;
                        // revReportUtil_OnDataLoaded and RevReportUtil_OnUpdateDistanceEnd both
                        // make it visible again.
                        this.tabControlMain.Visibility = System.Windows.Visibility.Hidden;

                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        // initialize progress bar
                        this.progressBar2.Minimum = 0;
                        // The range counts days inclusively: a To date two days after the From
                        // date gives 2 + 1 = 3 steps, and each revReportUtil_OnLoadStatusdChanged
                        // call adds one.
                        this.progressBar2.Maximum = (datePickerTripSheetTo.SelectedDate.Value - 
                                                    datePickerTripSheet.SelectedDate.Value).Days + 1;
                        this.progressBar2.Value = 0;
                        this.gridProgress.Visibility = System.Windows.Visibility.Visible;
                        this.gridProgress.Opacity = 0;
                        this.StoryboardProgressFadeIn.Begin();
                        // Scheduled days left from an earlier load are cleared from the utility
                        // before the new report starts.
                        _ucRevControl.RevReportUtil.ClearSchDays();

                        // Each handler is removed before it is added because RevReportUtil belongs
                        // to _ucRevControl and outlives this click; removing a delegate that is
                        // not attached does nothing, so after any number of clicks each handler is
                        // attached once.
                        _ucRevControl.RevReportUtil.OnDataLoaded -= new RevenueReportUtil.DataLoaded(this.revReportUtil_OnDataLoaded);
                        _ucRevControl.RevReportUtil.OnLoadStatusdChanged -= new RevenueReportUtil.DataLoaded(this.revReportUtil_OnLoadStatusdChanged);
                        _ucRevControl.RevReportUtil.OnUpdateDistanceStart -= new RevenueReportUtil.UpdateDistanceStart(this.RevReportUtil_OnUpdateDistanceStart);
                        _ucRevControl.RevReportUtil.OnUpdateDistanceEnd -= new RevenueReportUtil.UpdateDistanceEnd(this.RevReportUtil_OnUpdateDistanceEnd);
                        _ucRevControl.RevReportUtil.OnUpdateDistanceStatus -= new RevenueReportUtil.UpdateDistanceStatus(this.RevReportUtil_OnUpdateDistanceStatus);
                        _ucRevControl.RevReportUtil.OnDataLoaded += new RevenueReportUtil.DataLoaded(this.revReportUtil_OnDataLoaded);
                        _ucRevControl.RevReportUtil.OnLoadStatusdChanged += new RevenueReportUtil.DataLoaded(this.revReportUtil_OnLoadStatusdChanged);
                        _ucRevControl.RevReportUtil.OnUpdateDistanceStart += new RevenueReportUtil.UpdateDistanceStart(this.RevReportUtil_OnUpdateDistanceStart);
                        _ucRevControl.RevReportUtil.OnUpdateDistanceEnd += new RevenueReportUtil.UpdateDistanceEnd(this.RevReportUtil_OnUpdateDistanceEnd);
                        _ucRevControl.RevReportUtil.OnUpdateDistanceStatus += new RevenueReportUtil.UpdateDistanceStatus(this.RevReportUtil_OnUpdateDistanceStatus);
                        // The vehicle group filter is built from the page's selection and passed
                        // as a predicate over runs.
                        Func<SVModel.NRun, bool> vehicleGroupExpr = this.GetVehicleGroupExpression();

                        // All employees and all funding sources are passed, not only the selected
                        // ones, each copied to a list with ToList.
                        _ucRevControl.RevReportUtil.GenerateReport(this.datePickerTripSheet.SelectedDate.Value, 
                            this.datePickerTripSheetTo.SelectedDate.Value,
                             _allEmployees.ToList(),
                             _allFundingSources.ToList(), 
                            vehicleGroupExpr);
                        break;
                }
            }
        }
        
        #region progress bar 
        /// <summary>
        /// During the distance phase each status event moves the bar up by one within the range
        /// that RevReportUtil_OnUpdateDistanceStart set, and queues the utility's status string for
        /// the progress text block on the dispatcher.
        /// </summary>
        void RevReportUtil_OnUpdateDistanceStatus(object sender)
        {
            progressBar2.Value++;
            RevenueReportUtil revReportUtil = (RevenueReportUtil)sender;
            this.Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus, revReportUtil.UpdateDistanceStatusString);
        }

        /// <summary>
        /// Ends the distance phase with the same steps as revReportUtil_OnDataLoaded: the tab
        /// control is shown again, the overlay fades out and the revenue control is told the
        /// multi-day data is ready.
        /// </summary>
        void RevReportUtil_OnUpdateDistanceEnd(object sender)
        {
            this.tabControlMain.Visibility = System.Windows.Visibility.Visible;
            this.FadeOutProgress();

            _ucRevControl.MultiDayDataLoaded();

        }

        /// <summary>
        /// Resets and shows the overlay again for the distance phase, reusing the bar from the
        /// day-by-day phase with a range equal to the utility's total runs; for example 40 runs
        /// gives 0 to 40.
        /// </summary>
        void RevReportUtil_OnUpdateDistanceStart(object sender)
        {
            RevenueReportUtil revReportUtil = (RevenueReportUtil)sender;
            this.Cursor = System.Windows.Input.Cursors.Wait;
            this.tabControlMain.Visibility = System.Windows.Visibility.Hidden;
            this.progressBar2.Value = 0;
            this.progressBar2.Minimum = 0;
            this.progressBar2.Maximum = revReportUtil.GetTotalRuns();
            this.gridProgress.Visibility = System.Windows.Visibility.Visible;
            this.gridProgress.Opacity = 0;
            this.StoryboardProgressFadeIn.Begin();

        }

        /// <summary>
        /// Advances the bar one step per load status change and queues the utility's LoadStatus
        /// text for display on the dispatcher.
        /// </summary>
        void revReportUtil_OnLoadStatusdChanged(object sender)
        {
            RevenueReportUtil revReportUtil = (RevenueReportUtil)sender;
            progressBar2.Value++;
            this.Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus, revReportUtil.LoadStatus);
        }

        /// <summary>
        /// Finishes a revenue load: the hidden tab control returns, the overlay fades out, and the
        /// revenue control is told the multi-day data is ready.
        /// </summary>
        void revReportUtil_OnDataLoaded(object sender)
        {
            this.tabControlMain.Visibility = System.Windows.Visibility.Visible;


            this.FadeOutProgress();
            _ucRevControl.MultiDayDataLoaded();

        }

        /// <summary>
        /// Restores the arrow cursor, binds the employee time list through a ListCollectionView,
        /// then has the utility fill the scroll panel with the report elements.
        /// </summary>
        void timeKeepngPrintUtil_OnDataLoaded(object sender)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            CymeVel.Utils.TimeKeepingPrintUtil printUtil = (CymeVel.Utils.TimeKeepingPrintUtil)sender;
            dataGridTimeKeeping.ItemsSource = new System.Windows.Data.ListCollectionView(printUtil.EmployeeTimeList);
            printUtil.PopulateStackPanelWithReports(_stackPanelScrollTimeKeeping);
        }


        #endregion

        private void getVehicLoginsProxy_GetVehicleLoginCountsCompleted(object sender, CymeVel.ReportService.GetVehicleLoginCountsCompletedEventArgs e) {
            // An empty result with a To date on or before _culledDate shows the culled notice; the
            // empty result is still bound below.
            if ((e.Result.Count == 0))
            {
                if (datePickerTripSheetTo.SelectedDate.Value.Date <= _culledDate.Date)
                {
                    DisplayCulledMessage();
                }
            }
            // Headers follow the radio as it stands when the result arrives: by run, the second
            // column reads "Run" and the detail grid's fourth column reads "Vehicle"; otherwise
            // the two are swapped.
            this._dataGridVehicLogin.Columns[1].Header = ((this.radioDLByRun.IsChecked.HasValue && this.radioDLByRun.IsChecked.Value) ? "Run" : "Vehicle");
            this._dataGridVehicLoginDetail.Columns[3].Header = ((this.radioDLByRun.IsChecked.HasValue && this.radioDLByRun.IsChecked.Value) ? "Vehicle" : "Run");
            this._dataGridVehicLogin.ItemsSource = e.Result;
            // For example 7 results grouped by run read "7 distinct runs".
            this._textBlockNumLoginVehic.Text = (e.Result.Count.ToString() + ((this.radioDLByRun.IsChecked.HasValue && this.radioDLByRun.IsChecked.Value) ? " distinct runs" : " distinct vehicles"));
        }
        
        /// <summary>
        /// First step of the authorization check: it receives the authorizations for the funding
        /// source and starts the batch loop over them.
        /// </summary>
        private void getAuthProxy_GetTripAuthorizationsCompleted(object sender, CymeVel.SVServiceReference.GetTripAuthorizationsCompletedEventArgs e) {
            // On a service error the tab control and cursor are restored and the message shown; no
            // batch is started.
            if ((e.Error != null)) {
                this.tabControlMain.IsEnabled = true;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show(e.Error.Message);
                return;
            }
            if ((e.Result.Count > 0)) {
                // For example 23 authorizations set the text to " Checking 23 authorizations" and
                // the bar range to 0 to 23.
                this.textBlockProgressStatus.Text = (" Checking " 
                            + (e.Result.Count + " authorizations"));
                this.gridProgress.Visibility = System.Windows.Visibility.Visible;
                // The overlay is set straight to full opacity while the controls grid is hidden,
                // so the progress is visible at once.
                this.gridProgress.Opacity = 1;
                this.gridControls.Visibility = System.Windows.Visibility.Hidden;
                this.gridControls.Opacity = 0;
                this.progressBar2.Value = 0;
                this.progressBar2.Minimum = 0;
                this.progressBar2.Maximum = e.Result.Count;
                // The result is copied into a list so processed items can be removed from its head
                // as batches complete.
                this._tripAuthList = System.Linq.Enumerable.ToList(e.Result);
                this.StoryboardProgressFadeIn.Begin();
                this.GetNextUnauthItem();
            }
            else {
                this.tabControlMain.IsEnabled = true;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show("No Authorizations for selected Funding Source.");
            }
        }
        
        /// <summary>
        /// Sends the ids of the first ten authorizations, or of all of them if fewer remain; the
        /// items stay in _tripAuthList until the completion handler removes them, since it reads
        /// them by position, so 23 authorizations go out as 10, 10 and 3.
        /// </summary>
        private void GetNextUnauthItem() {
            // could have slow service call to validate one auth if we wait to get all, so get in groups of 10
            CymeVel.ReportService.ReportingServiceClient reportClient = ((App)(System.Windows.Application.Current)).GetReportServiceClient();
            System.Collections.ObjectModel.ObservableCollection<System.Guid> guidList = new System.Collections.ObjectModel.ObservableCollection<System.Guid>();
            for (int i = 0; ((i < 10) 
                        && (i < this._tripAuthList.Count)); i = (i + 1)) {
                guidList.Add(this._tripAuthList[i].AuthId);
            }
            // Each batch's completion goes to the batch handler, which calls this method again
            // while items remain.
            reportClient.GetUnauthorizedTripsForAuthsCompleted += new System.EventHandler<CymeVel.ReportService.GetUnauthorizedTripsForAuthsCompletedEventArgs>(this.getTripAuthReportItemProxy_GetUnauthorizedTripsForAuthsCompleted);
            reportClient.GetUnauthorizedTripsForAuthsAsync(((App)(System.Windows.Application.Current)).User.SVClientId, guidList);
        }
        
        /// <summary>
        /// Pairs the nth result with _tripAuthList[n], so it expects one entry per id sent and in
        /// the same order; only authorizations with at least one trip become report items.
        /// </summary>
        private void getTripAuthReportItemProxy_GetUnauthorizedTripsForAuthsCompleted(object sender, CymeVel.ReportService.GetUnauthorizedTripsForAuthsCompletedEventArgs e) {
            int numDone = 0;
            foreach (SVModel.AuthTripCollection tripsAndExcess in e.Result) {
                SVModel.TripAuthorization selAuth = this._tripAuthList[numDone];
                if ((tripsAndExcess.TripList.Count > 0)) {
                    // The authorization is copied field by field into a new object. Any
                    // CountInterval other than Monthly becomes Total in the copy.
                    this._tripAuthReportItemList.Add(new SVModel.TripAuthReportItem() {
                                ExcessMiles = new System.Nullable<double>(tripsAndExcess.ExcessMiles),
                                TripAuth = new TripAuthorization() {
                                            AuthId = selAuth.AuthId,
                                            AuthNo = selAuth.AuthNo,
                                            CaseManagerName = selAuth.CaseManagerName,
                                            CaseManagerPhone = selAuth.CaseManagerPhone,
                                            ChargedMilesRemaining = selAuth.ChargedMilesRemaining,
                                            Comment = selAuth.Comment,
                                            CountInterval = ((selAuth.CountInterval == TripAuthorization.TripCountInterval.Monthly) ? TripAuthorization.TripCountInterval.Monthly : TripAuthorization.TripCountInterval.Total),
                                            CreBy = selAuth.CreBy,
                                            CreDateTime = selAuth.CreDateTime,
                                            CustomerId = selAuth.CustomerId,
                                            CustomerName = selAuth.CustomerName,
                                            Description = selAuth.Description,
                                            FromDate = selAuth.FromDate,
                                            FundingSourceId = selAuth.FundingSourceId,
                                            FundingSourceName = selAuth.FundingSourceName,
                                            MaxChargedMiles = selAuth.MaxChargedMiles,
                                            NumTrip = selAuth.NumTrip,
                                            ProcedureCode = selAuth.ProcedureCode,
                                            ToDate = selAuth.ToDate,
                                            TripsRemaining = selAuth.TripsRemaining,
                                            FutureMiles = selAuth.FutureMiles,
                                            FutureTrips = selAuth.FutureTrips,
                                            PastPerformedMiles = selAuth.PastPerformedMiles,
                                            PastPerformedTrips = selAuth.PastPerformedTrips,
                                            UnauthorizedTrips = selAuth.UnauthorizedTrips,
                                            UnauthroizedMiles = selAuth.UnauthroizedMiles},
                                TripList = tripsAndExcess.TripList});
                }
                // numDone counts every result, with trips or without, so the progress bar and the
                // removal below cover the whole batch.
                numDone = (numDone + 1);
                progressBar2.Value++;
            }
            // Removes exactly the processed count from the head: of 23 items and a batch of 10, 13
            // remain for the next call.
            int i = 0;
            while ((i < numDone)) {
                this._tripAuthList.RemoveAt(0);
                i = (i + 1);
            }
            // The loop continues while items remain; once the list is empty the collected items
            // are bound to the grid and the overlay fades out.
            if ((this._tripAuthList.Count > 0)) {
                this.GetNextUnauthItem();
            }
            else {
                this._dataGridTripAuth.ItemsSource = this._tripAuthReportItemList;
                this.FadeOutProgress();
            }
        }
        
        /// <summary>
        /// Handles one authorization's result: it pairs the result with the authorization at the
        /// head of the list, takes the excess miles from the event args, removes that one item and
        /// then asks for the next batch.
        /// </summary>
        private void getTripAuthReportItemProxy_GetUnauthorizedTripsForAuthCompleted(object sender, CymeVel.ReportService.GetUnauthorizedTripsForAuthCompletedEventArgs e) {
            progressBar2.Value++;
            if ((e.Result.Count > 0)) {
                // Copies the head authorization with the same field-by-field mapping as the batch
                // handler, and the trips with ToList.
                this._tripAuthReportItemList.Add(new SVModel.TripAuthReportItem() {ExcessMiles = new System.Nullable<double>(e.excessmiles),
                            TripAuth = new TripAuthorization() {AuthId = this._tripAuthList[0].AuthId,
                                        AuthNo = this._tripAuthList[0].AuthNo,
                                        CaseManagerName = this._tripAuthList[0].CaseManagerName,
                                        CaseManagerPhone = this._tripAuthList[0].CaseManagerPhone,
                                        ChargedMilesRemaining = this._tripAuthList[0].ChargedMilesRemaining,
                                        Comment = this._tripAuthList[0].Comment,
                                        CountInterval = ((this._tripAuthList[0].CountInterval == TripAuthorization.TripCountInterval.Monthly) ? TripAuthorization.TripCountInterval.Monthly : TripAuthorization.TripCountInterval.Total),
                                        CreBy = this._tripAuthList[0].CreBy,
                                        CreDateTime = this._tripAuthList[0].CreDateTime,
                                        CustomerId = this._tripAuthList[0].CustomerId,
                                        CustomerName = this._tripAuthList[0].CustomerName,
                                        Description = this._tripAuthList[0].Description,
                                        FromDate = this._tripAuthList[0].FromDate,
                                        FundingSourceId = this._tripAuthList[0].FundingSourceId,
                                        FundingSourceName = this._tripAuthList[0].FundingSourceName,
                                        MaxChargedMiles = this._tripAuthList[0].MaxChargedMiles,
                                        NumTrip = this._tripAuthList[0].NumTrip,
                                        ProcedureCode = this._tripAuthList[0].ProcedureCode,
                                        ToDate = this._tripAuthList[0].ToDate,
                                        TripsRemaining = this._tripAuthList[0].TripsRemaining,
                                        FutureMiles = this._tripAuthList[0].FutureMiles,
                                        FutureTrips = this._tripAuthList[0].FutureTrips,
                                        PastPerformedMiles = this._tripAuthList[0].PastPerformedMiles,
                                        PastPerformedTrips = this._tripAuthList[0].PastPerformedTrips,
                                        UnauthorizedTrips = this._tripAuthList[0].UnauthorizedTrips,
                                        UnauthroizedMiles = this._tripAuthList[0].UnauthroizedMiles},
                            TripList = System.Linq.Enumerable.ToList(e.Result)});
            }
            // The head is removed whether or not the authorization had any trips.
            this._tripAuthList.RemoveAt(0);
            if ((this._tripAuthList.Count > 0)) {
                this.GetNextUnauthItem();
            }
            else {
                // When the list is empty the tab control and cursor are restored and the report
                // list is bound to the grid.
                this.tabControlMain.IsEnabled = true;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                this._dataGridTripAuth.ItemsSource = this._tripAuthReportItemList;
                // The controls grid is made visible at opacity 0 before the fade-out storyboard
                // begins.
                this.gridControls.Opacity = 0;
                this.gridControls.Visibility = System.Windows.Visibility.Visible;
                this.StoryboardProgressFadeOut.Begin();
            }
        }

        #endregion
    }
}
