/*
 * Holds one broker trip for review and CSV export: driver, vehicle, perform times, charge and
 * signature data. Every notifying setter goes through OnPropertyChanged, which also recomputes
 * BackgroundBrush, so the row colour follows the data. The colour is red for missing or
 * inconsistent trip details, yellow for a missing signature, and none otherwise. Setting
 * PassengerSignatureStrokes hands the strokes to a SignatureCreator, whose callback sets
 * SignatureImage and the bad-signature flag; the image then sets HasSignature and feeds
 * imageSource. ReportHeader and ReportRow produce matching quoted CSV lines.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CymeVel.Tools;
using SVModel;

namespace CymeVel.Model
{
    public class LogisticareAPITrip: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
            // The recolour is skipped for BackgroundBrush itself to stop endless recursion,
            // because UpdateBackgroundBrush assigns that property and its setter calls back here.
            if (name != "BackgroundBrush")
                UpdateBackgroundBrush();
        }

        public Customer Customer { get; set; }

        public Guid TripGUID { get; set; }

        public int PickupServiceId { get; set; }

        public int DropoffServiceId { get; set; }

        private String _LogisticareJobNumber;
        public String LogisticareJobNumber
        {
            get { return _LogisticareJobNumber; }
            set { 
                _LogisticareJobNumber = value; 
                OnPropertyChanged("LogisticareJobNumber"); }
        }

        private DateTime? _PickupPerformTime;
        public DateTime? PickupPerformTime
        {
            get { return _PickupPerformTime; }
            set { _PickupPerformTime = value; 
                OnPropertyChanged("PickupPerformTime"); }
        }

        private DateTime? _DropoffPerformTime;
        public DateTime? DropoffPerformTime
        {
            get { return _DropoffPerformTime; }
            set { _DropoffPerformTime = value; 
                OnPropertyChanged("DropoffPerformTime"); }
        }

        private String _CustomerName;
        public String CustomerName
        {
            get { return _CustomerName; }
            set { 
                _CustomerName = value; 
                OnPropertyChanged("CustomerName"); }
        }

        private String _RunName;
        public String RunName
        {
            get { return _RunName; }
            set { _RunName = value; OnPropertyChanged("RunName"); }
        }

        private String _PassengerSignatureStrokes;
        public String PassengerSignatureStrokes
        {
            get { return _PassengerSignatureStrokes; }
            // Unlike the other setters, this one raises no notification of its own. The colour and
            // image bindings update only when the creator's callback sets SignatureImage.
            set {
                _PassengerSignatureStrokes = value;
                SignatureCreator sigCreator = new SignatureCreator(value);
                // The callback is attached before CreateSignature, so a completion reported during
                // that call still reaches it.
                sigCreator.OnSignatureCreated += new SignatureCreator.SignatureCreated(sigCreator_OnSignatureCreated);
                sigCreator.CreateSignature(); 
            }
        }

        private bool _badSignature;

        public bool HasBadSignature
        {
            get { return _badSignature; }
        }

        /// <summary>
        /// SignatureImage is set before _badSignature, so handlers reacting to the SignatureImage
        /// notifications still read the earlier HasBadSignature value. HasBadSignature itself never
        /// raises a notification.
        /// </summary>
        private void sigCreator_OnSignatureCreated(object sender)
        {
            this.SignatureImage = (sender as SignatureCreator).SignatureImage;
            this._badSignature = (sender as SignatureCreator).BadSignature;
        }

        private WriteableBitmap _SignatureImage;
        public WriteableBitmap SignatureImage
        {
            get { return _SignatureImage; }
            set { 
                _SignatureImage = value;
                // HasSignature is updated first, and its notification recolours the row with the
                // new image already stored. SignatureImage and imageSource are notified afterwards
                // so the derived image reloads.
                this.HasSignature = (this.SignatureImage != null);
                OnPropertyChanged("SignatureImage");
                OnPropertyChanged("imageSource");
            }
        }

        /// <summary>
        /// This builds a new BitmapImage on every read, or returns null when SignatureImage is not set.
        /// </summary>
        public ImageSource imageSource
        {
            get
            {
                    if (this.SignatureImage == null)
                        return null;
                    // Decodes the bytes from SignatureImage's ToByteArray through a MemoryStream
                    // read between BeginInit and EndInit, so each read costs a fresh decode.
                    BitmapImage bmpImg = new BitmapImage();
                    bmpImg.BeginInit();
                    bmpImg.StreamSource = new MemoryStream(this.SignatureImage.ToByteArray());
                    bmpImg.EndInit();
                    return bmpImg;            
            }
        }

        private bool _HasSignature;
        public bool HasSignature
        {
            get { return _HasSignature; }
            set { _HasSignature = value; OnPropertyChanged("HasSignature"); }
        }

        /// <summary>
        /// HasDriver and HasVehicle are independent flags; the colour test checks the DriverName
        /// and VehicleName text instead.
        /// </summary>
        private bool _HasDriver;
        public bool HasDriver
        {
            get { return _HasDriver; }
            set { _HasDriver = value; OnPropertyChanged("HasDriver"); }
        }

        private bool _HasVehicle;
        public bool HasVehicle
        {
            get { return _HasVehicle; }
            set { _HasVehicle = value; OnPropertyChanged("HasVehicle"); }
        }

        private String _VehicleName;
        public String VehicleName
        {
            get { return _VehicleName; }
            set { _VehicleName = value; OnPropertyChanged("VehicleName"); }
        }

        private String _VehicleRegId;
        public String VehicleRegId
        {
            get { return _VehicleRegId; }
            set { _VehicleRegId = value;
                OnPropertyChanged("VehicleRegId"); }
        }

        private Double _PickupLat;
        public Double PickupLat
        {
            get { return _PickupLat; }
            set { 
                _PickupLat = value; 
                OnPropertyChanged("PickupLat");
            }
        }

        private Double _PickupLon;
        public Double PickupLon
        {
            get { return _PickupLon; }
            set { 
                _PickupLon = value; 
                OnPropertyChanged("PickupLon"); 
            }
        }

        private Double _DropoffLat;
        public Double DropoffLat
        {
            get { return _DropoffLat; }
            set { 
                _DropoffLat = value; 
                OnPropertyChanged("DropoffLat");
            }
        }

        private Double _DropoffLon;
        public Double DropoffLon
        {
            get { return _DropoffLon; }
            set { 
                _DropoffLon = value;
                OnPropertyChanged("DropoffLon");
            }
        }

        private String _DriverName;
        public String DriverName
        {
            get { return _DriverName; }
            set { 
                _DriverName = value;
                OnPropertyChanged("DriverName");
            }
        }

        private String _DriverDLNumber;
        public String DriverDLNumber
        {
            get { return _DriverDLNumber; }
            set { _DriverDLNumber = value; OnPropertyChanged("DriverDLNumber"); }
        }

        private bool _HasPickupPerform;
        public bool HasPickupPerform
        {
            get { return _HasPickupPerform; }
            set { _HasPickupPerform = value; OnPropertyChanged("HasPickupPerform"); }
        }

        private bool _HasDropoffPerform;
        public bool HasDropoffPerform
        {
            get { return _HasDropoffPerform; }
            set { _HasDropoffPerform = value; OnPropertyChanged("HasDropoffPerform"); }
        }

        private decimal? _TripCharge;
        public decimal? TripCharge
        {
            get { return _TripCharge; }
            set { _TripCharge = value; OnPropertyChanged("TripCharge"); }
        }

        private DateTime? _WillCallTime;
        public DateTime? WillCallTime
        {
            get { return _WillCallTime; }
            set { 
                _WillCallTime = value; 
                OnPropertyChanged("WillCallTime"); }
        }

        private SolidColorBrush _BackgroundBrush;
        public SolidColorBrush BackgroundBrush
        {
            get { return _BackgroundBrush; }
            set { _BackgroundBrush = value; OnPropertyChanged("BackgroundBrush"); }
        }

        private double? _Distance;
        public double? Distance
        {
            get { return _Distance; }
            set { _Distance = value; OnPropertyChanged("Distance"); }
        }

        /// <summary>
        /// The auto-properties from here on raise no notification, so setting them never triggers a
        /// recolour.
        /// </summary>
        public SchTripCharge ModivCareTripCharge { get; set; }

        public DateTime? PickupArriveTime { get; set; }

        public DateTime? DropoffArriveTime { get; set; }

        public DateTime? DropoffETA { get; set; }

        public bool IsCancelled { get; set; }

        public bool IsDryRun { get; set; }

        /// <summary>The trip's driver (employee id) and vehicle id in this system, for the broker's ids.</summary>
        public int? ScheduleViewerDriverId { get; set; }

        public int? ScheduleViewerVehicleId { get; set; }

        public String ModivCareResponse { get; set; }

        private void UpdateBackgroundBrush()
        {
            // Red takes precedence over yellow. Any of these marks the row red even when a
            // signature exists: a missing perform time, an empty vehicle or driver name, or a
            // pickup performed after the dropoff (for example, pickup 10:15 and dropoff 09:50).
            if (this.PickupPerformTime == null || this.DropoffPerformTime == null
                || string.IsNullOrEmpty(this.VehicleName) || string.IsNullOrEmpty(this.DriverName)
                || this.PickupPerformTime.Value > this.DropoffPerformTime.Value)
            {
                // A new brush is assigned on every call, so each recolour raises a BackgroundBrush
                // notification even when the colour is unchanged.
                this.BackgroundBrush = new SolidColorBrush(Colors.Red);
            }
            else if (this.SignatureImage == null)
            {
                this.BackgroundBrush = new SolidColorBrush(Colors.Yellow);
            }
            else
            {
                // Null leaves the row without a highlight once the details and the signature are
                // complete.
                this.BackgroundBrush = null;
            }
        }

        /// <summary>
        /// Provide a CSV report header
        /// </summary>
        /// <returns></returns>
        public static String ReportHeader()
        {
            // Thirteen quoted columns, in the same order ReportRow writes them.
            return "\"Logisticare Job#\",\"Patient\",\"Signature Present\",\"Vehicle\",\"Driver\",\"Pickup Perform\",\"Dropoff Perform\",\"Will Call Time\",\"Distance\",\"Charge\",\"Run\",\"Signature\",\"Signature Image\"";
        }

        /// <summary>
        /// Provide a CSV report row
        /// </summary>
        /// <returns></returns>
        public String ReportRow()
        {
            // Null strings concatenate as empty. Times print as 24-hour HH:mm (for example 14:05),
            // distance to one decimal (12.345 gives 12.3), and the charge rounded to two places
            // (15.456 gives 15.46). The same signature test appears twice, once as True/False and
            // once as YES/NO, and the raw strokes are the last field.
            return "\"" + this.LogisticareJobNumber + "\",\"" + this.CustomerName + "\",\"" + (!String.IsNullOrEmpty(this.PassengerSignatureStrokes)).ToString() + "\",\"" + this.VehicleName + "\",\"" + this.DriverName + "\",\"" 
                + (this.PickupPerformTime != null ? this.PickupPerformTime.Value.ToString("HH:mm") : String.Empty) + "\",\"" + 
                (this.DropoffPerformTime != null ? this.DropoffPerformTime.Value.ToString("HH:mm") : String.Empty) + "\",\"" + 
                (this.WillCallTime != null ? this.WillCallTime.Value.ToString("HH:mm") : String.Empty) + "\",\"" +
                (this.Distance != null ? this.Distance.Value.ToString("f1") : String.Empty) + "\",\"" + 
                (this.TripCharge != null ? decimal.Round(this.TripCharge.Value, 2).ToString() : String.Empty) + "\",\"" + 
                this.RunName + "\",\"" + (String.IsNullOrEmpty(this.PassengerSignatureStrokes) ? "NO" : "YES") + "\",\"" + 
                this.PassengerSignatureStrokes + "\"";
        }
    }
}
