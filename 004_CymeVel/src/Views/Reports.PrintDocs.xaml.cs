/*
 * Builds WPF print jobs for the reports page: billing sheets, with one or more pages for each
 * customer who has trips, and trip sheets or daily logs whose pages come from helper methods. Each
 * job asks for a printer through PrintDialog and sizes a FixedDocument to the printable area. Each
 * page visual is wrapped in a FixedPage and a PageContent, and the whole document goes out in one
 * PrintDocument call. Billing printing keeps its position in page-level fields that BeginPrint
 * must reset before the page loop runs. EndPrint restores the cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using CymeVel.Model;
using SVModel;
using DaltaLio.Models;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
    {

        /// <summary>
        /// Resets billing state, then walks the customers by index and builds as many pages per
        /// customer as its trips need before printing them all as one document.
        /// </summary>
        private void myBillingPrintDoc_PrintPage()
        {

            myBillingPrintDoc_BeginPrint();

            System.Windows.Controls.PrintDialog prtDlg = new PrintDialog();

            // An index of -1 means no customer has trips. Because _curPage is still 0 here,
            // EndPrint only restores the cursor and shows no completion message.
            if (_printBillingCustomerIndex == -1 || prtDlg.ShowDialog() != true)
            {    //End Print
                myBillingPrintDoc_EndPrint();
                return;
            }


            // A portrait printable area with a landscape sheet definition cancels the job. The
            // cursor and index are reset directly, so no completion message appears.
            if(prtDlg.PrintableAreaWidth < prtDlg.PrintableAreaHeight && !Tools.TripSheetColDefTool.CurActiveBillingSheetDef.IsPortrait)
            {
                MessageBox.Show("This report is designed for Landscape mode. Print job canceled.");
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                _printBillingCustomerIndex = -1;
                return;
            }

            FixedDocument pageDocument = new FixedDocument();
            pageDocument.DocumentPaginator.PageSize = new Size(prtDlg.PrintableAreaWidth, prtDlg.PrintableAreaHeight);

            // Gives the rows per page, with one row held back. Convert.ToInt32 rounds to the
            // nearest integer, so a height of 816 with a RowHeight of 20 gives 40.8, which becomes
            // 41 minus 1, or 40 trips.
            int tripsToDisplay = Convert.ToInt32(pageDocument.DocumentPaginator.PageSize.Height / Tools.TripSheetColDefTool.CurActiveBillingSheetDef.RowHeight) - 1;

            User_Controls.BillingSheetPrintPage1 vc1 = null;

            while (_printBillingCustomerIndex != -1)
            {
                // The index is a position in the dictionary's enumeration order, so the dictionary
                // is turned into a list on each pass.
                Customer selCust = _dictCustomer.ToList()[_printBillingCustomerIndex].Value;

                // This query is deferred and runs again on every Count, Sum and ToArray below. It
                // only takes trips that belong to this customer and have a TripRun.
                var tripList = _allTripsGetSchDay.Where(x => x.PickupEvent.CustomerId == selCust.CustomerId && x.TripRun != null);

                // A customer with no matching trips gets no page; the loop moves on to the next
                // candidate.
                if (tripList.Count() == 0)
                    _printBillingCustomerIndex = GetNextCustomerThatHasTrips(_printBillingCustomerIndex + 1);
                else
                {
                    // EndPrint reads this count to decide whether to show its completion message.
                    _curPage++;

                    // The totals cover all of the customer's trips, so every continuation page for
                    // the same customer repeats the same totals.
                    decimal totDist = (decimal)tripList.Sum(x => x.BillingSheetDistance);
                    decimal totCharge = tripList.Where(x => x.TripCharge.HasValue).Sum(x => x.TripCharge.Value);
                    decimal totAmountPaid = tripList.Where(x => x.AmountPaid.HasValue).Sum(x => x.AmountPaid.Value);
                    decimal totOpenMiles = (decimal)tripList.Sum(x => x.ImportedDistance);

                    var fundingSources = tripList.Select(x => x.FundingSource).Distinct().ToList();

                    FundingSource fs = null;

                    // A funding source is passed to the page only when all of this customer's
                    // trips share one; with mixed sources it stays null.
                    if (fundingSources.Count == 1)
                    {
                        fs = fundingSources[0];
                    }
                    vc1 = new User_Controls.BillingSheetPrintPage1(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value, selCust, fs, tripList.Count(), totDist, totOpenMiles, totCharge, totAmountPaid, (checkBoxIncludePrivateComment.IsChecked.HasValue && checkBoxIncludePrivateComment.IsChecked.Value),
                        Tools.TripSheetColDefTool.CurActiveBillingSheetDef);

                    int j = 0;


                    // Starting at _printBillingCustomerTripIndex lets a long customer carry on to
                    // the next page. With 100 trips and 40 per page, pages hold trips 0-39, 40-79
                    // and 80-99.
                    for (int i = _printBillingCustomerTripIndex; i < tripList.Count() && j < tripsToDisplay; i++, j++)
                    {
                        var ctrip = tripList.ToArray()[i];

                        vc1.AddRow(ctrip);

                        // Calling an empty delegate at Render priority lets pending layout and
                        // render work run before the control is measured.
                        vc1.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                        vc1.Measure(new Size(prtDlg.PrintableAreaWidth, double.PositiveInfinity));

                        _printBillingCustomerTripIndex++;
                    }

                    Border outerBorderVersion11 = new Border();
                    outerBorderVersion11.Height = prtDlg.PrintableAreaHeight;
                    outerBorderVersion11.Width = prtDlg.PrintableAreaWidth;
                    outerBorderVersion11.Background = new SolidColorBrush(Colors.White);
                    outerBorderVersion11.Child = vc1;

                    FixedPage p1 = new FixedPage();
                    p1.Height = pageDocument.DocumentPaginator.PageSize.Height;
                    p1.Width = pageDocument.DocumentPaginator.PageSize.Width;
                    p1.Children.Add(outerBorderVersion11);

                    PageContent pc = new PageContent();
                    ((System.Windows.Markup.IAddChild)pc).AddChild(p1);

                    pageDocument.Pages.Add(pc);

                    // A customer is finished only once every trip has been placed. Until then the
                    // outer loop builds another page for the same customer.
                    if (_printBillingCustomerTripIndex == tripList.Count())
                    {
                        _lastPrintBillingCustomerIndex = _printBillingCustomerIndex;
                        _printBillingCustomerIndex = GetNextCustomerThatHasTrips(_printBillingCustomerIndex + 1);
                        _printBillingCustomerTripIndex = 0;
                    }
                }
            }

            // The whole multi-page document is sent as a single print job.
            prtDlg.PrintDocument(pageDocument.DocumentPaginator, "GalbeVan Billing Report " + datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());

            myBillingPrintDoc_EndPrint();
        }

        private void myBillingPrintDoc_EndPrint()
        {


            this.Cursor = System.Windows.Input.Cursors.Arrow;

            // The message is shown only when at least one billing page was built.
            if (_curPage > 0)
                MessageBox.Show("Done printing billing sheets for " + datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());


        }

        private void myBillingPrintDoc_BeginPrint()
        {

            // This cast expects ItemsSource to be a List<FundingSourceSelect>. _selFundingSource
            // is assigned only when exactly one entry is selected.
            var fsList = (List<FundingSourceSelect>)cboFundingSource.ItemsSource;

            if (fsList.Where(x => x.Selected).Count() == 1)
                _selFundingSource = fsList.Where(x => x.Selected).Select(x => x.FundingSource).First();


            _printBillingCustomerTripIndex = 0;

            // The current and last customer indexes both start at the first customer with trips,
            // searching from position 0; -1 means there is none.
            _lastPrintBillingCustomerIndex = _printBillingCustomerIndex = GetNextCustomerThatHasTrips(0);

            _curPage = 0;

            this.Cursor = System.Windows.Input.Cursors.Wait;
        }

        /// <summary>
        /// The dialog comes before BeginPrint, so cancelling leaves the print state untouched.
        /// </summary>
        private void myTripSheetPrintDoc_Print(PrintBy printBy)
        {

            System.Windows.Controls.PrintDialog prtDlg = new PrintDialog();

            if (prtDlg.ShowDialog() != true)
                return;

            myTripSheetPrintDoc_BeginPrint();

            FixedDocument pageDocument = new FixedDocument();

            pageDocument.DocumentPaginator.PageSize = new Size(prtDlg.PrintableAreaWidth, prtDlg.PrintableAreaHeight);

            FixedPage p1 = new FixedPage();
            p1.Height = pageDocument.DocumentPaginator.PageSize.Height;
            p1.Width = pageDocument.DocumentPaginator.PageSize.Width;

            TabItem tabItem = (TabItem)tabControlTripSheet.SelectedItem;
            int tripsToDisplay;

            // The STANDARD tab uses two thirds of the page height less three rows. With a height
            // of 1056 and a RowHeight of 22, that is 704 / 22 = 32, minus 3, giving 29 trips.
            // Other tabs use the full height less one row.
            if (tabItem.Header.ToString().ToUpper() == "STANDARD")
                tripsToDisplay = Convert.ToInt32((p1.Height / 3) * 2 / Tools.TripSheetColDefTool.CurActiveTripSheetDef.RowHeight) - 3;
            else
                tripsToDisplay = Convert.ToInt32(p1.Height / Tools.TripSheetColDefTool.CurActiveTripSheetDef.RowHeight) - 1;

            // These three log sheet styles replace the computed count with fixed counts of 6, 7
            // and 5 trips.
            if (tabItem.Header.ToString().ToUpper() == "STANDARD" && Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.MTMTX)
                tripsToDisplay = 6;

            if (tabItem.Header.ToString().ToUpper() == "STANDARD" && Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.SETRANS)
                tripsToDisplay = 7;

            if (tabItem.Header.ToString().ToUpper() == "STANDARD" && Model.TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.ParatransitPTS)
                tripsToDisplay = 5;


            bool newPage = true;
            int printPageCount = 0;

            while (newPage)
            {
                // The helper sets newPage to say whether another pass is needed. A null result
                // adds no page, but the loop keeps going while newPage is true.
                var mailCanvas = myTripSheetPrintDoc_GetNextPage(prtDlg, tripsToDisplay, out newPage, printBy);

                if (mailCanvas != null)
                {

                    p1.Children.Add(mailCanvas);

                    PageContent pc = new PageContent();
                    ((System.Windows.Markup.IAddChild)pc).AddChild(p1);

                    pageDocument.Pages.Add(pc);

                    // Each PageContent needs its own FixedPage, because a WPF element can have
                    // only one parent.
                    p1 = new FixedPage();
                    p1.Height = pageDocument.DocumentPaginator.PageSize.Height;
                    p1.Width = pageDocument.DocumentPaginator.PageSize.Width;

                    printPageCount++;
                }
            }

            // When no page was produced, nothing is printed and EndPrint is skipped; only the
            // cursor is reset.
            if (printPageCount != 0)
            {
                prtDlg.PrintDocument(pageDocument.DocumentPaginator, "GalbeVan Trip Sheets " + datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());

                myTripSheetPrintDoc_EndPrint();
            }
            else
                this.Cursor = System.Windows.Input.Cursors.Arrow;

        }

        /// <summary>
        /// Follows the same dialog, page loop and print sequence as the trip sheets, but uses the
        /// daily-log begin, next-page and end methods.
        /// </summary>
        private void myTripSheetPrintDoc_PrintDailyLog()
        {

            System.Windows.Controls.PrintDialog prtDlg = new PrintDialog();

            if (prtDlg.ShowDialog() != true)
                return;

            myTripSheetPrintDoc_BeginPrintDailyLog();

            FixedDocument pageDocument = new FixedDocument();

            pageDocument.DocumentPaginator.PageSize = new Size(prtDlg.PrintableAreaWidth, prtDlg.PrintableAreaHeight);

            FixedPage p1 = new FixedPage();
            p1.Height = pageDocument.DocumentPaginator.PageSize.Height;
            p1.Width = pageDocument.DocumentPaginator.PageSize.Width;

            bool newPage = true;
            int printPageCount = 0;

            while (newPage)
            {
                var mailCanvas = myTripSheetPrintDoc_GetNextDailyLogPage(prtDlg, out newPage);

                if (mailCanvas != null)
                {

                    p1.Children.Add(mailCanvas);

                    PageContent pc = new PageContent();
                    ((System.Windows.Markup.IAddChild)pc).AddChild(p1);

                    pageDocument.Pages.Add(pc);

                    p1 = new FixedPage();
                    p1.Height = pageDocument.DocumentPaginator.PageSize.Height;
                    p1.Width = pageDocument.DocumentPaginator.PageSize.Width;

                    printPageCount++;
                }
            }

            if (printPageCount != 0)
            {
                prtDlg.PrintDocument(pageDocument.DocumentPaginator, "GalbeVan Trip Sheets " + datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());

                myTripSheetPrintDoc_EndPrintDailyLog();
            }
            else
                this.Cursor = System.Windows.Input.Cursors.Arrow;

        }

    }
}
