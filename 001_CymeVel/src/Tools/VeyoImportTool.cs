/*
 * Turns a delimited text export, with one header row followed by one trip per line, into
 * scheduling trips in three stages. LoadFile maps each data row onto a LogisticareImportTrip by
 * header name and checks the imported mileage against the funding source's distance setting. If
 * every row passes, it runs InitialProcess, which fills in derived fields and builds the shared
 * location-name, address-summary and customer dictionaries. CreateTrips later reads those
 * dictionaries back using the same address-summary and client-code keys to build NSchTrip objects
 * in _tripList. A key missing from _dictAddress or _dictCustomer makes its indexer throw, so
 * CreateTrips depends on InitialProcess having run for the trips it reads.
 */
using CymeVel.SVServiceReference2;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace CymeVel.Tools
{
    /// <summary>
    /// Importer for one file layout. Collections and helpers such as ParseLine,
    /// CreateAddressSummary, CreateClientCode and GetTripApptPickupTime are inherited, because they
    /// are used here without being declared.
    /// </summary>
    class VeyoImportTool : TripImportTool
    {
        /// <summary>
        /// The raw import text goes to the base constructor, which stores it, and TotalTransit is
        /// preselected as the funding source.
        /// </summary>
        public VeyoImportTool(string strResp)
            : base(strResp)
        {
            SelFundingSource = TripImportTool.SupportedFundingSource.TotalTransit;
        }

        public override string GetName()
        {
            return "Veyo";
        }

        /// <summary>
        /// Failures are reported through ErrorMessage rather than thrown. Callers must check
        /// ErrorMessage, since an early return leaves no error text when the user cancels the
        /// distance warning.
        /// </summary>
        public override void LoadFile()
        {
            // Both values are declared outside the try so the catch can name the row being read
            // and the last cell value taken from it. Despite its name, strColName holds a cell's
            // contents, not a header.
            int iLine = 0;
            string strColName = string.Empty;
            try
            {
                // A false result stops the load before any line is split, so no trips are
                // gathered.
                if (!InitalizeFundingSource(SupportedFundingSource.Unknown, true))
                    return;

                //read the entire file into string array
                string[] lines = _importString.Split('\n');

                // Headers are stored upper-cased with '\r' removed, because splitting on '\n'
                // leaves the carriage return of CRLF line endings on the last header. A duplicate
                // header makes Add throw, which the catch reports as row 0.
                Dictionary<string, int> columnToIndex = new Dictionary<string, int>();
                // Split always returns at least one element, so lines[0] exists even for empty
                // input; the header list is then whatever ParseLine returns for an empty line.
                List<string> columnHeaders = ParseLine(lines[0]);
                for (int i = 0; i < columnHeaders.Count; i++)
                {
                    columnToIndex.Add(columnHeaders[i].ToUpper().Replace("\r", ""), i);
                }

                // Only headers listed here are looked up, and only those with a case in the switch
                // below are stored. PICKUP ADDRESS, DESTINATION ADDRESS, the will-call,
                // actual-time and area columns are read into strColName but otherwise ignored.
                string[] headers = new string[]{
                    "#",
                    "MEMBER NAME",
                    "PICKUP ADDRESS",
                    "PICKUP STREET",
                    "PICKUP CITY",
                    "PICKUP STATE",
                    "PICKUP ZIPCODE",
                    "DESTINATION ADDRESS",
                    "DROPOFF STREET",
                    "DROPOFF CITY",
                    "DROPOFF STATE",
                    "DROPOFF ZIPCODE",
                    "PHONE NUMBER",
                    "SCHEDULED PICKUP DATE",
                    "TIME CONTACTED FOR WILL CALL",
                    "ACTUAL PICKUP TIME",
                    "ACTUAL DROPOFF TIME",
                    "TRIP TYPE",
                    "PICKUP AREA",
                    "DROP OFF AREA",
                    "MILES",
                    "TRIP INSTRUCTIONS",
                    "TRIP ACCEPTED",
                    "TRIP LAST UPDATED"};

                //show the routed distance warning only once
                bool bMsgDistanceShown = false;

                //read each line and create the import trips
                for (iLine = 1; iLine < lines.Length; iLine++)
                {
                    // iLine counts data rows from 1 because the header is index 0, and that is the
                    // row number shown in error messages.
                    List<string> lineItems = ParseLine(lines[iLine]);

                    // Added code to prevent error on blank lines
                    if (lineItems.Count > 12)
                    {
                        // Only rows with more than 12 cells reach here, so the blank entry
                        // produced by a trailing newline is skipped silently. DOB is fixed to 1
                        // January 1900 because no listed column supplies a birth date.
                        LogisticareImportTrip impTrip = new LogisticareImportTrip();
                        impTrip.DOB = new DateTime(1900, 1, 1);

                        foreach (string strHeaderCol in headers)
                        {
                            // A listed header absent from the file is skipped, leaving that trip
                            // property at whatever value the new object starts with.
                            if (columnToIndex.ContainsKey(strHeaderCol.ToUpper()))
                            {
                                // An index beyond the row's cell count throws; the catch reports
                                // it with this row number.
                                strColName = lineItems[columnToIndex[strHeaderCol.ToUpper()]];
                                switch (strHeaderCol)
                                {
                                    // These two columns are recognised but deliberately discarded.
                                    case "TRIP ACCEPTED":
                                    case "TRIP LAST UPDATED":
                                        break;
                                    case "#":
                                        // The "#" column is the authorization number. Rows where
                                        // it is empty are dropped further down, but only after the
                                        // distance checks have run on them.
                                        impTrip.AuthNo = strColName;
                                        break;
                                    case "MEMBER NAME":
                                        impTrip.CustomerName = strColName;
                                        break;
                                    case "PICKUP STREET":
                                        impTrip.PickupAddress = strColName;
                                        break;
                                    case "PICKUP CITY":
                                        impTrip.PickupCity = strColName;
                                        break;
                                    case "PICKUP STATE":
                                        impTrip.PickupState = strColName;
                                        break;
                                    case "PICKUP ZIPCODE":
                                        impTrip.PickupZip = strColName;
                                        break;
                                    case "DROPOFF STREET":
                                        impTrip.DropoffAddress = strColName;
                                        break;
                                    case "DROPOFF CITY":
                                        impTrip.DropoffCity = strColName;
                                        break;
                                    case "DROPOFF STATE":
                                        impTrip.DropoffState = strColName;
                                        break;
                                    case "DROPOFF ZIPCODE":
                                        impTrip.DropoffZip = strColName;
                                        break;
                                    case "PHONE NUMBER":
                                        // The one phone cell feeds both HomePhone, which later
                                        // goes to the customer record and to appointment pickups,
                                        // and PickupPhone.
                                        impTrip.HomePhone = impTrip.PickupPhone = strColName;
                                        break;
                                    case "SCHEDULED PICKUP DATE": //05/31/2018, 07:30 AM
                                        // Parsed with the current culture; text that doesn't parse
                                        // throws and ends the whole load. ServiceDate keeps only
                                        // the date, so a 07:30 pickup gives a ServiceDate at
                                        // midnight of the same day.
                                        impTrip.PickupReqTime = DateTime.Parse(strColName);
                                        impTrip.ServiceDate = impTrip.PickupReqTime.Date;
                                        break;
                                    case "TRIP TYPE": //"WC","AM",
                                        // Any value starting with "AM" counts as ambulatory.
                                        // Everything else, including blanks, becomes wheelchair.
                                        impTrip.SpaceType = strColName.Trim().ToUpper().StartsWith("AM") ? "AMB" : "WCH";
                                        break;
                                    case "MILES":
                                        // Uses the current culture. An empty or non-numeric cell
                                        // throws a FormatException, so a file without miles in
                                        // some rows fails here rather than at the distance check.
                                        impTrip.ImportMiles = Convert.ToDouble(strColName);
                                        break;
                                    case "TRIP INSTRUCTIONS":
                                        impTrip.PickupComment = strColName;
                                        break;
                                }
                            }
                        }

                        //if funding source setup with imported distance setting,
                        //  throw error message if no distance is imported
                        if (IsImportedDistance(FundingSourceId) && impTrip.ImportMiles == 0)
                        {
                            // In imported-distance mode, the first row whose miles are zero or
                            // missing aborts the load. Rows accepted before it stay in
                            // _importTrips, but InitialProcess is not run for them.
                            ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  Please add distances to the file or change the funding source settings to 'Use Routed Distance'.\r\nLine Number:" + iLine.ToString();
                            return;
                        }

                        // In routed-distance mode, any row with miles prompts once per load. The
                        // flag is set before the dialog appears, so answering OK suppresses the
                        // prompt for every later row.
                        if (!IsImportedDistance(FundingSourceId) && impTrip.ImportMiles > 0 && !bMsgDistanceShown)
                        {
                            bMsgDistanceShown = true;
                            if (System.Windows.MessageBox.Show("WARNING: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "WARNING: The funding source you have selected is set to 'Use Routed Distance'. However, the file you are uploading also include distances. If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead, please adjust the Funding Source settings.\r\nLine Number:" + iLine.ToString(), "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                            {
                                // Cancel ends the load with no ErrorMessage set and InitialProcess
                                // not run.
                                return;
                            }
                        }

                        // Rows without an authorization number are not imported, even though they
                        // passed the checks above.
                        if (!string.IsNullOrEmpty(impTrip.AuthNo))
                        {
                            _importTrips.Add(impTrip);
                        }
                    }
                }

                // Runs only after every row has been read, so dictionaries are built from the
                // complete trip list.
                InitialProcess();
            }
            catch (Exception ex)
            {
                // For example, a bad MILES cell on the third data row reports "Error row 3 column
                // '<cell text>'" followed by the exception text.
                ErrorMessage = "Error row " + iLine.ToString() + " column '" + strColName + "' - " + ex.Message;
            }
        }

        /// <summary>
        /// For each gathered trip, this fills in derived fields, normalizes states, and adds
        /// first-seen entries to the location-name, address and customer dictionaries.
        /// TheFileLoadComplete runs only if every trip succeeds; any exception leaves just its
        /// message in ErrorMessage, with no row number.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                //first final the attribute information
                foreach (LogisticareImportTrip trip in _importTrips)
                {
                    // A pickup hour of 23 marks a will-call trip, and those get no location name.
                    // Every other trip is named HOME, so the first such trip's pickup address
                    // becomes the only HOME entry in _dictLocationNames.
                    if(trip.PickupReqTime.Hour!=23)
                    {
                        trip.PickupLocationName = "HOME";
                    }
                    
                    // Every imported trip is marked male, so each customer created below gets
                    // IsMale true and IsFemale false.
                    trip.Gender = "M";

                    string last, first, middle;
                    // The parsed parts feed CreateClientCode, which is the key into _dictCustomer
                    // that CreateTrips relies on. A code already present on the trip is kept.
                    ParseName(trip.CustomerName, out last, out first, out middle);
                    if (string.IsNullOrEmpty(trip.ClientCode))
                    {
                        trip.ClientCode = CreateClientCode(trip, last, first);
                    }

                    //create location names
                    if(trip.PickupState.ToUpper()=="TEXAS")
                    {
                        // The full state name is shortened before the address summaries are built,
                        // so "Texas" and "TX" rows produce the same summary key.
                        trip.PickupState = "TX";
                    }
                    if (trip.DropoffState.ToUpper() == "TEXAS")
                    {
                        trip.DropoffState = "TX";
                    }
                    // Any 23:00 to 23:57 pickup is moved to 23:59 on the service date, which
                    // CreateTrips treats as will call. For example, 23:30 becomes 23:59, while
                    // 23:58 is left unchanged and is therefore not later treated as will call.
                    if(trip.PickupReqTime.Hour==23)
                    {
                        if(trip.PickupReqTime.Minute <= 57)
                        {
                            trip.PickupReqTime = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day, 23, 59, 0);
                        }
                    }

                    // CreateTrips recomputes these keys from the same normalized trip fields, so
                    // both places must pass the same five values in the same order.
                    string pickupAddressSummary = CreateAddressSummary(trip.PickupAddress, 
                        trip.PickupAddress1, trip.PickupCity, trip.PickupState, trip.PickupZip);
                    string dropoffAddressSummary = CreateAddressSummary(trip.DropoffAddress,
                        trip.DropoffAddress1, trip.DropoffCity, trip.DropoffState, trip.DropoffZip);

                    //add location name entry + line level
                    if (!string.IsNullOrEmpty(trip.PickupLocationName))
                    {
                        // The first trip carrying a location name fixes that name's address; later
                        // trips with the same name and a different address are not recorded.
                        if (!_dictLocationNames.ContainsKey(trip.PickupLocationName))
                        {
                            _dictLocationNames.Add(trip.PickupLocationName,
                                new NAddressLocation() { 
                                    Address = trip.PickupAddress, 
                                    Address1 = trip.PickupAddress1,
                                    City = trip.PickupCity, 
                                    State = trip.PickupState, 
                                    Zip = trip.PickupZip, 
                                    LocationName = trip.PickupLocationName
                                });
                        }
                    }

                    // Nothing in this class sets DropoffLocationName, so an entry is added here
                    // only when the trip already carries one.
                    if (!string.IsNullOrEmpty(trip.DropoffLocationName))
                    {
                        if (!_dictLocationNames.ContainsKey(trip.DropoffLocationName))
                        {
                            _dictLocationNames.Add(trip.DropoffLocationName,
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
                    }

                    //add the address summary
                    if (!_dictAddress.ContainsKey(pickupAddressSummary))
                    {
                        // The first trip producing a summary key decides the stored LocationName.
                        // A will-call trip seen first therefore leaves the entry without the HOME
                        // name. CreateTrips takes coordinates from this shared entry, so every
                        // trip with the same key gets identical coordinates.
                        _dictAddress.Add(pickupAddressSummary,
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

                    // A dropoff whose summary matches an earlier pickup reuses that pickup's entry
                    // instead of adding a new one.
                    if (!_dictAddress.ContainsKey(dropoffAddressSummary))
                    {
                        _dictAddress.Add(dropoffAddressSummary,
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

                    //add the customer
                    if (!_dictCustomer.ContainsKey(trip.ClientCode))
                    {
                        // Parses the same name again, so these parts match the ones used to build
                        // the client code above.
                        string custLast, custFirst, custMiddle;
                        ParseName(trip.CustomerName, out custLast, out custFirst, out custMiddle);

                        Customer customer = new Customer();
                        customer.Phone = trip.HomePhone;
                        customer.LastName = custLast;
                        customer.FirstName = custFirst;
                        customer.MiddleName = custMiddle;
                        // With Gender always "M", the trims and comparisons make IsMale true and
                        // IsFemale false.
                        customer.IsMale = trip.Gender.Trim().CompareTo("M") == 0;
                        customer.IsFemale = trip.Gender.Trim().CompareTo("F") == 0;
                        customer.DateOfBirth = trip.DOB;
                        customer.ClientCode = trip.ClientCode;
                        customer.FundingSourceId = FundingSourceId;
                        // The customer's space type comes from the first trip seen for this
                        // client. CreateTrips uses the customer's value, so later trips with
                        // another TRIP TYPE take the first one.
                        customer.SpaceType = trip.SpaceType.StartsWith("W") ? "WCH" : "AMB";
                        customer.Address = trip.PickupAddress;
                        customer.Address1 = trip.PickupAddress1;
                        customer.City = trip.PickupCity;
                        customer.State = trip.PickupState;
                        customer.Zip = trip.PickupZip;
                        // PrivateComment collects the client's distinct addresses, upper-cased and
                        // separated by ';', starting with this trip's pickup and dropoff.
                        customer.PrivateComment = trip.PickupAddress.ToUpper()
                            + ";" + trip.DropoffAddress.ToUpper();
                        _dictCustomer.Add(trip.ClientCode, customer);
                    }
                    else
                    {
                        // Contains is a substring test, so an address that appears inside one
                        // already listed is not appended. For example, "12 MAIN ST" is skipped
                        // once "112 MAIN ST" is present.
                        if (!_dictCustomer[trip.ClientCode].PrivateComment.Contains(trip.PickupAddress.ToUpper()))
                        {
                            _dictCustomer[trip.ClientCode].PrivateComment = 
                                _dictCustomer[trip.ClientCode].PrivateComment + ";" + trip.PickupAddress.ToUpper();
                        }
                        if (!_dictCustomer[trip.ClientCode].PrivateComment.Contains(trip.DropoffAddress.ToUpper()))
                        {
                            _dictCustomer[trip.ClientCode].PrivateComment =
                                _dictCustomer[trip.ClientCode].PrivateComment + ";" + trip.DropoffAddress.ToUpper();
                        }
                        // New customers always take the pickup address, so this branch only fills
                        // an address that was empty. It uses a later pickup whose location name
                        // starts with RESIDENCE or HOME.
                        if (string.IsNullOrEmpty(_dictCustomer[trip.ClientCode].Address))
                        {
                            if (trip.PickupLocationName.ToUpper().StartsWith("RESIDENCE") 
                                || trip.PickupLocationName.ToUpper().StartsWith("HOME"))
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

                //rebind the collection and refresh the map
                TheFileLoadComplete();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// The first space-separated token is the first name. Each "JR" token, in any case, is
        /// appended to the first name, and all other tokens are joined into the last name; middle
        /// always stays empty. For "A B JR", first is "A JR" and last is "B " with a trailing
        /// space, because the separator is added before the JR check. An empty name gives an empty
        /// first name.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            string[] items = customerName.Split(' ');
            first = items[0];
            for(int j=1; j < items.Length; j++)
            {
                last = last + (string.IsNullOrEmpty(last) ? string.Empty : " ");
                if (items[j].ToUpper() == "JR")
                { first = first + " JR"; }
                else
                { last = last + items[j]; }
            }
        }

        /// <summary>
        /// Builds one NSchTrip per import trip from the dictionaries filled by InitialProcess and
        /// appends it to _tripList. Each call appends again, without clearing earlier results.
        /// </summary>
        public override void CreateTrips()
        {
            Setting1 setting = (from x in ((App)Application.Current).Settings
                               where x.Type == "ReqPickupTimeOffsetMinutes"
                               select x).Single();
            double dblReqPickupTimeOffsetMinutes = setting.Value == "N/A" ? 0 : Convert.ToDouble(setting.Value);
            GeometricsBLL geometricsBLL = new GeometricsBLL();
            foreach (LogisticareImportTrip trip in ImportTrips)
            {
                DateTime? apptDateTime = null, noSoonerThan = null;
                // A pickup time of exactly midnight means no requested time, leaving noSoonerThan
                // null. Otherwise the time of day, including seconds, is rebuilt on ServiceDate.
                if (trip.PickupReqTime.Hour != 0 || trip.PickupReqTime.Minute != 0)
                {
                    noSoonerThan = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day,
                        trip.PickupReqTime.Hour, trip.PickupReqTime.Minute, trip.PickupReqTime.Second);
                }
                // Only a drop-off time other than midnight becomes the dropoff deadline. Otherwise
                // apptDateTime stays null and the trip is labelled "Return" below.
                if(trip.DropoffNoLaterThan.Hour != 0 || trip.DropoffNoLaterThan.Minute != 0)
                {
                    apptDateTime = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day,
                        trip.DropoffNoLaterThan.Hour, trip.DropoffNoLaterThan.Minute, trip.DropoffNoLaterThan.Second);
                }

                string pickupSummaryKey = CreateAddressSummary(trip.PickupAddress, trip.PickupAddress1, trip.PickupCity, trip.PickupState, trip.PickupZip);
                string dropoffSummaryKey = CreateAddressSummary(trip.DropoffAddress, trip.DropoffAddress1, trip.DropoffCity, trip.DropoffState, trip.DropoffZip);

                // Indexing throws if InitialProcess did not store these keys, for example when its
                // loop failed part way through.
                NAddressLocation pickupLocation = _dictAddress[pickupSummaryKey];
                NAddressLocation dropoffLocation = _dictAddress[dropoffSummaryKey];

                // The label is used only at the end, to choose the pickup phone.
                string appt = apptDateTime == null ? "Return" : "Appt.";

                // Most fields start at neutral defaults. ImportDistance rounds miles with
                // Convert.ToInt32, which rounds halves to even: 2.5 becomes 2 and 3.5 becomes 4.
                // The space type comes from the customer record rather than from this trip.
                NSchTrip NSchTrip = new NSchTrip()
                {
                    AuthNo = trip.AuthNo,
                    Customer = _dictCustomer[trip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(trip.ImportMiles),
                    ImportDistanceDouble = trip.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = trip.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new ObservableCollection<TripCharge>(),
                    TripCharge = Convert.ToDecimal(trip.CoPay),
                    TripBillingAdjustments = new ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[trip.ClientCode].SpaceType,
                    SpaceCountList = new ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[trip.ClientCode].CustomerId,
                        Comment = trip.PickupComment + " " + trip.PickupComment1 + " " + trip.PickupComment2 + " " + trip.PickupComment3,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(trip.PickupAddress) ? string.Empty : trip.PickupAddress,
                            Address1 = string.IsNullOrEmpty(trip.PickupAddress1) ? string.Empty : trip.PickupAddress1,
                            City = string.IsNullOrEmpty(trip.PickupCity) ? string.Empty : trip.PickupCity,
                            LocationName = string.IsNullOrEmpty(trip.PickupLocationName) ? string.Empty : trip.PickupLocationName,
                            State = string.IsNullOrEmpty(trip.PickupState) ? string.Empty : trip.PickupState,
                            Zip = string.IsNullOrEmpty(trip.PickupZip) ? string.Empty : trip.PickupZip,
                            Phone = string.IsNullOrEmpty(trip.PickupPhone) ? string.Empty : trip.PickupPhone,
                            Latitude = pickupLocation.Latitude,
                            Longitude = pickupLocation.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = System.Guid.Empty,
                        RecurringParentId = System.Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = trip.CustomerName + " Pickup",
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = noSoonerThan,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = trip.PickupPhone,
                        ReqTime = noSoonerThan,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[trip.ClientCode].CustomerId,
                        Comment = trip.DropoffComment,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(trip.DropoffAddress) ? string.Empty : trip.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(trip.DropoffAddress1) ? string.Empty : trip.DropoffAddress1,
                            City = string.IsNullOrEmpty(trip.DropoffCity) ? string.Empty : trip.DropoffCity,
                            LocationName = string.IsNullOrEmpty(trip.DropoffLocationName) ? string.Empty : trip.DropoffLocationName,
                            State = string.IsNullOrEmpty(trip.DropoffState) ? string.Empty : trip.DropoffState,
                            Zip = string.IsNullOrEmpty(trip.DropoffZip) ? string.Empty : trip.DropoffZip,
                            Phone = string.IsNullOrEmpty(trip.DropoffPhone) ? string.Empty : trip.DropoffPhone,
                            Latitude = dropoffLocation.Latitude,
                            Longitude = dropoffLocation.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = System.Guid.Empty,
                        RecurringParentId = System.Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = trip.CustomerName + " Dropoff",
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = apptDateTime,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = trip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = new decimal(0),
                    TripGUID = System.Guid.Empty,
                };

                //it's a will call trip
                if (NSchTrip.PickupEvent.ReqTime != null && NSchTrip.PickupEvent.ReqTime.Value.Hour == 23 &&
                    NSchTrip.PickupEvent.ReqTime.Value.Minute == 59)
                {
                    // A 23:59 pickup is treated as will call and keeps its time as entered.
                    NSchTrip.WillCallStatus = 1;
                }
                else
                {
                    // Every other trip has its requested and no-sooner-than pickup times both
                    // replaced by what GetTripApptPickupTime returns for the built trip, even when
                    // the time from the file was null.
                    NSchTrip.PickupEvent.NoSoonerThan = NSchTrip.PickupEvent.ReqTime = GetTripApptPickupTime(NSchTrip);
                }
                // Charges are computed after the pickup time has been settled, on the trip as
                // built so far.
                NSchTrip.TripCharges = GetTripCharges(NSchTrip, string.Empty);
                // A positive NumPCA replaces the space-count list with a single AMB entry carrying
                // that count.
                if (trip.NumPCA > 0)
                {
                    NSchTrip.SpaceCountList = new ObservableCollection<NSpaceTypeCount>();
                    NSchTrip.SpaceCountList.Add(new NSpaceTypeCount()
                    {
                        Count = trip.NumPCA,
                        SpaceType = new NSpaceType() { SpaceType = "AMB" }
                    });
                }
                if (appt.ToUpper().CompareTo("APPT.") == 0)
                {
                    // For appointment trips, the pickup phone becomes HomePhone, which LoadFile
                    // set from the same PHONE NUMBER cell as PickupPhone.
                    NSchTrip.PickupEvent.Phone = trip.HomePhone;
                }
                _tripList.Add(NSchTrip);
            }
        }
    }
}
