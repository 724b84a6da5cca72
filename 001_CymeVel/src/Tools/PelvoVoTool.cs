/*
 * Reads a text export of trips for one funding source and turns it into scheduled trips. LoadFile
 * splits the text into lines, takes the service date from the third line, and maps each line from
 * the tenth on to an import trip by cell position, keeping only rows that carry an authorization
 * number. InitialProcess then gives each customer a client code and fills the location-name,
 * address and customer dictionaries. CreateTrips reads those dictionaries by key, so it needs
 * InitialProcess to have finished; it builds one trip with a pickup and a dropoff event for each
 * import trip. ParseName splits a name into up to three parts for both client codes and customer
 * records.
 */
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static SchAlgoLib.Model.RunEventEnum;

namespace CymeVel.Tools
{
    /// <summary>
    /// Import tool for the PelvoVo source: a row parser plus client-code and dictionary setup on
    /// top of the shared TripImportTool members.
    /// </summary>
    public class PelvoVoTool : TripImportTool
    {
        public override string GetName()
        {
            return "PelvoVo";
        }
        public override void LoadFile()
        {
            // A false result from the funding-source setup ends the load before any line is read.
            if (!InitalizeFundingSource(SupportedFundingSource.PelvoVo, false))
                return;
            // Splits on '\n' only, so with CRLF line ends a '\r' stays on each line; cell values
            // are trimmed later.
            string[] parts = _importString.Split('\n');

            // The service date is the sixth cell of the third line. This parse sits outside any
            // try, so a short file or an unreadable date throws out of LoadFile.
            DateTime serviceDate = DateTime.Parse(ParseLine(parts[2])[5]);
            for (int i = 9; i < parts.Length; i++)
            {
                string l = parts[i];
                List<string> cells = ParseLine(l);
                LogisticareImportTrip trip = new LogisticareImportTrip();
                // These columns carry no state, space type or birth date, so every trip gets MI,
                // AMB and a fixed 1900-01-01 birth date.
                trip.PickupState = trip.DropoffState = "MI";
                trip.ServiceDate = serviceDate;
                trip.SpaceType = "AMB";
                trip.DOB = new DateTime(1900, 1, 1);
                // j is the zero-based cell position. Only the cases below are read; any other
                // column is ignored.
                int j = 0;
                foreach (string cell in cells)
                {
                    string cellText = cell.Trim();
                    switch (j)
                    {
                        case 3:
                            trip.CustomerName = cellText;
                            break;
                        case 5:
                            trip.PickupPhone = cellText;
                            break;
                        case 7:
                            trip.AuthNo = cellText;
                            break;
                        case 9:
                            {
                                // Only the time of day is kept, placed on the service date: a cell
                                // of "9:30 AM" becomes 09:30:00 on that day. An empty or
                                // unreadable cell throws and aborts the whole load.
                                DateTime pickupTime = DateTime.Parse(cellText);
                                trip.PickupReqTime = new DateTime(serviceDate.Year, serviceDate.Month, serviceDate.Day, pickupTime.Hour, pickupTime.Minute, pickupTime.Second);
                            }
                            break;
                        case 11:
                            // The appointment time is optional. When the cell is empty,
                            // DropoffNoLaterThan is not set here, and CreateTrips treats a 00:00
                            // value as having no appointment.
                            if (!string.IsNullOrEmpty(cellText))
                            {
                                DateTime apptTime = DateTime.Parse(cellText);
                                trip.DropoffNoLaterThan = new DateTime(serviceDate.Year, serviceDate.Month, serviceDate.Day, apptTime.Hour, apptTime.Minute, apptTime.Second);
                            }
                            break;
                        case 13:
                            trip.PickupAddress1 = cellText;
                            break;
                        case 15:
                            {
                                // "12 Oak St, Flint" gives address "12 Oak St" and city "Flint".
                                // Any part after the second, such as a state, is dropped. With no
                                // comma, the whole cell becomes the address and the city is left
                                // unset.
                                string[] rem = cellText.Split(',');
                                if (rem.Length > 1)
                                {
                                    trip.PickupAddress = rem[0].Trim();
                                    trip.PickupCity = rem[1].Trim();
                                }
                                else
                                    trip.PickupAddress = cellText;
                            }
                            break;
                        case 16:
                            trip.PickupLocationName = cellText;
                            break;
                        case 18:
                            trip.DropoffAddress1 = cellText;
                            break;
                        case 20:
                            {
                                // Same split rule as the pickup column at case 15, applied to the
                                // dropoff address.
                                string[] rem = cellText.Split(',');
                                if (rem.Length > 1)
                                {
                                    trip.DropoffAddress = rem[0].Trim();
                                    trip.DropoffCity = rem[1].Trim();
                                }
                                else
                                    trip.DropoffAddress = cellText.Trim();
                            }
                            break;
                        case 21:
                            trip.DropoffLocationName = cellText;
                            break;
                    }
                    j++;
                }
                // Header, footer and blank rows have no value in the eighth cell, so this check
                // drops them.
                if (!string.IsNullOrEmpty(trip.AuthNo))
                    _importTrips.Add(trip);
            }
            // Runs once, after every row has been collected.
            InitialProcess();
        }
        public PelvoVoTool(string strResp) : base(strResp)
        {
            // Fixes the funding source on the tool at construction, before LoadFile runs its own
            // setup for the same source.
            SelFundingSource = SupportedFundingSource.PelvoVo;
        }

        void InitialProcess()
        {
            // Any exception below is stored in ErrorMessage. TheFileLoadComplete is then skipped,
            // and the dictionaries may be only partly filled.
            try
            {
                // Process trips by customers, identify the common pickup addresses (when <= 4 distinct pickup addresses)
                foreach (string custName in _importTrips.Select(x => x.CustomerName).Distinct())
                {
                    // Trips are grouped by exact customer name and ordered by pickup hour only.
                    // Minutes are ignored, and trips in the same hour keep their file order
                    // because OrderBy is stable.
                    List<LogisticareImportTrip> trips = _importTrips.Where(x => x.CustomerName.Equals(custName)).OrderBy(x => x.PickupReqTime.Hour).ToList();
                    int totalAddr = trips.Select(x => x.PickupAddress).Distinct().Count();
                    // A customer with more than four distinct pickup addresses gets no shared
                    // code. Their trips fall back to AuthNo later, so each usually becomes its own
                    // customer record.
                    if (totalAddr > 4)
                        continue;
                    string addr = trips[0].PickupAddress;
                    // The earliest-hour trip's pickup is relabelled RESIDENCE, overwriting the
                    // file value. The customer's home address is later taken from this trip.
                    trips[0].PickupLocationName = "RESIDENCE";
                    ParseName(custName, out string last, out string first, out string middle);
                    string clientCode = string.Empty;
                    // The code joins the first three characters of the last name, the first name
                    // and the pickup address: "SMITH, JOHN" at "123 Main" gives "SMIJOH123". If
                    // any part is shorter than three characters, Substring throws, the catch
                    // leaves the code empty, and the AuthNo fallback applies.
                    try { clientCode = (last.Substring(0, 3) + first.Substring(0, 3) + addr.Substring(0, 3)).Trim(); }
                    catch { }
                    foreach (LogisticareImportTrip trip in trips)
                        trip.ClientCode = clientCode;
                }

                // Processing trips, determine clientcode, add to customer dictionary, if pickup location name  = RESIDENCE, set the customer address
                // add trip to address dictionary
                foreach (LogisticareImportTrip trip in _importTrips)
                {
                    // Gender is always set to "M", so every customer created here gets IsMale
                    // true.
                    trip.Gender = "M";
                    string last;
                    string first;
                    string middle;
                    
                    ParseName(trip.CustomerName, out last, out first, out middle);

                    // Covers trips skipped at the four-address limit and trips whose code failed
                    // to build.
                    if (string.IsNullOrEmpty(trip.ClientCode))
                        trip.ClientCode = trip.AuthNo;

                    // These summaries are the keys of _dictAddress. CreateTrips rebuilds them the
                    // same way, so each of its lookups finds an entry added in this loop.
                    string pAddress = CreateAddressSummary(trip.PickupAddress, trip.PickupAddress1, trip.PickupCity, trip.PickupState, trip.PickupZip);
                    string dAddress = CreateAddressSummary(trip.DropoffAddress, trip.DropoffAddress1, trip.DropoffCity, trip.DropoffState, trip.DropoffZip);

                    // The first address seen under a location name is kept. A later trip with the
                    // same name and a different address does not change the entry.
                    if (!string.IsNullOrEmpty(trip.PickupLocationName) && !_dictLocationNames.ContainsKey(trip.PickupLocationName))
                        _dictLocationNames.Add(trip.PickupLocationName, new NAddressLocation()
                        {
                            Address = trip.PickupAddress,
                            Address1 = trip.PickupAddress1,
                            City = trip.PickupCity,
                            State = trip.PickupState,
                            Zip = trip.PickupZip,
                            LocationName = trip.PickupLocationName
                        });
                    if (!string.IsNullOrEmpty(trip.DropoffLocationName) && !_dictLocationNames.ContainsKey(trip.DropoffLocationName))
                        _dictLocationNames.Add(trip.DropoffLocationName, new NAddressLocation()
                        {
                            Address = trip.DropoffAddress,
                            Address1 = trip.DropoffAddress1,
                            City = trip.DropoffCity,
                            State = trip.DropoffState,
                            Zip = trip.DropoffZip,
                            LocationName = trip.DropoffLocationName
                        });

                    // Keyed by address summary, first entry wins. A shared summary therefore
                    // carries the location name of the first trip that used it.
                    if (!_dictAddress.ContainsKey(pAddress))
                        _dictAddress.Add(pAddress, new NAddressLocation()
                        {
                            Address = trip.PickupAddress,
                            Address1 = trip.PickupAddress1,
                            City = trip.PickupCity,
                            State = trip.PickupState,
                            Zip = trip.PickupZip,
                            LocationName = trip.PickupLocationName
                        });

                    if (!_dictAddress.ContainsKey(dAddress))
                        _dictAddress.Add(dAddress, new NAddressLocation()
                        {
                            Address = trip.DropoffAddress,
                            Address1 = trip.DropoffAddress1,
                            City = trip.DropoffCity,
                            State = trip.DropoffState,
                            Zip = trip.DropoffZip,
                            LocationName = trip.DropoffLocationName
                        });
                    // The first trip seen for a client code creates the customer, taking the name
                    // and birth date from that trip. Trips that share a code, including different
                    // names whose codes happen to match, share this one record.
                    if (!_dictCustomer.ContainsKey(trip.ClientCode))
                    {
                        // SpaceType maps a "W" prefix to WCH and anything else to AMB. With the
                        // AMB set in LoadFile, this yields AMB.
                        Customer cust = new Customer()
                        {
                            LastName = last,
                            FirstName = first,
                            MiddleName = middle,
                            IsMale = (trip.Gender.Trim().CompareTo("M") == 0),
                            IsFemale = (trip.Gender.Trim().CompareTo("F") == 0),
                            DateOfBirth = trip.DOB,
                            ClientCode = trip.ClientCode,
                            FundingSourceId = FundingSourceId,
                            SpaceType = trip.SpaceType.StartsWith("W") ? "WCH" : "AMB",
                        };
                        if (trip.PickupLocationName.ToUpper().StartsWith("RESIDENCE"))
                        {
                            cust.Address = trip.PickupAddress;
                            cust.Address1 = trip.PickupAddress1;
                            cust.City = trip.PickupCity;
                            cust.State = trip.PickupState;
                            cust.Zip = trip.PickupZip;
                        }
                        _dictCustomer.Add(trip.ClientCode, cust);
                    }
                    else if (string.IsNullOrEmpty(_dictCustomer[trip.ClientCode].Address) && trip.PickupLocationName.ToUpper().StartsWith("RESIDENCE"))
                    {
                        // A customer first created from a non-residence trip gets its address from
                        // the first later trip for that code that starts at a residence.
                        _dictCustomer[trip.ClientCode].Address = trip.PickupAddress;
                        _dictCustomer[trip.ClientCode].Address1 = trip.PickupAddress1;
                        _dictCustomer[trip.ClientCode].City = trip.PickupCity;
                        _dictCustomer[trip.ClientCode].State = trip.PickupState;
                        _dictCustomer[trip.ClientCode].Zip = trip.PickupZip;

                    }

                }
                // Reached only when every trip was processed without an exception.
                TheFileLoadComplete();
            }
            catch (Exception err)
            {
                this.ErrorMessage = err.Message;
            }
        }

        /// <summary>
        /// Builds one NSchTrip per import trip. It reads the address and customer dictionaries
        /// directly, so a key missing after a failed InitialProcess throws here.
        /// </summary>
        public override void CreateTrips()
        {
            // Both values are reset for each trip below. Declaring them outside the loop carries
            // nothing over from one trip to the next.
            DateTime? noEarly = null;
            DateTime? noLater;

            foreach (LogisticareImportTrip impTrip in ImportTrips)
            {

                string pAddress = CreateAddressSummary(impTrip.PickupAddress, impTrip.PickupAddress1, impTrip.PickupCity, impTrip.PickupState, impTrip.PickupZip);
                string dAddress = CreateAddressSummary(impTrip.DropoffAddress, impTrip.DropoffAddress1, impTrip.DropoffCity, impTrip.DropoffState, impTrip.DropoffZip);

                NAddressLocation pickup;
                NAddressLocation dropoff;
                string tripInd;

                noLater = null;
                noEarly = new DateTime(impTrip.ServiceDate.Year, impTrip.ServiceDate.Month, impTrip.ServiceDate.Day, 23, 59, 0);
                // A pickup time of exactly 00:00 counts as having no time, so it keeps the 23:59
                // default.
                if (impTrip.PickupReqTime.Hour != 0 || impTrip.PickupReqTime.Minute != 0)
                    noEarly = new DateTime(impTrip.ServiceDate.Year, impTrip.ServiceDate.Month, impTrip.ServiceDate.Day, impTrip.PickupReqTime.Hour, impTrip.PickupReqTime.Minute, impTrip.PickupReqTime.Second);
                // An appointment at 00:00, or one never set, leaves noLater null.
                if (impTrip.DropoffNoLaterThan.Hour != 0 || impTrip.DropoffNoLaterThan.Minute != 0)
                    noLater = new DateTime(impTrip.ServiceDate.Year, impTrip.ServiceDate.Month, impTrip.ServiceDate.Day, impTrip.DropoffNoLaterThan.Hour, impTrip.DropoffNoLaterThan.Minute, impTrip.DropoffNoLaterThan.Second);

                // Only the coordinates are taken from these shared entries. The event locations
                // below copy this trip's own address fields.
                pickup = _dictAddress[pAddress];
                dropoff = _dictAddress[dAddress];
                // A trip without an appointment is labelled "Return"; with one, "Appt.". The label
                // ends each event name, as in "SMITH, JOHN Pickup - Appt.".
                tripInd = noLater == null ? "Return" : "Appt.";

                // The pickup carries only a no-sooner-than time and the dropoff only a
                // no-later-than time. Everything else starts empty or zero for the scheduler to
                // fill in.
                NSchTrip _trip = new NSchTrip()
                {
                    AuthNo = impTrip.AuthNo,
                    Customer = _dictCustomer[impTrip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = default(int?),
                    ImportDistance = Convert.ToInt32(impTrip.ImportMiles),
                    ImportDistanceDouble = impTrip.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = impTrip.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = (byte)CymeVel.Model.SchTrip.WillCallStatus.IsNotWillCall,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = impTrip.TripCost,
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = default(TimeSpan),
                    SpaceType = _dictCustomer[impTrip.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[impTrip.ClientCode].CustomerId,
                        Comment = impTrip.PickupComment,
                        EventLocation = new NAddressLocation()
                        {
                            Address = impTrip.PickupAddress,
                            Address1 = impTrip.PickupAddress1,
                            City = impTrip.PickupCity,
                            LocationName = impTrip.PickupLocationName,
                            State = impTrip.PickupState,
                            Zip = impTrip.PickupZip,
                            Phone = impTrip.PickupPhone,
                            Latitude = pickup.Latitude,
                            Longitude = pickup.Longitude,
                        },
                        EventType = RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = default(DateTime?),
                        ArriveDateTime = default(DateTime?),
                        ArriveLat = default(double?),
                        ArriveLon = default(double?),
                        ETA = default(DateTime?),
                        EventName = impTrip.CustomerName + " Pickup - " + tripInd,
                        FromDate = default(DateTime?),
                        EventSequence = 0,
                        NoLaterThan = default(DateTime?),
                        NoSoonerThan = noEarly,
                        OnBoard = 0,
                        PerformDateTime = default(DateTime?),
                        PerformLat = default(double?),
                        PerformLon = default(double?),
                        Phone = impTrip.PickupPhone,
                        ReqTime = noEarly,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0.0,
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[impTrip.ClientCode].CustomerId,
                        Comment = impTrip.DropoffComment,
                        EventLocation = new NAddressLocation()
                        {
                            Address = impTrip.DropoffAddress,
                            Address1 = impTrip.DropoffAddress1,
                            City = impTrip.DropoffCity,
                            LocationName = impTrip.DropoffLocationName,
                            State = impTrip.DropoffState,
                            Zip = impTrip.DropoffZip,
                            Phone = impTrip.DropoffPhone,
                            Latitude = dropoff.Latitude,
                            Longitude = dropoff.Longitude,
                        },
                        EventType = RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = default(DateTime?),
                        ArriveDateTime = default(DateTime?),
                        ArriveLat = default(double?),
                        ArriveLon = default(double?),
                        ETA = default(DateTime?),
                        EventName = impTrip.CustomerName + " Dropoff - " + tripInd,
                        FromDate = default(DateTime?),
                        EventSequence = 0,
                        NoLaterThan = noLater,
                        NoSoonerThan = default(DateTime?),
                        OnBoard = 0,
                        PerformDateTime = default(DateTime?),
                        PerformLat = default(double?),
                        PerformLon = default(double?),
                        Phone = impTrip.DropoffPhone,
                        ReqTime = default(DateTime?),
                        ServiceId = 0
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = default(decimal),
                    TripGUID = Guid.Empty
                };
                // ReqTime always holds noEarly here. A pickup from 23:57 to 23:59, which includes
                // the 23:59 default, marks the trip as will-call. Otherwise, if there is an
                // appointment, the pickup time is recomputed from it and written into both ReqTime
                // and NoSoonerThan.
                if (_trip.PickupEvent.ReqTime.Value.Hour == 23 && _trip.PickupEvent.ReqTime.Value.Minute >= 57)
                    _trip.WillCallStatus = (byte)CymeVel.Model.SchTrip.WillCallStatus.IsWillCall;
                else if (_trip.DropoffEvent.NoLaterThan != null)
                    _trip.PickupEvent.ReqTime = _trip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(_trip);
                // Charges are computed after the times are final, since this call receives the
                // finished trip.
                _trip.TripCharges = GetTripCharges(_trip, string.Empty);

                // A positive NumPCA replaces the space counts with one AMB entry of that count.
                // Zero or less keeps the empty list set above.
                if (impTrip.NumPCA > 0)
                {
                    _trip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    _trip.SpaceCountList.Add(new NSpaceTypeCount()
                    {
                        Count = impTrip.NumPCA,
                        SpaceType = new NSpaceType()
                        {
                            SpaceType = "AMB"
                        }
                    });
                }
                _tripList.Add(_trip);
            }
        }

        /// <summary>
        /// Splits on spaces and commas, skipping the empty pieces that ", " produces. The first
        /// three pieces are taken as last, first and middle, and any further pieces are dropped:
        /// "SMITH, JOHN A JR" gives SMITH, JOHN and A. A name in "JOHN SMITH" order is read with
        /// JOHN as the last name.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            string[] rem = customerName.Split(new char[] { ' ', ',' });
            for (int i = 0; i < rem.Length; i++)
            {
                if (!string.IsNullOrEmpty(rem[i]))
                {
                    if (string.IsNullOrEmpty(last))
                        last = rem[i];
                    else if (string.IsNullOrEmpty(first))
                        first = rem[i];
                    else if (string.IsNullOrEmpty(middle))
                        middle = rem[i];
                }

            }
        }
    }
}
