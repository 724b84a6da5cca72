/*
 * Turns a text export into scheduling trips in two phases. LoadFile reads the header row to find
 * each known column's position, then fills one LogisticareImportTrip per data row into the
 * inherited _importTrips list. InitialProcess then fills the shared address, location-name and
 * customer dictionaries, keyed by address summary and client code. CreateTrips later builds an
 * NSchTrip for each imported trip from those dictionaries, so it depends on LoadFile having run
 * first. LoadFile and InitialProcess store failures in ErrorMessage instead of throwing, but
 * CreateTrips has no such catch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Tools
{
    /// <summary>
    /// Importer for one trip-file layout, built on TripImportTool. The collections it fills
    /// (_importTrips, _dictAddress, _dictLocationNames, _dictCustomer, _tripList) and helpers such
    /// as ParseLine, CreateAddressSummary and CreateClientCode are inherited, so their contents
    /// carry over between the steps here.
    /// </summary>
    public class AmbianceTripImportTool : TripImportTool
    {
        /// <summary>
        /// The response string goes straight to the base class. The funding source starts as
        /// Unknown, and LoadFile later passes Unknown again to InitalizeFundingSource.
        /// </summary>
        public AmbianceTripImportTool(string strResp)
            : base(strResp)
        {
            SelFundingSource = SupportedFundingSource.Unknown;
        }

        /// <summary>
        /// Display name for this import format.
        /// </summary>
        public override string GetName()
        {
            return "Ambiance";
        }

        /// <summary>
        /// Parses _importString into _importTrips and then runs InitialProcess. Any exception stops
        /// the load and leaves a row-specific message in ErrorMessage.
        /// </summary>
        public override void LoadFile()
        {
            // These are declared outside the try so the catch can report the row number and the
            // last cell read. A failure while reading the header reports row 0.
            int index = 0;
            string s_index = string.Empty;
            try
            {
                // If the funding source cannot be set up, nothing is parsed and _importTrips stays
                // as it was.
                if (
                    !InitalizeFundingSource(SupportedFundingSource.Unknown,
                                            true))
                {
                    return;
                }

                // Lines are split only on '\n'. Each line is then broken into cells by the
                // inherited ParseLine.
                string[] fileLines = _importString.Split('\n');
                Dictionary<string, int> dictColIndex = new Dictionary<string, int>();
                
                // The header row maps each upper-cased column name to its cell position, so header
                // matching ignores case. A header repeated in any casing makes Add throw, which
                // ends up in the catch as a row 0 error.
                var dataList = ParseLine(fileLines[0]);
                
                for (int iCol=0;iCol<dataList.Count;iCol++)
                {
                    dictColIndex.Add(dataList[iCol].ToUpper(), iCol);
                }

                // These are the only column names looked up. Their order, not the file's column
                // order, decides the order in which cells are read. Because "Request Date" comes
                // before both scheduled times, ServiceDate is already set when those times are
                // merged onto it. Columns missing from the header are skipped. Request Type,
                // Status, both County columns and Vehicle have no case below, so they are read and
                // discarded.
                string[] arColumns = new string []{"Trip ID","Passengers",
    "Passenger Numbers",
    "Mobility Aids",
    "Request Date",
    "Request Type",
    "Status",
    "Origin Street",
    "Origin Suite",
    "Origin City",
    "Origin State",
    "Origin Postal",
    "Origin County",
    "Origin Phone",
    "Origin Comments",
    "Destination Street",
    "Destination Suite",
    "Destination City",
    "Destination State",
    "Destination Postal",
    "Destination County",
    "Destination Phone",
    "Destination Comments",
    "Vehicle",
    "Scheduled pickup",
    "Scheduled Dropoff"};


                
                // Row 0 is the header, so data starts at row 1.
                index = 1;
                for (; index < fileLines.Length; index++)
                {
                    var logCols = ParseLine(fileLines[index]);

                    // Rows with 12 or fewer cells are skipped without an error, which drops blank
                    // or truncated lines such as an empty final line.
                    if (logCols.Count > 12)
                    {
                        var ti = new LogisticareImportTrip();
                        foreach (string hCol in arColumns)
                        
                        {
                            
                            // The lookup uses the upper-cased name, but the switch below compares
                            // the name exactly as spelled in arColumns. A case label must
                            // therefore match that spelling, including the lowercase "p" in
                            // "Scheduled pickup".
                            if (dictColIndex.ContainsKey(hCol.ToUpper()))
                            {
                                // s_index keeps the last cell value read. The catch prints this
                                // value, not the column name.
                                s_index = logCols[dictColIndex[hCol.ToUpper()]];
                                switch (hCol)
                                {
                                    case "Trip ID":
                                        ti.AuthNo = s_index;
                                        break;
                                    case "Passengers":
                                        ti.CustomerName = s_index;
                                        break;
                                    case "Passenger Numbers":
                                        ti.ClientCode = s_index;
                                        break;
                                    case "Origin Street":
                                        ti.PickupAddress = s_index;
                                        break;
                                    case "Origin Suite":
                                        ti.PickupAddress1 = s_index;
                                        break;
                                    case "Origin City":
                                        ti.PickupCity = s_index;
                                        break;
                                    case "Origin State":
                                        ti.PickupState = s_index;
                                        break;
                                    case "Origin Postal":
                                        ti.PickupZip = s_index;
                                        break;
                                    case "Origin Phone":
                                        ti.PickupPhone = s_index;
                                        break;
                                    case "Origin Comments":
                                        ti.PickupComment = s_index;
                                        break;

                                    case "Destination Street":
                                        ti.DropoffAddress = s_index;
                                        break;
                                    case "Destination Suite":
                                        ti.DropoffAddress1 = s_index;
                                        break;
                                    case "Destination City":
                                        ti.DropoffCity = s_index;
                                        break;
                                    case "Destination State":
                                        ti.DropoffState = s_index;
                                        break;
                                    case "Destination Postal":
                                        ti.DropoffZip = s_index;
                                        break;
                                    case "Destination Phone":
                                        ti.DropoffPhone = s_index;
                                        break;
                                    case "Destination Comments":
                                        ti.DropoffComment = s_index;
                                        break;

                                    case "Request Date":
                                        if (!string.IsNullOrEmpty(s_index))
                                        {
                                            // Only the text before the first space is parsed, so
                                            // any time of day in the request date is dropped. A
                                            // value like "<date> 08:15" keeps just the date.
                                            var aRD = s_index.Split(' ');
                                            ti.ServiceDate = DateTime.Parse(aRD[0]);
                                        }
                                        break;
                                   
                                    case "Scheduled pickup":
                                        if (!string.IsNullOrEmpty(s_index))
                                        {
                                            // Only the clock time of the parsed value is kept, and
                                            // it is placed on ServiceDate's day. For example,
                                            // "08:15" becomes 08:15:00 on the request date.
                                            var prt = DateTime.Parse(s_index);
                                            ti.PickupReqTime = new DateTime(ti.ServiceDate.Year,
                                                ti.ServiceDate.Month,
                                                ti.ServiceDate.Day,
                                                prt.Hour, prt.Minute,
                                                prt.Second);
                                        }
                                        break;

                                    case "Scheduled Dropoff":
                                       
                                        if (!string.IsNullOrEmpty(s_index))
                                        {
                                            
                                            var dnlt = DateTime.Parse(s_index);
                                            // The drop-off deadline is built the same way: its
                                            // time of day is combined with the already parsed
                                            // ServiceDate.
                                            ti.DropoffNoLaterThan = new DateTime(ti.ServiceDate.Year,
                                                ti.ServiceDate.Month,
                                                ti.ServiceDate.Day,
                                                dnlt.Hour,dnlt.Minute,
                                                dnlt.Second);
                                        }
                                        break;

                                    case "Mobility Aids":
                                        // This prefix check is case-sensitive. Any value not
                                        // starting with "Amb", including an empty cell or "amb",
                                        // becomes WCH.
                                        ti.SpaceType = s_index.StartsWith("Amb") ? "AMB" : "WCH";
                                        break;
                                }
                            }
                        }

                        // Rows without a Trip ID are dropped, since AuthNo is the trip's
                        // identifier.
                        if (!string.IsNullOrEmpty(ti.AuthNo ))
                        {
                            _importTrips.Add(ti);
                        }
                    }
                }
                
                // Runs once, after every row has been parsed, so the dictionaries see the whole
                // file.
                InitialProcess();

            }
            catch (Exception e)
            {
                // Example message: "Error row 7 column '25:99' - ..." when parsing that cell fails
                // on data row 7.
                ErrorMessage = "Error row " + index + " column '" + s_index + "'" + " - " + e.Message;
            }
        }

        /// <summary>
        /// Goes through the parsed trips in file order and registers addresses, location names and
        /// customers in the shared dictionaries. For every key, the first trip to use it wins.
        /// After the loop, it calls the base completion hook.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (LogisticareImportTrip importTrip in _importTrips)
                {
                    // Gender is fixed to "M" for every trip, so each customer created below gets
                    // IsMale true and IsFemale false.
                    importTrip.Gender = "M";
                    string last;
                    string first;
                    string middle;
                    // The split name is needed here only to generate a client code when the file
                    // supplies none.
                    ParseName(importTrip.CustomerName, out last, out first, out middle);

                    // no client code, generate one
                    if (string.IsNullOrEmpty(importTrip.ClientCode))
                    {
                        // The generated code becomes this trip's key into _dictCustomer, which
                        // CreateTrips uses later.
                        importTrip.ClientCode = CreateClientCode(importTrip, last,
                                                                        first);

                    }

                    // These address keys must be built from the same five fields as in
                    // CreateTrips. Otherwise the _dictAddress lookups there fail.
                    string pAddrStr = CreateAddressSummary(importTrip.PickupAddress,
                                                  importTrip.PickupAddress1,
                                                  importTrip.PickupCity,
                                                  importTrip.PickupState,
                                                  importTrip.PickupZip);

                    string dAddrStr = CreateAddressSummary(importTrip.DropoffAddress,
                                                  importTrip.DropoffAddress1,
                                                  importTrip.DropoffCity,
                                                  importTrip.DropoffState,
                                                  importTrip.DropoffZip);

                    // Location names are registered only when present, and only the first address
                    // seen for a name is kept.
                    if (!string.IsNullOrEmpty(importTrip.PickupLocationName))
                    {
                        if (!_dictLocationNames.ContainsKey(importTrip.PickupLocationName))
                        {
                            _dictLocationNames.Add(importTrip.PickupLocationName, new NAddressLocation()
                            {
                                Address = importTrip.PickupAddress,
                                Address1 = importTrip.PickupAddress1,
                                City = importTrip.PickupCity,
                                State = importTrip.PickupState,
                                Zip = importTrip.PickupZip,
                                LocationName = importTrip.PickupLocationName,
                            });
                        }
                    }

                    if (!string.IsNullOrEmpty(importTrip.DropoffLocationName))
                    {
                        if (!_dictLocationNames.ContainsKey(importTrip.DropoffLocationName))
                        {
                            _dictLocationNames.Add(importTrip.DropoffLocationName, new NAddressLocation()
                            {
                                Address = importTrip.DropoffAddress,
                                Address1 = importTrip.DropoffAddress1,
                                City = importTrip.DropoffCity,
                                State = importTrip.DropoffState,
                                Zip = importTrip.DropoffZip,
                                LocationName = importTrip.DropoffLocationName,
                            });
                        }
                    }

                    // The first trip with a given address key provides the stored entry. Later
                    // trips with the same key reuse it, including its Latitude and Longitude,
                    // which CreateTrips reads.
                    if (!_dictAddress.ContainsKey(pAddrStr))
                    {
                        _dictAddress.Add(pAddrStr, new NAddressLocation
                        {
                            Address = importTrip.PickupAddress,
                            Address1 = importTrip.PickupAddress1,
                            City = importTrip.PickupCity,
                            State = importTrip.PickupState,
                            Zip = importTrip.PickupZip,
                            LocationName = importTrip.PickupLocationName,
                        });
                    }

                    if (!_dictAddress.ContainsKey(dAddrStr))
                    {
                        _dictAddress.Add(dAddrStr, new NAddressLocation
                        {
                            Address = importTrip.DropoffAddress,
                            Address1 = importTrip.DropoffAddress1,
                            City = importTrip.DropoffCity,
                            State = importTrip.DropoffState,
                            Zip = importTrip.DropoffZip,
                            LocationName = importTrip.DropoffLocationName,
                        });
                    }

                    // One Customer is created per client code, from the first trip that carries
                    // it. Later trips only add to its comment and possibly its address.
                    if (!_dictCustomer.ContainsKey(importTrip.ClientCode))
                    {
                        string custLast;
                        string custFirst;
                        string custMiddle;
                        // This parses the same CustomerName as above, so it gives the same parts.
                        ParseName(importTrip.CustomerName, out custLast, out custFirst, out custMiddle);

                        var cust = new Customer();
                        cust.Phone = importTrip.HomePhone;
                        cust.LastName = custLast;
                        cust.FirstName = custFirst;
                        cust.MiddleName = custMiddle;

                        // With Gender always "M", this comparison makes IsMale true, and the next
                        // line makes IsFemale false.
                        cust.IsMale = importTrip.Gender.Trim().CompareTo("M") == 0 ; 
                        cust.IsFemale = importTrip.Gender.Trim().CompareTo("F") == 0 ;


                        cust.DateOfBirth = importTrip.DOB;
                        cust.ClientCode = importTrip.ClientCode;

                        cust.FundingSourceId = FundingSourceId;
                        // This maps the trip's space type back. Only values starting with "W" give
                        // WCH; anything else gives AMB.
                        cust.SpaceType = importTrip.SpaceType.StartsWith("W") ? "WCH" : "AMB";


                        // The customer's address is taken from the first trip's pickup address.
                        cust.Address = importTrip.PickupAddress;
                        cust.Address1 = importTrip.PickupAddress1;
                        cust.City = importTrip.PickupCity;
                        cust.State = importTrip.PickupState;
                        cust.Zip = importTrip.PickupZip;


                        // PrivateComment builds up a ';'-separated list of the upper-cased pickup
                        // and drop-off street addresses seen for this customer.
                        cust.PrivateComment = importTrip.PickupAddress.ToUpper() + ";" + importTrip.DropoffAddress.ToUpper();
                        _dictCustomer.Add(importTrip.ClientCode, cust);


                    }
                    else
                    {
                        
                        // Contains is a substring test, so an address that already appears inside
                        // the list, even as part of a longer address, is not added again. For
                        // example, with "A;B", a later pickup of "A" adds nothing.
                        if (!_dictCustomer[importTrip.ClientCode].PrivateComment.Contains(importTrip.PickupAddress.ToUpper()))
                        {
                            _dictCustomer[importTrip.ClientCode].PrivateComment += ";" +
                                                                                  importTrip.PickupAddress.ToUpper();
                        }

                        if (
                            !_dictCustomer[importTrip.ClientCode].PrivateComment.Contains(
                                importTrip.DropoffAddress.ToUpper()))
                        {
                            _dictCustomer[importTrip.ClientCode].PrivateComment += ";" +
                                                                                  importTrip.DropoffAddress.ToUpper();
                        }

                        // A missing customer address is filled only from a pickup whose location
                        // name starts with HOME or RESIDENCE, ignoring case.
                        if (string.IsNullOrEmpty(_dictCustomer[importTrip.ClientCode].Address))
                        {
                            if (importTrip.PickupLocationName.ToUpper().StartsWith("HOME") || importTrip.PickupLocationName.ToUpper().StartsWith("RESIDENCE"))
                            {
                                _dictCustomer[importTrip.ClientCode].Address = importTrip.PickupAddress;
                                _dictCustomer[importTrip.ClientCode].Address1 = importTrip.PickupAddress1;
                                _dictCustomer[importTrip.ClientCode].City = importTrip.PickupCity;
                                _dictCustomer[importTrip.ClientCode].State = importTrip.PickupState;
                                _dictCustomer[importTrip.ClientCode].Zip = importTrip.PickupZip;
                            }
                        }

                        
                    }


                }
                // The base completion hook runs only if every trip was processed without an
                // exception.
                TheFileLoadComplete();

            } catch (Exception ex)
            {
                // Unlike LoadFile, this message has no row or cell context.
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Splits a name on spaces and commas and assigns the parts by how many there are. Empty
        /// pieces are kept, so "X, Y" gives three parts ("X", "", "Y") and results in first "X", an
        /// empty middle and last "Y".
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            // Any other part count, such as five or more words, leaves all three names empty.
            last = first = middle = string.Empty;
            var parts = customerName.Split(new char[]{' ',','});
            if (parts.Length == 2)
            {
                // Two parts, as in "A B", give first "A" and last "B".
                first = parts[0];
                last = parts[1];
            } else if (parts.Length == 3)
            {
                // Three parts, as in "A B C", give first "A", middle "B" and last "C".
                first = parts[0];
                middle = parts[1];
                last = parts[2];
            } else if (parts.Length == 1)
            {
                // A single part becomes the last name. An empty name splits into one empty part,
                // so all three stay empty.
                last = parts [0];
            } else if (parts.Length == 4)
            {
                // Four parts are treated as a two-word first name followed by a two-word last
                // name: "A B C D" gives first "A B" and last "C D".
                first = parts[0] + " " + parts[1];
                last = parts[2] + " " + parts[3];
            }

        }

        /// <summary>
        /// Builds one NSchTrip per imported trip and appends it to _tripList. It relies on
        /// _dictAddress and _dictCustomer already holding entries for every trip's address keys and
        /// client code, and lookup failures are not caught here.
        /// </summary>
        public override void CreateTrips()
        {
            // Single throws unless exactly one setting has this type. A value of "N/A" leaves the
            // offset at 0, and any other value must parse as a number.
            var offset = ((App)Application.Current).Settings.Single(x => x.Type == "ReqPickupTimeOffsetMinutes");
            double minutesReqPUOffset = 0;
            if (offset.Value != "N/A")
            {
                minutesReqPUOffset = Convert.ToDouble(offset.Value);
            }

            var mapGeometries = new GeometricsBLL();

            foreach (LogisticareImportTrip importTrip in ImportTrips)
            {
                DateTime? pickupReqTime = null;
                DateTime? dropoffNoLaterThan = null;


                // create address key

                string pAddrStr = CreateAddressSummary(importTrip.PickupAddress,
                                              importTrip.PickupAddress1,
                                              importTrip.PickupCity,
                                              importTrip.PickupState,
                                              importTrip.PickupZip);

                // The keys are built exactly as in InitialProcess, so the lookups below find the
                // entries registered there.
                string dAddrStr = CreateAddressSummary(importTrip.DropoffAddress,
                                             importTrip.DropoffAddress1,
                                             importTrip.DropoffCity,
                                             importTrip.DropoffState,
                                             importTrip.DropoffZip);


                // create pick up / drop off time with service date
                if (!(importTrip.PickupReqTime.Hour == 0 && importTrip.PickupReqTime.Minute == 0))
                {
                    // A time whose hour and minute are both zero counts as "no time" and leaves
                    // the pickup time null, whatever its seconds. Any other time is rebuilt on
                    // ServiceDate's day.
                    pickupReqTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month,
                    importTrip.ServiceDate.Day, importTrip.PickupReqTime.Hour, importTrip.PickupReqTime.Minute,
                    importTrip.PickupReqTime.Second);

                }

                if (!(importTrip.DropoffNoLaterThan.Hour == 0 && importTrip.DropoffNoLaterThan.Minute == 0))
                {
                    // The drop-off deadline follows the same rule: 00:00 means no deadline.
                    dropoffNoLaterThan = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month,
                    importTrip.ServiceDate.Day, importTrip.DropoffNoLaterThan.Hour, importTrip.DropoffNoLaterThan.Minute,
                    importTrip.DropoffNoLaterThan.Second);

                }
                // The indexer throws KeyNotFoundException for a key that InitialProcess never
                // registered. The coordinates for both events come from these shared entries.
                var pAddress = _dictAddress[pAddrStr];
                var dAddress = _dictAddress[dAddrStr];

                


                // A trip with a drop-off deadline is labelled an appointment, and one without is a
                // return. The label appears in both event names and decides the pickup phone
                // further down.
                var appointType = dropoffNoLaterThan.HasValue ? "Appt." : "Return";

                // Customer and SpaceType come from the shared customer record. All trips of one
                // client therefore use the space type of that client's first trip, not this row's
                // Mobility Aids value. Missing location fields become empty strings. Null comment
                // parts in the pickup comment also become empty, but the space separators are
                // kept.
                var trip = new NSchTrip
                {
                    AuthNo = importTrip.AuthNo,
                    Customer = _dictCustomer[importTrip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(importTrip.ImportMiles),
                    ImportDistanceDouble = importTrip.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = importTrip.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = (byte)0,
                    TripPurpose = string.Empty,
                    TripCharges = new ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new ObservableCollection<TripCharge>(),
                    TripCharge = Convert.ToDecimal(importTrip.CoPay),
                    TripBillingAdjustments = new ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[importTrip.ClientCode].SpaceType,
                    SpaceCountList = new ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
                        Comment = importTrip.PickupComment + ' ' + importTrip.PickupComment1 + ' ' + importTrip.PickupComment2 + ' ' + importTrip.PickupComment3,
                        EventLocation = new NAddressLocation
                        {
                            Address = string.IsNullOrEmpty(importTrip.PickupAddress) ? string.Empty : importTrip.PickupAddress,
                            Address1 = string.IsNullOrEmpty(importTrip.PickupAddress1) ? string.Empty : importTrip.PickupAddress1,
                            City = string.IsNullOrEmpty(importTrip.PickupCity) ? string.Empty : importTrip.PickupCity,
                            LocationName = string.IsNullOrEmpty(importTrip.PickupLocationName) ? string.Empty : importTrip.PickupLocationName,
                            State = string.IsNullOrEmpty(importTrip.PickupState) ? string.Empty : importTrip.PickupState,
                            Zip = string.IsNullOrEmpty(importTrip.PickupZip) ? string.Empty : importTrip.PickupZip,
                            Phone = string.IsNullOrEmpty(importTrip.PickupPhone) ? string.Empty : importTrip.PickupPhone,
                            Latitude = pAddress.Latitude,
                            Longitude = pAddress.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = importTrip.CustomerName + " Pickup - " + appointType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = pickupReqTime,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.PickupPhone,
                        ReqTime = pickupReqTime,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    DropoffEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
                        Comment = importTrip.DropoffComment,
                        EventLocation = new NAddressLocation
                        {
                            Address = string.IsNullOrEmpty(importTrip.DropoffAddress) ? string.Empty : importTrip.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(importTrip.DropoffAddress1) ? string.Empty : importTrip.DropoffAddress1,
                            City = string.IsNullOrEmpty(importTrip.DropoffCity) ? string.Empty : importTrip.DropoffCity,
                            LocationName = string.IsNullOrEmpty(importTrip.DropoffLocationName) ? string.Empty : importTrip.DropoffLocationName,
                            State = string.IsNullOrEmpty(importTrip.DropoffState) ? string.Empty : importTrip.DropoffState,
                            Zip = string.IsNullOrEmpty(importTrip.DropoffZip) ? string.Empty : importTrip.DropoffZip,
                            Phone = string.IsNullOrEmpty(importTrip.DropoffPhone) ? string.Empty : importTrip.DropoffPhone,
                            Latitude = dAddress.Latitude,
                            Longitude = dAddress.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = importTrip.CustomerName + " Dropoff - " + appointType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = dropoffNoLaterThan,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.DropoffPhone,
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

                // A pickup time of 23:59 marks a will-call trip: WillCallStatus becomes 1 and the
                // imported time stays as it is. In every other case, ReqTime and NoSoonerThan are
                // both replaced by the value GetTripApptPickupTime returns, even when no pickup
                // time was imported.
                if (trip.PickupEvent.ReqTime != null && (trip.PickupEvent.ReqTime.Value.Hour == 23 && trip.PickupEvent.ReqTime.Value.Minute == 59))
                {
                    trip.WillCallStatus = 1;
                }
                else
                {
                    trip.PickupEvent.NoSoonerThan =
                        trip.PickupEvent.ReqTime = GetTripApptPickupTime(trip);
                }

                // Charges are calculated after the pickup time has been settled, because they are
                // computed from the finished trip.
                trip.TripCharges = GetTripCharges(trip, string.Empty);

                // A positive NumPCA replaces the space-count list with a single AMB entry holding
                // that count.
                if (importTrip.NumPCA > 0)
                {
                    trip.SpaceCountList = new ObservableCollection<NSpaceTypeCount>();
                    trip.SpaceCountList.Add(new NSpaceTypeCount
                    {
                        Count = importTrip.NumPCA,
                        SpaceType = new NSpaceType { SpaceType = "AMB" }
                    });
                }

                if (appointType.ToUpper().CompareTo ("APPT.") == 0)
                {
                    // For appointment trips, the pickup phone becomes the customer's home phone.
                    // Return trips keep the origin phone from the file.
                    trip.PickupEvent.Phone = importTrip.HomePhone;
                }
                // Trips are added in the same order as the imported rows.
                _tripList.Add(trip);
            }
        }
    }
}
