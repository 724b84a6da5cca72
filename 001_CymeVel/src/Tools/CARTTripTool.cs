/*
 * Turns a delimited text import of one service day's trips into scheduling trips in three stages.
 * LoadFile reads the service date from the first row and maps each later row with more than five
 * columns onto a LogisticareImportTrip by column position. It keeps rows that have a pickup
 * address and a client name, then calls InitialProcess. InitialProcess gives each trip an AuthNo
 * and fills the _dictLocationNames, _dictAddress and _dictCustomer dictionaries; for each key, the
 * first trip seen wins. CreateTrips must run after that, because it looks up each trip's addresses
 * and client code in those dictionaries to build the NSchTrip objects it adds to _tripList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SchAlgoLib.Model;
using SVModel;
using IronXL;

namespace CymeVel.Tools
{
    /// <summary>
    /// Importer for the CARTS funding source; it reads _importString and writes into _importTrips,
    /// the shared dictionaries and _tripList, none of which are declared in this class.
    /// </summary>
    public class CARTTripTool : TripImportTool
    {
        /// <summary>
        /// Hands the raw import text to the base constructor and selects CARTS as the funding
        /// source before any loading happens.
        /// </summary>
        public CARTTripTool(string strResp) : base(strResp) 
        {
            SelFundingSource = SupportedFundingSource.CARTS;
        }
        public override string GetName() => "CART";
        /// <summary>
        /// Fills _importTrips from _importString by column position and then runs InitialProcess; a
        /// bad service date in the first row sets ErrorMessage and stops before any trip is read.
        /// </summary>
        public override void LoadFile()
		{
            // Nothing is parsed or added when funding-source setup reports failure.
            if (!InitalizeFundingSource(SupportedFundingSource.CARTS, false))
                return;
            // Rows are split on line feed only, so in a CRLF file a carriage return stays at the
            // end of each row; the Trim on each column below removes it from the trimmed fields.
            var lines = _importString.Split('\n');    
            // Row 0 holds the service date in its fifth column, and every trip in the file gets
            // this date, so one file covers a single day.
            var values = ParseLine(lines[0]);
            DateTime svcDate = DateTime.MinValue;
            if (!DateTime.TryParse(values[4], out svcDate))    // Svc Date in Row 0, Col 4
            {
                ErrorMessage = "File format error. Cannot determine service date.";
                return;
            }
            for (int i = 2; i < lines.Length; i++)    // Skips Header rows
            {
                var strLine = lines[i];
                var items = ParseLine(strLine);
                int count = 0;
                // Rows with five or fewer columns, such as blank lines, are skipped; a row with
                // six or more columns is parsed even when later columns are missing, and those
                // fields keep their defaults.
                if (items.Count > 5)                
                {             
                    // Time fields start at svcDate, which is midnight when row 0 holds only a
                    // date; CreateTrips reads a midnight time as no time given, and both states
                    // default to TX.
                    LogisticareImportTrip newTrip = new LogisticareImportTrip { ServiceDate = svcDate, PickupReqTime = svcDate,                    
                        DropoffNoLaterThan = svcDate, PickupState = "TX", DropoffState = "TX" };
                    foreach (var item in items)
                    {
                        // Most columns are trimmed before use; the client name at index 3 takes
                        // the untrimmed item instead, and ParseName later drops its stray spaces.
                        var col = item.Trim();
                        switch (count)
                        {
                            case 0:   // Pickup Time (Time Only)
                                // An empty or unparseable pickup time leaves PickupReqTime at
                                // svcDate, which CreateTrips turns into a 23:59 will-call
                                // placeholder when that time is midnight.
                                if (!DateTime.TryParse(col, out DateTime pickupTime))                                                                                                 
                                    break;
                                // Only the clock part of the parsed value is kept and the date
                                // always comes from svcDate; for example, "9:30 AM" becomes the
                                // service day at 09:30:00.
                                newTrip.PickupReqTime = new DateTime(svcDate.Year, svcDate.Month, svcDate.Day,
                                     pickupTime.Hour, pickupTime.Minute, pickupTime.Second);
                                break;              
                            case 3:   // Client Name Last, First
                                newTrip.CustomerName = item;
                                break;                                
                            case 6:    // Passenger Type W or A
                                // Any value starting with W, in either case, is wheelchair;
                                // everything else, including an empty column, is ambulatory.
                                newTrip.SpaceType = col.ToUpper().StartsWith("W") ? "WCH" : "AMB";
                                break;                                
                            case 7:    // PCAs
                                // One is subtracted from the column, so 3 stores NumPCA 2, while
                                // 1, 0, negatives or non-numbers leave NumPCA at its default.
                                if (!int.TryParse(col, out int numPCA) || numPCA <= 1) 
                                    break;
                                newTrip.NumPCA = numPCA - 1;
                                break;
                            case 9:    // Pickup Location Name
                                newTrip.PickupLocationName = col;
                                break;
                            case 10:   // Dropoff Location Name
                                newTrip.DropoffLocationName = col;
                                break;
                            case 14:   // Appt Time
                                // The appointment time is taken only when a pickup time was found
                                // first, meaning PickupReqTime is not at 00:00; column 0 is always
                                // read before column 14, so this check sees the parsed pickup.
                                // Otherwise DropoffNoLaterThan stays at svcDate and the trip has
                                // no appointment.
                                if (!DateTime.TryParse(col, out DateTime apptTime)
                                    || (newTrip.PickupReqTime.Hour == 0 && newTrip.PickupReqTime.Minute == 0) ||
                                     (newTrip.PickupReqTime.Hour == 0 && newTrip.PickupReqTime.Minute == 0))                                                                     
                                    break;
                                        newTrip.DropoffNoLaterThan = new DateTime(svcDate.Year, svcDate.Month, svcDate.Day,
                                        apptTime.Hour, apptTime.Minute, apptTime.Second);                        
                                break;                                                                
                            case 15:   // Pickup Address Line 1
                                newTrip.PickupAddress = col;
                                break;
                            case 16:   // Pickup Address Line 2
                                newTrip.PickupAddress = newTrip.PickupAddress + " " + col;
                                break;
                            case 17:   // Pickup Address Line 3
                                newTrip.PickupAddress1 = col;
                                break;
                            case 18:   // Dropoff Address Line 1
                                newTrip.DropoffAddress = col;
                                break;
                            case 19:   // Dropoff Address Line 2
                                // Built the same way as the pickup street line, with the same
                                // trailing-space behaviour.
                                newTrip.DropoffAddress = newTrip.DropoffAddress + " " + col;
                                break;
                            case 20:   // Dropoff Address Line 3
                                newTrip.DropoffAddress1 = col;
                                break;
                            case 21:   // Pickup Comments (Trip Instructions)
                                newTrip.PickupComment = col;
                                break;
                            case 22:   // Pickup City
                                newTrip.PickupCity = col;
                                break;
                            case 23:   // Pickup ZIP
                                newTrip.PickupZip = col;
                                break;
                            case 24:   // Dropoff City
                                newTrip.DropoffCity = col;
                                break;
                            case 25:   // Dropoff ZIP
                                newTrip.DropoffZip = col;
                                break;
                            case 26:    // Pickup Phone
                                newTrip.PickupPhone = col;
                                break;
                            case 27:    // Dropoff Phone
                                newTrip.DropoffPhone = col; break;
                            default:
                                break;
                        }
                        count++;
                    }
                    // Rows without a pickup address or client name are dropped without an error;
                    // once column 16 exists PickupAddress holds at least a space, so for such rows
                    // only the name check can reject them.
                    if (!String.IsNullOrEmpty(newTrip.PickupAddress) && !String.IsNullOrEmpty(newTrip.CustomerName))
                        _importTrips.Add(newTrip);
                }
            }
            // Runs even when no rows qualified, so InitialProcess and TheFileLoadComplete then see
            // an empty list.
            InitialProcess();
        }
        /// <summary>
        /// Gives each imported trip a client code and an AuthNo and registers its locations,
        /// addresses and customer, all inside one try; any exception ends processing, becomes
        /// ErrorMessage and skips TheFileLoadComplete.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                // Counts the trips seen per client code in this file, so each trip gets its own
                // suffix letter.
                Dictionary<string, int> dictAuthNo = new Dictionary<string, int>();
                // Only six letters exist, so a seventh trip for one client code throws
                // IndexOutOfRangeException, which the catch below turns into ErrorMessage.
                string[] tripPointNames = { "A", "B", "C", "D", "E", "F" };
                foreach (LogisticareImportTrip trip in _importTrips)
                {                        
                    trip.Gender = "M";                //Default male - no gender indicated
                    // The third space- or bracket-separated token of the name becomes the client
                    // code; an empty code is still used as a key, shared by every such trip.
                    ParseName(trip.CustomerName, out string lastName, out string firstName, out string authNo);
                    trip.ClientCode = authNo;
                    if (!dictAuthNo.ContainsKey(authNo))
                        dictAuthNo.Add(authNo, 0);             //Used to build distinct Authnos in multiday schedules
                    // Example: two rows for client code 123 get AuthNo "<short date>-123-A" and
                    // "<short date>-123-B"; the date text follows the current culture's short date
                    // format.
                    trip.AuthNo = $"{trip.ServiceDate.ToShortDateString()}-{authNo}-{tripPointNames[dictAuthNo[authNo]]}";
                    dictAuthNo[authNo]++;
                    string totalPickupAddress = CreateAddressSummary(trip.PickupAddress, trip.PickupAddress1, trip.PickupCity, trip.PickupState, trip.PickupZip);
                    string totalDropoffAddress = CreateAddressSummary(trip.DropoffAddress, trip.DropoffAddress1, trip.DropoffCity, trip.DropoffState, trip.DropoffZip);
                    // The first trip that names a location fixes its address; later trips with the
                    // same name but a different address do not change it.
                    if (!String.IsNullOrEmpty(trip.PickupLocationName) && !_dictLocationNames.ContainsKey(trip.PickupLocationName))
                        _dictLocationNames.Add(trip.PickupLocationName, new NAddressLocation { Address = trip.PickupAddress, Address1 = trip.PickupAddress1,
                             City = trip.PickupCity, State = trip.PickupState, Zip = trip.PickupZip, LocationName = trip.PickupLocationName });
                    if (!String.IsNullOrEmpty(trip.DropoffLocationName) && !_dictLocationNames.ContainsKey(trip.DropoffLocationName))
                        _dictLocationNames.Add(trip.DropoffLocationName, new NAddressLocation { Address = trip.DropoffAddress, Address1 = trip.DropoffAddress1, 
                             City = trip.DropoffCity, State = trip.DropoffState, Zip = trip.DropoffZip, LocationName = trip.DropoffLocationName });
                    // The keys are summary strings that CreateTrips rebuilds with the same call on
                    // the same fields, which lets its lookups find these entries.
                    if (!_dictAddress.ContainsKey(totalPickupAddress))
                        _dictAddress.Add(totalPickupAddress, new NAddressLocation {
                             Address = trip.PickupAddress, Address1 = trip.PickupAddress1, City = trip.PickupCity, 
                             State = trip.PickupState, Zip = trip.PickupZip, LocationName = trip.PickupLocationName});
                    if (!_dictAddress.ContainsKey(totalDropoffAddress))
                        _dictAddress.Add(totalDropoffAddress, new NAddressLocation {Address = trip.DropoffAddress,
                            Address1 = trip.DropoffAddress1, City = trip.DropoffCity, State = trip.DropoffState,
                            Zip = trip.DropoffZip, LocationName = trip.DropoffLocationName});
                    // A customer is created from the first trip for its client code, so its name,
                    // space type and any home address come from that row.
                    if (!_dictCustomer.ContainsKey(trip.ClientCode))
                    {
                        Customer cust = new Customer
                        {
                            LastName = lastName,
                            FirstName = firstName,
                            MiddleName = String.Empty,
                            IsMale = trip.Gender.Trim().CompareTo("M") == 0,
                            IsFemale = trip.Gender.Trim().CompareTo("F") == 0,
                            ClientCode = trip.ClientCode,
                            FundingSourceId = FundingSourceId,
                            SpaceType = trip.SpaceType.StartsWith("W") ? "WCH" : "AMB"
                        };                            
                        // For a new customer whose pickup location name starts with CLIENT, the
                        // home address is taken from the pickup side. This throws if
                        // PickupLocationName is null, and that exception is caught below.
                        if (trip.PickupLocationName.ToUpper().StartsWith("CLIENT")) // Use Client's Home in demand if exists
                        {
                            cust.Address = trip.PickupAddress;
                            cust.Address1 = trip.PickupAddress1;
                            cust.City = trip.PickupCity;
                            cust.State = trip.PickupState;
                            cust.Zip = trip.PickupZip;										
                        }
                        _dictCustomer.Add(trip.ClientCode, cust);
                    }
                    else if (String.IsNullOrEmpty(_dictCustomer[trip.ClientCode].Address))
                    {
                        if (trip.DropoffNoLaterThan.Hour != 0) // Use Client's Home in demand if exists
                        {
                            _dictCustomer[trip.ClientCode].Address = trip.PickupAddress;
                            _dictCustomer[trip.ClientCode].Address1 = trip.PickupAddress1;
                            _dictCustomer[trip.ClientCode].City = trip.PickupCity;
                            _dictCustomer[trip.ClientCode].State = trip.PickupState;
                            _dictCustomer[trip.ClientCode].Zip = trip.PickupZip;										
                        }
                    }                                            
                }
                if (_tripList.Select(x => x.AuthNo).Distinct().Count() != _tripList.Count())
                    ErrorMessage = "Did not successfully create distinct trip ids. Contact GalbeVan support.";
                // Reached only when every trip was processed without an exception.
                TheFileLoadComplete();
            }
            catch (Exception ex) 
            {
                // Only the message is kept; entries added to the dictionaries before the failure
                // stay there.
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Builds one NSchTrip per imported trip into _tripList; it needs InitialProcess to have
        /// filled _dictAddress and _dictCustomer, because a missing key throws
        /// KeyNotFoundException, which nothing here catches.
        /// </summary>
        public override void CreateTrips()
        {
            DateTime? apptTime = null;
            DateTime? pickupTime = null;
            foreach (LogisticareImportTrip tri in ImportTrips)
            {
                var fromAddr = CreateAddressSummary(tri.PickupAddress, tri.PickupAddress1, tri.PickupCity, tri.PickupState, tri.PickupZip);
                var toAddr = CreateAddressSummary(tri.DropoffAddress, tri.DropoffAddress1, tri.DropoffCity, tri.DropoffState, tri.DropoffZip);
                apptTime = null;
                // 23:59 marks a trip with no pickup time, and the check after the initializer
                // looks for it to flag the trip as will-call.
                pickupTime = new DateTime(tri.ServiceDate.Year, tri.ServiceDate.Month, tri.ServiceDate.Day, 23, 59, 0);    // Dummy time will be corrected in driver schedule
                if (!(tri.PickupReqTime.Hour == 0 && tri.PickupReqTime.Minute == 0))
                    pickupTime = new DateTime(tri.ServiceDate.Year, tri.ServiceDate.Month, tri.ServiceDate.Day, tri.PickupReqTime.Hour, tri.PickupReqTime.Minute, tri.PickupReqTime.Second);
                // A midnight DropoffNoLaterThan means no appointment, so apptTime stays null, the
                // dropoff gets no deadline and the event names read "Return".
                if (!(tri.DropoffNoLaterThan.Hour == 0 && tri.DropoffNoLaterThan.Minute == 0))
                    apptTime = new DateTime(tri.ServiceDate.Year, tri.ServiceDate.Month, tri.ServiceDate.Day, tri.DropoffNoLaterThan.Hour, tri.DropoffNoLaterThan.Minute, tri.DropoffNoLaterThan.Second);
                // These shared entries supply only the coordinates, and for a repeated address
                // that is the entry made from its first trip; the street fields come from this
                // trip itself.
                NAddressLocation address = _dictAddress[fromAddr];
                NAddressLocation address2 = _dictAddress[toAddr];
                // Example: a trip with a 10:00 appointment is labelled "Appt." in both event
                // names, and a trip without one is labelled "Return".
                string apptReturn = !apptTime.HasValue ? "Return" : "Appt.";
                // Customer, SpaceType and the event names come from the customer built in
                // InitialProcess, so a client's space type is the one on its first trip, not
                // necessarily this row's. The pickup comment joins four comment fields with
                // spaces; LoadFile sets only the first, so the result can end in spaces.
                // ImportDistance uses Convert.ToInt32, which rounds rather than truncates.
                NSchTrip newTrip = new NSchTrip
                {
                    AuthNo = tri.AuthNo,
                    Customer = _dictCustomer[tri.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = this.FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(tri.ImportMiles),
                    ImportDistanceDouble = tri.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = tri.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = 0.0m,
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[tri.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[tri.ClientCode].CustomerId,
                        Comment = tri.PickupComment + " " + tri.PickupComment1 + " " + tri.PickupComment2 + " " + tri.PickupComment3,
                        EventLocation = new NAddressLocation
                        {
                            Address = tri.PickupAddress,
                            Address1 = tri.PickupAddress1,
                            City = tri.PickupCity,
                            State = tri.PickupState,
                            Zip = tri.PickupZip,
                            Phone = tri.PickupPhone,
                            Latitude = address.Latitude,
                            Longitude = address.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = _dictCustomer[tri.ClientCode].LastName + ", " + _dictCustomer[tri.ClientCode].FirstName + " Pickup - " + apptReturn,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = pickupTime,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = tri.PickupPhone,
                        ReqTime = pickupTime,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0.0,
                    DropoffEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[tri.ClientCode].CustomerId,
                        Comment = tri.DropoffComment,
                        EventLocation = new NAddressLocation
                        {
                            Address = tri.DropoffAddress,
                            Address1 = tri.DropoffAddress1,
                            City = tri.DropoffCity,
                            LocationName = tri.DropoffLocationName,
                            State = tri.DropoffState,
                            Zip = tri.DropoffZip,
                            Phone = tri.DropoffPhone,
                            Latitude = address2.Latitude,
                            Longitude = address2.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = _dictCustomer[tri.ClientCode].LastName + ", " + _dictCustomer[tri.ClientCode].FirstName + " Dropoff - " + apptReturn,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = apptTime,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = tri.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0.0,
                    Distance = 0.0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = 0.0m,
                    TripGUID = Guid.Empty
                };                
                // A pickup still at 23:59 gets WillCallStatus 1, and so does a real 23:59 pickup
                // from the file. Otherwise, when an appointment exists, GetTripApptPickupTime sets
                // both ReqTime and NoSoonerThan, overriding any pickup time read from the file.
                if (newTrip.PickupEvent.ReqTime.Value.Hour == 23 && newTrip.PickupEvent.ReqTime.Value.Minute == 59)
                    newTrip.WillCallStatus = 1;
                else if (newTrip.DropoffEvent.NoLaterThan.HasValue)
                    newTrip.PickupEvent.ReqTime = newTrip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(newTrip);
                // Runs after the times above are settled and replaces the empty charge list set in
                // the initializer.
                newTrip.TripCharges = GetTripCharges(newTrip, string.Empty);
                if (tri.NumPCA > 0)
                {
                    // Attendants are recorded as one extra AMB space entry next to the trip's own
                    // SpaceType; for example, NumPCA 2 gives a single entry with Count 2.
                    newTrip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    newTrip.SpaceCountList.Add(new NSpaceTypeCount { Count = tri.NumPCA, SpaceType = new NSpaceType { SpaceType = "AMB" } });
                }
                _tripList.Add(newTrip);
            }
        }
        /// <summary>
        /// Splits the name on spaces and square brackets and takes the first three non-empty
        /// tokens, in order, as first, last and client code; extra tokens are ignored and missing
        /// ones stay empty. Example: "AAA, BBB [123]" yields first "AAA,", last "BBB" and client
        /// code "123", keeping the comma. A null name throws, but LoadFile keeps only trips with a
        /// non-empty name.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string clientCode)
        {
            last = first = clientCode = string.Empty;
            var arrNames = customerName.Split(' ','[',']');
            for (int i = 0; i < arrNames.Length;i++)
            {
                if (!string.IsNullOrEmpty(arrNames[i]))
                {
                    if (String.IsNullOrEmpty(first))
                        first = arrNames[i];
                    else if (string.IsNullOrEmpty(last))
                        last = arrNames[i];
                    else if (string.IsNullOrEmpty(clientCode))
                        clientCode = arrNames[i];                                                           
                }
            }
        }
    }
}
