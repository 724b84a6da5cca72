/*
 * Holds one dated run as bindable properties: each setter stores its value in the backing field
 * and then raises PropertyChanged with the property's name, so a bound view refreshes after every
 * assignment, even one that sets the same value. Vehicle, driver, funding source and service area
 * are kept only as nullable ids, not as objects, and no property is derived from another.
 */
using System;
using SchAlgoLib.Model;
using System.ComponentModel;

namespace SVModel
{
    /// <summary>
    /// One run on one service date, made from a run template.
    /// </summary>
    public class ServiceWorkDay : INotifyPropertyChanged
    {
        private int _WorkDayId;
        public int WorkDayId { get { return _WorkDayId; } set { _WorkDayId = value; OnPropertyChanged("WorkDayId"); } }
        private Guid _RowId;
        public Guid RowId { get { return _RowId; } set { _RowId = value; OnPropertyChanged("RowId"); } }
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
        private string _Description;
        public string Description { get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); } }
        private DateTime _ServiceDate;
        public DateTime ServiceDate { get { return _ServiceDate; } set { _ServiceDate = value; OnPropertyChanged("ServiceDate"); } }
        /// <summary>
        /// Stored as given; setting ServiceDate does not update it, so callers must keep the two in
        /// step.
        /// </summary>
        private string _DayOfWeek;
        public string DayOfWeek { get { return _DayOfWeek; } set { _DayOfWeek = value; OnPropertyChanged("DayOfWeek"); } }
        private DateTime _FromTime;
        public DateTime FromTime { get { return _FromTime; } set { _FromTime = value; OnPropertyChanged("FromTime"); } }
        private DateTime _ToTime;
        public DateTime ToTime { get { return _ToTime; } set { _ToTime = value; OnPropertyChanged("ToTime"); } }
        private int? _VehicleId;
        public int? VehicleId { get { return _VehicleId; } set { _VehicleId = value; OnPropertyChanged("VehicleId"); } }
        private int? _EmployeeId;
        public int? EmployeeId { get { return _EmployeeId; } set { _EmployeeId = value; OnPropertyChanged("EmployeeId"); } }
        private int? _FundingSourceId;
        public int? FundingSourceId { get { return _FundingSourceId; } set { _FundingSourceId = value; OnPropertyChanged("FundingSourceId"); } }
        /// <summary>
        /// Null means no service area is set; the id is not checked against any ServiceAreaPolygon
        /// here.
        /// </summary>
        private int? _ServiceAreaPolyId;
        public int? ServiceAreaPolyId { get { return _ServiceAreaPolyId; } set { _ServiceAreaPolyId = value; OnPropertyChanged("ServiceAreaPolyId"); } }
        private bool _IsInactive;
        public bool IsInactive { get { return _IsInactive; } set { _IsInactive = value; OnPropertyChanged("IsInactive"); } }
        private NAddressLocation _GarageAddress;
        public NAddressLocation GarageAddress { get { return _GarageAddress; } set { _GarageAddress = value; OnPropertyChanged("GarageAddress"); } }
        private NAddressLocation _ToGarageAddress;
        public NAddressLocation ToGarageAddress { get { return _ToGarageAddress; } set { _ToGarageAddress = value; OnPropertyChanged("ToGarageAddress"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local before the null test, so a subscriber removed on
        /// another thread between the test and the call cannot cause a null reference; with no
        /// subscribers nothing happens.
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
