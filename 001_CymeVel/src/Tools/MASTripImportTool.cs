/*
 * Reads a tab-separated export of trip legs, or takes a ready list of LogisticareImportTrip from a
 * caller, and turns each leg into a scheduling trip. LoadFile parses the rows and
 * SetImportTripFromAPI takes the list. Both fill _importTrips and then call InitialProcess, which
 * suffixes auth numbers, normalizes gender and client codes, and builds the shared _dictAddress,
 * _dictLocationNames and _dictCustomer lookups. CreateTrips must run after that, because it reads
 * those dictionaries by the same address-summary and client-code keys to build each NSchTrip into
 * _tripList. Failures are reported through ErrorMessage rather than thrown, except inside
 * CreateTrips.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using SchAlgoLib.Model;
using SVModel;
namespace CymeVel.Tools
{
    /// <summary>
    /// Import tool for the "MAS" layout: column lookup by header name, leg filtering and the
    /// trip-building rules live here, and everything else comes from TripImportTool.
    /// </summary>
    public class MASTripImportTool : TripImportTool
    {
        /// <summary>
        /// The raw import text goes to the base class, which LoadFile later reads as _importString.
        /// The funding source starts as Unknown until LoadFile or SetImportTripFromAPI initializes
        /// it.
        /// </summary>
        public MASTripImportTool(string strResp) : base(strResp)
        {
            SelFundingSource = SupportedFundingSource.Unknown;
        }
        #region Abstract Methods
        /// <summary>
        /// Fixed display name for this import layout.
        /// </summary>
        public override string GetName()
        {
            return "MAS";
        }
        /// <summary>
        /// Parses _importString as a header row followed by data rows, keeps only rows whose Record
        /// Type is LEG, and maps known columns onto a LogisticareImportTrip. It stops early on a
        /// funding-source or distance problem. Otherwise it hands the collected trips to
        /// InitialProcess.
        /// </summary>
        public override void LoadFile()
        {
            // These three sit outside the try so the catch can report which row and which column
            // value caused a parse failure.
            int lineNumber = 0;
            string rowVal = string.Empty;
            string rowTitle = string.Empty;
            try
            {
                // If funding-source initialization reports false, nothing is parsed and
                // _importTrips is left untouched.
                if (!InitalizeFundingSource(SupportedFundingSource.Unknown, true))
                    return;

                // Only '\n' is a row separator, so with CRLF input every row keeps a trailing '\r'
                // in its last column.
                string[] arrLines = _importString.Split('\n');
                Dictionary<string, int> columnSeq = new Dictionary<string, int>();
                // The first line must be the header. Its position decides each column index used
                // for all later rows.
                string[] colHeader = arrLines[0].Split('\t');
                for (int i = 0; i < colHeader.Length; i++)
                {
                    // Header names are upper-cased so lookups ignore case. A header name that
                    // appears twice makes Add throw, and the catch reports it at row 0.
                    columnSeq.Add(colHeader[i].ToUpper(), i);
                }
                // Fields are visited in this order, and the order matters. First Name, Middle
                // Initial and Last Name build "First,Middle,Last" in that sequence, and Telephone
                // comes before Contact Phone, so Telephone wins HomePhone. Names missing from the
                // header are skipped. A name listed twice is simply visited twice; for Contact
                // Phone the second visit changes nothing, because HomePhone is only set while
                // empty.
                List<string> arrLineFields = new List<string>() {
                    "Export ID",
                    "Record_Number",
                    "Invoice Number",
                    "Record Type",
                    "First Name",
                    "Middle Initial",
                    "Last Name",
                    "CIN",
                    "Gender",
                    "Telephone",
                    "Birthdate",
                    "Medical Provider",
                    "Provider ID",
                    "Ordering Provider ID",
                    "Transport Company",
                    "Transport Type",
                    "Procedure Code",
                    "Procedure Code",
                    "Modifier",
                    "Service Starts",
                    "Service Ends",
                    "Standing Order",
                    "Trips Approved",
                    "Days Approved",
                    "Wheelchair",
                    "Contact Name",
                    "Contact Phone",
                    "Total/Calculated Mileage",
                    "Pick-up Date",
                    "Pick-up Time",
                    "Pick-up Address",
                    "Pick-up Ste/Apt",
                    "Pick-up City",
                    "Pick-up State",
                    "Pick-up Zip",
                    "Drop-off Date",
                    "Drop-off Time",
                    "Drop-off Address",
                    "Drop-off Ste/Apt",
                    "Drop-off City",
                    "Drop-off State",
                    "Drop-off Zip",
                    "Leg Mileage",
                    "Instructions",
                    "Secondary Service",
                    "Changed",
                    "Contact Phone"
                };
                // Makes sure the routed-distance warning below is shown at most once per load, not
                // once per row.
                bool isWarnDistance = false;
                // Row 0 is the header, so data rows start at 1. lineNumber is also the row
                // reported in messages.
                lineNumber = 1;
                for (; lineNumber < arrLines.Length; lineNumber++)
                {
                    // Each row is split like the header, so a value's index matches columnSeq.
                    string[] arrLine = arrLines[lineNumber].Split('\t');

                    // Rows with 12 or fewer fields, such as a blank trailing line, are skipped. If
                    // the header has no Record Type column, the indexer throws and the catch
                    // reports it. Only rows typed LEG, ignoring case and surrounding spaces,
                    // become trips.
                    if (arrLine.Length > 12 && 
                        arrLine[columnSeq["RECORD TYPE"]].ToUpper().Trim() == "LEG")
                    {
                        // A new trip per row. Space type defaults to AMB, which InitialProcess
                        // later copies to a new customer as AMB, since it does not start with W.
                        LogisticareImportTrip importTrip = new LogisticareImportTrip();
                        importTrip.SpaceType = "AMB";
                        foreach (string fieldName in arrLineFields)
                        {
                            if (columnSeq.ContainsKey(fieldName.ToUpper()))
                            {
                                // A row shorter than a column's header index throws
                                // IndexOutOfRangeException here, which the catch reports with the
                                // current row and field.
                                rowVal = arrLine[columnSeq[fieldName.ToUpper()]];
                                rowTitle = fieldName;
                                switch (fieldName)
                                {
                                    // These columns are read but deliberately not stored.
                                    case "Export ID":
                                    case "Record_Number":
                                    case "Secondary Service":
                                    case "Changed":
                                        break;
                                    case "Invoice Number":
                                        importTrip.AuthNo = rowVal;
                                        break;
                                    case "First Name":
                                        importTrip.CustomerName = rowVal;
                                        break;
                                    case "Middle Initial":
                                        // With First "Ann", an empty middle and Last "Lee",
                                        // CustomerName becomes "Ann,,Lee". ParseName splits that
                                        // into three parts with an empty middle name.
                                        importTrip.CustomerName = importTrip.CustomerName + "," + rowVal;
                                        break;
                                    case "Last Name":
                                        importTrip.CustomerName = importTrip.CustomerName + "," + rowVal;
                                        break;
                                    case "CIN":
                                        importTrip.ClientCode = rowVal;
                                        break;
                                    case "Gender":
                                        importTrip.Gender = rowVal;
                                        break;
                                    case "Telephone":
                                        // An empty phone never overwrites anything. A non-empty
                                        // one is only used if no earlier column already set
                                        // HomePhone.
                                        if (!string.IsNullOrEmpty(rowVal))
                                        {
                                            if (string.IsNullOrEmpty(importTrip.HomePhone))
                                                importTrip.HomePhone = rowVal;
                                        }
                                        break;
                                    case "Contact Phone":// To avoid duplicated because "Contact Phone" always exists also.
                                        if (!string.IsNullOrEmpty(rowVal))
                                        {
                                            if (string.IsNullOrEmpty(importTrip.HomePhone))
                                                importTrip.HomePhone = rowVal;
                                        }
                                        break;
                                    case "Birthdate":
                                        // DateTime.Parse throws on an empty or malformed
                                        // birthdate, and the whole load stops with that row and
                                        // column in ErrorMessage.
                                        importTrip.DOB = DateTime.Parse(rowVal);
                                        break;
                                    case "Pick-up Date":
                                        // Service date comes from the pick-up date. The time
                                        // columns supply only hour and minute, which CreateTrips
                                        // later joins to this date.
                                        importTrip.ServiceDate = DateTime.Parse(rowVal);
                                        break;
                                    case "Pick-up Time":
                                        // A blank time or one containing CALL leaves PickupReqTime
                                        // at its default, so its hour and minute stay 0.
                                        // CreateTrips treats 00:00 as "no pickup time".
                                        if (string.IsNullOrEmpty(rowVal) || rowVal.ToUpper().Contains("CALL"))
                                            break;
                                        // The value must be at least four characters in HHMM form.
                                        // "0930" becomes "09:30", which parses to 9:30 on the
                                        // current date; only the hour and minute are used later.
                                        importTrip.PickupReqTime = DateTime.Parse(rowVal.Substring(0, 2) + ":" + rowVal.Substring(2, 2));
                                        break;
                                    case "Pick-up Address":
                                        importTrip.PickupAddress = rowVal;
                                        break;
                                    case "Pick-up Ste/Apt":
                                        importTrip.PickupAddress1 = rowVal;
                                        break;
                                    case "Pick-up City":
                                        importTrip.PickupCity = rowVal;
                                        break;
                                    case "Pick-up State":
                                        importTrip.PickupState = rowVal;
                                        break;
                                    case "Pick-up Zip":
                                        importTrip.PickupZip = rowVal;
                                        break;
                                    case "Drop-off Time":
                                        // Left unset, DropoffNoLaterThan stays DateTime.MinValue,
                                        // which makes InitialProcess give the auth number the "-B"
                                        // suffix instead of "-A".
                                        if (string.IsNullOrEmpty(rowVal) || rowVal.ToUpper().Contains("CALL"))
                                            break;
                                        // Same HHMM slicing as the pick-up time, for example
                                        // "1415" becomes 14:15.
                                        importTrip.DropoffNoLaterThan = DateTime.Parse(rowVal.Substring(0, 2) + ":" + rowVal.Substring(2, 2));
                                        break;
                                    case "Drop-off Address":
                                        importTrip.DropoffAddress = rowVal;
                                        break;
                                    case "Drop-off Ste/Apt":
                                        importTrip.DropoffAddress1 = rowVal;
                                        break;
                                    case "Drop-off City":
                                        importTrip.DropoffCity = rowVal;
                                        break;
                                    case "Drop-off State":
                                        importTrip.DropoffState = rowVal;
                                        break;
                                    case "Drop-off Zip":
                                        importTrip.DropoffZip = rowVal;
                                        break;
                                    case "Leg Mileage":
                                        // An empty mileage cell makes double.Parse throw, so the
                                        // column must hold a number whenever it exists.
                                        importTrip.ImportMiles = double.Parse(rowVal);
                                        break;
                                    case "Instructions":
                                        importTrip.PickupComment = rowVal;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        // When the funding source uses imported distance, any kept row with zero
                        // miles ends the load. Trips already added stay in _importTrips, but
                        // InitialProcess is not run.
                        if (IsImportedDistance(FundingSourceId) && importTrip.ImportMiles == 0)
                        {
                            ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  Please add distances to the file or change the funding source settings to 'Use Routed Distance'.\r\nLine Number:" + lineNumber.ToString();
                            return;
                        }
                        // The opposite case, routed distance with miles present, only warns.
                        // Cancel ends the load without InitialProcess, and OK continues for all
                        // remaining rows without asking again.
                        if (!IsImportedDistance(FundingSourceId) && importTrip.ImportMiles > 0 && !isWarnDistance)
                        {
                            isWarnDistance = true;
                            if (MessageBox.Show("WARNING: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "WARNING: The funding source you have selected is set to 'Use Routed Distance'. However, the file you are uploading also include distances. If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead, please adjust the Funding Source settings.\r\nLine Number:" + lineNumber.ToString(), "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                                return;
                        }
                        // Legs without an auth number, pick-up address or drop-off address are
                        // silently left out.
                        if (!string.IsNullOrEmpty(importTrip.AuthNo)
                            && !string.IsNullOrEmpty(importTrip.PickupAddress)
                            && !string.IsNullOrEmpty(importTrip.DropoffAddress))
                        {
                            _importTrips.Add(importTrip); // Load all lines of imported file to private var _importTrips
                        }
                    }
                }
                // Runs once, after every row has been read, so the lookups are built from the full
                // set of trips.
                InitialProcess(); // Process raw data file to get _dictAddress, _dictCustomer, and others additional information.
            }
            catch (Exception ex)
            {
                // Any parse or lookup failure ends the load here. ErrorMessage names the last row,
                // field and raw value that were read.
                ErrorMessage = "Error row " + lineNumber.ToString() + " column '" + rowTitle + "' has the value of:'" + rowVal + "' - " + ex.Message;
            }
        }
        /// <summary>
        /// Replaces _importTrips with the caller's list object, so InitialProcess changes the
        /// caller's trip objects in place. Returns false only when funding-source initialization
        /// fails, and in that case the list has already been assigned.
        /// </summary>
        public bool SetImportTripFromAPI(List<LogisticareImportTrip> list)
        {
            _importTrips = list;
            if (!InitalizeFundingSource(SupportedFundingSource.MAS, true))
                return false;
            // Returns true even if InitialProcess failed and set ErrorMessage, so callers need to
            // check ErrorMessage as well.
            InitialProcess();// Process raw data file to get _dictAddress, _dictCustomer, and others additional information.
            return true;
        }
        /// <summary>
        /// Normalizes every trip and builds the shared lookups that CreateTrips depends on. On the
        /// first exception it stops, stores the message in ErrorMessage, and skips
        /// TheFileLoadComplete.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (var trip in _importTrips)
                {
                    // A drop-off deadline marks an appointment leg ("-A"), and no deadline marks a
                    // return leg ("-B"). For example, "12345" with drop-off 1415 becomes
                    // "12345-A". Auth numbers containing ';' are left alone.
                    if (trip.DropoffNoLaterThan != DateTime.MinValue)
                    {
                        if (!trip.AuthNo.Contains(";"))
                            trip.AuthNo += "-A";
                    }
                    else
                    {
                        if (!trip.AuthNo.Contains(";"))
                            trip.AuthNo += "-B";
                    }
                    // Gender is reduced to one upper-case letter, so "female" becomes "F" and a
                    // blank value becomes "M".
                    trip.Gender = string.IsNullOrWhiteSpace(trip.Gender) ? "M" : trip.Gender.Trim().Substring(0, 1).ToUpper();

                    string lastName = string.Empty;
                    string firstName = string.Empty;
                    string middleName = string.Empty;
                    // The name parts are needed here only to build a client code when CIN is
                    // empty.
                    ParseName(trip.CustomerName, out lastName, out firstName, out middleName);
                    if (string.IsNullOrEmpty(trip.ClientCode))
                    {
                        trip.ClientCode = CreateClientCode(trip, lastName, firstName);
                    }
                    // These summaries are the keys CreateTrips uses later to look up _dictAddress.
                    // Both places build them with the same call so the keys match.
                    string pAddress = CreateAddressSummary(trip.PickupAddress, trip.PickupAddress1, trip.PickupCity, trip.PickupState, trip.PickupZip);
                    string dAddress = CreateAddressSummary(trip.DropoffAddress, trip.DropoffAddress1, trip.DropoffCity, trip.DropoffState, trip.DropoffZip);

                    // The first trip to use a location name decides its stored address, and later
                    // trips with the same name do not change it.
                    if (!string.IsNullOrEmpty(trip.PickupLocationName) && !_dictLocationNames.ContainsKey(trip.PickupLocationName))
                    {
                        _dictLocationNames.Add(trip.PickupLocationName, new NAddressLocation()
                        {
                            Address = trip.PickupAddress,
                            Address1 = trip.PickupAddress1,
                            City = trip.PickupCity,
                            State = trip.PickupState,
                            Zip = trip.PickupZip,
                            LocationName = trip.PickupLocationName
                        });
                    }
                    if (!string.IsNullOrEmpty(trip.DropoffLocationName) && !_dictLocationNames.ContainsKey(trip.DropoffLocationName))
                    {
                        _dictLocationNames.Add(trip.DropoffLocationName, new NAddressLocation()
                        {
                            Address = trip.DropoffAddress,
                            Address1 = trip.DropoffAddress1,
                            City = trip.DropoffCity,
                            State = trip.DropoffState,
                            Zip = trip.DropoffZip,
                            LocationName = trip.DropoffLocationName
                        });
                    }
                    #region Process geocode for Addresses
                    // One entry per distinct address summary. The first trip's fields, including
                    // its location name, are kept for that address.
                    if (!_dictAddress.ContainsKey(pAddress))
                    {
                        _dictAddress.Add(pAddress,
                            new NAddressLocation()
                            {
                                Address = trip.PickupAddress,
                                Address1 = trip.PickupAddress1,
                                City = trip.PickupCity,
                                State = trip.PickupState,
                                Zip = trip.PickupZip,
                                LocationName = trip.PickupLocationName
                            });
                    }
                    if (!_dictAddress.ContainsKey(dAddress))
                    {
                        _dictAddress.Add(dAddress,
                            new NAddressLocation()
                            {
                                Address = trip.DropoffAddress,
                                Address1 = trip.DropoffAddress1,
                                City = trip.DropoffCity,
                                State = trip.DropoffState,
                                Zip = trip.DropoffZip,
                                LocationName = trip.DropoffLocationName
                            });
                    }
                    #endregion
                    #region Process additional addresses as private comments for Cutomer
                    // Customers are keyed by ClientCode. The first trip for a code creates the
                    // customer from that trip's name, phone, gender, birthdate and pick-up
                    // address.
                    if (!_dictCustomer.ContainsKey(trip.ClientCode))
                    {
                        #region Can't find the customer, so add New Customer

                        // Parsed again here, which gives the same parts as the parse above because
                        // CustomerName has not changed.
                        ParseName(trip.CustomerName, out lastName, out firstName, out middleName);
                        // Gender is already a single letter at this point, so any letter other
                        // than M or F leaves both flags false. PrivateComment starts as
                        // "PICKUP;DROPOFF" in upper case.
                        Customer cust = new Customer()
                        {
                            Phone = trip.HomePhone,
                            LastName = lastName,
                            FirstName = firstName,
                            MiddleName = middleName,
                            IsMale = trip.Gender.Trim().CompareTo("M") == 0 ? true : false,
                            IsFemale = trip.Gender.Trim().CompareTo("F") == 0 ? true : false,
                            DateOfBirth = trip.DOB,
                            ClientCode = trip.ClientCode,
                            FundingSourceId = FundingSourceId,
                            SpaceType = trip.SpaceType.StartsWith("W") ? "WCH" : "AMB",
                            Address = trip.PickupAddress,
                            Address1 = trip.PickupAddress1,
                            City = trip.PickupCity,
                            State = trip.PickupState,
                            Zip = trip.PickupZip,
                            PrivateComment = trip.PickupAddress.ToUpper() + ";" + trip.DropoffAddress.ToUpper()
                        };
                        _dictCustomer.Add(trip.ClientCode, cust);
                        #endregion
                    }
                    else
                    {
                        // Later trips for the same customer add each new address to
                        // PrivateComment. The check is a substring test, so an address contained
                        // inside one already stored is not added again.
                        if (!_dictCustomer[trip.ClientCode].PrivateComment.Contains(trip.PickupAddress.ToUpper()))
                            _dictCustomer[trip.ClientCode].PrivateComment += (";" + trip.PickupAddress.ToUpper());
                        if (!_dictCustomer[trip.ClientCode].PrivateComment.Contains(trip.DropoffAddress.ToUpper()))
                            _dictCustomer[trip.ClientCode].PrivateComment += (";" + trip.DropoffAddress.ToUpper());
                        // An empty stored address is filled only from a pick-up whose location
                        // name starts with RESIDENCE or HOME. A null PickupLocationName throws
                        // here, which ends processing through the catch.
                        if (string.IsNullOrEmpty(_dictCustomer[trip.ClientCode].Address))
                        {
                            if (trip.PickupLocationName.ToUpper().StartsWith("RESIDENCE") || trip.PickupLocationName.ToUpper().StartsWith("HOME"))
                            {
                                _dictCustomer[trip.ClientCode].Address = trip.PickupAddress;
                                _dictCustomer[trip.ClientCode].Address1 = trip.PickupAddress1;
                                _dictCustomer[trip.ClientCode].City = trip.PickupCity;
                                _dictCustomer[trip.ClientCode].State = trip.PickupState;
                                _dictCustomer[trip.ClientCode].Zip = trip.PickupZip;
                            }
                        }
                    }
                    #endregion
                }
                // Called only when every trip has been processed without an exception.
                TheFileLoadComplete();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
        /// <summary>
        /// Splits on spaces and commas without removing empty parts, then assigns by part count.
        /// One part becomes the last name. Two parts become first and last. Three parts become
        /// first, middle and last. Four parts become a two-word first name and a two-word last
        /// name. Any other count leaves all three empty.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            // "Ann,B,Van Dyke" splits into four parts, giving first "Ann B" and last "Van Dyke".
            // "John  Smith" with two spaces splits into three parts, leaving the middle name
            // empty.
            string[] arrName = customerName.Split(new char[] { ' ', ',' });
            if (arrName.Length == 2)
            {
                first = arrName[0];
                last = arrName[1];
            }
            else if (arrName.Length == 3)
            {
                first = arrName[0];
                middle = arrName[1];
                last = arrName[2];
            }
            else if (arrName.Length == 1)
            {
                last = arrName[0];
            }
            else if (arrName.Length == 4)
            {
                first = arrName[0] + " " + arrName[1];
                last = arrName[2] + " " + arrName[3];
            }
        }
        /// <summary>
        /// Builds one NSchTrip per import trip and appends it to _tripList. It reads _dictAddress
        /// and _dictCustomer directly, so a missing key throws KeyNotFoundException to the caller.
        /// </summary>
        public override void CreateTrips()
        {
            // Single throws unless exactly one setting of this type exists in the application
            // settings.
            SVServiceReference2.Setting1 reqPickupTimeOffsetMinutes = ((App)Application.Current).Settings.Where(x => x.Type == "ReqPickupTimeOffsetMinutes").Single();
            if (reqPickupTimeOffsetMinutes.Value != "N/A")
            {
                Convert.ToDouble(reqPickupTimeOffsetMinutes.Value);
            }
            // Add alphabets to client code in case having multiple trips for the same customer 
            // Or 'Appt.', the authorization number must be unique.
            var listNames = ImportTrips.Select(x => x.ClientCode).Distinct();
            // Up to seven trips per customer get a letter suffix, in list order. This adds to the
            // "-A"/"-B" suffix from InitialProcess: "100-A" and "100-B" for one customer become
            // "100-A-A" and "100-B-B". An eighth or later trip keeps its auth number unchanged.
            string[] alphabets = new string[] { "A", "B", "C", "D", "E", "F", "G" };
            foreach (var cust in listNames)
            {
                List<LogisticareImportTrip> custTrips = ImportTrips.Where(x => x.ClientCode == cust).ToList();
                // ctr doubles as the index into alphabets, and the ctr < 7 bound keeps it inside
                // that seven-element array.
                for (int ctr = 0; ctr < custTrips.Count() && ctr < 7; ctr++)
                {
                    if (!custTrips[ctr].AuthNo.Contains(";"))
                        custTrips[ctr].AuthNo += "-" + alphabets[ctr];
                }
            }
            GeometricsBLL geoBll = new GeometricsBLL();
            foreach (var importTrip in ImportTrips)
            {
                DateTime? reqPickupTime = null;
                DateTime? noLaterThanDropoff = null;
                string pAddress = CreateAddressSummary(importTrip.PickupAddress, importTrip.PickupAddress1, importTrip.PickupCity, importTrip.PickupState, importTrip.PickupZip);
                string dAddress = CreateAddressSummary(importTrip.DropoffAddress, importTrip.DropoffAddress1, importTrip.DropoffCity, importTrip.DropoffState, importTrip.DropoffZip);
                // A time of exactly 00:00 counts as absent, so only non-midnight times are moved
                // onto the service date. For example, service date 3/4 with pick-up 09:30 gives
                // 3/4 09:30.
                if (importTrip.PickupReqTime.Hour != 0 || importTrip.PickupReqTime.Minute != 0)
                    reqPickupTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.PickupReqTime.Hour, importTrip.PickupReqTime.Minute, importTrip.PickupReqTime.Second);
                if (importTrip.DropoffNoLaterThan.Hour != 0 || importTrip.DropoffNoLaterThan.Minute != 0)
                    noLaterThanDropoff = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.DropoffNoLaterThan.Hour, importTrip.DropoffNoLaterThan.Minute, importTrip.DropoffNoLaterThan.Second);
                bool isWillCall = false;
                //if reqPickupTime and noLaterThanDropoff are empty, set Will call status in and req pickup time for end day
                if (!reqPickupTime.HasValue && !noLaterThanDropoff.HasValue)
                {
                    reqPickupTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, 23, 59, 0);
                    isWillCall = true;
                }
                // These lookups rely on InitialProcess having stored both summaries. Latitude and
                // longitude are copied from these entries into the events below.
                var pickupAdd = _dictAddress[pAddress];
                var dropoffAdd = _dictAddress[dAddress];
                // A drop-off deadline makes the trip "Appt." and its absence makes it "Return".
                // This label appears in both event names and decides the pick-up phone below.
                string reqTimeType = !noLaterThanDropoff.HasValue ? "Return" : "Appt.";
                // The pick-up event carries the requested time as both ReqTime and NoSoonerThan,
                // and the drop-off event carries only NoLaterThan. ImportDistance uses
                // Convert.ToInt32, which rounds halves to even, so 2.5 miles becomes 2 and 3.5
                // becomes 4.
                NSchTrip trp = new NSchTrip()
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
                    WillCallStatus = isWillCall ? (byte)1 : (byte)0,
                    TripPurpose = string.Empty,
                    TripCharges = new ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new ObservableCollection<TripCharge>(),
                    TripCharge = Convert.ToDecimal(importTrip.CoPay),
                    TripBillingAdjustments = new ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[importTrip.ClientCode].SpaceType,
                    SpaceCountList = new ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    #region PickupEvent
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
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
                            Latitude = pickupAdd.Latitude,
                            Longitude = pickupAdd.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Start,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = importTrip.CustomerName + " Pickup - " + reqTimeType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = reqPickupTime,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.PickupPhone,
                        ReqTime = reqPickupTime,
                        ServiceId = 0
                    },
                    #endregion
                    EstimatedDistance = 0,
                    #region DropoffEvent
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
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
                            Latitude = dropoffAdd.Latitude,
                            Longitude = dropoffAdd.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Destination,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = importTrip.CustomerName + " Dropoff - " + reqTimeType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = noLaterThanDropoff,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    #endregion
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = 0,
                    TripGUID = Guid.Empty,
                };
                // A 23:59 pickup marks a will-call trip; otherwise the pickup time is derived from the appointment
                if (trp.PickupEvent.ReqTime.HasValue && trp.PickupEvent.ReqTime.Value.Hour == 23 && trp.PickupEvent.ReqTime.Value.Minute == 59)
                    trp.WillCallStatus = 1;
                else
                    trp.PickupEvent.ReqTime = trp.PickupEvent.NoSoonerThan = GetTripApptPickupTime(trp);
                // Charges are computed after the pick-up time has been finalized just above.
                trp.TripCharges = GetTripCharges(trp, string.Empty);
                // A positive NumPCA replaces the empty space list with one AMB entry whose count
                // is NumPCA.
                if (importTrip.NumPCA > 0)
                {
                    trp.SpaceCountList = new ObservableCollection<NSpaceTypeCount>();
                    trp.SpaceCountList.Add(new NSpaceTypeCount() { SpaceType = new NSpaceType() { SpaceType = "AMB" }, Count = importTrip.NumPCA });
                }
                // Appointment trips use the customer's home phone for the pick-up in place of the
                // file's pick-up phone.
                if (reqTimeType.ToUpper().CompareTo("APPT.") == 0)
                {
                    trp.PickupEvent.Phone = importTrip.HomePhone;
                }
                // Trips are appended in ImportTrips order. Nothing here clears _tripList, so
                // calling this again adds a second set.
                _tripList.Add(trp);
            }
        }
        #endregion
    }
}
