/*
 * Builds per-driver trip, mileage and hour statistics from a list of trips and runs, then shows
 * them in a grid or writes them as CSV text. StartProcess fetches the schedule for each distinct
 * trip service date in turn, one asynchronous request at a time, and copies the returned run
 * events onto the matching runs in the local run list. After the last date, or at once if there
 * are no dates, Process groups trips by driver into DriverStat rows, stores them in Values and
 * raises OnDoneProcessing. BindDataGrid and the CreateExcelExport overloads read those results,
 * and the grid and CSV space-type columns follow the order of the application's SpaceTypes list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Tools
{
    /// <summary>
    /// Holds its state across asynchronous callbacks, so one instance drives one processing pass
    /// from StartProcess to OnDoneProcessing; Values stays null until that pass reaches Process.
    /// </summary>
    public class DriverStatTool
    {
        /// <summary>
        /// This choice is only stored and handed unchanged to each DriverRunStatDetail; the tool
        /// itself never branches on it.
        /// </summary>
        public enum PullOutToFirstPickupUse
        {
            UseDepotTime, UseActuals
        }

        /// <summary>
        /// Both events pass this tool as the sender, so handlers read CurrentProcessDate or Values
        /// from it.
        /// </summary>
        public delegate void ProcessingDate(object sender);
        public delegate void DoneProcessing(object sender);

        public event ProcessingDate OnProcessingDate;
        public event DoneProcessing OnDoneProcessing;
        /// <summary>
        /// Set just before each date's schedule request, so an OnProcessingDate handler sees the
        /// date now being fetched; after the pass it still holds the last date fetched.
        /// </summary>
        public DateTime CurrentProcessDate { get; set; }
        List<SchTrip> _tripList;
        List<NRun> _runList;
        bool _calcByRun;
        TimeSpan _pickupTimeBuffer;
        TimeSpan _dropoffTimeBuffer;
        /// <summary>
        /// Work queue of dates not yet fetched: index 0 is the date in flight, and the completion
        /// handler removes it before starting the next request.
        /// </summary>
        List<DateTime> _distinctServiceDates;
        PullOutToFirstPickupUse _PullOutToFirstPickupUse;

        //RUN SHEET VIEW
        public List<DriverStat> Values { get; set; }

        /// <summary>
        /// The run collection is copied into a new list, so later adds or removes on the caller's
        /// collection do not change which runs are counted; the NRun objects in it are still the
        /// caller's, and their Events are overwritten during processing.
        /// </summary>
        public DriverStatTool(List<SchTrip> tripList, System.Collections.ObjectModel.ObservableCollection<NRun> runList, bool calcByRun, TimeSpan pickupTimeBuffer, TimeSpan dropOffTimeBuffer, PullOutToFirstPickupUse poTopu)
        {
            _PullOutToFirstPickupUse = poTopu;
            _tripList = tripList;
            _runList = runList.ToList();
            _calcByRun = calcByRun;
            _pickupTimeBuffer = pickupTimeBuffer;
            _dropoffTimeBuffer = dropOffTimeBuffer;
            // One entry per distinct ServiceDate value, compared as full DateTime values, so two
            // trips on the same day with different time parts would cause two requests for the
            // same short date string.
            _distinctServiceDates = _tripList.Select(x => x.ServiceDate).Distinct().ToList();
        }

        /// <summary>
        /// When the trip list is empty there are no dates to fetch, so Process runs synchronously
        /// and OnDoneProcessing fires before this call returns.
        /// </summary>
        public void StartProcess()
        {
            GetNextSchDate();
        }

        /// <summary>
        /// Starts the request for the first queued date, or moves on to Process once the queue is
        /// empty; it is re-entered from the completion handler, so requests run strictly one after
        /// another.
        /// </summary>
        void GetNextSchDate()
        {
            if (_distinctServiceDates.Count > 0)
            {
                CurrentProcessDate = _distinctServiceDates[0];
                if (OnProcessingDate != null)
                    OnProcessingDate(this);
                App app = App.Current;
                var getSchDayProxy = app.GetSVServiceClient();
                getSchDayProxy.GetSchDayCompleted += getSchDayProxy_GetSchDayCompleted;
                // The date is sent as a short date string formatted with the current culture,
                // together with the app token and the user's client id.
                getSchDayProxy.GetSchDayAsync(
                   app.WCFToken,
                   app.User.SVClientId,
                   _distinctServiceDates[0].Date.ToShortDateString(),
                   Guid.Empty,
                   true);
            }
            else
            {
                Process();
            }
        }

        /// <summary>
        /// Runs when a date's schedule request ends, whether it succeeded, failed or was cancelled,
        /// so the pass always advances.
        /// </summary>
        void getSchDayProxy_GetSchDayCompleted(object sender, SVServiceReference.GetSchDayCompletedEventArgs e)
        {
            // The finished date leaves the queue first; if it stayed, the next GetNextSchDate call
            // would ask for the same date forever.
            _distinctServiceDates.RemoveAt(0);

            // On error or cancellation the runs for this date keep whatever Events they already
            // had, and statistics are still produced from them.
            if (e.Error == null && !e.Cancelled)
            foreach (NRun run in e.Result.NRunList)
            {
                // Returned runs are matched on RunId; a run the server sends that is not in the
                // local list is ignored, and a local run with no match keeps its old Events.
                var tbuRun = _runList.Where(x => x.RunId.Equals(run.RunId)).FirstOrDefault();
                if (tbuRun != null)
                    tbuRun.Events = run.Events;
            }

            if (_distinctServiceDates.Count > 0)
                GetNextSchDate();
            else
                Process();
        }

        /// <summary>
        /// Produces one DriverStat per non-zero run employee who ends up with at least one trip,
        /// replacing any earlier Values list.
        /// </summary>
        void Process()
        {
            // Drivers are taken only from run EmployeeId values, so a driver who appears on trips
            // but owns no run in the list never gets a row.
            var driverIdList = _runList.Select(x => x.EmployeeId).Distinct();

            this.Values = new List<DriverStat>();
            foreach (int driverId in driverIdList)
            {
                // An EmployeeId of 0 is skipped, so runs with that id are not reported under any
                // driver.
                if (driverId != 0)
                {
                    List<int> runsForDriver = null;
                    List<SchTrip> tripsForDriver = null;
                    int? statDriverId = null;
                    //trips
                    if (!_calcByRun)
                    {
                        // By trip, the driver's trips are those naming them as DriverEmployeeId,
                        // and the runs come from those trips' pickup events, so a run owned by
                        // another employee can be included here.
                        tripsForDriver = _tripList.Where(x => x.DriverEmployeeId.Equals(driverId)).ToList();
                        // Each run id appears once even when several trips were picked up on it.
                        runsForDriver = tripsForDriver.Select(x => x.PickupEvent.RunId).Distinct().ToList();
                        statDriverId = driverId;
                    }
                    else //Runs
                    {
                        // By run: every trip whose pickup falls on one of the driver's runs is
                        // counted, whoever the trip names as driver. statDriverId stays null here.
                        runsForDriver = _runList.Where(x => x.EmployeeId.Equals(driverId)).Select(x => x.RunId).Distinct().ToList();
                        tripsForDriver = _tripList.Where(x => runsForDriver.Contains(x.PickupEvent.RunId)).ToList();
                    }

                    // Drivers whose filter matched no trip are left out of Values entirely.
                    if (tripsForDriver.Count != 0)
                    {
                        DriverStat stat = CreateDriverStat(tripsForDriver, runsForDriver, statDriverId);
                        this.Values.Add(stat);
                    }
                }
            }

            // Raised only after Values is fully built, so a handler can bind or export right away.
            if (OnDoneProcessing != null)
                OnDoneProcessing(this);
        }

        /// <summary>
        /// Builds one driver's totals, a per-trip detail list and a per-run detail list; driverId
        /// is null in by-run mode and is passed on to each DriverRunStatDetail.
        /// </summary>
        DriverStat CreateDriverStat(List<SchTrip> tripsForDriver, List<int> runsForDriver, int? driverId)
        {
            DriverStat thisReturn = new DriverStat();

            thisReturn.TripStatDetail = new List<DriverTripStatDetail>();
            thisReturn.RunStatDetail = new List<DriverRunStatDetail>();

            // This counts every trip passed in, while the trip and run details below cover only
            // trips whose pickup run is found in the run list, so TotalTrips can exceed
            // TripStatDetail.Count.
            thisReturn.TotalTrips = tripsForDriver.Count;

            double totalBillableMiles = 0;

            // Keyed by VehicleId so a vehicle used on several runs is listed once, under the name
            // from the first run that used it.
            Dictionary<int, string> vehicles = new Dictionary<int, string>();

            // Runs are visited in run-list order, which sets the order of RunStatDetail and
            // TripStatDetail.
            foreach (NRun driverRun in _runList.Where(x => runsForDriver.Contains(x.RunId)).ToList())
            {
                // The first run with a non-empty driver name sets the summary; trip details
                // already added before that carry the empty value.
                if (String.IsNullOrEmpty(thisReturn.DriverNameSummary))
                    thisReturn.DriverNameSummary = driverRun.DriverNameSummary;

                //TRIP STATS
                var tripsForRun = tripsForDriver.Where(x => x.PickupEvent.RunId.Equals(driverRun.RunId));

                if (!vehicles.ContainsKey(driverRun.VehicleId))
                    vehicles.Add(driverRun.VehicleId, driverRun.VehicleName);

                double totalBillableMilesForRun = 0;

                foreach (var trip in tripsForRun)
                {
                    double dhBillableMilesForTrip = 0;
                    // Billable miles for a trip are the summed Qty of charges whose unit
                    // upper-cases to MILE, so charges of 3.5 "Mile" and 1.5 "MILE" plus a "TRIP"
                    // charge give 5.0.
                    foreach (var dhtripCharge in trip.TripCharges.Where(x => x.Unit.ToUpper().Equals("MILE")).ToList())
                    {
                        dhBillableMilesForTrip += dhtripCharge.Qty;
                    }

                    // IsNoShow is filled from the trip's IsDryRun flag, and the appointment time
                    // from the dropoff NoLaterThan value.
                    thisReturn.TripStatDetail.Add(new DriverTripStatDetail()
                    {
                        DriverNameSummary = thisReturn.DriverNameSummary,
                        BillableMiles = dhBillableMilesForTrip,
                        DropoffAddress = trip.DropoffEvent.EventLocation.AddressSummary,
                        PickupAddress = trip.PickupEvent.EventLocation.AddressSummary,
                        PassengerName = trip.TripCustomer.NameSummary,
                        ServiceDate = trip.ServiceDate,
                        SpaceType = trip.PickupEvent.SpaceType,
                        IsNoShow = trip.IsDryRun,
						ApptTime = trip.DropoffEvent.NoLaterThan,
                    });

                    totalBillableMilesForRun += dhBillableMilesForTrip;
                }

                totalBillableMiles += totalBillableMilesForRun;

                // Each run detail gets the run's own billable miles, with both time buffers and
                // the pull-out mode copied from the constructor.
                thisReturn.RunStatDetail.Add(new DriverRunStatDetail(driverRun, totalBillableMilesForRun, driverId, this._pickupTimeBuffer, this._dropoffTimeBuffer, this._PullOutToFirstPickupUse));
            }

            thisReturn.BillableMiles = totalBillableMiles;

            // Payable hours are the plain sum of the per-run values.
            thisReturn.PayableHours = thisReturn.RunStatDetail.Select(x => x.PayableHours).Sum();

            // Only runs that report odometer miles are summed; when none do, OdometerMiles and
            // PercentBillableMiles are left as the new DriverStat set them.
            if (thisReturn.RunStatDetail.Where(x => x.OdometerMiles.HasValue).Count() > 0)
            {
                thisReturn.OdometerMiles = thisReturn.RunStatDetail.Where(x => x.OdometerMiles.HasValue).Select(x => x.OdometerMiles.Value).Sum();
                // Percent is total billable over total odometer miles times 100, so 42 billable
                // over 60 odometer gives 70; a zero odometer sum skips the division.
                if (thisReturn.OdometerMiles > 0) thisReturn.PercentBillableMiles = (totalBillableMiles / thisReturn.OdometerMiles) * 100;
            }

            var noShowTrips = tripsForDriver.Where(x => x.IsDryRun).Count();
            thisReturn.NoShowTrips = noShowTrips;

            // Counts trips per space type by matching the pickup event's SpaceType to each entry
            // of the app's SpaceTypes list in order.
            for (int i = 0; i < (Application.Current as App).SpaceTypes.Count; i++)
            {
                int tripCount = tripsForDriver.Where(x => x.PickupEvent.SpaceType.Equals((Application.Current as App).SpaceTypes[i].SpaceType)).Count();
                // Position i in the SpaceTypes list lands in property Col{i}; only indexes 0 to 25
                // have a property, so counts for any later space type are dropped.
                switch (i)
                {
                    case (0):
                        thisReturn.Col0 = tripCount;
                        break;
                    case (1):
                        thisReturn.Col1 = tripCount;
                        break;
                    case (2):
                        thisReturn.Col2 = tripCount;
                        break;
                    case (3):
                        thisReturn.Col3 = tripCount;
                        break;
                    case (4):
                        thisReturn.Col4 = tripCount;
                        break;
                    case (5):
                        thisReturn.Col5 = tripCount;
                        break;
                    case (6):
                        thisReturn.Col6 = tripCount;
                        break;
                    case (7):
                        thisReturn.Col7 = tripCount;
                        break;
                    case (8):
                        thisReturn.Col8 = tripCount;
                        break;
                    case (9):
                        thisReturn.Col9 = tripCount;
                        break;
                    case (10):
                        thisReturn.Col10 = tripCount;
                        break;
                    case (11):
                        thisReturn.Col11 = tripCount;
                        break;
                    case (12):
                        thisReturn.Col12 = tripCount;
                        break;
                    case (13):
                        thisReturn.Col13 = tripCount;
                        break;
                    case (14):
                        thisReturn.Col14 = tripCount;
                        break;
                    case (15):
                        thisReturn.Col15 = tripCount;
                        break;
                    case (16):
                        thisReturn.Col16 = tripCount;
                        break;
                    case (17):
                        thisReturn.Col17 = tripCount;
                        break;
                    case (18):
                        thisReturn.Col18 = tripCount;
                        break;
                    case (19):
                        thisReturn.Col19 = tripCount;
                        break;
                    case (20):
                        thisReturn.Col20 = tripCount;
                        break;
                    case (21):
                        thisReturn.Col21 = tripCount;
                        break;
                    case (22):
                        thisReturn.Col22 = tripCount;
                        break;
                    case (23):
                        thisReturn.Col23 = tripCount;
                        break;
                    case (24):
                        thisReturn.Col24 = tripCount;
                        break;
                    case (25):
                        thisReturn.Col25 = tripCount;
                        break;
                }
            }

            // Vehicle names are joined with ", ", giving for example "Van 1, Van 2" for two
            // vehicles.
            thisReturn.VehicleNameSummary = String.Empty;

            foreach (string vehicleName in vehicles.Values)
            {
                // The separator is added only when the summary already has text, so an empty first
                // name makes the next name start without a leading comma.
                thisReturn.VehicleNameSummary += String.IsNullOrEmpty(thisReturn.VehicleNameSummary) ? String.Empty : ", ";
                thisReturn.VehicleNameSummary += vehicleName;
            }

            return thisReturn;
        }

        /// <summary>
        /// Expects the grid to have at least 35 columns, with columns 9 to 34 reserved for the 26
        /// space-type counts Col0 to Col25.
        /// </summary>
        public void BindDataGrid(DataGrid myDataGrid)
        {
            int i = (Application.Current as App).SpaceTypes.Count;
            // Column j shows the space type at index j - 9; with 4 space types, columns 9 to 12
            // get headers and 13 to 34 are collapsed.
            for (int j = 9; j < 35; j++) //zero index starts at 9
            {
                if (j - 9 < i)
                {
                    myDataGrid.Columns[j].Header = (Application.Current as App).SpaceTypes[j - 9].SpaceType;
                }
                else
                {
                    // Only unused columns are collapsed here; this loop never sets any column back
                    // to visible.
                    myDataGrid.Columns[j].Visibility = Visibility.Collapsed;
                }
            }
            // Call after OnDoneProcessing; before Process has run, Values is null.
            myDataGrid.ItemsSource = this.Values;
        }

        /// <summary>
        /// Returns CSV text with CRLF line endings: a header row, then one row per driver, each
        /// field passed through SchTrip.FormatCSVField.
        /// </summary>
        public static string CreateExcelExport(List<DriverStat> Values)
        {
            List<string> headers = new List<string>();
            headers.Add(SchTrip.FormatCSVField("Driver"));
            headers.Add(SchTrip.FormatCSVField("Vehicle"));
            headers.Add(SchTrip.FormatCSVField("Billable Miles"));
            headers.Add(SchTrip.FormatCSVField("Odometer Miles"));
            headers.Add(SchTrip.FormatCSVField("Percent Billable Miles"));
            headers.Add(SchTrip.FormatCSVField("Payable Hours"));
            headers.Add(SchTrip.FormatCSVField("Trips"));
            headers.Add(SchTrip.FormatCSVField("No Shows"));
            // Header space-type columns follow the SpaceTypes order, the same order
            // CreateDriverStat used to fill Col0 to Col25.
            for (int j = 0; j < (Application.Current as App).SpaceTypes.Count; j++)
            {
                headers.Add(SchTrip.FormatCSVField((Application.Current as App).SpaceTypes[j].SpaceType));
            }

            var sb = new StringBuilder();
            sb.Append(String.Join(",", headers.ToArray())).Append("\r\n");
            foreach (DriverStat stat in Values)
            {
                List<string> fields = new List<string>();
                fields.Add(SchTrip.FormatCSVField(stat.DriverNameSummary));
                fields.Add(SchTrip.FormatCSVField(stat.VehicleNameSummary));
                fields.Add(SchTrip.FormatCSVField(stat.BillableMiles.ToString("f1")));
                // A missing odometer or percent value becomes an empty field, so the row keeps the
                // same column count as the header.
                fields.Add(SchTrip.FormatCSVField(stat.OdometerMiles.HasValue ? stat.OdometerMiles.Value.ToString("f1") : String.Empty));
                fields.Add(SchTrip.FormatCSVField(stat.PercentBillableMiles.HasValue ? stat.PercentBillableMiles.Value.ToString("f1") : String.Empty));
                fields.Add(SchTrip.FormatCSVField(stat.PayableHours.ToString("f1")));
                fields.Add(SchTrip.FormatCSVField(stat.TotalTrips.ToString()));
                fields.Add(SchTrip.FormatCSVField(stat.NoShowTrips.ToString()));
                // One field per space type, even past index 25, where no case matches and the
                // field stays empty, so each row matches the header width.
                for (int j = 0; j < (Application.Current as App).SpaceTypes.Count; j++)
                {
                    string spaceTypeCount = String.Empty;
                    // Numbers use "f1" elsewhere in the row, but these counts are whole numbers
                    // written with plain ToString.
                    switch (j)
                    {
                        case (0):
                            spaceTypeCount = stat.Col0.HasValue ? stat.Col0.Value.ToString() : String.Empty;
                            break;
                        case (1):
                            spaceTypeCount = stat.Col1.HasValue ? stat.Col1.Value.ToString() : String.Empty;
                            break;
                        case (2):
                            spaceTypeCount = stat.Col2.HasValue ? stat.Col2.Value.ToString() : String.Empty;
                            break;
                        case (3):
                            spaceTypeCount = stat.Col3.HasValue ? stat.Col3.Value.ToString() : String.Empty;
                            break;
                        case (4):
                            spaceTypeCount = stat.Col4.HasValue ? stat.Col4.Value.ToString() : String.Empty;
                            break;
                        case (5):
                            spaceTypeCount = stat.Col5.HasValue ? stat.Col5.Value.ToString() : String.Empty;
                            break;
                        case (6):
                            spaceTypeCount = stat.Col6.HasValue ? stat.Col6.Value.ToString() : String.Empty;
                            break;
                        case (7):
                            spaceTypeCount = stat.Col7.HasValue ? stat.Col7.Value.ToString() : String.Empty;
                            break;
                        case (8):
                            spaceTypeCount = stat.Col8.HasValue ? stat.Col8.Value.ToString() : String.Empty;
                            break;
                        case (9):
                            spaceTypeCount = stat.Col9.HasValue ? stat.Col9.Value.ToString() : String.Empty;
                            break;
                        case (10):
                            spaceTypeCount = stat.Col10.HasValue ? stat.Col10.Value.ToString() : String.Empty;
                            break;
                        case (11):
                            spaceTypeCount = stat.Col11.HasValue ? stat.Col11.Value.ToString() : String.Empty;
                            break;
                        case (12):
                            spaceTypeCount = stat.Col12.HasValue ? stat.Col12.Value.ToString() : String.Empty;
                            break;
                        case (13):
                            spaceTypeCount = stat.Col13.HasValue ? stat.Col13.Value.ToString() : String.Empty;
                            break;
                        case (14):
                            spaceTypeCount = stat.Col14.HasValue ? stat.Col14.Value.ToString() : String.Empty;
                            break;
                        case (15):
                            spaceTypeCount = stat.Col15.HasValue ? stat.Col15.Value.ToString() : String.Empty;
                            break;
                        case (16):
                            spaceTypeCount = stat.Col16.HasValue ? stat.Col16.Value.ToString() : String.Empty;
                            break;
                        case (17):
                            spaceTypeCount = stat.Col17.HasValue ? stat.Col17.Value.ToString() : String.Empty;
                            break;
                        case (18):
                            spaceTypeCount = stat.Col18.HasValue ? stat.Col18.Value.ToString() : String.Empty;
                            break;
                        case (19):
                            spaceTypeCount = stat.Col19.HasValue ? stat.Col19.Value.ToString() : String.Empty;
                            break;
                        case (20):
                            spaceTypeCount = stat.Col20.HasValue ? stat.Col20.Value.ToString() : String.Empty;
                            break;
                        case (21):
                            spaceTypeCount = stat.Col21.HasValue ? stat.Col21.Value.ToString() : String.Empty;
                            break;
                        case (22):
                            spaceTypeCount = stat.Col22.HasValue ? stat.Col22.Value.ToString() : String.Empty;
                            break;
                        case (23):
                            spaceTypeCount = stat.Col23.HasValue ? stat.Col23.Value.ToString() : String.Empty;
                            break;
                        case (24):
                            spaceTypeCount = stat.Col24.HasValue ? stat.Col24.Value.ToString() : String.Empty;
                            break;
                        case (25):
                            spaceTypeCount = stat.Col25.HasValue ? stat.Col25.Value.ToString() : String.Empty;
                            break;

                    }
                    fields.Add(SchTrip.FormatCSVField(spaceTypeCount));
                }
                sb.Append(String.Join(",", fields.ToArray())).Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Exports trip details in the same CSV layout: a fixed nine-column header, then one row
        /// per trip.
        /// </summary>
        public static string CreateExcelExport(List<DriverTripStatDetail> Values)
        {
            List<string> headers = new List<string>();
            headers.Add(SchTrip.FormatCSVField("Driver"));
            headers.Add(SchTrip.FormatCSVField("Billable Miles"));
            headers.Add(SchTrip.FormatCSVField("No Show"));
            headers.Add(SchTrip.FormatCSVField("Space Type"));
            headers.Add(SchTrip.FormatCSVField("Date"));
            headers.Add(SchTrip.FormatCSVField("Passenger"));
            headers.Add(SchTrip.FormatCSVField("Pickup Address"));
            headers.Add(SchTrip.FormatCSVField("Dropoff Address"));
            headers.Add(SchTrip.FormatCSVField("Appointment Time"));

            var sb = new StringBuilder();
            sb.Append(String.Join(",", headers.ToArray())).Append("\r\n");
            foreach (DriverTripStatDetail stat in Values)
            {
                List<string> fields = new List<string>();
                fields.Add(SchTrip.FormatCSVField(stat.DriverNameSummary));
                fields.Add(SchTrip.FormatCSVField(stat.BillableMiles.ToString("f1")));
                // Boolean ToString writes True or False.
                fields.Add(SchTrip.FormatCSVField(stat.IsNoShow.ToString()));
                fields.Add(SchTrip.FormatCSVField(stat.SpaceType));
                fields.Add(SchTrip.FormatCSVField(stat.ServiceDate.ToShortDateString()));
                fields.Add(SchTrip.FormatCSVField(stat.PassengerName));
                fields.Add(SchTrip.FormatCSVField(stat.PickupAddress));
                fields.Add(SchTrip.FormatCSVField(stat.DropoffAddress));
                // The appointment time uses the app's TimeFormatString, and a null value becomes
                // an empty field.
                fields.Add(SchTrip.FormatCSVField(stat.ApptTime.HasValue ? stat.ApptTime.Value.ToString(App.Current.TimeFormatString) : String.Empty));

                sb.Append(String.Join(",", fields.ToArray())).Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Exports run details as fourteen CSV columns, one row per run.
        /// </summary>
        public static string CreateExcelExport(List<DriverRunStatDetail> Values)
        {
            List<string> headers = new List<string>();
            headers.Add(SchTrip.FormatCSVField("Date"));
            headers.Add(SchTrip.FormatCSVField("Driver"));
            headers.Add(SchTrip.FormatCSVField("Vehicle"));
            headers.Add(SchTrip.FormatCSVField("Run"));
            headers.Add(SchTrip.FormatCSVField("Billable Miles"));
            headers.Add(SchTrip.FormatCSVField("Odometer Miles"));
            headers.Add(SchTrip.FormatCSVField("Percent Billable Miles"));
            headers.Add(SchTrip.FormatCSVField("Payable Hours"));
            headers.Add(SchTrip.FormatCSVField("Pull Out Time"));
            headers.Add(SchTrip.FormatCSVField("Pull In Time"));
            headers.Add(SchTrip.FormatCSVField("Odometer Begin"));
            headers.Add(SchTrip.FormatCSVField("Odometer End"));
            headers.Add(SchTrip.FormatCSVField("First Pickup Time"));
            headers.Add(SchTrip.FormatCSVField("Time To First Pickup"));

            var sb = new StringBuilder();
            sb.Append(String.Join(",", headers.ToArray())).Append("\r\n");
            foreach (DriverRunStatDetail stat in Values)
            {
                List<string> fields = new List<string>();
                fields.Add(SchTrip.FormatCSVField(stat.ServiceDate.ToShortDateString()));
                fields.Add(SchTrip.FormatCSVField(stat.DriverNameSummary));
                fields.Add(SchTrip.FormatCSVField(stat.VehicleName));
                fields.Add(SchTrip.FormatCSVField(stat.RunName));
                fields.Add(SchTrip.FormatCSVField(stat.BillableMiles.ToString("f1")));
                fields.Add(SchTrip.FormatCSVField(stat.OdometerMiles.HasValue ? stat.OdometerMiles.Value.ToString("f1") : String.Empty));
                fields.Add(SchTrip.FormatCSVField(stat.PercentBillableMiles.HasValue ? stat.PercentBillableMiles.Value.ToString("f1") : String.Empty));
                fields.Add(SchTrip.FormatCSVField(stat.PayableHours.ToString("f1")));
                // Pull-out, pull-in and first pickup times use the "T" long time pattern of the
                // current culture, and null values become empty fields.
                fields.Add(SchTrip.FormatCSVField(stat.PullOutTime.HasValue ? stat.PullOutTime.Value.ToString("T") : String.Empty));
                fields.Add(SchTrip.FormatCSVField(stat.PullInTime.HasValue ? stat.PullInTime.Value.ToString("T") : String.Empty));
                fields.Add(SchTrip.FormatCSVField(stat.OdometerBegin.HasValue ? stat.OdometerBegin.Value.ToString() : String.Empty));
                fields.Add(SchTrip.FormatCSVField(stat.OdometerEnd.HasValue ? stat.OdometerEnd.Value.ToString() : String.Empty));
                fields.Add(SchTrip.FormatCSVField(stat.FirstPickupTime.HasValue ? stat.FirstPickupTime.Value.ToString("T") : String.Empty));
                // The "c" TimeSpan format is culture-invariant, so 25 minutes is written as
                // 00:25:00.
                fields.Add(SchTrip.FormatCSVField(stat.TimeFromPullOutToFirstPickup.HasValue ? stat.TimeFromPullOutToFirstPickup.Value.ToString("c") : String.Empty));

                sb.Append(String.Join(",", fields.ToArray())).Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Exports hour events as seven CSV columns, one row per event; all four times use the
        /// app's TimeFormatString and hours are rounded to one decimal.
        /// </summary>
        public static string CreateExcelExport(List<DriverRunHourEvent> Values)
        {
            List<string> headers = new List<string>();
            headers.Add(SchTrip.FormatCSVField("Pickup Event"));
            headers.Add(SchTrip.FormatCSVField("Dropoff Event"));
            headers.Add(SchTrip.FormatCSVField("Pickup Time"));
            headers.Add(SchTrip.FormatCSVField("Dropoff Time"));
            headers.Add(SchTrip.FormatCSVField("Start Time"));
            headers.Add(SchTrip.FormatCSVField("End Time"));
            headers.Add(SchTrip.FormatCSVField("Payable Hours"));

            var sb = new StringBuilder();
            sb.Append(String.Join(",", headers.ToArray())).Append("\r\n");
            foreach (DriverRunHourEvent stat in Values)
            {
                List<string> fields = new List<string>();
                fields.Add(SchTrip.FormatCSVField(stat.PickupEventName));
                fields.Add(SchTrip.FormatCSVField(stat.DropoffEventName));
                fields.Add(SchTrip.FormatCSVField(stat.ActualPickupTime.ToString(App.Current.TimeFormatString)));
                fields.Add(SchTrip.FormatCSVField(stat.ActualDropoffTime.ToString(App.Current.TimeFormatString)));
                fields.Add(SchTrip.FormatCSVField(stat.StartTime.ToString(App.Current.TimeFormatString)));
                fields.Add(SchTrip.FormatCSVField(stat.EndTime.ToString(App.Current.TimeFormatString)));
                fields.Add(SchTrip.FormatCSVField(stat.PayableHours.ToString("f1")));

                sb.Append(String.Join(",", fields.ToArray())).Append("\r\n");
            }
            return sb.ToString();
        }
    }
}
