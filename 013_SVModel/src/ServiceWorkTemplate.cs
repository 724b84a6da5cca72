/*
 * Describes a recurring run as bindable properties, each setter storing its value and then raising
 * PropertyChanged with the property's name. A date range, with an optional suspension range,
 * bounds when the run applies; seven bool flags pick the week days, and each day has an optional
 * from and to time beside the run-wide FromTime and ToTime. Unlike ServiceWorkDay, which keeps
 * plain ids, the template holds the Vehicle, NEmployee and ServiceAreaPolygon objects themselves.
 * Nothing here derives one property from another or checks that the ranges are ordered.
 */
using System;
using System.Collections.Generic;
using SchAlgoLib.Model;
using System.ComponentModel;

namespace SVModel
{
    /// <summary>
    /// A run template: the recurring run, its week days and hours, vehicle, driver and garages,
    /// from which the service work days are made. Day times are null where the day keeps the run's hours.
    /// </summary>
    public class ServiceWorkTemplate : INotifyPropertyChanged
    {
        private int _WorkTemplateId;
        public int WorkTemplateId { get { return _WorkTemplateId; } set { _WorkTemplateId = value; OnPropertyChanged("WorkTemplateId"); } }
        private Guid _RowId;
        public Guid RowId { get { return _RowId; } set { _RowId = value; OnPropertyChanged("RowId"); } }
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
        private string _Description;
        public string Description { get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); } }
        /// <summary>
        /// FromDate and ToDate can't be null, so an unset one holds DateTime.MinValue; the
        /// suspension bounds below are nullable instead.
        /// </summary>
        private DateTime _FromDate;
        public DateTime FromDate { get { return _FromDate; } set { _FromDate = value; OnPropertyChanged("FromDate"); } }
        private DateTime _ToDate;
        public DateTime ToDate { get { return _ToDate; } set { _ToDate = value; OnPropertyChanged("ToDate"); } }
        private DateTime _FromTime;
        public DateTime FromTime { get { return _FromTime; } set { _FromTime = value; OnPropertyChanged("FromTime"); } }
        private DateTime _ToTime;
        public DateTime ToTime { get { return _ToTime; } set { _ToTime = value; OnPropertyChanged("ToTime"); } }
        private DateTime? _SuspendFromDate;
        public DateTime? SuspendFromDate { get { return _SuspendFromDate; } set { _SuspendFromDate = value; OnPropertyChanged("SuspendFromDate"); } }
        private DateTime? _SuspendToDate;
        public DateTime? SuspendToDate { get { return _SuspendToDate; } set { _SuspendToDate = value; OnPropertyChanged("SuspendToDate"); } }
        /// <summary>
        /// The seven day flags are independent bools; turning a flag off does not clear that day's
        /// from and to times.
        /// </summary>
        private bool _Sunday;
        public bool Sunday { get { return _Sunday; } set { _Sunday = value; OnPropertyChanged("Sunday"); } }
        private bool _Monday;
        public bool Monday { get { return _Monday; } set { _Monday = value; OnPropertyChanged("Monday"); } }
        private bool _Tuesday;
        public bool Tuesday { get { return _Tuesday; } set { _Tuesday = value; OnPropertyChanged("Tuesday"); } }
        private bool _Wednesday;
        public bool Wednesday { get { return _Wednesday; } set { _Wednesday = value; OnPropertyChanged("Wednesday"); } }
        private bool _Thursday;
        public bool Thursday { get { return _Thursday; } set { _Thursday = value; OnPropertyChanged("Thursday"); } }
        private bool _Friday;
        public bool Friday { get { return _Friday; } set { _Friday = value; OnPropertyChanged("Friday"); } }
        private bool _Saturday;
        public bool Saturday { get { return _Saturday; } set { _Saturday = value; OnPropertyChanged("Saturday"); } }
        /// <summary>
        /// Each day's times pair with that day's flag by name, but Wednesday's pair is named
        /// WedFromTime and WedToTime, so code that builds names from day names must allow for that,
        /// and the PropertyChanged strings use those same short names.
        /// </summary>
        private DateTime? _SundayFromTime;
        public DateTime? SundayFromTime { get { return _SundayFromTime; } set { _SundayFromTime = value; OnPropertyChanged("SundayFromTime"); } }
        private DateTime? _SundayToTime;
        public DateTime? SundayToTime { get { return _SundayToTime; } set { _SundayToTime = value; OnPropertyChanged("SundayToTime"); } }
        private DateTime? _MondayFromTime;
        public DateTime? MondayFromTime { get { return _MondayFromTime; } set { _MondayFromTime = value; OnPropertyChanged("MondayFromTime"); } }
        private DateTime? _MondayToTime;
        public DateTime? MondayToTime { get { return _MondayToTime; } set { _MondayToTime = value; OnPropertyChanged("MondayToTime"); } }
        private DateTime? _TuesdayFromTime;
        public DateTime? TuesdayFromTime { get { return _TuesdayFromTime; } set { _TuesdayFromTime = value; OnPropertyChanged("TuesdayFromTime"); } }
        private DateTime? _TuesdayToTime;
        public DateTime? TuesdayToTime { get { return _TuesdayToTime; } set { _TuesdayToTime = value; OnPropertyChanged("TuesdayToTime"); } }
        private DateTime? _WedFromTime;
        public DateTime? WedFromTime { get { return _WedFromTime; } set { _WedFromTime = value; OnPropertyChanged("WedFromTime"); } }
        private DateTime? _WedToTime;
        public DateTime? WedToTime { get { return _WedToTime; } set { _WedToTime = value; OnPropertyChanged("WedToTime"); } }
        private DateTime? _ThursdayFromTime;
        public DateTime? ThursdayFromTime { get { return _ThursdayFromTime; } set { _ThursdayFromTime = value; OnPropertyChanged("ThursdayFromTime"); } }
        private DateTime? _ThursdayToTime;
        public DateTime? ThursdayToTime { get { return _ThursdayToTime; } set { _ThursdayToTime = value; OnPropertyChanged("ThursdayToTime"); } }
        private DateTime? _FridayFromTime;
        public DateTime? FridayFromTime { get { return _FridayFromTime; } set { _FridayFromTime = value; OnPropertyChanged("FridayFromTime"); } }
        private DateTime? _FridayToTime;
        public DateTime? FridayToTime { get { return _FridayToTime; } set { _FridayToTime = value; OnPropertyChanged("FridayToTime"); } }
        private DateTime? _SaturdayFromTime;
        public DateTime? SaturdayFromTime { get { return _SaturdayFromTime; } set { _SaturdayFromTime = value; OnPropertyChanged("SaturdayFromTime"); } }
        private DateTime? _SaturdayToTime;
        public DateTime? SaturdayToTime { get { return _SaturdayToTime; } set { _SaturdayToTime = value; OnPropertyChanged("SaturdayToTime"); } }
        /// <summary>
        /// Setting Vehicle raises a change only for Vehicle itself; a change to a property inside
        /// the Vehicle object raises on that object, not on the template.
        /// </summary>
        private Vehicle _Vehicle;
        public Vehicle Vehicle { get { return _Vehicle; } set { _Vehicle = value; OnPropertyChanged("Vehicle"); } }
        private NEmployee _Driver;
        public NEmployee Driver { get { return _Driver; } set { _Driver = value; OnPropertyChanged("Driver"); } }
        /// <summary>
        /// The exclusivity flags are stored apart from Vehicle and Driver, so they keep their value
        /// when either reference is replaced or set to null.
        /// </summary>
        private bool _VehicleIsExclusive;
        public bool VehicleIsExclusive { get { return _VehicleIsExclusive; } set { _VehicleIsExclusive = value; OnPropertyChanged("VehicleIsExclusive"); } }
        private bool _DriverIsExclusive;
        public bool DriverIsExclusive { get { return _DriverIsExclusive; } set { _DriverIsExclusive = value; OnPropertyChanged("DriverIsExclusive"); } }
        /// <summary>
        /// Kept apart from Vehicle.MDCLogin; setting one does not change the other.
        /// </summary>
        private string _MDCLogin;
        public string MDCLogin { get { return _MDCLogin; } set { _MDCLogin = value; OnPropertyChanged("MDCLogin"); } }
        /// <summary>
        /// GarageAddress and ToGarageAddress are separate references, so the two can differ or one
        /// can be null.
        /// </summary>
        private NAddressLocation _GarageAddress;
        public NAddressLocation GarageAddress { get { return _GarageAddress; } set { _GarageAddress = value; OnPropertyChanged("GarageAddress"); } }
        private NAddressLocation _ToGarageAddress;
        public NAddressLocation ToGarageAddress { get { return _ToGarageAddress; } set { _ToGarageAddress = value; OnPropertyChanged("ToGarageAddress"); } }
        /// <summary>
        /// A single optional funding source, separate from ExclusiveFundingSourceIds; nothing here
        /// keeps one inside the other.
        /// </summary>
        private int? _FundingSourceId;
        public int? FundingSourceId { get { return _FundingSourceId; } set { _FundingSourceId = value; OnPropertyChanged("FundingSourceId"); } }
        /// <summary>
        /// Replacing the list raises PropertyChanged, but adding to or removing from it in place
        /// does not, so bound views see only whole-list assignments; it stays null until assigned.
        /// </summary>
        private List<int> _ExclusiveFundingSourceIds;
        public List<int> ExclusiveFundingSourceIds { get { return _ExclusiveFundingSourceIds; } set { _ExclusiveFundingSourceIds = value; OnPropertyChanged("ExclusiveFundingSourceIds"); } }
        private ServiceAreaPolygon _ServiceAreaPolygon;
        public ServiceAreaPolygon ServiceAreaPolygon { get { return _ServiceAreaPolygon; } set { _ServiceAreaPolygon = value; OnPropertyChanged("ServiceAreaPolygon"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the handler before the null test keeps a concurrent unsubscribe from turning the
        /// call into a null reference; names passed in must match the property names exactly, or
        /// bindings on that property will not refresh.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
