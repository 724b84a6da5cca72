/*
 * Imports trip records for one funding source and turns them into scheduled trips, taking either
 * delimited text or a list that is already built. LoadFile splits the text into lines and maps
 * each column by position onto a LogisticareImportTrip, keeping rows that carry an auth number;
 * SetImportTripFromAPI takes a list instead. Both entry points then run InitialProcess, which
 * normalises gender and client codes and fills the shared address, location-name and customer
 * dictionaries before signalling that the load is complete. CreateTrips must run after that,
 * because it looks up each row's addresses and customer in those dictionaries to build one
 * NSchTrip with a pickup and a dropoff event. Rows that fail are recorded in badRecords and
 * skipped, while a failure outside a row sets ErrorMessage.
 */
using System;
using System.Linq;
using System.Windows;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using SchAlgoLib.Model;
using SVModel;
using CymeVel.Utils;


using static SchAlgoLib.Model.RunEventEnum;
using System.Collections.ObjectModel;
using System.Security.Cryptography;

namespace CymeVel.Tools
{
    public class VallenexTripTool : TripImportTool
    {       
        /// <summary>
        /// Holds the application's own space type objects after the constructor has removed their
        /// spaces, so the lookups in InitialProcess can match text such as BARIATRICSTRETCHER
        /// whether or not the description was written with spaces.
        /// </summary>
        List<NSpaceType> modifiedDescriptions = new List<NSpaceType>();
        public VallenexTripTool(string strResp) : base(strResp)
        {
            SelFundingSource = SupportedFundingSource.Logisticare;
            // Descriptions are changed in place on the objects the application holds, so any later
            // reader of those objects also sees them without spaces.
            foreach (NSpaceType ns in ((App)Application.Current).SpaceTypes)
            {
                ns.Description = ns.Description.Replace(" ", "");
                modifiedDescriptions.Add(ns);
            }

        }
        /// <summary>
        /// Returns the name of the funding source this tool imports for, matching the
        /// SupportedFundingSource value the constructor selects.
        /// </summary>
        public override string GetName()
        {
            return "Logisticare";
        }
        /// <summary>
        /// Second stage of loading: walks _importTrips in order and registers each row's customer
        /// and addresses so CreateTrips can later find them by key. A row that throws is logged to
        /// badRecords with its 1-based row number and customer name, and the loop goes on. An error
        /// outside the loop records the last row number in ErrorMessage and skips
        /// TheFileLoadComplete.
        /// </summary>
        private void InitialProcess()
        {
            int row = 0;
            try
            {
                // Resolves the site-specific space type codes once, before the loop. Each lookup
                // takes the first upper-cased description that matches and yields null when none
                // does, which the switch below treats as a signal to use the fallback.
                string stretcherType = modifiedDescriptions.Where(x => x.Description.ToUpper().Equals("STRETCHER")).Select(x => x.SpaceType).FirstOrDefault();
                string bariatricStretcherType = modifiedDescriptions.Where(x => x.Description.ToUpper().Contains("BARIATRICSTRETCHER")).Select(x => x.SpaceType).FirstOrDefault();
                string bariatricWheelchairType = modifiedDescriptions.Where(x => x.Description.ToUpper().Contains("BARIATRICWHEELCHAIR")).Select(x => x.SpaceType).FirstOrDefault();
                string specialWheelchairType = modifiedDescriptions.Where(x => x.Description.ToUpper().Contains("SPECIALWHEELCHAIR")).Select(x => x.SpaceType).FirstOrDefault();
                // Any description containing ADD matches here, so the first such space type in the
                // list wins.
                string additionalType = modifiedDescriptions.Where(x => x.Description.ToUpper().Trim().Contains("ADD")).Select(x => x.SpaceType).FirstOrDefault();
                // Fallbacks for when no description matched: STR if a space type with that code
                // exists, otherwise WCH. The bariatric stretcher fallback is BSTR if present,
                // otherwise whatever the plain stretcher fallback resolved to. For example, with
                // only AMB and WCH defined, both fallbacks become WCH.
                string defaultStretcherType = modifiedDescriptions.Where(x => x.SpaceType == "STR").Count() > 0 ? "STR" : "WCH";
                string defaultBariatricStretcherType = modifiedDescriptions.Where(x => x.SpaceType == "BSTR").Count() > 0 ? "BSTR" : defaultStretcherType;
                SpaceTypeUtils spaceTypeUtils = new SpaceTypeUtils();
                foreach (LogisticareImportTrip trip in _importTrips)
                {
                    ++row;
                    try
                    {
                        // A blank gender defaults to M; any other value is trimmed and upper-cased
                        // so the M/F comparisons below are exact.
                        trip.Gender = string.IsNullOrWhiteSpace(trip.Gender) ? "M" : trip.Gender.Trim().ToUpper();
                        ParseName(trip.CustomerName, out string last, out string first, out string middle);
                        // A missing client code, or one that fails IsValidClientCode, is replaced
                        // by one built from the row and the parsed name, so every row has a
                        // _dictCustomer key before the customer lookup below.
                        if (string.IsNullOrEmpty(trip.ClientCode) || !IsValidClientCode(trip.ClientCode))
                        {
                            trip.ClientCode = CreateClientCode(trip, last, first);
                        }
                        // These summary strings are the dictionary keys that CreateTrips rebuilds
                        // from the same five fields to fetch the stored locations, so both stages
                        // must build them identically.
                        string keyPickup = CreateAddressSummary(trip.PickupAddress, trip.PickupAddress1, trip.PickupCity, trip.PickupState, trip.PickupZip);
                        string keyDropoff = CreateAddressSummary(trip.DropoffAddress, trip.DropoffAddress1, trip.DropoffCity, trip.DropoffState, trip.DropoffZip);

                        // The first row that names a location decides its stored address; later
                        // rows with the same name but a different address leave the entry
                        // unchanged.
                        if (!(string.IsNullOrEmpty(trip.PickupLocationName)) && (!_dictLocationNames.ContainsKey(trip.PickupLocationName)))
                        {
                            _dictLocationNames.Add(trip.PickupLocationName,
                                new NAddressLocation() { Address = trip.PickupAddress, Address1 = trip.PickupAddress1, City = trip.PickupCity,
                                    State = trip.PickupState, Zip = trip.PickupZip, LocationName = trip.PickupLocationName});
                        }
                        if (!(string.IsNullOrEmpty(trip.DropoffLocationName)) && (!_dictLocationNames.ContainsKey(trip.DropoffLocationName)))
                        {
                            _dictLocationNames.Add(trip.DropoffLocationName,
                                   new NAddressLocation() { Address = trip.DropoffAddress, Address1 = trip.DropoffAddress1, City = trip.DropoffCity,
                                       State = trip.DropoffState, Zip = trip.DropoffZip, LocationName = trip.DropoffLocationName });
                        }

                        // The address dictionary follows the same first-one-wins rule, so the
                        // stored entry keeps the location name of the first row that used that
                        // address.
                        if (!_dictAddress.ContainsKey(keyPickup))
                        {
                            _dictAddress.Add(keyPickup,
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

                        if (!_dictAddress.ContainsKey(keyDropoff))
                        {
                            _dictAddress.Add(keyDropoff,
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

                        // A client code seen for the first time creates the customer from this
                        // row; later rows with the same code only extend that customer in the else
                        // branch.
                        if (!(_dictCustomer.ContainsKey(trip.ClientCode)))
                        {
                            Customer cust = new Customer();
                            cust.LastName = last;
                            cust.FirstName = first;
                            cust.MiddleName = middle;
                            // Gender values other than M and F leave both flags false.
                            cust.IsMale = trip.Gender.Trim().CompareTo("M") == 0;
                            cust.IsFemale = trip.Gender.Trim().CompareTo("F") == 0;                        

                            cust.DateOfBirth = trip.DOB;

                            cust.ClientCode = trip.ClientCode;
                            cust.FundingSourceId = FundingSourceId;

                            // PrivateComment starts as the upper-cased pickup and dropoff
                            // addresses joined by a semicolon, e.g. '12 MAIN ST;40 OAK AVE', and
                            // collects further distinct addresses from later rows.
                            cust.PrivateComment = trip.PickupAddress.ToUpper() + ";" + trip.DropoffAddress.ToUpper();

                            // The shared space type helper decides first; the raw code switch runs
                            // only when it returns null or empty.
                            var determinedType = spaceTypeUtils.DetermineSpaceTypeFromImport(trip, true);
                            if (!String.IsNullOrEmpty(determinedType))
                            {
                                cust.SpaceType = determinedType;
                            } else
                            switch (trip.SpaceType.ToUpper().Trim())
                            {
                                case "WC":
                                case "W":
                                case "WMAV":
                                    cust.SpaceType = "WCH";
                                    break;
                                case "A":
                                    cust.SpaceType = "AMB";
                                    break;
                                case "BS":
                                    // BS prefers a space type whose description contains
                                    // BARIATRICSTRETCHER; without one it falls back to BSTR, then
                                    // to the plain stretcher fallback.
                                    cust.SpaceType = string.IsNullOrEmpty(bariatricStretcherType) ? defaultBariatricStretcherType : bariatricStretcherType;
                                    break;
                                case "BW":
                                    cust.SpaceType = string.IsNullOrEmpty(bariatricWheelchairType) ? "WCH" : bariatricWheelchairType;
                                    break;
                                // VS and S map the same way: to the space type described exactly
                                // as STRETCHER, else to the stretcher fallback.
                                case "VS":
                                    cust.SpaceType = string.IsNullOrEmpty(stretcherType) ? defaultStretcherType : stretcherType;
                                    break;
                                case "S":
                                    cust.SpaceType = string.IsNullOrEmpty(stretcherType) ? defaultStretcherType : stretcherType;
                                    break;
                                case "ADD":
                                case "AMAV":
                                    cust.SpaceType = string.IsNullOrEmpty(additionalType) ? "AMB" : additionalType;
                                    break;
                                case "AMBU":
                                    cust.SpaceType = "AMBU";
                                    break;
                                case "SRW":
                                    cust.SpaceType = string.IsNullOrEmpty(specialWheelchairType) ? "WCH" : specialWheelchairType;
                                    break;
                                // Unrecognised codes, including an empty one, become ambulatory.
                                default:
                                    cust.SpaceType = "AMB";
                                    break;
                            }
                            // The home address comes from whichever end of the trip is named as a
                            // residence, with pickup checked first. If neither end is, the
                            // customer is stored without an address, and a later row may fill it
                            // in.
                            if (trip.PickupLocationName.ToUpper().StartsWith("RESIDENCE"))
                            {
                                cust.Address = trip.PickupAddress;
                                cust.Address1 = trip.PickupAddress1;
                                cust.City = trip.PickupCity;
                                cust.State = trip.PickupState;
                                cust.Zip = trip.PickupZip;
                            }
                            else if (trip.DropoffLocationName.ToUpper().StartsWith("RESIDENCE"))
                            {
                                cust.Address = trip.DropoffAddress;
                                cust.Address1= trip.DropoffAddress1;
                                cust.City = trip.DropoffCity;
                                cust.State = trip.DropoffState;
                                cust.Zip = trip.DropoffZip;
                            }
                            _dictCustomer.Add(trip.ClientCode, cust);
                        }
                        else
                        {
                            // This is a substring test, so an address already present anywhere in
                            // PrivateComment, even inside a longer address, is not appended again.
                            // For example, a later trip to '9 ELM RD' turns '12 MAIN ST;40 OAK
                            // AVE' into '12 MAIN ST;40 OAK AVE;9 ELM RD'.
                            if (!_dictCustomer[trip.ClientCode].PrivateComment.Contains(trip.PickupAddress.ToUpper()))
                            {
                                _dictCustomer[trip.ClientCode].PrivateComment = _dictCustomer[trip.ClientCode].PrivateComment +
                                 ";" + trip.PickupAddress.ToUpper();
                            }
                            if (!_dictCustomer[trip.ClientCode].PrivateComment.Contains(trip.DropoffAddress.ToUpper()))
                            {
                                _dictCustomer[trip.ClientCode].PrivateComment = _dictCustomer[trip.ClientCode].PrivateComment +
                                  ";" + trip.DropoffAddress.ToUpper();
                            }
                            // For an existing customer, only a pickup residence can fill the
                            // address, and only when no address was set yet.
                            if (string.IsNullOrEmpty(_dictCustomer[trip.ClientCode].Address) &&
                                trip.PickupLocationName.ToUpper().StartsWith("RESIDENCE"))
                            {
                                _dictCustomer[trip.ClientCode].Address = trip.PickupAddress;
                                _dictCustomer[trip.ClientCode].Address1 = trip.PickupAddress1;
                                _dictCustomer[trip.ClientCode].City = trip.PickupCity;
                                _dictCustomer[trip.ClientCode].State = trip.PickupState;
                                _dictCustomer[trip.ClientCode].Zip = trip.PickupZip;
                            }
                        }
                    }
                    catch
                    {
                        // Per-row failures, such as a null name or address, are logged here, and
                        // the next row is still processed.
                        badRecords.Add(string.Format("Row Number: {0} - Customer Name: {1}", row, trip.CustomerName));
                    }
                }
                // Reached only when the whole loop finished without an exception escaping it.
                TheFileLoadComplete();
            }
            catch (Exception ex)
            {
                ErrorMessage = "Row Number:" + row + "\r\n" + ex.Message;
            }
        }
        /// <summary>
        /// Accepts two shapes of code. A code without hyphens must be longer than six characters,
        /// all digits, and not ten zeros: '1234567' passes, while '123456' and '12345AB' fail. A
        /// hyphenated code passes when every part parses as an int: '12-345' passes, while
        /// '12--345' and '-5' fail on the empty part, and a part too large for int also fails.
        /// </summary>
        private bool IsValidClientCode(string clientCode)
        {
            try
            {
                int result;
                string[] parts = clientCode.Split('-');
                if (parts.Length == 1)
                {
                    if (clientCode.Length > 6)
                    {
                        for (int i = 0; i < clientCode.Length; i++)
                        {
                            // This check sits inside the loop but does not depend on i, so it
                            // decides the result on the first pass.
                            if (clientCode.Equals("0000000000"))
                            {
                                return false;
                            }
                            else
                            {
                                if (!char.IsDigit(clientCode[i]))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                    return true;                    
                }                
                // Hyphenated codes have no length rule, so '1-2' is accepted.
                foreach (string part in parts)
                {
                    if (!(int.TryParse(part,out result)))
                    {                       
                        return false;
                    }
                }
                return true;               
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Parses the raw import text. InitalizeFundingSource must succeed first; otherwise the
        /// method returns without parsing. Lines are split on '\n' only, each line is broken into
        /// columns by ParseLine and mapped by position, and InitialProcess runs only when no
        /// exception reached the outer handler.
        /// </summary>
        public override void LoadFile()
        {
            int row = 0;
            // Counts columns across all lines and is never reset per line, so the error message
            // reports a running total rather than a position within the row.
            int element = 0;
            try
            {
                if (!(InitalizeFundingSource(SupportedFundingSource.Logisticare, true)))
                {
                    return;
                }

                // this is done so we can detect any columns that contain miles to use for import distance
                IsImportedDistance(FundingSourceId);

                // row is 1-based and counts every line, including lines that are skipped or logged
                // as bad.
                foreach (var (line, index) in _importString.Split('\n').Select((v, i) => (v, i)))
                {
                    String oneLine = line;
                    row++;
                    List<string> columns = ParseLine(oneLine);
                    try
                    {
                        LogisticareImportTrip trip = new LogisticareImportTrip();
                        int i = 0;

                        // i is the column position within this line. The switch maps it to a trip
                        // field, and positions without a case, such as 38 or anything past 41, are
                        // ignored.
                        foreach (string item in columns)
                        {
                            element++;

                            String col = item.Trim();
                            
                            switch (i)
                            {

                                // Column 0 is stored in DropoffComment, and column 18 is later
                                // appended after a '|' so CreateTrips can split the two apart
                                // again.
                                case 0:
                                    trip.DropoffComment = col;
                                    break;
                                case 1:
                                    trip.AuthNo = col;
                                    break;
                                case 2:
                                    // The service date must be read before the time columns,
                                    // because columns 14 and 23 take their date part from it. A
                                    // value that DateTime.Parse cannot read sends the line to
                                    // badRecords.
                                    trip.ServiceDate = DateTime.Parse(col);
                                    break;
                                case 3:
                                    trip.SpaceType = col;
                                    break;
                                case 4:
                                    trip.CustomerName = col;
                                    break;
                                case 5:
                                    trip.DaysOfWeek = col;
                                    break;
                                case 6:
                                    trip.PickupLocationName = col;
                                    break;
                                case 7:
                                    trip.PickupAddress = col;
                                    break;
                                case 8:
                                    trip.PickupAddress1 = col;
                                    break;
                                case 9:
                                    trip.PickupComment = col;
                                    break;
                                case 10:
                                    trip.PickupCity = col;
                                    break;
                                case 11:
                                    trip.PickupState = col;
                                    break;
                                case 12:
                                    // Four-digit ZIP codes get a leading zero, so '2134' becomes
                                    // '02134'; other lengths are kept as read.
                                    trip.PickupZip = string.IsNullOrEmpty(col) ? string.Empty :
                                        col.Length == 4 ? "0" + col : col;
                                    break;
                                case 13:
                                    trip.PickupPhone = col;
                                    break;
                                case 14:
                                    // Only the time of day is taken from this column and placed on
                                    // the service date, so a value of '14:30' gives 14:30 on the
                                    // service date.
                                    DateTime pickupReqTime = DateTime.Parse(col);
                                    trip.PickupReqTime = new DateTime(trip.ServiceDate.Year,
                                                                trip.ServiceDate.Month,
                                                                trip.ServiceDate.Day,
                                                                pickupReqTime.Hour,
                                                                pickupReqTime.Minute,
                                                                pickupReqTime.Second);
                                    break;
                                case 15:
                                    trip.DropoffLocationName = col;
                                    break;
                                case 16:
                                    trip.DropoffAddress = col;
                                    break;
                                case 17:
                                    trip.DropoffAddress1 = col;
                                    break;
                                case 18:
                                    trip.DropoffComment = trip.DropoffComment + "|" + col;
                                    break;
                                case 19:
                                    trip.DropoffCity = col;
                                    break;
                                case 20:
                                    trip.DropoffState = col;
                                    break;
                                case 21:
                                    trip.DropoffZip = string.IsNullOrEmpty(col) ? string.Empty :
                                        col.Length == 4 ? "0" + col : col;
                                    break;
                                case 22:
                                    trip.DropoffPhone = col;
                                    break;
                                case 23:
                                    // As with column 14, the deadline keeps only its time of day,
                                    // placed on the service date.
                                    DateTime dropoffNoLaterThan = DateTime.Parse(col);
                                    trip.DropoffNoLaterThan = new DateTime(trip.ServiceDate.Year,
                                                                trip.ServiceDate.Month,
                                                                trip.ServiceDate.Day,
                                                                dropoffNoLaterThan.Hour,
                                                                dropoffNoLaterThan.Minute,
                                                                dropoffNoLaterThan.Second);
                                    //handle the #3 case
                                    if ((trip.PickupReqTime.Hour == 23) &&
                                        (trip.PickupReqTime.Minute == 59) &&
                                        (trip.DropoffNoLaterThan.Hour == 0))
                                    {
                                        // A 23:59 pickup paired with a deadline in the midnight
                                        // hour resets both times to midnight of the service date.
                                        // CreateTrips reads that as no deadline and as a will-call
                                        // pickup at its 23:59 default.
                                        trip.PickupReqTime = trip.DropoffNoLaterThan = trip.ServiceDate;
                                    }
                                    break;
                                case 24:
                                    // Column 24 is only checked for exactly 00:00:00. In that case
                                    // the deadline is set equal to the pickup time, and
                                    // CreateTrips then drops any deadline that equals the pickup
                                    // time.
                                    DateTime serviceTime = DateTime.Parse(col);
                                    //handle the #2 case
                                    if (serviceTime.Hour == 0 &&
                                        serviceTime.Minute == 0 &&
                                        serviceTime.Second == 0)
                                    {
                                        trip.DropoffNoLaterThan = trip.PickupReqTime;
                                    }
                                    break;
                                case 25:
                                    trip.DOB = DateTime.Parse(col);
                                    break;
                                case 26:
                                    // Convert.ToInt32 throws on empty or non-numeric age text,
                                    // which sends the line to badRecords.
                                    trip.Age = Convert.ToInt32(col);
                                    break;
                                case 27:
                                    trip.Gender = col;
                                    break;
                                case 28:
                                    trip.HomePhone = col;
                                    break;
                                case 29:
                                    trip.CoPay = col;
                                    break;
                                case 30:
                                    // A non-numeric PCA count is ignored rather than rejecting the
                                    // line, leaving NumPCA as it was.
                                    try
                                    {
                                        trip.NumPCA = Convert.ToInt32(col);
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                case 31:
                                    trip.AdultEscort = col;
                                    break;
                                case 32:
                                    trip.ChildEscort = col;
                                    break;
                                case 33:
                                    string result = Regex.Replace(col.ToString(), @"[^0-9/.]+", "");
                                    if (result.Any(char.IsDigit))
                                    {
                                        trip.ImportMiles = Convert.ToDouble(result);
                                    }
                                    break;
                                case 34:
                                    trip.PickupComment1 = col;
                                    break;
                                case 35:
                                    trip.PickupComment2 = col;
                                    break;
                                case 36:
                                    trip.PickupComment3 = col;
                                    break;
                                case 37:
                                    trip.PickupComment4 = col;
                                    break;
                                case 39:
                                    // A value containing '-to-', in any case, is treated as a
                                    // route note and placed in front of the existing pickup
                                    // comment, so 'Home-to-Clinic' with comment 'gate' gives
                                    // 'Home-to-Clinic, gate'. Any other value, including an empty
                                    // one, becomes the client code, and InitialProcess replaces an
                                    // empty or invalid code with a generated one.
                                    if (!string.IsNullOrEmpty(col) && col.ToLower().Contains("-to-"))
                                    {
                                        string tempComment = trip.PickupComment;
                                        trip.PickupComment = col;
                                        trip.PickupComment += (string.IsNullOrEmpty(tempComment) ? string.Empty :
                                            ", " + tempComment);
                                    }
                                    else
                                    {
                                        trip.ClientCode = col;
                                    }
                                    break;
                                case 40:
                                    trip.Field1 = col;
                                    break;
                                case 41:
                                    // Columns 40 and 41 are joined with a semicolon into Field1,
                                    // which CreateTrips copies into the trip's Other field.
                                    trip.Field1 = trip.Field1 + ";" + col;
                                    break;
                                default:
                                    break;
                            }
                            i++;
                        }
                        // Lines without an auth number are dropped without being reported as bad.
                        if (!(string.IsNullOrEmpty(trip.AuthNo)))
                        {
                            _importTrips.Add(trip);
                        }
                    }
                    catch
                    {
                        // Reports the customer name from column 4. If the line has fewer than five
                        // columns, this indexer throws as well; that exception reaches the outer
                        // handler and ends the load.
                        badRecords.Add(string.Format("Row Number {0} - Customer Name: {1}", row, columns[4]));
                    }
                }
            }
            catch (Exception ex)
            {
                // After an error outside a single line, InitialProcess is skipped.
                ErrorMessage = "Error row " + row + " column " + element + " - " + ex.Message;
                return;
            }
            InitialProcess();
        }
        /// <summary>
        /// Alternative entry point that replaces the parsed rows with a list built elsewhere, then
        /// runs the same setup and InitialProcess as a file load. The list is stored even when
        /// setup fails; in that case the method returns false and InitialProcess does not run.
        /// </summary>
        public bool SetImportTripFromAPI(List<LogisticareImportTrip> list)
        {
            _importTrips = list;
            if (!(InitalizeFundingSource(SupportedFundingSource.Logisticare, true)))
            {
                return false;
            }
            InitialProcess();
            return true;
        }
        /// <summary>
        /// Builds one NSchTrip per import row and adds it to _tripList. Midnight times mean 'not
        /// given': a pickup at 00:00 becomes 23:59 on the service date, which marks the trip as
        /// will-call, and a dropoff deadline at 00:00 is dropped. Address and customer lookups use
        /// the same keys as InitialProcess and throw for any row that step did not register.
        /// </summary>
        public override void CreateTrips()
        {
            DateTime? dropoffNoLaterThan = null;
            DateTime? pickupNoSoonerThan = null;

            foreach (LogisticareImportTrip item in ImportTrips)
            {
                string keyPickup = CreateAddressSummary(item.PickupAddress, item.PickupAddress1, item.PickupCity, item.PickupState, item.PickupZip);
                string keyDropoff = CreateAddressSummary(item.DropoffAddress, item.DropoffAddress1, item.DropoffCity, item.DropoffState, item.DropoffZip);
                // Reset for each row so that a deadline from the previous row never carries over.
                dropoffNoLaterThan = null;

                // The default pickup time is 23:59 on the service date. Any pickup time whose hour
                // or minute is not zero replaces it, so 08:15 stays 08:15 while 00:00 keeps the
                // default.
                pickupNoSoonerThan = new DateTime(item.ServiceDate.Year, item.ServiceDate.Month, item.ServiceDate.Day, 23, 59, 0);
                if ((item.PickupReqTime.Hour != 0) || (item.PickupReqTime.Minute != 0))
                {
                    pickupNoSoonerThan = new DateTime(item.ServiceDate.Year, item.ServiceDate.Month,
                        item.ServiceDate.Day, item.PickupReqTime.Hour, item.PickupReqTime.Minute, item.PickupReqTime.Second);
                }
                if ((item.DropoffNoLaterThan.Hour != 0) || (item.DropoffNoLaterThan.Minute != 0))
                {
                    dropoffNoLaterThan = new DateTime(item.ServiceDate.Year, item.ServiceDate.Month,
                        item.ServiceDate.Day, item.DropoffNoLaterThan.Hour, item.DropoffNoLaterThan.Minute, item.DropoffNoLaterThan.Second);
                }
                // A deadline equal to the pickup time carries no information, so it is removed;
                // this is how a 00:00:00 service time in column 24 ends up with no deadline.
                if ((dropoffNoLaterThan.HasValue) &&
                    (pickupNoSoonerThan.HasValue) &&
                    (dropoffNoLaterThan == pickupNoSoonerThan))
                {
                    dropoffNoLaterThan = null;
                }
                NAddressLocation addressPickup = _dictAddress[keyPickup];
                NAddressLocation addressDropoff = _dictAddress[keyDropoff];

                // Only appointment trips keep a deadline, which requires both a dropoff time and
                // an auth number containing '-A', matched case-sensitively. For example, '123-A'
                // with a 10:30 deadline becomes 'Appt.', while '123-B' with the same deadline
                // becomes 'Return' and loses the deadline.
                string appointmentType = "Return";
                if (dropoffNoLaterThan.HasValue && item.AuthNo.Contains("-A"))
                {
                    appointmentType = "Appt.";
                }
                else
                {
                    dropoffNoLaterThan = null;
                }
                // DropoffComment holds column 0, then '|' and column 18. The dropoff event gets
                // column 18 followed by ', ' and column 0, or just column 0 when column 18 is
                // empty, while column 0 alone goes to GetTripCharges. A '|' inside column 0 would
                // shift these parts.
                string[] subParts = item.DropoffComment.Split('|');
                string dispatchPickupComment = string.Empty;
                string dispatchDropoffComment = string.Empty;
                if (subParts.Length > 0)
                {
                    dispatchPickupComment = subParts[0];
                    dispatchDropoffComment = subParts[0];
                }
                if (subParts.Length > 1)
                {
                    dispatchPickupComment = subParts[1] + ((!string.IsNullOrEmpty(subParts[1])) ? ", " : string.Empty) + subParts[0];
                }
                // The new trip starts unscheduled, with no run, distance or charges.
                // ImportDistance rounds the miles with Convert.ToInt32, which rounds halves to the
                // even neighbour, so 12.5 gives 12 and 13.5 gives 14.
                NSchTrip newTrip = new NSchTrip
                {
                    AuthNo = item.AuthNo,
                    Customer = this._dictCustomer[item.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(item.ImportMiles),
                    ImportDistanceDouble = item.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = item.ServiceDate,
                    RunName = string.Empty,
                    Other = string.IsNullOrEmpty(item.Field1) ? string.Empty : item.Field1,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new ObservableCollection<TripCharge>(),
                    TripCharge = 0,
                    TripBillingAdjustments = new ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(0, 0, 0, 0),
                    SpaceType = this._dictCustomer[item.ClientCode].SpaceType,
                    SpaceCountList = new ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent
                    {
                        CustomerId = this._dictCustomer[item.ClientCode].CustomerId,
                        Comment = item.PickupComment + " " + item.PickupComment1 + " " + item.PickupComment2 + " " + item.PickupComment3,
                        EventLocation = new NAddressLocation
                        {
                            Address = item.PickupAddress,
                            Address1 = item.PickupAddress1,
                            City = item.PickupCity,
                            LocationName = item.PickupLocationName,
                            State = item.PickupState,
                            Zip = item.PickupZip,
                            Phone = item.PickupPhone,
                            Latitude = addressPickup.Latitude,
                            Longitude = addressPickup.Longitude
                        },
                        EventType = RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = item.CustomerName + " Pickup - " + appointmentType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = pickupNoSoonerThan,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = item.PickupPhone,
                        ReqTime = pickupNoSoonerThan,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0.0,
                    DropoffEvent = new NSchEvent
                    {
                        CustomerId = this._dictCustomer[item.ClientCode].CustomerId,
                        Comment = dispatchPickupComment,
                        EventLocation = new NAddressLocation
                        {
                            Address = item.DropoffAddress,
                            Address1 = item.DropoffAddress1,
                            City = item.DropoffCity,
                            LocationName = item.DropoffLocationName,
                            State = item.DropoffState,
                            Zip = item.DropoffZip,
                            Phone = item.DropoffPhone,
                            Latitude = addressDropoff.Latitude,
                            Longitude = addressDropoff.Longitude
                        },
                        EventType = RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = item.CustomerName + " Dropoff - " + appointmentType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = dropoffNoLaterThan,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = item.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    DriverEmployeeId = new int?(0),
                    DistanceSort = 0.0,
                    Distance = 0.0,
                    CreByObject = new CreBy(),
                    Caller = ((!string.IsNullOrEmpty(item.DaysOfWeek)) ? item.DaysOfWeek.Trim() : string.Empty),
                    AmountPaid = 0,
                    TripGUID = Guid.Empty
                };
                // ReqTime always has a value here because pickupNoSoonerThan is never null. A
                // 23:59 pickup marks a will-call trip: its comment gets a 'Will Call' prefix and
                // WillCallStatus becomes 1. Otherwise, when the dropoff has a deadline, the pickup
                // request and earliest times are replaced by the time GetTripApptPickupTime
                // derives from the finished trip.
                if ((newTrip.PickupEvent.ReqTime.Value.Hour == 23) &&
                    (newTrip.PickupEvent.ReqTime.Value.Minute == 59))
                {
                    newTrip.PickupEvent.Comment = "Will Call" + 
                        ((!(string.IsNullOrEmpty(newTrip.PickupEvent.Comment)) ? 
                        " - " + newTrip.PickupEvent.Comment : string.Empty));
                    newTrip.WillCallStatus = 1;
                }
                else if (newTrip.DropoffEvent.NoLaterThan.HasValue)
                {
                    newTrip.PickupEvent.NoSoonerThan = newTrip.PickupEvent.ReqTime = this.GetTripApptPickupTime(newTrip);
                }
                // Charges are computed from the finished trip together with the column 0 text.
                newTrip.TripCharges = GetTripCharges(newTrip, dispatchDropoffComment);
                // A positive PCA count adds a single AMB space count entry of that size, so NumPCA
                // 2 adds one AMB entry with Count 2.
                if (item.NumPCA > 0)
                {
                    newTrip.SpaceCountList = new ObservableCollection<NSpaceTypeCount>();
                    newTrip.SpaceCountList.Add(new NSpaceTypeCount
                    {
                        Count = item.NumPCA,
                        SpaceType = new NSpaceType
                        {
                            SpaceType = "AMB"
                        }
                    });
                }
                _tripList.Add(newTrip);
            }
        }

        /// <summary>
        /// Splits a name into last, first and middle parts. With exactly one comma, the text before
        /// it is the last name, the last word after it is the middle name, and all earlier words
        /// are joined as the first name: 'Smith, Mary Ann Lee' gives last Smith, first 'Mary Ann',
        /// middle Lee, while 'Smith, John' gives first John and no middle name. Any other form
        /// takes the first three non-empty tokens, split on spaces and commas, as last, first and
        /// middle, so 'John Smith' yields last John and first Smith, and any extra tokens are
        /// ignored.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            string[] parts = customerName.Split(',');
            if (parts.Length == 2)
            {
                last = parts[0].Trim();
                List<string> middles = new List<string>(parts[1].Trim().Split(' '));
                if (middles.Count == 1)
                {
                    first = middles[0].Trim();
                }
                else
                {
                    middle = middles[middles.Count - 1].Trim();
                    for (int i = 0; i < middles.Count - 1; i++)
                    {
                        first = first + (first.Length > 0 ? " " : string.Empty) + middles[i].Trim();
                    }
                }
            }
            else
            {
                parts = customerName.Split(new char[] { ' ' , ','});
                for (int i = 0; i < parts.Length; i++)
                {
                    if (!(string.IsNullOrEmpty(parts[i])))
                    {
                        if (string.IsNullOrEmpty(last))
                        {
                            last = parts[i];
                        }
                        else if (string.IsNullOrEmpty(first))
                        {
                            first = parts[i];
                        }
                        else if (string.IsNullOrEmpty(middle))
                        {
                            middle = parts[i];
                        }
                    }
                }
            }
        }
    }
}
