/*
 * Holds one trip as the screens use it and raises property-change notices to the grids bound to
 * it. The constructors fill it from a run's pickup and dropoff events or from a service NSchTrip,
 * which is spread onto two new SchEvents that point back to this trip; the parameterless one
 * starts an empty new trip. CopyTo is the single copying path: the copy constructor, SaveTrip and
 * RestoreTrip all use it to take a snapshot and write it back. The three stored distances feed
 * BillingDistance through the static DistCalcMode, which every trip shares. The export methods
 * turn a trip into fully quoted CSV rows whose field order matches their header methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Model
{
    /// <summary>
    /// One trip (a pickup and its dropoff) as the screens show it: the rider, the two events, the run
    /// it is on, its charges and its distances. Built from a day's runs (App.BuildInternalData), from
    /// an NSchTrip the service returns, or new on the Home page; App.CreateNSchTripForUpdate turns it
    /// back into an NSchTrip for saving.
    /// </summary>
    public class SchTrip : INotifyPropertyChanged
    {
        /// <summary>
        /// The trip's will-call state, stored as the byte NSchTrip.WillCallStatus: 1 is a will-call
        /// trip whose rider calls when ready.
        /// </summary>
        public enum WillCallStatus : byte
        {
            IsNotWillCall = 0,
            IsWillCall = 1,
            WasWillCall = 2,
            GeoCodeIssue = 3
        }

        /// <summary>Which distance BillingDistance reports.</summary>
        public enum DistanceCalculationMode
        {
            /// <summary>
            /// DistanceFor maps each mode to one of the three stored distances.
            /// </summary>
            Estimated,
            Imported,
            Routed
        }

        /// <summary>
        /// Starts as Routed. Because it is static, setting it changes BillingDistance on every
        /// SchTrip, but no trip raises PropertyChanged, so bindings show the new mode only when
        /// they next read the value.
        /// </summary>
        private static DistanceCalculationMode _distCalcMode = DistanceCalculationMode.Routed;

        /// <summary>Shared by every trip: the charge screens switch it for all trips at once.</summary>
        public static DistanceCalculationMode DistCalcMode
        {
            get { return _distCalcMode; }
            set { _distCalcMode = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local, so a subscriber removed between the null check and the
        /// call cannot leave a null delegate to invoke.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Construction

        /// <summary>A new, unsaved trip with empty pickup and dropoff events.</summary>
        public SchTrip()
        {
            // Empty events and collections let callers and exports reach PickupEvent, DropoffEvent
            // and the charge lists without null checks on a new trip.
            PickupEvent = new SchEvent { EventType = RunEventEnum.RunEventType.Pickup, EventLocation = new NAddressLocation() };
            DropoffEvent = new SchEvent { EventType = RunEventEnum.RunEventType.Dropoff, EventLocation = new NAddressLocation() };
            SpaceCountList = new List<ISpaceTypeCount>();
            TripCharges = new ObservableCollection<TripCharge>();
            PayeeTripCharges = new ObservableCollection<TripCharge>();
            TripBillingHistory = new ObservableCollection<TripBillingHistory>();
            // These are defaults; the other constructors run this one first and then overwrite
            // them.
            ServiceDate = DateTime.Today;
            TheTripType = RunEventEnum.TripType.Appointment;
            FntWeight = "Normal";
        }

        /// <summary>A scheduled trip: its two events on a run of the day.</summary>
        public SchTrip(SchEvent pickup, SchEvent dropoff, SchRun run, Customer customer)
            : this()
        {
            // The given events are kept by reference, not copied, so changes made through
            // PickupEvent reach whoever else holds the same object.
            PickupEvent = pickup;
            DropoffEvent = dropoff;
            TripRun = run;
            TripCustomer = customer;
            TripGUID = pickup.TripGUID;
            // A pickup with no service date (DateTime.MinValue) takes the date the run starts;
            // with no run as well, the date stays at MinValue.
            ServiceDate = pickup.ServiceDate == DateTime.MinValue && run != null ? run.FromDateTime.Date : pickup.ServiceDate;
            RunName = run == null ? string.Empty : run.RunName;
            // Without a run, the pickup's own RunId is kept.
            RunId = run == null ? pickup.RunId : run.RunId;
            FundingSourceId = pickup.FundingSourceId;
            PayeeFundingSourceId = pickup.PayeeFundingSourceId;
            AuthorizationNumber = pickup.AuthNo;
            Other = pickup.Other;
            Other1 = pickup.Other1;
            OtherMulti = pickup.OtherMulti;
            IsCanceled = pickup.IsCanceled;
            DriverEmployeeId = pickup.DriverEmployeeId;
            // Without a space list on the pickup, the empty list from this() stays.
            if (pickup.SpaceCountList != null)
            {
                SpaceCountList = pickup.SpaceCountList.Cast<ISpaceTypeCount>().ToList();
            }
            // A dropoff with a no-later-than time marks an appointment trip; without one, the trip
            // is a return.
            TheTripType = dropoff.NoLaterThan.HasValue ? RunEventEnum.TripType.Appointment : RunEventEnum.TripType.Return;
            // Must come after SpaceCountList is set, because the passenger text and count are
            // built from that list.
            UpdateAdditionalPassengers();
        }

        /// <summary>A trip as the service returns it, with its rider.</summary>
        public SchTrip(NSchTrip trip, Customer customer)
            : this()
        {
            TripCustomer = customer;
            TripGUID = trip.TripGUID;
            ServiceDate = trip.ServiceDate;
            // Both events are built from the same trip-level values (space type, authorization,
            // other fields, cancel flag and charges), so pickup and dropoff start out agreeing on
            // them.
            PickupEvent = new SchEvent(trip.PickupEvent, trip.SpaceType, trip.AuthNo, trip.Other, trip.Other1, trip.OtherMulti, trip.IsCanceled, trip.TripCharge, trip.PayeeTripCharge);
            DropoffEvent = new SchEvent(trip.DropoffEvent, trip.SpaceType, trip.AuthNo, trip.Other, trip.Other1, trip.OtherMulti, trip.IsCanceled, trip.TripCharge, trip.PayeeTripCharge);
            // Both events take the trip's service date and point back to this trip through
            // EventTrip.
            PickupEvent.ServiceDate = DropoffEvent.ServiceDate = trip.ServiceDate;
            PickupEvent.EventTrip = DropoffEvent.EventTrip = this;
            // The service may send no pickup data; FromDate, ToDate and the recurring parent then
            // keep their defaults.
            if (trip.PickupEvent != null)
            {
                FromDate = trip.PickupEvent.FromDate;
                ToDate = trip.PickupEvent.ToDate;
                // Copying the recurring parent is what lets IsCalendarTrip recognise a trip made
                // from a calendar trip.
                PickupEvent.RecurringParentId = trip.PickupEvent.RecurringParentId;
            }
            if (trip.DropoffEvent != null)
            {
                DropoffEvent.RecurringParentId = trip.DropoffEvent.RecurringParentId;
            }
            // A null list from the service becomes empty; Cast<ISpaceTypeCount> needs every
            // element to implement that interface.
            SpaceCountList = trip.SpaceCountList == null ? new List<ISpaceTypeCount>() : trip.SpaceCountList.Cast<ISpaceTypeCount>().ToList();
            // The events get only the NSpaceTypeCount entries, because OfType drops any other
            // ISpaceTypeCount type, and both events share this one list instance.
            PickupEvent.SpaceCountList = DropoffEvent.SpaceCountList = SpaceCountList.OfType<NSpaceTypeCount>().ToList();
            FundingSourceId = trip.FundingSourceId;
            PayeeFundingSourceId = trip.PayeeFundingSourceId;
            PickupEvent.FundingSourceId = DropoffEvent.FundingSourceId = trip.FundingSourceId;
            PickupEvent.PayeeFundingSourceId = DropoffEvent.PayeeFundingSourceId = trip.PayeeFundingSourceId;
            TripCharge = trip.TripCharge;
            PayeeTripCharge = trip.PayeeTripCharge;
            AmountPaid = trip.AmountPaid;
            // Null collections from the service become empty, so the charge screens can bind to
            // them and add to them.
            TripCharges = trip.TripCharges ?? new ObservableCollection<TripCharge>();
            PayeeTripCharges = trip.PayeeTripCharges ?? new ObservableCollection<TripCharge>();
            AuthorizationNumber = trip.AuthNo;
            Caller = trip.Caller;
            Other = trip.Other;
            Other1 = trip.Other1;
            OtherMulti = trip.OtherMulti;
            NotificationStatus = trip.NotificationStatus;
            ServiceLevel = trip.ServiceLevel;
            DOWTemplate = trip.DOWTemplate;
            DriverEmployeeId = trip.DriverEmployeeId;
            RunId = trip.RunId;
            RunName = trip.RunName;
            EstimatedDistance = trip.EstimatedDistance;
            // ImportDistanceDouble is used when it has a value; otherwise ImportDistance is.
            ImportedDistance = trip.ImportDistanceDouble.HasValue ? trip.ImportDistanceDouble.Value : trip.ImportDistance;
            RoutedDistance = trip.Distance;
            IsCanceled = trip.IsCanceled;
            IsDryRun = trip.IsDryRun;
            // The byte is cast without a range check, so a value outside 0–3 becomes a
            // WillCallStatus with no name, and IsWillCall is false for it.
            WillCallStat = (WillCallStatus)trip.WillCallStatus;
            WillCallTime = trip.WillCallTime;
            PerformedByVehicleName = trip.PerformedByVehicleName;
            PerformedByVehicleVIN = trip.PerformedByVehicleVIN;
            // Creator and creation time are optional. CreByDateTime is text parsed in the current
            // culture; if it does not parse, CreDateTime stays at DateTime.MinValue.
            if (trip.CreByObject != null)
            {
                CreBy = trip.CreByObject.CreatedBy;
                DateTime created;
                if (DateTime.TryParse(trip.CreByObject.CreByDateTime, out created))
                {
                    CreDateTime = created;
                }
            }
            // Same rule as the run constructor, except that missing dropoff data also makes the
            // trip a return.
            TheTripType = trip.DropoffEvent != null && trip.DropoffEvent.NoLaterThan.HasValue ? RunEventEnum.TripType.Appointment : RunEventEnum.TripType.Return;
            UpdateAdditionalPassengers();
        }

        /// <summary>A copy of another trip with copies of its two events, for editing.</summary>
        public SchTrip(SchTrip trip)
            : this()
        {
            // CopyTo replaces the empty events made by this() with copies of the source trip's
            // events.
            trip.CopyTo(this);
        }

        #endregion

        #region The trip

        private SchEvent _pickupEvent;
        public SchEvent PickupEvent
        {
            get { return _pickupEvent; }
            set { _pickupEvent = value; OnPropertyChanged("PickupEvent"); }
        }

        private SchEvent _dropoffEvent;
        public SchEvent DropoffEvent
        {
            get { return _dropoffEvent; }
            set { _dropoffEvent = value; OnPropertyChanged("DropoffEvent"); }
        }

        private Customer _tripCustomer;
        public Customer TripCustomer
        {
            get { return _tripCustomer; }
            set { _tripCustomer = value; OnPropertyChanged("TripCustomer"); }
        }

        public Guid TripGUID { get; set; }

        public DateTime ServiceDate { get; set; }

        /// <summary>The run the trip is scheduled on; null while it is unscheduled.</summary>
        public SchRun TripRun { get; set; }

        public int RunId { get; set; }

        public string RunName { get; set; }

        public RunEventEnum.TripType TheTripType { get; set; }

        public int CustomerId
        {
            // Without a customer, the pickup's CustomerId is used, or 0 when it is null; this path
            // needs PickupEvent to be set.
            get { return TripCustomer == null ? PickupEvent.CustomerId.GetValueOrDefault() : TripCustomer.CustomerId; }
        }

        public string CustomerName
        {
            get { return TripCustomer == null ? string.Empty : TripCustomer.NameSummary; }
        }

        private string SpaceType
        {
            // The space type is read from the pickup event only.
            get { return PickupEvent == null ? null : PickupEvent.SpaceType; }
        }

        public List<ISpaceTypeCount> SpaceCountList { get; set; }

        private string _authorizationNumber = string.Empty;
        public string AuthorizationNumber
        {
            get { return _authorizationNumber; }
            // Setting null stores empty text, so the getter never returns null.
            set { _authorizationNumber = value ?? string.Empty; OnPropertyChanged("AuthorizationNumber"); }
        }

        public string Caller { get; set; }

        public string Other { get; set; }

        public string Other1 { get; set; }

        public string OtherMulti { get; set; }

        public string NotificationStatus { get; set; }

        public string ServiceLevel { get; set; }

        /// <summary>The weekdays a calendar (recurring) trip runs on.</summary>
        public string DOWTemplate { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>A trip made from a calendar (recurring) trip.</summary>
        public bool IsCalendarTrip
        {
            // A Guid.Empty parent means the trip stands alone.
            get { return PickupEvent != null && PickupEvent.RecurringParentId != Guid.Empty; }
        }

        private bool _isCanceled;
        public bool IsCanceled
        {
            get { return _isCanceled; }
            set { _isCanceled = value; OnPropertyChanged("IsCanceled"); }
        }

        private bool _isDryRun;
        public bool IsDryRun
        {
            get { return _isDryRun; }
            set { _isDryRun = value; OnPropertyChanged("IsDryRun"); }
        }

        public bool IsUnauthorized { get; set; }

        private WillCallStatus _willCallStat;
        public WillCallStatus WillCallStat
        {
            get { return _willCallStat; }
            // IsWillCall is derived from WillCallStat, so its change is announced in the same
            // setter.
            set { _willCallStat = value; OnPropertyChanged("WillCallStat"); OnPropertyChanged("IsWillCall"); }
        }

        public bool IsWillCall
        {
            get { return WillCallStat == WillCallStatus.IsWillCall; }
        }

        public DateTime? WillCallTime { get; set; }

        public int? DriverEmployeeId { get; set; }

        /// <summary>The trip's driver: the one given on the trip, else the employee of its run (0 for none).</summary>
        public int DriverId
        {
            get
            {
                // A DriverEmployeeId of 0 counts as unset. For example, 0 on the trip with a run
                // whose EmployeeId is 12 gives 12; with no run it gives 0.
                if (DriverEmployeeId.HasValue && DriverEmployeeId.Value != 0)
                {
                    return DriverEmployeeId.Value;
                }
                return TripRun == null ? 0 : TripRun.EmployeeId;
            }
        }

        public string DriverNameSummary { get; set; }

        public string DriverFirstName { get; set; }

        public string DriverLastName { get; set; }

        public string DriverDLNumber { get; set; }

        public string DriverUMPI { get; set; }

        public string PerformedByVehicleName { get; set; }

        public string PerformedByVehicleVIN { get; set; }

        public string CreBy { get; set; }

        public DateTime CreDateTime { get; set; }

        #endregion

        #region Funding and charges

        private int _fundingSourceId;
        public int FundingSourceId
        {
            get { return _fundingSourceId; }
            // FundingSource is looked up from this id, so its change is announced as well.
            set { _fundingSourceId = value; OnPropertyChanged("FundingSourceId"); OnPropertyChanged("FundingSource"); }
        }

        public int? PayeeFundingSourceId { get; set; }

        /// <summary>The trip's funding source from the ones loaded at login; null when it is not among them.</summary>
        public FundingSource FundingSource
        {
            get { return FindFundingSource(FundingSourceId); }
        }

        public FundingSource PayeeFundingSource
        {
            // With no payee id the result is null, without a lookup.
            get { return PayeeFundingSourceId.HasValue ? FindFundingSource(PayeeFundingSourceId.Value) : null; }
        }

        private static FundingSource FindFundingSource(int fundingSourceId)
        {
            App app = Application.Current as App;
            // Outside the running App there is nothing to look in, so the result is null.
            if (app == null)
            {
                return null;
            }
            FundingSource fundingSource;
            // The dictionary is tried first. An id it lacks, or a null dictionary, falls back to a
            // linear search of CompleteFundingSourceList, and the result is null when neither has
            // the id.
            if (app.FundingSourceDict != null && app.FundingSourceDict.TryGetValue(fundingSourceId, out fundingSource))
            {
                return fundingSource;
            }
            return app.CompleteFundingSourceList == null ? null : app.CompleteFundingSourceList.FirstOrDefault(x => x.FundingSourceId == fundingSourceId);
        }

        private decimal? _tripCharge;
        public decimal? TripCharge
        {
            get { return _tripCharge; }
            set { _tripCharge = value; OnPropertyChanged("TripCharge"); }
        }

        private decimal? _payeeTripCharge;
        public decimal? PayeeTripCharge
        {
            get { return _payeeTripCharge; }
            set { _payeeTripCharge = value; OnPropertyChanged("PayeeTripCharge"); }
        }

        public decimal? AmountPaid { get; set; }

        private ObservableCollection<TripCharge> _tripCharges;
        public ObservableCollection<TripCharge> TripCharges
        {
            get { return _tripCharges; }
            set { _tripCharges = value; OnPropertyChanged("TripCharges"); }
        }

        private ObservableCollection<TripCharge> _payeeTripCharges;
        public ObservableCollection<TripCharge> PayeeTripCharges
        {
            get { return _payeeTripCharges; }
            set { _payeeTripCharges = value; OnPropertyChanged("PayeeTripCharges"); }
        }

        /// <summary>Payments and adjustments recorded against the trip.</summary>
        public ObservableCollection<TripBillingHistory> TripBillingHistory { get; set; }

        #endregion

        #region Distances

        private double _estimatedDistance;
        /// <summary>Straight-line distance between pickup and dropoff, in miles.</summary>
        public double EstimatedDistance
        {
            get { return _estimatedDistance; }
            set { _estimatedDistance = value; DistanceChanged("EstimatedDistance"); }
        }

        private double _importedDistance;
        /// <summary>The distance the broker's import gave, in miles.</summary>
        public double ImportedDistance
        {
            get { return _importedDistance; }
            set { _importedDistance = value; DistanceChanged("ImportedDistance"); }
        }

        private double _routedDistance;
        /// <summary>The driving distance of the route, in miles.</summary>
        public double RoutedDistance
        {
            get { return _routedDistance; }
            set { _routedDistance = value; DistanceChanged("RoutedDistance"); }
        }

        /// <summary>
        /// BillingDistance and DisplayDistance are computed from the three distances, so each
        /// distance change announces both.
        /// </summary>
        private void DistanceChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
            OnPropertyChanged("BillingDistance");
            OnPropertyChanged("DisplayDistance");
        }

        /// <summary>The distance charges are figured on, chosen by DistCalcMode.</summary>
        public double BillingDistance
        {
            get { return DistanceFor(DistCalcMode); }
        }

        /// <summary>BillingDistance rounded up at the client's mileage precision.</summary>
        public double BillingDistanceRoundedUp
        {
            get
            {
                App app = Application.Current as App;
                // MileagePrecision is the number of decimal places kept; with no App it is 0,
                // meaning whole miles.
                double factor = Math.Pow(10, app == null ? 0 : app.MileagePrecision);
                // Rounding to 6 places before the ceiling keeps floating-point noise from pushing
                // a value up a whole step. For example, at precision 1, 12.31 miles gives 123.1,
                // ceiling 124, then 12.4; at precision 0 it gives 13.
                return Math.Ceiling(Math.Round(BillingDistance * factor, 6)) / factor;
            }
        }

        /// <summary>The best distance known: routed, else imported, else estimated.</summary>
        public double DisplayDistance
        {
            get
            {
                // A distance of 0 or less counts as unknown, so the next one is tried. For
                // example, routed 0 and imported 8.5 give 8.5.
                if (RoutedDistance > 0) return RoutedDistance;
                if (ImportedDistance > 0) return ImportedDistance;
                return EstimatedDistance;
            }
        }

        /// <summary>The distance the trip's funding source bills on (its DistChargeCalcMode).</summary>
        public double FundingSourceDistance
        {
            get
            {
                // A funding source that is not among the loaded ones gives 0, not a fallback
                // distance.
                FundingSource fundingSource = FundingSource;
                if (fundingSource == null)
                {
                    return 0;
                }
                switch (fundingSource.DistChargeCalcMode)
                {
                    case FundingSource.DistanceChargeCalcMode.Imported:
                        return ImportedDistance;
                    case FundingSource.DistanceChargeCalcMode.Routed:
                        return RoutedDistance;
                    // Any other mode, including Estimated, uses the estimated distance.
                    default:
                        return EstimatedDistance;
                }
            }
        }

        /// <summary>The distance a billing sheet prints; set by the report that builds the sheet.</summary>
        public double BillingSheetDistance { get; set; }

        private double DistanceFor(DistanceCalculationMode mode)
        {
            switch (mode)
            {
                case DistanceCalculationMode.Estimated:
                    return EstimatedDistance;
                case DistanceCalculationMode.Imported:
                    return ImportedDistance;
                // Routed is also what any value outside the enum gets.
                default:
                    return RoutedDistance;
            }
        }

        #endregion

        #region Additional passengers

        public string AdditionalPassengers { get; set; }

        public int? NumAdditionalPassengers { get; set; }

        public int TotalAdditionalPassengers
        {
            // A null count counts as 0.
            get { return NumAdditionalPassengers.GetValueOrDefault(); }
        }

        private void UpdateAdditionalPassengers()
        {
            // Rebuilds both passenger fields from SpaceCountList; nothing here runs again when the
            // list changes later.
            int count;
            AdditionalPassengers = CreateAdditionalPassengersString(SpaceCountList, out count);
            NumAdditionalPassengers = count;
        }

        /// <summary>
        /// The extra riders of a trip as text in the form the scheduler (010) parses: one "space type|count"
        /// entry per space type with a count, joined by ';', e.g. "AMB|1;WCH|2"; totalCount is the sum
        /// of the counts.
        /// </summary>
        public static string CreateAdditionalPassengersString(IEnumerable<ISpaceTypeCount> spaceCountList, out int totalCount)
        {
            totalCount = 0;
            if (spaceCountList == null)
            {
                return string.Empty;
            }
            List<string> parts = new List<string>();
            foreach (ISpaceTypeCount sc in spaceCountList)
            {
                // Null entries, missing or non-positive counts and entries with no space type are
                // skipped and add nothing to the total.
                if (sc == null || !sc.Count.HasValue || sc.Count.Value <= 0 || sc.SpaceType == null)
                {
                    continue;
                }
                totalCount += sc.Count.Value;
                // For example, entries AMB 1, WCH 2 and WCH 0 give "AMB|1;WCH|2" and a total of 3.
                parts.Add(sc.SpaceType.SpaceType + "|" + sc.Count.Value);
            }
            // With nothing to list, the result is empty text and totalCount stays 0.
            return string.Join(";", parts);
        }

        #endregion

        #region Screen state

        private string _fntWeight;
        /// <summary>"Bold" or "Normal": how the trip's row is written in the trip grids.</summary>
        public string FntWeight
        {
            get { return _fntWeight; }
            set { _fntWeight = value; OnPropertyChanged("FntWeight"); }
        }

        /// <summary>
        /// Each trip gets its own brush, so one row's colour can change without touching the
        /// others.
        /// </summary>
        private Brush _fntForeground = new SolidColorBrush(Colors.Black);
        public Brush FntForeground
        {
            get { return _fntForeground; }
            set { _fntForeground = value; OnPropertyChanged("FntForeground"); }
        }

        private bool _lockedForEdit;
        /// <summary>Another desktop is editing the trip (told over the service bus).</summary>
        public bool LockedForEdit
        {
            get { return _lockedForEdit; }
            set { _lockedForEdit = value; OnPropertyChanged("LockedForEdit"); }
        }

        private string _lockedBy;
        public string LockedBy
        {
            get { return _lockedBy; }
            set { _lockedBy = value; OnPropertyChanged("LockedBy"); }
        }

        #endregion

        #region Copy, save and restore

        /// <summary>
        /// The snapshot taken by SaveTrip; null when there is none to restore.
        /// </summary>
        private SchTrip _saved;

        /// <summary>Copies every value of this trip, with copies of its events, into another trip.</summary>
        public void CopyTo(SchTrip trip)
        {
            // The events are copied by CopyEvent and pointed at the target trip, so replacing an
            // event on one trip does not replace it on the other.
            trip.PickupEvent = CopyEvent(PickupEvent, trip);
            trip.DropoffEvent = CopyEvent(DropoffEvent, trip);
            // Customer and run are shared references, not copies.
            trip.TripCustomer = TripCustomer;
            trip.TripGUID = TripGUID;
            trip.ServiceDate = ServiceDate;
            trip.TripRun = TripRun;
            trip.RunId = RunId;
            trip.RunName = RunName;
            trip.TheTripType = TheTripType;
            // Space counts are rebuilt as new NSpaceTypeCount entries, so a count can change on
            // one trip only; the SpaceType objects they point to stay shared.
            trip.SpaceCountList = SpaceCountList == null ? null : SpaceCountList.Select(x => (ISpaceTypeCount)new NSpaceTypeCount { SpaceType = x.SpaceType, Count = x.Count }).ToList();
            trip.AuthorizationNumber = AuthorizationNumber;
            trip.Caller = Caller;
            trip.Other = Other;
            trip.Other1 = Other1;
            trip.OtherMulti = OtherMulti;
            trip.NotificationStatus = NotificationStatus;
            trip.ServiceLevel = ServiceLevel;
            trip.DOWTemplate = DOWTemplate;
            trip.FromDate = FromDate;
            trip.ToDate = ToDate;
            trip.IsCanceled = IsCanceled;
            trip.IsDryRun = IsDryRun;
            trip.IsUnauthorized = IsUnauthorized;
            trip.WillCallStat = WillCallStat;
            trip.WillCallTime = WillCallTime;
            trip.DriverEmployeeId = DriverEmployeeId;
            trip.DriverNameSummary = DriverNameSummary;
            trip.DriverFirstName = DriverFirstName;
            trip.DriverLastName = DriverLastName;
            trip.DriverDLNumber = DriverDLNumber;
            trip.DriverUMPI = DriverUMPI;
            trip.PerformedByVehicleName = PerformedByVehicleName;
            trip.PerformedByVehicleVIN = PerformedByVehicleVIN;
            trip.CreBy = CreBy;
            trip.CreDateTime = CreDateTime;
            // The target's notifying setters run here, so a trip that is bound on screen updates
            // as the values arrive.
            trip.FundingSourceId = FundingSourceId;
            trip.PayeeFundingSourceId = PayeeFundingSourceId;
            trip.TripCharge = TripCharge;
            trip.PayeeTripCharge = PayeeTripCharge;
            trip.AmountPaid = AmountPaid;
            // The new collections hold the same TripCharge objects: adding or removing a charge
            // affects one trip, but editing a charge object shows on both.
            trip.TripCharges = TripCharges == null ? null : new ObservableCollection<TripCharge>(TripCharges);
            trip.PayeeTripCharges = PayeeTripCharges == null ? null : new ObservableCollection<TripCharge>(PayeeTripCharges);
            trip.TripBillingHistory = TripBillingHistory == null ? null : new ObservableCollection<TripBillingHistory>(TripBillingHistory);
            trip.EstimatedDistance = EstimatedDistance;
            trip.ImportedDistance = ImportedDistance;
            trip.RoutedDistance = RoutedDistance;
            trip.BillingSheetDistance = BillingSheetDistance;
            trip.AdditionalPassengers = AdditionalPassengers;
            trip.NumAdditionalPassengers = NumAdditionalPassengers;
            trip.LockedForEdit = LockedForEdit;
            trip.LockedBy = LockedBy;
        }

        private static SchEvent CopyEvent(SchEvent source, SchTrip owner)
        {
            if (source == null)
            {
                return null;
            }
            // ShallowCopy copies the event's fields; the location is then replaced by a new
            // NAddressLocation built from the source's.
            SchEvent copy = source.ShallowCopy();
            copy.EventLocation = source.EventLocation == null ? null : new NAddressLocation(source.EventLocation);
            // The copy belongs to the trip it is copied into, not to the source trip.
            copy.EventTrip = owner;
            return copy;
        }

        /// <summary>Keeps a copy of the trip as it is now, for RestoreTrip.</summary>
        public void SaveTrip()
        {
            // A fresh SchTrip holds the snapshot, so a second SaveTrip replaces the first.
            _saved = new SchTrip();
            CopyTo(_saved);
        }

        /// <summary>Puts back the values kept by SaveTrip, undoing the edits made since.</summary>
        public void RestoreTrip()
        {
            if (_saved == null)
            {
                return;
            }
            SchTrip saved = _saved;
            // The snapshot is cleared before copying back, so a second RestoreTrip does nothing
            // until SaveTrip is called again.
            _saved = null;
            saved.CopyTo(this);
        }

        #endregion

        #region Exports

        /// <summary>A CSV field: the value in double quotes, inner quotes doubled.</summary>
        public static string FormatCSVField(string value)
        {
            // For example, He said "hi" becomes "He said ""hi""", and null becomes "".
            return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        private static string Time(DateTime? value)
        {
            // Hours on a 24-hour clock and minutes, e.g. 14:05; with no time the field is empty.
            return value.HasValue ? value.Value.ToString("HH:mm") : string.Empty;
        }

        private static string Join(IEnumerable<string> fields)
        {
            // Every field is quoted, empty ones included.
            return string.Join(",", fields.Select(FormatCSVField));
        }

        private string FundingSourceName
        {
            get { return FundingSource == null ? string.Empty : FundingSource.Name; }
        }

        private string DriverName
        {
            get
            {
                SchRun run = TripRun as SchRun;
                // The run's driver name is used when it has either part; first and last name are
                // joined and trimmed, so a missing part leaves no stray space.
                if (run != null && (!string.IsNullOrEmpty(run.DriverFirstName) || !string.IsNullOrEmpty(run.DriverLastName)))
                {
                    return (run.DriverFirstName + " " + run.DriverLastName).Trim();
                }
                return DriverNameSummary ?? string.Empty;
            }
        }

        private string VehicleName
        {
            get
            {
                SchRun run = TripRun as SchRun;
                // The run's vehicle first, then the vehicle recorded as having done the trip, else
                // empty text.
                return run != null && !string.IsNullOrEmpty(run.VehicleName) ? run.VehicleName : (PerformedByVehicleName ?? string.Empty);
            }
        }

        private static string Address(SchEvent e)
        {
            return e == null || e.EventLocation == null ? string.Empty : e.EventLocation.AddressSummary;
        }

        /// <summary>The trip columns of the billing exports; ReportRow1 writes them in this order.</summary>
        public static string ReportHeader1()
        {
            // Thirteen columns, matching the thirteen fields ReportRow1 writes.
            return Join(new[] { "Date", "Run", "Driver", "Vehicle", "Customer", "Funding Source", "Space Type", "Pickup Time", "Pickup Address", "Appointment", "Dropoff Address", "Distance", "Canceled" });
        }

        public string ReportRow1()
        {
            // Distance is BillingDistance, so it follows DistCalcMode, with two decimals, and
            // Canceled is written as True or False; both events must be set.
            return Join(new[]
            {
                ServiceDate.ToShortDateString(), RunName ?? string.Empty, DriverName, VehicleName, CustomerName, FundingSourceName,
                SpaceType ?? string.Empty, Time(PickupEvent.ReqTime), Address(PickupEvent), Time(DropoffEvent.NoLaterThan), Address(DropoffEvent),
                BillingDistance.ToString("f2"), IsCanceled.ToString()
            });
        }

        /// <summary>The trip columns of the ZalvoLia billing export; ReportRowZalvoLia writes them in this order.</summary>
        public static string ReportHeaderZalvoLia()
        {
            return Join(new[] { "Date", "Member Id", "Customer", "Pickup Time", "Pickup Address", "Dropoff Address", "Driver", "Distance" });
        }

        public string ReportRowZalvoLia()
        {
            // Pickup time is the time the pickup was performed, falling back to the requested
            // time.
            return Join(new[]
            {
                ServiceDate.ToShortDateString(), TripCustomer == null ? string.Empty : TripCustomer.ClientCode, CustomerName,
                Time(PickupEvent.PerformDateTime ?? PickupEvent.ReqTime), Address(PickupEvent), Address(DropoffEvent), DriverName, BillingDistance.ToString("f2")
            });
        }

        /// <summary>The columns of the MedTranSoft trip file; ReportRowMedTranSoft writes them in this order.</summary>
        public static string ReportHeaderMedTranSoft()
        {
            return Join(new[] { "Trip Date", "Trip Id", "Authorization", "Member Id", "Last Name", "First Name", "Pickup Time", "Pickup Address", "Pickup City", "Pickup State", "Pickup Zip", "Appointment", "Dropoff Address", "Dropoff City", "Dropoff State", "Dropoff Zip", "Space Type", "Miles", "Canceled" });
        }

        public string ReportRowMedTranSoft()
        {
            // A missing location becomes an empty one, so its address parts export as empty
            // fields.
            NAddressLocation pickup = PickupEvent.EventLocation ?? new NAddressLocation();
            NAddressLocation dropoff = DropoffEvent.EventLocation ?? new NAddressLocation();
            return Join(new[]
            {
                ServiceDate.ToShortDateString(), TripGUID.ToString(), AuthorizationNumber ?? string.Empty,
                TripCustomer == null ? string.Empty : TripCustomer.ClientCode, TripCustomer == null ? string.Empty : TripCustomer.LastName, TripCustomer == null ? string.Empty : TripCustomer.FirstName,
                Time(PickupEvent.ReqTime), pickup.Address, pickup.City, pickup.State, pickup.Zip,
                Time(DropoffEvent.NoLaterThan), dropoff.Address, dropoff.City, dropoff.State, dropoff.Zip,
                SpaceType ?? string.Empty, BillingDistance.ToString("f2"), IsCanceled.ToString()
            });
        }

        /// <summary>The header of the trip list export; with charges, the charge columns follow.</summary>
        public static string GetExcelHeader(bool includeCharges)
        {
            List<string> columns = new List<string> { "Date", "Customer", "Phone", "Pickup Time", "Pickup Address", "Appointment", "Dropoff Address", "Space Type", "Funding Source", "Authorization", "Run", "Distance", "Will Call", "Canceled", "Comment" };
            if (includeCharges)
            {
                columns.Add("Charge");
                columns.Add("Amount Paid");
            }
            // Header and rows each end in CRLF, so rows can be appended straight after the header.
            return Join(columns) + "\r\n";
        }

        public string ToExcelRow(bool includeCharges)
        {
            // Uses DisplayDistance, the best distance known, not BillingDistance; the fifteen
            // fields match GetExcelHeader's fifteen columns.
            List<string> fields = new List<string>
            {
                ServiceDate.ToShortDateString(), CustomerName, PickupEvent.Phone ?? string.Empty, Time(PickupEvent.ReqTime), Address(PickupEvent),
                Time(DropoffEvent.NoLaterThan), Address(DropoffEvent), SpaceType ?? string.Empty, FundingSourceName, AuthorizationNumber ?? string.Empty,
                RunName ?? string.Empty, DisplayDistance.ToString("f2"), WillCallStat == WillCallStatus.IsWillCall ? "Yes" : "No", IsCanceled ? "Yes" : "No",
                PickupEvent.Comment ?? string.Empty
            };
            // Must get the same includeCharges as GetExcelHeader, or the columns no longer line up
            // with the header.
            if (includeCharges)
            {
                // A missing charge or payment gives an empty field rather than 0.00.
                fields.Add(TripCharge.HasValue ? TripCharge.Value.ToString("f2") : string.Empty);
                fields.Add(AmountPaid.HasValue ? AmountPaid.Value.ToString("f2") : string.Empty);
            }
            return Join(fields) + "\r\n";
        }

        #endregion
    }
}
