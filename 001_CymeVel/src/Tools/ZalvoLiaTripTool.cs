/*
 * Reads a delimited trip export into LogisticareImportTrip rows and turns them into scheduled
 * NSchTrip objects. LoadFile maps header names to column indexes and fills one import trip per
 * record, and InitialProcess then builds the shared location, address and customer dictionaries
 * and checks space types. CreateTrips reads those dictionaries, keyed by the same
 * CreateAddressSummary strings and client codes, so it depends on InitialProcess having already
 * run over the same trips. Failures are reported through ErrorMessage rather than thrown to the
 * caller. UpdateCustomerFundingSourceId copies funding source ids from DictFundingSource onto the
 * customers keyed by client code.
 */
using Newtonsoft.Json;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CymeVel.Tools
{
    /// <summary>
    /// Import tool for one trip source: header-driven column parsing, name and address splitting,
    /// and trip building on top of the shared TripImportTool state (_importTrips, _dictAddress,
    /// _dictCustomer, _dictLocationNames, DictFundingSource, _tripList).
    /// </summary>
    public class ZalvoLiaTripTool : TripImportTool
    {
        public ZalvoLiaTripTool(string strResp) : base(strResp)
        {
            // The funding source selection starts as Unknown; LoadFile then asks
            // InitalizeFundingSource for this source before reading any rows.
            this.SelFundingSource = TripImportTool.SupportedFundingSource.Unknown;
        }

        public override string GetName()
        {
            // Fixed display name of this import tool.
            return "ZalvoLia";
        }

        public override void LoadFile()
        {
            // Declared outside the try so the catch can report the row and the last field value
            // that were being read when the failure happened.
            int currentRow = 0;
            string fieldData = string.Empty;
            try
            {
                // If funding source setup reports failure, nothing is parsed and no trips are
                // added.
                if (!InitalizeFundingSource(SupportedFundingSource.ZalvoLia, true))
                {
                    return;
                }

                // Line breaks are turned into tabs and the whole text is split on tabs, so each
                // piece is handed to ParseLine as its own record, with the first piece used as the
                // header.
                string[] records = _importString.Replace("\r\n", "\t").Split('\t');

                System.Collections.Generic.Dictionary<string, int> headers
                    = new Dictionary<string, int>();

                // Get the columns header
                List<string> headerEntries = ParseLine(records[0]);
                for (int j = 0; j < headerEntries.Count; j++)
                {
                    // Header names are stored upper-cased so the column lookups below ignore case;
                    // a repeated header name makes Dictionary.Add throw, which lands in the catch
                    // and becomes ErrorMessage.
                    headers.Add(headerEntries[j].ToUpper(), j);
                }

                // The order of this list is the order fields are applied to a trip, and several
                // cases depend on it: PickUpAddressName comes before PickUpPhone for the
                // home-phone check, TripID comes before TripLegID for the AuthNo fallback, and
                // when both address columns exist the later one (PickUpAddress, DropOffStreet)
                // overwrites the earlier. MemberAge and Attendants have no case and are ignored.
                string[] colNames = { "GalbeVanClient", "PickupTime", "PickUpAddressName",
                    "MemberName", "MemberID", "MemberAge", "TripType", "PickUpPhone", "PickUpStreet", "PickUpAddress",
                    "PickUpCity", "PickUpState", "PickUpZip", "PickupNotes", "DropOffNotes", "DropOffZip", "DropOffState",
                    "DropOffCity", "DropOffAddress", "DropOffStreet", "DropOffPhone", "DropOffAddressName", "DropOffTime",
                    "CarSeats", "TripID", "MobilityType", "Escorts", "Attendants", "Payor", "DOB", "Sex",  "Miles", "TripLegID", "Birthdate"};

                string pickupAddress, pickupAddress1, dropoffAddress, dropoffAddress1;

                for (currentRow = 1; currentRow < records.Length; currentRow++)
                {
                    var row = ParseLine(records[currentRow]);

                    // Records that parse to 12 or fewer fields are skipped without an error.
                    if (row.Count <= 12)
                    { continue; }

                    LogisticareImportTrip trip = new LogisticareImportTrip();
                    int columnIndex;

                    foreach (var columnName in colNames)
                    {
                        if (headers.ContainsKey(columnName.ToUpper()))
                        {
                            columnIndex = headers[columnName.ToUpper()];
                            // A row too short for this column stops reading the rest of the
                            // columns for this row, but the partly filled trip still goes through
                            // the checks after the loop.
                            if (row.Count <= columnIndex)
                            {
                                break;
                            }
                            fieldData = row[columnIndex];

                            switch (columnName.ToUpper())
                            {
                                case "GALBEVANCLIENT":
                                    break;

                                case "PICKUPTIME":
                                    DateTime pickupTime;
                                    // Text such as "01/02/2024 - 10:30" is read as "01/02/2024
                                    // 10:30" after the " - " separator is replaced.
                                    if (DateTime.TryParse(fieldData.Replace(" - ", " "), out pickupTime))
                                    {
                                        trip.PickupReqTime = pickupTime;
                                    }
                                    else
                                    {
                                        // An unreadable pickup time becomes 1900-01-01 at
                                        // midnight; InitialProcess swaps that date for today, and
                                        // its midnight time makes CreateTrips leave pickupNoSooner
                                        // null.
                                        trip.PickupReqTime = new DateTime(1900, 1, 1);
                                    }

                                    break;

                                case "PICKUPADDRESSNAME":
                                    trip.PickupLocationName = fieldData;
                                    break;

                                case "MEMBERNAME":
                                    // Double quotes are blanked and the ends trimmed; ParseName
                                    // later expects the "last, first middle" form.
                                    trip.CustomerName = fieldData.Replace('"', ' ').Trim();
                                    break;

                                case "MEMBERID":
                                    trip.ClientCode = fieldData;
                                    break;

                                case "TRIPTYPE":
                                    trip.PickupComment1 = fieldData;
                                    break;

                                case "PICKUPPHONE":
                                    trip.PickupPhone = fieldData;
                                    // The pickup phone also becomes the home phone only when the
                                    // pickup location name begins with HOME or RESIDENCE, ignoring
                                    // case. This relies on PickUpAddressName having been read
                                    // earlier in the column list.
                                    if (!string.IsNullOrEmpty(trip.PickupLocationName)
                                        && (trip.PickupLocationName.ToUpper().StartsWith("HOME") || trip.PickupLocationName.ToUpper().StartsWith("RESIDENCE")))
                                    { trip.HomePhone = trip.PickupPhone; }
                                    break;

                                case "PICKUPSTREET":
                                case "PICKUPADDRESS":
                                    // Splits an apartment or secondary part off the street line;
                                    // see ParseAddress.
                                    ParseAddress(fieldData, out pickupAddress, out pickupAddress1);
                                    trip.PickupAddress = pickupAddress;
                                    trip.PickupAddress1 = pickupAddress1;
                                    break;

                                case "PICKUPCITY":
                                    trip.PickupCity = fieldData;
                                    break;

                                case "PICKUPSTATE":
                                    trip.PickupState = fieldData;
                                    break;

                                case "PICKUPZIP":
                                    // Four-character ZIPs get a leading zero, so "2134" becomes
                                    // "02134"; other lengths are kept as they are.
                                    if (!string.IsNullOrEmpty(fieldData) && fieldData.Length == 4)
                                    {
                                        fieldData = "0" + fieldData;
                                    }
                                    trip.PickupZip = fieldData;
                                    break;

                                case "PICKUPNOTES":
                                    trip.PickupComment = fieldData;
                                    break;

                                case "DROPOFFNOTES":
                                    trip.DropoffComment = fieldData;
                                    break;

                                case "DROPOFFZIP":
                                    // Same four-character ZIP padding as for the pickup ZIP.
                                    if (!string.IsNullOrEmpty(fieldData) && fieldData.Length == 4)
                                    {
                                        fieldData = "0" + fieldData;
                                    }
                                    trip.DropoffZip = fieldData;
                                    break;

                                case "DROPOFFSTATE":
                                    trip.DropoffState = fieldData;
                                    break;

                                case "DROPOFFCITY":
                                    trip.DropoffCity = fieldData;
                                    break;

                                case "DROPOFFADDRESS":
                                case "DROPOFFSTREET":
                                    ParseAddress(fieldData, out dropoffAddress, out dropoffAddress1);
                                    trip.DropoffAddress = dropoffAddress;
                                    trip.DropoffAddress1 = dropoffAddress1;
                                    break;

                                case "DROPOFFPHONE":
                                    trip.DropoffPhone = fieldData;
                                    break;

                                case "DROPOFFADDRESSNAME":
                                    trip.DropoffLocationName = fieldData;
                                    break;

                                case "DROPOFFTIME":
                                    // A blank drop-off time leaves DropoffNoLaterThan at its
                                    // default, year 1, which CreateTrips reads as a return trip.
                                    if (string.IsNullOrWhiteSpace(fieldData))
                                    { break; }
                                    // Unlike the pickup time, an unreadable drop-off time makes
                                    // DateTime.Parse throw, which aborts the whole load with the
                                    // row and the field text in ErrorMessage.
                                    trip.DropoffNoLaterThan = DateTime.Parse(fieldData.Replace(" - ", " "));
                                    break;

                                case "CARSEATS":
                                    trip.ChildEscort = fieldData;
                                    break;

                                case "TRIPID":
                                    // TripID is kept in PickupComment3; it feeds the AuthNo
                                    // fallback, the A/B/C checks in InitialProcess and
                                    // CreateTrips, the pickup comment and the trip's Caller.
                                    trip.PickupComment3 = fieldData;
                                    break;
                                case "MOBILITYTYPE":
                                    // Space types are stored trimmed and upper-cased, which
                                    // matches the upper-cased comparison in InitialProcess; a
                                    // blank value becomes an empty string and is reported there as
                                    // '(empty)' if no defined space type matches it.
                                    trip.SpaceType = !string.IsNullOrWhiteSpace(fieldData) ? fieldData.Trim().ToUpper() : string.Empty;
                                    break;

                                case "SEX":
                                    trip.Gender = string.IsNullOrWhiteSpace(fieldData) ? string.Empty : fieldData.Trim().ToUpper();
                                    break;

                                case "ESCORTS":
                                    trip.AdultEscort = fieldData;
                                    break;

                                case "MILES":
                                    double miles;
                                    // Unparseable miles become 0 instead of failing the row.
                                    if (double.TryParse(fieldData, out miles))
                                    {
                                        trip.ImportMiles = miles;
                                    }
                                    else
                                    { trip.ImportMiles = 0; }
                                    break;

                                case "TRIPLEGID":
                                    string tripID = fieldData;
                                    // AuthNo comes from TripLegID, else from TripID, else from a
                                    // string built from the trip's current ServiceDate, the row
                                    // index and the empty field.
                                    if (!string.IsNullOrEmpty(tripID))
                                    {
                                        trip.AuthNo = tripID;
                                    }
                                    else if (!string.IsNullOrEmpty(trip.PickupComment3))
                                    {
                                        trip.AuthNo = trip.PickupComment3;
                                    }
                                    else
                                    {
                                        trip.AuthNo = trip.ServiceDate.ToShortDateString() + currentRow.ToString() + fieldData;
                                    }
                                    break;

                                case "PAYOR":
                                    // A new, non-blank payor name is registered in
                                    // DictFundingSource with value 0. A null or empty name throws
                                    // and stops the load. A whitespace-only name does neither and
                                    // leaves Field1 empty.
                                    if (!string.IsNullOrWhiteSpace(fieldData) && !(this.DictFundingSource.ContainsKey(fieldData.ToUpper().Trim())))
                                    { this.DictFundingSource.Add(fieldData.ToUpper().Trim(), 0); }
                                    else if (string.IsNullOrEmpty(fieldData))
                                    { throw new Exception("Missing funding source name."); }

                                    // Field1 holds the normalized payor key later used to look up
                                    // DictFundingSource for customers and trips.
                                    trip.Field1 = fieldData.ToUpper().Trim();
                                    break;

                                case "DOB":
                                case "BIRTHDATE":
                                    DateTime dob;
                                    // An unreadable date skips to the next column and keeps any
                                    // DOB already set; when both DOB and Birthdate parse,
                                    // Birthdate wins because it comes later in the list.
                                    if (!DateTime.TryParse(fieldData, out dob))
                                    { continue; }
                                    trip.DOB = dob;
                                    break;
                            }
                        }
                    }

                    // Use TripID if TripLegID is empty
                    if (string.IsNullOrEmpty(trip.AuthNo) && !string.IsNullOrEmpty(trip.PickupComment3))
                    {
                        trip.AuthNo = trip.PickupComment3;
                    }

                    // A trip with a named drop-off that is neither HOME nor RESIDENCE and no
                    // pickup name gets "HOME" as its pickup location name.
                    if (!string.IsNullOrEmpty(trip.DropoffLocationName) && trip.DropoffLocationName.ToUpper().CompareTo("HOME") != 0
                        && trip.DropoffLocationName.ToUpper().CompareTo("RESIDENCE") != 0 && string.IsNullOrEmpty(trip.PickupLocationName))
                    {
                        trip.PickupLocationName = "HOME";
                    }

                    // Only trips that ended up with an AuthNo are kept; the others are dropped
                    // without an error.
                    if (!string.IsNullOrEmpty(trip.AuthNo))
                    { this._importTrips.Add(trip); }
                }
                // Runs only after every record is read, so the dictionaries it builds cover all
                // kept trips.
                InitialProcess();
            }
            catch (Exception exp)
            {
                // The row is the index of the piece in records, and the quoted text is the last
                // field value read, not a column name.
                ErrorMessage = "Error row " + currentRow.ToString() + " column '" + fieldData + "' - " + exp.Message;
            }
        }

        private void ParseAddress(string address, out string outAddress, out string outAddress1)
        {
            outAddress = address;
            outAddress1 = string.Empty;

            // Splits on " APT ", comma or semicolon and keeps the first piece as the street and
            // the second, prefixed with "APT ", as the second line. Any further pieces are
            // dropped. "12 Oak St APT 4B" gives "12 Oak St" and "APT 4B", and "12 Oak St, Suite 5"
            // gives "12 Oak St" and "APT  Suite 5".
            string[] splitAddr = address.Split(new string[] { " APT ", ",", ";" }, StringSplitOptions.RemoveEmptyEntries);
            // With a single piece the whole input stays in outAddress and outAddress1 stays empty.
            if (splitAddr.Length > 1)
            {
                outAddress = splitAddr[0];
                outAddress1 = "APT " + splitAddr[1];
            }
        }

        public override void UpdateCustomerFundingSourceId()
        {
            foreach (LogisticareImportTrip tripItem in this._importTrips)
            {
                // A client with several trips ends up with the funding source of the last one; a
                // client code or payor key missing from either dictionary makes the indexer throw.
                this._dictCustomer[tripItem.ClientCode].FundingSourceId = DictFundingSource[tripItem.Field1];
            }
        }

        private void InitialProcess()
        {
            // Counts kept trips, so the first trip is reported as row 2 and the number does not
            // match a file record once rows have been skipped.
            int currentRow = 1;

            try
            {
                // Collects each distinct space type seen, so it can be checked against the
                // application's defined space types after the loop.
                Dictionary<string, string> dictSpace = new Dictionary<string, string>();
                DateTime minDateTime = new DateTime(1900, 01, 01);

                foreach (LogisticareImportTrip row in this._importTrips)
                {
                    currentRow++;
                    if (!dictSpace.ContainsKey(row.SpaceType))
                    {
                        dictSpace.Add(row.SpaceType, row.SpaceType);
                    }

                    // A blank gender defaults to "M", which makes the customer IsMale below.
                    row.Gender = string.IsNullOrWhiteSpace(row.Gender) ? "M" : row.Gender;

                    // The 1900-01-01 marker from LoadFile means the pickup time could not be read,
                    // so the trip is placed on today's date; otherwise the service date is the
                    // pickup date.
                    row.ServiceDate = row.PickupReqTime.Date == minDateTime.Date ? DateTime.Today.Date : row.PickupReqTime.Date;

                    // These summary strings are the keys into _dictAddress, and CreateTrips
                    // rebuilds them the same way to look up coordinates.
                    string fromAddr = this.CreateAddressSummary(row.PickupAddress, row.PickupAddress1, row.PickupCity, row.PickupState, row.PickupZip);
                    string toAddr = CreateAddressSummary(row.DropoffAddress, row.DropoffAddress1, row.DropoffCity, row.DropoffState, row.DropoffZip);

                    if (!string.IsNullOrEmpty(row.PickupLocationName))
                    {
                        // The first trip that uses a location name defines its address; later
                        // trips with the same name but a different address do not change it.
                        if (!_dictLocationNames.ContainsKey(row.PickupLocationName))
                        {
                            _dictLocationNames.Add(row.PickupLocationName, new NAddressLocation()
                            {
                                Address = row.PickupAddress,
                                Address1 = row.PickupAddress1,
                                City = row.PickupCity,
                                State = row.PickupState,
                                Zip = row.PickupZip,
                                LocationName = row.PickupLocationName
                            });
                        }
                    }
                    if (!string.IsNullOrEmpty(row.DropoffLocationName))
                    {
                        if (!_dictLocationNames.ContainsKey(row.DropoffLocationName))
                        {
                            _dictLocationNames.Add(row.DropoffLocationName, new NAddressLocation()
                            {
                                Address = row.DropoffAddress,
                                Address1 = row.DropoffAddress1,
                                City = row.DropoffCity,
                                State = row.DropoffState,
                                Zip = row.DropoffZip,
                                LocationName = row.DropoffLocationName
                            });
                        }
                    }

                    // Create Address dictionary
                    if (!this._dictAddress.ContainsKey(fromAddr))
                    {
                        this._dictAddress.Add(fromAddr, new NAddressLocation()
                        {
                            Address = row.PickupAddress,
                            Address1 = row.PickupAddress1,
                            City = row.PickupCity,
                            State = row.PickupState,
                            Zip = row.PickupZip,
                            LocationName = row.PickupLocationName
                        });
                    }

                    if (!this._dictAddress.ContainsKey(toAddr))
                    {
                        this._dictAddress.Add(toAddr, new NAddressLocation()
                        {
                            Address = row.DropoffAddress,
                            Address1 = row.DropoffAddress1,
                            City = row.DropoffCity,
                            State = row.DropoffState,
                            Zip = row.DropoffZip,
                            LocationName = row.DropoffLocationName
                        });
                    }

                    // Create Customer dictionary
                    if (!this._dictCustomer.ContainsKey(row.ClientCode))
                    {
                        string last, first, middle;
                        // Each pair of spaces is replaced by one space before splitting into last,
                        // first and middle names.
                        this.ParseName(row.CustomerName.Replace("  ", " "), out last, out first, out middle);

                        Customer c = new Customer()
                        {
                            Phone = row.HomePhone,
                            LastName = last,
                            FirstName = first,
                            MiddleName = middle,
                            IsMale = row.Gender.Trim().CompareTo("M") == 0,
                            IsFemale = row.Gender.Trim().CompareTo("F") == 0,
                            DateOfBirth = row.DOB,
                            ClientCode = row.ClientCode,
                            FundingSourceId = this.DictFundingSource.ContainsKey(row.Field1) ? DictFundingSource[row.Field1]
                                : throw new Exception("Missing funding source for row " + currentRow.ToString()),
                            SpaceType = row.SpaceType.Trim().ToUpper(),
                            Address = row.PickupAddress,
                            Address1 = row.PickupAddress1,
                            City = row.PickupCity,
                            State = row.PickupState,
                            Zip = row.PickupZip
                        };

                        this._dictCustomer.Add(row.ClientCode, c);
                    }
                    else if (string.IsNullOrEmpty(this._dictCustomer[row.ClientCode].Address))
                    {
                        // A later trip fills an existing customer's blank address only when its
                        // TripID or AuthNo contains "A" past the first character; an "A" at
                        // position 0 does not count.
                        if (row.PickupComment3.IndexOf("A") > 0 || row.AuthNo.IndexOf("A") > 0)
                        {
                            this._dictCustomer[row.ClientCode].Address = row.PickupAddress;
                            this._dictCustomer[row.ClientCode].Address1 = row.PickupAddress1;
                            this._dictCustomer[row.ClientCode].City = row.PickupCity;
                            this._dictCustomer[row.ClientCode].State = row.PickupState;
                            this._dictCustomer[row.ClientCode].Zip = row.PickupZip;
                        }
                    }
                }

                // Checking If the valid Spaces
                string undefinedSpaceType = string.Empty;
                foreach (string st in dictSpace.Values)
                {
                    // Space types were upper-cased on import, and defined ones are upper-cased
                    // here, so the match ignores case on both sides.
                    if (((App)Application.Current).SpaceTypes.Where((x) => x.SpaceType.ToUpper().Equals(st)).Count() == 0)
                    {
                        undefinedSpaceType += (!string.IsNullOrWhiteSpace(undefinedSpaceType) ? ", " : string.Empty);
                        // Builds a comma-separated list of quoted names, for example 'WC',
                        // '(empty)'.
                        undefinedSpaceType += "'" + (!string.IsNullOrWhiteSpace(st) ? st : "(empty)") + "'";
                    }
                }

                if (!string.IsNullOrWhiteSpace(undefinedSpaceType))
                {
                    // Any undefined space type stops the load here, before TheFileLoadComplete,
                    // with only this message set.
                    this.ErrorMessage = "The following Space Types are not defined: " + undefinedSpaceType;
                    return;
                }

                this.TheFileLoadComplete();
            }
            catch (Exception exp)
            {
                // Wraps any failure with the trip counter, such as the missing funding source
                // thrown above.
                ErrorMessage = "Row " + currentRow.ToString() + " " + exp.Message;
            }
        }

        /// <summary>
        /// Parse customers name separated by ','.
        /// Format: [last], [first middle]
        /// </summary>
        /// <param name="customerName"></param>
        /// <param name="last"></param>
        /// <param name="first"></param>
        /// <param name="middle"></param>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            // The name must contain exactly one comma to be split. Zero or several commas put the
            // whole string in last, for example "DOE JOHN" gives last "DOE JOHN".
            string[] arrNames = customerName.Split(',');
            if (arrNames.Length == 2)
            {
                last = arrNames[0].Trim();

                // "DOE, JOHN Q" gives first "JOHN" and middle "Q", and "DOE, JOHN" gives first
                // "JOHN".
                string[] arrFirstMiddle = arrNames[1].Trim().Split(' ');
                if (arrFirstMiddle.Length == 2)
                {
                    first = arrFirstMiddle[0].Trim();
                    middle = arrFirstMiddle[1].Trim();
                }
                else if (arrFirstMiddle.Length == 1)
                {
                    first = arrFirstMiddle[0].Trim();
                }
                else
                {
                    // Three or more words after the comma keep the whole untrimmed text as first,
                    // so "DOE, MARY ANN LEE" gives first " MARY ANN LEE" and no middle.
                    first = arrNames[1];
                }
            }
            else
            {
                last = customerName;
            }
        }

        public override void CreateTrips()
        {
            // A GeometricsBLL instance is created before the loop.
            GeometricsBLL geo = new GeometricsBLL();

            for (Int32 k = 0; k < this.ImportTrips.Count; k++)
            {
                LogisticareImportTrip tripItem = ImportTrips[k];
                DateTime? dropOffNoLaterThan = null;
                DateTime? pickupNoSooner = null;

                // Must produce the same strings InitialProcess used as _dictAddress keys, or the
                // lookups further down throw.
                string frmAddr = CreateAddressSummary(tripItem.PickupAddress, tripItem.PickupAddress1, tripItem.PickupCity, tripItem.PickupState, tripItem.PickupZip);
                string toAddr = CreateAddressSummary(tripItem.DropoffAddress, tripItem.DropoffAddress1, tripItem.DropoffCity, tripItem.DropoffState, tripItem.DropoffZip);

                // A trip is a "Return" when it has no drop-off time (year 1) or its TripID or
                // AuthNo has "B" or "C" past the first character; otherwise it is an appointment
                // trip ("Appt.").
                string strApptTime = tripItem.DropoffNoLaterThan.Year == 1 || tripItem.PickupComment3.IndexOf("B") > 0
                    || tripItem.PickupComment3.IndexOf("C") > 0 || tripItem.AuthNo.IndexOf("B") > 0 || tripItem.AuthNo.IndexOf("C") > 0
                ? "Return" : "Appt.";

                // if PickupRequestedTime has time
                if (!(tripItem.PickupReqTime.Hour == 0 && tripItem.PickupReqTime.Minute == 0))
                {
                    pickupNoSooner = new DateTime(tripItem.ServiceDate.Year, tripItem.ServiceDate.Month, tripItem.ServiceDate.Day,
                       tripItem.PickupReqTime.Hour, tripItem.PickupReqTime.Minute, tripItem.PickupReqTime.Second);
                }

                // If not a 'Return' trip then compute the drop-off DateTime
                if (strApptTime != "Return")
                {
                    // The drop-off clock time is moved onto the service date, since the file's own
                    // drop-off date is ignored.
                    dropOffNoLaterThan = new DateTime(tripItem.ServiceDate.Year, tripItem.ServiceDate.Month, tripItem.ServiceDate.Day,
                            tripItem.DropoffNoLaterThan.Hour, tripItem.DropoffNoLaterThan.Minute,
                            tripItem.DropoffNoLaterThan.Second);

                    // A drop-off earlier than the pickup is moved 12 hours later, so pickup 10:30
                    // with drop-off 01:00 becomes drop-off 13:00. With no pickup time the
                    // comparison is false and nothing changes.
                    if (dropOffNoLaterThan < pickupNoSooner)
                    {
                        dropOffNoLaterThan = dropOffNoLaterThan.Value.AddHours(12);
                    }
                }

                // Equal pickup and drop-off times are treated as a one-way trip with no drop-off
                // deadline.
                if (dropOffNoLaterThan != null && pickupNoSooner != null && dropOffNoLaterThan.Value == pickupNoSooner.Value)
                {
                    dropOffNoLaterThan = null; // Use One-Way
                    strApptTime = "Return";    // instead of Round-trip
                }

                // Coordinates come from the shared address entries; an address that InitialProcess
                // never stored throws KeyNotFoundException here.
                NAddressLocation fromLoc = this._dictAddress[frmAddr];
                NAddressLocation toLoc = this._dictAddress[toAddr];

                NSchTrip trip = new NSchTrip()
                {
                    AuthNo = tripItem.AuthNo,
                    Customer = this._dictCustomer[tripItem.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = DictFundingSource[tripItem.Field1],
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(tripItem.ImportMiles),
                    ImportDistanceDouble = tripItem.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = tripItem.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = Convert.ToDecimal(tripItem.CoPay),
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = this._dictCustomer[tripItem.ClientCode].SpaceType,

                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = this._dictCustomer[tripItem.ClientCode].CustomerId,
                        Comment = tripItem.PickupComment + " " + tripItem.PickupComment1 + " " + tripItem.PickupComment2 + " " + tripItem.PickupComment3,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(tripItem.PickupAddress) ? string.Empty : tripItem.PickupAddress,
                            Address1 = string.IsNullOrEmpty(tripItem.PickupAddress1) ? string.Empty : tripItem.PickupAddress1,
                            City = string.IsNullOrEmpty(tripItem.PickupCity) ? string.Empty : tripItem.PickupCity,
                            LocationName = string.IsNullOrEmpty(tripItem.PickupLocationName) ? string.Empty : tripItem.PickupLocationName,
                            State = string.IsNullOrEmpty(tripItem.PickupState) ? string.Empty : tripItem.PickupState,
                            Zip = string.IsNullOrEmpty(tripItem.PickupZip) ? string.Empty : tripItem.PickupZip,
                            Phone = string.IsNullOrEmpty(tripItem.PickupPhone) ? string.Empty : tripItem.PickupPhone,
                            Latitude = fromLoc.Latitude,
                            Longitude = fromLoc.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = tripItem.CustomerName + " Pickup - " + strApptTime,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = pickupNoSooner,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = tripItem.PickupPhone,
                        ReqTime = pickupNoSooner,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = this._dictCustomer[tripItem.ClientCode].CustomerId,
                        Comment = tripItem.DropoffComment,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(tripItem.DropoffAddress) ? string.Empty : tripItem.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(tripItem.DropoffAddress1) ? string.Empty : tripItem.DropoffAddress1,
                            City = string.IsNullOrEmpty(tripItem.DropoffCity) ? string.Empty : tripItem.DropoffCity,
                            LocationName = string.IsNullOrEmpty(tripItem.DropoffLocationName) ? string.Empty : tripItem.DropoffLocationName,
                            State = string.IsNullOrEmpty(tripItem.DropoffState) ? string.Empty : tripItem.DropoffState,
                            Zip = string.IsNullOrEmpty(tripItem.DropoffZip) ? string.Empty : tripItem.DropoffZip,
                            Phone = string.IsNullOrEmpty(tripItem.DropoffPhone) ? string.Empty : tripItem.DropoffPhone,
                            Latitude = toLoc.Latitude,
                            Longitude = toLoc.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = tripItem.CustomerName + " Dropoff - " + strApptTime,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = dropOffNoLaterThan,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = tripItem.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    Caller = string.IsNullOrEmpty(tripItem.PickupComment3) ? string.Empty : tripItem.PickupComment3,
                    AmountPaid = new decimal(),
                    TripGUID = Guid.Empty
                };

                // Checking for appointment trips
                if (strApptTime.ToUpper().CompareTo("APPT.") == 0)
                {
                    // Pickup ReqTime/NoSoonerThan = Appointment time (EventTime + TripDuration)
                    trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan = this.GetTripApptPickupTime(trip);
                }
                else
                {
                    // default to WillCall if PickupReqTime time is 23:59
                    if (trip.PickupEvent.ReqTime != null && trip.PickupEvent.ReqTime.Value.Hour == 23 && trip.PickupEvent.ReqTime.Value.Minute == 59) // Must be willcall type trip
                    {
                        trip.WillCallStatus = 1;
                    }
                }

                // Charges are computed after the pickup times and will-call status are final,
                // because the trip is passed in whole.
                trip.TripCharges = GetTripCharges1(trip, string.Empty, false);

                // When NumPCA is positive, SpaceCountList is replaced by a single entry with that
                // count and the customer's space type.
                if (tripItem.NumPCA > 0)
                {
                    trip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    trip.SpaceCountList.Add(new NSpaceTypeCount()
                    {
                        Count = tripItem.NumPCA,
                        SpaceType = new NSpaceType()
                        {
                            SpaceType = this._dictCustomer[tripItem.ClientCode].SpaceType
                        }
                    });
                }

                if (strApptTime.ToUpper().CompareTo("APPT.") == 0)
                {
                    // Put the phone number on Appointment
                    trip.PickupEvent.Phone = tripItem.HomePhone;
                }
                // Each import trip adds one scheduled trip, in import order.
                this._tripList.Add(trip);
            }
        }
    }
}
