/*
 * Holds one vehicle run for the dispatch views: its vehicle, driver, garage locations, ordered
 * event list and a set of bound display values such as status enums, brushes and summary text. A
 * run is built either from a service-layer NRun or by copying another SchRun, and the Events list
 * is the shared input for nearly every derived value. UpdateStatus is the main refresh. It reads
 * the events, the last GPS ping, driver messages and optional break data to set run, login, GPS
 * and on-time statuses, then rebuilds violation brushes and the summary. GetStats and
 * GetLineSeries turn event ETAs, distances and on-board counts into hourly OxyPlot series.
 */
namespace CymeVel.Model
{
    using CymeVel.SVServiceReference;
    using CymeVel.Tools;
    using OxyPlot;
    using OxyPlot.Series;
    using SchAlgoLib.Model;
    using SVModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Implements IRun for the scheduling library and INotifyPropertyChanged for WPF bindings;
    /// IEditableObject is implemented with empty members. Only properties with a backing field
    /// raise PropertyChanged. Auto-properties raise no change notification, so a view bound to one
    /// of them sees a new value only when it reads the property again.
    /// </summary>
    public class SchRun : IRun, IEditableObject, INotifyPropertyChanged
    {
        #region "Private Variables"
        /// <summary>
        /// The backing fields below are written only through their properties within this class, so
        /// each write passes through OnPropertyChanged. The two exceptions are _sigImage and
        /// _validEmail: their callbacks set the field directly and then raise the notification
        /// themselves.
        /// </summary>
        private LoginStatus _currentLoginStatus;
        private RunStatus _currentRunStatus;
        private GPSPositionStatus _CurrentGPSPositionStatus;
        private OTPStatus _OTPStatus;
        /// <summary>
        /// Driver messages that IsCurrentlyLoggedInBasedOnMessages scans for Login and Logoff
        /// texts. The copy constructor hands the same collection instance to the copy, so both runs
        /// see later changes to it.
        /// </summary>
        private ObservableCollection<MDCDispatchMessage> _PendingMessages;
        private bool _wasSmartphoneLogin;
        private int _RunId;
        private string _VehicleName;
        private string _lastPerformedString;
        private double _timeSinceLastPing;
        private string _ReverseGeoCode;
        /// <summary>
        /// UpdateStatus resets the on-board count and both minute estimates to null on each pass
        /// over the events. It fills them again only when an arrived or performed event exists, so
        /// a null value means nothing has happened on the run yet or the value could not be worked
        /// out.
        /// </summary>
        private int? _CurOnBoard;
        private int? _MinutesToEmpty;
        private int? _MinutesEmpty;
        private SolidColorBrush _SchStatusBrush;
        /// <summary>
        /// Rendered signature bitmap. It has no setter and is filled only by
        /// sigCreator_OnSignatureCreated, after SignatureStrokes has been assigned.
        /// </summary>
        private WriteableBitmap _sigImage;
        private string _SignatureStrokes;
        private bool _bPendingMessages;
        private string _violationString;
        private string _OTPviolationString;
        private bool _mapDisplay;
        private bool _mapDisplayVehicle;
        private bool _mapDisplayPolygon;
        private LinearGradientBrush _backgroundBrush;
        private LinearGradientBrush _GPSCurrentBrush;
        private string _tooTipGPSStatus;
        private LinearGradientBrush _vioBrush;
        private LinearGradientBrush _OTPvioBrush;
        private string _summary;
        private string _email;
        private bool _bSendEmail;
        private string _runName;
        private string _DriverFirstName;
        private string _DriverLastName;
        private string _DirverMiddleName;
        private string _DriverNameSummary;
        /// <summary>
        /// _estDistMiles leaves out the pull-out and pull-in legs, while _totalEstDistMiles adds up
        /// every event's distance; UpdateEstimatedDistance recomputes both.
        /// </summary>
        private double _estDistMiles;
        private double _totalEstDistMiles;
        /// <summary>
        /// _numTrip is (event count − 2) / 2 and _UnperformedTrips counts open dropoffs.
        /// UpdateStatus rewrites both, and UpdateSummary also rewrites the trip count.
        /// </summary>
        private int _numTrip;
        private int _UnperformedTrips;
        #endregion

        #region "Public Properties"
        /// <summary>
        /// Driver login state shown for each run. UpdateStatus sets it in stages. The message-based
        /// result comes first, and the later break and lost-GPS checks can still override it in the
        /// same call.
        /// </summary>
        public LoginStatus CurrentLoginStatus
        {
            get
            {
                return this._currentLoginStatus;
            }
            set
            {
                this._currentLoginStatus = value;
                this.OnPropertyChanged("CurrentLoginStatus");
            }
        }

        /// <summary>
        /// Progress state of the run. UpdateStatus derives it from the events and the last ping.
        /// The NRun constructor starts it at Unknown, and the copy constructor copies it unchanged.
        /// </summary>
        public RunStatus CurrentRunStatus
        {
            get
            {
                return this._currentRunStatus;
            }
            set
            {
                this._currentRunStatus = value;
                this.OnPropertyChanged("CurrentRunStatus");
            }
        }

        /// <summary>
        /// Freshness and heading of the last GPS ping. UpdateStatus sets it from
        /// LastPing.MinutesEllapsed, speed and direction, but only for a pulled-out run with a ping
        /// dated today.
        /// </summary>
        public GPSPositionStatus CurrentGPSPositionStatus
        {
            get
            {
                return this._CurrentGPSPositionStatus;
            }
            set
            {
                this._CurrentGPSPositionStatus = value;
                this.OnPropertyChanged("CurrentGPSPositionStatus");
            }
        }

        /// <summary>
        /// On-time status set at the end of UpdateStatus from the OTP late and early minute totals;
        /// late takes precedence over early.
        /// </summary>
        public OTPStatus CurOTPStatus
        {
            get
            {
                return this._OTPStatus;
            }
            set
            {
                this._OTPStatus = value;
                this.OnPropertyChanged("CurOTPStatus");
            }
        }

        /// <summary>
        /// Raised by OnPropertyChanged, which holds back every notification while the App reports
        /// that scheduling is running.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Replacing the collection raises PendingMessages. Adding or removing messages inside it
        /// notifies only through the collection's own CollectionChanged event.
        /// </summary>
        public ObservableCollection<MDCDispatchMessage> PendingMessages
        {
            get
            {
                return this._PendingMessages;
            }
            set
            {
                this._PendingMessages = value;
                this.OnPropertyChanged("PendingMessages");
            }
        }

        /// <summary>
        /// Most recent GPS fix. UpdateStatus reads its position, time, speed, direction and
        /// MinutesEllapsed. It skips all GPS work when this is null or when the ping is dated at or
        /// before local midnight of today.
        /// </summary>
        public IGPSPing LastPing
        {
            get;
            set;
        }

        public bool IsCanceled
        {
            get;
            set;
        }

        public bool WasSmartphoneLogin
        {
            get
            {
                return this._wasSmartphoneLogin;
            }
            set
            {
                this._wasSmartphoneLogin = value;
                this.OnPropertyChanged("WasSmartphoneLogin");
            }
        }

        public DateTime LastModDateTime
        {
            get;
            set;
        }

        public int RunId
        {
            get
            {
                return this._RunId;
            }
            set
            {
                this._RunId = value;
                this.OnPropertyChanged("RunId");
            }
        }

        public TimeSpan Slack
        {
            get;
            set;
        }

        public int VehicleId
        {
            get;
            set;
        }

        public Guid? VehicleGroupId
        {
            get;
            set;
        }

        public string VehicleName
        {
            get
            {
                return this._VehicleName;
            }
            set
            {
                this._VehicleName = value;
                this.OnPropertyChanged("VehicleName");
            }
        }

        public string VehicleVIN
        {
            get;
            set;
        }

        public string VehicleLPNum
        {
            get;
            set;
        }

        /// <summary>
        /// BreakStart, BreakEnd and MaxBreakMinutes are stored on the run, but UpdateStatus judges
        /// breaks from its RunBreakInfo argument instead of these three.
        /// </summary>
        public DateTime? BreakStart
        {
            get;
            set;
        }

        public DateTime? BreakEnd
        {
            get;
            set;
        }

        public double? MaxBreakMinutes
        {
            get;
            set;
        }

        /// <summary>
        /// UpdateStatus sets this to the EventName of the last arrived or performed event. It adds
        /// the prefix "Arrived! " when that event has an arrival time but no perform time.
        /// </summary>
        [Display(Name = "LastPerformedString", Description = "Descriptive message of last performed event")]
        public string LastPerformedString
        {
            get
            {
                return this._lastPerformedString;
            }
            set
            {
                this._lastPerformedString = value;
                this.OnPropertyChanged("LastPerformedString");
            }
        }

        /// <summary>
        /// Stored value only. The staleness checks in UpdateStatus read LastPing.MinutesEllapsed
        /// directly instead of this property.
        /// </summary>
        [Display(Name = "LastPerformedString", Description = "Descriptive message of last performed event")]
        public double TimeSinceLastPing
        {
            get
            {
                return this._timeSinceLastPing;
            }
            set
            {
                this._timeSinceLastPing = value;
                this.OnPropertyChanged("TimeSinceLastPing");
            }
        }

        /// <summary>
        /// UpdateStatus overwrites this with the EventName of the lowest-sequence event that has
        /// neither an arrival nor a perform time. It leaves the value alone when no such event
        /// exists or when nothing has been arrived at yet.
        /// </summary>
        [Display(Name = "ReverseGeoCode", Description = "Reverse geocoded location of the run")]
        public string ReverseGeoCode
        {
            get
            {
                return this._ReverseGeoCode;
            }
            set
            {
                this._ReverseGeoCode = value;
                this.OnPropertyChanged("ReverseGeoCode");
            }
        }

        /// <summary>
        /// OnBoard of the last arrived or performed event. Zero makes the run count as empty when
        /// the status colour is chosen.
        /// </summary>
        [Display(Name = "CurOnBoard", Description = "Current on board")]
        public int? CurOnBoard
        {
            get
            {
                return this._CurOnBoard;
            }
            set
            {
                this._CurOnBoard = value;
                this.OnPropertyChanged("CurOnBoard");
            }
        }

        /// <summary>
        /// Whole minutes from now until the ETA of the next non-canceled event with nobody aboard,
        /// floored at zero. It is 0 while the run is empty, and stays null when the run is loaded
        /// and no later empty event exists.
        /// </summary>
        [Display(Name = "MinutesToEmpty", Description = "Minutes to empty")]
        public int? MinutesToEmpty
        {
            get
            {
                return this._MinutesToEmpty;
            }
            set
            {
                this._MinutesToEmpty = value;
                this.OnPropertyChanged("MinutesToEmpty");
            }
        }

        /// <summary>
        /// Whole minutes from now until the run is next expected to carry riders, or, when it is
        /// empty, until its next non-canceled event, floored at zero. This value drives the
        /// green-versus-red and yellow-versus-red choices in UpdateStatus.
        /// </summary>
        [Display(Name = "MinutesEmpty", Description = "Minutes empty")]
        public int? MinutesEmpty
        {
            get
            {
                return this._MinutesEmpty;
            }
            set
            {
                this._MinutesEmpty = value;
                this.OnPropertyChanged("MinutesEmpty");
            }
        }

        /// <summary>
        /// Status colour chosen by UpdateStatus. It is set to null when no event has been arrived
        /// at or performed.
        /// </summary>
        [Display(Name = "SchStatusBrush", Description = "Sch status brush")]
        public SolidColorBrush SchStatusBrush
        {
            get
            {
                return this._SchStatusBrush;
            }
            set
            {
                this._SchStatusBrush = value;
                this.OnPropertyChanged("SchStatusBrush");
            }
        }

        [Display(Name = "SignatureImage", Description = "Signature image")]
        public WriteableBitmap SignatureImage
        {
            get
            {
                return this._sigImage;
            }
        }

        /// <summary>
        /// Raw XML stroke data. Assigning it triggers a fresh rendering into SignatureImage.
        /// </summary>
        [Display(Name = "SignatureStrokes", Description = "XML strokes collection")]
        public string SignatureStrokes
        {
            get
            {
                return this._SignatureStrokes;
            }
            set
            {
                this._SignatureStrokes = value;
                // Each assignment, including null or the same text again, builds a new
                // SignatureCreator and asks it to render. SignatureImage changes only when that
                // creator raises OnSignatureCreated, not at the moment the strokes are stored.
                SignatureCreator sigCreator = new SignatureCreator(value);
                sigCreator.OnSignatureCreated += new SignatureCreator.SignatureCreated(this.sigCreator_OnSignatureCreated);
                sigCreator.CreateSignature();
                this.OnPropertyChanged("SignatureStrokes");
            }
        }

        /// <summary>
        /// Callback for the creator started in the SignatureStrokes setter. The sender is cast
        /// directly to SignatureCreator to read the finished bitmap, so it must be that object.
        /// </summary>
        private void sigCreator_OnSignatureCreated(object sender)
        {
            this._sigImage = ((SignatureCreator)sender).SignatureImage;
            this.OnPropertyChanged("SignatureImage");
        }

        /// <summary>
        /// Set by callers. Nothing in this class derives it from the contents of PendingMessages.
        /// </summary>
        [Display(Name = "HasPendingMessages", Description = "Non acknowledged messages from driver")]
        public bool HasPendingMessages
        {
            get
            {
                return this._bPendingMessages;
            }
            set
            {
                this._bPendingMessages = value;
                this.OnPropertyChanged("HasPendingMessages");
            }
        }

        /// <summary>
        /// Rebuilt by UpdateSummary as a comma-separated list of the planning violation flags that
        /// are set on the run.
        /// </summary>
        [Display(Name = "ViolationString", Description = "Summary of violation")]
        public string ViolationString
        {
            get
            {
                return this._violationString;
            }
            set
            {
                this._violationString = value;
                this.OnPropertyChanged("ViolationString");
            }
        }

        /// <summary>
        /// Rebuilt by UpdateSummary from the OTP early and late minute totals that
        /// UpdateRunRealtimeViolation computes.
        /// </summary>
        [Display(Name = "OTPViolationString", Description = "Summary of OTP violation")]
        public string OTPViolationString
        {
            get
            {
                return this._OTPviolationString;
            }
            set
            {
                this._OTPviolationString = value;
                this.OnPropertyChanged("OTPViolationString");
            }
        }

        /// <summary>
        /// The NRun constructor copies only MapDisplay. MapDisplayVehicle and MapDisplayPolygon
        /// start false there, and only the copy constructor carries them over from another run.
        /// </summary>
        [Display(Name = "MapDisplay", Description = "Display run on map")]
        public bool MapDisplay
        {
            get
            {
                return this._mapDisplay;
            }
            set
            {
                this._mapDisplay = value;
                this.OnPropertyChanged("MapDisplay");
            }
        }

        [Display(Name = "MapDisplayVehicle", Description = "Display run vehicle on map")]
        public bool MapDisplayVehicle
        {
            get
            {
                return this._mapDisplayVehicle;
            }
            set
            {
                this._mapDisplayVehicle = value;
                this.OnPropertyChanged("MapDisplayVehicle");
            }
        }

        [Display(Name = "MapDisplayPolygon", Description = "Display run on map")]
        public bool MapDisplayPolygon
        {
            get
            {
                return this._mapDisplayPolygon;
            }
            set
            {
                this._mapDisplayPolygon = value;
                this.OnPropertyChanged("MapDisplayPolygon");
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification. The copy constructor copies it; the
        /// NRun constructor leaves it null.
        /// </summary>
        public string ButtonStyle
        {
            get;
            set;
        }

        /// <summary>
        /// The copy constructor gives the copy the same brush instance as the source run.
        /// </summary>
        [Display(Name = "BackgroundBrush", Description = "Display run on map")]
        public LinearGradientBrush BackgroundBrush
        {
            get
            {
                return this._backgroundBrush;
            }
            set
            {
                this._backgroundBrush = value;
                this.OnPropertyChanged("BackgroundBrush");
            }
        }

        [Display(Name = "GPSCurrentBrush", Description = "Brush to indicate if the GPS is current")]
        public LinearGradientBrush GPSCurrentBrush
        {
            get
            {
                return this._GPSCurrentBrush;
            }
            set
            {
                this._GPSCurrentBrush = value;
                this.OnPropertyChanged("GPSCurrentBrush");
            }
        }

        /// <summary>
        /// Text built by UpdateStatus from the ping's speed, heading and elapsed time. It keeps its
        /// old value whenever the GPS block is skipped.
        /// </summary>
        [Display(Name = "ToolTipGPSStatus", Description = "Brush to indicate if the GPS is current")]
        public string ToolTipGPSStatus
        {
            get
            {
                return this._tooTipGPSStatus;
            }
            set
            {
                this._tooTipGPSStatus = value;
                this.OnPropertyChanged("ToolTipGPSStatus");
            }
        }

        /// <summary>
        /// Set by UpdateViolationBrushes from the highest-priority planning violation flag, and
        /// transparent when none of the four checked flags is set.
        /// </summary>
        [Display(Name = "ViolationBrush", Description = "Violation run on map")]
        public LinearGradientBrush ViolationBrush
        {
            get
            {
                return this._vioBrush;
            }
            set
            {
                this._vioBrush = value;
                this.OnPropertyChanged("ViolationBrush");
            }
        }

        /// <summary>
        /// Set by UpdateViolationBrushes from the OTP late and early totals: magenta for late,
        /// orange for early, transparent otherwise.
        /// </summary>
        [Display(Name = "OTPViolationBrush", Description = "On Time Performance Violation")]
        public LinearGradientBrush OTPViolationBrush
        {
            get
            {
                return this._OTPvioBrush;
            }
            set
            {
                this._OTPvioBrush = value;
                this.OnPropertyChanged("OTPViolationBrush");
            }
        }

        /// <summary>
        /// Trip count and total distance text, rebuilt by UpdateSummary.
        /// </summary>
        [Display(Name = "Summary", Description = "Summary string")]
        public string Summary
        {
            get
            {
                return this._summary;
            }
            set
            {
                this._summary = value;
                this.OnPropertyChanged("Summary");
            }
        }

        /// <summary>
        /// Rebuilds NumTrip, ViolationString, OTPViolationString and Summary from Events and the
        /// violation properties. UpdateViolationBrushes calls it at its end, so each UpdateStatus
        /// pass refreshes these strings.
        /// </summary>
        public void UpdateSummary()
        {
            // Without events nothing is recomputed, and the previous strings stay as they were.
            if (this.Events == null)
            {
                return;
            }
            // Assumes two bookend events plus one pickup and one dropoff per trip. Integer
            // division drops an odd leftover event, so 8 events give 3 trips, 9 events also give
            // 3, and 2 events give 0.
            this.NumTrip = Convert.ToInt32((this.Events.Count - 2) / 2);
            string violations = string.Empty;
            // The case numbers fix the listing order: OBT, Sch Early, Sch Late, Capacity, Pickup
            // Sch Late. With only HasOBTViolation and HasCapacityViolation set, the result is
            // "OBT, Capacity".
            for (int violationKind = 0; violationKind < 5; ++violationKind)
            {
                string violation = string.Empty;
                switch (violationKind)
                {
                    case 0:
                        violation = this.HasOBTViolation ? "OBT" : string.Empty;
                        break;
                    case 1:
                        violation = this.HasSchEarlyViolation ? "Sch Early" : string.Empty;
                        break;
                    case 2:
                        violation = this.HasSchLateViolation ? "Sch Late" : string.Empty;
                        break;
                    case 3:
                        violation = this.HasCapacityViolation ? "Capacity" : string.Empty;
                        break;
                    case 4:
                        violation = this.HasPickupSchLateViolation ? "Pickup Sch Late" : string.Empty;
                        break;
                }
                if (violation.Length > 0)
                {
                    // A separator goes in only before the second and later names, so the list
                    // never gets a leading or trailing comma.
                    violations += violations.Length > 0 ? ", " : string.Empty;
                    violations += violation;
                }
            }

            // Each assignment and += below runs the property setter, so one call can raise up to
            // three OTPViolationString notifications.
            this.OTPViolationString = string.Empty;
            if (this.OTPSchEarlyViolationTotalMinutes > 0)
            {
                // "f1" keeps one decimal, so 12.34 early minutes become "Sch Early:12.3". Totals
                // of zero or less add nothing.
                this.OTPViolationString = "Sch Early:" + this.OTPSchEarlyViolationTotalMinutes.ToString("f1");
            }

            if (this.OTPSchLateViolationTotalMinutes > 0)
            {
                // With both totals set, for example 12.34 early and 5 late, the result is "Sch
                // Early:12.3, Sch Late:5.0". With only the late total set, no separator is added.
                this.OTPViolationString += (string.IsNullOrEmpty(this.OTPViolationString) ? string.Empty : ", ");
                this.OTPViolationString += "Sch Late:" + this.OTPSchLateViolationTotalMinutes.ToString("f1");
            }


            this.ViolationString = violations;
            // Uses the total distance, which includes pull-out and pull-in. 3 trips and 42.26
            // miles give "3 trips, estimated distance: 42.3 miles".
            this.Summary = this.NumTrip.ToString() + " trips, estimated distance: " + this.TotalEstimatedDistanceInMiles.ToString("f1") + " miles";
        }

        /// <summary>
        /// Driver email taken from NRun.DriverEmail. ValidEmail starts its service lookup only
        /// while this is non-empty.
        /// </summary>
        [Display(Name = "Email", Description = "Email address")]
        public string Email
        {
            get
            {
                return this._email;
            }
            set
            {
                this._email = value;
                this.OnPropertyChanged("Email");
            }
        }

        /// <summary>
        /// The NRun constructor turns this on for every run it builds. The copy constructor keeps
        /// the source's value.
        /// </summary>
        [Display(Name = "SendEmail", Description = "Send the schedule email")]
        public bool SendEmail
        {
            get
            {
                return this._bSendEmail;
            }
            set
            {
                this._bSendEmail = value;
                this.OnPropertyChanged("SendEmail");
            }
        }

        [Display(Name = "RunName", Description = "Name of run")]
        public string RunName
        {
            get
            {
                return this._runName;
            }
            set
            {
                this._runName = value;
                this.OnPropertyChanged("RunName");
            }
        }

        public int EmployeeId
        {
            get;
            set;
        }

        public string DriverFirstName
        {
            get
            {
                return this._DriverFirstName;
            }
            set
            {
                this._DriverFirstName = value;
                this.OnPropertyChanged("DriverFirstName");
            }
        }

        public string DriverLastName
        {
            get
            {
                return this._DriverLastName;
            }
            set
            {
                this._DriverLastName = value;
                this.OnPropertyChanged("DriverLastName");
            }
        }

        public string DirverMiddleName
        {
            get
            {
                return this._DirverMiddleName;
            }
            set
            {
                this._DirverMiddleName = value;
                this.OnPropertyChanged("DirverMiddleName");
            }
        }

        public string DriverNameSummary
        {
            get
            {
                return this._DriverNameSummary;
            }
            set
            {
                this._DriverNameSummary = value;
                this.OnPropertyChanged("DriverNameSummary");
            }
        }

        [Display(Name = "EstimatedDistanceInMiles", Description = "Estimated distance of run in miles.")]
        public double EstimatedDistanceInMiles
        {
            get
            {
                return this._estDistMiles;
            }
            set
            {
                this._estDistMiles = value;
                this.OnPropertyChanged("EstimatedDistanceInMiles");
            }
        }

        [Display(Name = "TotalEstimatedDistanceInMiles", Description = "Estimated distance of run including pull-in in miles.")]
        public double TotalEstimatedDistanceInMiles
        {
            get
            {
                return this._totalEstDistMiles;
            }
            set
            {
                this._totalEstDistMiles = value;
                this.OnPropertyChanged("TotalEstimatedDistanceInMiles");
            }
        }

        [Display(Name = "NumTrip", Description = "Number of trips on this run.")]
        public int NumTrip
        {
            get
            {
                return this._numTrip;
            }
            set
            {
                this._numTrip = value;
                this.OnPropertyChanged("NumTrip");
            }
        }

        [Display(Name = "UnperformedTrips", Description = "Number of trips unperformed on this run.")]
        public int UnperformedTrips
        {
            get
            {
                return this._UnperformedTrips;
            }
            set
            {
                this._UnperformedTrips = value;
                this.OnPropertyChanged("UnperformedTrips");
            }
        }
        #endregion

        #region IRun Members

        public string CapacityType
        {
            get;
            set;
        }

        public DateTime FromDateTime
        {
            get;
            set;
        }

        public DateTime ToDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Start garage. Both constructors give the run its own NAddressLocation object instead of
        /// holding the source's instance.
        /// </summary>
        public NAddressLocation GarageAddressLocation
        {
            get;
            set;
        }

        /// <summary>
        /// Return garage, built the same way as GarageAddressLocation in both constructors.
        /// </summary>
        public NAddressLocation ToGarageAddressLocation
        {
            get;
            set;
        }

        /// <summary>Routed travel times to each event of the run, by ServiceId (TravelTimeTool); null when not in use.</summary>
        public Dictionary<int, TimeSpan> TravelTimes { get; set; }

        /// <summary>
        /// Several lookups use list position rather than EventSequence: the last arrived event, the
        /// next empty or loaded event, and the final NoSoonerThan. Their results therefore depend
        /// on the list being kept in sequence order.
        /// </summary>
        public List<IRunEvent> Events
        {
            get;
            set;
        }

        /// <summary>
        /// Null when the NRun has no polygon. The copy constructor hands the same instance to the
        /// copy.
        /// </summary>
        public SVPolygon ServiceAreaPolygon
        {
            get;
            set;
        }

        /// <summary>
        /// Planning violation flags, read by UpdateSummary and UpdateViolationBrushes. Nothing in
        /// this class computes them; they come from NRun or from the source run.
        /// </summary>
        public bool HasCapacityViolation
        {
            get;
            set;
        }

        public bool HasOBTViolation
        {
            get;
            set;
        }

        public bool HasSchLateViolation
        {
            get;
            set;
        }

        public bool HasPickupSchLateViolation
        {
            get;
            set;
        }

        public bool HasSchEarlyViolation
        {
            get;
            set;
        }

        /// <summary>
        /// Planned totals taken from the run data. The OTP totals that follow are recomputed by
        /// UpdateRunRealtimeViolation from unperformed events only.
        /// </summary>
        public double SchLateViolationTotalMinutes
        {
            get;
            set;
        }

        /// <summary>
        /// Reset and summed again on each UpdateStatus pass. It feeds CurOTPStatus,
        /// OTPViolationString and OTPViolationBrush.
        /// </summary>
        public double OTPSchLateViolationTotalMinutes
        {
            get;
            set;
        }

        public double PickupSchLateViolationTotalMinutes
        {
            get;
            set;
        }

        public double SchEarlyViolationTotalMinutes
        {
            get;
            set;
        }

        public double OTPSchEarlyViolationTotalMinutes
        {
            get;
            set;
        }

        public double OBTViolationTotalMinutes
        {
            get;
            set;
        }

        public int? FundingSourceId
        {
            get;
            set;
        }

        public int? OdometerBegin
        {
            get;
            set;
        }

        public int? OdometerEnd
        {
            get;
            set;
        }

        /// <summary>
        /// Null unless both readings exist. A start of 10500 and an end of 10620 give 120.
        /// </summary>
        public int? TotalOdometer
        {
            get { return OdometerBegin != null && OdometerEnd != null ? OdometerEnd - OdometerBegin : null; }
        }

        public int? TotalMiles
        {
            get;
            set;
        }

        /// <summary>
        /// The pull-out and pull-in time and coordinates come only from NRun. UpdateStatus reads
        /// pull-out and pull-in state from the events instead.
        /// </summary>
        public DateTime? PulloutDateTime
        {
            get;
            set;
        }

        public double? PulloutLat
        {
            get;
            set;
        }

        public double? PulloutLon
        {
            get;
            set;
        }

        public DateTime? PullinDateTime
        {
            get;
            set;
        }

        public double? PullinLat
        {
            get;
            set;
        }

        public double? PullinLon
        {
            get;
            set;
        }

        /// <summary>
        /// The list reference is taken as is from the NRun or from the source run, so both objects
        /// hold the same list.
        /// </summary>
        public List<int> ExclusiveToFundingSourceIds
        {
            get;
            set;
        }
        /// <summary>
        /// Also passed to each SchEvent that the NRun constructor builds.
        /// </summary>
        public bool InDispatch
        {
            get;
            set;
        }

        /// <summary>
        /// Cache for the employee email fetched from the service. It stays empty until the lookup
        /// answers with a result.
        /// </summary>
        private string _validEmail = string.Empty;
        public string ValidEmail
        {
            get
            {
                // A read with an empty cache and a non-empty Email starts an async lookup and
                // returns the current empty value at once. The real address arrives later through
                // a ValidEmail change notification.
                if (String.IsNullOrEmpty(_validEmail) && !String.IsNullOrEmpty(_email))
                    GetValidEmailForEmployee();

                return _validEmail;
            }
            set
            {
                _validEmail = value;
                this.OnPropertyChanged("ValidEmail");
            }

        }

        #endregion
            
        #region "Constructors"
        /// <summary>
        /// Leaves every property at its default, including a null Events list. UpdateSummary and
        /// UpdateEstimatedDistance return early until Events is assigned.
        /// </summary>
        public SchRun()
        {

        }

        /// <summary>
        /// Copy constructor for scenario management
        /// </summary>
        public SchRun(SchRun copyFromRun)
        {
            // Values of reference type, such as brushes, the polygon, the funding-source list and
            // PendingMessages, are shared with the source, while the garage locations and events
            // are rebuilt. The setters raise no notifications here, because nothing can be
            // subscribed while the constructor runs.
            this.VehicleGroupId = copyFromRun.VehicleGroupId;
            this.ExclusiveToFundingSourceIds = copyFromRun.ExclusiveToFundingSourceIds;

            this.BackgroundBrush = copyFromRun.BackgroundBrush;

            this.ServiceAreaPolygon = copyFromRun.ServiceAreaPolygon;
            this.ButtonStyle = copyFromRun.ButtonStyle;

            this.CapacityType = copyFromRun.CapacityType;

            this.CurOnBoard = copyFromRun.CurOnBoard;

            this.DirverMiddleName = copyFromRun.DirverMiddleName;
            this.DriverFirstName = copyFromRun.DriverFirstName;
            this.DriverLastName = copyFromRun.DriverLastName;
            this.DriverNameSummary = copyFromRun.DriverNameSummary;

            this.Email = copyFromRun.Email;
            this.EmployeeId = copyFromRun.EmployeeId;
            this.EstimatedDistanceInMiles = copyFromRun.EstimatedDistanceInMiles;
            this.TotalEstimatedDistanceInMiles = copyFromRun.TotalEstimatedDistanceInMiles;

            this.FromDateTime = copyFromRun.FromDateTime;
            // The source's GarageAddressLocation and ToGarageAddressLocation must be non-null,
            // because the clones below read their fields with no null check.
            this.FundingSourceId = copyFromRun.FundingSourceId;

            //clone it.
            this.GarageAddressLocation = new NAddressLocation()
            {
                Address = copyFromRun.GarageAddressLocation.Address,
                Address1 = copyFromRun.GarageAddressLocation.Address1,
                AddressSummary = copyFromRun.GarageAddressLocation.AddressSummary,
                City = copyFromRun.GarageAddressLocation.City,
                Latitude = copyFromRun.GarageAddressLocation.Latitude,
                LocationName = copyFromRun.GarageAddressLocation.LocationName,
                Longitude = copyFromRun.GarageAddressLocation.Longitude,
                State = copyFromRun.GarageAddressLocation.State,
                X = copyFromRun.GarageAddressLocation.X,
                Y = copyFromRun.GarageAddressLocation.Y,
                Zip = copyFromRun.GarageAddressLocation.Zip
            };

            // Statuses, flags and brushes are copied as they stand. The copy is not evaluated
            // again until UpdateStatus runs on it.
            this.CurrentRunStatus = copyFromRun.CurrentRunStatus;
            this.CurrentGPSPositionStatus = copyFromRun.CurrentGPSPositionStatus;
            this.CurrentLoginStatus = copyFromRun.CurrentLoginStatus;


            this.GPSCurrentBrush = copyFromRun.GPSCurrentBrush;

            this.HasCapacityViolation = copyFromRun.HasCapacityViolation;
            this.HasOBTViolation = copyFromRun.HasOBTViolation;
            this.HasPendingMessages = copyFromRun.HasPendingMessages;
            this.HasPickupSchLateViolation = copyFromRun.HasPickupSchLateViolation;
            this.HasSchEarlyViolation = copyFromRun.HasSchEarlyViolation;
            this.HasSchLateViolation = copyFromRun.HasSchLateViolation;

            this.IsCanceled = copyFromRun.IsCanceled;

            this.WasSmartphoneLogin = copyFromRun.WasSmartphoneLogin;

            this.LastModDateTime = copyFromRun.LastModDateTime;
            this.LastPerformedString = copyFromRun.LastPerformedString;
            this.LastPing = copyFromRun.LastPing;

            this.MapDisplay = copyFromRun.MapDisplay;
            this.MapDisplayPolygon = copyFromRun.MapDisplayPolygon;
            this.MapDisplayVehicle = copyFromRun.MapDisplayVehicle;

            this.MinutesEmpty = copyFromRun.MinutesEmpty;
            this.MinutesToEmpty = copyFromRun.MinutesToEmpty;

            // NumTrip is copied as a plain value. The copy's trip count therefore matches the
            // source's until UpdateSummary or UpdateStatus recomputes it from the cloned events.
            this.NumTrip = copyFromRun.NumTrip;

            this.OBTViolationTotalMinutes = copyFromRun.OBTViolationTotalMinutes;

            // The copy gets the very same PendingMessages collection, so a message added through
            // either run shows up in both.
            this.PendingMessages = copyFromRun.PendingMessages;
            this.PickupSchLateViolationTotalMinutes = copyFromRun.PickupSchLateViolationTotalMinutes;

            this.ReverseGeoCode = copyFromRun.ReverseGeoCode;
            this.RunId = copyFromRun.RunId;
            this.Events = new List<IRunEvent>();
            this.RunName = copyFromRun.RunName;

            this.SchEarlyViolationTotalMinutes = copyFromRun.SchEarlyViolationTotalMinutes;
            this.SchLateViolationTotalMinutes = copyFromRun.SchLateViolationTotalMinutes;
            this.SchStatusBrush = copyFromRun.SchStatusBrush;
            this.SendEmail = copyFromRun.SendEmail;
            // Assigning SignatureStrokes makes the copy render its own bitmap through a new
            // SignatureCreator instead of sharing the source's image.
            this.SignatureStrokes = copyFromRun.SignatureStrokes;
            this.Slack = copyFromRun.Slack;
            this.Summary = copyFromRun.Summary;

            this.ToDateTime = copyFromRun.ToDateTime;

            //clone it.
            this.ToGarageAddressLocation = new NAddressLocation()
            {
                Address = copyFromRun.ToGarageAddressLocation.Address,
                AddressSummary = copyFromRun.ToGarageAddressLocation.AddressSummary,
                Address1 = copyFromRun.ToGarageAddressLocation.Address1,
                City = copyFromRun.ToGarageAddressLocation.City,
                Latitude = copyFromRun.ToGarageAddressLocation.Latitude,
                LocationName = copyFromRun.ToGarageAddressLocation.LocationName,
                Longitude = copyFromRun.ToGarageAddressLocation.Longitude,
                State = copyFromRun.ToGarageAddressLocation.State,
                X = copyFromRun.ToGarageAddressLocation.X,
                Y = copyFromRun.ToGarageAddressLocation.Y,
                Zip = copyFromRun.ToGarageAddressLocation.Zip
            };

            this.ToolTipGPSStatus = copyFromRun.ToolTipGPSStatus;
            this.VehicleId = copyFromRun.VehicleId;
            this.VehicleName = copyFromRun.VehicleName;
            this.ViolationBrush = copyFromRun.ViolationBrush;
            this.ViolationString = copyFromRun.ViolationString;

            this.Events = new List<IRunEvent>();

            //now clone the events
            foreach (SchEvent sch in copyFromRun.Events)
            {
                // Builds a new SchEvent for each source event, with a fresh EventLocation. The
                // loop variable's SchEvent type casts every item, so any other IRunEvent type
                // throws InvalidCastException, and a null EventLocation throws when its fields are
                // read.
                this.Events.Add(new SchEvent()
                {
                    FundingSourceId = sch.FundingSourceId,
                    PayeeFundingSourceId = sch.PayeeFundingSourceId,
                    CanInsertBreak = sch.CanInsertBreak,
                    AdditionalPassengerString = sch.AdditionalPassengerString,
                    ArriveLat = sch.ArriveLat,
                    ArriveLon = sch.ArriveLon,
                    ArriveDateTime = sch.ArriveDateTime,
                    ETA = sch.ETA,
                    GPSDistArrive = sch.GPSDistArrive,
                    CurrentEventButtonStatus = sch.CurrentEventButtonStatus,
                    CanCancel = sch.CanCancel,
                    CanEdit = sch.CanEdit,
                    CanPerform = sch.CanPerform,
                    CanUnschedule = sch.CanUnschedule,
                    Comment = sch.Comment,
                    CustomerId = sch.CustomerId,
                    Distance = sch.Distance,
                    Driver = sch.Driver,
                    DriverEmployeeId = sch.DriverEmployeeId,
                    DriverReqCancel = sch.DriverReqCancel,
                    DropoffCanceled = sch.DropoffCanceled,
                    EventLocation = new NAddressLocation()
                    {
                        Address = sch.EventLocation.Address,
                        Address1 = sch.EventLocation.Address1,
                        AddressSummary = sch.EventLocation.AddressSummary,
                        City = sch.EventLocation.City,
                        Latitude = sch.EventLocation.Latitude,
                        LocationName = sch.EventLocation.LocationName,
                        Longitude = sch.EventLocation.Longitude,
                        State = sch.EventLocation.State,
                        X = sch.EventLocation.X,
                        Y = sch.EventLocation.Y,
                        Zip = sch.EventLocation.Zip
                    },
                    EventName = sch.EventName,
                    EventPerformStatus = sch.EventPerformStatus,
                    EventSequence = sch.EventSequence,
                    EventType = sch.EventType,
                    GPSDistPerform = sch.GPSDistPerform,
                    HasCapacityViolation = sch.HasCapacityViolation,
                    HasOBTViolation = sch.HasOBTViolation,
                    HasSchEarlyViolation = sch.HasSchEarlyViolation,
                    HasSchLateViolation = sch.HasSchLateViolation,
                    ImageUnschedule = sch.ImageUnschedule,
                    IsCanceled = sch.IsCanceled,
                    MapButton = sch.MapButton,
                    MouseEnter = sch.MouseEnter,
                    NoLaterThan = sch.NoLaterThan,
                    NoSoonerThan = sch.NoSoonerThan,
                    OBTViolationTotalMinutes = sch.OBTViolationTotalMinutes,
                    OnBoard = sch.OnBoard,
                    PerformLat = sch.PerformLat,
                    PerformLon = sch.PerformLon,
                    PerformDateTime = sch.PerformDateTime,
                    PerformTooltip = sch.PerformTooltip,
                    Phone = sch.Phone,

                    RecurringParentId = sch.RecurringParentId,

                    ReqTime = sch.ReqTime,
                    RunId = sch.RunId,
                    SchEarlyViolationTotalMinutes = sch.SchEarlyViolationTotalMinutes,
                    SchLateViolationTotalMinutes = sch.SchLateViolationTotalMinutes,
                    ServiceId = sch.ServiceId,
                    SpaceType = sch.SpaceType,
                    TestString = sch.TestString,
                    TravelTime = sch.TravelTime,
                    TravelTimeString = sch.TravelTimeString,
                    TripGUID = sch.TripGUID,
                    Violation = sch.Violation
                });
            }
        }
        #endregion

        #region "Functions"
        /// <summary>
        /// Recomputes run, login, GPS and OTP statuses together with the on-board, minute and
        /// colour values from Events, LastPing, PendingMessages and the optional break data. It
        /// then refreshes the violation brushes and the summary. Events must be non-null by the
        /// time UpdateRunRealtimeViolation runs, because that call sits outside the try block.
        /// </summary>
        internal void UpdateStatus(RunBreakInfo runBreakInfo = null)
        {
            // While the App is scheduling or showing scheduling results, nothing is recomputed and
            // every status keeps its previous value.
            if(((App)Application.Current).AreScheduling || ((App)Application.Current).DisplayingSchResults)
                return;
            // With no trips, the run is Empty once a pull-out has an arrival time, and
            // NotPulledOut otherwise. The method still goes on to the later steps, which may
            // replace this status.
            if (this.Events == null || this.Events.Count <= 2)
            {
                if (this.Events != null && this.Events.Where(x => x.EventType == RunEventEnum.RunEventType.PullOut && x.ArriveDateTime != null).Count() > 0)
                    CurrentRunStatus = RunStatus.Empty;
                else
                    CurrentRunStatus = RunStatus.NotPulledOut;
            }

            bool onBreak = false;
            bool breakLate = false;
            // pulledIn starts true and becomes false only when a pull-out event has no arrival
            // time. Later it decides between LoggedInPulledOut and LoggedIn.
            bool pulledIn = true;
            // Any exception inside this block is swallowed, for example from a null ETA read with
            // .Value or from a null message text. The steps after the failure are skipped, but the
            // GPS and violation steps below still run.
            try
            {
                if (this.Events != null)
                {
                    NumTrip = Convert.ToInt32((this.Events.Count - 2) / 2);
                    // Open dropoffs are those neither canceled nor performed. For example, 3 trips
                    // with 2 performed dropoffs and 1 canceled dropoff leave 0 open, which marks
                    // the schedule done.
                    UnperformedTrips = this.Events.Where(x => x.EventType == RunEventEnum.RunEventType.Dropoff && !x.IsCanceled && !x.PerformDateTime.HasValue).Count();
                    if (NumTrip > 0 && UnperformedTrips == 0)
                    {
                        CurrentLoginStatus = LoginStatus.EventsComplete;
                        // A finished run is split by whether any pull-in event has a perform time.
                        if (this.Events.Where(x => x.EventType == RunEventEnum.RunEventType.PullIn && x.PerformDateTime.HasValue).Count() > 0)
                            CurrentRunStatus = RunStatus.DoneWithSchedulePulledIn;
                        else
                            CurrentRunStatus = RunStatus.DoneWithScheduleNotPulledIn;
                    }
                    else
                    {
                        // Only the first pull-out in list order is checked. A run with no pull-out
                        // keeps whatever status it had here.
                        var pullout = this.Events.Where(x => x.EventType == RunEventEnum.RunEventType.PullOut).FirstOrDefault();
                        if (pullout != null)
                        {
                            var pulloutArrival = pullout.ArriveDateTime;
                            if (!pulloutArrival.HasValue)
                            {
                                pulledIn = false;
                                CurrentRunStatus = RunStatus.NotPulledOut;
                            }
                        }
                    }
                    // Used only for the travel-time estimate to the next pickup further down.
                    var geo = new SchAlgoLib.Model.GeometricsBLL();

                    // The last event in list order that has an arrival or perform time marks where
                    // the run currently is.
                    var lastArrivedOrPerformed = this.Events.Where(x => x.ArriveDateTime != null || x.PerformDateTime != null).LastOrDefault();
                    // The chained assignment resets all three values to null, so stale minutes
                    // never survive a pass that does not recompute them.
                    CurOnBoard = MinutesToEmpty = MinutesEmpty = null;
                    if (lastArrivedOrPerformed != null)
                    {
                        if (lastArrivedOrPerformed != null)
                        {
                            // A break is modelled as a pickup and a dropoff with space type
                            // "[BRK]". When the last event reached is a break pickup, the driver
                            // counts as on break.
                            onBreak = (lastArrivedOrPerformed.SpaceType == "[BRK]" && lastArrivedOrPerformed.EventType == RunEventEnum.RunEventType.Pickup);
                            if (onBreak)
                            {
                                // Takes the NoLaterThan of the earliest unarrived break dropoff,
                                // by sequence, and compares it with the client's current time to
                                // set breakLate.
                                var nextShouldBeBreakEvent = this.Events.Where(x => x.SpaceType == "[BRK]" && x.EventType == RunEventEnum.RunEventType.Dropoff && x.ArriveDateTime == null).OrderBy(x => x.EventSequence).Select(x => x.NoLaterThan).FirstOrDefault();
                                if (nextShouldBeBreakEvent.HasValue && nextShouldBeBreakEvent.Value > UtilTool.NowForClient())
                                    breakLate = true;
                            }
                            if (lastArrivedOrPerformed.PerformDateTime != null)
                                LastPerformedString = lastArrivedOrPerformed.EventName;
                            else
                                LastPerformedString = "Arrived! " + lastArrivedOrPerformed.EventName;
                        }
                        else
                        {
                            LastPerformedString = string.Empty;
                        }

                        // The lowest-sequence event with neither an arrival nor a perform time is
                        // treated as the next stop, and its name fills ReverseGeoCode.
                        IRunEvent nextEventNotArrivedOrPerformed = this.Events.Where(x => x.ArriveDateTime == null && x.PerformDateTime == null).OrderBy(x => x.EventSequence).FirstOrDefault();

                        if (nextEventNotArrivedOrPerformed != null)
                            ReverseGeoCode = nextEventNotArrivedOrPerformed.EventName;

                        // The assignment inside the condition both stores the last event's OnBoard
                        // in CurOnBoard and tests it. A positive count makes the run Loaded.
                        if ((CurOnBoard = lastArrivedOrPerformed.OnBoard) > 0)
                        {
                            CurrentRunStatus = RunStatus.Loaded;

                            // The first later non-canceled event in list order with OnBoard 0 is
                            // where the run expects to be empty. If there is none, both minute
                            // values stay null.
                            var nextEmptyOnSch = this.Events.Where(x => x.EventSequence > lastArrivedOrPerformed.EventSequence && x.OnBoard == 0 && !x.IsCanceled).FirstOrDefault();
                            if (nextEmptyOnSch != null)
                            {
                                DateTime EmptyGoal;
                                TimeSpan diff;
                                EmptyGoal = nextEmptyOnSch.ETA.Value;
                                diff = EmptyGoal - UtilTool.NowForClient();
                                // Convert.ToInt32 rounds to the nearest minute, with ties going to
                                // the even number. An ETA 44.6 minutes away gives 45, and an ETA
                                // already passed becomes 0 after the clamp below.
                                MinutesToEmpty = Convert.ToInt32(diff.TotalMinutes);
                                if (MinutesToEmpty < 0)
                                    MinutesToEmpty = 0;

                                // After the run empties, the next loaded event marks when the idle
                                // window ends; without one, the last event's NoSoonerThan is used.
                                // Example: now 10:05, empty ETA 10:30 and next loaded ETA 11:50
                                // give MinutesToEmpty 25 and MinutesEmpty 105.
                                var nextLoadedOn = this.Events.Where(x => x.EventSequence > nextEmptyOnSch.EventSequence && x.OnBoard > 0 && !x.IsCanceled).FirstOrDefault();
                                DateTime LoadedGoal;
                                if (nextLoadedOn != null)
                                {
                                    LoadedGoal = nextLoadedOn.ETA.Value;
                                }
                                else
                                {
                                    // NoSoonerThan.Value throws when the last event has no value,
                                    // and the outer catch absorbs that.
                                    LoadedGoal = Events[Events.Count - 1].NoSoonerThan.Value;
                                }

                                diff = LoadedGoal - UtilTool.NowForClient();
                                MinutesEmpty = Convert.ToInt32(diff.TotalMinutes);
                                if (MinutesEmpty < 0)
                                    MinutesEmpty = 0;
                            }
                        }
                        else
                        {
                            // With nobody aboard, the next open pickup, by sequence, decides
                            // whether the driver should already be on the way.
                            var nextPickup = this.Events.Where(x => x.EventType == RunEventEnum.RunEventType.Pickup && (x.PerformDateTime == null && !x.IsCanceled)).OrderBy(x => x.EventSequence).FirstOrDefault();
                            // Am I Virtually enroute to my next destination?
                            if (nextPickup != null && LastPing != null)
                            {
                                TimeSpan travelTime;
                                TimeSpan lateOrEarly;

                                NLocation from = new NLocation(LastPing.Latitude, LastPing.Longitude);
                                NLocation to = new NLocation(nextPickup.EventLocation.Latitude, nextPickup.EventLocation.Longitude);

                                // The travel time is estimated from the ping's position and
                                // timestamp, not from the current clock.
                                travelTime = geo.TravelTime(from, to, LastPing.DateTime);

                                lateOrEarly = nextPickup.ETA.Value - LastPing.DateTime;

                                // EnRoute when the pickup ETA is at most 15 minutes after the
                                // ping, or within the travel time. ETA 10:40 and a ping at 10:20
                                // give 20 minutes: EnRoute with a 25-minute drive, but not with a
                                // 12-minute one.
                                if ((lateOrEarly.TotalMinutes <= 15) || (lateOrEarly.TotalMinutes <= travelTime.TotalMinutes))
                                    CurrentRunStatus = RunStatus.EnRoute;
                            }

                            // Done states and EnRoute are kept; any other status while the run is
                            // empty becomes Empty.
                            if (CurrentRunStatus != RunStatus.DoneWithScheduleNotPulledIn && CurrentRunStatus != RunStatus.DoneWithSchedulePulledIn && CurrentRunStatus != RunStatus.EnRoute)
                                CurrentRunStatus = RunStatus.Empty;

                            CurOnBoard = 0;
                            MinutesToEmpty = 0;

                            // Here any later non-canceled event counts, so MinutesEmpty measures
                            // the time until the next scheduled stop.
                            var nextEmptyOnSch = this.Events.Where(x => x.EventSequence > lastArrivedOrPerformed.EventSequence && !x.IsCanceled).FirstOrDefault();
                            if (nextEmptyOnSch != null)
                            {
                                DateTime Goal;
                                Goal = nextEmptyOnSch.ETA.Value;
                                TimeSpan diff;
                                diff = Goal - UtilTool.NowForClient();
                                MinutesEmpty = Convert.ToInt32(diff.TotalMinutes);
                                if (MinutesEmpty < 0)
                                    MinutesEmpty = 0;
                            }
                        }

                        // Establish Status Color
                        if (CurOnBoard == 0)
                        {
                            // Empty runs are green when at least 60 idle minutes lie ahead, and
                            // red otherwise. A null MinutesEmpty compares as false and so gives
                            // red.
                            if (MinutesEmpty >= 60)
                                SchStatusBrush = new SolidColorBrush(Color.FromArgb(255, 124, 252, 0));
                            else
                            {
                                SchStatusBrush = new SolidColorBrush(Colors.Red);
                            }
                        }
                        else
                        {
                            // Loaded runs turn yellow only when they empty within 30 minutes and
                            // then stay idle for at least 90. Every other case is red, including a
                            // null MinutesToEmpty. For example, 20 and 95 give yellow, 20 and 60
                            // give red, and 45 gives red.
                            if (MinutesToEmpty > 120)
                            {
                                SchStatusBrush = new SolidColorBrush(Colors.Red);
                            }
                            else
                            {
                                if (MinutesToEmpty <= 30)
                                {
                                    if (MinutesEmpty >= 90)
                                    {
                                        SchStatusBrush = new SolidColorBrush(Colors.Yellow);
                                    }
                                    else
                                    {
                                        SchStatusBrush = new SolidColorBrush(Colors.Red);
                                    }
                                }
                                else
                                {
                                    SchStatusBrush = new SolidColorBrush(Colors.Red);
                                }
                            }
                        }
                        // Cancelled events updated in case of unscheduling
                        foreach (var canceledDropoff in this.Events.Where(x => x.IsCanceled))
                        {
                            // Single throws when no pickup, or more than one, shares the TripGUID.
                            // The empty catch skips that trip and goes on with the rest, and the
                            // match is cast to SchEvent to set DropoffCanceled.
                            try
                            {
                                ((SchEvent)this.Events.Where(x => x.TripGUID == canceledDropoff.TripGUID && x.EventType == RunEventEnum.RunEventType.Pickup).Single()).DropoffCanceled = true;
                            }
                            catch { }
                        }
                    }
                    else
                        SchStatusBrush = null;

                }
                // Precedence is: on break, then break late, then schedule complete, then the
                // message-based login check. This chain runs even when Events is null.
                if (onBreak)
                    CurrentLoginStatus = LoginStatus.OnBreak;
                else if (breakLate)
                    CurrentLoginStatus = LoginStatus.OnBreakLate;
                else if (CurrentRunStatus == RunStatus.DoneWithScheduleNotPulledIn ||
                    CurrentRunStatus == RunStatus.DoneWithSchedulePulledIn)
                    CurrentLoginStatus = LoginStatus.EventsComplete;
                else if (IsCurrentlyLoggedInBasedOnMessages())
                {
                    if (pulledIn)
                        CurrentLoginStatus = LoginStatus.LoggedInPulledOut;
                    else
                        CurrentLoginStatus = LoginStatus.LoggedIn;
                }
                else
                {
                    CurrentLoginStatus = LoginStatus.NotLoggedIn;
                }

            }
            catch
            {
            }

            // The break and GPS block needs a run that is not NotPulledOut and a ping dated after
            // local midnight today. Otherwise the GPS status and tooltip keep their old values.
            if (CurrentRunStatus != RunStatus.NotPulledOut && this.LastPing != null && this.LastPing.DateTime > DateTime.Today)
            {
                // An open break in the caller's RunBreakInfo overrides the login status set above.
                // The limit is 60 minutes unless MaxBreakMinutes is given, so a break started at
                // 12:00 with a 45-minute limit counts as late at 12:50.
                if (runBreakInfo != null && runBreakInfo.BreakStart != null && runBreakInfo.BreakEnd == null)
                {
                    TimeSpan breakMax = TimeSpan.FromMinutes(60);
                    if (runBreakInfo.MaxBreakMinutes != null)
                        breakMax = TimeSpan.FromMinutes((double)runBreakInfo.MaxBreakMinutes);

                    if (UtilTool.NowForClient() - runBreakInfo.BreakStart > breakMax)
                        CurrentLoginStatus = LoginStatus.OnBreakLate;
                    else
                        CurrentLoginStatus = LoginStatus.OnBreak;
                }

                // Ping age bands: up to 10 minutes is online, up to 30 is stale, and anything
                // older is gone.
                double lastping = this.LastPing.MinutesEllapsed;
                // set current GPS status
                if (lastping <= 10)
                {
                    // Below 1 mph the vehicle counts as stopped and shows no heading. Otherwise
                    // one of eight compass codes selects a heading status, and any other direction
                    // text falls back to plain online.
                    if (this.LastPing.Speed < 1)
                        CurrentGPSPositionStatus = GPSPositionStatus.GPSOnLine;
                    else
                    {
                        switch (this.LastPing.Direction)
                        {
                            case "N":
                                CurrentGPSPositionStatus = GPSPositionStatus.GPSOnLineN;
                                break;
                            case "S":
                                CurrentGPSPositionStatus = GPSPositionStatus.GPSOnLineS;
                                break;
                            case "E":
                                CurrentGPSPositionStatus = GPSPositionStatus.GPSOnLineE;
                                break;
                            case "W":
                                CurrentGPSPositionStatus = GPSPositionStatus.GPSOnLineW;
                                break;
                            case "NE":
                                CurrentGPSPositionStatus = GPSPositionStatus.GPSOnLineNE;
                                break;
                            case "SE":
                                CurrentGPSPositionStatus = GPSPositionStatus.GPSOnLineSE;
                                break;
                            case "SW":
                                CurrentGPSPositionStatus = GPSPositionStatus.GPSOnLineSW;
                                break;
                            case "NW":
                                CurrentGPSPositionStatus = GPSPositionStatus.GPSOnLineNW;
                                break;
                            default:
                                CurrentGPSPositionStatus = GPSPositionStatus.GPSOnLine;
                                break;
                        }
                    }
                }
                else
                {
                    if (lastping <= 30)
                        CurrentGPSPositionStatus = GPSPositionStatus.GPSStale;
                    else
                    {
                        CurrentGPSPositionStatus = GPSPositionStatus.GPSGone;
                        // Losing GPS clears only a plain LoggedIn. LoggedInPulledOut and the break
                        // states stay as they are.
                        if (CurrentLoginStatus == LoginStatus.LoggedIn)
                            CurrentLoginStatus = LoginStatus.NotLoggedIn;
                    }
                }

                // A finished, pulled-in run is shown as Idle whatever the age of the ping.
                if (this.CurrentRunStatus == RunStatus.DoneWithSchedulePulledIn)
                    CurrentGPSPositionStatus = GPSPositionStatus.Idle;

                // Speed is rounded to whole mph, and the heading is added only above 1 mph. A ping
                // at 32.4 mph heading NE gives "32 mph NE, " followed by the App's FormatTimeSpan
                // text for the elapsed minutes.
                this.ToolTipGPSStatus = LastPing.Speed.ToString("f0") + " mph " + (LastPing.Speed > 1 ? LastPing.Direction : string.Empty) + ", " + ((App)Application.Current).FormatTimeSpan(TimeSpan.FromMinutes(LastPing.MinutesEllapsed)) + " since last GPS reading";
            }

            // Recomputes the OTP totals first, because UpdateViolationBrushes and the OTP status
            // below both read them.
            UpdateRunRealtimeViolation(this);

            // This call also runs UpdateSummary, so the violation strings and the summary follow
            // from the fresh totals.
            UpdateViolationBrushes(this);
            // Late wins over early, so with 3 late minutes and 5 early minutes the status is Late.
            if (OTPSchLateViolationTotalMinutes > 0)
            {
                CurOTPStatus = OTPStatus.Late;
            }
            else if (OTPSchEarlyViolationTotalMinutes > 0)
            {
                CurOTPStatus = OTPStatus.Early;
            }
            else
                CurOTPStatus = OTPStatus.OnTime;
        }

        /// <summary>
        /// Decides the login state from driver messages alone. UpdateStatus asks it only after the
        /// break and completion checks fail.
        /// </summary>
        private bool IsCurrentlyLoggedInBasedOnMessages()
        {
            bool isLogged = false;
            if (this.PendingMessages != null && this.PendingMessages.Count > 0)
            {
                // Compares the latest driver message containing "Login" with the latest one
                // containing "Logoff". Contains is case-sensitive. A logoff with the same
                // timestamp as the login still counts as logged in, because the logoff must be
                // strictly later. With no messages, the driver is not logged in.
                DateTime? login = this.PendingMessages.Where(x => x.MessageType == MDCMessage.Type.Driver && x.MessageText.Contains("Login")).OrderBy(x => x.MessageDateTime).Select(x => (DateTime?)x.MessageDateTime).LastOrDefault();
                DateTime? logoff = this.PendingMessages.Where(x => x.MessageType == MDCMessage.Type.Driver && x.MessageText.Contains("Logoff")).OrderBy(x => x.MessageDateTime).Select(x => (DateTime?)x.MessageDateTime).LastOrDefault();
                if (login != null)
                {
                    isLogged = true;
                    if (logoff != null && (DateTime)logoff > (DateTime)login)
                        isLogged = false;
                }
            }
            return isLogged;
        }

        /// <summary>
        /// Starts an async employee lookup through the App's service client, passing the App's
        /// token, the user's client id and this run's EmployeeId. The reply is handled by
        /// Service_GetEmployeeAuthorizationDetailsCompleted.
        /// </summary>
        private void GetValidEmailForEmployee()
        {
            Service1Client client = ((App)Application.Current).GetSVServiceClient();

            client.GetEmployeeAuthorizationDetailsCompleted += Service_GetEmployeeAuthorizationDetailsCompleted;
            client.GetEmployeeAuthorizationDetailsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, EmployeeId);
        }

        /// <summary>
        /// Stores the service's email in the cache and raises ValidEmail so bindings read it again.
        /// A null result leaves the cache empty, so the next ValidEmail read asks the service
        /// again.
        /// </summary>
        void Service_GetEmployeeAuthorizationDetailsCompleted(object sender, GetEmployeeAuthorizationDetailsCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                _validEmail = e.Result.Email;
                this.OnPropertyChanged("ValidEmail");
            }
        }

        /// <summary>
        /// Builds a run from service data. It copies scalar fields, wraps each event in a SchEvent,
        /// builds new garage and polygon objects, and leaves the run, login and GPS statuses at
        /// Unknown until UpdateStatus runs.
        /// </summary>
        public SchRun(NRun run, bool inDispatch)
        {
            this.ExclusiveToFundingSourceIds = run.ExclusiveToFundingSourceIds;
            this.CurrentRunStatus = RunStatus.Unknown;
            this.CurrentLoginStatus = LoginStatus.Unknown;
            this.CurrentGPSPositionStatus = GPSPositionStatus.Unknown;

            this.RunName = run.RunName;

            this.InDispatch = inDispatch;
            this.FundingSourceId = run.FundingSourceId;
            this.IsCanceled = run.IsCanceled;

            this.WasSmartphoneLogin = run.WasSmartphoneLogin;

            this.SendEmail = true;// By default, email to driver goes out
            this.RunId = run.RunId;
            this.Email = run.DriverEmail;

            this.VehicleId = run.VehicleId;
            this.VehicleGroupId = run.VehicleGroupId;
            this.VehicleName = run.VehicleName;
            this.VehicleVIN = run.VIN;
            this.VehicleLPNum = run.VehicleLPNum;

            this.MapDisplay = run.MapDisplay;

            this.EmployeeId = run.EmployeeId;
            this.DriverFirstName = run.DriverFirstName;
            this.DriverLastName = run.DriverLastName;
            this.DirverMiddleName = run.DirverMiddleName;
            this.DriverNameSummary = run.DriverNameSummary;

            this.EstimatedDistanceInMiles = run.EstimatedDistanceInMiles;

            // The total distance adds up every event's Distance, including pull-out and pull-in,
            // and each event must be an NSchEvent for the cast. Without events the total stays 0,
            // while EstimatedDistanceInMiles still comes from the run.
            if (run.Events != null)
            {
                this.TotalEstimatedDistanceInMiles = run.Events.Select(x => ((NSchEvent)x).Distance).Sum();
            }

            this.CapacityType = run.CapacityType;

            this.FromDateTime = run.FromDateTime;
            this.ToDateTime = run.ToDateTime;

            // Each garage gets a new NAddressLocation built from the run's location rather than
            // the run's own object.
            this.GarageAddressLocation = new NAddressLocation(run.GarageAddressLocation);
            this.ToGarageAddressLocation = new NAddressLocation(run.ToGarageAddressLocation);

            this.LastModDateTime = run.LastModDateTime;

            // Setting SignatureStrokes also starts rendering the signature image from the run's
            // XAML strokes.
            this.SignatureStrokes = run.XAMLStrokes;

            this.Events = new List<IRunEvent>();

            if (run.Events != null)
            {
                foreach (var sch in run.Events)
                {
                    // RecurringParentId and the passenger text are filled in after the SchEvent
                    // constructor runs. A missing SpaceCountList is passed as null, and the total
                    // count output is discarded.
                    var schEvent = new SchEvent(sch, inDispatch);
                    schEvent.RecurringParentId = ((NSchEvent)sch).RecurringParentId;

                    int ignoreTotalCount;
                    schEvent.AdditionalPassengerString = SchTrip.CreateAdditionalPassengersString(sch.SpaceCountList == null ? null : sch.SpaceCountList.ToList(), out ignoreTotalCount);

                    this.Events.Add(schEvent);
                }
            }

            if (run.ServiceAreaPolygon != null)
            {
                // Left null when the run has no polygon.
                this.ServiceAreaPolygon = new SVPolygon(run.ServiceAreaPolygon);
            }

            // The planning violation flags and totals come from the run. The OTP totals stay 0
            // until UpdateStatus recomputes them.
            this.HasCapacityViolation = run.HasCapacityViolation;
            this.HasOBTViolation = run.HasOBTViolation;
            this.HasSchLateViolation = run.HasSchLateViolation;
            this.HasSchEarlyViolation = run.HasSchEarlyViolation;

            this.SchLateViolationTotalMinutes = run.SchLateViolationTotalMinutes;
            this.SchEarlyViolationTotalMinutes = run.SchEarlyViolationTotalMinutes;

            this.OdometerBegin = run.OdometerBegin;
            this.OdometerEnd = run.OdometerEnd;

            this.TotalMiles = run.TotalMiles;

            this.PulloutDateTime = run.PulloutDateTime;
            this.PulloutLat = run.PulloutLat;
            this.PulloutLon = run.PulloutLon;

            this.PullinDateTime = run.PullinDateTime;
            this.PullinLat = run.PullinLat;
            this.PullinLon = run.PullinLon;
        }
        #endregion

        #region IEditableObject Members

        /// <summary>
        /// Edits apply straight to the properties. These three members do nothing, so CancelEdit
        /// does not restore earlier values.
        /// </summary>
        void IEditableObject.BeginEdit()
        {

        }

        void IEditableObject.CancelEdit()
        {

        }

        void IEditableObject.EndEdit()
        {

        }

        #endregion

        #region "Implement IObservable"
        /// <summary>
        /// Copies the handler before the null check, so a concurrent unsubscribe cannot cause a
        /// null invocation. Application.Current is touched only when someone is subscribed, so the
        /// constructors never consult the App here.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;

            //do not fire property changes when scheduling, to avoid perf hit
            if (handler != null && !((App)Application.Current).AreScheduling)
                handler(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region "static functions"
        /// <summary>
        /// Adds up each run's stats for the same window using the SchDayStats + operator. An empty
        /// collection returns a fresh SchDayStats.
        /// </summary>
        public static SchDayStats GetStats(ObservableCollection<SchRun> runs, DateTime fromTime, DateTime toTime)
        {
            SchDayStats stats = new SchDayStats();

            foreach (var run in runs)
            {
                SchDayStats myStats = run.GetStats(fromTime, toTime);
                stats += myStats;
            }

            return stats;
        }

        /// <summary>
        /// Builds a fleet series of 14 hourly points, starting at 05:00 and ending at 18:00 on
        /// forDate. Each point covers the half-open hour across all runs, and the title carries the
        /// summed total.
        /// </summary>
        public static LineSeries GetLineSeries(ObservableCollection<SchRun> runs, DateTime forDate, SchDayStats.StatType statType)
        {
            List<DataPoint> points = new List<DataPoint>();

            // Only the date part of forDate is used; its time of day is replaced with 05:00.
            DateTime timeMarker = new DateTime(forDate.Year, forDate.Month, forDate.Day, 5, 0, 0);

            SchDayStats totalStats = new SchDayStats();

            for (int i = 0; i < 14; i++)
            {
                SchDayStats stats = new SchDayStats();

                foreach (var run in runs)
                {
                    // Every run is scanned once per hour, so one series makes 14 passes over all
                    // the runs.
                    stats += run.GetStats(timeMarker, timeMarker.AddHours(1));
                }

                totalStats += stats;

                double series = 0;
                switch (statType)
                {
                    case SchDayStats.StatType.AmbulatoryCount:
                        series = stats.Ambulatory;
                        break;
                    case SchDayStats.StatType.NonPassengerHours:
                        series = stats.NonPassengerHours.TotalHours;
                        break;
                    case SchDayStats.StatType.NonPassengerMiles:
                        series = stats.NonPassengerMiles;
                        break;
                    case SchDayStats.StatType.PassengerCount:
                        series = stats.PassengerCount;
                        break;
                    case SchDayStats.StatType.PassengerHours:
                        series = stats.PassengerHours.TotalHours;
                        break;
                    case SchDayStats.StatType.PassengerMiles:
                        series = stats.PassengerMiles;
                        break;
                    case SchDayStats.StatType.PassengersPerHoursDrivenWithAPassenger:
                        series = stats.PassengersPerHourOccupied;
                        break;
                    case SchDayStats.StatType.PassengersPerMilesDrivenWithAPaseenger:
                        series = stats.PassengersPerMileOccupied;
                        break;
                    case SchDayStats.StatType.PassengersPerTotalHours:
                        series = stats.PassengersPerTotalHours;
                        break;
                    case SchDayStats.StatType.PassengersPerTotalMiles:
                        series = stats.PassengersPerTotalMiles;
                        break;
                    case SchDayStats.StatType.StretcherCount:
                        series = stats.Stretcher;
                        break;
                    case SchDayStats.StatType.TotalHours:
                        series = stats.TotalHours.TotalHours;
                        break;
                    case SchDayStats.StatType.TotalMiles:
                        series = stats.TotalMiles;
                        break;
                    case SchDayStats.StatType.WheelChairCount:
                        series = stats.Wheelchair;
                        break;
                }

                points.Add(new DataPoint(OxyPlot.Axes.DateTimeAxis.ToDouble(timeMarker), series));

                timeMarker = timeMarker.AddHours(1);
            }

            // The total is read from the summed hourly stats. For the ratio types it therefore
            // follows how SchDayStats adds those fields, not a ratio computed over the whole day.
            double total = 0;
            switch (statType)
            {
                case SchDayStats.StatType.AmbulatoryCount:
                    total = totalStats.Ambulatory;
                    break;
                case SchDayStats.StatType.NonPassengerHours:
                    total = totalStats.NonPassengerHours.TotalHours;
                    break;
                case SchDayStats.StatType.NonPassengerMiles:
                    total = totalStats.NonPassengerMiles;
                    break;
                case SchDayStats.StatType.PassengerCount:
                    total = totalStats.PassengerCount;
                    break;
                case SchDayStats.StatType.PassengerHours:
                    total = totalStats.PassengerHours.TotalHours;
                    break;
                case SchDayStats.StatType.PassengerMiles:
                    total = totalStats.PassengerMiles;
                    break;
                case SchDayStats.StatType.PassengersPerHoursDrivenWithAPassenger:
                    total = totalStats.PassengersPerHourOccupied;
                    break;
                case SchDayStats.StatType.PassengersPerMilesDrivenWithAPaseenger:
                    total = totalStats.PassengersPerMileOccupied;
                    break;
                case SchDayStats.StatType.PassengersPerTotalHours:
                    total = totalStats.PassengersPerTotalHours;
                    break;
                case SchDayStats.StatType.PassengersPerTotalMiles:
                    total = totalStats.PassengersPerTotalMiles;
                    break;
                case SchDayStats.StatType.StretcherCount:
                    total = totalStats.Stretcher;
                    break;
                case SchDayStats.StatType.TotalHours:
                    total = totalStats.TotalHours.TotalHours;
                    break;
                case SchDayStats.StatType.TotalMiles:
                    total = totalStats.TotalMiles;
                    break;
                case SchDayStats.StatType.WheelChairCount:
                    total = totalStats.Wheelchair;
                    break;
            }

            // In OxyPlot's line tracker format, {2} is the X value, shown as hours and minutes,
            // and {4} is the Y value with up to three decimals. The title adds the total with two
            // decimals, as in "(12.50)".
            return new LineSeries()
            {
                Title = SchDayStats.StatTypeKnownAs(statType) + " (" + total.ToString("f2") + ")"
                ,
                ItemsSource = points,
                TrackerFormatString = "Time: {2:HH:mm}\nValue: {4:0.###}"

            };

        }

        /// <summary>
        /// Get stats from row data that can be graphed using OxyPlot
        /// </summary>
        public SchDayStats GetStats(DateTime fromTime, DateTime toTime)
        {
            SchDayStats stats = new SchDayStats();

            // The window is half-open, so an event with an ETA exactly at toTime belongs to the
            // next window, and events without an ETA are never counted. Events are processed in
            // list order, and each must be a SchEvent for the loop cast.
            var events = Events.Where(schEvent => schEvent.ETA >= fromTime && schEvent.ETA < toTime);

            DateTime lastTime = fromTime;
            // -1 marks that the load before the window is not known yet.
            int lastOnBoard = -1;

            foreach (SchEvent currentEvent in events)
            {
                // For the first event in the window, the latest earlier event by sequence that has
                // an ETA supplies the starting load and time. Without one, the window start is
                // treated as empty at fromTime.
                if (lastOnBoard == -1)
                {
                    var previousEvent = this.Events.Where(schEvents => schEvents.EventSequence < currentEvent.EventSequence && schEvents.ETA.HasValue).OrderByDescending(schEvents => schEvents.EventSequence).FirstOrDefault();
                    if (previousEvent != null)
                    {
                        lastOnBoard = previousEvent.OnBoard;
                        lastTime = previousEvent.ETA.Value;
                    }
                }


                TimeSpan travelTime = new TimeSpan();

                // The leg time can begin before fromTime, so a window can hold more than one hour.
                // Example: a previous ETA of 07:50 with 2 aboard and a pickup at 08:10 in the
                // 08:00 window, 4 miles away, count 20 minutes and 4 miles as passenger time. The
                // per-mile and per-hour ratios gain 0.5 and 6.
                travelTime = currentEvent.ETA.Value - lastTime;

                // Only pickups count as passengers. The space types "WCH", "AMB" and "STR" add to
                // the wheelchair, ambulatory and stretcher counts, and any other type adds to none
                // of them.
                stats.PassengerCount += currentEvent.EventType == RunEventEnum.RunEventType.Pickup ? 1 : 0;
                stats.Wheelchair += (currentEvent.EventType == RunEventEnum.RunEventType.Pickup && currentEvent.SpaceType == "WCH") ? 1 : 0;
                stats.Ambulatory += (currentEvent.EventType == RunEventEnum.RunEventType.Pickup && currentEvent.SpaceType == "AMB") ? 1 : 0;
                stats.Stretcher += (currentEvent.EventType == RunEventEnum.RunEventType.Pickup && currentEvent.SpaceType == "STR") ? 1 : 0;

                // The load is the on-board count after the previous event, meaning the riders
                // carried during this leg.
                if (lastOnBoard > 0)
                {
                    // Legs with zero distance or zero time are left out of the passenger totals
                    // and ratios, which avoids dividing by zero.
                    if (currentEvent.Distance > 0)
                    {
                        stats.PassengersPerMileOccupied += (double)lastOnBoard / currentEvent.Distance;
                        stats.PassengerMiles += currentEvent.Distance;
                    }

                    if (travelTime.TotalHours > 0)
                    {
                        stats.PassengersPerHourOccupied += (double)lastOnBoard / travelTime.TotalHours;
                        stats.PassengerHours += travelTime;
                    }
                }
                else
                {
                    // Legs with nobody aboard count as non-passenger time and miles. This includes
                    // a first leg whose starting load is unknown.
                    stats.NonPassengerHours += travelTime;
                    stats.NonPassengerMiles += currentEvent.Distance;
                }

                stats.TotalHours += travelTime;
                stats.TotalMiles += currentEvent.Distance;

                lastOnBoard = currentEvent.OnBoard;
                lastTime = currentEvent.ETA.Value;

            }

            // The overall ratios are set only when the divisor is positive; otherwise they keep
            // their SchDayStats default.
            if (stats.TotalMiles > 0)
                stats.PassengersPerTotalMiles = stats.PassengerCount / stats.TotalMiles;

            if (stats.TotalHours.TotalHours > 0)
                stats.PassengersPerTotalHours = stats.PassengerCount / stats.TotalHours.TotalHours;

            return stats;

        }

        /// <summary>
        /// Same 14 hourly points from 05:00 as the static GetLineSeries, but for this run alone,
        /// with the same title and tracker format.
        /// </summary>
        public LineSeries GetLineSeries(DateTime forDate, SchDayStats.StatType statType)
        {
            List<DataPoint> points = new List<DataPoint>();

            DateTime timeMarker = new DateTime(forDate.Year, forDate.Month, forDate.Day, 5, 0, 0);

            SchDayStats totalStats = new SchDayStats();

            for (int i = 0; i < 14; i++)
            {
                SchDayStats stats = GetStats(timeMarker, timeMarker.AddHours(1));

                totalStats += stats;

                double series = 0;
                switch (statType)
                {
                    case SchDayStats.StatType.AmbulatoryCount:
                        series = stats.Ambulatory;
                        break;
                    case SchDayStats.StatType.NonPassengerHours:
                        series = stats.NonPassengerHours.TotalHours;
                        break;
                    case SchDayStats.StatType.NonPassengerMiles:
                        series = stats.NonPassengerMiles;
                        break;
                    case SchDayStats.StatType.PassengerCount:
                        series = stats.PassengerCount;
                        break;
                    case SchDayStats.StatType.PassengerHours:
                        series = stats.PassengerHours.TotalHours;
                        break;
                    case SchDayStats.StatType.PassengerMiles:
                        series = stats.PassengerMiles;
                        break;
                    case SchDayStats.StatType.PassengersPerHoursDrivenWithAPassenger:
                        series = stats.PassengersPerHourOccupied;
                        break;
                    case SchDayStats.StatType.PassengersPerMilesDrivenWithAPaseenger:
                        series = stats.PassengersPerMileOccupied;
                        break;
                    case SchDayStats.StatType.PassengersPerTotalHours:
                        series = stats.PassengersPerTotalHours;
                        break;
                    case SchDayStats.StatType.PassengersPerTotalMiles:
                        series = stats.PassengersPerTotalMiles;
                        break;
                    case SchDayStats.StatType.StretcherCount:
                        series = stats.Stretcher;
                        break;
                    case SchDayStats.StatType.TotalHours:
                        series = stats.TotalHours.TotalHours;
                        break;
                    case SchDayStats.StatType.TotalMiles:
                        series = stats.TotalMiles;
                        break;
                    case SchDayStats.StatType.WheelChairCount:
                        series = stats.Wheelchair;
                        break;
                }

                points.Add(new DataPoint(OxyPlot.Axes.DateTimeAxis.ToDouble(timeMarker), series));

                timeMarker = timeMarker.AddHours(1);
            }

            double total = 0;
            switch (statType)
            {
                case SchDayStats.StatType.AmbulatoryCount:
                    total = totalStats.Ambulatory;
                    break;
                case SchDayStats.StatType.NonPassengerHours:
                    total = totalStats.NonPassengerHours.TotalHours;
                    break;
                case SchDayStats.StatType.NonPassengerMiles:
                    total = totalStats.NonPassengerMiles;
                    break;
                case SchDayStats.StatType.PassengerCount:
                    total = totalStats.PassengerCount;
                    break;
                case SchDayStats.StatType.PassengerHours:
                    total = totalStats.PassengerHours.TotalHours;
                    break;
                case SchDayStats.StatType.PassengerMiles:
                    total = totalStats.PassengerMiles;
                    break;
                case SchDayStats.StatType.PassengersPerHoursDrivenWithAPassenger:
                    total = totalStats.PassengersPerHourOccupied;
                    break;
                case SchDayStats.StatType.PassengersPerMilesDrivenWithAPaseenger:
                    total = totalStats.PassengersPerMileOccupied;
                    break;
                case SchDayStats.StatType.PassengersPerTotalHours:
                    total = totalStats.PassengersPerTotalHours;
                    break;
                case SchDayStats.StatType.PassengersPerTotalMiles:
                    total = totalStats.PassengersPerTotalMiles;
                    break;
                case SchDayStats.StatType.StretcherCount:
                    total = totalStats.Stretcher;
                    break;
                case SchDayStats.StatType.TotalHours:
                    total = totalStats.TotalHours.TotalHours;
                    break;
                case SchDayStats.StatType.TotalMiles:
                    total = totalStats.TotalMiles;
                    break;
                case SchDayStats.StatType.WheelChairCount:
                    total = totalStats.Wheelchair;
                    break;
            }

            return new LineSeries()
            {
                Title = SchDayStats.StatTypeKnownAs(statType) + " (" + total.ToString("f2") + ")"
                ,
                ItemsSource = points,
                TrackerFormatString = "Time: {2:HH:mm}\nValue: {4:0.###}"

            };

        }

        /// <summary>
        /// The colour priority is capacity red, then schedule-late magenta, then OBT yellow, then
        /// schedule-early orange, and transparent otherwise. The OTP brush uses magenta for late
        /// minutes and orange for early minutes.
        /// </summary>
        public static void UpdateViolationBrushes(SchRun schRun)
        {
            Color violationColor = Colors.Transparent;
            Color otpColor = Colors.Transparent;

            if (schRun.HasCapacityViolation)
            {
                violationColor = Colors.Red;
            }
            else if (schRun.HasSchLateViolation)
            {
                violationColor = Colors.Magenta;
            }
            else if (schRun.HasOBTViolation)
            {
                violationColor = Colors.Yellow;
            }
            else if (schRun.HasSchEarlyViolation)
            {
                violationColor = Colors.Orange;
            }

            if (schRun.OTPSchLateViolationTotalMinutes > 0)
            {
                otpColor = Colors.Magenta;

            }
            else if (schRun.OTPSchEarlyViolationTotalMinutes > 0)
            {
                otpColor = Colors.Orange;
            }

            schRun.ViolationBrush = CreateVioBrush(violationColor);
            schRun.OTPViolationBrush = CreateVioBrush(otpColor);

            // Ends with UpdateSummary so the text stays in step with the brushes just set.
            schRun.UpdateSummary();
        }

        /// <summary>
        /// All three stops take the same colour, so the brush paints one flat colour. The 90-degree
        /// angle runs it vertically, and passing Transparent gives an invisible brush.
        /// </summary>
        public static LinearGradientBrush CreateVioBrush(Color vioColor)
        {
            Color lightColor = vioColor;
            GradientStopCollection coll = new GradientStopCollection();

            GradientStop backgroundTop = new GradientStop();
            GradientStop backgroundCenter = new GradientStop();
            GradientStop backgroundBottom = new GradientStop();

            backgroundTop.Offset = 0;
            backgroundCenter.Offset = 0.5;
            backgroundBottom.Offset = 0.875;

            backgroundTop.Color = lightColor;
            backgroundCenter.Color = vioColor;
            backgroundBottom.Color = lightColor;

            coll.Add(backgroundTop);
            coll.Add(backgroundCenter);
            coll.Add(backgroundBottom);

            return new LinearGradientBrush(coll, 90);
        }

        /// <summary>
        /// With leg distances of pull-out 5, trips 3 and 7, and pull-in 4, the estimated distance
        /// is 10 and the total is 19. A null Events list leaves both unchanged.
        /// </summary>
        public void UpdateEstimatedDistance()
        {
            if (this.Events == null)
                return;

            this.EstimatedDistanceInMiles = this.Events.Where(x => x.EventType != RunEventEnum.RunEventType.PullIn && x.EventType != RunEventEnum.RunEventType.PullOut).Select(x => x.Distance).Sum();
            this.TotalEstimatedDistanceInMiles = this.Events.Select(x => x.Distance).Sum();
        }
        #endregion

        /// <summary>
        /// The numbers are explicit, so each member keeps its value if the members are reordered.
        /// UpdateStatus and the constructors assign these values.
        /// </summary>
        public enum RunStatus
        {
            NotPulledOut = 0,
            PulledOut = 1,
            Empty = 2,
            Loaded = 3,
            EnRoute = 4,
            DoneWithSchedulePulledIn = 5,
            DoneWithScheduleNotPulledIn = 6,
            Unknown = 7,
        }

        /// <summary>
        /// UpdateStatus applies these with a fixed precedence. The GPS button style methods also
        /// take one as their break status, and only OnBreak and OnBreakLate change their result.
        /// </summary>
        public enum LoginStatus
        {
            NotLoggedIn = 0,
            LoggedIn = 1,
            EventsComplete = 2,
            OnBreak = 3,
            OnBreakLate = 4,
            LoggedInPulledOut = 5,
            Unknown = 6,
        }

        /// <summary>
        /// The eight heading values are used when the ping is fresh and the vehicle is moving. Idle
        /// marks a finished, pulled-in run.
        /// </summary>
        public enum GPSPositionStatus
        {
            Idle = 0,
            GPSOnLine = 1,
            GPSStale = 2,
            GPSGone = 3,
            GPSOnLineN = 4,
            GPSOnLineNE = 5,
            GPSOnLineE = 6,
            GPSOnLineSE = 7,
            GPSOnLineS = 8,
            GPSOnLineSW = 9,
            GPSOnLineW = 10,
            GPSOnLineNW = 11,
            Unknown = 12,
        }


        /// <summary>
        /// Derived from the OTP minute totals at the end of UpdateStatus.
        /// </summary>
        public enum OTPStatus
        {
            OnTime = 0,
            Late = 1,
            Early = 2,
        }

        public bool HasApptDropoffAllowedSchLateViolation
        {
            get;
            set;
        }

        public bool HasApptPickupAllowedSchLateViolation
        {
            get;
            set;
        }

        public bool HasApptDropoffAllowedSchEarlyViolation
        {
            get;
            set;
        }

        public bool HasApptPickupAllowedSchEarlyViolation
        {
            get;
            set;
        }

        public bool HasReturnPickupAllowedSchLateViolation
        {
            get;
            set;
        }

        public bool HasReturnPickupAllowedSchEarlyViolation
        {
            get;
            set;
        }

        public double ApptDropoffSchLateViolationTotalMinute
        {
            get;
            set;
        }

        public double ApptDropoffSchEarlyViolationTotalMinutes
        {
            get;
            set;
        }

        public double ApptPickupSchLateViolationTotalMinutes
        {
            get;
            set;
        }

        public double ApptPickupSchEarlyViolationTotalMinutes
        {
            get;
            set;
        }

        public double ReturnPickupSchLateViolationTotalMinutes
        {
            get;
            set;
        }

        public double ReturnPickupSchEarlyViolationTotalMinutes
        {
            get;
            set;
        }

        /// <summary>
        /// Static helper called from UpdateStatus that resets and recomputes the run's two OTP
        /// totals from its events.
        /// </summary>
        private static void UpdateRunRealtimeViolation(SchRun myRun)
        {
            //The only thing that calculated is OTP (realtime performance).
            //Only the legs not performed yet are counted.
            myRun.OTPSchEarlyViolationTotalMinutes = 0;
            myRun.OTPSchLateViolationTotalMinutes = 0;
            // Adds up each unperformed event's early and late minutes, so open events with 4.5 and
            // 2.0 late minutes give 6.5, and performed events add nothing. ToList takes a snapshot
            // before the sums are built, and Events must be non-null.
            foreach (var legRun in myRun.Events.Where(x=>x.PerformDateTime == null).ToList())
            {
                myRun.OTPSchEarlyViolationTotalMinutes += legRun.SchEarlyViolationTotalMinutes;
                myRun.OTPSchLateViolationTotalMinutes += legRun.SchLateViolationTotalMinutes;
            }


        }


        /// <summary>
        /// Picks a resource Style for a run's map marker. A break state passed in breakStatus wins
        /// over the GPS status, and the default EventsComplete means no break. GPS states without a
        /// case, such as Unknown, keep ButtonBlank, and Idle maps to ButtonGarageInactive.
        /// </summary>
        internal static Style GetGPSButtonStyleBasedOnCurrentStatusForMap(GPSPositionStatus currentGPSPositionStatus, SchRun.LoginStatus breakStatus = LoginStatus.EventsComplete)
        {
            Style gpsStyle = (Style)Application.Current.Resources["ButtonBlank"];

            if (breakStatus == SchRun.LoginStatus.OnBreak)
            {
                gpsStyle = (Style)Application.Current.Resources["ButtonLunch"];
            }
            else if (breakStatus == SchRun.LoginStatus.OnBreakLate)
            {
                gpsStyle = (Style)Application.Current.Resources["ButtonLunchLate"];
            }
            else
            {
                switch (currentGPSPositionStatus)
                {
                    case SchRun.GPSPositionStatus.GPSStale:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPSGoing"];
                        break;
                    case SchRun.GPSPositionStatus.GPSGone:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPSGone"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineN:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_N"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineNE:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_NE"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineE:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_E"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineSE:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_SE"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineS:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_S"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineSW:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_SW"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineW:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_W"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineNW:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_NW"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLine:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS"];
                        break;
                    case SchRun.GPSPositionStatus.Idle:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGarageInactive"];
                        break;
                    default:
                        break;
                }
            }
            return gpsStyle;
        }

        /// <summary>
        /// Same mapping as GetGPSButtonStyleBasedOnCurrentStatusForMap, except that Idle maps to
        /// ButtonMessages instead of ButtonGarageInactive.
        /// </summary>
        internal static Style GetGPSButtonStyleBasedOnCurrentStatus1(GPSPositionStatus currentGPSPositionStatus, SchRun.LoginStatus breakStatus = LoginStatus.EventsComplete)
        {
            Style gpsStyle = (Style)Application.Current.Resources["ButtonBlank"];

            if (breakStatus == SchRun.LoginStatus.OnBreak)
            {
                gpsStyle = (Style)Application.Current.Resources["ButtonLunch"];
            }
            else if (breakStatus == SchRun.LoginStatus.OnBreakLate)
            {
                gpsStyle = (Style)Application.Current.Resources["ButtonLunchLate"];
            }
            else
            {
                switch (currentGPSPositionStatus)
                {
                    case SchRun.GPSPositionStatus.GPSStale:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPSGoing"];
                        break;
                    case SchRun.GPSPositionStatus.GPSGone:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPSGone"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineN:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_N"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineNE:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_NE"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineE:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_E"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineSE:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_SE"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineS:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_S"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineSW:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_SW"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineW:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_W"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLineNW:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS_NW"];
                        break;
                    case SchRun.GPSPositionStatus.GPSOnLine:
                        gpsStyle = (Style)Application.Current.Resources["ButtonGPS"];
                        break;
                    case SchRun.GPSPositionStatus.Idle:
                        gpsStyle = (Style)Application.Current.Resources["ButtonMessages"];
                        break;
                    default:
                        break;
                }
            }
            return gpsStyle;
        }

    }
}
