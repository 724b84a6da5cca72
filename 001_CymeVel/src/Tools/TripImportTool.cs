/*
 * Turns a raw import string of trip records into customers, addresses, trips and trip charges for
 * one selected funding source. The constructor only stores the text. The load, trip-building and
 * naming steps are empty virtual hooks here, and the protected helpers and collections are
 * available to code that overrides them. After loading, TheFileLoadComplete reports rejected rows
 * and raises OnFileLoadComplete. InitalizeFundingSource sets the selected funding source, the
 * pickup offsets and the calc flag, so it must run before GetTripApptPickupTime and
 * UpdateReturnTimes, which read those values. Funding source lists, settings and mileage precision
 * are all read from the running App, so Application.Current must be that App.
 */
using SchAlgoLib.Model;
using SVModel;
using SVManager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using static SVModel.FundingSource;

namespace CymeVel.Tools
{
    public class TripImportTool
    {
        #region Properties & Variables

        /// <summary>
        /// Billing items per funding source id, passed to ChargeTool.GetTripCharges1 by
        /// GetTripCharges1. Nothing in this class adds entries, so it must be filled before charges
        /// are requested through that path.
        /// </summary>
        public Dictionary<int, ObservableCollection<FundingSourceBillingItem>> BillingItemsByFundingSource => _billingItemsByFundingSource;
        private Dictionary<int, ObservableCollection<FundingSourceBillingItem>> _billingItemsByFundingSource = new Dictionary<int, ObservableCollection<FundingSourceBillingItem>>();
        /// <summary>
        /// Customers keyed by client code. ReplaceClientCode adds a second key for the same
        /// Customer object, so CustomerList can contain that object twice.
        /// </summary>
        protected Dictionary<string, Customer> _dictCustomer = new Dictionary<string, Customer>();
        protected Dictionary<string, NAddressLocation> _dictAddress = new Dictionary<string, NAddressLocation>();
        public Dictionary<string, NAddressLocation> _dictLocationNames = new Dictionary<string, NAddressLocation>();
        /// <summary>
        /// Trips that UpdateTripCharges and UpdateReturnTimes rewrite in place and that TripList
        /// exposes.
        /// </summary>
        protected List<NSchTrip> _tripList = new List<NSchTrip>();
        protected Dictionary<string, int> _dictFundingSource = new Dictionary<string, int>();
        /// <summary>
        /// Cache used by CreateClientCode for rows without a birth date. It maps "NAME - ADDRESS"
        /// to a generated code, so later rows for the same person at the same pickup or dropoff
        /// reuse that code. It lives as long as this tool.
        /// </summary>
        private Dictionary<string, string> ClientCodes = new Dictionary<string, string>();
        /// <summary>
        /// Set only by InitalizeFundingSource when FundingSourceId is 0. It stays empty for Trapeze
        /// and Unknown because the switch has no name for them.
        /// </summary>
        private string _fundingSourceName = string.Empty;
        public delegate void FileLoadComplete(object sender);
        public event FileLoadComplete OnFileLoadComplete;
        protected List<Model.SchTrip> _schTrips = new List<Model.SchTrip>();
        protected List<LogisticareImportTrip> _importTrips = new List<LogisticareImportTrip>();
        /// <summary>
        /// Raw rows that could not be imported. TheFileLoadComplete lists them to the user.
        /// </summary>
        protected List<string> badRecords = new List<string>();
        protected string _importString;
        public List<string> BadRecords => badRecords;
        /// <summary>
        /// InitalizeFundingSource maps each value to a funding source name. Trapeze and Unknown
        /// fall through to default, so the lookup then uses the current name, which starts empty.
        /// </summary>
        public enum SupportedFundingSource
        {
            Access2Care = 0,
            Access2CareNew,
            Logisticare,
            SoutheastTrans,
            TotalTransit,
            TMS,
            CARTS,
            ZalvoLia,
            MTM,
            PelvoVo,
            TriMet,
            MAS,
            Trapeze,
            Unknown
        };

        public SupportedFundingSource SelFundingSource { get; set; }

        #endregion

        #region class Constructors, Destructors, and Disposers

        /// <summary>
        /// Nothing is parsed here. The text stays in _importString until LoadFile runs.
        /// </summary>
        public TripImportTool(string importString)
        {
            _importString = importString;
        }

        #endregion class Constructors, Destructors, and Disposers

        #region public methods

        /// <summary>
        /// Does nothing in this class. An override does the actual parsing.
        /// </summary>
        public virtual void LoadFile()
        {
           
        }

        /// <summary>
        /// Billing items used by both GetTripCharges overloads and by UpdateTripCharges. When this
        /// is null, UpdateTripCharges leaves every trip unchanged.
        /// </summary>
        public ObservableCollection<FundingSourceBillingItem> BillingItems { get; set; }
        /// <summary>
        /// Makes newClientCode an alias of the customer stored under oldClientCode, without
        /// overwriting an existing newClientCode entry, and repoints every import trip that uses
        /// the old code. The old key stays in _dictCustomer. An unknown oldClientCode changes
        /// nothing.
        /// </summary>
        public void ReplaceClientCode(string oldClientCode, string newClientCode)
        {
            if (_dictCustomer.ContainsKey(oldClientCode))
            {
                var newCustomer = _dictCustomer[oldClientCode];
                if (!_dictCustomer.ContainsKey(newClientCode))
                {
                    _dictCustomer.Add(newClientCode, newCustomer);
                }

                var trips =
       from td in _importTrips.Where(x => x.ClientCode.Equals(oldClientCode))
       select td;
       // The matches are copied into a list before any ClientCode is changed, so the rewrite loop
       // does not run over the lazy Where filter that tests ClientCode.
       List<LogisticareImportTrip> toConvert = new List<LogisticareImportTrip>();
                foreach (var matchingTrip in trips)
                {
                    toConvert.Add(matchingTrip);

                }

                foreach (var trip in toConvert)
                {
                    trip.ClientCode = newClientCode;
                }
            }
        }
        /// <summary>
        /// Does nothing in this class. An override builds the trips.
        /// </summary>
        public virtual void CreateTrips()
        {

        }

        /// <summary>
        /// Does nothing in this class.
        /// </summary>
        public virtual void UpdateCustomerFundingSourceId()
        {
        }

        /// <summary>
        /// Returns an empty name unless an override supplies one.
        /// </summary>
        public virtual string GetName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Splits a leading suite designator off a street line. Example: "STE 12 OAK AVE" gives
        /// address1 "STE 12" and returns "OAK AVE". If the second token is not an integer, the
        /// input comes back trimmed and address1 stays empty.
        /// </summary>
        protected string ParseAddress(string address, out string address1)
        {
            string result = address;
            address1 = string.Empty;
            if (address.StartsWith("STE "))
            {
                string[] parts = address.Split(' ');
                int? suiteNumber = null;
                try
                {
                    // Conversion failures, including an empty token from "STE " followed by more
                    // spaces, are swallowed. suiteNumber then stays null and the address is left
                    // whole.
                    suiteNumber = Convert.ToInt32(parts[1]);
                }
                catch
                {
                }
                if (suiteNumber.HasValue)
                {
                    result = string.Empty;
                    address1 = parts[0] + " " + parts[1];
                    // Rebuilds the remainder from the tokens after the suite. Each token gets a
                    // leading space, and the final Trim removes the first one.
                    for (int i = 2; i < parts.Length; i++)
                    {
                        result += !string.IsNullOrEmpty(address) ? " " : string.Empty;
                        result += parts[i];
                    }
                }
            }

            return result.Trim();
        }

        /// <summary>
        /// Splits one CSV line into fields. A quoted field keeps its inner commas; an unquoted
        /// field ends at the next comma. Example: a,"b,c",d gives a, b,c and d.
        /// </summary>
        protected List<string> ParseLine(string sLine)
        {
            MatchCollection sMatch = (new Regex("((?<=\")[^\"]*(?=\"(,|$)+)|(?<=,|^)[^,\"]*(?=,|$))")).Matches(sLine);

            List<string> parts = new List<string>();
            foreach (var m in sMatch)
            {
                parts.Add(m.ToString());
            }
            // Any match that is a single comma is dropped. The index steps back after each removal
            // so the next element is not skipped.
            if (parts.Where(x => x == ",").Count() > 0)
            {
                for (int i = 0; i < parts.Count; i++)
                {
                    if (parts[i] == ",")
                    {
                        parts.RemoveAt(i);
                        i--;
                    }
                }
            }
            return parts;
        }

        /// <summary>
        /// Builds the customer key for an import row. The default is "name,phone", which is
        /// returned whenever a later step throws, because the empty catch leaves result as it was.
        /// </summary>
        protected string CreateClientCode(LogisticareImportTrip importTrip, string last1, string first1)
        {
            string result = importTrip.CustomerName + "," + importTrip.HomePhone;
            try
            {
                //client code should be LLLFFFYYYYMMDD - based on total transit requirements.
                if (importTrip.DOB.Date != new DateTime(1900, 1, 1).Date)
                {
                    // Example: last1 " smi", first1 "joh" and DOB 1980-03-05 give
                    // "SMIJOH19800305".
                    result = string.Format("{0}{1}{2}", last1.ToUpper().Trim(),
                   first1.ToUpper().Trim(), importTrip.DOB.ToString("yyyyMMdd"));
                }
                else
                {
                    // With no usable birth date, the person is identified by name plus the pickup
                    // or dropoff address with spaces removed. A return leg whose dropoff is an
                    // earlier pickup therefore gets the same code.
                    string name = importTrip.CustomerName.ToUpper().Trim();
                    string pickupAddress = importTrip.PickupAddress.Replace(" ", string.Empty).ToUpper().Trim();
                    string dropoffAddress = importTrip.DropoffAddress.Replace(" ", string.Empty).ToUpper().Trim();

                    string key = string.Format("{0} - {1}", name, pickupAddress);
                    string key2 = string.Format("{0} - {1}", name, dropoffAddress);

                    if (ClientCodes.ContainsKey(key))
                    {
                        result = ClientCodes[key];
                    }
                    else if (ClientCodes.ContainsKey(key2))
                    {
                        result = ClientCodes[key2];
                    }
                    else
                    {
                        // New code: first three characters of last1 and of first1 as given,
                        // followed by the uppercased, space-free pickup address. If either name is
                        // shorter than three characters, Substring throws and the "name,phone"
                        // default is returned without caching.
                        result = string.Format("{0}{1}{2}", last1.Substring(0, 3),
                            first1.Substring(0, 3), pickupAddress);

                        // Only the pickup key is cached. The dropoff key is checked above but
                        // never stored.
                        ClientCodes.Add(key, result);
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Charges come from ChargeTool using the general BillingItems and the app's mileage
        /// precision. nonDefaultMatch is passed straight through.
        /// </summary>
        protected ObservableCollection<TripCharge> GetTripCharges(NSchTrip schTrip, string nonDefaultMatch)
        {
            var chargeTool = new ChargeTool(BillingItems, ((App)Application.Current).MileagePrecision);
            var tripCharges = chargeTool.GetTripCharges(schTrip, nonDefaultMatch);

            return tripCharges;
        }

        /// <summary>
        /// Charges calculated from the per-funding-source billing items. If the chosen funding
        /// source id fails ValidFundingSource, an empty collection is returned.
        /// </summary>
        public ObservableCollection<TripCharge> GetTripCharges1(NSchTrip schTrip, string nonDefaultMatch, bool isPayeeFundingSource = false)
        {
            //make sure the billing item are set AND the fundingsourceid is valid
            //** changed this to use the payeefundingsourceid if appropriate
            int fundingSourceId = -1;
            if (isPayeeFundingSource)
            {
                // For payee charges a missing PayeeFundingSourceId becomes 0. That id normally
                // fails validation, so it yields no charges unless the app has a funding source
                // with id 0.
                fundingSourceId = schTrip.PayeeFundingSourceId.GetValueOrDefault(0);
            }
            else
            {
                fundingSourceId = schTrip.FundingSourceId;
            }
            var validFS = ValidFundingSource(fundingSourceId, isPayeeFundingSource);

            var chargeTool = new ChargeTool(BillingItems,
                ((App)Application.Current).MileagePrecision);
            var tripCharges = new ObservableCollection<TripCharge>();
            if (validFS)
            {
                var tcharges = chargeTool.GetTripCharges1(schTrip, nonDefaultMatch, 
                    fundingSourceId, BillingItemsByFundingSource, isPayeeFundingSource);
                return tcharges;
            }
            return tripCharges;
        }

        /// <summary>
        /// Maps an incoming funding source id to the id used for import. A known id (and, for
        /// payee, one flagged IsPayee) returns the app's id. An unknown non-payee id falls back to
        /// defaultFundingSourceId. An unknown payee id returns null.
        /// </summary>
        public int? GetFundingSourceIdToImport(int fundingSource, int? defaultFundingSourceId,
            bool isPayeeFundingSource = false)
        {
            int? fromFS = null;
            try
            {
                bool isValidFundingSource = ValidFundingSource(fundingSource, isPayeeFundingSource);

                if (isValidFundingSource)
                {
                    fromFS = ((App)Application.Current).FundingSourceDict[fundingSource].FundingSourceId;
                }
                else if (!isPayeeFundingSource && !isValidFundingSource)
                {
                    fromFS = defaultFundingSourceId;
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user, and null is returned.
                MessageBox.Show($"{ex.Message}\n\n{ex.StackTrace}");
            }

            return fromFS;
        }

        /// <summary>
        /// Same mapping as the id overload, but matches by exact name. A null name is treated as
        /// empty, which is never valid.
        /// </summary>
        public int? GetFundingSourceIdToImport(string fundingSource, int? defaultFundingSourceId,
            bool isPayeeFundingSource = false)
        {
            int? fromFS = null;
            try
            {
                bool isValidFundingSource = ValidFundingSource(fundingSource ?? string.Empty, isPayeeFundingSource);

                if (isValidFundingSource)
                {
                    // The id comes from the first exact name match in the app's funding source
                    // list.
                    fromFS = ((App)Application.Current).FundingSourceList.FirstOrDefault(
                        fs => fs.Name.Equals(fundingSource)).FundingSourceId;
                }
                else if (!isPayeeFundingSource && !isValidFundingSource)
                {
                    fromFS = defaultFundingSourceId;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{ex.Message}\n\n{ex.StackTrace}");
            }

            return fromFS;
        }

        /// <summary>
        /// Accepts an id or a name. An id is valid when the app's dictionary has it. A name is
        /// valid when some entry's Name matches it exactly. With isPayeeFundingSource, the entry
        /// must also be flagged IsPayee. Any other type code returns false.
        /// </summary>
        public bool ValidFundingSource<T>(T fundingSourceData, bool isPayeeFundingSource = false) where T : IConvertible
        {
            bool isValid = false;

            var tc = Type.GetTypeCode(fundingSourceData.GetType());
            var isIntData = tc.Equals(TypeCode.Int16) || tc.Equals(TypeCode.Int32) ||
                            tc.Equals(TypeCode.Int64);
            var isStringData = tc.Equals(TypeCode.String);

            if (isIntData)
            {
                // The value is unboxed as int.
                int fsData = (int)(object)fundingSourceData;
                isValid = ((App)Application.Current).FundingSourceDict.ContainsKey(fsData);
                if (isValid & isPayeeFundingSource)
                {
                    isValid = ((App)Application.Current).FundingSourceDict[fsData].IsPayee;
                }
            }
            else if (isStringData)
            {
                string fsName = (string)(object)fundingSourceData;
                if (string.IsNullOrEmpty(fsName))
                {
                    // Empty or null names are rejected before any lookup.
                    return false;
                }

                isValid = ((App)Application.Current).FundingSourceList.Count(
                    fs => fs.Name.Equals(fsName)) > 0;

                if (isValid & isPayeeFundingSource)
                {
                    // The payee flag is read from the first case-insensitive name match. The
                    // existence check above used an exact, case-sensitive match.
                    isValid = ((App)Application.Current).FundingSourceList.FirstOrDefault(
                        fs => string.Equals(fs.Name, fsName, StringComparison.CurrentCultureIgnoreCase)).IsPayee;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Names known to the import, taken from the keys of _dictFundingSource.
        /// </summary>
        public List<string> FundingSourceList => _dictFundingSource.Keys.ToList();

        /// <summary>
        /// Same as the other overload, except ChargeTool prices against useBillingItems instead of
        /// relying only on BillingItems.
        /// </summary>
        protected ObservableCollection<TripCharge> GetTripCharges(NSchTrip schTrip,
            ObservableCollection<FundingSourceBillingItem> useBillingItems, string nonDefaultMatch)
        {
            var chargeTool = new ChargeTool(BillingItems, ((App)Application.Current).MileagePrecision);
            var tripCharges = chargeTool.GetTripCharges(schTrip, useBillingItems, nonDefaultMatch);


            return tripCharges;
        }


        /// <summary>
        /// When 0, InitalizeFundingSource picks the funding source by enum name. Any other value is
        /// looked up by id.
        /// </summary>
        public int FundingSourceId { get; set; }
        /// <summary>
        /// Copied from the funding source's ImportCalcPickupTime. When true, GetTripApptPickupTime
        /// estimates the pickup from travel time.
        /// </summary>
        private bool CalcPickupTime { get; set; }
        public bool IsPFSMapped { get; set; }
        /// <summary>
        /// Funding source ImportPickupTimeOffset in minutes. Example: 60 means an appointment at
        /// 14:00 becomes a 13:00 pickup.
        /// </summary>
        private TimeSpan ApptTripPickupTotalOffset { get; set; }
        /// <summary>
        /// The "ReqPickupTimeOffsetMinutes" setting in minutes. The value "N/A" becomes 15. It is
        /// added to travel time when pickups are calculated.
        /// </summary>
        private TimeSpan ApptTripPickupCalcOffset { get; set; }
        public string ErrorMessage { get; set; }
        private FundingSource SelectedFundingSource { get; set; }

        /// <summary>
        /// Does nothing at all, not even showing bad rows, when no handler is attached. Otherwise
        /// all bad rows are shown in one warning box before the event fires.
        /// </summary>
        protected void TheFileLoadComplete()
        {
            if (OnFileLoadComplete != null)
            {
                if (badRecords.Count > 0)
                {
                    string errorMessage = "The following rows in the file had errors and could not be imported: \r\n\r\n";
                    foreach (var row in badRecords)
                    {
                        errorMessage += string.Format("{0}\r\n", row);
                    }
                    errorMessage += "\r\nPlease make corrections to these rows and try re-importing the file.";
                    MessageBox.Show(errorMessage, "Import Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                OnFileLoadComplete(this);
            }
        }

        public string FundingSourceName => _fundingSourceName;

        /// <summary>
        /// Selects the funding source, loads its pickup offsets, and checks that its distance mode
        /// agrees with whether the file carries distances. It returns false and sets ErrorMessage
        /// on any failure or cancel.
        /// </summary>
        protected bool InitalizeFundingSource(SupportedFundingSource selectedFundingSource, bool fileIncludesDistance)
        {
            if (FundingSourceId == 0)
            {
                switch (selectedFundingSource)
                {
                    case SupportedFundingSource.Access2Care:
                    case SupportedFundingSource.Access2CareNew:
                        _fundingSourceName = "ACCESS2CARE";
                        break;
                    case SupportedFundingSource.Logisticare:
                        _fundingSourceName = "LOGISTICARE";
                        break;
                    case SupportedFundingSource.SoutheastTrans:
                        _fundingSourceName = "SOUTHEASTRANS";
                        break;
                    case SupportedFundingSource.TMS:
                        _fundingSourceName = "TMS";
                        break;
                    case SupportedFundingSource.TotalTransit:
                        _fundingSourceName = "TOTALTRANSIT";
                        break;
                    case SupportedFundingSource.CARTS:
                        _fundingSourceName = "CARTS";
                        break;
                    case SupportedFundingSource.ZalvoLia:
                        _fundingSourceName = "ZALVOLIA";
                        break;
                    case SupportedFundingSource.MTM:
                        _fundingSourceName = "MTM";
                        break;
                    case SupportedFundingSource.PelvoVo:
                        _fundingSourceName = "PELVOVO";
                        break;
                    case SupportedFundingSource.TriMet:
                        _fundingSourceName = "TRI-MET";
                        break;
                    case SupportedFundingSource.MAS:
                        _fundingSourceName = "MAS";
                        break;
                    default:
                        break;
                }
                try
                {
                    // Single throws when zero or several funding sources have this name or
                    // brokerage, case-insensitively. A missing or duplicated
                    // ReqPickupTimeOffsetMinutes setting also throws. The catch handles all of
                    // these cases.
                    SelectedFundingSource = ((App)Application.Current).FundingSourceList.Where(x => x.Name.ToUpper().Equals(_fundingSourceName) || x.Brokerage.ToUpper().Equals(_fundingSourceName)).Single();
                    FundingSourceId = SelectedFundingSource.FundingSourceId;
                    ApptTripPickupTotalOffset = TimeSpan.FromMinutes(SelectedFundingSource.ImportPickupTimeOffset);
                    CalcPickupTime = SelectedFundingSource.ImportCalcPickupTime;

                    var reqTimeOffset = ((App)Application.Current)
                        .Settings
                        .Where(x => x.Type == "ReqPickupTimeOffsetMinutes")
                        .Single();
                    var rto = reqTimeOffset.Value == "N/A" ? 15 : Convert.ToDouble(reqTimeOffset.Value);
                    ApptTripPickupCalcOffset = TimeSpan.FromMinutes(rto);
                }
                catch
                {
                    // Recounts the matches so the message can tell duplicates apart from "not
                    // found". A failure caused by the settings lookup still gets one of these two
                    // messages.
                    bool TwoForTwo = ((App)Application.Current).FundingSourceList
                        .Where(x => x.Name.ToUpper().Equals(_fundingSourceName) || x.Brokerage.ToUpper().Equals(_fundingSourceName)).Count() > 1;
                    ErrorMessage = $"Error initalizing Funding Source:{_fundingSourceName}.\r\n" + (TwoForTwo ? $"There are more than one Funding Source flagged as {_fundingSourceName}. Use 'Options' tab to specify Funding Source" : $"Funding Source not found.");
                    return false;
                }
            }
            else
            {
                try
                {
                    // An explicit FundingSourceId skips the name mapping, so _fundingSourceName in
                    // the error text may be empty.
                    SelectedFundingSource = ((App)Application.Current).FundingSourceList.Where(x => x.FundingSourceId.Equals(FundingSourceId)).Single();
                    ApptTripPickupTotalOffset = TimeSpan.FromMinutes(SelectedFundingSource.ImportPickupTimeOffset);
                    CalcPickupTime = SelectedFundingSource.ImportCalcPickupTime;
                    var reqTimeOffset = ((App)Application.Current)
                        .Settings
                        .Where(x => x.Type == "ReqPickupTimeOffsetMinutes")
                        .Single();
                    var rto = reqTimeOffset.Value == "N/A" ? 15 : Convert.ToDouble(reqTimeOffset.Value);
                    ApptTripPickupCalcOffset = TimeSpan.FromMinutes(rto);
                }
                catch
                {
                    ErrorMessage = $"Funding Source {_fundingSourceName} not found.";
                    return false;
                }
            }
            //check if funding source setting matches import format
            if (SelectedFundingSource.DistChargeCalcMode == DistanceChargeCalcMode.Routed && fileIncludesDistance)
            {
                // Routed distance combined with a file that has distances: OK continues and
                // ignores the file distances, Cancel aborts the import.
                if (MessageBox.Show($"WARNING: The funding source {SelectedFundingSource.Name} is set to "
                    + "'Use Routed Distance'. However, the file you are uploading also include distances. If "
                    + "you continue, the distances in the file will be ignored. If you'd like to use the imported "
                    + "distances instead, please adjust the Funding Source settings.", "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    ErrorMessage = "Import canceled!";
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (SelectedFundingSource.DistChargeCalcMode == DistanceChargeCalcMode.Imported && !fileIncludesDistance)
            {
                // Imported distance combined with a file that has no distances cannot be charged,
                // so the import stops.
                ErrorMessage = $"ERROR: The funding source {SelectedFundingSource.Name} is set to "
                        + "'Use Imported Distance'. However, the file you are uploading does not include distances.  "
                        + "Please add distances to the file or change the funding source settings to 'Use Routed Distance'.";
                return false;
            }
            return true;
        }

        public List<NSchTrip> TripList => _tripList;

        public List<Customer> CustomerList => _dictCustomer.Values.ToList();

        public Dictionary<string, int> DictFundingSource => _dictFundingSource;

        public List<NAddressLocation> AddressList => _dictAddress.Values.ToList();
        public List<NAddressLocation> LocationList => _dictLocationNames.Values.ToList();

        public Dictionary<string, NAddressLocation> AddressDictionary => _dictAddress;

        public List<LogisticareImportTrip> ImportTrips => _importTrips;

        public int TotalTrips => _importTrips.Count;

        /// <summary>
        /// Joins the non-empty parts with commas. Example: ("A", "", "C", "S", "Z") gives
        /// "A,C,S,Z".
        /// </summary>
        public string CreateAddressSummary(string pickupAddress, string pickupAddress1, string pickupCity, string pickupState, string pickupZip)
        {
            return string.Format("{0}{1}{2}{3}{4}",
                pickupAddress,
                (!string.IsNullOrEmpty(pickupAddress1) ? "," + pickupAddress1 : string.Empty),
                (!string.IsNullOrEmpty(pickupCity) ? "," + pickupCity : string.Empty),
                (!string.IsNullOrEmpty(pickupState) ? "," + pickupState : string.Empty),
                (!string.IsNullOrEmpty(pickupZip) ? "," + pickupZip : string.Empty));
        }

        /// <summary>
        /// Fresh collection built from CustomerList, including any alias duplicates.
        /// </summary>
        public ObservableCollection<Customer> CreateCustomerObsCollection()
        {
            ObservableCollection<Customer> custList = new ObservableCollection<Customer>();
            foreach (var customer in CustomerList)
            {
                custList.Add(customer);
            }
            return custList;
        }

        #endregion public methods

        #region Methods fixing aggregate issues

        /// <summary>
        /// Recomputes each trip's default charges and keeps its non-default charges whose billing
        /// item matches the trip's space type.
        /// </summary>
        public void UpdateTripCharges()
        {
            foreach (var trip in _tripList)
            {
                //remove charges that are not a default
                if (BillingItems != null)
                {
                    // Inner join: a charge whose BillingItemId is not in BillingItems is not kept,
                    // because it disappears along with the replaced collection.
                    var otherCharges = trip.TripCharges
                        .Join(BillingItems,
                        x => x.BillingItemId,
                        bi => bi.BillingItemId,
                        (x, bi) => new { x, bi })
                        .Where(a => !a.bi.IsDefault && a.bi.SpaceType == trip.SpaceType)
                        .Select(a => a.x)
                        .ToList();

                    // Replaces the whole collection, then appends the preserved charges back onto
                    // the new one.
                    trip.TripCharges = GetTripCharges(trip, string.Empty);
                    foreach (var ch in otherCharges)
                    {
                        trip.TripCharges.Add(ch);
                    }
                }
            }
        }

        /// <summary>
        /// Only runs when the selected funding source has a will-call rule. Trips are grouped per
        /// customer and service date. The first trip with an appointment (dropoff NoLaterThan) is
        /// taken as primary, and trips without one are treated as returns.
        /// </summary>
        public void UpdateReturnTimes()
        {
            if (SelectedFundingSource != null && (SelectedFundingSource.ImportReturnTripDoNotAllowWillCall | SelectedFundingSource.ImportReturnTripMakeAllWillCall))
            {
                foreach (var cust in _dictCustomer.Values)
                {
                    foreach (var serviceDate in _tripList
                        .Where(x => x.Customer.ClientCode == cust.ClientCode)
                        .Select(x => x.ServiceDate)
                        .Distinct())
                    {
                        var customerTrips = _tripList.Where(x => x.Customer.ClientCode == cust.ClientCode)
                            .Where(x => x.ServiceDate.Equals(serviceDate));
                        var primaryTrip = customerTrips.Where(x => x.DropoffEvent.NoLaterThan.HasValue).FirstOrDefault();
                        var returnTrips = customerTrips.Where(x => !x.DropoffEvent.NoLaterThan.HasValue).ToList();
                        if (returnTrips.Count > 0)
                        {
                            // Returns are timed from the primary appointment. Without a primary,
                            // they are timed from noon on the first return's service date.
                            DateTime returnTime = (primaryTrip != null) ?
                                primaryTrip.DropoffEvent.NoLaterThan.Value
                                : new DateTime(returnTrips[0].ServiceDate.Year,
                                returnTrips[0].ServiceDate.Month,
                                returnTrips[0].ServiceDate.Day, 12, 0, 0);
                            foreach (var returnTrip in returnTrips)
                            {
                                // With DoNotAllowWillCall set, only returns with status Scheduled
                                // are processed. Without it, every return is processed.
                                if (!SelectedFundingSource.ImportReturnTripDoNotAllowWillCall || returnTrip.WillCallStatus == (byte)WillCallStatus.Scheduled)
                                {
                                    // The offset accumulates across returns. Example: appointment
                                    // 10:00 with no configured offset (so 90) gives the first
                                    // return 11:30 and the second 13:00. The time also advances
                                    // for returns that are not assigned a time.
                                    returnTime = returnTime.AddMinutes((SelectedFundingSource.ImportReturnTripTimeOffsetFromAppt.HasValue) ? SelectedFundingSource.ImportReturnTripTimeOffsetFromAppt.Value : 90);
                                    if (SelectedFundingSource.ImportReturnTripDoNotAllowWillCall && returnTrip.WillCallStatus == (byte)WillCallStatus.Scheduled)
                                    {
                                        returnTrip.PickupEvent.Comment = string.IsNullOrEmpty(returnTrip.PickupEvent.Comment) ? string.Empty : returnTrip.PickupEvent.Comment;
                                        // Scheduled returns get a fixed estimated time, become
                                        // Unscheduled, and have "TIME IS ESTIMATED." prefixed to
                                        // their comment.
                                        returnTrip.PickupEvent.Comment = "TIME IS ESTIMATED." + returnTrip.PickupEvent.Comment;
                                        returnTrip.WillCallStatus = (byte)WillCallStatus.Unscheduled;
                                        returnTrip.PickupEvent.ReqTime = returnTrip.PickupEvent.NoSoonerThan = returnTime;
                                    }
                                    else if (SelectedFundingSource.ImportReturnTripMakeAllWillCall && returnTrip.WillCallStatus != (byte)WillCallStatus.Scheduled)
                                    {
                                        // Under MakeAllWillCall, returns that are not yet
                                        // Scheduled become Scheduled at 23:59 on their service
                                        // date.
                                        returnTrip.WillCallStatus = (byte)WillCallStatus.Scheduled;
                                        returnTrip.PickupEvent.ReqTime = returnTrip.PickupEvent.NoSoonerThan = new DateTime(returnTrip.ServiceDate.Year, returnTrip.ServiceDate.Month, returnTrip.ServiceDate.Day, 23, 59, 0);
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// A funding source id that is not in the list leaves null, so reading DistChargeCalcMode
        /// throws. Duplicate ids make SingleOrDefault throw.
        /// </summary>
        public bool IsImportedDistance(int fundingSourceId)
        {
            var distMode = DistanceChargeCalcMode.Routed;
            distMode = ((App)Application.Current)
                .FundingSourceList.SingleOrDefault(fs => fs.FundingSourceId.Equals(fundingSourceId)).DistChargeCalcMode;
            return distMode.Equals(DistanceChargeCalcMode.Imported);
        }

        /// <summary>
        /// Same lookup as IsImportedDistance, with the same throw when the id is not present.
        /// </summary>
        public string GetFundingSourceName(int fundingSourceId)
        {
            return ((App)Application.Current)
                .FundingSourceList.SingleOrDefault(fs => fs.FundingSourceId.Equals(fundingSourceId)).Name;
        }

        /// <summary>
        /// Works out the pickup time for a trip. The first branch uses travel time when
        /// CalcPickupTime is set or the total offset is zero. Otherwise the appointment minus the
        /// total offset is used, then the requested time, then 23:59 on the service date.
        /// </summary>
        protected DateTime GetTripApptPickupTime(NSchTrip schTrip)
        {
            if (CalcPickupTime || ApptTripPickupTotalOffset.TotalSeconds == 0)
            {
                if (schTrip.DropoffEvent.NoLaterThan.HasValue)
                {
                    var geometrics = new GeometricsBLL();
                    TimeSpan travelTime = new TimeSpan();
                    // A latitude of 0 counts as ungeocoded. travelTime then stays zero, and the
                    // appointment time itself is returned.
                    if (schTrip.PickupEvent.EventLocation.Latitude != 0 && schTrip.DropoffEvent.EventLocation.Latitude != 0)
                    {
                        WorldPoint pickupPoint = geometrics.ToWorld(schTrip.PickupEvent.EventLocation.Latitude, schTrip.PickupEvent.EventLocation.Longitude);
                        WorldPoint dropoffPoint = geometrics.ToWorld(schTrip.DropoffEvent.EventLocation.Latitude, schTrip.DropoffEvent.EventLocation.Longitude);
                        // Estimated travel time for the straight pickup-to-dropoff line at the
                        // appointment time, plus the request offset and the space type's load
                        // time. Example: 20 + 15 + 5 minutes before a 14:00 appointment gives
                        // 13:20.
                        travelTime = SchAlgoLibHelper.TravelTime(new WorldLine(pickupPoint, dropoffPoint), schTrip.DropoffEvent.NoLaterThan.Value) + ApptTripPickupCalcOffset +
                            ((App)Application.Current).SpaceTypeDictionary[schTrip.SpaceType].LoadTime;
                    }

                    //return NSchTrip earliest allowed request pickup
                    return schTrip.DropoffEvent.NoLaterThan.Value - travelTime;
                }
            }
            // Reached with an appointment only when CalcPickupTime is false and the offset is
            // nonzero. A negative offset is used only if the trip has no requested time.
            if (schTrip.DropoffEvent.NoLaterThan.HasValue && (ApptTripPickupTotalOffset.TotalSeconds > 0 || !schTrip.PickupEvent.ReqTime.HasValue))
            {
                //use appointment time
                return schTrip.DropoffEvent.NoLaterThan.Value - ApptTripPickupTotalOffset;
            }
            if (schTrip.PickupEvent.ReqTime.HasValue)
            {
                //use requested pickup time
                return schTrip.PickupEvent.ReqTime.Value;
            }

            // With no appointment and no requested time, the pickup defaults to 23:59 on the
            // service date.
            return new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, 23, 59, 0);
        }


        #endregion
    }
}
