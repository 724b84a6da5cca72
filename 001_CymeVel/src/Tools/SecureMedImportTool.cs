/*
 * Imports trips from text whose first row names the columns: LoadFile splits the text into rows,
 * maps each row's values by header name onto an import-trip record, and keeps records that end up
 * with an AuthNo. InitialProcess then fills in derived fields and loads the shared location-name,
 * address and customer dictionaries, and checks space types before declaring the load complete.
 * CreateTrips must run after a successful load, because it looks up each trip's address keys,
 * customer and funding source in those dictionaries to build pickup and dropoff events.
 * UpdateCustomerFundingSourceId copies current funding source ids from DictFundingSource onto the
 * customers. Loading errors are caught and reported through ErrorMessage.
 */
using BingMapsRESTToolkit;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CymeVel.Tools
{
    /// <summary>  
    /// The class that do the fixed field import  
    /// </summary>  
    internal class SecureMedImportTool : TripImportTool
    {

        #region Methods

        /// <summary>  
        /// Get the description of the import tool  
        /// </summary>  
        /// <returns></returns>  
        public override string GetName()
        {
            // The label this tool reports for itself.
            return "SecureMed";
        }

        /// <summary>  
        /// This file load the trips from the response string  
        /// </summary>  
        public override void LoadFile()
        {
            // These are declared outside the try so the catch block can report the row index and
            // the last field value read when parsing fails.
            int i = 0;
            string address = string.Empty;
            string address1 = string.Empty;
            string sVal = string.Empty;
            try
            {
                // Parsing stops at once when funding source setup returns false, leaving
                // _importTrips as it was.
                if (!InitalizeFundingSource(SupportedFundingSource.Unknown, true))
                {
                    return;
                }

                // CRLF pairs become tabs, so one Split gives one element per row, and each element
                // is handed to ParseLine as a whole row; a tab inside a row would split it as
                // well.
                string[] strData = this._importString.Replace("\r\n", "\t").Split('\t');
                Dictionary<string, int> headers = new Dictionary<string, int>();
                // Element 0 is the header row; each column name maps to its zero-based position.
                List<string> headerLine = ParseLine(strData[0]);
                for (int j = 0; j < headerLine.Count; j++)
                {
                    // Headers are keyed in upper case so lookups ignore case; a repeated header
                    // name makes Add throw, and the catch then reports row 0.
                    headers.Add(headerLine[j].ToUpper(), j);
                }

                // Fields are handled in this order, not in column order, and the order matters:
                // PickUpAddressName is set before PickUpPhone reads it, and TripID fills
                // PickupComment3 before TripLegID falls back to it. PickUpStreet and PickUpAddress
                // write the same properties, so PickUpAddress wins when both columns exist; for
                // drop-off, DropOffStreet wins. Names without a case below, such as MemberAge, are
                // ignored.
                string[] mapFieldNames = new string[] { "GalbeVanClient", "PickupTime", "PickUpAddressName", "MemberName", "MemberID", "MemberAge", "TripType", "PickUpPhone", "PickUpStreet", "PickUpAddress", "PickUpCity", "PickUpState", "PickUpZip", "PickupNotes", "DropOffNotes", "DropOffZip", "DropOffState", "DropOffCity", "DropOffAddress", "DropOffStreet", "DropOffPhone", "DropOffAddressName", "DropOffTime", "CarSeats", "TripID", "MobilityType", "Escorts", "Attendants", "Payor", "DOB", "Sex", "Miles", "TripLegID" };
                // Starts at 1 to skip the header row; i is also the row number shown in the error
                // message.
                for (i = 1; i < strData.Length; i++)
                {
                    List<string> tempList = ParseLine(strData[i]);
                    // Rows with 12 or fewer parsed values, such as a blank trailing line, are
                    // skipped without any error.
                    if (tempList.Count > 12)
                    {
                        LogisticareImportTrip importTrip = new LogisticareImportTrip();
                        foreach (string fieldName in mapFieldNames)
                        {
                            // Columns missing from the header are skipped, so their properties
                            // keep the values the record was created with.
                            if (headers.ContainsKey(fieldName.ToUpper()))
                            {
                                var index = headers[fieldName.ToUpper()];
                                // This break leaves the whole field loop, so every field later in
                                // mapFieldNames is left unset for a short row, not just this one.
                                if (tempList.Count <= index)
                                    break;
                                        
                                // sVal keeps the last value read so the catch block can show it in
                                // the error message.
                                sVal = tempList[index];

                                switch (fieldName.ToUpper())
                                {
                                    case "GALBEVANCLIENT":
                                        // Inside the switch, continue moves to the next field name
                                        // in the foreach.
                                        continue;
                                    case "PICKUPTIME":
                                        DateTime reqTime;
                                        // A value such as "<date> - 08:30 AM" becomes "<date>
                                        // 08:30 AM" before parsing.
                                        if (DateTime.TryParse(sVal.Replace(" - "," ")  , out reqTime))
                                            importTrip.PickupReqTime = reqTime;
                                        else // Set to 1900 so user can see it's blank.
                                            importTrip.PickupReqTime = new DateTime(1900,1,1);

                                        // CreateTrips builds a pickup NoSoonerThan only for a
                                        // non-midnight time, so this sentinel's midnight time
                                        // leaves it null.
                                        continue;
                                    case "PICKUPADDRESSNAME":
                                        importTrip.PickupLocationName = sVal;
                                        continue;
                                    case "MEMBERNAME":
                                        // Double quotes are turned into spaces and then trimmed,
                                        // so quotes at either end disappear.
                                        importTrip.CustomerName = sVal.Replace('"', ' ').Trim();
                                        continue;
                                    case "MEMBERID":
                                        importTrip.ClientCode = sVal;
                                        continue;
                                    case "TRIPTYPE":
                                        importTrip.PickupComment1 = sVal;
                                        continue;
                                    case "PICKUPPHONE":
                                        importTrip.PickupPhone = sVal;
                                        // This depends on PickupLocationName having been set
                                        // earlier in this row. Only a home or residence pickup
                                        // phone becomes HomePhone, which later becomes the
                                        // customer's phone and the Appt. pickup phone.
                                        if (importTrip.PickupLocationName.ToUpper().StartsWith("HOME") || importTrip.PickupLocationName.ToUpper().StartsWith("RESIDENCE"))
                                            importTrip.HomePhone = importTrip.PickupPhone;
                                        continue;
                                    case "PICKUPSTREET":
                                    case "PICKUPADDRESS":
                                        // The street text is split into a main line and an "APT
                                        // ..." line.
                                        ParseAddress(sVal, out address, out address1);
                                        importTrip.PickupAddress = address;
                                        importTrip.PickupAddress1 = address1;
                                        continue;
                                    case "PICKUPCITY":
                                        importTrip.PickupCity = sVal;
                                        continue;
                                    case "PICKUPSTATE":
                                        importTrip.PickupState = sVal;
                                        continue;
                                    case "PICKUPZIP":
                                        // A four-character zip gets one leading zero, e.g. 2134
                                        // becomes 02134; other lengths are stored unchanged.
                                        if (!string.IsNullOrEmpty(sVal) && sVal.Length == 4)
                                            sVal = "0" + sVal;
                                        importTrip.PickupZip = sVal;
                                        continue;
                                    case "PICKUPNOTES":
                                        importTrip.PickupComment = sVal;
                                        continue;
                                    case "DROPOFFNOTES":
                                        importTrip.DropoffComment = sVal;
                                        continue;
                                    case "DROPOFFZIP":
                                        if (!string.IsNullOrEmpty(sVal) && sVal.Length == 4)
                                            sVal = "0" + sVal;
                                        importTrip.DropoffZip = sVal;
                                        continue;
                                    case "DROPOFFSTATE":
                                        importTrip.DropoffState = sVal;
                                        continue;
                                    case "DROPOFFCITY":
                                        importTrip.DropoffCity = sVal;
                                        continue;
                                    case "DROPOFFADDRESS":
                                    case "DROPOFFSTREET":
                                        ParseAddress(sVal, out address, out address1);
                                        importTrip.DropoffAddress = address;
                                        importTrip.DropoffAddress1 = address1;
                                        continue;
                                    case "DROPOFFPHONE":
                                        importTrip.DropoffPhone = sVal;
                                        continue;
                                    case "DROPOFFADDRESSNAME":
                                        importTrip.DropoffLocationName = sVal;
                                        continue;
                                    case "DROPOFFTIME":
                                        // An empty drop-off time leaves DropoffNoLaterThan unset;
                                        // CreateTrips reads its year 1 as the sign of a Return
                                        // trip.
                                        if (string.IsNullOrWhiteSpace(sVal)) continue;
                                        // Unlike the pickup time, a value that cannot be parsed
                                        // throws here, and the outer catch stops the whole load
                                        // with this row and value.
                                        importTrip.DropoffNoLaterThan = DateTime.Parse(sVal.Replace(" - ", " "));
                                        continue;
                                    case "CARSEATS":
                                        importTrip.ChildEscort = sVal;
                                        continue;
                                    case "TRIPID":
                                        importTrip.PickupComment3 = sVal;
                                        continue;
                                    case "MOBILITYTYPE":
                                        // Stored trimmed and in upper case, so InitialProcess can
                                        // match it against upper-cased system space types.
                                        importTrip.SpaceType = string.IsNullOrWhiteSpace(sVal) ? string.Empty : sVal.Trim().ToUpper();
                                        continue;
                                    case "ESCORTS":
                                        importTrip.AdultEscort = sVal;
                                        continue;
                                    case "MILES":
                                        double miles;
                                        // Text that is not a number gives 0 miles rather than an
                                        // error.
                                        if (double.TryParse(sVal, out miles))
                                            importTrip.ImportMiles = miles;
                                        else
                                            importTrip.ImportMiles = 0;
                                        continue;
                                    case "TRIPLEGID":
                                        string tripLegId = sVal;
                                        // AuthNo comes from the trip leg id, or else from the trip
                                        // id in PickupComment3, or else is made up from the
                                        // service date and row index.
                                        if (!string.IsNullOrEmpty(tripLegId))
                                            importTrip.AuthNo = tripLegId;
                                        else if (!string.IsNullOrEmpty(importTrip.PickupComment3))
                                            importTrip.AuthNo = importTrip.PickupComment3;
                                        else
                                            importTrip.AuthNo = (importTrip.ServiceDate.ToShortDateString() + i.ToString() + sVal);
                                        continue;
                                    case "PAYOR":
                                        // A new payor name is added to DictFundingSource with id
                                        // 0, trimmed and in upper case;
                                        // UpdateCustomerFundingSourceId later reads whatever id
                                        // the entry then holds.
                                        if (!string.IsNullOrWhiteSpace(sVal) && !(DictFundingSource.ContainsKey(sVal.ToUpper().Trim())))
                                        {
                                            DictFundingSource.Add(sVal.ToUpper().Trim(), 0);
                                        }
                                        else if (string.IsNullOrEmpty(sVal))
                                        {
                                            // An empty payor throws, and the load stops with this
                                            // row reported.
                                            throw new Exception("Missing funding source name.");
                                        }

                                        importTrip.Field1 = sVal.ToUpper().Trim();
                                        continue;
                                    case "DOB":
                                        DateTime dOB;
                                        // A date of birth that cannot be parsed is skipped,
                                        // leaving DOB unset.
                                        if (!DateTime.TryParse(sVal, out dOB))
                                            continue;
                                        importTrip.DOB = dOB;
                                        continue;
                                    case "SEX":
                                        importTrip.Gender = string.IsNullOrWhiteSpace(sVal) ? string.Empty : sVal.Trim().ToUpper();
                                        continue;
                                    default:
                                        continue;
                                }
                            }
                        }

                        // Covers rows where the TripLegID case never ran, because that column is
                        // missing or a short row broke out of the loop.
                        if (string.IsNullOrEmpty(importTrip.AuthNo))
                        {
                            if (!string.IsNullOrEmpty(importTrip.PickupComment3))
                                importTrip.AuthNo = importTrip.PickupComment3;
                        }

                        #region Pickup location is set to 'HOME' when DropoffLocationName is NOT 'HOME' or 'RESIDENCE'
                        // Runs after all fields are mapped, so it overrides any PickUpAddressName
                        // value.
                        if (!string.IsNullOrEmpty(importTrip.DropoffLocationName))
                        {
                            if (importTrip.DropoffLocationName.ToUpper().CompareTo("HOME") != 0 &&
                                importTrip.DropoffLocationName.ToUpper().CompareTo("RESIDENCE") != 0)
                            {
                                importTrip.PickupLocationName = "HOME";
                            }
                        }
                        #endregion

                        // Rows still without an AuthNo are dropped without an error message.
                        if (!string.IsNullOrEmpty(importTrip.AuthNo))
                            this._importTrips.Add(importTrip);
                    }
                }
                // Runs once, after every row is parsed; it reports its own errors.
                InitialProcess();
            }
            catch (Exception ex)
            {
                // i counts rows of the split text with the header as 0, and sVal is the last value
                // read, not always the one that failed.
                ErrorMessage = "Error row " + i.ToString() + " column '" + sVal + "' - " + ex.Message;
            }
        }

        public SecureMedImportTool(string strResp) : base(strResp)
        {
            // The funding source starts as Unknown, the same value LoadFile passes to
            // InitalizeFundingSource.
            this.SelFundingSource = SupportedFundingSource.Unknown;
        }

        /// <summary>
        /// Splits on " APT ", commas or semicolons and keeps only the first two pieces. "12 Main St
        /// APT 4" gives "12 Main St" and "APT 4"; "12 Main St, Unit 4" gives "12 Main St" and "APT
        /// Unit 4", since the comma split leaves the leading space. Text with no separator stays
        /// whole with an empty second line.
        /// </summary>
        private void ParseAddress(string address, out string outAddress, out string outAddress1)
        {
            outAddress = address;
            outAddress1 = string.Empty;
            var arrAddress = address.Split(new string[] { " APT ", ",", ";" }, StringSplitOptions.RemoveEmptyEntries);
            if (arrAddress.Length > 1)
            {
                outAddress = arrAddress[0];
                outAddress1 = "APT " + arrAddress[1];
            }
        }

        public override void UpdateCustomerFundingSourceId()
        {
            // Trips are visited in import order, so a customer with several trips ends with the
            // payor id of its last trip. Both lookups throw if the client code or payor key is
            // absent.
            foreach (SVModel.LogisticareImportTrip importTrip in this._importTrips)
            {
                this._dictCustomer[importTrip.ClientCode].FundingSourceId = new int?(this.DictFundingSource[importTrip.Field1]);
            }
        }

        /// <summary>  
        /// This function will read each trip and load the trip into the trips we will save for trip import  
        /// </summary>  
        private void InitialProcess()
        {
            // Counts only trips kept by LoadFile, starting at 2 for the first; it matches the file
            // row only when no earlier row was dropped.
            int lineNum = 1;
            try
            {
                // Collects each distinct space type once, to check them all against the system
                // list after the loop.
                Dictionary<string, string> dictSpaceTypes = new Dictionary<string, string>();
                foreach (SVModel.LogisticareImportTrip impTrip in this._importTrips)
                {
                    lineNum++;

                    if (!dictSpaceTypes.ContainsKey(impTrip.SpaceType))
                        dictSpaceTypes.Add(impTrip.SpaceType, impTrip.SpaceType);

                    // A blank gender defaults to "M", which also sets IsMale on a new customer.
                    impTrip.Gender = string.IsNullOrWhiteSpace(impTrip.Gender) ? "M" : impTrip.Gender;
                    // ServiceDate is the pickup date; the 1900 sentinel gives a 1900 service date.
                    impTrip.ServiceDate = impTrip.PickupReqTime.Date;
                    // The same keys are rebuilt in CreateTrips to find these entries, so the
                    // address fields must not change between the two calls.
                    string pickup_address_key = CreateAddressSummary(impTrip.PickupAddress, impTrip.PickupAddress1, impTrip.PickupCity, impTrip.PickupState, impTrip.PickupZip);
                    string dropoff_address_key = CreateAddressSummary(impTrip.DropoffAddress, impTrip.DropoffAddress1, impTrip.DropoffCity, impTrip.DropoffState, impTrip.DropoffZip);

                    #region Load the location names and addresss
                    // The first trip seen with a location name decides its stored address; later
                    // trips with that name do not change it.
                    if (!string.IsNullOrEmpty(impTrip.PickupLocationName))
                    {
                        if (!this._dictLocationNames.ContainsKey(impTrip.PickupLocationName))
                        {
                            _dictLocationNames.Add(impTrip.PickupLocationName, new NAddressLocation()
                            {
                                Address = impTrip.PickupAddress,
                                Address1 = impTrip.PickupAddress1,
                                City = impTrip.PickupCity,
                                State = impTrip.PickupState,
                                Zip = impTrip.PickupZip,
                                LocationName = impTrip.PickupLocationName
                            });
                        }
                    }
                    if (!string.IsNullOrEmpty(impTrip.DropoffLocationName))
                    {
                        if (!this._dictLocationNames.ContainsKey(impTrip.DropoffLocationName))
                        {
                            _dictLocationNames.Add(impTrip.DropoffLocationName, new NAddressLocation()
                            {
                                Address = impTrip.DropoffAddress,
                                Address1 = impTrip.DropoffAddress1,
                                City = impTrip.DropoffCity,
                                State = impTrip.DropoffState,
                                Zip = impTrip.DropoffZip,
                                LocationName = impTrip.DropoffLocationName
                            });
                        }
                    }

                    // The first trip at an address also decides that entry's LocationName.
                    if (!this._dictAddress.ContainsKey(pickup_address_key))
                    {
                        _dictAddress.Add(pickup_address_key, new NAddressLocation()
                        {
                            Address = impTrip.PickupAddress,
                            Address1 = impTrip.PickupAddress1,
                            City = impTrip.PickupCity,
                            State = impTrip.PickupState,
                            Zip = impTrip.PickupZip,
                            LocationName = impTrip.PickupLocationName
                        });
                    }
                    if (!this._dictAddress.ContainsKey(dropoff_address_key))
                    {
                        _dictAddress.Add(dropoff_address_key, new NAddressLocation()
                        {
                            Address = impTrip.DropoffAddress,
                            Address1 = impTrip.DropoffAddress1,
                            City = impTrip.DropoffCity,
                            State = impTrip.DropoffState,
                            Zip = impTrip.DropoffZip,
                            LocationName = impTrip.DropoffLocationName
                        });
                    }
                    #endregion

                    // A customer is built from the first trip for each client code; later trips
                    // for that code only fill in a missing address.
                    if (!this._dictCustomer.ContainsKey(impTrip.ClientCode))
                    {
                        string lName, fName, mName;
                        // Only the last and first names are filled; the middle name stays empty.
                        ParseName(impTrip.CustomerName, out lName, out fName, out mName);

                        Customer customer = new Customer();
                        customer.Phone = impTrip.HomePhone;
                        customer.LastName = lName;
                        customer.FirstName = fName;
                        customer.MiddleName = mName;
                                                    
                        // Only a trimmed "M" or "F" sets a flag; any other value leaves both
                        // false.
                        customer.IsMale = impTrip.Gender.Trim().CompareTo("M") == 0;
                        customer.IsFemale = impTrip.Gender.Trim().CompareTo("F") == 0;

                        customer.DateOfBirth = impTrip.DOB;
                        customer.ClientCode = impTrip.ClientCode;
                        // The payor must be a DictFundingSource key, as LoadFile makes sure for
                        // each non-empty payor; otherwise the load stops with this row.
                        if (!DictFundingSource.ContainsKey(impTrip.Field1))
                        {
                            throw new Exception("Missing funding source for row " + lineNum);
                        }
                        customer.FundingSourceId = new int?(DictFundingSource[impTrip.Field1]);
                        customer.SpaceType = impTrip.SpaceType.Trim().ToUpper();
                        customer.Address = impTrip.PickupAddress;
                        customer.Address1 = impTrip.PickupAddress1;
                        customer.City = impTrip.PickupCity;
                        customer.State = impTrip.PickupState;
                        customer.Zip = impTrip.PickupZip;
                        this._dictCustomer.Add(impTrip.ClientCode, customer);
                    }
                    else if (string.IsNullOrEmpty(this._dictCustomer[impTrip.ClientCode].Address))
                    {
                        // Only an "A" after the first character qualifies: "123A" has it at index
                        // 3 and counts, "A123" has it at index 0 and does not.
                        if (impTrip.PickupComment3.IndexOf("A") > 0 || impTrip.AuthNo.IndexOf("A") > 0)
                        {
                            this._dictCustomer[impTrip.ClientCode].Address = impTrip.PickupAddress;
                            this._dictCustomer[impTrip.ClientCode].Address1 = impTrip.PickupAddress1;
                            this._dictCustomer[impTrip.ClientCode].City = impTrip.PickupCity;
                            this._dictCustomer[impTrip.ClientCode].State = impTrip.PickupState;
                            this._dictCustomer[impTrip.ClientCode].Zip = impTrip.PickupZip;
                        }
                    }
                }

                string strSpaceTypes = string.Empty;
                foreach (var st in dictSpaceTypes.Values)
                {
                    // Space types are compared in upper case on both sides; a type with no match
                    // is listed.
                    if (App.Current.SpaceTypes.Where(x => x.SpaceType.ToUpper().Equals(st)).Count() == 0)
                    {
                        // Builds a list such as 'WC', 'STR', with a blank type shown as '(empty)'.
                        strSpaceTypes += !string.IsNullOrWhiteSpace(strSpaceTypes) ? ", " : string.Empty;
                        strSpaceTypes += "'" + (!string.IsNullOrWhiteSpace(st) ? st : "(empty)") + "'";
                    }
                }
                if (!string.IsNullOrWhiteSpace(strSpaceTypes))
                {
                    this.ErrorMessage = "The following Space Types are not defined: " + strSpaceTypes;
                    // Returning here leaves the load incomplete, because TheFileLoadComplete is
                    // skipped.
                    return;
                }

                // Reached only when every trip was processed and every space type is defined.
                this.TheFileLoadComplete();
            }
            catch (Exception ex)
            {
                // lineNum names the trip being processed when the exception was thrown.
                this.ErrorMessage = "Row " + lineNum + " " + ex.Message;
            }
        }

        /// <summary>
        /// Splits on spaces and commas and skips empty pieces: the first piece becomes the last
        /// name and the second the first name. "DOE, JOHN A" splits into DOE, an empty piece, JOHN
        /// and A, giving last DOE and first JOHN; A is ignored. Quotes are replaced and trimmed.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            var nameArray = customerName.Split(new char[] { ' ', ',' });
            for (int i = 0; i < nameArray.Length; i++)
            {
                if (string.IsNullOrEmpty(nameArray[i])) continue;
                if (string.IsNullOrEmpty(last))
                {
                    last = nameArray[i].Replace('"', ' ').Trim();
                    continue;
                }
                if (string.IsNullOrEmpty(first))
                {
                    first = nameArray[i].Replace('"', ' ').Trim();
                    continue;
                }
            }
        }

        public override void CreateTrips()
        {
            GeometricsBLL geometricsBLL = new GeometricsBLL();
            // Builds one scheduled trip per import trip in the same order, adding each to
            // _tripList.
            for (int i = 0; i < this.ImportTrips.Count; i++)
            {
                SVModel.LogisticareImportTrip importTrip = this.ImportTrips[i];
                DateTime? pickupNLT = null;
                DateTime? pickupNST = null;

                string pickup_address_key = CreateAddressSummary(importTrip.PickupAddress, importTrip.PickupAddress1, importTrip.PickupCity, importTrip.PickupState, importTrip.PickupZip);
                string dropoff_address_key = CreateAddressSummary(importTrip.DropoffAddress, importTrip.DropoffAddress1, importTrip.DropoffCity, importTrip.DropoffState, importTrip.DropoffZip);

                // A trip is a Return when it has no drop-off time (year 1), or when "B" or "C"
                // appears after the first character of the trip id or AuthNo; otherwise it is an
                // appointment ("Appt.").
                string tripType = importTrip.DropoffNoLaterThan.Year == 1 || importTrip.PickupComment3.IndexOf("B") > 0 || importTrip.PickupComment3.IndexOf("C") > 0 || importTrip.AuthNo.IndexOf("B") > 0 || importTrip.AuthNo.IndexOf("C") > 0 ? "Return" : "Appt.";

                // The pickup no-sooner-than time exists only when the pickup has a non-midnight
                // time; it is placed on the service date.
                if (importTrip.PickupReqTime.Hour != 0 || importTrip.PickupReqTime.Minute != 0)
                    pickupNST = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.PickupReqTime.Hour, importTrip.PickupReqTime.Minute, importTrip.PickupReqTime.Second);
                if (tripType != "Return")
                {
                    // The drop-off deadline keeps only the drop-off time of day, placed on the
                    // service date.
                    pickupNLT = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.DropoffNoLaterThan.Hour, importTrip.DropoffNoLaterThan.Minute, importTrip.DropoffNoLaterThan.Second);

                    // If the dropoff time falls before the pickup time, add 12 hours.
                    if (pickupNLT < pickupNST)
                    {
                        // For example, pickup at 09:00 with drop-off at 02:00 gives a 14:00
                        // deadline; when pickupNST is null the comparison is false and no hours
                        // are added.
                        pickupNLT = pickupNLT.Value.AddHours(12);
                    }
                }

                // A deadline equal to the pickup time leaves no window, so the trip becomes a
                // Return with no drop-off deadline.
                if (pickupNLT.HasValue && pickupNST.HasValue && pickupNLT.Value == pickupNST.Value)
                {
                    pickupNLT = null;
                    tripType = "Return";
                }

                // Both keys were added by InitialProcess for every trip, so these lookups find
                // entries; the event coordinates come from them.
                var pickupAddressObj = this._dictAddress[pickup_address_key];
                var dropoffAddressObj = this._dictAddress[dropoff_address_key];


                // Customer, funding source and space type come from dictionaries filled during
                // loading, so Field1 must still match a funding source key. The pickup comment
                // joins four comment fields with spaces.
                NSchTrip nSchTrip = new NSchTrip()
                {
                    AuthNo = importTrip.AuthNo,
                    Customer = this._dictCustomer[importTrip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = this.DictFundingSource[importTrip.Field1],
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
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = Convert.ToDecimal(importTrip.CoPay),
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = this._dictCustomer[importTrip.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    DriverEmployeeId = 0,
                    Caller = string.IsNullOrEmpty(importTrip.PickupComment3) ? string.Empty : importTrip.PickupComment3,
                    AmountPaid = 0m,
                    TripGUID = Guid.Empty,
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = new int?(this._dictCustomer[importTrip.ClientCode].CustomerId),
                        Comment = importTrip.PickupComment + " " + importTrip.PickupComment1 + " " + importTrip.PickupComment2 + " " + importTrip.PickupComment3,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(importTrip.PickupAddress) ? string.Empty : importTrip.PickupAddress,
                            Address1 = string.IsNullOrEmpty(importTrip.PickupAddress1) ? string.Empty : importTrip.PickupAddress1,
                            City = string.IsNullOrEmpty(importTrip.PickupCity) ? string.Empty : importTrip.PickupCity,
                            LocationName = string.IsNullOrEmpty(importTrip.PickupLocationName) ? string.Empty : importTrip.PickupLocationName,
                            State = string.IsNullOrEmpty(importTrip.PickupState) ? string.Empty : importTrip.PickupState,
                            Zip = string.IsNullOrEmpty(importTrip.PickupZip) ? string.Empty : importTrip.PickupZip,
                            Phone = string.IsNullOrEmpty(importTrip.PickupPhone) ? string.Empty : importTrip.PickupPhone,
                            Latitude = pickupAddressObj.Latitude,
                            Longitude = pickupAddressObj.Longitude
                        },
                        EventType = SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = importTrip.CustomerName + " Pickup - " + tripType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = pickupNST,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.PickupPhone,
                        ReqTime = pickupNST,
                        ServiceId = 0
                    },
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = new int?(this._dictCustomer[importTrip.ClientCode].CustomerId),
                        Comment = importTrip.DropoffComment,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(importTrip.DropoffAddress) ? string.Empty : importTrip.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(importTrip.DropoffAddress1) ? string.Empty : importTrip.DropoffAddress1,
                            City = string.IsNullOrEmpty(importTrip.DropoffCity) ? string.Empty : importTrip.DropoffCity,
                            LocationName = string.IsNullOrEmpty(importTrip.DropoffLocationName) ? string.Empty : importTrip.DropoffLocationName,
                            State = string.IsNullOrEmpty(importTrip.DropoffState) ? string.Empty : importTrip.DropoffState,
                            Zip = string.IsNullOrEmpty(importTrip.DropoffZip) ? string.Empty : importTrip.DropoffZip,
                            Phone = string.IsNullOrEmpty(importTrip.DropoffPhone) ? string.Empty : importTrip.DropoffPhone,
                            Latitude = dropoffAddressObj.Latitude,
                            Longitude = dropoffAddressObj.Longitude
                        },
                        EventType = SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = importTrip.CustomerName + " Dropoff - " + tripType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = pickupNLT,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    Distance = 0,
                    DistanceSort = 0,
                    CreByObject = new CreBy(),
                    Field1 = importTrip.Field1,
                    Field2 = importTrip.Field2,
                    Field3 = importTrip.Field3,
                    Field4 = importTrip.Field4,
                    Field5 = importTrip.Field5,
                }; ;

                if (tripType.ToUpper().CompareTo("APPT.") == 0)
                {
                    // For appointments, both the requested pickup time and no-sooner-than are
                    // replaced by the time GetTripApptPickupTime works out from the finished trip.
                    nSchTrip.PickupEvent.ReqTime = nSchTrip.PickupEvent.NoSoonerThan = this.GetTripApptPickupTime(nSchTrip);
                }
                else
                {
                    //If Return and pickup reqtime is 11:59 PM, it's a willcall
                    if (nSchTrip.PickupEvent.ReqTime.HasValue && nSchTrip.PickupEvent.ReqTime.Value.Hour == 23 && nSchTrip.PickupEvent.ReqTime.Value.Minute == 59)
                        nSchTrip.WillCallStatus = 1;
                }

                // Charges are computed only after the event times and will-call status are final.
                nSchTrip.TripCharges = this.GetTripCharges1(nSchTrip, string.Empty, false);
                // A positive NumPCA replaces the space count list with one entry of that count,
                // using the customer's space type.
                if (importTrip.NumPCA > 0)
                {
                    nSchTrip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    nSchTrip.SpaceCountList.Add(new NSpaceTypeCount() { Count = importTrip.NumPCA, SpaceType = new NSpaceType() { SpaceType = this._dictCustomer[importTrip.ClientCode].SpaceType } });
                }
                // Appointment pickups use the home phone, which is empty unless the pickup
                // location name started with HOME or RESIDENCE.
                if (tripType.ToUpper().CompareTo("APPT.") == 0)
                    nSchTrip.PickupEvent.Phone = importTrip.HomePhone;
                this._tripList.Add(nSchTrip);
            }
        }
        #endregion
    }
}
