/*
 * Builds the billing side of the Reports page from service results: a trip callback merges
 * customers, turns each NSchTrip into a SchTrip with driver details and a billing-sheet distance,
 * adds it to _allTripsGetSchDay and then requests the runs for the same date.
 * CreateTripBillingReport attaches runs to trips and lays out one printable sheet per customer
 * when there are few enough trips. RefreshBillingDataGrid then rebuilds the charge and history
 * grids from the checkbox filters and starts a NEMSISTool lookup that gates the export button.
 * Other handlers export grids or trip sheets to CSV, with an optional routed-distance update
 * driven by fade storyboards, and load login logs for the selected employees. State shared across
 * these steps lives in _dictCustomer, _dictEmp, _allTripsGetSchDay, _currentTripCharges and
 * _routedDistanceUpdated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

using CymeVel;
using CymeVel.Utils;
using CymeVel.Tools;
using CymeVel.Model;
using CymeVel.User_Controls;

using SVModel;
using OxyPlot;
using OxyPlot.Series;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using Microsoft.Win32;
using System.IO;
using System.Reflection.Emit;
using System.Windows.Input;
using System.Windows.Data;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
	{
		/// <summary>
		/// Handles the GetSchTripsAsSchDayWithStrokes result by merging its customers, converting
		/// its trips, and then chaining a GetRuns request for _curReportDate. Any exception is
		/// shown in a message box with its stack trace, and the run request is then never sent.
		/// </summary>
		private void client_GetSchTripsAsSchDayWithStrokesCompleted(object sender, CymeVel.SVServiceReference.GetSchTripsAsSchDayWithStrokesCompletedEventArgs e)
		{
            try
            {
                // Advances the progress bar by one step for this completed service call.
                progressBar2.Value += 1;

                // The App helper assigns the out argument, so the empty dictionary created here is
                // replaced by the one it builds from the returned customer list.
                Dictionary<int, Customer> dictCustomer = new Dictionary<int, Customer>();
                ((App)Application.Current).BuildCustomerDictionary(e.Result.CustomerList.ToList(), out dictCustomer);
                foreach (KeyValuePair<int, Customer> custEntry in dictCustomer.ToList())
                {
                    // Keeps the first Customer stored for each id, so customers merged from
                    // earlier results are not replaced and a repeated id never makes Add throw.
                    if (!_dictCustomer.ContainsKey(custEntry.Key))
                    {
                        _dictCustomer.Add(custEntry.Key, custEntry.Value);
                    }
                }

                foreach (NSchTrip t in e.Result.NSchTripList.ToList())
                {
                    // The trip's customer comes from the pickup event, or from the dropoff event
                    // when there is no pickup; that event's CustomerId must have a value, since
                    // .Value on an empty nullable throws.
                    int customerId = t.PickupEvent == null ? t.DropoffEvent.CustomerId.Value : t.PickupEvent.CustomerId.Value;
                    // The indexer needs customerId to be a key of _dictCustomer; a missing id
                    // throws KeyNotFoundException, which the outer catch reports.
                    SchTrip schTrip = new SchTrip(t, _dictCustomer[customerId]);

                    NEmployee driver = null;
                    // A trip without a driver id looks up key 0 through GetValueOrDefault; when no
                    // employee is found, driver stays null and the UMPI is set to an empty string
                    // rather than null.
                    _dictEmp.TryGetValue(schTrip.DriverEmployeeId.GetValueOrDefault(), out driver);
                    if (driver != null)
                    {
                        schTrip.DriverUMPI = driver.UMPI;
                    }
                    else
                    {
                        schTrip.DriverUMPI = string.Empty;
                    }

                    schTrip.TripCharges = t.TripCharges;
                    schTrip.TripBillingHistory = t.TripBillingAdjustments;

                    // Name and licence number are copied only when the driver id is a key of
                    // _dictEmp. Otherwise, a trip with a run name and arrival times at both pickup
                    // and dropoff is labelled "(dispatch perform)", and any other trip gets an
                    // empty name; e.g. RunName "R1" with both arrivals set and no driver id gives
                    // "(dispatch perform)".
                    if (t.DriverEmployeeId.HasValue && _dictEmp.ContainsKey(t.DriverEmployeeId.Value))
                    {
                        schTrip.DriverNameSummary = _dictEmp[t.DriverEmployeeId.Value].NameSummary;
                        schTrip.DriverDLNumber = _dictEmp[t.DriverEmployeeId.Value].DLNumber;
                    }
                    else
                    {
                        schTrip.DriverNameSummary = !string.IsNullOrWhiteSpace(schTrip.RunName) && schTrip.PickupEvent.ArriveDateTime.HasValue && schTrip.DropoffEvent.ArriveDateTime.HasValue ? "(dispatch perform)" : string.Empty;
                    }

                    // The billing-sheet distance uses the first charge whose unit is "MILE" in any
                    // letter case, counting Qty plus FreeQty when present, e.g. Qty 12 and FreeQty
                    // 3 give 15. Without such a charge it falls back to FundingSourceDistance.
                    TripCharge distanceCharge = schTrip.TripCharges.Where(x => x.Unit.ToUpper().Equals("MILE")).FirstOrDefault();
                    if (distanceCharge != null)
                    {
                        schTrip.BillingSheetDistance = Convert.ToDouble(distanceCharge.Qty);
                        if (distanceCharge.FreeQty.HasValue)
                        {
                            schTrip.BillingSheetDistance += distanceCharge.FreeQty.Value;
                        }
                    }
                    else
                    {
                        schTrip.BillingSheetDistance = schTrip.FundingSourceDistance;
                    }

                    // Trips whose pickup or dropoff space type is "[BRK]" are left out of
                    // _allTripsGetSchDay, so they never reach the sheets, grids or exports built
                    // from that list.
                    if (schTrip.PickupEvent.SpaceType != "[BRK]" && schTrip.DropoffEvent.SpaceType != "[BRK]")
                    {
                        _allTripsGetSchDay.Add(schTrip);
                    }
                }

                // The status text is queued through Dispatcher.BeginInvoke before the run request
                // starts.
                Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus, "Getting runs for " + _curReportDate.ToShortDateString());
                // A new service client gets its own GetRunsCompleted handler, and the request
                // covers a single day because _curReportDate is passed as both the start and the
                // end.
                CymeVel.SVServiceReference.Service1Client myProxy = ((App)Application.Current).GetSVServiceClient();
                myProxy.GetRunsCompleted += new EventHandler<CymeVel.SVServiceReference.GetRunsCompletedEventArgs>(client_GetRunsCompleted);
                myProxy.GetRunsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _curReportDate.ToShortDateString(), _curReportDate.ToShortDateString());
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message + "; " + x.StackTrace);
            }
        }

        /// <summary>
        /// Clears earlier results and marks the chosen FundingSourceSelect as selected; flags set
        /// by earlier choices are not reset here. A null SelectedItem makes the property set throw,
        /// and that exception, like any other, is swallowed.
        /// </summary>
        private void cboFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ClearResults();
                FundingSourceSelect select = (FundingSourceSelect)cboFundingSource.SelectedItem;
                select.Selected = true;
            }
            catch
            {

            }
        }

        private void datePickerTripSheetTo_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the end date empties both trip-sheet panels, so they stop showing results
            // for the old range.
            stackPanelScroll.Children.Clear();
            stackPanelLogisticareScroll.Children.Clear();
        }

        /// <summary>
        /// Sends the ids of every selected employee and the From/To date range to GetLoginLogs.
        /// Both pickers need a date, because .Value on an empty SelectedDate throws. The wait
        /// cursor set after the call is reset in myProxy_GetLoginLogsCompleted.
        /// </summary>
        private void btnGetDataChangeLog_Click(object sender, RoutedEventArgs e)
        {
            CymeVel.SVServiceReference.Service1Client myProxy = ((App)Application.Current).GetSVServiceClient();
            // The cast requires cboEmployee.ItemsSource to be a List<EmployeeSelect>.
            List<EmployeeSelect> SVEmployees = (List<EmployeeSelect>)cboEmployee.ItemsSource;

            ObservableCollection<int> EmployeeIds = new ObservableCollection<int>();

            foreach (EmployeeSelect empSel in SVEmployees.Where(x => x.Selected))
            {
                EmployeeIds.Add(empSel.Employee.EmployeeId);
            }

            myProxy.GetLoginLogsCompleted += new EventHandler<CymeVel.SVServiceReference.GetLoginLogsCompletedEventArgs>(myProxy_GetLoginLogsCompleted);
            myProxy.GetLoginLogsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, datePickerTripSheet.SelectedDate.Value.ToShortDateString(), datePickerTripSheetTo.SelectedDate.Value.ToShortDateString(), EmployeeIds);
            this.Cursor = System.Windows.Input.Cursors.Wait;
        }

        /// <summary>
        /// On error the cursor is restored and the message shown, and the grid is left as it was.
        /// An empty result with an end date on or before _culledDate also shows the culled-data
        /// message, and the grid is still shown and bound to the empty result.
        /// </summary>
        private void myProxy_GetLoginLogsCompleted(object sender, CymeVel.SVServiceReference.GetLoginLogsCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                MessageBox.Show(e.Error.Message);
                return;
            }
            if (e.Result.Count == 0)
            {
                if (datePickerTripSheetTo.SelectedDate.Value.Date <= _culledDate.Date)
                {
                    DisplayCulledMessage();
                }
            }
            dataGridLoginLog.Visibility = System.Windows.Visibility.Visible;
            dataGridLoginLog.ItemsSource = e.Result;
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        #region Tabs/Billing/Reports
        /// <summary>
        /// Builds one SchRun per distinct RunId from GetValidRunList, keeping the first NRun for
        /// each id, and attaches it to each trip whose pickup event has that run id. Trips whose
        /// run id is not found keep their current TripRun, which may be null, and
        /// CreateTripBillingReport leaves null-run trips off the sheets.
        /// </summary>
        private void UpdateTripRuns()
        {
            Dictionary<int, SchRun> runsDict = new Dictionary<int, SchRun>();
            foreach (NRun nRun in GetValidRunList())
            {
                if (!runsDict.ContainsKey(nRun.RunId))
                {
                    runsDict.Add(nRun.RunId, new SchRun(nRun, false));
                }
            }

            foreach (SchTrip trip in _allTripsGetSchDay)
            {
                if (runsDict.ContainsKey(trip.PickupEvent.RunId))
                {
                    trip.TripRun = runsDict[trip.PickupEvent.RunId];
                }
            }
        }

        /// <summary>
        /// Attaches runs, switches to the trips tab, and either builds one billing sheet per
        /// customer or, above MAX_TRIP_FOR_PRINT trips, shows a single message instead.
        /// RefreshBillingDataGrid runs in both cases.
        /// </summary>
        private void CreateTripBillingReport()
        {
            textBlockBillingInfo.Text = string.Empty;
            UpdateTripRuns();

            tabControlBillingRuns.Visibility = Visibility.Collapsed;
            tabControlBillingTrips.Visibility = Visibility.Visible;

            stackPanelBilling.Children.Clear();
            _ = (List<FundingSourceSelect>)cboFundingSource.ItemsSource;
            #region
            if (_allTripsGetSchDay.Count <= MAX_TRIP_FOR_PRINT)
            {
                textBlockBillingInfo.Text = _dictCustomer.Values.Count.ToString() + " customers, ";
                int tripCount = 0;
                decimal tripCharges = 0;
                // Customers with no trip that has a run are skipped, but the header count still
                // counts every customer in _dictCustomer.
                foreach (KeyValuePair<int, Customer> custDictEntry in _dictCustomer.ToList())
                {
                    // Get all trips for customer
                    IEnumerable<SchTrip> allTripsForCustomer = _allTripsGetSchDay.Where(x => x.PickupEvent.CustomerId == custDictEntry.Value.CustomerId && x.TripRun != null);

                    if (allTripsForCustomer.Count() <= 0)
                    {
                        continue;
                    }

                    // Get distict FundingSource for customer
                    List<FundingSource> fundingSourcesList = allTripsForCustomer.Select(x => x.FundingSource).Distinct().ToList();
                    FundingSource fundingSource = null;
                    if (fundingSourcesList.Count == 1)
                    { // If single funding source for customer, only one will be in the list, use it for header
                        fundingSource = fundingSourcesList[0];
                    }

                    tripCount += allTripsForCustomer.Count();
                    // Distances are summed as double and then cast to decimal; trips whose
                    // TripCharge or AmountPaid has no value are filtered out before their sums.
                    decimal distance = (decimal)allTripsForCustomer.Sum(x => x.BillingSheetDistance);
                    decimal importedDistance = (decimal)allTripsForCustomer.Sum(x => x.ImportedDistance);

                    decimal sumOfTripsCharges = allTripsForCustomer.Where(x => x.TripCharge.HasValue).Sum(x => x.TripCharge.Value);
                    decimal sumOfPaid = allTripsForCustomer.Where(x => x.AmountPaid.HasValue).Sum(x => x.AmountPaid.Value);
                    // tripCharges accumulates across all customers for the summary line written
                    // after the loop.
                    tripCharges += sumOfTripsCharges;

                    BillingSheetPrintPage1 billingSheet = new BillingSheetPrintPage1(datePickerTripSheet.SelectedDate.Value, 
                        datePickerTripSheetTo.SelectedDate.Value, 
                        custDictEntry.Value, 
                        fundingSource, 
                        allTripsForCustomer.Count(), 
                        distance, importedDistance, 
                        sumOfTripsCharges, 
                        sumOfPaid, 
                        (checkBoxIncludePrivateComment.IsChecked.HasValue && checkBoxIncludePrivateComment.IsChecked.Value),
                        TripSheetColDefTool.CurActiveBillingSheetDef);
                    foreach (SchTrip t in allTripsForCustomer)
                    {
                        billingSheet.AddRow(t);
                    }
                    Border customerTripBorder = new Border();
                    // The sheet width follows the orientation of the active sheet definition: 816
                    // for portrait, 1056 otherwise.
                    customerTripBorder.Width = TripSheetColDefTool.CurActiveBillingSheetDef.IsPortrait ? 816 : 1056;
                    customerTripBorder.Background = new SolidColorBrush(Colors.White);
                    customerTripBorder.Child = billingSheet;
                    stackPanelBilling.Children.Add(customerTripBorder);
                }

                // RefreshBillingDataGrid, called at the end, overwrites this text with totals from
                // the filtered trips, unless it returns early because a filter checkbox is null.
                textBlockBillingInfo.Text = _dictCustomer.Values.Count.ToString() + " customers, " + tripCount.ToString() + " trips, $" + decimal.Round(tripCharges, 2).ToString("N2") + " charges";
            }
            else
            {
                TextBlock textBlock = new TextBlock();
                // The message has its NUM_TRIP_REPLACE token replaced by the total trip count.
                textBlock.Text = NO_PRINT_MESSAGE.Replace(NUM_TRIP_REPLACE, _allTripsGetSchDay.Count.ToString());
                textBlock.TextWrapping = TextWrapping.Wrap;
                textBlock.FontSize = 24;
                textBlock.Width = 350;
                stackPanelBilling.Children.Add(textBlock);
            }
            #endregion

            RefreshBillingDataGrid();
        }

        /// <summary>
        /// The three checkbox values are read when this is called, but the trips are filtered only
        /// when the result is enumerated. A trip is returned only if it passes all three checks.
        /// Canceled trips pass the first check only if included. The second check passes included
        /// canceled trips, and trips with a pickup arrive or perform time plus either a dropoff
        /// arrive or perform time or the dry-run flag; any other trip passes only if non-performed
        /// trips are included. The third check rejects dry runs unless driver cancels are included.
        /// For example, a dry run with a pickup arrival passes the first two checks but fails the
        /// third when that box is unchecked.
        /// </summary>
        private IEnumerable<SchTrip> GetTripsForBillingReport()
        {
            bool includeCanceled = checkBoxBillingIncludeCancel.IsChecked.Value;
            bool includeNonPerformed = checkBoxBillingIncludeNonPerformed.IsChecked.Value;
            bool includeDriverCanceled = checkBoxBillingIncludeDriverCancel.IsChecked.Value;

            return _allTripsGetSchDay.Where(x =>
            {
                if (x.IsCanceled && includeCanceled)
                {
                    // good
                }
                else if (!x.IsCanceled)
                {
                    // good
                }
                else
                {
                    return false;
                }

                if ((x.IsCanceled && includeCanceled)
                    || ((x.PickupEvent.ArriveDateTime.HasValue || x.PickupEvent.PerformDateTime.HasValue)
                        && ((x.DropoffEvent.ArriveDateTime.HasValue || x.DropoffEvent.PerformDateTime.HasValue)
                        || x.IsDryRun)))
                {
                    // good
                }
                else if (includeNonPerformed)
                {
                    // good
                }
                else
                {
                    return false;
                }

                if (!x.IsDryRun || includeDriverCanceled)
                {
                    // good
                }
                else
                {
                    return false;
                }

                return true;
            });
        }

        private void RefreshBillingDataGrid()
        {
            // Returns before doing anything while any of the three filter checkboxes is still
            // null, as happens when this runs before those controls exist.
            if (checkBoxBillingIncludeCancel == null || checkBoxBillingIncludeNonPerformed == null || checkBoxBillingIncludeDriverCancel == null)
            {
                return;
            }

            // tripCharges gets one row per charge, a bare row for a trip without charges, and rows
            // for billed amounts and adjustments; tripBillingHistory gets one row for each history
            // entry.
            ObservableCollection<SchTripCharge> tripCharges = new ObservableCollection<SchTripCharge>();
            ObservableCollection<SchTripCharge> tripBillingHistory = new ObservableCollection<SchTripCharge>();

            Dictionary<int, Customer> customerDictString = new Dictionary<int, Customer>();
            int tripCount = 0;
            decimal tripChargesAmount = 0;

            foreach (SchTrip trip in GetTripsForBillingReport())
            {
                tripCount++;

                if (!customerDictString.ContainsKey(trip.TripCustomer.CustomerId))
                {
                    customerDictString.Add(trip.TripCustomer.CustomerId, trip.TripCustomer);
                }

                if (trip.TripCharges != null && trip.TripCharges.Count > 0)
                {
                    foreach (TripCharge c in trip.TripCharges)
                    {
                        // Only real TripCharge ExtAmount values add to the total; the
                        // billed-amount and adjustment rows added below do not.
                        tripChargesAmount += c.ExtAmount;
                        tripCharges.Add(new SchTripCharge() { Trip = trip, Charge = c });
                    }
                }
                else
                {
                    tripCharges.Add(new SchTripCharge() { Trip = trip });
                }

                if (trip.TripBillingHistory != null)
                {
                    // Billed and adjusted-billed history entries become charge rows whose
                    // description is the entry's note, so they appear in the same grid as the
                    // charges.
                    foreach (TripBillingHistory billing in trip.TripBillingHistory.Where(x => x.Type == TripBillingHistory.BillingHistoryType.AmtBilled || x.Type == TripBillingHistory.BillingHistoryType.AdjustAmtBilled))
                    {
                        tripCharges.Add(new SchTripCharge() { Trip = trip, BillingHistory = billing, Charge = new TripCharge() { Description = billing.Note } });
                    }

                    foreach (TripBillingHistory ta in trip.TripBillingHistory.Where(x => x.Type == TripBillingHistory.BillingHistoryType.Adjustment || x.Type == TripBillingHistory.BillingHistoryType.ScheduledAdjustment))
                    {
                        tripCharges.Add(new SchTripCharge() { Trip = trip, BillingAdjustment = ta });
                    }

                    foreach (TripBillingHistory tbh in trip.TripBillingHistory)
                    {
                        tripBillingHistory.Add(new SchTripCharge() { Trip = trip, BillingHistory = tbh });
                    }
                }
            }

            // Counts only customers with at least one filtered trip; the amount is rounded to two
            // places but uses the default ToString, not the N2 format used in
            // CreateTripBillingReport.
            textBlockBillingInfo.Text = customerDictString.Values.Count.ToString() + " customers, " + tripCount.ToString() + " trips, $" + decimal.Round(tripChargesAmount, 2).ToString() + " charges";

            if (dataGridTripBilling != null)
            {
                _currentTripCharges = tripCharges;
                dataGridTripBilling.ItemsSource = new ListCollectionView(tripCharges);
            }

            if (dataGridTripBillingHistory != null)
            {
                _currentTripBillingHistory = tripBillingHistory;
                dataGridTripBillingHistory.ItemsSource = new ListCollectionView(tripBillingHistory);
            }

            // A new NEMSISTool is built from the distinct places of the trips in the charge list,
            // and the export button stays disabled until that tool reports its place codes. The
            // handler compares the sender with the current _NEMSISTool, so a tool replaced by a
            // later refresh cannot re-enable the button.
            if (_currentTripCharges != null)
            {
                _btnNemsisExport.IsEnabled = false;
                _NEMSISTool = new NEMSISTool(GetDistinctCityStateInfo(_currentTripCharges.Select(c => c.Trip).ToList()));
                _NEMSISTool.OnGetPlaceCodesCompletedObject += s => { if (s == _NEMSISTool) _btnNemsisExport.IsEnabled = true; };
                _NEMSISTool.StartGetCodes();
            }
        }

        /// <summary>
        /// Collects city/state pairs from each trip's customer, pickup location and dropoff
        /// location, and returns one FIPSPlace for each distinct pair. Anonymous types compare by
        /// value, so Distinct and Union merge repeats across trips and sources; e.g. a customer and
        /// a pickup in the same city and state give a single place.
        /// </summary>
        private List<FIPSPlace> GetDistinctCityStateInfo(List<SchTrip> trips)
        {
            List<FIPSPlace> distinctPlaces = new List<FIPSPlace>();

            var tripCustomer = trips.Select(row => new { city = row.TripCustomer.City, state = row.TripCustomer.State }).Distinct();
            var tripPickupLocation = trips.Select(row => new { city = row.PickupEvent.EventLocation.City, state = row.PickupEvent.EventLocation.State }).Distinct();
            var tripDropoffLocation = trips.Select(row => new { city = row.DropoffEvent.EventLocation.City, state = row.DropoffEvent.EventLocation.State }).Distinct();

            var uniqueSet = tripCustomer.Union(tripPickupLocation).Distinct().Union(tripDropoffLocation).Distinct().ToList();
            uniqueSet.ForEach(x =>
            {
                FIPSPlace place = new FIPSPlace();
                place.CityName = x.city;
                place.StateAbbreviation = x.state;
                distinctPlaces.Add(place);
            });

            return distinctPlaces;
        }

        private void radioBillingRuns_Checked(object sender, RoutedEventArgs e)
        {
            // The panel is made visible before its fade-in starts, so the animation can be seen.
            stackPanelRunChargeType.Visibility = Visibility.Visible;
            StoryboardRunChargeTypeFadeIn.Begin();
        }

        private void radioBillingRuns_Unchecked(object sender, RoutedEventArgs e)
        {
            // The Completed handler collapses the panel once the fade-out has finished, rather
            // than hiding it before the animation plays.
            StoryboardRunChargeTypeFadeOut.Completed += new EventHandler(StoryboardRunChargeTypeFadeOut_Completed);
            StoryboardRunChargeTypeFadeOut.Begin();
        }

        private void StoryboardRunChargeTypeFadeOut_Completed(object sender, EventArgs e)
        {
            stackPanelRunChargeType.Visibility = Visibility.Collapsed;
        }

        private void radioTrips_Checked(object sender, RoutedEventArgs e)
        {
            // Returns while the panel does not exist yet; any exception from SetUI below is
            // swallowed.
            if (stackPanelRunChargeType == null) { return; }

            try
            {
                stackPanelRunChargeType.Visibility = Visibility.Collapsed;
                SetUI();
            }
            catch
            {

            }
        }

        private void radioTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                stackPanelRunChargeType.Visibility = Visibility.Visible;
                SetUI();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Cancelling the dialog does nothing. The run grid is exported through
        /// CreateBillingRunExport and any other grid through ExportDataGrid. A write error shows
        /// its message, and the success message appears only after the stream has been written and
        /// closed.
        /// </summary>
        private void ExportToExcel(DataGrid useDataGrid)
        {
            // Create Save File Dialog
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1,
            };

            // Show the dialog and process the result.
            bool? result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                string export = string.Empty;
                if (useDataGrid == dgBillingRuns)
                {
                    export = CreateBillingRunExport();
                }
                else
                {
                    ExportDataGrid export1 = new ExportDataGrid();
                    export1.Export(useDataGrid);
                    export = export1.ExportedData;
                }
                this.Cursor = System.Windows.Input.Cursors.Arrow;

                // Open file for writing.
                bool success = false;
                try
                {
                    using (Stream stream = saveFileDialog.OpenFile())
                    {
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            writer.Write(export);
                            writer.Close();
                        }
                        stream.Close();
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                }

                if (success)
                {
                    System.Windows.MessageBox.Show("File '" + saveFileDialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        private void btnExcelExport_Click(object sender, RoutedEventArgs e)
        {
            // Tab index 0 exports the run grid; any other tab exports the leg grid.
            DataGrid useDataGrid = tabControlBillingRuns.SelectedIndex == 0 ? dgBillingRuns : dgBillingRunsLegs;
            ExportToExcel(useDataGrid);
        }

        /// <summary>
        /// Requires dgBillingRuns.ItemsSource to be an ObservableCollection&lt;RunCharge&gt;.
        /// Writes the header, then each run's row after a CRLF, so the text has no trailing line
        /// break.
        /// </summary>
        private string CreateBillingRunExport()
        {
            ObservableCollection<RunCharge> runs = (ObservableCollection<RunCharge>)dgBillingRuns.ItemsSource;
            string excelData = RunCharge.ReportHeader();
            foreach (RunCharge r in runs)
            {
                excelData += "\r\n";
                excelData += r.ReportRow();
            }

            return excelData;
        }

        /// <summary>
        /// Legs of every selected run are appended in selection order, and repeated legs are kept.
        /// When the selection is empty, the leg grid keeps its previous items.
        /// </summary>
        private void dgBillingRuns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dgBillingRuns.SelectedItems != null && dgBillingRuns.SelectedItems.Count > 0)
            {
                ObservableCollection<RunChargeLeg> distinctLegList = new ObservableCollection<RunChargeLeg>();

                foreach (object runInList in dgBillingRuns.SelectedItems)
                {
                    RunCharge run = (RunCharge)runInList;

                    foreach (RunChargeLeg leg in run.LegList)
                    {
                        distinctLegList.Add(leg);
                    }
                }
                dgBillingRunsLegs.ItemsSource = distinctLegList;
            }
        }

        /// <summary>
        /// While _routedDistanceUpdated is false, the user is first asked whether to update routed
        /// distances. Yes starts the wait-overlay fade-in, whose Completed handler runs the update,
        /// and nothing is exported on this click. No sets the flag and exports at once. Once the
        /// flag is set, later clicks export without asking.
        /// </summary>
        private void btnExcelExportTripSheet_Click_1(object sender, RoutedEventArgs e)
        {
            bool continueWith = false;
            if (!_routedDistanceUpdated)
            {
                if (MessageBox.Show("Update Routed Distances?", "Distance Update Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    borderWait.Visibility = Visibility.Visible;
                    // Opacity starts at 0 so the storyboard fades the overlay in from fully
                    // transparent.
                    borderWait.Opacity = 0;
                    StoryboardStatusFadeIn.Completed += new EventHandler(StoryboardStatusFadeIn_Completed);
                    StoryboardStatusFadeIn.Begin();
                }
                else
                {
                    continueWith = true;
                    _routedDistanceUpdated = true;
                }
            }
            else
            {
                continueWith = true;
            }

            if (continueWith)
            {
                // Create Save File Dialog
                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    DefaultExt = "csv",
                    Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                    FilterIndex = 1,
                };

                // Show the dialog and process the result.
                bool? result = saveFileDialog.ShowDialog();
                if (result == true)
                {
                    // The CSV text is the header followed by ToExcelRow for each trip from
                    // GetTripsBasedOnOptions, joined here with no separator between rows.
                    string excelData = SchTrip.GetExcelHeader(false);
                    foreach (SchTrip t in GetTripsBasedOnOptions().Select(x => x))
                    {
                        excelData += t.ToExcelRow(false);
                    }
                    this.Cursor = System.Windows.Input.Cursors.Arrow;

                    // Open file for writing.
                    try
                    {
                        using (Stream stream = saveFileDialog.OpenFile())
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                writer.Write(excelData);
                                writer.Close();
                            }
                            stream.Close();
                            System.Windows.MessageBox.Show("File '" + saveFileDialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                        }
                    }
                    catch (Exception x)
                    {
                        System.Windows.MessageBox.Show(x.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Removing this handler first means a later fade-in does not start another update. The
        /// main tabs are disabled while the tool runs. The tool gets the map session id, or
        /// BingMapKey when there is no session id, and works on a new list holding every trip in
        /// _allTripsGetSchDay.
        /// </summary>
        private void StoryboardStatusFadeIn_Completed(object sender, EventArgs e)
        {
            StoryboardStatusFadeIn.Completed -= new EventHandler(StoryboardStatusFadeIn_Completed);
            tabControlMain.IsEnabled = false;
            indicatorWait.Start();
            TripDistUpdateTool distUpdateTool = new TripDistUpdateTool(string.IsNullOrEmpty(mapGPS._mapSessionId) ? ((App)Application.Current).BingMapKey : mapGPS._mapSessionId);
            distUpdateTool.OnStatusChanged += new TripDistUpdateTool.StatusChanged(distUpdateTool_OnStatusChanged);
            distUpdateTool.OnDistanceUpdateComplete += new TripDistUpdateTool.DistanceUpdateComplete(distUpdateTool_OnDistanceUpdateComplete);
            distUpdateTool.UpdateTripDistances(_allTripsGetSchDay.ToList());
        }

        void distUpdateTool_OnStatusChanged(object sender)
        {
            // Each status change is queued to the dispatcher, and the sender's ToString is the
            // text shown.
            Dispatcher.BeginInvoke(new Action<string>(UpdateStatusText), sender.ToString());
        }

        private void UpdateStatusText(string strText)
        {
            textBlockIndicator.Text = strText;
        }

        void distUpdateTool_OnDistanceUpdateComplete(object sender)
        {
            // Stops the indicator and fades the overlay out; its Completed handler runs once the
            // fade ends.
            indicatorWait.Stop();
            StoryboardStatusFadeOut.Completed += new EventHandler(StoryboardStatusFadeOut_Completed);
            StoryboardStatusFadeOut.Begin();
        }
        #endregion
    }
}
