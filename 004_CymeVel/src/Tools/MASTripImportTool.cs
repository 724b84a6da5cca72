/*
 * Turns a tab-delimited trip export, or a list of import records supplied by a caller, into
 * customers, address lookups and finally NSchTrip objects for scheduling. LoadFile splits
 * _importString into rows and maps each header name to its column position. It fills one import
 * record per LEG row, checks mileage against the funding source's distance setting, and keeps rows
 * that have an invoice number and both addresses. SetImportTripFromAPI skips parsing and hands its
 * list straight over. Both paths end in InitialProcess, which suffixes auth numbers, normalises
 * gender and fills _dictAddress, _dictLocationNames and _dictCustomer. CreateTrips must run after
 * that, because it looks up the same dictionaries by the same keys. LoadFile and InitialProcess
 * report failures through ErrorMessage instead of throwing.
 */
using SchAlgoLib.Model;
using CymeVel.SVServiceReference2;
using System;
using System.Collections.Generic;
using System.Linq;
using SVModel;

namespace CymeVel.Tools
{
    /// <summary>
    /// This is a tool that imports Logisticare trip from a tab delimited file
    /// </summary>
    public class MASTripImportTool : TripImportTool
    {
        /// <summary>
        /// Hands strResp to the base constructor and starts with an Unknown funding source
        /// selection. LoadFile passes Unknown again to InitalizeFundingSource, while
        /// SetImportTripFromAPI passes MAS.
        /// </summary>
        public MASTripImportTool(String strResp)
            : base(strResp)
        {
            SelFundingSource = TripImportTool.SupportedFundingSource.Unknown;
        }

        /// <summary>
        /// Get the name of the import tool
        /// </summary>
        /// <returns></returns>
        public override String GetName()
        {
            // Fixed name for this tool; it does not depend on any loaded data.
            return "MAS";
        }
        /// <summary>
        /// Load the file to memory
        /// 
        /// </summary>
        public override void LoadFile()
        {
            // irow, value and column are declared outside the try so the catch handler can report
            // the row, column and cell that were being read when parsing failed.
            int irow = 0;
            String value = String.Empty;
            String column = String.Empty;

            // The order of this list decides the order in which the columns are applied, not the
            // file's own column order. First Name must come before Middle Initial and Last Name,
            // because those two add to the name it starts. Telephone must come before Contact
            // Phone so that Telephone wins when both are filled.
            String[] headers = new String[]{"Export ID",	"Record_Number",			"Invoice Number",	"Record Type"	,"First Name",	"Middle Initial",		"Last Name",	"CIN",	"Gender",	"Telephone",	"Birthdate",	"Medical Provider"	,"Provider ID",		"Ordering Provider ID"	, "Transport Company",	"Transport Type",	"Procedure Code"	, "Procedure Code",		"Modifier",	"Service Starts"	, "Service Ends"	, "Standing Order",	 "Trips Approved",	"Days Approved",	"Wheelchair"	, "Contact Name",	"Contact Phone" ,"Total/Calculated Mileage"	, "Pick-up Date"	, "Pick-up Time"	, "Pick-up Address"	, "Pick-up Ste/Apt"	, "Pick-up City"	, "Pick-up State"	, "Pick-up Zip",	"Drop-off Date"	, "Drop-off Time", "Drop-off Address"	, "Drop-off Ste/Apt"	, "Drop-off City"	, "Drop-off State", "Drop-off Zip"	,"Leg Mileage"	, "Instructions"	, "Secondary Service",	"Changed",		"Contact Phone"};

            // Any exception, such as a bad date, a missing header or a short row, ends the whole
            // load. Records already added to _importTrips stay there, but InitialProcess is not
            // run.
            try
            {

                // When funding source initialisation returns false, the method returns before
                // reading any row and without setting ErrorMessage here.
                if (!InitalizeFundingSource(TripImportTool.SupportedFundingSource.Unknown, true))
                    return;

                // Split the file into rows
                String[] splitRows = new String[] { "\n" };
                // Rows are split on line feed only. A trailing empty line gives a row with one
                // field, which the length check below skips.
                String[] rows = _importString.Split(splitRows, StringSplitOptions.None);

                // Load the header to key value collection
                Dictionary<String, int> dictHeader = new Dictionary<string, int>();
                var splitSep = new char[] { '\t' };
                // Row 0 is the header. Each name is upper-cased before it is stored, so lookups
                // below ignore case. A header name repeated in the file makes Add throw, and the
                // catch then reports row 0.
                String[] colHeader = rows[0].Split(splitSep);
                for (int i = 0; i < (colHeader.Length); i++)
                {
                    dictHeader.Add(colHeader[i].ToUpper(), i);
                }
                // Makes sure the routed-distance warning is shown at most once per load, however
                // many rows carry mileage.
                bool isWarned = false;
                // Loop throug each row to import the trip
                for (irow = 1; irow < rows.Length; irow++)
                {
                    // Only rows with more than 12 fields and a trimmed, upper-cased Record Type of
                    // LEG are imported. If the file has no Record Type header, the indexer throws
                    // and the catch reports the current row with an empty column name.
                    String[] rowValues = rows[irow].Split(splitSep);
                    if (rowValues.Length > 12 && rowValues[dictHeader["RECORD TYPE"]].ToUpper().Trim() == "LEG")// Only import the leg records.
                    {
                        // Create the trip based on the format here.
                        LogisticareImportTrip importTrip = new LogisticareImportTrip();

                        // Every file record gets space type AMB. CreateTrips later copies the
                        // customer's space type onto the trip.
                        importTrip.SpaceType = "AMB";

                        // Walks the fixed headers list, not the file's columns, so listed headers
                        // the file lacks are skipped. A header present in the file whose index is
                        // past the end of a shorter row throws and aborts the load.
                        foreach (String header in headers)
                        {
                            if (dictHeader.ContainsKey(header.ToUpper()))
                            {
                                // value and column are set before any parsing so that the catch
                                // message names the failing cell.
                                value = rowValues[dictHeader[header.ToUpper()]];
                                column = header;
                                switch (header)
                                {
                                    // These columns, and any listed header with no case below, are
                                    // matched but nothing is stored for them.
                                    case "Export ID":
                                        break;
                                    case "Changed":
                                        break;
                                    case "Record_Number":
                                        break;
                                    case "Invoice Number":
                                        // The invoice number becomes the auth number. Rows without
                                        // one are dropped before they are added, and
                                        // InitialProcess and CreateTrips later append suffixes to
                                        // it.
                                        importTrip.AuthNo = value;
                                        break;
                                    case "First Name":
                                        importTrip.CustomerName = value;

                                        break;
                                    case "Middle Initial":
                                        // The name is built as "Last,First,Middle", for example
                                        // "DOE,JOHN,Q". ParseName splits it again on commas and
                                        // spaces.
                                        importTrip.CustomerName = importTrip.CustomerName + "," + value;
                                        break;
                                    case "Last Name":
                                        // When the Middle Initial cell is empty the name ends with
                                        // a comma, e.g. "DOE,JOHN,". ParseName then gets three
                                        // parts with an empty middle name.
                                        importTrip.CustomerName = value + "," + importTrip.CustomerName;
                                        break;
                                    case "CIN":
                                        // CIN becomes the client code, which keys _dictCustomer.
                                        // An empty code is replaced in InitialProcess by a
                                        // generated one.
                                        importTrip.ClientCode = value;
                                        break;
                                    case "Gender":
                                        // Stored raw here. InitialProcess cuts it down to one
                                        // upper-case letter, or "M" when blank.
                                        importTrip.Gender = value;
                                        break;
                                    case "Telephone":
                                        // Telephone and Contact Phone share this rule: a value is
                                        // taken only if it is non-empty and no phone is set yet.
                                        // The first non-empty phone in header order wins.
                                        if (!string.IsNullOrEmpty(value) && string.IsNullOrEmpty(importTrip.HomePhone))
                                        {   importTrip.HomePhone = value; }
                                        break;
                                    case "Contact Phone":
                                        if (!string.IsNullOrEmpty(value) && string.IsNullOrEmpty(importTrip.HomePhone))
                                        {   importTrip.HomePhone = value; }
                                        break;

                                    case "Birthdate":
                                        // DateTime.Parse follows the current culture. An empty or
                                        // unparseable birthdate throws and aborts the whole load.
                                        importTrip.DOB = DateTime.Parse(value);

                                        break;

                                    case "Pick-up Date":
                                        // The pickup date is the only date read. There is no case
                                        // for Drop-off Date, so CreateTrips places the drop-off
                                        // time on this date too.
                                        importTrip.ServiceDate = DateTime.Parse(value);

                                        break;
                                    case "Pick-up Time":
                                        // Expects four digits in HHmm form: "0930" becomes
                                        // "09:30", and only its hour and minute are used later.
                                        // Empty cells or values containing CALL leave
                                        // PickupReqTime unset. A non-empty value shorter than four
                                        // characters throws.
                                        if (!string.IsNullOrEmpty(value) && !value.ToUpper().Contains("CALL"))
                                        {
                                            importTrip.PickupReqTime = DateTime.Parse(value.Substring(0, 2) + ":" + value.Substring(2, 2));
                                        }

                                        break;
                                    case "Pick-up Address":
                                        importTrip.PickupAddress = value;
                                        break;
                                    case "Pick-up Ste/Apt":
                                        importTrip.PickupAddress1 = value;
                                        break;
                                    case "Pick-up City":
                                        importTrip.PickupCity = value;
                                        break;
                                    case "Pick-up State":
                                        importTrip.PickupState = value;
                                        break;
                                    case "Pick-up Zip":
                                        importTrip.PickupZip = value;
                                        break;
                                    case "Drop-off Time":
                                        if (!string.IsNullOrEmpty(value) && !value.ToUpper().Contains("CALL"))
                                        {
                                            // Same HHmm rule as the pickup time. InitialProcess
                                            // compares this field with DateTime.MinValue to choose
                                            // the -A or -B auth suffix.
                                            importTrip.DropoffNoLaterThan = DateTime.Parse(value.Substring(0, 2) + ":" + value.Substring(2, 2));
                                        }
                                        break;
                                    case "Drop-off Address":
                                        importTrip.DropoffAddress = value;
                                        break;
                                    case "Drop-off Ste/Apt":
                                        importTrip.DropoffAddress1 = value;
                                        break;
                                    case "Drop-off City":
                                        importTrip.DropoffCity = value;
                                        break;
                                    case "Drop-off State":
                                        importTrip.DropoffState = value;
                                        break;
                                    case "Drop-off Zip":
                                        importTrip.DropoffZip = value;
                                        break;
                                    case "Leg Mileage":
                                        // An empty or non-numeric mileage cell throws. A parsed 0
                                        // triggers the imported-distance error below.
                                        importTrip.ImportMiles = Double.Parse(value);
                                        break;
                                    case "Instructions":
                                        // Instructions become the pickup comment. CreateTrips
                                        // joins it with three further pickup comment fields.
                                        importTrip.PickupComment = value;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        // If the funding source uses imported distance, one row with zero miles
                        // stops the load. The reported line number is irow, so the first data row
                        // shows as 1. InitialProcess is not called.
                        if (IsImportedDistance(FundingSourceId) && importTrip.ImportMiles == 0)
                        {
                            ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  Please add distances to the file or change the funding source settings to 'Use Routed Distance'.\r\nLine Number:" + irow.ToString();
                            return;
                        }

                        // With routed distance, the first row that has mileage raises one
                        // OK/Cancel prompt. Cancel returns without InitialProcess. OK goes on, and
                        // the miles stay on the record.
                        if (!IsImportedDistance(FundingSourceId) && importTrip.ImportMiles > 0 && !isWarned)
                        {
                            isWarned = true;
                            if (System.Windows.MessageBox.Show("WARNING: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") + "WARNING: The funding source you have selected is set to 'Use Routed Distance'. However, the file you are uploading also include distances. If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead, please adjust the Funding Source settings.\r\nLine Number:" + irow.ToString(), "Warning", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.Cancel)
                            {
                                return;
                            }
                        }

                        // Records lacking an auth number, a pickup address or a drop-off address
                        // are skipped without any message.
                        if (!String.IsNullOrEmpty(importTrip.AuthNo) && !String.IsNullOrEmpty(importTrip.PickupAddress) && !String.IsNullOrEmpty(importTrip.DropoffAddress))
                        {
                            _importTrips.Add(importTrip);
                        }
                    }
                }
                // Runs only after every row has been parsed and checked.
                InitialProcess();
            }
            catch (Exception ex)
            {
                // Produces, for example, "Error row 3 column 'Birthdate' has the value of:'' - "
                // followed by the exception text.
                ErrorMessage = "Error row " + irow.ToString() + " column '" + column + "' has the value of:'" + value + "' - " + ex.Message;
            }

        }

        /// <summary>
        /// Import trips from a list
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool SetImportTripFromAPI(List<LogisticareImportTrip> list)
        {
            // Stores the caller's list reference, so the auth suffixes and other changes made by
            // InitialProcess are visible through it. No LEG filtering or distance checks are
            // applied on this path.
            _importTrips = list;
            // Returns false only when funding source initialisation fails. An exception inside
            // InitialProcess still returns true, with ErrorMessage set.
            if (!InitalizeFundingSource(TripImportTool.SupportedFundingSource.MAS, true))
                return false;
            
            InitialProcess();

            return true;
        }

        /// <summary>
        /// Initial process of the trips
        /// </summary>
        private void InitialProcess()
        {
            // Normalises each import record and registers its addresses, location names and
            // customer in the shared dictionaries that CreateTrips reads. The first exception
            // stops processing, stores only the exception text in ErrorMessage and skips
            // TheFileLoadComplete.
            try
            {
                foreach (LogisticareImportTrip importTrip in _importTrips)
                {

                    //Update the auth to include -A or -B to be unique
                    if (importTrip.DropoffNoLaterThan != DateTime.MinValue && !importTrip.AuthNo.Contains(";"))
                    {
                        // Records with a drop-off time get "-A", and the rest get "-B". Auth
                        // numbers containing ";" are left alone. CreateTrips adds a per-client
                        // letter later, so "12345" with a drop-off time becomes "12345-A" here and
                        // "12345-A-A" if it is that client's first trip.
                        importTrip.AuthNo = importTrip.AuthNo + "-A";
                    }
                    else if (!importTrip.AuthNo.Contains(";"))
                    {
                        importTrip.AuthNo = importTrip.AuthNo + "-B";
                    }

                    // A blank gender becomes "M". Otherwise the first letter after trimming is
                    // used, upper-cased: "female" gives "F" and " m" gives "M".
                    importTrip.Gender = string.IsNullOrWhiteSpace(importTrip.Gender) ? "M" : importTrip.Gender.Trim().Substring(0, 1).ToUpper();
                    string last, first, middle;
                    // The parsed parts are used here only to build a client code when CIN was
                    // empty.
                    ParseName(importTrip.CustomerName, out last, out first, out middle);

                    if (string.IsNullOrEmpty(importTrip.ClientCode))
                    {
                        importTrip.ClientCode = CreateClientCode(importTrip, last, first);
                    }

                    DateTime serviceDate = importTrip.ServiceDate;

                    //The unique key shold be a street address no mater if it is pickup or dropoff
                    String pickupKey = CreateAddressSummary(importTrip.PickupAddress
                        , importTrip.PickupAddress1
                        , importTrip.PickupCity
                        , importTrip.PickupState
                        , importTrip.PickupZip);
                    // Both keys go into the same _dictAddress. CreateTrips rebuilds them from the
                    // same five fields to find these entries, so the two places must pass the same
                    // arguments.
                    String dropoffKey = CreateAddressSummary(importTrip.DropoffAddress
                        , importTrip.DropoffAddress1
                        , importTrip.DropoffCity
                        , importTrip.DropoffState
                        , importTrip.DropoffZip);

                    // The first record that uses a location name decides its stored address, and
                    // later records with that name are ignored. Null coordinates are stored as 0.
                    if (!string.IsNullOrEmpty(importTrip.PickupLocationName) && !_dictLocationNames.ContainsKey(importTrip.PickupLocationName))
                    {
                        _dictLocationNames.Add(importTrip.PickupLocationName, new NAddressLocation()
                        {
                            Address = importTrip.PickupAddress
                            ,
                            Address1 = importTrip.PickupAddress1
                            ,
                            City = importTrip.PickupCity
                            ,
                            State = importTrip.PickupState
                            ,
                            Zip = importTrip.PickupZip
                            ,
                            LocationName = importTrip.PickupLocationName
                            ,
                            Latitude = importTrip.PickupLat == null ? 0 : (double)importTrip.PickupLat
                            ,
                            Longitude = importTrip.PickupLon == null ? 0 : (double)importTrip.PickupLon
                        });
                    }

                    if (!string.IsNullOrEmpty(importTrip.DropoffLocationName) && !_dictLocationNames.ContainsKey(importTrip.DropoffLocationName))
                    {
                        _dictLocationNames.Add(importTrip.DropoffLocationName, new NAddressLocation()
                        {
                            Address = importTrip.DropoffAddress
                            ,
                            Address1 = importTrip.DropoffAddress1
                            ,
                            City = importTrip.DropoffCity
                            ,
                            State = importTrip.DropoffState
                            ,
                            Zip = importTrip.DropoffZip
                            ,
                            LocationName = importTrip.DropoffLocationName
                            ,
                            Latitude = importTrip.DropoffLat == null ? 0 : (double)importTrip.DropoffLat
                            ,
                            Longitude = importTrip.DropoffLon == null ? 0 : (double)importTrip.DropoffLon
                        });
                    }


                    // The first record seen for an address key supplies the stored fields.
                    // CreateTrips later overwrites the coordinates on this shared entry.
                    if (!_dictAddress.ContainsKey(pickupKey))
                    {
                        _dictAddress.Add(pickupKey, new NAddressLocation()
                        {
                            Address = importTrip.PickupAddress
                            ,
                            Address1 = importTrip.PickupAddress1
                            ,
                            City = importTrip.PickupCity
                            ,
                            State = importTrip.PickupState
                            ,
                            Zip = importTrip.PickupZip
                            ,
                            LocationName = importTrip.PickupLocationName
                            ,
                            Latitude = importTrip.PickupLat == null ? 0 : (double)importTrip.PickupLat
                            ,
                            Longitude = importTrip.PickupLon == null ? 0 : (double)importTrip.PickupLon
                        });
                    }

                    if (!_dictAddress.ContainsKey(dropoffKey))
                    {
                        _dictAddress.Add(dropoffKey, new NAddressLocation()
                        {
                            Address = importTrip.DropoffAddress
                            ,
                            Address1 = importTrip.DropoffAddress1
                            ,
                            City = importTrip.DropoffCity
                            ,
                            State = importTrip.DropoffState
                            ,
                            Zip = importTrip.DropoffZip
                            ,
                            LocationName = importTrip.DropoffLocationName
                            ,
                            Latitude = importTrip.DropoffLat == null ? 0 : (double)importTrip.DropoffLat
                            ,
                            Longitude = importTrip.DropoffLon == null ? 0 : (double)importTrip.DropoffLon
                        });
                    }

                    //Check in the customer
                    if (!_dictCustomer.ContainsKey(importTrip.ClientCode))
                    {
                        // A new customer is built from the first record for the client code. Later
                        // records only add to PrivateComment and may fill in a missing address.
                        String lastName, firstName, middleName;
                        ParseName(importTrip.CustomerName, out lastName, out firstName, out middleName);

                        // Genders other than "M" or "F" leave both IsMale and IsFemale false. The
                        // pickup address becomes the customer's address, and PrivateComment starts
                        // as "PICKUP;DROPOFF" in upper case.
                        var customer = new Customer()
                        {
                            Phone = importTrip.HomePhone
                            ,
                            LastName = lastName
                            ,
                            FirstName = firstName
                            ,
                            MiddleName = middleName
                            ,
                            IsMale = importTrip.Gender.Trim().CompareTo("M") == 0
                            ,
                            IsFemale = importTrip.Gender.Trim().CompareTo("F") == 0
                            ,
                            DateOfBirth = importTrip.DOB
                            ,
                            ClientCode = importTrip.ClientCode
                            ,
                            FundingSourceId = FundingSourceId
                            ,
                            SpaceType = importTrip.SpaceType
                            ,
                            Address = importTrip.PickupAddress
                            ,
                            Address1 = importTrip.PickupAddress1
                            ,
                            City = importTrip.PickupCity
                            ,
                            State = importTrip.PickupState
                            ,
                            Zip = importTrip.PickupZip
                            ,
                            PrivateComment = importTrip.PickupAddress.ToUpper() + ";" + importTrip.DropoffAddress.ToUpper()
                        };

                        _dictCustomer.Add(importTrip.ClientCode, customer);
                    }
                    else
                    {
                        // Contains is a substring test, so a new address is not appended when it
                        // already appears inside a longer one. For example, "12 MAIN ST" is
                        // treated as present when "112 MAIN ST" is already in the comment.
                        if (!_dictCustomer[importTrip.ClientCode].PrivateComment.Contains(importTrip.PickupAddress.ToUpper()))
                            _dictCustomer[importTrip.ClientCode].PrivateComment += ";" + importTrip.PickupAddress.ToUpper();

                        if (!_dictCustomer[importTrip.ClientCode].PrivateComment.Contains(importTrip.DropoffAddress.ToUpper()))
                            _dictCustomer[importTrip.ClientCode].PrivateComment += ";" + importTrip.DropoffAddress.ToUpper();
                        //Update the base 
                        if (string.IsNullOrEmpty(_dictCustomer[importTrip.ClientCode].Address))
                        {
                            // Only a customer with no address yet takes this pickup address, and
                            // only when the location name starts with RESIDENCE or HOME. A null
                            // location name throws here and ends processing.
                            if (importTrip.PickupLocationName.ToUpper().StartsWith("RESIDENCE") || importTrip.PickupLocationName.ToUpper().StartsWith("HOME"))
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

                // Reached only after every record has been processed without an exception.
                TheFileLoadComplete();                
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Parse out name
        /// </summary>
        /// <param name="customerName"></param>
        /// <param name="last"></param>
        /// <param name="first"></param>
        /// <param name="middle"></param>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            // All three parts start empty, so any part count not handled below returns empty
            // strings.
            last = first = middle = string.Empty;


            // Splits on both spaces and commas, and empty pieces still count. One part gives the
            // last name. Two give last and first. Three add the middle name. Four are joined in
            // pairs, e.g. "A B,C D" gives last "A B" and first "C D". Five or more leave all three
            // names empty.
            string[] parts = customerName.Split(new char[] { ' ', ',' });
            //May have zero or more white spaces for lastname or firstname
            if (parts.Length == 2)
            {
                last = parts[0];
                first = parts[1];
            }
            else if (parts.Length == 3)
            {
                last = parts[0];
                first = parts[1];
                middle = parts[2];
            }
            else if (parts.Length == 1)
            {
                last = parts[0];
            }
            else if (parts.Length == 4)
            {
                last = parts[0] + " " + parts[1];
                first = parts[2] + " " + parts[3];
            }
        }

        #region Create trips
        /// <summary>
        /// Create the trips from the list
        /// </summary>
        public override void CreateTrips()
        {
            // Single throws when the ReqPickupTimeOffsetMinutes setting is missing or appears more
            // than once.
            var minMinutes = (from x in App.Current.Settings where x.Type == "ReqPickupTimeOffsetMinutes" select x).Single();

            if (minMinutes.Value != "N/A")
            {
                Convert.ToDouble(minMinutes.Value);
            }

            //Add the letter 'A', 'B', 'C' etc. to the first seven trips of each client
            IEnumerable<String> list = ImportTrips.Select(x => x.ClientCode).Distinct();

            String[] letters = { "A", "B", "C", "D", "E", "F", "G" };
            foreach (String cust in list)
            {
                List<LogisticareImportTrip> lists = ImportTrips.Where(x => x.ClientCode == cust).ToList();
                for (int i = 0; i < lists.Count() && i < 7; i++)
                {
                    if(!lists[i].AuthNo.Contains(";"))
                        lists[i].AuthNo += "-" + letters[i];
                }
            }
            var calcu = new GeometricsBLL();
            foreach (LogisticareImportTrip importTrip in ImportTrips)
            {
                Nullable<DateTime> reqPickupTime = null;
                Nullable<DateTime> reqDropoffTime = null;
                String pickupKey = CreateAddressSummary(importTrip.PickupAddress
                        , importTrip.PickupAddress1
                        , importTrip.PickupCity
                        , importTrip.PickupState
                        , importTrip.PickupZip);
                String dropoffKey = CreateAddressSummary(importTrip.DropoffAddress
                        , importTrip.DropoffAddress1
                        , importTrip.DropoffCity
                        , importTrip.DropoffState
                        , importTrip.DropoffZip);



                // A time is treated as set only if its hour or minute is non-zero, so an imported
                // "0000" counts as missing. A set time is moved onto the service date, and its
                // seconds are kept.
                if (importTrip.PickupReqTime.Hour > 0 || importTrip.PickupReqTime.Minute > 0)
                {
                    reqPickupTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.PickupReqTime.Hour, importTrip.PickupReqTime.Minute, importTrip.PickupReqTime.Second);
                }
                if (importTrip.DropoffNoLaterThan.Hour > 0 || importTrip.DropoffNoLaterThan.Minute > 0)
                {
                    reqDropoffTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.DropoffNoLaterThan.Hour, importTrip.DropoffNoLaterThan.Minute, importTrip.DropoffNoLaterThan.Second);
                }

                bool isWillCall = false;

                //Check if it is will call or not
                if (!reqPickupTime.HasValue && !reqDropoffTime.HasValue)
                {
                    reqPickupTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, 23, 59, 0);
                    isWillCall = true;
                }

                // The indexer throws if InitialProcess did not register this key. The shared
                // entry's coordinates are overwritten with this record's values, or 0 when null,
                // so the last trip processed for an address sets them.
                NAddressLocation pickupLocation = _dictAddress[pickupKey];
                pickupLocation.Latitude = importTrip.PickupLat==null ? 0: (double)importTrip.PickupLat;
                pickupLocation.Longitude = importTrip.PickupLon == null ? 0 : (double)importTrip.PickupLon;
                NAddressLocation dropoffLocation = _dictAddress[dropoffKey];
                dropoffLocation.Latitude = importTrip.DropoffLat == null ? 0 : (double)importTrip.DropoffLat;
                dropoffLocation.Longitude = importTrip.DropoffLon == null ? 0 : (double)importTrip.DropoffLon;

                // "Return" when there is no drop-off time, otherwise "Appt.". It goes into both
                // event names and decides the pickup phone below.
                String xNumLegs = (!reqDropoffTime.HasValue) ? "Return" : "Appt.";

                // CoPay is the default price. A non-null TripCost replaces it.
                decimal importTripPrice = Convert.ToDecimal(importTrip.CoPay);

                if (importTrip.TripCost != null)
                {
                    importTripPrice = (decimal)importTrip.TripCost;
                }

                // The trip points at the customer object held in _dictCustomer. Convert.ToInt32
                // rounds half to even, so 2.5 miles gives ImportDistance 2 and 3.5 gives 4. The
                // pickup event carries ReqTime and NoSoonerThan, and the drop-off event carries
                // only NoLaterThan.
                NSchTrip t = new NSchTrip()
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

                    RunName = string.Empty,

                    Other = string.Empty,

                    WillCallStatus = isWillCall ? (byte)1 : (byte)0,

                    TripPurpose = string.Empty,

                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),

                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),

                    TripCharge = importTripPrice,

                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),

                    TravelTime = new TimeSpan(0),

                    SpaceType = _dictCustomer[importTrip.ClientCode].SpaceType,

                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),

                    ServiceLevel = string.Empty,

                    //Pickup Leg
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,

                        Comment = importTrip.PickupComment + " " + importTrip.PickupComment1 + " " + importTrip.PickupComment2 + " " + importTrip.PickupComment3,

                        EventLocation = new NAddressLocation()
                        {
                            Address = (string.IsNullOrEmpty(importTrip.PickupAddress) ? string.Empty : importTrip.PickupAddress)

                            ,
                            Address1 = (string.IsNullOrEmpty(importTrip.PickupAddress1) ? string.Empty : importTrip.PickupAddress1)
                            ,
                            City = (string.IsNullOrEmpty(importTrip.PickupCity) ? string.Empty : importTrip.PickupCity)
                            ,
                            LocationName = (string.IsNullOrEmpty(importTrip.PickupLocationName) ? string.Empty : importTrip.PickupLocationName)
                            ,
                            State = (string.IsNullOrEmpty(importTrip.PickupState) ? string.Empty : importTrip.PickupState)
                            ,
                            Zip = (string.IsNullOrEmpty(importTrip.PickupZip) ? string.Empty : importTrip.PickupZip)
                            ,
                            Phone = (string.IsNullOrEmpty(importTrip.PickupPhone) ? string.Empty : importTrip.PickupPhone)
                            ,
                            Latitude = pickupLocation.Latitude
                            ,
                            Longitude = pickupLocation.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,

                        TripGUID = System.Guid.Empty,

                        RecurringParentId = Guid.Empty,

                        ToDate = null,

                        ArriveDateTime = null,

                        ArriveLat = null,

                        ArriveLon = null,

                        ETA = null,

                        EventName = importTrip.CustomerName + " Pickup - " + xNumLegs,

                        FromDate = null,

                        EventSequence = 0,

                        NoLaterThan = null,

                        NoSoonerThan = reqPickupTime,

                        OnBoard = 0,

                        PerformDateTime = null,

                        PerformLat = null,

                        PerformLon = null,

                        Phone = importTrip.PickupPhone,

                        ReqTime = reqPickupTime,

                        ServiceId = 0,

                    },

                    EstimatedDistance = 0.0,

                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,

                        Comment = importTrip.DropoffComment,

                        EventLocation = new NAddressLocation()
                        {
                            Address = (string.IsNullOrEmpty(importTrip.DropoffAddress) ? string.Empty : importTrip.DropoffAddress)

                            ,
                            Address1 = (string.IsNullOrEmpty(importTrip.DropoffAddress1) ? string.Empty : importTrip.DropoffAddress1)
                            ,
                            City = (string.IsNullOrEmpty(importTrip.DropoffCity) ? string.Empty : importTrip.DropoffCity)
                            ,
                            LocationName = (string.IsNullOrEmpty(importTrip.DropoffLocationName) ? string.Empty : importTrip.DropoffLocationName)
                            ,
                            State = (string.IsNullOrEmpty(importTrip.DropoffState) ? string.Empty : importTrip.DropoffState)
                            ,
                            Zip = (string.IsNullOrEmpty(importTrip.DropoffZip) ? string.Empty : importTrip.DropoffZip)
                            ,
                            Phone = (string.IsNullOrEmpty(importTrip.DropoffPhone) ? string.Empty : importTrip.DropoffPhone)
                            ,
                            Latitude = dropoffLocation.Latitude
                            ,
                            Longitude = dropoffLocation.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,

                        TripGUID = System.Guid.Empty,

                        RecurringParentId = Guid.Empty,

                        ToDate = null,

                        ArriveDateTime = null,

                        ArriveLat = null,

                        ArriveLon = null,

                        ETA = null,

                        EventName = importTrip.CustomerName + " Dropoff - " + xNumLegs,

                        FromDate = null,

                        EventSequence = 0,

                        NoLaterThan = reqDropoffTime,

                        NoSoonerThan = null,

                        OnBoard = 0,

                        PerformDateTime = null,

                        PerformLat = null,

                        PerformLon = null,

                        Phone = importTrip.DropoffPhone,

                        ReqTime = null,

                        ServiceId = 0,
                    },

                    DriverEmployeeId = 0,

                    DistanceSort = 0.0,

                    Distance = 0.0,

                    CreByObject = new CreBy(),

                    Caller = string.Empty,

                    AmountPaid = 0.0M,

                    TripGUID = Guid.Empty
                };

                // Any pickup at 23:59 is treated as will-call, including an imported 2359. Every
                // other trip, including one with only a drop-off time, has its pickup ReqTime and
                // NoSoonerThan replaced by the value from GetTripApptPickupTime.
                if ((t.PickupEvent.ReqTime.HasValue && t.PickupEvent.ReqTime.Value.Hour == 23 && t.PickupEvent.ReqTime.Value.Minute == 59))
                {
                    t.WillCallStatus = (byte)1;
                }
                else
                {
                    t.PickupEvent.NoSoonerThan = t.PickupEvent.ReqTime = GetTripApptPickupTime(t);
                }

                // The charges are computed from the assembled trip and replace the empty
                // collection set in the initializer.
                t.TripCharges = GetTripCharges(t, string.Empty);

                // A positive NumPCA replaces the space count list with a single AMB entry holding
                // that count.
                if (importTrip.NumPCA > 0)
                {
                    t.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();

                    t.SpaceCountList.Add(new NSpaceTypeCount() { Count = importTrip.NumPCA, SpaceType = new NSpaceType() { SpaceType = "AMB" } });
                }

                // For appointment legs the pickup event takes the customer's home phone instead of
                // the pickup phone.
                if (xNumLegs.ToUpper().CompareTo("APPT.") == 0)
                {
                    t.PickupEvent.Phone = importTrip.HomePhone;
                }

                // Trips are appended to _tripList, which this method does not clear.
                _tripList.Add(t);
            }

            
        }
        
        #endregion
    }
}
