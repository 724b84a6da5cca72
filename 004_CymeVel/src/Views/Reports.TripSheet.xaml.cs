/*
 * Builds the printable trip sheets for the Reports page, one or more per driver, and the
 * per-driver list those sheets are built from. CreateEmployeeTripList turns the drivers found in
 * _allTripsGetSchDay into EmployeeTrips entries, taking vehicle details from the matching run in
 * _runList. CreateTripSheetReport reads that _employeeTriplist, so the list is expected to be
 * built first. For each driver, sorted by last then first name, it gathers the trips and renders
 * either a custom-column sheet into stackPanelScroll or one agency-style form into
 * stackPanelLogisticareScroll. At the end it replaces _allTripsGetSchDay with only the trips it
 * placed on a sheet and binds them to the export grid of the active tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Documents;
using Microsoft.Maps.MapControl.WPF;
using SVModel;
using SchAlgoLib.Model;
using SVInfrastructure;
using CymeVel.User_Controls;
using System.Collections.ObjectModel;
using SchAlgoLib.Model;
using CymeVel.Model;
using Xceed.Wpf.Toolkit;
using BingMapsRESTToolkit;
using System.Windows.Controls;
using IronXL;
using CymeVel.Tools;
using Point = System.Windows.Point;
using DateTime = System.DateTime;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
    {
        #region Logistisare TripSheet made graphic user control

        /// <summary>
        /// Renders the trip sheets for every driver in _employeeTriplist and fills the export grid,
        /// unless there are more trips than MAX_TRIP_FOR_PRINT, in which case only a message is
        /// shown.
        /// </summary>
        private void CreateTripSheetReport()
        {
            // The tab is read once and decides three things: which grid is configured, which sheet
            // receives rows, and which panel is filled.
            var isUserLookingAtStandardTab = this.UserLookingAtStandardTab();
            // Both panels are cleared so that running the report again does not leave earlier
            // sheets stacked above the new ones.
            this.stackPanelScroll.Children.Clear();
            this.stackPanelLogisticareScroll.Children.Clear();

            UpdateGridInfo();

            // Reset here and filled with the id of each driver who ends up with at least one trip
            // on a sheet.
            _driversForTrips = new List<int>();

            ObservableCollection<SchTrip> takenTrips = new ObservableCollection<SchTrip>();

            // Over the limit, no sheet is built and _allTripsGetSchDay is left unchanged; the else
            // branch only shows a message with the trip count.
            if (_allTripsGetSchDay.Count <= MAX_TRIP_FOR_PRINT)
            {
                if (isUserLookingAtStandardTab == false)
                {
                    TripSheetDisplayTool.ConfigureDataGrid(this.dataGridExportCustom, TripSheetColDefTool.CurActiveTripSheetDef);
                }
                else
                {
                    TripSheetDisplayTool.ConfigureDataGrid(this.dataGridExportStandard, TripSheetDisplayOptions.LogisticareLogSheetStyle);
                }

                ObservableCollection<SchTrip> displayTakenTrips = new ObservableCollection<SchTrip>();

                SchTrip myTrip = new SchTrip();
                int ambTrips = 0;

                // Totals keyed by RunId; only the value for the driver's first run is used, and
                // only as the odometer total on the Paratransit PTS form.
                Dictionary<int, decimal> geoCoordTotal = GetTotalChargesPerRuns();
                decimal totalOdometer = 0;
                int paraTrans = 0;

                foreach (EmployeeTrips employee in _employeeTriplist.OrderBy(x => x.LastName).ThenBy(x => x.FirstName))
                {
                    // The page total is computed once, on the first driver, and reused for the
                    // rest. For example, if GetTotalPages(5) returns 3, every PTS form gets 3. If
                    // it returns 0, it is recomputed for the next driver.
                    int totPages = ambTrips == 0 ? GetTotalPages(5) : ambTrips;
                    ambTrips = totPages;

                    // Trips that carry a run are preferred. Only when the driver has none does the
                    // fallback below take all of the driver's trips, run or not. Both queries are
                    // in service-date and then pickup-sequence order.
                    var trips = _allTripsGetSchDay.Where(x => x.DriverEmployeeId == employee.EmployeeId && x.TripRun != null).OrderBy(x => x.ServiceDate).ThenBy(x => x.PickupEvent.EventSequence);

                    if (trips.Count() == 0)
                    {
                        trips = _allTripsGetSchDay.Where(t => t.DriverEmployeeId == employee.EmployeeId).OrderBy(t => t.ServiceDate).ThenBy(t => t.PickupEvent.EventSequence);
                    }

                    // A driver with no trips gets no sheet and is not added to _driversForTrips.
                    if (trips.Count() > 0)
                    {
                        string mils = string.Empty;
                        string milsEnd = string.Empty;
                        if (trips.Count() > 0)
                        {
                            // The header's pullout and pullin text and the odometer total come
                            // from the driver's earliest trip in the sort order.
                            myTrip = trips.ElementAt(0);
                            // If the trip has no run, one is rebuilt from _runList using the
                            // pickup event's RunId. When no run matches, TripRun stays null and
                            // the odometer total is taken as zero.
                            if (myTrip.TripRun == null)
                            {
                                NRun run = _runList.Where(x => x.RunId.Equals(myTrip.PickupEvent.RunId)).FirstOrDefault();
                                if(run != null)
                                {
                                    myTrip.TripRun = new SchRun(run, false);
                                }
                            }
                            // Falls back to 0 when the trip still has no run or
                            // GetTotalChargesPerRuns has no entry for its RunId.
                            totalOdometer = myTrip.TripRun != null && geoCoordTotal.ContainsKey(myTrip.TripRun.RunId) ? geoCoordTotal[myTrip.TripRun.RunId] : 0;

                            // Builds the start and end header text as time, then ", Odometer:",
                            // then the reading. For example, pullout 07:30 with begin odometer
                            // 1200 gives "07:30, Odometer:1200". With no pullout time and no
                            // reading, the result is just "Odometer:".
                            mils = myTrip.TripRun?.PulloutDateTime != null ? myTrip.TripRun.PulloutDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty;

                            milsEnd = myTrip.TripRun?.PullinDateTime != null ? myTrip.TripRun.PullinDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty;
                            mils += string.IsNullOrEmpty(mils) ? "Odometer:" : ", Odometer:";
                            milsEnd +=string.IsNullOrEmpty(milsEnd) ? "Odometer:" : ", Odometer:";
                            mils += myTrip.TripRun?.OdometerBegin != null ? myTrip.TripRun.OdometerBegin.Value.ToString() : string.Empty;
                            milsEnd += myTrip.TripRun?.OdometerEnd != null ? myTrip.TripRun.OdometerEnd.Value.ToString() : string.Empty;
                        }

                        // Extra billing information is looked up only when the driver's trips
                        // share exactly one funding source. With none or several, additionalInfo
                        // stays null and only the AHCCCS form receives it.
                        var distinctFundingSources = trips.Where(x => x.FundingSource != null).Select(x => x.FundingSource).Distinct().ToList();
                        HICFAValues additionalInfo = null;
                        if (distinctFundingSources.Count == 1)
                        {
                            // When the funding source has no AddlCoRowId, the HICFA row with an
                            // empty RowId is taken. Otherwise the row whose RowId equals
                            // AddlCoRowId is taken.
                            additionalInfo = _hicfValues.Where(x => (x.RowId == Guid.Empty && distinctFundingSources[0].AddlCoRowId == null) || x.RowId == distinctFundingSources[0].AddlCoRowId).FirstOrDefault();
                        }

                        _driversForTrips.Add(employee.EmployeeId);

                        string driverLicenseNum = string.Empty;
                        if (!string.IsNullOrEmpty(employee.DriverLicenceNumber))
                        {
                            driverLicenseNum = ", " + employee.DriverLicenceNumber;
                        }

                        string employeeUMPI = string.Empty;
                        if (!string.IsNullOrEmpty(employee.UMPI))
                        {
                            employeeUMPI = string.Format(", {0}", employee.UMPI);
                        }

                        // The custom-column sheet is built for every driver, even on the standard
                        // tab, but it only receives rows and is only shown when the custom tab is
                        // active.
                        TripSheetPrintPage1 tripSheet = new TripSheetPrintPage1(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, GetProviderName(),
                      employee.FirstName + " " + employee.LastName + driverLicenseNum + employeeUMPI + (employee.BreakMinutes != null ? ", Break Minutes:" + employee.BreakMinutes.ToString() : string.Empty),
                      employee.VIN + " / " + (string.IsNullOrEmpty(employee.LicencePlateNum) ? string.Empty : employee.LicencePlateNum), employee, mils, milsEnd, TripSheetColDefTool.CurActiveTripSheetDef);

                        LogisticareTripSheet logistiCareTripSheet = null;
                        LogisticareTripSheetAZ logistiCareTripSheet_AZ = null;
                        LogisticareTripSheetVA logistiCareTripSheet_VA = null;
                        LogisticareTripSheetMA logistiCareTripSheet_MA = null;
                        AHCCCSTripSheet ahccccsTripSheet_AZ = null;
                        LogisticareTripSheetRI logistiCareTripSheet_RI = null;
                        MTMTexasTripSheet mtmTexasTripSheet = null;
                        SETransTripSheet seTransTripSheet = null;
                        ParatransitPTSTripSheet PTSForm = null;
                        // At most one form variable is set per driver, chosen by the configured
                        // style. The others stay null, and the null checks in the row loop and
                        // after it route each trip to that one form.
                        switch (TripSheetDisplayOptions.LogisticareLogSheetStyle)
                        {
                            case TripSheetDisplayOptions.LogisticareStyle.Standard:
                                logistiCareTripSheet = new LogisticareTripSheet(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, GetProviderName(),
                                 employee.FirstName + " " + employee.LastName + driverLicenseNum + employeeUMPI, employee.VIN, employee, TripSheetDisplayOptions.LogisticareStandardHeader);

                                logistiCareTripSheet.Width = 1024;
                                logistiCareTripSheet.Height = 768;
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.Arizona:
                                logistiCareTripSheet_AZ = new LogisticareTripSheetAZ(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, GetProviderName(),
                                employee.FirstName + " " + employee.LastName + driverLicenseNum + employeeUMPI, employee.VIN, employee);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.Virginia:
                                logistiCareTripSheet_VA = new LogisticareTripSheetVA(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, GetProviderName(),
                                employee.FirstName + " " + employee.LastName + driverLicenseNum + employeeUMPI, employee.VIN, employee, GetLogisticareAccountNum(), mils, milsEnd);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.Maine:
                                logistiCareTripSheet_MA = new LogisticareTripSheetMA(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, GetProviderName(),
                                employee.FirstName + " " + employee.LastName + driverLicenseNum + employeeUMPI, employee.VIN, employee, GetLogisticareAccountNum(), mils, milsEnd);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona:
                                ahccccsTripSheet_AZ = new AHCCCSTripSheet(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value,
                                    employee.FirstName + " " + employee.LastName, employee.VehicleName, employee.CapacityType, employee, additionalInfo);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.RhodeIsland:
                                logistiCareTripSheet_RI = new LogisticareTripSheetRI(GetProviderName(), employee.FirstName + " " + employee.LastName, employee.VIN, employee, datePickerTripSheetTo.SelectedDate.Value);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.MTMTX:
                                mtmTexasTripSheet = new MTMTexasTripSheet(employee.VIN, employee.CapacityType, employee.LastName + ", " + employee.FirstName,
                                    employee.DriverLicenceNumber, null, null, string.Empty, employee);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.SETRANS:
                                // _dictVehicle is indexed directly, so a driver whose VehicleId
                                // has no entry raises KeyNotFoundException here.
                                seTransTripSheet = new SETransTripSheet(employee.LicencePlateNum, employee.FirstName + " " + employee.LastName, employee.VIN, employee.EndingOdometer, datePickerTripSheetTo.SelectedDate.Value.ToShortDateString(), this._dictVehicle[employee.VehicleId].Comment, employee);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.ParatransitPTS:
                                paraTrans++;
                                // paraTrans numbers the PTS pages across all drivers in this
                                // report. It is incremented before each new form, so the first
                                // form built is page 1.
                                PTSForm = new ParatransitPTSTripSheet(employee, myTrip.TripRun, this.GetProviderName(), totalOdometer, totPages, paraTrans);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.Access2Care:
                                var tripSheetA2C = new Access2CareTripSheet(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, GetProviderName(),
                                employee.FirstName + " " + employee.LastName + driverLicenseNum + employeeUMPI, employee.VIN, employee, TripSheetDisplayOptions.LogisticareStandardHeader);
                                tripSheetA2C.Width = 1024;
                                tripSheetA2C.Height = 768;
                                break;
                        }
                        
                        // Holds picks already printed beside their drop, so the AHCCCS branch does
                        // not print them a second time.
                        HashSet<SchTrip> pairedPicks = new HashSet<SchTrip>();
                        foreach (var trip in trips)
                        {
                            // Every trip of a driver with a sheet is kept for the grid and for the
                            // new _allTripsGetSchDay, whichever form receives it.
                            takenTrips.Add(trip);
                            displayTakenTrips.Add(trip);

                            // On the custom tab, every trip goes to tripSheet. Otherwise, the
                            // first non-null form in this chain receives the trip.
                            if (isUserLookingAtStandardTab == false)
                            {
                                tripSheet.AddRow(trip);
                            }
                            else if (logistiCareTripSheet != null)
                            {
                                logistiCareTripSheet.AddRow(trip);
                            }
                            else if (logistiCareTripSheet_AZ != null)
                            {
                                logistiCareTripSheet_AZ.AddRow(trip);
                            }
                            else if (logistiCareTripSheet_VA != null)
                            {
                                logistiCareTripSheet_VA.AddRow(trip);
                            }
                            else if (logistiCareTripSheet_MA != null)
                            {
                                logistiCareTripSheet_MA.AddRow(trip);
                            }
                            else if (ahccccsTripSheet_AZ != null && !pairedPicks.Contains(trip))
                            {
                                // Stays null for picks and for a drop with no matching pick;
                                // AddRow is then given only the trip itself.
                                SchTrip immediateTrip = null;
                                if (trip.TheTripType == RunEventEnum.TripType.Drop)
                                {
                                    // The pick for the same customer on the same service date is
                                    // paired with this drop on a single row. The pick is then
                                    // recorded as paired so it is not printed again if it comes
                                    // later in the order.
                                    immediateTrip = trips.Where(x => x.TripCustomer.CustomerId == trip.TripCustomer.CustomerId && x.ServiceDate == trip.ServiceDate && x.TheTripType == RunEventEnum.TripType.Pick).FirstOrDefault();
                                    if (immediateTrip != null)
                                    {
                                        pairedPicks.Add(immediateTrip);
                                    }
                                    
                                }
                                
                                // On the AHCCCS form, one row can carry both the drop and its
                                // pick.
                                ahccccsTripSheet_AZ.AddRow(trip, immediateTrip);
                            }
                            else if (logistiCareTripSheet_RI != null)
                            {
                                logistiCareTripSheet_RI.AddRow(trip);
                            }
                            else if (mtmTexasTripSheet != null)
                            {
                                // AddRow returns false when the current page takes no more rows.
                                // The full page is added to the panel, a new page is started for
                                // the same driver, and the trip goes on that new page.
                                if (!mtmTexasTripSheet.AddRow(trip))
                                {
                                    this.stackPanelLogisticareScroll.Children.Add(mtmTexasTripSheet);
                                    mtmTexasTripSheet = new MTMTexasTripSheet(employee.VIN, employee.CapacityType, employee.LastName + ", " + employee.FirstName,
                                     employee.DriverLicenceNumber, null, null, string.Empty, employee);
                                    mtmTexasTripSheet.AddRow(trip);
                                }
                            }
                            else if (seTransTripSheet != null)
                            {
                                if (!seTransTripSheet.AddRow(trip))
                                {
                                    // Same paging as the MTM form: the full page is shown and a
                                    // fresh sheet is started with the trip that did not fit.
                                    this.stackPanelLogisticareScroll.Children.Add(seTransTripSheet);
                                    seTransTripSheet = new SETransTripSheet(employee.LicencePlateNum, employee.FirstName + ", " + employee.LastName, employee.VIN, employee.EndingOdometer, datePickerTripSheet.SelectedDate.Value.ToShortDateString(), this._dictVehicle[employee.VehicleId].Comment, employee);
                                    seTransTripSheet.AddRow(trip);
                                }
                            }
                            else if (PTSForm != null)
                            {
                                if (!PTSForm.AddRow(trip))
                                {
                                    // The page number is advanced before the new form is created,
                                    // so the new page carries the next number and the same page
                                    // total.
                                    paraTrans++;
                                    this.stackPanelLogisticareScroll.Children.Add(PTSForm);
                                    PTSForm = new ParatransitPTSTripSheet(employee, myTrip.TripRun, this.GetProviderName(), totalOdometer, totPages, paraTrans);
                                    PTSForm.AddRow(trip);
                                }
                            }
                        }

                        // After the loop, the custom sheet is shown on a white background whose
                        // width depends on the definition's orientation.
                        if (isUserLookingAtStandardTab == false)
                        {
                            Border border = new Border();
                            border.Width = TripSheetColDefTool.CurActiveTripSheetDef.IsPortrait ? 816 : 1056;
                            border.Background = new SolidColorBrush(Colors.White);
                            border.Child = tripSheet;
                            this.stackPanelScroll.Children.Add(border);
                        }
                        else
                        {
                            // Only the driver's last, or only, page is added here; earlier full
                            // pages of the paging forms were already added inside the loop.
                            if (logistiCareTripSheet != null)
                            {
                                this.stackPanelLogisticareScroll.Children.Add(logistiCareTripSheet);
                            }
                            else if (logistiCareTripSheet_AZ != null)
                            {
                                this.stackPanelLogisticareScroll.Children.Add(logistiCareTripSheet_AZ);
                            }
                            else if (logistiCareTripSheet_VA != null)
                            {
                                this.stackPanelLogisticareScroll.Children.Add(logistiCareTripSheet_VA);
                            }
                            else if (logistiCareTripSheet_RI != null)
                            {
                                this.stackPanelLogisticareScroll.Children.Add(logistiCareTripSheet_RI);
                            }
                            else if (logistiCareTripSheet_MA != null)
                            {
                                this.stackPanelLogisticareScroll.Children.Add(logistiCareTripSheet_MA);
                            }
                            else if (ahccccsTripSheet_AZ != null)
                            {
                                this.stackPanelLogisticareScroll.Children.Add(ahccccsTripSheet_AZ);
                            }
                            else if (mtmTexasTripSheet != null)
                            {
                                this.stackPanelLogisticareScroll.Children.Add(mtmTexasTripSheet);
                            }
                            else if (seTransTripSheet != null)
                            {
                                this.stackPanelLogisticareScroll.Children.Add(seTransTripSheet);
                            }
                            else if (PTSForm != null)
                            {
                                this.stackPanelLogisticareScroll.Children.Add(PTSForm);
                            }
                        }
                    }
                }

                // From here on, _allTripsGetSchDay holds only the trips placed on a sheet. Trips
                // of drivers missing from _employeeTriplist are dropped from it.
                _allTripsGetSchDay = takenTrips;

                // Only the grid of the visible tab gets the trips, matching the grid configured at
                // the start.
                if (isUserLookingAtStandardTab == false)
                {
                    this.dataGridExportCustom.ItemsSource = displayTakenTrips;

                }
                else
                {
                    this.dataGridExportStandard.ItemsSource = displayTakenTrips;
                }

                // Called again so that the grid information reflects the trimmed trip list rather
                // than the one read at the start.
                UpdateGridInfo();
            }
            else
            {
                TextBlock txbTitle = new TextBlock();
                // The placeholder in NO_PRINT_MESSAGE is replaced by the actual trip count, so the
                // user sees why nothing was rendered.
                txbTitle.Text = NO_PRINT_MESSAGE.Replace(NUM_TRIP_REPLACE, _allTripsGetSchDay.Count.ToString());
                txbTitle.TextWrapping = TextWrapping.Wrap;
                txbTitle.FontSize = 24;
                txbTitle.Width = 350;
                this.stackPanelScroll.Children.Add(txbTitle);
            }
        }
        #endregion


        #region carry over function from original Reports class to deliver clean Employee Data

        /// <summary>
        /// Builds _employeeTriplist with one EmployeeTrips per driver found in the loaded trips,
        /// filled with employee data from _dictEmp and vehicle data from one of that driver's runs.
        /// </summary>
        private void CreateEmployeeTripList()
        {
            // Runs before the trips are read, because the employee ids are taken from the trips'
            // TripRun below.
            UpdateTripRuns();

            // A new list each call, so entries from an earlier report are not carried over.
            _employeeTriplist = new List<EmployeeTrips>();

            Dictionary<int, EmployeeTrips> dictEmployeeTrips = new Dictionary<int, EmployeeTrips>();

            List<int> empIdFromTrips = null;
            // When any employee is selected in the filter, drivers come from the trips'
            // DriverEmployeeId. Otherwise they come from the run's EmployeeId, skipping trips
            // without a run. In both cases the ids are distinct.
            if (_allEmployees.Where(x => x.Selected).Count() > 0)
            {
                empIdFromTrips = _allTripsGetSchDay.Select(x => x.DriverEmployeeId).Distinct().ToList();
            }
            else
            {
                empIdFromTrips = _allTripsGetSchDay.Where(x => x.TripRun != null).Select(x => x.TripRun.EmployeeId).Distinct().ToList();
                
            }


            foreach (int driverId in empIdFromTrips)
            {
                // Ids with no entry in _dictEmp produce no EmployeeTrips, so those drivers get no
                // sheet.
                if (_dictEmp.ContainsKey(driverId))
                {
                    var employee = _dictEmp[driverId];
                    int empRunId = 0;
                    if (_allEmployees.Where(x => x.Selected).Count() > 0)
                    {
                        // First cannot fail here, because driverId was taken from these same trips
                        // under the same filter. The pickup RunId of that first trip chooses which
                        // run supplies the vehicle details.
                        empRunId = _allTripsGetSchDay.Where(x => x.DriverEmployeeId.Equals(driverId)).Select(x => x.PickupEvent.RunId).First();
                    }
                    else
                    {
                        // Mirrors the unselected branch above. It matches on the run's EmployeeId,
                        // so the id found earlier always has at least one trip here.
                        empRunId = _allTripsGetSchDay.Where(x => x.TripRun != null && x.TripRun.EmployeeId.Equals(driverId)).Select(x => x.PickupEvent.RunId).First();
                    }
                    var run = _runList.Where(x => x.RunId.Equals(empRunId)).FirstOrDefault();
                    // If no run in _runList has that RunId, the driver is left out of the list and
                    // so gets no trip sheet.
                    if(run != null)
                    {
                        if (!dictEmployeeTrips.ContainsKey(driverId))
                        {
                            // Vehicle, capacity and signature strokes come from the run. Name,
                            // licence number and UMPI come from the employee, with empty strings
                            // used when those are missing.
                            EmployeeTrips employeeTrip = new EmployeeTrips()
                            {
                                CapacityType = run.CapacityType,
                                VehicleName = run.VehicleName,
                                VehicleId = run.VehicleId,
                                EmployeeId = employee.EmployeeId,
                                FirstName = employee.FirstName,
                                LastName = employee.LastName,
                                TripList = new ObservableCollection<SchTrip>(),
                                VIN = run.VIN,
                                LicencePlateNum = run.VehicleLPNum,
                                DriverLicenceNumber = employee != null && !string.IsNullOrEmpty(employee.DLNumber) ? employee.DLNumber : string.Empty,
                                SignatureStrokes = run.XAMLStrokes,
                                UMPI = string.IsNullOrEmpty(employee.UMPI) ? string.Empty : employee.UMPI
                            };

                            // The dictionary guards against a second entry per driver. The list
                            // keeps the order found; CreateTripSheetReport sorts it by name
                            // itself.
                            dictEmployeeTrips.Add(driverId, employeeTrip);
                            _employeeTriplist.Add(employeeTrip);
                        }
                        else if (dictEmployeeTrips[driverId].SignatureImage == null && !string.IsNullOrEmpty(run.XAMLStrokes))
                        {
                            dictEmployeeTrips[driverId].SignatureStrokes = run.XAMLStrokes;
                        }
                    }
                }
            }
        }
        #endregion


    }
}
