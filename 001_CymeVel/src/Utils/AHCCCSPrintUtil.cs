/*
 * Groups trips into AHCCCS trip sheet pages and renders them for printing or for a preview. The
 * constructor walks each calendar service day, then each driver with trips that day. It splits
 * that driver's trips, ordered by customer id and then pickup time, into DayTrips chunks of up to
 * six. GeneratePage turns the chunk at _pageIndex into one AHCCCSTripSheet inside a sized canvas
 * and advances the index. PrintDoc and FillStackPanel call it until it reports no more pages, so
 * _pageIndex is the state shared by all of these calls.
 */
using CymeVel.Model;
using CymeVel.User_Controls;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace CymeVel.Utils
{
    public class AHCCCSPrintUtil
    {
        private List<HICFAValues> _hicfValues;
        /// <summary>
        /// One entry per printed page, in the order the constructor builds them: by day, then by
        /// driver.
        /// </summary>
        public List<DayTrips> _tripDayList;
        private List<EmployeeTrips> _employeeTriplist;
        /// <summary>
        /// Index of the next DayTrips to render. It is reset to 0 by BeginPrint and FillStackPanel,
        /// but not by PrintDoc.
        /// </summary>
        private int _pageIndex;

        public AHCCCSPrintUtil(List<SchTrip> tripList, List<HICFAValues> hicfValues, List<EmployeeTrips> employeeTriplist)
        {
            _employeeTriplist = employeeTriplist;
            _hicfValues = hicfValues;
            _tripDayList = new List<DayTrips>();
            foreach (var serviceDate in tripList.Select(x => x.ServiceDate.Date).Distinct().ToList())
            {
                // Trips whose DriverEmployeeId is 0 are filtered out here, so they appear on no
                // page.
                foreach (var driverId in tripList.Where(x => x.ServiceDate.Date == serviceDate.Date && x.DriverEmployeeId != 0).OrderBy(x=>x.TripCustomer.LastName).ThenBy(x=>x.TripCustomer.FirstName).Select(x => x.DriverEmployeeId).Distinct().ToList())
                {
                    // Ordering by customer and then by pickup time puts each customer's trips next
                    // to each other, which GeneratePage relies on to pair them on one row.
                    var driverTrips = tripList.Where(x => x.DriverEmployeeId == driverId && x.ServiceDate.Date == serviceDate.Date).OrderBy(x => x.TripCustomer.CustomerId).ThenBy(x => x.PickupEvent.PerformDateTime).ToList();
                    int i = 0;
                    DayTrips dayTrips = null;
                    foreach (SchTrip trip in driverTrips)
                    {
                        if (i == 0)
                        {
                            dayTrips = new DayTrips();
                            dayTrips.TripList = new List<SchTrip>();
                            _tripDayList.Add(dayTrips);
                        }
                        dayTrips.TripList.Add(trip);
                        // Chunks are cut by count alone; for example, nine trips for one driver on
                        // one day give one page of six and one of three.
                        if (++i == 6)
                        {
                            dayTrips = null;
                            i = 0;
                        }
                    }
                }
            }
        }

        private UIElement GeneratePage(double height, double width, out bool HasMorePages)
        {
            if (_pageIndex < _tripDayList.Count)
            {
                DayTrips dayTrips = _tripDayList[_pageIndex++];
                // Every trip in a chunk has the same driver and day, so the first trip supplies
                // the sheet header. Single throws unless exactly one EmployeeTrips entry matches
                // the driver.
                EmployeeTrips employeeTrip = _employeeTriplist.Where(x => x.EmployeeId == dayTrips.TripList[0].DriverEmployeeId).Single();
                // Null when no HICFA row matches the first trip's funding source; the null is
                // passed on to the sheet unchanged.
                HICFAValues hicf = _hicfValues.Where(x => x.RowId == dayTrips.TripList[0].FundingSource.AddlCoRowId).FirstOrDefault();
                CymeVel.User_Controls.AHCCCSTripSheet tsheet = new CymeVel.User_Controls.AHCCCSTripSheet(dayTrips.TripList[0].ServiceDate, dayTrips.TripList[0].ServiceDate, employeeTrip.FirstName + " " + employeeTrip.LastName, employeeTrip.VehicleName, employeeTrip.CapacityType, employeeTrip, hicf);
                int j = 0;
                for (int tripIndex = 0; tripIndex < dayTrips.TripList.Count; tripIndex++)
                {
                    var trip = dayTrips.TripList[tripIndex];
                    SchTrip secondTrip = null;
                    // Two consecutive trips of the same customer share one row, and the extra
                    // increment skips the paired trip. For example, customers A, A, B give two
                    // rows.
                    if (tripIndex + 1 < dayTrips.TripList.Count && dayTrips.TripList[tripIndex + 1].TripCustomer.CustomerId == trip.TripCustomer.CustomerId)
                    {
                        secondTrip = dayTrips.TripList[++tripIndex];
                    }
                    tsheet.AddRow(trip, secondTrip);
                    j++;
                }
                // Pads with blank rows so each sheet has at least three; a chunk of six trips for
                // different customers gives six rows and no padding.
                for (; j < 3; j++)
                {
                    tsheet.AddRow();
                }
                Grid grid = new Grid();
                Canvas canvas = new Canvas();
                canvas.Height = height;
                canvas.Width = width;
                canvas.Children.Add(tsheet);
                grid.Children.Add(canvas);
                HasMorePages = true;
                return grid;
            }
            HasMorePages = false;
            return null;
        }

        public void PrintDoc(PrintDialog dlg)
        {
            FixedDocument fixedDocument = new FixedDocument();
            fixedDocument.DocumentPaginator.PageSize = new Size(dlg.PrintableAreaWidth, dlg.PrintableAreaHeight);
            FixedPage fixedPage = new FixedPage();
            fixedPage.Height = fixedDocument.DocumentPaginator.PageSize.Height;
            fixedPage.Width = fixedDocument.DocumentPaginator.PageSize.Width;
            bool hasMorePages = true;
            while (hasMorePages)
            {
                // The final call returns null with hasMorePages false, which ends the loop without
                // adding an empty page.
                var grid = GeneratePage(dlg.PrintableAreaHeight, dlg.PrintableAreaWidth, out hasMorePages);
                if (grid != null)
                {
                    fixedPage.Children.Add(grid);

                    // add the page to the document
                    PageContent pageContent = new PageContent();
                    ((System.Windows.Markup.IAddChild)pageContent).AddChild(fixedPage);
                    fixedDocument.Pages.Add(pageContent);

                    // create a new page
                    fixedPage = new FixedPage();
                    fixedPage.Height = fixedDocument.DocumentPaginator.PageSize.Height;
                    fixedPage.Width = fixedDocument.DocumentPaginator.PageSize.Width;
                }
            }
            // print the document
            dlg.PrintDocument(fixedDocument.DocumentPaginator, "AHCCCS Trip Sheets");
        }
        /// <summary>
        /// Call this before PrintDoc whenever pages were already generated, for example by a
        /// preview; otherwise PrintDoc finds no pages left.
        /// </summary>
        public void BeginPrint()
        {
            _pageIndex = 0;
        }

        public void FillStackPanel(StackPanel myStackPanel)
        {
            // Resets the index itself, so the preview can be rebuilt repeatedly; it uses a fixed
            // size rather than a print dialog's printable area.
            _pageIndex = 0;
            bool HasMorePages = true;
            while (HasMorePages)
            {
                var grid = GeneratePage(1056, 816, out HasMorePages);
                if (grid != null)
                {
                    myStackPanel.Children.Add(grid);
                }
            }
        }
    }

    /// <summary>
    /// The trips of one printed AHCCCS page: one driver's trips on one service day.
    /// </summary>
    public class DayTrips
    {
        /// <summary>
        /// Each DayTrips is created by its first trip before it is added to a list, so a listed
        /// TripList always has at least one trip, and TripList[0] can be read safely.
        /// </summary>
        public List<SchTrip> TripList { get; set; }
    }
}
