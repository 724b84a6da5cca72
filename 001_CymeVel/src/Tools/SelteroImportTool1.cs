/*
 * Imports trips from a text export in which each record begins with a quoted Auth: marker and
 * holds its fields on separate CRLF lines. LoadFile asks for a service date in a modal window, and
 * that window's Closed handler parses each record into a LogisticareImportTrip. InitialProcess
 * then fills shared dictionaries of locations, addresses and customers, keyed by location name,
 * address summary and client code, and signals the base class that loading finished. CreateTrips
 * must run after that, since it builds one scheduled trip per record from those dictionaries.
 * Parsing errors are stored in ErrorMessage instead of being thrown.
 */
using System;
using System.Linq;
using SVModel;
using SchAlgoLib.Model;
using System.Windows.Forms;
using IronXL;
using System.Collections.ObjectModel;
using System.IO;
using CymeVel.PopupWindows;

namespace CymeVel.Tools
{
    /// <summary>
    /// The dictionaries, trip lists and helpers used here (_importTrips, _dictAddress,
    /// _dictCustomer, _tripList, CreateAddressSummary and others) are inherited from
    /// TripImportTool.
    /// </summary>
    internal class SelteroImportTool1 : TripImportTool
    {
        /// <summary>
        /// Starts with an Unknown funding source; the one actually used is set by
        /// InitalizeFundingSource after a date has been confirmed.
        /// </summary>
        public SelteroImportTool1(string strResp) : base(strResp) 
        {
            SelFundingSource = SupportedFundingSource.Unknown;
        }

        public override string GetName() { return "Presbyterian1"; }

        /// <summary>
        /// Only asks for the service date; parsing runs in DateSelectedWindow_Closed1 when the
        /// modal window closes, so nothing is imported if the window closes without confirming.
        /// </summary>
        public override void LoadFile()
        {
            DateTime ServiceDate = DateTime.Today.AddDays(1);
            DateSelectWindow dateWindow = new DateSelectWindow();
            dateWindow.Closed += DateSelectedWindow_Closed1;
            dateWindow.ShowDialog();
        }

        /// <summary>
        /// Does the real import: it checks the dialog result and funding source, splits the text
        /// into records, reads each record's lines by fixed and relative positions into a
        /// LogisticareImportTrip, and then runs InitialProcess.
        /// </summary>
        private void DateSelectedWindow_Closed1(object sender, EventArgs e)
        {
            DateSelectWindow window = (DateSelectWindow)sender;
            // DialogResult is a nullable bool, so both false and null (closed without a result)
            // abort the import.
            if (window.DialogResult != true)
                return;
            if (!InitalizeFundingSource(SupportedFundingSource.Unknown, false))
                return;
            // The records carry no distances, so a funding source set to use imported distance is
            // rejected before any parsing, with the reason left in ErrorMessage.
            if (IsImportedDistance(FundingSourceId))
            {
                ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  Please, change the funding source settings to 'Use Routed Distance'.";
                return;
            }

            DateTime ServiceDate = (DateTime)window.DataContext;
            // Declared outside the try so the catch can name the record that was being parsed when
            // the error occurred.
            string auth = string.Empty;
            try
            {
                // Split removes the quoted Auth: marker, so each piece begins with the auth number
                // and the prefix is added back below; any text before the first marker also
                // becomes a piece and goes through the same checks.
                string[] import = _importString.Split(new string[] {"\"Auth:" }, StringSplitOptions.None);
                foreach (string trip in import)
                {
                    string strTrip = trip.Replace("\"", string.Empty);
                    // Pieces that contain TEXTBOX in any letter case are skipped and not parsed as
                    // trips.
                    if (!strTrip.ToUpper().Contains("TEXTBOX"))
                    {
                        // Empty lines are dropped, so every arrayTrip index below counts only the
                        // non-empty lines of the record.
                        string[] arrayTrip = strTrip.Split(new string[] {"\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                        LogisticareImportTrip talsarexImportTrip = new LogisticareImportTrip();
                        talsarexImportTrip.ServiceDate = ServiceDate;
                        auth = "Auth: " + arrayTrip[0];
                        // arrayTrip[0] and arrayTrip[1] together form AuthNo, while auth keeps
                        // only arrayTrip[0] for error messages.
                        talsarexImportTrip.AuthNo = "Auth: " + arrayTrip[0] + " " + arrayTrip[1];

                        // arrayTrip[2] is comma separated: field 1 is the pickup time, field 2 an
                        // optional drop-off deadline, and fields 3 and 4 the two name parts.
                        string[] arrayTimes = arrayTrip[2].Split(new char[] { ',' });
                        talsarexImportTrip.PickupReqTime = DateTime.Parse(arrayTimes[1]);
                        // Only the time of day is kept and moved onto the service date: a parsed
                        // 09:30 on today's date becomes 09:30:00 on ServiceDate.
                        talsarexImportTrip.PickupReqTime = new DateTime(talsarexImportTrip.ServiceDate.Year, talsarexImportTrip.ServiceDate.Month, talsarexImportTrip.ServiceDate.Day, talsarexImportTrip.PickupReqTime.Hour,
                            talsarexImportTrip.PickupReqTime.Minute, talsarexImportTrip.PickupReqTime.Second);
                        // Without a deadline DropoffNoLaterThan is not set here; InitialProcess
                        // and CreateTrips treat a midnight deadline as no appointment.
                        if (!string.IsNullOrEmpty(arrayTimes[2]))
                        {
                            talsarexImportTrip.DropoffNoLaterThan = DateTime.Parse(arrayTimes[2]);
                            talsarexImportTrip.DropoffNoLaterThan = new DateTime(talsarexImportTrip.ServiceDate.Year, talsarexImportTrip.ServiceDate.Month, talsarexImportTrip.ServiceDate.Day, talsarexImportTrip.DropoffNoLaterThan.Hour,
                                talsarexImportTrip.DropoffNoLaterThan.Minute, talsarexImportTrip.DropoffNoLaterThan.Second);
                        }

                        // The name parts are joined again with a comma so ParseName can split them
                        // into last and first name.
                        talsarexImportTrip.CustomerName = arrayTimes[3] + "," + arrayTimes[4];
                        talsarexImportTrip.ClientCode = arrayTrip[3];

                        DateTime dob;
                        // A date of birth that cannot be parsed is skipped, leaving DOB unset, and
                        // does not fail the record.
                        if (DateTime.TryParse(arrayTrip[4], out dob))
                            talsarexImportTrip.DOB = dob;

                        talsarexImportTrip.HomePhone = arrayTrip[5];

                        // arrayTrip[6] holds comma separated values whose second field is the
                        // pickup location name; arrayTrip[7] is the pickup street and arrayTrip[8]
                        // its city line.
                        arrayTimes = arrayTrip[6].Split(new char[] { ',' });
                        talsarexImportTrip.PickupLocationName = arrayTimes[1];
                        talsarexImportTrip.PickupAddress = arrayTrip[7];
                        // The city line reads "City, ST 12345". The zip is optional for the
                        // pickup and for the drop-off parsed below.
                        arrayTimes = arrayTrip[8].Split(new char[] { ',' });
                        talsarexImportTrip.PickupCity = arrayTimes[0];
                        // The part after the comma, such as " ST 12345", is trimmed and split on
                        // spaces into state ST and zip 12345.
                        arrayTimes = arrayTimes[1].Trim().Split(new char[] { ' ' });
                        talsarexImportTrip.PickupState = arrayTimes[0];
                        if (arrayTimes.Length > 1)
                            talsarexImportTrip.PickupZip = arrayTimes[1];

                        int iDropoff = 0;
                        // The drop-off city line is the last line that contains NM followed by a
                        // space, found by scanning backwards, and the drop-off fields are read
                        // relative to it instead of at fixed positions. If no line matches,
                        // iDropoff stays 0 and the read one line earlier throws, which the catch
                        // reports for this auth.
                        for (int i = arrayTrip.Length - 1; i >= 0; i--)
                        {
                            if (arrayTrip[i].Contains("NM "))
                            {
                                iDropoff = i;
                                break;
                            }
                            
                        }

                        arrayTimes = arrayTrip[iDropoff].Split(new char[] { ',' });
                        talsarexImportTrip.DropoffCity = arrayTimes[0];
                        arrayTimes = arrayTimes[1].Trim().Split(new char[] { ' ' });
                        talsarexImportTrip.DropoffState = arrayTimes[0];
                        if (arrayTimes.Length > 1)
                            talsarexImportTrip.DropoffZip = arrayTimes[1];
                        // The line just above the city line is the drop-off street, and the line
                        // above that holds the pickup phone and then the drop-off location name,
                        // comma separated.
                        talsarexImportTrip.DropoffAddress = arrayTrip[iDropoff - 1];
                        arrayTimes = arrayTrip[iDropoff - 2].Split(new char[] { ',' });
                        talsarexImportTrip.PickupPhone = arrayTimes[0].Trim();
                        talsarexImportTrip.DropoffLocationName = arrayTimes[1].Trim();

                        int iTimes = 0;
                        // If the last line contains CLI it is the phone and code line; otherwise
                        // the last line is a drop-off comment and the phone and code line sits
                        // just before it.
                        if (arrayTrip[arrayTrip.Length - 1].Contains("CLI"))
                        {
                            iTimes = arrayTrip.Length - 1;
                        }
                        else
                        {
                            iTimes = arrayTrip.Length - 2;
                            talsarexImportTrip.DropoffComment = arrayTrip[arrayTrip.Length - 1];
                        }

                        // In the phone and code line, field 0 is the drop-off phone, field 3 the
                        // pickup comment, and the second-to-last field carries the passenger code.
                        arrayTimes = arrayTrip[iTimes].Split(new char[] { ',' });
                        talsarexImportTrip.DropoffPhone = arrayTimes[0];
                        talsarexImportTrip.PickupComment = arrayTimes[3];
                        // That field starts with a two-letter passenger code followed by one
                        // character for the PCA count: WC3 gives code WC and NumPCA 3 - 1 = 2,
                        // while a 1 or a non-digit leaves NumPCA untouched.
                        string passengerCode = arrayTimes[arrayTimes.Length - 2].Trim().Substring(0, 2);
                        string numPCA = arrayTimes[arrayTimes.Length - 2].Trim().Substring(2,1);
                        if (char.IsDigit(numPCA[0]) && numPCA[0] != '1')
                        {
                            int pca = int.Parse(numPCA);
                            talsarexImportTrip.NumPCA = pca - 1;
                        }

                        // WC and EW map to WCH and AM to AMB; any other code leaves SpaceType
                        // unchanged.
                        switch (passengerCode)
                        {
                            case "WC":
                            case "EW":
                                talsarexImportTrip.SpaceType = "WCH";
                                break;
                            case "AM":
                                talsarexImportTrip.SpaceType = "AMB";
                                break;
                        }

                        _importTrips.Add(talsarexImportTrip);
                    }
                }

                // Runs once, after every record has been parsed; an exception in any record jumps
                // to the catch, so InitialProcess is skipped and the trips added so far remain in
                // _importTrips.
                InitialProcess();

            }
            catch (Exception ex) { ErrorMessage = "Error reading " + auth + "\r\n" + ex.Message; }
        }

        /// <summary>
        /// Fills the lookup tables that CreateTrips reads: for each trip it splits the name,
        /// registers pickup and drop-off under their location names and address summaries, and
        /// creates a Customer for each new client code. Existing keys are never overwritten, so the
        /// first trip seen for a name, address or client wins.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (LogisticareImportTrip trip in _importTrips)
                {
                    string firstName;
                    string lastName;
                    ParseName(trip.CustomerName, out lastName, out firstName);
                    // Gender is set to M for every trip, so every new customer below gets IsMale
                    // true and IsFemale false.
                    trip.Gender = "M";

                    DateTime serviceDay = trip.ServiceDate;

                    //  dictionary of all addresses
                    string pickupKey = CreateAddressSummary(trip.PickupAddress, trip.PickupAddress1, trip.PickupCity, trip.PickupState, trip.PickupZip);
                    // These keys are built from the same CreateAddressSummary inputs that
                    // CreateTrips uses later, which is what lets its _dictAddress lookups find
                    // these entries.
                    string dropoffKey = CreateAddressSummary(trip.DropoffAddress, trip.DropoffAddress1, trip.DropoffCity, trip.DropoffState, trip.DropoffZip);

                    // An empty location name is not registered, and a repeated name keeps the
                    // address of its first trip.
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

                    // Unlike location names, both addresses of every trip are registered, so once
                    // the loop completes each address key that CreateTrips looks up is present.
                    if (!_dictAddress.ContainsKey(pickupKey))
                    {
                        _dictAddress.Add(pickupKey, new NAddressLocation()
                        {
                            Address = trip.PickupAddress,
                            Address1 = trip.PickupAddress1,
                            City = trip.PickupCity,
                            State = trip.PickupState,
                            Zip = trip.PickupZip,
                            LocationName = trip.PickupLocationName
                        });
                    }

                    if (!_dictAddress.ContainsKey(dropoffKey))
                    {
                        _dictAddress.Add(dropoffKey, new NAddressLocation()
                        {
                            Address = trip.DropoffAddress,
                            Address1 = trip.DropoffAddress1,
                            City = trip.DropoffCity,
                            State = trip.DropoffState,
                            Zip = trip.DropoffZip,
                            LocationName = trip.DropoffLocationName
                        });
                    }

                    // The customer is built from the first trip with this client code, and later
                    // trips with the same code reuse it.
                    if (!_dictCustomer.ContainsKey(trip.ClientCode))
                    {
                        Customer newCustomer = new Customer()
                        {
                            LastName = lastName,
                            FirstName = firstName,
                            MiddleName = string.Empty,
                            IsMale = trip.Gender.Trim().CompareTo("M") == 0,
                            IsFemale = trip.Gender.Trim().CompareTo("F") == 0,
                            DateOfBirth = trip.DOB,
                            ClientCode = trip.ClientCode,
                            FundingSourceId = FundingSourceId,
                            SpaceType = trip.SpaceType
                        };

                        // A trip with a drop-off deadline is treated as an appointment, and its
                        // pickup becomes the customer's home address. A midnight deadline
                        // counts as none.
                        if (trip.DropoffNoLaterThan.Hour != 0 || trip.DropoffNoLaterThan.Minute != 0)
                        {
                            newCustomer.Address = trip.PickupAddress;
                            newCustomer.Address1 = trip.PickupAddress1;
                            newCustomer.City = trip.PickupCity;
                            newCustomer.State = trip.PickupState;
                            newCustomer.Zip = trip.PickupZip;
                        }

                        _dictCustomer.Add(trip.ClientCode, newCustomer);
                    }
                }
                // Reached only after every trip has been processed; on an exception the message
                // goes to ErrorMessage and this completion call is skipped.
                TheFileLoadComplete();
            }
            catch (Exception ex) { ErrorMessage = ex.Message; }
        }


        /// <summary>
        /// Turns each imported record into an NSchTrip and adds it to _tripList, expecting every
        /// address key and client code it looks up to be present in _dictAddress and _dictCustomer
        /// from InitialProcess.
        /// </summary>
        public override void CreateTrips()
        {
            DateTime? returnNTime = null;
            DateTime? ntime = null;
            foreach (LogisticareImportTrip trip in ImportTrips)
            {
                string addressKey = CreateAddressSummary(trip.PickupAddress, trip.PickupAddress1, trip.PickupCity, trip.PickupState, trip.PickupZip);
                string addressKey1 = CreateAddressSummary(trip.DropoffAddress, trip.DropoffAddress1, trip.DropoffCity, trip.DropoffState, trip.DropoffZip);

                returnNTime = null;
                // A midnight pickup time means no time was given and becomes 23:59 on the service
                // date, which marks a will-call below; 00:00 becomes 23:59:00, while 08:15 stays
                // 08:15.
                if (trip.PickupReqTime.Hour != 0 || trip.PickupReqTime.Minute != 0)
                    ntime = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day, trip.PickupReqTime.Hour, trip.PickupReqTime.Minute, trip.PickupReqTime.Second);
                else
                    ntime = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day, 23, 59, 0);
                // A deadline other than midnight makes this an appointment trip with a drop-off no
                // later than that time; otherwise returnNTime stays null and the trip is labelled
                // Return.
                if (trip.DropoffNoLaterThan.Hour != 0 || trip.DropoffNoLaterThan.Minute != 0)
                    returnNTime = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day, trip.DropoffNoLaterThan.Hour, trip.DropoffNoLaterThan.Minute, trip.DropoffNoLaterThan.Second);

                NAddressLocation locationPickup = _dictAddress[addressKey];
                NAddressLocation locationDropoff = _dictAddress[addressKey1];
                string tripType = (returnNTime == null ? "Return" : "Appt.");

                // Coordinates come from the shared _dictAddress entry for each address, while
                // street, city and phone come from the trip itself. SpaceType is read from the
                // stored customer, so every trip of a client gets the space type of that client's
                // first trip. The pickup comment joins four comment fields with spaces.
                NSchTrip newTrip = new NSchTrip()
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
                    WillCallStatus = 0x00,
                    TripPurpose = string.Empty,
                    TripCharges = new ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new ObservableCollection<TripCharge>(),
                    TripCharge = 0m,
                    TripBillingAdjustments = new ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[trip.ClientCode].SpaceType,
                    SpaceCountList = new ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[trip.ClientCode].CustomerId,
                        Comment =  trip.PickupComment + " " + trip.PickupComment1 + " " + trip.PickupComment2 + " " + trip.PickupComment3,
                        EventLocation = new NAddressLocation()
                        {
                            Address = trip.PickupAddress,
                            Address1 = trip.PickupAddress1,
                            City = trip.PickupCity,
                            State = trip.PickupState,
                            Zip = trip.PickupZip,
                            Phone = trip.PickupPhone,
                            Latitude = locationPickup.Latitude,
                            Longitude = locationPickup.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        

                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = _dictCustomer[trip.ClientCode].LastName + ", " + _dictCustomer[trip.ClientCode].FirstName + " Pickup - " + tripType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = ntime,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = trip.PickupPhone,
                        ReqTime = ntime,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0.0,
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[trip.ClientCode].CustomerId,
                        Comment = trip.DropoffComment,
                        EventLocation = new NAddressLocation()
                        {
                            Address = trip.DropoffAddress,
                            Address1 = trip.DropoffAddress1,
                            City = trip.DropoffCity,
                            LocationName = trip.DropoffLocationName,
                            State = trip.DropoffState,
                            Zip = trip.DropoffZip,
                            Phone = trip.DropoffPhone,
                            Latitude = locationDropoff.Latitude,
                            Longitude = locationDropoff.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = _dictCustomer[trip.ClientCode].LastName + ", " + _dictCustomer[trip.ClientCode].FirstName + " Dropoff - " + tripType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = returnNTime,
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
                    DistanceSort = 0.0,
                    Distance = 0.0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = 0m,
                    TripGUID = Guid.Empty
                };

                // The will-call check comes first: a pickup with no time stays at 23:59 even when
                // a drop-off deadline exists, so pickup 00:00 with deadline 10:00 is a will-call
                // and no appointment pickup time is computed.
                if (newTrip.PickupEvent.ReqTime.Value.Hour == 23 && newTrip.PickupEvent.ReqTime.Value.Minute == 59)
                {
                    newTrip.WillCallStatus = (byte)CymeVel.Model.SchTrip.WillCallStatus.IsWillCall;
                }
                else if (newTrip.DropoffEvent.NoLaterThan != null)            // if we have an appointment time - then we assign the scheduled time
                {
                    // For appointments, both the requested and the earliest pickup time are
                    // replaced by GetTripApptPickupTime, which receives the fully built trip
                    // including its drop-off deadline.
                    newTrip.PickupEvent.NoSoonerThan = newTrip.PickupEvent.ReqTime = GetTripApptPickupTime(newTrip) ;
                }

                // Charges are computed after the pickup time is final.
                newTrip.TripCharges = GetTripCharges(newTrip, string.Empty); //calculate the charge
                // A PCA count replaces the space list with a single AMB entry of that count;
                // without one, the empty list set above stays.
                if (trip.NumPCA > 0)
                {
                    newTrip.SpaceCountList = new ObservableCollection<NSpaceTypeCount>();
                    newTrip.SpaceCountList.Add(new NSpaceTypeCount() { Count = trip.NumPCA, SpaceType = new NSpaceType() { SpaceType = "AMB" } });
                }

                _tripList.Add(newTrip);
            }
        }


        /// <summary>
        /// Takes the first non-empty comma part as last name and the next as first name, both
        /// trimmed, and ignores further parts: LAST,FIRST,MI gives last LAST and first FIRST, and
        /// an empty input leaves both empty.
        /// </summary>
        private void ParseName( string customerName, out string last, out string first)
        {
            last = first = string.Empty;

            string[] arrayName = customerName.Split(new char[] { ',' });
            for (int i = 0; i < arrayName.Length; i++)
            {
                if (string.IsNullOrEmpty(arrayName[i])) 
                    continue;
                if (string.IsNullOrEmpty(last))
                    last = arrayName[i].Trim();
                else if (string.IsNullOrEmpty(first)) 
                    first = arrayName[i].Trim();
            }
        }

        /// <summary>
        /// Writes the text into a MemoryStream using StreamWriter's default UTF-8 encoding and
        /// rewinds it so the caller reads from the start; disposing the writer would also close the
        /// returned stream, so it is left open.
        /// </summary>
        public static Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Splits a street line at the first unit marker found, checking markers in list order: 12
        /// MAIN ST STE 4 becomes 12 MAIN ST and STE 4. Markers include surrounding spaces, so they
        /// match only as whole words, and a match at index 0 is skipped. Without a match the whole
        /// line is returned as retAddress and retAddress1 stays empty.
        /// </summary>
        private void ParseAddress( string address, out string retAddress, out string retAddress1)
        {
            retAddress = retAddress1 = string.Empty;
             foreach (string arrayShortHand in new string[] { " STE ", " APT ", " RM ", " BLDG ", " UTE ", " RM ", " LOT ", " HOUSE " })
             {
                int index = address.IndexOf(arrayShortHand);
                if (index <= 0) continue;
                retAddress = address.Substring(0, index);
                retAddress1 = address.Substring(index).Trim();
                return;
             }
             retAddress = address;
        }


    }
}
