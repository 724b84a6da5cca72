/*
 * Turns spreadsheet text whose first row is a header row into scheduled trips, using a user-chosen
 * mapping from header names to a fixed set of trip fields. A tool is built either from raw text,
 * with an empty mapping per target field, or from a saved definition whose mapping and options are
 * restored; GetMapping produces such a definition again. LoadFile splits the text into lines and
 * reads each row into an import trip record through the mapping, normalizing names, addresses,
 * times and phone numbers. InitialProcess then fills the shared address, location and customer
 * dictionaries. CreateTrips must run after that, because it looks up each trip's addresses and
 * customer in those dictionaries to build pickup and dropoff events and optional return legs.
 */
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Windows;


namespace CymeVel.Tools
{
    /// <summary>
    /// This class supports trip imports from spreadsheets that represent Trip lists.
    /// First row contains SheetHeaders. Remaining rows are trips whose columns are
    /// mapped to trip fields through TripSheetMapping.
    /// Method ParseAddressNew() splits a combined comma separated address into
    /// address, address1, city, state, zip and location name.
    /// </summary>
    public class CustomTripImportTool : TripImportTool
    {
        /// <summary>
        /// Lines of the import text after SplitLines: index 0 is the header row and each later
        /// entry is one data row. The saved-definition constructor puts only the saved header here
        /// until ReadHeaders splits the real text.
        /// </summary>
        private string[] _fileLines;
        /// <summary>
        /// Set once SplitLines finishes, so ReadHeaders splits the text only once. It stays false
        /// when the text is all blank, so a later ReadHeaders tries the split again.
        /// </summary>
        private bool _linesSplit;
        /// <summary>
        /// Two-letter code to uppercase full name. ParseState or InitialProcess builds it on first
        /// use through BuildStatesDictionary; FindStateAbbreviation and FindStateName expect it to
        /// be built already.
        /// </summary>
        private Dictionary<string, string> _dictStates;
        /// <summary>
        /// Row id of the saved definition this tool was loaded from. GetMapping writes it back, and
        /// it stays Guid.Empty for a tool built from raw text.
        /// </summary>
        private Guid _rowID;

        /// <summary>
        /// One entry per target field, pairing the field (MapTo) with the header text of the column
        /// that feeds it (MapFrom, empty when unmapped). LoadFile, CreateTrips and GetMapping all
        /// read it; the saved-definition constructor leaves it empty when the definition has no
        /// mappings.
        /// </summary>
        public List<CustomImportDefMapping> TripSheetMapping { get; private set; }
        /// <summary>
        /// When set, CreateTrips adds a will-call return leg, with pickup and dropoff swapped,
        /// after every trip typed as an appointment.
        /// </summary>
        public bool AutomaticallyCreateReturnTrip { get; set; }

        /// <summary>
        /// Target fields a column can be mapped to; the constructors build TripSheetMapping in this
        /// order. LoadFile matches these names after ToUpper, so its switch cases use the uppercase
        /// forms, while the constructors, GetMapping and CreateTrips compare several of them in
        /// this mixed-case form, so a rename has to change every one of those places.
        /// </summary>
        public static string[] FieldOfInterest = new string[] {
            "AuthNo",
            "ClientCode",
            "ServiceDate",
            "PickupReqTime",
            "DropoffNoLaterThan",
            "SpaceType",
            "FirstName",
            "LastName",
            "PickupLocationName",
            "PickupAddress",
            "PickupAddress1",
            "PickupCity",
            "PickupState",
            "PickupZip",
            "PickupPhone",
            "DropoffLocationName",
            "DropoffAddress",
            "DropoffAddress1",
            "DropoffCity",
            "DropoffState",
            "DropoffZip",
            "DropoffPhone",
            "PickupComment",
            "DropoffComment",
            "DOB",
            "Gender",
            "HomePhone",
            "NumPCA",
            "ImportMiles",
            "TripCost",
            "TripStatus",
            "FundingSource",
            "PayeeFundingSource",
            "Other",
            "Other1",
            "Language",
            "MobilePhone",
            "Email"
        };

        /// <summary>
        /// Header cells of the first row plus one extra empty entry appended by ReadHeaders or the
        /// saved-definition constructor, so Count is one more than the file's column count. That is
        /// why LoadFile compares each row's field count against Count - 1.
        /// </summary>
        public List<string> SheetHeadersList { get; private set; }

        /// <summary>
        /// Raw text of the header row. GetMapping stores it in the saved definition, and the
        /// saved-definition constructor reads it back as the only line.
        /// </summary>
        public string SheetHeadersString
        {
            get
            {
                return _fileLines[0];
            }
        }

        /// <summary>
        /// Default funding source. LoadFile uses its name when a row's funding source is blank or
        /// doesn't match an active source, and CreateTrips and GetFundingSourceIdFromTripImport
        /// fall back to its id, so it has to be set before those paths run.
        /// </summary>
        public FundingSource fSource { get; set; }
        /// <summary>
        /// Lowercase words that the single-column name parser in LoadFile treats as a name suffix;
        /// each word is compared after ToLower, and only the first suffix word found in a name is
        /// used.
        /// </summary>
        private string[] suffixes = new string[] { "jr", "sr", "2", "i", "ii", "iii", "iv", "v", "phd", "md", "esq", "esquire" };
        /// <summary>
        /// Active funding sources read from the running application when the tool is created.
        /// Funding source names from the file are matched against these names, ignoring case and
        /// outer spaces.
        /// </summary>
        List<FundingSource> fundingSources = ((App)Application.Current).ActiveFundingSourceList;
        /// <summary>
        /// Builds a tool from raw import text with no saved mapping. The headers are read at once,
        /// so SheetHeadersList is ready before any mapping is chosen, and each target field gets an
        /// entry with an empty column and the include-customer option hidden.
        /// </summary>
        public CustomTripImportTool(string inStr)
            : base(inStr)
        {
            _linesSplit = false;
            TripSheetMapping = new List<CustomImportDefMapping>();
            ReadHeaders();
            for (int i = 0; i < FieldOfInterest.Length; i++)
            {
                TripSheetMapping.Add(new CustomImportDefMapping()
                {
                    MapTo = FieldOfInterest[i],
                    MapFrom = string.Empty,
                    ShowIncludeCustomer = false
                });
            }
        }

        /// <summary>
        /// Builds a tool from a saved definition. The saved header row becomes the only line and
        /// the source of the header list, and each target field is paired with the column saved for
        /// it. A saved MapFrom can carry an option after a colon, which the Set*Options helpers
        /// split out for NumPCA, DropoffNoLaterThan and PickupReqTime.
        /// </summary>
        public CustomTripImportTool(CustomImportDef map, string inStr)
            : base(inStr)
        {
            _fileLines = new string[] { map.Header };
            _rowID = map.CustomImportRowId;
            // The saved header is parsed the same way as a file's header row, including the extra
            // empty entry at the end.
            SheetHeadersList = ParseLine(map.Header);
            SheetHeadersList.Add(string.Empty);
            AutomaticallyCreateReturnTrip = map.AutomaticallyCreateReturnTrip;
            TripSheetMapping = new List<CustomImportDefMapping>();
            // With no saved mappings the list stays empty instead of holding one blank entry per
            // field, so nothing maps until entries are added.
            if (map.FieldMapping.Count == 0)
            {
                return;
            }

            // Builds the mapping in FieldOfInterest order. For each target the inner loop scans
            // every saved entry, so when a target was saved more than once the last matching entry
            // wins.
            for (int i = 0; i < FieldOfInterest.Length; i++)
            {
                string mapTo = FieldOfInterest[i];
                CustomImportDefMapping cidMap = new CustomImportDefMapping()
                {
                    MapTo = mapTo
                };
                string mapFrom = string.Empty;
                for (int x = 0; x < map.FieldMapping.Count; x++)
                {
                    CustomImportDefMapping savedMapping = map.FieldMapping.ElementAt(x);
                    if (savedMapping.MapTo.Equals(mapTo))
                    {
                        mapFrom = savedMapping.MapFrom;
                        if (mapTo.Equals("NumPCA"))
                        {
                            SetNumPCAOptions(cidMap, mapFrom, savedMapping);
                        }
                        if (mapTo.Equals("DropoffNoLaterThan"))
                        {
                            SetOneApptPerClientOptions(cidMap, mapFrom, savedMapping);
                        }
                        if (mapTo.Equals("PickupReqTime"))
                        {
                            SetPickupReqTimeOptions(cidMap, savedMapping);
                        }
                    }
                    // Only the SpaceType entry shows the default space type label. This runs on
                    // every pass of the inner loop but gives the same value for the entry each
                    // time.
                    cidMap.ShowDefaultSpaceTypeLabel = cidMap.MapTo.Equals("SpaceType") ? true : false;
                }
                // Stores the saved column text for this target, or an empty string when no saved
                // entry names the target.
                cidMap.MapFrom = mapFrom;
                TripSheetMapping.Add(cidMap);
            }
        }

        /// <summary>
        /// Splits a saved PickupReqTime column of the form 'column:text' into the column and the
        /// text that marks a default (will-call) pickup. Example: 'Pickup Time:WILL CALL' gives
        /// MapFrom 'Pickup Time', DefaultPickupReqTime 'WILL CALL' and shows the option. 'Pickup
        /// Time:' or text without a colon copies the default values stored on the saved entry
        /// instead. Any exception is swallowed, which can leave cidMap partly set.
        /// </summary>
        private void SetPickupReqTimeOptions(CustomImportDefMapping cidMap, CustomImportDefMapping savedMapping)
        {
            string defaultPickupReqTime = string.Empty;
            int colonIndex = -1;
            try
            {
                // No column saved, so the default pickup option is hidden and cleared.
                if (string.IsNullOrEmpty(savedMapping.MapFrom))
                {
                    cidMap.ShowDefaultPickupReqTime = false;
                    cidMap.DefaultPickupReqTime = string.Empty;
                    return;
                }
                colonIndex = savedMapping.MapFrom.IndexOf(":");
                // The colon must come after at least one character; a colon in the first position
                // gives no default text and takes the next branch.
                defaultPickupReqTime = colonIndex > 0 ? savedMapping.MapFrom.Substring(colonIndex + 1) : string.Empty;
                if (colonIndex == -1 || defaultPickupReqTime.Length <= 0)
                {
                    if (colonIndex > 0)
                    {
                        // A trailing colon with nothing after it is dropped from the column name.
                        cidMap.MapFrom = savedMapping.MapFrom.Replace(":", "");
                    }
                    cidMap.DefaultPickupReqTime = savedMapping.DefaultPickupReqTime;
                    cidMap.ShowDefaultPickupReqTime = savedMapping.ShowDefaultPickupReqTime;
                    return;
                }

                // Removes ':text' from the column name; Replace removes every occurrence of that
                // text, not only the last one.
                cidMap.MapFrom = savedMapping.MapFrom.Replace(":" + defaultPickupReqTime, "");
                cidMap.DefaultPickupReqTime = defaultPickupReqTime;
                cidMap.ShowDefaultPickupReqTime = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Decodes the OneApptPerClient option that is saved as a ':True' or ':False' suffix on the
        /// DropoffNoLaterThan column. ':True' strips the suffix and turns the option on and shown.
        /// ':False', or no suffix, strips any ':False' and copies the option values stored on the
        /// saved entry itself. An empty column hides the option and sets it to null.
        /// </summary>
        private void SetOneApptPerClientOptions(CustomImportDefMapping cidMap, string from, CustomImportDefMapping savedMapping)
        {
            if (string.IsNullOrEmpty(from))
            {
                cidMap.ShowOneApptPerClient = false;
                cidMap.OneApptPerClient = null;
                return;
            }

            // Contains is used, so the marker is found anywhere in the text, and Replace removes
            // each occurrence of it.
            if (from.Contains(":True"))
            {
                cidMap.MapFrom = from.Replace(":True", "");
                cidMap.OneApptPerClient = true;
                cidMap.ShowOneApptPerClient = true;
                return;
            }

            if (from.Contains(":False"))
            {
                cidMap.MapFrom = from.Replace(":False", "");
            }
            cidMap.OneApptPerClient = savedMapping.OneApptPerClient;
            cidMap.ShowOneApptPerClient = savedMapping.ShowOneApptPerClient;
        }

        /// <summary>
        /// Same suffix decoding as SetOneApptPerClientOptions, applied to the NumPCA column's
        /// IncludeCustomer option, which CreateTrips uses to take the client out of the attendant
        /// count.
        /// </summary>
        private static void SetNumPCAOptions(CustomImportDefMapping cidMap, string from, CustomImportDefMapping savedMapping)
        {
            if (string.IsNullOrEmpty(from))
            {
                cidMap.ShowIncludeCustomer = false;
                cidMap.IncludeCustomer = null;
                return;
            }

            if (from.Contains(":True"))
            {
                cidMap.MapFrom = from.Replace(":True", "");
                cidMap.IncludeCustomer = true;
                cidMap.ShowIncludeCustomer = true;
                return;
            }

            if (from.Contains(":False"))
            {
                cidMap.MapFrom = from.Replace(":False", "");
            }
            cidMap.IncludeCustomer = savedMapping.IncludeCustomer;
            cidMap.ShowIncludeCustomer = savedMapping.ShowIncludeCustomer;
        }

        /// <summary>
        /// Reads every data row into the import trip list. It resolves each mapped header to a
        /// column index, groups target fields by column so one column can feed several fields, then
        /// walks each row's columns from left to right, so a later column can overwrite or re-date
        /// values set by an earlier one. A failed combined-address split ends the load with
        /// ErrorMessage set and without InitialProcess; otherwise InitialProcess runs after the
        /// last row.
        /// </summary>
        public override void LoadFile()
        {
            // Distance is flagged for recalculation when an ImportMiles column is mapped. The flag
            // goes to the base InitalizeFundingSource, and a false result from it ends the load
            // before any row is read.
            bool recalculateDistance = TripSheetMapping.Where(x => x.MapTo.ToUpper() == "IMPORTMILES" && x.MapFrom != "").Count() > 0;
            if (!InitalizeFundingSource(TripImportTool.SupportedFundingSource.Unknown, recalculateDistance))
            {
                return;
            }
            // These hold the header text mapped to a few targets; comparing them after the mapping
            // loop shows which targets share one column.
            string myFirstName = string.Empty;
            string myLastName = string.Empty;
            string myPickupAddress = string.Empty;
            string myPickupCity = string.Empty;
            string myDropoffAddress = string.Empty;
            string myDropoffCity = string.Empty;
            string myPickupLocationName = string.Empty;
            string myDropoffLocationName = string.Empty;
            int count = 0;

            // Splits the text on the first call and re-reads the header row, so a tool built from
            // a saved definition indexes columns by the headers of the file being imported, not by
            // the saved header.
            ReadHeaders();

            // find columns of interest
            Dictionary<string, int> lineIndex = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
            // Header text to column index, ignoring case. Blank headers are skipped, and for a
            // header that appears twice the first column wins.
            for (int i = 0; i < SheetHeadersList.Count; i++)
            {
                if (!string.IsNullOrWhiteSpace(SheetHeadersList.ElementAt(i)) && !lineIndex.ContainsKey(SheetHeadersList.ElementAt(i)))
                {
                    lineIndex.Add(SheetHeadersList.ElementAt(i), i);
                }
            }

            // find the columns of interest that are in this file for each line and copy them
            Dictionary<int, List<string>> interpreterDict = new Dictionary<int, List<string>>();
            // Each mapping with both a target and a column needs that column to be a header of
            // this file, since the lineIndex indexer throws for a missing key. Example:
            // PickupAddress and PickupCity both mapped to 'Address' at column 3 give
            // interpreterDict[3] = PICKUPADDRESS, PICKUPCITY.
            for (int i = 0; i < TripSheetMapping.Count; i++)
            {
                CustomImportDefMapping customImportDefMapping = TripSheetMapping.ElementAt(i);

                if (string.IsNullOrEmpty(customImportDefMapping.MapTo) || string.IsNullOrEmpty(customImportDefMapping.MapFrom))
                {
                    continue;
                }

                var mapTo = customImportDefMapping.MapTo.ToUpper();
                if (!interpreterDict.ContainsKey(lineIndex[customImportDefMapping.MapFrom]))
                {
                    interpreterDict[lineIndex[customImportDefMapping.MapFrom]] = new List<string>();
                }
                interpreterDict[lineIndex[customImportDefMapping.MapFrom]].Add(mapTo);

                // Remembers the columns of fields that can arrive combined, for the shared-column
                // tests after the loop.
                switch (mapTo)
                {
                    case "FIRSTNAME":
                        myFirstName = customImportDefMapping.MapFrom;
                        break;
                    case "LASTNAME":
                        myLastName = customImportDefMapping.MapFrom;
                        break;
                    case "PICKUPADDRESS":
                        myPickupAddress = customImportDefMapping.MapFrom;
                        break;
                    case "PICKUPCITY":
                        myPickupCity = customImportDefMapping.MapFrom;
                        break;
                    case "DROPOFFADDRESS":
                        myDropoffAddress = customImportDefMapping.MapFrom;
                        break;
                    case "DROPOFFCITY":
                        myDropoffCity = customImportDefMapping.MapFrom;
                        break;
                    case "PICKUPLOCATIONNAME":
                        myPickupLocationName = customImportDefMapping.MapFrom;
                        break;
                    case "DROPOFFLOCATIONNAME":
                        myDropoffLocationName = customImportDefMapping.MapFrom;
                        break;
                    default:
                        break;
                }
            }
            // A true flag means both targets read the same column, so that column holds a combined
            // value: an address with city, state and zip to split with ParseAddressNew, or a
            // location name that comes out of that split. The name cases run the same test on the
            // first and last name columns.
            bool parseAddress = myPickupAddress == myPickupCity;
            bool parseDropoff = myDropoffAddress == myDropoffCity;
            bool parsePickupLocationName = myPickupLocationName == myPickupAddress;
            bool parseDropoffLocationName = myDropoffLocationName == myDropoffAddress;
            // pDateTime is the year-1900 placeholder service date for rows that never read one,
            // which InitialProcess later replaces with today. defaultTime is 23:59 on that
            // placeholder date, the will-call time for a row with no service date.
            DateTime pDateTime = new DateTime(1900, 1, 1);
            DateTime defaultTime = new DateTime(1900, 1, 1, 23, 59, 00);
            // process lines
            for (int line = 1; line < _fileLines.Length; line++)
            {
                string addr = string.Empty;
                List<string> fields = ParseLine(_fileLines[line]);
                // Rows whose field count differs from the header's column count are skipped
                // without a message.
                if (fields.Count != SheetHeadersList.Count - 1)
                {
                    continue;
                }

                // Defaults for each row: space type AMB, the placeholder service date, and Field1
                // 'False', the text for not canceled that CreateTrips later reads with bool.Parse.
                LogisticareImportTrip lit = new LogisticareImportTrip();
                lit.SpaceType = "AMB";
                lit.ServiceDate = pDateTime;
                lit.Field1 = bool.FalseString;
                for (int i = 0; i < fields.Count; i++)
                {
                    string myField = string.Empty;
                    // Only columns with at least one mapped target are read, and every target
                    // mapped to this column is applied in mapping order.
                    if (interpreterDict.ContainsKey(i))
                    {
                        DateTime myDateTime = new DateTime();
                        List<string> l;
                        interpreterDict.TryGetValue(i, out l);

                        myField = fields.ElementAt(i);
                        foreach (var s in l)
                        {
                            switch (s)
                            {
                                // InterpretTripStatus turns cancel markers into 'True' and
                                // anything else into 'False'.
                                case "TRIPSTATUS":
                                    lit.Field1 = InterpretTripStatus(myField);
                                    break;

                                // Keeps only the date and moves any pickup or appointment time
                                // already read from an earlier column onto it, so either column
                                // order gives the same dates. A value that fails to parse leaves
                                // the placeholder date.
                                case "SERVICEDATE":
                                    if (DateTime.TryParse(myField, out myDateTime))
                                    {
                                        lit.ServiceDate = myDateTime.Date;
                                        if (lit.PickupReqTime != DateTime.MinValue)
                                        {
                                            lit.PickupReqTime = new DateTime(lit.ServiceDate.Year, lit.ServiceDate.Month, lit.ServiceDate.Day, lit.PickupReqTime.Hour, lit.PickupReqTime.Minute, lit.PickupReqTime.Second);
                                        }

                                        if (lit.DropoffNoLaterThan != DateTime.MinValue)
                                        {
                                            lit.DropoffNoLaterThan = new DateTime(lit.ServiceDate.Year, lit.ServiceDate.Month, lit.ServiceDate.Day, lit.DropoffNoLaterThan.Hour, lit.DropoffNoLaterThan.Minute, lit.DropoffNoLaterThan.Second);
                                        }
                                    }
                                    break;

                                case "SPACETYPE":
                                    lit.SpaceType = myField.Trim();
                                    break;

                                // With separate first and last name columns the first name is
                                // appended after a space; with one shared column the full name is
                                // split here and written as 'Last, First Middle'.
                                case "FIRSTNAME":
                                    if (!myFirstName.Equals(myLastName))
                                    {
                                        // Trace with separate columns, starting from an empty
                                        // name: 'John' then 'Smith' gives ' John' and then 'Smith,
                                        // John'; 'Smith' then 'John' gives 'Smith, ' and then
                                        // 'Smith,  John'. InitialProcess collapses the double
                                        // space before ParseName splits the name.
                                        lit.CustomerName = lit.CustomerName + " " + myField;
                                    }
                                    else
                                    {
                                        // A value that already has a comma is taken as being in
                                        // 'Last, First' form and used as it is.
                                        if (myField.Contains(","))
                                        {
                                            lit.CustomerName = myField;
                                            break;
                                        }

                                        // Fewer than two words leaves the name unset, and a row
                                        // without a customer name is dropped before it reaches the
                                        // import list.
                                        string[] parts = myField.Trim().Split(' ');
                                        if (parts.Length >= 2)
                                        {
                                            var first = string.Empty;
                                            var middle = string.Empty;
                                            var last = string.Empty;
                                            var suffix = string.Empty;

                                            // Two words: 'John Smith' becomes 'Smith, John'.
                                            if (parts.Length == 2)
                                            {
                                                first = parts[0].Trim();
                                                last = parts[1].Trim();
                                            }
                                            else
                                            {
                                                // Three or more words: the first word is always a
                                                // name word, the first later word found in suffixes
                                                // becomes the suffix, and every other word stays a
                                                // name word. Example: 'John Paul Smith Jr' gives
                                                // name words John, Paul, Smith and suffix Jr.
                                                var nameParts = new List<string>();
                                                var indexer = 0;
                                                while (indexer < parts.Count())
                                                {
                                                    if (indexer == 0)
                                                    {
                                                        nameParts.Add(parts[indexer].Trim());
                                                    }
                                                    else if (suffixes.Contains(parts[indexer].ToLower()) && string.IsNullOrEmpty(suffix))
                                                    {
                                                        // With exactly three words, an 'I' or 'V' word
                                                        // counts as a name word instead of a suffix; with
                                                        // more words it is taken as the suffix.
                                                        if (parts[indexer].ToLower() == "i" || parts[indexer].ToLower() == "v")
                                                        {
                                                            if (parts.Count() == 3)
                                                            {
                                                                nameParts.Add(parts[indexer].Trim());
                                                                indexer++;
                                                                continue;
                                                            }
                                                        }
                                                        suffix = parts[indexer].Trim();
                                                    }
                                                    else
                                                    {
                                                        nameParts.Add(parts[indexer].Trim());
                                                    }
                                                    indexer++;
                                                }

                                                // Two name words remain after removing a suffix:
                                                // 'John Smith Jr' gives first John and last Smith.
                                                if (nameParts.Count == 2)
                                                {
                                                    first = nameParts[0].Trim();
                                                    last = nameParts[1].Trim();
                                                }
                                                else
                                                {
                                                    // The first word is the first name, the second is
                                                    // the middle name, and each later word joins the
                                                    // last name: 'A B C D' gives first A, middle B, last
                                                    // 'C D'.
                                                    for (int indx = 0; indx < nameParts.Count; indx++)
                                                    {
                                                        switch (indx)
                                                        {
                                                            case 0:
                                                                first = nameParts[indx].Trim();
                                                                break;

                                                            case 1:
                                                                middle = nameParts[indx].Trim();
                                                                break;

                                                            default:
                                                                last = string.IsNullOrEmpty(last) ? nameParts[indx].Trim() : string.Format("{0} {1}", last, nameParts[indx].Trim());
                                                                break;
                                                        }
                                                    }
                                                }
                                            }

                                            // The middle name joins the first name and the suffix
                                            // joins the last name, so 'John Paul Smith Jr' ends as
                                            // 'Smith Jr, John Paul'; ParseName later splits this
                                            // at the comma.
                                            first = string.Format("{0} {1}", first, middle).Trim();
                                            last = string.Format("{0} {1}", last, suffix).Trim();

                                            lit.CustomerName = string.Format("{0}, {1}", last, first);
                                        }
                                    }
                                    break;

                                case "LASTNAME":
                                    // Puts the last name in front of any first name an earlier
                                    // column set, separated by ', '.
                                    if (!myFirstName.Equals(myLastName))
                                    {
                                        lit.CustomerName = myField + ", " + (string.IsNullOrEmpty(lit.CustomerName) ? string.Empty : lit.CustomerName);
                                    }
                                    break;

                                case "PICKUPLOCATIONNAME":
                                    lit.PickupLocationName = myField;
                                    break;

                                // A combined column is split only when the pickup address is still
                                // empty and the text has a comma; without a comma the whole text
                                // becomes the street address. On a failed split the load stops at
                                // this row: rows read before it stay in the list, but
                                // InitialProcess does not run.
                                case "PICKUPADDRESS":
                                    if (parseAddress && string.IsNullOrEmpty(lit.PickupAddress))
                                    {
                                        if (myField.Contains(','))
                                        {
                                            if (ParseAddressNew(myField,
                                                out string address,
                                                out string address1,
                                                out string city,
                                                out string state,
                                                out string zip,
                                                out string locationName))
                                            {
                                                lit.PickupAddress = address;
                                                lit.PickupAddress1 = address1;
                                                lit.PickupCity = city;
                                                lit.PickupState = state;
                                                lit.PickupZip = zip;
                                                // The location name from the split is used only when
                                                // the location name column is that same combined
                                                // column.
                                                if (parsePickupLocationName)
                                                {
                                                    lit.PickupLocationName = locationName;
                                                }
                                            }
                                            else
                                            {
                                                // line is the index into _fileLines, where 0 is the
                                                // header row.
                                                ErrorMessage = "Invalid pickup address:" + myField + "\r\nLine Number:" + line;
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            lit.PickupAddress = myField;
                                        }
                                    }
                                    else
                                    {
                                        lit.PickupAddress = myField;
                                    }
                                    break;

                                // With a combined address the split has already set these parts,
                                // so separate columns mapped to them are ignored.
                                case "PICKUPADDRESS1":
                                    if (!parseAddress)
                                    {
                                        lit.PickupAddress1 = myField;
                                    }
                                    break;

                                case "PICKUPCOMMENT":
                                    // Line breaks inside the comment cell (CR LF, CR or LF) become
                                    // single spaces.
                                    addr = Regex.Replace(myField, @"\r\n?|\n", " ");
                                    lit.PickupComment = addr;
                                    break;

                                case "PICKUPCITY":
                                    if (!parseAddress)
                                    {
                                        lit.PickupCity = myField;
                                    }
                                    break;

                                case "PICKUPSTATE":
                                    if (!parseAddress)
                                    {
                                        lit.PickupState = myField;
                                    }
                                    break;

                                // The zip is normalized by GetZipCode and then removed from the
                                // street text; the removal only affects the street when its column
                                // came earlier in the row.
                                case "PICKUPZIP":
                                    if (!parseAddress)
                                    {
                                        lit.PickupZip = GetZipCode(myField);
                                        lit.PickupAddress = RemoveZipFromAddressField(lit.PickupAddress, lit.PickupZip);
                                    }
                                    break;

                                case "PICKUPPHONE":
                                    lit.PickupPhone = FormatPhoneNumber(myField);
                                    break;

                                case "PICKUPREQTIME":
                                    // An empty pickup cell with no appointment time read yet makes
                                    // the trip a will call at 23:59 on the service date.
                                    if (string.IsNullOrEmpty(myField.Trim()) && lit.DropoffNoLaterThan == DateTime.MinValue)
                                    {
                                        lit.PickupReqTime = SetWillCall(lit.ServiceDate);
                                    }
                                    else
                                    {
                                        var defaultPickupTime = new CustomImportDefMapping();

                                        // Looks up the default pickup text set on any mapping
                                        // through the saved 'column:text' option; a cell equal to
                                        // that text means will call.
                                        defaultPickupTime = TripSheetMapping.Where(m => m.ShowDefaultPickupReqTime && !string.IsNullOrEmpty(m.DefaultPickupReqTime)).FirstOrDefault();
                                        var pickupDefaultName = defaultPickupTime != null ? defaultPickupTime.DefaultPickupReqTime : string.Empty;
                                        // A parsed time is moved onto the service date, and 23:52
                                        // through 23:59 snaps to the 23:59 will-call time.
                                        if (DateTime.TryParse(myField, out myDateTime))
                                        {
                                            lit.PickupReqTime = myDateTime;
                                            if (!lit.ServiceDate.Equals(DateTime.MinValue))
                                            {
                                                lit.PickupReqTime = lit.ServiceDate.Equals(DateTime.MinValue) ? myDateTime : new DateTime(lit.ServiceDate.Year, lit.ServiceDate.Month, lit.ServiceDate.Day, myDateTime.Hour, myDateTime.Minute, myDateTime.Second);
                                            }

                                            if (lit.PickupReqTime.Hour == 23 && lit.PickupReqTime.Minute > 51)
                                            {
                                                lit.PickupReqTime = SetWillCall(lit.ServiceDate);
                                            }
                                        }
                                        else if (DateTime.TryParse(myField, out myDateTime) == false && !pickupDefaultName.Equals(myField))
                                        {
                                            // Text that DateTime cannot parse, such as '930A' or
                                            // '1415', is read as a compact time by ParseTime; when
                                            // that fails too the pickup time keeps its previous
                                            // value.
                                            if (ParseTime(myField, out DateTime time))
                                            {
                                                lit.PickupReqTime = new DateTime(lit.ServiceDate.Year, lit.ServiceDate.Month, lit.ServiceDate.Day, time.Hour, time.Minute, time.Second);
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(pickupDefaultName) && pickupDefaultName.Equals(myField))
                                        {
                                            // Reached when the cell failed to parse and equals the
                                            // default pickup text.
                                            lit.PickupReqTime = SetWillCall(lit.ServiceDate);
                                        }
                                        else if (myField.ToUpper().Trim().Contains("WILL"))
                                        {
                                            lit.PickupReqTime = SetWillCall(lit.ServiceDate);
                                        }

                                        // A will-call pickup has no appointment time, so any
                                        // appointment time read from an earlier column is cleared.
                                        if (lit.PickupReqTime == SetWillCall(lit.ServiceDate))
                                        {
                                            lit.DropoffNoLaterThan = DateTime.MinValue;
                                        }
                                    }
                                    break;

                                case "DROPOFFLOCATIONNAME":
                                    lit.DropoffLocationName = myField;
                                    break;

                                // Same combined-address handling as the pickup address, writing
                                // the dropoff parts instead.
                                case "DROPOFFADDRESS":
                                    if (parseDropoff && string.IsNullOrEmpty(lit.DropoffAddress))
                                    {
                                        if (myField.Contains(','))
                                        {
                                            if (ParseAddressNew(myField,
                                                out string address,
                                                out string address1,
                                                out string city,
                                                out string state,
                                                out string zip,
                                                out string locationName))
                                            {
                                                lit.DropoffAddress = address;
                                                lit.DropoffAddress1 = address1;
                                                lit.DropoffCity = city;
                                                lit.DropoffState = state;
                                                lit.DropoffZip = zip;
                                                if (parseDropoffLocationName)
                                                {
                                                    lit.DropoffLocationName = locationName;
                                                }
                                            }
                                            else
                                            {
                                                ErrorMessage = "Invalid dropoff address:" + myField + "\r\nLine Number:" + line;
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            lit.DropoffAddress = myField;
                                        }
                                    }
                                    else
                                    {
                                        lit.DropoffAddress = myField;
                                    }
                                    break;

                                case "DROPOFFADDRESS1":
                                    if (!parseDropoff)
                                    {
                                        lit.DropoffAddress1 = myField;
                                    }
                                    break;

                                case "DROPOFFCOMMENT":
                                    addr = Regex.Replace(myField, @"\r\n?|\n", " ");
                                    lit.DropoffComment = addr;
                                    break;

                                case "DROPOFFCITY":
                                    if (!parseDropoff)
                                    {
                                        lit.DropoffCity = myField;
                                    }
                                    break;

                                case "DROPOFFSTATE":
                                    if (!parseDropoff)
                                    {
                                        lit.DropoffState = myField;
                                    }
                                    break;

                                case "DROPOFFZIP":
                                    if (!parseDropoff)
                                    {
                                        lit.DropoffZip = GetZipCode(myField);
                                        lit.DropoffAddress = RemoveZipFromAddressField(lit.DropoffAddress, lit.DropoffZip);
                                    }
                                    break;

                                case "DROPOFFPHONE":
                                    lit.DropoffPhone = FormatPhoneNumber(myField);
                                    break;

                                // Appointment (no-later-than) time. Empty, unparseable or
                                // exactly-midnight cells leave it at DateTime.MinValue, which
                                // CreateTrips reads as no appointment.
                                case "DROPOFFNOLATERTHAN":
                                    if (string.IsNullOrEmpty(myField.Trim()))
                                    {
                                        lit.DropoffNoLaterThan = DateTime.MinValue;
                                        break;
                                    }
                                    if (DateTime.TryParse(myField.Trim(), out myDateTime))
                                    {
                                        lit.DropoffNoLaterThan = myDateTime;
                                        // A parsed value at 00:00 is taken as a date without a
                                        // time and treated as no appointment.
                                        if (lit.DropoffNoLaterThan.Hour == 0 && lit.DropoffNoLaterThan.Minute == 0)
                                        {
                                            lit.DropoffNoLaterThan = DateTime.MinValue;
                                            break;
                                        }

                                        // SetWillCall is given the parsed value's own date, so
                                        // this matches only when the pickup's will-call time falls
                                        // on that date.
                                        if (lit.PickupReqTime == SetWillCall(myDateTime))
                                        {
                                            lit.DropoffNoLaterThan = DateTime.MinValue;
                                            break;
                                        }

                                        if (lit.ServiceDate.Equals(DateTime.MinValue))
                                        {
                                            break;
                                        }

                                        // Moves the appointment time onto the service date: on day
                                        // D a cell '2:30 PM' gives 14:30 on D. A pickup still at
                                        // will call, or at the placeholder 23:59 time, then takes
                                        // the appointment time, so the trip is timed by its
                                        // appointment.
                                        lit.DropoffNoLaterThan = new DateTime(lit.ServiceDate.Year, lit.ServiceDate.Month, lit.ServiceDate.Day, myDateTime.Hour, myDateTime.Minute, myDateTime.Second);
                                        if (lit.PickupReqTime == SetWillCall(myDateTime) || lit.PickupReqTime == defaultTime)
                                        {
                                            lit.PickupReqTime = lit.DropoffNoLaterThan;
                                        }
                                    }
                                    else if (ParseTime(myField, out DateTime time))
                                    {
                                        // Compact times such as '230P' go through ParseTime and
                                        // are placed on the service date the same way.
                                        lit.DropoffNoLaterThan = new DateTime(lit.ServiceDate.Year, lit.ServiceDate.Month, lit.ServiceDate.Day, time.Hour, time.Minute, time.Second);
                                        if (lit.PickupReqTime == SetWillCall(myDateTime) || lit.PickupReqTime == defaultTime)
                                        {
                                            lit.PickupReqTime = lit.DropoffNoLaterThan;
                                        }
                                    }
                                    else
                                    {
                                        lit.DropoffNoLaterThan = DateTime.MinValue;
                                    }
                                    break;

                                case "DOB":
                                    if (DateTime.TryParse(myField, out myDateTime))
                                    {
                                        lit.DOB = myDateTime;
                                    }
                                    break;

                                case "GENDER":
                                    lit.Gender = myField.ToUpper();
                                    break;

                                case "HOMEPHONE":
                                    lit.HomePhone = FormatPhoneNumber(myField);
                                    break;

                                case "NUMPCA":
                                    if (int.TryParse(myField, out int numPCA))
                                    {
                                        lit.NumPCA = numPCA;
                                    }
                                    break;

                                case "CHILDESCORT":
                                    lit.ChildEscort = myField;
                                    break;

                                case "IMPORTMILES":
                                    // Everything except digits, '/' and '.' is removed before
                                    // parsing, so '12.5 mi' gives 12.5; a value that still fails
                                    // to parse leaves ImportMiles unchanged.
                                    if (double.TryParse(Regex.Replace(myField, @"[^0-9/.]+", ""), out double myMileage))
                                    {
                                        lit.ImportMiles = myMileage;
                                    }
                                    break;

                                // Records whether the file supplied an auth number; CreateTrips
                                // builds its own auth number when it did not.
                                case "AUTHNO":
                                    lit.AuthNo = myField;
                                    lit.OrigAuthNoProvided = string.IsNullOrEmpty(myField) ? false : true;
                                    break;

                                case "CLIENTCODE":
                                    lit.ClientCode = myField;
                                    break;

                                case "TRIPCOST":
                                    // decimal.TryParse uses the current culture and the Number
                                    // style, so a value with a currency sign such as '$12.50'
                                    // fails and leaves TripCost unchanged.
                                    if (decimal.TryParse(myField, out decimal cost))
                                    {
                                        lit.TripCost = cost;
                                    }
                                    break;

                                case "MOBILEPHONE":
                                    lit.MobilePhone = FormatPhoneNumber(myField);
                                    break;

                                case "LANGUAGE":
                                    lit.Language = myField;
                                    break;

                                case "OTHER":
                                    lit.Other = myField;
                                    break;

                                case "OTHER1":
                                    lit.Other1 = myField;
                                    break;

                                case "EMAIL":
                                    lit.Email = myField;
                                    break;

                                // Blank or unrecognized funding source names fall back to
                                // fSource's name; a name that matches an active source, ignoring
                                // case and outer spaces, keeps that source's own spelling. Each
                                // new name is registered, uppercased and trimmed, in the base
                                // DictFundingSource with the next number from count.
                                case "FUNDINGSOURCE":
                                    var fundingSourceName = string.Empty;
                                    if (string.IsNullOrWhiteSpace(myField))
                                    {
                                        fundingSourceName = this.fSource.Name;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            var matchedName = fundingSources.Where(fs => myField.ToUpper().Trim() == fs.Name.ToUpper().Trim()).Select(fs => fs.Name).FirstOrDefault();
                                            if (!string.IsNullOrEmpty(matchedName))
                                            {
                                                fundingSourceName = matchedName;
                                            }
                                            else
                                            {
                                                fundingSourceName = fSource.Name;
                                            }
                                        }
                                        catch
                                        {
                                            fundingSourceName = this.fSource.Name;
                                        }
                                    }
                                    if (!DictFundingSource.ContainsKey(fundingSourceName.ToUpper().Trim()))
                                    {
                                        DictFundingSource.Add(fundingSourceName.ToUpper().Trim(), count++);
                                    }
                                    lit.FundingSource = fundingSourceName;
                                    break;

                                // Payee funding source names are stored uppercased and trimmed and
                                // registered with value 0; a blank value is stored as empty text
                                // without being registered.
                                case "PAYEEFUNDINGSOURCE":
                                    if (!string.IsNullOrWhiteSpace(myField) && !DictFundingSource.ContainsKey(myField.ToUpper().Trim()))
                                    {
                                        DictFundingSource.Add(myField.ToUpper().Trim(), 0);
                                    }
                                    lit.PayeeFundingSource = myField.ToUpper().Trim();
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }

                // The pickup time always ends up on the service date; a row with no pickup time
                // gets 00:00 on that date, because DateTime.MinValue has a zero time of day.
                lit.PickupReqTime = new DateTime(lit.ServiceDate.Year, lit.ServiceDate.Month, lit.ServiceDate.Day, lit.PickupReqTime.Hour, lit.PickupReqTime.Minute, lit.PickupReqTime.Second);

                // import only if valid entry.
                if (!string.IsNullOrEmpty(lit.CustomerName))
                {
                    // Without a client code, one is built from the customer name followed by the
                    // home phone, or by a comma when there is no phone: 'Smith, John' becomes
                    // 'Smith, John,'. Rows that share this code share one customer in
                    // InitialProcess.
                    if (string.IsNullOrEmpty(lit.ClientCode))
                    {
                        //Generate ClientCode based on customer name and home phone
                        lit.ClientCode = lit.CustomerName + (string.IsNullOrEmpty(lit.HomePhone) ? "," + string.Empty : lit.HomePhone);
                    }

                    // The built auth number joins the short date, client code and short pickup
                    // time with commas, in the current culture's formats. It is built before the
                    // client code is cut below, so it holds the full code.
                    if (string.IsNullOrEmpty(lit.AuthNo))
                    {
                        //Generate AuthNo
                        lit.OrigAuthNoProvided = string.IsNullOrEmpty(lit.AuthNo) ? false : true;
                        lit.AuthNo = lit.ServiceDate.ToShortDateString() + "," + lit.ClientCode + "," + lit.PickupReqTime.ToShortTimeString();
                    }

                    // Client codes are cut to their first 48 characters.
                    lit.ClientCode = lit.ClientCode.Length <= 48 ? lit.ClientCode : lit.ClientCode.Substring(0, 48);

                    _importTrips.Add(lit);
                }
            }

            // Reached only when every row was read without an address error.
            InitialProcess();
        }

        /// <summary>
        /// Normalizes a zip field to five digits. Every character except digits and '.' is dropped
        /// first; five or more remaining characters keep the first five, and fewer are padded with
        /// leading zeros. Examples: '12345-6789' becomes '123456789' and then '12345'; '123' gives
        /// '00123'; 'ABC' gives an empty string.
        /// </summary>
        private string GetZipCode(string myField)
        {
            string myZip = string.Empty;

            // clean input.
            var notZeroDigit = myField.Any(char.IsDigit);
            myField = Regex.Replace(myField, @"[^.0-9]", "").Replace(" ", string.Empty);

            if (myField.Length >= 5 && notZeroDigit)
            {
                if (myField.Contains('-'))
                {
                    var indx = myField.IndexOf('-');
                    myZip = myField.Substring(0, indx);
                }
                else
                {
                    myZip = myField.Substring(0, 5);
                }
            }

            if (string.IsNullOrEmpty(myZip) && !string.IsNullOrEmpty(myField))
            {
                myZip = myField;
            }

            // Short values are parsed as a number and padded to five digits; a value that doesn't
            // parse counts as 0 and gives '00000'.
            if (!string.IsNullOrEmpty(myZip) && myZip.Length < 5)
            {
                int myNumberZip = 0;
                int.TryParse(myZip, out myNumberZip);

                myZip = myNumberZip.ToString("00000");
            }

            return myZip;
        }

        /// <summary>
        /// Reads compact time text that has no colon. Spaces are removed, an AM/PM or a trailing
        /// A/P marker is taken off the end, and the remaining digits are read as minutes (1 or 2
        /// digits), H MM (3 digits) or HH MM (4 digits). Examples: '930a' gives 9:30 AM, '1415'
        /// gives 14:15, '45' gives 00:45. Zero, text with a colon and other non-numeric input
        /// return false with myDateTime at the year-1900 placeholder; callers use only the hour,
        /// minute and second.
        /// </summary>
        private bool ParseTime(string myField, out DateTime myDateTime)
        {
            string myZeroHour = string.Empty;
            string myZeroMinute = string.Empty;

            int intValue = 0;
            var hmsPart = string.Empty;

            myField = myField.Replace(" ", string.Empty);
            if (Regex.Matches(myField, "[a-zA-Z]").Count > 0)
            {
                // AM or PM found anywhere in the text is taken to be its last two characters,
                // which are then removed.
                hmsPart = myField.ToUpper().Contains("AM") ? "AM" : myField.ToUpper().Contains("PM") ? "PM" : string.Empty;
                if (!string.IsNullOrEmpty(hmsPart))
                {
                    myField = myField.Substring(0, myField.Length - 2);
                }

                // A single trailing 'A' or 'P' is read as AM or PM.
                if (myField.ToUpper()[myField.Length - 1].Equals('A') || myField.ToUpper()[myField.Length - 1].Equals('P'))
                {
                    hmsPart = myField.ToUpper()[myField.Length - 1].ToString() + "M";
                    myField = myField.Substring(0, myField.Length - 1);
                }
            }

            myDateTime = new DateTime(1900, 01, 01);
            if (int.TryParse(myField, out intValue) && intValue != 0)
            {
                switch (myField.Length)
                {
                    case 2:
                    case 1:
                        myZeroHour = "00";
                        myZeroMinute = myField;
                        break;

                    case 3:
                        myZeroHour = myField.Substring(0, 1);
                        myZeroMinute = myField.Substring(1, 2);
                        break;

                    case 4:
                        myZeroHour = myField.Substring(0, 2);
                        myZeroMinute = myField.Substring(2, 2);
                        break;

                    default:
                        break;
                }

                // DateTime.Parse receives text such as '9:30AM' or '00:45'; the date part of its
                // result is today's date, which callers ignore.
                myDateTime = DateTime.Parse(myZeroHour + ":" + myZeroMinute + (string.IsNullOrEmpty(hmsPart) ? string.Empty : hmsPart));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the will-call time, 23:59:00 on the day of the given date. LoadFile and
        /// CreateTrips compare pickup times to this value to detect will calls, so it has to stay
        /// in step with the 23:59 check that sets WillCallStatus in CreateTrips.
        /// </summary>
        private DateTime SetWillCall(DateTime serviceDate)
        {
            DateTime pDateTime = new DateTime(1900, 1, 1);
            DateTime defaultTime = DateTime.MinValue;
            try
            {
                DateTime date = (serviceDate == pDateTime) ? pDateTime : serviceDate;
                defaultTime = new DateTime(date.Year, date.Month, date.Day, 23, 59, 00);
            }
            catch (Exception) { }

            return defaultTime;
        }

        /// <summary>
        /// Maps a trip status cell to 'True' when it equals one of the cancel markers, ignoring
        /// case, and to 'False' otherwise; a partial match such as 'Cancelled by client' gives
        /// 'False'.
        /// </summary>
        private string InterpretTripStatus(string myField)
        {
            var canceled = bool.FalseString;
            var CanceledStatus = new[] { "CANCEL", "CXL", "CANCELED", "C", "Y", "TRUE", "T", "X", "YES" };

            if (!string.IsNullOrEmpty(myField) && CanceledStatus.Any(t => t.Equals(myField, StringComparison.CurrentCultureIgnoreCase)))
            {
                canceled = bool.TrueString;
            }

            return canceled;
        }

        /// <summary>
        /// Splits one comma-separated address into street, second line, city, state, zip and
        /// location name. Tokens are read from the end: the last ones give the zip and state, the
        /// next the city, then a second line when the token before it looks like a street line,
        /// then the street, then a location name. Example: 'Main Clinic, 100 Oak St, Suite 2,
        /// Springfield, IL 12345' gives each part in that order. Success needs a street, a city and
        /// a state; the zip may be missing.
        /// </summary>
        private bool ParseAddressNew(string myField,
            out string address,
            out string address1,
            out string city,
            out string state,
            out string zip,
            out string locationName)
        {
            locationName = address = address1 = city = state = zip = string.Empty;

            var tokens = myField.Split(',');
            // A token that is only a full state name becomes its code first, so '100 Oak St,
            // Springfield, Illinois, 12345' yields state 'IL'.
            tokens = ParseState(tokens);
            // Fewer than two tokens leaves nothing to split, so the parse fails.
            if (tokens.Length < 2)
            {
                return false;
            }

            for (var i = tokens.Length - 1; i >= 0; i--)
            {
                var iToken = tokens[i].Trim();
                var prevToken = i >= 1 ? tokens[i - 1].Trim() : string.Empty;

                // Until the zip, state and city are all found, each token is broken into
                // space-separated words and scanned from its last word; a token that is only 'US',
                // 'USA', 'U.S.' or 'U.S.A.' is skipped.
                if (string.IsNullOrEmpty(zip) || string.IsNullOrEmpty(state) || string.IsNullOrEmpty(city))
                {
                    var subTokens = iToken.Split(' ');
                    if (!(subTokens.Length == 1 && ((subTokens[0].Trim().ToUpper() == "US") || (subTokens[0].Trim().ToUpper() == "USA") || (subTokens[0].Trim().ToUpper() == "U.S.") || (subTokens[0].Trim().ToUpper() == "U.S.A."))))
                    {
                        for (var s = subTokens.Length - 1; s >= 0; s--)
                        {
                            var subToken = subTokens[s];
                            // A word is considered when the zip is already found, the token has at
                            // most two words, the word is one of its first two, or it is all
                            // digits. A word containing a digit or dash goes through GetZipCode as
                            // the zip, a two-letter word becomes the state, and once the state is
                            // known a word of two or more characters makes the whole token the
                            // city and ends the scan.
                            if (!string.IsNullOrEmpty(zip) || (subTokens.Length <= 2 || s <= 1 || subToken.All(Char.IsDigit)))
                            {
                                if (string.IsNullOrEmpty(zip))
                                {
                                    //Test for numbers or for dashes while looping through each substring to parse the zip code. 
                                    if (int.TryParse(subToken, out int _) || subToken.Contains("-") || subToken.Any(Char.IsDigit))
                                    {
                                        zip = GetZipCode(subToken);
                                        continue;
                                    }
                                }
                                if (subToken.Trim().Length == 2 && string.IsNullOrEmpty(state))
                                {
                                    state = subToken;
                                    continue;
                                }
                                if (subToken.Trim().Length >= 2 && string.IsNullOrEmpty(city) && !string.IsNullOrEmpty(state))
                                {
                                    // FindStateName expands a two-letter state code, so a city
                                    // token that is just a code becomes the full state name; any
                                    // other text passes through unchanged.
                                    city = FindStateName(iToken);
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (string.IsNullOrEmpty(city))
                {
                    // Zip and state are found, so the whole next token is the city.
                    city = FindStateName(iToken);
                }
                else if (string.IsNullOrEmpty(address1) && !string.IsNullOrEmpty(prevToken) && Char.IsDigit(prevToken[0]) && prevToken.Contains(" "))
                {
                    // A token is the second address line only when the token before it looks like
                    // a street line, starting with a digit and containing a space.
                    address1 = iToken;
                }
                else if (string.IsNullOrEmpty(address))
                {
                    address = iToken;
                }
                else if (string.IsNullOrEmpty(locationName))
                {
                    // Any tokens before the location name are ignored.
                    locationName = iToken;
                }
            }

            return !string.IsNullOrEmpty(address) && !string.IsNullOrEmpty(city) && !string.IsNullOrEmpty(state);
        }

        /// <summary>
        /// Replaces, in place, each token that is exactly a full state name (after trimming, in any
        /// case) with its two-letter code, builds the state table on first use, and returns the
        /// same array.
        /// </summary>
        private string[] ParseState(string[] address)
        {
            if (_dictStates == null)
            {
                BuildStatesDictionary();
            }

            for (var i = 0; i < address.Length; i++)
            {
                address[i] = FindStateAbbreviation(address[i]);
            }
            return address;
        }

        /// <summary>
        /// Full state name to code through a linear search of the table; text that is not a listed
        /// name comes back unchanged and untrimmed.
        /// </summary>
        private string FindStateAbbreviation(string stateName)
        {
            return _dictStates.Values.Contains(stateName.ToUpper().Trim()) ? _dictStates.Where(pair => pair.Value.Equals(stateName.ToUpper().Trim())).Select(pair => pair.Key).FirstOrDefault() : stateName;
        }

        /// <summary>
        /// Code to full uppercase name; text that is not a listed code comes back unchanged.
        /// </summary>
        private string FindStateName(string abbreviation)
        {
            return _dictStates.Keys.Contains(abbreviation.ToUpper().Trim()) ? _dictStates.Where(pair => pair.Key.Equals(abbreviation.ToUpper().Trim())).Select(pair => pair.Value).FirstOrDefault() : abbreviation;
        }

        private void ParseAddresses(ref LogisticareImportTrip trip)
        {
            // find delimiter and pre-parse it if it was combined
            char[] split = new char[] { ',', ';' };
            // Counts the parts that matched; with no match the trip is left untouched.
            int count = 0;

            bool pickupAddress1Combined, pickupCityCombined, pickupStateCombined, pickupZipCombined;
            pickupAddress1Combined = pickupCityCombined = pickupStateCombined = pickupZipCombined = false;
            ParseAddressesHelper(trip.PickupAddress, trip.PickupAddress1, ref count, ref pickupAddress1Combined);
            ParseAddressesHelper(trip.PickupAddress, trip.PickupCity, ref count, ref pickupCityCombined);
            ParseAddressesHelper(trip.PickupAddress, trip.PickupState, ref count, ref pickupStateCombined);
            ParseAddressesHelper(trip.PickupAddress, trip.PickupZip, ref count, ref pickupZipCombined);
            if (count != 0)
            {
                string[] pickup = trip.PickupAddress.Split(split);

                // put pickup in order
                trip.PickupAddress = pickup[0];
                int ind = 1;
                if (pickupAddress1Combined)
                {
                    trip.PickupAddress1 = pickup[ind++];
                }
                if (pickupCityCombined)
                {
                    trip.PickupCity = pickup[ind++];
                }
                if (pickupStateCombined)
                {
                    trip.PickupState = pickup[ind++];
                }
                if (pickupZipCombined)
                {
                    trip.PickupZip = pickup[ind++];
                }
            }

            // Reset so the dropoff matches are counted on their own.
            count = 0;
            bool dropoffAddress1Combined, dropoffCityCombined, dropoffStateCombined, dropoffZipCombined;
            dropoffAddress1Combined = dropoffCityCombined = dropoffStateCombined = dropoffZipCombined = false;
            ParseAddressesHelper(trip.DropoffAddress, trip.DropoffAddress1, ref count, ref dropoffAddress1Combined);
            ParseAddressesHelper(trip.DropoffAddress, trip.DropoffCity, ref count, ref dropoffCityCombined);
            ParseAddressesHelper(trip.DropoffAddress, trip.DropoffState, ref count, ref dropoffStateCombined);
            ParseAddressesHelper(trip.DropoffAddress, trip.DropoffZip, ref count, ref dropoffZipCombined);
            if (count != 0)
            {
                string[] dropoff = trip.DropoffAddress.Split(split);

                // put dropoff in order
                trip.DropoffAddress = dropoff[0];
                int ind = 1;
                if (dropoffAddress1Combined)
                {
                    trip.DropoffAddress1 = dropoff[ind++];
                }
                if (dropoffCityCombined)
                {
                    trip.DropoffCity = dropoff[ind++];
                }
                if (dropoffStateCombined)
                {
                    trip.DropoffState = dropoff[ind++];
                }
                if (dropoffZipCombined)
                {
                    trip.DropoffZip = dropoff[ind++];
                }
            }
        }

        /// <summary>
        /// Marks a part as combined and counts it when its text equals the address text exactly,
        /// with case.
        /// </summary>
        private void ParseAddressesHelper(string addr, string other, ref int counter, ref bool ident)
        {
            if (!addr.Equals(other))
            {
                return;
            }
            counter++;
            ident = true;
        }

        /// <summary>
        /// Second stage of LoadFile: normalizes each trip's space type, gender and service date and
        /// fills the base dictionaries of locations by name, addresses by summary key and customers
        /// by client code that CreateTrips reads later. In each dictionary the first trip with a
        /// key wins. Any exception stops the pass and sets ErrorMessage with a row number, and
        /// TheFileLoadComplete is then not called.
        /// </summary>
        private void InitialProcess()
        {
            // Counts trips from 2 upward, the header being 1, so the reported row is the trip's
            // position, which equals its file row when no earlier row was skipped.
            int lineNumber = 1;

            if (_dictStates == null)
            {
                BuildStatesDictionary();
            }

            try
            {
                // Active space types indexed by their code and by each comma-separated description
                // word, uppercased; for a repeated word the first space type wins.
                Dictionary<string, NSpaceType> _dictSpaceType = new Dictionary<string, NSpaceType>();
                Dictionary<string, NSpaceType> _dictSpaceTypeDesc = new Dictionary<string, NSpaceType>();
                foreach (NSpaceType spaceType in ((App)Application.Current).SpaceTypes.Where(x => !x.Inactive).ToList())
                {
                    if (!_dictSpaceType.ContainsKey(spaceType.SpaceType))
                    {
                        _dictSpaceType.Add(spaceType.SpaceType, spaceType);
                    }
                    if (!string.IsNullOrEmpty(spaceType.Description))
                    {
                        foreach (string subStr in spaceType.Description.Split(',').ToList())
                        {
                            if (!string.IsNullOrEmpty(subStr.Trim()) && !_dictSpaceTypeDesc.ContainsKey(subStr.Trim().ToUpper()))
                            {
                                _dictSpaceTypeDesc.Add(subStr.Trim().ToUpper(), spaceType);
                            }
                        }
                    }
                }

                Dictionary<string, string> spaceTypesSeen = new Dictionary<string, string>();
                DateTime unreadDate = new DateTime(1900, 01, 01);
                foreach (LogisticareImportTrip trip in _importTrips)
                {
                    lineNumber++;

                    bool validSpaceType = false;
                    // The code lookup uppercases the trip's value, so only codes stored in
                    // uppercase can match here.
                    if (_dictSpaceType.ContainsKey(trip.SpaceType.ToUpper()))
                    {
                        validSpaceType = true;
                        trip.SpaceType = _dictSpaceType[trip.SpaceType.ToUpper()].SpaceType;
                    }
                    else if (!string.IsNullOrEmpty(trip.SpaceType))
                    {
                        // Next the whole trimmed value is matched against description words, then
                        // each word of the value split on spaces and commas; in that word loop a
                        // later matching word replaces an earlier one. An unmatched or empty value
                        // becomes AMB.
                        if (_dictSpaceTypeDesc.ContainsKey(trip.SpaceType.Trim().ToUpper()))
                        {
                            trip.SpaceType = _dictSpaceTypeDesc[trip.SpaceType.Trim().ToUpper()].SpaceType;
                            validSpaceType = true;
                        }
                        else
                        {
                            foreach (string subStr in trip.SpaceType.Split(' ', ','))
                            {
                                if (_dictSpaceTypeDesc.ContainsKey(subStr.Trim().ToUpper()))
                                {
                                    trip.SpaceType = _dictSpaceTypeDesc[subStr.Trim().ToUpper()].SpaceType;
                                    validSpaceType = true;
                                }
                            }
                        }
                    }

                    if (!validSpaceType)
                    {
                        trip.SpaceType = "AMB";
                    }

                    if (!spaceTypesSeen.ContainsKey(trip.SpaceType))
                    {
                        spaceTypesSeen.Add(trip.SpaceType, trip.SpaceType);
                    }

                    // set default gender to Male if not supplied.
                    trip.Gender = (string.IsNullOrWhiteSpace(trip.Gender)) ? "M" : trip.Gender;
                    // The service date comes from the pickup time's date, which LoadFile set to
                    // the row's service date; rows that never had one keep the year-1900
                    // placeholder and are dated today.
                    trip.ServiceDate = ((trip.PickupReqTime.Date == unreadDate.Date) ? DateTime.Today.Date : trip.PickupReqTime.Date);

                    // The base CreateAddressSummary keys identify each distinct address;
                    // CreateTrips rebuilds the same keys to find these entries, so the address
                    // fields must stay the same between the two calls.
                    string pkTest = CreateAddressSummary(trip.PickupAddress, trip.PickupAddress1, trip.PickupCity, trip.PickupState, trip.PickupZip);
                    string doTest = CreateAddressSummary(trip.DropoffAddress, trip.DropoffAddress1, trip.DropoffCity, trip.DropoffState, trip.DropoffZip);

                    // Potentially create some new locations.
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

                    // create dictionaries.
                    if (!_dictAddress.ContainsKey(pkTest))
                    {
                        _dictAddress.Add(pkTest,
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
                    if (!_dictAddress.ContainsKey(doTest))
                    {
                        _dictAddress.Add(doTest,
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
                    // A customer is created from the first trip with this client code. ParseName
                    // splits the stored 'Last, First Middle' name after double spaces are
                    // collapsed, and gender 'M' or 'MALE' and 'F' or 'FEMALE' set the flags.
                    if (!_dictCustomer.ContainsKey(trip.ClientCode))
                    {
                        ParseName(trip.CustomerName.Replace("  ", " "), out string last, out string first, out string middle);
                        _dictCustomer.Add(trip.ClientCode,
                            new Customer()
                            {
                                Phone = trip.HomePhone,
                                LastName = last,
                                FirstName = first,
                                MiddleName = middle,
                                IsMale = (trip.Gender.Trim().ToUpper().CompareTo("M") == 0 || trip.Gender.Trim().ToUpper().CompareTo("MALE") == 0) ? true : false,
                                IsFemale = (trip.Gender.Trim().ToUpper().CompareTo("F") == 0 || trip.Gender.Trim().ToUpper().CompareTo("FEMALE") == 0) ? true : false,
                                DateOfBirth = trip.DOB,
                                ClientCode = trip.ClientCode,
                                FundingSourceId = GetFundingSourceIdFromTripImport(trip),
                                SpaceType = trip.SpaceType,
                                Address = trip.PickupAddress,
                                Address1 = trip.PickupAddress1,
                                City = trip.PickupCity,
                                State = trip.PickupState,
                                Zip = trip.PickupZip,
                                MobilePhone = trip.MobilePhone,
                                LanguageCode = GetLanguageCodeToImport(trip.Language),
                                Email = trip.Email
                            });
                    }
                    else
                    {
                        // Later trips for the same client only supply a home address when the
                        // first trip had none.
                        if (string.IsNullOrEmpty(_dictCustomer[trip.ClientCode].Address))
                        {
                            _dictCustomer[trip.ClientCode].Address = trip.PickupAddress;
                            _dictCustomer[trip.ClientCode].Address1 = trip.PickupAddress1;
                            _dictCustomer[trip.ClientCode].City = trip.PickupCity;
                            _dictCustomer[trip.ClientCode].State = trip.PickupState;
                            _dictCustomer[trip.ClientCode].Zip = trip.PickupZip;
                        }
                    }
                }

                // ImportComplete
                TheFileLoadComplete();
            }
            catch (Exception ex)
            {
                ErrorMessage = "Row " + lineNumber + " " + ex.Message;
            }
        }

        /// <summary>
        /// Returns a culture code for a language name, ignoring case. Five names match a fixed
        /// table (for example 'Spanish' gives 'es-MX'), and other names are looked up in the
        /// application's language list. Empty or unknown names give an empty string; errors are
        /// shown in a message box and the code found so far is returned.
        /// </summary>
        private string GetLanguageCodeToImport(string language)
        {
            var code = string.Empty;
            var usCodeString = string.Empty;

            var languages = new Dictionary<string, string>();
            try
            {
                languages.Add("en-US", "English");
                languages.Add("es-MX", "Spanish");
                languages.Add("zh-CN", "Chinese");
                languages.Add("pt-BR", "Portuguese");
                languages.Add("fr-FR", "French");
                if (!string.IsNullOrEmpty(language))
                {

                    code = languages.Where(l => l.Value.ToUpper() == language.ToUpper()).Select(c => c.Key).FirstOrDefault();
                    if (string.IsNullOrEmpty(code))
                        code = ((App)Application.Current).DictLanguages.Where(l => l.Value.Language.ToUpper() == language.ToUpper()).Select(c => c.Value.Code).FirstOrDefault() ?? usCodeString;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace);
            }

            return code;
        }

        /// <summary>
        /// Splits 'Last, First Middle'. Exactly one comma is needed, otherwise the whole text
        /// becomes the last name. One given name is the first name, two are first and middle, and
        /// three or more leave the whole untrimmed text after the comma as the first name. Example:
        /// 'Smith Jr, John Paul' gives last 'Smith Jr', first 'John', middle 'Paul'.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;

            string[] parts = customerName.Split(',');
            if (parts.Length == 2)
            {
                last = parts[0].Trim();

                string[] givenNames = parts[1].Trim().Split(' ');
                if (givenNames.Length == 2)
                {
                    first = givenNames[0].Trim();
                    middle = givenNames[1].Trim();
                }
                else if (givenNames.Length == 1)
                {
                    first = givenNames[0].Trim();
                }
                else
                {
                    first = parts[1];
                }
            }
            else
            {
                last = customerName;
            }
        }

        /// <summary>
        /// Splits the import text on the first call and parses the header row, appending the extra
        /// empty entry; an error is shown in a message box and leaves the previous header list in
        /// place.
        /// </summary>
        private void ReadHeaders()
        {
            if (!_linesSplit)
            {
                SplitLines();
            }
            try
            {
                SheetHeadersList = ParseLine(_fileLines[0]);
                SheetHeadersList.Add(string.Empty);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "\n\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Breaks the import text into lines: each CR CR pair is removed, each CR LF becomes a tab,
        /// and the text is split on tabs. A tab inside a row therefore also starts a new line,
        /// while a lone LF stays inside its row.
        /// </summary>
        private void SplitLines()
        {
            var hasBOM = false;
            var txt = _importString.Replace("\r\r", "").Replace("\r\n", "\t");
            _fileLines = txt.Split('\t');

            // All-blank text is rejected with a warning, and _linesSplit stays false.
            if (_fileLines.Count(fl => fl.Length == 0) == _fileLines.Count())
            {
                MessageBox.Show($"Unable to create blank custom imports. Please, check file and try again later.",
                    "Message",
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                return;
            }

            // The first character is compared with the char code of the Unicode byte order mark;
            // only text that starts with it gets the line repair below.
            if (_fileLines[0].Length > 0 && _fileLines[0].ElementAt(0) == 65279)
            {
                hasBOM = true;
            }

            if (hasBOM)
            {
                // Repair for text with a byte order mark: empty lines are dropped, and each line
                // after the first that does not start with a double quote is joined onto the line
                // before it. This relies on every row starting with a quoted cell.
                for (var i = 0; i < _fileLines.Length; i++)
                {
                    if (_fileLines[i].Length == 0)
                    {
                        // remove any blank lines in middle of address data
                        _fileLines = _fileLines.Where(w => w != _fileLines[i]).ToArray();
                        // The filter above removes every empty line at once; stepping i back makes
                        // the loop look at the same index again.
                        i--;
                    }
                    if (i > 0 && _fileLines[i].ElementAt(0) != '"')
                    {
                        //Assume it is an address line broken up by crlf.
                        _fileLines[i - 1] += _fileLines[i];
                        // remove the line just appended to the proceeding line.
                        _fileLines = _fileLines.Where((w, idx) => idx != i).ToArray();
                        i--;
                    }
                }
            }

            _linesSplit = true;
        }

        /// <summary>
        /// Builds a savable definition from the name, the raw header row, the return-trip option,
        /// the row id and the mappings that have both a target and a column. Each kept mapping for
        /// NumPCA, DropoffNoLaterThan, PickupReqTime or SpaceType gets its option shown.
        /// </summary>
        public CustomImportDef GetMapping(string name)
        {
            var item = new CustomImportDef()
            {
                Name = name,
                Header = SheetHeadersString
            };

            item.FieldMapping = new List<CustomImportDefMapping>();

            item.AutomaticallyCreateReturnTrip = this.AutomaticallyCreateReturnTrip;

            foreach (CustomImportDefMapping map in this.TripSheetMapping)
            {
                if (string.IsNullOrEmpty(map.MapTo) || string.IsNullOrEmpty(map.MapFrom))
                {
                    continue;
                }
                item.FieldMapping.Add(map);

                switch (map.MapTo)
                {
                    case "NumPCA":
                        map.ShowIncludeCustomer = true;
                        break;
                    case "DropoffNoLaterThan":
                        map.ShowOneApptPerClient = true;
                        break;
                    case "PickupReqTime":
                        map.ShowDefaultPickupReqTime = true;
                        break;
                    case "SpaceType":
                        map.ShowDefaultSpaceTypeLabel = true;
                        break;
                }
            }

            item.CustomImportRowId = _rowID;

            return item;
        }

        /// <summary>
        /// Recomputes each customer's funding source id from its trips; for a client with several
        /// trips the last trip's funding source wins. Every trip's client code must already be in
        /// the customer dictionary that InitialProcess fills.
        /// </summary>
        public override void UpdateCustomerFundingSourceId()
        {
            foreach (LogisticareImportTrip trip in _importTrips)
            {
                _dictCustomer[trip.ClientCode].FundingSourceId = GetFundingSourceIdFromTripImport(trip);
            }
        }

        /// <summary>
        /// Builds one scheduled trip per import trip, plus a return leg for appointment trips when
        /// that option is on. Each trip is typed as an appointment ('APPT.') or a return, which
        /// decides its event names, appointment window and will-call status. Addresses and
        /// customers come from the dictionaries filled by InitialProcess, so that has to run first.
        /// </summary>
        public override void CreateTrips()
        {
            // Payee charges are computed only when a PayeeFundingSource column is mapped.
            IsPFSMapped = TripSheetMapping.Count(t => t.MapTo.Equals("PayeeFundingSource") && string.IsNullOrEmpty(t.MapFrom) == false) > 0;
            GeometricsBLL ooGe = new GeometricsBLL();
            for (int importCnt = 0; importCnt < ImportTrips.Count; importCnt++)
            {
                LogisticareImportTrip importTrip = ImportTrips[importCnt];
                List<LogisticareImportTrip> impTripList = new List<LogisticareImportTrip>();

                DateTime? apptTime = null;
                DateTime? rtnApptTime = null;
                var tripType = string.Empty;
                // With an appointment time and the one-appointment-per-client option, the client's
                // trips on the same date that have appointment times are grouped, by client code
                // or by name when there is no code; the one with the earliest pickup is the
                // appointment and the rest are returns. Without the option every trip with an
                // appointment time is an appointment.
                if (!importTrip.DropoffNoLaterThan.Equals(DateTime.MinValue))
                {
                    if (TripSheetMapping.Count(s => s.MapTo.Equals("DropoffNoLaterThan") && s.OneApptPerClient == true) > 0)
                    {
                        if (string.IsNullOrEmpty(importTrip.ClientCode))
                        {
                            impTripList = ImportTrips.Where(it => (it.CustomerName.Equals(importTrip.CustomerName)) && (it.ServiceDate.ToShortDateString().Equals(importTrip.ServiceDate.ToShortDateString()) && (!it.DropoffNoLaterThan.Equals(DateTime.MinValue)))).OrderBy(a => a.DropoffNoLaterThan).ToList();
                            tripType = GetTripTypeForTripWithAnApptTime(impTripList, importTrip);
                        }
                        else
                        {
                            impTripList = ImportTrips.Where(it => (it.ClientCode.Equals(importTrip.ClientCode)) && (it.ServiceDate.ToShortDateString().Equals(importTrip.ServiceDate.ToShortDateString()) && (!it.DropoffNoLaterThan.Equals(DateTime.MinValue)))).OrderBy(a => a.DropoffNoLaterThan).ToList();
                            tripType = GetTripTypeForTripWithAnApptTime(impTripList, importTrip);
                        }
                    }
                    else
                    {
                        tripType = "APPT.";
                    }
                }
                else //no appt time, search for return time
                {
                    // In this branch DropoffNoLaterThan is DateTime.MinValue, whose year is 1, so
                    // the trip is a return.
                    tripType = importTrip.DropoffNoLaterThan.Year == 1 ? "Return" : "APPT.";
                }

                // The pickup request time on the service date; for appointment trips
                // GetTripApptPickupTime replaces it further down.
                apptTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.PickupReqTime.Hour, importTrip.PickupReqTime.Minute, importTrip.PickupReqTime.Second);
                // find the appt leg of a return trip so we can calculate no sooner than times.
                if (tripType != "Return")
                {
                    // The appointment becomes the dropoff no-later-than time. If it falls before
                    // the pickup it moves 12 hours, for an hour entered without PM: pickup 9:00
                    // and appointment 1:30 give 13:30. Returns get no no-later-than time.
                    rtnApptTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day, importTrip.DropoffNoLaterThan.Hour, importTrip.DropoffNoLaterThan.Minute, importTrip.DropoffNoLaterThan.Second);
                    if (rtnApptTime < apptTime)
                    {
                        rtnApptTime = rtnApptTime.Value.AddHours(12);
                    }
                }

                ///////////////////////////////////////////////////
                // Build appointment trip.
                // get the addresses from global dictionary
                NAddressLocation pickupLocationCode;
                NAddressLocation dropoffLocationCode;
                string authNoFrmImp;
                // Both lookups need the summary keys InitialProcess added; an address edited since
                // then would not be found.
                pickupLocationCode = _dictAddress[CreateAddressSummary(importTrip.PickupAddress, importTrip.PickupAddress1, importTrip.PickupCity, importTrip.PickupState, importTrip.PickupZip)];
                dropoffLocationCode = _dictAddress[CreateAddressSummary(importTrip.DropoffAddress, importTrip.DropoffAddress1, importTrip.DropoffCity, importTrip.DropoffState, importTrip.DropoffZip)];

                authNoFrmImp = string.Empty;
                // Without an auth number from the file, the number is the customer id, short date
                // and short pickup time joined by '-', replacing the comma-joined one LoadFile
                // built.
                if (!importTrip.OrigAuthNoProvided)
                {
                    authNoFrmImp = _dictCustomer[importTrip.ClientCode].CustomerId + "-" + importTrip.ServiceDate.ToShortDateString() + "-" + importTrip.PickupReqTime.ToShortTimeString();
                }
                else
                {
                    authNoFrmImp = importTrip.AuthNo;
                }

                // Fields come from the import record. ImportDistance rounds miles with
                // Convert.ToInt32, which rounds halves to even (12.5 gives 12, 13.5 gives 14), and
                // IsCanceled parses the 'True' or 'False' text LoadFile stored.
                NSchTrip schTrip = new NSchTrip()
                {
                    AuthNo = authNoFrmImp,
                    Customer = _dictCustomer[importTrip.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = GetFundingSourceIdToImport(importTrip.FundingSource, fSource.FundingSourceId) ?? fSource.FundingSourceId,
                    PayeeFundingSourceId = GetFundingSourceIdToImport(importTrip.PayeeFundingSource, null, isPayeeFundingSource: true),
                    ImportDistance = Convert.ToInt32(importTrip.ImportMiles),
                    ImportDistanceDouble = importTrip.ImportMiles,
                    IsCanceled = bool.Parse(importTrip.Field1),
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = importTrip.ServiceDate,
                    RunName = string.Empty,
                    Other = SetOtherImport(importTrip.Other, 0),
                    Other1 = SetOtherImport(importTrip.Other1, 1),
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>(),
                    TripCharge = Convert.ToDecimal(importTrip.CoPay),
                    TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[importTrip.ClientCode].SpaceType,
                    SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
                        Comment = importTrip.PickupComment + " " + importTrip.PickupComment1 + " " + importTrip.PickupComment2 + " " + importTrip.PickupComment3,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(importTrip.PickupAddress) ? string.Empty : importTrip.PickupAddress,
                            Address1 = string.IsNullOrEmpty(importTrip.PickupAddress1) ? string.Empty : importTrip.PickupAddress1,
                            City = string.IsNullOrEmpty(importTrip.PickupCity) ? string.Empty : importTrip.PickupCity,
                            LocationName = string.IsNullOrEmpty(importTrip.PickupLocationName) ? string.Empty : importTrip.PickupLocationName,
                            State = string.IsNullOrEmpty(importTrip.PickupState) ? string.Empty : importTrip.PickupState,
                            Zip = string.IsNullOrEmpty(importTrip.PickupZip) ? string.Empty : importTrip.PickupZip,
                            Phone = string.IsNullOrEmpty(importTrip.PickupPhone) ? string.Empty : importTrip.PickupPhone,
                            Latitude = pickupLocationCode.Latitude,
                            Longitude = pickupLocationCode.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = importTrip.CustomerName + " Pickup - " + tripType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = apptTime.Value,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.PickupPhone,
                        ReqTime = apptTime.Value,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    DropoffEvent = new NSchEvent()
                    {
                        CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
                        Comment = importTrip.DropoffComment,
                        EventLocation = new NAddressLocation()
                        {
                            Address = string.IsNullOrEmpty(importTrip.DropoffAddress) ? string.Empty : importTrip.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(importTrip.DropoffAddress1) ? string.Empty : importTrip.DropoffAddress1,
                            City = string.IsNullOrEmpty(importTrip.DropoffCity) ? string.Empty : importTrip.DropoffCity,
                            LocationName = string.IsNullOrEmpty(importTrip.DropoffLocationName) ? string.Empty : importTrip.DropoffLocationName,
                            State = string.IsNullOrEmpty(importTrip.DropoffState) ? string.Empty : importTrip.DropoffState,
                            Zip = string.IsNullOrEmpty(importTrip.DropoffZip) ? string.Empty : importTrip.DropoffZip,
                            Phone = string.IsNullOrEmpty(importTrip.DropoffPhone) ? string.Empty : importTrip.DropoffPhone,
                            Latitude = dropoffLocationCode.Latitude,
                            Longitude = dropoffLocationCode.Longitude
                        },
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = importTrip.CustomerName + " Dropoff - " + tripType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = rtnApptTime,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = importTrip.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0.0F,
                    Distance = 0.0F,
                    CreByObject = new CreBy(),
                    Caller = string.IsNullOrEmpty(importTrip.PickupComment3) ? string.Empty : importTrip.PickupComment3,
                    AmountPaid = Convert.ToDecimal(0.00),
                    TripGUID = Guid.Empty
                };

                string defaultValue;
                // Verify if default city for pickup event need to be applied
                bool cityValid, stateValid, zipValid;
                cityValid = stateValid = zipValid = false;
                // An empty pickup city, state or zip is filled from the address dictionary entry;
                // only when all three were filled this way is the street also taken from that
                // entry.
                if (string.IsNullOrEmpty(schTrip.PickupEvent.EventLocation.City))
                {
                    defaultValue = pickupLocationCode.City;
                    if (!string.IsNullOrEmpty(defaultValue))
                    {
                        schTrip.PickupEvent.EventLocation.City = defaultValue;
                        cityValid = true;
                    }
                }
                if (string.IsNullOrEmpty(schTrip.PickupEvent.EventLocation.State))
                {
                    defaultValue = pickupLocationCode.State;
                    if (!string.IsNullOrEmpty(defaultValue))
                    {
                        schTrip.PickupEvent.EventLocation.State = defaultValue;
                        stateValid = true;
                    }
                }
                if (string.IsNullOrEmpty(schTrip.PickupEvent.EventLocation.Zip))
                {
                    defaultValue = pickupLocationCode.Zip;
                    if (!string.IsNullOrEmpty(defaultValue))
                    {
                        schTrip.PickupEvent.EventLocation.Zip = defaultValue;
                        zipValid = true;
                    }
                }
                if (cityValid && zipValid && stateValid)
                {
                    schTrip.PickupEvent.EventLocation.Address = pickupLocationCode.Address;
                }

                // Same fill for the dropoff location.
                cityValid = stateValid = zipValid = false;
                if (string.IsNullOrEmpty(schTrip.DropoffEvent.EventLocation.City))
                {
                    defaultValue = dropoffLocationCode.City;
                    if (!string.IsNullOrEmpty(defaultValue))
                    {
                        schTrip.DropoffEvent.EventLocation.City = defaultValue;
                        cityValid = true;
                    }
                }
                if (string.IsNullOrEmpty(schTrip.DropoffEvent.EventLocation.State))
                {
                    defaultValue = dropoffLocationCode.State;
                    if (!string.IsNullOrEmpty(defaultValue))
                    {
                        schTrip.DropoffEvent.EventLocation.State = defaultValue;
                        stateValid = true;
                    }
                }
                if (string.IsNullOrEmpty(schTrip.DropoffEvent.EventLocation.Zip))
                {
                    defaultValue = dropoffLocationCode.Zip;
                    if (!string.IsNullOrEmpty(defaultValue))
                    {
                        schTrip.DropoffEvent.EventLocation.Zip = defaultValue;
                        zipValid = true;
                    }
                }
                if (cityValid && zipValid && stateValid)
                {
                    schTrip.DropoffEvent.EventLocation.Address = dropoffLocationCode.Address;
                }
                // Appointment trips get a pickup time from the base GetTripApptPickupTime; other
                // trips with a pickup at 23:59 are flagged as will calls.
                if (tripType.ToUpper().CompareTo("APPT.") == 0)
                {
                    schTrip.PickupEvent.ReqTime = schTrip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(schTrip);
                }
                else if (schTrip.PickupEvent.ReqTime.HasValue && schTrip.PickupEvent.ReqTime.Value.Hour == 23 && schTrip.PickupEvent.ReqTime.Value.Minute == 59)
                {
                    schTrip.WillCallStatus = 1;
                }

                // Copay
                schTrip.TripCharge = importTrip.TripCost;
                // Charges are computed after TripCost from the file replaced the copay value set
                // in the initializer.
                schTrip.TripCharges = GetTripCharges1(schTrip, string.Empty);
                if (IsPFSMapped && ValidFundingSource(importTrip.PayeeFundingSource, isPayeeFundingSource: true))
                {
                    schTrip.PayeeTripCharges = GetTripCharges1(schTrip, string.Empty, isPayeeFundingSource: true);
                }
                int numPCA;
                // With the include-customer option on the NumPCA mapping the count includes the
                // client, so one is subtracted: a count of 2 gives 1 attendant seat.
                numPCA = TripSheetMapping.Where(ic => ic.IncludeCustomer == true && ic.MapTo == "NumPCA")
                    .Select(ap => ap.IncludeCustomer).FirstOrDefault() == true
                    ? importTrip.NumPCA - 1
                    : importTrip.NumPCA;

                if (numPCA > 0)
                {
                    //Add all the attendents into this trip, so we don't need to reserve more seats for attendents.
                    schTrip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<NSpaceTypeCount>();
                    string spaceType = string.Empty;

                    // Attendants ride in the AMB space type when the application has it, otherwise
                    // in the first space type whose description contains 'AMBULATORY'.
                    if (((App)Application.Current).SpaceTypeDictionary.ContainsKey("AMB"))
                    {
                        spaceType = "AMB";
                    }
                    else
                    {
                        var defaultMatchingSpaceType = ((App)Application.Current).SpaceTypes.Where(x => x.Description.ToUpper().Contains("AMBULATORY")).FirstOrDefault();
                        if (defaultMatchingSpaceType != null)
                            spaceType = defaultMatchingSpaceType.SpaceType;
                    }
                    if (string.IsNullOrEmpty(spaceType))
                    {
                        //If no Ambulatory space type is found, the space type of the trip is to be used.
                        spaceType = schTrip.SpaceType;
                    }
                    schTrip.SpaceCountList.Add(
                        new NSpaceTypeCount()
                        {
                            Count = numPCA,
                            SpaceType = new NSpaceType() { SpaceType = spaceType }
                        }
                    );
                }

                _tripList.Add(schTrip);
                ///////////////////////////////////////////////////
                // Create a return trip ?
                if (this.AutomaticallyCreateReturnTrip && tripType.ToUpper().Equals("APPT."))
                {
                    // The return leg copies the trip, swaps its pickup and dropoff locations and
                    // phones, appends '-B' to the auth number, and becomes a will call at 23:59 on
                    // the service date with no appointment time.
                    NSchTrip returnSchTrip = new NSchTrip(schTrip);
                    if (returnSchTrip != null)
                    {
                        NAddressLocation addressTemp = returnSchTrip.PickupEvent.EventLocation;
                        returnSchTrip.PickupEvent.EventLocation = returnSchTrip.DropoffEvent.EventLocation;
                        returnSchTrip.DropoffEvent.EventLocation = addressTemp;
                        // The return leg's customer is looked up by id in the base CustomerList;
                        // with no match it is null.
                        returnSchTrip.Customer = CustomerList.Where(x => x.CustomerId == schTrip.PickupEvent.CustomerId).FirstOrDefault();
                        schTrip.Customer = schTrip.Customer;
                        returnSchTrip.AuthNo = schTrip.AuthNo + "-B";
                        returnSchTrip.PickupEvent.EventName = importTrip.CustomerName + " Pickup - Return";
                        returnSchTrip.PickupEvent.NoSoonerThan = SetWillCall(returnSchTrip.ServiceDate);
                        returnSchTrip.PickupEvent.ReqTime = SetWillCall(returnSchTrip.ServiceDate);
                        returnSchTrip.PickupEvent.Phone = schTrip.DropoffEvent.Phone;
                        returnSchTrip.WillCallStatus = 1;
                        returnSchTrip.DropoffEvent.EventName = importTrip.CustomerName + " Dropoff - Return";
                        returnSchTrip.DropoffEvent.NoLaterThan = null;
                        returnSchTrip.DropoffEvent.Phone = schTrip.PickupEvent.Phone;
                        _tripList.Add(returnSchTrip);
                    }
                }
            } // end of loop through spreadsheet
        }

        /// <summary>
        /// Returns 'Return' when this trip's pickup time differs from the earliest pickup in the
        /// list, and 'APPT.' otherwise; an empty list, or a tie with the earliest time, gives
        /// 'APPT.'.
        /// </summary>
        private string GetTripTypeForTripWithAnApptTime(List<LogisticareImportTrip> impTripList, LogisticareImportTrip importTrip)
        {
            var tripType = "APPT.";
            if (impTripList.Count() > 0)
            {
                if (impTripList.OrderBy(x => x.PickupReqTime).FirstOrDefault().PickupReqTime != importTrip.PickupReqTime)
                    tripType = "Return";
            }
            return tripType;
        }

        /// <summary>
        /// Keeps an Other value only when the application lists that exact value for the category
        /// (0 for Other, 1 for Other1); anything else becomes empty. Errors are shown in a message
        /// box.
        /// </summary>
        private string SetOtherImport(string other, int category)
        {
            string importedOther = string.Empty;
            try
            {
                if (((App)Application.Current).TripOtherList.Where(o => o.Category == category && o.Value == other).Count() > 0)
                {
                    importedOther = other;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace);
            }

            return importedOther;
        }

        /// <summary>
        /// Funding source id for a trip: the id of the active source whose name matches, ignoring
        /// case and outer spaces, otherwise the base lookup with fSource's id as fallback. First
        /// throws when no name matches, and the catch then takes the fallback path.
        /// </summary>
        private int? GetFundingSourceIdFromTripImport(LogisticareImportTrip importTrip)
        {
            int? fundingSourceIdTemp = GetFundingSourceIdToImport(importTrip.FundingSource, fSource.FundingSourceId);
            try
            {
                if (!string.IsNullOrWhiteSpace(importTrip.FundingSource))
                {
                    fundingSourceIdTemp = fundingSources.Where(fs => importTrip.FundingSource.ToUpper().Trim() == fs.Name.ToUpper().Trim()).Select(fs => fs.FundingSourceId).First();
                }
            }
            catch
            {
                fundingSourceIdTemp = GetFundingSourceIdToImport(importTrip.FundingSource, fSource.FundingSourceId);
            }
            return fundingSourceIdTemp;
        }

        /// <summary>
        /// Removes leading '1's and every non-digit, then cuts to ten digits. Example: '1 (555)
        /// 010-0199' gives '5550100199'; '+1 555 010 0199' keeps its '1' because the '^' anchor
        /// only matches at the very start, giving '1555010019'.
        /// </summary>
        private string FormatPhoneNumber(string phoneNumber)
        {
            phoneNumber = Regex.Replace(phoneNumber, @"^[1]+|[^0-9]+", "");
            if (phoneNumber.Length > 10)
                phoneNumber = phoneNumber.Substring(0, 10);

            return phoneNumber;
        }

        /// <summary>
        /// Removes every occurrence of the zip text from the address and trims; a missing zip or
        /// address returns the address as given. Example: '100 Oak St 12345' with zip '12345' gives
        /// '100 Oak St'.
        /// </summary>
        private string RemoveZipFromAddressField(string Address, string Zip)
        {
            if (string.IsNullOrEmpty(Zip))
            {
                return Address;
            }

            if (!string.IsNullOrEmpty(Address) && Address.Contains(Zip))
                Address = Address.Replace(Zip, string.Empty).Trim();

            return Address;
        }

        /// <summary>
        /// Fills the code-to-name table with the 50 states, DC and eight territories, with full
        /// names in uppercase so lookups can compare uppercased text. Calling it again replaces the
        /// table.
        /// </summary>
        public void BuildStatesDictionary()
        {
            _dictStates = new Dictionary<string, string>();

            _dictStates.Add("AL", "ALABAMA");
            _dictStates.Add("AK", "ALASKA");
            _dictStates.Add("AZ", "ARIZONA");
            _dictStates.Add("AR", "ARKANSAS");
            _dictStates.Add("CA", "CALIFORNIA");
            _dictStates.Add("CO", "COLORADO");
            _dictStates.Add("CT", "CONNECTICUT");
            _dictStates.Add("DE", "DELAWARE");
            _dictStates.Add("DC", "DISTRICT OF COLUMBIA");
            _dictStates.Add("FL", "FLORIDA");
            _dictStates.Add("GA", "GEORGIA");
            _dictStates.Add("HI", "HAWAII");
            _dictStates.Add("ID", "IDAHO");
            _dictStates.Add("IL", "ILLINOIS");
            _dictStates.Add("IN", "INDIANA");
            _dictStates.Add("IA", "IOWA");
            _dictStates.Add("KS", "KANSAS");
            _dictStates.Add("KY", "KENTUCKY");
            _dictStates.Add("LA", "LOUISIANA");
            _dictStates.Add("ME", "MAINE");
            _dictStates.Add("MD", "MARYLAND");
            _dictStates.Add("MA", "MASSACHUSETTS");
            _dictStates.Add("MI", "MICHIGAN");
            _dictStates.Add("MN", "MINNESOTA");
            _dictStates.Add("MS", "MISSISSIPPI");
            _dictStates.Add("MO", "MISSOURI");
            _dictStates.Add("MT", "MONTANA");
            _dictStates.Add("NE", "NEBRASKA");
            _dictStates.Add("NV", "NEVADA");
            _dictStates.Add("NH", "NEW HAMPSHIRE");
            _dictStates.Add("NJ", "NEW JERSEY");
            _dictStates.Add("NM", "NEW MEXICO");
            _dictStates.Add("NY", "NEW YORK");
            _dictStates.Add("NC", "NORTH CAROLINA");
            _dictStates.Add("ND", "NORTH DAKOTA");
            _dictStates.Add("OH", "OHIO");
            _dictStates.Add("OK", "OKLAHOMA");
            _dictStates.Add("OR", "OREGON");
            _dictStates.Add("PA", "PENNSYLVANIA");
            _dictStates.Add("RI", "RHODE ISLAND");
            _dictStates.Add("SC", "SOUTH CAROLINA");
            _dictStates.Add("SD", "SOUTH DAKOTA");
            _dictStates.Add("TN", "TENNESSEE");
            _dictStates.Add("TX", "TEXAS");
            _dictStates.Add("UT", "UTAH");
            _dictStates.Add("VT", "VERMONT");
            _dictStates.Add("VA", "VIRGINIA");
            _dictStates.Add("WA", "WASHINGTON");
            _dictStates.Add("WV", "WEST VIRGINIA");
            _dictStates.Add("WI", "WISCONSIN");
            _dictStates.Add("WY", "WYOMING");
            _dictStates.Add("AS", "AMERICAN SAMOA");
            _dictStates.Add("FM", "FEDERATED STATES OF MICRONESIA");
            _dictStates.Add("GU", "GUAM");
            _dictStates.Add("MH", "MARSHALL ISLANDS");
            _dictStates.Add("MP", "NORTHERN MARIANA ISLANDS");
            _dictStates.Add("PR", "PUERTO RICO");
            _dictStates.Add("PW", "PALAU");
            _dictStates.Add("VI", "U.S. VIRGIN ISLANDS");
        }

    }
}
