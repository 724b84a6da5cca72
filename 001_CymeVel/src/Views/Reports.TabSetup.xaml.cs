/*
 * Drives the report tabs of the Reports page and the billing CSV export. Switching tabs calls
 * SetUI, which shows or hides each filter panel for the chosen report. Loading runs as a chain of
 * asynchronous service calls: each Completed handler fills its shared lists and starts the next
 * call, in the order vehicles, employees, runs, then HICFA values, moving the progress bar from 2
 * to 4 and finally fading the progress overlay out. Run and employee selections disable each
 * other's selector. The billing export first asks whether to update routed distances, and the
 * _routedDistanceUpdated flag decides whether a click writes the CSV at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;
using Microsoft.Win32;
using Xceed.Wpf.Toolkit;
using CymeVel.Controls;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.User_Controls;
using SVModel;
using Point = System.Windows.Point;
using MessageBox = System.Windows.MessageBox;
using IronXL;
using System.Xaml;
using System.Diagnostics.CodeAnalysis;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>     
    public partial class Reports : Page
    {

        #region Trip Sheet

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so combo boxes and grids inside the tabs
        /// raise it through the tab control too. SetUI is meant to run only when the user switches
        /// tabs.
        /// </summary>
        private void tabControlMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a change raised by tabControlMain itself passes; a bubbled change from a child
            // selector is ignored.
            if (e.OriginalSource == tabControlMain) // ignore bubbled events
            {
                SetUI();
            }
        }

        private void StoryboardStatusFadeOut_Completed(object sender, EventArgs e)
        {
            // The handler detaches itself, so it runs once for each subscription. If it stayed
            // attached, a later run of the same storyboard would show the message again and
            // rebuild the billing report.
            StoryboardStatusFadeOut.Completed -= new EventHandler(StoryboardStatusFadeOut_Completed);
            borderWait.Visibility = Visibility.Hidden;
            // Once this flag is set, the next Excel export click skips the distance prompt and
            // goes straight to the save dialog.
            _routedDistanceUpdated = true;
            tabControlMain.IsEnabled = true;
            this.Cursor = Cursors.Arrow;

            MessageBox.Show("Routed distances verified. Click 'Excel export' again to export report.");

#region Charge tab dependencies
            // The billing results are cleared so that charges from before the distance update are
            // not shown next to the new ones. Any exception from the clear is ignored so that the
            // steps below still run.
            try
            {
                stackPanelBilling.Children.Clear();
                dataGridTripBilling.ItemsSource = null;
                textBlockBillingInfo.Text = textBlockTripCount.Text = string.Empty;                
            }
            catch
            {
                //swallow exceptions
            }
#endregion

            // The header is compared in upper case, so "Billing" matches. The billing report is
            // rebuilt here only when the billing tab is the one currently shown.
            if (((TabItem)tabControlMain.SelectedItem).Header.ToString().ToUpper().Equals("BILLING"))
            {
                //perform operation after routed distance have been updated and report has been generated.
                CreateTripBillingReport();
            }
        }

        /// <summary>
        /// Fills the employee dropdown, honouring the show inactive employees option.
        /// </summary>
        private void SetEmployeeDropdown()
        {
            // _allEmployees stays null until the employee load finishes. Calls made before then
            // leave the dropdown as it is.
            if (_allEmployees != null)
            {
                // An employee is listed when active or when the show-inactive box is checked. For
                // example, an inactive employee with the box unchecked gives !true || false =
                // false and is left out.
                cboEmployee.ItemsSource = _allEmployees.Where(x => !x.Employee.Inactive || _checkBoxShowInactiveEmployees.IsChecked.Value).ToList();
            }
        }

        /// <summary>
        /// Sets up the Reports tab control visibility of the group box controls
        /// </summary>
        private void SetUI()
        {
            // Any exception here is swallowed, so a failure partway through leaves the panels as
            // they were at that point.
            try
            {
                // The date picker and the employee panel's column are reset on every call. Several
                // cases below move the panel to column 1 or hide the picker, and without this
                // reset those changes would carry over to the next tab.
                datePickerTripSheet.Visibility = Visibility.Visible;
                stackPanelEmployee.SetValue(Grid.ColumnProperty, 2);

                var tabItem = ((TabItem)(tabControlMain.SelectedItem));
                // The dropdown is refreshed with the general active/inactive filter first. The
                // login history case then replaces its ItemsSource with a narrower list.
                SetEmployeeDropdown();

                if (tabItem != null)
                {
                    // A header not listed below changes nothing beyond the resets above, so the
                    // panels keep whatever state the previous tab left.
                    switch (tabItem.Header.ToString().ToUpper())
                    {
                        // Trip sheets show every filter panel and the print button.
                        // stackPanelFromDate is not set here, so it keeps its current visibility.
                        case "TRIP SHEET":
                            {
                                btnPrintTripSheets.Visibility = Visibility.Visible;
                                stackPanelEmployee.Visibility = Visibility.Visible;
                                stackPanelToDate.Visibility = Visibility.Visible;
                                stackPanelRun.Visibility = Visibility.Visible;
                                stackPanelFundingSource.Visibility = Visibility.Visible;
                                stackPanelVehicle.Visibility = Visibility.Visible;
                                custLookupControl.Visibility = Visibility.Visible;
                                stackPanelSpaceType.Visibility = Visibility.Visible;
                                break;
                            }

                        // Login history lists only employees whose IsServiceTech is false. The
                        // inactive filter from SetEmployeeDropdown still applies.
                        case "LOGIN HISTORY":
                            {
                                //only show non service techs
                                cboEmployee.ItemsSource =
                                    _allEmployees.Where(x => x.Employee.IsServiceTech == false && (!x.Employee.Inactive || _checkBoxShowInactiveEmployees.IsChecked.Value)).ToList();
                                btnPrintTripSheets.Visibility = Visibility.Hidden;
                                stackPanelToDate.Visibility = Visibility.Visible;
                                stackPanelRun.Visibility = Visibility.Hidden;
                                stackPanelFundingSource.Visibility = Visibility.Hidden;
                                stackPanelEmployee.Visibility = Visibility.Visible;
                                stackPanelSpaceType.Visibility = Visibility.Hidden;
                                stackPanelVehicle.Visibility = Visibility.Hidden;
                                custLookupControl.Visibility = Visibility.Hidden;
                                break;
                            }

                        // Billing always shows the to-date and funding source panels. The other
                        // filters depend on the trips radio button.
                        case "BILLING":
                            {
                                stackPanelToDate.Visibility = Visibility.Visible;
                                stackPanelFundingSource.Visibility = Visibility.Visible;
                                // HasValue is checked first, so an indeterminate radio state is
                                // treated as unchecked and takes the hidden branch.
                                if (radioTrips.IsChecked.HasValue && radioTrips.IsChecked.Value)
                                {
                                    btnPrintTripSheets.Visibility = Visibility.Visible;
                                    stackPanelRun.Visibility = Visibility.Visible;
                                    stackPanelVehicle.Visibility = Visibility.Visible;
                                    stackPanelEmployee.Visibility = Visibility.Visible;
                                    custLookupControl.Visibility = Visibility.Visible;
                                    stackPanelSpaceType.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    btnPrintTripSheets.Visibility = Visibility.Hidden;
                                    stackPanelRun.Visibility = Visibility.Hidden;
                                    stackPanelEmployee.Visibility = Visibility.Hidden;
                                    stackPanelVehicle.Visibility = Visibility.Hidden;
                                    stackPanelSpaceType.Visibility = Visibility.Hidden;
                                    custLookupControl.Visibility = Visibility.Hidden;
                                }
                                break;
                            }
                        // GPS filters only by vehicle and employee. The employee panel moves to
                        // column 1 while the to-date panel is hidden.
                        case "GPS":
                            {
                                stackPanelEmployee.SetValue(Grid.ColumnProperty, 1);
                                btnPrintTripSheets.Visibility = Visibility.Hidden;
                                stackPanelToDate.Visibility = Visibility.Hidden;
                                stackPanelSpaceType.Visibility = Visibility.Hidden;
                                stackPanelRun.Visibility = Visibility.Hidden;
                                stackPanelFundingSource.Visibility = Visibility.Hidden;
                                stackPanelVehicle.Visibility = Visibility.Visible;
                                custLookupControl.Visibility = Visibility.Hidden;
                                stackPanelEmployee.Visibility = Visibility.Visible;
                                break;
                            }
                        // stackPanelRun is hidden and then made visible below, so the later
                        // assignment wins and the run panel ends up visible. The employee panel is
                        // moved to column 1 but left hidden.
                        case "SMARTPHONE MESSAGES":
                            {
                                stackPanelEmployee.SetValue(Grid.ColumnProperty, 1);
                                btnPrintTripSheets.Visibility = Visibility.Hidden;
                                stackPanelToDate.Visibility = Visibility.Hidden;
                                stackPanelRun.Visibility = Visibility.Hidden;
                                stackPanelFundingSource.Visibility = Visibility.Hidden;
                                stackPanelVehicle.Visibility = Visibility.Hidden;
                                custLookupControl.Visibility = Visibility.Hidden;
                                stackPanelEmployee.Visibility = Visibility.Hidden;
                                stackPanelRun.Visibility = Visibility.Visible;
                                stackPanelFromDate.Visibility = Visibility.Visible;
                                stackPanelSpaceType.Visibility = Visibility.Hidden;
                                break;
                            }
                        // Trip authorizations keep only the funding source filter. This is the
                        // only case that hides the date picker, and the reset at the top of the
                        // method shows it again on the next tab.
                        case "TRIP AUTHORIZATIONS":
                            {
                                stackPanelEmployee.SetValue(Grid.ColumnProperty, 1);
                                stackPanelSpaceType.Visibility = Visibility.Hidden;
                                btnPrintTripSheets.Visibility = Visibility.Hidden;
                                stackPanelToDate.Visibility = Visibility.Hidden;
                                stackPanelFromDate.Visibility = Visibility.Hidden;
                                stackPanelVehicle.Visibility = Visibility.Hidden;
                                custLookupControl.Visibility = Visibility.Hidden;
                                stackPanelEmployee.Visibility = Visibility.Hidden;
                                stackPanelRun.Visibility = Visibility.Hidden;
                                stackPanelFundingSource.Visibility = Visibility.Visible;
                                datePickerTripSheet.Visibility = Visibility.Hidden;

                                break;
                            }
                        // Vehicle login filters by date range only. The employee panel is moved to
                        // column 1 but hidden.
                        case "VEHICLE LOGIN":
                            {
                                stackPanelEmployee.SetValue(Grid.ColumnProperty, 1);
                                btnPrintTripSheets.Visibility = Visibility.Hidden;
                                stackPanelToDate.Visibility = Visibility.Visible;
                                stackPanelFromDate.Visibility = Visibility.Visible;
                                stackPanelRun.Visibility = Visibility.Hidden;
                                stackPanelFundingSource.Visibility = Visibility.Hidden;
                                stackPanelVehicle.Visibility = Visibility.Hidden;
                                custLookupControl.Visibility = Visibility.Hidden;
                                stackPanelEmployee.Visibility = Visibility.Hidden;
                                break;
                            }
                        // Operational shows every filter, including the customer lookup and both
                        // date panels, but hides the print button.
                        case "OPERATIONAL":
                            {
                                custLookupControl.Visibility = Visibility.Visible;
                                stackPanelFromDate.Visibility = Visibility.Visible;
                                stackPanelToDate.Visibility = Visibility.Visible;
                                btnPrintTripSheets.Visibility = Visibility.Hidden;
                                stackPanelEmployee.Visibility = Visibility.Visible;
                                stackPanelVehicle.Visibility = Visibility.Visible;
                                stackPanelRun.Visibility = Visibility.Visible;
                                stackPanelFundingSource.Visibility = Visibility.Visible;
                                stackPanelSpaceType.Visibility = Visibility.Visible;
                                break;
                            }
                        // Runs filter only by date range; every other panel and the print button
                        // are hidden.
                        case "RUNS":
                            {
                                btnPrintTripSheets.Visibility = Visibility.Hidden;
                                stackPanelEmployee.Visibility = Visibility.Hidden;
                                stackPanelFromDate.Visibility = Visibility.Visible;
                                stackPanelToDate.Visibility = Visibility.Visible;
                                stackPanelRun.Visibility = Visibility.Hidden;
                                stackPanelFundingSource.Visibility = Visibility.Hidden;
                                stackPanelVehicle.Visibility = Visibility.Hidden;
                                custLookupControl.Visibility = Visibility.Hidden;
                                stackPanelSpaceType.Visibility = Visibility.Hidden;
                                break;
                            }
                        // Drivers uses the same layout as trip sheets, with every filter and the
                        // print button shown.
                        case "DRIVERS":
                            {
                                btnPrintTripSheets.Visibility = Visibility.Visible;
                                stackPanelEmployee.Visibility = Visibility.Visible;
                                stackPanelToDate.Visibility = Visibility.Visible;
                                stackPanelRun.Visibility = Visibility.Visible;
                                stackPanelFundingSource.Visibility = Visibility.Visible;
                                stackPanelVehicle.Visibility = Visibility.Visible;
                                custLookupControl.Visibility = Visibility.Visible;
                                stackPanelSpaceType.Visibility = Visibility.Visible;
                                break;
                            }
                        // Unperformed runs filter only by date range, like the runs tab.
                        case "UNPERFORMED RUNS":
                            {
                                btnPrintTripSheets.Visibility = Visibility.Hidden;
                                stackPanelEmployee.Visibility = Visibility.Hidden;
                                stackPanelToDate.Visibility = Visibility.Visible;
                                stackPanelFromDate.Visibility = Visibility.Visible;
                                stackPanelRun.Visibility = Visibility.Hidden;
                                stackPanelFundingSource.Visibility = Visibility.Hidden;
                                stackPanelVehicle.Visibility = Visibility.Hidden;
                                custLookupControl.Visibility = Visibility.Hidden;
                                stackPanelSpaceType.Visibility = Visibility.Hidden;
                                break;
                            }
                        // Time keeping filters by employee and date range and allows printing.
                        case "TIME KEEPING":
                            {
                                btnPrintTripSheets.Visibility = Visibility.Visible;
                                stackPanelEmployee.Visibility = Visibility.Visible;
                                stackPanelToDate.Visibility = Visibility.Visible;
                                stackPanelFromDate.Visibility = Visibility.Visible;
                                stackPanelRun.Visibility = Visibility.Hidden;
                                stackPanelFundingSource.Visibility = Visibility.Hidden;
                                stackPanelVehicle.Visibility = Visibility.Hidden;
                                custLookupControl.Visibility = Visibility.Hidden;
                                stackPanelSpaceType.Visibility = Visibility.Hidden;
                                break;
                            }
                        // The revenue control is switched to its multi-day view so that it matches
                        // the from/to date range shown here. This is the only case in the method
                        // that changes stackPanelTripOther.
                        case "REVENUE":
                            {
                                _ucRevControl.CurViewContext = SchRevenueControl.ViewContext.MultiDay;
                                btnPrintTripSheets.Visibility = Visibility.Hidden;
                                stackPanelEmployee.Visibility = Visibility.Hidden;
                                stackPanelToDate.Visibility = Visibility.Visible;
                                stackPanelFromDate.Visibility = Visibility.Visible;
                                stackPanelRun.Visibility = Visibility.Hidden;
                                stackPanelFundingSource.Visibility = Visibility.Hidden;
                                stackPanelVehicle.Visibility = Visibility.Hidden;
                                custLookupControl.Visibility = Visibility.Hidden;
                                stackPanelSpaceType.Visibility = Visibility.Hidden;
                                stackPanelTripOther.Visibility = Visibility.Hidden;
                                break;
                            }
                    }
                }
            }
            catch
            {
                // swallow exceptions
            }
        }

        /// <summary>
        /// Gets all the vehicles in the system.
        /// </summary>
        private void getVehicleProxy_GetVehiclesCompleted(object sender, GetVehiclesCompletedEventArgs e)
        {
            // This is the first link of the load chain. The collections are rebuilt on each call,
            // not added to.
            _allVehicles = new ObservableCollection<VehicleSelect>();
            _dictVehicle = new Dictionary<int, Vehicle>();

            // A non-admin user with a non-empty VehicleIds list sees only those vehicles; for
            // example, VehicleIds {3, 7} keeps vehicles 3 and 7. Admins, and users whose list is
            // null or empty, see all vehicles.
            if (!((App)Application.Current).IsAdmin && ((App)Application.Current).User.VehicleIds != null && ((App)Application.Current).User.VehicleIds.Count > 0)
            {
                foreach (var item in e.Result.Where(x => ((App)Application.Current).User.VehicleIds.Contains(x.VehicleId)))
                {
                    // Entries whose name equals "(new vehicle)" are kept out of both the lookup
                    // and the selection list.
                    if (item.Name.CompareTo("(new vehicle)") != 0)
                    {
                        // Dictionary.Add throws ArgumentException on a repeated VehicleId, so each
                        // vehicle id in the result has to be unique.
                        _dictVehicle.Add(item.VehicleId, item);
                        _allVehicles.Add(new VehicleSelect { Vehicle = item, Selected = false });
                    }
                }
            }
            else
            {
                foreach (var item in e.Result)
                {
                    if (item.Name.CompareTo("(new vehicle)") != 0)
                    {
                        _dictVehicle.Add(item.VehicleId, item);
                        _allVehicles.Add(new VehicleSelect { Vehicle = item, Selected = false });
                    }
                }
            }

            SetVehicleDropDown();

            // BeginInvoke queues the status text change on the UI dispatcher instead of setting it
            // inline. The progress bar then marks step 2 of the chain.
            this.Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus, "Getting employees...");
            progressBar2.Value = 2;

            // The employee request starts only after the vehicles are stored. This keeps the fixed
            // order vehicles, employees, runs, HICFA values. The Completed handler is attached
            // before the asynchronous call is made.
            Service1Client getEmployeeProxy = ((App)Application.Current).GetSVServiceClient();
            getEmployeeProxy.GetEmployeesQuickCompleted += new EventHandler<GetEmployeesQuickCompletedEventArgs>(getEmployeeProxy_GetEmployeesQuickCompleted);
            getEmployeeProxy.GetEmployeesQuickAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Gets all the employees in the system.
        /// </summary>
        private void getEmployeeProxy_GetEmployeesQuickCompleted(object sender, GetEmployeesQuickCompletedEventArgs e)
        {
            // As with vehicles, a repeated EmployeeId makes Dictionary.Add throw.
            _dictEmp = new Dictionary<int, NEmployee>();
            _allEmployees = new ObservableCollection<EmployeeSelect>();

            foreach (var item in e.Result)
            {
                _dictEmp.Add(item.EmployeeId, item);
                var employeeNew = new CymeVel.Model.EmployeeSelect { Employee = item, Selected = false };
                // Each wrapper's PropertyChanged is hooked so that selecting or clearing a driver
                // updates the run selector's enabled state.
                employeeNew.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(empSelect_PropertyChanged);
                _allEmployees.Add(employeeNew);
            }
            // This uses the same active/inactive rule as SetEmployeeDropdown, applied to the
            // freshly built list.
            cboEmployee.ItemsSource = _allEmployees.Where(x => x.Employee.Inactive == false || _checkBoxShowInactiveEmployees.IsChecked.Value).ToList();

            this.Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus, "Getting runs...");
            progressBar2.Value = 3;

            Service1Client getRunsProxy = ((App)Application.Current).GetSVServiceClient();
            getRunsProxy.GetServiceWorkTemplatesCompleted += new EventHandler<GetServiceWorkTemplatesCompletedEventArgs>(getRunsProxy_GetServiceWorkTemplatesCompleted);
            getRunsProxy.GetServiceWorkTemplatesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        private void empSelect_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // While at least one driver is selected, the run combo and the select-all-runs button
            // are disabled. They come back only when the selected-driver count returns to 0, which
            // makes the two filters mutually exclusive.
            btnSelectAllRun.IsEnabled = cboRun.IsEnabled = GetSelectedDrivers().Count() == 0;
        }

        /// <summary>
        /// Gets all the service work templates in the system.
        /// </summary>
        private void getRunsProxy_GetServiceWorkTemplatesCompleted(object sender, GetServiceWorkTemplatesCompletedEventArgs e)
        {
            // The vehicle restriction here matches each run's vehicle id against the user's
            // VehicleIds, using the same admin and empty-list rules as the vehicle load.
            if (!((App)Application.Current).IsAdmin && ((App)Application.Current).User.VehicleIds != null && ((App)Application.Current).User.VehicleIds.Count > 0)
            {
                foreach (var item in e.Result.Where(x => ((App)Application.Current).User.VehicleIds.Contains(x.Vehicle.VehicleId)))
                {
                    TemplateRunSelect trSelect = new TemplateRunSelect { Run = item, Selected = false };
                    trSelect.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(tempRun_PropertyChanged);
                    // Runs are appended to _templateRunList, which this handler never clears or
                    // recreates.
                    _templateRunList.Add(trSelect);
                }
            }
            else
            {
                foreach (var item in e.Result)
                {
                    TemplateRunSelect trSelect = new TemplateRunSelect { Run = item, Selected = false };
                    trSelect.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(tempRun_PropertyChanged);
                    _templateRunList.Add(trSelect);
                }
            }

            // This is the last service call of the chain. Its Completed handler finishes
            // initialization.
            Service1Client getHicfProxy = ((App)Application.Current).GetSVServiceClient();
            getHicfProxy.GetHICFAValuesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            getHicfProxy.GetHICFAValuesCompleted += new EventHandler<GetHICFAValuesCompletedEventArgs>(getHicfProxy_GetHICFAValuesCompleted);
        }

        private void tempRun_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // This mirrors empSelect_PropertyChanged: any selected run disables the employee combo
            // and the select-all-employees button until no run is selected.
            btnSelectAllEmployee.IsEnabled = cboEmployee.IsEnabled = GetSelectedRuns().Count() == 0;
        }

        /// <summary>
        /// Get the hicf values from SV as we need this for the hicf reporting options.
        /// </summary>
        private void getHicfProxy_GetHICFAValuesCompleted(object sender, GetHICFAValuesCompletedEventArgs e)
        {            
            // The HICFA values are kept for the later report options that need them.
            _hicfValues = e.Result;
            this.Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus, "Initalization complete!");

            // The run dropdown is filled only here, after the full run list has been loaded.
            SetTemplateRunDropDown();
            progressBar2.Value = 4;
            // The controls grid is made visible at zero opacity before the progress fade-out
            // begins. Its completion handler then hides the progress overlay and restores the
            // cursor.
            gridControls.Opacity = 0;
            gridControls.Visibility = Visibility.Visible;
            StoryboardProgressFadeOut.Completed += new EventHandler(StoryboardProgressFadeOut_Completed);
            StoryboardProgressFadeOut.Begin();
        }

        /// <summary>
        /// This helper is invoked through Dispatcher.BeginInvoke, so each status message is set
        /// when the dispatcher processes the queued call.
        /// </summary>
        private void ChangeTextBlock(TextBlock tb, string text)
        {
            tb.Text = text;

        }

        /// <summary>
        /// This handler stays subscribed after it runs, because it never detaches itself.
        /// </summary>
        private void StoryboardProgressFadeOut_Completed(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            gridProgress.Visibility = Visibility.Hidden;
        }  

        #region Trip Billing
        /// <summary>
        /// Start off with a Routed distance calculation then exports the data
        /// </summary>
        private void btnExcelExportBillingTripSheet_Click(object sender, RoutedEventArgs e)
        {
            // Trace of one click: if distances are not yet updated and the user answers Yes, the
            // wait overlay fades in and nothing is exported on this click. If the user answers No,
            // the flag is set and the export happens now. If the flag was already set, the export
            // runs without asking.
            bool exportPerformed = false;
            if (_routedDistanceUpdated == false)
            {
                if (MessageBox.Show("Update Routed Distances?", "Distance Update Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // The border is made visible at zero opacity so that the fade-in storyboard
                    // starts it from transparent.
                    borderWait.Visibility = Visibility.Visible;
                    borderWait.Opacity = 0;
                    StoryboardStatusFadeIn.Completed += new EventHandler(StoryboardStatusFadeIn_Completed);
                    StoryboardStatusFadeIn.Begin();
                }
                else
                {
                    exportPerformed = true;
                    this._routedDistanceUpdated = true;
                }
            }
            else
            {
                exportPerformed = true;
            }

            if (exportPerformed)
            {
                // The dialog defaults to CSV. FilterIndex 1 selects the CSV filter, with "All
                // files" as the second option.
                var dlg = new SaveFileDialog()
                {
                    DefaultExt = "csv",
                    Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                    FilterIndex = 1
                };

                var isFileWritten = false;

                // ShowDialog returns bool?. Comparing it with true means a cancelled or closed
                // dialog writes nothing and shows no message.
                if (dlg.ShowDialog() == true)
                {
                    this.Cursor = Cursors.Wait;
                    // The whole CSV is built in memory before the file is opened, with the wait
                    // cursor shown while it builds.
                    var sb = ExportBillingDataGrid();
                    this.Cursor = Cursors.Arrow;

                    try
                    {
                        // OpenFile opens the chosen file for writing. Any I/O error is shown in a
                        // message box, and isFileWritten stays false.
                        using (System.IO.Stream fileData = dlg.OpenFile())
                        {
                            using (var sw = new StreamWriter(fileData))
                            {
                                sw.Write(sb);
                                sw.Close();
                            }
                            fileData.Close();
                            isFileWritten = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                // The success message appears only when the write completed without an exception.
                if (isFileWritten)
                {
                    MessageBox.Show("File '" + dlg.SafeFileName + "' created.",
                                    "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Exports the Billing result grid as CSV text.
        /// </summary>
        /// <returns>The content as plain text.</returns>
        public string ExportBillingDataGrid()
        {
            // With no billing results loaded, the export returns an empty string. The chosen file
            // is then written empty and still reported as created.
            if (_currentTripCharges == null)
            {
                return string.Empty;
            }

            var sb = new System.Text.StringBuilder();

            // add headers
            sb.Append(CymeVel.Model.SchTrip.ReportHeader1());
            // The leading comma continues the header after ReportHeader1's columns. The 27 quoted
            // names here must stay in the same order as the 27 values each row appends below, or
            // the columns will shift.
            sb.Append(",\"Charge\",\"Unit\",\"Qty\",\"Rate\",\"Ext Amount\",\"Payment Type\",\"Payment Amount\",\"Adjustment Type\",\"Adjustment Amount\",\"DOB\",\"Authorization\",\"Procedure Code\",\"FS Account No\",\"Trip Id\",\"Mailing Address To\",\"Mailing Address\",\"Mailing Address1\",\"Mailing City\",\"Mailing State\",\"Mailing Zip\",\"Email\",\"Mod\",\"Mod1\",\"Misc1\",\"Misc2\",\"Misc3\",\"Misc4\"");
            sb.Append("\r\n");

            foreach (var tc in _currentTripCharges)
            {
                // Each row starts with ReportRow1's columns, then ",\"" opens the first quoted
                // field. Each "\",\"" closes one field and opens the next, and the final "\""
                // closes the last. A trip with no charge therefore gives ,"","","",... for the
                // charge columns.
                sb.Append(tc.Trip.ReportRow1());
                sb.Append(",\"");
                sb.Append(tc.Charge == null ? string.Empty : tc.Charge.Description);
                sb.Append("\",\"");
                sb.Append(tc.Charge == null ? string.Empty : tc.Charge.Unit);
                sb.Append("\",\"");
                sb.Append(tc.Charge == null ? string.Empty : tc.Charge.Qty.ToString());
                sb.Append("\",\"");
                // For each charge field, a null charge gives an empty field first; otherwise
                // HideChargeInfo blanks the rate and the extended amount while the description,
                // unit and quantity still appear.
                sb.Append(tc.Charge == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo ? string.Empty : tc.Charge.Rate.ToString());
                sb.Append("\",\"");
                sb.Append(tc.Charge == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo ? string.Empty : tc.Charge.ExtAmount.ToString());
                sb.Append("\",\"");
                // Payment type and amount come from BillingHistory and stay empty when it is null.
                // HideChargeInfo also blanks the amount.
                sb.Append(tc.BillingHistory == null ? string.Empty : tc.BillingHistory.Type.ToString());
                sb.Append("\",\"");
                sb.Append(tc.BillingHistory == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo ? string.Empty : tc.BillingHistory.Amount.Value.ToString());
                sb.Append("\",\"");
                // Adjustment columns follow the same pattern as payments, using BillingAdjustment.
                sb.Append(tc.BillingAdjustment == null ? string.Empty : tc.BillingAdjustment.Type.ToString());
                sb.Append("\",\"");
                sb.Append(tc.BillingAdjustment == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo ? string.Empty : tc.BillingAdjustment.Amount.Value.ToString());
                sb.Append("\",\"");
                // The date of birth uses the current culture's short date format and is left blank
                // when it has no value.
                sb.Append(!tc.Trip.TripCustomer.DateOfBirth.HasValue ? string.Empty : tc.Trip.TripCustomer.DateOfBirth.Value.ToShortDateString());
                sb.Append("\",\"");
                sb.Append(tc.Charge == null ? string.Empty : tc.Charge.AuthNo);
                sb.Append("\",\"");
                sb.Append(tc.Charge == null ? string.Empty : tc.Charge.ProcedureCode);
                sb.Append("\",\"");
                // The account number is left blank when the trip has no funding source.
                sb.Append(tc.Trip.FundingSource != null ? tc.Trip.FundingSource.AccountNumber : string.Empty);
                sb.Append("\",\"");
                // The Trip Id column is filled from the pickup event's ServiceId.
                sb.Append(tc.Trip.PickupEvent.ServiceId);
                sb.Append("\",\"");
                // Each customer mailing and contact field becomes an empty string when it is null
                // or empty.
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.MailingAddressTo) ? string.Empty : tc.Trip.TripCustomer.MailingAddressTo);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.MailingAddress) ? string.Empty : tc.Trip.TripCustomer.MailingAddress);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.MailingAddress1) ? string.Empty : tc.Trip.TripCustomer.MailingAddress1);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.MailingCity) ? string.Empty : tc.Trip.TripCustomer.MailingCity);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.MailingState) ? string.Empty : tc.Trip.TripCustomer.MailingState);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.MailingZip) ? string.Empty : tc.Trip.TripCustomer.MailingZip);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.Email) ? string.Empty : tc.Trip.TripCustomer.Email);
                sb.Append("\",\"");
                // Modifiers are hidden under the same HideChargeInfo rule as the amounts, and are
                // also blank when the charge has none.
                sb.Append(tc.Charge == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo || string.IsNullOrEmpty(tc.Charge.Modifier) ? string.Empty : tc.Charge.Modifier);
                sb.Append("\",\"");
                sb.Append(tc.Charge == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo || string.IsNullOrEmpty(tc.Charge.Modifier1) ? string.Empty : tc.Charge.Modifier1);
                sb.Append("\",\"");
                // The four ClientDefined customer fields fill the Misc1 to Misc4 columns in order.
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.ClientDefined1) ? string.Empty : tc.Trip.TripCustomer.ClientDefined1);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.ClientDefined2) ? string.Empty : tc.Trip.TripCustomer.ClientDefined2);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.ClientDefined3) ? string.Empty : tc.Trip.TripCustomer.ClientDefined3);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(tc.Trip.TripCustomer.ClientDefined4) ? string.Empty : tc.Trip.TripCustomer.ClientDefined4);
                sb.Append("\"");

                // Rows end with CRLF, the line ending the header uses as well.
                sb.Append("\r\n");

            }

            // One extra CRLF follows the last row, so the file ends with a blank line.
            sb.Append("\r\n");

            return sb.ToString();
        }
        #endregion

        #endregion
    }
}
