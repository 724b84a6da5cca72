/*
 * Builds one printed page of the daily trip/log sheet per call, for a print loop that keeps
 * calling while HasMorePages comes back true. The position between calls lives in fields:
 * _printEmployeeIndex picks the current run or driver, _printEmployeeTripIndex picks the next trip
 * to print for it, and _curPage counts pages. Each call filters the loaded trips for the current
 * run or driver and builds the header values. It then picks a page control from the selected tab
 * and TripSheetDisplayOptions.LogisticareLogSheetStyle, adds rows until the page is full, and
 * moves the position on. A -1 in either index field makes the next call return null.
 */
using Microsoft.Maps.MapControl.WPF;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using CymeVel.Model;
using SVModel;
using Xceed.Wpf.Toolkit;
using CymeVel.Tools;
using SchAlgoLib.Model;

using CymeVel.User_Controls;

using System.Windows.Threading;
using System.Windows.Documents;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
    {
        private UIElement myTripSheetPrintDoc_GetNextPage(PrintDialog dlg, int maxRowsPerPage, out bool HasMorePages, PrintBy printBy)
        {
            // Stays false unless a step below finds more trips or another run or driver to print.
            HasMorePages = false;

            // Either index at -1 means the job has ended or was canceled, so no page is built and
            // the print loop stops.
            if (_printEmployeeTripIndex == -1 || _printEmployeeIndex == -1)
            {
                HasMorePages = false;
                return null;
            }

            // The tab header is compared in upper case, so "Standard" and "STANDARD" both pick the
            // Logisticare branch below.
            TabItem selectedTab = (TabItem)this.tabControlTripSheet.SelectedItem;

            // The orientation check is skipped only for the Standard tab with the AHCCCSArizona
            // style; every other combination must print in landscape unless the active column
            // definition is portrait.
            if (selectedTab.Header.ToString().ToUpper() != "STANDARD" || TripSheetDisplayOptions.LogisticareLogSheetStyle != TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona)
            {

                // A printable width smaller than the height means the printer is set to portrait.
                if (dlg.PrintableAreaWidth < dlg.PrintableAreaHeight && !CymeVel.Tools.TripSheetColDefTool.CurActiveTripSheetDef.IsPortrait)
                {
                    System.Windows.MessageBox.Show("This report is designed for Landscape mode. Print job canceled.");
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    HasMorePages = false;
                    // Setting the trip index to -1 makes any later call stop at the first check,
                    // so the rest of the job prints nothing.
                    _printEmployeeTripIndex = -1;
                    return null;
                }
            }

            // Counted before the page is built; the ParatransitPTS case takes it back when it has
            // no run to print.
            _curPage++;

            // Charge totals keyed by run id; only the ParatransitPTS sheet reads them.
            var totalChargesByDictionary = GetTotalChargesPerRuns();
            int totalPages = 0;

            string provider = "DAILY TRIP/LOG SHEET " + GetProviderName();

            List<SchTrip> theTripList = null;
            if (printBy == PrintBy.Run)
            {
                // _printEmployeeIndex indexes _runList in run mode and _employeeTriplist in driver
                // mode. The list is rebuilt with the same order (service date, then pickup
                // sequence) on every call, so _printEmployeeTripIndex points at the same trip from
                // page to page.
                theTripList = _allTripsGetSchDay.Where(x => x.TripRun != null && x.TripRun.RunId == this._runList[_printEmployeeIndex].RunId).OrderBy(x => x.ServiceDate).ThenBy(x => x.PickupEvent.EventSequence).ToList();
            }
            else
            {
                // Only trips that have a run are kept, so the later reads of TripRun in driver
                // mode have a run to read.
                theTripList = _allTripsGetSchDay.Where(x => x.TripRun != null && x.DriverEmployeeId == this._employeeTriplist[_printEmployeeIndex].EmployeeId).OrderBy(x => x.ServiceDate).ThenBy(x => x.PickupEvent.EventSequence).ToList();
            }

            //fundingsource
            List<FundingSource> distinctFundingSources = theTripList.Where(x => x.FundingSource != null).Select(x => x.FundingSource).Distinct().ToList();
            HICFAValues additionalInfo = null;
            // Values from _hicfValues are looked up only when every trip with a funding source
            // shares the same one. With zero sources, or two or more, additionalInfo stays null.
            if (distinctFundingSources.Count == 1)
            {
                // A funding source with no AddlCoRowId matches the row whose RowId is Guid.Empty;
                // otherwise the row with the same RowId is taken. With no match, additionalInfo is
                // null.
                additionalInfo = this._hicfValues.Where(x => (x.RowId == Guid.Empty && distinctFundingSources[0].AddlCoRowId == null) || x.RowId == distinctFundingSources[0].AddlCoRowId).FirstOrDefault();
            }

            string drivrname = string.Empty;
            string driverLicence = string.Empty;
            string HeaderOdometer = string.Empty;
            string trailerOdometerStart = string.Empty;
            string trailerOdometerEnd = string.Empty;

            string licensePlate = string.Empty;

            EmployeeTrips employee = null;
            NRun run = null;

            SchRun myRun = null;

            // With no trips every header value stays empty and, further down, the method returns
            // null whatever page control was built.
            if (theTripList.Count() > 0)
            {
                // In both modes the run at the current index is read first; in driver mode it is
                // replaced below by the run of the first trip when _runList holds it.
                run = _runList[_printEmployeeIndex];
                // Wraps the run in an SchRun so both modes can read run details from myRun;
                // without a run, the first trip's own run is used.
                myRun = run == null ? theTripList[0].TripRun : new SchRun(run,false); 

                if (printBy == PrintBy.Run)
                {
                    licensePlate = run.VIN;
                    // The header starts with the pullout time in the app's time format, and the
                    // trailer starts with the pullin time.
                    HeaderOdometer = _runList[_printEmployeeIndex] == null || _runList[_printEmployeeIndex].PulloutDateTime == null ? string.Empty : _runList[_printEmployeeIndex].PulloutDateTime.Value.ToString(((App)System.Windows.Application.Current).TimeFormatString);
                    trailerOdometerStart = _runList[_printEmployeeIndex] == null || _runList[_printEmployeeIndex].PullinDateTime == null ? string.Empty : _runList[_printEmployeeIndex].PullinDateTime.Value.ToString(((App)System.Windows.Application.Current).TimeFormatString);
                    // The label gets a leading comma only when a time came before it. For example,
                    // pullout 7:05 AM and OdometerBegin 12345 give "7:05 AM, Odometer:12345"; with
                    // neither value the header reads "Odometer:".
                    HeaderOdometer += string.IsNullOrEmpty(HeaderOdometer) ? "Odometer:" : ", Odometer:";
                    trailerOdometerStart += string.IsNullOrEmpty(trailerOdometerStart) ? "Odometer:" : ", Odometer:";
                    HeaderOdometer += _runList[_printEmployeeIndex].OdometerBegin == null ? string.Empty : _runList[_printEmployeeIndex].OdometerBegin.ToString();
                    trailerOdometerStart += _runList[_printEmployeeIndex].OdometerEnd == null ? string.Empty : _runList[_printEmployeeIndex].OdometerEnd.ToString();
                    // The driver is the employee assigned to the run; when none matches, the name
                    // and licence stay empty.
                    employee = this._employeeTriplist.Where(x => x.EmployeeId == _runList[_printEmployeeIndex].EmployeeId).FirstOrDefault();
                    if (employee != null)
                    {
                        drivrname = employee.FirstName + " " + employee.LastName;
                        if (!string.IsNullOrEmpty(employee.DriverLicenceNumber))
                            driverLicence = ", " + employee.DriverLicenceNumber;
                    }
                }
                else
                {
                    if (theTripList[0].TripRun != null)
                    {
                        // In driver mode the first trip's run supplies the run details, because
                        // that driver's trips may span several runs.
                        myRun = theTripList[0].TripRun;
                        var matchingRun = this._runList.Where(r => r.RunId == myRun.RunId).FirstOrDefault();
                        if (matchingRun != null)
                        {
                            run = matchingRun;
                        }
                    }
                    // The vehicle, times and odometer are shown only when all of the driver's
                    // trips belong to one run. For example, trips on runs A and B print "(multiple
                    // runs)" in both the header and the trailer.
                    if (theTripList.Select(x => x.TripRun.RunId).Distinct().Count() == 1)
                    {
                        licensePlate = myRun.VehicleVIN;
                        HeaderOdometer = myRun == null || myRun.PulloutDateTime == null ? string.Empty : myRun.PulloutDateTime.Value.ToString(((App)System.Windows.Application.Current).TimeFormatString);
                        trailerOdometerStart = myRun == null || myRun.PullinDateTime == null ? string.Empty : myRun.PullinDateTime.Value.ToString(((App)System.Windows.Application.Current).TimeFormatString);
                        HeaderOdometer += string.IsNullOrEmpty(HeaderOdometer) ? "Odometer:" : ", Odometer:";
                        trailerOdometerStart += string.IsNullOrEmpty(trailerOdometerStart) ? "Odometer:" : ", Odometer:";
                        HeaderOdometer += myRun.OdometerBegin == null ? string.Empty : myRun.OdometerBegin.ToString();
                        trailerOdometerStart += myRun.OdometerEnd == null ? string.Empty : myRun.OdometerEnd.ToString();
                    }
                    else
                    {
                        //multiple runs don't print the values.
                        HeaderOdometer = "(multiple runs)";
                        trailerOdometerStart = "(multiple runs)";
                    }
                        // The driver is taken from the first trip's run. If that id is not in
                        // _employeeTriplist, the employee at the current index is used instead.
                        var driverId = theTripList[0].TripRun.EmployeeId;
                    EmployeeTrips driver = this._employeeTriplist.Where(d => d.EmployeeId == driverId).FirstOrDefault();
                    if (driver != null)
                    {
                        drivrname = string.Format("{0} {1}", driver.FirstName, driver.LastName);
                        employee = driver;
                        if (!string.IsNullOrEmpty(driver.DriverLicenceNumber))
                            driverLicence = string.Format(", {0}", driver.DriverLicenceNumber);
                    }
                    else
                    {
                        drivrname = _employeeTriplist[_printEmployeeIndex].FirstName + " " + _employeeTriplist[_printEmployeeIndex].LastName;
                        employee = _employeeTriplist[_printEmployeeIndex];
                        if (!string.IsNullOrEmpty(_employeeTriplist[_printEmployeeIndex].DriverLicenceNumber))
                            driverLicence = ", " + _employeeTriplist[_printEmployeeIndex].DriverLicenceNumber;
                    }

                }
            }

            // Counts rows placed on this page and is checked against maxRowsPerPage.
            int rowIndex = 0;
            CymeVel.User_Controls.TripSheetPrintPage1 tripPage = null;
            LogisticareTripSheet myLogiPage = null;
            LogisticareTripSheetAZ myLogiPageAz = null;
            LogisticareTripSheetVA myLogiPageVa = null;
            LogisticareTripSheetMA myLogiPageMa = null;
            AHCCCSTripSheet myAHCCCSTripSheet = null;
            LogisticareTripSheetRI myLogiPageRi = null;
            MTMTexasTripSheet myMTMTripSheet = null;
            SETransTripSheet mySETransTripSheet = null;
            ParatransitPTSTripSheet myParaPTSTripSheet = null;

            // The Standard tab prints one of the Logisticare-style sheets. Any other tab prints
            // TripSheetPrintPage1 laid out by the active column definition. A style with no case
            // here builds no page.
            if (selectedTab.Header.ToString().ToUpper() == "STANDARD")
            {
                switch (TripSheetDisplayOptions.LogisticareLogSheetStyle)
                {
                    case TripSheetDisplayOptions.LogisticareStyle.Standard:
                        myLogiPage = new LogisticareTripSheet(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), drivrname + driverLicence, licensePlate, employee, TripSheetDisplayOptions.LogisticareStandardHeader);
                        break;
                    case TripSheetDisplayOptions.LogisticareStyle.Arizona:
                        myLogiPageAz = new LogisticareTripSheetAZ(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), drivrname + driverLicence, licensePlate, employee);
                        break;
                    case TripSheetDisplayOptions.LogisticareStyle.Virginia:
                        myLogiPageVa = new LogisticareTripSheetVA(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), drivrname + driverLicence, licensePlate, employee, GetLogisticareAccountNum(), HeaderOdometer, trailerOdometerStart);
                        break;
                    case TripSheetDisplayOptions.LogisticareStyle.Maine:
                        myLogiPageMa = new LogisticareTripSheetMA(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), drivrname + driverLicence, licensePlate, employee, GetLogisticareAccountNum(), HeaderOdometer, trailerOdometerStart);
                        break;
                    case TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona:
                        // AHCCCS gets the name without the licence suffix, plus the funding-source
                        // values found above, which may be null.
                        myAHCCCSTripSheet = new AHCCCSTripSheet(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, drivrname, this._runList[this._printEmployeeIndex].VehicleName, this._runList[this._printEmployeeIndex].CapacityType, employee, additionalInfo);
                        break;

                    case TripSheetDisplayOptions.LogisticareStyle.RhodeIsland:
                        // The plate is left blank when no driver was found.
                        myLogiPageRi = new LogisticareTripSheetRI(GetProviderName(), drivrname, employee == null ? string.Empty : licensePlate, employee, datePickerTripSheetTo.SelectedDate.Value);
                        break;
                    case TripSheetDisplayOptions.LogisticareStyle.MTMTX:
                        myMTMTripSheet = new MTMTexasTripSheet(this.                _runList[this._printEmployeeIndex].VIN,
                                                                                    this._runList[this._printEmployeeIndex].CapacityType,
                                                                                    drivrname,
                                                                                    this._runList[this._printEmployeeIndex].DriverLicenceNum,
                                                                                    this._runList[this._printEmployeeIndex].OdometerBegin,
                                                                                    this._runList[this._printEmployeeIndex].OdometerEnd,
                                                                                    string.Empty,
                                                                                    employee);
                        break;
                    case TripSheetDisplayOptions.LogisticareStyle.SETRANS:
                        // With no run there is no SETrans sheet; the loop below then still moves
                        // through the trips without placing any rows.
                        if (myRun == null)
                            break;
                        mySETransTripSheet = new SETransTripSheet(  myRun.VehicleLPNum,
                                                                    myRun.DriverFirstName + " " + myRun.DriverLastName,
                                                                    myRun.VehicleVIN,
                                                                    myRun.OdometerEnd == null? 0 : myRun.OdometerEnd.Value,
                                                                    datePickerTripSheetTo.SelectedDate.Value.ToShortDateString(), _dictVehicle[myRun.VehicleId].Comment,
                                                                    employee);
                        break;
                    case TripSheetDisplayOptions.LogisticareStyle.ParatransitPTS:
                        if (myRun != null)
                        {
                            decimal NumMileageTotal;
                            // A run with no entry in the charge totals prints a total of 0.
                            if (totalChargesByDictionary.ContainsKey(myRun.RunId))
                            {
                                NumMileageTotal = totalChargesByDictionary[myRun.RunId];
                            }
                            else
                            {
                                NumMileageTotal = 0;
                            }
                            // totalPages is a local that starts at 0, so GetTotalPages is called
                            // on every page of this style.
                            totalPages = (totalPages == 0) ? GetTotalPages(5) : totalPages;

                            myParaPTSTripSheet = new CymeVel.User_Controls.ParatransitPTSTripSheet(
                                                                                          employee,
                                                                                          myRun,
                                                                                          GetProviderName(),
                                                                                          NumMileageTotal,
                                                                                          totalPages,
                                                                                          _curPage);
                            break;
                        }
                        // No ParatransitPTS sheet is built without a run, so the page count taken
                        // at the start is undone.
                        --_curPage; 
                        break;
                    default:
                        break;
                }
            }
            else
            {
                tripPage = new CymeVel.User_Controls.TripSheetPrintPage1(this.datePickerTripSheet.SelectedDate.Value, 
                                                                                this.datePickerTripSheetTo.SelectedDate.Value,
                                                                                GetProviderName(),
                                                                                employee == null ? string.Empty : employee.FirstName + " " + employee.LastName + driverLicence,
                                                                                employee == null ? string.Empty : employee.VIN + " / " + (String.IsNullOrEmpty(employee.LicencePlateNum) ? string.Empty : employee.LicencePlateNum),
                                                                                employee,
                                                                                HeaderOdometer,
                                                                                trailerOdometerStart,
                                                                                CymeVel.Tools.TripSheetColDefTool.CurActiveTripSheetDef,
                                                                                run);
            }

            // i and _printEmployeeTripIndex move together, so the field always holds the next trip
            // to print. For example, with 30 trips and 12 rows per page, the pages hold trips
            // 0-11, 12-23 and 24-29, leaving the index at 30, equal to the count.
            for (int i = _printEmployeeTripIndex; i < theTripList.Count() && rowIndex < maxRowsPerPage; _printEmployeeTripIndex++, rowIndex++, i++)
            {
                SchTrip trip = theTripList.ToArray()[i];
                if (tripPage != null)
                {
                    tripPage.AddRow(trip);
                    // Runs queued work at Render priority so the added row is laid out before the
                    // page is measured. The measure uses the printable width and an unbounded
                    // height.
                    tripPage.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                    tripPage.Measure(new Size(dlg.PrintableAreaWidth, System.Double.PositiveInfinity));

                }
                else if (myLogiPage != null)
                {
                    myLogiPage.AddRow(trip);
                    myLogiPage.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                    myLogiPage.Measure(new Size(dlg.PrintableAreaWidth, System.Double.PositiveInfinity));
                }
                else if (myLogiPageAz != null)
                {
                    myLogiPageAz.AddRow(trip);
                    myLogiPageAz.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                    myLogiPageAz.Measure(new Size(dlg.PrintableAreaWidth, System.Double.PositiveInfinity));
                }
                else if (myLogiPageVa != null)
                {
                    myLogiPageVa.AddRow(trip);
                    myLogiPageVa.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                    myLogiPageVa.Measure(new Size(dlg.PrintableAreaWidth, System.Double.PositiveInfinity));
                }
                else if (myLogiPageMa != null)
                {
                    myLogiPageMa.AddRow(trip);
                    myLogiPageMa.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                    myLogiPageMa.Measure(new Size(dlg.PrintableAreaWidth, System.Double.PositiveInfinity));
                }
                else if (myLogiPageRi != null)
                {
                    myLogiPageRi.AddRow(trip);
                    myLogiPageRi.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                    myLogiPageRi.Measure(new Size(dlg.PrintableAreaWidth, System.Double.PositiveInfinity));
                }
                else if (myMTMTripSheet != null)
                {
                    // A false return means the MTM sheet is full. The break skips the loop
                    // increment, so this trip opens the next page.
                    if (!myMTMTripSheet.AddRow(trip))
                        break;
                    myMTMTripSheet.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                    myMTMTripSheet.Measure(new Size(dlg.PrintableAreaWidth, System.Double.PositiveInfinity));
                }
                else if (mySETransTripSheet != null)
                {
                    mySETransTripSheet.AddRow(trip);
                    mySETransTripSheet.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                    mySETransTripSheet.Measure(new Size(dlg.PrintableAreaWidth, System.Double.PositiveInfinity));
                }
                else
                {
                    // Trips already marked "DONE" were printed as the return leg of an appointment
                    // and are skipped.
                    if (myAHCCCSTripSheet != null && (!trip.ServiceLevel.Equals("DONE")))
                    {
                        SchTrip returnTrip = null;
                        if (trip.TheTripType == RunEventEnum.TripType.Appointment)
                        {
                            // An appointment trip is paired with the same customer's return trip
                            // on the same service date. The return is marked "DONE" on the trip
                            // object itself, so it is not printed again on its own row.
                            returnTrip = theTripList.Where(x => x.TripCustomer.CustomerId == trip.TripCustomer.CustomerId
                                                                && x.ServiceDate == trip.ServiceDate
                                                                && x.TheTripType == RunEventEnum.TripType.Return
                                                                ).FirstOrDefault();
                            if (returnTrip != null)
                            {
                                returnTrip.ServiceLevel = "DONE";
                            }
                        }

                        myAHCCCSTripSheet.AddRow(trip, returnTrip);
                        // An AHCCCS page holds two rows, so a second row ends the page.
                        if (myAHCCCSTripSheet.NumRows == 2)
                        {
                            HasMorePages = true;
                            break;
                        }
                    }
                    else if (myParaPTSTripSheet != null)
                    {
                        // A false return means the sheet is full; as with MTM, the trip stays at
                        // the current index for the next page.
                        if (!myParaPTSTripSheet.AddRow(trip))
                            break;
                        myParaPTSTripSheet.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                        myParaPTSTripSheet.Measure(new Size(dlg.PrintableAreaWidth, System.Double.PositiveInfinity));
                    }
                }
            }

            // Trips left for this run or driver mean another page follows.
            if (_printEmployeeTripIndex != theTripList.Count())
            {
                HasMorePages = true;
            }

            // All trips for this run or driver are printed, so the position moves on to the next
            // one.
            if (_printEmployeeTripIndex == theTripList.Count())
            {
                _lastPrintEmployeeIndex = _printEmployeeIndex;
                if (printBy == PrintBy.Run)
                {
                    // Skips ahead to the next run that has trips; a result of -1 ends the job.
                    _printEmployeeIndex = GetNextRunThatHasTripsByRun(_printEmployeeIndex + 1);
                }
                else
                {
                    // Driver mode steps to the next employee and gives -1 after the last one. An
                    // employee with no trips yields an empty list, so a later call reaches this
                    // block at once and returns null while HasMorePages is true.
                    _printEmployeeIndex = _printEmployeeIndex + 1 == this._employeeTriplist.Count() ? -1 : _printEmployeeIndex + 1;
                }
                if (_printEmployeeIndex == -1)
                {
                    HasMorePages = false;
                }
                else {
                    // The next run or driver starts from its first trip.
                    _printEmployeeTripIndex = 0;
                    HasMorePages = true;
                }
            }

            UIElement ret = null;


            if (tripPage != null)
            {
                // The standard page is set on a white border the size of the printable area.
                ret = new System.Windows.Controls.Border() { Height = dlg.PrintableAreaHeight, Width = dlg.PrintableAreaWidth, Background = new SolidColorBrush(Colors.White), Child = tripPage };
            }
            else if (myLogiPage != null)
            {
                // The Logisticare and AHCCCS sheets are returned as they are, without a wrapping
                // border.
                ret = myLogiPage;
            }
            else if (myLogiPageAz != null)
            {
                ret = myLogiPageAz;
            }
            else if (myLogiPageVa != null)
            {
                ret = myLogiPageVa;
            }
            else if (myLogiPageMa != null)
            {
                ret = myLogiPageMa;
            }
            else if (myAHCCCSTripSheet != null)
            {
                ret = myAHCCCSTripSheet;
            }
            else if (myLogiPageRi != null)
            {
                ret = myLogiPageRi;
            }
            else if (myMTMTripSheet != null)
            {
                // The MTM sheet is centered on a white border of printable-area size with 20 units
                // of space above and below; the border replaces the first value of ret.
                ret = myMTMTripSheet;
                System.Windows.Controls.Border b = new System.Windows.Controls.Border();
                b.HorizontalAlignment = HorizontalAlignment.Center;
                b.Height = dlg.PrintableAreaHeight; b.Width = dlg.PrintableAreaWidth; b.Background = new SolidColorBrush(Colors.White);
                myMTMTripSheet.HorizontalAlignment = HorizontalAlignment.Center;
                myMTMTripSheet.VerticalAlignment = VerticalAlignment.Center;
                myMTMTripSheet.Margin = new Thickness(0,20,0,20);
                b.Child = myMTMTripSheet;
                ret = b;
            }
            else if (mySETransTripSheet != null)
            {
                // The SETrans sheet is centered on a printable-area border in the same way as the
                // MTM sheet.
                ret = mySETransTripSheet;
                System.Windows.Controls.Border b = new System.Windows.Controls.Border();
                b.HorizontalAlignment = HorizontalAlignment.Center;
                b.Height = dlg.PrintableAreaHeight; b.Width = dlg.PrintableAreaWidth; b.Background = new SolidColorBrush(Colors.White);
                mySETransTripSheet.HorizontalAlignment = HorizontalAlignment.Center;
                mySETransTripSheet.VerticalAlignment = VerticalAlignment.Center;
                mySETransTripSheet.Margin = new Thickness(0, 20, 0, 20);
                b.Child = mySETransTripSheet;
                ret = b;
            }
            else if (myParaPTSTripSheet != null)
            {
                // The ParatransitPTS sheet is centered on a printable-area border in the same way.
                ret = myParaPTSTripSheet;
                System.Windows.Controls.Border b = new System.Windows.Controls.Border();
                b.HorizontalAlignment = HorizontalAlignment.Center;
                b.Height = dlg.PrintableAreaHeight; b.Width = dlg.PrintableAreaWidth; b.Background = new SolidColorBrush(Colors.White);
                myParaPTSTripSheet.HorizontalAlignment = HorizontalAlignment.Center;
                myParaPTSTripSheet.VerticalAlignment = VerticalAlignment.Center;
                myParaPTSTripSheet.Margin = new Thickness(0, 20, 0, 20);
                b.Child = myParaPTSTripSheet;
                ret = b;
            }

            // Return the visual for the next page.


            if (theTripList.Count <= 0)
            {
                // A run or driver with no trips gives no page, even when a page control was built;
                // the index moves above still apply.
                ret = null;
            }

            return ret;
        }

    }
}
