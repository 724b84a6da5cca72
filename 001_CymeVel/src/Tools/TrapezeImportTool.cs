/*
 * Turns a supplied list of imported trip records into scheduler trips for the Trapeze funding
 * source. SetImportTripFromAPI stores the list and initializes the funding source. It then runs a
 * pass that geocodes each new pickup and dropoff address and location name through
 * BingMapsRESTTool, caches the results in _dictAddress and _dictLocationNames, and builds one
 * Customer per ClientCode in _dictCustomer. CreateTrips then builds one NSchTrip per record in
 * ImportTrips from those caches, derives its time window, will-call status, charges and space
 * counts, and appends it to _tripList. CreateTrips indexes _dictCustomer by ClientCode without
 * checking, so the customer pass must have covered every record first.
 */
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SchAlgoLib;

namespace CymeVel.Tools
{
    /// <summary>
    /// Trip importer for Trapeze data that reuses the geocoding caches, customer dictionary and
    /// trip list of TripImportTool.
    /// </summary>
    public class TrapezeImportTool : TripImportTool
    {
        public TrapezeImportTool(string importString) : base(importString)
        {
            // Marks the selected funding source as Trapeze as soon as the tool is built, before
            // any records are loaded.
            SelFundingSource = SupportedFundingSource.Trapeze;
        }

        /// <summary>
        /// Fills the address, location-name and customer caches from _importTrips. Any exception
        /// stops the loop at that record and leaves only its message in ErrorMessage;
        /// TheFileLoadComplete then is not called and the caches stay partly filled.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                BingMapsRESTTool bingMapsRESTTool = new BingMapsRESTTool();

                foreach (TalsarexImportTrip importedTrip in _importTrips)
                {
                    // Normalizes gender before the customer is built: blank becomes "M", and " f "
                    // becomes "F", which matches the exact "M"/"F" comparisons used for IsMale and
                    // IsFemale.
                    importedTrip.Gender = string.IsNullOrWhiteSpace(importedTrip.Gender) ? "M" : importedTrip.Gender.Trim().ToUpper();

                    string pickupAddress = importedTrip.PickupAddress;
                    string dropoffAddress = importedTrip.DropoffAddress;
                    NAddressLocation naPickup = null;
                    NAddressLocation naDropoff = null;


                    // The first address seen for a location name is kept; later records with the
                    // same name but a different address don't replace it. naPickup only holds a
                    // geocode when this branch or the address branch below runs for this record.
                    if (!string.IsNullOrEmpty(importedTrip.PickupLocationName) &&
                        !_dictLocationNames.ContainsKey(importedTrip.PickupLocationName))     //if we have location names we want to make sure we have lat/lons for these names as well.
                    {
                        naPickup = bingMapsRESTTool.GetAddressByQuery(importedTrip.PickupAddress);
                        _dictLocationNames.Add(importedTrip.PickupLocationName, naPickup);
                    }

                    if (!string.IsNullOrEmpty(importedTrip.DropoffLocationName) &&
                        !_dictLocationNames.ContainsKey(importedTrip.DropoffLocationName))    //same as above for dropoff.
                    {
                        naDropoff = bingMapsRESTTool.GetAddressByQuery(importedTrip.DropoffAddress);
                        _dictLocationNames.Add(importedTrip.DropoffLocationName, naDropoff);
                    }

                    // Caches on the raw address string, so two spellings of one place are geocoded
                    // and stored separately.
                    if (!_dictAddress.ContainsKey(pickupAddress))
                    {
                        naPickup = bingMapsRESTTool.GetAddressByQuery(importedTrip.PickupAddress);
                        _dictAddress.Add(pickupAddress, naPickup);
                    }
                    if (!_dictAddress.ContainsKey(dropoffAddress))
                    {
                        naDropoff = bingMapsRESTTool.GetAddressByQuery(importedTrip.DropoffAddress);
                        _dictAddress.Add(dropoffAddress, naDropoff);
                    }

                    if (!_dictCustomer.ContainsKey(importedTrip.ClientCode))
                    {
                        //some trapeze customer data contains multiple names so we'll count up just first and last mimicking what talsarex does.
                        MatchCollection mc = Regex.Matches(importedTrip.CustomerName, @"[^\W]{1,}");
                        // When both caches already held this record's pickup, naPickup is still
                        // null here, so the address is geocoded again to give the new customer a
                        // home address.
                        if (naPickup == null)
                        {
                            naPickup = bingMapsRESTTool.GetAddressByQuery(importedTrip.PickupAddress);
                        }

                        // Name tokens are runs of word characters, and the first two become
                        // FirstName and LastName. For example, "Ann Lee Park" gives FirstName
                        // "Ann" and LastName "Lee", and "Park" is dropped. A null geocode leaves
                        // the address fields null and the coordinates at 0.0.
                        Customer newCustomer = new Customer
                        {
                            LastName = mc.Count > 1 ? mc[1].Value : string.Empty,
                            FirstName = mc.Count > 0 ? mc[0].Value : string.Empty,
                            IsMale = importedTrip.Gender.Trim().CompareTo("M") == 0,
                            IsFemale = importedTrip.Gender.Trim().CompareTo("F") == 0,
                            DateOfBirth = importedTrip.DOB,
                            ClientCode = importedTrip.ClientCode,
                            FundingSourceId = FundingSourceId,
                            SpaceType = importedTrip.SpaceType,
                            Address = naPickup?.Address,
                            Address1 = naPickup?.Address1,
                            City = naPickup?.City,
                            State = naPickup?.State,
                            Zip = naPickup?.Zip,
                            Latitude = naPickup != null ? naPickup.Latitude : 0.0,
                            Longitude = naPickup != null ? naPickup.Longitude : 0.0,
                            Phone = importedTrip.HomePhone,
                            MobilePhone = string.IsNullOrEmpty(importedTrip.ChildEscort) ? string.Empty : importedTrip.ChildEscort
                        };

                        // Only the first record for a ClientCode creates the customer; later
                        // records for that code don't change it.
                        _dictCustomer.Add(importedTrip.ClientCode, newCustomer);
                    }

                }
                // Runs only after every record has been processed without an exception.
                TheFileLoadComplete();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Returns false without processing anything when the funding source can't be initialized.
        /// Otherwise it returns true even if the processing pass recorded an error in ErrorMessage,
        /// so callers must check that field.
        /// </summary>
        public bool SetImportTripFromAPI(List<TalsarexImportTrip> list)
        {
            _importTrips = list;

            if(!InitalizeFundingSource(SupportedFundingSource.Trapeze, true))
            {
                return false;
            }

            InitialProcess();



            return true;
        }





        /// <summary>
        /// Builds one NSchTrip per imported record and appends it to _tripList. Addresses missing
        /// from the cache are geocoded on the spot but not added to it.
        /// </summary>
        public override void CreateTrips()
        {
            DateTime? tripApptPickupTime = null;
            DateTime? nsoonerThan = null;
            BingMapsRESTTool bingMapsRESTTool = new BingMapsRESTTool();
            foreach (TalsarexImportTrip newTrip in ImportTrips)
            {
                //get addresses from data.
                NSchTrip trip = new NSchTrip();
                string pickupAddress = newTrip.PickupAddress;
                string dropoffAddress = newTrip.DropoffAddress;
                NSchEvent pickup = new NSchEvent();
                NSchEvent dropoff = new NSchEvent();


                if (_dictAddress.ContainsKey(pickupAddress))
                {
                    pickup.EventLocation = _dictAddress[pickupAddress];
                }
                else
                {
                    pickup.EventLocation = bingMapsRESTTool.GetAddressByQuery(newTrip.PickupAddress);
                }
                if (_dictAddress.ContainsKey(dropoffAddress))
                {
                    dropoff.EventLocation = _dictAddress[dropoffAddress];
                }
                else
                {
                    dropoff.EventLocation = bingMapsRESTTool.GetAddressByQuery(newTrip.DropoffAddress);
                }

                tripApptPickupTime = null;
                // 23:59 on the service date is the default pickup time, meaning no requested time;
                // the will-call check below looks for exactly this value.
                nsoonerThan = new DateTime(newTrip.ServiceDate.Year, newTrip.ServiceDate.Month, newTrip.ServiceDate.Day, 23, 59, 0);

                // For records flagged "F" whose requested pickup falls on another day, the dropoff
                // time takes the place of the pickup time. DropoffNoLaterThan is reset to the
                // default DateTime, whose 00:00 time is then read as "no appointment".
                if (!string.IsNullOrEmpty(newTrip.PickupComment4) && newTrip.PickupComment4.Trim().Equals("F"))
                {
                    if (newTrip.PickupReqTime.Date != newTrip.ServiceDate.Date)
                    {
                        newTrip.PickupReqTime = newTrip.DropoffNoLaterThan;
                        newTrip.DropoffNoLaterThan = new DateTime();
                    }
                }

                // Only the time of day is used, joined to ServiceDate; for example, a request at
                // 09:30 gives NoSoonerThan at 09:30 on the service date. A time of exactly 00:00
                // counts as absent and keeps the 23:59 default.
                if (!(newTrip.PickupReqTime.Hour == 0 && newTrip.PickupReqTime.Minute == 0))
                {
                    nsoonerThan = new DateTime(newTrip.ServiceDate.Year, newTrip.ServiceDate.Month, newTrip.ServiceDate.Day,
                        newTrip.PickupReqTime.Hour, newTrip.PickupReqTime.Minute, newTrip.PickupReqTime.Second);
                }

                // A non-midnight DropoffNoLaterThan becomes the appointment time, again joined to
                // the service date. It decides both the event name suffix and how the pickup time
                // is recomputed below.
                if (!(newTrip.DropoffNoLaterThan.Hour == 0 && newTrip.DropoffNoLaterThan.Minute == 0))
                {
                    tripApptPickupTime = new DateTime(newTrip.ServiceDate.Year, newTrip.ServiceDate.Month, newTrip.ServiceDate.Day,
                        newTrip.DropoffNoLaterThan.Hour, newTrip.DropoffNoLaterThan.Minute, newTrip.DropoffNoLaterThan.Second);
                }

                MatchCollection mc = Regex.Matches(newTrip.CustomerName, @"[^\W]{1,}");
                // Event names show the second name token, then the first. "Ann Lee" gives "Lee,
                // Ann", and a single token "Ann" gives ", Ann".
                string fullName = (mc.Count > 1 ? mc[1].Value : string.Empty) + ", " + (mc.Count > 0 ? mc[0].Value : string.Empty);
                string eventNamePostfix = tripApptPickupTime != null ? "Appt." : "Return";
                // Throws KeyNotFoundException if the customer pass didn't add this ClientCode.
                // Convert.ToInt32 rounds the imported miles to the nearest whole number.
                // IsCanceled is set when Field1 is non-empty, does not start with "S" and is not
                // "VALID": "X" cancels, while "SCHEDULED" or an empty value doesn't.
                trip = new NSchTrip
                {
                    AuthNo = newTrip.AuthNo,
                    Customer = _dictCustomer[newTrip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(newTrip.ImportMiles),
                    ImportDistanceDouble = newTrip.ImportMiles,
                    IsCanceled = !string.IsNullOrEmpty(newTrip.Field1) && !(newTrip.Field1.StartsWith("S") || newTrip.Field1.Equals("VALID")),
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = newTrip.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = new decimal(),
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = newTrip.SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[newTrip.ClientCode].CustomerId,
                        Comment = newTrip.PickupComment + " " + newTrip.PickupComment1 + " " + newTrip.PickupPhone,
                        EventLocation = pickup.EventLocation,
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = fullName + " Pickup - " + eventNamePostfix,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = nsoonerThan,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = newTrip.HomePhone,
                        ReqTime = nsoonerThan,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0.0,
                    DropoffEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[newTrip.ClientCode].CustomerId,
                        EventLocation = dropoff.EventLocation,
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = fullName + " Dropoff - " + eventNamePostfix,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = tripApptPickupTime,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = newTrip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0,
                        Comment = newTrip.PickupPhone
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0.0,
                    Distance = 0.0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = new decimal(),
                    TripGUID = Guid.Empty
                };

                // With an appointment, the pickup request and earliest time are replaced by
                // GetTripApptPickupTime's result for this trip. Without one, a pickup left at
                // 23:59 makes the trip will-call (status 1); a pickup truly requested at 23:59 is
                // treated the same way.
                if (trip.DropoffEvent.NoLaterThan != null)
                {
                    trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(trip);
                }
                else
                {
                    if (trip.PickupEvent.ReqTime.Value.Hour == 23 && trip.PickupEvent.ReqTime.Value.Minute == 59)
                    {
                        trip.WillCallStatus = 1;
                    }
                }

                // TripCharge is set first because GetTripCharges is given the whole trip.
                trip.TripCharge = newTrip.TripCost;
                trip.TripCharges = GetTripCharges(trip, string.Empty);

                // A positive NumPCA replaces the space count list with a single "AMB" entry
                // holding that count.
                if (newTrip.NumPCA > 0)
                {
                    trip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    trip.SpaceCountList.Add(new NSpaceTypeCount()
                    {
                        Count = newTrip.NumPCA,
                        SpaceType = new NSpaceType()
                        {
                            SpaceType = "AMB"
                        }
                    });
                }

                // Skipped if the pickup geocode returned null or an address with no Address value.
                if (trip.PickupEvent.EventLocation?.Address?.Equals(trip.Customer.Address) == true)
                {
                    // The customer's home address comes from the first geocoded pickup for that
                    // ClientCode, so this match holds only when this trip starts at that same
                    // address.
                    trip.PickupEvent.Phone = trip.Customer.Phone;
                }

                _tripList.Add(trip);
            }
        }
    }
}
