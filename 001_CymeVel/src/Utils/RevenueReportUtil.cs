/*
 * Builds daily revenue and trip KPIs for a date range and rolls them up per category.
 * GenerateReport fills a date queue and fetches one schedule day per async service call. Each
 * completion stores its day and requests the next; after the last day it converts event distances,
 * caches them as the estimated set and runs GenKPI, which calls CreateKPI per day and then raises
 * OnDataLoaded. SetSelected merges chosen days into the class-level category collections by title.
 * UpdateDistances swaps event distances among estimated, routed and GPS sets, fetching the latter
 * two run by run through chained callbacks and caching them, then rebuilds the KPIs; the export
 * methods write day or category rows to a CSV file the user picks.
 */
using CymeVel.Converters;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using Microsoft.Win32;
using SchAlgoLib.Model;
using SVModel;
using SVModel.KPI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace CymeVel.Utils
{
    /// <summary>
    /// The instance keeps state between calls: loaded schedule days, name lookups and distance
    /// caches persist until replaced, so one instance serves a whole report session.
    /// </summary>
    public class RevenueReportUtil
    {
        /// <summary>
        /// Selects which set of per-event distances UpdateDistances copies into the loaded runs.
        /// </summary>
        public enum DistanceUpdateMethod
        {
            Estimated,
            Routed,
            GPS
        }

        /// <summary>
        /// Cursor for the run-by-run routed or GPS fetch: an index into _schDayList that, together
        /// with _updateDistRunIndex, names the run whose distances are being fetched.
        /// </summary>
        private int _updateDistSchDayIndex;
        /// <summary>
        /// Index of the run within the current day; advanced by the completion handlers and reset
        /// to 0 whenever the day index moves on.
        /// </summary>
        private int _updateDistRunIndex;
        /// <summary>
        /// Per-run event distances as converted at load time; rebuilt after all days load, and
        /// replaced by AddSchDay.
        /// </summary>
        private List<RunDistance> _estDistances;
        /// <summary>
        /// Cache of routed distances. Null means not fetched yet, so UpdateDistances starts a fetch
        /// instead of replaying it. It is reset to null whenever days are loaded.
        /// </summary>
        private List<RunDistance> _routedDistances;
        /// <summary>
        /// Cache of GPS distances, with the same null-means-not-fetched rule as the routed cache.
        /// </summary>
        private List<RunDistance> _gpsDistances;

        /// <summary>
        /// Every callback passes only this instance; handlers read what they need (status strings,
        /// KPIByDayList, the collections) from it.
        /// </summary>
        public delegate void DataLoaded(object sender);

        public delegate void UpdateDistanceStart(Object sender);

        public delegate void UpdateDistanceEnd(Object sender);

        public delegate void UpdateDistanceStatus(Object sender);

        public delegate void LoadStatusdChanged(Object sender);

        /// <summary>
        /// Raised at the start of every UpdateDistances call, before the method is chosen.
        /// </summary>
        public event UpdateDistanceStart OnUpdateDistanceStart;

        /// <summary>
        /// Raised once the chosen distances are applied and KPIs rebuilt. This happens at once from
        /// a cache, or after the last run of a fetch.
        /// </summary>
        public event UpdateDistanceEnd OnUpdateDistanceEnd;

        /// <summary>
        /// Raised by the UpdateDistanceStatusString setter on every progress message.
        /// </summary>
        public event UpdateDistanceStatus OnUpdateDistanceStatus;

        /// <summary>
        /// Raised after GenKPI has rebuilt KPIByDayList, both on success and after a service error.
        /// </summary>
        public event DataLoaded OnDataLoaded;

        /// <summary>
        /// Raised after LoadStatus is set for each date being fetched; it uses the DataLoaded
        /// delegate type.
        /// </summary>
        public event DataLoaded OnLoadStatusdChanged;

        /// <summary>
        /// Setting this fires OnUpdateDistanceStatus synchronously, so the handler reads the new
        /// text.
        /// </summary>
        public string UpdateDistanceStatusString
        {
            get
            {
                return _UpdateDistanceStatusString;
            }
            set
            {
                this._UpdateDistanceStatusString = value;
                // Handlers are optional; without the null check an unsubscribed event would throw
                // here.
                if (OnUpdateDistanceStatus != null)
                {
                    OnUpdateDistanceStatus(this);
                }
            }
        }

        /// <summary>
        /// The seven category collections are filled by SetSelected, which assigns a new instance
        /// to each, so views must rebind afterwards. KPIByVehicle is also replaced by the merge in
        /// UpdateRevenue.
        /// </summary>
        public ObservableCollection<KPIRevenue> KPIFundingSource { get; set; }

        public ObservableCollection<KPIRevenue> KPISpaceType { get; set; }

        public ObservableCollection<KPIRevenue> KPIVehicleGroup { get; set; }

        public ObservableCollection<KPIRevenue> KPIDriverByRun { get; set; }

        public ObservableCollection<KPIRevenue> KPIDriverByPerformedTrip { get; set; }

        public ObservableCollection<KPIRevenue> KPIRun { get; set; }

        public ObservableCollection<KPIRevenue> KPIByVehicle { get; set; }

        /// <summary>
        /// Queue of dates still to fetch; the head is always the date being requested.
        /// </summary>
        List<DateTime> _dateList = new List<DateTime>();
        /// <summary>
        /// Schedule days loaded so far. GenerateReport does not clear it, so days from earlier
        /// calls stay unless ClearSchDays is called.
        /// </summary>
        List<NSchDay> _schDayList = new List<NSchDay>();
        /// <summary>
        /// Per-day results. GenKPI assigns a new collection rather than clearing this one, so
        /// anything holding the old reference keeps the old data.
        /// </summary>
        public ObservableCollection<KPIByDay> KPIByDayList = new ObservableCollection<KPIByDay>();
        private string _UpdateDistanceStatusString;
        private NSchDay _CurSchDay;

        /// <summary>
        /// Funding source id to name. It is filled from the selected funding sources, or from the
        /// application's list when it is still empty at CreateKPI time. The names become category
        /// keys.
        /// </summary>
        Dictionary<int, String> _dictFundingSourceName = new Dictionary<int, string>();
        /// <summary>
        /// Employee id to "Last, First". These strings are used as driver category keys, so two
        /// drivers with the same name share one entry.
        /// </summary>
        Dictionary<int, String> _dictDriverName = new Dictionary<int, string>();
        /// <summary>
        /// Optional run filter applied to each fetched day; it stays set for later GenerateReport
        /// calls on this instance.
        /// </summary>
        private Func<NRun, bool> _vehicleGroupExpression;

        /// <summary>
        /// Starts an async employee fetch only when the application has no employee dictionary; the
        /// constructor returns before that fetch completes.
        /// </summary>
        public RevenueReportUtil()
        {
            if (((App)Application.Current).EmployeeDict == null)
            {
                var getEmployeesProxy = ((App)Application.Current).GetSVServiceClient();
                getEmployeesProxy.GetEmployeesQuickCompleted += new EventHandler<GetEmployeesQuickCompletedEventArgs>(getEmployeesProxy_GetEmployeesQuickCompleted);
                getEmployeesProxy.GetEmployeesQuickAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            }
        }

        /// <summary>
        /// Stores the fetched employees on the application's EmployeeList.
        /// </summary>
        private void getEmployeesProxy_GetEmployeesQuickCompleted(object sender, GetEmployeesQuickCompletedEventArgs e)
        {
            ((App)Application.Current).EmployeeList = e.Result;
        }

        /// <summary>
        /// Stores the run filter, then runs the normal report; the filter is applied to each day as
        /// it arrives.
        /// </summary>
        public void GenerateReport(DateTime fromDate, DateTime toDate, List<EmployeeSelect> driverList, List<FundingSourceSelect> fundingSourceList, Func<NRun, bool> vehicleGroupExpr)
        {
            _vehicleGroupExpression = vehicleGroupExpr;
            GenerateReport(fromDate, toDate, driverList, fundingSourceList);
        }

        /// <summary>
        /// Starts the chain of per-day loads and returns before any data arrives; completion is
        /// signalled by OnDataLoaded.
        /// </summary>
        public void GenerateReport(DateTime fromDate, DateTime toDate, List<EmployeeSelect> driverList, List<FundingSourceSelect> fundingSourceList)
        {
            _dateList.Clear();
            // Only the date parts are compared, so times on the bounds don't drop the last day.
            // From the 1st at 15:00 to the 3rd at 08:00 gives three dates, each keeping 15:00. A
            // from date after the to date gives none.
            for (DateTime date = fromDate; date.Date <= toDate.Date; date = date.AddDays(1))
            {
                _dateList.Add(date);
            }

            // Names are added only for ids not seen before, so a name learned on an earlier call
            // is kept.
            foreach (var driverSelect in driverList)
            {
                if (!_dictDriverName.ContainsKey(driverSelect.Employee.EmployeeId))
                {
                    _dictDriverName.Add(driverSelect.Employee.EmployeeId, driverSelect.Employee.LastName + ", " + driverSelect.Employee.FirstName);
                }
            }

            foreach (var fsSelect in fundingSourceList)
            {
                if (!_dictFundingSourceName.ContainsKey(fsSelect.FundingSource.FundingSourceId))
                {
                    _dictFundingSourceName.Add(fsSelect.FundingSource.FundingSourceId, fsSelect.FundingSource.Name);
                }
            }

            // With no dates nothing is fetched, so KPIs are built from whatever days are already
            // loaded and OnDataLoaded fires at once.
            if (_dateList.Count() == 0)
            {
                GenKPI();
                if (OnDataLoaded != null)
                {
                    OnDataLoaded(this);
                }
                return;
            }

            // Only the first request is made here; each completion requests the next date.
            GetKPIForCurrentDate();
        }

        /// <summary>
        /// Requests the schedule day for the head of the date queue. The head stays in the queue
        /// until the completion handler removes it.
        /// </summary>
        private void GetKPIForCurrentDate()
        {
            DateTime workingDate = _dateList.ElementAt(0);
            // LoadStatus is set before the event fires so that handlers read the current date.
            LoadStatus = "Getting revenue report for " + workingDate.ToShortDateString() + "...";
            if (OnLoadStatusdChanged != null)
            {
                OnLoadStatusdChanged(this);
            }
            // Each request gets a fresh client; the handler attached here runs the next step.
            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetSchDayCompleted += new EventHandler<GetSchDayCompletedEventArgs>(getSchDayProxy_GetSchDayCompleted);
            // The date goes to the service as a short date string in the current culture.
            proxy.GetSchDayAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, workingDate.ToShortDateString(), Guid.Empty, true);
        }

        /// <summary>
        /// Handles one day's result: it stores the day and requests the next date, or after the
        /// last date builds the distance cache and the KPIs.
        /// </summary>
        void getSchDayProxy_GetSchDayCompleted(object sender, GetSchDayCompletedEventArgs e)
        {
            // On a service error the chain stops. Remaining dates stay queued, the KPIs cover the
            // days loaded so far, and OnDataLoaded still fires so the caller can stop waiting.
            if (!String.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show(e.errorMessage + "\r\nContact GalbeVan support.", "Error");
                GenKPI();
                if (OnDataLoaded != null)
                {
                    OnDataLoaded(this);
                }
            }
            else
            {
                DistanceConverter conv = new DistanceConverter();
                // BatchStatus is reused to hold the service date as text; CreateKPI parses it into
                // ServiceDate and GetSchDay matches on it.
                e.Result.BatchStatus = _dateList.ElementAt(0).ToShortDateString();
                var schDay = e.Result;
                // The filter applies only when a day came back and a filter was set.
                if (schDay != null && _vehicleGroupExpression != null)
                {
                    // Runs that fail the vehicle group filter are dropped before the day is
                    // stored, so no later step sees them.
                    schDay.NRunList = schDay.NRunList.Where(_vehicleGroupExpression).ToList();
                }
                _schDayList.Add(schDay);
                // Removing the head only after storing the day keeps the date queue and the day
                // list in step.
                _dateList.RemoveAt(0);
                // While dates remain, the next one is requested and this handler runs again when
                // it arrives.
                if (_dateList.Count() > 0)
                {
                    GetKPIForCurrentDate();
                }
                else
                {
                    // All days are in. The estimated cache is rebuilt from every loaded day, and
                    // the routed and GPS caches are cleared so they are fetched again for the new
                    // data.
                    _estDistances = new List<RunDistance>();
                    _routedDistances = null;
                    _gpsDistances = null;
                    foreach (var day in _schDayList)
                    {
                        foreach (var run in day.NRunList)
                        {
                            // One cache entry per run, listing its event distances in the same
                            // order as run.Events.
                            RunDistance rd = new RunDistance() { RunId = run.RunId, Distances = new List<double>() };
                            foreach (var evt in run.Events)
                            {
                                // Each event distance is rounded to 4 places, passed through
                                // DistanceConverter and written back onto the event. The KPIs and
                                // the estimated cache therefore hold the same converted value.
                                evt.Distance = Convert.ToDouble(conv.ConvertDistance(Decimal.Round(Convert.ToDecimal(evt.Distance), 4)));
                                rd.Distances.Add(evt.Distance);
                            }
                            _estDistances.Add(rd);
                        }
                    }

                    GenKPI();
                    if (OnDataLoaded != null)
                    {
                        OnDataLoaded(this);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the per-day KPIs for every loaded day, in load order.
        /// </summary>
        private void GenKPI()
        {
            KPIByDayList = new ObservableCollection<KPIByDay>();
            foreach (var day in _schDayList)
            {
                // CreateKPI runs here without updateRevenue, so the category rates are left for
                // SetSelected.
                KPIByDay kpiDay = CreateKPI(day);
                KPIByDayList.Add(kpiDay);
            }
        }

        /// <summary>
        /// Counts trips that are neither scheduled nor canceled, per funding source name, for every
        /// funding source on any trip. An id with no known name gets a numbered label: two unnamed
        /// ids give "?No FS Name 1" and "?No FS Name 2", because the counter advances only for
        /// unnamed ids.
        /// </summary>
        private Dictionary<String, int> CalculateUnscheduledTripsForFundingSource(NSchDay schDay)
        {
            Dictionary<String, int> numUnscheduledTrips = new Dictionary<string, int>();
            // Distinct funding source ids of every trip on the day, whatever its status.
            List<int> fsidList = schDay.NSchTripList.Select(u => u.FundingSourceId).ToList().Distinct().ToList();
            int cnt = 1;
            foreach (int fsid in fsidList)
            {
                String fsName = String.Empty;
                // TryGetValue leaves fsName null when the id is unknown, which selects the
                // numbered label below.
                _dictFundingSourceName.TryGetValue(fsid, out fsName);
                int numUnSch = schDay.NSchTripList.Where(c => !c.IsScheduled && !c.IsCanceled && c.FundingSourceId == fsid).Count();
                // Add throws on a duplicate key, so two ids with the same name in the lookup would
                // throw here.
                numUnscheduledTrips.Add(!String.IsNullOrEmpty(fsName) ? fsName : "?No FS Name " + cnt++, numUnSch);
            }

            return numUnscheduledTrips;
        }

        /// <summary>
        /// Same count keyed by space type. A space type that appears on any trip gets an entry,
        /// even if its count is 0. Trips with no space type get no entry.
        /// </summary>
        private Dictionary<String, int> CalculateUnscheduledTripsForSpaceType(NSchDay schDay)
        {
            Dictionary<String, int> numUnscheduledTrips = new Dictionary<string, int>();
            // Distinct keeps null when any trip lacks a space type; that null is counted but not
            // added below.
            List<String> spaceTypeList = schDay.NSchTripList.Select(u => u.SpaceType).ToList().Distinct().ToList();
            foreach (String spaceType in spaceTypeList)
            {
                int numUnSch = schDay.NSchTripList.Where(c => !c.IsScheduled && !c.IsCanceled && c.SpaceType == spaceType).Count();
                if (spaceType != null)
                {
                    numUnscheduledTrips.Add(spaceType, numUnSch);
                }
            }

            return numUnscheduledTrips;
        }

        /// <summary>
        /// Trips that are not on a run and not canceled.
        /// </summary>
        private List<NSchTrip> GetUnscheduledForDay(NSchDay schDay)
        {
            List<NSchTrip> unscheduled = (from t in schDay.NSchTripList
                                                             where t.IsScheduled == false && !t.IsCanceled
                                                             select t).ToList();
            return unscheduled;
        }

        /// <summary>
        /// Distinct space types of the given trips, possibly including null. CreateKPI passes all
        /// of the day's trips here, not only unscheduled ones.
        /// </summary>
        private List<string> GetSpaceTypes(List<NSchTrip> unscheduled)
        {
            return unscheduled.Select(st => st.SpaceType).ToList().Distinct().ToList();
        }

        /// <summary>
        /// One name per distinct funding source id, with null for ids that have no name; those
        /// nulls later become the "Missing" category.
        /// </summary>
        private List<string> GetFundingSources(List<NSchTrip> unscheduled)
        {
            List<int> fsids = unscheduled.Select(fs => fs.FundingSourceId).ToList().Distinct().ToList();
            List<string> fsNames = new List<string>();
            foreach (int fsid in fsids)
            {
                string fsName = string.Empty;
                _dictFundingSourceName.TryGetValue(fsid, out fsName);
                fsNames.Add(fsName);
            }
            return fsNames;
        }

        /// <summary>
        /// Builds one day's KPIs: totals over all runs and trips, plus seven category breakdowns
        /// filled through UpdateKPIStringDict. Break events are skipped, and unscheduled and
        /// canceled trips are added after the run loop. Entries with no trips are then dropped from
        /// the run, vehicle, driver and vehicle group lists. With updateRevenue, the per-category
        /// revenue rates are computed as well.
        /// </summary>
        public KPIByDay CreateKPI(NSchDay schDay, bool updateRevenue = false)
        {
            // The name lookups are rebuilt only when empty, which happens when CreateKPI is called
            // without GenerateReport. Names come from the day's runs and, for event drivers, from
            // the application's employee dictionary, which must then be loaded.
            if (_dictDriverName == null || _dictDriverName.Count() == 0)
            {
                _dictDriverName = new Dictionary<int, string>();
                foreach (var run in schDay.NRunList)
                {
                    if (run.EmployeeId != 0 && !_dictDriverName.ContainsKey(run.EmployeeId))
                    {
                        _dictDriverName.Add(run.EmployeeId, run.DriverLastName + ", " + run.DriverFirstName);
                    }

                    foreach (var ev in run.Events)
                    {
                        if (ev.DriverEmployeeId != null && ev.DriverEmployeeId != 0 && !_dictDriverName.ContainsKey((int)ev.DriverEmployeeId) && ((App)Application.Current).EmployeeDict.ContainsKey((int)ev.DriverEmployeeId))
                        {
                            _dictDriverName.Add((int)ev.DriverEmployeeId, ((App)Application.Current).EmployeeDict[(int)ev.DriverEmployeeId].LastName + ", " + ((App)Application.Current).EmployeeDict[(int)ev.DriverEmployeeId].FirstName);
                        }
                    }
                }
            }

            if (_dictFundingSourceName == null || _dictFundingSourceName.Count() == 0)
            {
                _dictFundingSourceName = new Dictionary<int, string>();
                foreach (var fundingSrc in ((App)Application.Current).FundingSourceList)
                {
                    if (fundingSrc.FundingSourceId != 0 && !_dictFundingSourceName.ContainsKey(fundingSrc.FundingSourceId))
                    {
                        _dictFundingSourceName.Add(fundingSrc.FundingSourceId, fundingSrc.Name);
                    }
                }
            }

            // BatchStatus must hold a date string the current culture can parse, as set when the
            // day was loaded.
            KPIByDay kpiByDay = new KPIByDay() { ServiceDate = DateTime.Parse(schDay.BatchStatus), Title = schDay.BatchStatus, TripRevenue = 0 };

            kpiByDay.RunRevenue = null;

            kpiByDay.NumPerformedTrip = 0;
            kpiByDay.NumUnPerformedTrip = 0;
            kpiByDay.NumAdvanceCancel = 0;

            kpiByDay.NumDriverCancel = 0;

            kpiByDay.NumTrip = 0;

            kpiByDay.CapacitatedMiles = 0;
            kpiByDay.EmptyMiles = 0;
            kpiByDay.NumUnscheduledTrip = 0;


            kpiByDay.KPIDriverByPerformedTrip = new List<KPIRevenue>();
            kpiByDay.KPIDriverByRun = new List<KPIRevenue>();
            kpiByDay.KPIFundingSource = new List<KPIRevenue>();
            kpiByDay.KPIRun = new List<KPIRevenue>();
            kpiByDay.KPISpaceType = new List<KPIRevenue>();
            kpiByDay.KPIVehicleGroup = new List<KPIRevenue>();
            kpiByDay.KPIByVehicle = new List<KPIRevenue>();
            kpiByDay.RevenuePerCapacitatedMile = 0;
            kpiByDay.RevenuePerTotalMile = 0;
            kpiByDay.TotalMiles = 0.0;

            // Vehicle group lookup keyed by the Guid's string form, matching how run group ids are
            // looked up below. A duplicate group id would make Add throw.
            Dictionary<String, VehicleGroup> dictGuidGroup = new Dictionary<String, VehicleGroup>();
            foreach (var vg in ((App)Application.Current).VehicleGroups)
            {
                dictGuidGroup.Add(vg.VehicleGroupId.ToString(), vg);
            }

            // One dictionary per category, keyed by the title shown in the report;
            // UpdateKPIStringDict creates each entry on first use.
            Dictionary<string, KPIRevenue> dictDriverPT = new Dictionary<string, KPIRevenue>();
            Dictionary<string, KPIRevenue> dictDriverRun = new Dictionary<string, KPIRevenue>();
            Dictionary<string, KPIRevenue> dictFundingSource = new Dictionary<string, KPIRevenue>();
            Dictionary<string, KPIRevenue> dictRuns = new Dictionary<string, KPIRevenue>();
            Dictionary<string, KPIRevenue> dictSpaceType = new Dictionary<String, KPIRevenue>();
            Dictionary<string, KPIRevenue> dictVehicleGroup = new Dictionary<String, KPIRevenue>();
            Dictionary<string, KPIRevenue> dictKPIByVehicle = new Dictionary<string, KPIRevenue>();
            Dictionary<String, int> dictUnscheduledFundingSource = CalculateUnscheduledTripsForFundingSource(schDay);
            Dictionary<String, int> dictUnscheduledSpaceType = CalculateUnscheduledTripsForSpaceType(schDay);
            // Space types and funding source names of all trips. Each one seen on an event is
            // removed below, so only the ones left get an empty entry after the loop.
            List<string> listSpaceTypes = GetSpaceTypes(schDay.NSchTripList);
            List<string> listFundingSources = GetFundingSources(schDay.NSchTripList);
            List<NSchTrip> unscheduled = GetUnscheduledForDay(schDay);

            foreach (var run in schDay.NRunList)
            {
                // The previous non-break event decides whether the leg to this event was loaded:
                // an OnBoard above 0 on it makes the distance capacitated.
                NSchEvent prevEvent = null;
                foreach (var ev in run.Events)
                {
                    // Break events add nothing to any total and never become prevEvent.
                    if (ev.SpaceType == "[BRK]")
                    {
                        continue;
                    }
                    if (run.VehicleGroupId != null && run.VehicleGroupId != Guid.Empty)
                    {
                        // Runs without a group are left out of the vehicle group breakdown. A
                        // group id missing from the application's list is shown by its Guid text.
                        UpdateKPIStringDict(dictVehicleGroup, ev, prevEvent, dictGuidGroup.ContainsKey(run.VehicleGroupId.Value.ToString()) ? dictGuidGroup[run.VehicleGroupId.Value.ToString()].Name : run.VehicleGroupId.Value.ToString());
                    }

                    if (!String.IsNullOrEmpty(ev.SpaceType))
                    {
                        int numUnscheduledSt = 0;
                        dictUnscheduledSpaceType.TryGetValue(ev.SpaceType, out numUnscheduledSt);
                        // The unscheduled count for the space type is written onto its entry on
                        // each call, not added.
                        UpdateKPIStringDict(dictSpaceType, ev, prevEvent, ev.SpaceType, numUnscheduled: numUnscheduledSt);
                        // Removing the type marks it as seen, so it gets no zeroed entry after the
                        // loop.
                        listSpaceTypes.Remove(ev.SpaceType);
                    }

                    // Driver by run keys on the run's assigned employee. A run whose employee has
                    // no name in the lookup is left out of this breakdown.
                    if (run.EmployeeId != 0 && _dictDriverName.ContainsKey(run.EmployeeId))
                    {
                        UpdateKPIStringDict(dictDriverRun, ev, prevEvent, _dictDriverName[run.EmployeeId]);
                    }

                    if (run.VehicleId != 0)
                    {
                        // The vehicle breakdown keys on vehicle name, and only for runs with a
                        // vehicle id.
                        UpdateKPIStringDict(dictKPIByVehicle, ev, prevEvent, run.VehicleName.ToString());
                    }

                    // Every non-break event goes to its run's entry. The run charge is set on each
                    // pass rather than summed, so the entry holds it once.
                    UpdateKPIStringDict(dictRuns, ev, prevEvent, run.RunName);
                    dictRuns[run.RunName].RunRevenue = run.RunCharge;
                    // The indexer needs a name for every nonzero funding source id on an event; an
                    // id missing from the lookup throws.
                    if (ev.FundingSourceId != 0)
                    {
                        int numUnscheduledFs = 0;
                        dictUnscheduledFundingSource.TryGetValue(_dictFundingSourceName[ev.FundingSourceId], out numUnscheduledFs);
                        UpdateKPIStringDict(dictFundingSource, ev, prevEvent, _dictFundingSourceName[ev.FundingSourceId], numUnscheduled: numUnscheduledFs);
                        // Removing the name marks the funding source as seen, so it gets no zeroed
                        // entry after the loop.
                        listFundingSources.Remove(_dictFundingSourceName[ev.FundingSourceId]);
                    }

                    // Driver by performed trip keys on the event's own driver, which may differ
                    // from the run's driver; that driver's name must be in the lookup.
                    if (ev.DriverEmployeeId != null && ev.DriverEmployeeId != 0)
                    {
                        UpdateKPIStringDict(dictDriverPT, ev, prevEvent, _dictDriverName[(int)ev.DriverEmployeeId]);
                    }

                    // For events with distances 0, 3 and 5 where only the second leaves a rider on
                    // board, 0 and 3 go to empty miles and 5 to capacitated, for a total of 8.
                    // Unlike the category entries, the day totals include canceled events'
                    // distances.
                    kpiByDay.CapacitatedMiles += prevEvent != null && prevEvent.OnBoard > 0 ? ev.Distance : 0;
                    kpiByDay.EmptyMiles += (prevEvent == null || prevEvent.OnBoard == 0) ? ev.Distance : 0;
                    kpiByDay.TotalMiles += ev.Distance;

                    // Each pickup is one trip. It counts as performed when PerformDateTime is set
                    // and as unperformed otherwise.
                    if (ev.EventType == RunEventEnum.RunEventType.Pickup)
                    {
                        // A null TripCharge adds nothing.
                        kpiByDay.TripRevenue += ev.TripCharge ?? 0;
                        kpiByDay.NumTrip++;
                        kpiByDay.NumPerformedTrip += ev.PerformDateTime != null ? 1 : 0;
                        kpiByDay.NumUnPerformedTrip += ev.PerformDateTime != null ? 0 : 1;
                    }
                    else if (ev.EventType == RunEventEnum.RunEventType.Dropoff)
                    {
                        // Driver cancels are counted on dropoff events only.
                        kpiByDay.NumDriverCancel += ev.IsCanceled ? 1 : 0;
                    }
                    prevEvent = ev;
                }

                // Single needs exactly one pull-out and one pull-in event per run, or it throws;
                // their ETAs give the run's hours. For example, a pull-out at 06:00 and a pull-in
                // at 14:30 give 8.50 hours.
                DateTime? pullout = run.Events.Where(x => x.EventType == RunEventEnum.RunEventType.PullOut).Select(x => x.ETA).Single();
                DateTime? pullin = run.Events.Where(x => x.EventType == RunEventEnum.RunEventType.PullIn).Select(x => x.ETA).Single();
                if (pullout != null && pullin != null)
                {
                    // The run's entry was created in the event loop, so the run must have at least
                    // one non-break event. Hours are rounded to 2 places.
                    dictRuns[run.RunName].TotalHours = Decimal.Round(Convert.ToDecimal(((DateTime)pullin - (DateTime)pullout).TotalHours), 2);
                }
                else if (run.PullinDateTime != null && run.PulloutDateTime != null)
                {
                    // Without both ETAs, the run's own pull-out and pull-in times are used; with
                    // neither pair, the run counts 0 hours.
                    dictRuns[run.RunName].TotalHours = Decimal.Round(Convert.ToDecimal(((DateTime)run.PullinDateTime - (DateTime)run.PulloutDateTime).TotalHours), 2);
                }
                else
                {
                    dictRuns[run.RunName].TotalHours = Decimal.Zero;
                }

                if (_dictDriverName.ContainsKey(run.EmployeeId))
                {
                    // Driver-by-run hours add up the hours of every run the driver has on the day.
                    KPIRevenue driverKpi = dictDriverRun[_dictDriverName[run.EmployeeId]];
                    driverKpi.TotalHours = driverKpi.TotalHours == null ? dictRuns[run.RunName].TotalHours : driverKpi.TotalHours + dictRuns[run.RunName].TotalHours;
                }
            }

            // Counts unscheduled, non-canceled trips for the whole day.
            kpiByDay.NumUnscheduledTrip = unscheduled.Count;

            // Space types seen only on trips, never on an event, get a zeroed entry carrying their
            // unscheduled count; a null space type lands under "Missing".
            foreach (String spaceType in listSpaceTypes)
            {
                int numUnscheduledSt = 0;
                if (spaceType != null)
                {
                    dictUnscheduledSpaceType.TryGetValue(spaceType, out numUnscheduledSt);
                }
                UpdateKPIStringDict(dictSpaceType, null, null, spaceType, numUnscheduled: numUnscheduledSt);
            }

            // The same applies to funding sources never seen on an event; a null name, which comes
            // from an unknown id, becomes "Missing".
            foreach (String fundingSource in listFundingSources)
            {
                int numUnscheduledFs = 0;
                if (fundingSource != null)
                {
                    dictUnscheduledFundingSource.TryGetValue(fundingSource, out numUnscheduledFs);
                }
                UpdateKPIStringDict(dictFundingSource, null, null, fundingSource, numUnscheduled: numUnscheduledFs);
            }

            // The lists hold the same KPIRevenue objects as the dictionaries, so the canceled-trip
            // pass below still updates them through the dictionaries.
            kpiByDay.KPIDriverByPerformedTrip = dictDriverPT.Values.ToList();
            kpiByDay.KPIDriverByRun = dictDriverRun.Values.ToList();
            kpiByDay.KPIFundingSource = dictFundingSource.Values.ToList();
            kpiByDay.KPISpaceType = dictSpaceType.Values.ToList();
            kpiByDay.KPIVehicleGroup = dictVehicleGroup.Values.ToList();
            kpiByDay.KPIRun = dictRuns.Values.ToList();
            kpiByDay.KPIByVehicle = dictKPIByVehicle.Values.ToList();

            // Trips not scheduled on a run are added to the pickup count from the events.
            kpiByDay.NumTrip += schDay.NSchTripList.Where(x => !x.IsScheduled).Count();
            // By now every space type and funding source name on the day's trips already has an
            // entry, so these updates reach objects already in the day's lists.
            List<NSchTrip> canceled = schDay.NSchTripList.Where(x => x.IsCanceled).ToList();
            foreach (NSchTrip trip in canceled)
            {
                // Each canceled trip counts as one advance cancel for the day.
                kpiByDay.NumAdvanceCancel += 1;
                // Marking the pickup canceled first makes UpdateKPIStringDict skip its miles and
                // count it as an advance cancel. The trip, its revenue and its performed state are
                // still counted. PickupEvent must not be null.
                trip.PickupEvent.IsCanceled = trip.IsCanceled;
                if (!string.IsNullOrEmpty(trip.SpaceType))
                {
                    int numUnscheduledSt = 0;
                    dictUnscheduledSpaceType.TryGetValue(trip.SpaceType, out numUnscheduledSt);
                    // prevEvent is null here because the trip is counted outside any run sequence.
                    UpdateKPIStringDict(dictSpaceType, trip.PickupEvent, null, trip.SpaceType, numUnscheduledSt);
                }

                if (trip.FundingSourceId != 0)
                {
                    int numUnscheduledFs = 0;
                    dictUnscheduledFundingSource.TryGetValue(_dictFundingSourceName[trip.FundingSourceId], out numUnscheduledFs);
                    UpdateKPIStringDict(dictFundingSource, trip.PickupEvent, null, _dictFundingSourceName[trip.FundingSourceId], numUnscheduled: numUnscheduledFs);
                }
            }

            // Trips on the day's unscheduled run are added to the unperformed count.
            kpiByDay.NumUnPerformedTrip += schDay.NSchTripList.Where(x => x.RunId == schDay.UnscheduledRunId).Count();
            // RemoveAt(i--) steps the index back, so the element that moved into slot i is checked
            // next; two adjacent empty entries are both removed. Funding source and space type
            // lists keep their zero-trip entries.
            for (int i = 0; i < kpiByDay.KPIRun.Count; i++)
            {
                if (kpiByDay.KPIRun[i].NumTrip == 0)
                {
                    kpiByDay.KPIRun.RemoveAt(i--);
                }
            }

            // Iterates over a copy because Remove changes the list.
            foreach (var kpibv in kpiByDay.KPIByVehicle.ToList())
            {
                if (kpibv.NumTrip == 0)
                {
                    kpiByDay.KPIByVehicle.Remove(kpibv);
                }
            }

            for (int i = 0; i < kpiByDay.KPIDriverByPerformedTrip.Count; i++)
            {
                if (kpiByDay.KPIDriverByPerformedTrip[i].NumTrip == 0)
                {
                    kpiByDay.KPIDriverByPerformedTrip.RemoveAt(i--);
                }
            }

            for (int i = 0; i < kpiByDay.KPIDriverByRun.Count; i++)
            {
                if (kpiByDay.KPIDriverByRun[i].NumTrip == 0)
                {
                    kpiByDay.KPIDriverByRun.RemoveAt(i--);
                }
            }

            for (int i = 0; i < kpiByDay.KPIVehicleGroup.Count; i++)
            {
                if (kpiByDay.KPIVehicleGroup[i].NumTrip == 0)
                {
                    kpiByDay.KPIVehicleGroup.RemoveAt(i--);
                }
            }

            // Run revenue sums the charges of every run that has one, including runs whose entries
            // were dropped above.
            kpiByDay.RunRevenue = schDay.NRunList.Where(x => x.RunCharge != null).Sum(x => x.RunCharge.Value);
            kpiByDay.TotalRevenue = (kpiByDay.RunRevenue ?? 0) + kpiByDay.TripRevenue;
            // For example, total revenue of 120 over 48 total miles gives 2.5 per mile; zero miles
            // give 0 instead of a division.
            kpiByDay.RevenuePerTotalMile = kpiByDay.TotalMiles > 0 ? Convert.ToDecimal(Convert.ToDouble(kpiByDay.TotalRevenue) / kpiByDay.TotalMiles) : 0;
            kpiByDay.RevenuePerCapacitatedMile = kpiByDay.CapacitatedMiles > 0 ? Convert.ToDecimal(Convert.ToDouble(kpiByDay.TotalRevenue) / kpiByDay.CapacitatedMiles) : 0;
            // With byVehicle true, UpdateRevenue assigns the merged vehicle list to the
            // class-level KPIByVehicle, not to the day's list.
            if (updateRevenue)
            {
                UpdateRevenue(kpiByDay.KPIRun);
                UpdateRevenue(kpiByDay.KPIDriverByPerformedTrip);
                UpdateRevenue(kpiByDay.KPIDriverByRun);
                UpdateRevenue(kpiByDay.KPIFundingSource);
                UpdateRevenue(kpiByDay.KPISpaceType);
                UpdateRevenue(kpiByDay.KPIVehicleGroup);
                UpdateRevenue(kpiByDay.KPIByVehicle, true);
            }
            return kpiByDay;
        }

        /// <summary>
        /// Adds one event to the entry for key, creating the entry on first use; an empty or null
        /// key becomes "Missing". A null event resets every counter and mileage of the entry to 0,
        /// which CreateKPI does only for keys no event has touched. numUnscheduled overwrites the
        /// entry's count on every call.
        /// </summary>
        private void UpdateKPIStringDict(Dictionary<string, KPIRevenue> dictIntKPI, NSchEvent ev, NSchEvent prevEvent, string key, int numUnscheduled = 0)
        {
            if (string.IsNullOrEmpty(key))
            {
                key = "Missing";
            }
            KPIRevenue kpi = null;
            if (!dictIntKPI.ContainsKey(key))
            {
                kpi = new KPIRevenue() { Title = key.ToString() };
                dictIntKPI.Add(kpi.Title, kpi);
            }
            // Overwritten, not added, so the last call for a key decides the value.
            dictIntKPI[key].NumUnscheduledTrip = numUnscheduled;

            if (ev == null)
            {
                dictIntKPI[key].CapacitatedMiles = 0;
                dictIntKPI[key].EmptyMiles = 0;
                dictIntKPI[key].TotalMiles = 0;
                dictIntKPI[key].TripRevenue = 0;
                dictIntKPI[key].NumTrip = 0;
                dictIntKPI[key].NumPerformedTrip = 0;
                dictIntKPI[key].NumUnPerformedTrip = 0;
                dictIntKPI[key].NumAdvanceCancel = 0;
                dictIntKPI[key].NumDriverCancel = 0;
                return;
            }

            // Canceled events add no miles or loaded hours, but they still reach the counters
            // below.
            if (!ev.IsCanceled)
            {
                dictIntKPI[key].CapacitatedMiles += prevEvent != null && prevEvent.OnBoard > 0 ? ev.Distance : 0;
                // A loaded leg needs both ETAs when the previous event had riders. For example,
                // ETAs of 09:00 and 09:45 give 0.75 hours. Values that round to 0.00 are not
                // added.
                decimal estHoursTravelled = (prevEvent != null && prevEvent.OnBoard > 0) ? Decimal.Round(Convert.ToDecimal((ev.ETA.Value - prevEvent.ETA.Value).TotalHours), 2) : 0;
                if (estHoursTravelled > 0)
                {
                    // TotalLoadedHours stays null for entries with no loaded leg, which makes
                    // UpdateRevenue leave the per-loaded-hour rate alone.
                    if (dictIntKPI[key].TotalLoadedHours == null)
                    {  
                        dictIntKPI[key].TotalLoadedHours = 0;
                    }
                    dictIntKPI[key].TotalLoadedHours += estHoursTravelled; 
                }
                dictIntKPI[key].EmptyMiles += (prevEvent == null || prevEvent.OnBoard == 0) ? ev.Distance : 0;
                dictIntKPI[key].TotalMiles += ev.Distance;
            }

            if (ev.EventType == RunEventEnum.RunEventType.Pickup)
            {
                dictIntKPI[key].TripRevenue += ev.TripCharge ?? 0;
                dictIntKPI[key].NumTrip += 1;
                dictIntKPI[key].NumPerformedTrip += ev.PerformDateTime != null ? 1 : 0;
                dictIntKPI[key].NumUnPerformedTrip += ev.PerformDateTime != null ? 0 : 1;
                // A pickup marked canceled counts as an advance cancel for the category; this is
                // how the canceled-trip pass in CreateKPI records them.
                dictIntKPI[key].NumAdvanceCancel += ev.IsCanceled ? 1 : 0;
            }
            else if (ev.EventType == RunEventEnum.RunEventType.Dropoff)
            {
                dictIntKPI[key].NumDriverCancel += ev.IsCanceled ? 1 : 0;
            }
        }

        /// <summary>
        /// Combines the chosen days' category lists into the class-level collections, matching
        /// entries by title across days. The first day with a title supplies a copy, and later days
        /// add their counts, miles and revenue. Revenue and rates are then computed on the merged
        /// entries, and the vehicle list is merged once more by title.
        /// </summary>
        internal void SetSelected(List<KPIByDay> kpiByDayList)
        {
            // New collections on every call, so nothing from an earlier selection carries over.
            KPIFundingSource = new ObservableCollection<KPIRevenue>();
            KPISpaceType = new ObservableCollection<KPIRevenue>();
            KPIVehicleGroup = new ObservableCollection<KPIRevenue>();
            KPIDriverByRun = new ObservableCollection<KPIRevenue>();
            KPIDriverByPerformedTrip = new ObservableCollection<KPIRevenue>();
            KPIRun = new ObservableCollection<KPIRevenue>();
            KPIByVehicle = new ObservableCollection<KPIRevenue>();
            foreach (KPIByDay kpiDay in kpiByDayList)
            {
                foreach (KPIRevenue kfs in kpiDay.KPIFundingSource)
                {
                    KPIRevenue exisiting = KPIFundingSource.Where(x => x.Title == kfs.Title).FirstOrDefault();
                    if (exisiting == null)
                    {
                        // A copy is added so that later additions leave the day's own entry
                        // unchanged. TotalHours and TotalLoadedHours are neither copied nor summed
                        // in this method.
                        KPIFundingSource.Add(new KPIRevenue()
                        {
                            NumAdvanceCancel = kfs.NumAdvanceCancel,
                            CapacitatedMiles = kfs.CapacitatedMiles,
                            EmptyMiles = kfs.EmptyMiles,
                            NumDriverCancel = kfs.NumDriverCancel,
                            NumTrip = kfs.NumTrip,
                            TripRevenue = kfs.TripRevenue,
                            TotalMiles = kfs.TotalMiles,
                            NumPerformedTrip = kfs.NumPerformedTrip,
                            Title = kfs.Title,
                            NumUnPerformedTrip = kfs.NumUnPerformedTrip,
                            RunRevenue = kfs.RunRevenue ?? 0,
                            NumUnscheduledTrip = kfs.NumUnscheduledTrip,
                            TotalRevenue = kfs.TotalRevenue,
                        });
                    }
                    else
                    {
                        exisiting.NumAdvanceCancel += kfs.NumAdvanceCancel;
                        exisiting.CapacitatedMiles += kfs.CapacitatedMiles;
                        exisiting.EmptyMiles += kfs.EmptyMiles;
                        exisiting.NumDriverCancel += kfs.NumDriverCancel;
                        exisiting.NumTrip += kfs.NumTrip;
                        exisiting.TripRevenue += kfs.TripRevenue;
                        exisiting.NumPerformedTrip += kfs.NumPerformedTrip;
                        exisiting.TotalMiles += kfs.TotalMiles;
                        exisiting.NumUnPerformedTrip += kfs.NumUnPerformedTrip;
                        exisiting.NumUnscheduledTrip += kfs.NumUnscheduledTrip;
                        exisiting.TotalRevenue += kfs.TotalRevenue;
                        // Missing run revenue on either side counts as 0.
                        decimal rev = exisiting.RunRevenue ?? 0;
                        decimal kfsRev = kfs.RunRevenue ?? 0;
                        decimal total = rev + kfsRev;
                        exisiting.RunRevenue = total;
                    }
                }
                // Space type entries carry no run revenue.
                foreach (KPIRevenue kst in kpiDay.KPISpaceType)
                {
                    KPIRevenue exisiting = KPISpaceType.Where(x => x.Title == kst.Title).FirstOrDefault();
                    if (exisiting == null)
                    {
                        KPISpaceType.Add(new KPIRevenue()
                        {
                            NumAdvanceCancel = kst.NumAdvanceCancel,
                            CapacitatedMiles = kst.CapacitatedMiles,
                            EmptyMiles = kst.EmptyMiles,
                            NumDriverCancel = kst.NumDriverCancel,
                            NumTrip = kst.NumTrip,
                            NumPerformedTrip = kst.NumPerformedTrip,
                            TripRevenue = kst.TripRevenue,
                            TotalMiles = kst.TotalMiles,
                            Title = kst.Title,
                            NumUnPerformedTrip = kst.NumUnPerformedTrip,
                            NumUnscheduledTrip = kst.NumUnscheduledTrip,
                            TotalRevenue = kst.TotalRevenue,
                        });
                    }
                    else
                    {
                        exisiting.NumAdvanceCancel += kst.NumAdvanceCancel;
                        exisiting.CapacitatedMiles += kst.CapacitatedMiles;
                        exisiting.EmptyMiles += kst.EmptyMiles;
                        exisiting.NumDriverCancel += kst.NumDriverCancel;
                        exisiting.NumTrip += kst.NumTrip;
                        exisiting.NumPerformedTrip += kst.NumPerformedTrip;
                        exisiting.TripRevenue += kst.TripRevenue;
                        exisiting.TotalMiles += kst.TotalMiles;
                        exisiting.NumUnPerformedTrip += kst.NumUnPerformedTrip;
                        exisiting.NumUnscheduledTrip += kst.NumUnscheduledTrip;
                        exisiting.TotalRevenue += kst.TotalRevenue;
                    }
                }
                // Vehicle group and driver entries copy no unscheduled count and no run revenue.
                foreach (KPIRevenue kvg in kpiDay.KPIVehicleGroup)
                {

                    KPIRevenue exisiting = KPIVehicleGroup.Where(x => x.Title == kvg.Title).FirstOrDefault();
                    if (exisiting == null)
                    {
                        KPIVehicleGroup.Add(new KPIRevenue()
                        {
                            NumAdvanceCancel = kvg.NumAdvanceCancel,
                            CapacitatedMiles = kvg.CapacitatedMiles,
                            EmptyMiles = kvg.EmptyMiles,
                            NumDriverCancel = kvg.NumDriverCancel,
                            NumTrip = kvg.NumTrip,
                            TripRevenue = kvg.TripRevenue,
                            TotalMiles = kvg.TotalMiles,
                            NumPerformedTrip = kvg.NumPerformedTrip,
                            Title = kvg.Title,
                            NumUnPerformedTrip = kvg.NumUnPerformedTrip,
                            TotalRevenue = kvg.TotalRevenue,
                        });
                    }
                    else
                    {
                        exisiting.NumAdvanceCancel += kvg.NumAdvanceCancel;
                        exisiting.CapacitatedMiles += kvg.CapacitatedMiles;
                        exisiting.EmptyMiles += kvg.EmptyMiles;
                        exisiting.NumDriverCancel += kvg.NumDriverCancel;
                        exisiting.NumTrip += kvg.NumTrip;
                        exisiting.NumPerformedTrip += kvg.NumPerformedTrip;
                        exisiting.TripRevenue += kvg.TripRevenue;
                        exisiting.TotalMiles += kvg.TotalMiles;
                        exisiting.NumUnPerformedTrip += kvg.NumUnPerformedTrip;
                        exisiting.TotalRevenue += kvg.TotalRevenue;
                    }
                }
                foreach (KPIRevenue kdr in kpiDay.KPIDriverByRun)
                {
                    KPIRevenue exisiting = KPIDriverByRun.Where(x => x.Title == kdr.Title).FirstOrDefault();
                    if (exisiting == null)
                    {
                        KPIDriverByRun.Add(new KPIRevenue()
                        {
                            NumAdvanceCancel = kdr.NumAdvanceCancel,
                            CapacitatedMiles = kdr.CapacitatedMiles,
                            EmptyMiles = kdr.EmptyMiles,
                            NumDriverCancel = kdr.NumDriverCancel,
                            NumTrip = kdr.NumTrip,
                            NumPerformedTrip = kdr.NumPerformedTrip,
                            TripRevenue = kdr.TripRevenue,
                            TotalMiles = kdr.TotalMiles,
                            Title = kdr.Title,
                            NumUnPerformedTrip = kdr.NumUnPerformedTrip,
                            TotalRevenue = kdr.TotalRevenue,
                        });
                    }
                    else
                    {
                        exisiting.NumAdvanceCancel += kdr.NumAdvanceCancel;
                        exisiting.CapacitatedMiles += kdr.CapacitatedMiles;
                        exisiting.EmptyMiles += kdr.EmptyMiles;
                        exisiting.NumDriverCancel += kdr.NumDriverCancel;
                        exisiting.NumTrip += kdr.NumTrip;
                        exisiting.TripRevenue += kdr.TripRevenue;
                        exisiting.TotalMiles += kdr.TotalMiles;
                        exisiting.NumPerformedTrip += kdr.NumPerformedTrip;
                        exisiting.NumUnPerformedTrip += kdr.NumUnPerformedTrip;
                        exisiting.TotalRevenue += kdr.TotalRevenue;
                    }
                }
                foreach (KPIRevenue kdpt in kpiDay.KPIDriverByPerformedTrip)
                {
                    KPIRevenue exisiting = KPIDriverByPerformedTrip.Where(x => x.Title == kdpt.Title).FirstOrDefault();
                    if (exisiting == null)
                    {
                        KPIDriverByPerformedTrip.Add(new KPIRevenue()
                        {
                            NumAdvanceCancel = kdpt.NumAdvanceCancel,
                            CapacitatedMiles = kdpt.CapacitatedMiles,
                            EmptyMiles = kdpt.EmptyMiles,
                            NumDriverCancel = kdpt.NumDriverCancel,
                            NumTrip = kdpt.NumTrip,
                            NumPerformedTrip = kdpt.NumPerformedTrip,
                            TripRevenue = kdpt.TripRevenue,
                            TotalMiles = kdpt.TotalMiles,
                            Title = kdpt.Title,
                            TotalRevenue = kdpt.TotalRevenue,
                            NumUnPerformedTrip = kdpt.NumUnPerformedTrip
                        });
                    }
                    else
                    {
                        exisiting.NumAdvanceCancel += kdpt.NumAdvanceCancel;
                        exisiting.CapacitatedMiles += kdpt.CapacitatedMiles;
                        exisiting.EmptyMiles += kdpt.EmptyMiles;
                        exisiting.NumDriverCancel += kdpt.NumDriverCancel;
                        exisiting.NumTrip += kdpt.NumTrip;
                        exisiting.NumPerformedTrip += kdpt.NumPerformedTrip;
                        exisiting.TripRevenue += kdpt.TripRevenue;
                        exisiting.TotalMiles += kdpt.TotalMiles;
                        exisiting.NumUnPerformedTrip += kdpt.NumUnPerformedTrip;
                        exisiting.TotalRevenue += kdpt.TotalRevenue;
                    }
                }
                // Run entries match by run name, so the same run name on different days merges
                // into one row.
                foreach (KPIRevenue kr in kpiDay.KPIRun)
                {
                    KPIRevenue exisiting = KPIRun.Where(x => x.Title == kr.Title).FirstOrDefault();
                    if (exisiting == null)
                    {
                        KPIRun.Add(new KPIRevenue()
                        {
                            NumAdvanceCancel = kr.NumAdvanceCancel,
                            CapacitatedMiles = kr.CapacitatedMiles,
                            EmptyMiles = kr.EmptyMiles,
                            NumDriverCancel = kr.NumDriverCancel,
                            NumTrip = kr.NumTrip,
                            NumPerformedTrip = kr.NumPerformedTrip,
                            TripRevenue = kr.TripRevenue,
                            TotalMiles = kr.TotalMiles,
                            Title = kr.Title,
                            NumUnPerformedTrip = kr.NumUnPerformedTrip,
                            TotalRevenue = kr.TotalRevenue,
                            RunRevenue = kr.RunRevenue,
                        });
                    }
                    else
                    {
                        exisiting.NumAdvanceCancel += kr.NumAdvanceCancel;
                        exisiting.CapacitatedMiles += kr.CapacitatedMiles;
                        exisiting.EmptyMiles += kr.EmptyMiles;
                        exisiting.NumDriverCancel += kr.NumDriverCancel;
                        exisiting.NumTrip += kr.NumTrip;
                        exisiting.NumPerformedTrip += kr.NumPerformedTrip;
                        exisiting.TripRevenue += kr.TripRevenue;
                        exisiting.TotalMiles += kr.TotalMiles;
                        exisiting.NumUnPerformedTrip += kr.NumUnPerformedTrip;
                        exisiting.TotalRevenue += kr.TotalRevenue;
                        // Missing run revenue counts as 0 in the sum.
                        exisiting.RunRevenue = (exisiting.RunRevenue ?? 0) + (kr.RunRevenue ?? 0);
                    }
                }
                // Vehicle entries merge by vehicle name across days; UpdateRevenue merges this
                // list by title again.
                foreach (KPIRevenue kpbv in kpiDay.KPIByVehicle)
                {
                    KPIRevenue exisiting = KPIByVehicle.Where(x => x.Title == kpbv.Title).FirstOrDefault();
                    if (exisiting == null)
                    {
                        KPIByVehicle.Add(new KPIRevenue()
                        {
                            NumAdvanceCancel = kpbv.NumAdvanceCancel,
                            CapacitatedMiles = kpbv.CapacitatedMiles,
                            EmptyMiles = kpbv.EmptyMiles,
                            NumDriverCancel = kpbv.NumDriverCancel,
                            NumTrip = kpbv.NumTrip,
                            NumPerformedTrip = kpbv.NumPerformedTrip,
                            TripRevenue = kpbv.TripRevenue,
                            TotalMiles = kpbv.TotalMiles,
                            Title = kpbv.Title,
                            NumUnPerformedTrip = kpbv.NumUnPerformedTrip,
                            TotalRevenue = kpbv.TotalRevenue,
                            RunRevenue = kpbv.RunRevenue,
                        });
                    }
                    else
                    {
                        exisiting.NumAdvanceCancel += kpbv.NumAdvanceCancel;
                        exisiting.CapacitatedMiles += kpbv.CapacitatedMiles;
                        exisiting.EmptyMiles += kpbv.EmptyMiles;
                        exisiting.NumDriverCancel += kpbv.NumDriverCancel;
                        exisiting.NumTrip += kpbv.NumTrip;
                        exisiting.NumPerformedTrip += kpbv.NumPerformedTrip;
                        exisiting.TripRevenue += kpbv.TripRevenue;
                        exisiting.TotalMiles += kpbv.TotalMiles;
                        exisiting.NumUnPerformedTrip += kpbv.NumUnPerformedTrip;
                        exisiting.TotalRevenue += kpbv.TotalRevenue;

                        exisiting.RunRevenue += kpbv.RunRevenue;
                    }
                }
            }

            // Rates are computed after merging, so they are ratios of the revenue and miles summed
            // across the selection.
            UpdateRevenue(KPIFundingSource.ToList());
            UpdateRevenue(KPISpaceType.ToList());
            UpdateRevenue(KPIVehicleGroup.ToList());
            UpdateRevenue(KPIDriverByRun.ToList());
            UpdateRevenue(KPIDriverByPerformedTrip.ToList());
            UpdateRevenue(KPIRun.ToList());
            // The vehicle pass also replaces KPIByVehicle with the output of MergeByVehicleData.
            UpdateRevenue(KPIByVehicle.ToList(), true);
        }

        /// <summary>
        /// Computes total revenue and rates on each entry in place. For example, trip revenue 80,
        /// run revenue 40 and 16 capacitated miles give a total of 120 and 7.5 per capacitated
        /// mile. Per-hour rates are set only when the hours are not null, and are 0 when the hours
        /// are 0.
        /// </summary>
        private void UpdateRevenue(List<KPIRevenue> kpiList, bool byVehicle = false)
        {
            foreach (KPIRevenue kpi in kpiList)
            {
                kpi.TotalRevenue = kpi.TripRevenue + (kpi.RunRevenue ?? 0);
                kpi.RevenuePerTotalMile = kpi.TotalMiles > 0 ? Convert.ToDecimal(Convert.ToDouble(kpi.TotalRevenue) / kpi.TotalMiles) : 0;
                kpi.RevenuePerCapacitatedMile = kpi.CapacitatedMiles > 0 ? Convert.ToDecimal(Convert.ToDouble(kpi.TotalRevenue) / kpi.CapacitatedMiles) : 0;
                if (kpi.TotalHours != null)
                {
                    kpi.RevenuePerHour = (kpi.TotalHours != 0) ? kpi.TotalRevenue / (decimal)kpi.TotalHours : 0;
                }
                if (kpi.TotalLoadedHours != null)
                {
                    kpi.RevenuePerLoadedHour = (kpi.TotalLoadedHours != 0) ? kpi.TotalRevenue / (decimal)kpi.TotalLoadedHours : 0;
                }
            }
            // Replaces the class-level KPIByVehicle, not the list passed in.
            if (byVehicle)
            {
                KPIByVehicle = MergeByVehicleData(kpiList).ToObservableCollection();
            }
        }

        /// <summary>
        /// Takes data by vehicle and combines it - able to use the regular KPI reports with this
        /// </summary>
        /// <param name="kpiByVehicle">The by vehicle data to turn into regular revenue KPI</param>
        /// <returns>A list of revenue KPI data</returns>
        public static List<KPIRevenue> MergeByVehicleData(List<KPIRevenue> kpiByVehicle)
        {
            // Groups entries by title and sums the fields of each group. The per-mile rates are
            // added together as stored in each entry.
            List<KPIRevenue> revenueList = new List<KPIRevenue>();

            foreach (string vehicle in kpiByVehicle.Select(v => v.Title).Distinct().ToList())
            {
                KPIRevenue kpiRev = new KPIRevenue();
                int NumTrip = 0, NumPerformedTrip = 0, NumUnPerformedTrip = 0,
                    NumAdvanceCancel = 0, NumDriverCancel = 0;
                decimal TripRev = 0.0m, TotalRev = 0.0m, RunRev = 0.0m, RevPerMile = 0.0m, RevPerCapMile = 0.0m;
                double TotalMiles = 0.0, CapMiles = 0.0, EmptyMiles = 0.0;
                foreach (KPIRevenue kpi in kpiByVehicle.Where(r => r.Title == vehicle).ToList())
                {
                    NumTrip += kpi.NumTrip;
                    NumPerformedTrip += kpi.NumPerformedTrip;
                    NumUnPerformedTrip += kpi.NumUnPerformedTrip;
                    NumAdvanceCancel += kpi.NumAdvanceCancel;
                    NumDriverCancel += kpi.NumDriverCancel;
                    TripRev += kpi.TripRevenue;
                    TotalRev += kpi.TotalRevenue;
                    // Null run revenues are skipped, and a zero sum leaves RunRevenue unset on the
                    // result.
                    if (kpi.RunRevenue != null)
                    {
                        RunRev += (decimal)kpi.RunRevenue;
                    }
                    RevPerMile += kpi.RevenuePerTotalMile;
                    RevPerCapMile += kpi.RevenuePerCapacitatedMile;
                    TotalMiles += kpi.TotalMiles;
                    CapMiles += kpi.CapacitatedMiles;
                    EmptyMiles += kpi.EmptyMiles;
                }

                // Hours, loaded hours, per-hour rates and unscheduled counts are not carried to
                // the merged entry.
                kpiRev.NumTrip = NumTrip;
                kpiRev.NumPerformedTrip = NumPerformedTrip;
                kpiRev.NumUnPerformedTrip = NumUnPerformedTrip;
                kpiRev.NumAdvanceCancel = NumAdvanceCancel;
                kpiRev.NumDriverCancel = NumDriverCancel;
                kpiRev.TripRevenue = TripRev;
                kpiRev.TotalRevenue = TotalRev;
                if (RunRev != 0.0m)
                {
                    kpiRev.RunRevenue = RunRev;
                }
                kpiRev.RevenuePerTotalMile = RevPerMile;
                kpiRev.RevenuePerCapacitatedMile = RevPerCapMile;
                kpiRev.Title = vehicle;
                kpiRev.TotalMiles = TotalMiles;
                kpiRev.CapacitatedMiles = CapMiles;
                kpiRev.EmptyMiles = EmptyMiles;

                revenueList.Add(kpiRev);
            }

            return revenueList;
        }

        /// <summary>
        /// Writes the day rows as CSV to a file the user chooses; nothing happens when the list is
        /// null or the dialog is cancelled.
        /// </summary>
        internal void ExcelExport(ObservableCollection<KPIByDay> kpiByDayList)
        {
            if (kpiByDayList == null)
            {
                return;
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.FilterIndex = 1;

            bool? dlgResult = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true goes on.
            if (dlgResult == true)
            {
                // The whole text is built before the file is opened.
                String exportString = CreateExcelExportString(kpiByDayList);
                bool saved = false;
                // Any open or write failure is shown to the user, and the success message is
                // skipped.
                try
                {
                    using (Stream stream = dlg.OpenFile())
                    {
                        using (StreamWriter swriter = new StreamWriter(stream))
                        {
                            swriter.Write(exportString);
                            // Closing the writer flushes it and closes the underlying stream, so
                            // the later stream close does nothing further.
                            swriter.Close();
                        }
                        stream.Close();
                        saved = true;
                    }

                }
                catch (Exception except)
                {
                    MessageBox.Show(except.Message);
                }
                if (saved)
                {
                    MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// The header line comes first, then one row per day from ToExcelRow, in collection order.
        /// </summary>
        private String CreateExcelExportString(ObservableCollection<KPIByDay> kpiByDayList)
        {
            String exportString = GetExcelHeaderKPIByDay();
            foreach (KPIByDay kpi in kpiByDayList)
            {
                exportString += kpi.ToExcelRow();
            }

            return exportString;
        }

        /// <summary>
        /// Each header is formatted with SchTrip.FormatCSVField, and the headers are joined with
        /// commas and ended with CRLF. The 20 columns must stay in the order each day row writes
        /// its fields.
        /// </summary>
        private string GetExcelHeaderKPIByDay()
        {
            List<String> csvHeaders = new List<string>();
            csvHeaders.Add(SchTrip.FormatCSVField("Date"));
            csvHeaders.Add(SchTrip.FormatCSVField("Trips"));
            csvHeaders.Add(SchTrip.FormatCSVField("Performed"));
            csvHeaders.Add(SchTrip.FormatCSVField("Unperformed"));
            csvHeaders.Add(SchTrip.FormatCSVField("Advance Cancels"));
            csvHeaders.Add(SchTrip.FormatCSVField("Driver Cancels"));
            csvHeaders.Add(SchTrip.FormatCSVField("Unscheduled"));
            csvHeaders.Add(SchTrip.FormatCSVField("Trip Revenue"));
            csvHeaders.Add(SchTrip.FormatCSVField("Run Revenue"));
            csvHeaders.Add(SchTrip.FormatCSVField("Total Revenue"));
            csvHeaders.Add(SchTrip.FormatCSVField("Revenue Per Mile"));
            csvHeaders.Add(SchTrip.FormatCSVField("Revenue Per Capacitated Mile"));
            csvHeaders.Add(SchTrip.FormatCSVField("Total Miles"));
            csvHeaders.Add(SchTrip.FormatCSVField("Capacitated Miles"));
            csvHeaders.Add(SchTrip.FormatCSVField("Empty Miles"));
            csvHeaders.Add(SchTrip.FormatCSVField("Funding Sources"));
            csvHeaders.Add(SchTrip.FormatCSVField("Space Types"));
            csvHeaders.Add(SchTrip.FormatCSVField("Vehicle Groups"));
            csvHeaders.Add(SchTrip.FormatCSVField("Drivers By Run"));
            csvHeaders.Add(SchTrip.FormatCSVField("Drivers By Performed Trips"));

            StringBuilder fileContents = new StringBuilder();
            fileContents.Append(String.Join(",", csvHeaders.ToArray())).Append("\r\n");
            return fileContents.ToString();
        }

        /// <summary>
        /// Header for category rows, with 19 columns: Title replaces Date, the five category-list
        /// columns are dropped, and total and loaded hours with their rates are added.
        /// </summary>
        private string GetExcelHeaderKPIRevenue()
        {
            List<String> csvHeaders = new List<string>();
            csvHeaders.Add(SchTrip.FormatCSVField("Title"));
            csvHeaders.Add(SchTrip.FormatCSVField("Trips"));
            csvHeaders.Add(SchTrip.FormatCSVField("Performed"));
            csvHeaders.Add(SchTrip.FormatCSVField("Unperformed"));
            csvHeaders.Add(SchTrip.FormatCSVField("Advance Cancels"));
            csvHeaders.Add(SchTrip.FormatCSVField("Driver Cancels"));
            csvHeaders.Add(SchTrip.FormatCSVField("Unscheduled"));
            csvHeaders.Add(SchTrip.FormatCSVField("Trip Revenue"));
            csvHeaders.Add(SchTrip.FormatCSVField("Run Revenue"));
            csvHeaders.Add(SchTrip.FormatCSVField("Total Revenue"));
            csvHeaders.Add(SchTrip.FormatCSVField("Revenue Per Mile"));
            csvHeaders.Add(SchTrip.FormatCSVField("Revenue Per Capacitated Mile"));
            csvHeaders.Add(SchTrip.FormatCSVField("Total Miles"));
            csvHeaders.Add(SchTrip.FormatCSVField("Capacitated Miles"));
            csvHeaders.Add(SchTrip.FormatCSVField("Empty Miles"));
            csvHeaders.Add(SchTrip.FormatCSVField("Total Hours"));
            csvHeaders.Add(SchTrip.FormatCSVField("Revenue Per Hour"));
            csvHeaders.Add(SchTrip.FormatCSVField("Total Capacitated Hours"));
            csvHeaders.Add(SchTrip.FormatCSVField("Revenue Per Capacitated Hour"));

            StringBuilder fileContents = new StringBuilder();
            fileContents.Append(String.Join(",", csvHeaders.ToArray())).Append("\r\n");
            return fileContents.ToString();
        }

        /// <summary>
        /// Same flow as the day export, for a list of category entries.
        /// </summary>
        internal void ExcelExport(ObservableCollection<KPIRevenue> kpiRevList)
        {
            if (kpiRevList == null)
            {
                return;
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.FilterIndex = 1;

            bool? dlgResult = dlg.ShowDialog();
            if (dlgResult == true)
            {
                String exportString = CreateExcelExportString(kpiRevList);
                bool saved = false;
                try
                {
                    using (Stream stream = dlg.OpenFile())
                    {
                        using (StreamWriter swriter = new StreamWriter(stream))
                        {
                            swriter.Write(exportString);
                            swriter.Close();
                        }
                        stream.Close();
                        saved = true;
                    }

                }
                catch (Exception except)
                {
                    MessageBox.Show(except.Message);
                }
                if (saved)
                {
                    MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// The header comes first, then one row per entry from ToExcelRow.
        /// </summary>
        private String CreateExcelExportString(ObservableCollection<KPIRevenue> kpiRevList)
        {
            String exportString = GetExcelHeaderKPIRevenue();
            foreach (KPIRevenue kpi in kpiRevList)
            {
                exportString += kpi.ToExcelRow();
            }

            return exportString;
        }

        /// <summary>
        /// Looks up a loaded day by the short date string stored in BatchStatus, so the current
        /// culture must match the one used at load; returns null when there is no match.
        /// </summary>
        internal NSchDay GetSchDay(DateTime dateTime)
        {
            return _schDayList.Where(x => x.BatchStatus == dateTime.ToShortDateString()).FirstOrDefault();
        }

        /// <summary>
        /// Adds one day outside the GenerateReport chain and makes it current. It clears the routed
        /// and GPS caches and replaces the estimated cache with this day's runs only.
        /// </summary>
        internal void AddSchDay(NSchDay nSchDay)
        {
            if (_schDayList == null)
            {
                _schDayList = new List<NSchDay>();
            }

            _schDayList.Add(nSchDay);
            _routedDistances = null;
            _gpsDistances = null;


            _estDistances = new List<RunDistance>();
            DistanceConverter conv = new DistanceConverter();
            foreach (var run in nSchDay.NRunList)
            {
                RunDistance rd = new RunDistance() { Distances = new List<double>(), RunId = run.RunId };
                for (int i = 0; i < run.Events.Count; i++)
                {
                    // Rounded to 5 places before conversion, and the converted value is written
                    // back onto the event.
                    run.Events[i].Distance = Convert.ToDouble(conv.ConvertDistance(Decimal.Round(Convert.ToDecimal(run.Events[i].Distance), 5)));
                    rd.Distances.Add(run.Events[i].Distance);
                }
                _estDistances.Add(rd);
            }

            CurSchDay = nSchDay;
        }

        /// <summary>
        /// Clears only the day list; the distance caches and name lookups are kept.
        /// </summary>
        internal void ClearSchDays()
        {
            if (_schDayList != null)
            {
                _schDayList.Clear();
            }
        }

        /// <summary>
        /// One step of the routed fetch: it moves the cursor past finished days, ends when all days
        /// are done, and otherwise sends the current run's events to the distance tool. The tool's
        /// completion handler advances the cursor and calls back here, so runs are fetched one
        /// after another.
        /// </summary>
        private void UpdateNextRunDistanceRouted()
        {
            // A loop rather than an if, so days with no runs are skipped. At least one day must be
            // loaded, since the index is read before the end check.
            while (_updateDistRunIndex >= _schDayList[_updateDistSchDayIndex].NRunList.Count)
            {
                _updateDistSchDayIndex++;
                // Past the last day, the KPIs are rebuilt from the new distances and the end event
                // fires; the routed cache is then complete.
                if (_updateDistSchDayIndex == _schDayList.Count)
                {
                    GenKPI();
                    if (OnUpdateDistanceEnd != null)
                    {
                        OnUpdateDistanceEnd(this);
                    }
                    return;
                }
                _updateDistRunIndex = 0;
            }

            // With two days loaded, the third of twelve runs reads "Updating routed distances for
            // <date> 3 of 12".
            if (_schDayList != null && _schDayList.Count > 1)
            {
                UpdateDistanceStatusString = "Updating routed distances for " + _schDayList[_updateDistSchDayIndex].BatchStatus + " " + (_updateDistRunIndex + 1) + " of " + _schDayList[_updateDistSchDayIndex].NRunList.Count();
            }
            else
            {
                UpdateDistanceStatusString = "Updating routed distances " + (_updateDistRunIndex + 1) + " of " + _schDayList[_updateDistSchDayIndex].NRunList.Count();
            }

            // A new tool per run, built with the application's map key; its completion handler
            // continues the chain.
            TripDistUpdateTool distUpdatedTool = new TripDistUpdateTool(((App)Application.Current).BingMapKey);
            distUpdatedTool.OnDistanceUpdateComplete += new TripDistUpdateTool.DistanceUpdateComplete(distUpdatedTool_OnDistanceUpdateComplete);
            // Break and canceled events are not sent; the tool receives the remaining events of
            // the run in order.
            List<NSchEventExt> eventList = _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].Events.Where(x => x.SpaceType != "[BRK]" && x.SpaceType != "BRK" && !x.IsCanceled).ToList();
            distUpdatedTool.UpdateEventDistances(eventList);
        }

        /// <summary>
        /// Finishes one run. Its EstimatedDistanceInMiles becomes the sum of its event distances,
        /// read before conversion; then each distance is converted, written back and saved to the
        /// routed cache in event order.
        /// </summary>
        void distUpdatedTool_OnDistanceUpdateComplete(object sender)
        {
            _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].EstimatedDistanceInMiles = _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].Events.Select(x => x.Distance).Sum();
            DistanceConverter conv = new DistanceConverter();

            if (_routedDistances == null)
            {
                _routedDistances = new List<RunDistance>();
            }
            RunDistance rd = new RunDistance() { Distances = new List<double>(), RunId = _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].RunId };
            for (int i = 0; i < _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].Events.Count; i++)
            {
                _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].Events[i].Distance = Convert.ToDouble(conv.ConvertDistance(_schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].Events[i].Distance));
                rd.Distances.Add(_schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].Events[i].Distance);
            }
            _routedDistances.Add(rd);


            // Advancing the cursor and recursing moves the chain to the next run; the recursion
            // ends at the end check.
            _updateDistRunIndex++;
            UpdateNextRunDistanceRouted();
        }

        /// <summary>
        /// Applies one distance set to all loaded runs and rebuilds the KPIs. The estimated set and
        /// any cached set apply at once. An uncached routed or GPS set starts the run-by-run fetch
        /// and returns, and OnUpdateDistanceEnd fires when that fetch finishes.
        /// </summary>
        public void UpdateDistances(DistanceUpdateMethod method)
        {
            if (OnUpdateDistanceStart != null)
            {
                OnUpdateDistanceStart(this);
            }

            List<RunDistance> distances = null;
            switch (method)
            {
                // Estimated always applies directly from the cache built at load or by AddSchDay.
                case DistanceUpdateMethod.Estimated:
                    distances = _estDistances;
                    break;
                case DistanceUpdateMethod.GPS:
                    if (_gpsDistances != null)
                    {
                        distances = _gpsDistances;
                    }
                    else
                    {
                        // The cursor is reset so the fetch starts at the first run of the first
                        // day.
                        _updateDistSchDayIndex = _updateDistRunIndex = 0;
                        UpdateNextRunDistanceGPS();
                    }
                    break;
                case DistanceUpdateMethod.Routed:
                    if (_routedDistances != null)
                    {
                        distances = _routedDistances;
                    }
                    else
                    {
                        _updateDistSchDayIndex = _updateDistRunIndex = 0;
                        UpdateNextRunDistanceRouted();
                    }
                    break;
            }

            // distances stays null when a fetch was started, so this block runs only for a set
            // already in hand.
            if (distances != null)
            {
                foreach (var day in _schDayList)
                {
                    foreach (var run in day.NRunList)
                    {
                        // Single needs exactly one cached entry per run id. Distances are copied
                        // by index, so the cached list needs an entry for each event, in the order
                        // used when caching.
                        RunDistance rd = distances.Where(x => x.RunId == run.RunId).Single();
                        for (int i = 0; i < run.Events.Count; i++)
                        {
                            run.Events[i].Distance = rd.Distances[i];
                        }
                    }
                }
                GenKPI();
                if (OnUpdateDistanceEnd != null)
                {
                    OnUpdateDistanceEnd(this);
                }
            }
        }

        /// <summary>
        /// GPS counterpart of the routed step; the run's vehicle id is sent along with its events.
        /// </summary>
        private void UpdateNextRunDistanceGPS()
        {
            while (_updateDistRunIndex >= _schDayList[_updateDistSchDayIndex].NRunList.Count)
            {
                _updateDistSchDayIndex++;
                if (_updateDistSchDayIndex == _schDayList.Count)
                {
                    GenKPI();
                    if (OnUpdateDistanceEnd != null)
                    {
                        OnUpdateDistanceEnd(this);
                    }
                    return;
                }
                _updateDistRunIndex = 0;
            }

            if (_schDayList != null && _schDayList.Count > 1)
            {
                UpdateDistanceStatusString = "Updating GPS distances for " + _schDayList[_updateDistSchDayIndex].BatchStatus + " " + (_updateDistRunIndex + 1) + " of " + _schDayList[_updateDistSchDayIndex].NRunList.Count();
            }
            else
            {
                UpdateDistanceStatusString = "Updating GPS distances " + (_updateDistRunIndex + 1) + " of " + _schDayList[_updateDistSchDayIndex].NRunList.Count();
            }


            TripDistUpdateTool distUpdatedTool = new TripDistUpdateTool(((App)Application.Current).BingMapKey);
            distUpdatedTool.OnDistanceUpdateComplete += new TripDistUpdateTool.DistanceUpdateComplete(distUpdatedToolGPS_OnDistanceUpdateComplete);
            List<NSchEventExt> eventList = _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].Events.Where(x => x.SpaceType != "[BRK]" && x.SpaceType != "BRK" && !x.IsCanceled).ToList();
            distUpdatedTool.UpdateEventDistancesGPS(_schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].VehicleId, eventList);
        }

        /// <summary>
        /// Works like the routed completion, except that each distance is rounded to 4 places
        /// before conversion.
        /// </summary>
        void distUpdatedToolGPS_OnDistanceUpdateComplete(object sender)
        {
            DistanceConverter conv = new DistanceConverter();

            _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].EstimatedDistanceInMiles = _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].Events.Select(x => x.Distance).Sum();

            if (_gpsDistances == null)
            {
                _gpsDistances = new List<RunDistance>();
            }
            RunDistance rd = new RunDistance() { Distances = new List<double>(), RunId = _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].RunId };
            for (int i = 0; i < _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].Events.Count; i++)
            {
                NSchEventExt evt = _schDayList[_updateDistSchDayIndex].NRunList[_updateDistRunIndex].Events[i];
                evt.Distance = Convert.ToDouble(conv.ConvertDistance(Decimal.Round(Convert.ToDecimal(evt.Distance), 4)));
                rd.Distances.Add(evt.Distance);
            }
            _gpsDistances.Add(rd);


            _updateDistRunIndex++;
            UpdateNextRunDistanceGPS();
        }

        /// <summary>
        /// Total number of runs over all loaded days, returned as a double.
        /// </summary>
        internal double GetTotalRuns()
        {
            return _schDayList.Sum(x => x.NRunList.Count);
        }

        /// <summary>
        /// The day last added through AddSchDay; GenerateReport does not set it.
        /// </summary>
        public NSchDay CurSchDay
        {
            get
            {
                return _CurSchDay;
            }
            set
            {
                this._CurSchDay = value;
            }
        }

        /// <summary>
        /// Text naming the date being fetched; it is set before OnLoadStatusdChanged fires.
        /// </summary>
        public string LoadStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Per-run event distances, where Distances[i] belongs to Events[i] of the run with RunId.
        /// </summary>
        class RunDistance
        {
            public int RunId { get; set; }
            public List<double> Distances { get; set; }
        }
    }
}
