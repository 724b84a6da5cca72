/*
 * Builds the by-run trip sheet report for the selected dates. Each valid run that has trips, taken
 * in run-name order, gets one or more sheets of its trips sorted by pickup time, and every trip
 * placed on a sheet is also collected for an export data grid. The tab being viewed picks the
 * layout. The custom tab fills one TripSheetPrintPage1 per run into stackPanelScroll, while the
 * standard tab fills the broker layout chosen by TripSheetDisplayOptions.LogisticareLogSheetStyle
 * into stackPanelLogisticareScroll. Header text comes from the run, its drivers and vehicles, and
 * for some layouts from per-run charge totals, a page count from GetTotalPages and an account
 * number from GetLogisticareAccountNum. When the day holds more than MAX_TRIP_FOR_PRINT trips, a
 * message is shown instead of any sheet.
 */
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.User_Controls;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CymeVel.Views
{
    public partial class Reports : Page
    {
        #region Trip Sheet
        private void CreateTripSheetReportByRun()
        {
            // The tab choice is read once here and then drives three things: which grid is
            // configured, which row branch is taken, and which panel the finished sheet goes into.
            bool isStandardSheet = UserLookingAtStandardTab();
            // Perform printing logic here
            GetHeaderValues();
            // Only stackPanelScroll is cleared in this method; the broker layouts below are
            // appended to stackPanelLogisticareScroll, which this method does not clear.
            stackPanelScroll.Children.Clear();
            _driversForTrips = null;
            UpdateGridInfo();


            // If the total number of trips is greater than the maximum number of allow trips per print operation, prevent the print and show a message
            if (_allTripsGetSchDay.Count <= MAX_TRIP_FOR_PRINT)
            {
                string title = "DAILY TRIP/LOG SHEET " + GetProviderName();
                if (!isStandardSheet)
                {
                    // The custom grid takes its columns from the active trip sheet definition, and
                    // the standard grid takes them from the broker layout style, so the export
                    // columns match the sheets that are built.
                    TripSheetDisplayTool.ConfigureDataGrid(dataGridExportCustom, TripSheetColDefTool.CurActiveTripSheetDef);
                }
                else
                {
                    TripSheetDisplayTool.ConfigureDataGrid(dataGridExportStandard, TripSheetDisplayOptions.LogisticareLogSheetStyle);
                }

                // Collects every trip placed on a sheet across all runs, in the order the trips
                // were added, and becomes the ItemsSource of the export grid at the end.
                var tripFiltered = new ObservableCollection<SchTrip>();
                // These two counters only matter for the page-numbered layout: totalRecord is the
                // page total, computed once, and recordCompleted is the number of the current
                // page, counted across all runs.
                int recordCompleted = 0;
                int totalRecord = 0;

                // Computed once before the loop and looked up per run by RunId; a run with no
                // priced trips has no key and is treated as 0.
                Dictionary<int, decimal> totalChargesPerRuns = GetTotalChargesPerRuns();

                var displayUnscheduledTrips = checkBoxDisplayUnscheduledTrips.IsChecked;
                var isUnscheduledTrips = displayUnscheduledTrips.GetValueOrDefault(false);

                // When un-scheduled trips are displayed, all the trips go on a single sheet,
                // so only the first run is processed.
                bool continueRunning = true;

                // TakeWhile tests continueRunning lazily before each run is pulled from the
                // sequence. When unscheduled mode clears the flag inside the loop body, the
                // enumeration stops after the current run.
                var currRunList = GetValidRunList().OrderBy(x => x.RunName).AsEnumerable().TakeWhile(x => continueRunning);
                // Group by trip sheets by run
                foreach (var value in currRunList)
                {
                    // The query is deferred, so it re-runs for each Count(), ElementAt and foreach
                    // below. In unscheduled mode it is never filtered, so every trip of the day,
                    // including trips with no run, lands on the first run's sheet under that run's
                    // header.
                    var tripsForThisRun = _allTripsGetSchDay
                        .OrderBy(x => x.PickupEvent.ETA)
                        .ThenBy(x => x.PickupEvent.EventSequence)
                        .Select(x => x);

                    if (!isUnscheduledTrips)
                    {
                        // In normal mode a trip with no run, or with a RunId of 0 or less, appears
                        // on no sheet at all.
                        tripsForThisRun = tripsForThisRun.Where(x => x.TripRun != null && x.TripRun.RunId > 0) // Require them to have runs attached
                        .Where(x => x.TripRun.RunId == value.RunId); // Only want the ones for this run
                    }
                    else if (isUnscheduledTrips && continueRunning)
                    {
                        // Don't do this again
                        continueRunning = false;
                    }

                    // A run whose filtered trips are empty produces no sheet and adds nothing to
                    // the export grid.
                    if (tripsForThisRun.Count() > 0)
                    {
                        string odom = "";
                        string odomEnd = "";
                        // Charges are used only by the page-numbered layout. For example, trips
                        // priced 10.00 and 5.50 on this run give 15.50, and a run missing from the
                        // dictionary gives 0.0M.
                        decimal runCharge = totalChargesPerRuns.ContainsKey(value.RunId) ? totalChargesPerRuns[value.RunId] : 0.0M;

                        if (tripsForThisRun.Count() > 0)
                        {
                            var firstOneForTitle = tripsForThisRun.ElementAt(0);
                            string pulloutText = "";
                            string pullinText = "";
                            string tempPullinTime = "";
                            // The pullout time uses the application's time format string. Pullout
                            // text at 7:30 with OdometerBegin 12345 becomes "7:30,
                            // Odometer:12345"; with no pullout time it is "Odometer:12345"; with
                            // no odometer reading it is "7:30, Odometer:".
                            string formatedDateTime = value?.PulloutDateTime != null ? value.PulloutDateTime.Value.ToString(((App)System.Windows.Application.Current).TimeFormatString) : string.Empty;
                            pulloutText = formatedDateTime;
                            string formatedPullinDateTime = value?.PullinDateTime != null ? value.PullinDateTime.Value.ToString(((App)System.Windows.Application.Current).TimeFormatString) : string.Empty;
                            pullinText = formatedPullinDateTime;
                            pulloutText += string.IsNullOrEmpty(pulloutText) ? "Odometer:" : ", Odometer:";
                            pullinText += string.IsNullOrEmpty(pullinText) ? "Odometer:" : ", Odometer:";
                            pulloutText = pulloutText + (value.OdometerBegin == null ? string.Empty : value.OdometerBegin.ToString());
                            pullinText = pullinText + (value.OdometerEnd == null ? string.Empty : value.OdometerEnd.ToString());
                            odom = pulloutText;
                            odomEnd = pullinText;
                        }

                        // Trips with no funding source are ignored, so a run whose trips share one
                        // source, or have none, counts as a single source.
                        var distinctFundingSources = tripsForThisRun
                            .Where(x => x.FundingSource != null)
                            .Select(x => x.FundingSource)
                            .Distinct()
                            .ToList();

                        HICFAValues hicfaForTF = null;

                        // HICFA values are looked up only when the run has exactly one funding
                        // source. With zero or several sources hicfaForTF stays null, and that
                        // null is what the two HICFA-based layouts receive. A source with no
                        // AddlCoRowId matches the row whose RowId is Guid.Empty.
                        if (distinctFundingSources.Count == 1)
                        {
                            // The HICFA values are those of the funding source's company.
                            hicfaForTF = _hicfValues
                                .Where(k => (k.RowId == Guid.Empty && distinctFundingSources[0].AddlCoRowId == null) || k.RowId == distinctFundingSources[0].AddlCoRowId)
                                .FirstOrDefault();
                        }

                        // Get a list of all the drivers
                        List<int> distinctDrivers = tripsForThisRun.Select(x => x.DriverId).Distinct().ToList();

                        // Trips without a run, and so without a vehicle, are dropped.
                        List<int> distinctVehiclesId = tripsForThisRun
                            .Where(x => x.TripRun != null).Select(x => x.TripRun.VehicleId).Distinct().ToList();

                        // When no trip carries a run, the vehicle ID list is empty and the Count()
                        // test lets every vehicle through. In unscheduled mode this means the
                        // vehicle lists can name the whole fleet.
                        List<VehicleSelect> vehicleSelects = _allVehicles.Where(k => distinctVehiclesId.Contains(k.Vehicle.VehicleId) || distinctVehiclesId.Count() == 0).ToList();
                        // Only employees whose IDs appear as trip drivers are kept. Drivers with
                        // no employee entry are left out of the name and licence lists.
                        var empSelects = _allEmployees.Where(k => distinctDrivers.Contains(k.Employee.EmployeeId));

                        // Make lists of drivers and vehicles for alt columns
                        string driversForPage = string.Empty;
                        // Each of these strings is built up as a comma-separated list. A separator
                        // is added only once the string is already non-empty, so the first entry
                        // has no leading comma.
                        string driversNamesForPage = string.Empty;
                        string driversForAlt = string.Empty;
                        string driversDLForAlt = string.Empty;
                        string vehiclesForAlt = string.Empty;
                        string vehiclesCapacityForAlt = string.Empty;
                        string vehiclesLPForAlt = string.Empty;

                        foreach (var empSel in empSelects)
                        {
                            driversNamesForPage += string.IsNullOrEmpty(driversNamesForPage) ? string.Empty : ", ";
                            driversNamesForPage += empSel.Employee.NameSummary;

                            driversDLForAlt += string.IsNullOrEmpty(driversDLForAlt) ? string.Empty : ", ";
                            driversDLForAlt += empSel.Employee.DLNumber;

                            // Each entry here is the first name, a space and the last name,
                            // followed by a space and the licence number only when the employee
                            // has one.
                            driversForPage += string.IsNullOrEmpty(driversForPage) ? string.Empty : ", ";
                            driversForPage = driversForPage + empSel.Employee.FirstName + " " + empSel.Employee.LastName;
                            if (!string.IsNullOrEmpty(empSel.Employee.DLNumber))
                            {
                                driversForPage = driversForPage + " " + empSel.Employee.DLNumber;
                            }
                        }

                        // Vehicle names, capacity types and licence plates are each de-duplicated
                        // on their own, so these three lists can differ in length and need not
                        // line up position by position.
                        foreach (var v in vehicleSelects.Select(r => r.Vehicle.Name).Distinct())
                        {
                            vehiclesForAlt += string.IsNullOrEmpty(vehiclesForAlt) ? string.Empty : ", ";
                            vehiclesForAlt += v;
                        }

                        foreach (var v in vehicleSelects.Select(r => r.Vehicle.CapacityType).Distinct())
                        {
                            vehiclesCapacityForAlt += string.IsNullOrEmpty(vehiclesCapacityForAlt) ? string.Empty : ", ";
                            vehiclesCapacityForAlt += v;
                        }

                        foreach (var v in vehicleSelects.Select(r => r.Vehicle.LicencePlate).Distinct())
                        {
                            vehiclesLPForAlt += string.IsNullOrEmpty(vehiclesLPForAlt) ? string.Empty : ", ";
                            vehiclesLPForAlt += v;
                        }


                        // When the run's employee has no entry in the list, one is built from the
                        // run, since the broker layouts below dereference this value directly.
                        EmployeeTrips driverToUseForDisplay = _employeeTriplist.Where(x => x.EmployeeId == value.EmployeeId).FirstOrDefault()
                            ?? new EmployeeTrips { VehicleName = value.VehicleName, VehicleId = value.VehicleId, CapacityType = value.CapacityType, EndingOdometer = value.OdometerEnd, EmployeeId = value.EmployeeId,
                                FirstName = value.DriverFirstName, LastName = value.DriverLastName, TripList = new ObservableCollection<SchTrip>(), VIN = value.VIN, LicencePlateNum = value.VehicleLPNum, SignatureStrokes = value.XAMLStrokes };

                        // One custom-layout page is built per run even on the standard tab; it
                        // only receives rows and gets displayed when the custom tab is active.
                        var printer = new TripSheetPrintPage1(datePickerTripSheet.SelectedDate.Value,
                            datePickerTripSheetTo.SelectedDate.Value,
                            GetProviderName(),
                            driversForPage,
                            value.VIN + " / " + (string.IsNullOrEmpty(value.VehicleLPNum) ? string.Empty : value.VehicleLPNum),
                            driverToUseForDisplay,
                            odom,
                            odomEnd,
                            TripSheetColDefTool.CurActiveTripSheetDef,
                            value);

                        // The width follows the active definition's orientation, giving 816 for
                        // portrait and 1056 for landscape.
                        Border tripSheet = new Border { Width = TripSheetColDefTool.CurActiveTripSheetDef.IsPortrait ? 816 : 1056, Background = new SolidColorBrush(Colors.White), Child = printer };

                        // See if the selected file format is a "Logisticare format", intented for their use
                        LogisticareTripSheet logisticareTripSheet = null;
                        LogisticareTripSheetVA logisticareTripSheetVA = null;
                        LogisticareTripSheetAZ logisticareTripSheetAZ = null;
                        LogisticareTripSheetMA logisticareTripSheetMA = null;
                        AHCCCSTripSheet ahcccsTripSheet = null;
                        LogisticareTripSheetRI logisticareTripSheetRI = null;
                        MTMTexasTripSheet mtmTXTripSheet = null;
                        SETransTripSheet seTransTripSheet = null;
                        ParatransitPTSTripSheet ptsTripSheet = null;

                        // Exactly one broker layout, or none for an unmatched style, is
                        // constructed per run from the global style setting, whether or not the
                        // standard tab is active. The row loop then feeds the first non-null one.
                        switch (TripSheetDisplayOptions.LogisticareLogSheetStyle)
                        {
                            case TripSheetDisplayOptions.LogisticareStyle.Standard:
                                // This layout alone is given a fixed 1024 by 768 size before any
                                // rows are added.
                                logisticareTripSheet = new LogisticareTripSheet(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), driverToUseForDisplay.FirstName + " " + driverToUseForDisplay.LastName + " " + driversForAlt, value.VIN, driverToUseForDisplay, TripSheetDisplayOptions.LogisticareStandardHeader);
                                logisticareTripSheet.Width = 1024;
                                logisticareTripSheet.Height = 768;
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.Arizona:
                                logisticareTripSheetAZ = new LogisticareTripSheetAZ(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), driverToUseForDisplay.FirstName + " " + driverToUseForDisplay.LastName + driversForAlt, value.VIN, driverToUseForDisplay);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.Virginia:
                                // This layout and the next one also take the account number from
                                // GetLogisticareAccountNum and the odometer strings built above.
                                logisticareTripSheetVA = new LogisticareTripSheetVA(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), driverToUseForDisplay.FirstName + " " + driverToUseForDisplay.LastName + driversForAlt, value.VIN, driverToUseForDisplay, GetLogisticareAccountNum(), odom, odomEnd);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.Maine:
                                logisticareTripSheetMA = new LogisticareTripSheetMA(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), driverToUseForDisplay.FirstName + " " + driverToUseForDisplay.LastName + driversForAlt, value.VIN, driverToUseForDisplay, GetLogisticareAccountNum(), odom, odomEnd);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona:
                                // This layout takes the run's vehicle name, the driver's capacity
                                // type and the HICFA values, which may be null.
                                ahcccsTripSheet = new AHCCCSTripSheet(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, driverToUseForDisplay.FirstName + " " + driverToUseForDisplay.LastName, value.VehicleName, driverToUseForDisplay.CapacityType,
                                    driverToUseForDisplay, hicfaForTF);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona2:
                                AHCCCSTripSheet_2 ahcccsTripSheet2 = new AHCCCSTripSheet_2(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, driverToUseForDisplay.FirstName + " " + driverToUseForDisplay.LastName, value.VehicleName, driverToUseForDisplay.CapacityType,
                                    driverToUseForDisplay, hicfaForTF, null);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.RhodeIsland:
                                // This layout takes only the end date of the selected range.
                                logisticareTripSheetRI = new LogisticareTripSheetRI(GetProviderName(), driverToUseForDisplay.FirstName + " " + driverToUseForDisplay.LastName, value.VIN, driverToUseForDisplay, datePickerTripSheetTo.SelectedDate.Value);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.MTMTX:
                                // This layout gets the comma-separated vehicle and driver lists,
                                // the raw odometer values and the run's own start date rather than
                                // the picker dates.
                                mtmTXTripSheet = new MTMTexasTripSheet(vehiclesForAlt, vehiclesLPForAlt, driversNamesForPage, driversDLForAlt, value.OdometerBegin, value.OdometerEnd, value.FromDateTime.Date.ToShortDateString(), driverToUseForDisplay);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.SETRANS:
                                // The vehicle comment comes from _dictVehicle indexed by the
                                // driver's VehicleId. That key must be present, or the Dictionary
                                // indexer throws KeyNotFoundException.
                                seTransTripSheet = new SETransTripSheet(driverToUseForDisplay.LicencePlateNum, driverToUseForDisplay.FirstName + " " + driverToUseForDisplay.LastName, driverToUseForDisplay.VIN, driverToUseForDisplay.EndingOdometer, datePickerTripSheet.SelectedDate.Value.ToShortDateString(), _dictVehicle[driverToUseForDisplay.VehicleId].Comment, driverToUseForDisplay);
                                break;
                            case TripSheetDisplayOptions.LogisticareStyle.ParatransitPTS:
                                // The page total is computed on the first run that uses this
                                // layout and then reused. recordCompleted gives this first sheet
                                // of the run its page number, for example 1 for the first run and
                                // 4 for a later run after three earlier pages.
                                totalRecord = totalRecord == 0 ? GetTotalPages(5) : totalRecord;
                                recordCompleted++;
                                SchRun currentRun = new SchRun(value, false);
                                ptsTripSheet = new ParatransitPTSTripSheet(driverToUseForDisplay, currentRun, GetProviderName(), runCharge, totalRecord, recordCompleted);
                                break;
                        }

                        // Built fresh for each run. It holds return trips already printed beside
                        // their appointment trip, so that the later pass over the return adds no
                        // second row.
                        HashSet<SchTrip> pairedTrips = new HashSet<SchTrip>();
                        // Every trip is added to the export list, then to exactly one sheet: the
                        // custom page on the custom tab, otherwise the first broker layout that
                        // exists.
                        foreach (var tripY in tripsForThisRun)
                        {
                            tripFiltered.Add(tripY);

                            // On the custom tab the broker layouts built above receive no rows and
                            // are never displayed.
                            if (!isStandardSheet)
                                printer.AddRow(tripY);

                            // If this is a "logisticareTripSheet", simply add the row
                            else if (logisticareTripSheet != null)
                            {
                                logisticareTripSheet.AddRow(tripY);
                            }
                            else if (logisticareTripSheetAZ != null)
                            {
                                logisticareTripSheetAZ.AddRow(tripY);
                            }
                            else if (logisticareTripSheetVA != null)
                            {
                                logisticareTripSheetVA.AddRow(tripY);
                            }
                            else if (logisticareTripSheetMA != null)
                            {
                                logisticareTripSheetMA.AddRow(tripY);
                            }
                            else if (ahcccsTripSheet != null && !pairedTrips.Contains(tripY))
                            {
                                // Group odom/returns together
                                SchTrip tripPair = null;
                                // Only appointment trips look for a partner. The partner is the
                                // first return trip for the same customer on the same service
                                // date, searched across the whole run, so it can come earlier or
                                // later in pickup order.
                                if (tripY.TheTripType == RunEventEnum.TripType.Appointment)
                                {
                                    // An appointment trip is paired with the same customer's return
                                    // leg on the same service date.
                                    tripPair = tripsForThisRun.Where(x => x.TripCustomer.CustomerId == tripY.TripCustomer.CustomerId
                                        && x.ServiceDate == tripY.ServiceDate
                                        && x.TheTripType == RunEventEnum.TripType.Return).FirstOrDefault();
                                    // A paired return later reaches this chain again, fails the
                                    // pairedTrips test and falls through the remaining branches.
                                    // All of those are null for this layout, so the return is not
                                    // added again.
                                    if (tripPair != null)
                                    {
                                        // Mark these, so we don't add to total again!
                                        pairedTrips.Add(tripPair);
                                    }
                                }
                                // tripPair is null for a non-appointment trip or an appointment
                                // with no matching return, and the row is then added on its own.
                                ahcccsTripSheet.AddRow(tripY, tripPair);
                            }
                            else if (logisticareTripSheetRI != null)
                            {
                                logisticareTripSheetRI.AddRow(tripY);
                            }
                            else if (mtmTXTripSheet != null)
                            {
                                // AddRow returning false means the sheet is full. The full sheet
                                // is shown as it stands, and a new sheet with the same header
                                // values takes this trip as its first row.
                                if (!mtmTXTripSheet.AddRow(tripY))
                                {
                                    mtmTXTripSheet.Margin = new Thickness(12, 12, 12, 12);
                                    mtmTXTripSheet.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    // Add to the collapsed panel
                                    stackPanelLogisticareScroll.Children.Add(mtmTXTripSheet);

                                    //Start new
                                    mtmTXTripSheet = new MTMTexasTripSheet(vehiclesForAlt, vehiclesLPForAlt, driversNamesForPage, driversDLForAlt, value.OdometerBegin, value.OdometerEnd, value.FromDateTime.Date.ToShortDateString(), driverToUseForDisplay);
                                    // Without this call the trip that overflowed would be missing
                                    // from every sheet.
                                    mtmTXTripSheet.AddRow(tripY);
                                }
                            }
                            else if (seTransTripSheet != null)
                            {
                                // This follows the same overflow rule as the previous branch. It
                                // also advances recordCompleted, even though this layout is not
                                // given that counter.
                                if (!seTransTripSheet.AddRow(tripY))
                                {
                                    seTransTripSheet.Margin = new Thickness(12, 12, 12, 12);
                                    seTransTripSheet.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    // Add to the collapsed panel
                                    stackPanelLogisticareScroll.Children.Add(seTransTripSheet);

                                    // Start new
                                    recordCompleted++;
                                    // The replacement sheet repeats the _dictVehicle lookup, so
                                    // the same key requirement applies.
                                    seTransTripSheet = new SETransTripSheet(driverToUseForDisplay.LicencePlateNum, driverToUseForDisplay.FirstName + " " + driverToUseForDisplay.LastName, driverToUseForDisplay.VIN,
                                       driverToUseForDisplay.EndingOdometer, datePickerTripSheet.SelectedDate.Value.ToShortDateString(), _dictVehicle[driverToUseForDisplay.VehicleId].Comment, driverToUseForDisplay);
                                    seTransTripSheet.AddRow(tripY);
                                }
                            }
                            else if (ptsTripSheet != null)
                            {
                                if (!ptsTripSheet.AddRow(tripY))
                                {
                                    // totalRecord was already set in the switch for this layout,
                                    // so this line only recomputes it if it is still 0.
                                    totalRecord = totalRecord == 0 ? GetTotalPages(5) : totalRecord;
                                    ptsTripSheet.Margin = new Thickness(12, 12, 12, 12);
                                    ptsTripSheet.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    // Add to the collapsed panel
                                    stackPanelLogisticareScroll.Children.Add(ptsTripSheet);

                                    //Start new
                                    recordCompleted++;
                                    // The continuation sheet carries the incremented page number.
                                    // For example, with five rows per page and 12 trips, the run's
                                    // sheets would be numbered n, n+1 and n+2.
                                    ptsTripSheet = new ParatransitPTSTripSheet(driverToUseForDisplay, new SchRun(value, false), GetProviderName(), runCharge, totalRecord, recordCompleted);
                                    ptsTripSheet.AddRow(tripY);
                                }
                            }
                        }

                        // Only the last sheet of each layout is added here; full sheets were
                        // already added inside the row loop, so pages appear in order.
                        if (!isStandardSheet)
                        {
                            stackPanelScroll.Children.Add(tripSheet);
                        }
                        else if (logisticareTripSheet != null)
                        {
                            // Add to the collapsed panel
                            stackPanelLogisticareScroll.Children.Add(logisticareTripSheet);
                        }
                        else if (logisticareTripSheetAZ != null)
                        {
                            // Add to the collapsed panel
                            stackPanelLogisticareScroll.Children.Add(logisticareTripSheetAZ);
                        }
                        else if (logisticareTripSheetVA != null)
                        {
                            // Add to the collapsed panel
                            stackPanelLogisticareScroll.Children.Add(logisticareTripSheetVA);
                        }
                        else if (logisticareTripSheetMA != null)
                        {
                            // Add to the collapsed panel
                            stackPanelLogisticareScroll.Children.Add(logisticareTripSheetMA);
                        }
                        else if (ahcccsTripSheet != null)
                        {
                            // Add to the collapsed panel
                            Canvas c = new Canvas();
                            // This layout is hosted in a Canvas of a fixed 816 by 1056 size before
                            // it goes into the panel.
                            c.Height = 1056;
                            c.Width = 816;
                            c.Children.Add(ahcccsTripSheet);
                            stackPanelLogisticareScroll.Children.Add(c);
                        }
                        else if (logisticareTripSheetRI != null)
                        {
                            // Add to the collapsed panel
                            stackPanelLogisticareScroll.Children.Add(logisticareTripSheetRI);
                        }
                        else if (mtmTXTripSheet != null)
                        {
                            // This is the last, possibly partly filled, sheet of the run; it gets
                            // the same margin and centring as the overflow sheets.
                            mtmTXTripSheet.Margin = new Thickness(12, 12, 12, 12);
                            mtmTXTripSheet.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            // Add to the collapsed panel
                            stackPanelLogisticareScroll.Children.Add(mtmTXTripSheet);
                        }
                        else if (seTransTripSheet != null)
                        {
                            seTransTripSheet.Margin = new Thickness(12, 12, 12, 12);
                            seTransTripSheet.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            // Add to the collapsed panel
                            stackPanelLogisticareScroll.Children.Add(seTransTripSheet);
                        }
                        else if (ptsTripSheet != null)
                        {
                            // Add to the collapsed panel
                            stackPanelLogisticareScroll.Children.Add(ptsTripSheet);
                        }
                    }
                }

                // Binding happens once, after all runs are processed, so the grid shows the union
                // of every sheet's trips.
                if (!isStandardSheet)
                {
                    dataGridExportCustom.ItemsSource = tripFiltered;
                }
                else
                {
                    dataGridExportStandard.ItemsSource = tripFiltered;
                }
            }
            else
            {
                // The message text is made by replacing the NUM_TRIP_REPLACE token with the actual
                // trip count, and it is shown in place of any sheet.
                var textBlockMessage = new TextBlock()
                {
                    Text = NO_PRINT_MESSAGE.Replace(NUM_TRIP_REPLACE, _allTripsGetSchDay.Count.ToString()),
                    TextWrapping = TextWrapping.Wrap,
                    FontSize = 24,
                    Width = 350
                };
                stackPanelScroll.Children.Add(textBlockMessage);
            }
        }

        /// <summary>
        /// Determine the number of pages to print without printing.
        /// </summary>
        private int GetTotalPages(int maxRows)
        {
            // Counts only runs in _runList, not GetValidRunList, and only trips attached to one of
            // those runs.
            IEnumerable<int> runListIds = _runList.Select(x => x.RunId);
            int totalPages = 0;

            // Trips are grouped by run so each run is paged on its own; one run's leftover rows
            // never share a page with the next run.
            foreach (var trip in _allTripsGetSchDay.Where(x => x.TripRun != null && runListIds.Contains(x.TripRun.RunId))
                .GroupBy(x => x.TripRun.RunId).ToDictionary(x => x.Key, x => x.Count()))
            {
                // This is integer ceiling division. For example, 12 trips at 5 rows per page give
                // 12 / 5 = 2 plus 1 for the remainder of 2, so 3 pages; 10 trips give exactly 2.
                int pageCount = ((trip.Value / maxRows) + ((trip.Value % maxRows == 0) ? 0 : 1));
                totalPages += pageCount;
            }

            // Returns 0 when no trip belongs to a listed run.
            return totalPages;
        }

        /// <summary>
        /// Maps each valid run's RunId to the sum of its trips' charges. Runs with no trips get no
        /// entry.
        /// </summary>
        private Dictionary<int, decimal> GetTotalChargesPerRuns()
        {
            Dictionary<int, decimal> totalCharges = new Dictionary<int, decimal>();


            // With no run list loaded, the result is an empty dictionary, so every run's charge
            // falls back to 0.0M in the caller.
            if (_runList != null)
            {
                IEnumerable<int> runListIds = GetValidRunList().Select(x => x.RunId);
                // A null TripCharge counts as 0. For example, charges of 10.00, null and 5.50 on
                // run 7 give 7 => 15.50.
                totalCharges = _allTripsGetSchDay
                    .Where(x => x.TripRun != null && runListIds.Contains(x.TripRun.RunId))
                    .GroupBy(x => x.TripRun.RunId).ToDictionary(x => x.Key, x => x.Sum(y => y.TripCharge.GetValueOrDefault(0.0M)));
            }
            return totalCharges;
        }

        private string GetLogisticareAccountNum()
        {
            // The name match ignores case by upper-casing before comparing, and only the first
            // matching funding source is used.
            FundingSource fs = ((App)Application.Current).FundingSourceList.Where(x => x.Name.ToUpper().Equals("LOGISTICARE")).FirstOrDefault();
            if (fs != null)
            {
                return fs.AccountNumber;
            }
            // An empty string is returned when no funding source matches, and the layouts then
            // show no account number.
            return string.Empty;
        }
        #endregion
    }
}
