/*
 * Imports a TMS trip file into scheduling trips in three stages. LoadFile treats the first line of
 * _importString as a header, maps each later row's columns by position onto a
 * LogisticareImportTrip, keeps only rows with a usable authorization number, and checks each kept
 * row's mileage against the funding source's distance setting. If every row passes, InitialProcess
 * fills the shared _dictLocationNames, _dictAddress and _dictCustomer tables and signals
 * completion through TheFileLoadComplete. CreateTrips later rebuilds the same address-summary and
 * client-code keys to look up those tables, so it expects InitialProcess to have run. Problems are
 * reported through ErrorMessage, or through a confirmation box, rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using SVModel;
using Microsoft.Win32;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Data;
using SchAlgoLib.Model;


namespace CymeVel.Tools
{
    /// <summary>
    /// TMS-specific importer; the base TripImportTool supplies the parsing helpers, the
    /// funding-source checks and the shared trip lists and dictionaries used here.
    /// </summary>
    public class TMSTripTool : TripImportTool
    {
        /// <summary>
        /// Label that identifies this importer; it is the same name as the SupportedFundingSource
        /// value used below.
        /// </summary>
        public override string GetName()
        {
            return "TMS";
        }

        /// <summary>
        /// Builds the import-trip list from the raw text. It can stop early on an imported-distance
        /// error or a cancelled warning. In those cases InitialProcess is not called, so no lookup
        /// tables are built and TheFileLoadComplete is not signalled.
        /// </summary>
        public override void LoadFile()
        {
            // A false result from the funding-source setup ends the load before any row is read.
            if (!InitalizeFundingSource(SupportedFundingSource.TMS, true)) return;

            var lines = this._importString.Split('\n');
            // Ensures the routed-distance warning box appears at most once per file, on the first
            // row that triggers it.
            var showMessage = false;
            // Index 0 is the header row, so parsing starts at 1; i is also the "Line Number" shown
            // in messages, where the first data row reports 1.
            for (int i = 1; i < lines.Length; i++)
            {
                var items = ParseLine(lines[i]);
                // Counts columns so the switch below sees each column's position. Column 0 and
                // columns 13, 15 and 18 through 21 have no handling and are dropped.
                int index = 0;
                LogisticareImportTrip impTrip = new LogisticareImportTrip();
                foreach (var a in items)
                {
                    var col = a.Trim();

                    //0	internalClient
                    //1	name
                    //2	homePhone
                    //3	serviceDate
                    //4	puTime
                    //5	doTime
                    //6	puLocationName
                    //7	puCity
                    //8	doLocationName
                    //9	doCity
                    //10	puPhone
                    //11	impMiles
                    //12	cost
                    //13	LASTACTIME
                    //14	spaceType
                    //15	LASTARRTIME
                    //16	numPca
                    //17	medicaid
                    //18	comment
                    //19	irchanged
                    //20	irowner
                    //21	rtedays
                    //22	dob
                    //23	tripcomment

                    switch (index)
                    {
                        case 0: break;

                        // The full name is kept as one string; ParseName splits it later into last
                        // and first names.
                        case 1:
                            impTrip.CustomerName = col;
                            break;

                        case 2:
                            impTrip.HomePhone = col;
                            break;

                        // A text date is tried first. If that fails, the value is read as an OLE
                        // Automation serial number, as spreadsheets export dates. If both fail,
                        // ServiceDate keeps whatever it held.
                        case 3:
                            try { impTrip.ServiceDate = DateTime.Parse(col); }
                            catch
                            {
                                try { impTrip.ServiceDate = DateTime.FromOADate(Convert.ToDouble(col)); }
                                catch { }
                            }
                            break;

                        case 4:
                            // Compact times gain a colon before parsing: "830" becomes "8:30" and
                            // "1415" becomes "14:15". Other lengths are parsed as they are. Only
                            // the time part is used later, because CreateTrips combines it with
                            // ServiceDate's date.
                            string time = string.Empty;
                            if (col.Length == 3)
                            {
                                time = col.Substring(0, 1);
                                time += ':';
                                time += col.Substring(1);
                            }
                            else if (col.Length == 4)
                            {
                                time = col.Substring(0, 2);
                                time += ':';
                                time += col.Substring(2);
                            }
                            else
                            {
                                time = col;
                            }
                            // On a failed parse PickupReqTime stays unchanged; CreateTrips treats
                            // an hour and minute of 00:00 as no pickup time at all.
                            try { impTrip.PickupReqTime = DateTime.Parse(time); }
                            catch { }
                            break;

                        case 5:
                            // An empty or one-character drop-off time is skipped, which leaves the
                            // trip without an appointment deadline, so CreateTrips labels it a
                            // "Return" trip.
                            if (col.Length <= 1)
                                break;

                            // Same colon insertion as the pickup time: "945" becomes "9:45" before
                            // DateTime.Parse.
                            string doTime = string.Empty;
                            if (col.Length == 3)
                            {
                                doTime = col.Substring(0, 1);
                                doTime += ':';
                                doTime += col.Substring(1);
                            }
                            else if (col.Length == 4)
                            {
                                doTime = col.Substring(0, 2);
                                doTime += ':';
                                doTime += col.Substring(2);
                            }
                            else
                            {
                                doTime = col;
                            }
                            try { impTrip.DropoffNoLaterThan = DateTime.Parse(doTime); }
                            catch { }
                            break;

                        // The pickup column holds a comma-separated name, street and zip; when
                        // ParseAddress returns null (fewer than four parts) the pickup address
                        // fields stay unset.
                        case 6:
                            NAddressLocation da = ParseAddress(col);
                            if (da == null)
                                break;

                            impTrip.PickupAddress = da.Address;
                            impTrip.PickupLocationName = da.LocationName;
                            impTrip.PickupAddress1 = da.Address1;
                            impTrip.PickupZip = da.Zip;
                            break;

                        case 7:
                            impTrip.PickupCity = col;
                            break;
                        // Drop-off address follows the same rules as the pickup column above.
                        case 8:
                            NAddressLocation doa = ParseAddress(col);
                            if (doa == null)
                                break;

                            impTrip.DropoffAddress = doa.Address;
                            impTrip.DropoffLocationName = doa.LocationName;
                            impTrip.DropoffAddress1 = doa.Address1;
                            impTrip.DropoffZip = doa.Zip;
                            break;

                        case 9:
                            impTrip.DropoffCity = col;
                            break;

                        // Pickup phone is stored here; for appointment trips CreateTrips replaces
                        // it on the pickup event with the home phone.
                        case 10:
                            impTrip.PickupPhone = col;
                            break;

                        // A non-numeric value leaves ImportMiles unchanged. The zero check further
                        // down then decides whether the row causes an error.
                        case 11:
                            try { impTrip.ImportMiles = Convert.ToDouble(col); }
                            catch { }
                            break;

                        // TryParse failure leaves TripCost untouched instead of setting it to
                        // zero.
                        case 12:
                            decimal price = 0;
                            if (!decimal.TryParse(col, out price))
                                break;
                            impTrip.TripCost = price;
                            break;

                        // Only the first letter matters. "A" gives AMB, "W" gives WCH, and "S"
                        // gives STR only when a STR space type is configured in
                        // App.Current.SpaceTypes. Anything else, including an empty value or an
                        // "S" with no STR configured, falls through to WCH.
                        case 14:
                            if (col.StartsWith("A"))
                            {
                                impTrip.SpaceType = "AMB";
                                break;
                            }
                            if (col.StartsWith("W"))
                            {
                                impTrip.SpaceType = "WCH";
                                break;
                            }
                            if (col.StartsWith("S"))
                            {
                                if (App.Current.SpaceTypes.Where(x => x.SpaceType == "STR").Count() > 0)
                                {
                                    impTrip.SpaceType = "STR";
                                    break;
                                }
                            }

                            impTrip.SpaceType = "WCH";
                            break;

                        // A positive count becomes an extra AMB space entry in CreateTrips.
                        case 16:
                            try { impTrip.NumPCA = Convert.ToInt32(col); }
                            catch { }
                            break;

                        // The medicaid column becomes AuthNo, which also decides below whether the
                        // row is kept.
                        case 17:
                            impTrip.AuthNo = col;
                            break;

                        // Date of birth uses the same text-then-serial-number fallback as the
                        // service date.
                        case 22:
                            try { impTrip.DOB = DateTime.Parse(col); }
                            catch
                            {
                                try { impTrip.DOB = DateTime.FromOADate(Convert.ToDouble(col)); }
                                catch { }
                            }
                            break;

                        case 23:
                            impTrip.PickupComment = col;
                            break;
                    }

                    index++;
                }

                // When the drop-off has a name other than HOME (in any case), the pickup name
                // becomes "HOME", replacing the name from column 6. For example, a drop-off of
                // "CLINIC" gives a pickup named HOME, while a drop-off of "home" leaves the pickup
                // name as parsed. Only the name changes, not the address.
                if (!string.IsNullOrEmpty(impTrip.DropoffLocationName) && impTrip.DropoffLocationName.ToUpper().CompareTo("HOME") != 0)
                    impTrip.PickupLocationName = "HOME";

                // Rows whose AuthNo is empty or starts with "TRIP" (after trim and upper-casing)
                // are skipped without a message and never reach the distance checks.
                if (!string.IsNullOrEmpty(impTrip.AuthNo) && !impTrip.AuthNo.Trim().ToUpper().StartsWith("TRIP"))
                {
                    // The funding source expects distances from the file, but this row has none,
                    // so the whole load stops here. Rows already added stay in the list
                    // unprocessed.
                    if (this.IsImportedDistance(FundingSourceId) && impTrip.ImportMiles == 0)
                    {
                        ErrorMessage = "ERROR: The funding source " +
                                       (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") +
                                       "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  Please add distances to the file or change the funding source settings to 'Use Routed Distance'.\r\n" +
                                       "Line Number:" + i.ToString();
                        // Leaving here skips InitialProcess, so the caller sees only ErrorMessage.
                        return;
                    }
                    else if (!this.IsImportedDistance(FundingSourceId) && impTrip.ImportMiles > 0 && !showMessage)
                    {
                        showMessage = true;
                        if (MessageBox.Show("WARNING: The funding source " +
                                        (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") +
                                        "WARNING: The funding source you have selected is set to 'Use Routed Distance'. However, the file you are uploading also include distances. If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead, please adjust the Funding Source settings.\r\n" +
                                       "Line Number:" + i.ToString(),
                                        "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                            return;
                    }
                    // Only rows that passed the authorization filter and the distance checks
                    // become import trips.
                    this._importTrips.Add(impTrip);
                }
            }

            // Reached only when no row caused an early return.
            InitialProcess();
        }

        /// <summary>
        /// Passes strResp to the base constructor and fixes the selected funding source to TMS, the
        /// same value LoadFile hands to InitalizeFundingSource.
        /// </summary>
        public TMSTripTool(string strResp)
            : base(strResp)
        {
            this.SelFundingSource = SupportedFundingSource.TMS;
        }

        /// <summary>
        /// Splits on commas without trimming the parts. Part 0 is the location name, and parts 1
        /// and 2 are joined with a space into the street address. Five parts add Address1 and zip,
        /// four parts give only the zip, and six or more leave both unset. Example: "Clinic,12,Main
        /// St,Suite 4,12345-6789" gives name "Clinic", address "12 Main St", Address1 "Suite 4" and
        /// zip "12345".
        /// </summary>
        private NAddressLocation ParseAddress(string address)
        {
            var newAddr = new NAddressLocation();
            var addr = address.Split(',');

            if (addr.Length < 4)
                return null;

            newAddr.LocationName = addr[0];
            newAddr.Address = addr[1] + " " + addr[2];

            if (addr.Length == 5)
            {
                newAddr.Address1 = addr[3];
                newAddr.Zip = addr[4];
            }
            else if (addr.Length == 4)
                newAddr.Zip = addr[3];

            // Keeps only the first five characters, which drops a ZIP+4 suffix.
            if (newAddr.Zip != null && newAddr.Zip.Length > 5)
                newAddr.Zip = newAddr.Zip.Substring(0, 5);

            // Short zips keep only digits and dots, are parsed as an integer and are padded to
            // five digits, so "2134" becomes "02134". If parsing fails, for example because a dot
            // remains, iZip stays 0 and the zip becomes "00000".
            if (!string.IsNullOrEmpty(newAddr.Zip) && newAddr.Zip.Length < 5)
            {
                try
                {
                    string strippedZip = Regex.Replace(newAddr.Zip, "[^.0-9]", "").Replace(" ", string.Empty);
                    Int32 iZip = 0;
                    Int32.TryParse(strippedZip, out iZip);
                    newAddr.Zip = iZip.ToString("00000");
                }
                catch { }
            }

            return newAddr;
        }

        /// <summary>
        /// Derives shared lookup data from each kept trip. Location names and address summaries are
        /// registered on first sight and never overwritten, and one customer is created per client
        /// code. Any exception ends the loop, skips TheFileLoadComplete and puts the message in
        /// ErrorMessage.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (var impTrip in this._importTrips)
                {
                    // The file has no gender column, so every trip is marked "M" and every new
                    // customer gets IsMale true and IsFemale false.
                    impTrip.Gender = "M";

                    // Parse First, Last Name
                    string last, first, middle;
                    // Only the last and first names feed CreateClientCode; ParseName always leaves
                    // middle empty.
                    ParseName(impTrip.CustomerName, out last, out first, out middle);

                    impTrip.ClientCode = this.CreateClientCode(impTrip, last, first);

                    // These summaries key _dictAddress. CreateTrips rebuilds them from the same
                    // five fields to find coordinates, so both sides must keep using the same
                    // fields. LoadFile does not fill the state fields.
                    var paddr = CreateAddressSummary(impTrip.PickupAddress, impTrip.PickupAddress1, impTrip.PickupCity, impTrip.PickupState, impTrip.PickupZip);
                    var daddr = CreateAddressSummary(impTrip.DropoffAddress, impTrip.DropoffAddress1, impTrip.DropoffCity, impTrip.DropoffState, impTrip.DropoffZip);

                    // The first trip carrying a location name fixes its stored address. Because of
                    // the HOME relabelling in LoadFile, "HOME" maps to whichever trip's pickup
                    // address was registered first.
                    if (!string.IsNullOrEmpty(impTrip.PickupLocationName) && !this._dictLocationNames.ContainsKey(impTrip.PickupLocationName))
                        this._dictLocationNames.Add(impTrip.PickupLocationName, new NAddressLocation()
                        {
                            Address = impTrip.PickupAddress,
                            Address1 = impTrip.PickupAddress1,
                            City = impTrip.PickupCity,
                            State = impTrip.PickupState,
                            Zip = impTrip.PickupZip,
                            LocationName = impTrip.PickupLocationName
                        });

                    // Drop-off location names follow the same first-seen rule as pickup names.
                    if (!string.IsNullOrEmpty(impTrip.DropoffLocationName) && !this._dictLocationNames.ContainsKey(impTrip.DropoffLocationName))
                        this._dictLocationNames.Add(impTrip.DropoffLocationName, new NAddressLocation()
                        {
                            Address = impTrip.DropoffAddress,
                            Address1 = impTrip.DropoffAddress1,
                            City = impTrip.DropoffCity,
                            State = impTrip.DropoffState,
                            Zip = impTrip.DropoffZip,
                            LocationName = impTrip.DropoffLocationName
                        });

                    // Add to Address Dict
                    if (!this._dictAddress.ContainsKey(paddr))
                        this._dictAddress.Add(paddr, new NAddressLocation()
                        {
                            Address = impTrip.PickupAddress,
                            Address1 = impTrip.PickupAddress1,
                            City = impTrip.PickupCity,
                            State = impTrip.PickupState,
                            Zip = impTrip.PickupZip,
                            LocationName = impTrip.PickupLocationName
                        });


                    // A drop-off address whose summary matches an existing pickup entry reuses
                    // that entry.
                    if (!this._dictAddress.ContainsKey(daddr))
                        this._dictAddress.Add(daddr, new NAddressLocation()
                        {
                            Address = impTrip.DropoffAddress,
                            Address1 = impTrip.DropoffAddress1,
                            City = impTrip.DropoffCity,
                            State = impTrip.DropoffState,
                            Zip = impTrip.DropoffZip,
                            LocationName = impTrip.DropoffLocationName
                        });

                    // Add to Customer Dict
                    if (!this._dictCustomer.ContainsKey(impTrip.ClientCode))
                    {
                        string lastName, firstName, middleName;
                        this.ParseName(impTrip.CustomerName, out lastName, out firstName, out middleName);
                        Customer cust = new Customer();
                        cust.Phone = impTrip.HomePhone;
                        cust.LastName = lastName;
                        cust.FirstName = firstName;
                        cust.MiddleName = middleName;
                        cust.IsMale = (impTrip.Gender.Trim().CompareTo("M") == 0);
                        cust.IsFemale = (impTrip.Gender.Trim().CompareTo("F") == 0);
                        cust.DateOfBirth = impTrip.DOB;
                        cust.ClientCode = impTrip.ClientCode;
                        cust.FundingSourceId = FundingSourceId;
                        // The customer's space type collapses to two values: WCH for anything
                        // starting with "W", otherwise AMB, so STR trips yield an AMB customer.
                        cust.SpaceType = (impTrip.SpaceType.StartsWith("W") ? "WCH" : "AMB");
                        // Address
                        cust.Address = impTrip.PickupAddress;
                        // The customer's home address starts as the pickup address of the first
                        // trip seen for that client code.
                        cust.Address1 = impTrip.PickupAddress1;
                        cust.City = impTrip.PickupCity;
                        cust.State = impTrip.PickupState;
                        cust.Zip = impTrip.PickupZip;
                        // Comment
                        cust.PrivateComment = impTrip.PickupAddress.ToUpper() + ";" + impTrip.DropoffAddress.ToUpper();
                        this._dictCustomer.Add(impTrip.ClientCode, cust);
                    }
                    else
                    {
                        // Add Address to the PrivateComment
                        if (!this._dictCustomer[impTrip.ClientCode].PrivateComment.Contains(impTrip.PickupAddress.ToUpper()))
                            this._dictCustomer[impTrip.ClientCode].PrivateComment += (";" + impTrip.PickupAddress.ToUpper());

                        if (!this._dictCustomer[impTrip.ClientCode].PrivateComment.Contains(impTrip.DropoffAddress.ToUpper()))
                            this._dictCustomer[impTrip.ClientCode].PrivateComment += (";" + impTrip.DropoffAddress.ToUpper());

                        // Fills the address only when the customer still has none and the pickup
                        // is named RESIDENCE or HOME.
                        if (string.IsNullOrEmpty(this._dictCustomer[impTrip.ClientCode].Address))
                        {
                            if (impTrip.PickupLocationName.ToUpper().StartsWith("RESIDENCE") || impTrip.PickupLocationName.ToUpper().StartsWith("HOME"))
                            {
                                this._dictCustomer[impTrip.ClientCode].Address = impTrip.PickupAddress;
                                this._dictCustomer[impTrip.ClientCode].Address1 = impTrip.PickupAddress1;
                                this._dictCustomer[impTrip.ClientCode].City = impTrip.PickupCity;
                                this._dictCustomer[impTrip.ClientCode].State = impTrip.PickupState;
                                this._dictCustomer[impTrip.ClientCode].Zip = impTrip.PickupZip;
                            }
                        }
                    }
                }
                // Signalled only after every trip has been processed without an exception.
                this.TheFileLoadComplete();
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Splits on spaces and commas and skips the empty pieces that adjacent separators produce.
        /// The first token becomes the last name and the second the first name; later tokens are
        /// ignored. "SMITH, JOHN A" gives last "SMITH" and first "JOHN", with middle empty.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            string[] nameAry = customerName.Split(new char[] { ' ', ',' });
            for (var i = 0; i < nameAry.Length; i++)
            {
                if (!string.IsNullOrEmpty(nameAry[i]))
                {
                    if (string.IsNullOrEmpty(last))
                        last = nameAry[i];
                    else if (string.IsNullOrEmpty(first))
                        first = nameAry[i];
                }
            }
        }

        /// <summary>
        /// Turns each import trip into an NSchTrip with pickup and drop-off events and adds it to
        /// _tripList. The customer and coordinates come from the dictionaries InitialProcess
        /// filled, so a missing key throws.
        /// </summary>
        public override void CreateTrips()
        {
            var g = new GeometricsBLL();
            for (var i = 0; i < ImportTrips.Count; i++)
            {
                var impTrip = ImportTrips[i];

                DateTime? puTime = null;
                DateTime? doTime = null;

                // Same summary construction as InitialProcess, so the keys match the stored
                // entries.
                var paddr = CreateAddressSummary(impTrip.PickupAddress, impTrip.PickupAddress1, impTrip.PickupCity, impTrip.PickupState, impTrip.PickupZip);
                var daddr = CreateAddressSummary(impTrip.DropoffAddress, impTrip.DropoffAddress1, impTrip.DropoffCity, impTrip.DropoffState, impTrip.DropoffZip);

                // The pickup time is combined with ServiceDate's day only when its hour or minute
                // is not zero. A service day with a pickup of 8:30 gives 8:30 on that day, while
                // 00:00 counts as no time and leaves puTime null.
                if (impTrip.PickupReqTime.Hour != 0 || impTrip.PickupReqTime.Minute != 0)
                    puTime = new DateTime(impTrip.ServiceDate.Year, impTrip.ServiceDate.Month, impTrip.ServiceDate.Day, impTrip.PickupReqTime.Hour, impTrip.PickupReqTime.Minute, impTrip.PickupReqTime.Second);

                // Same rule for the drop-off deadline; a null doTime later makes the trip a
                // "Return".
                if (impTrip.DropoffNoLaterThan.Hour != 0 || impTrip.DropoffNoLaterThan.Minute != 0)
                    doTime = new DateTime(impTrip.ServiceDate.Year, impTrip.ServiceDate.Month, impTrip.ServiceDate.Day, impTrip.DropoffNoLaterThan.Hour, impTrip.DropoffNoLaterThan.Minute, impTrip.DropoffNoLaterThan.Second);

                // Event coordinates are copied from the first-seen address entry for each summary.
                NAddressLocation pickupAddrLoc = _dictAddress[paddr];
                NAddressLocation dropoffAddrLoc = _dictAddress[daddr];

                // A drop-off deadline means an appointment trip. The label appears in both event
                // names and selects the pickup phone at the end of the loop.
                var tripTypeString = !doTime.HasValue ? "Return" : "Appt.";

                // Fields the file does not supply are zero, empty or fresh collections.
                // ImportDistance uses Convert.ToInt32, which rounds half to even (2.5 becomes 2,
                // 3.5 becomes 4), and ImportDistanceDouble keeps the exact miles. The pickup event
                // uses puTime as both ReqTime and NoSoonerThan, and the drop-off event uses doTime
                // as NoLaterThan.
                NSchTrip newTrip = new NSchTrip()
                {
                    AuthNo = impTrip.AuthNo,
                    Customer = this._dictCustomer[impTrip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = this.FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(impTrip.ImportMiles),
                    ImportDistanceDouble = impTrip.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = this._dictCustomer[impTrip.ClientCode].CustomerId,
                        Comment = impTrip.PickupComment + " " + impTrip.PickupComment1 + " " + impTrip.PickupComment2 + " " + impTrip.PickupComment3,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(impTrip.PickupAddress) ? string.Empty : impTrip.PickupAddress,
                            Address1 = string.IsNullOrEmpty(impTrip.PickupAddress1) ? string.Empty : impTrip.PickupAddress1,
                            City = string.IsNullOrEmpty(impTrip.PickupCity) ? string.Empty : impTrip.PickupCity,
                            LocationName = string.IsNullOrEmpty(impTrip.PickupLocationName) ? string.Empty : impTrip.PickupLocationName,
                            State = string.IsNullOrEmpty(impTrip.PickupState) ? string.Empty : impTrip.PickupState,
                            Zip = string.IsNullOrEmpty(impTrip.PickupZip) ? string.Empty : impTrip.PickupZip,
                            Phone = string.IsNullOrEmpty(impTrip.PickupPhone) ? string.Empty : impTrip.PickupPhone,
                            Latitude = pickupAddrLoc.Latitude,
                            Longitude = pickupAddrLoc.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = impTrip.CustomerName + " Pickup - " + tripTypeString,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = puTime,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = impTrip.PickupPhone,
                        ReqTime = puTime,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    RunEventDictionary = new List<NSchEvent>(),
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = this._dictCustomer[impTrip.ClientCode].CustomerId,
                        Comment = impTrip.DropoffComment,
                        EventLocation = new NAddressLocation()
                        {

                            Address = string.IsNullOrEmpty(impTrip.DropoffAddress) ? string.Empty : impTrip.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(impTrip.DropoffAddress1) ? string.Empty : impTrip.DropoffAddress1,
                            City = string.IsNullOrEmpty(impTrip.DropoffCity) ? string.Empty : impTrip.DropoffCity,
                            LocationName = string.IsNullOrEmpty(impTrip.DropoffLocationName) ? string.Empty : impTrip.DropoffLocationName,
                            State = string.IsNullOrEmpty(impTrip.DropoffState) ? string.Empty : impTrip.DropoffState,
                            Zip = string.IsNullOrEmpty(impTrip.DropoffZip) ? string.Empty : impTrip.DropoffZip,
                            Phone = string.IsNullOrEmpty(impTrip.DropoffPhone) ? string.Empty : impTrip.DropoffPhone,
                            Latitude = dropoffAddrLoc.Latitude,
                            Longitude = dropoffAddrLoc.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = impTrip.CustomerName + " Dropoff - " + tripTypeString,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = doTime,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = impTrip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    RunId = 0,
                    ServiceDate = impTrip.ServiceDate,
                    RunName = string.Empty,
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    AmountPaid = 0,
                    Caller = string.Empty,
                    Other = string.Empty,
                    TripGUID = Guid.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new ObservableCollection<TripCharge>(),
                    TripCharge = Convert.ToDecimal(impTrip.CoPay),
                    TripBillingAdjustments = new ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = this._dictCustomer[impTrip.ClientCode].SpaceType,
                    SpaceCountList = new ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty
                };

                // A 23:59 pickup marks a will-call trip. Every other case, including a null pickup
                // time, goes to the else branch, where GetTripApptPickupTime replaces any pickup
                // time taken from the file.
                if (newTrip.PickupEvent.ReqTime != null &&
                    newTrip.PickupEvent.ReqTime.Value.Hour == 23 &&
                    newTrip.PickupEvent.ReqTime.Value.Minute == 59)
                {
                    //the trip is UNKNOWN AND WILL CALL
                    newTrip.WillCallStatus = 1;
                }
                else
                {
                    //set dummy pickup time
                    newTrip.PickupEvent.NoSoonerThan = newTrip.PickupEvent.ReqTime = GetTripApptPickupTime(newTrip);
                }

                // Charges are computed after the pickup time is final.
                newTrip.TripCharges = this.GetTripCharges(newTrip, string.Empty);

                // A positive PCA count replaces the space-count list with one AMB entry, so NumPCA
                // 2 yields a single entry with Count 2.
                if (impTrip.NumPCA > 0)
                {
                    newTrip.SpaceCountList = new ObservableCollection<NSpaceTypeCount>();
                    newTrip.SpaceCountList.Add(new NSpaceTypeCount()
                    {
                        Count = impTrip.NumPCA,
                        SpaceType = new NSpaceType() { SpaceType = "AMB" }
                    });
                }

                // Appointment trips show the customer's home phone on the pickup event instead of
                // the column-10 pickup phone.
                if (tripTypeString.ToUpper().CompareTo("APPT.") == 0)
                {
                    newTrip.PickupEvent.Phone = impTrip.HomePhone;
                }

                // Each import trip yields exactly one scheduling trip.
                this._tripList.Add(newTrip);
            }
        }
    }
}
