/*
 * Holds one stop of a scheduled run (pickup, dropoff, garage pull-out or pull-in) as a bindable
 * object carrying times, location, GPS readings, signatures and funding data. The constructors
 * feed a scheduling record into Initalize, which copies the fields and ends by calling
 * UpdateStatus. UpdateStatus derives the perform status, button status, tooltip and the
 * CanPerform, CanCancel and CanUnschedule flags from DriverReqCancel, PerformDateTime,
 * ArriveDateTime and EventType. The setters of those inputs rerun it unless the application is
 * scheduling. Change notifications go through OnPropertyChanged, which stays silent while
 * App.AreScheduling is true, and several permission getters also combine their stored flag with
 * application-wide modes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SchAlgoLib.Model;
using SVModel;
using System.ComponentModel;
using CymeVel.Tools;
using System.Windows.Media.Imaging;
using System.Windows.Ink;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.DataAnnotations;

namespace CymeVel.Model
{
    /// <summary>
    /// Most settable members notify through OnPropertyChanged, but auto-properties such as
    /// EventType, RunId, InDispatch, TravelTime and the violation flags and totals never raise a
    /// change, so bound views only see them when another notification causes a refresh.
    /// </summary>
    public class SchEvent : IRunEvent, IEditableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Marks a time as unset: the ReqTime, NoSoonerThan, NoLaterThan and ETA getters return
        /// null when the stored value equals exactly this date or DateTime.MinValue.
        /// </summary>
        private DateTime _nullDate = new DateTime(1900, 1, 1);
        private string fsName;

        private string _addlPassengerString = string.Empty;
        public string AdditionalPassengerString
        {
            get { return _addlPassengerString; }
            set { _addlPassengerString = value; }
        }

        public DateTime ServiceDate { get; set; }

        public List<NSpaceTypeCount> SpaceCountList { get; set; }

        public double? ImportDistanceDouble { get; set; }

        public int ImportDistance { get; set; }
        public DateTime? GPSArriveDateTime { get; set; }

        public int FundingSourceId { get; set; }

        public int? PayeeFundingSourceId { get; set; }

        /// <summary>
        /// The setter is private, so the name is only derived from FundingSourceId by
        /// GetFundingSourceName in CopyFrom, UpdateEvent and Initalize. Assigning FundingSourceId
        /// directly leaves this name unchanged until one of those runs.
        /// </summary>
        public string FundingSourceName
        {
            get { return this.fsName; }
            private set { fsName = value; }
        }

        public Guid RecurringParentId { get; set; }

        public SchEvent() { }

        /// <summary>
        /// Passes inDispatch false to Initalize, so an event built here always reads CanPerform as
        /// false.
        /// </summary>
        public SchEvent(NSchEvent schEvent, string spaceType, string authNo, string other, string other1, string otherMulti, bool isCanceled,
            decimal? tripCharge, decimal? payeeTripCharge)
        {
            Initalize(schEvent, spaceType, isCanceled, authNo, other, other1, otherMulti, tripCharge, payeeTripCharge, false);
        }

        /// <summary>
        /// Copies the editable fields of another event into this one. Location fields are written
        /// into this event's existing EventLocation rather than replacing the object, so both
        /// events must already have a non-null EventLocation. Times and coordinates go through
        /// their setters, so ArriveDateTime may rerun UpdateStatus and the arrive coordinates may
        /// recompute GPSDistArrive.
        /// </summary>
        public void CopyFrom(SchEvent eventToCopyFrom)
        {
            this.AdditionalPassengerString = eventToCopyFrom.AdditionalPassengerString;
            this.ArriveDateTime = eventToCopyFrom.ArriveDateTime;
            this.ArriveLat = eventToCopyFrom.ArriveLat;
            this.ArriveLon = eventToCopyFrom.ArriveLon;
            this.AuthNo = eventToCopyFrom.AuthNo;
            this.Comment = eventToCopyFrom.Comment;
            this.EventLocation.Address = eventToCopyFrom.EventLocation.Address;
            this.EventLocation.Address1 = eventToCopyFrom.EventLocation.Address1;
            this.EventLocation.City = eventToCopyFrom.EventLocation.City;
            this.EventLocation.Email = eventToCopyFrom.EventLocation.Email;
            this.EventLocation.Latitude = eventToCopyFrom.EventLocation.Latitude;
            this.EventLocation.Longitude = eventToCopyFrom.EventLocation.Longitude;
            this.EventLocation.X = eventToCopyFrom.EventLocation.X;
            this.EventLocation.Y = eventToCopyFrom.EventLocation.Y;
            this.EventName = eventToCopyFrom.EventName;
            this.FundingSourceId = eventToCopyFrom.FundingSourceId;
            this.NoLaterThan = eventToCopyFrom.NoLaterThan;
            this.NoSoonerThan = eventToCopyFrom.NoSoonerThan;
            this.Other = eventToCopyFrom.Other;
            this.Other1 = eventToCopyFrom.Other1;
            this.OtherMulti = eventToCopyFrom.OtherMulti;
            this.Phone = eventToCopyFrom.Phone;
            this.ReqTime = eventToCopyFrom.ReqTime;
            this.SpaceType = eventToCopyFrom.SpaceType;
            // The name is looked up again from the copied id instead of being copied, so it
            // follows this application's FundingSourceDict.
            this.FundingSourceName = this.GetFundingSourceName(eventToCopyFrom.FundingSourceId);
        }

        /// <summary>
        /// A copy of this event with the same values and no change listeners, for editing a copy
        /// of a trip (SchTrip.CopyTo).
        /// </summary>
        public SchEvent ShallowCopy()
        {
            // MemberwiseClone copies field values only, so reference members such as
            // EventLocation, Driver, EventTrip, SpaceCountList and MapButton are shared with the
            // original. Changing a field of copy.EventLocation also changes this event's location.
            SchEvent copy = (SchEvent)MemberwiseClone();
            // Clearing the event on the copy keeps the original's subscribers from being notified
            // about edits made to the copy.
            copy.PropertyChanged = null;
            return copy;
        }

        public SchEvent(NSchEventExt schEvent, bool inDispatch)
        {
            // With a null source nothing is initialized, so every property stays at its default,
            // including InDispatch false.
            if (schEvent != null)
            {
                Initalize(schEvent, schEvent.SpaceType, schEvent.IsCanceled, schEvent.AuthNo, schEvent.Other, schEvent.Other1, schEvent.OtherMulti,
                    schEvent.TripCharge, schEvent.PayeeTripCharge, inDispatch);

                // A missing driver id is stored as 0 rather than left null.
                this.DriverEmployeeId = schEvent.DriverEmployeeId.HasValue ? schEvent.DriverEmployeeId.Value : 0;
            }
        }

        public SchEvent(NSchEvent nSchEvent)
        {
            // Supplies empty strings for the authorization and other text fields, no charges and
            // inDispatch false. The source must be non-null because its SpaceType and IsCanceled
            // are read before Initalize can check it.
            Initalize(nSchEvent, nSchEvent.SpaceType, nSchEvent.IsCanceled, string.Empty, string.Empty, string.Empty, string.Empty, null, null, false);
        }

        /// <summary>
        /// Visual state of the event's button. UpdateStatus sets it for pickups, dropoffs and
        /// garage stops, and GetButtonStyle maps each value to a style resource.
        /// </summary>
        public enum EventButtonStatus
        {
            Pullin,
            Pullout,
            PulloutPerformed,
            PullinPerformed,
            Pickup,
            PickupPerformed,
            Dropoff,
            DropoffPerformed,
            HltPickup,
            HltDropoff,
            Break
        };

        EventButtonStatus _CurrentEventButtonStatus;

        public EventButtonStatus CurrentEventButtonStatus
        {
            get { return _CurrentEventButtonStatus; }
            set { _CurrentEventButtonStatus = value; OnPropertyChanged("CurrentEventButtonStatus"); }
        }

        public object DataContext { get; set; }

        public SchTrip EventTrip { get; set; }

        public int? CustomerId { get; set; }

        public decimal? TripCharge { get; set; }

        public decimal? PayeeTripCharge { get; set; }

        public DateTime MouseEnter { get; set; }

        public Button MapButton { get; set; }

        private NEmployee _Driver;
        [Display(Name = "Driver", Description = "Driver for event")]
        public NEmployee Driver
        {
            get { return _Driver; }
            set { _Driver = value; OnPropertyChanged("Driver"); }
        }

        public int? DriverEmployeeId { get; set; }

        private bool _dropoffCanceled;
        [Display(Name = "DropoffCanceled", Description = "Event dropoff is canceled")]
        public bool DropoffCanceled
        {
            get { return _dropoffCanceled; }
            // Turning dropoff cancel on forces CanPerform false, then clears any driver cancel
            // request. Because DriverReqCancel refuses true while this flag is set, the two flags
            // are never both true after either setter runs.
            set
            {
                _dropoffCanceled = value;

                // The CanPerform setter always accepts false, and later true values are ignored
                // while this flag stays set.
                if (_dropoffCanceled) this.CanPerform = false;

                OnPropertyChanged("DropoffCanceled");
                // Clearing goes through the DriverReqCancel setter, so it raises its own change
                // and, unless scheduling, reruns UpdateStatus.
                if (_dropoffCanceled && this.DriverReqCancel)
                    this.DriverReqCancel = false;
            }
        }

        /// <summary>
        /// Only assigned in sigCreator_OnSignatureCreated, so it stays null until a
        /// SignatureStrokes value has produced an image.
        /// </summary>
        WriteableBitmap _sigImage;
        [Display(Name = "SignatureImage", Description = "Signature image")]
        public WriteableBitmap SignatureImage
        {
            get { return _sigImage; }
        }

        string _SignatureStrokes;
        [Display(Name = "SignatureStrokes", Description = "XML strokes collection")]
        public string SignatureStrokes
        {
            get { return _SignatureStrokes; }
            set
            {
                _SignatureStrokes = value;

                // Each assignment builds a new creator from the strokes string. The handler is
                // subscribed before CreateSignature is called, so an image reported during that
                // call is still received.
                SignatureCreator creator = new SignatureCreator(value);
                creator.OnSignatureCreated += new SignatureCreator.SignatureCreated(sigCreator_OnSignatureCreated);

                creator.CreateSignature();
            }
        }

        private void sigCreator_OnSignatureCreated(object sender)
        {
            // The sender is the creator that raised the event. Its image replaces the stored one,
            // and SignatureImage is announced here because the property has no setter of its own.
            _sigImage = ((SignatureCreator)sender).SignatureImage;
            OnPropertyChanged("SignatureImage");
        }

        WriteableBitmap _driversigImage;
        [Display(Name = "DriverSignatureImage", Description = "Driver Signature image")]
        public WriteableBitmap DriverSignatureImage
        {
            get { return _driversigImage; }
        }

        string _DriverSignatureStrokes;
        [Display(Name = "DriverSignatureStrokes", Description = "XML strokes collection")]
        public string DriverSignatureStrokes
        {
            get { return _DriverSignatureStrokes; }
            set
            {
                _DriverSignatureStrokes = value;

                // Same pattern as SignatureStrokes, but the result goes to DriverSignatureImage
                // through its own handler.
                SignatureCreator creator = new SignatureCreator(value);
                creator.OnSignatureCreated += new SignatureCreator.SignatureCreated(driverSigCreator_OnSignatureCreated);

                creator.CreateSignature();
            }
        }

        private void driverSigCreator_OnSignatureCreated(object sender)
        {
            // Stores the driver image from the creator that raised the event and announces
            // DriverSignatureImage.
            _driversigImage = ((SignatureCreator)sender).SignatureImage;
            OnPropertyChanged("DriverSignatureImage");
        }

        bool _isCanceled;
        [Display(Name = "IsCanceled", Description = "Event is canceled")]
        public bool IsCanceled
        {
            get { return _isCanceled; }
            // Initalize writes the backing field directly, so loading an event raises no
            // IsCanceled change.
            set { _isCanceled = value; OnPropertyChanged("IsCanceled"); }
        }

        bool _driverReqCancel;
        [Display(Name = "DriverReqCancel", Description = "Driver did a dry run")]
        public bool DriverReqCancel
        {
            get { return _driverReqCancel; }
            set
            {
                // Driver cancel and dropoff cancel are mutually exclusive, dropoff cancel gets priority.
                if (value && this.DropoffCanceled)
                    return;

                _driverReqCancel = value;
                OnPropertyChanged("DriverReqCancel");

                // While App.AreScheduling is true the status is left as it is. Initalize calls
                // UpdateStatus itself at its end.
                if (!((App)Application.Current).AreScheduling)
                {
                    this.UpdateStatus();
                }
            }
        }

        bool _canInsertBreak;
        [Display(Name = "CanInsertBreak", Description = "Allowed to insert a break before this event")]
        public bool CanInsertBreak
        {
            // The stored flag only counts when time keeping is enabled. For example,
            // _canInsertBreak true with AllowTimeKeeping false reads false.
            get { return _canInsertBreak && ((App)Application.Current).AllowTimeKeeping; }
            set { _canInsertBreak = value; OnPropertyChanged("CanInsertBreak"); }
        }

        bool _canUnschedule;
        [Display(Name = "CanUnschedule", Description = "Allowed to unschedule event")]
        public bool CanUnschedule
        {
            // Reads false whenever schedule results are displayed or the application is
            // viewer-only, whatever UpdateStatus stored.
            get { return _canUnschedule && !((App)Application.Current).DisplayingSchResults && !((App)Application.Current).IsScheduleViewerOnly; }
            set { _canUnschedule = value; OnPropertyChanged("CanUnschedule"); }
        }

        bool _canCancel;
        [Display(Name = "CanCancel", Description = "Allowed to cancel event or dry run the trip")]
        public bool CanCancel
        {
            // Viewer-only mode hides the stored flag. UpdateStatus sets it true only for performed
            // pickups.
            get { return _canCancel && !((App)Application.Current).IsScheduleViewerOnly; }
            set { _canCancel = value; OnPropertyChanged("CanCancel"); }
        }

        string _comment;
        [Display(Name = "Comment", Description = "Optional comment or description")]
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; OnPropertyChanged("Comment"); }
        }

        string _performTooltip;
        [Display(Name = "PerformTooltip", Description = "Perform button tooltip text")]
        public string PerformTooltip
        {
            get { return _performTooltip; }
            set { _performTooltip = value; OnPropertyChanged("PerformTooltip"); }
        }

        string _phone;
        [Display(Name = "Phone", Description = "Phone number associated with event address or customer")]
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; OnPropertyChanged("Phone"); }
        }

        string _spaceType;
        [Display(Name = "SpaceType", Description = "Required space type")]
        public string SpaceType
        {
            get { return _spaceType; }
            set { _spaceType = value; OnPropertyChanged("SpaceType"); }
        }

        public SchAlgoLib.Model.RunEventEnum.RunEventType EventType { get; set; }

        public RunEventEnum.RunEventTripType TripType { get; set; }

        public int RunId { get; set; }

        string _eventName;
        [Display(Name = "EventName", Description = "Descriptive name")]
        public string EventName
        {
            get { return _eventName; }
            set { _eventName = value; OnPropertyChanged("EventName"); }
        }

        string _testString;
        [Display(Name = "TestString", Description = "test string")]
        public string TestString
        {
            get { return _testString; }
            set { _testString = value; OnPropertyChanged("TestString"); }
        }

        /// <summary>
        /// Null on an event built with the parameterless constructor until assigned. CopyFrom and
        /// UpdateEvent write into it and need it set, while the coordinate setters check it for
        /// null.
        /// </summary>
        public NAddressLocation EventLocation { get; set; }

        public int EventSequence { get; set; }

        public Guid TripGUID { get; set; }

        public int ServiceId { get; set; }

        public bool CanEdit { get; set; }

        DateTime? _reqTime;
        public DateTime? ReqTime
        {
            // Both sentinels read as null. A stored 1900-01-01 00:00 or DateTime.MinValue returns
            // null, but 1900-01-01 08:00 is returned as is, because the check is exact equality.
            get { return (_reqTime == DateTime.MinValue || _reqTime == this._nullDate) ? null : _reqTime; }
            set
            {
                // Unlike the other time setters, this one compares with the raw field and raises a
                // change only when the value differs.
                if (_reqTime != value)
                {
                    _reqTime = value;
                    this.OnPropertyChanged("ReqTime");
                }
            }
        }

        DateTime? _noSoonerThan;
        [Display(Name = "NoSoonerThan", Description = "Requested pickup time. Cannot schedule to arrive prior to this time.")]
        public DateTime? NoSoonerThan
        {
            // Same sentinel filtering as ReqTime. The setter below always raises a change, even
            // for an equal value.
            get { return (_noSoonerThan == DateTime.MinValue || _noSoonerThan == this._nullDate) ? null : _noSoonerThan; }
            set
            {
                _noSoonerThan = value;
                OnPropertyChanged("NoSoonerThan");
            }
        }

        DateTime? _noLaterThan;
        [Display(Name = "NoLaterThan", Description = "Appointment time. Cannot schedule to arrive later than this time")]
        public DateTime? NoLaterThan
        {
            // Same sentinel filtering as ReqTime.
            get { return (_noLaterThan == DateTime.MinValue || _noLaterThan == this._nullDate) ? null : _noLaterThan; }
            set
            {
                _noLaterThan = value;
                OnPropertyChanged("NoLaterThan");
            }
        }

        DateTime? _eta;
        [Display(Name = "ETA", Description = "Estimated time of arival"), ReadOnlyAttribute(true)]
        public DateTime? ETA
        {
            // Same sentinel filtering as ReqTime.
            get { return (_eta == DateTime.MinValue || _eta == this._nullDate) ? null : _eta; }
            set
            {
                _eta = value;
                OnPropertyChanged("ETA");
            }
        }

        DateTime? _arriveDateTime;
        [Display(Name = "ArriveDateTime", Description = "Arrival time"), ReadOnlyAttribute(true)]
        public DateTime? ArriveDateTime
        {
            // No sentinel filtering here. Any stored value, including 1900-01-01, counts as
            // arrived in UpdateStatus.
            get { return _arriveDateTime; }
            set
            {
                _arriveDateTime = value;
                OnPropertyChanged("ArriveDateTime");

                // Arrival moves the event between NotArrivedOrPerformed and Arrived, so
                // UpdateStatus reruns unless the application is scheduling.
                if (!((App)Application.Current).AreScheduling)
                {
                    this.UpdateStatus();
                }
            }

        }

        DateTime? _GPSarriveTime;
        [Display(Name = "GPSArriveTime", Description = "GPS Arrival time"), ReadOnlyAttribute(true)]
        public DateTime? GPSArriveTime
        {
            get { return _GPSarriveTime; }
            set
            {
                _GPSarriveTime = value;
                OnPropertyChanged("GPSArriveTime");
            }
        }

        DateTime? _performDateTime;
        [Display(Name = "PerformDateTime", Description = "Perform time"), ReadOnlyAttribute(true)]
        public DateTime? PerformDateTime
        {
            get { return _performDateTime; }
            set
            {
                _performDateTime = value;

                OnPropertyChanged("PerformDateTime");

                // A perform time outranks arrival in UpdateStatus and selects the performed button
                // variants, so the status is recomputed here unless scheduling.
                if (!((App)Application.Current).AreScheduling)
                {
                    this.UpdateStatus();
                }
            }
        }

        double? _gpsDistArrive = null;
        [Display(Name = "GPSDistArrive", Description = "Distance from gecode to marked arrive"), ReadOnlyAttribute(true)]
        public double? GPSDistArrive
        {
            get { return _gpsDistArrive; }
            set
            {
                _gpsDistArrive = value;
                OnPropertyChanged("GPSDistArrive");
            }
        }

        double? _gpsDistPerform = null;
        [Display(Name = "GPSDistPerform", Description = "Distance from gecode to marked perform"), ReadOnlyAttribute(true)]
        public double? GPSDistPerform
        {
            get { return _gpsDistPerform; }
            set
            {
                _gpsDistPerform = value;
                OnPropertyChanged("GPSDistPerform");
            }
        }

        double? _arriveLat = null;
        public double? ArriveLat
        {
            get { return _arriveLat; }
            set
            {
                _arriveLat = value;
                // The distance is computed only when both arrive coordinates are known and the
                // event location has non-zero latitude and longitude. Otherwise GPSDistArrive
                // keeps its previous value. Initalize sets ArriveLat before ArriveLon, so on a
                // fresh event this check fails and the ArriveLon setter computes the distance.
                if (_arriveLat.HasValue && _arriveLon.HasValue && this.EventLocation != null && this.EventLocation.Longitude != 0 && this.EventLocation.Latitude != 0)
                {
                    GeometricsBLL geom = new GeometricsBLL();
                    WorldLine wl = new WorldLine(geom.ToWorld(_arriveLat.Value, _arriveLon.Value), geom.ToWorld(this.EventLocation.Latitude, this.EventLocation.Longitude));
                    this.GPSDistArrive = wl.OrthogonalDistanceInMiles();
                }
            }
        }

        double? _arriveLon = null;
        public double? ArriveLon
        {
            get { return _arriveLon; }
            set
            {
                _arriveLon = value;
                // Same rule as ArriveLat, so the distance is computed by whichever of the two
                // coordinates is set last.
                if (_arriveLat.HasValue && _arriveLon.HasValue && this.EventLocation != null && this.EventLocation.Longitude != 0 && this.EventLocation.Latitude != 0)
                {
                    GeometricsBLL geom = new GeometricsBLL();
                    WorldLine wl = new WorldLine(geom.ToWorld(_arriveLat.Value, _arriveLon.Value), geom.ToWorld(this.EventLocation.Latitude, this.EventLocation.Longitude));
                    this.GPSDistArrive = wl.OrthogonalDistanceInMiles();
                }
            }
        }

        Style _ButtonStyle;
        public Style ButtonStyle
        {
            get { return _ButtonStyle; }
            set { _ButtonStyle = value; OnPropertyChanged("ButtonStyle"); }
        }

        /// <summary>
        /// Maps a button status to a style from the application's resources. It only returns the
        /// style, leaving ButtonStyle for the caller to assign. An unmatched value reaches the
        /// default branch and returns null.
        /// </summary>
        internal static Style GetButtonStyle(EventButtonStatus performStatus)
        {
            Style eventButtonStyle = null;

            switch (performStatus)
            {
                case EventButtonStatus.Pullout:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["GarageButtonOut"];
                    break;
                case EventButtonStatus.PulloutPerformed:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["GarageButtonOutP"];
                    break;
                case EventButtonStatus.Pickup:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["RoundButtonGreenSmall"];
                    break;
                case EventButtonStatus.PickupPerformed:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["RoundButtonGreenSmallP"];
                    break;
                case EventButtonStatus.Dropoff:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["RoundButtonRedSmall"];
                    break;
                case EventButtonStatus.DropoffPerformed:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["RoundButtonRedSmallP"];
                    break;
                case EventButtonStatus.Pullin:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["GarageButtonIn"];
                    break;
                case EventButtonStatus.PullinPerformed:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["GarageButtonOutP"];
                    break;
                case EventButtonStatus.HltPickup:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["PickupButton"];
                    break;
                case EventButtonStatus.HltDropoff:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["DropoffButton"];
                    break;
                case EventButtonStatus.Break:
                    eventButtonStyle = (Style)((App)Application.Current).Resources["ButtonLunch"];
                    break;
                default:
                    break;
            }

            return eventButtonStyle;
        }

        double? _performLat = null;
        public double? PerformLat
        {
            get { return _performLat; }
            set
            {
                _performLat = value;
                // Same rule as the arrive coordinates, applied to the perform point and
                // GPSDistPerform, with PerformLon completing the pair.
                if (_performLat.HasValue && _performLon.HasValue && this.EventLocation != null && this.EventLocation.Longitude != 0 && this.EventLocation.Latitude != 0)
                {
                    GeometricsBLL geom = new GeometricsBLL();
                    WorldLine wl = new WorldLine(geom.ToWorld(_performLat.Value, _performLon.Value), geom.ToWorld(this.EventLocation.Latitude, this.EventLocation.Longitude));
                    this.GPSDistPerform = wl.OrthogonalDistanceInMiles();
                }
            }
        }

        /// <summary>
        /// Applies edited name, comment, address and funding fields from another event. Times,
        /// coordinates, space type and status are left unchanged. Both events need a non-null
        /// EventLocation.
        /// </summary>
        internal void UpdateEvent(SchEvent updatedTripEvent)
        {
            this.EventName = updatedTripEvent.EventName;
            this.Comment = updatedTripEvent.Comment;
            this.EventLocation.Phone = updatedTripEvent.Phone;
            this.EventLocation.Address1 = updatedTripEvent.EventLocation.Address1;
            this.EventLocation.Address = updatedTripEvent.EventLocation.Address;
            this.EventLocation.Zip = updatedTripEvent.EventLocation.Zip;
            this.Other = updatedTripEvent.Other;
            this.Other1 = updatedTripEvent.Other1;
            this.FundingSourceId = updatedTripEvent.FundingSourceId;
            this.PayeeFundingSourceId = updatedTripEvent.PayeeFundingSourceId;
            // The name is derived again from the new id. An id of 0 or one missing from
            // FundingSourceDict gives the fallback text.
            this.FundingSourceName = this.GetFundingSourceName(updatedTripEvent.FundingSourceId);
        }

        double? _performLon = null;
        public double? PerformLon
        {
            get { return _performLon; }
            set
            {
                _performLon = value;
                // Same rule as PerformLat, so whichever of the pair is set last computes
                // GPSDistPerform.
                if (_performLat.HasValue && _performLon.HasValue && this.EventLocation != null && this.EventLocation.Longitude != 0 && this.EventLocation.Latitude != 0)
                {
                    GeometricsBLL geom = new GeometricsBLL();
                    WorldLine wl = new WorldLine(geom.ToWorld(_performLat.Value, _performLon.Value), geom.ToWorld(this.EventLocation.Latitude, this.EventLocation.Longitude));
                    this.GPSDistPerform = wl.OrthogonalDistanceInMiles();
                }
            }
        }

        double _Distance;
        public double Distance
        {
            get { return _Distance; }
            set { _Distance = value; OnPropertyChanged("Distance"); }
        }

        int? _odometer;
        public int? Odometer
        {
            get { return _odometer; }
            set { _odometer = value; OnPropertyChanged("Odometer"); }
        }

        string _authNo;
        public string AuthNo
        {
            get { return _authNo; }
            set { _authNo = value; OnPropertyChanged("AuthNo"); }
        }

        string _Other;
        public string Other
        {
            get { return _Other; }
            set { _Other = value; OnPropertyChanged("Other"); }
        }

        string _Other1;
        public string Other1
        {
            get { return _Other1; }
            set { _Other1 = value; OnPropertyChanged("Other1"); }
        }

        string _OtherMulti;
        public string OtherMulti
        {
            get { return _OtherMulti; }
            set { _OtherMulti = value; OnPropertyChanged("OtherMulti"); }
        }

        public TimeSpan TravelTime { get; set; }

        public string TravelTimeString { get; set; }

        public int OnBoard { get; set; }

        private string _violation;
        public string Violation
        {
            get { return _violation; }
            set { _violation = value; OnPropertyChanged("Violation"); }
        }

        public string ImageUnschedule { get; set; }

        public bool HasCapacityViolation { get; set; }

        public bool HasOBTViolation { get; set; }

        public bool HasSchLateViolation { get; set; }

        public bool HasSchEarlyViolation { get; set; }

        public double SchLateViolationTotalMinutes { get; set; }

        public double SchEarlyViolationTotalMinutes { get; set; }

        public double OBTViolationTotalMinutes { get; set; }

        public bool InDispatch { get; set; }

        bool _canPerform;
        public bool CanPerform
        {
            // The stored flag counts only for dispatch events while neither schedule results nor
            // viewer-only mode is active. An event built with inDispatch false always reads false.
            get { return _canPerform && InDispatch && !((App)Application.Current).DisplayingSchResults && !((App)Application.Current).IsScheduleViewerOnly; }
            set
            {
                // While DropoffCanceled is set, true is ignored with no notification. The
                // DropoffCanceled setter has already forced the field false, so it stays false.
                if (value && this.DropoffCanceled)
                    return;

                _canPerform = value;
                OnPropertyChanged("CanPerform");
            }
        }

        PerformStatus _EventPerformStatus;

        /// <summary>
        /// UpdateStatus picks these in priority order RequestCancel, Performed, Arrived,
        /// NotArrivedOrPerformed, which is not the declaration order.
        /// </summary>
        public enum PerformStatus
        {
            RequestCancel,
            Arrived,
            Performed,
            NotArrivedOrPerformed
        }

        public PerformStatus EventPerformStatus
        {
            get { return _EventPerformStatus; }
            set
            {
                _EventPerformStatus = value;
                OnPropertyChanged("EventPerformStatus");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void IEditableObject.BeginEdit()
        {
        }

        void IEditableObject.CancelEdit()
        {
        }

        void IEditableObject.EndEdit()
        {
        }

        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local so a subscriber removed between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler selectedPropertyChangedEventHandler = PropertyChanged;

            if (selectedPropertyChangedEventHandler != null)
            {
                // Changes made while scheduling are dropped, not replayed later, so a view sees
                // them only if the same property is raised again afterwards.
                if (!((App)Application.Current).AreScheduling)
                {
                    selectedPropertyChangedEventHandler(this, new PropertyChangedEventArgs(name));
                }
            }
        }

        private string GetFundingSourceName(int fundingSourceId)
        {
            // An id of 0 is treated as unassigned without a lookup. For example, id 0, or an id
            // not present in FundingSourceDict, returns the fallback text.
            if (fundingSourceId != 0 && ((App)Application.Current).FundingSourceDict.ContainsKey(fundingSourceId))
            {
                return ((App)Application.Current).FundingSourceDict[fundingSourceId].Name;
            }

            return "NO FUNDING SOURCE ASSIGNED";
        }

        /// <summary>
        /// Loads the event from a scheduling record plus separately supplied trip values. This step
        /// order matters: EventLocation comes before the GPS coordinates, and UpdateStatus runs
        /// last.
        /// </summary>
        public void Initalize(NSchEvent schEvent, string spaceType, bool bIsCanceled, string authNo, string other, string other1, string otherMulti,
            decimal? tripCharge, decimal? payeeTripCharge, bool inDispatch)
        {
            // Set before the null check, so a null record still keeps the dispatch flag while
            // every other field stays at its default.
            this.InDispatch = inDispatch;

            if (schEvent == null)
            {
                return;
            }
            this.FundingSourceId = schEvent.FundingSourceId;
            this.FundingSourceName = this.GetFundingSourceName(schEvent.FundingSourceId);
            this.PayeeFundingSourceId = schEvent.PayeeFundingSourceId;
            this.TripType = schEvent.TripType;
            this.Other = other;
            this.Other1 = other1;
            this.OtherMulti = otherMulti;
            this.AuthNo = authNo;
            this.TripCharge = tripCharge;
            this.PayeeTripCharge = payeeTripCharge;
            this.Odometer = schEvent.Odometer;
            // Assigning the stroke strings starts image creation through the signature setters.
            this.SignatureStrokes = schEvent.StrokesXAML;
            this.DriverSignatureStrokes = schEvent.DriverStrokesXAML;
            this.RecurringParentId = schEvent.RecurringParentId;
            // The field is written directly, so no IsCanceled change is raised while loading.
            _isCanceled = bIsCanceled;
            this.CustomerId = schEvent.CustomerId;
            this.SpaceType = spaceType;
            this.EventName = schEvent.EventName;
            // Must be assigned before the coordinates below, because the coordinate setters need a
            // non-null location with non-zero coordinates to compute GPS distances.
            this.EventLocation = new NAddressLocation(schEvent.EventLocation);
            this.EventSequence = schEvent.EventSequence;
            this.TripGUID = schEvent.TripGUID;
            this.ServiceId = schEvent.ServiceId;
            this.ReqTime = schEvent.ReqTime;
            this.NoSoonerThan = schEvent.NoSoonerThan;
            this.NoLaterThan = schEvent.NoLaterThan;
            this.ETA = schEvent.ETA;

            // Only four run event types are mapped: pickups and dropoffs are editable, and garage
            // pull-outs and pull-ins are not. Any other type leaves EventType and CanEdit at their
            // current values, which are the defaults on a new event.
            switch (schEvent.EventType)
            {
                case RunEventEnum.RunEventType.Dropoff:
                    this.CanEdit = true;
                    this.EventType = RunEventEnum.RunEventType.Dropoff;
                    break;
                case RunEventEnum.RunEventType.Pickup:
                    this.CanEdit = true;
                    this.EventType = RunEventEnum.RunEventType.Pickup;
                    break;
                case RunEventEnum.RunEventType.PullOut:
                    this.CanEdit = false;
                    this.EventType = RunEventEnum.RunEventType.PullOut;
                    break;
                case RunEventEnum.RunEventType.PullIn:
                    this.CanEdit = false;
                    this.EventType = RunEventEnum.RunEventType.PullIn;
                    break;
                default:
                    break;
            }

            this.GPSArriveTime = schEvent.GPSArriveDateTime;
            // Outside scheduling, this setter and the PerformDateTime setter may each run
            // UpdateStatus with partly loaded data. The call at the end recomputes once every
            // field is in place.
            this.ArriveDateTime = schEvent.ArriveDateTime;
            this.PerformDateTime = schEvent.PerformDateTime;
            this.ArriveLat = schEvent.ArriveLat;
            this.ArriveLon = schEvent.ArriveLon;
            this.PerformLat = schEvent.PerformLat;
            this.PerformLon = schEvent.PerformLon;
            this.OnBoard = schEvent.OnBoard;
            this.Comment = schEvent.Comment;
            this.Phone = schEvent.Phone;

            // Derives the perform flags from the fully loaded times and type.
            this.UpdateStatus();
        }

        /// <summary>
        /// Recomputes status in two passes. First a priority chain on DriverReqCancel,
        /// PerformDateTime and ArriveDateTime sets the status, tooltip, CanCancel and
        /// CanUnschedule. Then a switch on EventType sets CanPerform and the button state. For
        /// example, a pickup with ArriveDateTime set, no PerformDateTime and no driver cancel gets
        /// Arrived, CanCancel false, CanUnschedule false and tooltip Perform, then CanPerform true
        /// and the Pickup button.
        /// </summary>
        public void UpdateStatus()
        {
            // Starts from performable. The setter ignores this when DropoffCanceled is set, which
            // the CanUnschedule check below relies on.
            this.CanPerform = true;

            if (this.DriverReqCancel)
            {
                // A pending driver cancel outranks any arrive or perform time, so those times are
                // not checked on this branch.
                this.EventPerformStatus = PerformStatus.RequestCancel;
                this.CanUnschedule = false;
                this.CanCancel = false;
                this.PerformTooltip = "Confirm driver cancel";
            }
            else if (this.PerformDateTime.HasValue)
            {
                // Only a performed pickup event becomes cancelable here. For other types
                // CanCancel keeps whatever value it already had.
                if (this.EventType == RunEventEnum.RunEventType.Pickup)
                    this.CanCancel = true;
                this.EventPerformStatus = PerformStatus.Performed;
                this.CanUnschedule = false;
                this.PerformTooltip = "Un-arrive/perform";
            }
            else if (this.ArriveDateTime.HasValue)
            {
                // An arrived but unperformed event cannot be canceled or unscheduled, only
                // performed.
                this.CanCancel = false;
                this.EventPerformStatus = PerformStatus.Arrived;
                this.CanUnschedule = false;
                this.PerformTooltip = "Perform";
            }
            else
            {
                this.CanCancel = false;
                this.EventPerformStatus = PerformStatus.NotArrivedOrPerformed;
                // Reads the raw _canPerform rather than the CanPerform getter, so dispatch and
                // application modes don't matter here. An untouched event can be unscheduled
                // unless dropoff cancel has blocked performing, and the CanUnschedule getter still
                // applies its own application checks.
                this.CanUnschedule = _canPerform;
                this.PerformTooltip = "Arrive";
            }

            // Garage stops can never be performed from the button. Dropoff and pickup
            // events choose the dropoff or pickup button, and the performed variant once
            // PerformDateTime is set. Other types leave CurrentEventButtonStatus unchanged.
            switch (this.EventType)
            {
                case RunEventEnum.RunEventType.PullOut:
                    // The pass above set CanPerform true, so garage stops switch it back off here.
                    // Their button still shows the performed variant once PerformDateTime is set.
                    this.CanPerform = false;
                    this.CurrentEventButtonStatus = this.PerformDateTime.HasValue ? EventButtonStatus.PulloutPerformed : EventButtonStatus.Pullout;
                    break;
                case RunEventEnum.RunEventType.PullIn:
                    this.CanPerform = false;
                    this.CurrentEventButtonStatus = this.PerformDateTime.HasValue ? EventButtonStatus.PullinPerformed : EventButtonStatus.Pullin;
                    break;
                case RunEventEnum.RunEventType.Dropoff:
                    // Performing is re-enabled after the status pass. This is ignored when
                    // DropoffCanceled is set.
                    this.CanPerform = true;
                    this.CurrentEventButtonStatus = this.PerformDateTime.HasValue ? EventButtonStatus.DropoffPerformed : EventButtonStatus.Dropoff;
                    break;
                case RunEventEnum.RunEventType.Pickup:
                    this.CanPerform = true;
                    this.CurrentEventButtonStatus = this.PerformDateTime.HasValue ? EventButtonStatus.PickupPerformed : EventButtonStatus.Pickup;
                    break;
            }
        }
    }
}
