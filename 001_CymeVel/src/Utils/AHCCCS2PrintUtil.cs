using CymeVel.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace CymeVel.Utils
{
    public class AHCCCS2PrintUtil
    {
        private List<HICFAValues> _hicfValues;
        public List<DayTrips> _tripDayList;
        private List<EmployeeTrips> _employeeTriplist;
        private int _tripDayIndex;
        private int _tripIndex;
        /// <summary>
        /// Class to organize the list of trips sent from the Trip Sheets page into a list of objects that can be passed to 
        /// an AHCCCSTripSheet user control to create a printable page.
        /// Trips are first sorted by day, then oragnized by driver, then an by patient
        /// </summary>
        /// <param name="tripList"></param>
        /// <param name="hicfValues"></param>
        /// <param name="employeeTriplist"></param>
        public AHCCCS2PrintUtil(List<SchTrip> tripList, List<HICFAValues> hicfValues, List<EmployeeTrips> employeeTriplist)
        {
            _employeeTriplist = employeeTriplist;
            _hicfValues = hicfValues;
            _tripDayList = new List<DayTrips>();
            // Service dates are taken by calendar day, so each day is handled once even when
            // trips on that day carry different times.
            foreach (var serviceDate in tripList.Select(x => x.ServiceDate.Date).Distinct().ToList())
            {
                // Drivers are ordered by the surname of their first trip's customer; Distinct
                // keeps the first position of each driver. Trips with DriverEmployeeId 0 are left
                // out of every sheet.
                foreach (var driverId in tripList.Where(x => x.ServiceDate.Date == serviceDate.Date && x.DriverEmployeeId != 0).OrderBy(x => x.TripCustomer.LastName).ThenBy(x => x.TripCustomer.FirstName).Select(x => x.DriverEmployeeId).Distinct().ToList())
                {
                    // Sorting by customer then pickup time puts a customer's trips next to each
                    // other, so GeneratePage can pair them onto one row.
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
                        // Each DayTrips holds at most 2 trips; a driver with 5 trips on a day gets
                        // groups of 2, 2 and 1.
                        if (++i == 2)
                        {
                            dayTrips = null;
                            i = 0;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// returns the UI element to print one page of passenger trip info (up to 2 trips for the same customer)
        /// </summary>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <param name="HasMorePages"></param>
        /// <returns></returns>
        private UIElement GeneratePage(double height, double width, out bool HasMorePages)
        {
            if (_tripDayIndex < _tripDayList.Count)
            {
                DayTrips dayTrips = _tripDayList[_tripDayIndex];
                // Single throws unless exactly one employee entry matches the driver of the
                // group's first trip.
                EmployeeTrips employeeTrip = _employeeTriplist.Where(x => x.EmployeeId == dayTrips.TripList[0].DriverEmployeeId).Single();
                // FirstOrDefault gives null when no HICFA row matches the funding source, and that
                // null is passed to the sheet.
                HICFAValues hicf = _hicfValues.Where(x => x.RowId == dayTrips.TripList[_tripIndex].FundingSource.AddlCoRowId).FirstOrDefault();
                CymeVel.User_Controls.AHCCCSTripSheet_2 tsheet = new CymeVel.User_Controls.AHCCCSTripSheet_2(dayTrips.TripList[_tripIndex].ServiceDate, dayTrips.TripList[_tripIndex].ServiceDate, employeeTrip.FirstName + " " + employeeTrip.LastName, employeeTrip.VehicleName, employeeTrip.CapacityType, employeeTrip, hicf, dayTrips.TripList[_tripIndex]);
                // _tripIndex walks within the current group, so each call prints one row, and a
                // group can take more than one page.
                var trip = dayTrips.TripList[_tripIndex];
                SchTrip secondTrip = null;
                // A second trip is paired only when it belongs to the same customer; the index is
                // advanced so it is not printed again.
                if (_tripIndex + 1 < dayTrips.TripList.Count && dayTrips.TripList[_tripIndex + 1].TripCustomer.CustomerId == trip.TripCustomer.CustomerId)
                {
                    secondTrip = dayTrips.TripList[++_tripIndex];
                }
                tsheet.AddRow(trip, secondTrip);
                if (secondTrip == null)
                {
                    // An unpaired trip is followed by an empty row, so the sheet always gets two
                    // AddRow calls.
                    tsheet.AddRow();
                }
                // When the group is used up, the trip index restarts and the next group is taken.
                if (++_tripIndex == dayTrips.TripList.Count)
                {
                    _tripIndex = 0;
                    _tripDayIndex++;
                }

                Grid grid = new Grid();
                Canvas canvas = new Canvas();
                // The canvas height is fixed at 1100 whatever height is passed in; only the width
                // follows the caller.
                canvas.Height = 1100;
                canvas.Width = width;
                canvas.Children.Add(tsheet);
                grid.Children.Add(canvas);
                // HasMorePages stays true after the last page; the next call returns null with
                // false, which ends the caller's loop.
                HasMorePages = true;
                return grid;
            }
            HasMorePages = false;
            return null;
        }
        /// <summary>
        /// Use the windows print dialog to print a collection of printable user controls
        /// </summary>
        /// <param name="dlg"></param>
        public void PrintDoc(PrintDialog dlg)
        {
            FixedDocument fixedDocument = new FixedDocument();
            // Pages are sized to the printer's printable area, not to the full paper.
            fixedDocument.DocumentPaginator.PageSize = new Size(dlg.PrintableAreaWidth, dlg.PrintableAreaHeight);
            FixedPage fixedPage = new FixedPage();
            fixedPage.Height = fixedDocument.DocumentPaginator.PageSize.Height;
            fixedPage.Width = fixedDocument.DocumentPaginator.PageSize.Width;
            bool hasMorePages = true;
            while (hasMorePages)
            {
                // GeneratePage moves the indexes forward, so this loop works through the groups
                // that are not yet printed.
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
        /// reset the page index when beginning to print trip sheets
        /// </summary>
        public void BeginPrint()
        {
            // Only the group index is reset here; _tripIndex stays where it was.
            _tripDayIndex = 0;
        }
        /// <summary>
        /// Instead of creating a document for printing, simply use the printable page items as visual items to build a
        /// document, for the print preview function
        /// </summary>
        /// <param name="myStackPanel"></param>
        public void FillStackPanel(StackPanel myStackPanel)
        {
            // Resetting the group index lets the preview start from the first group even after an
            // earlier print or preview.
            _tripDayIndex = 0;
            bool HasMorePages = true;
            while (HasMorePages)
            {
                // The preview uses a fixed 1100 by 850 size instead of printer dimensions.
                var grid = GeneratePage(1100, 850, out HasMorePages);
                if (grid != null)
                {
                    myStackPanel.Children.Add(grid);
                }
            }
        }
    }
}
