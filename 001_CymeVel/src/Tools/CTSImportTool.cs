/*
 * Turns a CTS transporter manifest, held as one text block, into scheduling trips. LoadFile runs
 * LoadCTS, which cuts the text at each manifest header and splits each section into
 * comma-separated fields, joining quoted values back together. It fills one LogisticareImportTrip
 * per section, and GetPickUpDropOffInfo carves the location name, address and phones out of the
 * pickup and dropoff fields. InitialProcess then walks the collected trips, registers each
 * distinct location name, address summary and client code in _dictLocationNames, _dictAddress and
 * _dictCustomer, and calls TheFileLoadComplete. CreateTrips must come after that, since it looks
 * up every trip's address summaries and client code in those dictionaries to build the NSchTrip
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Tools
{
    class CTSImportTool : TripImportTool
    {
        /// <summary>
        /// Markers inside the name field: the text before DOBStr is the name, the text after it is
        /// the birth date, and the text after MOBStr is a mobile note. DOBStr carries its trailing
        /// space so the date text starts right at the digits.
        /// </summary>
        public const string DOBStr = "DOB: ";
        public const string MOBStr = "Mob:";

        /// <summary>
        /// Passes the raw import text to the base type and starts with the Unknown funding source,
        /// the same value LoadCTS later hands to InitalizeFundingSource.
        /// </summary>
        public CTSImportTool(String strResp) : base(strResp)
        {
             SelFundingSource = SupportedFundingSource.Unknown;
        }

        public override String GetName()
        {
            return "CTS";
        }

        /// <summary>
        /// Selects which set of pickup or dropoff property names GetPickUpDropOffInfo writes
        /// through reflection.
        /// </summary>
        enum InfoType
        {
            Pickup, DropOff
        }

        #region Public functions

        /// <summary>
        /// Parsing and dictionary setup both happen here; building the trips is the separate, later
        /// CreateTrips call.
        /// </summary>
        public override void LoadFile()
        {
            LoadCTS();
        }

        #endregion



        #region Private functions

        /// <summary>
        /// Parses each manifest section into a trip. Any exception, such as a missing field, a
        /// missing DOB marker or an unparsable date, stops the whole load at that section and skips
        /// InitialProcess, leaving only ErrorMessage set. Trips added before the failure stay in
        /// _importTrips.
        /// </summary>
        void LoadCTS()
        {
            // Load CTS Import Files 
            string strName = string.Empty;
            try
            {
                // When funding source setup fails, nothing is parsed and no ErrorMessage is set
                // here.
                if (!InitalizeFundingSource(SupportedFundingSource.Unknown, true)) { return; }

                // Each manifest header begins a new section; the text before the first header
                // forms its own section and is parsed like the rest.
                string[] arr = _importString.Split(new[] { "CTS Manifest For Transporter:" }, StringSplitOptions.None);

                for (int i = 0; i < arr.Length; i++)
                {
                    var content = arr[i];
                    // Sections containing TEXTBOX in any casing are skipped without being parsed.
                    if (content.ToUpper().Contains("TEXTBOX"))
                    {
                        continue;
                    }
                    // Line breaks become spaces so a record spread over several lines reads as one
                    // comma-separated row; tabs and doubled carriage returns are dropped.
                    content = content.Replace("\r\r", "").Replace("\r\n", " ").Replace("\t", "");
                    string[] parsedArray = content.Split(',');
                    for (int j = 1; j < parsedArray.Length; j++)
                    {
                        // A quoted value that contains commas was cut into several pieces. While
                        // the piece before j opens a quote that is not closed and piece j does not
                        // open a new one, the two are joined with a comma and a space and piece j
                        // is removed, so the pieces "AMB and  WC" become one piece "AMB,  WC".
                        if (parsedArray[j - 1].StartsWith("\"") && !parsedArray[j-1].EndsWith("\"") && !parsedArray[j].StartsWith("\"") && parsedArray[j-1].Length > 0)
                        {
                            parsedArray[j - 1] += ", " + parsedArray[j];
                            // Removes only the element at position j; matching on both value and
                            // index keeps an equal value elsewhere in the row.
                            parsedArray = parsedArray.Where((n, index) => n != parsedArray[j] || index != j).ToArray();
                            // Steps j back so the merged piece is tested again against the next
                            // piece, letting a value split at several commas be rebuilt one piece
                            // at a time.
                            j = j - 1;
                        }
                    }
                    // Quotes are stripped only after merging, since the merge test depends on
                    // them. Commas inside a rebuilt value remain, which is why fields 6 and 10 are
                    // split again below.
                    parsedArray = parsedArray.Select(pp => pp.Replace("\"", "")).ToArray();


                    LogisticareImportTrip importTrip = new LogisticareImportTrip();
                    // Fields are read by fixed position: 1 service date, 4 pickup time, 5 dropoff
                    // deadline, 6 space types, 7 name with DOB and mobile, 8 pickup, 9 dropoff, 10
                    // escorts, 11 miles, 12 booking text.
                    importTrip.ServiceDate = Convert.ToDateTime(parsedArray[1]);

                    if (parsedArray[4].Length > 0)
                    {
                        importTrip.PickupReqTime = DateTime.Parse(parsedArray[4]);
                        // Only the clock part of the parsed time is kept and placed on the service
                        // date, so 9:15 becomes the service date at 9:15:00 whatever date the
                        // parser assumed for a bare time. An empty field leaves the property
                        // untouched.
                        importTrip.PickupReqTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.PickupReqTime.Hour, importTrip.PickupReqTime.Minute, importTrip.PickupReqTime.Second);
                    }
                    if (parsedArray[5].Length > 0)
                    {
                        importTrip.DropoffNoLaterThan = DateTime.Parse(parsedArray[5]);
                        importTrip.DropoffNoLaterThan = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.DropoffNoLaterThan.Hour, importTrip.DropoffNoLaterThan.Minute, importTrip.DropoffNoLaterThan.Second);
                    }
                    // The first piece is the rider's space type; a second piece, when present, is
                    // the space type used for escorts.
                    var spaceType = parsedArray[6].Split(',');

                    importTrip.SpaceType = GetSpaceType(spaceType[0]);
                    var name = parsedArray[7].Split(new[] { DOBStr, MOBStr }, StringSplitOptions.None);
                    // All spaces are removed from the name, so "DOE, JOHN " becomes "DOE,JOHN",
                    // which ParseName later splits on the comma.
                    importTrip.CustomerName = name[0].Replace(" ", string.Empty);
                    // A name field without the DOB marker has no second element and throws, ending
                    // the load.
                    importTrip.DOB = DateTime.Parse(name[1]);
                    if (name.Length > 2)
                    {
                        // The mobile text is put back behind its Mob: label and becomes the
                        // starting text of both comments; the booking text below is appended after
                        // it.
                        importTrip.PickupComment = importTrip.DropoffComment = $"{MOBStr}{name[2]}";
                    }
                    // Each call rewrites parsedArray only at its own index, so the pickup and
                    // dropoff fields do not interfere with each other.
                    GetPickUpDropOffInfo(importTrip, parsedArray, 8, InfoType.Pickup, i);
                    GetPickUpDropOffInfo(importTrip, parsedArray, 9, InfoType.DropOff, i);
                    // The escort count sits after a comma in field 10, as in "x, ESC2" or "x,
                    // FAM1"; only that second piece is checked.
                    var esc = parsedArray[10].Split(',');
                    if (esc.Length > 1)
                    {
                        if (esc[1].Contains("ESC") || esc[1].Contains("FAM"))
                        {
                            string escortCount = string.Empty;
                            if (esc[1].Contains("ESC"))
                            {
                                escortCount = esc[1].Replace("ESC", "");
                            }
                            else if (esc[1].Contains("FAM"))
                            {
                                escortCount = esc[1].Replace("FAM", "");
                            }
                            // After the ESC or FAM label is removed, the rest must parse as an
                            // integer, so " ESC2" gives NumPCA 2. Surrounding spaces are allowed
                            // by int.Parse; any other text throws.
                            importTrip.NumPCA = int.Parse(escortCount);
                            // Escorts take the second listed space type when there is one.
                            // Otherwise they take the rider's already resolved space type, which
                            // goes through the lookup again.
                            importTrip.NumPCASpactType = GetSpaceType((spaceType.Length > 1) ? spaceType[1].Trim() : importTrip.SpaceType);
                        }
                    }
                    importTrip.ImportMiles = Convert.ToDouble(parsedArray[11]);
                    var regex = new System.Text.RegularExpressions.Regex(@"\d+", System.Text.RegularExpressions.RegexOptions.Singleline);
                    // The first run of digits in the booking text becomes AuthNo. The leftover
                    // text, without the Book Id: label and without every copy of that number, is
                    // appended after a space to both comments.
                    var matches = regex.Matches(parsedArray[12]);
                    if (matches.Count > 0)
                    {
                        importTrip.AuthNo = matches[0].Value;
                        importTrip.PickupComment += $" {parsedArray[12].Replace("Book Id:", "").Replace(importTrip.AuthNo, "")}";
                        importTrip.DropoffComment += $" {parsedArray[12].Replace("Book Id:", "").Replace(importTrip.AuthNo, "")}";
                    }
                    _importTrips.Add(importTrip);
                }

                // Reached only when every section parsed without an exception; builds the lookup
                // dictionaries from _importTrips.
                InitialProcess();
            }
            catch (System.Exception ex)
            {
                // strName is never assigned in this method, so the message reads "Error reading ",
                // a line break, and the exception text.
                ErrorMessage = "Error reading " + strName + "\r\n" + ex.Message;
            }
        }

        /// <summary>
        /// Splits one pickup or dropoff field, laid out as location name, then an address ending in
        /// a ZIP code, then phone numbers, into trip properties. The property names come from
        /// infoType and are set through reflection, so the trip type must have these string
        /// properties. The field in parsedArray is shortened in place as each part is taken off.
        /// </summary>
        private void GetPickUpDropOffInfo(LogisticareImportTrip lr, string[] parsedArray, int index , InfoType infoType,  int i)
        {
            string pickUpOrDrop = string.Empty;
            string pickUpDropPhone = string.Empty;
            string pickUpDropLocationName = string.Empty;

            string pickupForAddress = string.Empty;
            int startIndex = -1;
            var zipCodeRegex3 = new System.Text.RegularExpressions.Regex(@"\d+", System.Text.RegularExpressions.RegexOptions.Singleline);
            // The first digit in the field marks where the address starts, so everything before it
            // is the location name.
            var matchZip3 = zipCodeRegex3.Matches(parsedArray[index]);
            if (matchZip3.Count > 0)
            {
                startIndex = parsedArray[index].IndexOf(matchZip3[0].Value);
            }

            #region GetInfoPartByType
            if (infoType == InfoType.Pickup)
            {
                pickUpOrDrop = "PickupAddress";
                pickUpDropPhone = "PickupPhone";
                pickUpDropLocationName = "PickupLocationName";
            }
            else
            {
                pickUpOrDrop = "DropoffAddress";
                pickUpDropPhone = "DropoffPhone";
                pickUpDropLocationName = "DropoffLocationName";
            }
            #endregion
            #region GatherLocation 
            // Drops the character just before the first digit, normally the separating space. With
            // no digit, startIndex stays -1; with a leading digit it is 0. Either way the length
            // is negative and Substring throws, ending the whole load.
            pickupForAddress = parsedArray[index].Substring(0, startIndex -1);

            lr.GetType().GetProperty(pickUpDropLocationName).SetValue(lr, pickupForAddress, null);
            // Keeps the text from the first digit onward for the address and phone steps.
            parsedArray[index] = parsedArray[index].Substring(startIndex, parsedArray[index].Length - startIndex);
            #endregion
            #region GetPickUpDropOffAddress

            // Matches five-digit or ZIP+4 codes standing as whole words. The last match ends the
            // address, so a five-digit house number earlier in the text does not cut it short.
            var zipCodeRegex = new System.Text.RegularExpressions.Regex(@"\b\d{5}-\d{4}\b|\b\d{5}\b", System.Text.RegularExpressions.RegexOptions.Singleline);
            var matches = zipCodeRegex.Matches(parsedArray[index]);
            List<string> zipCodes = new List<string>();
            for (var j = 0; j < matches.Count; j++)
            {
                zipCodes.Add(matches[j].Value);
            }

            if (zipCodes.Count > 0)
            {
                // For "12345 Oak Rd Springfield IL 62701 217-555-0100" the ZIP matches are 12345
                // and 62701. The address runs through the end of 62701 and is stored whole, street
                // to ZIP, and removing it leaves " 217-555-0100" for the phone step. With no ZIP
                // the address property is left unset.
                var cutOffIndex = parsedArray[index].IndexOf(zipCodes.Last()) + zipCodes.Last().Length;
                var strPickupAddress = parsedArray[index].Substring(0, cutOffIndex);
                parsedArray[index] = parsedArray[index].Replace(strPickupAddress, "");
                lr.GetType().GetProperty(pickUpOrDrop).SetValue(lr, strPickupAddress, null);
            }

            #endregion
            #region GetPickPhone
            // Phone numbers must be in ddd-ddd-dddd form. The last one found is this location's
            // phone, and every copy of it is removed from the field.
            var zipCodeRegex2 = new System.Text.RegularExpressions.Regex(@"\b\d{3}-\d{3}-\d{4}\b", System.Text.RegularExpressions.RegexOptions.Singleline);
            var matchZip2 = zipCodeRegex2.Matches(parsedArray[index]);
            List<string> matchs = new List<string>();
            for (var j = 0; j < matchZip2.Count; j++)
            {
                matchs.Add(matchZip2[j].Value);
            }
            if (matchs.Count > 0)
            {
                var strPhone = matchs.Last();
                parsedArray[index] = parsedArray[index].Replace(strPhone, "");
                lr.GetType().GetProperty(pickUpDropPhone).SetValue(lr, strPhone, null);

                // For the client's home or secondary location, that same last number also becomes
                // HomePhone, and the first number, when there are two or more, becomes
                // MobilePhone. The dropoff call runs after the pickup call, so its numbers win
                // when both sides are client locations.
                if (pickupForAddress.Trim().ToUpper().Equals("CLIENT HOME") || pickupForAddress.Trim().ToUpper().Equals("CLIENT SECONDARY"))
                {
                    lr.HomePhone = strPhone;
                    if (matchs.Count > 1)
                    {
                        lr.MobilePhone = matchs.First();
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Reads a trip property by name through reflection and returns an empty string when its
        /// value is null or not a string. A name matching no property makes GetProperty return
        /// null, and the call throws.
        /// </summary>
        private string GetPropCurrentValue(LogisticareImportTrip lr, string prop)
        {
            if (!(lr.GetType().GetProperty(prop).GetValue(lr, null) is string)) return string.Empty;
            return lr.GetType().GetProperty(prop).GetValue(lr, null) as string;
        }

        /// <summary>
        /// Must run after parsing and before CreateTrips. Each dictionary keeps the first trip seen
        /// for a key, so later trips with the same location name, address summary or client code do
        /// not change the stored entry.
        /// </summary>
        void InitialProcess()
        {
            // Initialize the object and also get all the extra objects in there
            // Initialize _dictLocationNames, _dictCustomer, _dictAddress
            try
            {
                foreach (LogisticareImportTrip trip in _importTrips)
                {
                    string strLast, strFirst;
                    // CustomerName has no spaces at this point, so "DOE,JOHN" gives last name DOE
                    // and first name JOHN; a name without a comma leaves the first name empty.
                    ParseName(trip.CustomerName, out strLast, out strFirst);

                    if (string.IsNullOrEmpty(trip.ClientCode))
                    {
                        // Create a client code
                        trip.ClientCode = CreateClientCode(trip, strLast, strFirst);
                    }
                    // Always male
                    trip.Gender = "M";

                    DateTime dtTrip = trip.ServiceDate;

                    // These summaries become the _dictAddress keys. CreateTrips rebuilds them from
                    // the same five fields, so a lookup succeeds only if those fields are
                    // unchanged in between.
                    string strPickupAddr = CreateAddressSummary(trip.PickupAddress, trip.PickupAddress1, trip.PickupCity,
                        trip.PickupState, trip.PickupZip);
                    string strDropoffAddr = CreateAddressSummary(trip.DropoffAddress, trip.DropoffAddress1,
                        trip.DropoffCity, trip.DropoffState, trip.DropoffZip);

                    // Location names are registered only when non-empty, whereas address summaries
                    // are added whatever their value.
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
                    if (!string.IsNullOrEmpty(trip.DropoffLocationName) &&!_dictLocationNames.ContainsKey(trip.DropoffLocationName))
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

                    if (!_dictAddress.ContainsKey(strPickupAddr))
                    {
                        _dictAddress.Add(strPickupAddr, new NAddressLocation()
                        {
                          Address = trip.PickupAddress,
                          Address1 = trip.PickupAddress1,
                          City = trip.PickupCity,
                          State = trip.PickupState,
                          Zip = trip.PickupZip,
                          LocationName = trip.PickupLocationName
                        });
                    }
                    if (!_dictAddress.ContainsKey(strDropoffAddr))
                    {
                        _dictAddress.Add(strDropoffAddr, new NAddressLocation()
                        {
                            Address = trip.DropoffAddress,
                            Address1 = trip.DropoffAddress1,
                            City = trip.DropoffCity,
                            State = trip.DropoffState,
                            Zip = trip.DropoffZip,
                            LocationName = trip.DropoffLocationName
                        });
                    }


                    // Gender was just forced to M, so every customer created here has IsMale true
                    // and IsFemale false.
                    if (!_dictCustomer.ContainsKey(trip.ClientCode))
                    {
                        Customer newCust = new Customer
                        {
                            LastName = strLast
                            ,FirstName = strFirst
                            ,MiddleName = string.Empty
                            ,IsMale =  trip.Gender.Trim().CompareTo("M") == 0
                            ,IsFemale = trip.Gender.Trim().CompareTo("F") == 0
                            ,DateOfBirth = trip.DOB
                            ,ClientCode = trip.ClientCode
                            ,FundingSourceId = FundingSourceId
                            ,SpaceType = trip.SpaceType
                        };

                        // When pickup is at a client location, the customer's address is set from
                        // the pickup side.
                        if (trip.PickupLocationName.ToUpper().StartsWith("CLIENT"))
                        {
                            newCust.Address = trip.PickupAddress;
                            newCust.Address1 = trip.PickupAddress1;
                            newCust.City = trip.PickupCity;
                            newCust.State = trip.PickupState;
                            newCust.Zip = trip.PickupZip;
                        }

                        // Keyed by client code, so CreateTrips can find the customer for every
                        // trip, including trips that share a customer created from an earlier
                        // trip.
                        _dictCustomer.Add(trip.ClientCode, newCust);
                    }


                }  // Go for each import trip

                // Called only after every trip is registered; an exception in the loop skips it
                // and sets ErrorMessage instead.
                TheFileLoadComplete();

            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }

        }



        /// <summary>
        /// Builds one NSchTrip per imported trip, with pickup and dropoff events. It relies on
        /// InitialProcess having registered each trip's address summaries and client code; a
        /// missing key throws KeyNotFoundException, which this method does not catch.
        /// </summary>
        public override void CreateTrips()
        {
            DateTime? dtApptTime = null;
            DateTime? dtApptDate = null;

            foreach (LogisticareImportTrip importTrip in ImportTrips)
            {
                // Find locations by address
                var strPickupAdd = CreateAddressSummary(importTrip.PickupAddress, importTrip.PickupAddress1,
                    importTrip.PickupCity, importTrip.PickupState, importTrip.PickupZip);
                var strDropoffAdd = CreateAddressSummary(importTrip.DropoffAddress, importTrip.DropoffAddress1,
                    importTrip.DropoffCity, importTrip.DropoffState, importTrip.DropoffZip);

                NAddressLocation pickAddr, dropAddr;
                dtApptTime = null;
                string strTripType;

                // 11:59 PM on the service date is the will-call marker used when the pickup time
                // is blank. A pickup time of exactly midnight counts as blank too, since only a
                // nonzero hour or minute is taken.
                dtApptDate = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month,importTrip.ServiceDate.Day, 23,59,00);// NoSoonerThan is ServiceDate
               
                if (importTrip.PickupReqTime.Hour != 0 || importTrip.PickupReqTime.Minute != 0)
                {
                    dtApptDate = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.PickupReqTime.Hour, importTrip.PickupReqTime.Minute, importTrip.PickupReqTime.Second);
                }

                // A dropoff deadline likewise counts only with a nonzero hour or minute. With none
                // the trip is named Return, otherwise Appt.
                if (importTrip.DropoffNoLaterThan.Hour != 0 || importTrip.DropoffNoLaterThan.Minute != 0)
                {
                    dtApptTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.DropoffNoLaterThan.Hour, importTrip.DropoffNoLaterThan.Minute, importTrip.DropoffNoLaterThan.Second);
                }



                // Coordinates for both events come from these dictionary entries rather than from
                // the trip itself.
                pickAddr = _dictAddress[strPickupAdd];
                dropAddr = _dictAddress[strDropoffAdd];

                // Get the trip type - Appt or Return
                strTripType = (dtApptTime == null) ? "Return" : "Appt.";


                // Only the dropoff location carries a location name. The pickup comment joins the
                // four pickup comment fields with spaces, while the dropoff uses one comment
                // field. ImportDistance rounds the miles with Convert.ToInt32, which sends halves
                // to the even number, so 12.5 gives 12 and 13.5 gives 14.
                NSchTrip nTrip = new NSchTrip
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
                    RunName = String.Empty,
                    Other = String.Empty,
                    WillCallStatus = (Byte)0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = new Decimal(),
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[importTrip.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
                        Comment = $"{importTrip.PickupComment} {importTrip.PickupComment1} {importTrip.PickupComment2} {importTrip.PickupComment3}",
                        EventLocation = new NAddressLocation()
                        {
                            Address = importTrip.PickupAddress,
                            Address1 = importTrip.PickupAddress1,
                            City = importTrip.PickupCity,
                            State = importTrip.PickupState,
                            Zip = importTrip.PickupZip,
                            Phone = importTrip.PickupPhone,
                            Latitude = pickAddr.Latitude,
                            Longitude = pickAddr.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = _dictCustomer[importTrip.ClientCode].LastName + ", " + _dictCustomer[importTrip.ClientCode].FirstName + " Pickup - " + strTripType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = dtApptDate,
                        OnBoard = (short)0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.PickupPhone,
                        ReqTime = dtApptDate,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    DropoffEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
                        Comment = importTrip.DropoffComment,
                        EventLocation = new NAddressLocation()
                        {
                            Address = importTrip.DropoffAddress,
                            Address1 = importTrip.DropoffAddress1,
                            City = importTrip.DropoffCity,
                            LocationName = importTrip.DropoffLocationName,
                            State = importTrip.DropoffState,
                            Zip = importTrip.DropoffZip,
                            Phone = importTrip.DropoffPhone,
                            Latitude = dropAddr.Latitude,
                            Longitude = dropAddr.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = _dictCustomer[importTrip.ClientCode].LastName + ", " + _dictCustomer[importTrip.ClientCode].FirstName + " Dropoff - " + strTripType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = dtApptTime,
                        NoSoonerThan = null,
                        OnBoard = (short)0,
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
                    AmountPaid = new Decimal(),
                    TripGUID = Guid.Empty
                };

                // Fill in additional objects
                if (nTrip.PickupEvent.ReqTime.Value.Hour == 23 && nTrip.PickupEvent.ReqTime.Value.Minute == 59) // Will call s&c trip
                {
                    // ReqTime always holds a value here, so the checks run in order. A pickup
                    // still at 11:59 PM is marked NeedsRide even when a dropoff deadline exists,
                    // so a blank pickup with a 10:30 deadline becomes a will-call trip named Appt.
                    // Only a trip with a real pickup time and a deadline gets its pickup time
                    // replaced by GetTripApptPickupTime.
                    nTrip.WillCallStatus = (Byte)(SchAlgoLib.Model.WillCallStatus.NeedsRide);
                }
                else if (nTrip.DropoffEvent.NoLaterThan != null)
                {
                    // An appt trip - Drop off time is the Appt time
                    nTrip.PickupEvent.ReqTime = nTrip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(nTrip);
                }

                // Charges are computed from the finished trip, after the will-call and appointment
                // adjustments above.
                nTrip.TripCharges = GetTripCharges(nTrip, string.Empty);

                if (importTrip.NumPCA > 0)
                {

                    // With escorts, the empty list is replaced by a single entry holding the
                    // escort count and the escort space type; without escorts the list stays
                    // empty.
                    nTrip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
					nTrip.SpaceCountList.Add(new NSpaceTypeCount()
                    {
                        Count = importTrip.NumPCA,
                        SpaceType = new NSpaceType() {SpaceType = importTrip.NumPCASpactType}
                    });
                }

                _tripList.Add(nTrip);
            }
        }

        /// <summary>
        /// Returns the dictionary key, in its stored casing, whose uppercase form equals the input
        /// exactly. The input itself is not uppercased or trimmed, so "wc" or " WC" finds nothing.
        /// Any unmatched value, including an empty one, becomes AMB. Application.Current must be
        /// the App type or the cast throws.
        /// </summary>
        string GetSpaceType(String spaceType)
        {
            String SpaceTypeString = String.Empty;

            SpaceTypeString =  ((App)System.Windows.Application.Current).SpaceTypeDictionary.Where(d => d.Key.ToUpper().Equals(spaceType)).Select(k => k.Key).FirstOrDefault();
                
            if (String.IsNullOrEmpty(SpaceTypeString))
            {
                SpaceTypeString = "AMB";
            }
            return SpaceTypeString;
        }

        /// <summary>
        /// Takes the first non-empty comma piece, trimmed, as the last name and the next one as the
        /// first name, ignoring any later pieces. "DOE,JOHN,JR" gives DOE and JOHN, and ",JOHN"
        /// gives last name JOHN with no first name. A whitespace-only piece trims to empty and is
        /// then overwritten by the next piece.
        /// </summary>
        void ParseName(String customerName, out String last, out String first)
        {
            last = first = String.Empty;

            string[] nameArray = customerName.Split(',');

            for (int i = 0; i < nameArray.Length; i++)
            {
                if (!String.IsNullOrEmpty(nameArray[i]))
                {
                    if (String.IsNullOrEmpty(last))
                    {
                        last = nameArray[i].Trim();
                    }
                    else if (String.IsNullOrEmpty(first))
                    {
                        first = nameArray[i].Trim();
                    }
                }
            }
        }

        #endregion

    }
}
