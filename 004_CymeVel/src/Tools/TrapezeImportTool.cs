/*
 * Turns a list of imported trip records into scheduled trips. SetImportTripFromAPI stores the
 * list, sets up the funding source, and runs a first pass that geocodes each distinct pickup,
 * drop-off and location name once and builds one customer per client code. CreateTrips then walks
 * the import list again, reads locations and customers from those shared dictionaries, works out
 * pickup and drop-off time windows from the service date, and appends each finished trip to
 * _tripList. The first pass must run before CreateTrips, because the customer lookup there is by
 * key and throws for a client code that was never cached.
 */
namespace CymeVel.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    using SVInfrastructure.SvShared;

    public class TrapezeImportTool : TripImportTool
    {
        /// <summary>
        /// Fixes the funding source at construction; SetImportTripFromAPI later initializes that
        /// same source.
        /// </summary>
        public TrapezeImportTool(string importString) : base(importString) { SelFundingSource = SupportedFundingSource.Trapeze; }

        /// <summary>
        /// First pass over _importTrips that fills the address, location-name and customer caches
        /// for CreateTrips to read. A blank gender becomes "M", and any other value is trimmed and
        /// upper-cased. An exception stops the pass where it is and leaves the caches partly
        /// filled. It also records only its message in ErrorMessage and skips TheFileLoadComplete.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                BingMapsRESTTool bingmap = new BingMapsRESTTool();
                foreach (SVModel.LogisticareImportTrip trip in this._importTrips)
                {
                    trip.Gender = string.IsNullOrWhiteSpace(trip.Gender) ? "M" : trip.Gender.Trim().ToUpper();

                    string pAddress = trip.PickupAddress;
                    string dAddress = trip.DropoffAddress;

                    SchAlgoLib.Model.NAddressLocation sAddressLoc = null;
                    SchAlgoLib.Model.NAddressLocation dAddressLoc = null;

                    // A location name is cached with the geocode of its address the first time it
                    // is seen; a later trip with the same name but a different address keeps the
                    // first result.
                    if (!string.IsNullOrEmpty(trip.PickupLocationName) && !_dictLocationNames.ContainsKey(trip.PickupLocationName))
                    {
                        sAddressLoc = bingmap.GetAddressByQuery(trip.PickupAddress);
                        _dictLocationNames.Add(trip.PickupLocationName, sAddressLoc);
                    }

                    if (!string.IsNullOrEmpty(trip.DropoffLocationName) && !_dictLocationNames.ContainsKey(trip.DropoffLocationName))
                    {
                        dAddressLoc = bingmap.GetAddressByQuery(trip.DropoffAddress);
                        _dictLocationNames.Add(trip.DropoffLocationName, dAddressLoc);
                    }

                    // Each distinct address string is geocoded at most once. The key is the raw
                    // text, so differences in spacing or case count as different addresses.
                    if (!_dictAddress.ContainsKey(pAddress))
                    {
                        sAddressLoc = bingmap.GetAddressByQuery(trip.PickupAddress);
                        _dictAddress.Add(pAddress, sAddressLoc);
                    }

                    if (!_dictAddress.ContainsKey(dAddress))
                    {
                        dAddressLoc = bingmap.GetAddressByQuery(trip.DropoffAddress);
                        _dictAddress.Add(dAddress, dAddressLoc);
                    }

                    // A customer is built only from the first trip seen for each client code, so
                    // later trips with the same code do not change its name, gender or address.
                    if (!_dictCustomer.ContainsKey(trip.ClientCode))
                    {
                        // Splits the name into runs of word characters. "Mary Ann Smith" gives
                        // three matches, so FirstName is "Mary" and LastName is "Ann"; a single
                        // word leaves LastName empty.
                        MatchCollection nameCollection = Regex.Matches(trip.CustomerName, @"[^\W]{1,}");

                        // sAddressLoc is still null when both the pickup address and its location
                        // name were cached by earlier trips, so the address is geocoded again to
                        // give the customer a home location.
                        if (sAddressLoc == null)
                        {
                            sAddressLoc = bingmap.GetAddressByQuery(trip.PickupAddress);
                        }

                        SVModel.Customer customer = new SVModel.Customer();
                        customer.LastName = nameCollection.Count > 1 ? nameCollection[1].Value : string.Empty;
                        customer.FirstName = nameCollection.Count > 0 ? nameCollection[0].Value : string.Empty;
                        customer.IsMale = trip.Gender.Trim().CompareTo("M") == 0;
                        customer.IsFemale = trip.Gender.Trim().CompareTo("F") == 0;
                        customer.DateOfBirth = trip.DOB;
                        customer.ClientCode = trip.ClientCode;
                        customer.FundingSourceId = this.FundingSourceId;
                        customer.SpaceType = trip.SpaceType;

                        customer.Address = sAddressLoc?.Address;
                        customer.Address1 = sAddressLoc?.Address1;
                        customer.City = sAddressLoc?.City;
                        customer.State = sAddressLoc?.State;
                        customer.Zip = sAddressLoc?.Zip;
                        // When geocoding yields nothing, the customer gets null address parts and
                        // coordinates 0,0.
                        customer.Latitude = sAddressLoc != null ? sAddressLoc.Latitude : 0.0;
                        customer.Longitude = sAddressLoc != null ? sAddressLoc.Longitude : 0.0;
                        customer.Phone = trip.HomePhone;
                        customer.MobilePhone = string.IsNullOrEmpty(trip.ChildEscort) ? string.Empty : trip.ChildEscort;
                        this._dictCustomer.Add(trip.ClientCode, customer);
                    }
                }
                this.TheFileLoadComplete();

            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }
        }


        /// <summary>
        /// Entry point for trips received through the API. Returns false only when the funding
        /// source cannot be set up; failures inside the first pass show up in ErrorMessage, not in
        /// the return value.
        /// </summary>
        public bool SetImportTripFromAPI(List<SVModel.LogisticareImportTrip> list)
        {
            _importTrips = list;
            if (!InitalizeFundingSource(SupportedFundingSource.Trapeze, true)) return false;

            InitialProcess();

            return true;
        }

        /// <summary>
        /// Second pass that builds one scheduled trip per import record. It uses the caches filled
        /// by InitialProcess and geocodes again only for addresses not found there.
        /// </summary>
        public override void CreateTrips()
        {
            DateTime? nLatPUT = null;
            DateTime? nNoSoonerPUT = null;

            BingMapsRESTTool bingmap = new BingMapsRESTTool();
            foreach (SVModel.LogisticareImportTrip trip in this.ImportTrips)
            {
                string pAddress = trip.PickupAddress;
                string dAddress = trip.DropoffAddress;

                SVModel.NSchEvent s = new SVModel.NSchEvent();
                SVModel.NSchEvent d = new SVModel.NSchEvent();

                if (this._dictAddress.ContainsKey(pAddress))
                {
                    s.EventLocation = this._dictAddress[pAddress];
                }
                else
                {
                    s.EventLocation = bingmap.GetAddressByQuery(trip.PickupAddress);
                }

                if (this._dictAddress.ContainsKey(dAddress))
                {
                    d.EventLocation = this._dictAddress[dAddress];
                }
                else
                {
                    d.EventLocation = bingmap.GetAddressByQuery(trip.DropoffAddress);
                }

                // Both ends of the window are reset for each trip; nLatPUT stays null unless a
                // drop-off deadline is found below.
                nLatPUT = null;

                // Pickup time defaults to 23:59 on the service date, which later marks the trip as
                // will-call when it has no drop-off deadline.
                nNoSoonerPUT = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day, 23, 59, 0);

                // Applies to records flagged "F" whose requested pickup falls on a different day
                // from the service date. The drop-off deadline becomes the pickup time and the
                // deadline is reset to midnight, so the trip ends up with a pickup time and no
                // drop-off window.
                if (!string.IsNullOrEmpty(trip.PickupComment4) && trip.PickupComment4.Trim().Equals("F"))
                {
                    if(trip.PickupReqTime.Date != trip.ServiceDate.Date)
                    {
                        trip.PickupReqTime = trip.DropoffNoLaterThan;
                        trip.DropoffNoLaterThan = default;
                    }
                }

                // Only hour and minute decide whether a time was given, so exactly midnight counts
                // as none. A pickup of 09:30 on any date becomes 09:30 on the service date, while
                // 00:00 keeps the 23:59 default.
                if (trip.PickupReqTime.Hour != 0 || trip.PickupReqTime.Minute != 0)
                {
                    nNoSoonerPUT = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day, trip.PickupReqTime.Hour, trip.PickupReqTime.Minute, trip.PickupReqTime.Second);
                }

                if (trip.DropoffNoLaterThan.Hour != 0 || trip.DropoffNoLaterThan.Minute != 0)
                {
                    nLatPUT = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day, trip.DropoffNoLaterThan.Hour, trip.DropoffNoLaterThan.Minute, trip.DropoffNoLaterThan.Second);
                }

                // Builds "Last, First" for event names: "John Smith" gives "Smith, John", and a
                // single word "John" gives ", John".
                MatchCollection nameCollection = Regex.Matches(trip.CustomerName, @"[^\W]{1,}");

                string cName = (nameCollection.Count > 1 ? nameCollection[1].Value : string.Empty) + ", " + (nameCollection.Count > 0 ? nameCollection[0].Value : string.Empty);

                // Trips with a drop-off deadline are labelled as appointments, all others as
                // returns.
                string appNam = nLatPUT == null ? "Return" : "Appt.";

                // The customer lookup throws KeyNotFoundException for a client code that
                // InitialProcess did not cache. Field1 marks a trip canceled when it is non-empty,
                // does not start with "S" and is not "VALID"; an empty Field1 leaves it active.
                SVModel.NSchTrip schTrip = new SVModel.NSchTrip()
                {
                    AuthNo = trip.AuthNo,
                    Customer = this._dictCustomer[trip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = this.FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(trip.ImportMiles),
                    ImportDistanceDouble = trip.ImportMiles,
                    IsCanceled = !string.IsNullOrEmpty(trip.Field1) && !trip.Field1.StartsWith("S") && !trip.Field1.Equals("VALID"),
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = trip.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>(),
                    TripCharge = 0m,
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = trip.SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,


                    PickupEvent = new SVModel.NSchEvent()
                    {
                        CustomerId = this._dictCustomer[trip.ClientCode].CustomerId,
                        Comment = trip.PickupComment + " " + trip.PickupComment1 + " " + trip.PickupPhone,
                        EventLocation = s.EventLocation,
                        EventType = SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = cName + " Pickup - " + appNam,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = nNoSoonerPUT,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = trip.HomePhone,
                        ReqTime = nNoSoonerPUT,
                        ServiceId = 0
                    },


                    EstimatedDistance = 0.0,

                    DropoffEvent = new SVModel.NSchEvent()
                    {
                        CustomerId = this._dictCustomer[trip.ClientCode].CustomerId,
                        EventLocation = d.EventLocation,
                        EventType = SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = cName + " Dropoff - " + appNam,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = nLatPUT,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = trip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0,
                        Comment = trip.PickupPhone
                    },


                    DriverEmployeeId = 0,
                    DistanceSort = 0.0,
                    Distance = 0.0,
                    CreByObject = new SVModel.CreBy(),
                    Caller = string.Empty,
                    AmountPaid = 0,
                    TripGUID = Guid.Empty
                };


                SVModel.NSchTrip t = schTrip;

                // With a drop-off deadline, the pickup time set above is replaced by the result of
                // GetTripApptPickupTime, and the requested time follows it.
                if (t.DropoffEvent.NoLaterThan != null)
                {
                    t.PickupEvent.NoSoonerThan = GetTripApptPickupTime(t);
                    t.PickupEvent.ReqTime = t.PickupEvent.NoSoonerThan;
                }
                else
                {
                    // ReqTime always has a value here because nNoSoonerPUT is assigned for every
                    // trip. A pickup still at the 23:59 default with no deadline becomes
                    // will-call.
                    if (t.PickupEvent.ReqTime.Value.Hour == 23 && t.PickupEvent.ReqTime.Value.Minute == 59)
                    {
                        t.WillCallStatus = 1;
                    }
                }

                // TripCharge is set before GetTripCharges is called with the finished trip.
                t.TripCharge = trip.TripCost;
                t.TripCharges = GetTripCharges(t, string.Empty);

                // A positive NumPCA replaces the space count list with a single "AMB" entry
                // holding that count.
                if (trip.NumPCA > 0)
                {
                    t.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCount>();
                    t.SpaceCountList.Add(new SchAlgoLib.Model.NSpaceTypeCount() { Count = trip.NumPCA, SpaceType = new SchAlgoLib.Model.NSpaceType() { SpaceType = "AMB" } });
                }

                // Skipped if the pickup location has no address, which includes a failed geocode
                // that returned null.
                if (t.PickupEvent.EventLocation?.Address?.Equals(t.Customer.Address) == true)
                {
                    t.PickupEvent.Phone = t.Customer.Phone;
                }

                // _tripList receives every record, including those marked canceled.
                _tripList.Add(t);
            }
        }
    }
}
