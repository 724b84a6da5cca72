/*
 * Handles the Reports page's asynchronous service callbacks that load funding sources, runs and
 * employee break minutes, then builds the report for whichever tab is selected. The funding source
 * callbacks fill _allFundingSources with unselected wrappers, refresh the dropdown, and one of
 * them chains a vehicle request. Run results are added to _runList once per report day: before the
 * To date the handler advances _curReportDate and fetches the next day's trips, and on the To date
 * it filters _allTripsGetSchDay and dispatches on the tab header and the log sheet style.
 * progressBar2 and textBlockProgressStatus report progress across these chained calls.
 */
using CymeVel.Model;
using CymeVel.SVServiceReference2;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
    {

        /// <summary>
        /// Non-admin users with a non-empty FundingSourceIds list get only the funding sources
        /// whose ids are in that list; admins, and users whose list is null or empty, get every
        /// returned source. The vehicle request is then started, and its completion handler
        /// continues the loading chain.
        /// </summary>
        private void getFundingSourceProxy_GetFundingSourcesCompleted(object sender, SVServiceReference.GetFundingSourcesCompletedEventArgs e)
        {
            _allFundingSources = new ObservableCollection<FundingSourceSelect>();
            if (!App.Current.IsAdmin && App.Current.User.FundingSourceIds != null && App.Current.User.FundingSourceIds.Count > 0)
            {
                foreach (var item in e.Result.Where(x=> App.Current.User.FundingSourceIds.Contains(x.FundingSourceId)))
                {
                    _allFundingSources.Add(new FundingSourceSelect { FundingSource = item, Selected = false });
                }

            }
            else
            {
                foreach (var item in e.Result)
                {
                    _allFundingSources.Add(new FundingSourceSelect { FundingSource = item, Selected = false });
                }
            }
            SetFundingSourceDropDown();

            progressBar2.Value = 1;
            // BeginInvoke queues the status text change on the page's dispatcher instead of
            // setting it inline.
            this.Dispatcher.BeginInvoke(new Action<TextBlock, String>(ChangeTextBlock), new object[] { textBlockProgressStatus, "Getting vehicles..." });

            var getVehicleProxy = App.Current.GetSVServiceClient();
            getVehicleProxy.GetVehiclesCompleted += new EventHandler<SVServiceReference.GetVehiclesCompletedEventArgs>(getVehicleProxy_GetVehiclesCompleted);
            getVehicleProxy.GetVehiclesAsync(App.Current.WCFToken, App.Current.User.SVClientId);
        }

        /// <summary>
        /// Empties every report panel and grid before a new report is shown. Any exception is
        /// caught and ignored, so a control that fails to clear does not stop the rest of the page
        /// from working.
        /// </summary>
        private void ClearResults()
        {
            try
            {
                _stackPanelScrollTimeKeeping.Children.Clear();
                stackPanelBilling.Children.Clear();
                stackPanelScroll.Children.Clear();
                stackPanelLogisticareScroll.Children.Clear();
                this.dataGridTripSheet.ItemsSource = null;
                this.dataGridTripBilling.ItemsSource = null;
                this.dataGridTripBillingHistory.ItemsSource = null;
                this.textBlockBillingInfo.Text = this.textBlockTripCount.Text = string.Empty;
                if (ucVallenexHeader != null)
                {
                    // The header is shown only for the Standard log sheet style and is collapsed
                    // for every other style.
                    ucVallenexHeader.Visibility = Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.Standard ? Visibility.Visible : Visibility.Collapsed;
                    ucVallenexHeader.DataContext = Model.TripSheetDisplayOptions.LogisticareStandardHeader;
                }
            }
            catch
            {
                ;
            }
        }

        private void custLookupControl_OnCustomerSelected(object sender)
        {
            ClearResults();
        }

        private void client_GetFundingSourcesCompleted(object sender, SVServiceReference.GetFundingSourcesCompletedEventArgs e)
        {
            // A null FundingSourceIds or PayeeIds list counts as empty, as in the other handler.
            // The IsAdmin flag is not consulted. The user's payees are listed after the user's
            // funding sources.
            if ((App.Current.User.FundingSourceIds != null && App.Current.User.FundingSourceIds.Count > 0) || (App.Current.User.PayeeIds != null && App.Current.User.PayeeIds.Count > 0))
            {
                // Matching funding sources come first and matching payees are appended after them,
                // so an id present in both user lists yields the same source twice.
                List<FundingSource> fundingSources = e.Result.Where(
                    f => App.Current.User.FundingSourceIds != null && App.Current.User.FundingSourceIds.Contains(f.FundingSourceId)).ToList();
                fundingSources.AddRange(e.Result.Where(f => App.Current.User.PayeeIds != null && App.Current.User.PayeeIds.Contains(f.FundingSourceId)));
                App.Current.FundingSourceList = CollectionUtils.ToObservableCollection<FundingSource>(fundingSources);
            }
            else
            {
                // No ids are assigned to the user, so the service result is used unfiltered.
                App.Current.FundingSourceList = e.Result;
            }

            SetupFundingSource();
        }

        /// <summary>
        /// Rebuilds the selectable list from App.Current.FundingSourceList, wrapping each source as
        /// unselected, and refreshes the dropdown.
        /// </summary>
        protected void SetupFundingSource()
        {
            _allFundingSources = new ObservableCollection<FundingSourceSelect>();
            ObservableCollection<FundingSource> fundingSources = new ObservableCollection<FundingSource>();
            foreach (var item in App.Current.FundingSourceList)
            {
                _allFundingSources.Add(new FundingSourceSelect { FundingSource= item, Selected = false });
                fundingSources.Add(item);
            }
            SetFundingSourceDropDown();
        }

        private void btnGenReport_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Each signature must match exactly one loaded trip by TripGUID; Single throws if none or
        /// several match. A null BillingMiles is stored as 0. Afterwards runs are requested for the
        /// From–To range, which needs both date pickers to have a value, and the reply goes to
        /// client_GetRunsCompleted.
        /// </summary>
        private void ApplySignatures(List<Signature> sigs)
        {
            foreach (var item in sigs)
            {
                var trip = _allTripsGetSchDay.Where(x => x.TripGUID == item.TripGUID).Single();
                trip.ImportedDistance = item.BillingMiles != null ? (double)item.BillingMiles : 0;
                trip.PickupEvent.SignatureStrokes = item.XAMLStrokes;
            }

            
            var client3 = ((App)Application.Current).GetSVServiceClient();
            client3.GetRunsCompleted += new EventHandler<SVServiceReference.GetRunsCompletedEventArgs>(client_GetRunsCompleted);
            client3.GetRunsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, this.datePickerTripSheet.SelectedDate.Value.ToShortDateString(), this.datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
           
        }

        private void client_GetRunsCompleted(object sender, SVServiceReference.GetRunsCompletedEventArgs e)
        {
            // The bar advances before the error check, so it also moves on a failed call; an error
            // or cancellation only fades the progress out and builds nothing.
            progressBar2.Value += 1;
            if (e.Error != null || e.Cancelled)
            {
                FadeOutProgress();
                return;
            }
            foreach (var item in e.Result)
            {
                _runList.Add(item);
            }
            // The report is built only once _curReportDate reaches the To date. For example, with
            // From on the 1st and To on the 3rd, the replies for the 1st and 2nd take the else
            // branch, and the reply for the 3rd builds the report.
            if (_curReportDate.Date == datePickerTripSheetTo.SelectedDate.Value.Date)
            {
                if (e.Result.Count == 0)
                {
                    // An empty last day on or before _culledDate shows the culled message instead
                    // of an empty report.
                    if (datePickerTripSheetTo.SelectedDate.Value.Date <= _culledDate.Date)
                    {
                        DisplayCulledMessage();
                        FadeOutProgress();
                        return;
                    }
                }
                    

                var tripOtherItems = cboOther.ItemsSource;
                // Collects the Value of each ticked entry in the Other dropdown, or an empty list
                // when the dropdown has no source.
                var selectedTripOthers = tripOtherItems == null ? new List<String>() : ((ObservableCollection<TripOtherSelect>)tripOtherItems).Where(x => x.Selected).Select(x => x.TripOther.Value).ToList();

                if (tripOtherItems != null && ((ObservableCollection<TripOtherSelect>)tripOtherItems).Count > 0)
                {
                    var newTrips = new ObservableCollection<SchTrip>();
                    foreach (var item in _allTripsGetSchDay.Where(x =>
                         {
                             // With nothing ticked every trip is kept; otherwise a trip is kept
                             // when its Other (or Other1, depending on the checked radio) is among
                             // the ticked values. If values are ticked but neither radio is
                             // checked, no trip is kept.
                             if (selectedTripOthers.Count > 0 && ((radioOther.IsChecked == true && selectedTripOthers.Contains(x.Other)) || (radioOther1.IsChecked == true && selectedTripOthers.Contains(x.Other1)))) return true;
                             return selectedTripOthers.Count == 0;
                         }))
                    {
                        newTrips.Add(item);
                    }
                    _allTripsGetSchDay = newTrips;
                }

                // Runs are cut to the user's vehicles first, then trips are kept only if their
                // RunName matches one of the remaining runs, so the trip filter depends on the run
                // filter above it.
                if (!App.Current.IsAdmin && App.Current.User.VehicleIds != null && App.Current.User.VehicleIds.Count > 0)
                {//only display trips from vehicles this user is assigned to driver.................
                    var newRunList = new ObservableCollection<NRun>();
                    foreach (var item in _runList.Where(x => App.Current.User.VehicleIds.Contains(x.VehicleId)))
                    {
                        newRunList.Add(item);
                    }
                    _runList = newRunList;
                    List<string> runNameList = _runList.Select(x => x.RunName).Distinct().ToList();

                    var newTrips = new ObservableCollection<SchTrip>();
                    foreach (var item in _allTripsGetSchDay.Where(x => runNameList.Contains(x.RunName)))
                    {
                        newTrips.Add(item);
                    }
                    _allTripsGetSchDay = newTrips;
                }
                // Applied after the vehicle filter, so a trip must pass both to remain.
                if (!App.Current.IsAdmin && App.Current.User.FundingSourceIds != null && App.Current.User.FundingSourceIds.Count > 0)
                {//only display trips from this funding source...................
                    var newTrips = new ObservableCollection<SchTrip>();
                    foreach (var item in _allTripsGetSchDay.Where(x => App.Current.User.FundingSourceIds.Contains(x.FundingSourceId)))
                    {
                        newTrips.Add(item);
                    }
                    _allTripsGetSchDay = newTrips;
                }
                

                // The tab is recognised by its header text, compared in upper case.
                bool billingTab = ((TabItem)tabControlMain.SelectedItem).Header.ToString().ToUpper().Equals("BILLING");


                if (!billingTab)//billing is handled different................
                {
                    // The Logisticare panel is cleared only when the standard tab is in view,
                    // before one of the style branches below refills it.
                    if (this.UserLookingAtStandardTab()) this.stackPanelLogisticareScroll.Children.Clear();

                    if (this.UserLookingAtStandardTab() && Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == Model.TripSheetDisplayOptions.LogisticareStyle.HICF1500)
                    {

                        // The progress bar is rescaled to the number of customer/date pairs. The
                        // return leaves the method, so the run grid, billing and driver steps
                        // below are skipped and the HICF callbacks carry the work on from here.
                        HICF.HICFDocCollection hicfDocs = new HICF.HICFDocCollection();
                        hicfDocs.OnProcessComplete += HICFDocs_OnProcessComplete;
                        hicfDocs.OnProcessOne += HICFDocs_OnProcessOne;
                        hicfDocs.Initalize(_allTripsGetSchDay.ToList());
                        this.progressBar2.Minimum = 0;
                        this.progressBar2.Maximum = hicfDocs.NumCustomerDatePair;
                        this.progressBar2.Value = 0;
                        this.Dispatcher.BeginInvoke(new Action<TextBlock, String>(ChangeTextBlock), new object[] { textBlockProgressStatus, "Loading " + hicfDocs.NumCustomerDatePair + " consolidated charges..." });
                        hicfDocs.Start();
                        return;
                    }
                    else if (this.UserLookingAtStandardTab() && (Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.FT295 ||
                        Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.FT296))
                    {
                        CreateFTReport();
                    }
                    else if (this.UserLookingAtStandardTab() && Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona)
                    {
                        stackPanelScroll.Children.Clear();
                        CreateEmployeeTrips(true);
                        // CreateEmployeeTrips(true) fills _employeeTriplist, which the print tool
                        // receives together with the filtered trips and _hicfValues before filling
                        // the Logisticare panel.
                        _ahcccsPrintTool = new Utils.AHCCCSPrintUtil(_allTripsGetSchDay.ToList(), _hicfValues.ToList(), _employeeTriplist);
                        _ahcccsPrintTool.FillStackPanel(stackPanelLogisticareScroll);
                    }
                    else if (this.UserLookingAtStandardTab() && Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona2)
                    {
                        stackPanelScroll.Children.Clear();
                        CreateEmployeeTrips(true);
                        _ahcccs2PrintTool = new Utils.AHCCCS2PrintUtil(_allTripsGetSchDay.ToList(), _hicfValues.ToList(), _employeeTriplist);
                        _ahcccs2PrintTool.FillStackPanel(stackPanelLogisticareScroll);
                    }

                    else
                    {
                        CreateEmployeeTrips(false);


                        // When any employee is selected, break minutes are fetched first and the
                        // trip sheet is built in that reply's handler, with a wait cursor shown
                        // meanwhile; otherwise the sheet is built by run straight away.
                        if (_allEmployees.Where(x => x.Selected == true).Count() > 0)
                        {
                            ObservableCollection<int> empIds = new ObservableCollection<int>();
                            foreach (var item in _allEmployees.Where(x => x.Selected == true).Select(x => x.Employee.EmployeeId).ToList())
                            {
                                empIds.Add(item);
                            }

                            var getEmployeeBreaksProxy = App.Current.GetReportServiceClient();
                            getEmployeeBreaksProxy.GetEmployeeBreakMinutesCompleted += getEmployeeBreaksProxy_GetEmployeeBreakMinutesCompleted;
                            getEmployeeBreaksProxy.GetEmployeeBreakMinutesAsync(App.Current.WCFToken, App.Current.User.SVClientId, empIds, datePickerTripSheet.SelectedDate.Value.ToShortDateString(), datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
                            this.Cursor = Cursors.Wait;
                        }
                        else
                        {
                            CreateTripSheetReportByRun();
                        }
                    }
                }
                foreach (var myRun in _runList.Where(x => x.IsCanceled == false))
                {
                    // TotalMiles receives the count of trips whose pickup event belongs to the
                    // run, not a distance; a run with 5 pickups gets 5.
                    myRun.TotalMiles = _allTripsGetSchDay.Where(x => x.PickupEvent.RunId == myRun.RunId).Count();
                }

                // Canceled runs are left out of both the grid and the run count label.
                dataGridActiveRuns.ItemsSource = _runList.Where(x => x.IsCanceled == false);//Just show runs that are good to go
                _textBlockActiveRuns.Text = _runList.Where(x => x.IsCanceled == false).Count() + " Runs";

                if (billingTab)
                {
                   
                    // The billing tab skips the trip sheet branches above and builds only the
                    // billing report here.
                    CreateTripBillingReport();

                }

                if (((TabItem)tabControlMain.SelectedItem).Header.ToString().ToUpper().Equals("DRIVERS"))
                {
                    dgDriverStatSummary.Visibility = Visibility.Collapsed;
                    progressBar2.Minimum = 0;
                    // The bar's maximum is the number of distinct service dates, one step per date
                    // processed by the driver stat tool.
                    progressBar2.Maximum = _allTripsGetSchDay.ToList().Select(x => x.ServiceDate).Distinct().Count();
                    
                    progressBar2.Value = 0;
                    dataGridDriverRunEvents.ItemsSource = null;
                    dataGridDriverRuns.ItemsSource = null;

                    TimeSpan pu_buffer = TimeSpan.FromMinutes(30);
                    TimeSpan do_buffer = TimeSpan.FromMinutes(30);
                    double bufferMinutes;
                    // A buffer that does not parse as a number stays at 30 minutes and its text
                    // box is reset to "30", so the box always shows the value that is used.
                    if (double.TryParse(this.textBoxPickupBuffer.Text, out bufferMinutes))
                    {
                        pu_buffer = TimeSpan.FromMinutes(bufferMinutes);
                    }
                    else
                        this.textBoxPickupBuffer.Text = "30";
                    if (double.TryParse(this.textBoxDropoffBuffer.Text, out bufferMinutes))
                    {
                        do_buffer = TimeSpan.FromMinutes(bufferMinutes);
                    }
                    else
                        this.textBoxDropoffBuffer.Text = "30";

                    // The tool gets the filtered trips, the runs, whether to group by driver run,
                    // both buffers, and whether pull-out to first pickup uses actual times or
                    // depot time; its events report each date and the end of processing.
                    _DriverStatTool = new Tools.DriverStatTool(_allTripsGetSchDay.ToList(), _runList,  radioByDriverRun.IsChecked == true, pu_buffer, do_buffer,
                        radioPOToFirstPickupUseActual.IsChecked == true ? Tools.DriverStatTool.PullOutToFirstPickupUse.UseActuals : Tools.DriverStatTool.PullOutToFirstPickupUse.UseDepotTime    );
                    _DriverStatTool.OnProcessingDate += _DriverStatTool_OnProcessingDate;
                    _DriverStatTool.OnDoneProcessing += _DriverStatTool_OnDoneProcessing;
                    _DriverStatTool.StartProcess();
                }
                else if (((TabItem)tabControlMain.SelectedItem).Header.ToString().Equals("Operational", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The Operational header is compared ignoring case, just like the checks
                    // above.
                    CreateSchedulingDetailsReport();
                }
                else
                {
                    // Any other tab needs no further work, so only the progress display is faded
                    // out.
                    FadeOutProgress();
                    
                }
            }
            else
            {
                // This was not the last date, so the next day's trips are requested, and their run
                // reply comes back through this handler.
                _curReportDate = _curReportDate.AddDays(1);
                GetNextSchDayTrips();//get next day.................
            }

        }


        /// <summary>
        /// Restores the normal cursor set while waiting. On success each employee entry present in
        /// the result gets its break minutes, and entries absent from it keep their current value.
        /// On error or cancellation nothing is copied, but the trip runs are still updated and the
        /// trip sheet is still built, in that order.
        /// </summary>
        private void getEmployeeBreaksProxy_GetEmployeeBreakMinutesCompleted(object sender, ReportService.GetEmployeeBreakMinutesCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error == null && !e.Cancelled)
            foreach (var et in _employeeTriplist)
            {
                if (e.Result.ContainsKey(et.EmployeeId))
                {
                    et.BreakMinutes = e.Result[et.EmployeeId];
                }
            }
            UpdateTripRuns();
            CreateTripSheetReport();
        }

        
    }
}
