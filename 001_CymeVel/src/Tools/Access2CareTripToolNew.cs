/*
 * Turns a delimited trip export into scheduling trips in three stages that share collections held
 * by the base class. LoadFile splits the text into lines and maps header names to column
 * positions. It fills one import record per data row, checks each row's mileage against the
 * funding source's distance setting, and collects records with a trip number into _importTrips.
 * InitialProcess then walks those records to split names and build client codes, fills the
 * location, address and customer dictionaries, and calls TheFileLoadComplete. CreateTrips iterates
 * ImportTrips and looks up those same dictionary entries by client code and address key to build
 * NSchTrip objects, so it depends on InitialProcess having run first.
 */
using System;
using System.Windows;
using System.Linq;

using System.Resources;

using System.Data;

using System.Collections.Generic;
using SVModel;
using System.Collections.ObjectModel;
using SchAlgoLib.Model;
using OxyPlot;

namespace CymeVel.Tools
{
    /// <summary>
    /// Writes into the base class's _importTrips, _dictLocationNames, _dictAddress, _dictCustomer
    /// and _tripList; none of these collections is cleared anywhere in this class.
    /// </summary>
    public class Access2CareTripToolNew : TripImportTool
    {
        /// <summary>
        /// Name endings that ParseName moves off the end of a name and reattaches to the last name.
        /// A part matches only after its dots are turned into spaces, it is trimmed and it is
        /// lower-cased, so "Jr." and "JR" both match "jr".
        /// </summary>
        private string[] suffixes = { "jr", "sr", "2", "i", "ii", "iii", "iv", "v", "phd", "md", "esq", "esquire" };

        /// <summary>
        /// Hands the raw import text to the base and records this tool's funding source selection;
        /// LoadFile checks the same value again through InitalizeFundingSource.
        /// </summary>
        public Access2CareTripToolNew(string strResp)
            : base(strResp)
        {
            SelFundingSource = TripImportTool.SupportedFundingSource.Access2CareNew;
        }
        /// <summary>
        /// Returns a fixed identifier for this tool.
        /// </summary>
        public override string GetName()
        {
            return "Access2CareNew";
        }

        /// <summary>
        /// When InitalizeFundingSource returns false, this returns at once and reads nothing.
        /// Otherwise it ends in one of three ways: it calls InitialProcess, it sets ErrorMessage
        /// and returns, or it returns because the user cancelled the distance warning.
        /// </summary>
        public override void LoadFile()
        {
            // Index into lines of the row being read. It is declared outside the try so the catch
            // can report it, and 0 there means the header row failed.
            int iRow = 0;
            // Holds the last cell value read, not the header name, so the catch's message shows
            // the value that was being converted when a parse threw.
            string currentColumn = string.Empty;

            try
            {
                //Initalize and check if funding source is OK
                if (!InitalizeFundingSource(TripImportTool.SupportedFundingSource.Access2CareNew, true))
                    return;

                // Splits on line feeds only. Row 0 is the header, and every later entry is one
                // candidate trip. With CRLF text, each carriage return stays on the end of the
                // line passed to ParseLine.
                string[] lines = _importString.Split(new char[] { '\n' });
                // Maps each upper-cased header name to its column position, so fields are found by
                // name whatever the column order or header case.
                Dictionary<string, int> columnHeaders = new Dictionary<string, int>();

                //Load into dictionary
                List<string> arrHeaders = ParseLine(lines[0]);
                for (int i = 0; i < arrHeaders.Count; i++)
                {
                    // A repeated header name makes Dictionary.Add throw, which ends the import in
                    // the catch with row 0 reported.
                    columnHeaders.Add(arrHeaders[i].ToUpper(), i);
                }
                // Only these headers are read. Any other column is ignored, and any of these
                // missing from the header is skipped. Order matters: Trip Date comes before
                // Appointment Time and Pickup Time, which take their date from ServiceDate, and
                // Wheelchair comes before Vehicle Type, so a gurney van can override the
                // wheelchair result.
                string[] arrColumnsToImport = { "Trip Number", "Name", "Member DOB", "Pickup Address", "Pickup Address 2", "Member Phone", "Destination Name", "Destination Phone", "Destination Address", "Destination Address 2", "Additional Passenger Count", "Additional Passengers", "Trip Date", "Appointment Time", "Mileage", "Provider Notes", "Wheelchair", "Pickup Time", "Vehicle Type" };

                // Limits the routed-distance warning to one showing per file, however many rows
                // carry mileage.
                bool boolWarningAboutDistance = false;

                //Loop through the lines and grab data
                iRow = 1;
                while (iRow < lines.Length)
                {
                    List<string> currentRow = ParseLine(lines[iRow]);

                    // Rows with 12 or fewer parsed fields are skipped without any error, which
                    // drops short or blank lines.
                    if (currentRow.Count > 12)
                    {
                        //loop through each column
                        LogisticareImportTrip newTrip = new LogisticareImportTrip();

                        // Walks the fixed import list rather than the file's headers, so mapped
                        // fields are always handled in that list's order.
                        foreach (string column in arrColumnsToImport)
                        {
                            if (columnHeaders.ContainsKey(column.ToUpper()))
                            {
                                // If this row has fewer fields than the header's position, the
                                // index throws ArgumentOutOfRangeException, and the outer catch
                                // reports it with the row number.
                                currentColumn = currentRow[columnHeaders[column.ToUpper()]];

                                switch (column)
                                {
                                    case "Trip Number":
                                        newTrip.AuthNo = currentColumn;
                                        break;
                                    case "Name":
                                        newTrip.CustomerName = currentColumn;
                                        break;

                                    case "Member DOB":
                                        // DateTime.Parse uses the current culture. An empty or
                                        // unparseable birth date throws and stops the import for
                                        // the whole file.
                                        newTrip.DOB = DateTime.Parse(currentColumn);
                                        break;

                                    case "Pickup Address":
                                        //PickupAdress
                                        string outPickupAddress1;
                                        string outPickupAddress2;
                                        // Moves an apartment, suite or # unit into the second
                                        // address line, e.g. "123 Main St Apt 4" gives "123 Main
                                        // St" and "Apt 4".
                                        ParseStreetAndUnit(currentColumn, out outPickupAddress1, out outPickupAddress2);
                                        newTrip.PickupAddress = outPickupAddress1;
                                        newTrip.PickupAddress1 = outPickupAddress2;
                                        break;

                                    case "Pickup Address 2":
                                        //PickupCity, PickupState, PickupZip
                                        string outPickupCity;
                                        string outPickupState;
                                        string outPickupZip;
                                        // Expects city, state and zip in one field such as
                                        // "Springfield IL 62704"; ParseCityStateZip decides which
                                        // token goes where.
                                        ParseCityStateZip(currentColumn, out outPickupCity, out outPickupState, out outPickupZip);
                                        newTrip.PickupCity = outPickupCity;
                                        newTrip.PickupState = outPickupState;
                                        newTrip.PickupZip = outPickupZip;
                                        break;

                                    case "Member Phone":
                                        //PickupPhone
                                        newTrip.HomePhone = currentColumn;
                                        break;

                                    case "Destination Name":
                                        // A destination name other than HOME makes the code after
                                        // the column loop name the pickup location HOME.
                                        newTrip.DropoffLocationName = currentColumn;
                                        break;
                                    case "Destination Phone":
                                        //DropoffPhone
                                        newTrip.DropoffPhone = currentColumn;
                                        break;

                                    case "Destination Address":
                                        //DropoffAddress
                                        string address1;
                                        string address2;
                                        ParseStreetAndUnit(currentColumn, out address1, out address2);
                                        newTrip.DropoffAddress = address1;
                                        newTrip.DropoffAddress1 = address2;
                                        break;

                                    case "Destination Address 2":
                                        string outDropoffCity;
                                        string outDropoffState;
                                        string outDropoffZip;
                                        ParseCityStateZip(currentColumn, out outDropoffCity, out outDropoffState, out outDropoffZip);
                                        newTrip.DropoffCity = outDropoffCity;
                                        newTrip.DropoffState = outDropoffState;
                                        newTrip.DropoffZip = outDropoffZip;
                                        break;

                                    case "Additional Passenger Count":
                                        //Count
                                        try
                                        {
                                            // A blank or non-numeric count makes Convert throw.
                                            // The empty catch leaves NumPCA at the record's
                                            // starting value, and the row still imports.
                                            newTrip.NumPCA = Convert.ToInt32(currentColumn);
                                        }
                                        catch
                                        {
                                        }
                                        break;
                                    // "None" in any case means there is no extra passenger. Any
                                    // other value, including an empty cell, is stored as a pickup
                                    // comment after a fixed label.
                                    case "Additional Passengers":
                                        //PickupComment1
                                        if(currentColumn.ToUpper() != "NONE")
                                            newTrip.PickupComment1 = "Additional passenger name:" + currentColumn;
                                        break;

                                    case "Trip Date":
                                        // ServiceDate must be set here before the two time
                                        // columns, which take their year, month and day from it. A
                                        // blank date throws and stops the import.
                                        newTrip.ServiceDate = DateTime.Parse(currentColumn);
                                        break;

                                    case "Appointment Time":
                                        //AptTime
                                        if(currentColumn.ToUpper().StartsWith("WILL CALL"))
                                        {
                                            // A will-call appointment sets the requested pickup
                                            // time to 23:59:59 on the service date, and
                                            // CreateTrips reads hour 23 and minute 59 as the
                                            // will-call marker. Pickup Time is handled after this
                                            // case and overwrites PickupReqTime whenever it holds
                                            // a time.
                                            newTrip.PickupReqTime = new DateTime(newTrip.ServiceDate.Year, newTrip.ServiceDate.Month, newTrip.ServiceDate.Day, 23, 59, 59);
                                        }
                                        else if (!string.IsNullOrEmpty(currentColumn))
                                        {
                                            // Only the time of day is kept from the parsed value,
                                            // e.g. "2:30 PM" becomes 14:30:00 on ServiceDate's day
                                            // and is stored as the dropoff deadline. A parse
                                            // failure throws and stops the import.
                                            DateTime outOnlyTime = DateTime.Parse(currentColumn);
                                            newTrip.DropoffNoLaterThan = new DateTime(newTrip.ServiceDate.Year, newTrip.ServiceDate.Month, newTrip.ServiceDate.Day, outOnlyTime.Hour, outOnlyTime.Minute, outOnlyTime.Second);
                                        }
                                        break;

                                    case "Pickup Time":
                                        //ReqPickupTime
                                        if(currentColumn.ToUpper().StartsWith("WILL CALL"))
                                        {
                                            newTrip.PickupReqTime = new DateTime(newTrip.ServiceDate.Year, newTrip.ServiceDate.Month, newTrip.ServiceDate.Day, 23, 59, 59);
                                        }
                                        else if (!string.IsNullOrEmpty(currentColumn))
                                        {
                                            DateTime outOnlyTime = DateTime.Parse(currentColumn);
                                            // Uses the same time-of-day merge as the appointment
                                            // case, but stores the result as the requested pickup
                                            // time.
                                            newTrip.PickupReqTime = new DateTime(newTrip.ServiceDate.Year, newTrip.ServiceDate.Month, newTrip.ServiceDate.Day,  outOnlyTime.Hour, outOnlyTime.Minute, outOnlyTime.Second);
                                        }
                                        break;

                                    case "Mileage":
                                        //EstimatedDistance
                                        try
                                        {
                                            // Convert.ToInt32 on a string rejects decimals, so
                                            // "12.5" or a blank cell is swallowed and ImportMiles
                                            // keeps its starting value. The distance checks below
                                            // then read that value.
                                            newTrip.ImportMiles = Convert.ToInt32(currentColumn);
                                        }
                                        catch
                                        {
                                        }
                                        break;

                                    // CreateTrips later joins PickupComment with PickupComment1 to
                                    // PickupComment3 into the pickup event's comment.
                                    case "Provider Notes":
                                        //PickupComment
                                        newTrip.PickupComment = currentColumn;
                                        break;

                                    case "Wheelchair":
                                        // Boolean.Parse accepts only true or false, in any case
                                        // and with surrounding spaces, and throws on anything
                                        // else, which stops the import. WCH is chosen only when
                                        // the cell is true and SpaceType is still empty; every
                                        // other case sets AMB.
                                        if(Boolean.Parse(currentColumn) && String.IsNullOrEmpty(newTrip.SpaceType))
                                        {
                                            newTrip.SpaceType = "WCH";
                                        }
                                        else
                                        {
                                            newTrip.SpaceType = "AMB";
                                        }
                                        break;

                                    case "Vehicle Type":
                                        //SpaceType
                                        if (!string.IsNullOrEmpty(currentColumn))
                                        {
                                            // A vehicle type containing "Gurney Van", matched
                                            // case-sensitively, replaces the space type with STR;
                                            // any other value keeps the Wheelchair result.
                                            if (currentColumn.Contains("Gurney Van"))
                                            {
                                                newTrip.SpaceType = "STR";
                                            }
                                        }
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }

                        // If the destination has a name other than HOME, in any case, the pickup
                        // location is named HOME. If the destination is HOME or unnamed,
                        // PickupLocationName keeps its starting value.
                        if (!string.IsNullOrEmpty(newTrip.DropoffLocationName) && newTrip.DropoffLocationName.ToUpper().CompareTo("HOME") != 0)
                        {
                            newTrip.PickupLocationName = "HOME";
                        }

                        //Make sure imported distances are there
                        if (IsImportedDistance(this.FundingSourceId) && newTrip.ImportMiles == 0)
                        {
                            // A funding source set to use imported distance needs mileage on every
                            // row that reaches this point, with or without a trip number. The
                            // first row without mileage stops the load before InitialProcess, and
                            // the reported line number counts the header as 0.
                            ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(this.FundingSourceId).Length > 0 ? GetFundingSourceName(this.FundingSourceId) + " " : "") + "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  Please add distances to the file or change the funding source settings to 'Use Routed Distance'." + "\r\nLine Number:" + iRow.ToString();
                            return;
                        }
                        //Make sure imported distances are there
                        if (!IsImportedDistance(this.FundingSourceId) && newTrip.ImportMiles > 0)
                        {
                            // Routed-distance sources ignore file mileage. The user is warned
                            // once, and Cancel stops the load before InitialProcess, leaving the
                            // trips already collected in _importTrips.
                            if (boolWarningAboutDistance == false)
                            {
                                boolWarningAboutDistance = true;
                                if (System.Windows.MessageBox.Show("WARNING: The funding source " + (GetFundingSourceName(this.FundingSourceId).Length > 0 ? GetFundingSourceName(this.FundingSourceId) + " " : "") + "WARNING: The funding source you have selected is set to 'Use Routed Distance'. However, the file you are uploading also include distances. If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead, please adjust the Funding Source settings." + "\r\nLine Number:" + iRow.ToString(), "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                                {
                                    return;
                                }
                            }
                        }                        


                        //Now add it
                        if (!string.IsNullOrEmpty(newTrip.AuthNo))
                        {

                            if (IsImportedDistance(this.FundingSourceId) && newTrip.ImportMiles == 0)
                            {
                                ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(this.FundingSourceId).Length > 0 ? GetFundingSourceName(this.FundingSourceId) + " " : "") + "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  Please add distances to the file or change the funding source settings to 'Use Routed Distance'." + "\r\nLine Number:" + iRow.ToString();
                                return;
                            }
                            if (!IsImportedDistance(this.FundingSourceId) && newTrip.ImportMiles > 0)
                            {
                                if (boolWarningAboutDistance == false)
                                {
                                    boolWarningAboutDistance = true;
                                    if (System.Windows.MessageBox.Show("WARNING: The funding source " + (GetFundingSourceName(this.FundingSourceId).Length > 0 ? GetFundingSourceName(this.FundingSourceId) + " " : "") + "WARNING: The funding source you have selected is set to 'Use Routed Distance'. However, the file you are uploading also include distances. If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead, please adjust the Funding Source settings." + "\r\nLine Number:" + iRow.ToString(), "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                            }

                            // Only rows with a non-empty trip number are collected. Rows without
                            // one are dropped without a message once they have passed the distance
                            // checks.
                            _importTrips.Add(newTrip);
                        }
                    }

                    iRow++;
                }

                //That's the whole file!  Now go
                InitialProcess();
            }
            catch (Exception e)
            {
                // Any exception while reading rows ends the whole load here, so InitialProcess is
                // not reached. ErrorMessage names the row index and the cell value last read.
                ErrorMessage = "Error row " + iRow.ToString() + " column '" + currentColumn + "' - " + e.Message;
            }
        }

        /// <summary>
        /// Checks the markers in list order and splits at the first one found, not at the earliest
        /// one in the text. E.g. "12 Oak Suite 3 #B" splits at SUITE into "12 Oak" and "Suite 3
        /// #B". A field with no marker comes back trimmed with an empty unit.
        /// </summary>
        private void ParseStreetAndUnit(string myField, out string primaryAddress, out string subAddress)
        {
            primaryAddress = myField.Trim();
            subAddress = string.Empty;

            string[] arrAddressWords = { " APT", " SUITE", " #" };

            foreach (string item in arrAddressWords)
            {
                // Upper-casing is used only for the search; both outputs keep the field's original
                // case. A match at position 0 is ignored by the test below.
                int pos = myField.ToUpper().IndexOf(item);
                if (pos > 0)
                {
                    primaryAddress = myField.Substring(0, pos).Trim();
                    // Adding 1 skips the marker's leading space, so the unit starts with the
                    // marker word itself.
                    subAddress = myField.Substring(pos + 1).Trim();
                    break;
                }
            }
        }

        /// <summary>
        /// Splits on spaces and commas, then keeps the last token as zip only if it starts with a
        /// digit, and the second-to-last as state only if it is two characters long. City is every
        /// token before those two joined by single spaces, whether or not a zip or state was
        /// recognised. E.g. "Springfield IL 62704" gives Springfield, IL, 62704. Empty tokens are
        /// kept, so "Springfield, IL 62704" gives the city "Springfield " with a trailing space. A
        /// field with a single token, including an empty one, makes the second-to-last index
        /// negative and throws.
        /// </summary>
        private void ParseCityStateZip(string myField, out string city, out string state,out string zip)
        {
            city = string.Empty;
            state = string.Empty;
            zip = string.Empty;
            
            string[] arrSplit = myField.Split(new char[] { ' ', ',' });

            if (!string.IsNullOrEmpty(arrSplit[arrSplit.Length - 1]) && char.IsDigit(arrSplit[arrSplit.Length - 1][0]))
                zip = arrSplit[arrSplit.Length - 1];

            if (arrSplit[arrSplit.Length - 2].Trim().Length == 2)
                state = arrSplit[arrSplit.Length - 2];

            for (int i = 0; i < arrSplit.Length - 2; i++)
            {
                city+= (city.Length > 0 ? " " : string.Empty);
                city+=arrSplit[i];
            }

        }

        /// <summary>
        /// Must run after LoadFile has filled _importTrips. It visits each record once and adds
        /// dictionary entries only for keys not yet present, so the first trip seen for a location
        /// name, an address or a client code decides that entry's contents.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (LogisticareImportTrip newTrip in _importTrips)
                {
                    // No imported column supplies a gender, so every record is set to M, and every
                    // new customer gets IsMale true and IsFemale false.
                    newTrip.Gender = "M";
                    string lastName = string.Empty;
                    string firstName = string.Empty;
                    string middleName = string.Empty;
                    ParseName(newTrip.CustomerName, out lastName, out firstName, out middleName);
                    // The client code is built from the trip and the parsed last and first names.
                    // It is the key that groups trips under one customer here, and CreateTrips
                    // uses it to find that customer.
                    newTrip.ClientCode = CreateClientCode(newTrip, lastName, firstName);

                    // These summary keys must match the ones CreateTrips rebuilds from the same
                    // fields, because it indexes _dictAddress with them without checking.
                    string pickupAddressNameKey = CreateAddressSummary(newTrip.PickupAddress, newTrip.PickupAddress1, newTrip.PickupCity, newTrip.PickupState, newTrip.PickupZip);
                    string dropoffAddressNameKey = CreateAddressSummary(newTrip.DropoffAddress, newTrip.DropoffAddress1, newTrip.DropoffCity, newTrip.DropoffState, newTrip.DropoffZip);

                    //Create locations
                    if (!string.IsNullOrEmpty(newTrip.PickupLocationName) && !_dictLocationNames.ContainsKey(newTrip.PickupLocationName))
                    {
                        //Lets add it to our locations list
                        _dictLocationNames.Add(newTrip.PickupLocationName, new NAddressLocation()
                        {
                            Address = newTrip.PickupAddress,
                            Address1 = newTrip.PickupAddress1,
                            City = newTrip.PickupCity,
                            State = newTrip.PickupState,
                            Zip = newTrip.PickupZip,
                            LocationName = newTrip.PickupLocationName
                        });
                    }

                    // Location names are the only key, as in the pickup block above, so a later
                    // trip with the same name but another address adds nothing.
                    if (!string.IsNullOrEmpty(newTrip.DropoffLocationName) && !_dictLocationNames.ContainsKey(newTrip.DropoffLocationName))
                    {
                        //Lets add it to our locations list
                        _dictLocationNames.Add(newTrip.DropoffLocationName, new NAddressLocation()
                        {
                            Address = newTrip.DropoffAddress,
                            Address1 = newTrip.DropoffAddress1,
                            City = newTrip.DropoffCity,
                            State = newTrip.DropoffState,
                            Zip = newTrip.DropoffZip,
                            LocationName = newTrip.DropoffLocationName
                        });
                    }

                    //Create the addresses
                    if (!_dictAddress.ContainsKey(pickupAddressNameKey))
                    {
                        //Lets add it to our locations list
                        _dictAddress.Add(pickupAddressNameKey, new NAddressLocation()
                        {
                            Address = newTrip.PickupAddress,
                            Address1 = newTrip.PickupAddress1,
                            City = newTrip.PickupCity,
                            State = newTrip.PickupState,
                            Zip = newTrip.PickupZip,
                            LocationName = newTrip.PickupLocationName
                        });
                    }

                    // Addresses are keyed by the summary of all their parts. The LocationName
                    // stored is the one from the first trip using that address and may be empty.
                    if (!_dictAddress.ContainsKey(dropoffAddressNameKey))
                    {
                        _dictAddress.Add(dropoffAddressNameKey, new NAddressLocation()
                        {
                            Address = newTrip.DropoffAddress,
                            Address1 = newTrip.DropoffAddress1,
                            City = newTrip.DropoffCity,
                            State = newTrip.DropoffState,
                            Zip = newTrip.DropoffZip,
                            LocationName = newTrip.DropoffLocationName
                        });
                    }

                    //Create customer
                    if (!_dictCustomer.ContainsKey(newTrip.ClientCode))
                    {
                        // The name is parsed again from the same CustomerName, so these parts
                        // match the ones used to build the client code.
                        string customerLastName = string.Empty;
                        string customerFirstName = string.Empty;
                        string customerMiddleName = string.Empty;

                        ParseName(newTrip.CustomerName, out customerLastName, out customerFirstName, out customerMiddleName);                        

                        Customer newCustomer = new Customer();
                        newCustomer.Phone = newTrip.HomePhone;
                        newCustomer.LastName = customerLastName;
                        newCustomer.FirstName = customerFirstName;
                        newCustomer.MiddleName = customerMiddleName;
                        newCustomer.IsMale = newTrip.Gender.Trim().CompareTo("M") == 0;
                        newCustomer.IsFemale = newTrip.Gender.Trim().CompareTo("F") == 0;
                        newCustomer.DateOfBirth = newTrip.DOB;
                        newCustomer.ClientCode = newTrip.ClientCode;
                        newCustomer.FundingSourceId = this.FundingSourceId;
                        // The customer's space type comes from the first trip seen for this client
                        // code. CreateTrips copies the customer's value to every trip for that
                        // customer, so later trips' own space types are not used.
                        newCustomer.SpaceType = newTrip.SpaceType;

                        // The first trip's pickup address becomes the customer's address.
                        newCustomer.Address = newTrip.PickupAddress;
                        newCustomer.Address1 = newTrip.PickupAddress1;
                        newCustomer.City = newTrip.PickupCity;
                        newCustomer.State = newTrip.PickupState;
                        newCustomer.Zip = newTrip.PickupZip;
                        // PrivateComment collects the upper-cased pickup and dropoff street lines
                        // separated by semicolons. Later trips append only addresses not already
                        // present.
                        newCustomer.PrivateComment = newTrip.PickupAddress.ToUpper() + ";" + newTrip.DropoffAddress.ToUpper();

                        //Add customer
                        _dictCustomer.Add(newTrip.ClientCode, newCustomer);
                    }
                    else
                    {
                        //Append addresses
                        if (!_dictCustomer[newTrip.ClientCode].PrivateComment.Contains(newTrip.PickupAddress.ToUpper()))
                            _dictCustomer[newTrip.ClientCode].PrivateComment += ";" + newTrip.PickupAddress.ToUpper();
                        // Contains is a substring test, so an address that already appears inside
                        // a longer stored address is not appended again.
                        if (!_dictCustomer[newTrip.ClientCode].PrivateComment.Contains(newTrip.DropoffAddress.ToUpper()))
                            _dictCustomer[newTrip.ClientCode].PrivateComment += ";" + newTrip.DropoffAddress.ToUpper();
                        //Set home as home
                        if (string.IsNullOrEmpty(_dictCustomer[newTrip.ClientCode].Address))
                        {
                            // Fills the customer's address from this pickup only when the stored
                            // address is still empty and the pickup location name starts with
                            // RESIDENCE or HOME, in any case.
                            if (newTrip.PickupLocationName.ToUpper().StartsWith("RESIDENCE") || newTrip.PickupLocationName.ToUpper().StartsWith("HOME"))
                            {
                                _dictCustomer[newTrip.ClientCode].Address = newTrip.PickupAddress;
                                _dictCustomer[newTrip.ClientCode].Address1 = newTrip.PickupAddress1;
                                _dictCustomer[newTrip.ClientCode].City = newTrip.PickupCity;
                                _dictCustomer[newTrip.ClientCode].State = newTrip.PickupState;
                                _dictCustomer[newTrip.ClientCode].Zip = newTrip.PickupZip;
                            }
                        }
                    }
                }

                //Ready to create trips?
                TheFileLoadComplete();


            }
            catch (Exception e)
            {
                // A failure while building customers or addresses stores only the exception text
                // and skips TheFileLoadComplete.
                ErrorMessage = e.Message;
            }
        }

        /// <summary>
        /// The name is cut into parts. Two parts give first and last; three give first, middle and
        /// last; one gives only last. With four or more, first is parts 0 and 1 and last is parts 2
        /// and 3, and any later part and the suffix are dropped. E.g. "John A. Smith Jr." gives
        /// first John, middle A, last "Smith Jr".
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            string suffix = last = first = middle = string.Empty;
            // Consecutive separators leave empty parts that still count. For example, "Smith,
            // John" has three parts, so first is Smith, middle is empty and last is John.
            string[] strNameArray = customerName.Split(new[] { ' ', ',' });

            //Some of the names end in Jr
            List<string> cleanNameList = new List<string>();
            foreach (var item in strNameArray)
            {
                // A dot inside a part becomes a space and stays, e.g. "J.R." becomes "J R" after
                // trimming.
                cleanNameList.Add(item.Replace('.', ' ').Trim());
            }
            var nameArray = cleanNameList.ToArray();
            // The suffix test needs more than two parts, so "John Jr" keeps Jr as the last name.
            if (nameArray.Length > 2 && suffixes.Where(c => nameArray[nameArray.Length - 1].ToLower().Trim().Equals(c)).FirstOrDefault() != null)
            {
                //We have a last name suffix - take it off into suffix
                suffix = nameArray[nameArray.Length - 1];
                System.Array.Resize(ref nameArray, nameArray.Length - 1);
            }
        
            if (nameArray.Length == 2)
            {
                //We only have two parts.  The first is the first name and the rest is the last
                first = nameArray[0];
                // Trim removes the trailing space the format leaves when there is no suffix.
                last = string.Format("{0} {1}", nameArray[1], suffix).Trim(); ;
            }
            else if (nameArray.Length == 3)
            {
                first = nameArray[0];
                middle = nameArray[1];
                last = string.Format("{0} {1}", nameArray[2], suffix).Trim();
            }
            else if (nameArray.Length == 1)
            {
                //We only have one part, which is huge, because this MUST be the last name it is the only logical option.
                last = nameArray[0];
            }
            else if (nameArray.Length >= 4)
            {
                first = nameArray[0] + " " + nameArray[1];
                last = nameArray[2] + " " + nameArray[3];
            }
        }

        /// <summary>
        /// Builds one NSchTrip per import record and adds it to _tripList, using the customers and
        /// addresses InitialProcess stored. A client code or address key missing from those
        /// dictionaries makes the lookup throw, and nothing here catches it.
        /// </summary>
        public override void CreateTrips()
        {
            // Single throws unless exactly one setting has this type.
            SVServiceReference2.Setting1 reqTimeOffsetSetting = App.Current.Settings.Where(x => x.Type == "ReqPickupTimeOffsetMinutes").Single();

            double dblMinutes = reqTimeOffsetSetting.Value == "N/A" ? 0 : Convert.ToDouble(reqTimeOffsetSetting.Value);

            GeometricsBLL gBLL = new GeometricsBLL();
            //Loop through trips, and know that I have already created all of the customers
            foreach (LogisticareImportTrip chis in ImportTrips)
            {
                DateTime? outApptTime = null;
                DateTime? outNoEarlier = null;
                // A pickup time of exactly midnight (hour and minute 0) counts as no time, which
                // leaves NoSoonerThan and ReqTime null. A time such as 09:30 becomes 09:30 on
                // ServiceDate.
                if (chis.PickupReqTime.Hour != 0 || chis.PickupReqTime.Minute != 0)
                {
                    outNoEarlier = new DateTime(chis.ServiceDate.Year, chis.ServiceDate.Month, chis.ServiceDate.Day, chis.PickupReqTime.Hour, chis.PickupReqTime.Minute, chis.PickupReqTime.Second);
                }

                // The dropoff deadline follows the same midnight rule. A trip with no deadline is
                // named a Return trip below, and one with a deadline an Appt. trip.
                if (chis.DropoffNoLaterThan.Hour != 0 || chis.DropoffNoLaterThan.Minute != 0)
                {
                    outApptTime = new DateTime(chis.ServiceDate.Year, chis.ServiceDate.Month, chis.ServiceDate.Day, chis.DropoffNoLaterThan.Hour, chis.DropoffNoLaterThan.Minute, chis.DropoffNoLaterThan.Second);
                }

                string pickupAddressNameKey = CreateAddressSummary(chis.PickupAddress, chis.PickupAddress1, chis.PickupCity, chis.PickupState, chis.PickupZip);
                string dropoffAddressNameKey = CreateAddressSummary(chis.DropoffAddress, chis.DropoffAddress1, chis.DropoffCity, chis.DropoffState, chis.DropoffZip);
                // Latitude and Longitude are read from these shared address entries, not from the
                // import record; nothing in this class sets them.
                NAddressLocation pickAddress = _dictAddress[pickupAddressNameKey];
                NAddressLocation dropAddress = _dictAddress[dropoffAddressNameKey];
                // apptType appears in both event names and decides below whether the pickup phone
                // is replaced.
                string apptType = (outApptTime == null ? "Return" : "Appt.");
                //Create the trip

                NSchTrip newTrip = new NSchTrip()
                {
                    AuthNo = chis.AuthNo,
                    Customer = _dictCustomer[chis.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = this.FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(chis.ImportMiles),
                    ImportDistanceDouble = chis.ImportMiles,
                    //Import - set to false
                    IsCanceled = false,
                    //Import - set to false
                    IsDryRun = false,
                    //Import - set to false
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = chis.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new ObservableCollection<TripCharge>(),
                    //Copay stuff
                    TripCharge = Convert.ToDecimal(chis.CoPay),
                    TripBillingAdjustments = new ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[chis.ClientCode].SpaceType,
                    SpaceCountList = new ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[chis.ClientCode].CustomerId,
                        Comment = chis.PickupComment + " " + chis.PickupComment1 + " " + chis.PickupComment2 + " " + chis.PickupComment3,
                        EventLocation = new NAddressLocation
                        {
                            Address = string.IsNullOrEmpty(chis.PickupAddress) ? string.Empty : chis.PickupAddress,
                            Address1 = string.IsNullOrEmpty(chis.PickupAddress1) ? string.Empty : chis.PickupAddress1,
                            City = string.IsNullOrEmpty(chis.PickupCity) ? string.Empty : chis.PickupCity,
                            LocationName = string.IsNullOrEmpty(chis.PickupLocationName) ? string.Empty : chis.PickupLocationName,
                            State = string.IsNullOrEmpty(chis.PickupState) ? string.Empty : chis.PickupState,
                            Zip = string.IsNullOrEmpty(chis.PickupZip) ? string.Empty : chis.PickupZip,
                            Phone = string.IsNullOrEmpty(chis.PickupPhone) ? string.Empty : chis.PickupPhone,
                            Latitude = pickAddress.Latitude,
                            Longitude = pickAddress.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = chis.CustomerName + " Pickup - " + apptType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = outNoEarlier,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = chis.PickupPhone,
                        ReqTime = outNoEarlier,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0, //I will fill this in after
                    DropoffEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[chis.ClientCode].CustomerId,
                        Comment = chis.DropoffComment,
                        EventLocation = new NAddressLocation
                        {
                            Address = string.IsNullOrEmpty(chis.DropoffAddress) ? string.Empty : chis.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(chis.DropoffAddress1) ? string.Empty : chis.DropoffAddress1,
                            City = string.IsNullOrEmpty(chis.DropoffCity) ? string.Empty : chis.DropoffCity,
                            LocationName = string.IsNullOrEmpty(chis.DropoffLocationName) ? string.Empty : chis.DropoffLocationName,
                            State = string.IsNullOrEmpty(chis.DropoffState) ? string.Empty : chis.DropoffState,
                            Zip = string.IsNullOrEmpty(chis.DropoffZip) ? string.Empty : chis.DropoffZip,
                            Phone = string.IsNullOrEmpty(chis.DropoffPhone) ? string.Empty : chis.DropoffPhone,
                            Latitude = dropAddress.Latitude,
                            Longitude = dropAddress.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = chis.CustomerName + " Dropoff - " + apptType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = outApptTime,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = chis.DropoffPhone,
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

                //Set pickup at exact time if it's Will Call
                if (newTrip.PickupEvent.ReqTime != null && newTrip.PickupEvent.ReqTime.Value.Hour == 23 && newTrip.PickupEvent.ReqTime.Value.Minute == 59)
                {
                    // A requested pickup at 23:59 is the will-call marker set in LoadFile, so the
                    // trip is flagged will-call and keeps that time.
                    newTrip.WillCallStatus = 1;
                }
                else
                {
                    // Every other trip, including one with no requested pickup, has its request
                    // time and earliest pickup both replaced by GetTripApptPickupTime, which
                    // receives the trip with its file times already in place.
                    newTrip.PickupEvent.ReqTime = newTrip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(newTrip);
                }
                // Charges are computed only after the pickup times are final, with an empty string
                // as the second argument.
                newTrip.TripCharges = GetTripCharges(newTrip, string.Empty);
                

                //AddSpaceTime
                if (chis.NumPCA > 0)
                {
                    // Extra passengers replace the space count list with one AMB entry holding
                    // their count. With no extra passengers, the empty list from the initializer
                    // stays.
                    newTrip.SpaceCountList = new ObservableCollection<NSpaceTypeCount>();
                    newTrip.SpaceCountList.Add(new NSpaceTypeCount
                    {
                        Count = chis.NumPCA,
                        SpaceType = new NSpaceType() { SpaceType = "AMB" }
                    });

                }

                if (apptType.ToUpper().CompareTo("APPT.") == 0)
                {
                    // For appointment trips the pickup phone becomes the member's home phone.
                    // Return trips keep the record's PickupPhone, which LoadFile does not fill.
                    newTrip.PickupEvent.Phone = chis.HomePhone;
                }
                //Add to collection
                _tripList.Add(newTrip);
            }


        }
    }
}
