/*
 * Handles the service replies that drive the reports page. Each runs reply is added to _runList.
 * If _curReportDate has not yet reached the "to" date, the next day is requested through
 * GetNextSchDayTrips. Once it reaches that date, _allTripsGetSchDay is narrowed and the report for
 * the selected tab is built. Some standard-tab sheet styles finish later in other callbacks, such
 * as the HICF doc events or the break-minutes reply below. The Drivers and Operational tabs
 * instead build driver statistics or scheduling details from the same narrowed trips and runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SVModel;
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.Utils;

namespace CymeVel.Views 
{
    public partial class Reports : Page 
    {
        #region WCF Callbacks

        /// <summary>
        /// Runs once per requested day, and each reply adds to the runs gathered so far. On an
        /// error or cancellation the progress display fades out and no further day is requested, so
        /// _runList keeps only the days already received.
        /// </summary>
        void client_GetRunsCompleted(object sender, CymeVel.SVServiceReference.GetRunsCompletedEventArgs e)
        {
            // The counter goes up before the error check, so failed replies also advance the bar.
            progressBar2.Value++;
            if (e.Error != null || e.Cancelled)
            {
                FadeOutProgress();
                return;
            }
            // Results are appended, not assigned, so _runList holds every day from the start date
            // up to this reply.
            foreach (var run in e.Result)
            {
                _runList.Add(run);
            }

            //Check if all runs have been retrieved
            if (_curReportDate.Date == datePickerTripSheetTo.SelectedDate.Value.Date)
            {
                //No runs found
                if (e.Result.Count == 0 && datePickerTripSheetTo.SelectedDate.Value.Date <= _culledDate.Date)
                {
                    //Logisticare Invalid Trips
                    DisplayCulledMessage();
                    // Only the final day's reply count is tested, and this path ends without
                    // building any report.
                    FadeOutProgress();
                }
                else
                {
                    // If ItemsSource is not this collection type, managedList is null and
                    // selectedTripOthers ends up empty.
                    var managedList = cboOther.ItemsSource as ObservableCollection<TripOtherSelect>;
                    var selectedTripOthers =
                        managedList?.Where(x => x.Selected).Select(x => x.TripOther.Value).ToList() ??
                        new List<string>();

                    // With no selections the filter keeps every trip. Otherwise radioOther matches
                    // on Other and radioOther1 on Other1. For example, with selections {"A"} and
                    // radioOther checked, a trip whose Other is "A" is kept and one with "B" is
                    // dropped. If neither radio is checked, every trip is dropped.
                    if (managedList != null && managedList.Count > 0)
                    {
                        var tempTrips = new ObservableCollection<CymeVel.Model.SchTrip>();
                        foreach (var trip in _allTripsGetSchDay.Where(x =>
                        {

                            if (selectedTripOthers.Count != 0)
                            {
                                if ((radioOther.IsChecked == true && selectedTripOthers.Contains(x.Other)) || (radioOther1.IsChecked == true && selectedTripOthers.Contains(x.Other1)))
                                    return true;
                                else
                                    return false;
                            }
                            else
                                return true;
                        }))
                            tempTrips.Add(trip);
                        // The field gets a new collection here rather than having items removed
                        // from the old one.
                        _allTripsGetSchDay = tempTrips;
                    }

                    // For non-admin users with assigned vehicles, runs are first limited to those
                    // vehicles. Trips are then limited by the run names that remain. Matching is
                    // by name, so a trip stays whenever any permitted run shares its run name.
                    if (!((App)Application.Current).IsAdmin && ((App)Application.Current).User.VehicleIds != null && ((App)Application.Current).User.VehicleIds.Count > 0)
                    {
                        var tempRuns = new ObservableCollection<NRun>();
                        foreach (var run in _runList.Where(x => ((App)Application.Current).User.VehicleIds.Contains(x.VehicleId)))
                            tempRuns.Add(run);
                        _runList = tempRuns;

                        var runNameList = _runList.Select(x => x.RunName).Distinct().ToList();
                        var tempTrip = new ObservableCollection<Model.SchTrip>();
                        foreach (var trip in _allTripsGetSchDay.Where(x => runNameList.Contains(x.RunName)))
                            tempTrip.Add(trip);
                        _allTripsGetSchDay = tempTrip;
                    }

                    // This runs after the vehicle filter, so a user with both vehicle and funding
                    // source ids gets both restrictions.
                    if (!((App)Application.Current).IsAdmin && ((App)Application.Current).User.FundingSourceIds != null && ((App)Application.Current).User.FundingSourceIds.Count > 0)
                    {
                        var tempTrip = new ObservableCollection<Model.SchTrip>();
                        foreach (var trip in _allTripsGetSchDay.Where(x => ((App)Application.Current).User.FundingSourceIds.Contains(x.FundingSourceId)))
                            tempTrip.Add(trip);
                        _allTripsGetSchDay = tempTrip;
                    }

                    // The header text is upper-cased before comparing, so "Billing" or "billing"
                    // both select the billing path.
                    var isBillingTab = ((TabItem) tabControlMain.SelectedItem).Header.ToString().ToUpper().Equals("BILLING");

                    //Just create Huge Trip Sheet, and not run by run
                    if (!isBillingTab)
                    {
                        // The Logisticare panel is cleared only when the standard tab is showing,
                        // before one of the sheet styles below refills it.
                        if (UserLookingAtStandardTab())
                        {
                            stackPanelLogisticareScroll.Children.Clear();
                        }

                        //Show HICF1500 
                        if (UserLookingAtStandardTab() && Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == Model.TripSheetDisplayOptions.LogisticareStyle.HICF1500)
                        {
                            //We need to Process Each Call Async and We will return back to this Method when Done
                            var hicfs = new HICF.HICFDocCollection();
                            // Both handlers are attached before Initalize and Start, so no
                            // progress or completion event is missed.
                            hicfs.OnProcessComplete += new HICF.HICFDocCollection.ProcessComplete(HICFDocs_OnProcessComplete);
                            hicfs.OnProcessOne += new HICF.HICFDocCollection.ProcessOne(HICFDocs_OnProcessOne);
                            hicfs.Initalize(_allTripsGetSchDay.ToList());
                            progressBar2.Minimum = 0;
                            // progressBar2, which so far counted days, is re-ranged to count
                            // customer/date pairs for this phase.
                            progressBar2.Maximum = hicfs.NumCustomerDatePair;
                            progressBar2.Value = 0;
                            this.Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus,
                                "Loading " + hicfs.NumCustomerDatePair + " consolidated charges...");

                            hicfs.Start(); //Start Process Consolidated Charges
                            // Returning here skips the run mileage, the active runs grid and the
                            // tab-specific steps below on this path.
                            return;
                        }
                        //Bug Fix - 1127: Show FT295 and FT296
                        else if (UserLookingAtStandardTab() && (Model.TripSheetDisplayOptions.LogisticareLogSheetStyle ==  Model.TripSheetDisplayOptions.LogisticareStyle.FT295 || Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == Model.TripSheetDisplayOptions.LogisticareStyle.FT296))
                        {
                            // The FT295 and FT296 styles share this one builder.
                            CreateFTReport();
                        }
                        else if (UserLookingAtStandardTab() && Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == Model.TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona)
                        {
                            stackPanelScroll.Children.Clear();
                            // The AHCCCS print tools take _employeeTriplist, so
                            // CreateEmployeeTrips has to run before they are built.
                            CreateEmployeeTrips(showbreak: true);
                            // The trips and _hicfValues are passed as lists built at this moment.
                            _ahcccsPrintTool = new AHCCCSPrintUtil(_allTripsGetSchDay.ToList(), _hicfValues.ToList(), _employeeTriplist);
                            _ahcccsPrintTool.FillStackPanel(stackPanelLogisticareScroll);
                        }
                        else if (UserLookingAtStandardTab() && Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == Model.TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona2)
                        {
                            stackPanelScroll.Children.Clear();
                            // Same order as the AHCCCS branch: _employeeTriplist must be filled
                            // before the print tool is built from it.
                            CreateEmployeeTrips(showbreak: true);
                            _ahcccs2PrintTool = new AHCCCS2PrintUtil(_allTripsGetSchDay.ToList(), _hicfValues.ToList(),
                                _employeeTriplist);
                            _ahcccs2PrintTool.FillStackPanel(stackPanelLogisticareScroll);
                        }
                        else //We need to process Each Employee Break First and We will return back to this Method when Done

                        {
                            // Employee trips are built here, before the break request, so the
                            // reply can set BreakMinutes on the entries in _employeeTriplist.
                            CreateEmployeeTrips(showbreak: false);
                            //Start Logic Dependent on Setting and Sending Request to ReportService
                            var listEmployees = _allEmployees.Where(x => x.Selected).Select(x => x.Employee.EmployeeId).ToList();
                            // Break minutes are requested only for selected employees; with none
                            // selected the trip sheet is built straight away.
                            if (listEmployees.Count() > 0)
                            {
                                var empIds = new ObservableCollection<int>();
                                foreach (var emp in listEmployees)
                                    empIds.Add(emp);


                                // A new report client is created for each request, and the handler
                                // is attached before the async call starts.
                                var getEmployeeBreaksProxy = ((App)Application.Current).GetReportServiceClient();
                                getEmployeeBreaksProxy.GetEmployeeBreakMinutesCompleted += getEmployeeBreaksProxy_GetEmployeeBreakMinutesCompleted;
                                // The date range runs from datePickerTripSheet to
                                // datePickerTripSheetTo, sent as short date strings in the current
                                // culture.
                                getEmployeeBreaksProxy.GetEmployeeBreakMinutesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, empIds,
                                    datePickerTripSheet.SelectedDate.Value.ToShortDateString(), datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());

                                // The wait cursor is reset to the arrow in the break-minutes
                                // callback.
                                this.Cursor = Cursors.Wait;
                            }
                            else
                                CreateTripSheetReportByRun(); //Special Logic do not need to process Break Minutes
                        }
                    }


                    // This runs even while a break or HICF request is still pending. TotalMiles is
                    // set to the number of trips whose pickup event is on the run, so a run with
                    // three such trips gets 3.
                    foreach (var myRun in _runList.Where(x=>x.IsCanceled == false))
                        myRun.TotalMiles = _allTripsGetSchDay.Where((CymeVel.Model.SchTrip x) => x.PickupEvent.RunId == myRun.RunId).Count();
                    // The grid is bound to a deferred query over _runList, so it is evaluated
                    // whenever the grid enumerates it.
                    dataGridActiveRuns.ItemsSource = _runList.Where(x => x.IsCanceled == false);
                    // For example, twelve runs that are not cancelled show "12 Runs".
                    _textBlockActiveRuns.Text = _runList.Count(x => x.IsCanceled == false) + " Runs";

                    //Populate Billing Tab
                    if (isBillingTab)
                        CreateTripBillingReport();

                    //Populate Driver Stat Tab
                    var currentTab = (TabItem)tabControlMain.SelectedItem;
                    if (currentTab.Header.ToString().ToUpper().Equals("DRIVERS"))
                    {
                        dgDriverStatSummary.Visibility = Visibility.Collapsed;

                        progressBar2.Minimum = 0;
                        // One step per distinct service date, matching the per-date progress
                        // events from DriverStatTool.
                        progressBar2.Maximum = _allTripsGetSchDay.ToList().Select(x => x.ServiceDate).Distinct().Count();
                        progressBar2.Value = 0;
                        dataGridDriverRunEvents.ItemsSource = null;
                        dataGridDriverRuns.ItemsSource = null;
                        // Both buffers default to 30 minutes when their text boxes do not parse.
                        TimeSpan pickupTimeBuff = TimeSpan.FromMinutes(30), dropoffTimeBuff = TimeSpan.FromMinutes(30);
                        double bufferMinutes;

                        // Text such as "45" gives a 45-minute buffer. Text such as "abc" is reset
                        // to "30", so the box shows the default that is actually used.
                        if (double.TryParse(textBoxPickupBuffer.Text, out bufferMinutes))
                        {
                            pickupTimeBuff = TimeSpan.FromMinutes(bufferMinutes);
                        }
                        else
                            textBoxPickupBuffer.Text = "30";

                        if (double.TryParse(textBoxDropoffBuffer.Text, out bufferMinutes))
                        {
                            dropoffTimeBuff = TimeSpan.FromMinutes(bufferMinutes);
                        }
                        else
                            textBoxDropoffBuffer.Text = "30";

                        // The by-driver-run flag is true only when radioByDriverRun is checked.
                        // The pull-out choice is Actual when its radio is checked and RouteSummary
                        // otherwise.
                        _DriverStatTool = new DriverStatTool(_allTripsGetSchDay.ToList(), _runList, radioByDriverRun.IsChecked.HasValue && radioByDriverRun.IsChecked.Value, pickupTimeBuff, dropoffTimeBuff, radioPOToFirstPickupUseActual.IsChecked.GetValueOrDefault(false) ? DriverStatTool.PullOutToFirstPickupUse.Actual : DriverStatTool.PullOutToFirstPickupUse.RouteSummary);
                        _DriverStatTool.OnProcessingDate += _DriverStatTool_OnProcessingDate;
                        _DriverStatTool.OnDoneProcessing += _DriverStatTool_OnDoneProcessing;
                        // Events are attached before StartProcess so every date's progress and the
                        // completion are received.
                        _DriverStatTool.StartProcess();
                    }
                    else if (currentTab.Header.ToString().Equals("Operational", StringComparison.InvariantCultureIgnoreCase))
                    {
                        List<SchedulingDetails> scheduling = new List<SchedulingDetails>();
                        SchedulingDetails scheduling_details = new SchedulingDetails();
                        var getHistoryProxy = ((App)Application.Current).GetReportServiceClient();
                        // The query runs from 2000-01-01 to one year past today, so the filter
                        // that matters in practice is the trip GUID set.
                        DateTime fromDate = new DateTime(2000, 1, 1);
                        var trips = _allTripsGetSchDay.ToList();
                        // The HashSet removes duplicate GUIDs before they are sent to the service.
                        var uniqueGuids = new HashSet<Guid>(trips.Select(g => g.TripGUID).ToList());

                        var changeLogTask = Task.Run(() =>
                        {
                            return getHistoryProxy.GetChangeLogByTripGuids(((App) Application.Current).User.SVClientId,
                                fromDate.ToShortDateString(), DateTime.Today.AddYears(1).ToShortDateString(),
                                CollectionUtils.ToObservableCollection(uniqueGuids));
                        });

                        // Wait blocks the calling thread until the synchronous service call inside
                        // the task returns. A failure inside the task surfaces here as an
                        // AggregateException.
                        changeLogTask.Wait();

                        List<ChangeLog> changeLog_list = new List<ChangeLog>();
                        
                        // changeLogTask is never null here; a null Result from the service would fail on
                        // ToList.
                        if(changeLogTask != null)
                            changeLog_list = changeLogTask.Result.ToList();


                        foreach (var trip in trips)
                        {
                            // The street parts are joined and trimmed, then city, state and zip
                            // are appended. For example "12 Main" with an empty Address1 becomes
                            // "12 Main, Springfield IL 62701".
                            string addr1 = string.Format("{0} {1}", trip.PickupEvent.EventLocation.Address, trip.PickupEvent.EventLocation.Address1).Trim();
                            addr1 = string.Format("{0} {1}, {2} {3}", addr1, trip.PickupEvent.EventLocation.City, trip.PickupEvent.EventLocation.State, trip.PickupEvent.EventLocation.Zip);
                            string addr2 = string.Format("{0} {1}", trip.DropoffEvent.EventLocation.Address, trip.DropoffEvent.EventLocation.Address1).Trim();
                            addr2 = string.Format("{0} {1}, {2} {3}", addr2, trip.DropoffEvent.EventLocation.City, trip.DropoffEvent.EventLocation.State, trip.DropoffEvent.EventLocation.Zip);

                            // Any field whose log entry is not found stays an empty string in the
                            // report row.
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

                                // The latest entry whose prior value contained "unscheduled" marks
                                // when the trip was last scheduled. Its UserName is split at '['.
                                // For "X [Drag]", "X" becomes the user and "Drag" the method. Any
                                // part after the second is ignored.
                                var changelog = changeLog_list.Where(c => c.PriorValue.ToLower().Contains("unscheduled") &&
                                    c.ObjectGuid.Equals(trip.TripGUID)).OrderByDescending(c => c.ChangeDateTime).FirstOrDefault();
                                if (changelog != null)
                                {
                                    var userNameParts = changelog.UserName.Split('[');

                                    last_sch = userNameParts[0].Trim();
                                    if (userNameParts.Count() > 1)
                                        last_sch_method = userNameParts[1].Replace('[', ' ').Replace(']', ' ').Trim();

                                    // Date and time are the short forms in the current culture,
                                    // joined by a space.
                                    last_sch_del = string.Format("{0} {1}", changelog.ChangeDateTime.ToShortDateString(), changelog.ChangeDateTime.ToShortTimeString());
                                }

                                // The latest entry whose new value contains "unscheduled" marks
                                // the last unscheduling. Unlike the scheduled case, the full
                                // UserName is kept.
                                changelog = changeLog_list.Where(c => c.NewValue.ToLower().Contains("unscheduled") &&
                                   c.ObjectGuid.Equals(trip.TripGUID)).OrderByDescending(c => c.ChangeDateTime).FirstOrDefault();
                                if (changelog != null)
                                {
                                    last_unsch = changelog.UserName;
                                    last_unsch_del = string.Format("{0} {1}", changelog.ChangeDateTime.ToShortDateString(), changelog.ChangeDateTime.ToShortTimeString());
                                }

                                // Sequence changes are recognised from the UserName text, and only
                                // the part before '[' is kept.
                                changelog = changeLog_list.Where(c => c.UserName.ToLower().Contains("events moved") &&
                                   c.ObjectGuid.Equals(trip.TripGUID)).OrderByDescending(c => c.ChangeDateTime).FirstOrDefault();
                                if (changelog != null)
                                {
                                    seqChanged = changelog.UserName.Split('[')[0].Trim();
                                    seqChanged_del = string.Format("{0} {1}", changelog.ChangeDateTime.ToShortDateString(), changelog.ChangeDateTime.ToShortTimeString());
                                }

                                changelog = changeLog_list.Where(c => c.FieldName.ToLower().Contains("iscanceled") &&
                                   c.ObjectGuid.Equals(trip.TripGUID)).OrderByDescending(c => c.ChangeDateTime).FirstOrDefault();
                                // Canceled-by fields are filled only when the latest IsCanceled
                                // change had prior value "false", meaning that change cancelled
                                // the trip. If the latest change restored the trip, they stay
                                // empty.
                                if (changelog!=null && changelog.PriorValue.ToLower().Equals("false"))
                                {
                                    validnow = changelog.UserName;
                                    validnow_del = string.Format("{0} {1}", changelog.ChangeDateTime.ToShortDateString(), changelog.ChangeDateTime.ToShortTimeString());
                                }
                            }

                            // TripCharge takes precedence over PayeeTripCharge. With neither set,
                            // the cost is 0, shown as currency.
                            if (trip.TripCharge.HasValue)
                                tripsCost = trip.TripCharge.Value;
                            else if (trip.PayeeTripCharge.HasValue)
                                tripsCost = trip.PayeeTripCharge.Value;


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
                        // The same list feeds the grid and schedulingDeatilsReport, so both hold
                        // identical rows.
                        _datagridSchedulingDetails.ItemsSource = scheduling;
                        schedulingDeatilsReport = scheduling;

                        FadeOutProgress();
                    }
                    else
                    {
                        // Tabs other than Drivers and Operational need nothing more here. This
                        // also runs on the standard tab after its sheet is built.
                        FadeOutProgress();
                    }
                }
            }
            else
            {
                // More days remain, so the date steps one day and the next request is sent. That
                // reply re-enters this method. A range from the 1st to the 3rd therefore takes
                // three replies, and only the last one builds the report.
                _curReportDate = _curReportDate.AddDays(1);
                GetNextSchDayTrips();
            }
        }

        void getEmployeeBreaksProxy_GetEmployeeBreakMinutesCompleted(object sender, CymeVel.ReportService.GetEmployeeBreakMinutesCompletedEventArgs e)
        {
            // Restores the cursor set to Wait when the request was sent.
            this.Cursor = Cursors.Arrow;
            // The condition guards only the loop. UpdateTripRuns and CreateTripSheetReport still
            // run after an error or cancellation, using break minutes as CreateEmployeeTrips left
            // them.
            if (e.Error == null && !e.Cancelled)
            foreach (var employeeTrip in _employeeTriplist)
            {
                // Employees missing from the reply keep their current BreakMinutes.
                if (e.Result.ContainsKey(employeeTrip.EmployeeId))
                {
                    employeeTrip.BreakMinutes = e.Result[employeeTrip.EmployeeId];
                }
            }

            // Runs are refreshed after breaks are set so CreateTripSheetReport uses the updated
            // break minutes.
            UpdateTripRuns();

            CreateTripSheetReport();
        }

        #endregion
    }
}
