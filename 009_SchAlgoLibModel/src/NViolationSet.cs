/*
 * Holds one named set of scheduling limits. These are allowed late, early and wait minutes for
 * appointment dropoff, appointment pickup and return pickup, an appointment time offset,
 * MaxOBTMinutes, per-run distance and event caps, and switches allowing capacity and OBT
 * violations. Each setter stores its value and raises PropertyChanged with the property's name,
 * and no setter checks ranges or relations between values. A new instance starts with every number
 * at 0, both switches false, Type at Batch and RowId at Guid.Empty.
 */
using System;
using System.ComponentModel;

namespace SchAlgoLib.Model
{
    public class NViolationSet : INotifyPropertyChanged
    {
        private SetType _Type;
        private Guid rowId;
        /// <summary>
        /// The explicit zero and false initializers equal the C# defaults. They make an
        /// unconfigured set read as all-zero limits with both violation switches off.
        /// </summary>
        private double _ApptDropoffAllowedSchLateMinutes = 0;
        private double _ApptPickupAllowedSchLateMinutes = 0;
        private double _ApptPickupAllowedSchEarlyMinutes = 0;
        private double _ReturnPickupAllowedSchLateMinutes = 0;
        private double _ReturnPickupAllowedSchEarlyMinutes = 0;
        private double _ApptTimeOffset=0;
        private double _MaxOBTMinutes=0;
        private bool _AllowCapacityViolation=false;
        private bool _AllowOBTViolation=false;
        private double _MaxDistancePerRun=0;
        private int _MaxEventsPerRun=0;
        private int _ViolationSetId=0;
        private double _ApptPickupAllowWaitMinutes=0;
        private double _ApptDropoffAllowWaitMinutes=0;
        private double _ReturnPickupAllowWaitMinutes=0;
        private double _ApptDropoffAllowedSchEarlyMinutes=0;
        private string _Name;
        /// <summary>
        /// SetType values are fixed integers 0 to 3, so the numbers can be stored and cast back.
        /// Batch, the 0 value, is what an unset Type holds. Casting an unlisted int yields an
        /// undefined member rather than an error.
        /// </summary>
        public enum SetType:int
        {
            Batch = 0,
            SingleInsert = 1,
            Force = 2,
            Custom = 3
        }
        public SetType Type {
            get { return this._Type; }
            set { this._Type = value; OnPropertyChanged("Type"); }
        }
        /// <summary>
        /// RowId stays Guid.Empty until assigned; nothing here generates one.
        /// </summary>
        public Guid RowId { get { return this.rowId; } set { this.rowId = value; OnPropertyChanged("RowId"); } }
        public double ApptDropoffAllowedSchLateMinutes
        {
            get { return this._ApptDropoffAllowedSchLateMinutes; }
            set { this._ApptDropoffAllowedSchLateMinutes = value; OnPropertyChanged("ApptDropoffAllowedSchLateMinutes"); }
        }
        public double ApptPickupAllowedSchLateMinutes
        {
            get { return this._ApptPickupAllowedSchLateMinutes; }
            set { this._ApptPickupAllowedSchLateMinutes = value; OnPropertyChanged("ApptPickupAllowedSchLateMinutes"); }
        }
        public double ApptPickupAllowedSchEarlyMinutes
        {
            get { return this._ApptPickupAllowedSchEarlyMinutes; }
            set { this._ApptPickupAllowedSchEarlyMinutes = value; OnPropertyChanged("ApptPickupAllowedSchEarlyMinutes"); }
        }
        public double ReturnPickupAllowedSchLateMinutes
        {
            get { return this._ReturnPickupAllowedSchLateMinutes; }
            set { this._ReturnPickupAllowedSchLateMinutes = value; OnPropertyChanged("ReturnPickupAllowedSchLateMinutes"); }
        }
        public double ReturnPickupAllowedSchEarlyMinutes
        {
            get { return this._ReturnPickupAllowedSchEarlyMinutes; }
            set { this._ReturnPickupAllowedSchEarlyMinutes = value; OnPropertyChanged("ReturnPickupAllowedSchEarlyMinutes"); }
        }
        public double ApptTimeOffset
        {
            get { return this._ApptTimeOffset; }
            set { this._ApptTimeOffset = value; OnPropertyChanged("ApptTimeOffset"); }
        }
        public double MaxOBTMinutes
        {
            get { return this._MaxOBTMinutes; }
            set { this._MaxOBTMinutes = value; OnPropertyChanged("MaxOBTMinutes"); }
        }
        /// <summary>
        /// AllowCapacityViolation and AllowOBTViolation are plain switches, and this class does not
        /// tie them to MaxOBTMinutes or any other limit.
        /// </summary>
        public bool AllowCapacityViolation
        {
            get { return this._AllowCapacityViolation; }
            set { this._AllowCapacityViolation = value; OnPropertyChanged("AllowCapacityViolation"); }
        }
        public bool AllowOBTViolation
        {
            get { return this._AllowOBTViolation; }
            set { this._AllowOBTViolation = value; OnPropertyChanged("AllowOBTViolation"); }
        }
        public double MaxDistancePerRun
        {
            get { return this._MaxDistancePerRun; }
            set { this._MaxDistancePerRun = value; OnPropertyChanged("MaxDistancePerRun"); }
        }
        /// <summary>
        /// MaxEventsPerRun and ViolationSetId are int, while the minute and distance limits are
        /// double, so a minute limit may be fractional, such as 7.5.
        /// </summary>
        public int MaxEventsPerRun
        {
            get { return this._MaxEventsPerRun; }
            set { this._MaxEventsPerRun = value; OnPropertyChanged("MaxEventsPerRun"); }
        }
        /// <summary>
        /// ViolationSetId is separate from RowId, and neither setter checks the other.
        /// </summary>
        public int ViolationSetId
        {
            get { return this._ViolationSetId; }
            set { this._ViolationSetId = value; OnPropertyChanged("ViolationSetId"); }
        }
        public double ApptPickupAllowWaitMinutes
        {
            get { return this._ApptPickupAllowWaitMinutes; }
            set { this._ApptPickupAllowWaitMinutes = value; OnPropertyChanged("ApptPickupAllowWaitMinutes"); }
        }
        public double ApptDropoffAllowWaitMinutes
        {
            get { return this._ApptDropoffAllowWaitMinutes; }
            set { this._ApptDropoffAllowWaitMinutes = value; OnPropertyChanged("ApptDropoffAllowWaitMinutes"); }
        }
        public double ReturnPickupAllowWaitMinutes
        {
            get { return this._ReturnPickupAllowWaitMinutes; }
            set { this._ReturnPickupAllowWaitMinutes = value; OnPropertyChanged("ReturnPickupAllowWaitMinutes"); }
        }
        /// <summary>
        /// ApptDropoffAllowedSchEarlyMinutes is declared last among the fields but belongs with the
        /// other allowed-minute limits. Like every other setter, its event name matches the
        /// property.
        /// </summary>
        public double ApptDropoffAllowedSchEarlyMinutes
        {
            get { return this._ApptDropoffAllowedSchEarlyMinutes; }
            set { this._ApptDropoffAllowedSchEarlyMinutes = value; OnPropertyChanged("ApptDropoffAllowedSchEarlyMinutes"); }
        }
        /// <summary>
        /// Name starts null, and nothing here requires or limits it.
        /// </summary>
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; OnPropertyChanged("Name"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local before the null check, so a delegate emptied by another
        /// thread in between is never invoked.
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
