/*
 * Part of the Reports page that builds one EmployeeTrips summary per driver or employee from the
 * day's scheduled trips and runs, and reacts to progress events from HICF document generation and
 * from the driver statistics tool. CreateEmployeeTrips reads shared page state (_allEmployees,
 * _allTripsGetSchDay, _dictEmp, _runList) and replaces _employeeTriplist on each call. The event
 * handlers advance progressBar2 on each step. When their work finishes, they fade the progress
 * display out and show the results, either as rendered document pages stacked in
 * stackPanelLogisticareScroll or as a bound data grid.
 */
using CymeVel.HICF;
using CymeVel.Model;
using CymeVel.Tools;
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
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
    {
        /// <summary>
        /// Picks one of two ways to group entries: by the drivers found on the day's trips when any
        /// employee is selected or when forced, otherwise by the valid runs. Each entry's TripList
        /// starts empty and is not filled here.
        /// </summary>
        private void CreateEmployeeTrips(bool forceCreateBySelectedEmployees = false)
        {
            // A nonzero count of selected employees, or the force flag, chooses the trip-driven
            // branch below.
            int firstemployeeSelectedCount = _allEmployees.Where(tm => tm.Selected).Count();
            if (firstemployeeSelectedCount > 0 || forceCreateBySelectedEmployees == true)
            {
                _employeeTriplist = new List<EmployeeTrips>();
                Dictionary<int, EmployeeTrips> dictEmpTrip = new Dictionary<int, EmployeeTrips>();

                // Each distinct driver id is visited once, and drivers missing from _dictEmp are
                // skipped entirely.
                foreach (int driverId in _allTripsGetSchDay.Select(x => x.DriverId).Distinct())
                {
                    if (_dictEmp.ContainsKey(driverId))
                    {
                        var trips = _allTripsGetSchDay.Where(d => d.DriverId == driverId).ToList();

                        NEmployee nEmployee = _dictEmp[driverId];

                        var runIds = _allTripsGetSchDay.Where(x => x.DriverId == driverId).Select(x => x.RunId).Distinct().ToList();

                        NRun nRun = null;
                        // Vehicle, odometer and signature data come from the first of the driver's
                        // run ids, in trip order, that exists in _runList. If none of them is
                        // found, nRun stays null and the driver gets no entry.
                        foreach (var runId in runIds)
                        {
                            var newNRun = _runList.Where(r => r.RunId == runId).FirstOrDefault();
                            if (newNRun != null)
                            {
                                nRun = newNRun;
                                break;
                            }
                        }

                        if (nRun != null)
                        {
                            if (!dictEmpTrip.ContainsKey(driverId))
                            {
                                EmployeeTrips employeeTrip = new EmployeeTrips
                                {
                                    CapacityType = nRun.CapacityType,
                                    VehicleName = nRun.VehicleName,
                                    VehicleId = nRun.VehicleId,
                                    EmployeeId = nEmployee.EmployeeId,
                                    FirstName = nEmployee.FirstName,
                                    LastName = nEmployee.LastName,
                                    TripList = new ObservableCollection<SchTrip>(),
                                    LicencePlateNum =  nRun.VehicleLPNum,
                                    VIN = nRun.VIN,
                                    DriverLicenceNumber = nEmployee != null && string.IsNullOrEmpty(nEmployee.DLNumber) == false ? nEmployee.DLNumber : string.Empty,
                                    EndingOdometer = nRun.OdometerEnd,
                                    SignatureStrokes = nRun.XAMLStrokes,
                                    UMPI = string.IsNullOrEmpty(nEmployee.UMPI ) == true ?string.Empty: nEmployee.UMPI
                                };
                                dictEmpTrip.Add(driverId, employeeTrip);
                                _employeeTriplist.Add(employeeTrip);
                            }
                            else
                            {
                                if (dictEmpTrip[driverId].SignatureImage == null && string.IsNullOrEmpty(nRun.XAMLStrokes) == false)
                                {
                                    dictEmpTrip[driverId].SignatureStrokes = nRun.XAMLStrokes;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                _employeeTriplist = new List<EmployeeTrips>();

                Dictionary<int, EmployeeTrips> dictEmpTrip = new Dictionary<int, EmployeeTrips>();

                // In this branch the runs, not the trips, drive the loop, so an employee with
                // several valid runs is reached more than once. The dictionary keeps that employee
                // to a single entry.
                foreach (NRun nRun in GetValidRunList())
                {
                    // A fresh SchRun wrapper is made for every run and attached to each of its
                    // trips. This happens even when the employee already has an entry, so every
                    // trip of a valid run gets its TripRun set.
                    SchRun schRun = new SchRun(nRun, false);

                    // assign schRun into schTrip
                    foreach (var nTrip in _allTripsGetSchDay.Where(x => x.RunId == nRun.RunId))
                    {
                        nTrip.TripRun = schRun;
                    }


                    // The employee may be absent from _dictEmp. Names then still come from the
                    // run, while UMPI and the licence number fall back to empty strings.
                    NEmployee nEmployee = null;
                    if (_dictEmp.ContainsKey(nRun.EmployeeId))
                    {
                        nEmployee = _dictEmp[nRun.EmployeeId];
                    }

                    if (!dictEmpTrip.ContainsKey(nRun.EmployeeId))
                    {
                        string umpi = string.Empty;
                        if (nEmployee != null)
                        {
                            umpi = string.IsNullOrEmpty(nEmployee.UMPI) == true ? string.Empty : nEmployee.UMPI;
                        }
                        EmployeeTrips employeeTrip = new EmployeeTrips
                        {
                            VehicleName = nRun.VehicleName,
                            VehicleId = nRun.VehicleId,
                            CapacityType = nRun.CapacityType,
                            EndingOdometer = nRun.OdometerEnd,
                            EmployeeId = nRun.EmployeeId,
                            FirstName = nRun.DriverFirstName,
                            LastName = nRun.DriverLastName,
                            TripList = new ObservableCollection<SchTrip>(),
                            VIN = nRun.VIN,
                            LicencePlateNum = nRun.VehicleLPNum,
                            DriverLicenceNumber = nEmployee != null && string.IsNullOrEmpty(nEmployee.DLNumber) == false ? nEmployee.DLNumber : string.Empty,
                            SignatureStrokes = nRun.XAMLStrokes,
                            UMPI=umpi
                        };
                        dictEmpTrip.Add(nRun.EmployeeId, employeeTrip);
                        _employeeTriplist.Add(employeeTrip);
                    }
                    else
                    {
                        // A later run for the same employee only replaces the signature strokes,
                        // and only while no signature image is set and that run has strokes.
                        // Vehicle and odometer stay those of the first run. For example, if runs A
                        // (no strokes) and B (strokes) both belong to employee 7, the entry keeps
                        // A's vehicle but takes B's strokes.
                        if (dictEmpTrip[nRun.EmployeeId].SignatureImage == null && string.IsNullOrEmpty(nRun.XAMLStrokes) == false)
                        {
                            dictEmpTrip[nRun.EmployeeId].SignatureStrokes = nRun.XAMLStrokes;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called once per processed document, so progressBar2 advances by one for each.
        /// </summary>
        private void HICFDocs_OnProcessOne(object sender)
        {
            this.progressBar2.Value += 1;
        }
        private void HICFDocs_OnProcessComplete(object sender)
        {
            // The sender is the finished document collection, which is kept in _curHICFDocs.
            _curHICFDocs = (HICFDocCollection)sender;
            // Each document is drawn onto a canvas sized to a fixed 816 by 1056 white bordered
            // page, and the pages are stacked in order in the scroll panel.
            foreach (var doc in _curHICFDocs.HICFDocList)
            {
                Border bd = new Border();
                bd.Height = 1056;
                bd.Width = 816;
                bd.Margin = new Thickness(20);
                bd.Background = new SolidColorBrush(Colors.White);
                var Safetyhicfcanvas = doc.ToCanvas(new System.Windows.Size(bd.Width, bd.Height));
                bd.Child = Safetyhicfcanvas;
                stackPanelLogisticareScroll.Children.Add(bd);
            }
            // The progress display fades only after every page has been added.
            FadeOutProgress();
        }

        /// <summary>
        /// Hides the progress display, makes the summary grid visible, and then lets the tool fill
        /// it.
        /// </summary>
        private void _DriverStatTool_OnDoneProcessing(object sender)
        {
            FadeOutProgress();
            dgDriverStatSummary.Visibility = System.Windows.Visibility.Visible;
            _DriverStatTool.BindDataGrid(dgDriverStatSummary);
        }

        private void _DriverStatTool_OnProcessingDate(object sender)
        {
            progressBar2.Value++;
            // The bar is incremented directly, while the status text is queued through
            // Dispatcher.BeginInvoke and may update after this handler returns.
            this.Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus, "Getting schedule for " + _DriverStatTool.CurrentProcessDate.ToShortDateString());
        }
        private void GetHeaderValues()
        {
        }
    }
}
