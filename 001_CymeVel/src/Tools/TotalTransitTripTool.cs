/*
 * Imports trip rows from the text held in _importString and turns them into customer, address and
 * trip objects for the scheduler, in three stages that must run in order. LoadFile skips the
 * header line and reads each row into a LogisticareImportTrip, using one of two fixed column
 * layouts chosen by how many values the row has. It also checks the row's distance against the
 * funding source setting and keeps only rows that have an AuthNo. InitialProcess then derives a
 * client code for each customer, fills the shared _dictAddress, _dictLocationNames and
 * _dictCustomer dictionaries, and calls TheFileLoadComplete. CreateTrips reads ImportTrips and
 * those dictionaries back to build one NSchTrip per imported row, with pickup and dropoff events,
 * time windows and charges.
 */
using CymeVel.Model;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CymeVel.Tools
{
    /// <summary>
    /// Import tool for the TotalTransit file format; the funding source it works with is fixed when
    /// it is constructed.
    /// </summary>
    public class TotalTransitTripTool : TripImportTool
    {
        /// <summary>
        /// Passes the raw response text to the base tool and preselects the TotalTransit funding
        /// source, so the later checks in LoadFile use that source.
        /// </summary>
        public TotalTransitTripTool(string strResp)
            : base(strResp)
        {
            this.SelFundingSource = SupportedFundingSource.TotalTransit;
        }

        /// <summary>
        /// Returns the fixed label that identifies this import format.
        /// </summary>
        public override string GetName()
        {
            return "TotalTransit";
        }

        /// <summary>
        /// Parses every data row, then hands off to InitialProcess. An error, a failed distance
        /// check or a cancelled warning returns early, so InitialProcess does not run and only
        /// ErrorMessage is set.
        /// </summary>
        public override void LoadFile()
        {
            // rowNumber is the position used by the catch block's message; it is kept current
            // before each row is parsed.
            int rowNumber = 0;
            int colNumber = 0;
            string colName = string.Empty;

            try
            {
                // When the funding source cannot be initialised, nothing is parsed and
                // InitialProcess is not reached.
                if (InitalizeFundingSource(SupportedFundingSource.TotalTransit, true) == false)
                {
                    return;
                }

                // Splitting on '\n' alone can leave a trailing '\r' on each line; the Trim on
                // every value removes it from the last column.
                string[] lines = _importString.Split('\n');
                bool promptDistanceImport = false;
                // Starts at 1 so the header line at index 0 is never imported.
                for (int i = 1; i < lines.Length; i++)
                {
                    rowNumber = i;
                    colNumber = 0;
                    string strLine = lines[i];
                    List<string> vals = ParseLine(strLine);
                    // A new record for each line; any column the row does not reach leaves that
                    // field at the record's default.
                    LogisticareImportTrip srec = new LogisticareImportTrip();
                    // colIndex is the zero-based column position that the switch matches on, while
                    // colNumber counts the same columns from one.
                    int colIndex = 0;
                    // Rows with 30 or fewer values use the narrow layout below; longer rows use
                    // the wide layout in the else branch. For example, a 26-value row reads the
                    // dropoff address from column 8, and a 34-value row reads it from column 12.
                    if (vals.Count <= 30)
                    {
                        foreach (string val in vals)
                        {
                            colNumber++;
                            string trimmedVal = val.Trim();

                            DateTime testDate;
                            switch (colIndex)
                            {
                                case 1:
                                    srec.AuthNo = trimmedVal;
                                    break;
                                case 2:
                                    // If the date cannot be parsed, ServiceDate is left as it was,
                                    // and later pickup times are built on that value.
                                    if (DateTime.TryParse(trimmedVal, out testDate))
                                        srec.ServiceDate = testDate.Date;
                                    break;
                                case 4:
                                    srec.CustomerName = trimmedVal;
                                    break;
                                case 6:
                                    // The file's value is ignored, and every imported customer
                                    // gets the same fixed birth date.
                                    srec.DOB = new DateTime(1900, 1, 1);
                                    break;
                                case 7:
                                    string adrLine, adrLine1, adrCity, adrState, adrZip;
                                    // Column 7 holds the whole pickup address in one cell, and
                                    // ParseFullAddress splits it into street, unit, city, state
                                    // and zip.
                                    ParseFullAddress(trimmedVal, out adrLine, out adrLine1, out adrCity, out adrState, out adrZip);
                                    srec.PickupLocationName = string.Empty;
                                    srec.PickupAddress = adrLine;
                                    srec.PickupAddress1 = adrLine1;
                                    srec.PickupCity = adrCity;
                                    srec.PickupState = adrState;
                                    srec.PickupZip = adrZip;
                                    break;
                                case 8:
                                    // Separate variable names are needed because every case shares
                                    // the switch's scope with the pickup variables declared in
                                    // case 7.
                                    string adrLine2, adrLine1x, adrCityx, adrStatex, adrZipx;
                                    ParseFullAddress(trimmedVal, out adrLine2, out adrLine1x, out adrCityx, out adrStatex, out adrZipx);
                                    srec.DropoffLocationName = string.Empty;
                                    srec.DropoffAddress = adrLine2;
                                    srec.DropoffAddress1 = adrLine1x;
                                    srec.DropoffCity = adrCityx;
                                    srec.DropoffState = adrStatex;
                                    srec.DropoffZip = adrZipx;
                                    break;
                                case 9:
                                    srec.PickupPhone = trimmedVal;
                                    break;
                                case 10:
                                    // The time is joined to ServiceDate, so this only works
                                    // because column 2 is read before column 10 in the same row.
                                    if (DateTime.TryParse(trimmedVal, out testDate))
                                    {
                                        // Times from 23:57 to 23:59 are pinned to 23:59:00. For
                                        // example, "11:58 PM" becomes 23:59:00 on the service
                                        // date, and CreateTrips treats that as a will-call pickup.
                                        if (testDate.Hour == 23 && testDate.Minute >= 57)
                                        {
                                            testDate = new DateTime(srec.ServiceDate.Year, srec.ServiceDate.Month, srec.ServiceDate.Day, 23, 59, 00);
                                        }
                                        srec.PickupReqTime = new DateTime(srec.ServiceDate.Year, srec.ServiceDate.Month, srec.ServiceDate.Day, testDate.Hour, testDate.Minute, testDate.Second);
                                    }
                                    break;
                                case 14:
                                    // Any value starting with W in any case, such as "wheelchair",
                                    // gives "WCH"; everything else, including an empty cell, gives
                                    // "AMB".
                                    srec.SpaceType = trimmedVal.ToUpper().StartsWith("W") ? "WCH" : "AMB";
                                    break;
                                case 17:
                                    // An empty or non-numeric cell throws here, and the outer
                                    // catch turns that into a row error that stops the whole
                                    // import.
                                    srec.ImportMiles = System.Convert.ToDouble(trimmedVal);
                                    break;
                                case 20:
                                    {
                                        decimal tripCost;
                                        // A leading dollar sign is stripped before parsing, so
                                        // "$45.50" gives 45.50; a value that still cannot be
                                        // parsed leaves TripCost unchanged.
                                        if (decimal.TryParse(trimmedVal.Replace("$", string.Empty), out tripCost))
                                            srec.TripCost = tripCost;
                                    }
                                    break;
                                case 21:
                                    srec.PickupComment = trimmedVal;
                                    break;
                                case 24:
                                    // Column 24 is appended to the comment from column 21 with " -
                                    // " between them, so "Call ahead" and "Gate 3" become "Call
                                    // ahead - Gate 3". If column 21 was empty, column 24 stands
                                    // alone.
                                    srec.PickupComment += string.IsNullOrEmpty(srec.PickupComment) ? string.Empty : " - ";
                                    srec.PickupComment += trimmedVal;
                                    break;
                                case 25:
                                    srec.DropoffComment = trimmedVal;
                                    break;
                            }
                            colIndex++;
                        }
                    }
                    else
                    {
                        // The wide layout reads the same fields as the narrow one but at shifted
                        // positions. This layout does not read trip cost or dropoff comment, and
                        // it takes the dropoff city from column 33.
                        foreach (string val in vals)
                        {
                            colNumber++;
                            string trimmedVal = val.Trim();

                            DateTime testDate;
                            // Column positions here apply only to rows with more than 30 values.
                            switch (colIndex)
                            {
                                case 1:
                                    srec.AuthNo = trimmedVal;
                                    break;
                                case 2:
                                    if (DateTime.TryParse(trimmedVal, out testDate))
                                        srec.ServiceDate = testDate.Date;
                                    break;
                                case 4:
                                    srec.CustomerName = trimmedVal;
                                    break;
                                case 6:
                                    srec.DOB = new DateTime(1900, 1, 1);
                                    break;
                                case 7:
                                    string adrLine, adrLine1, adrCity, adrState, adrZip;
                                    ParseFullAddress(trimmedVal, out adrLine, out adrLine1, out adrCity, out adrState, out adrZip);
                                    srec.PickupLocationName = string.Empty;
                                    srec.PickupAddress = adrLine;
                                    srec.PickupAddress1 = adrLine1;
                                    srec.PickupCity = adrCity;
                                    srec.PickupState = adrState;
                                    srec.PickupZip = adrZip;
                                    break;
                                case 12:
                                    string adrLine2, adrLine1x, adrCityx, adrStatex, adrZipx;
                                    ParseFullAddress(trimmedVal, out adrLine2, out adrLine1x, out adrCityx, out adrStatex, out adrZipx);
                                    srec.DropoffLocationName = string.Empty;
                                    srec.DropoffAddress = adrLine2;
                                    srec.DropoffAddress1 = adrLine1x;
                                    srec.DropoffCity = adrCityx;
                                    srec.DropoffState = adrStatex;
                                    srec.DropoffZip = adrZipx;
                                    break;
                                case 17:
                                    srec.PickupPhone = trimmedVal;
                                    break;
                                case 18:
                                    // This follows the same 23:57 rule as the narrow layout, and
                                    // it depends on column 2 having already set ServiceDate.
                                    if (DateTime.TryParse(trimmedVal, out testDate))
                                    {
                                        if (testDate.Hour == 23 && testDate.Minute >= 57)
                                        {
                                            testDate = new DateTime(srec.ServiceDate.Year, srec.ServiceDate.Month, srec.ServiceDate.Day, 23, 59, 00);
                                        }
                                        srec.PickupReqTime = new DateTime(srec.ServiceDate.Year, srec.ServiceDate.Month, srec.ServiceDate.Day, testDate.Hour, testDate.Minute, testDate.Second);
                                    }
                                    break;
                                case 22:
                                    srec.SpaceType = trimmedVal.ToUpper().StartsWith("W") ? "WCH" : "AMB";
                                    break;
                                case 25:
                                    // As in the narrow layout, an empty or non-numeric distance
                                    // throws and aborts the import through the catch block.
                                    srec.ImportMiles = System.Convert.ToDouble(trimmedVal);
                                    break;
                                case 30:
                                    srec.PickupComment = trimmedVal;
                                    break;
                                case 32:
                                    srec.PickupComment += string.IsNullOrEmpty(srec.PickupComment) ? string.Empty : " - ";
                                    srec.PickupComment += trimmedVal;
                                    break;
                                // This column replaces the dropoff city that ParseFullAddress took
                                // from column 12.
                                case 33:
                                    srec.DropoffCity = trimmedVal;
                                    break;
                            }
                            colIndex++;
                        }
                    }
                    
                    // When the funding source uses imported distances, a row that has an AuthNo
                    // but zero miles stops the whole load with an error naming that line. Rows
                    // already collected stay in _importTrips, but InitialProcess is not run.
                    if (IsImportedDistance(this.FundingSourceId) == true && srec.ImportMiles == 0 && string.IsNullOrEmpty(srec.AuthNo) == false)
                    {
                        ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(this.FundingSourceId).Length > 0 ? GetFundingSourceName(this.FundingSourceId) + " ": "") + "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  Please add distances to the file or change the funding source settings to 'Use Routed Distance'." + "\r\nLine Number:" + i.ToString();
                        return;
                    }

                    // The routed-distance warning is shown at most once per load because
                    // promptDistanceImport is set before the prompt. Choosing Cancel ends the load
                    // without running InitialProcess.
                    if (IsImportedDistance(this.FundingSourceId) == false && srec.ImportMiles > 0 && promptDistanceImport == false && string.IsNullOrEmpty(srec.AuthNo) == false)
                    {
                        promptDistanceImport = true;
                        if (System.Windows.MessageBox.Show("WARNING: The funding source " + (GetFundingSourceName(this.FundingSourceId).Length > 0 ? GetFundingSourceName(this.FundingSourceId) + " " : "") + "WARNING: The funding source you have selected is set to 'Use Routed Distance'. However, the file you are uploading also include distances. If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead, please adjust the Funding Source settings." + "\r\nLine Number:" + i.ToString(), "Warning", System.Windows.MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }

                    // Rows without an AuthNo, such as blank trailing lines, are skipped here. They
                    // are also exempt from both distance checks above.
                    if (string.IsNullOrEmpty(srec.AuthNo) == false)
                        _importTrips.Add(srec);
                }
            }
            catch (Exception exc)
            {
                // rowNumber holds the zero-based line index, so the message shows the one-based
                // line of the file, counting the header. An error on index 3 is reported as row 4.
                ErrorMessage = "Error row " + (rowNumber + 1).ToString() + " column '" + colName + "' - " + exc.Message;
                return;
            }

            InitialProcess();
        }

        /// <summary>
        /// Expects "street[-unit], city, state zip". For example, "12 Oak St-4B, Springfield, IL
        /// 62701" gives "12 Oak St", "UNIT 4B", "Springfield", "IL" and "62701". An address with
        /// fewer than two commas throws on adrs[2], which LoadFile reports as a row error.
        /// </summary>
        private void ParseFullAddress(string address, out string addressLine, out string address1, out string city, out string state, out string zip)
        {
            addressLine = address1 = city = state = zip = string.Empty;
            string[] adrs = address.Split(',');
            // Only the text before the first hyphen becomes the street, and the piece after it
            // becomes the unit.
            string[] streetAndUnit = adrs[0].Split('-');
            // The state and zip are separated by a single space after trimming, so a missing zip
            // leaves zip empty.
            string[] stateAndZip = adrs[2].Trim().Split(' ');

            addressLine = streetAndUnit[0].Trim();
            if(streetAndUnit.Length > 1)
                address1 = "UNIT " + streetAndUnit[1].Trim();

            city = adrs[1].Trim();
            if (stateAndZip.Length > 0)
                state = stateAndZip[0].Trim();
            if (stateAndZip.Length > 1)
                zip = stateAndZip[1].Trim();
        }

        /// <summary>
        /// Assigns client codes, then registers addresses, location names and customers in the
        /// shared dictionaries that CreateTrips looks up. Any exception goes to ErrorMessage and
        /// skips TheFileLoadComplete.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (string custName in this._importTrips.Select(x => x.CustomerName).Distinct())
                {
                    // Sorting by pickup hour makes the earliest trip's pickup address the one used
                    // in the code built below.
                    List<LogisticareImportTrip> customerImportedTips = this._importTrips.Where(x => x.CustomerName.Equals(custName)).OrderBy(x => x.PickupReqTime.Hour).ToList();
                    // A code is built only for customers with at most four distinct pickup
                    // addresses. Other customers fall back to one code per AuthNo in the next
                    // loop.
                    if (customerImportedTips.Select(x => x.PickupAddress).Distinct().Count() <= 4)
                    {
                        string custType = customerImportedTips[0].PickupAddress;
                        string last, first, middle;
                        ParseName(custName, out last, out first, out middle);
                        string code = string.Empty;
                        try
                        {
                            int lastLen = last.Length > 3 ? 3 : last.Length;
                            int firstLen = first.Length > 3 ? 3 : first.Length;
                            // Takes up to three letters of the last name, up to three of the first
                            // name and exactly three characters of the first pickup address. For
                            // example, "SMITH, JOHN" at "123 Main St" gives "SMIJOH123".
                            code = last.Substring(0, lastLen) + first.Substring(0, firstLen) + custType.Substring(0, 3);
                            code = code.Trim();
                        }
                        catch (Exception)
                        {
                        }

                        foreach (LogisticareImportTrip srec in customerImportedTips)
                        {
                            srec.ClientCode = code;
                        }
                    }
                }

                foreach (LogisticareImportTrip imp in this._importTrips)
                {
                    string last, first, middle;
                    // Gender is always set to "M", so every customer created below gets IsMale
                    // true and IsFemale false.
                    imp.Gender = "M";
                    ParseName(imp.CustomerName, out last, out first, out middle);
                    // Trips that got no code above, or an empty one, use their AuthNo as the
                    // client code. Each such trip then becomes its own customer unless AuthNos
                    // repeat.
                    if (string.IsNullOrEmpty(imp.ClientCode))
                    {
                        imp.ClientCode = imp.AuthNo;
                    }

                    // The address summary is the lookup key that CreateTrips uses to find the
                    // stored location for each end of the trip, so both keys must be registered
                    // here first.
                    string fromAdrSummary = CreateAddressSummary(imp.PickupAddress, imp.PickupAddress1, imp.PickupCity, imp.PickupState, imp.PickupZip);
                    string toAdrSummary = CreateAddressSummary(imp.DropoffAddress, imp.DropoffAddress1, imp.DropoffCity, imp.DropoffState, imp.DropoffZip);

                    if (string.IsNullOrEmpty(imp.PickupLocationName) == false && _dictLocationNames.ContainsKey(imp.PickupLocationName) == false)
                        _dictLocationNames.Add(imp.PickupLocationName, new SchAlgoLib.Model.NAddressLocation() { Address = imp.PickupAddress, Address1 = imp.PickupAddress1, City = imp.PickupCity, State = imp.PickupState, Zip = imp.PickupZip, LocationName = imp.PickupLocationName });
                    if (string.IsNullOrEmpty(imp.DropoffLocationName) == false && _dictLocationNames.ContainsKey(imp.DropoffLocationName) == false)
                        _dictLocationNames.Add(imp.DropoffLocationName, new SchAlgoLib.Model.NAddressLocation() { Address = imp.DropoffAddress, Address1 = imp.DropoffAddress1, City = imp.DropoffCity, State = imp.DropoffState, Zip = imp.DropoffZip, LocationName = imp.DropoffLocationName });

                    // The first trip that uses an address creates its entry; later trips with the
                    // same summary reuse it.
                    if (!this._dictAddress.ContainsKey(fromAdrSummary))
                        this._dictAddress.Add(fromAdrSummary, new SchAlgoLib.Model.NAddressLocation { Address = imp.PickupAddress, Address1 = imp.PickupAddress1, City = imp.PickupCity, State = imp.PickupState, Zip = imp.PickupZip, LocationName = imp.PickupLocationName});

                    if (!this._dictAddress.ContainsKey(toAdrSummary))
                        this._dictAddress.Add(toAdrSummary, new SchAlgoLib.Model.NAddressLocation { Address = imp.DropoffAddress, Address1 = imp.DropoffAddress1, City = imp.DropoffCity, State = imp.DropoffState, Zip = imp.DropoffZip, LocationName = imp.DropoffLocationName});

                    // The first trip for a client code creates the customer, with that trip's
                    // pickup address as the customer's address and "PICKUP;DROPOFF" in upper case
                    // as the private comment.
                    if (!this._dictCustomer.ContainsKey(imp.ClientCode))
                    {
                        SVModel.Customer cust = new SVModel.Customer();
                        cust.LastName = last;
                        cust.FirstName = first;
                        cust.MiddleName = middle;
                        cust.IsMale = imp.Gender.Trim().CompareTo("M") == 0;
                        cust.IsFemale = imp.Gender.Trim().CompareTo("F") == 0;
                        cust.DateOfBirth = imp.DOB;
                        cust.ClientCode = imp.ClientCode;
                        cust.FundingSourceId = FundingSourceId;
                        cust.SpaceType = (imp.SpaceType.StartsWith("W")) ? "WCH" : "AMB";
                        cust.Address = imp.PickupAddress;
                        cust.Address1 = imp.PickupAddress1;
                        cust.City = imp.PickupCity;
                        cust.State = imp.PickupState;
                        cust.Zip = imp.PickupZip;
                        cust.PrivateComment = imp.PickupAddress.ToUpper() + ";" + imp.DropoffAddress.ToUpper();
                        this._dictCustomer.Add(imp.ClientCode, cust);
                    }
                    else
                    {
                        // For a known customer, pickup and dropoff addresses are appended only if
                        // the upper-cased text is not already found in the comment.
                        if (!this._dictCustomer[imp.ClientCode].PrivateComment.Contains(imp.PickupAddress.ToUpper()))
                            this._dictCustomer[imp.ClientCode].PrivateComment += ";" + imp.PickupAddress.ToUpper();

                        if (!this._dictCustomer[imp.ClientCode].PrivateComment.Contains(imp.DropoffAddress.ToUpper()))
                            this._dictCustomer[imp.ClientCode].PrivateComment += ";" + imp.DropoffAddress.ToUpper();

                        // A pickup location whose name starts with RESIDENCE replaces the
                        // customer's address with that pickup address.
                        if (imp.PickupLocationName.ToUpper().StartsWith("RESIDENCE"))
                        {
                            this._dictCustomer[imp.ClientCode].Address = imp.PickupAddress;
                            this._dictCustomer[imp.ClientCode].Address1 = imp.PickupAddress1;
                            this._dictCustomer[imp.ClientCode].City = imp.PickupCity;
                            this._dictCustomer[imp.ClientCode].State = imp.PickupState;
                            this._dictCustomer[imp.ClientCode].Zip = imp.PickupZip;
                        }
                    }
                }

                this.TheFileLoadComplete();

                return;
            }
            catch (Exception exc)
            {
                ErrorMessage = exc.Message;
            }
        }
                
        /// <summary>
        /// Must run after LoadFile has finished InitialProcess, because every trip looks up its
        /// customer and both address summaries in the dictionaries filled there.
        /// </summary>
        public override void CreateTrips()
        {
            App app = ((App)Application.Current);
            // Only the earliest trip of each customer gets a dropoff deadline, 60 minutes after
            // its pickup. For example, an 08:30 pickup must drop off by 09:30. A pickup in the
            // 23:00 hour gets no deadline.
            if (app.User.IsProjectCoordinator == false) //if user is not project coord, drop off window should be 60 mins
            {
                foreach (Customer cust in this._dictCustomer.Values)
                {
                    LogisticareImportTrip imp = this.ImportTrips.Where(x => x.ClientCode == cust.ClientCode).OrderBy(x => x.PickupReqTime).First();
                    if (imp.PickupReqTime.Hour != 23)
                        imp.DropoffNoLaterThan = imp.PickupReqTime.AddMinutes(60);
                }
            }

            DateTime? dropoffNoLaterThan, pickupReqTime;
            foreach (LogisticareImportTrip imp in this.ImportTrips)
            {
                string fromAdrSummary = CreateAddressSummary(imp.PickupAddress, imp.PickupAddress1, imp.PickupCity, imp.PickupState, imp.PickupZip);
                string toAdrSummary = CreateAddressSummary(imp.DropoffAddress, imp.DropoffAddress1, imp.DropoffCity, imp.DropoffState, imp.DropoffZip);

                dropoffNoLaterThan = null;
                // The pickup defaults to 23:59 on the service date. The trip's own time replaces
                // it unless that time is exactly 00:00, so a missing time becomes a 23:59
                // will-call.
                pickupReqTime = new DateTime(imp.ServiceDate.Year, imp.ServiceDate.Month, imp.ServiceDate.Day, 23, 59, 00);

                if (imp.PickupReqTime.Hour != 0 || imp.PickupReqTime.Minute != 0)
                    pickupReqTime = new DateTime(imp.ServiceDate.Year, imp.ServiceDate.Month, imp.ServiceDate.Day, imp.PickupReqTime.Hour, imp.PickupReqTime.Minute, imp.PickupReqTime.Second);

                // A dropoff deadline of exactly 00:00 counts as no deadline. Trips with no
                // deadline are labelled "Return", and those with one are labelled "Appt.".
                if(imp.DropoffNoLaterThan.Hour != 0 || imp.DropoffNoLaterThan.Minute != 0)
                    dropoffNoLaterThan = new DateTime(imp.ServiceDate.Year, imp.ServiceDate.Month, imp.ServiceDate.Day, imp.DropoffNoLaterThan.Hour, imp.DropoffNoLaterThan.Minute, imp.DropoffNoLaterThan.Second);

                // These lookups rely on InitialProcess having added every pickup and dropoff
                // summary; the stored entries supply latitude and longitude for the events.
                NAddressLocation fromAdr = this._dictAddress[fromAdrSummary];
                NAddressLocation toAdr = this._dictAddress[toAdrSummary];
                string pickupType = dropoffNoLaterThan == null ? "Return" : "Appt.";

                NSchTrip tip = new NSchTrip()
                {
                    AuthNo = imp.AuthNo,
                    Customer = this._dictCustomer[imp.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(imp.ImportMiles),
                    ImportDistanceDouble = imp.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = imp.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>(),
                    TripCharge = imp.TripCost,
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = this._dictCustomer[imp.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = this._dictCustomer[imp.ClientCode].CustomerId,
                        Comment = imp.PickupComment,
                        EventLocation = new SchAlgoLib.Model.NAddressLocation
                        {
                            Address = imp.PickupAddress,
                            Address1 = imp.PickupAddress1,
                            City = imp.PickupCity,
                            LocationName = imp.PickupLocationName,
                            State = imp.PickupState,
                            Zip = imp.PickupZip,
                            Phone = imp.PickupPhone,
                            Latitude = fromAdr.Latitude,
                            Longitude = fromAdr.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = imp.CustomerName + " Pickup - " + pickupType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = pickupReqTime,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = imp.PickupPhone,
                        ReqTime = pickupReqTime,
                        ServiceId = 0

                    },
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = this._dictCustomer[imp.ClientCode].CustomerId,
                        Comment = imp.DropoffComment,
                        EventLocation = new SchAlgoLib.Model.NAddressLocation
                        {
                            Address = imp.DropoffAddress,
                            Address1 = imp.DropoffAddress1,
                            City = imp.DropoffCity,
                            LocationName = imp.DropoffLocationName,
                            State = imp.DropoffState,
                            Zip = imp.DropoffZip,
                            Phone = imp.DropoffPhone,
                            Latitude = toAdr.Latitude,
                            Longitude = toAdr.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = imp.CustomerName + " Dropoff - " + pickupType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = dropoffNoLaterThan,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = imp.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = 0,
                    TripGUID = Guid.Empty
                };
                // EstimatedDistance is set to zero after construction; ImportDistance above is the
                // file's miles rounded by Convert.ToInt32, which rounds halves to even, so 12.5
                // gives 12 and 13.5 gives 14.
                tip.EstimatedDistance = 0;

                // ReqTime is always set from pickupReqTime above, so Value is safe to read. A
                // pickup at 23:57 or later marks the trip as will-call. Otherwise, an appointment
                // trip has its pickup time recalculated from its dropoff deadline.
                if (tip.PickupEvent.ReqTime.Value.Hour == 23 && tip.PickupEvent.ReqTime.Value.Minute >= 57)
                    tip.WillCallStatus = (byte)CymeVel.Model.SchTrip.WillCallStatus.IsWillCall;
                else if (tip.DropoffEvent.NoLaterThan != null)
                    tip.PickupEvent.ReqTime = tip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(tip);

                // Charges are computed only after the pickup time has been settled on the trip.
                tip.TripCharges = GetTripCharges(tip, string.Empty);

                // A positive NumPCA replaces the space counts with a single ambulatory entry of
                // that count.
                if (imp.NumPCA > 0)
                {
                    tip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    tip.SpaceCountList.Add(new NSpaceTypeCount() { Count = imp.NumPCA, SpaceType = new SchAlgoLib.Model.NSpaceType() { SpaceType = "AMB" } }); //force to AMB
                }
                this._tripList.Add(tip);
            }
        }

        /// <summary>
        /// Splits on commas and takes the first non-empty piece as the last name and the next as
        /// the first name; middle always stays empty and later pieces are ignored. For example,
        /// "SMITH, JOHN A" gives "SMITH" and "JOHN A", and a name with no comma becomes all last
        /// name.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            string[] names = customerName.Split(',');
            for (int i = 0; i < names.Length; i++)
            {
                if (!string.IsNullOrEmpty(names[i]))
                {
                    if (string.IsNullOrEmpty(last))
                        last = names[i].Trim();
                    else if (string.IsNullOrEmpty(first))
                        first = names[i].Trim();
                }
            }
        }
    }
}
