/*
 * Prints the Reports page's outputs through WPF printing: 295/296 forms for each trip, HICF
 * sheets, a trip sheet preview, billing sheets for each customer, and trip sheets or daily logs.
 * Most methods show a PrintDialog and size a FixedDocument to the printer's printable area. They
 * then take page visuals one at a time, wrapping each in its own FixedPage and PageContent, and
 * send the whole paginator to the printer. Paging state lives in shared fields such as _curPage,
 * _curPingIdx, _curEmployeeTrips and the billing customer and trip indexes. A Begin method must
 * therefore reset them before pages are pulled, and an End method restores the cursor and reports
 * completion.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

using DataGrid = System.Windows.Controls.DataGrid;
using Style = System.Windows.Style;
using CymeVel.Model;
using SVModel;
using CymeVel.User_Controls;
using XL = IronXL;
using System.Windows.Threading;
using System.Security.Policy;

namespace CymeVel.Views
{
    public partial class Reports : Page
    {
        /// <summary>
        /// Returns one form for each trip. _curPage indexes the employee in _employeeTriplist and
        /// _curPingIdx indexes the trip within _curEmployeeTrips, so repeated calls walk every trip
        /// of every employee in order and return null with HasMorePages false when they run out.
        /// </summary>
        private UIElement myFTPrintDoc_GetNextPage(System.Windows.Controls.PrintDialog dlg, out bool HasMorePages)
        {
            // _curEmployeeTrips is dereferenced just below, so it must already hold a list
            // whenever _curPage is still in range.
            if (_allTripsGetSchDay == null || _curPage >= _employeeTriplist.Count)
            {
                HasMorePages = false;
                return null;
            }

            // When the current employee's trips are used up, moves to the next employee that has
            // at least one trip. _curPage is incremented before it is read, so the employee whose
            // trips were just printed is not revisited.
            if (_curPingIdx >= _curEmployeeTrips.Count)
            {
                // don't take employees with no trips
                _curEmployeeTrips = null;
                while (_curEmployeeTrips == null || _curEmployeeTrips.Count == 0)
                {
                    if (++_curPage >= _employeeTriplist.Count)
                    {
                        HasMorePages = false;
                        return null;
                    }
                    EmployeeTrips employee = _employeeTriplist[_curPage];
                    _curPingIdx = 0;
                    // If any employee is ticked in _allEmployees, trips are matched by
                    // DriverEmployeeId. Otherwise they are matched by the run's EmployeeId, and
                    // trips without a TripRun are skipped. Both lists are sorted by service date,
                    // then by pickup event sequence.
                    if (_allEmployees.Where(x => x.Selected).Count() > 0)
                    {
                        _curEmployeeTrips = _allTripsGetSchDay.Where(x => x.DriverEmployeeId == employee.EmployeeId).OrderBy(x => x.ServiceDate).ThenBy(x => x.PickupEvent.EventSequence).ToList();
                    }
                    else
                    {
                        _curEmployeeTrips = _allTripsGetSchDay.Where(x => x.TripRun != null).Where(x => x.TripRun.EmployeeId == employee.EmployeeId).OrderBy(x => x.ServiceDate).ThenBy(x => x.PickupEvent.EventSequence).ToList();
                    }
                }
            }
            UserControl b = null;

            // The post-increment hands out the current trip and leaves the index pointing at the
            // next one for the following call.
            SchTrip curTrip = _curEmployeeTrips[_curPingIdx++];
            var employeeTrips = _employeeTriplist[_curPage];
            // A funding source with no AddlCoRowId is looked up as Guid.Empty. When nothing
            // matches, hicfVals is null and is passed to the form as is.
            HICFAValues hicfVals = _hicfValues.Where(x => x.RowId == (curTrip.FundingSource.AddlCoRowId ?? Guid.Empty)).FirstOrDefault();

            // Only the FT295 and FT296 styles build a form here; any other style leaves b null.
            switch (TripSheetDisplayOptions.LogisticareLogSheetStyle)
            {
                case TripSheetDisplayOptions.LogisticareStyle.FT295:
                    // The 295 form receives the employee's whole trip group as well as the trip,
                    // while the 296 form gets only the trip.
                    b = new User_Controls._295Form(employeeTrips, curTrip, hicfVals);
                    b.DataContext = curTrip;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.FT296:
                    b = new User_Controls._296Form(curTrip, hicfVals);
                    b.DataContext = curTrip;
                    break;
            }

            // Since our form does not require scaling, the entire form is printed at once

            // make the PageVisual be the size of the printer's printable area
            var en = new Border
            {
                Height = dlg.PrintableAreaHeight,
                Width = dlg.PrintableAreaWidth
            };

            // Pad the form so the printer does not trim it
            b.SetValue(FrameworkElement.MarginProperty, new Thickness(25, 30, 25, 30));

            // make the 295/296 be the output object of the page visual
            en.Child = b;

            // This is true even after the last trip. The next call finds the end and returns null
            // with false, so callers must tolerate one final null page.
            HasMorePages = true;

            return en;

        }

        // Prints all pages
        private void myHICFPrintDoc_PrintPage()
        {
            // _curPage is reused here as the index into HICFDocList, not as an employee index.
            _curPage = 0;
            Cursor = System.Windows.Input.Cursors.Wait;

            var prtDlg = new System.Windows.Controls.PrintDialog();
            if (prtDlg.ShowDialog() == true)
            {
                FixedDocument myFixedDocument = new FixedDocument();

                // Each HICF document is rendered to a canvas of exactly this printable size, so
                // one document fills one page.
                myFixedDocument.DocumentPaginator.PageSize = new Size(prtDlg.PrintableAreaWidth, prtDlg.PrintableAreaHeight);

                FixedPage myFixedPage = new FixedPage();
                myFixedPage.Height = myFixedDocument.DocumentPaginator.PageSize.Height;
                myFixedPage.Width = myFixedDocument.DocumentPaginator.PageSize.Width;

                _curPage = 0;
                // A new FixedPage is created after each one is added, because a WPF element can
                // belong to only one parent and each PageContent needs its own page.
                while (_curHICFDocs != null && _curPage < _curHICFDocs.HICFDocList.Count)
                {
                    var mailCanvas = _curHICFDocs.HICFDocList[_curPage].ToCanvas(new Size(prtDlg.PrintableAreaWidth, prtDlg.PrintableAreaHeight));
                    myFixedPage.Children.Add(mailCanvas);

                    PageContent myPageContent = new PageContent();
                    ((IAddChild)myPageContent).AddChild(myFixedPage);
                    myFixedDocument.Pages.Add(myPageContent);
                    myFixedPage = new FixedPage();
                    myFixedPage.Height = myFixedDocument.DocumentPaginator.PageSize.Height;
                    myFixedPage.Width = myFixedDocument.DocumentPaginator.PageSize.Width;
                    _curPage++;
                }

                prtDlg.PrintDocument(myFixedDocument.DocumentPaginator, "HICF Sheets");

                Cursor = System.Windows.Input.Cursors.Arrow;

                // Both date pickers must have a selected date, since reading Value on an empty
                // nullable date throws.
                System.Windows.MessageBox.Show("Done printing HICF Sheets for " + this.datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + this.datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
            }
        }

        /// <summary>
        /// Prints a single preview page straight from a visual, without building a FixedDocument.
        /// </summary>
        private void previewPrintPage_PrintPage()
        {
            var prtDlg = new System.Windows.Controls.PrintDialog();
            if (prtDlg.ShowDialog() == true)
            {
                Cursor = System.Windows.Input.Cursors.Wait;
                // A printable area narrower than it is tall means the printer is in portrait. The
                // job is refused only when the active trip sheet definition is not marked
                // portrait.
                if (prtDlg.PrintableAreaWidth < prtDlg.PrintableAreaHeight && !Tools.TripSheetColDefTool.CurActiveTripSheetDef.IsPortrait)
                {
                    System.Windows.MessageBox.Show("This report is designed for Landscape mode. Print job canceled.");
                    Cursor = System.Windows.Input.Cursors.Arrow;
                    return;
                }
                Border mailCanvas = GetTripSheetTestPage();

                prtDlg.PrintVisual(mailCanvas, "GalbeVan Trip Sheet Preview");
                Cursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show("Done printing!");
            }
        }

        /// <summary>
        /// BeginPrint sets the customer index to the first customer with trips, or -1 if there is
        /// none, so the dialog is only shown when there is something to print. A customer with more
        /// trips than fit on a page spans several pages, because the trip index persists across
        /// loop passes.
        /// </summary>
        private void myBillingPrintDoc_PrintPage()
        {
            myBillingPrintDoc_BeginPrint();
            var prtDlg = new System.Windows.Controls.PrintDialog();
            if (_printBillingCustomerIndex == -1 || prtDlg.ShowDialog() != true)
            {
                myBillingPrintDoc_EndPrint();
                return;
            }
            // On this landscape refusal the customer index is cleared to -1 and EndPrint is not
            // called, so no completion message appears.
            if (prtDlg.PrintableAreaWidth < prtDlg.PrintableAreaHeight && !Tools.TripSheetColDefTool.CurActiveBillingSheetDef.IsPortrait)
            {
                System.Windows.MessageBox.Show("This report is designed for Landscape mode. Print job canceled.");
                Cursor = System.Windows.Input.Cursors.Arrow;
                _printBillingCustomerIndex = -1;
                return;
            }
            FixedDocument myFixedDocument = new FixedDocument();

            myFixedDocument.DocumentPaginator.PageSize = new Size(prtDlg.PrintableAreaWidth, prtDlg.PrintableAreaHeight);
            // Row budget for each page. For example, a height of 1000 with RowHeight 24 gives
            // 41.67, which Convert.ToInt32 rounds to 42, minus 1 leaves 41 rows.
            var rows = Convert.ToInt32(myFixedDocument.DocumentPaginator.PageSize.Height / Tools.TripSheetColDefTool.CurActiveBillingSheetDef.RowHeight) - 1;
            BillingSheetPrintPage1 mailCanvas = null;
            while (_printBillingCustomerIndex != -1)
            {
                // The customer is chosen by position in the dictionary's enumeration order, using
                // the index kept by GetNextCustomerThatHasTrips.
                var selCust = _dictCustomer.ToList()[_printBillingCustomerIndex].Value;

                // This is a deferred query, so every Count, Sum and ToArray below re-runs the
                // filter over _allTripsGetSchDay.
                var curCustTrips = _allTripsGetSchDay.Where(x => x.PickupEvent.CustomerId == selCust.CustomerId && x.TripRun != null);
                // Customers whose trips all lack a run produce no page; the loop jumps to the next
                // customer that has trips.
                if (curCustTrips.Count() == 0)
                {
                    _printBillingCustomerIndex = GetNextCustomerThatHasTrips(_printBillingCustomerIndex + 1);
                    continue;
                }
                // _curPage counts the billing pages built; EndPrint shows its message only when
                // this is above zero.
                _curPage++;
                // The totals cover all of the customer's trips, so every page of a customer that
                // spans several pages shows the same totals. Trips with no charge or payment are
                // left out of those sums.
                var totalMiles = (decimal)curCustTrips.Sum(x => x.BillingSheetDistance);
                var billAmt = curCustTrips.Where(x => x.TripCharge.HasValue).Sum(x => x.TripCharge.Value);
                var amtPaid = curCustTrips.Where(x => x.AmountPaid.HasValue).Sum(x => x.AmountPaid.Value);
                var oDoDist = (decimal)curCustTrips.Sum(x => x.ImportedDistance);
                var fundingSource = curCustTrips.Select(x => x.FundingSource).Distinct().ToList();
                FundingSource fundingSrc = null;
                // A funding source is passed only when all of the customer's trips share one;
                // mixed sources give null.
                if (fundingSource.Count == 1)
                {
                    fundingSrc = fundingSource[0];
                }
                mailCanvas = new BillingSheetPrintPage1(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, selCust, fundingSrc, curCustTrips.Count(), totalMiles, oDoDist, billAmt, amtPaid, checkBoxIncludePrivateComment.IsChecked ?? false, Tools.TripSheetColDefTool.CurActiveBillingSheetDef);
                var ctr = 0;
                int idx = 0;
                // Fills at most rows trips, starting where the previous page stopped. For example,
                // 100 trips with 41 rows give pages of 41, 41 and 18 trips.
                for (idx = _printBillingCustomerTripIndex; idx < curCustTrips.Count() && ctr < rows; ctr++, idx++)
                {
                    var ctrip = curCustTrips.ToArray()[idx];
                    mailCanvas.AddRow(ctrip);
                    // Pumping the dispatcher at Render priority with an empty delegate lets the
                    // new row lay out before the sheet is measured at the printable width with
                    // unbounded height.
                    mailCanvas.Dispatcher.Invoke
                        (DispatcherPriority.Render, EmptyDelegate);
                    mailCanvas.Measure(new System.Windows.Size(prtDlg.PrintableAreaWidth, double.PositiveInfinity));
                    _printBillingCustomerTripIndex++;
                }

                // A white border the size of the printable area hosts the sheet, so the page gets
                // a solid background.
                System.Windows.Controls.Border myBorder = new System.Windows.Controls.Border();
                myBorder.Height = prtDlg.PrintableAreaHeight;
                myBorder.Width = prtDlg.PrintableAreaWidth;
                myBorder.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                myBorder.Child = mailCanvas;

                FixedPage myFixedPage = new FixedPage();
                myFixedPage.Height = myFixedDocument.DocumentPaginator.PageSize.Height;
                myFixedPage.Width = myFixedDocument.DocumentPaginator.PageSize.Width;
                myFixedPage.Children.Add(myBorder);

                PageContent myPageContent = new PageContent();
                ((IAddChild)myPageContent).AddChild(myFixedPage);
                myFixedDocument.Pages.Add(myPageContent);
                // idx reaches the trip count only when the customer's last trip landed on this
                // page. Only then does the loop advance to the next customer and reset the trip
                // index; otherwise the same customer continues on a new page.
                if (idx == curCustTrips.Count())
                {
                    // Records the customer that has just been completed before the index moves on.
                    _lastPrintBillingCustomerIndex = _printBillingCustomerIndex;
                    _printBillingCustomerIndex = GetNextCustomerThatHasTrips(_printBillingCustomerIndex + 1);
                    _printBillingCustomerTripIndex = 0;
                }
            }

            prtDlg.PrintDocument(myFixedDocument.DocumentPaginator, "GalbeVan Billing Report " + this.datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + this.datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
            myBillingPrintDoc_EndPrint();
        }

        private void myBillingPrintDoc_EndPrint()
        {
            Cursor = System.Windows.Input.Cursors.Arrow;
            if (_curPage > 0)
            {
                System.Windows.MessageBox.Show("Done printing billing sheets for " + this.datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + this.datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
            }
        }

        private void myBillingPrintDoc_BeginPrint()
        {
            // ItemsSource must be a List<FundingSourceSelect>. A single selected entry becomes
            // _selFundingSource; with zero or several selected, the previous value is kept.
            var tmpFundSrcs = (List<FundingSourceSelect>)(cboFundingSource.ItemsSource);
            if (tmpFundSrcs.Where(x => x.Selected).Count() == 1)
            {
                _selFundingSource = tmpFundSrcs.Where(x => x.Selected).Select(x => x.FundingSource).First();
            }
            _printBillingCustomerTripIndex = 0;
            // The last and current customer indexes both start at the first customer with trips,
            // which is -1 when none has any.
            _lastPrintBillingCustomerIndex = _printBillingCustomerIndex = GetNextCustomerThatHasTrips(0);
            _curPage = 0;
            Cursor = System.Windows.Input.Cursors.Wait;
        }

        #region TripSheetPrint
        /// <summary>
        /// The dialog is shown before BeginPrint, so cancelling leaves the paging state untouched.
        /// </summary>
        private void myTripSheetPrintDoc_Print(PrintBy printBy)
        {
            var prtDlg = new System.Windows.Controls.PrintDialog();
            if (prtDlg.ShowDialog() != true)
            {
                return;
            }
            myTripSheetPrintDoc_BeginPrint();
            // Since our form does not require scaling, the entire form is printed at once
            FixedDocument myFixedDocument = new FixedDocument();

            myFixedDocument.DocumentPaginator.PageSize = new Size(prtDlg.PrintableAreaWidth, prtDlg.PrintableAreaHeight);

            FixedPage myFixedPage = new FixedPage();
            myFixedPage.Height = myFixedDocument.DocumentPaginator.PageSize.Height;
            myFixedPage.Width = myFixedDocument.DocumentPaginator.PageSize.Width;
            int rows;
            TabItem switchPrint = (TabItem)tabControlTripSheet.SelectedItem;
            // The header is compared in upper case, so any casing of "Standard" selects the
            // two-thirds layout. For example, a page height of 1056 with RowHeight 20 gives 704 /
            // 20 = 35.2, rounded to 35, minus 3 gives 32 rows.
            if (switchPrint.Header.ToString().ToUpper() == "STANDARD")
            {
                // The standard formatting fits on two thirds of the printable area, leaving room for a second set of rows at the bottom.
                rows = Convert.ToInt32((myFixedPage.Height / 3) * 2 / Tools.TripSheetColDefTool.CurActiveTripSheetDef.RowHeight) - 3;
            }
            else
            {
                // For other tabs the whole height is used. The same figures give 52.8, rounded to
                // 53, minus 1 gives 52 rows.
                rows = Convert.ToInt32(myFixedPage.Height / Tools.TripSheetColDefTool.CurActiveTripSheetDef.RowHeight) - 1;
            }
            // On the Standard tab, these styles replace the computed count with a fixed number of
            // rows regardless of page height.
            if (switchPrint.Header.ToString().ToUpper() == "STANDARD")
            {
                switch (TripSheetDisplayOptions.LogisticareLogSheetStyle)
                {
                    case TripSheetDisplayOptions.LogisticareStyle.MTMTX:
                        rows = 6;
                        break;
                    case TripSheetDisplayOptions.LogisticareStyle.SETRANS:
                        rows = 7;
                        break;
                    case TripSheetDisplayOptions.LogisticareStyle.ParatransitPTS:
                        rows = 5;
                        break;
                }
            }

            bool moreToPrint = true;
            int page = 0;
            // Loops until the generator clears moreToPrint. Null results add no page and do not
            // use up the prepared FixedPage.
            while (moreToPrint)
            {
                UIElement mailCanvas = myTripSheetPrintDoc_GetNextPage(prtDlg, rows, out moreToPrint, printBy);
                if (mailCanvas != null)
                {
                    myFixedPage.Children.Add(mailCanvas);
                    PageContent myPageContent = new PageContent();
                    ((IAddChild)myPageContent).AddChild(myFixedPage);
                    myFixedDocument.Pages.Add(myPageContent);
                    myFixedPage = new FixedPage();
                    myFixedPage.Height = myFixedDocument.DocumentPaginator.PageSize.Height;
                    myFixedPage.Width = myFixedDocument.DocumentPaginator.PageSize.Width;
                    page++;
                }
            }

            // Sends the job only when at least one page was built. Otherwise the cursor is reset
            // here, because EndPrint is not called.
            if (page != 0)
            {
                prtDlg.PrintDocument(myFixedDocument.DocumentPaginator, "GalbeVan Trip Sheets " + this.datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " +
                    this.datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
                myTripSheetPrintDoc_EndPrint();
            }
            else
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Follows the same flow as myTripSheetPrintDoc_Print, but for daily logs, which need no
        /// row count or tab check.
        /// </summary>
        private void myTripSheetPrintDoc_PrintDailyLog()
        {
            var prtDlg = new System.Windows.Controls.PrintDialog();
            if (prtDlg.ShowDialog() != true)
            {
                return;
            }
            myTripSheetPrintDoc_BeginPrintDailyLog();
            // Since our form does not require scaling, the entire form is printed at once
            FixedDocument myFixedDocument = new FixedDocument();

            myFixedDocument.DocumentPaginator.PageSize = new Size(prtDlg.PrintableAreaWidth, prtDlg.PrintableAreaHeight);

            FixedPage myFixedPage = new FixedPage();
            myFixedPage.Height = myFixedDocument.DocumentPaginator.PageSize.Height;
            myFixedPage.Width = myFixedDocument.DocumentPaginator.PageSize.Width;

            bool moreToPrint = true;
            int page = 0;
            while (moreToPrint)
            {
                UIElement mailCanvas = myTripSheetPrintDoc_GetNextDailyLogPage(prtDlg, out moreToPrint);
                if (mailCanvas != null)
                {
                    myFixedPage.Children.Add(mailCanvas);
                    PageContent myPageContent = new PageContent();
                    ((IAddChild)myPageContent).AddChild(myFixedPage);
                    myFixedDocument.Pages.Add(myPageContent);
                    myFixedPage = new FixedPage();
                    myFixedPage.Height = myFixedDocument.DocumentPaginator.PageSize.Height;
                    myFixedPage.Width = myFixedDocument.DocumentPaginator.PageSize.Width;
                    page++;
                }
            }

            // The daily log job is printed only when a page exists. Otherwise EndPrintDailyLog is
            // skipped and only the cursor is restored.
            if (page != 0)
            {
                prtDlg.PrintDocument(myFixedDocument.DocumentPaginator, "GalbeVan Trip Sheets " + this.datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " +
                    this.datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
                myTripSheetPrintDoc_EndPrintDailyLog();
            }
            else
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        #endregion
    }
}
