/*
 * Loads one day's scheduled trips from the service, orders them by an inferred pickup time, and
 * then either prints them as paged report pages or saves them as a CSV file. Opening the window
 * starts the asynchronous fetch and disables both output buttons. The completion handler fills
 * _allTrips and turns the buttons back on, so printing and export always run against loaded data.
 * Both outputs go through GetTripList, so they share the same filter rules from the trip-filter
 * control and checkboxes. A small DateTime extension converts to Unix seconds.
 */
using CymeVel.Model;
using CymeVel.User_Controls;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for PrintWindow.xaml
    /// </summary>
    public partial class PrintWindow : Window
    {
        /// <summary>
        /// The day chosen by the caller; it is both the start and end date of the service query and
        /// appears in each printed page header.
        /// </summary>
        private DateTime _selectedDate;

        /// <summary>
        /// Every trip loaded for the day, in ascending PerformDateTime order; it stays null until
        /// the service call completes, and GetTripList filters it on each call.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<CymeVel.Model.SchTrip> _allTrips;

        private static Action EmptyDelegate = () => { };

        public PrintWindow(DateTime selDate)
        {
            _selectedDate = selDate;

            InitializeComponent();

            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            // The fetch starts in Loaded rather than here, so the wait indicator and other
            // controls it touches already exist.
            this.Loaded += new RoutedEventHandler(PrintWindow_Loaded);
            Closed += new EventHandler(PrintWindow_Closed);
        }

        private void PrintWindow_Closed(object sender, EventArgs e)
        {
        }

        void PrintWindow_Loaded(object sender, RoutedEventArgs e)
        {
            indicatorWait.Start();

            borderWait.Opacity = 0.5;

            stackPanelMain.Visibility = Visibility.Visible;
            stackPanelMain.Opacity = 0.5;
            this.Cursor = Cursors.Wait;

            // Both buttons stay off until the completion handler succeeds, because GetTripList
            // reads _allTrips, which is null before then.
            btnExcel.IsEnabled = btnPrint.IsEnabled = false;

            var svServiceClient = ((App)Application.Current).GetSVServiceClient();
            // The handler is attached before the async call starts so the completion event cannot
            // be missed.
            svServiceClient.GetSchTripsAsSchDayCompleted += reportProxy_GetSchTripsAsSchDayCompleted;
            // Passing the same date as start and end limits the query to one day.
            svServiceClient.GetSchTripsAsSchDayAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                _selectedDate.ToShortDateString(), _selectedDate.ToShortDateString(), Guid.Empty, true);

            // The filter's selections, held in tfHolder, are what GetTripList reads when printing
            // or exporting.
            _ucTripFilter.Initalize(TripFilter.TripFilterArea.Print);
            _ucTripFilter.OnDone += _ucTripFilter_OnDone;
            _ucTripFilter.OnFilterChange += _ucTripFilter_OnFilterChange;
        }

        private void _ucTripFilter_OnFilterChange(object sender)
        {

        }

        private void _ucTripFilter_OnDone(object sender)
        {
            // Finishing with the filter switches back to the first tab.
            tabControlMain.SelectedIndex = 0;
        }

        void reportProxy_GetSchTripsAsSchDayCompleted(object sender, SVServiceReference.GetSchTripsAsSchDayCompletedEventArgs e)
        {
            try
            {
                // Maps customer id to customer; a trip whose id is absent throws at the lookup
                // below, lands in the catch, and leaves the window in its wait state with the
                // buttons off.
                Dictionary<int, Customer> customerDictionary;
                ((App)Application.Current).BuildCustomerDictionary(e.Result.CustomerList.ToList(), out customerDictionary);

                this._allTrips = new System.Collections.ObjectModel.ObservableCollection<SchTrip>();

                var loadedTrips = new System.Collections.ObjectModel.ObservableCollection<SchTrip>();
                foreach (var item in e.Result.NSchTripList)
                {
                    // The customer comes from the pickup event, or from the drop-off event when
                    // there is no pickup event.
                    var cId = item.PickupEvent == null ? item.DropoffEvent.CustomerId.Value : item.PickupEvent.CustomerId.Value;
                    var schTrip = new SchTrip(item, customerDictionary[cId]);

                    // Picks the first time present in this order: pickup requested, pickup
                    // no-sooner-than, drop-off requested, drop-off no-sooner-than, drop-off
                    // no-later-than. For example, a trip with only a drop-off requested time of
                    // 10:30 sorts at 10:30. With none set, PerformDateTime is left unchanged.
                    if (schTrip.PickupEvent.ReqTime.HasValue)
                    {
                        schTrip.PickupEvent.PerformDateTime = schTrip.PickupEvent.ReqTime;
                    }
                    else if (schTrip.PickupEvent.NoSoonerThan.HasValue)
                    {
                        schTrip.PickupEvent.PerformDateTime = schTrip.PickupEvent.NoSoonerThan;
                    }
                    else if (schTrip.DropoffEvent.ReqTime.HasValue)
                    {
                        schTrip.PickupEvent.PerformDateTime = schTrip.DropoffEvent.ReqTime;
                    }
                    else if (schTrip.DropoffEvent.NoSoonerThan.HasValue)
                    {
                        schTrip.PickupEvent.PerformDateTime = schTrip.DropoffEvent.NoSoonerThan;
                    }
                    else if (schTrip.DropoffEvent.NoLaterThan.HasValue)
                    {
                        schTrip.PickupEvent.PerformDateTime = schTrip.DropoffEvent.NoLaterThan;
                    }
                    loadedTrips.Add(schTrip);
                }

                // OrderBy is stable, so trips with equal times keep the service's order; null
                // times sort before any value.
                foreach (var item in loadedTrips.OrderBy(trip => trip.PickupEvent.PerformDateTime))
                {
                    _allTrips.Add(item);
                }

                indicatorWait.Stop();

                borderWait.Visibility = System.Windows.Visibility.Collapsed;

                stackPanelMain.Visibility = System.Windows.Visibility.Visible;
                stackPanelMain.Opacity = 1.0;
                this.Cursor = Cursors.Arrow;
                btnExcel.IsEnabled = btnPrint.IsEnabled = true;
            }
            catch (Exception ex)
            {
                // The wait overlay and disabled buttons remain after this message, since the
                // re-enabling steps above were skipped.
                MessageBox.Show(ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : string.Empty) + " " + ex.StackTrace);
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // i indexes trips; j is the page number shown in each header, starting at 1.
            int i = 0, j = 1;

            PrintDialog printDlg = new PrintDialog();

            if (printDlg.ShowDialog() == true)
            {
                // Create the fixed document to be printed 
                FixedDocument fixedDoc = new FixedDocument();
                fixedDoc.DocumentPaginator.PageSize = new Size(printDlg.PrintableAreaWidth, printDlg.PrintableAreaHeight);

                FixedPage fixedPagingPage = new FixedPage();
                fixedPagingPage.Height = fixedDoc.DocumentPaginator.PageSize.Height;
                fixedPagingPage.Width = fixedDoc.DocumentPaginator.PageSize.Width;

                var tlrPage = GenNewPrintPage(j, printDlg.PrintableAreaWidth);

                int counter = 0;
                var tripList = GetTripList();

                // Worked example: printable height 1056 gives 906, 906 / 75 is 12.08, rounded to
                // 12, minus 1 leaves 11 rows per page. If this works out to 0 or less, the
                // page-break test never matches and every trip lands on one page.
                var availHeight = printDlg.PrintableAreaHeight - 150;

                var countPerPage = Convert.ToInt32((availHeight / 75.0)) - 1;

                int pageCount = 0;
                int curCountPerPage = 0;
                for (i = 0; i < tripList.Count; i++)
                {
                    tlrPage.AddRow(tripList[i]);

                    // When a page reaches countPerPage rows, it is wrapped in a FixedPage and
                    // PageContent, and a fresh page with the next number is started.
                    if (++curCountPerPage == countPerPage)
                    {
                        j++;
                        curCountPerPage = 0;

                        fixedPagingPage.Children.Add(tlrPage);
                        PageContent fpPageContent = new PageContent();

                        (fpPageContent as System.Windows.Markup.IAddChild).AddChild(fixedPagingPage);
                        fixedDoc.Pages.Add(fpPageContent);
                        pageCount++;

                        tlrPage = GenNewPrintPage(j, printDlg.PrintableAreaWidth);

                        fixedPagingPage = new FixedPage();
                        fixedPagingPage.Height = fixedDoc.DocumentPaginator.PageSize.Height;
                        fixedPagingPage.Width = fixedDoc.DocumentPaginator.PageSize.Width;
                    }
                    counter++;
                }

                // The page in progress is always added, so even zero trips prints one page
                // carrying the header and footer.
                fixedPagingPage.Children.Add(tlrPage);
                PageContent lastPageContent = new PageContent();
                (lastPageContent as System.Windows.Markup.IAddChild).AddChild(fixedPagingPage);
                fixedDoc.Pages.Add(lastPageContent);
                pageCount++;

                printDlg.PrintDocument(fixedDoc.DocumentPaginator, "GalbeVan Print Job");
                MessageBox.Show("Print job sent!");

                // Setting DialogResult closes the window once the job is sent.
                this.DialogResult = true;
            }
        }

        private TripLegsReportPage GenNewPrintPage(int pageNum, double printableWidth)
        {
            // The funding-source checkbox is read for each page it creates, so every page of one
            // job uses the value it had when printing started.
            var tplPage = new TripLegsReportPage(checkBoxIncludeFundingSourceWithComment.IsChecked.Value, printableWidth);
            // Header is the client name plus the long form of the selected date; the footer
            // carries the print timestamp and page number.
            tplPage.SetHeaderAndFooter(((App)Application.Current).User.SVClientName + " " + _selectedDate.ToLongDateString(),
                "Printed: " + DateTime.Now.ToString(), pageNum);

            return tplPage;
        }

        private List<SchTrip> GetTripList()
        {
            var tf = _ucTripFilter.tfHolder;
            // These are deferred queries, so they are re-enumerated for each trip tested below.
            var selectedSpaceTypes = tf.SelectedSpaceTypes.Where(x => x.Selected).Select(x => x.SpaceType.SpaceType).Distinct();
            var selectedFundingSources = tf.SelectedFundingSources.Where(x => x.Selected).Select(x => x.FundingSource.FundingSourceId).Distinct();
            var selectedTripOther = tf.SelectedTripOther.Where(x => x.Selected).Select(x => x.TripOther.Value).Distinct();

            // A trip is kept when all of these hold: canceled trips are dropped only if that box
            // is checked; its space type must be selected, so no selected space types yields no
            // rows; funding source 0 always passes, otherwise the source must be selected; and an
            // empty trip-other selection places no limit on Other.
            return this._allTrips.Where(x =>
                (
                    (!checkBoxExcludeCanceledTrips.IsChecked.Value || !x.IsCanceled) &&
                    selectedSpaceTypes.Contains(x.PickupEvent.SpaceType) &&
                    ((x.FundingSourceId == 0) || selectedFundingSources.Contains(x.FundingSourceId)) &&
                    ((selectedTripOther.Count() == 0) || selectedTripOther.Contains(x.Other))
                )
            ).ToList();
        }

        private void btnExcel_Click(object sender, RoutedEventArgs e)
        {
            // The CSV text is built before the dialog opens, so cancelling the dialog discards it.
            string excelData = ExportDataGrid();

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog() == true)
            {
                using (var myStream = dlg.OpenFile())
                {
                    using (var theWriter = new StreamWriter(myStream))
                    {
                        theWriter.Write(excelData);
                        theWriter.Close();
                    }
                    myStream.Close();
                    MessageBox.Show("File created");

                    // A successful save closes the popup; cancelling the save dialog leaves it
                    // open.
                    this.Close();
                }
            }
        }

        private string ExportDataGrid()
        {
            var sb = new StringBuilder();

            // Fixed header row; every data row below keeps this column order.
            var captionLine = "\"Route\",\"Time\",\"A/R\",\"Space\",\"Customer\",\"Pickup\",\"Drop-off\",\"Dist\",\"Comments\"";
            sb.Append(captionLine);
            sb.Append("\r\n");

            var trips = GetTripList();
            foreach (var trip in trips)
            {
                // Same priority order as the load handler. If no time is set, dt stays at MinValue
                // and prints as midnight.
                DateTime dt = DateTime.MinValue;
                if (trip.PickupEvent.ReqTime.HasValue)
                {
                    dt = trip.PickupEvent.ReqTime.Value;
                }
                else if (trip.PickupEvent.NoSoonerThan.HasValue)
                {
                    dt = trip.PickupEvent.NoSoonerThan.Value;
                }
                else if (trip.DropoffEvent.ReqTime.HasValue)
                {
                    dt = trip.DropoffEvent.ReqTime.Value;
                }
                else if (trip.DropoffEvent.NoSoonerThan.HasValue)
                {
                    dt = trip.DropoffEvent.NoSoonerThan.Value;
                }
                else if (trip.DropoffEvent.NoLaterThan.HasValue)
                {
                    dt = trip.DropoffEvent.NoLaterThan.Value;
                }

                // Appointment trips are marked "A"; every other trip type is marked "R".
                var apt = trip.TheTripType == RunEventEnum.TripType.Appointment ? "A" : "R";
                // Trim drops the joining space when either comment is empty.
                var comments = (trip.PickupEvent.Comment + " " + trip.DropoffEvent.Comment).Trim();

                // Format string applied to the estimated distance column.
                string precision = CymeVel.Tools.UtilTool.GetMileagePrecisionToString();
                var fields = new[]
                {
                    trip.RunName,
                    dt.ToShortTimeString(),
                    apt,
                    trip.PickupEvent.SpaceType,
                    trip.TripCustomer.NameSummary,
                    trip.PickupEvent.EventLocation.AddressSummary,
                    trip.DropoffEvent.EventLocation.AddressSummary,
                    trip.EstimatedDistance.ToString(precision),
                    comments
                };
                // Every field is quoted, inner quotes are doubled, and null becomes empty. For
                // example, He said "hi" is written as "He said ""hi""".
                var newLine = string.Join(",", fields.Select(f => "\"" + (f ?? string.Empty).Replace("\"", "\"\"") + "\""));

                sb.Append(newLine);
                sb.Append("\r\n");
            }
            // The output ends with one extra blank line after the last row.
            sb.Append("\r\n");

            return sb.ToString();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Paired with UntintWindows in Window_Closed, so each tint made when this window loads
            // is undone when it closes.
            CymeVel.Tools.WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            CymeVel.Tools.WindowAnimationTool.UntintWindows();
        }
    }

    public static class ExtensionMethods
    {
        /// <summary>
        /// Converts to UTC first, then counts seconds since 1970-01-01 and floors them. For
        /// example, 00:00:01.9 UTC gives 1, and half a second before the epoch gives -1.
        /// </summary>
        public static Double ToTimestamp(this DateTime date)
        {
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Math.Floor((date.ToUniversalTime() - epoch).TotalSeconds);
        }
    }
}
