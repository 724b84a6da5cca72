/*
 * Parses delimited trip text from _importString into LogisticareImportTrip records and turns them
 * into scheduled NSchTrip objects. LoadFile treats the first line as a header, finds each known
 * column by its upper-cased name, fills one record per data row and, if every row parses, calls
 * InitialProcess. InitialProcess fills the shared _dictAddress, _dictLocationNames and
 * _dictCustomer dictionaries, keyed by address summary, location name and client code. CreateTrips
 * looks each trip up in those dictionaries, so it needs InitialProcess to have added every key, or
 * the lookups throw. Load failures set ErrorMessage instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SVModel;
using CymeVel.SVServiceReference2;

namespace CymeVel.Tools
{
    // This class implements functionality to import a delimited trip file and create trip objects.
    public class OregonImportTool : TripImportTool
    {
        #region ..Constructor..

        /// <summary>
        /// strResp goes unchanged to the base constructor. The selected funding source is fixed
        /// here and checked again at the start of LoadFile.
        /// </summary>
        public OregonImportTool(string strResp) : base(strResp)
        { SelFundingSource = SupportedFundingSource.TriMet; }

        #endregion

        /// <summary>
        /// Returns a fixed display name for this import format.
        /// </summary>
        public override string GetName()
        {
            return "Oregon";
        }

        public override void LoadFile()
        {
            // If the funding source cannot be initialised, nothing is parsed and no state changes.
            if (!InitalizeFundingSource(SupportedFundingSource.TriMet, false)) return;
            // Carriage returns become spaces, so a CRLF file splits cleanly on '\n'. The extra
            // trailing space is removed later, because header names and field values are both
            // trimmed.
            _importString = _importString.Replace('\r', ' ');
            //20130528 do not attempt to replace ' with _ ... we don't actually use that fielad and it messes up clientcode!
            _importString = _importString.Replace('~', '-');

            // A trailing newline in the text gives a final empty entry, which goes through the
            // same row checks as any other line.
            var arrLine = _importString.Split('\n');

            // Maps each trimmed, upper-cased header name to its column index, so columns can
            // appear in any order.
            var dictPosition = new Dictionary<string, int>();

            // Row 0 is always treated as the header. Data rows start at index 1.
            var headerLine = ParseLine(arrLine[0]);

            for (var i = 0; i < headerLine.Count; i++)
            {
                // If a header name is repeated, the first column with that name wins and later
                // ones are ignored.
                if (!dictPosition.ContainsKey(headerLine[i].Trim().ToUpper()))
                    dictPosition.Add(headerLine[i].Trim().ToUpper(), i);
            }

            // Both variables are declared outside the try so the catch can report the row index
            // and the last field value read when the failure happened.
            var lineCount = 0;
            var fieldValue = string.Empty;
            //If the column header is present in the file, it needs to be read.
            var fields = new[]{ "Trip", "Last", "First", "Mid.", "Ambulatory", "Mobility", "Service Date", "App Time", "PU Time", "PU Code", "PU Add1",
            "PU Add2", "PU Phone", "PU City", "PU State", "PU Zip", "PU Directions", "PU Wait", "DO Code", "DO Add1", "DO Add2", "DO Phone", "DO City",
            "DO State", "DO Zip", "DO Directions", "DO Wait", "Mode", "Attendant", "Extras", "Shared", "Shared Rider", "Trip Made", "Status"};

            try
            {
                // lineCount is the index into arrLine. The "row" in the error message therefore
                // counts the header as row 0.
                for (lineCount = 1; lineCount < arrLine.Length; lineCount++)
                {
                    var lineSplit = ParseLine(arrLine[lineCount]);

                    // Rows with 12 or fewer fields are skipped without error, for example blank
                    // lines.
                    if (lineSplit.Count <= 12) continue;
                    // Footer lines whose first field begins with "End of" are skipped even when
                    // they have enough fields.
                    if (lineSplit[0].StartsWith("End of")) continue;

                    // The file has no gender or birth-date columns, so every record starts with
                    // fixed defaults for both.
                    SVModel.LogisticareImportTrip trip = new SVModel.LogisticareImportTrip();
                    trip.Gender = "M";
                    trip.DOB = new DateTime(1900, 1, 1);
                    //new layout as of 09-2013 from MellaNex
                    foreach (string field in fields)
                    {
                        // The lookup throws KeyNotFoundException when the header lacks any listed
                        // column, including ones with no case below such as "Ambulatory", "PU
                        // Wait" and "Trip Made". That aborts the whole load. A row too short to
                        // reach a column just skips that field.
                        if (dictPosition[field.ToUpper()] >= lineSplit.Count) continue;
                        fieldValue = lineSplit[dictPosition[field.ToUpper()]].Trim();
                        // The cases depend on the array order. Last comes before First and Mid.,
                        // Service Date before both time fields, Mobility before PU Directions, and
                        // Mode before Extras.
                        switch (field)
                        {
                            case "Trip":
                                trip.AuthNo = fieldValue;
                                break;
                            case "Last":
                                // The name is built as comma-joined parts. For example, Last
                                // "SMITH", First "JOHN" and Mid. "A" give "SMITH,JOHN,A". An empty
                                // Mid. leaves "SMITH,JOHN".
                                trip.CustomerName = fieldValue;
                                break;
                            case "First":
                                trip.CustomerName = trip.CustomerName + "," + fieldValue;
                                break;
                            case "Mid.":
                                if (string.IsNullOrEmpty(fieldValue)) break;
                                trip.CustomerName = trip.CustomerName + "," + fieldValue;
                                break;
                            case "Mobility":
                                trip.PickupComment = fieldValue;
                                break;
                            case "Service Date":
                                // DateTime.Parse throws FormatException on empty or unparseable
                                // text. The catch turns that into an error for this row and stops
                                // the load.
                                trip.ServiceDate = DateTime.Parse(fieldValue);
                                break;
                            case "App Time":
                                // An empty App Time leaves DropoffNoLaterThan at its default.
                                // CreateTrips treats a zero hour and minute as "no appointment
                                // time".
                                if (string.IsNullOrEmpty(fieldValue)) break;
                                var dateAppTime = DateTime.Parse(fieldValue);
                                // Only the time of day is taken from App Time and placed on the
                                // service date. For example, "10:30 AM" gives the service day at
                                // 10:30:00.
                                trip.DropoffNoLaterThan = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month,
                                    trip.ServiceDate.Day, dateAppTime.Hour, dateAppTime.Minute, dateAppTime.Second);
                                break;
                            case "PU Time":
                                // A value beginning with "CAL" stores the 23:59 marker on the
                                // service date. CreateTrips recognises that marker and sets
                                // WillCallStatus to 1. Any other value, including empty, goes to
                                // DateTime.Parse.
                                if (fieldValue.StartsWith("CAL"))
                                {
                                    trip.PickupReqTime = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month,
                                        trip.ServiceDate.Day, 23, 59, 0);
                                }
                                else
                                {
                                    var datePUTime = DateTime.Parse(fieldValue);
                                    trip.PickupReqTime = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month,
                                        trip.ServiceDate.Day, datePUTime.Hour, datePUTime.Minute, datePUTime.Second);
                                }
                                break;
                            case "PU Code":
                                // InitialProcess compares this code with "HOME" to decide which
                                // phone becomes the customer's home phone.
                                trip.PickupComment2 = fieldValue;
                                break;
                            case "PU Add1":
                                // An empty value, or one starting with a digit, is not used as a
                                // location name. Only text that starts with a non-digit, such as a
                                // facility name, is kept.
                                if (string.IsNullOrEmpty(fieldValue)) break;
                                if (char.IsDigit(fieldValue[0])) break;
                                trip.PickupLocationName = fieldValue;
                                break;
                            case "PU Add2":
                                // The markers "#", "APT" and "UNIT" are matched as case-sensitive
                                // substrings anywhere in the value. For example, "X APT 3" gives
                                // PickupAddress "X" and PickupAddress1 "#3".
                                var splPickupAdd2 = fieldValue.Split(
                                    new[] { "#", "APT", "UNIT" },
                                    StringSplitOptions.None);
                                // Exactly one marker must produce two parts. With no marker, or
                                // with several markers giving three or more parts, the whole value
                                // goes into PickupAddress and PickupAddress1 is not set.
                                if (splPickupAdd2.Length == 2)
                                {
                                    trip.PickupAddress = splPickupAdd2[0].Trim();
                                    trip.PickupAddress1 = "#" + splPickupAdd2[1].Trim();
                                }
                                else
                                    trip.PickupAddress = fieldValue;

                                break;
                            case "PU Phone":
                                trip.PickupPhone = fieldValue;
                                break;
                            case "PU City":
                                trip.PickupCity = fieldValue;
                                break;
                            case "PU State":
                                trip.PickupState = fieldValue;
                                break;
                            case "PU Zip":
                                trip.PickupZip = fieldValue;
                                break;
                            case "PU Directions":
                                // Directions are appended to the Mobility text already stored in
                                // PickupComment, with a single space between them when that text
                                // is non-empty.
                                trip.PickupComment += string.IsNullOrEmpty(trip.PickupComment)
                                    ? fieldValue
                                    : " " + fieldValue;
                                break;
                            case "DO Code":
                                // Field1 holds the drop-off code. InitialProcess checks it for
                                // "HOME" when the pickup code is not "HOME".
                                trip.Field1 = fieldValue;
                                break;
                            case "DO Add1":
                                // Same rule as for PU Add1: a value starting with a digit is not
                                // used as a location name.
                                if (string.IsNullOrEmpty(fieldValue)) break;
                                if (char.IsDigit(fieldValue[0])) break;
                                trip.DropoffLocationName = fieldValue;
                                break;
                            case "DO Add2":
                                // Same split rule as PU Add2, applied to the drop-off address.
                                var splDropoffAdd2 = fieldValue.Split(
                                    new[] {"#", "APT", "UNIT"},
                                    StringSplitOptions.None);
                                if (splDropoffAdd2.Length == 2)
                                {
                                    trip.DropoffAddress = splDropoffAdd2[0].Trim();
                                    trip.DropoffAddress1 = "#" + splDropoffAdd2[1].Trim();
                                }
                                else 
                                    trip.DropoffAddress = fieldValue;

                                break;
                            case "DO Phone":
                                trip.DropoffPhone = fieldValue;
                                break;
                            case "DO City":
                                trip.DropoffCity = fieldValue;
                                break;
                            case "DO State":
                                trip.DropoffState = fieldValue;
                                break;
                            case "DO Zip":
                                trip.DropoffZip = fieldValue;
                                break;
                            case "DO Directions":
                                trip.DropoffComment = fieldValue;
                                break;
                            case "DO Wait":
                                int waitTimeMinutes;
                                // Only a positive whole number sets the flag. Empty, zero,
                                // negative or non-numeric values leave PickupComment1 as it was.
                                if (!int.TryParse(fieldValue, out waitTimeMinutes)) break;
                                if (waitTimeMinutes <= 0) break;
                                // CreateTrips copies this flag into the trip's Other text and adds
                                // it to the pickup event comment.
                                trip.PickupComment1 = "WAIT RETURN";
                                break;
                            case "Mode":
                                // The prefix test ignores case, and any other value, including
                                // empty, gives "AMB". Extras, which is read later, can still
                                // override this result.
                                if (fieldValue.ToUpper().ToUpper().StartsWith("WHEELCHAIR"))
                                    trip.SpaceType = "WCH";
                                else
                                    trip.SpaceType = "AMB";
                                break;

                            case "Attendant":
                                int assistCount;
                                // A non-numeric Attendant value leaves NumPCA unchanged.
                                // CreateTrips builds a custom space count only when NumPCA is
                                // greater than zero.
                                if (!int.TryParse(fieldValue, out assistCount)) break;
                                trip.NumPCA = assistCount; 
                                break;
                            case "Extras":
                                // Only a whole value equal to "BARIATRIC", in any case, changes
                                // the space type. Because Extras comes after Mode in the array,
                                // "BWCH" replaces "WCH" or "AMB".
                                if (!fieldValue.ToUpper().Equals("BARIATRIC")) break;
                                trip.SpaceType = "BWCH";
                                break;
                            case "Shared":
                                // CreateTrips puts this value at the start of the trip's Other
                                // text and passes it to GetTripCharges.
                                trip.ChildEscort = fieldValue;
                                break;
                            case "Shared Rider":
                                // CreateTrips assigns this value to the trip's Caller.
                                trip.PickupComment3 = string.IsNullOrEmpty(fieldValue) ? string.Empty : fieldValue; // rider info
                                break;
                            case "Status":
                                // CreateTrips marks the trip canceled when this value is anything
                                // other than "GOOD", in any case.
                                trip.PickupComment4 = fieldValue;
                                break;
                        }
                    }

                    // Rows without a Trip value are parsed but not kept.
                    if (!string.IsNullOrEmpty(trip.AuthNo))
                        _importTrips.Add(trip);

                    // An empty Status throws after the record was added. This stops parsing at
                    // that row, and InitialProcess does not run for any trip.
                    if (string.IsNullOrEmpty(trip.PickupComment4)) throw new Exception("Trip status not available or error parsing line.");

                }
            }
            catch (Exception exp)
            {
                // The message uses the row index and the last field value read, not the column
                // header.
                ErrorMessage = "Error row " + lineCount + " column " + fieldValue + " - " + exp.Message;
                return;
            }

            // Reached only when every row parsed, so the dictionaries are built from the complete
            // trip list.
            InitialProcess();

        }

        /// <summary>
        /// Makes one pass over _importTrips and, for each trip, sets the client code and registers
        /// addresses, location names and the customer. TheFileLoadComplete is called only when all
        /// trips succeed. The first exception stops the pass and sets ErrorMessage.
        /// </summary>
        private void InitialProcess()
        {
            // Counts kept trips, not file rows. Skipped rows make this number differ from the row
            // number in LoadFile's errors.
            var lineNum = 0;

            try
            {
                foreach (var importTrip in _importTrips)
                {
                    lineNum++;
                    // Gender is reset to "M" here. The customer is created from this value, so
                    // IsMale always ends up true and IsFemale false.
                    importTrip.Gender = "M";
                    string last, first, middle;

                    // last and first feed CreateClientCode. middle is not used for the code.
                    ParseName(importTrip.CustomerName, out last, out first, out middle);
                    // The pickup phone takes precedence. The drop-off phone becomes HomePhone only
                    // when the pickup code is not "HOME". When neither code matches, HomePhone is
                    // not set here.
                    if (importTrip.PickupComment2.Equals("HOME"))
                        importTrip.HomePhone = importTrip.PickupPhone;
                    else if (importTrip.Field1.Equals("HOME"))
                        importTrip.HomePhone = importTrip.DropoffPhone;

                    // ClientCode is the key of _dictCustomer, so all trips with the same code
                    // share one Customer object.
                    importTrip.ClientCode = CreateClientCode(importTrip, last, first);
                    
                    // CreateTrips rebuilds these keys from the same five fields and relies on
                    // finding them in _dictAddress.
                    var pickupLocation = CreateAddressSummary(importTrip.PickupAddress,
                        importTrip.PickupAddress1, importTrip.PickupCity,
                        importTrip.PickupState, importTrip.PickupZip);

                    var dropoffLocation = CreateAddressSummary(importTrip.DropoffAddress,
                        importTrip.DropoffAddress1, importTrip.DropoffCity,
                        importTrip.DropoffState, importTrip.DropoffZip);

                    /****************************************************************/
                    //if a location name is used add it to a location dictionary
                    //so we can parse it in a later gui interface.
                    if (!string.IsNullOrEmpty(importTrip.PickupLocationName) &&
                        !_dictLocationNames.ContainsKey(importTrip.PickupLocationName))
                    {
                        // When a location name appears more than once, the first trip's address is
                        // kept for it and later ones are ignored.
                        _dictLocationNames.Add(importTrip.PickupLocationName, new SchAlgoLib.Model.NAddressLocation()
                        {
                            Address = importTrip.PickupAddress,
                            Address1 = importTrip.PickupAddress1,
                            City = importTrip.PickupCity,
                            State = importTrip.PickupState,
                            Zip = importTrip.PickupZip,
                            LocationName = importTrip.PickupLocationName
                        });
                    }

                    if (!string.IsNullOrEmpty(importTrip.DropoffLocationName) &&
                        !_dictLocationNames.ContainsKey(importTrip.DropoffLocationName))
                    {
                        _dictLocationNames.Add(importTrip.DropoffLocationName, new SchAlgoLib.Model.NAddressLocation()
                        {
                            Address = importTrip.DropoffAddress,
                            Address1 = importTrip.DropoffAddress1,
                            City = importTrip.DropoffCity,
                            State = importTrip.DropoffState,
                            Zip = importTrip.DropoffZip,
                            LocationName = importTrip.DropoffLocationName
                        });
                    }
                    /********************Address Dictionary************************/
                    if (!_dictAddress.ContainsKey(pickupLocation))
                    {
                        // Addresses are deduplicated by summary key. The first trip to use an
                        // address also sets its LocationName.
                        _dictAddress.Add(pickupLocation, new SchAlgoLib.Model.NAddressLocation()
                        {
                            Address = importTrip.PickupAddress,
                            Address1 = importTrip.PickupAddress1,
                            City = importTrip.PickupCity,
                            State = importTrip.PickupState,
                            Zip = importTrip.PickupZip,
                            LocationName = importTrip.PickupLocationName
                        });
                    }

                    // The drop-off address is registered under its own key, even when it matches
                    // the pickup key of another trip.
                    if (!_dictAddress.ContainsKey(dropoffLocation))
                    {
                        _dictAddress.Add(dropoffLocation, new SchAlgoLib.Model.NAddressLocation()
                        {
                            Address = importTrip.DropoffAddress,
                            Address1 = importTrip.DropoffAddress1,
                            City = importTrip.DropoffCity,
                            State = importTrip.DropoffState,
                            Zip = importTrip.DropoffZip,
                            LocationName = importTrip.DropoffLocationName
                        });
                    }
                    /************************Customer***************************/
                    if (!_dictCustomer.ContainsKey(importTrip.ClientCode))
                    {
                        // Name parsing is repeated here for the customer record. It gives the same
                        // parts as the earlier call because the input is the same.
                        string custLastName, custFirstName, custMiddleName;

                        ParseName(importTrip.CustomerName,
                            out custLastName, out custFirstName, out custMiddleName);

                        var customer = new SVModel.Customer();

                        // HomePhone comes from the HOME-code check above and may be empty.
                        customer.Phone = importTrip.HomePhone;
                        customer.LastName = custLastName;
                        customer.FirstName = custFirstName;
                        customer.MiddleName = custMiddleName;
                        customer.IsMale = importTrip.Gender.Trim().CompareTo("M") == 0 ? true : false;
                        customer.IsFemale = importTrip.Gender.Trim().CompareTo("F") == 0 ? true : false;
                        customer.DateOfBirth = importTrip.DOB;
                        customer.ClientCode = importTrip.ClientCode;
                        // Every customer gets the funding source chosen for this import.
                        customer.FundingSourceId = FundingSourceId;
                        customer.SpaceType = importTrip.SpaceType;

                        //Setting home address from the pickup location

                        customer.Address = importTrip.PickupAddress;
                        // The first trip seen for a customer supplies the home address from its
                        // pickup fields.
                        customer.Address1 = importTrip.PickupAddress1;
                        customer.City = importTrip.PickupCity;
                        customer.State = importTrip.PickupState;
                        customer.Zip = importTrip.PickupZip;

                        // PrivateComment starts as "PICKUP;DROPOFF" in upper case. Later trips
                        // append addresses it does not already contain.
                        customer.PrivateComment = importTrip.PickupAddress.ToUpper() + ";" +
                                                  importTrip.DropoffAddress.ToUpper();
                        _dictCustomer.Add(importTrip.ClientCode, customer);
                    }
                    else
                    {
                        // The check is a substring test. For example, with "A;B", a new pickup "C"
                        // and drop-off "B" give "A;B;C". An address contained inside an existing
                        // one is not appended.
                        if (!_dictCustomer[importTrip.ClientCode]
                            .PrivateComment.Contains(importTrip.PickupAddress.ToUpper()))
                        {
                            _dictCustomer[importTrip.ClientCode].PrivateComment =
                                _dictCustomer[importTrip.ClientCode].PrivateComment + ";" +
                                importTrip.PickupAddress.ToUpper();
                        }

                        if (!_dictCustomer[importTrip.ClientCode].PrivateComment.Contains(importTrip.DropoffAddress.ToUpper()))
                        {
                            _dictCustomer[importTrip.ClientCode].PrivateComment =
                                _dictCustomer[importTrip.ClientCode].PrivateComment + ";" +
                                importTrip.DropoffAddress.ToUpper();
                        }

                        // This only changes anything when the first trip's pickup address was
                        // empty, since that trip always sets Address.
                        if (string.IsNullOrEmpty(_dictCustomer[importTrip.ClientCode].Address))
                        {
                            // A later pickup can fill the home address only if its location name
                            // starts with "RESIDENCE" or "HOME", in any case.
                            if (!string.IsNullOrEmpty(importTrip.PickupLocationName) &&
                                (importTrip.PickupLocationName.ToUpper().StartsWith("RESIDENCE") || importTrip.PickupLocationName.ToUpper().StartsWith("HOME")))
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
                // Runs only after all trips have been registered without an exception.
                TheFileLoadComplete();
            }
            catch (Exception exp)
            {
                // lineNum is the 1-based position in _importTrips of the trip that failed.
                ErrorMessage = "Line Num:" + lineNum + " " + exp.Message;
            }
        }

        /// <summary>
        /// Splits on both spaces and commas and assigns parts by position. Only 1, 2 or 3 parts are
        /// handled. Four or more parts leave all three outputs empty.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            // For example, "SMITH,JOHN,A" gives last "SMITH", first "JOHN" and middle "A". "SMITH,
            // JOHN" splits into three parts, with an empty one in the middle, so first is empty
            // and middle is "JOHN".
            var lastfirstmiddle = customerName.Split(new[] { ' ', ',' });
            // last first or "last, first"
            if (lastfirstmiddle.Length == 2)
            {
                first = lastfirstmiddle[1];
                last = lastfirstmiddle[0];
            }
            // last first middle  or "last, first, middle"
            else if (lastfirstmiddle.Length == 3)
            {
                first = lastfirstmiddle[1];
                middle = lastfirstmiddle[2];
                last = lastfirstmiddle[0];
            }
            else if (lastfirstmiddle.Length == 1)
            {
                // An empty name splits into one empty part, so all outputs stay empty.
                last = lastfirstmiddle[0];
            }
        }

        #region ..Create Trips DateTrips TripList..

        /// <summary>
        /// Method- CreateTrips:
        /// This method creates the TripList from the imported trips.
        /// </summary>
        public override void CreateTrips()
        {
            // Single throws if the setting is missing or appears more than once. In either case no
            // trips are built.
            var assumedMinutes = ((App)Application.Current).Settings.Single(x => x.Type == "ReqPickupTimeOffsetMinutes");
            var pickupAssumptionMinutes = assumedMinutes.Value == "N/A" ? 0 : Convert.ToDouble(assumedMinutes.Value);

            var googleMaps = new SchAlgoLib.Model.GeometricsBLL();

            foreach (var logiTrip in ImportTrips)
            {
                DateTime? pickupDateTime = null;
                DateTime? dropoffDateTime = null;

                // These keys must match the ones InitialProcess built from the same fields, so the
                // lookups below can find their entries.
                var locationKeyPickup = CreateAddressSummary(logiTrip.PickupAddress,
                    logiTrip.PickupAddress1,
                    logiTrip.PickupCity,
                    logiTrip.PickupState,
                    logiTrip.PickupZip);

                var locationKeyDropoff = CreateAddressSummary(logiTrip.DropoffAddress,
                    logiTrip.DropoffAddress1,
                    logiTrip.DropoffCity,
                    logiTrip.DropoffState,
                    logiTrip.DropoffZip);

                // A zero hour and minute means no pickup time, so a request at exactly midnight is
                // treated as absent. The 23:59 will-call marker passes through.
                if (logiTrip.PickupReqTime.Hour != 0 || logiTrip.PickupReqTime.Minute != 0)
                    pickupDateTime = new DateTime(logiTrip.ServiceDate.Year,
                                                             logiTrip.ServiceDate.Month, logiTrip.ServiceDate.Day,
                                                             logiTrip.PickupReqTime.Hour,
                                                             logiTrip.PickupReqTime.Minute,
                                                             logiTrip.PickupReqTime.Second);

                // Same rule for the appointment: an empty App Time left the default midnight
                // value, which becomes null here.
                if (logiTrip.DropoffNoLaterThan.Hour != 0 || logiTrip.DropoffNoLaterThan.Minute != 0)
                    dropoffDateTime = new DateTime(logiTrip.ServiceDate.Year,
                                                  logiTrip.ServiceDate.Month, logiTrip.ServiceDate.Day,
                                                  logiTrip.DropoffNoLaterThan.Hour,
                                                  logiTrip.DropoffNoLaterThan.Minute,
                                                  logiTrip.DropoffNoLaterThan.Second);

                // The events' Latitude and Longitude are copied from these shared entries, so
                // trips with the same address summary get the same coordinates. A missing key
                // throws KeyNotFoundException.
                var locationPickup = _dictAddress[locationKeyPickup];
                var locationDropoff = _dictAddress[locationKeyDropoff];

                // A trip with no drop-off deadline is labelled "Return", otherwise "Appt.". The
                // label goes into both event names and controls the phone choice at the end.
                var apptReturn = (!dropoffDateTime.HasValue) ? "Return" : "Appt.";

                // Other is built from the Shared text followed by the wait flag, joined by a
                // space. For example, "Y" and "WAIT RETURN" give "Y WAIT RETURN".
                var pickupNotesTempStorage = string.Empty;

                if (!string.IsNullOrEmpty(logiTrip.ChildEscort))
                    pickupNotesTempStorage = logiTrip.ChildEscort;

                if (!string.IsNullOrEmpty(logiTrip.PickupComment1))
                    pickupNotesTempStorage = pickupNotesTempStorage +
                                                    (string.IsNullOrEmpty(pickupNotesTempStorage)
                                                          ? string.Empty
                                                          : " ") + logiTrip.PickupComment1;
                //NSchTrip Construction
                var importedTrip = new SVModel.NSchTrip
                {
                    AuthNo = logiTrip.AuthNo,
                    Customer = _dictCustomer[logiTrip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(logiTrip.ImportMiles),
                    ImportDistanceDouble = logiTrip.ImportMiles,
                    IsCanceled = string.IsNullOrEmpty(logiTrip.PickupComment4) ? false : !logiTrip.PickupComment4.ToUpper().Equals("GOOD") ? true : false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = logiTrip.ServiceDate,
                    RunName = string.Empty,
                    Other = pickupNotesTempStorage,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>(),
                    TripCharge = Convert.ToDecimal(logiTrip.CoPay),
                    TripBillingAdjustments =
                        new System.Collections.ObjectModel.ObservableCollection
                                <SVModel.TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[logiTrip.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new SVModel.NSchEvent
                    {
                        CustomerId = _dictCustomer[logiTrip.ClientCode].CustomerId,
                        Comment =
                            (logiTrip.PickupComment + " " + logiTrip.PickupComment1 + " " + logiTrip.PickupComment2).Trim(),
                        EventLocation = new SchAlgoLib.Model.NAddressLocation
                        {
                            Address = string.IsNullOrEmpty(logiTrip.PickupAddress) ? string.Empty : logiTrip.PickupAddress,
                            Address1 = string.IsNullOrEmpty(logiTrip.PickupAddress1) ? string.Empty : logiTrip.PickupAddress1,
                            City = string.IsNullOrEmpty(logiTrip.PickupCity) ? string.Empty : logiTrip.PickupCity,
                            LocationName = string.IsNullOrEmpty(logiTrip.PickupLocationName) ? string.Empty : logiTrip.PickupLocationName,
                            State = string.IsNullOrEmpty(logiTrip.PickupState) ? string.Empty : logiTrip.PickupState,
                            Zip = string.IsNullOrEmpty(logiTrip.PickupZip) ? string.Empty : logiTrip.PickupZip,
                            Phone = string.IsNullOrEmpty(logiTrip.PickupPhone) ? string.Empty : logiTrip.PickupPhone,
                            Latitude = locationPickup.Latitude,
                            Longitude = locationPickup.Longitude
                        },
                        EventType = SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = logiTrip.CustomerName + " Pickup - " + apptReturn,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = pickupDateTime,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = logiTrip.PickupPhone,
                        ReqTime = pickupDateTime,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    DropoffEvent = new SVModel.NSchEvent
                    {
                        CustomerId = _dictCustomer[logiTrip.ClientCode].CustomerId,
                        Comment = logiTrip.DropoffComment,
                        EventLocation = new SchAlgoLib.Model.NAddressLocation
                        {
                            Address = string.IsNullOrEmpty(logiTrip.DropoffAddress) ? string.Empty : logiTrip.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(logiTrip.DropoffAddress1) ? string.Empty : logiTrip.DropoffAddress1,
                            City = string.IsNullOrEmpty(logiTrip.DropoffCity) ? string.Empty : logiTrip.DropoffCity,
                            LocationName = string.IsNullOrEmpty(logiTrip.DropoffLocationName) ? string.Empty : logiTrip.DropoffLocationName,
                            State = string.IsNullOrEmpty(logiTrip.DropoffState) ? string.Empty : logiTrip.DropoffState,
                            Zip = string.IsNullOrEmpty(logiTrip.DropoffZip) ? string.Empty : logiTrip.DropoffZip,
                            Phone = string.IsNullOrEmpty(logiTrip.DropoffPhone) ? string.Empty : logiTrip.DropoffPhone,
                            Latitude = locationDropoff.Latitude,
                            Longitude = locationDropoff.Longitude
                        },
                        EventType = SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = logiTrip.CustomerName + " Dropoff - " + apptReturn,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = dropoffDateTime,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = logiTrip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    Caller = logiTrip.PickupComment3, // caller info
                    AmountPaid = 0,
                    TripGUID = Guid.Empty
                };

                // The 23:59 time from a "CAL" pickup keeps its time and becomes a will-call trip.
                if (importedTrip.PickupEvent.ReqTime.HasValue &&
                    importedTrip.PickupEvent.ReqTime.Value.Hour == 23 && importedTrip.PickupEvent.ReqTime.Value.Minute == 59)
                {
                    importedTrip.WillCallStatus = 1;
                }
                else
                {
                    // The chained assignment sets ReqTime and NoSoonerThan to the same value from
                    // GetTripApptPickupTime. This replaces pickupDateTime, which may be null here.
                    importedTrip.PickupEvent.NoSoonerThan =
                        importedTrip.PickupEvent.ReqTime = GetTripApptPickupTime(importedTrip);
                }

                // Replaces the empty charge collection set in the initializer.
                importedTrip.TripCharges = GetTripCharges(importedTrip, logiTrip.ChildEscort);
                

                // if this is a personal care attendant, we want to modify the space counts
                if (logiTrip.NumPCA > 0)
                {
                    // A positive NumPCA replaces the empty list with one entry of that many "AMB"
                    // spaces. For example, NumPCA 2 gives Count 2 with SpaceType "AMB". Otherwise
                    // the list stays empty.
                    importedTrip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCount>();
                    importedTrip.SpaceCountList.Add(new SchAlgoLib.Model.NSpaceTypeCount { Count = logiTrip.NumPCA, SpaceType = new SchAlgoLib.Model.NSpaceType { SpaceType = "AMB" } });
                }

                // Appointment trips use the customer's HomePhone on the pickup event instead of
                // the file's pickup phone, even when HomePhone was not set.
                if(apptReturn.ToUpper().CompareTo("APPT.") == 0)
                    importedTrip.PickupEvent.Phone = logiTrip.HomePhone;

                // Exactly one NSchTrip is added for each entry in ImportTrips.
                _tripList.Add(importedTrip);
            }
        }

	    #endregion
    }
}
