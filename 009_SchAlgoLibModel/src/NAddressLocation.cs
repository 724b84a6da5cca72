/*
 * Holds an address with its coordinates and keeps two derived values current. Setting Latitude or
 * Longitude recomputes X and Y through UpdateWorldPoint. Setting LocationName, Address, Address1,
 * City, State or Zip rebuilds AddressSummary. Every setter raises PropertyChanged with its own
 * name, and each derived update raises its own events too, so a bound view sees both. The Required
 * and MaxLength attributes are only metadata for a validator; the setters store any value.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SchAlgoLib.Model
{
    public class NAddressLocation : IAddressLocation,INotifyPropertyChanged
    {
        private double _Latitude = 0;
        private double _Longitude = 0;
        private double _X = 0;
        private double _Y = 0;
        private string _Zip;
        private string _Address;
        private string _Address1;
        private string _City;
        private string _State;
        private string _AddressSummary;
        private string _Email;
        private bool _OptOutEmailNotification;
        private string _OptOutReason;
        private string _LocationName;
        private string _Phone;

        public NAddressLocation()
        {

        }
        /// <summary>
        /// Copies the coordinates, address parts, phone and location name. Email,
        /// OptOutEmailNotification and OptOutReason are not copied and keep their defaults. A null
        /// copyFrom throws NullReferenceException on the first read.
        /// </summary>
        public NAddressLocation(NAddressLocation copyFrom)
        {
            this.Latitude = copyFrom.Latitude;
            this.Longitude = copyFrom.Longitude;
            // The Latitude and Longitude assignments above already recomputed X and Y, the first
            // one while Longitude was still 0. These two lines then overwrite X and Y with the
            // source's values.
            this.X = copyFrom.X;
            this.Y = copyFrom.Y;
            this.Address = copyFrom.Address;
            this.Address1 = copyFrom.Address1;
            this.City = copyFrom.City;
            this.State = copyFrom.State;
            this.Zip = copyFrom.Zip;
            this.Phone = copyFrom.Phone;
            this.LocationName = copyFrom.LocationName;
            this.UpdateAddressSummary();
        }
        [Required]
        public double Latitude
        {
            get{ return this._Latitude;}
            // The Latitude event is raised before X and Y are recomputed, so a listener reading X
            // in that handler still sees the old point.
            set { _Latitude = value; OnPropertyChanged("Latitude"); this.UpdateWorldPoint(); }
        }
        [Required]
        public double Longitude
        {
            get { return this._Longitude; }
            set { _Longitude = value; OnPropertyChanged("Longitude"); this.UpdateWorldPoint(); }
        }
        public double X
        {
            get { return this._X; }
            set { _X = value; OnPropertyChanged("X"); }
        }
        public double Y
        {
            get { return this._Y; }
            set { _Y = value; OnPropertyChanged("Y"); }
        }

        [Required]
        [MaxLength(50)]
        public string Zip
        {
            get { return this._Zip; }
            // The summary is rebuilt and its event raised before the Zip event, so listeners get
            // AddressSummary first.
            set { this._Zip = value; this.UpdateAddressSummary(); OnPropertyChanged("Zip"); }
        }
        [Required]
        [MaxLength(256)]
        public string Address
        {
            get { return this._Address; }
            set { this._Address = value; this.UpdateAddressSummary(); OnPropertyChanged("Address"); }
        }
        [MaxLength(256)]
        public string Address1
        {
            get { return this._Address1; }
            set { this._Address1 = value; this.UpdateAddressSummary(); OnPropertyChanged("Address1"); }
        }
        [Required]
        [MaxLength(100)]
        public string City
        {
            get { return this._City; }
            set { this._City = value; this.UpdateAddressSummary(); OnPropertyChanged("City"); }
        }
        [Required]
        [MaxLength(50)]
        public string State
        {
            get { return this._State; }
            set { this._State = value; this.UpdateAddressSummary(); OnPropertyChanged("State"); }
        }
        public string AddressSummary
        {
            get { return this._AddressSummary; }
            // A value set here directly lasts only until the next change to one of the six address
            // parts, which rebuilds the summary.
            set { _AddressSummary = value; OnPropertyChanged("AddressSummary"); }
        }
        public string Email
        {
            get { return this._Email; }
            set { _Email = value; OnPropertyChanged("Email"); }
        }
        public bool OptOutEmailNotification
        {
            get { return this._OptOutEmailNotification; }
            set { _OptOutEmailNotification = value; OnPropertyChanged("OptOutEmailNotification"); }
        }
        public string OptOutReason
        {
            get { return this._OptOutReason; }
            set { _OptOutReason = value; OnPropertyChanged("OptOutReason"); }
        }
        [MaxLength(50)]
        public string LocationName
        {
            get { return this._LocationName; }
            set { this._LocationName = value; this.UpdateAddressSummary(); OnPropertyChanged("LocationName"); }
        }
        [MaxLength(50)]
        public string Phone
        {
            get { return this._Phone; }
            set { this._Phone = value; OnPropertyChanged("Phone"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

 
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Keeps X and Y at the world point of Latitude and Longitude, which the scheduler
        /// measures its distances on.
        /// </summary>
        private void UpdateWorldPoint()
        {
            // X and Y are set through their setters, so each raises its own PropertyChanged.
            WorldPoint point = new GeometricsBLL().ToWorld(this._Latitude, this._Longitude);
            this.X = point.X;
            this.Y = point.Y;
        }

        /// <summary>
        /// Builds the text in _AddressSummary without going through the setter and raises a single
        /// event at the end. A comma separator is added before each part once the text built so far
        /// is non-empty. For example, with LocationName L, Address A, Address1 B, City C, State S
        /// and Zip Z the result is "L, A, B, C, S, Z"; with Address1 empty it is "L, A, C, S, Z".
        /// </summary>
        private void UpdateAddressSummary()
        {
            this._AddressSummary = !string.IsNullOrEmpty(this._LocationName) ? this._LocationName : this._LocationName;
            this._AddressSummary += !string.IsNullOrEmpty(this._AddressSummary) ? ", " : string.Empty;
            this._AddressSummary += string.IsNullOrEmpty(this._Address)? string.Empty : this._Address;
            // Address1 gets its separator only when it is non-empty, so an empty second line adds
            // no extra comma.
            if(!string.IsNullOrEmpty(this._Address1))
            {
                this._AddressSummary += string.IsNullOrEmpty(this._AddressSummary) ? string.Empty : ", ";
                this._AddressSummary += string.IsNullOrEmpty(this._Address1) ? string.Empty : this._Address1;
            }
            this._AddressSummary += string.IsNullOrEmpty(this._AddressSummary) ? string.Empty : ", ";
            this._AddressSummary += string.IsNullOrEmpty(this._City) ? string.Empty : this._City;
            this._AddressSummary += string.IsNullOrEmpty(this._AddressSummary) ? string.Empty : ", ";
            this._AddressSummary += string.IsNullOrEmpty(this._State) ? string.Empty : this._State;
            this._AddressSummary += string.IsNullOrEmpty(this._AddressSummary) ? string.Empty : ", ";
            this._AddressSummary += string.IsNullOrEmpty(this._Zip) ? string.Empty : this._Zip;
            OnPropertyChanged("AddressSummary");
        }
    }
}
