/*
 * Converts a RouteMatch trip export, given as delimited text, into scheduling trips in two passes
 * that share the base class's collections. LoadFile maps header names to column positions, turns
 * each data row into a LogisticareImportTrip and keeps rows that carry a reservation number in
 * _importTrips. InitialProcess then fills the address, location-name and customer dictionaries
 * from those trips and adjusts drop-off limits for a customer's later trips. CreateTrips must run
 * after loading, because it looks up addresses and customers in those dictionaries to build each
 * NSchTrip with its pickup and drop-off events.
 */
using SchAlgoLib.Model;
using SVModel;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CymeVel.Tools
{
    /// <summary>
    /// Import tool for RouteMatch files; column values are read by header name, so column order in
    /// the file does not matter.
    /// </summary>
    public class RouteMatchTripImportTool : TripImportTool
    {
        /// <summary>
        /// The raw import text goes to the base class, which later code reads as _importString; no
        /// funding source is preselected.
        /// </summary>
        public RouteMatchTripImportTool(string strResp)
            : base(strResp)
        {
            SelFundingSource = SupportedFundingSource.Unknown;
        }

        /// <summary>
        /// Fixed name that identifies this import source.
        /// </summary>
        public override String GetName()
        {
            return "RouteMatch";
        }

        /// <summary>
        /// Parses the header and data rows into _importTrips, then calls InitialProcess to build
        /// the customer and address dictionaries.
        /// </summary>
        public override void LoadFile()
        {
            int i = 0;
            string cellValue = string.Empty;

            // Stops the load without reading any rows when the funding source cannot be set up.
            if (!this.InitalizeFundingSource(SupportedFundingSource.Unknown, true))
            {
                return;
            }

            // Rows are split on LF only; stray CR characters are removed from each header and cell
            // below.
            string[] lines = _importString.Split('\n');

            // Maps each upper-cased header to its column index; a header name that appears twice
            // makes Add throw ArgumentException.
            var colDictionary = new Dictionary<string, int>();
            var hdrs = ParseLine(lines[0]);
            for (i = 0; i < hdrs.Count; i++)
            {
                colDictionary.Add(hdrs[i].ToUpper().Replace("\n", "").Replace("\r", ""), i);
            }

            // Columns the import looks up, by their header names; names that have no case in the
            // switch below are read but leave the trip unchanged, and a name missing from the
            // header row is skipped.
            string[] colName = new string[]
            {
                "CustomerPhone", "CustomerInternalID", "TripDate", "CustomerName", "StopCommonName", "StopAddress", "StopCity", "StopState",
                "StopZip", "StopCounty", "StopAddressType", "StopComments", "OriginCommonName", "OriginAddress", "OriginCity", "OriginState",
                "OriginZip", "OriginCounty", "OriginAddressType", "OriginComments", "DestCommonName", "DestAddress", "DestCity", "DestState",
                "DestZip", "DestCounty", "DestAddressType", "DestComments", "EstTripDistance", "StopType", "RequestTime", "StopDateTime",
                "StartDateTime", "EndDateTime", "StopOdometer", "StartOdometer", "EndOdometer", "TripDistance", "Cost", "AdditionalCharge",
                "Cancelled", "NoShow", "Completed", "TripComments", "FundingSourceCost", "StopTelephone", "StopTelephoneExtension", "OriginTelephone",
                "OriginTelephoneExtension", "DestTelephone", "DestTelephoneExtension", "AmountReimbursedByFundingSource", "AmountWrittenOffByAgency",
                "BillingInDispute", "BillingComments", "_MOBILITY_REQUIREMENT_NAME_", "_SERVICE_NEED_", "_VEHICLE_NAME_", "AttendantCount",
                "_ATTENDANT_MOBILITY_REQUIREMENT_NAME_", "_RESERVATION_JULIAN_"
            };

            // Get oversize
            string spaceType = "WCH";
            // The first space type whose description starts with "OVERSIZED" (any case) replaces
            // the "WCH" fallback used for oversized mobility requirements.
            var dblExtra = App.Current.SpaceTypes.Where(x => x.Description.ToUpper().StartsWith("OVERSIZED")).FirstOrDefault();
            if (dblExtra != null)
            {
                spaceType = dblExtra.SpaceType;
            }

            // Row 0 is the header, so data starts at index 1.
            for (i = 1; i < lines.Length; i++)
            {
                var arrValues = ParseLine(lines[i]);
                // Rows with 12 or fewer cells, such as a trailing empty line, are skipped.
                if (arrValues.Count > 12)
                {
                    var importTrip = new LogisticareImportTrip();
                    importTrip.CustomerName = string.Empty;
                    foreach (string name in colName)
                    {
                        // Each mapped header index must exist in this row's cells, or the indexer
                        // throws.
                        if (colDictionary.ContainsKey(name.ToUpper()))
                        {
                            // CR and LF are stripped from every cell before it is stored.
                            cellValue = arrValues[colDictionary[name.ToUpper()]].Replace("\r", "").Replace("\n", "");
                            switch (name)
                            {
                                case "OriginAddressType":
                                    importTrip.PickupComment3 = cellValue;
                                    break;

                                // Phone
                                case ("OriginTelephone"):
                                    importTrip.PickupPhone = cellValue;
                                    break;

                                case ("DestTelephone"):
                                    importTrip.DropoffPhone = cellValue;
                                    break;

                                case ("CustomerPhone"):
                                    importTrip.HomePhone = cellValue;
                                    break;

                                case "TripComments":
                                    importTrip.PickupComment1 = cellValue;
                                    break;

                                // Distance that cannot be parsed, including an empty cell, becomes
                                // 0 miles.
                                case("EstTripDistance"):
                                    Double movingMiles;
                                    if (Double.TryParse(cellValue, out movingMiles))
                                    {
                                        importTrip.ImportMiles = movingMiles;
                                    }
                                    else
                                    {
                                        importTrip.ImportMiles = 0;
                                    }

                                    break;

                                case "CustomerInternalID":
                                    importTrip.ClientCode = cellValue;
                                    break;

                                // AuthNo decides below whether the row is kept at all.
                                case "_RESERVATION_JULIAN_":
                                    importTrip.AuthNo = cellValue;
                                    break;

                                // Underscores are dropped, so ParseName later splits only on
                                // spaces.
                                case "CustomerName":
                                    importTrip.CustomerName = cellValue.Replace("_", "");
                                    break;

                                case "_MOBILITY_REQUIREMENT_NAME_":
                                    // Only the first three letters, upper-cased, pick the space
                                    // type: "Wheelchair" gives "WHE" and so "WCH", "Oversized
                                    // chair" gives "OVE" and so the oversize type found above, and
                                    // any other value, including an empty or shorter cell, gives
                                    // "AMB".
                                    switch (cellValue.Length >= 3 ? cellValue.ToUpper().Substring(0, 3) : cellValue.ToUpper())
                                    {
                                        case "WHE":
                                            importTrip.SpaceType = "WCH";
                                            break;
                                        case "OVE":
                                            importTrip.SpaceType = spaceType;
                                            break;
                                        default:
                                            importTrip.SpaceType = "AMB";
                                            break;
                                    }

                                    break;

                                // A parsed request time also sets ServiceDate to its date part;
                                // when parsing fails both keep their previous values.
                                case "RequestTime":
                                    DateTime reqTime;
                                    if (DateTime.TryParse(cellValue, out reqTime))
                                    {
                                        importTrip.PickupReqTime = reqTime;
                                        importTrip.ServiceDate = importTrip.PickupReqTime.Date;
                                    }
                                    break;

                                // Parsed end time becomes the drop-off limit; InitialProcess may
                                // overwrite it for a customer's later trips.
                                case("EndDateTime"):
                                    DateTime endTime;
                                    if (DateTime.TryParse(cellValue, out endTime))
                                    {
                                        importTrip.DropoffNoLaterThan = endTime;
                                    }

                                    break;

                                case "OriginCommonName":
                                    importTrip.PickupLocationName = cellValue;
                                    break;

                                case "OriginAddress":
                                    importTrip.PickupAddress = cellValue;
                                    break;

                                case "OriginCity":
                                    importTrip.PickupCity = cellValue;
                                    break;

                                case "OriginState":
                                    importTrip.PickupState = cellValue;
                                    break;

                                case "OriginZip":
                                    importTrip.PickupZip = cellValue;
                                    break;

                                case "OriginComments":
                                    importTrip.PickupComment = cellValue;
                                    break;

                                case "DestCommonName":
                                    importTrip.DropoffLocationName = cellValue;
                                    break;

                                case "DestAddress":
                                    importTrip.DropoffAddress = cellValue;
                                    break;

                                case "DestCity":
                                    importTrip.DropoffCity = cellValue;
                                    break;

                                case "DestState":
                                    importTrip.DropoffState = cellValue;
                                    break;

                                case "DestZip":
                                    importTrip.DropoffZip = cellValue;
                                    break;

                                case "DestComments":
                                    importTrip.DropoffComment = cellValue;
                                    break;

                                // An unparsable attendant count leaves NumPCA unchanged;
                                // CreateTrips adds attendant seats only when it is above 0.
                                case "AttendantCount":
                                    Int32 numPCA;
                                    if (Int32.TryParse(cellValue, out numPCA))
                                    {
                                        importTrip.NumPCA = numPCA;
                                    }

                                    break;
                            }
                        }
                    }

                    // Rows without a reservation number never become import trips.
                    if (!String.IsNullOrEmpty(importTrip.AuthNo))
                    {
                        _importTrips.Add(importTrip);
                    }
                }
            }

            // Runs after every row is read, since the dictionaries and per-customer trip order
            // need the full list.
            this.InitialProcess();
        }

        /// <summary>
        /// Create
        /// a) Customers
        /// b) List of locations
        /// c) List of addresses
        /// d) Dates
        /// </summary>
        private void InitialProcess()
        {
            // Any exception stops the pass, skips TheFileLoadComplete and leaves only its message
            // in ErrorMessage, with the dictionaries partly filled.
            try
            {
                foreach (var item in _importTrips)
                {
                    // Gender is always set to "M", so every customer created below is marked male
                    // and not female.
                    item.Gender = "M";
                    // Trips without a CustomerInternalID get a code built from the parsed name, so
                    // the customer dictionary below always has a key to use.
                    if (String.IsNullOrEmpty(item.ClientCode))
                    {
                        String lastName;
                        String firstName;
                        String middleName;
                        ParseName(item.CustomerName, out lastName, out firstName, out middleName);
                        item.ClientCode = CreateClientCode(item, lastName, firstName);
                    }

                    // Address summaries key _dictAddress here and are rebuilt from the same fields
                    // in CreateTrips to find these entries again.
                    string pickupSummary = CreateAddressSummary(item.PickupAddress, item.PickupAddress1, item.PickupCity, item.PickupState, item.PickupZip);
                    string dropOffSummary = CreateAddressSummary(item.DropoffAddress, item.DropoffAddress1, item.DropoffCity, item.DropoffState, item.DropoffZip);
                    // For a location name seen more than once, the address of its first trip is
                    // kept and later ones are ignored.
                    if (!String.IsNullOrEmpty(item.PickupLocationName) && !_dictLocationNames.ContainsKey(item.PickupLocationName))
                    {
                        _dictLocationNames.Add(
                            item.PickupLocationName,
                            new NAddressLocation
                            {
                                Address = item.PickupAddress,
                                Address1 = item.PickupAddress1,
                                City = item.PickupCity,
                                State = item.PickupState,
                                Zip = item.PickupZip,
                                LocationName = item.PickupLocationName
                            });
                    }

                    if (!String.IsNullOrEmpty(item.DropoffLocationName) && !_dictLocationNames.ContainsKey(item.DropoffLocationName))
                    {
                        _dictLocationNames.Add(
                            item.DropoffLocationName, 
                            new NAddressLocation
                            {
                                Address = item.DropoffAddress,
                                Address1 = item.DropoffAddress1,
                                City = item.DropoffCity,
                                State = item.DropoffState,
                                Zip = item.DropoffZip,
                                LocationName = item.DropoffLocationName
                            });
                    }

                    // Each distinct pickup and drop-off summary gets exactly one entry, taken from
                    // the first trip that used it.
                    if (!_dictAddress.ContainsKey(pickupSummary))
                    {
                        _dictAddress.Add(
                            pickupSummary,
                            new NAddressLocation
                            {
                                Address = item.PickupAddress,
                                Address1 = item.PickupAddress1,
                                City = item.PickupCity,
                                State = item.PickupState,
                                Zip = item.PickupZip,
                                LocationName = item.PickupLocationName
                            });
                    }

                    if (!_dictAddress.ContainsKey(dropOffSummary))
                    {
                        _dictAddress.Add(
                            dropOffSummary,
                            new NAddressLocation
                            {
                                Address = item.DropoffAddress,
                                Address1 = item.DropoffAddress1,
                                City = item.DropoffCity,
                                State = item.DropoffState,
                                Zip = item.DropoffZip,
                                LocationName = item.DropoffLocationName
                            });
                    }

                    // Create customer
                    if (!_dictCustomer.ContainsKey(item.ClientCode))
                    {
                        // The first trip seen for a client code creates its customer, with the
                        // pickup as home address and both trip addresses in PrivateComment.
                        String lastName;
                        String firstName;
                        String middleName;
                        ParseName(item.CustomerName, out lastName, out firstName, out middleName);
                        // PrivateComment holds upper-cased addresses joined by ";", for example "A
                        // ST;B AVE"; later trips append addresses not yet found in it.
                        var customer = new Customer
                        {
                            Phone = item.HomePhone,
                            LastName = lastName,
                            FirstName = firstName,
                            MiddleName = middleName,
                            IsMale = (item.Gender.Trim().CompareTo("M") == 0),
                            IsFemale = (item.Gender.Trim().CompareTo("F") == 0),
                            DateOfBirth = item.DOB,
                            ClientCode = item.ClientCode,
                            FundingSourceId = this.FundingSourceId,
                            SpaceType = item.SpaceType,
                            Address = item.PickupAddress,
                            Address1 = item.PickupAddress1,
                            City = item.PickupCity,
                            State = item.PickupState,
                            Zip = item.PickupZip,
                            PrivateComment = item.PickupAddress.ToUpper() + ";" + item.DropoffAddress.ToUpper()
                        };

                        _dictCustomer.Add(item.ClientCode, customer);
                    }
                    else
                    {
                        // The check is a substring test, so an address contained inside one
                        // already listed is not appended again.
                        if (!_dictCustomer[item.ClientCode].PrivateComment.Contains(item.PickupAddress.ToUpper()))
                        {
                            _dictCustomer[item.ClientCode].PrivateComment = _dictCustomer[item.ClientCode].PrivateComment + ";" + item.PickupAddress.ToUpper();
                        }

                        if (!_dictCustomer[item.ClientCode].PrivateComment.Contains(item.DropoffAddress.ToUpper()))
                        {
                            _dictCustomer[item.ClientCode].PrivateComment = _dictCustomer[item.ClientCode].PrivateComment + ";" + item.DropoffAddress.ToUpper();
                        }

                        // The customer address is only empty here when the first trip's pickup
                        // address was empty; a later pickup whose OriginAddressType contains
                        // "HOME" then fills it.
                        if (String.IsNullOrEmpty(_dictCustomer[item.ClientCode].Address) && item.PickupComment3.ToUpper().Contains("HOME"))
                        {
                            _dictCustomer[item.ClientCode].Address = item.PickupAddress;
                            _dictCustomer[item.ClientCode].Address1 = item.PickupAddress1;
                            _dictCustomer[item.ClientCode].City = item.PickupCity;
                            _dictCustomer[item.ClientCode].State = item.PickupState;
                            _dictCustomer[item.ClientCode].Zip = item.PickupZip;                            
                        }
                    }
                }

                // For each customer, trips are sorted by requested pickup time across the whole
                // file, not per service date.
                foreach (var clientCode in _dictCustomer.Keys)
                {
                    var trips = _importTrips.Where(x => x.ClientCode == clientCode).OrderBy(x => x.PickupReqTime).ToList();
                    for (int i = 1; i < trips.Count; i++)
                    {
                        // Every trip but the earliest gets its drop-off limit set to midnight of
                        // its service date; CreateTrips treats a 00:00 limit as no appointment, so
                        // those trips become "Return" trips without a drop-off deadline.
                        trips[i].DropoffNoLaterThan = trips[i].ServiceDate;
                    }
                }

                // Signals the base class that loading finished without an exception.
                TheFileLoadComplete();
            }
            catch (Exception error)
            {
                // Only the message is kept; the exception itself is not rethrown.
                ErrorMessage = error.Message;
            }
        }

        /// <summary>
        /// Builds one NSchTrip per import trip from the dictionaries filled by InitialProcess and
        /// adds it to _tripList.
        /// </summary>
        public override void CreateTrips()
        {
            // Single throws unless exactly one "ReqPickupTimeOffsetMinutes" setting exists.
            var sServiceSetting = App.Current.Settings.Where(x => x.Type == "ReqPickupTimeOffsetMinutes").Single();
            double upTime = 0;
            if (sServiceSetting.Value != "N/A")
            {
                upTime = Convert.ToDouble(sServiceSetting.Value);
            }

            var geoBLL = new GeometricsBLL();
            foreach (LogisticareImportTrip item in this.ImportTrips)
            {
                // Build NO LATER THAN
                DateTime? apptDate = new DateTime?();
                DateTime? noSoonerPickup = new DateTime?();
                string pickupSummary = CreateAddressSummary(item.PickupAddress, item.PickupAddress1, item.PickupCity, item.PickupState, item.PickupZip);
                string dropOffSummary = CreateAddressSummary(item.DropoffAddress, item.DropoffAddress1, item.DropoffCity, item.DropoffState, item.DropoffZip);

                // A request time of exactly 00:00 (hour and minute zero) is treated as no pickup
                // time; otherwise its time of day is placed on the service date, for example 09:30
                // gives a no-sooner-than of 09:30 that day.
                if (item.PickupReqTime.Hour != 0 || item.PickupReqTime.Minute != 0)
                {
                    noSoonerPickup = new DateTime(item.ServiceDate.Year, item.ServiceDate.Month, item.ServiceDate.Day, item.PickupReqTime.Hour, item.PickupReqTime.Minute, item.PickupReqTime.Second);
                }
                // Same rule for the drop-off: a 14:00 end time becomes a 14:00 appointment on the
                // service date, while the midnight values set by InitialProcess leave apptDate
                // empty.
                if (item.DropoffNoLaterThan.Hour != 0 || item.DropoffNoLaterThan.Minute != 0)
                {
                    apptDate = new DateTime(item.ServiceDate.Year, item.ServiceDate.Month, item.ServiceDate.Day, item.DropoffNoLaterThan.Hour, item.DropoffNoLaterThan.Minute, item.DropoffNoLaterThan.Second);
                }

                // Both summaries were added to _dictAddress by InitialProcess; a summary not found
                // there throws KeyNotFoundException.
                NAddressLocation pickupAddress = _dictAddress[pickupSummary];
                NAddressLocation dropoffAddress = _dictAddress[dropOffSummary];
                // Trips with an appointment time are labelled "Appt.", all others "Return"; the
                // label goes into both event names and selects the phone rule below.
                string type = (apptDate.HasValue) ? "Appt." : "Return";
                // ImportDistance uses Convert.ToInt32, which rounds to the nearest whole number
                // with ties to even, so 2.5 miles gives 2 and 3.5 gives 4, while
                // ImportDistanceDouble keeps the exact value.
                NSchTrip trip = new NSchTrip()
                {
                    AuthNo = item.AuthNo,
                    Customer = _dictCustomer[item.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = this.FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(item.ImportMiles),
                    ImportDistanceDouble = item.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = item.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new ObservableCollection<TripCharge>(),
                    TripCharge = Convert.ToDecimal(item.CoPay),
                    TripBillingAdjustments = new ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[item.ClientCode].SpaceType,
                    SpaceCountList = new ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[item.ClientCode].CustomerId,
                        Comment = item.PickupComment + " " + item.PickupComment1,
                        EventLocation = new NAddressLocation
                        {
                            Address = (String.IsNullOrEmpty(item.PickupAddress)) ? String.Empty : item.PickupAddress,
                            Address1 = (String.IsNullOrEmpty(item.PickupAddress1)) ? String.Empty : item.PickupAddress1,
                            City = (String.IsNullOrEmpty(item.PickupCity)) ? String.Empty : item.PickupCity,
                            LocationName = (String.IsNullOrEmpty(item.PickupLocationName)) ? String.Empty : item.PickupLocationName,
                            State = (String.IsNullOrEmpty(item.PickupState)) ? String.Empty : item.PickupState,
                            Zip = (String.IsNullOrEmpty(item.PickupZip)) ? String.Empty : item.PickupZip,
                            Phone = (String.IsNullOrEmpty(item.PickupPhone)) ? String.Empty : item.PickupPhone,
                            Latitude = pickupAddress.Latitude,
                            Longitude = pickupAddress.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = item.CustomerName + " Pickup - " + type,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = noSoonerPickup,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = item.PickupPhone,
                        ReqTime = noSoonerPickup,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[item.ClientCode].CustomerId,
                        Comment = item.DropoffComment,
                        EventLocation = new NAddressLocation
                        {
                            Address = (String.IsNullOrEmpty(item.DropoffAddress)) ? String.Empty : item.DropoffAddress,
                            Address1 = (String.IsNullOrEmpty(item.DropoffAddress1)) ? String.Empty : item.DropoffAddress1,
                            City = (String.IsNullOrEmpty(item.DropoffCity)) ? String.Empty : item.DropoffCity,
                            LocationName = (String.IsNullOrEmpty(item.DropoffLocationName)) ? String.Empty : item.DropoffLocationName,
                            State = (String.IsNullOrEmpty(item.DropoffState)) ? String.Empty : item.DropoffState,
                            Zip = (String.IsNullOrEmpty(item.DropoffZip)) ? String.Empty : item.DropoffZip,
                            Phone = (String.IsNullOrEmpty(item.DropoffPhone)) ? String.Empty : item.DropoffPhone,
                            Latitude = dropoffAddress.Latitude,
                            Longitude = dropoffAddress.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = item.CustomerName + " Dropoff - " + type,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = apptDate,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = item.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = new decimal?(new decimal()),
                    TripGUID = Guid.Empty
                };

                // for routeMatch, they want it to represent will call
                if (trip.PickupEvent.ReqTime.HasValue && trip.PickupEvent.ReqTime.Value.Hour == 23 && trip.PickupEvent.ReqTime.Value.Minute == 59)
                {
                    // A 23:59 request time marks a will-call trip; its pickup times are kept as
                    // imported.
                    trip.WillCallStatus = 1;
                }
                else
                {
                    // All other trips replace the imported pickup time and no-sooner-than time
                    // with the value computed by GetTripApptPickupTime from the built trip.
                    trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(trip); 
                }

                // Charges are computed after the pickup time is final, since they are derived from
                // the finished trip.
                trip.TripCharges = GetTripCharges(trip, string.Empty);

                // Handle PCA
                if (item.NumPCA > 0)
                {
                    // Attendants replace the space count list with a single ambulatory entry whose
                    // count equals NumPCA, for example 2 attendants give one "AMB" entry of 2.
                    trip.SpaceCountList = new ObservableCollection<NSpaceTypeCount>();
                    trip.SpaceCountList.Add(new NSpaceTypeCount { Count = item.NumPCA, SpaceType = new NSpaceType { SpaceType = "AMB" } });
                }

                // Appointment trips use the customer's phone from the CustomerPhone column for the
                // pickup instead of the origin phone.
                if (type.ToUpper().CompareTo("APPT.") == 0)
                {
                    trip.PickupEvent.Phone = item.HomePhone;
                }

                _tripList.Add(trip);
            }
        }

        /// <summary>
        /// Splits a name on single spaces into last, first and middle parts, with the last name
        /// first; every output starts as empty.
        /// </summary>
        private void ParseName(String customerName, out String last, out String first, out String middle)
        {
            // Split into pieces
            last = first = middle = String.Empty;
            // Consecutive spaces produce empty pieces and change the count: "A  B" splits into
            // three pieces, giving last "A", an empty first name and middle "B".
            string[] pieces = customerName.Split(' ');
            // Two pieces give last and first, so "X Y" yields last "X" and first "Y"; three add
            // the third piece as middle name.
            if (pieces.Length == 2)
            {
                last = pieces[0];
                first = pieces[1];
            }
            else if (pieces.Length == 3)
            {
                last = pieces[0];
                first = pieces[1];
                middle = pieces[2];
            }
            else if (pieces.Length == 1)
            {
                last = pieces[0];
            }
            else if (pieces.Length == 4)
            {
                // Four pieces are read as a two-word last name followed by a two-word first name,
                // so "A B C D" gives last "A B" and first "C D"; five or more pieces leave all
                // three parts empty.
                last = pieces[0] + " " + pieces[1];
                first = pieces[2] + " " + pieces[3];
            }
        }
    }
}
