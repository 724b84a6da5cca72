/*
 * Reads a trip export from the import string held by the base class and turns each usable row into
 * a LogisticareImportTrip, then into scheduled trips with pickup and dropoff events. LoadFile
 * splits the text into records, maps header names to field positions, and checks distances against
 * the funding source setting. It then calls InitialProcess, which derives client codes, fills the
 * shared customer, address and location-name caches, and verifies that every space type exists.
 * CreateTrips must run only after that, because it looks up each trip's addresses and customer in
 * those caches by key. LoadFile and InitialProcess report failures through ErrorMessage instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SchAlgoLib.Model;
using System.Media;
using System.Windows;
using System.Windows.Threading;
using SVModel;

namespace CymeVel.Tools
{
    /// <summary>
    /// Import tool that reads row fields by header name, so the known columns may appear in any
    /// order in the file.
    /// </summary>
    class SecureTransImportTool : TripImportTool
    {
        
        public SecureTransImportTool(string strResp)
            : base(strResp)
        {
            // The funding source starts as Unknown, and LoadFile asks InitalizeFundingSource to
            // settle it before any row is read.
            SelFundingSource = SupportedFundingSource.Unknown;
         }

        public override string GetName()
        {
            return "SecureTrans";
        }

        public override void LoadFile()
        {
            int row = 0;
            string column = string.Empty;

            try
            {
                // When the funding source cannot be initialised, the load stops before anything is
                // parsed, and InitialProcess is not called.
                if (!InitalizeFundingSource(SupportedFundingSource.Unknown, true))

                        return;

                // Line breaks become tabs so that one Split yields every record, which means a tab
                // inside a line also starts a new record. Element 0 is the header line.
                string[] recordInfo = _importString.Replace("\r\n", "\t").Split('\t');
                Dictionary<string, int> dictColumn = new Dictionary<string, int>();

                // ID is mapped to position 0 before the header is read, so the id is taken from
                // the first field.
                dictColumn.Add("ID",0);

                // Header names are upper-cased so that lookups with the upper-cased names from the
                // columns list match whatever case the file uses.
                List<string> headerList = ParseLine(recordInfo[0]);
                for (int i = 0; i < headerList.Count; i++)
                {
                    dictColumn.Add(headerList[i].ToUpper(), i);
                }

                // Keeps the routed-distance warning to at most one prompt per load, shown on the
                // first row that carries miles.
                bool askedDistanceWarning = false;

                // Only these names are looked up. A listed name with no case in the switch below
                // (for example spokeMiles or LocFirstAction) is read but ignored, and a header
                // cell not listed here is never read.
                string[] columns = { "id", "notesSummary", "county", "serviceTypeRequested", "returnType", "passengerNotes", "pickup", "apptTime", "spokeMiles", "LocFirstAction", "LocFirstTimeOrd", "PassName", "MilesBetween"
                    , "LocFirstName", "PhoneConcatenate", "LocFirstAddress", "LocSecondName", "LocSecondAddress","AmbulatoryStatus", "ApptType"

                };

                // Row indexes match the pieces produced by the split, and row is the number that
                // error messages report. It starts at 1 to skip the header.
                for (row = 1; row < recordInfo.Length; row++)
                {
                    List<string> recordData = ParseLine(recordInfo[row]);

                    // Records with 12 or fewer fields are skipped without a message, which drops
                    // blank and short lines.
                    if (recordData.Count > 12)
                    {
                        LogisticareImportTrip trip = new LogisticareImportTrip();

                        // 1900-01-01 marks a date that was not supplied. CreateTrips treats a
                        // DropoffNoLaterThan in 1900 as a return trip with no appointment time.
                        trip.DropoffNoLaterThan = new DateTime(1900, 1, 1);
                        trip.DOB = new DateTime(1900, 1, 1);

                        foreach (string columnName in columns)
                        {
                            if (dictColumn.ContainsKey(columnName.ToUpper()))
                            {
                                int typ = dictColumn[columnName.ToUpper()];

                                // This break leaves the whole column loop, not just this name.
                                // Once a record is too short for one listed column, every name
                                // after it in the list is skipped for this row, even if its own
                                // position exists.
                                if (recordData.Count <= typ)
                                    break;

                                // Kept in the outer variable so the catch block can quote the last
                                // value being handled when something throws.
                                column = recordData[typ];

                                 switch (columnName.ToUpper())
                                {
                                    case "AMBULATORYSTATUS":
                                        break;
                                    case "APPTTYPE":
                                        break;
                                    case "ID":
                                        trip.AuthNo = column;
                                        break;
                                    case "NOTESSUMMARY":
                                        trip.PickupComment = column;
                                        break;
                                    case "COUNTY":
                                        trip.PickupComment1 = column;
                                        break;
                                    case "SERVICETYPEREQUESTED":
                                        // A value starting with AMB in any case becomes AMB, any
                                        // other non-empty value becomes WCH, and an empty value
                                        // leaves SpaceType unchanged. Example: "Ambulatory" gives
                                        // AMB, "Stretcher" gives WCH.
                                        if (!string.IsNullOrEmpty(column) && column.ToUpper().StartsWith("AMB"))
                                            trip.SpaceType = "AMB";
                                        else if (!string.IsNullOrEmpty(column))
                                            trip.SpaceType = "WCH";


                                            break;
                                    case "PASSENGERNOTES":
                                        trip.PickupComment2 = column;
                                        break;
                                    case "PICKUP":
                                        DateTime dt;
                                        // One pickup value supplies both the service date and the
                                        // requested pickup time. If it does not parse, neither is
                                        // set here.
                                        if (DateTime.TryParse(column, out dt))
                                        {
                                            trip.ServiceDate = dt.Date;
                                            trip.PickupReqTime = dt;
                                        }
                                        break;
                                    case "APPTTIME":
                                        DateTime apptTime;
                                        // When this value does not parse, the 1900 marker stays,
                                        // so the trip is later treated as a return with no dropoff
                                        // deadline.
                                        if (DateTime.TryParse(column, out apptTime))
                                        {
                                         trip.DropoffNoLaterThan = apptTime;
                                        }
                                        break;
                                    case "PASSNAME":
                                        trip.CustomerName = column;
                                        break;
                                    case "MILESBETWEEN":
                                        double miles = 0d;
                                        // Unparsable miles leave ImportMiles untouched, so the
                                        // distance checks below see whatever value it already had.
                                        if (double.TryParse(column, out miles))
                                        {
                                            trip.ImportMiles = miles;
                                        }

                                        break;

                                    case "LOCFIRSTNAME":
                                        trip.PickupLocationName = column;
                                        break;
                                    case "PHONECONCATENATE":
                                            trip.HomePhone = column; 

                                        break;
                                    case "LOCFIRSTADDRESS":
                                        string pickupAddress, pickupAddress1, pickupCity, pickupState, pickupZip;
                                        // The address column is one comma-separated string, which
                                        // ParseAddress splits into street, second line, city,
                                        // state and ZIP.
                                        ParseAddress(column, out pickupAddress, out pickupAddress1, out pickupCity, out pickupState, out pickupZip);
                                        trip.PickupAddress = pickupAddress;
                                        trip.PickupAddress1 = pickupAddress1;
                                        trip.PickupCity = pickupCity;
                                        trip.PickupState = pickupState;
                                        trip.PickupZip = pickupZip;
                                        break;
                                    case "LOCSECONDNAME":
                                        trip.DropoffLocationName = column;
                                        break;
                                    case "LOCSECONDADDRESS":
                                    string dropoffAddress, dropoffAddress1, dropoffCity, dropoffState, dropoffZip;
                                    ParseAddress(column, out dropoffAddress, out dropoffAddress1, out dropoffCity, out dropoffState, out dropoffZip);
                                    trip.DropoffAddress = dropoffAddress;
                                    trip.DropoffAddress1 = dropoffAddress1;
                                    trip.DropoffCity = dropoffCity;
                                    trip.DropoffState = dropoffState;
                                    trip.DropoffZip = dropoffZip;
                                    break;


                                }
                            }
                        }

                        // Rows lacking either an id or a passenger name are dropped without a
                        // message.
                        if (!string.IsNullOrEmpty(trip.AuthNo) && !string.IsNullOrEmpty(trip.CustomerName))

                        {
                            // A funding source that uses imported distance needs miles on every
                            // kept row. The first row without them stops the whole load and puts
                            // its row number in ErrorMessage. InitialProcess is never reached, so
                            // trips already queued stay unprocessed.
                            if (this.IsImportedDistance(this.FundingSourceId) && trip.ImportMiles == 0d)
                            {
                                ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  Please add distances to the file or change the funding source settings to 'Use Routed Distance'.\r\nLine Number:" + row.ToString();
                                return;
                            }

                            // With routed distance the file's miles would be ignored, so the user
                            // is asked once. Cancel stops the load before InitialProcess, and OK
                            // lets every remaining row through without asking again.
                            if (!this.IsImportedDistance(this.FundingSourceId) && trip.ImportMiles > 0d && !askedDistanceWarning)
                            {
                                askedDistanceWarning = true;
                                if ((MessageBox.Show("WARNING: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "WARNING: The funding source you have selected is set to 'Use Routed Distance'. However, the file you are uploading also include distances. If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead, please adjust the Funding Source settings.\r\nLine Number:" + row.ToString(), "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel))
                                    return;
                            }




                            // Only rows that passed both distance checks are queued for
                            // InitialProcess and CreateTrips.
                            this._importTrips.Add(trip);



                        }
                    }
                }

                // Runs only when the row loop finished without an early return, turning the queued
                // rows into cached customers and addresses.
                InitialProcess();
            }
            catch (Exception ex)
            {
                // row and column still hold the position and value being read when the failure
                // happened, giving messages such as "Error row 7 column 'abc' - ...".
                ErrorMessage = "Error row " + row.ToString() + " column '" + column +  "' - " + ex.Message ;
            }
        }

        /// <summary>
        /// Splits an address written as comma-separated parts. Only state and ZIP are trimmed, so
        /// other parts keep the space that follows each comma. Every output stays empty unless the
        /// string has at least three non-empty parts.
        /// </summary>
        private void ParseAddress(string inaddress, out string address, out string address1, out string city, out string state, out string zip)
        {
            address =  address1 =  city =  state = zip = string.Empty;

            // Empty pieces from doubled or trailing commas are dropped, so they do not count
            // toward the part total used below.
            string[] addr = inaddress.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            if (addr.Length > 2)
            {

                // The last part must hold state and ZIP separated by spaces, and with a single
                // word both stay empty. Example: " IL 62701" gives IL and 62701, and any words
                // after the ZIP are ignored.
                string[] stzip = addr[addr.Length-1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (stzip.Length > 1)
                {
                    state = stzip[0].Trim();
                    zip = stzip[1].Trim();
                }
                // The first part is the street whatever the part count.
                address = addr[0];

            }

            // The part count decides the middle fields. Three parts fill no city, so the middle of
            // "12 Main St, Springfield, IL 62701" is not stored. Four parts take the city from the
            // second part, five take a second address line from the second and the city from the
            // third, and six or more fill only street, state and ZIP.
            switch (addr.Length)
            {
                case 3:

                    break;
                case 4:
                    city = addr[1];
                    break;
                case 5:
                    address1 = addr[1];
                    city = addr[2];
                    break;
            }
        }


        /// <summary>
        /// Gives every imported trip's customer the tool's current funding source. Each trip's
        /// ClientCode must already be a key in _dictCustomer, which InitialProcess fills; otherwise
        /// the lookup throws.
        /// </summary>
        public override void UpdateCustomerFundingSourceId()
        {
            foreach (LogisticareImportTrip trip in _importTrips)
            {
                // Trips sharing a client code update the same customer object repeatedly with the
                // same value.
                _dictCustomer[trip.ClientCode].FundingSourceId = FundingSourceId;
            }
        }

       

        /// <summary>
        /// Second pass over the queued rows. It derives each client code, fills the location-name,
        /// address and customer caches used by CreateTrips and UpdateCustomerFundingSourceId, and
        /// confirms every space type exists in the application before calling TheFileLoadComplete.
        /// Any exception ends the pass and sets ErrorMessage.
        /// </summary>
        private void InitialProcess()
        {
            // Counts trips kept by LoadFile, not file lines, and is bumped after the client code
            // is built. A failure in ParseName or CreateClientCode reports the trip's 1-based
            // position, and a later failure reports that position plus one.
            int rowNo = 1;

            try
            {


                Dictionary<string, string> dictSpaceTypes = new Dictionary<string, string>();

                // -- parse import trip data
                DateTime mindate;
                // Same 1900-01-01 marker that LoadFile uses for dates that were not supplied.
                mindate = new DateTime(1900, 1, 1);

                foreach (LogisticareImportTrip trip in _importTrips)
                {

                    string last, first, middle, salutation;
                    // The client code comes from the trip and its parsed last and first names, and
                    // it is the key for _dictCustomer below, so trips that yield the same code
                    // share one customer.
                    ParseName(trip.CustomerName, out last, out first, out middle, out salutation);
                    trip.ClientCode = CreateClientCode(trip, last, first);

                    rowNo++;

                    // Collects each distinct space type once for the existence check after the
                    // loop.
                    if (!dictSpaceTypes.ContainsKey(trip.SpaceType))
                        dictSpaceTypes.Add(trip.SpaceType, trip.SpaceType);

                    // -- default sex
                    trip.Gender = string.IsNullOrWhiteSpace(trip.Gender) ? "M" : trip.Gender;

                    // A pickup time dated 1900-01-01 is replaced by today. Otherwise the service
                    // date is set again to the pickup's date.
                    trip.ServiceDate = trip.PickupReqTime.Date == mindate.Date ? DateTime.Today.Date : trip.PickupReqTime.Date;

                    //Save addresses
                    string pickupadd = CreateAddressSummary(trip.PickupAddress, trip.PickupAddress1, trip.PickupCity, trip.PickupState, trip.PickupZip);
             
                    string dropoffadd = CreateAddressSummary(trip.DropoffAddress, trip.DropoffAddress1, trip.DropoffCity, trip.DropoffState, trip.DropoffZip);

                    // The first trip that uses a location name decides the address stored for it.
                    // Later trips with the same name but another address do not change the entry.
                    if (!string.IsNullOrEmpty(trip.PickupLocationName) && !_dictLocationNames.ContainsKey(trip.PickupLocationName))
                    {
                        _dictLocationNames.Add(trip.PickupLocationName, new NAddressLocation() { Address = trip.PickupAddress, Address1 = trip.PickupAddress1, City = trip.PickupCity, State = trip.PickupState, 
                        Zip = trip.PickupZip, LocationName = trip.PickupLocationName });
                    }
                    if (!string.IsNullOrEmpty(trip.DropoffLocationName) && !_dictLocationNames.ContainsKey(trip.DropoffLocationName))
                    {
                        _dictLocationNames.Add(trip.DropoffLocationName, new NAddressLocation() { Address = trip.DropoffAddress, Address1 = trip.DropoffAddress1, City = trip.DropoffCity, State = trip.DropoffState, 
                        Zip = trip.DropoffZip, LocationName = trip.DropoffLocationName });
                    }


                    // Keyed by the same address summaries that CreateTrips builds, and CreateTrips
                    // reads coordinates from these entries. Both pickup and dropoff must be added
                    // here, or CreateTrips fails on lookup. The first trip with a given summary
                    // supplies its location name.
                    if (!_dictAddress.ContainsKey(pickupadd ))
                    {
                        _dictAddress.Add(pickupadd, new NAddressLocation() { Address = trip.PickupAddress, Address1 = trip.PickupAddress1, City = trip.PickupCity, State = trip.PickupState, 
                        Zip = trip.PickupZip, LocationName = trip.PickupLocationName });
                    }
                    if (!_dictAddress.ContainsKey(dropoffadd))
                    {
                        _dictAddress.Add(dropoffadd, new NAddressLocation() { Address = trip.DropoffAddress, Address1 = trip.DropoffAddress1, City = trip.DropoffCity, State = trip.DropoffState, 
                        Zip = trip.DropoffZip, LocationName = trip.DropoffLocationName });
                    }




                    // -- prepare customer import cache
                    if (!_dictCustomer.ContainsKey(trip.ClientCode))
                    {
                        ParseName(trip.CustomerName, out last, out first, out middle, out salutation);
                        SVModel.Customer cust = new Customer()
                        {
                            Phone = trip.HomePhone,
                            LastName = last,
                            FirstName = first,
                            MiddleName = middle,
                            Salutation = salutation,
                            FundingSourceId = this.FundingSourceId
                        };

                        // Only "Mr." counts as male. "Ms." or no salutation gives F and overrides
                        // the earlier M default, but only for the first trip of each client,
                        // because later trips skip this branch.
                        trip.Gender = salutation == "Mr." ? "M" : "F";

                        cust.IsMale = trip.Gender.Trim().CompareTo("M") == 0 ;
                        cust.IsFemale = trip.Gender.Trim().CompareTo("F") == 0;

                        cust.DateOfBirth = trip.DOB;
                        cust.ClientCode = trip.ClientCode;
                        // Trimmed and upper-cased. CreateTrips uses this customer value, not the
                        // trip's own, as the trip's space type.
                        cust.SpaceType = trip.SpaceType.Trim().ToUpper();

                        // The first trip's pickup becomes the customer's address.
                        cust.Address = trip.PickupAddress;
                        cust.Address1 = trip.PickupAddress1;
                        cust.City = trip.PickupCity;
                        cust.State = trip.PickupState;
                        cust.Zip = trip.PickupZip;



                        _dictCustomer.Add(trip.ClientCode, cust);
                    }
                    else
                    {
                        // -- save client address
                        if (string.IsNullOrEmpty(_dictCustomer[trip.ClientCode].Address))
                        {
                            // A later trip fills a still-empty customer address only when "A"
                            // appears after the first character of PickupComment3 or of the id.
                            // Example: id "1234A" qualifies, while "A1234" does not, because
                            // IndexOf returns 0.
                            if (trip.PickupComment3.IndexOf("A") > 0 || trip.AuthNo.IndexOf("A") > 0)
                            {
                                _dictCustomer[trip.ClientCode].Address = trip.PickupAddress;
                                _dictCustomer[trip.ClientCode].Address1 = trip.PickupAddress1;
                                _dictCustomer[trip.ClientCode].City = trip.PickupCity;
                                _dictCustomer[trip.ClientCode].State = trip.PickupState;
                                _dictCustomer[trip.ClientCode].Zip = trip.PickupZip;
                            }
                        }
                    }
                }

                string missingSpace = string.Empty;

                // Every missing type is gathered before reporting, so one message lists all of
                // them.
                foreach (string name in dictSpaceTypes.Values)
                {
                    // A name counts as defined only if it equals an application space type after
                    // that type is upper-cased. The name itself is compared exactly as it was
                    // stored.
                    if (((App)Application.Current).SpaceTypes.Where(x => x.SpaceType.ToUpper().Equals(name)).Count() == 0)
                    {
                        // Builds a quoted list such as 'WCH', '(empty)', with a comma only between
                        // entries.
                        missingSpace += !string.IsNullOrWhiteSpace(missingSpace) ? ", " : string.Empty;
                        missingSpace += "'" + (!string.IsNullOrWhiteSpace(name) ? name : "(empty)") + "'";
                    }
                }

                // Any undefined space type stops the load before TheFileLoadComplete, although the
                // caches stay filled.
                if (!string.IsNullOrWhiteSpace(missingSpace))
                {
                    ErrorMessage = "The following Space Types are not defined: " + missingSpace;
                    return;
                }

                TheFileLoadComplete();

            }
            catch (Exception ex)
            {
                this.ErrorMessage = "Row " + rowNo.ToString() + " " + ex.Message;
            }
        }


        /// <summary>
        /// Reads names written as "Last, First Middle", optionally with "Mr." or "Ms." before the
        /// first name. Without a comma every part stays empty. Only the first two comma parts are
        /// used, and the last name keeps any surrounding spaces.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle, out string salutation)
        {
            salutation = last = first = middle = string.Empty;

            string[] name = customerName.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (name.Length > 1)
            {
                last = name[0];
                string[] fm = name[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Example: "Doe, Mr. John Q." gives salutation Mr., first John and middle Q. Dots
                // are stripped from the middle name only when a salutation is present.
                if (fm.Length > 0 && (fm[0] == "Mr." || fm[0] == "Ms."))
                {
                    salutation = fm[0];
                    first = fm.Length > 1 ? fm[1] : string.Empty;
                    middle = fm.Length > 2 ? fm[2].Replace(".", string.Empty) : string.Empty;
                }
                else if (fm.Length > 0)
                {
                    // Example: "Doe, Jane A." gives first Jane and middle "A." with its dot kept.
                    // Further words are ignored.
                    first = fm[0];
                    middle = fm.Length > 1 ? fm[1] : string.Empty;
                }
            }
        }

        /// <summary>
        /// Turns each processed import trip into an NSchTrip and appends it to _tripList.
        /// InitialProcess must have run first, because customers and addresses come from its caches
        /// by key, and a missing key throws here without being caught.
        /// </summary>
        public override void CreateTrips()
        {
            GeometricsBLL bll = new GeometricsBLL();

            for (int i = 0; i < this.ImportTrips.Count; i++)
            {

                SVModel.LogisticareImportTrip impTrip = this.ImportTrips[i];

                DateTime? noEarlierPickup = null, noLaterDropOff = null;

                string pickupAdd , dropAdd;

               // These summaries must match the ones InitialProcess built from the same fields, or
               // the lookups below fail.
               pickupAdd = CreateAddressSummary(impTrip.PickupAddress, impTrip.PickupAddress1, impTrip.PickupCity, impTrip.PickupState, impTrip.PickupZip);
                                     
               dropAdd = CreateAddressSummary(impTrip.DropoffAddress, impTrip.DropoffAddress1, impTrip.DropoffCity, impTrip.DropoffState, impTrip.DropoffZip);

                // Puts the pickup's time of day on the service date. Example: a 09:30 pickup
                // becomes 09:30 on the service date.
                noEarlierPickup = new DateTime(impTrip.ServiceDate.Year, impTrip.ServiceDate.Month, impTrip.ServiceDate.Day, impTrip.PickupReqTime.Hour, impTrip.PickupReqTime.Minute, impTrip.PickupReqTime.Second);

                // Only a parsed appointment time sets a latest dropoff, again placed on the
                // service date.
                if (impTrip.DropoffNoLaterThan.Year != 1900)
                {
                    noLaterDropOff = new DateTime(impTrip.ServiceDate.Year, impTrip.ServiceDate.Month, impTrip.ServiceDate.Day,
                        impTrip.DropoffNoLaterThan.Hour, impTrip.DropoffNoLaterThan.Minute, impTrip.DropoffNoLaterThan.Second);
                }

                // No appointment time means the row is a return ride. This choice sets the event
                // names and which branch below adjusts the pickup.
                bool isReturn = impTrip.DropoffNoLaterThan.Year == 1900 ? true : false;

                // Coordinates come from these cached entries, not from the trip, so all trips
                // sharing an address summary get the same latitude and longitude.
                NAddressLocation Ploc = _dictAddress[pickupAdd];
                NAddressLocation Dloc = _dictAddress[dropAdd];

               // ImportDistance rounds the miles with Convert.ToInt32, which sends halves to the
               // even number (12.5 gives 12, 13.5 gives 14), while ImportDistanceDouble keeps the
               // exact value. The pickup comment joins all four comment fields with single spaces.
               SVModel.NSchTrip newTrip = new SVModel.NSchTrip()
                {
                        
                    AuthNo = impTrip.AuthNo,
                    Customer = _dictCustomer[impTrip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = this.FundingSourceId,
                    PayeeFundingSourceId = null,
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
                    WillCallStatus = (byte)0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>(),
                    TripCharge = new decimal?(Convert.ToDecimal (impTrip.CoPay)),
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[impTrip.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,

                    PickupEvent = new SVModel.NSchEvent()
                    {
                        CustomerId = _dictCustomer[impTrip.ClientCode].CustomerId,
                        Comment = impTrip.PickupComment + " " + impTrip.PickupComment1 + " " + impTrip.PickupComment2 + " " + impTrip.PickupComment3,
                        EventLocation = new SchAlgoLib.Model.NAddressLocation
                        {
                                Address = string.IsNullOrEmpty(impTrip.PickupAddress) ? string.Empty : impTrip.PickupAddress,
                                Address1 = string.IsNullOrEmpty(impTrip.PickupAddress1) ? string.Empty : impTrip.PickupAddress1,
                                City = string.IsNullOrEmpty(impTrip.PickupCity) ? string.Empty : impTrip.PickupCity,
                                LocationName = string.IsNullOrEmpty(impTrip.PickupLocationName) ? string.Empty : impTrip.PickupLocationName,
                                State = string.IsNullOrEmpty(impTrip.PickupState) ? string.Empty : impTrip.PickupState,
                                Zip = string.IsNullOrEmpty(impTrip.PickupZip) ? string.Empty : impTrip.PickupZip,
                                Phone = string.IsNullOrEmpty(impTrip.PickupPhone) ? string.Empty : impTrip.PickupPhone ,
                                Latitude = Ploc.Latitude,
                                Longitude = Ploc.Longitude
                        },
                        EventType = SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = impTrip.CustomerName + " Pickup - " + (isReturn ? "Return" : "Appt."),
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = noEarlierPickup,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = impTrip.PickupPhone,
                        ReqTime = noEarlierPickup,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0.0,
                    DropoffEvent = new SVModel.NSchEvent()
                    {
                        CustomerId = _dictCustomer[impTrip.ClientCode].CustomerId,
                        Comment = impTrip.DropoffComment,
                        EventLocation = new SchAlgoLib.Model.NAddressLocation
                        {
                                Address = string.IsNullOrEmpty(impTrip.DropoffAddress) ? string.Empty : impTrip.DropoffAddress,
                                Address1 = string.IsNullOrEmpty(impTrip.DropoffAddress1) ? string.Empty : impTrip.DropoffAddress1,
                                City = string.IsNullOrEmpty(impTrip.DropoffCity) ? string.Empty : impTrip.DropoffCity,
                                LocationName = string.IsNullOrEmpty(impTrip.DropoffLocationName) ? string.Empty : impTrip.DropoffLocationName,
                                State = string.IsNullOrEmpty(impTrip.DropoffState) ? string.Empty : impTrip.DropoffState,
                                Zip = string.IsNullOrEmpty(impTrip.DropoffZip) ? string.Empty : impTrip.DropoffZip,
                                Phone = string.IsNullOrEmpty(impTrip.DropoffPhone) ? string.Empty :  impTrip.DropoffPhone ,
                                Latitude = Dloc.Latitude,
                                Longitude = Dloc.Longitude
                        },
                        EventType = SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = impTrip.CustomerName + " Dropoff - " + (isReturn ? "Return" : "Appt."),
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = noLaterDropOff,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = impTrip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0.0,
                    Distance = 0.0,
                    CreByObject = new SVModel.CreBy(),
                    Caller = string.IsNullOrEmpty(impTrip.PickupComment3) ? string.Empty : impTrip.PickupComment3,
                    AmountPaid = new decimal?(0),
                    TripGUID = Guid.Empty
                };



                if (isReturn)
                {
                    // A return trip whose requested pickup is exactly 23:59 is flagged as
                    // will-call through WillCallStatus 1.
                    if (newTrip.PickupEvent.ReqTime.HasValue && newTrip.PickupEvent.ReqTime.Value.Hour == 23 && newTrip.PickupEvent.ReqTime.Value.Minute == 59)
                    {
                        newTrip.WillCallStatus = 1;
                    }
                }
                else
                {
                    // Appointment trips take their pickup time from GetTripApptPickupTime, which
                    // receives the built trip including its dropoff deadline. The parsed pickup
                    // time is replaced as both the requested and the earliest time.
                    newTrip.PickupEvent.ReqTime = newTrip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(newTrip);
                }



                // Charges are computed only after the pickup time is final, from the completed
                // trip.
                newTrip.TripCharges = GetTripCharges1(newTrip, string.Empty, false);

                // An extra passenger count becomes a single space entry using the customer's space
                // type. Otherwise the empty list from the initializer stays.
                if (impTrip.NumPCA > 0)
                {
                    newTrip.SpaceCountList = new ObservableCollection<NSpaceTypeCount>();
                    newTrip.SpaceCountList.Add(new SchAlgoLib.Model.NSpaceTypeCount() { Count = impTrip.NumPCA, SpaceType = new SchAlgoLib.Model.NSpaceType { SpaceType = _dictCustomer[impTrip.ClientCode].SpaceType } });
                }

                // For appointment trips, the pickup event's phone becomes the passenger's phone
                // from the file, replacing PickupPhone.
                if (!isReturn )
                {
                    newTrip.PickupEvent.Phone = impTrip.HomePhone;
                }

                        // Trips are appended one at a time, so an exception part way leaves the
                        // earlier trips in _tripList.
                        this._tripList.Add(newTrip);
            }
        }
    }
}
