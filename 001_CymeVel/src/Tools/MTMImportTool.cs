/*
 * Imports an MTM trip file or trip list into the scheduler's trips, customers and address
 * locations. LoadFile splits the CSV text into rows and maps each row onto a
 * LogisticareImportTrip, reading only the known header columns. It checks each row's mileage
 * against the funding source's distance setting and keeps only rows that have a trip number.
 * InitialProcess then fills the shared location, address and customer dictionaries from the kept
 * trips. CreateTrips runs later and turns each trip into an NSchTrip, so it needs those
 * dictionaries to be filled for every trip it reads. SetImportTripFromAPI enters at InitialProcess
 * with a ready-made list instead of parsing a file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using SVModel;
using Application = System.Windows.Application;
using SchAlgoLib.Model;

namespace CymeVel.Tools
{
    /// <summary>
    /// Import tool for MTM trips, built on the shared TripImportTool base whose fields
    /// (_importTrips, _dictAddress, _dictCustomer, _tripList) carry data from one step to the next.
    /// </summary>
    public class MTMImportTool : TripImportTool
    {
        /// <summary>
        /// Selects the MTM funding source up front, so the base class knows which source this tool
        /// imports for before any file is loaded.
        /// </summary>
        public MTMImportTool(string strResp) : base(strResp)
        {
            SelFundingSource = SupportedFundingSource.MTM;

        }

        /// <summary>
        /// Name under which this tool is shown.
        /// </summary>
        public override string GetName()
        {
            return "MTM";
        }

        /// <summary>
        /// Builds the lookup dictionaries from _importTrips, one trip at a time, in list order. Any
        /// exception stops the loop and is kept in ErrorMessage; in that case TheFileLoadComplete
        /// is not reached and the dictionaries keep whatever was added so far.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                // For every key below, the first trip that adds it wins; later trips with the same
                // key do not update the stored entry.
                foreach (var importTrip in _importTrips)
                {
                    // Check gender==" "
                    importTrip.Gender = string.IsNullOrWhiteSpace(importTrip.Gender) ? "M" : importTrip.Gender.Trim().ToUpper();
                    DateTime apptDate = importTrip.ServiceDate;
                    // Create summary address strings for Pickup and Dropoff locations.
                    string pickNameAddr = CreateAddressSummary(importTrip.PickupAddress, importTrip.PickupAddress1, importTrip.PickupCity, importTrip.PickupState, importTrip.PickupZip);
                    string drpNameAddr = CreateAddressSummary(importTrip.DropoffAddress, importTrip.DropoffAddress1, importTrip.DropoffCity, importTrip.DropoffState, importTrip.DropoffZip);

                    // Location names map to their first full address; the same name met again with
                    // a different address is ignored.
                    if (!string.IsNullOrEmpty(importTrip.PickupLocationName) && !_dictLocationNames.ContainsKey(importTrip.PickupLocationName))
                    {
                        _dictLocationNames.Add(importTrip.PickupLocationName, new NAddressLocation
                        {
                            Address = importTrip.PickupAddress,
                            Address1 = importTrip.PickupAddress1,
                            City = importTrip.PickupCity,
                            State = importTrip.PickupState,
                            Zip = importTrip.PickupZip,
                            LocationName = importTrip.PickupLocationName
                        });
                    }

                    // Same first-wins rule for the dropoff location name, in a dictionary shared
                    // with pickup names.
                    if (!string.IsNullOrEmpty(importTrip.DropoffLocationName) && !_dictLocationNames.ContainsKey(importTrip.DropoffLocationName))
                    {
                        _dictLocationNames.Add(importTrip.DropoffLocationName, new NAddressLocation
                        {
                            Address = importTrip.DropoffAddress,
                            Address1 = importTrip.DropoffAddress1,
                            City = importTrip.DropoffCity,
                            State = importTrip.DropoffState,
                            Zip = importTrip.DropoffZip,
                            LocationName = importTrip.DropoffLocationName
                        });
                    }
                    // Pickup address
                    if (!_dictAddress.ContainsKey(pickNameAddr))
                    {
                        // Keyed by the summary string built above, so CreateTrips can later find
                        // the location again with the same CreateAddressSummary call.
                        _dictAddress.Add(pickNameAddr, new NAddressLocation
                        {
                            Address = importTrip.PickupAddress,
                            Address1 = importTrip.PickupAddress1,
                            City = importTrip.PickupCity,
                            State = importTrip.PickupState,
                            Zip = importTrip.PickupZip,
                            LocationName = importTrip.PickupLocationName
                        });
                    }
                    // Dropoff address
                    if (!_dictAddress.ContainsKey(drpNameAddr))
                    {
                        // Every dropoff summary must be present here, because CreateTrips indexes
                        // _dictAddress directly and would throw if a key were missing.
                        _dictAddress.Add(drpNameAddr, new NAddressLocation
                        {
                            Address = importTrip.DropoffAddress,
                            Address1 = importTrip.DropoffAddress1,
                            City = importTrip.DropoffCity,
                            State = importTrip.DropoffState,
                            Zip = importTrip.DropoffZip,
                            LocationName = importTrip.DropoffLocationName
                        });
                    }

                    // One Customer per ClientCode. CreateTrips indexes _dictCustomer by ClientCode
                    // for every trip, so each trip's code must be added here first.
                    if (!_dictCustomer.ContainsKey(importTrip.ClientCode))
                    {
                        Customer customer = new Customer();
                        // LoadFile stores "Member's Last Name" in DropoffComment and "Member's
                        // First Name" in CustomerName, which is why the names come from these
                        // fields.
                        customer.LastName = importTrip.DropoffComment;
                        customer.FirstName = importTrip.CustomerName;
                        // Gender was trimmed and uppercased above, so only exactly "M" or "F" sets
                        // a flag; any other value leaves both flags false.
                        customer.IsMale = importTrip.Gender.Trim().CompareTo("M") == 0;
                        customer.IsFemale = importTrip.Gender.Trim().CompareTo("F") == 0;
                        customer.DateOfBirth = importTrip.DOB;
                        customer.ClientCode = importTrip.ClientCode;
                        customer.FundingSourceId = FundingSourceId;
                        customer.SpaceType = importTrip.SpaceType;

                        // The customer's home address is taken from the pickup side of the first
                        // trip seen for this client.
                        customer.Address = importTrip.PickupAddress;
                        customer.Address1 = importTrip.PickupAddress1;
                        customer.City = importTrip.PickupCity;
                        customer.State = importTrip.PickupState;
                        customer.Zip = importTrip.PickupZip;
                        customer.Phone = importTrip.HomePhone;
                        // MobilePhone takes the ChildEscort value, with null turned into an empty
                        // string.
                        customer.MobilePhone = string.IsNullOrEmpty(importTrip.ChildEscort) ? string.Empty : importTrip.ChildEscort;
                        _dictCustomer.Add(importTrip.ClientCode, customer);
                    }
                }
                // Called only after every trip has been added to the dictionaries.
                TheFileLoadComplete();

            }
            catch (Exception ex)
            {
                // Only the message is kept; the caller sees the failure through ErrorMessage.
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Parses _importString as CSV with a header row. The position of each column is looked up
        /// by header name, so column order in the file does not matter. Errors are not thrown to
        /// the caller; they are reported through ErrorMessage, and on success InitialProcess runs
        /// at the end.
        /// </summary>
        public override void LoadFile()
        {
            // row and column record where parsing stands, so the catch block can name the failing
            // cell.
            int row = 0;
            string column = string.Empty;
            try
            {
                // Without a usable MTM funding source nothing is parsed.
                if (!InitalizeFundingSource(SupportedFundingSource.MTM, true))
                {
                    return;
                }

                // Splitting on '\n' alone leaves any '\r' at the end of each row. The merge loop
                // below relies on that '\r' to tell complete rows from broken ones.
                string[] strLines = _importString.Split('\n');
                // fix any issues with lines being broken up
                for (int i = 1; i < strLines.Length; i++)
                {
                    // When the file uses CRLF endings, a row with no '\r' is treated as broken, for
                    // example by a line break inside a quoted field, and the next row is appended
                    // to it. The last row is never merged because there is nothing after it.
                    if (_importString.IndexOf('\r') != -1 && strLines[i].LastIndexOf('\r') == -1 && i + 1 < strLines.Length)
                    {
                        // Appends the next row and removes it from the array by index. After the
                        // merge, i moves on, so the merged row is not tested again.
                        strLines[i] += strLines[i + 1];
                        strLines = strLines.Where((string n, int index) => n != strLines[i + 1] || index != i + 1).ToArray();
                    }
                }
                Dictionary<string, int> dictHeader = new Dictionary<string, int>();

                // Row 0 is the header. Names are uppercased so that headers match the supported
                // names without regard to case.
                List<String> lineParsed = ParseLine(strLines[0]);
                for (int i = 0; i < lineParsed.Count; i++)
                {
                    // Dictionary.Add throws on a repeated header name (compared
                    // case-insensitively). The catch then reports it as row 1.
                    dictHeader.Add(lineParsed[i].ToUpper(), i);
                }
                // Fields are read in the order of this list, not the file's column order, and
                // later entries can overwrite earlier ones. Appointment Date comes before the time
                // fields, so times are combined with the service date already read. Confirmed
                // Appointment Time follows Appointment Time and Time, Level of Service follows
                // Vehicle Type and Wheelchair Flag, and Will Call Flag is last, so each of these
                // has the final say when it applies.
                string[] supportedField = { "Medicaid Number", "Trip Status", "Appointment Date", "Trip Number", "Appointment Time", "Time",
                    "Additional Passengers With Appointments", "Number of Additional Passengers", "Member's Last Name",
                    "Member's First Name", "Pickup Address", "Pickup City", "Pickup Zip Code", "Member's Phone Number", "Member's Alt Phone",
                    "Delivery Name", "Delivery Address", "Delivery City", "Delivery Zip Code", "Delivery Phone Number",
                    "Appointment Day of Week", "Trip Mileage", "Trip Cost", "Special Needs",
                     "Member's Date of Birth", "Member's Age", "Trip Reason", "Trip Reason Code", "Vehicle", "Vehicle Type",
                     "Trip Type", "Wheelchair Flag", "Car Seats Required", "Crutches / Walker / Cane Flag,Number of Car Seats Required", "Pregnant Flag",
                     "Pickup State", "Delivery State", "Inst / Directions", "Driver Notes", "Driver Name", "Return Time", "Attendant Flag",
                     "Trip Bid Status", "Date Trip Bid Status Was Changed", "Confirmation Number", "Gender", "Scheduled Pick-Up Time", "Confirmed Appointment Time",
                        "Level of Service", "Manifest Number", "Passenger Type", "Will Call Flag" };

                bool didShowWarning = false;
                // Space type for stretcher vehicles: STR when the application defines that space
                // type, otherwise AMB.
                string defaultSpaceType = "AMB";
                if (((App)Application.Current).SpaceTypeDictionary.ContainsKey("STR")) { defaultSpaceType = "STR"; }

                for (int i = 1; i < strLines.Length; i++)
                {
                    row = i;
                    List<String> csvline = ParseLine(strLines[i]);
                    // Rows with 12 or fewer fields, such as a blank trailing line, are skipped
                    // without an error.
                    if (csvline.Count <= 12)
                    {
                        continue;
                    }

                    LogisticareImportTrip importTrip = new LogisticareImportTrip();
                    // Defaults used when the row has no readable DOB or space-type columns.
                    importTrip.DOB = new DateTime(1900, 1, 1);
                    importTrip.SpaceType = "AMB";  

                    foreach (string s in supportedField)
                    {
                        if (dictHeader.ContainsKey(s.ToUpper()))
                        {
                            int cidHeader = dictHeader[s.ToUpper()];
                            column = s;
                            // If the row has fewer fields than the header, this index throws. The
                            // catch reports the row and the column name set just above.
                            string csvField = csvline[dictHeader[s.ToUpper()]];
                            // Inside this switch, continue moves to the next supported field.
                            // Since nothing follows the switch in the loop body, it has the same
                            // effect as break.
                            switch (s)
                            {
                                case "Manifest Number":
                                    break;
                                case "Passenger Type":
                                    break;
                                case "Vehicle":
                                    break;
                                case "Level of Service":
                                    // A level of service not defined in the application is
                                    // ignored, keeping the space type set by earlier columns.
                                    if (!((App)Application.Current).SpaceTypeDictionary.ContainsKey(csvField))
                                    {
                                        continue;
                                    } 
                                    importTrip.SpaceType = csvField;
                                    break;

                                case "Medicaid Number":
                                    importTrip.ClientCode = csvField;
                                    break;
                                case "Trip Status":
                                    importTrip.Field1 = csvField;
                                    break;
                                case "Appointment Date":
                                    // Values of six characters or fewer are skipped. A value with
                                    // '/' goes through DateTime.Parse, using the current culture.
                                    // Any other value is read as yyyyMMdd: four digits of year,
                                    // then two of month, then two of day.
                                    if (csvField.Length <= 6) { continue; }
                                    if (csvField.Contains("/")) { importTrip.ServiceDate = DateTime.Parse(csvField); }
                                    else
                                    {
                                        string yearStr = csvField.Substring(0, 4);
                                        string monthStr = csvField.Substring(4, 2);
                                        string dayStr = csvField.Substring(6, 2);
                                        importTrip.ServiceDate = new DateTime(Convert.ToInt32(yearStr), Convert.ToInt32(monthStr), Convert.ToInt32(dayStr));
                                    }
                                    break;
                                case "Trip Number":
                                    importTrip.AuthNo = csvField;
                                    break;
                                case "Scheduled Pick-Up Time":
                                    DateTime parsedTime;
                                    // An unreadable or zero time leaves PickupReqTime unset.
                                    // Otherwise only the time of day is kept, placed on the
                                    // service date.
                                    if (!ParseMTMTime(csvField, out parsedTime)) { continue; }
                                    importTrip.PickupReqTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, parsedTime.Hour, parsedTime.Minute, parsedTime.Second);
                                    break;
                                case "Confirmed Appointment Time":
                                case "Appointment Time":
                                case "Time":
                                    // The raw text is kept even when it cannot be read as a time.
                                    // A readable value becomes the dropoff deadline on the service
                                    // date.
                                    importTrip.PickupComment2 = csvField;
                                    if (!ParseMTMTime(csvField, out parsedTime)) { continue; }
                                    importTrip.DropoffNoLaterThan = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, parsedTime.Hour, parsedTime.Minute, parsedTime.Second);
                                    break;
                                case "Number of Additional Passengers":
                                    int numPCA;
                                    // A non-numeric count leaves NumPCA at its default.
                                    if (!int.TryParse(csvField,out numPCA)) { continue; }
                                    importTrip.NumPCA = numPCA;
                                    break;
                                case "Member's Last Name":
                                    importTrip.DropoffComment = csvField;
                                    break;
                                case "Member's First Name":
                                    importTrip.CustomerName = csvField;
                                    break;
                                case "Pickup Address":
                                    string tAddress, tAddress1;
                                    // Splits off a suite, apartment or room part into the second
                                    // address line; see ParseAddress.
                                    ParseAddress(csvField, out tAddress, out tAddress1);
                                    importTrip.PickupAddress = tAddress;
                                    importTrip.PickupAddress1 = tAddress1;
                                    break;
                                case "Pickup City":
                                    importTrip.PickupCity = csvField;
                                    break;
                                case "Pickup Zip Code":
                                    importTrip.PickupZip = csvField;
                                    break;
                                case "Member's Phone Number":
                                    importTrip.HomePhone = csvField;
                                    break;
                                case "Member's Alt Phone":
                                    // A non-empty alternate phone gets a label, because it is
                                    // later joined into the pickup comment text.
                                    importTrip.PickupPhone = string.IsNullOrEmpty(csvField) ? string.Empty : "Alt. Phone:" + csvField;
                                    break;
                                case "Delivery Name":
                                    importTrip.DropoffLocationName = csvField;
                                    break;
                                case "Delivery Address":
                                    ParseAddress(csvField, out tAddress, out tAddress1);
                                    importTrip.DropoffAddress = tAddress;
                                    importTrip.DropoffAddress1 = tAddress1;
                                    break;
                                case "Delivery City":
                                    importTrip.DropoffCity = csvField;
                                    break;
                                case "Delivery Zip Code":
                                    importTrip.DropoffZip = csvField;
                                    break;
                                case "Delivery Phone Number":
                                    importTrip.DropoffPhone = csvField;
                                    break;
                                case "Trip Mileage":
                                    double tripMiles;
                                    // The mileage is checked after the loop against the funding
                                    // source's distance setting, so a value that cannot be read
                                    // counts as no distance.
                                    if (!double.TryParse(csvField, out tripMiles)) { continue; }
                                    importTrip.ImportMiles = tripMiles;
                                    break;
                                case "Trip Cost":
                                    decimal tripCost;
                                    if (!decimal.TryParse(csvField, out tripCost)) { continue; }
                                    importTrip.TripCost = tripCost;
                                    break;
                                case "Special Needs":
                                    importTrip.PickupComment = string.IsNullOrEmpty(csvField) ? string.Empty : csvField;
                                    break;
                                case "Member's Date of Birth":
                                    // Reset first, so a short or non-numeric yyyyMMdd value leaves
                                    // the default DOB in place; the catch swallows the parse
                                    // error.
                                    importTrip.DOB = new DateTime(1900, 1, 1);
                                    try
                                    {
                                        string yearStr = csvField.Substring(0, 4);
                                        string monthStr = csvField.Substring(4, 2);
                                        string dayStr = csvField.Substring(6, 2);
                                        importTrip.DOB = new DateTime(Convert.ToInt32(yearStr), Convert.ToInt32(monthStr), Convert.ToInt32(dayStr));
                                    }
                                    catch
                                    {
                                        //ignore
                                    }
                                    break;
                                case "Vehicle Type":
                                    // Only the first letter counts. S means stretcher
                                    // (defaultSpaceType); P or W means wheelchair (WCH); anything
                                    // else, including an empty field, means AMB.
                                    if (csvField.StartsWith("S"))
                                    {
                                        importTrip.SpaceType = defaultSpaceType;
                                    }
                                    else if (csvField.StartsWith("P") || csvField.StartsWith("W"))
                                    {
                                        importTrip.SpaceType = "WCH";
                                    }
                                    else
                                    {
                                        importTrip.SpaceType = "AMB";
                                    }
                                    break;
                                case "Trip Type":
                                    importTrip.PickupComment4 = csvField;
                                    break;
                                case "Wheelchair Flag":
                                    // Runs after Vehicle Type. A stretcher trip keeps STR;
                                    // otherwise any value other than Y sets AMB, even when Vehicle
                                    // Type had chosen WCH.
                                    if (importTrip.SpaceType == "STR") continue;
                                    importTrip.SpaceType = csvField.ToUpper().Equals("Y") ? "WCH" : "AMB";
                                    break;
                                case "Pickup State":
                                    importTrip.PickupState = csvField;
                                    break;
                                case "Delivery State":
                                    importTrip.DropoffState = csvField;
                                    break;
                                case "Inst / Directions":
                                case "Driver Notes":
                                    // Both columns write the same comment. Driver Notes comes
                                    // later in the list, so it replaces the directions, even when
                                    // it is empty.
                                    importTrip.PickupComment1 = string.IsNullOrEmpty(csvField) ? string.Empty : csvField;
                                    break;
                                case "Gender":
                                    // A present value is uppercased but not trimmed here;
                                    // InitialProcess trims it later.
                                    importTrip.Gender = string.IsNullOrEmpty(csvField) ? "M" : csvField.ToUpper();
                                    break;
                                case "Will Call Flag":
                                    if (csvField.ToUpper().Equals("Y"))
                                    {
                                        // 23:59 on the service date marks a will-call pickup.
                                        // CreateTrips reads that exact time back and sets
                                        // WillCallStatus to 1.
                                        importTrip.PickupReqTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, 23, 59, 0);
                                    }
                                    break;
                                default:
                                    continue;
                            }
                        }

                    }
                    // Checked per row after all fields are read. With imported distances required,
                    // the first row without miles stops the whole load before InitialProcess runs.
                    if (IsImportedDistance(FundingSourceId) && importTrip.ImportMiles == 0)
                    {
                        // The line number given here is the array index i, where the header is 0.
                        ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") +
                            "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances." +
                            "  Please add distances to the file or change the funding source settings to 'Use Routed Distance'.\r\nLine Number:" + i;
                        return;
                    }
                    else if (!IsImportedDistance(FundingSourceId) && importTrip.ImportMiles > 0)
                    {
                        // With routed distances, the warning is shown once per load. Cancel stops
                        // the load; OK keeps going, and the file's miles are not used for routing.
                        if (!didShowWarning)
                        {
                            didShowWarning = true;
                            if (System.Windows.MessageBox.Show("WARNING: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "WARNING: The funding source you have selected is set to 'Use Routed Distance'." +
                                " However, the file you are uploading also include distances. If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead," +
                                " please adjust the Funding Source settings.\r\nLine Number:" + i, "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                            {
                                return;
                            }
                        }

                    }

                    // Rows without a trip number are dropped. Kept rows get a generated ClientCode
                    // when the file had no Medicaid number, because InitialProcess and CreateTrips
                    // key customers by ClientCode.
                    if (!string.IsNullOrEmpty(importTrip.AuthNo))
                    {
                        if (string.IsNullOrEmpty(importTrip.ClientCode))
                        {
                            importTrip.ClientCode = CreateClientCode(importTrip, importTrip.DropoffComment, importTrip.CustomerName);
                        }
                        _importTrips.Add(importTrip);
                    }
                }
                // Runs only when every row parsed without throwing and no early return happened.
                InitialProcess();
            }
            catch (Exception ex)
            {
                // row is the zero-based array index, so for example i = 5 is shown as "Error row
                // 6"; column is the last supported field looked at.
                ErrorMessage = "Error row " + (row + 1) + " column '" + column + "' - " + ex.Message;
            }
        }

        /// <summary>
        /// Parses time of the format HHMM ie '1045' = '10:45'. Also handles times of format HMM ie '945' = '9:45',
        /// and of format M or MM, which are read as minutes after midnight ie '15' = '0:15'.
        /// </summary>
        /// <param name="myField"></param>
        /// <param name="myDateTime"></param>
        /// <returns></returns>
        private bool ParseMTMTime(string myField, out DateTime myDateTime)
        {
            // Both parts stay empty for lengths outside 1 to 4. DateTime.Parse(":") then throws,
            // and LoadFile reports that as an error in the current cell.
            string newHour = string.Empty;
            string newMinute = string.Empty;
            // Placeholder date for the out value when false is returned; callers use only the time
            // parts.
            myDateTime = new DateTime(1900, 1, 1);
            int intTry;
            if (int.TryParse(myField, out intTry))
            {
                // A value of zero counts as no time, so "0000" returns false. A non-numeric value
                // also returns false.
                if (intTry != 0)
                {
                    switch (myField.Length)
                    {
                        case 1:
                        case 2:
                            newHour = "00";
                            newMinute = myField;
                            break;
                        case 3:
                            newHour = myField.Substring(0, 1);
                            newMinute = myField.Substring(1, 2);
                            break;
                        case 4:
                            newHour = myField.Substring(0, 2);
                            newMinute = myField.Substring(2, 2);
                            break;
                        default:
                            break;
                    }
                    // For example "945" becomes "9:45" and "15" becomes "00:15". DateTime.Parse
                    // with time text alone puts the time on the current date. Callers keep only
                    // Hour, Minute and Second.
                    myDateTime = DateTime.Parse(newHour + ":" + newMinute);
                    return true;
                }

            }
            return false;
        }


        /// <summary>
        /// Fallback code is CustomerName, a comma, then HomePhone. The preferred code is the first
        /// three characters of each name followed by the DOB as yyyyMMdd. For example "Abcdef" and
        /// "Ghijkl" with the default DOB give "AbcGhi19000101". A name shorter than three
        /// characters (or null) makes Substring throw, and the fallback is kept.
        /// </summary>
        protected string CreateClientCode(LogisticareImportTrip importTrip, string last1, string first1)
        {

            string clientCode = importTrip.CustomerName + "," + importTrip.HomePhone;
            try
            {
                clientCode = last1.Substring(0, 3) + first1.Substring(0, 3) + importTrip.DOB.Year.ToString() + importTrip.DOB.Month.ToString("D2") + importTrip.DOB.Day.ToString("D2");
            }
            catch { }
            return clientCode;
        }

        /// <summary>
        /// Splits at the first marker found, checking " STE ", then " APT ", then " RM " in that
        /// order, not at the earliest position in the text. The search is case-sensitive and needs
        /// a space on both sides. "A ST STE 4" gives "A ST" and "STE 4". A marker at index 0 or no
        /// marker at all keeps the whole address on the first line.
        /// </summary>
        private void ParseAddress(string address, out string retAddress, out string retAddress1)
        {
            retAddress = retAddress1 = string.Empty;

            string[] searchStrs = { " STE ", " APT ", " RM " };

            foreach (string searchStr in searchStrs)
            {
                int index = address.IndexOf(searchStr);
                if (index > 0)
                {
                    retAddress = address.Substring(0, index);
                    retAddress1 = address.Substring(index).Trim();
                    return;
                }
            }
            retAddress = address;
            return;
        }

        /// <summary>
        /// Turns each import trip into an NSchTrip and adds it to _tripList. It relies on
        /// InitialProcess having added every trip's ClientCode and both address summaries to the
        /// dictionaries; the direct indexers below throw otherwise.
        /// </summary>
        public override void CreateTrips()
        {
            DateTime? noEarlierThanTime = null;
            DateTime? noLaterThanTime = null;
            foreach (LogisticareImportTrip importTrip in ImportTrips)
            {
                // Trips with status "RC" produce no scheduled trip.
                if (importTrip.Field1 == "RC") continue;
                string notes = importTrip.DropoffComment + ", " + importTrip.CustomerName;
                string pickNameAddr = CreateAddressSummary(importTrip.PickupAddress, importTrip.PickupAddress1, importTrip.PickupCity, importTrip.PickupState, importTrip.PickupZip);
                string drpNameAddr = CreateAddressSummary(importTrip.DropoffAddress, importTrip.DropoffAddress1, importTrip.DropoffCity, importTrip.DropoffState, importTrip.DropoffZip);
                noLaterThanTime = null;
                // The pickup window starts at 23:59 on the service date, the will-call marker,
                // unless a pickup time is found below.
                noEarlierThanTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, 23, 59, 00);
                // For trip type "F", a pickup time not on the service date (for example never set)
                // is replaced by the appointment time, and the dropoff deadline is cleared. That
                // makes the appointment time the pickup time and removes the deadline.
                if (!string.IsNullOrEmpty(importTrip.PickupComment4) && importTrip.PickupComment4.Trim().Equals("F"))
                {
                    if (importTrip.PickupReqTime.Date != importTrip.ServiceDate.Date)
                    {
                        importTrip.PickupReqTime = importTrip.DropoffNoLaterThan;
                        importTrip.DropoffNoLaterThan = default(DateTime);
                    }
                }

                // A pickup time of exactly midnight counts as none, keeping the 23:59 default.
                if (importTrip.PickupReqTime.Hour + importTrip.PickupReqTime.Minute != 0)
                    noEarlierThanTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.PickupReqTime.Hour, importTrip.PickupReqTime.Minute, importTrip.PickupReqTime.Second);
                // Without an appointment time, noLaterThanTime stays null and the trip is labelled
                // a return below.
                if (importTrip.DropoffNoLaterThan.Hour > 0 || importTrip.DropoffNoLaterThan.Minute > 0)
                    noLaterThanTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.DropoffNoLaterThan.Hour, importTrip.DropoffNoLaterThan.Minute, importTrip.DropoffNoLaterThan.Second);

                // The coordinates come from the shared dictionary entry. The event addresses below
                // are copied from this trip's own fields.
                NAddressLocation varPickupLoc = _dictAddress[pickNameAddr];
                NAddressLocation varDropoffLoc = _dictAddress[drpNameAddr];
                string retAppAppt = (noLaterThanTime == null) ? "Return" : "Appt.";
                bool isCanceled = false;
                // Any status containing CANCEL, in any case, marks the trip canceled; the trip is
                // still created.
                if (!string.IsNullOrEmpty(importTrip.Field1) && importTrip.Field1.ToUpper().Trim().Contains("CANCEL")) isCanceled = true;
                NSchTrip newTrip = new NSchTrip
                {
                    AuthNo = importTrip.AuthNo,
                    Customer = _dictCustomer[importTrip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(importTrip.ImportMiles),
                    ImportDistanceDouble = importTrip.ImportMiles,
                    IsCanceled = isCanceled,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = importTrip.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = String.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = 0,
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = importTrip.SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,

                    PickupEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
                        Comment = importTrip.PickupComment + " " + importTrip.PickupComment1 + " " + importTrip.PickupPhone,
                        EventLocation = new NAddressLocation
                        {
                            Address = importTrip.PickupAddress,
                            Address1 = importTrip.PickupAddress1,
                            City = importTrip.PickupCity,
                            LocationName = importTrip.PickupLocationName,
                            State = importTrip.PickupState,
                            Zip = importTrip.PickupZip,
                            Phone = importTrip.HomePhone,
                            Latitude = varPickupLoc.Latitude,
                            Longitude = varPickupLoc.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = new Guid(),
                        RecurringParentId = new Guid(),
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = notes + " Pickup - " + retAppAppt,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = noEarlierThanTime,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.HomePhone,
                        ReqTime = noEarlierThanTime,
                        ServiceId = 0
                    },

                    EstimatedDistance = 0,

                    DropoffEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
                        EventLocation = new NAddressLocation
                        {
                            Address = importTrip.DropoffAddress,
                            Address1 = importTrip.DropoffAddress1,
                            City = importTrip.DropoffCity,
                            LocationName = importTrip.DropoffLocationName,
                            State = importTrip.DropoffState,
                            Zip = importTrip.DropoffZip,
                            Phone = importTrip.DropoffPhone,
                            Latitude = varDropoffLoc.Latitude,
                            Longitude = varDropoffLoc.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = new Guid(),
                        RecurringParentId = new Guid(),
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = notes + " Dropoff - " + retAppAppt,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = noLaterThanTime,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0,
                        Comment = importTrip.PickupPhone
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = 0,
                    TripGUID = Guid.Empty,
                };

                // Later steps adjust the trip after construction.
                NSchTrip trip = newTrip;

                // With an appointment deadline, both the requested and earliest pickup times are
                // replaced by the time GetTripApptPickupTime computes for this trip.
                if (trip.DropoffEvent.NoLaterThan != null)
                {
                    trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(trip);

                }
                else if (trip.PickupEvent.ReqTime.Value.Hour == 23 && trip.PickupEvent.ReqTime.Value.Minute == 59)
                {
                    trip.WillCallStatus = 1;
                }

                // The file's trip cost is put on the trip before the trip is passed to
                // GetTripCharges.
                trip.TripCharge = importTrip.TripCost;
                trip.TripCharges = GetTripCharges(trip, string.Empty);

                // Additional passengers become one AMB space-count entry with that count.
                if (importTrip.NumPCA > 0)
                {
                    trip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    trip.SpaceCountList.Add(new NSpaceTypeCount
                    {
                        Count = importTrip.NumPCA,
                        SpaceType = new NSpaceType() { SpaceType = "AMB" }
                    });
                }

                // If the pickup address is the customer's stored home address, the pickup phone
                // becomes the customer's phone.
                if (trip.PickupEvent.EventLocation.Address.Equals(trip.Customer.Address)) { trip.PickupEvent.Phone = trip.Customer.Phone; }


                _tripList.Add(trip);
            }
        }

        /// <summary>
        /// Entry point for trips that arrive as a list instead of a file. It skips LoadFile's
        /// parsing and distance checks, replaces _importTrips with the given list, and builds the
        /// dictionaries. It returns false only when the MTM funding source cannot be set up; errors
        /// inside InitialProcess appear in ErrorMessage, not in the return value.
        /// </summary>
        public bool SetImportTripFromAPI(List<LogisticareImportTrip> list)
        {
            _importTrips = list;
            if (!InitalizeFundingSource(SupportedFundingSource.MTM, true))
            {
                return false;
            }
            InitialProcess();
            return true;
        }
    }
}
