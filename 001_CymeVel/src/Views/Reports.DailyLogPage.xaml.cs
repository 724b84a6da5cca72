/*
 * Builds the printed daily trip/log sheets one page per call, driver by driver, for a print loop
 * that keeps asking for pages while HasMorePages is true. BeginPrintDailyLog resets the shared
 * cursor fields (_driverIdForPrint, _printEmployeeIndex, _printEmployeeTripIndex, _curPage).
 * GetNextDailyLogPage then fills one sheet control with the current driver's trips until its
 * measured height passes the printable area, and leaves the cursor on the first trip that did not
 * fit so the next call resumes there. When a driver's trips run out, the cursor moves to the next
 * id in _driversForTrips and the rest of the page is padded with blank rows. The End handlers
 * restore the mouse cursor and report completion, and the remaining helpers find the next list
 * entry that has trips or check the selected date range.
 */
using CymeVel.Model;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CymeVel.Views
{
    public partial class Reports : Page
    {
        #region Reports
        /// <summary>
        /// Returns one page, or null when no driver is selected or the job is cancelled.
        /// HasMorePages tells the caller whether to call again. Each call reads and advances the
        /// shared print cursor, so calls must come in order after BeginPrintDailyLog.
        /// </summary>
        private System.Windows.UIElement myTripSheetPrintDoc_GetNextDailyLogPage(System.Windows.Controls.PrintDialog dlg, out bool HasMorePages)
        {
            // Default run handed to logiPTS when neither the first trip's run nor a single shared
            // run from _runList replaces it.
            SchRun curRun = new SchRun();
            HasMorePages = false;
            // -1 means no driver is set for printing, so no page is built.
            if (_driverIdForPrint == -1)
            {
                HasMorePages = false;
                return null;
            }
            TabItem curTab = (TabItem)this.tabControlTripSheet.SelectedItem;
            // The orientation check is skipped only for the STANDARD tab with the AHCCCSArizona
            // style. Every other layout must print landscape unless the active column definition
            // is marked portrait.
            if (!(curTab.Header.ToString().ToUpper() == "STANDARD" &&
                CymeVel.Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == CymeVel.Model.TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona))
            {
                // A printable area taller than it is wide is treated as portrait paper.
                if (dlg.PrintableAreaWidth < dlg.PrintableAreaHeight && !CymeVel.Tools.TripSheetColDefTool.CurActiveTripSheetDef.IsPortrait)
                {
                    MessageBox.Show("This report is designed for Landscape mode. Print job canceled.");
                    this.Cursor = Cursors.Arrow;
                    HasMorePages = false;
                    // Returning here comes before _curPage is incremented, so the End handlers
                    // show no completion message for a cancelled job.
                    _printEmployeeTripIndex = -1;
                    return null;
                }
            }

            // Counts pages built; the End handlers report completion only when this is above zero.
            _curPage++;
            string header = "DAILY TRIP/LOG SHEET " + this.GetProviderName();
            // Single throws unless exactly one entry in _employeeTriplist has this employee id.
            CymeVel.Model.EmployeeTrips curDriver = _employeeTriplist.Where(x => x.EmployeeId.Equals(_driverIdForPrint)).Single();
            // Sorting by service date, then pickup event sequence, fixes the positions that
            // _printEmployeeTripIndex refers to, so the order must stay the same from call to
            // call. The query is deferred and runs again each time it is counted or enumerated.
            var tripsForPrint = _allTripsGetSchDay.Where(x => x.DriverEmployeeId == _driverIdForPrint).OrderBy(x => x.ServiceDate).ThenBy(x => x.PickupEvent.EventSequence);

            string pulloutTime = string.Empty;
            string pullinTime = string.Empty;
            HICFAValues funderForAHCCCSCategory = null;
            // With no trips, the pullout and pullin strings stay empty and no funder is chosen,
            // but a sheet with headers is still built.
            if (tripsForPrint.Count() > 0)
            {
                var curTApTrip = tripsForPrint.ElementAt(0);
                if (curTApTrip.TripRun != null)
                {
                    // Example: a pullout at 07:30 (formatted with the app's TimeFormatString) and
                    // OdometerBegin 1200 give "07:30, Odometer:1200". With neither value the text
                    // is just "Odometer:".
                    pulloutTime = curTApTrip.TripRun.PulloutDateTime == null ? string.Empty : curTApTrip.TripRun.PulloutDateTime.Value.ToString(((App)Application.Current).TimeFormatString);
                    pullinTime = curTApTrip.TripRun.PullinDateTime == null ? string.Empty : curTApTrip.TripRun.PullinDateTime.Value.ToString(((App)Application.Current).TimeFormatString);
                    pulloutTime += string.IsNullOrEmpty(pulloutTime) ? "Odometer:" : ", Odometer:";
                    pullinTime += string.IsNullOrEmpty(pullinTime) ? "Odometer:" : ", Odometer:";
                    pulloutTime = pulloutTime + (curTApTrip.TripRun.OdometerBegin == null ? string.Empty : curTApTrip.TripRun.OdometerBegin.ToString());
                    pullinTime = pullinTime + (curTApTrip.TripRun.OdometerEnd == null ? string.Empty : curTApTrip.TripRun.OdometerEnd.ToString());
                    // Only the first trip's run is read; later trips may belong to other runs.
                    curRun = curTApTrip.TripRun;
                }
                else
                {
                    // Without a run on the first trip, times and odometers are used only when
                    // every trip shares one pickup RunId and that run is in _runList. With several
                    // runs the strings stay empty and curRun keeps its default.
                    List<int> distcintRuns = tripsForPrint.Select(x => x.PickupEvent.RunId).Distinct().ToList();
                    if (distcintRuns.Count() == 1)
                    {
                        NRun run2TestODO = _runList.Where(x => x.RunId == distcintRuns[0]).FirstOrDefault();
                        if (run2TestODO != null)
                        {
                            pulloutTime = run2TestODO.PulloutDateTime == null ? string.Empty : run2TestODO.PulloutDateTime.Value.ToString(((App)Application.Current).TimeFormatString);
                            pullinTime = run2TestODO.PullinDateTime == null ? string.Empty : run2TestODO.PullinDateTime.Value.ToString(((App)Application.Current).TimeFormatString);
                            pulloutTime += string.IsNullOrEmpty(pulloutTime) ? "Odometer:" : ", Odometer:";
                            pullinTime += string.IsNullOrEmpty(pullinTime) ? "Odometer:" : ", Odometer:";
                            pulloutTime = pulloutTime + (run2TestODO.OdometerBegin == null ? string.Empty : run2TestODO.OdometerBegin.ToString());
                            pullinTime = pullinTime + (run2TestODO.OdometerEnd == null ? string.Empty : run2TestODO.OdometerEnd.ToString());
                            curRun = new SchRun(run2TestODO, false);
                        }
                    }
                }

                // A funder is looked up only when the trips have exactly one distinct non-null
                // funding source. Mixed or missing sources leave funderForAHCCCSCategory null.
                List<SVModel.FundingSource> distinctFundingSources = tripsForPrint.Where(x => x.FundingSource != null).Select(x => x.FundingSource).Distinct().ToList();
                if (distinctFundingSources.Count == 1)
                {
                    // A null AddlCoRowId matches the _hicfValues entry whose RowId is Guid.Empty.
                    // Otherwise RowId must equal AddlCoRowId. No match gives null.
                    funderForAHCCCSCategory = _hicfValues.Where(x => (x.RowId == Guid.Empty && distinctFundingSources[0].AddlCoRowId == null) || x.RowId == distinctFundingSources[0].AddlCoRowId).FirstOrDefault();
                }
            }
            // Counts rows placed on this page before the current one. The overflow checks need it
            // above 1, so the first two rows always stay on a page even if too tall. That way
            // every call advances by at least two trips.
            int runCount = 0;
            string licOpt = string.Empty;
            // With a licence number, the driver name becomes, for example, first and last name
            // followed by ", " and the number. Without one, nothing is appended.
            if (!string.IsNullOrEmpty(curDriver.DriverLicenceNumber))
            {
                licOpt = ", " + curDriver.DriverLicenceNumber;
            }
            #region Logi Tripsheets
            CymeVel.User_Controls.TripSheetPrintPage1 ts = null;
            CymeVel.User_Controls.LogisticareTripSheet logiStandard = null;
            CymeVel.User_Controls.LogisticareTripSheetAZ logiAZ = null;
            CymeVel.User_Controls.LogisticareTripSheetVA logiVA = null;
            CymeVel.User_Controls.LogisticareTripSheetMA logiME = null;
            CymeVel.User_Controls.AHCCCSTripSheet logiVAAHCCCSPart2 = null;
            CymeVel.User_Controls.LogisticareTripSheetRI logiRI = null;
            CymeVel.User_Controls.MTMTexasTripSheet logiMTM = null;
            CymeVel.User_Controls.ParatransitPTSTripSheet logiPTS = null;
            // The tab header is compared case-insensitively through ToUpper. STANDARD picks one
            // style-specific sheet by LogisticareLogSheetStyle, and any other tab uses
            // TripSheetPrintPage1 with the active column definition. At most one of these
            // variables is set, and the later if/else chains dispatch on whichever is non-null.
            if (curTab.Header.ToString().ToUpper() == "STANDARD")
            {
                switch (CymeVel.Model.TripSheetDisplayOptions.LogisticareLogSheetStyle)
                {
                    case CymeVel.Model.TripSheetDisplayOptions.LogisticareStyle.Standard:
                        logiStandard = new CymeVel.User_Controls.LogisticareTripSheet(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, this.GetProviderName(), curDriver.FirstName + " " + curDriver.LastName + licOpt, curDriver.VIN, curDriver,
                            CymeVel.Model.TripSheetDisplayOptions.LogisticareStandardHeader);
                        break;
                    case CymeVel.Model.TripSheetDisplayOptions.LogisticareStyle.Arizona:
                        logiAZ = new CymeVel.User_Controls.LogisticareTripSheetAZ(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, this.GetProviderName(), curDriver.FirstName + " " + curDriver.LastName + licOpt, curDriver.VIN, curDriver);
                        break;
                    case CymeVel.Model.TripSheetDisplayOptions.LogisticareStyle.Virginia:
                        logiVA = new CymeVel.User_Controls.LogisticareTripSheetVA(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, this.GetProviderName(), curDriver.FirstName + " " + curDriver.LastName + licOpt, curDriver.VIN, curDriver, this.GetLogisticareAccountNum(), pulloutTime, pullinTime);
                        break;
                    case CymeVel.Model.TripSheetDisplayOptions.LogisticareStyle.Maine:
                        logiME = new CymeVel.User_Controls.LogisticareTripSheetMA(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, this.GetProviderName(), curDriver.FirstName + " " + curDriver.LastName + licOpt, curDriver.VIN, curDriver, this.GetLogisticareAccountNum(), pulloutTime, pullinTime);
                        break;
                    case CymeVel.Model.TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona:
                        // funderForAHCCCSCategory may be null here when the trips had no single
                        // funding source.
                        logiVAAHCCCSPart2 = new CymeVel.User_Controls.AHCCCSTripSheet(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, curDriver.FirstName + " " + curDriver.LastName, curDriver.VehicleName, curDriver.CapacityType, curDriver, funderForAHCCCSCategory);
                        break;
                    case CymeVel.Model.TripSheetDisplayOptions.LogisticareStyle.RhodeIsland:
                        logiRI = new CymeVel.User_Controls.LogisticareTripSheetRI(this.GetProviderName(), curDriver.FirstName + " " + curDriver.LastName, curDriver.VIN, curDriver, datePickerTripSheetTo.SelectedDate.Value);
                        break;
                    case CymeVel.Model.TripSheetDisplayOptions.LogisticareStyle.MTMTX:
                        logiMTM = new CymeVel.User_Controls.MTMTexasTripSheet(curDriver.VIN, curDriver.CapacityType, curDriver.LastName + ", " + curDriver.FirstName, curDriver.DriverLicenceNumber, null, null, string.Empty, curDriver);
                        break;
                    case CymeVel.Model.TripSheetDisplayOptions.LogisticareStyle.ParatransitPTS:
                        // curRun is either the default SchRun or the run found above.
                        logiPTS = new CymeVel.User_Controls.ParatransitPTSTripSheet(curDriver, curRun, this.GetProviderName(), 0, -1, -1);
                        break;
                }
            }
            else
            {
                // The vehicle cell shows the VIN followed by " / " and the licence plate. With no
                // plate it ends in " / ".
                ts = new CymeVel.User_Controls.TripSheetPrintPage1(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, this.GetProviderName(), curDriver.FirstName + " " + curDriver.LastName + licOpt, curDriver.VIN + " / " + (string.IsNullOrEmpty(curDriver.LicencePlateNum) ? string.Empty : curDriver.LicencePlateNum), curDriver, pulloutTime, pullinTime,
                                    CymeVel.Tools.TripSheetColDefTool.CurActiveTripSheetDef);
            }
            #endregion

            // tdx, runCount and _printEmployeeTripIndex advance together. A break skips the
            // increment, so _printEmployeeTripIndex stays on the trip that was rolled back, and
            // that trip opens the next page.
            for (int tdx = _printEmployeeTripIndex; tdx < tripsForPrint.Count(); tdx++, runCount++, _printEmployeeTripIndex++)
            {
                // ToArray runs the sorted query again on each pass. tdx indexes that same order.
                SchTrip curTrip = tripsForPrint.ToArray()[tdx];
                if (ts != null)
                {
                    ts.AddRow(curTrip);
                    // Invoking an empty delegate at Render priority lets pending layout and render
                    // work run before the sheet is measured.
                    ts.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                    // Measuring with unlimited height yields the full height the rows need, which
                    // is then compared with the printable height.
                    ts.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                    // Example: with a printable height of 1000, suppose adding the fourth trip
                    // (runCount 3) makes the desired height 1040. That row is removed, a 1-unit
                    // blank row is added in its place, and the fourth trip starts the next page.
                    if (ts.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                    {
                        ts.RemoveLastRow();
                        ts.AddBlankRow(1);
                        HasMorePages = true;
                        break;
                    }
                }
                else if (logiStandard != null)
                {
                    // The same add, render, measure and roll-back steps repeat for each sheet type
                    // below.
                    logiStandard.AddRow(curTrip);
                    logiStandard.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                    logiStandard.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                    if (logiStandard.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                    {
                        logiStandard.RemoveLastRow();
                        logiStandard.AddBlankRow(1);
                        HasMorePages = true;
                        break;
                    }
                }
                else if (logiAZ != null)
                {
                    logiAZ.AddRow(curTrip);
                    logiAZ.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                    logiAZ.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                    if (logiAZ.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                    {
                        logiAZ.RemoveLastRow();
                        logiAZ.AddBlankRow(1);
                        HasMorePages = true;
                        break;
                    }
                }
                else if (logiVA != null)
                {
                    logiVA.AddRow(curTrip);
                    logiVA.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                    logiVA.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                    if (logiVA.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                    {
                        logiVA.RemoveLastRow();
                        logiVA.AddBlankRow(1);
                        HasMorePages = true;
                        break;
                    }
                }
                else if (logiME != null)
                {
                    logiME.AddRow(curTrip);
                    logiME.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                    logiME.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                    if (logiME.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                    {
                        logiME.RemoveLastRow();
                        logiME.AddBlankRow(1);
                        HasMorePages = true;
                        break;
                    }
                }
                else if (logiRI != null)
                {
                    logiRI.AddRow(curTrip);
                    logiRI.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                    logiRI.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                    if (logiRI.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                    {
                        logiRI.RemoveLastRow();
                        logiRI.AddBlankRow(1);
                        HasMorePages = true;
                        break;
                    }
                }
                else if (logiVAAHCCCSPart2 != null && !curTrip.ServiceLevel.Equals("DONE"))
                {
                    SchTrip returnLeg = null;
                    // An Appointment trip is paired with the first Return trip for the same
                    // customer and service date. That return trip's ServiceLevel is overwritten
                    // with "DONE" on the shared trip object, so it is not printed again as its own
                    // row.
                    if (curTrip.TheTripType == RunEventEnum.TripType.Appointment)
                    {
                        returnLeg = tripsForPrint.Where(x => x.TripCustomer.CustomerId == curTrip.TripCustomer.CustomerId && x.ServiceDate == curTrip.ServiceDate && x.TheTripType == RunEventEnum.TripType.Return).FirstOrDefault();
                        if (returnLeg != null)
                            returnLeg.ServiceLevel = "DONE";
                    }
                    // returnLeg is null when the trip is not an appointment or no matching return
                    // was found.
                    logiVAAHCCCSPart2.AddRow(curTrip, returnLeg);
                    logiVAAHCCCSPart2.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                    logiVAAHCCCSPart2.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                    if (logiVAAHCCCSPart2.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                    {
                        logiVAAHCCCSPart2.RemoveLastRow();
                        logiVAAHCCCSPart2.AddBlankRow(1);
                        HasMorePages = true;
                        break;
                    }
                }
                else if (logiMTM != null)
                {
                    // The MTM and PTS sheets refuse a row once their slots are full; the trip is
                    // then left for the next page.
                    if (!logiMTM.AddRow(curTrip))
                    {
                        HasMorePages = true;
                        break;
                    }
                }
                else if (logiPTS != null)
                {
                    if (!logiPTS.AddRow(curTrip))
                    {
                        HasMorePages = true;
                        break;
                    }
                }
            }
            // Reached with equality only when every trip of this driver has been placed. After a
            // break the index is lower, and the same driver continues on the next page.
            if (_printEmployeeTripIndex == tripsForPrint.Count())
            {
                // _lastPrintEmployeeIndex keeps the driver just finished before the index moves
                // on.
                _lastPrintEmployeeIndex = _printEmployeeIndex;
                _printEmployeeIndex++;
                if (_printEmployeeIndex >= _driversForTrips.Count())
                {
                    HasMorePages = false; // we are done with all the pages
                }
                else
                {
                    // The next driver and trip index are set now, so the next call starts that
                    // driver's sheet on a new page.
                    _driverIdForPrint = _driversForTrips[_printEmployeeIndex];
                    _printEmployeeTripIndex = 0;
                    HasMorePages = true;
                    // Pads the rest of this page with blank rows until one would overflow, and
                    // that last row is swapped for a 1-unit row. Row heights are the active column
                    // definition's RowHeight (75 when there is none) for TripSheetPrintPage1, 35
                    // for logiStandard, and 75 for the others. The logiME, logiMTM and logiPTS
                    // sheets get no padding because the else branch leaves at once.
                    for (; ; )
                    {
                        if (ts != null)
                        {
                            double finalRowHeight = CymeVel.Tools.TripSheetColDefTool.CurActiveTripSheetDef == null ? 75 : CymeVel.Tools.TripSheetColDefTool.CurActiveTripSheetDef.RowHeight;
                            ts.AddBlankRow(Convert.ToInt32(finalRowHeight));
                            ts.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                            ts.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                            if (ts.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                            {
                                ts.RemoveLastRow();
                                ts.AddBlankRow(1);
                                HasMorePages = true;
                                break;
                            }
                        }
                        else if (logiStandard != null)
                        {
                            logiStandard.AddBlankRow(35);
                            logiStandard.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                            logiStandard.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                            if (logiStandard.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                            {
                                logiStandard.RemoveLastRow();
                                logiStandard.AddBlankRow(1);
                                HasMorePages = true;
                                break;
                            }
                        }
                        else if (logiAZ != null)
                        {
                            logiAZ.AddBlankRow(75);
                            logiAZ.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                            logiAZ.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                            if (logiAZ.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                            {
                                logiAZ.RemoveLastRow();
                                logiAZ.AddBlankRow(1);
                                HasMorePages = true;
                                break;
                            }
                        }
                        else if (logiVA != null)
                        {
                            logiVA.AddBlankRow(75);
                            logiVA.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                            logiVA.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                            if (logiVA.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                            {
                                logiVA.RemoveLastRow();
                                logiVA.AddBlankRow(1);
                                HasMorePages = true;
                                break;
                            }
                        }
                        else if (logiVAAHCCCSPart2 != null)
                        {
                            logiVAAHCCCSPart2.AddBlankRow(75);
                            logiVAAHCCCSPart2.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                            logiVAAHCCCSPart2.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                            if (logiVAAHCCCSPart2.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                            {
                                logiVAAHCCCSPart2.RemoveLastRow();
                                logiVAAHCCCSPart2.AddBlankRow(1);
                                HasMorePages = true;
                                break;
                            }
                        }
                        else if (logiRI != null)
                        {
                            logiRI.AddBlankRow(75);
                            logiRI.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
                            logiRI.Measure(new System.Windows.Size(dlg.PrintableAreaWidth, double.PositiveInfinity));
                            if (logiRI.DesiredSize.Height > dlg.PrintableAreaHeight && runCount > 1)
                            {
                                logiRI.RemoveLastRow();
                                logiRI.AddBlankRow(1);
                                HasMorePages = true;
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                        // runCount keeps rising during padding, so the runCount > 1 guard is met
                        // after at most two more blank rows.
                        runCount++;
                    }
                }
            }
            // TripSheetPrintPage1 is wrapped in a white Border sized to the printable area, and
            // the other sheets are returned as they are. If no sheet was created, null is
            // returned.
            UIElement currentReport = null;
            if (ts != null)
            {
                currentReport = new System.Windows.Controls.Border()
                {
                    Width = dlg.PrintableAreaWidth,
                    Height = dlg.PrintableAreaHeight,
                    Background = new SolidColorBrush(Colors.White),
                    Child = ts
                };
            }
            else if (logiStandard != null)
            {
                currentReport = logiStandard;
            }
            else if (logiAZ != null)
            {
                currentReport = logiAZ;
            }
            else if (logiVA != null)
            {
                currentReport = logiVA;
            }
            else if (logiVAAHCCCSPart2 != null)
            {
                currentReport = logiVAAHCCCSPart2;
            }
            else if (logiME != null)
            {
                currentReport = logiME;
            }
            else if (logiRI != null)
            {
                currentReport = logiRI;
            }
            else if (logiMTM != null)
            {
                currentReport = logiMTM;
            }
            else if (logiPTS != null)
            {
                currentReport = logiPTS;
            }
            return currentReport;
        }
        /// <summary>
        /// Restores the arrow cursor. When at least one page was built, it reports the date range
        /// taken from the from and to pickers.
        /// </summary>
        private void myTripSheetPrintDoc_EndPrint()
        {
            this.Cursor = Cursors.Arrow;
            if (_curPage > 0)
            {
                MessageBox.Show("Done printing Trip Sheets for " + datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
            }
        }
        /// <summary>
        /// Does the same as myTripSheetPrintDoc_EndPrint, at the end of a daily log print job.
        /// </summary>
        private void myTripSheetPrintDoc_EndPrintDailyLog()
        {
            this.Cursor = Cursors.Arrow;
            if (_curPage > 0)
            {
                MessageBox.Show("Done printing Trip Sheets for " + datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
            }
        }
        /// <summary>
        /// Starts the cursor at the first employee in _employeeTriplist who has a trip on a run.
        /// Both indices become -1 when there is none. GetNextRunThatHasTrips also resets
        /// _printEmployeeTripIndex to 0 when it finds one.
        /// </summary>
        private void myTripSheetPrintDoc_BeginPrint()
        {
            _lastPrintEmployeeIndex = _printEmployeeIndex = GetNextRunThatHasTrips(0);
            _curPage = 0;
            this.Cursor = Cursors.Wait;
        }
        /// <summary>
        /// Must run before the first call to myTripSheetPrintDoc_GetNextDailyLogPage. It points the
        /// cursor at the first id in _driversForTrips and that driver's first trip.
        /// _driversForTrips needs at least one entry, since element 0 is read.
        /// </summary>
        private void myTripSheetPrintDoc_BeginPrintDailyLog()
        {
            _lastPrintEmployeeIndex = _printEmployeeIndex = 0;
            _driverIdForPrint = _driversForTrips[0];
            _printEmployeeTripIndex = 0;
            _curPage = 0;
            this.Cursor = Cursors.Wait;
        }
        /// <summary>
        /// Returns the index of the first employee at or after startingAt who has at least one trip
        /// whose run carries that employee's id, or -1 if none does. Trips without a run are
        /// ignored. Example: with employees A, B and C, trips only for C, and startingAt 0, the
        /// result is 2.
        /// </summary>
        private int GetNextRunThatHasTrips(int startingAt)
        {
            // A start at or past the end returns -1 at once; the loop below would give the same
            // result.
            if (startingAt >= _employeeTriplist.Count)
            {
                return -1;
            }
            for (int i = startingAt; i < _employeeTriplist.Count; i++)
            {
                if (_allTripsGetSchDay.Where(x => x.TripRun != null && x.TripRun.EmployeeId == _employeeTriplist[i].EmployeeId).Count() > 0)
                {
                    _printEmployeeTripIndex = 0;
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Uses the same scan as GetNextRunThatHasTrips, but over _runList, matching each trip's
        /// run by RunId. It also resets _printEmployeeTripIndex on a hit.
        /// </summary>
        private int GetNextRunThatHasTripsByRun(int startingAt)
        {
            if (startingAt >= _runList.Count)
            {
                return -1;
            }
            for (int i = startingAt; i < _runList.Count; i++)
            {
                if (_allTripsGetSchDay.Where(x => x.TripRun != null && x.TripRun.RunId == _runList[i].RunId).Count() > 0)
                {
                    _printEmployeeTripIndex = 0;
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// The returned index is a position in the list built from _dictCustomer's enumeration
        /// order, which is rebuilt on each pass and test. A customer qualifies when some trip has
        /// that pickup customer id and a non-null TripRun. A hit resets
        /// _printBillingCustomerTripIndex, and the result is -1 when nothing qualifies.
        /// </summary>
        private int GetNextCustomerThatHasTrips(int startAt)
        {
            for (int i = startAt; i < _dictCustomer.ToList().Count; i++)
            {
                if (_allTripsGetSchDay.Where(x => x.PickupEvent.CustomerId == _dictCustomer.ToList()[i].Value.CustomerId && x.TripRun != null).Count() > 0)
                {
                    _printBillingCustomerTripIndex = 0;
                    return i;
                }
            }
            return -1;
        }
        #endregion
        /// <summary>
        /// Checks the two date pickers before printing: both must hold a date, and the from date
        /// may not be later than the to date. Equal dates pass. On failure it shows a message and
        /// returns false.
        /// </summary>
        private bool DateCheck()
        {
            if (!this.datePickerTripSheet.SelectedDate.HasValue ||
                !this.datePickerTripSheetTo.SelectedDate.HasValue)
            {
                System.Windows.MessageBox.Show("Both a from and to date are required.");
                return false;
            }
            if (this.datePickerTripSheet.SelectedDate.Value >
                this.datePickerTripSheetTo.SelectedDate.Value)
            {
                System.Windows.MessageBox.Show("The from date cannot be after to the to date.");
                return false;
            }
            return true;
        }
    }
}
