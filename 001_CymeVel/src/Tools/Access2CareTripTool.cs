/*
 * Imports Access2Care trip rows from delimited text and turns them into scheduling trips in two
 * phases. LoadFile splits the stored import string into lines and maps each row's columns by
 * position onto a LogisticareImportTrip. InitialProcess then derives a client code per rider and
 * fills the shared address, location-name and customer dictionaries, where the first entry for a
 * key wins. CreateTrips builds one NSchTrip per import trip and looks up customers and addresses
 * in those same dictionaries by the same keys, so it must run after a load that reached
 * InitialProcess. Failures are reported through ErrorMessage instead of being thrown to the
 * caller.
 */
using RestSharp.Extensions;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Linq;

namespace CymeVel.Tools
{
    /// <summary>
    /// Import tool for the Access2Care layout: a header line followed by one trip per line, with
    /// columns in a fixed order that LoadFile reads by index.
    /// </summary>
    public class Access2CareTripTool : TripImportTool
    {
        /// <summary>
        /// Display name of this import source, returned as a fixed string.
        /// </summary>
        public override string GetName()
        {
            return "Access2Care";
        }

        /// <summary>
        /// The raw import text is handed to the base class, and LoadFile later reads it back as
        /// _importString.
        /// </summary>
        public Access2CareTripTool(string strResp)
            : base(strResp)
        {
            // Selects the funding source here so it is already set before LoadFile calls
            // InitalizeFundingSource with the same value.
            SelFundingSource = SupportedFundingSource.Access2Care;
        }
        
        /// <summary>
        /// Parses every data row into _importTrips and then runs InitialProcess. Any exception
        /// stops the whole load at the failing cell and records its position in ErrorMessage.
        /// </summary>
        public override void LoadFile()
        {
            // Row and column of the cell being parsed, kept outside the try so the catch block can
            // report where parsing stopped.
            int atRow = 0;
            int atCol = 0;

            try
            {
                // If the funding source cannot be initialised, the method returns with nothing
                // parsed and InitialProcess is not run.
                if (!InitalizeFundingSource(SupportedFundingSource.Access2Care, true))
                    return;

                // Lines are split on '\n' only, so CRLF input leaves a trailing '\r' that the Trim
                // below removes from each value.
                string[] hd = _importString.Split('\n');

                // Starts at 1 to skip the header line. atRow therefore counts the header as row 0,
                // so the first data row is reported as row 1.
                for (var r = 1; r < hd.Length; r++)
                {
                    atRow = r;
                    // ParseLine splits one line into column values, and each column index c
                    // selects the field that value is written to.
                    var tps = ParseLine(hd[r]);
                    var c = 0;
                    var tp = new LogisticareImportTrip();

                    foreach (var tc in tps)
                    {
                        atCol = c;
                        string flat;
                        // Every value is trimmed before use, so padded cells and a trailing
                        // carriage return do not reach the trip fields.
                        var v = tc.Trim();

                        // Cases rely on column order: column 1 sets ServiceDate before column 2
                        // combines a time with that date. Columns past 22 are ignored, and a short
                        // row leaves the remaining fields unset.
                        switch (c)
                        {
                            case 0: tp.AuthNo = v; break;

                            // DateTime.Parse uses the current culture and throws on an empty or
                            // malformed cell, which aborts the load with this row and column in
                            // the error.
                            case 1: tp.ServiceDate = DateTime.Parse(v); break;
                            case 2:
                                // A will-call row gets a pickup time of 23:59:59 on the service
                                // day. CreateTrips later treats an hour of 23 and minute of 59 as
                                // its will-call marker.
                                if (v.StartsWith("WILL CALL"))
                                    tp.PickupReqTime = new DateTime(tp.ServiceDate.Year, tp.ServiceDate.Month, tp.ServiceDate.Day, 23, 59, 59);
                                else
                                {
                                    // For a timed row, only the time part of the cell is used. For
                                    // example, "9:30 AM" gives 09:30:00 on the service date,
                                    // written to both dropoff bounds so it acts as an appointment
                                    // time.
                                    var d = DateTime.Parse(v);
                                    tp.DropoffNoSoonerThan = tp.DropoffNoLaterThan = new DateTime(tp.ServiceDate.Year, tp.ServiceDate.Month, tp.ServiceDate.Day, d.Hour, d.Minute, d.Second);
                                }
                                break;
                            case 3:
                                // Pipes in the name become commas, so ParseName, which splits on
                                // spaces and commas, sees them as separators.
                                tp.CustomerName = v.Replace('|', ',');
                                break;
                            // Convert.ToInt32 throws on an empty or non-numeric age, so a blank
                            // cell fails the whole import at column 4.
                            case 4: tp.Age = Convert.ToInt32(v); break;
                            // ParseAddress returns the main address line and hands back a second
                            // line through flat, which is stored as Address1. The same pattern is
                            // used for the dropoff address in column 10.
                            case 5: tp.PickupAddress = ParseAddress(v, out flat); tp.PickupAddress1 = flat; break;

                            case 6: tp.PickupCity = v; break;
                            case 7: tp.PickupZip = v; break;
                            case 8: tp.HomePhone = v; break;
                            case 9: tp.DropoffLocationName = v; break;
                            case 10: tp.DropoffAddress = ParseAddress(v, out flat); tp.DropoffAddress1 = flat; break;
                            case 11: tp.DropoffCity = v; break;
                            case 12: tp.DropoffZip = v; break;
                            case 13: tp.DropoffPhone = string.IsNullOrEmpty(v) ? string.Empty : v; break;
                            case 14: tp.Field1 = v; break;  // Booking ID
                            case 15: tp.ImportMiles = Convert.ToDouble(v); break; // Distance   
                            case 16: tp.CoPay = v; break; // Copay
                            case 17: tp.PickupComment1 = v; break;
                            // Only values beginning with "Y" map to "W", and everything else,
                            // including blank, maps to "A". InitialProcess turns "W" into "WCH"
                            // and anything else into "AMB".
                            case 18: tp.SpaceType = v.StartsWith("Y") ? "W" : "A"; break;
                            case 19: tp.PickupComment2 = v; break;
                            // A blank cell here throws, because NumPCA is converted with
                            // Convert.ToInt32 rather than parsed leniently.
                            case 20: tp.NumPCA = Convert.ToInt32(v); break;
                            case 21: tp.PickupComment = v; break;
                            case 22: tp.DropoffComment = v; break;
                        }

                        ++c;
                    }

                    // Rows without an authorization number are dropped, which also discards blank
                    // lines such as one left by a final newline.
                    if (!string.IsNullOrEmpty(tp.AuthNo))
                        _importTrips.Add(tp);

                }

                // Runs only when every row parsed, since an exception jumps past this call to the
                // catch block.
                InitialProcess();
            }
            catch (Exception ex)
            {
                // Trips added before the failing row stay in _importTrips, but InitialProcess is
                // not run for any of them.
                ErrorMessage = "Error row " + atRow + " column " + atCol + " - " + ex.Message;
            }
        }
        /// <summary>
        /// Second load phase. For each import trip it fixes defaults, derives a client code and
        /// records addresses, location names and customers in shared dictionaries. It finishes by
        /// calling TheFileLoadComplete only if no exception occurs.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (LogisticareImportTrip logisticareImportTrip in _importTrips)
                {
                    // Every imported rider is set to male and given a fixed placeholder birth date
                    // on the next lines, because the file carries neither value.
                    logisticareImportTrip.Gender = "M";
                    // The parsed last and first names feed CreateClientCode. The code it returns
                    // is the key that groups trips under a single Customer.
                    ParseName(logisticareImportTrip.CustomerName, out string lname, out string fname, out string miName);

                    string clientCode = CreateClientCode(logisticareImportTrip, lname, fname);
                    logisticareImportTrip.ClientCode = clientCode;
                    logisticareImportTrip.DOB = new DateTime(1900, 1, 1);
                    // These summaries are the _dictAddress keys. CreateTrips rebuilds them with
                    // the same call and indexes the dictionary directly, so a key missing here
                    // would make that lookup throw.
                    string pickupAddressSummary = CreateAddressSummary(logisticareImportTrip.PickupAddress, logisticareImportTrip.PickupAddress1, logisticareImportTrip.PickupCity, logisticareImportTrip.PickupState, logisticareImportTrip.PickupZip);
                    string dropoffAddressSummary = CreateAddressSummary(logisticareImportTrip.DropoffAddress, logisticareImportTrip.DropoffAddress1, logisticareImportTrip.DropoffCity, logisticareImportTrip.DropoffState, logisticareImportTrip.DropoffZip);
                    // Location names are registered once, and a later trip with the same name but
                    // a different address does not replace the stored entry.
                    if (!string.IsNullOrEmpty(logisticareImportTrip.PickupLocationName) && !_dictLocationNames.ContainsKey(logisticareImportTrip.PickupLocationName))
                    {
                        _dictLocationNames.Add(logisticareImportTrip.PickupLocationName, new NAddressLocation
                        {
                            Address = logisticareImportTrip.PickupAddress,
                            Address1 = logisticareImportTrip.PickupAddress1,
                            City = logisticareImportTrip.PickupCity,
                            State = logisticareImportTrip.PickupState,
                            Zip = logisticareImportTrip.PickupZip,
                            LocationName = logisticareImportTrip.PickupLocationName
                        });
                    }
                    if (!string.IsNullOrEmpty(logisticareImportTrip.DropoffLocationName) && !_dictLocationNames.ContainsKey(logisticareImportTrip.DropoffLocationName))
                    {
                        _dictLocationNames.Add(logisticareImportTrip.DropoffLocationName, new NAddressLocation
                        {
                            Address = logisticareImportTrip.DropoffAddress,
                            Address1 = logisticareImportTrip.DropoffAddress1,
                            City = logisticareImportTrip.DropoffCity,
                            State = logisticareImportTrip.DropoffState,
                            Zip = logisticareImportTrip.DropoffZip,
                            LocationName = logisticareImportTrip.DropoffLocationName
                        });
                    }
                    // Address entries are likewise first-wins per summary. They are created here
                    // without coordinates, and CreateTrips reads Latitude and Longitude from these
                    // shared objects.
                    if (!_dictAddress.ContainsKey(pickupAddressSummary))
                    {
                        _dictAddress.Add(pickupAddressSummary, new NAddressLocation
                        {
                            Address = logisticareImportTrip.PickupAddress,
                            Address1 = logisticareImportTrip.PickupAddress1,
                            City = logisticareImportTrip.PickupCity,
                            State = logisticareImportTrip.PickupState,
                            Zip = logisticareImportTrip.PickupZip,
                            LocationName = logisticareImportTrip.PickupLocationName
                        });
                    }
                    if (!_dictAddress.ContainsKey(dropoffAddressSummary))
                    {
                        _dictAddress.Add(dropoffAddressSummary, new NAddressLocation
                        {
                            Address = logisticareImportTrip.DropoffAddress,
                            Address1 = logisticareImportTrip.DropoffAddress1,
                            City = logisticareImportTrip.DropoffCity,
                            State = logisticareImportTrip.DropoffState,
                            Zip = logisticareImportTrip.DropoffZip,
                            LocationName = logisticareImportTrip.DropoffLocationName
                        });
                    }

                    // The first trip for a client code creates the customer with the pickup
                    // address as home and both addresses in PrivateComment. The continue then
                    // skips the merge steps below for that trip.
                    if (!_dictCustomer.ContainsKey(logisticareImportTrip.ClientCode))
                    {
                        ParseName(logisticareImportTrip.CustomerName, out string ln, out string fn, out string mn);


                        var customer = new Customer
                        {
                            Phone = logisticareImportTrip.HomePhone,
                            LastName = ln,
                            FirstName = fn,
                            MiddleName = mn,
                            IsMale = logisticareImportTrip.Gender.Trim().CompareTo("M") == 0,
                            IsFemale = logisticareImportTrip.Gender.Trim().CompareTo("F") == 0,
                            DateOfBirth = logisticareImportTrip.DOB,
                            ClientCode = logisticareImportTrip.ClientCode,
                            FundingSourceId = FundingSourceId,
                            SpaceType = logisticareImportTrip.SpaceType.StartsWith("W") ? "WCH" : "AMB",
                            Address = logisticareImportTrip.PickupAddress,
                            Address1 = logisticareImportTrip.PickupAddress1,
                            City = logisticareImportTrip.PickupCity,
                            State = logisticareImportTrip.PickupState,
                            Zip = logisticareImportTrip.PickupZip,
                            PrivateComment = logisticareImportTrip.PickupAddress.ToUpper() + ";" + logisticareImportTrip.DropoffAddress.ToUpper()
                        };
                        // Each later trip with the same client code reuses this Customer instance,
                        // and CreateTrips attaches that same object to the trip.
                        _dictCustomer.Add(logisticareImportTrip.ClientCode, customer);
                        continue;
                    }


                    // PrivateComment builds an upper-case, semicolon-separated list of addresses
                    // seen for this client. Contains is a substring test, so an address that
                    // already appears inside a listed one is not appended again.
                    if (!_dictCustomer[logisticareImportTrip.ClientCode].PrivateComment.Contains(logisticareImportTrip.PickupAddress.ToUpper()))
                        _dictCustomer[logisticareImportTrip.ClientCode].PrivateComment += ";" + logisticareImportTrip.PickupAddress.ToUpper();

                    if (!_dictCustomer[logisticareImportTrip.ClientCode].PrivateComment.Contains(logisticareImportTrip.DropoffAddress.ToUpper()))
                        _dictCustomer[logisticareImportTrip.ClientCode].PrivateComment += ";" + logisticareImportTrip.DropoffAddress.ToUpper();

                    // Fills in the home address from a later trip's pickup only if the customer
                    // has none yet and that pickup location's name starts with "RESIDENCE",
                    // compared case-insensitively.
                    if (string.IsNullOrEmpty(_dictCustomer[logisticareImportTrip.ClientCode].Address) && logisticareImportTrip.PickupLocationName.ToUpper().StartsWith("RESIDENCE"))
                    {
                        _dictCustomer[logisticareImportTrip.ClientCode].Address = logisticareImportTrip.PickupAddress;
                        _dictCustomer[logisticareImportTrip.ClientCode].Address1 = logisticareImportTrip.PickupAddress1;
                        _dictCustomer[logisticareImportTrip.ClientCode].City = logisticareImportTrip.PickupCity;
                        _dictCustomer[logisticareImportTrip.ClientCode].State = logisticareImportTrip.PickupState;
                        _dictCustomer[logisticareImportTrip.ClientCode].Zip = logisticareImportTrip.PickupZip;
                    }
                }

                TheFileLoadComplete();
            }
            catch (Exception ex)
            {
                // Only the message is kept, and TheFileLoadComplete is skipped for this load.
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Splits a name on spaces and commas and assigns the first three non-empty tokens to last,
        /// first and middle in that order, ignoring the rest. For example, "LAST, FIRST M X" gives
        /// "LAST", "FIRST", "M", and "X" is dropped.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;

            var ns = customerName.Split(new[] { ' ', ',' });

            for (var i = 0; i < ns.Length; ++i)
            {
                // Adjacent separators, such as a comma followed by a space, produce empty tokens,
                // which are skipped so they do not take a name slot.
                if (String.IsNullOrEmpty(ns[i]))
                    continue;

                if (String.IsNullOrEmpty(last))
                    last = ns[i];
                else
                    if (String.IsNullOrEmpty(first))
                    first = ns[i];
                else
                    if (String.IsNullOrEmpty(middle))
                    middle = ns[i];
            }
        }

        /// <summary>
        /// Builds one NSchTrip per import trip and adds it to _tripList. It relies on the customers
        /// and addresses that InitialProcess stored under the same client code and address summary.
        /// </summary>
        public override void CreateTrips()
        {
            new GeometricsBLL();

            foreach (var it in ImportTrips)
            {
                LogisticareImportTrip logisticareImportTrip = it;
                DateTime? dropReqTime = null;
                DateTime? pickReqTime = null;

                var pickupAddressSummary = CreateAddressSummary(logisticareImportTrip.PickupAddress, logisticareImportTrip.PickupAddress1, logisticareImportTrip.PickupCity, logisticareImportTrip.PickupState, logisticareImportTrip.PickupZip);
                var dropoffAddressSummary = CreateAddressSummary(logisticareImportTrip.DropoffAddress, logisticareImportTrip.DropoffAddress1, logisticareImportTrip.DropoffCity, logisticareImportTrip.DropoffState, logisticareImportTrip.DropoffZip);

                // A time of exactly 00:00 counts as no time. Only will-call rows set PickupReqTime
                // in LoadFile, so timed rows normally leave pickReqTime null here.
                if (logisticareImportTrip.PickupReqTime.Hour != 0 || logisticareImportTrip.PickupReqTime.Minute != 0)
                {
                    pickReqTime = new DateTime(logisticareImportTrip.ServiceDate.Year, logisticareImportTrip.ServiceDate.Month, logisticareImportTrip.ServiceDate.Day, logisticareImportTrip.PickupReqTime.Hour, logisticareImportTrip.PickupReqTime.Minute, logisticareImportTrip.PickupReqTime.Second);
                }

                // Same midnight rule for the dropoff: a timed row's appointment becomes the
                // dropoff's NoLaterThan, rebuilt on the service date.
                if (logisticareImportTrip.DropoffNoLaterThan.Hour != 0 || logisticareImportTrip.DropoffNoLaterThan.Minute != 0)
                    dropReqTime = new DateTime(logisticareImportTrip.ServiceDate.Year, logisticareImportTrip.ServiceDate.Month, logisticareImportTrip.ServiceDate.Day, logisticareImportTrip.DropoffNoLaterThan.Hour, logisticareImportTrip.DropoffNoLaterThan.Minute, logisticareImportTrip.DropoffNoLaterThan.Second);

                // Direct indexing throws KeyNotFoundException if InitialProcess did not store this
                // summary, which ends the whole method.
                NAddressLocation pickupAddressLocation = _dictAddress[pickupAddressSummary];
                NAddressLocation dropoffAddressLocation = _dictAddress[dropoffAddressSummary];

                // A trip with a dropoff time is labelled "Appt.", and one without is labelled
                // "Return". The label appears in both event names and decides the pickup phone at
                // the end of the loop.
                string appt = string.Empty;
                if (dropReqTime == null)
                    appt = "Return";
                else
                    appt = "Appt.";

                // ImportDistance uses Convert.ToInt32, which rounds half to even, so 2.5 miles
                // becomes 2 while ImportDistanceDouble keeps 2.5. A copay that does not parse as a
                // decimal becomes a TripCharge of 0. Pickup and dropoff coordinates come from the
                // shared dictionary entries, not from the row.
                NSchTrip schTrip = new NSchTrip()
                {
                    AuthNo = logisticareImportTrip.AuthNo,
                    Customer = _dictCustomer[logisticareImportTrip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(logisticareImportTrip.ImportMiles),
                    ImportDistanceDouble = logisticareImportTrip.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = logisticareImportTrip.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = decimal.TryParse(logisticareImportTrip.CoPay, out decimal coPay) ? coPay : 0,
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[logisticareImportTrip.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,

                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[logisticareImportTrip.ClientCode].CustomerId,
                        Comment = logisticareImportTrip.PickupComment + " " + logisticareImportTrip.PickupComment1 + " " + logisticareImportTrip.PickupComment2 + " " + logisticareImportTrip.PickupComment3,
                        EventLocation = new NAddressLocation
                        {
                            Address = String.IsNullOrEmpty(logisticareImportTrip.PickupAddress) ? string.Empty : logisticareImportTrip.PickupAddress,
                            Address1 = string.IsNullOrEmpty(logisticareImportTrip.PickupAddress1) ? string.Empty : logisticareImportTrip.PickupAddress1,
                            City = string.IsNullOrEmpty(logisticareImportTrip.PickupCity) ? string.Empty : logisticareImportTrip.PickupCity,
                            LocationName = string.IsNullOrEmpty(logisticareImportTrip.PickupLocationName) ? string.Empty : logisticareImportTrip.PickupLocationName,
                            State = string.IsNullOrEmpty(logisticareImportTrip.PickupState) ? string.Empty : logisticareImportTrip.PickupState,
                            Zip = string.IsNullOrEmpty(logisticareImportTrip.PickupZip) ? string.Empty : logisticareImportTrip.PickupZip,
                            Phone = string.IsNullOrEmpty(logisticareImportTrip.PickupPhone) ? string.Empty : logisticareImportTrip.PickupPhone,
                            Latitude = pickupAddressLocation.Latitude,
                            Longitude = pickupAddressLocation.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = logisticareImportTrip.CustomerName + " Pickup - " + appt,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = pickReqTime,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = logisticareImportTrip.PickupPhone,
                        ReqTime = pickReqTime,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[logisticareImportTrip.ClientCode].CustomerId,
                        Comment = logisticareImportTrip.DropoffComment,
                        EventLocation = new NAddressLocation
                        {
                            Address = String.IsNullOrEmpty(logisticareImportTrip.DropoffAddress) ? string.Empty : logisticareImportTrip.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(logisticareImportTrip.DropoffAddress1) ? string.Empty : logisticareImportTrip.DropoffAddress1,
                            City = string.IsNullOrEmpty(logisticareImportTrip.DropoffCity) ? string.Empty : logisticareImportTrip.DropoffCity,
                            LocationName = string.IsNullOrEmpty(logisticareImportTrip.DropoffLocationName) ? string.Empty : logisticareImportTrip.DropoffLocationName,
                            State = string.IsNullOrEmpty(logisticareImportTrip.DropoffState) ? string.Empty : logisticareImportTrip.DropoffState,
                            Zip = string.IsNullOrEmpty(logisticareImportTrip.DropoffZip) ? string.Empty : logisticareImportTrip.DropoffZip,
                            Phone = string.IsNullOrEmpty(logisticareImportTrip.DropoffPhone) ? string.Empty : logisticareImportTrip.DropoffPhone,
                            Latitude = dropoffAddressLocation.Latitude,
                            Longitude = dropoffAddressLocation.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = logisticareImportTrip.CustomerName + " Dropoff - " + appt,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = dropReqTime,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = logisticareImportTrip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = 0,
                    TripGUID = Guid.Empty
                };

                // The 23:59 pickup time set for will-call rows marks the trip as will-call. Timed
                // trips instead get their pickup time from GetTripApptPickupTime, written to both
                // ReqTime and NoSoonerThan.
                if (schTrip.PickupEvent.ReqTime.HasValue && schTrip.PickupEvent.ReqTime.Value.Hour == 23 && schTrip.PickupEvent.ReqTime.Value.Minute == 59)
                {
                    schTrip.WillCallStatus = 1;
                }
                else
                {
                    schTrip.PickupEvent.ReqTime = schTrip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(schTrip);
                }

                // Charges come from the base-class GetTripCharges for this trip, with an empty
                // string as the second argument, and replace the empty collection set in the
                // initializer.
                schTrip.TripCharges = GetTripCharges(schTrip, string.Empty);

                // Picks the first charge whose unit is "UNIT", compared case-insensitively, and
                // whose rate is exactly 1.
                var dTripCharge = schTrip.TripCharges
                    .Where(x => x.Unit.ToUpper() == "UNIT" && x.Rate == decimal.One)
                    .FirstOrDefault();

                // The copay is written into that one-per-unit charge as quantity and amount. For
                // example, a copay of 5.00 gives Qty 5 and ExtAmount 5.00, and with no such charge
                // the copay is not applied to the charge list.
                if(dTripCharge != null)
                {
                    if (schTrip.TripCharge != null)
                    {
                        dTripCharge.Qty = Convert.ToDouble(schTrip.TripCharge.Value);
                        dTripCharge.ExtAmount = schTrip.TripCharge.Value;
                    }
                }

                // Replaces any space counts with a single AMB entry whose count is NumPCA. For
                // example, NumPCA 2 yields one entry with Count 2, and a value of 0 leaves the
                // empty list from the initializer.
                if (logisticareImportTrip.NumPCA > 0) // Indicates that PCA may consume more than one ambulatory space
                {
                    schTrip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    schTrip.SpaceCountList.Add(new NSpaceTypeCount { Count = logisticareImportTrip.NumPCA, SpaceType = new NSpaceType { SpaceType = "AMB" } });
                }

                // For appointment trips, the pickup phone is replaced with the rider's home phone.
                // Return trips keep the PickupPhone value set in the initializer.
                if (appt.ToUpper().CompareTo("APPT.") == 0)
                    schTrip.PickupEvent.Phone = logisticareImportTrip.HomePhone;

                _tripList.Add(schTrip);
            }
        }
    }
}
