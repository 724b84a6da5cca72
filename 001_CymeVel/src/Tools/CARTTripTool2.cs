/*
 * Reads a CARTS trip export as newline-separated rows, maps fixed cell positions onto import-trip
 * records, then builds shared lookup tables and scheduler trips from them. LoadFile parses the
 * text and ends by calling InitialProcess, which fills the location-name, address and customer
 * dictionaries, with the first entry seen for a key winning. CreateTrips must run after that,
 * because it looks up each record's address keys and client code in those dictionaries. Times
 * travel as DateTime values: a pickup at 00:00 becomes a 23:59 will-call marker, and a dropoff
 * deadline other than 00:00 marks an appointment leg.
 */
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Linq;

namespace CymeVel.Tools
{
    /// <summary>
    /// Declares no fields of its own; every list and dictionary it fills (_importTrips,
    /// _dictLocationNames, _dictAddress, _dictCustomer, _tripList) is inherited from
    /// TripImportTool.
    /// </summary>
    public class CARTTripTool2 : TripImportTool
    {
        /// <summary>
        /// The response text goes to the base constructor; the funding source is fixed to CARTS
        /// here and checked again by LoadFile through InitalizeFundingSource.
        /// </summary>
        public CARTTripTool2(string strResp) : base(strResp)
        {
            this.SelFundingSource = TripImportTool.SupportedFundingSource.CARTS;
        }

        public override string GetName()
        {
            return "CART2" ;
        }

        public override void LoadFile()
        {
            // When InitalizeFundingSource returns false, nothing is parsed and InitialProcess is
            // not run, so the dictionaries are left as they were.
            if (!InitalizeFundingSource(TripImportTool.SupportedFundingSource.CARTS, false))
            {
                return;
            }
            // Row 0 is skipped as a header. Any '\r' left over from CRLF text that reaches a cell
            // is removed by the Trim in the cell loop.
            var parts = this._importString.Split('\n');
            for (var k = 1; k < parts.Length; k++)
            {
                var line = parts[k];
                var splitList = this.ParseLine(line);
                var i = 0;
                // Rows with five or fewer cells are ignored without error.
                if (splitList.Count > 5)
                {
                    // A row with a blank service-date cell belongs to the last kept trip and sets
                    // its NumPCA to 1, replacing any count from cell 7 (a prior "3" that gave 2
                    // becomes 1). If no trip has been kept yet, the row is dropped.
                    if (String.IsNullOrWhiteSpace(splitList[1]))
                    {
                        if (_importTrips.Count > 0)
                        {
                            _importTrips[_importTrips.Count - 1].NumPCA = 1;
                        }
                    }
                    else
                    {
                        var appt = new LogisticareImportTrip();
                        // Cells are matched by position through the counter i. Cells 0 and 5 have
                        // no case, and any cell past 27 is ignored. Order matters: cell 1 sets
                        // ServiceDate before cells 8 and 9 copy its date.
                        foreach (var txt in splitList)
                        {
                            var txttrim = txt.Trim();
                            switch (i)
                            {
                                case 0:
                                    break;
                                case 1:
                                    // DateTime.Parse throws on text that is not a date. LoadFile
                                    // has no catch, so the exception leaves the method before
                                    // InitialProcess runs.
                                    appt.ServiceDate = DateTime.Parse(txttrim);
                                    break;

                                case 2:
                                    appt.CustomerName = txttrim;
                                    break;

                                case 3:
                                    // Cells 2 and 3 are joined with a space, which ParseName later
                                    // splits: "John" and "Smith" give "John Smith", read as first
                                    // name John and last name Smith.
                                    appt.CustomerName = appt.CustomerName + " " + txttrim;
                                    break;
                                case 4:
                                    appt.AuthNo = txttrim;
                                    break;
                                case 6:
                                    // Any value beginning with W or w maps to WCH; everything
                                    // else, including an empty cell, maps to AMB.
                                    appt.SpaceType = txttrim.ToUpper().StartsWith("W") ? "WCH" : "AMB";
                                    break;
                                case 7:
                                    int pca = 0;
                                    // One is taken off the count: "3" gives NumPCA 2, while "1",
                                    // "0" or non-numeric text leave NumPCA unchanged.
                                    if (int.TryParse(txttrim, out pca) && pca > 1)
                                    {
                                        appt.NumPCA = pca - 1;
                                    }
                                    break;
                                case 8:
                                    DateTime paTime;
                                    // Only the time of day in the cell is used, attached to the
                                    // ServiceDate from cell 1. A cell that does not parse leaves
                                    // PickupReqTime as it was.
                                    if (DateTime.TryParse(txttrim, out paTime))
                                        appt.PickupReqTime = new DateTime(appt.ServiceDate.Year, appt.ServiceDate.Month, appt.ServiceDate.Day, paTime.Hour, paTime.Minute, paTime.Second);
                                    break;
                                case 9:
                                    DateTime rtTime;
                                    // Works like the pickup time. Whether the result has a nonzero
                                    // hour or minute later decides whether the trip is an
                                    // appointment or a return leg.
                                    if (DateTime.TryParse(txttrim, out rtTime))
                                        appt.DropoffNoLaterThan = new DateTime(appt.ServiceDate.Year, appt.ServiceDate.Month, appt.ServiceDate.Day, rtTime.Hour, rtTime.Minute, rtTime.Second);
                                    break;
                                case 10:
                                    appt.PickupLocationName = txttrim;
                                    break;
                                case 11:
                                    appt.PickupAddress = txttrim;
                                    break;
                                case 12: //optional
                                    // Cell 12 is appended to cell 11 with a space, so the two
                                    // cells form one street line.
                                    appt.PickupAddress = appt.PickupAddress + " " + txttrim;
                                    break;
                                case 13:
                                    appt.PickupAddress1 = txttrim;
                                    break;
                                case 14:
                                    appt.PickupCity = txttrim;
                                    break;
                                case 15:
                                    appt.PickupState = txttrim;
                                    break;
                                case 16:
                                    appt.PickupZip = txttrim;
                                    break;
                                case 17:
                                    appt.PickupPhone = txttrim;
                                    break;
                                case 18:
                                    appt.PickupComment = txttrim;
                                    break;
                                case 19:
                                    appt.DropoffLocationName = txttrim;
                                    break;
                                case 20:
                                    appt.DropoffAddress = txttrim;
                                    break;
                                case 21: //optional
                                    appt.DropoffAddress = appt.DropoffAddress + " " + txttrim;
                                    break;
                                case 22:
                                    appt.DropoffAddress1 = txttrim;
                                    break;
                                case 23:
                                    appt.DropoffCity = txttrim;
                                    break;
                                case 24:
                                    appt.DropoffState = txttrim;
                                    break;
                                case 25:
                                    appt.DropoffZip = txttrim;
                                    break;
                                case 26:
                                    appt.DropoffPhone = txttrim;
                                    break;
                                case 27:
                                    appt.PickupComment1 = txttrim;  // This is actually in cell [27]
                                    break;
                            }
                            i++;
                        }
                        // A record is kept only when both its pickup address and customer name are
                        // non-empty strings; otherwise the row is dropped without any message.
                        if (!string.IsNullOrEmpty(appt.PickupAddress) && !String.IsNullOrEmpty(appt.CustomerName))
                        {
                            this._importTrips.Add(appt);
                        }
                    }
                    
                }
            }
            // Runs once, after all rows are read, so the lookup tables are built from the complete
            // record list.
            this.InitialProcess();
        }

        /// <summary>
        /// Fills the lookup dictionaries from _importTrips. Any exception is caught and its message
        /// stored in ErrorMessage, and in that case TheFileLoadComplete is not called.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (var appt in this._importTrips)
                {
                    // Gender is fixed to "M" for every record, so each customer created below gets
                    // IsMale true and IsFemale false.
                    appt.Gender = "M";
                    string ln, fn;
                    this.ParseName(appt.CustomerName, out ln, out fn);
                    // For example, "John Smith" gives ClientCode "Smith, John". This string is the
                    // key in _dictCustomer and the lookup key CreateTrips uses.
                    appt.ClientCode = ln + ", " + fn;

                    // These summary strings key _dictAddress. CreateTrips rebuilds them with the
                    // same call, so both methods must pass the same five fields in the same order.
                    var pickAddress = CreateAddressSummary(appt.PickupAddress, appt.PickupAddress1, appt.PickupCity, appt.PickupState, appt.PickupZip);
                    var dropAddress = CreateAddressSummary(appt.DropoffAddress, appt.DropoffAddress1, appt.DropoffCity, appt.DropoffState, appt.DropoffZip);
                    // The first record seen with a given location name wins; later records with
                    // the same name but different address fields do not replace it.
                    if (!string.IsNullOrEmpty(appt.PickupLocationName) && !this._dictLocationNames.ContainsKey(appt.PickupLocationName))
                    {
                        this._dictLocationNames.Add(appt.PickupLocationName, new NAddressLocation()
                        {
                            Address = appt.PickupAddress,
                            Address1 = appt.PickupAddress1,
                            City = appt.PickupCity,
                            State = appt.PickupState,
                            Zip = appt.PickupZip,
                            LocationName = appt.PickupLocationName
                        });
                    }
                    if (!string.IsNullOrEmpty(appt.DropoffLocationName) && !this._dictLocationNames.ContainsKey(appt.DropoffLocationName))
                    {
                        this._dictLocationNames.Add(appt.DropoffLocationName, new NAddressLocation()
                        {
                            Address = appt.DropoffAddress,
                            Address1 = appt.DropoffAddress1,
                            City = appt.DropoffCity,
                            State = appt.DropoffState,
                            Zip = appt.DropoffZip,
                            LocationName = appt.DropoffLocationName
                        });
                    }

                    // The same first-seen rule applies to addresses keyed by summary. Pickup and
                    // dropoff share one dictionary, so a place used both ways is stored once.
                    if (!this._dictAddress.ContainsKey(pickAddress))
                    {
                        this._dictAddress.Add(pickAddress, new NAddressLocation
                        {
                            Address = appt.PickupAddress,
                            Address1 = appt.PickupAddress1,
                            City = appt.PickupCity,
                            State = appt.PickupState,
                            Zip = appt.PickupZip,
                            LocationName = appt.PickupLocationName
                        });
                    }
                    if (!this._dictAddress.ContainsKey(dropAddress))
                    {
                        this._dictAddress.Add(dropAddress, new NAddressLocation
                        {
                            Address = appt.DropoffAddress,
                            Address1 = appt.DropoffAddress1,
                            City = appt.DropoffCity,
                            State = appt.DropoffState,
                            Zip = appt.DropoffZip,
                            LocationName = appt.DropoffLocationName
                        });
                    }
                    // A customer is created only for the first record with a client code; later
                    // records with the same code reuse it.
                    if (!this._dictCustomer.ContainsKey(appt.ClientCode))
                    {
                        var cust = new Customer();
                        cust.LastName = ln;
                        cust.FirstName = fn;
                        cust.MiddleName = string.Empty;
                        cust.IsMale = appt.Gender.Trim().CompareTo("M") == 0;
                        cust.IsFemale = appt.Gender.Trim().CompareTo("F") == 0;
                        cust.ClientCode = appt.ClientCode;

                        cust.FundingSourceId = FundingSourceId;
                        cust.SpaceType = appt.SpaceType.StartsWith("W") ? "WCH" : "AMB";

                        // When the pickup place is named as the client, the rider's home is taken
                        // from the pickup address.
                        if (appt.PickupLocationName.ToUpper().StartsWith("CLIENT"))
                        {
                            cust.Address = appt.PickupAddress;
                            cust.Address1 = appt.PickupAddress1;
                            cust.City = appt.PickupCity;
                            cust.State = appt.PickupState;
                            cust.Zip = appt.PickupZip;
                        }
                        this._dictCustomer.Add(appt.ClientCode, cust);
                    }
                    else
                    {
                        //If a return trip has a pick up time which is indicates a stand-by then change the
                        //address to the pickup address.
                        if (string.IsNullOrEmpty(this._dictCustomer[appt.ClientCode].Address) && appt.DropoffNoLaterThan.Hour != 0)
                        {
                            this._dictCustomer[appt.ClientCode].Address = appt.PickupAddress;
                            this._dictCustomer[appt.ClientCode].Address1 = appt.PickupAddress1;
                            this._dictCustomer[appt.ClientCode].City = appt.PickupCity;
                            this._dictCustomer[appt.ClientCode].State = appt.PickupState;
                            this._dictCustomer[appt.ClientCode].Zip = appt.PickupZip;
                        }
                    }

                }
                // Compares the number of AuthNo values in _tripList with the number of distinct
                // ones: two trips both with "A1" give 2 against 1 and set ErrorMessage. _tripList
                // is filled by CreateTrips, so this sees only trips already created there.
                if (_tripList.Select(x=>x.AuthNo).Distinct().Count() != _tripList.Count()) {
                    this.ErrorMessage = "Did not successfully create distinct trip ids. Contact GalbeVan support.";
                }
                // Reached only when the loop finishes without an exception.
                this.TheFileLoadComplete();
            }
            catch (Exception exc)
            {

                this.ErrorMessage = exc.Message;
            }
        }

        /// <summary>
        /// Builds one NSchTrip per import record and appends it to _tripList. Address keys and
        /// client codes are read with the dictionary indexer, which throws KeyNotFoundException if
        /// InitialProcess did not add the entry.
        /// </summary>
        public override void CreateTrips()
        {
            DateTime? apptNoEarlierThan = null;
            DateTime? apptNoLaterThan = null;
           
            foreach (var appt in this.ImportTrips)
            {
                var pickAddress = CreateAddressSummary(appt.PickupAddress, appt.PickupAddress1, appt.PickupCity, appt.PickupState, appt.PickupZip);
                var dropAddress = CreateAddressSummary(appt.DropoffAddress, appt.DropoffAddress1, appt.DropoffCity, appt.DropoffState, appt.DropoffZip);


                // Reset on each pass so a deadline from an earlier record cannot carry over.
                // apptNoEarlierThan needs no reset, because both branches below assign it.
                apptNoLaterThan = null;
                // A pickup time of exactly 00:00 counts as none given. It is replaced by 23:59 on
                // the service date, a marker that is checked after the trip is built.
                if (appt.PickupReqTime.Hour != 0 || appt.PickupReqTime.Minute != 0)
                {
                    apptNoEarlierThan = new DateTime(appt.ServiceDate.Year, appt.ServiceDate.Month, appt.ServiceDate.Day, appt.PickupReqTime.Hour, appt.PickupReqTime.Minute, appt.PickupReqTime.Second);
                }
                else
                {
                    apptNoEarlierThan = new DateTime(appt.ServiceDate.Year, appt.ServiceDate.Month, appt.ServiceDate.Day, 23, 59, 0);
                }
                // A dropoff deadline other than 00:00 marks an appointment leg. Without one,
                // apptNoLaterThan stays null and the trip is labelled "Return".
                if (appt.DropoffNoLaterThan.Hour != 0 || appt.DropoffNoLaterThan.Minute != 0)
                {
                    apptNoLaterThan = new DateTime(appt.ServiceDate.Year, appt.ServiceDate.Month, appt.ServiceDate.Day, appt.DropoffNoLaterThan.Hour, appt.DropoffNoLaterThan.Minute, appt.DropoffNoLaterThan.Second);
                }
                // Coordinates come from the first record stored under the same summary key, not
                // necessarily from this record.
                var pickLoc = this._dictAddress[pickAddress];
                var dropLoc = this._dictAddress[dropAddress];
                // Used in the event names, for example "Smith, John Pickup - Appt." for a trip
                // with a dropoff deadline.
                var type = apptNoLaterThan == null ? "Return" : "Appt.";
                // Customer, space type and names come from the shared customer entry, so a
                // client's first record decides them for every trip. The pickup comment joins four
                // comment fields with spaces. Convert.ToInt32 rounds the mileage to the nearest
                // whole number, with ties going to the even one, so 2.5 becomes 2.
                var trip = new NSchTrip()
                {
                    AuthNo = appt.AuthNo,
                    Customer = this._dictCustomer[appt.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(appt.ImportMiles),
                    ImportDistanceDouble = appt.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = appt.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = String.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = 0,
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = this._dictCustomer[appt.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[appt.ClientCode].CustomerId,
                        Comment = appt.PickupComment + " " + appt.PickupComment1 + " " + appt.PickupComment2 + " " + appt.PickupComment3,
                        EventLocation = new NAddressLocation
                        {
                            Address = appt.PickupAddress,
                            Address1 = appt.PickupAddress1,
                            City = appt.PickupCity,
                            State = appt.PickupState,
                            Zip = appt.PickupZip,
                            Phone = appt.PickupPhone,
                            Latitude = pickLoc.Latitude,
                            Longitude = pickLoc.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = this._dictCustomer[appt.ClientCode].LastName + ", " + this._dictCustomer[appt.ClientCode].FirstName + " Pickup - " + type,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = apptNoEarlierThan,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = appt.PickupPhone,
                        ReqTime = apptNoEarlierThan,
                        ServiceId = 0,
                    },
                    EstimatedDistance = 0.0,
                    DropoffEvent = new NSchEvent
                    {
                        CustomerId = this._dictCustomer[appt.ClientCode].CustomerId,
                        Comment = appt.DropoffComment,
                        EventLocation = new NAddressLocation
                        {
                            Address = appt.DropoffAddress,
                            Address1 = appt.DropoffAddress1,
                            City = appt.DropoffCity,
                            LocationName = appt.DropoffLocationName,
                            State = appt.DropoffState,
                            Zip = appt.DropoffZip,
                            Phone = appt.DropoffPhone,
                            Latitude = dropLoc.Latitude,
                            Longitude = dropLoc.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = this._dictCustomer[appt.ClientCode].LastName + ", " + this._dictCustomer[appt.ClientCode].FirstName + " Dropoff - " + type,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = apptNoLaterThan,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = appt.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0,
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0.0,
                    Distance = 0.0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = 0.0m,
                    TripGUID = Guid.Empty,
                };
                // ReqTime.Value cannot be null here, because apptNoEarlierThan is assigned on
                // every pass. A 23:59 pickup makes the trip a will-call, whether it is the marker
                // or a real time.
                if (trip.PickupEvent.ReqTime.Value.Hour == 23 && trip.PickupEvent.ReqTime.Value.Minute == 59)
                {
                    trip.WillCallStatus = 1;
                }
                else
                {
                    if (trip.DropoffEvent.NoLaterThan != null)
                    {
                        // For appointment legs, the pickup request time and the earliest pickup
                        // time are both replaced by the single value GetTripApptPickupTime
                        // computes from the trip.
                        trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(trip);
                    }
                }
                // Called after the times are settled, so it receives the trip in its final timing.
                trip.TripCharges = GetTripCharges(trip, string.Empty);
                // Extra riders are recorded as one AMB space count: NumPCA 2 gives a single entry
                // with Count 2. The new list replaces the empty one set in the initializer.
                if (appt.NumPCA > 0)
                {
                    trip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    trip.SpaceCountList.Add(new NSpaceTypeCount { Count = appt.NumPCA, SpaceType = new NSpaceType { SpaceType = "AMB" } });
                }

                this._tripList.Add(trip);
            }
        }

        /// <summary>
        /// Takes the first non-empty space-separated token as the first name and the second as the
        /// last name; later tokens are dropped. "Mary Ann Lee" gives first Mary, last Ann, and an
        /// empty name gives two empty strings and a client code of ", ".
        /// </summary>
        void ParseName(string customerName, out string last, out string first)
        {
            last = first = string.Empty;
            // Splitting on a single space yields empty tokens for repeated spaces, which the
            // IsNullOrEmpty check skips.
            var names = customerName.Split(' ');
            for (var kk = 0; kk < names.Length; kk++)
            {
                if (!String.IsNullOrEmpty(names[kk]))
                {
                    if (String.IsNullOrEmpty(first)) first = names[kk];
                    else if (String.IsNullOrEmpty(last)) last = names[kk];
                }
            }
        }
    }
}
