/*
 * Builds per-driver trip-sheet headers and filters runs by the run, vehicle, employee and
 * vehicle-group selections in the report's combo boxes. It also routes the Print Trip Sheets
 * button to the print path for the active tab and the configured log sheet style.
 * CreateEmployeeTripList fills _employeeTriplist, which the AHCCCS print tools and the FT form
 * path read. The FT path shows the print dialog, resets paging state, pulls pages from
 * myFTPrintDoc_GetNextPage until it reports no more, and then prints the assembled FixedDocument.
 * The run, vehicle and employee filters treat a combo box with nothing ticked as "everything in
 * that box", while an unticked vehicle-group box applies no filter at all.
 */
using Microsoft.Win32;
using CymeVel.Model;
using CymeVel.User_Controls;
using CymeVel.Utils;
using CymeVel.Views;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.Windows.Ink;
using System.Net.Http;
using Newtonsoft.Json;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using System.Runtime.ConstrainedExecution;

namespace CymeVel.Views
{
    public partial class Reports : Page
    {
        /// <summary>
        /// Creates one EmployeeTrips entry per driver, carrying vehicle, licence and signature data
        /// from that driver's run. TripList starts empty here and is not filled by this method.
        /// </summary>
        private void CreateEmployeeTripList()
        {
            // Runs before the driver ids are collected, since the else branch below reads each
            // trip's TripRun.
            UpdateTripRuns();
            _employeeTriplist = new List<EmployeeTrips>();

            var dictEmpTrips = new Dictionary<int, EmployeeTrips>();
            List<int> driverIds = null;

            // When any employee is ticked, drivers are identified by each trip's DriverEmployeeId,
            // with null becoming 0. Otherwise they come from the employee on the trip's TripRun,
            // and trips without a TripRun are skipped.
            if ((from x in _allEmployees where x.Selected select x).Count() > 0)
            {
                driverIds = (from x in _allTripsGetSchDay
                             select x.DriverEmployeeId.GetValueOrDefault()).Distinct().ToList();
            }
            else
            {
                driverIds = (from x in _allTripsGetSchDay
                             where x.TripRun != null
                             select x.TripRun.EmployeeId).Distinct().ToList();
            }

            foreach (var driverId in driverIds)
            {
                NEmployee driver = null;
                // Drivers not found in _dictEmp, including the 0 produced from a null
                // DriverEmployeeId unless that key exists, get no entry.
                if (_dictEmp.ContainsKey(driverId))
                    driver = _dictEmp[driverId];
                else
                    continue;

                int empRunId = 0;
                // Uses the same test as above, so the run id comes from the first trip in
                // _allTripsGetSchDay that belongs to this driver. A driver whose trips span
                // several runs is tied to whichever of those runs appears first.
                if ((from x in _allEmployees where x.Selected select x).Count() > 0)
                {
                    empRunId = (from x in _allTripsGetSchDay
                                where x.DriverEmployeeId.Equals(driverId)
                                select x.PickupEvent.RunId).First();
                }
                else
                {
                    empRunId = (from x in _allTripsGetSchDay
                                where x.TripRun != null &&
                                    x.TripRun.EmployeeId.Equals(driverId)
                                select x.PickupEvent.RunId).First();
                }

                // Looks the run up in _runList; if no run has that id, the driver is skipped and
                // produces no sheet.
                var forThisRun = (from x in _runList
                                  where x.RunId.Equals(empRunId)
                                  select x).FirstOrDefault();

                if (forThisRun == null)
                    continue;

                // driverIds is distinct, so each driver is normally added once. The dictionary
                // gives lookup by id, and the list keeps the order in which drivers first appear
                // in the trips.
                if (!dictEmpTrips.ContainsKey(driverId))
                {
                    var oneEmp = new EmployeeTrips()
                                            {
                                                CapacityType = forThisRun.CapacityType,
                                                VehicleName = forThisRun.VehicleName,
                                                VehicleId = forThisRun.VehicleId,
                                                EmployeeId = driver.EmployeeId,
                                                FirstName = driver.FirstName,
                                                LastName = driver.LastName,
                                                TripList = new ObservableCollection<SchTrip>(),
                                                VIN = forThisRun.VIN,
                                                LicencePlateNum = forThisRun.VehicleLPNum,
                                                DriverLicenceNumber = (driver != null && !string.IsNullOrEmpty(driver.DLNumber) ? driver.DLNumber : string.Empty),

                                                SignatureStrokes = forThisRun.XAMLStrokes,
                                                UMPI = (string.IsNullOrEmpty(driver.UMPI) ? string.Empty : driver.UMPI)
                                            };
                    // The same object goes into both collections, so later changes made through
                    // the dictionary also show in _employeeTriplist.
                    dictEmpTrips.Add(driverId, oneEmp);
                    _employeeTriplist.Add(oneEmp);
                }
                else if (dictEmpTrips[driverId].SignatureImage == null)
                {
                    // Strokes on an existing entry are replaced only by non-empty strokes, so a
                    // run without a signature never wipes one already taken.
                    if (!string.IsNullOrEmpty(forThisRun.XAMLStrokes))
                    {
                        dictEmpTrips[driverId].SignatureStrokes = forThisRun.XAMLStrokes;
                    }
                }
            }
        }

        #region "Filters"

        /// <summary>
        /// Returns the runs that pass every combo-box filter. A null _runList yields an empty
        /// collection rather than null.
        /// </summary>
        private ObservableCollection<NRun> GetValidRunList()
        {
            if (_runList == null)
            {
                return new ObservableCollection<NRun>();
            }

            ObservableCollection<NRun> filtered = new ObservableCollection<NRun>();

            List<int> runTemplateIdList = null;
            List<int> vehicleIdList = null;
            List<int> employeeIdList = null;

            // Fills the three id lists from the combo boxes; an unticked box contributes all of
            // its item ids.
            GetSelectedStuff(out runTemplateIdList, out vehicleIdList, out employeeIdList);

            var vehGroupExpression = GetVehicleGroupExpression();
            // A run must match all four filters. For example, ticking only vehicle 7 keeps runs on
            // vehicle 7 whose template and employee ids appear anywhere in the run and employee
            // boxes.
            var actualRuns = (from x in _runList
                              where runTemplateIdList.Contains(x.WorkTemplateId)
                                  && vehicleIdList.Contains(x.VehicleId)
                                  && employeeIdList.Contains(x.EmployeeId)
                              select x).Where(vehGroupExpression);

            foreach (var run in actualRuns)
            {
                filtered.Add(run);
            }

            return filtered;
        }

        /// <summary>
        /// Returns an accept-all predicate when the vehicle-group box has no ItemsSource or nothing
        /// ticked. Otherwise it keeps only runs whose group id is among the ticked groups.
        /// </summary>
        private Func<NRun, bool> GetVehicleGroupExpression()
        {
            var vgSelected = (IEnumerable<VehicleGroupSelect>)cboVehicleGroup.ItemsSource;
            Func<NRun, bool> filterVehGrp = (expr => true);
            if (vgSelected != null)
            {
                if ((from v in vgSelected where v.Selected select v).Count() > 0)
                {
                    List<Guid> vehicleGroupIdList = new List<Guid>();
                    vehicleGroupIdList = (from vg in vgSelected where vg.Selected select vg.VehicleGroup.VehicleGroupId).ToList();
                    // A null VehicleGroupId is mapped to Guid.Empty before the comparison.
                    filterVehGrp = expr => vehicleGroupIdList.Contains(expr.VehicleGroupId.GetValueOrDefault(Guid.Empty));
                }
            }

            return filterVehGrp;
        }

        /// <summary>
        /// For each of the run, vehicle and employee boxes, returns the ids of the ticked items, or
        /// of every item when none is ticked. Each box's ItemsSource must already be a List of the
        /// matching select type, or the casts and queries fail.
        /// </summary>
        private void GetSelectedStuff(out List<int> runTemplateIdList, out List<int> vehicleIdList, out List<int> employeeIdList)
        {
            var runSelected = (List<TemplateRunSelect>)cboRun.ItemsSource;
            var vehSelected = (List<VehicleSelect>)cboVehicle.ItemsSource;
            var empSelected = (List<EmployeeSelect>)cboEmployee.ItemsSource;

            runTemplateIdList = new List<int>();
            vehicleIdList = new List<int>();
            employeeIdList = new List<int>();

            if ((from x in runSelected where x.Selected select x).Count() == 0)
            {
                runTemplateIdList = (from x in runSelected select x.Run.WorkTemplateId).ToList();
            }
            else
            {
                runTemplateIdList = (from x in runSelected where x.Selected select x.Run.WorkTemplateId).ToList();
            }

            if ((from x in vehSelected where x.Selected select x).Count() == 0)
            {
                vehicleIdList = (from x in vehSelected select x.Vehicle.VehicleId).ToList();
            }
            else
            {
                vehicleIdList = (from x in vehSelected where x.Selected select x.Vehicle.VehicleId).ToList();
            }

            if ((from x in empSelected where x.Selected select x).Count() == 0)
            {
                employeeIdList = (from x in empSelected select x.Employee.EmployeeId).ToList();
            }
            else
            {
                employeeIdList = (from x in empSelected where x.Selected select x.Employee.EmployeeId).ToList();
            }
        }

        #endregion


        #region Print Trip Sheets

        /// <summary>
        /// Clearing both preview panels on a date change keeps sheets built for the old date from
        /// staying on screen.
        /// </summary>
        private void datePickerTripSheet_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            stackPanelScroll.Children.Clear();
            stackPanelLogisticareScroll.Children.Clear();
        }

        /// <summary>
        /// Dispatches on the upper-cased header text of the selected main tab. The Change Log and
        /// GPS tabs do nothing.
        /// </summary>
        private void btnPrintTripSheets_Click(object sender, RoutedEventArgs e)
        {
            var tab = (TabItem)tabControlMain.SelectedItem;
            if (tab != null)
            {
                switch (tab.Header.ToString().ToUpper())
                {
                    case "TRIP SHEET":
                        // The last trip-sheet sub-tab prints the on-screen preview. Every other
                        // sub-tab prints from the loaded trips.
                        if ((tabControlTripSheet.Items.Count - 1) == tabControlTripSheet.SelectedIndex)
                        {
                            previewPrintPage_PrintPage();
                        }
                        else
                        {
                            if ((_allTripsGetSchDay == null) || (_allTripsGetSchDay.Count() == 0))
                            {
                                MessageBox.Show("Nothing to print.");
                                return;
                            }

                            // Blanks ServiceLevel on the shared trip objects themselves. Anything
                            // that reads these trips after a print sees an empty service level.
                            foreach (var trip in _allTripsGetSchDay)
                                trip.ServiceLevel = string.Empty;

                            // The configured log sheet styles apply only while the standard tab is
                            // in view. Any other case falls through to the generic sheet at the
                            // end of the chain.
                            if (UserLookingAtStandardTab() &&
                                (TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona))
                            {
                                // The tool receives new lists of the trips and HICF values, plus
                                // the current _employeeTriplist as it stands. That list is not
                                // rebuilt on this path, so it reflects the last
                                // CreateEmployeeTripList call.
                                _ahcccsPrintTool = new AHCCCSPrintUtil(_allTripsGetSchDay.ToList(), _hicfValues.ToList(), _employeeTriplist);
                                ahcccsPrint();
                            }
                            else if (UserLookingAtStandardTab() &&
                                (TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona2))
                            {
                                _ahcccs2PrintTool = new AHCCCS2PrintUtil(_allTripsGetSchDay.ToList(), _hicfValues.ToList(), _employeeTriplist);
                                ahcccs2Print();
                            }
                            else if (UserLookingAtStandardTab() &&
                                (TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.HICF1500))
                            {
                                myHICFPrintDoc_PrintPage();
                            }
                            else if (UserLookingAtStandardTab() &&
                                    ((TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.FT295) ||
                                        (TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.FT296))
                                    )
                            {
                                myFTPrintDoc_Print();
                            }
                            else
                            {
                                // Mirrors the choice in CreateEmployeeTripList: sheets are grouped
                                // by driver when any employee is ticked, and by run otherwise.
                                if ((from x in _allEmployees where x.Selected select x).Count() > 0)
                                    myTripSheetPrintDoc_Print(PrintBy.Driver);
                                else
                                    myTripSheetPrintDoc_Print(PrintBy.Run);
                            }
                        }
                        break;
                    case "CHANGE LOG":
                        break;
                    case "BILLING":
                        // Prints billing only when the Trips radio button is checked; an unchecked
                        // or indeterminate state prints nothing.
                        if (radioTrips.IsChecked.HasValue)
                        {
                            if (radioTrips.IsChecked.Value)
                            {
                                myBillingPrintDoc_PrintPage();
                            }
                        }
                        break;
                    case "GPS":
                        break;
                }
            }
        }

        /// <summary>
        /// _ahcccsPrintTool must already be built, as the button handler does just before calling
        /// this. Nothing is printed unless the dialog returns true, and the wait cursor covers only
        /// the print calls.
        /// </summary>
        private void ahcccsPrint()
        {
            var dedicatedTrip = new LogisticareTripSheet();

            var dlg = new PrintDialog();
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                this.Cursor = Cursors.Wait;
                _ahcccsPrintTool.BeginPrint();
                _ahcccsPrintTool.PrintDoc(dlg);
                this.Cursor = Cursors.Arrow;

                MessageBox.Show("Done printing AHCCCS Trip Sheets");
            }
        }

        /// <summary>
        /// Same flow as ahcccsPrint, but using _ahcccs2PrintTool, which must be set first.
        /// </summary>
        private void ahcccs2Print()
        {
            var dedicatedTrip = new LogisticareTripSheet();

            var dlg = new PrintDialog();
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                this.Cursor = Cursors.Wait;
                _ahcccs2PrintTool.BeginPrint();
                _ahcccs2PrintTool.PrintDoc(dlg);
                this.Cursor = Cursors.Arrow;

                MessageBox.Show("Done printing AHCCCS 2 Trip Sheets");
            }
        }

        /// <summary>
        /// Sends the finished document to the chosen printer under a job name carrying the from and
        /// to dates. Both date pickers must hold a date, since their Value is read directly, and
        /// this call restores the cursor set in BeginPrint.
        /// </summary>
        private void myFTPrintDoc_EndPrint(PrintDialog dlg, FixedDocument doc)
        {
            dlg.PrintDocument(doc.DocumentPaginator, "GalbeVan Trip Sheets " + datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
            this.Cursor = Cursors.Arrow;
            // FT295 is labelled "295 Forms"; any other style reaching here is labelled "296
            // Forms".
            string whichForm = (TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.FT295 ? "295 Forms" : "296 Forms");
            MessageBox.Show("Done printing " + whichForm + " for " + datePickerTripSheet.SelectedDate.Value.ToShortDateString() + " - " + datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
        }

        /// <summary>
        /// Prepares paging state for the FT forms: rebuilds _employeeTriplist, loads the first
        /// employee's trips, and resets the page and ping counters. The wait cursor set here stays
        /// on until EndPrint.
        /// </summary>
        private void myFTPrintDoc_BeginPrint()
        {
            CreateEmployeeTripList();

            if (_employeeTriplist.Count > 0)
            {
                var firstEmp = _employeeTriplist[0];
                // Trips are matched on TripRun.EmployeeId, so trips without a TripRun are left
                // out. They are ordered by service date, then by pickup sequence within a day.
                _curEmployeeTrips = (from x in _allTripsGetSchDay
                                     where x.TripRun != null &&
                                         x.TripRun.EmployeeId == firstEmp.EmployeeId
                                     orderby x.ServiceDate, x.PickupEvent.EventSequence
                                     select x).ToList();
            }
            else
                _curEmployeeTrips = new List<SchTrip>();

            _curPage = 0;
            _curPingIdx = 0;
            this.Cursor = Cursors.Wait;
        }

        private void myFTPrintDoc_Print()
        {
            var dlg = new PrintDialog();

            var result = dlg.ShowDialog();
            // Cancelling the dialog returns before any paging state or cursor is changed.
            if (result != true) return;

            myFTPrintDoc_BeginPrint();

            var doc = new FixedDocument();
            // Page size is taken from the printer's printable area, so every FixedPage matches
            // what the chosen printer can print.
            doc.DocumentPaginator.PageSize = new Size(dlg.PrintableAreaWidth, dlg.PrintableAreaHeight);

            var fp = new FixedPage();
            fp.Height = doc.DocumentPaginator.PageSize.Height;
            fp.Width = doc.DocumentPaginator.PageSize.Width;

            var morePages = true;

            // Keeps asking for pages until myFTPrintDoc_GetNextPage clears morePages. A null page
            // adds nothing, but the loop goes on.
            while (morePages)
            {
                var pg = myFTPrintDoc_GetNextPage(dlg, out morePages);
                if (pg != null)
                {
                    fp.Children.Add(pg);
                    var pageContent = new PageContent();
                    pageContent.Child = fp;
                    doc.Pages.Add(pageContent);
                    // Each page needs a fresh FixedPage, because one FixedPage can be the child of
                    // only one PageContent.
                    fp = new FixedPage();
                    fp.Height = doc.DocumentPaginator.PageSize.Height;
                    fp.Width = doc.DocumentPaginator.PageSize.Width;
                }
            }

            // Printing and the completion message happen only after every page has been collected.
            myFTPrintDoc_EndPrint(dlg, doc);
        }

        #endregion
    }
}
