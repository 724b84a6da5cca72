/*
 * Reads a DispatchBot CSV export of trip requests and turns each data row into a scheduled
 * pickup-and-dropoff trip, filling lists and lookups inherited from TripImportTool. LoadFile maps
 * header names to column positions, copies the recognised cells of each row into a
 * LogisticareImportTrip, checks the row's miles against the funding source's distance setting, and
 * then calls InitialProcess. InitialProcess splits passenger names, assigns client codes and fills
 * the _dictAddress, _dictLocationNames and _dictCustomer lookups, keeping the first entry seen for
 * each key. CreateTrips must run after that, because it reads those lookups by the same keys to
 * build one NSchTrip per imported row, plus a reversed return trip for will-call requests.
 * LoadFile and InitialProcess report failures through ErrorMessage instead of throwing, while
 * CreateTrips catches nothing.
 */
using CymeVel.SVServiceReference2;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows;

namespace CymeVel.Tools
{
    /// <summary>
    /// Supplies the DispatchBot column mapping on top of TripImportTool; the import string, trip
    /// lists and lookup dictionaries used below are inherited, not declared here.
    /// </summary>
    public class DispatchBotImportTool : TripImportTool
    {
        /// <summary>
        /// Starts with the funding source unset; LoadFile asks InitalizeFundingSource to settle it
        /// and stops if that call returns false.
        /// </summary>
        public DispatchBotImportTool(string strResp) : base(strResp)
        {
            this.SelFundingSource = SupportedFundingSource.Unknown;
        }
        public override string GetName()
        {
            return "DispatchBot";
        }
        /// <summary>
        /// Parses _importString as one header line followed by data lines, fills _importTrips, then
        /// hands off to InitialProcess. The distance error and the warning's Cancel both return
        /// early without calling InitialProcess, so the lookups CreateTrips needs are not built in
        /// those cases.
        /// </summary>
        public override void LoadFile()
        {
            // Both are declared outside the try so the catch can report the row and cell text
            // where parsing stopped.
            int rowNum = 0;
            string cellString = string.Empty;
            try
            {
                // The funding source must be settled first, because FundingSourceId drives the
                // distance check made for every row.
                if (!this.InitalizeFundingSource(SupportedFundingSource.Unknown, true))
                {
                    return;
                }
                // Lines are split on line feed only, so a carriage return before it stays at the
                // end of each line passed to ParseLine. An empty import string still yields one
                // line, which is read as the header.
                var rows = _importString.Split('\n');
                Dictionary<string, int> fieldIndex = new Dictionary<string, int>();

                // The first line is always taken as the header; nothing checks that it holds any
                // expected column.
                List<string> headerLine = ParseLine(rows[0]);

                // Headers are stored upper-cased, so matching is case-insensitive: 'Trip Id' and
                // 'TRIP ID' map to the same key. A repeated header name makes Dictionary.Add
                // throw, which the catch reports as an error on row 0.
                for (int iCol = 0; iCol < headerLine.Count; iCol++)
                {
                    fieldIndex.Add(headerLine[iCol].ToUpper(), iCol);
                }
                // Only names in this list are looked up, and only those with a case in the switch
                // below are stored; the rest, such as the odometer and vehicle columns, are
                // matched and then ignored. Order matters: 'Request Date' comes before 'Scheduled
                // Dropoff', so ServiceDate is already set when the dropoff time is placed on it.
                var requiredFields = new string[] {
                    "Trip ID","Confirmation Number","Passengers","Passenger Numbers","Passenger DOB","Passenger Weight","Passenger Sex","Passenger Phone Number"
                    ,"Mobility Aids","Account","Request Date","Request Type","Status","Origin Name","Origin Street","Origin Suite","Origin City","Origin State","Origin Postal","Origin County","Origin Phone","Origin Comments"
                    ,"Destination Name","Destination Street","Destination Suite","Destination City","Destination State","Destination Postal","Destination County","Destination Phone","Destination Comments","Vehicle"
                    ,"Scheduled pickup","Scheduled Dropoff","Arrived at Origin","Departed Origin","Arrived at Destination","Departed Destination","Start Odometer","End Odometer","Estimated Minutes","Estimated Miles"
                    ,"Driver name","Subscriptions","Revenue"
                };
                // Limits the routed-distance prompt to one appearance per file, however many rows
                // carry miles.
                bool distWarningShown = false;
                // Process rows
                for (rowNum = 1; rowNum < rows.Length; rowNum++)
                {
                    var curRow = rows[rowNum];
                    var strCells = ParseLine(curRow);
                    // Rows with 12 or fewer cells, such as a blank trailing line, are skipped
                    // without notice. A longer row that lacks a cell at a position the header
                    // names throws on the index below and ends the load through the catch.
                    if (strCells.Count <= 12)
                        continue;

                    // One record per row; any field whose column is absent, or whose date fails to
                    // parse, keeps the record's initial value.
                    var br = new LogisticareImportTrip();

                    foreach (var strField in requiredFields)
                    {
                        if (fieldIndex.ContainsKey(strField.ToUpper()))
                        {
                            // Because cellString lives at method level, an exception raised while
                            // converting this cell is reported with the cell's text.
                            cellString = strCells[fieldIndex[strField.ToUpper()]];
                            switch (strField.ToUpper())
                            {
                                case "TRIP ID":
                                    // Trip ID becomes AuthNo, which also decides further down
                                    // whether the row is kept at all.
                                    br.AuthNo = cellString;
                                    break;
                                case "PASSENGERS":
                                    br.CustomerName = cellString;
                                    break;
                                case "PASSENGER NUMBERS":
                                    // InitialProcess later overwrites ClientCode with the value
                                    // CreateClientCode returns for this record.
                                    br.ClientCode = cellString;
                                    break;
                                case "PASSENGER SEX":
                                    br.Gender = cellString;
                                    break;
                                case "MOBILITY AIDS":
                                    // Any value that starts with AMB after trimming and
                                    // upper-casing, such as 'Ambulatory', gives AMB; everything
                                    // else, including an empty cell, gives WCH.
                                    br.SpaceType = cellString.ToUpper().Trim().StartsWith("AMB") ? "AMB" : "WCH";
                                    break;
                                case "REQUEST DATE":
                                    DateTime reqDate;
                                    // One cell supplies both values: a request at 09:30 gives
                                    // ServiceDate at midnight of that day and PickupReqTime at
                                    // 09:30 the same day. If parsing fails, both keep their
                                    // initial values.
                                    if (DateTime.TryParse(cellString, out reqDate))
                                    {
                                        br.ServiceDate = reqDate.Date;
                                        br.PickupReqTime = reqDate;
                                    }
                                    break;
                                case "ORIGIN NAME":
                                    br.PickupLocationName = cellString;
                                    break;
                                case "ORIGIN STREET":
                                    br.PickupAddress = cellString;
                                    break;
                                case "ORIGIN SUITE":
                                    br.PickupAddress1 = cellString;
                                    break;
                                case "ORIGIN CITY":
                                    br.PickupCity = cellString;
                                    break;
                                case "ORIGIN STATE":
                                    br.PickupState = cellString;
                                    break;
                                case "ORIGIN POSTAL":
                                    br.PickupZip = cellString;
                                    break;
                                case "ORIGIN PHONE":
                                    br.PickupPhone = cellString;
                                    break;
                                case "ORIGIN COMMENTS":
                                    br.PickupComment = cellString;
                                    break;
                                case "DESTINATION NAME":
                                    br.DropoffLocationName = cellString;
                                    break;
                                case "DESTINATION STREET":
                                    br.DropoffAddress = cellString;
                                    break;
                                case "DESTINATION SUITE":
                                    br.DropoffAddress1 = cellString;
                                    break;
                                case "DESTINATION CITY":
                                    br.DropoffCity = cellString;
                                    break;
                                case "DESTINATION STATE":
                                    br.DropoffState = cellString;
                                    break;
                                case "DESTINATION POSTAL":
                                    br.DropoffZip = cellString;
                                    break;
                                case "DESTINATION PHONE":
                                    br.DropoffPhone = cellString;
                                    break;
                                case "DESTINATION COMMENTS":
                                    br.DropoffComment = cellString;
                                    break;
                                case "SCHEDULED DROPOFF":
                                    DateTime drpTime;
                                    // Only the clock time of the cell is used; its date part is
                                    // dropped, so a dropoff cell at 14:15 yields 14:15 on the
                                    // request day even when the cell names another day.
                                    if (DateTime.TryParse(cellString, out drpTime))
                                    {
                                        // apply time to service
                                        br.DropoffNoLaterThan = new DateTime(
                                            br.ServiceDate.Year,
                                            br.ServiceDate.Month,
                                            br.ServiceDate.Day,
                                            drpTime.Hour,
                                            drpTime.Minute,
                                            drpTime.Second
                                            );
                                    }
                                    break;
                                case "REQUEST TYPE":
                                    // Request Type is kept as PickupComment1; CreateTrips tests it
                                    // for a WILL-CALL prefix and appends it to the pickup comment.
                                    br.PickupComment1 = cellString;
                                    break;
                                case "ESTIMATED MILES":
                                    br.ImportMiles = string.IsNullOrWhiteSpace(cellString) ? 0 : Convert.ToDouble(cellString);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // Checked for every parsed row, even one without a Trip ID: under an
                    // imported-distance funding source, a row whose miles are blank or 0 aborts
                    // the whole load and InitialProcess never runs.
                    if (IsImportedDistance(FundingSourceId) && br.ImportMiles == 0)
                    {
                        ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  Please add distances to the file or change the funding source settings to 'Use Routed Distance'.\r\nLine Number:" + rowNum.ToString();
                        return;
                    }
                    else if (!IsImportedDistance(FundingSourceId) && br.ImportMiles > 0 && !distWarningShown)
                    {
                        if (!distWarningShown)
                        {
                            distWarningShown = true;

                            // Under a routed-distance funding source, the first row that carries
                            // miles raises a single OK/Cancel prompt; OK continues the import, and
                            // Cancel returns before InitialProcess.
                            if (MessageBox.Show("WARNING: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "WARNING: The funding source you have selected is set to 'Use Routed Distance'. However, the file you are uploading also include distances. If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead, please adjust the Funding Source settings.\r\nLine Number:" + rowNum.ToString(),
                                    "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                            {
                                return;
                            }
                        }
                    }

                    // Rows with an empty Trip ID are dropped only here, after the distance checks
                    // above have run on them.
                    if (!string.IsNullOrEmpty(br.AuthNo))
                    {
                        _importTrips.Add(br);
                    }
                }

                // Reached only when every row has been read without an abort or a Cancel.
                this.InitialProcess();
            }
            catch (Exception ee)
            {
                // Row numbers count the header as 0, so the first data row is reported as row 1;
                // trips already collected stay in _importTrips.
                ErrorMessage = "Error row " + rowNum.ToString() + " column '" + cellString + "' - " + ee.Message;
            }
        }
        /// <summary>
        /// Second pass over _importTrips that builds what CreateTrips reads: client codes, distinct
        /// address entries, distinct location names and one Customer per client code. Each
        /// dictionary keeps the first record seen for a key, so later rows with the same key change
        /// nothing stored under it. On success it calls TheFileLoadComplete; an exception stops the
        /// pass with the lookups only partly filled, and only its message is kept in ErrorMessage.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (LogisticareImportTrip p in _importTrips)
                {
                    string strFirst, strLast, strMiddle;

                    ParseName(p.CustomerName, out strLast, out strFirst, out strMiddle);
                    // The rebuilt ClientCode is the key used for _dictCustomer here and again in
                    // CreateTrips.
                    p.ClientCode = CreateClientCode(p, strLast, strFirst);

                    DateTime reqDate = p.ServiceDate;

                    // These summary strings are the _dictAddress keys; CreateTrips rebuilds them
                    // with the same call over the same five fields, so both sides must stay in
                    // step or the lookup there fails.
                    string strPickupAddress = CreateAddressSummary(p.PickupAddress, p.PickupAddress1, p.PickupCity, p.PickupState, p.PickupZip);

                    string strDropoffAddress = CreateAddressSummary(p.DropoffAddress, p.DropoffAddress1, p.DropoffCity, p.DropoffState, p.DropoffZip);

                    // Locations are keyed by name alone, so two rows that share a name but give
                    // different addresses keep only the first address.
                    if (!string.IsNullOrEmpty(p.PickupLocationName) && !_dictLocationNames.ContainsKey(p.PickupLocationName))
                    {
                        _dictLocationNames.Add(p.PickupLocationName, new NAddressLocation()
                        {
                            Address = p.PickupAddress,
                            Address1 = p.PickupAddress1,
                            City = p.PickupCity,
                            State = p.PickupState,
                            Zip = p.PickupZip,
                            LocationName = p.PickupLocationName
                        });
                    }

                    if (!string.IsNullOrEmpty(p.DropoffLocationName) && !_dictLocationNames.ContainsKey(p.DropoffLocationName))
                    {
                        _dictLocationNames.Add(p.DropoffLocationName, new NAddressLocation()
                        {
                            Address = p.DropoffAddress,
                            Address1 = p.DropoffAddress1,
                            City = p.DropoffCity,
                            State = p.DropoffState,
                            Zip = p.DropoffZip,
                            LocationName = p.DropoffLocationName
                        });
                    }

                    // Address entries are created without coordinates, yet CreateTrips copies
                    // Latitude and Longitude from these entries.
                    if (!_dictAddress.ContainsKey(strPickupAddress))
                    {
                        _dictAddress.Add(strPickupAddress, new NAddressLocation()
                        {
                            Address = p.PickupAddress,
                            Address1 = p.PickupAddress1,
                            City = p.PickupCity,
                            State = p.PickupState,
                            Zip = p.PickupZip,
                            LocationName = p.PickupLocationName
                        });
                    }
                    if (!_dictAddress.ContainsKey(strDropoffAddress))
                    {
                        _dictAddress.Add(strDropoffAddress, new NAddressLocation()
                        {
                            Address = p.DropoffAddress,
                            Address1 = p.DropoffAddress1,
                            City = p.DropoffCity,
                            State = p.DropoffState,
                            Zip = p.DropoffZip,
                            LocationName = p.DropoffLocationName
                        });
                    }

                    // The first trip for a client code creates the Customer, so name, gender,
                    // space type and home address come from that row only.
                    if (!_dictCustomer.ContainsKey(p.ClientCode))
                    {
                        string strLastName, strFirstName, strMiddleName;
                        ParseName(p.CustomerName, out strLastName, out strFirstName, out strMiddleName);
                        // Gender matches only the trimmed, upper-cased letters M or F; a value
                        // such as 'Male' sets neither flag. A space type starting with W gives
                        // WCH, anything else AMB, and the home address is the pickup address.
                        // PrivateComment starts as the upper-cased pickup and dropoff streets
                        // joined by a semicolon.
                        var c = new Customer()
                        {
                            Phone = string.Empty,
                            LastName = strLastName,
                            FirstName = strFirstName,
                            MiddleName = strMiddleName,
                            IsMale = p.Gender.Trim().ToUpper().CompareTo("M") == 0 ? true : false,
                            IsFemale = p.Gender.Trim().ToUpper().CompareTo("F") == 0 ? true : false,
                            DateOfBirth = new DateTime(1900, 1, 1),
                            ClientCode = p.ClientCode,
                            FundingSourceId = FundingSourceId,
                            SpaceType = p.SpaceType.StartsWith("W") ? "WCH" : "AMB",
                            Address = p.PickupAddress,
                            Address1 = p.PickupAddress1,
                            City = p.PickupCity,
                            State = p.PickupState,
                            Zip = p.PickupZip,
                            PrivateComment = p.PickupAddress.ToUpper() + ";" + p.DropoffAddress.ToUpper()
                        };
                        _dictCustomer.Add(p.ClientCode, c);
                    }
                    else
                    {
                        // Later trips append each upper-cased street not yet found in
                        // PrivateComment. The test is a substring match, so a street whose text
                        // already appears inside one listed is not added again.
                        if (!_dictCustomer[p.ClientCode].PrivateComment.Contains(p.PickupAddress.ToUpper()))
                        {
                            _dictCustomer[p.ClientCode].PrivateComment = _dictCustomer[p.ClientCode].PrivateComment + ";" + p.PickupAddress.ToUpper();
                        }
                        if (!_dictCustomer[p.ClientCode].PrivateComment.Contains(p.DropoffAddress.ToUpper()))
                        {
                            _dictCustomer[p.ClientCode].PrivateComment = _dictCustomer[p.ClientCode].PrivateComment + ";" + p.DropoffAddress.ToUpper();
                        }
                    }
                }
                // Called only once every trip has been processed without an exception.
                this.TheFileLoadComplete();
            }
            catch (Exception ee)
            {
                this.ErrorMessage = ee.Message;
            }
        }
        /// <summary>
        /// A name in "Last, First Middle" form is first turned round to "First Middle Last", so
        /// "Doe, John" is read as first "John", last "Doe". The name is then split on spaces and
        /// commas without removing empty entries. Names with five or more tokens leave all three
        /// parts empty.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;

            int comma = customerName.IndexOf(',');
            if (comma >= 0)
            {
                // Only the first comma is used: 'Doe, John A' becomes 'John A Doe', giving first
                // 'John', middle 'A' and last 'Doe'.
                customerName = customerName.Substring(comma + 1).Trim() + " " + customerName.Substring(0, comma).Trim();
            }
            // Empty entries count toward the token total: 'John  Doe' with two spaces gives three
            // tokens, so first is 'John', middle is empty and last is 'Doe'.
            string[] tokens = customerName.Split(new char[] { ' ', ',' });
            if (tokens.Length == 2)
            {
                first = tokens[0];
                last = tokens[1];
            }
            else if (tokens.Length == 3)
            {
                first = tokens[0];
                middle = tokens[1];
                last = tokens[2];
            }
            else if (tokens.Length == 1)
            {
                // A single word is taken as the last name, leaving first and middle empty.
                last = tokens[0];
            }
            else if (tokens.Length == 4)
            {
                // Four tokens are split two and two: 'A B C D' gives first 'A B' and last 'C D'.
                first = tokens[0] + " " + tokens[1];
                last = tokens[2] + " " + tokens[3];
            }
        }


        /// <summary>
        /// Turns each record in ImportTrips into one NSchTrip in _tripList, adding a reversed
        /// return trip right after it for will-call requests. It depends on InitialProcess having
        /// filled _dictAddress and _dictCustomer for every record; a missing key throws
        /// KeyNotFoundException, and nothing here catches it.
        /// </summary>
        public override void CreateTrips()
        {
            // Single requires exactly one setting of this type and throws when there is none or
            // more than one.
            var setting = ((App)Application.Current).Settings.Where(x => x.Type == "ReqPickupTimeOffsetMinutes").Single();
            if (setting.Value != "N/A")
                Convert.ToDouble(setting.Value);

            GeometricsBLL geo = new GeometricsBLL();
            foreach (var u in ImportTrips)
            {
                DateTime? deliveryWindowStart = null;
                DateTime? deliveryWindowEnd = null;

                string strPickup = CreateAddressSummary(u.PickupAddress, u.PickupAddress1, u.PickupCity, u.PickupState, u.PickupZip);
                string strDropoff = CreateAddressSummary(u.DropoffAddress, u.DropoffAddress1, u.DropoffCity, u.DropoffState, u.DropoffZip);

                // A request time whose hour and minute are both zero counts as no time and leaves
                // the window start null; 00:05 would instead give a start at 00:05 on ServiceDate.
                // Seconds are not tested.
                if (u.PickupReqTime.Hour != 0 || u.PickupReqTime.Minute != 0)
                    deliveryWindowStart = new DateTime(u.ServiceDate.Year, u.ServiceDate.Month, u.ServiceDate.Day, u.PickupReqTime.Hour, u.PickupReqTime.Minute, u.PickupReqTime.Second);

                // The dropoff deadline from Scheduled Dropoff follows the same midnight rule.
                if (u.DropoffNoLaterThan.Hour != 0 || u.DropoffNoLaterThan.Minute != 0)
                    deliveryWindowEnd = new DateTime(u.ServiceDate.Year, u.ServiceDate.Month, u.ServiceDate.Day, u.DropoffNoLaterThan.Hour, u.DropoffNoLaterThan.Minute, u.DropoffNoLaterThan.Second);

                // Looked up by the same summary keys InitialProcess used; these entries supply
                // only the coordinates, while the text of each event location comes from the
                // record itself.
                NAddressLocation pickup = _dictAddress[strPickup];
                NAddressLocation dropoff = _dictAddress[strDropoff];
                // Event names end in 'Appt.' when the trip has a dropoff deadline and in 'Return'
                // otherwise.
                string appointment = (deliveryWindowEnd.HasValue ? "Appt." : "Return");

                // Convert.ToInt32 rounds the miles to the nearest whole number with ties to even,
                // so 2.5 gives 2, 3.5 gives 4 and 2.6 gives 3, while ImportDistanceDouble keeps
                // the exact value. Customer, SpaceType and both CustomerIds come from the shared
                // Customer for the client code, not from this row. The pickup comment joins four
                // comment fields with spaces, and empty or null location fields are stored as
                // empty strings.
                NSchTrip schTrip = new NSchTrip()
                {
                    AuthNo = u.AuthNo,
                    Customer = _dictCustomer[u.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = this.FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(u.ImportMiles),
                    ImportDistanceDouble = u.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = u.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = Convert.ToDecimal(u.CoPay),
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[u.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[u.ClientCode].CustomerId,
                        Comment = u.PickupComment + " " + u.PickupComment1 + " " + u.PickupComment2 + " " + u.PickupComment3,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(u.PickupAddress) ? string.Empty : u.PickupAddress,
                            Address1 = string.IsNullOrEmpty(u.PickupAddress1) ? string.Empty : u.PickupAddress1,
                            City = string.IsNullOrEmpty(u.PickupCity) ? string.Empty : u.PickupCity,
                            LocationName = string.IsNullOrEmpty(u.PickupLocationName) ? string.Empty : u.PickupLocationName,
                            State = string.IsNullOrEmpty(u.PickupState) ? string.Empty : u.PickupState,
                            Zip = string.IsNullOrEmpty(u.PickupZip) ? string.Empty : u.PickupZip,
                            Phone = string.IsNullOrEmpty(u.PickupPhone) ? string.Empty : u.PickupPhone,
                            Latitude = pickup.Latitude,
                            Longitude = pickup.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = u.CustomerName + " Pickup - " + appointment,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = deliveryWindowStart,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = u.PickupPhone,
                        ReqTime = deliveryWindowStart,
                        ServiceId = 0,
                    },
                    EstimatedDistance = 0.0,
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[u.ClientCode].CustomerId,
                        Comment = u.DropoffComment,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(u.DropoffAddress) ? string.Empty : u.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(u.DropoffAddress1) ? string.Empty : u.DropoffAddress1,
                            City = string.IsNullOrEmpty(u.DropoffCity) ? string.Empty : u.DropoffCity,
                            LocationName = string.IsNullOrEmpty(u.DropoffLocationName) ? string.Empty : u.DropoffLocationName,
                            State = string.IsNullOrEmpty(u.DropoffState) ? string.Empty : u.DropoffState,
                            Zip = string.IsNullOrEmpty(u.DropoffZip) ? string.Empty : u.DropoffZip,
                            Phone = string.IsNullOrEmpty(u.DropoffPhone) ? string.Empty : u.DropoffPhone,
                            Latitude = dropoff.Latitude,
                            Longitude = dropoff.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = u.CustomerName + " Dropoff - " + appointment,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = deliveryWindowEnd,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = u.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0,
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0.0,
                    Distance = 0.0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = 0.0M,
                    TripGUID = Guid.Empty,
                };

                // A Request Type starting with WILL-CALL marks the trip as will-call: the pickup
                // request time becomes 23:59 on the service date and the dropoff deadline is
                // cleared, overriding the window built above.
                if (u.PickupComment1.ToUpper().Trim().StartsWith("WILL-CALL"))
                {
                    schTrip.WillCallStatus = 1;
                    schTrip.PickupEvent.ReqTime =
                        new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, 23, 59, 00);
                    schTrip.DropoffEvent.NoLaterThan = null;
                }
                else
                {
                    // Otherwise the pickup request time and earliest time are both replaced by
                    // GetTripApptPickupTime's result for the trip as built so far.
                    schTrip.PickupEvent.ReqTime = schTrip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(schTrip);
                }


                // GetTripCharges' result replaces the empty collection set in the initializer,
                // with an empty string as the second argument.
                schTrip.TripCharges = GetTripCharges(schTrip, string.Empty);



                // When NumPCA is positive, the space list is replaced with a single AMB entry
                // holding that count.
                if (u.NumPCA > 0)
                {
                    schTrip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    schTrip.SpaceCountList.Add(new NSpaceTypeCount()
                    {
                        Count = u.NumPCA,
                        SpaceType = new NSpaceType()
                        {
                            SpaceType = "AMB"
                        }
                    });

                }

                this._tripList.Add(schTrip);
                // The prefix tested here is one letter shorter than above, so every WILL-CALL trip
                // gets a return trip, and a Request Type starting with WILL-CAL but not WILL-CALL
                // also gets one while its outbound trip keeps the normal times.
                if (u.PickupComment1.ToUpper().Trim().StartsWith("WILL-CAL"))
                {
                    NSchTrip willCall = CreateReurnWillCallTrip(schTrip);
                    this._tripList.Add(willCall);
                }
            }
        }
        /// <summary>
        /// Builds the way back for a will-call trip by swapping the two stops: the new pickup
        /// copies the original dropoff's location, phone and comment, and the new dropoff copies
        /// the original pickup's. It keeps the AuthNo, service date, charge amount, space type and
        /// miles, but its charge and space-count lists start empty, since GetTripCharges and the
        /// NumPCA step are not applied to it. The pickup request and earliest times are both 23:59
        /// on the service date, and neither stop has a deadline.
        /// </summary>
        private NSchTrip CreateReurnWillCallTrip(NSchTrip schTrip)
        {
            // Customer is read again from _dictCustomer by the original trip's client code, so
            // both trips hold the same Customer object. Event names are built from that customer's
            // first and last names rather than from the row's passenger text.
            NSchTrip rWillCall = new NSchTrip()
            {
                AuthNo = schTrip.AuthNo,
                Customer = _dictCustomer[schTrip.Customer.ClientCode],
                DOWTemplate = string.Empty,
                FundingSourceId = this.FundingSourceId,
                PayeeFundingSourceId = null,
                ImportDistance = Convert.ToInt32(schTrip.ImportDistanceDouble),
                ImportDistanceDouble = schTrip.ImportDistanceDouble,
                IsCanceled = false,
                IsDryRun = false,
                IsScheduled = false,
                LegacyCustomerId = string.Empty,
                RunId = 0,
                ServiceDate = schTrip.ServiceDate,
                RunName = string.Empty,
                Other = string.Empty,
                WillCallStatus = 1,
                TripPurpose = string.Empty,
                TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                TripCharge = schTrip.TripCharge,
                TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                TravelTime = new TimeSpan(),
                SpaceType = schTrip.SpaceType,
                SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                ServiceLevel = string.Empty,
                PickupEvent = new NSchEvent()
                {
                    CustomerId = schTrip.Customer.CustomerId,
                    Comment = schTrip.DropoffEvent.Comment,
                    EventLocation = new NAddressLocation()
                    {
                        Address = schTrip.DropoffEvent.EventLocation.Address,
                        Address1 = schTrip.DropoffEvent.EventLocation.Address1,
                        City = schTrip.DropoffEvent.EventLocation.City,
                        LocationName = schTrip.DropoffEvent.EventLocation.LocationName,
                        State = schTrip.DropoffEvent.EventLocation.State,
                        Zip = schTrip.DropoffEvent.EventLocation.Zip,
                        Phone = schTrip.DropoffEvent.EventLocation.Phone,
                        Latitude = schTrip.DropoffEvent.EventLocation.Latitude,
                        Longitude = schTrip.DropoffEvent.EventLocation.Longitude
                    },
                    EventType = RunEventEnum.RunEventType.Pickup,
                    TripGUID = Guid.Empty,
                    RecurringParentId = Guid.Empty,
                    ToDate = null,
                    ArriveDateTime = null,
                    ArriveLat = null,
                    ArriveLon = null,
                    ETA = null,
                    EventName = schTrip.Customer.FirstName + " " + schTrip.Customer.LastName + " Pickup - Return",
                    FromDate = null,
                    EventSequence = 0,
                    NoLaterThan = null,
                    NoSoonerThan = new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, 23, 59, 00),
                    OnBoard = 0,
                    PerformDateTime = null,
                    PerformLat = null,
                    PerformLon = null,
                    Phone = schTrip.DropoffEvent.Phone,
                    ReqTime = new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, 23, 59, 00),
                    ServiceId = 0,
                },
                EstimatedDistance = 0.0,
                DropoffEvent = new NSchEvent()
                {
                    CustomerId = schTrip.Customer.CustomerId,
                    Comment = schTrip.PickupEvent.Comment,
                    EventLocation = new NAddressLocation()
                    {
                        Address = schTrip.PickupEvent.EventLocation.Address,
                        Address1 = schTrip.PickupEvent.EventLocation.Address1,
                        City = schTrip.PickupEvent.EventLocation.City,
                        LocationName = schTrip.PickupEvent.EventLocation.LocationName,
                        State = schTrip.PickupEvent.EventLocation.State,
                        Zip = schTrip.PickupEvent.EventLocation.Zip,
                        Phone = schTrip.PickupEvent.EventLocation.Phone,
                        Latitude = schTrip.PickupEvent.EventLocation.Latitude,
                        Longitude = schTrip.PickupEvent.EventLocation.Longitude
                    },
                    EventType = RunEventEnum.RunEventType.Dropoff,
                    TripGUID = Guid.Empty,
                    RecurringParentId = Guid.Empty,
                    ToDate = null,
                    ArriveDateTime = null,
                    ArriveLat = null,
                    ArriveLon = null,
                    ETA = null,
                    EventName = schTrip.Customer.FirstName + " " + schTrip.Customer.LastName + " Dropoff - Return",
                    FromDate = null,
                    EventSequence = 0,
                    NoLaterThan = null,
                    NoSoonerThan = null,
                    OnBoard = 0,
                    PerformDateTime = null,
                    PerformLat = null,
                    PerformLon = null,
                    Phone = schTrip.PickupEvent.Phone,
                    ReqTime = null,
                    ServiceId = 0,
                },
                DriverEmployeeId = 0,
                DistanceSort = 0.0,
                Distance = 0.0,
                CreByObject = new CreBy(),
                Caller = string.Empty,
                AmountPaid = 0.0M,
                TripGUID = Guid.Empty,
            };

            return rWillCall;
        }

    }
}
