/*
 * Imports an onboarding spreadsheet into users, vehicles, funding sources and billing rates, then
 * sends them to the SV service. Vehicles are enriched through a web lookup by license plate or VIN
 * and through Bing Maps geocoding. ReadOnboardCSV or ReadOnboardBillingCSV fills the shared lists
 * and raises its read event. ProcessImport then assigns capacity types, MDC ids and coordinates.
 * PersistOnboardData and GetBillingInfo each start a chain of asynchronous service calls, where
 * every Completed handler calls the next step, so only one call is in flight at a time. Progress
 * is reported through StatusString and OnStatusChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Net.Http;
using RestSharp;
using BingMapsRESTToolkit;
using SVModel;
using CymeVel;
using CymeVel.SVServiceReference;
using SchAlgoLib.Model;
using CymeVel.Model;

namespace CymeVel.Tools
{
	/// <summary>
	/// Holds the state for one onboarding session. The pending lists are drained from the front by
	/// the chain methods, so two chains running at once on one instance would remove items from the
	/// same lists.
	/// </summary>
	public class OnboardingTool
	{
		/// <summary>
		/// Cursor into _fsList for GetNextFundingSourceBillingItems. It is reset to 0 when funding
		/// sources arrive and advanced after each per-source reply.
		/// </summary>
		private int _fsArrayIndex = 0;
		/// <summary>
		/// Funding sources as last returned by the server, null until the first GetFundingSources
		/// reply. It is fetched again after new sources are added, so their server ids can be
		/// looked up by name.
		/// </summary>
		private ObservableCollection<FundingSource> _fsList = null;
		/// <summary>
		/// Billing items known to the server. It is fetched again after Base Rate or Mileage is
		/// added, so AddFundingSourceBillingItems can read their BillingItemsId.
		/// </summary>
		private ObservableCollection<BillingItem> _billingItemList = null;
		/// <summary>
		/// Collects the existing funding-source billing items from every per-source reply. It is
		/// created on first use and only appended to here.
		/// </summary>
		private ObservableCollection<FundingSourceBillingItem> _billingItemListBilling = null;

		/// <summary>
		/// Billing items still to create, drained one per AddNewBillingItem round trip.
		/// </summary>
		List<BillingItem> _billingItemToAdd;
		/// <summary>
		/// Funding-source rates still to send, with at most one entry per billing item, space type
		/// and funding source id.
		/// </summary>
		List<FundingSourceBillingItem> _FSbillingItemsToAdd;
		/// <summary>
		/// Filled only by ReadOnboardBillingCSV and enumerated by the billing chain. If
		/// GetBillingInfo runs before a billing sheet is read, the list is still null and the
		/// foreach in GetNextFundingSourceBillingItems throws.
		/// </summary>
		public List<SpaceTypeCharge> _spaceTypeCharges;

		/// <summary>
		/// One positive rate from the billing sheet. ChargeType is "Base/Pickup Fee" or "Mileage
		/// Fee", and SpaceType is one of AMB, WCH, BWCH, STR or BSTR.
		/// </summary>
		public class SpaceTypeCharge
		{
			public string FundingSource { get; set; }
			public string SpaceType { get; set; }
			public decimal ChargeAmount { get; set; }
			public string ChargeType { get; set; }
		}

        public event CancelClick OnCancelClick;
		public event ImportComplete OnImportComplete;
		public event StatusChange OnStatusChange;
		public event ReadCSV OnReadCSV;
		public event ReadBillingCSV OnReadBillingCSV;
		/// <summary>
		/// Every delegate receives only the sender. Listeners read StatusString or the public lists
		/// from that instance.
		/// </summary>
		public delegate void CancelClick(object sender);
		public delegate void ImportComplete(object sender);
		public delegate void StatusChange(object sender);
		public delegate void ReadCSV(object sender);
		public delegate void ReadBillingCSV(object sender);

		/// <summary>
		/// The User row whose employee add or update is in flight, found by email. The completion
		/// handler writes the server's error message back onto this row.
		/// </summary>
		private User _curAddedUser;

		/// <summary>
		/// Queues for the persist chain. CreateVehicleAndRunList fills the first two, and the chain
		/// removes items from index 0 as each call is sent.
		/// </summary>
		private List<ServiceWorkTemplate> _runToAddList = new List<ServiceWorkTemplate>();
		private List<SVModel.Vehicle> _toAddVehicList = new List<SVModel.Vehicle>();
		private List<FundingSource> _fundingSourceToAddList = new List<FundingSource>();
		private List<NEmployee> _employeeToAddList = new List<NEmployee>();
		/// <summary>
		/// Employees to update rather than add. These come from rows whose ErrorMessage contains
		/// "update", using the row's ExistingEmp.
		/// </summary>
		private List<NEmployee> _employeeToUpdateList = new List<NEmployee>();
		/// <summary>
		/// Names read from columns 10 through 25 of the onboarding row. Blank cells are skipped,
		/// and each read appends without clearing the list.
		/// </summary>
		public List<string> FundingSources = new List<string>();

		/// <summary>
		/// Capacity types and seat rows for the persist chain's first two stages, filled by
		/// CreateCapcityTypeList and CreateCapcityDetailList.
		/// </summary>
		private List<NCapcityType> _capTypeList = new List<NCapcityType>();
		private List<CapacityDetail> _capDetailList = new List<CapacityDetail>();

		/// <summary>
		/// Pairs a capacity type name with one space-type seat row, sent as one
		/// UpdateCapacityDetailRow call.
		/// </summary>
		private class CapacityDetail
		{
			public NSpaceTypeCapacity _stc { get; set; }
			public string _capType { get; set; }
		}

		/// <summary>
		/// Last progress message, set before each OnStatusChange. "Complete!" marks the end of the
		/// persist chain.
		/// </summary>
		public string StatusString = string.Empty;

		/// <summary>
		/// Both CSV readers replace these with new collections. A holder of the old instance must
		/// read the fields again after the read event.
		/// </summary>
		public ObservableCollection<Vehicle> _VehicleList = new ObservableCollection<Vehicle>();
		public ObservableCollection<User> _UserList = new ObservableCollection<User>();
		public string _TranspoCompanyName = string.Empty;

		#region Testing


		/// <summary>
		/// Synchronous plate lookup that returns four CRLF-separated "Key=value" lines for make,
		/// model, year and VIN. The values come from the raw body through GetValueFromJsonPackacge.
		/// </summary>
		public string TestLPAPI(string lpNum, string lpState)
		{
			// Plate and state are URL-escaped, and null becomes an empty string, so the query
			// string stays well formed.
			var client = new RestClient("https://zylalabs.com/api/87/get+vin+from+license+plate+api+-+us+only/143/get+vin+details?license_plate=" + Uri.EscapeDataString(lpNum ?? string.Empty) + "&state=" + Uri.EscapeDataString(lpState ?? string.Empty));
			client.Timeout = -1;
			var request = new RestRequest(Method.GET);
			request.AddHeader("Authorization", "Bearer YOUR_ZYLA_API_TOKEN");
			IRestResponse response = client.Execute(request);

			APIVehicleInfo info = System.Text.Json.JsonSerializer.Deserialize<APIVehicleInfo>(response.Content);
			var model = GetValueFromJsonPackacge(response.Content, "Model");
			var make = GetValueFromJsonPackacge(response.Content, "Make");
			var year = GetValueFromJsonPackacge(response.Content, "Model Year");
			var VIN = GetValueFromJsonPackacge(response.Content, "VIN");

			return "Make=" + make + "\r\n" +
					"Model=" + model + "\r\n" +
					"Year=" + year + "\r\n" +
					"VIN=" + VIN;
		}
		/// <summary>
		/// Asynchronous plate lookup returning the raw response body. UpdateVehicInfoFromAPICall
		/// parses it.
		/// </summary>
		private async Task<string> GetVehicAPIJsonData(string strLPNumber, string strLPState)
		{
			var client = new RestClient("https://zylalabs.com/api/87/get+vin+from+license+plate+api+-+us+only/143/get+vin+details?license_plate=" + Uri.EscapeDataString(strLPNumber ?? string.Empty) + "&state=" + Uri.EscapeDataString(strLPState ?? string.Empty));
			client.Timeout = -1;
			var request = new RestRequest(Method.GET);

			request.AddHeader("Authorization", "Bearer YOUR_ZYLA_API_TOKEN");
			// Wait blocks the caller until the response has arrived. The await that follows then
			// only unwraps the finished task.
			Task<IRestResponse> task = client.ExecuteTaskAsync(request);
			task.Wait();
			return (await task).Content;
		}

		/// <summary>
		/// VIN decode request returning the raw body. The headers carry the JSON content type and
		/// the credentials the service expects.
		/// </summary>
		private async Task<string> GetVehicAPIJsonDataVIN(string VIN)
		{
			var client = new RestClient("https://api.carmd.com/v3.0/decode?vin=" + Uri.EscapeDataString(VIN ?? string.Empty));
			client.Timeout = -1;
			var request = new RestRequest(Method.GET);
			request.AddHeader("content-type", "application/json");
			request.AddHeader("authorization", "Basic YOUR_CARMD_AUTH_KEY");
			request.AddHeader("partner-token", "YOUR_CARMD_PARTNER_TOKEN");
			var responseVic = await client.ExecuteTaskAsync(request);

			return (responseVic.Content);
		}

		/// <summary>
		/// Pulls one value out of a JSON text by plain string search, without a parser. For
		/// {"Make":"Ford","Year":2015,"x":1}, "Make" gives Ford from the quoted branch and "Year"
		/// gives 2015 as the text up to the next comma. Only the first occurrence of the key
		/// counts, the match is case-sensitive, and an absent key gives an empty string.
		/// </summary>
		public string GetValueFromJsonPackacge(string jSonString, string searchFor)
		{
			var searchString = "\"" + searchFor + "\":";
			int searchForIndex = jSonString.IndexOf(searchString);
			if (searchForIndex < 0)
			{
				return string.Empty;
			}
			int searchForLength = searchString.Length;
			int firstQuoteIndex;
			int secondQuoteIndex;
			int commaIndex;

			// A quote right after the colon means a string value. With whitespace after the colon
			// this test fails, and the comma branch returns the raw text with its quotes.
			if (jSonString[searchForIndex + searchForLength] == '"')
			{
				firstQuoteIndex = jSonString.IndexOf('"', (searchForIndex + searchForLength));
				secondQuoteIndex = jSonString.IndexOf('"', (firstQuoteIndex + 1));
				return jSonString.Substring(firstQuoteIndex + 1, secondQuoteIndex - firstQuoteIndex - 1);
			}
			// For an unquoted value, the value is everything up to the next comma, such as a
			// number, true or null.
			commaIndex = jSonString.IndexOf(',', (searchForIndex + searchForLength));

			int valueStartIndex = searchForIndex + searchForLength;
			string retVal = string.Empty;
			// With no comma after the key, as for the last member before a closing brace, the
			// result stays empty.
			if (commaIndex >= 0)
			{
				retVal = jSonString.Substring(valueStartIndex, (commaIndex - valueStartIndex));
			}
			return retVal;
		}

		/// <summary>
		/// Synchronous VIN decode returning make, model and year on three unlabeled CRLF-separated
		/// lines.
		/// </summary>
		public string TestVINAPI(string VIN)
		{
			var client = new RestClient("https://api.carmd.com/v3.0/decode?vin=" + Uri.EscapeDataString(VIN ?? string.Empty));
			client.Timeout = -1;
			var request = new RestRequest(Method.GET);
			request.AddHeader("content-type", "application/json");
			request.AddHeader("authorization", "Basic YOUR_CARMD_AUTH_KEY");
			request.AddHeader("partner-token", "YOUR_CARMD_PARTNER_TOKEN");
			var response = client.Execute(request);

			var make = GetValueFromJsonPackacge(response.Content, "make");
			var model = GetValueFromJsonPackacge(response.Content, "model");
			var year = GetValueFromJsonPackacge(response.Content, "year");

			return make + "\r\n" + model + "\r\n" + year;
		}

        #endregion Testing

        /// <summary>
        /// Fills a vehicle from one of two lookups. The plate path trims the plate and treats a
        /// body containing "LICENSE PLATE NOT FOUND" in any case as an error. The VIN path treats a
        /// non-empty "data" value as success. Each assignment raises PropertyChanged, so a VIN set
        /// by the plate path triggers a VIN lookup once Vehic_PropertyChanged is subscribed.
        /// </summary>
        private async Task UpdateVehicInfoFromAPICall(Vehicle v, bool useVIN = false)
		{
			string strObject = string.Empty;

			if (!useVIN)
			{
				strObject = await GetVehicAPIJsonData(v.LPNumber.Trim(), v.LPState);

				// ToUpper makes the not-found test ignore the case of the service's message.
				if (strObject.ToUpper().Contains("LICENSE PLATE NOT FOUND"))
				{
					v.WasError = true;
					v.ErrorMessage = "Licence Plate number not found.";
				}
				else
				{
					v.WasError = false;
					v.ErrorMessage = string.Empty;
					v.Make = GetValueFromJsonPackacge(strObject, "Make");
					v.Model = GetValueFromJsonPackacge(strObject, "Model");
					v.Year = GetValueFromJsonPackacge(strObject, "Model Year");
					v.VIN = GetValueFromJsonPackacge(strObject, "VIN");
					v.APIVehicleType = GetValueFromJsonPackacge(strObject, "Vehicle Type");
				}
			}
			else
			{
				strObject = await GetVehicAPIJsonDataVIN(v.VIN);
				// When "data" holds an object, this returns its text up to the first comma, which
				// is non-empty. It is empty only when the key is absent or the value ends without
				// a comma.
				var make = GetValueFromJsonPackacge(strObject, "data");
				if (!string.IsNullOrEmpty(make))
				{
					v.WasError = false;
					v.ErrorMessage = string.Empty;
					v.Make = GetValueFromJsonPackacge(strObject, "make");
					v.Model = GetValueFromJsonPackacge(strObject, "model");
					v.Year = GetValueFromJsonPackacge(strObject, "year");
				}
				else
				{
					v.WasError = true;
					v.ErrorMessage = "VIN not found.";
				}
			}
		}

        /// <summary>
        /// Only the second line after the header, the third line of the file, is parsed. Reading
        /// stops at end of stream or at the first empty line. Column 9 holds the company name,
        /// columns 10 to 25 funding sources, users sit in 8-column blocks from 27 and vehicles in
        /// blocks from 129. The reader is closed here.
        /// </summary>
        public void ReadOnboardCSV(System.IO.StreamReader aReader)
		{
			aReader.ReadLine(); //eat the header
			int lineCount = 0;
			int colCount = 0;
			string line;
			_UserList = new ObservableCollection<User>();
			_VehicleList = new ObservableCollection<Vehicle>();
			while (true)
			{
				lineCount++;
				line = aReader.ReadLine();
				// A blank line ends the read even if more rows follow.
				if ((line == null) || (line == string.Empty)) break;
				string[] cols = line.Split(new char[] { ',' });
				if (lineCount == 2)
				{
					//we need to do the quote thing on the transpo company name
					var iStart = 0;
					// Each quoted span has its commas turned into spaces and its quotes removed,
					// so a cell "A, B" becomes A  B and stays one column when the line is split
					// again.
					while ((iStart = line.IndexOf('"', iStart)) > 0)
					{
						int iClose = line.IndexOf('"', iStart + 1);
						string orig = line.Substring(iStart, iClose - iStart + 1);
						string newVal = orig.Replace(',', ' ');
						newVal = newVal.Replace("\"", string.Empty);
						line = line.Replace(orig, newVal);
						// The search resumes after the rewritten span, which is now shorter than
						// the original because its quotes were dropped.
						iStart = iStart + newVal.Length;
					}

					cols = line.Split(new char[] { ',' });

					_TranspoCompanyName = cols[9];
					int i;
					// Sixteen funding-source columns, 10 through 25. Empty cells are skipped, so
					// the list order follows the columns.
					for (i = 10; i < 26; i++)
					{
						if (!(string.IsNullOrEmpty(cols[i])))
						{
							FundingSources.Add(cols[i]);
						}
					}
					// User k starts at column 27+8(k-1), for up to 13 users. Before the 13th, uCol
					// steps back one, from 123 to 122, so that block ends at 128, just before the
					// vehicles. The start column is never 20, so an empty first-name cell always
					// ends the scan.
					var uCol = 27;
					while (_UserList.Count < 13)
					{
						if (_UserList.Count == 12)
						{
							uCol--;
						}
						if (string.IsNullOrEmpty(cols[uCol]))
						{
							if (uCol == 20)
							{
								uCol--;
							}
							else
							{
								break;
							}
						}
						else
						{
							DateTime dt;
							DateTime? dtNull = null;

							// Offset 4 is the licence expiry. A cell that does not parse leaves it
							// null, which also makes the user a non-driver below.
							if (DateTime.TryParse(cols[uCol + 4], out dt))
							{
								dtNull = dt;
							}

							// The email doubles as the user name. IsDesktopUser needs the exact
							// text "Yes", and IsDriver needs a licence number other than "0" plus
							// a parsed expiry.
							var u = new User
							{
								FirstName = cols[uCol + 0],
								LastName = cols[uCol + 1],
								Email = cols[uCol + 2],
								UserName = cols[uCol + 2],
								DLNumber = cols[uCol + 3],
								DLState = cols[uCol + 5],
								DLExpiration = dtNull,
								IsDesktopUser = (cols[uCol + 6] == "Yes"),
								IsDriver = (cols[uCol + 3] != "0" && dtNull.HasValue)
							};

							_UserList.Add(u);
						}
						uCol = uCol + 8;
					}

					// Vehicle blocks start at column 129. A block counts only when its plate cell,
					// cc+1, is non-empty.
					var cc = 129;
					while (true)
					{
						if (string.IsNullOrEmpty(cols[cc + 1]) == false)
						{
							// The initializer reads 15 cells in order. The three garage cells are
							// joined with commas into GarageAddress, and each day flag is true
							// only when its cell holds that day's name, such as "Monday".
							var v = new Vehicle
							{
								VIN = cols[cc++],
								LPNumber = cols[cc++],
								LPState = cols[cc++],
								Color = cols[cc++],
								VehicleType = cols[cc++],
								Name = cols[cc++],
								GarageAddress = cols[cc++] + "," + cols[cc++] + "," + cols[cc++],
								Monday = (cols[cc++] == "Monday"),
								Tuesday = (cols[cc++] == "Tuesday"),
								Wednesday = (cols[cc++] == "Wednesday"),
								Thursday = (cols[cc++] == "Thursday"),
								Friday = (cols[cc++] == "Friday"),
								Saturday = (cols[cc++] == "Saturday"),
								Sunday = (cols[cc++] == "Sunday")
							};
							_VehicleList.Add(v);
						}
						else
						{
							// An empty plate cell skips ahead by a block, unless the row has
							// already ended.
							if (cc + 1 > cols.Length) break;
							cc = cc + 16;
						}
						// After a filled block cc points one past its 15 cells, and this step
						// skips one more. From 129, the next block starts at 145, and the scan
						// stops at the row end or when that cell reads "No".
						cc++;
						if ((cc >= cols.Length || (cols[cc] == "No"))) break;
					}
					

				}
				colCount = 0;
				foreach (string col in cols)
				{
					colCount++;
				}

			}
			// The reader is closed before OnReadCSV fires, so listeners see the fully built lists
			// and must not reuse the reader.
			aReader.Close();
			if (OnReadCSV != null)
			{
				OnReadCSV(this);
			}
		}

		/// <summary>
		/// Uses the same line selection and quote handling as ReadOnboardCSV, and also empties the
		/// user and vehicle lists. From column 10 come up to five funding-source groups. Each group
		/// is a name cell followed by five space types of three cells each: base rate, mileage rate
		/// and free stops. Group 1's name is at 10, and its BSTR cells are 23 to 25.
		/// </summary>
		public void ReadOnboardBillingCSV(System.IO.StreamReader aReader)
		{
			aReader.ReadLine(); //eat the header
			int lineCount = 0;			
			string line;
			_UserList = new ObservableCollection<User>();
			_VehicleList = new ObservableCollection<Vehicle>();

			while (true)
			{
				lineCount++;
				line = aReader.ReadLine();
				if ((line == null) || (line == string.Empty)) break;
				var cols = line.Split(new char[] { ',' });
				if (lineCount == 2)
				{
					//we need to do the quote thing on the transpo company name
					var iStart = 0;
					while ((iStart = line.IndexOf('"', iStart)) > 0)
					{
						int iClose = line.IndexOf('"', iStart + 1);
						string orig = line.Substring(iStart, iClose - iStart + 1);
						string newVal = orig.Replace(',', ' ');
						newVal = newVal.Replace("\"", string.Empty);
						line = line.Replace(orig, newVal);
						iStart = iStart + newVal.Length;
					}

					cols = line.Split(new char[] { ',' });
					_TranspoCompanyName = cols[9];
					var uCol = 10;
					var spaceTypes = new List<string>();
					spaceTypes.Add("AMB");
					spaceTypes.Add("WCH");
					spaceTypes.Add("BWCH");
					spaceTypes.Add("STR");
					spaceTypes.Add("BSTR");

					_spaceTypeCharges = new List<SpaceTypeCharge>();
					// The outer loop's own uCol++ skips one more column after each group's 15 rate
					// cells. Group names therefore sit at 10, 27, 44, 61 and 78.
					for (var i = 0; i < 5 && uCol < cols.Length; i++, uCol++)
					{
						//cols should be Fundign source
						var FundingSource = cols[uCol++];
						// "Other" is stored as "Private Pay", so its rates attach to a funding
						// source with that name.
						if (FundingSource == "Other")
						{
							FundingSource = "Private Pay";
						}

						for (var j = 0; j < spaceTypes.Count(); j++)
						{
							var BaseRate = cols[uCol++];
							var MileageRate = cols[uCol++];

							// the next cell is not needed here
							if (uCol == cols.Length) break;
							var FreeStop = cols[uCol++];

							decimal? chargeAmtBase = null;
							decimal? chargeAmtMileage = null;
							
							decimal dec;
							if (Decimal.TryParse(BaseRate, out dec))
							{
								chargeAmtBase = dec;
							}
							if (Decimal.TryParse(MileageRate, out dec))
							{
								chargeAmtMileage = dec;
							}

							// Only rates that parse to a positive number become charges. Blank,
							// zero, negative or non-numeric cells add nothing. For example, base
							// "35" with an empty mileage cell gives a single Base/Pickup Fee of
							// 35.
							if (chargeAmtBase.HasValue  && chargeAmtBase > 0)
							{
								_spaceTypeCharges.Add(new SpaceTypeCharge
								{
									ChargeAmount = chargeAmtBase.Value,
									ChargeType = "Base/Pickup Fee",
									FundingSource = FundingSource,
									SpaceType = spaceTypes[j]
								});
							}

							if (chargeAmtMileage.HasValue  && chargeAmtMileage > 0)
							{
								_spaceTypeCharges.Add(new SpaceTypeCharge
								{
									ChargeAmount = chargeAmtMileage.Value,
									ChargeType = "Mileage Fee",
									FundingSource = FundingSource,
									SpaceType = spaceTypes[j]
								});
							}

						}
					}

				}
				
			}
			aReader.Close();
			if (OnReadBillingCSV != null)
			{
				OnReadBillingCSV(this);
			}
		}

		/// <summary>
		/// Runs in two sequential passes. The first sets each capacity type and awaits a VIN lookup
		/// per vehicle. The second numbers the MDC ids, geocodes the garage and subscribes to
		/// edits. OnImportComplete is raised after both passes.
		/// </summary>
		public async Task ProcessImport()
		{
			foreach(var v in _VehicleList)
			{
				// Sheet vehicle types map to the five capacity type names created in
				// CreateCapcityTypeList. Any other text falls back to Sedan.
				switch (v.VehicleType)
				{
					case "Wheelchair Accessible Van":
						v.CapacityType = "WCH Van";
						break;
					case "Stretcher Van":
						v.CapacityType = "STR Van";
						break;
					case "Sedan":
						v.CapacityType = "Sedan";
						break;
					case "Minivan":
						v.CapacityType = "Minivan";
						break;
					case "Bus":
						v.CapacityType = "Bus";
						break;
					default:
						v.CapacityType = "Sedan";
						break;

				}

				// StatusString is updated only when someone listens to OnStatusChange.
				if (OnStatusChange != null)
				{
					this.StatusString = "Processing vehicle " + v.Name + "...";
					OnStatusChange(this);
				}
				await UpdateVehicInfoFromAPICall(v, true);
			}

			int mdcid = 1;
			foreach (var vehic in _VehicleList)
			{
				if (OnStatusChange != null)
				{
					this.StatusString = "Geocoding garrage " + vehic.Name + "...";
					OnStatusChange(this);
				}
				// Ids are "0" plus a running count: "01" for the first vehicle and "010" for the
				// tenth.
				vehic.MDCID = "0" + mdcid++;

				await UpdateGarargeAddress(vehic);
				// Subscribing after the lookup and geocode keeps those writes from triggering more
				// lookups. Running ProcessImport again adds a second subscription per vehicle, so
				// each edit would then trigger two lookups.
				vehic.PropertyChanged += Vehic_PropertyChanged;

			}
			if(OnImportComplete != null)
			{
				this.OnImportComplete(this);
			}
		}

		/// <summary>
		/// A plate edit triggers a plate lookup, and a VIN edit a VIN lookup. The plate lookup
		/// writes VIN, which raises a second event and so a VIN lookup as well.
		/// </summary>
		private async void Vehic_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "LPNumber")
			{
				await UpdateVehicInfoFromAPICall((Vehicle)sender, false);
			}
			else if (e.PropertyName == "VIN")
			{
				await UpdateVehicInfoFromAPICall((Vehicle)sender, true);
			}
		}
		/// <summary>
		/// Builds the query "Address,City,State Zip", adding a comma only before parts that are
		/// present. After a CSV read, City, State and Zip are still null, so "12 Elm St,Town,ST" is
		/// queried as is once Trim removes the trailing space.
		/// </summary>
		private async Task UpdateGarargeAddress(Vehicle v)
		{
			string Address = v.GarageAddress;
			string City = v.GarageCity;
			string state = v.GarageState;
			string Zip = v.GarageZip;

			if (!string.IsNullOrEmpty(City))
			{
				City = "," + City;
			}

			if (!string.IsNullOrEmpty(state))
			{
				state = "," + state;
			}
			var strLocation = (Address + City + state + " " + Zip).Trim();

			var request = new GeocodeRequest()
			{
				Query = strLocation,
				IncludeIso2 = true,
				IncludeNeighborhood = true,
				MaxResults = 5,
				BingMapsKey = ((App)Application.Current).BingMapKey
			};

			await this.ProcessGeoRequest(request, v);
		}

		/// <summary>
		/// Uses the first resource of the first set only when the status is 200 and both are
		/// non-empty. That resource overwrites the garage fields with the geocoder's parts.
		/// Otherwise the vehicle keeps its text and zero coordinates.
		/// </summary>
		private async Task ProcessGeoRequest(BaseRestRequest request, Vehicle v)
		{
			Response response = await ServiceManager.GetResponseAsync(request);
			if (response.StatusCode == 200 && response.ResourceSets.Count() > 0 && response.ResourceSets[0].Resources.Count() > 0)
			{
				var loc = (BingMapsRESTToolkit.Location)response.ResourceSets[0].Resources[0];
				v.GarageState = loc.Address.AdminDistrict;
				v.GarageAddress = loc.Address.AddressLine;
				v.GarageZip = loc.Address.PostalCode;
				v.GarageCity = loc.Address.Locality;
				// Coordinates holds latitude at index 0 and longitude at index 1.
				v.Latitude = loc.Point.Coordinates[0];
				v.Longitude = loc.Point.Coordinates[1];
			}
		}

		/// <summary>
		/// Every list is built before the chain starts, so each stage finds its queue ready. The
		/// method returns at once. The chain runs capacity types, seat rows, vehicles, the vehicle
		/// id fetch, runs, funding sources, new employees and updates, then reports "Complete!".
		/// </summary>
		public void PersistOnboardData()
		{
			this.CreateCapcityTypeList();
			this.CreateCapcityDetailList();

			this.CreateVehicleAndRunList();
			this.CreateFundingSourceList();
			this.CreateUserList();
			AddNextCapcityType();
        }

		/// <summary>
		/// Replaces the pending funding sources with one entry per name read from the sheet,
		/// duplicates included.
		/// </summary>
		private void CreateFundingSourceList()
		{
			_fundingSourceToAddList = new List<FundingSource>();
			foreach (string fs in this.FundingSources)
			{
				_fundingSourceToAddList.Add(new FundingSource
				{
					Name = fs
				});
			}
		}

		/// <summary>
		/// Rows without an error become new employees, with blank contact and home-address fields
		/// and IsServiceTech taken from IsDriver. Errored rows are updated only when their message
		/// contains "update", compared case-sensitively. All other rows are skipped.
		/// </summary>
		private void CreateUserList()
		{
			_employeeToAddList = new List<NEmployee>();
			_employeeToUpdateList = new List<NEmployee>();
			foreach (var u in _UserList)
			{
				if (u.WasError == false)
				{
					_employeeToAddList.Add(new NEmployee
					{
						Email = u.Email,
						EmployeeId = 0,
						ExcludeLinks = string.Empty,
						SVClientId = ((App)Application.Current).User.SVClientId,
						FirstName = u.FirstName,
						HomeAddress = new SchAlgoLib.Model.NAddressLocation { Address = string.Empty, Address1 = string.Empty, City = string.Empty, Latitude = 0, Longitude = 0, LocationName = string.Empty, State = string.Empty, Zip = string.Empty },
						HomePhone = string.Empty,
						IsDesignConsultant = false,
						IsProjectCoordinator = false,
						IsProjectManager = false,
						IsServiceTech = u.IsDriver,
						LastName = u.LastName,
						MiddleName = string.Empty,
						MobilePhone = string.Empty,
						Password = string.Empty,
						SVClientName = ((App)Application.Current).User.SVClientName,
						SmartphonePassCode = string.Empty,
						NonAdminViewTripHistory = false,
						AllowTimeKeeping = false,
						RestrictToLocationNames = new List<string>(),
						SoutheastransID = string.Empty,
						LogisticareID = string.Empty,
						DLNumber = u.DLNumber,
						DriversLicenseExpirationDate = u.DLExpiration,
						ZenDriveEnabled = false,
						TimeZoneId = string.Empty,
						DriversLicenseState = u.DLState,
						FairmaticsEnabled = false
					});
				}
				else
				{
					if (u.ErrorMessage.Contains("update"))
					{
						_employeeToUpdateList.Add(u.ExistingEmp);
					}
				}
			}
		}

		/// <summary>
		/// Sends the first pending new employee and records its row by email for the completion
		/// handler. When none remain, the chain moves on to updates, or ends with "Complete!".
		/// </summary>
		private void AddNextUser()
		{
			if (_employeeToAddList.Count > 0)
			{
				var e = _employeeToAddList[0];
				_employeeToAddList.RemoveAt(0);

				_curAddedUser = _UserList.Where(x => x.Email == e.Email).FirstOrDefault();

				var client = ((App)Application.Current).GetSVServiceClient();
				client.AddNewEmployeeV3Completed += Client_AddNewEmployeeV3Completed;
				client.AddNewEmployeeV3Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, e, e.Email, ((App)Application.Current).User.Email);
			}
			else
			{
				if (_employeeToUpdateList.Count() > 0)
				{
					UpdateNextEmployee();
				}
				else
				{
					this.StatusString = "Complete!";
					if (OnStatusChange != null)
					{
						OnStatusChange(this);
					}
				}
			}
		}
		/// <summary>
		/// The server's message is copied back only when the call itself succeeded and returned
		/// one. The chain moves on whatever the outcome, so a failed add does not stop the
		/// remaining users.
		/// </summary>
		private void Client_AddNewEmployeeV3Completed(object sender, AddNewEmployeeV3CompletedEventArgs e)
		{
			if (e.Error == null && !e.Cancelled && !string.IsNullOrEmpty(e.Result.ErrorMessage) && _curAddedUser != null)
			{
				_curAddedUser.ErrorMessage = e.Result.ErrorMessage;
			}
			AddNextUser();
		}
		/// <summary>
		/// Same one-at-a-time pattern as AddNextUser for updates. An empty queue ends the persist
		/// chain with "Complete!".
		/// </summary>
		private void UpdateNextEmployee()
		{
			if (_employeeToUpdateList.Count > 0)
			{
				var ee = _employeeToUpdateList[0];
				_employeeToUpdateList.RemoveAt(0);

				_curAddedUser = _UserList.Where(x => x.Email == ee.Email).FirstOrDefault();


				var client = ((App)Application.Current).GetSVServiceClient();
				client.UpdateEmployeeCompleted += Client_UpdateEmployeeCompleted;
				client.UpdateEmployeeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, ee, ((App)Application.Current).User.Email);

			}
			else
			{
				// wrap things up here
				this.StatusString = "Complete!";
				if (OnStatusChange != null)
				{
					OnStatusChange(this);
				}
			}
		}

		private void Client_UpdateEmployeeCompleted(object sender, UpdateEmployeeCompletedEventArgs e)
		{
			UpdateNextEmployee();
		}
		/// <summary>
		/// Runs once every vehicle has been added. Server vehicle ids are copied onto each run's
		/// vehicle by matching names, so duplicate names share the first match's id. First throws
		/// if a run's name is missing from the result.
		/// </summary>
		private void Client_GetVehiclesCompleted(object sender, GetVehiclesCompletedEventArgs e)
		{
			foreach (var run in _runToAddList)
			{
				var v = e.Result.Where(x => x.Name == run.Name).First();
				run.Vehicle.VehicleId = v.VehicleId;

			}
			AddNextRun();
		}
		/// <summary>
		/// The status says "Added" when the call is sent, not when it completes. An empty queue
		/// hands over to the employee stage.
		/// </summary>
		private void AddNextFundingSoruce()
		{
			if (_fundingSourceToAddList.Count > 0)
			{
				var fs = _fundingSourceToAddList[0];
				_fundingSourceToAddList.RemoveAt(0);

				this.StatusString = "Added Funding Source:" + fs.Name;
				if (OnStatusChange != null)
				{
					OnStatusChange(this);
				}

				var client = ((App)Application.Current).GetSVServiceClient();
				client.AddNewFundingSourceCompleted += Client_AddNewFundingSourceCompleted;
				client.AddNewFundingSourceAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fs, ((App)Application.Current).User.Email);

			}
			else
			{
				AddNextUser();
			}
		}

		private void Client_AddNewFundingSourceCompleted(object sender, AddNewFundingSourceCompletedEventArgs e)
		{
			AddNextFundingSoruce();
		}
		/// <summary>
		/// Each run is sent only after the server's vehicle ids are copied in. An empty queue moves
		/// on to funding sources.
		/// </summary>
		private void AddNextRun()
		{
			if (_runToAddList.Count > 0)
			{
				var run = _runToAddList[0];
				_runToAddList.RemoveAt(0);
				this.StatusString = "Added route:" + run.Name;
				if (OnStatusChange != null)
				{
					OnStatusChange(this);
				}


				var client = ((App)Application.Current).GetSVServiceClient();
				client.AddNewServiceWorkTemplateCompleted += Client_AddNewServiceWorkTemplateCompleted;
				client.AddNewServiceWorkTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, run, ((App)Application.Current).User.Email);
			}
			else
			{
				AddNextFundingSoruce();
			}
		}

		private void Client_AddNewServiceWorkTemplateCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			AddNextRun();
		}
		/// <summary>
		/// With no vehicles left, the chain fetches the client's vehicles so runs can learn their
		/// server ids.
		/// </summary>
		private void AddNextVehicle()
		{
			if (_toAddVehicList.Count > 0)
			{
				var v = _toAddVehicList[0];
				_toAddVehicList.RemoveAt(0);
				this.StatusString = "Added vehicle:" + v.Name;
				if (OnStatusChange != null)
				{
					OnStatusChange(this);
				}


				var client = ((App)Application.Current).GetSVServiceClient();
				client.AddNewVehicleCompleted += Client_AddNewVehicleCompleted;
				client.AddNewVehicleAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, v, ((App)Application.Current).User.Email);
			}
			else
			{

				var client = ((App)Application.Current).GetSVServiceClient();
				client.GetVehiclesCompleted += Client_GetVehiclesCompleted;
				client.GetVehiclesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);

			}
		}

		private void Client_AddNewVehicleCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			AddNextVehicle();
		}
		/// <summary>
		/// Each sheet vehicle yields one vehicle record and one run. The run uses the geocoded
		/// garage as both start and end and is active from today's client date onward, 07:00 to
		/// 19:00 on the flagged days. A Year that is not an integer becomes null.
		/// </summary>
		private void CreateVehicleAndRunList()
		{
			foreach (Vehicle aV in _VehicleList)
			{
				int? year = null;
				int i;
				if (int.TryParse(aV.Year, out i))
				{
					year = i;
				}
				_toAddVehicList.Add(new SVModel.Vehicle
				{
					LastAltitude = 0,
					MASExpDate = null,
					MASRegId = string.Empty,
					CapacityType = aV.CapacityType,
					
					Color =  aV.Color,
					ClientDefined1 = string.Empty,
					Comment = string.Empty,
					ImageURL = string.Empty,
					InspectionTemplates = null,
					IsLogisticareMatch = false,
					IsWithFailure = false,
					LastDirection = string.Empty,
					LastLatitude = 0,
					LastLongitude = 0,
					LastPingDateTime = new DateTime(1900, 1, 1),
					LastSpeed = 0,
					LicencePlate = aV.LPNumber,
					LogisticareCredentialingStatus = string.Empty,
					LogisticareID = string.Empty,
					LogisticareLevelsOfService = null,
					Make = aV.Make,
					MDCLogin = aV.MDCID,
					Model = aV.Model,
					Name = aV.Name,
					TheCapacityType = new NCapcityType
					{
						CapacityType = aV.CapacityType,
						Description = string.Empty,
						SpaceTypeCapcities = null
					},
					VehicleGroupId = null,
					VehicleType = aV.CapacityType,
					VIN = aV.VIN,
					Year = year,
					Inactive = false
				});

				
				this._runToAddList.Add(new ServiceWorkTemplate
				{
					GarageAddress = new SchAlgoLib.Model.NAddressLocation
					{
						Address = aV.GarageAddress,
						Address1 = string.Empty,
						City = aV.GarageCity,
						Email = string.Empty,
						Latitude = aV.Latitude,
						Longitude = aV.Longitude,
						State = aV.GarageState,
						Zip = aV.GarageZip
					},
					ToGarageAddress = new SchAlgoLib.Model.NAddressLocation
					{
						Address = aV.GarageAddress,
						Address1 = string.Empty,
						City = aV.GarageCity,
						Email = string.Empty,
						Latitude = aV.Latitude,
						Longitude = aV.Longitude,
						State = aV.GarageState,
						Zip = aV.GarageZip
					},
					Description = string.Empty,
					DriverIsExclusive = false,
					FromDate = UtilTool.NowForClient().Date,
					ToDate = DateTime.MaxValue,
					Monday = aV.Monday,
					Tuesday = aV.Tuesday,
					Wednesday = aV.Wednesday,
					Thursday = aV.Thursday,
					Friday = aV.Friday,
					Saturday = aV.Saturday,
					Sunday = aV.Sunday,
					MDCLogin = aV.MDCID,
					Name = aV.Name,
					Vehicle = new SVModel.Vehicle
					{
						LastAltitude = 0,
						MASExpDate = null,
						MASRegId = string.Empty,
						CapacityType = aV.VehicleType,
						Color = aV.Color,
						ClientDefined1 = string.Empty,
						Comment = string.Empty,
						ImageURL = string.Empty,
						InspectionTemplates = null,
						IsLogisticareMatch = false,
						IsWithFailure = false,
						LastDirection = string.Empty,
						LastLatitude = 0,
						LastLongitude = 0,
						LastPingDateTime = new DateTime(1900, 1, 1),
						LastSpeed = 0,
						LicencePlate = aV.LPNumber,
						LogisticareCredentialingStatus = string.Empty,
						LogisticareID = string.Empty,
						LogisticareLevelsOfService = null,
						Make = aV.Make,
						MDCLogin = string.Empty,
						Model = aV.Model,
						Name = aV.Name,
						TheCapacityType = new NCapcityType
						{
							CapacityType = aV.CapacityType,
							Description = string.Empty,
							SpaceTypeCapcities = null
						},
						VehicleGroupId = null,
						VehicleType = string.Empty,
						VIN = aV.VIN,
						Year = year,
						Inactive = false
					},
					FromTime = new DateTime(1900, 1, 1, 7, 0, 0),
					ToTime = new DateTime(1900, 1, 1, 19, 0, 0)
				});
			}
		}

		/// <summary>
		/// The five names match the values ProcessImport assigns, so every imported vehicle refers
		/// to a type created here.
		/// </summary>
		private void CreateCapcityTypeList()
		{
			_capTypeList.Add(new NCapcityType
			{
				CapacityType = "Sedan",
				IsPrimitiveCapacityType = true,
				Description = "4 door sedan"
			});

			_capTypeList.Add(new NCapcityType
			{
				CapacityType = "Minivan",
				IsPrimitiveCapacityType = true,
				Description = "Minivan no WCH"
			});

			_capTypeList.Add(new NCapcityType
			{
				CapacityType = "WCH Van",
				IsPrimitiveCapacityType = true,
				Description = "Van, Wheelchair capable"
			});

			_capTypeList.Add(new NCapcityType
			{
				CapacityType = "STR Van",
				IsPrimitiveCapacityType = true,
				Description = "Van, Stretcher capable"
			});

			_capTypeList.Add(new NCapcityType
			{
				CapacityType = "Bus",
				IsPrimitiveCapacityType = true,
				Description = "Large capacity bus"
			});
		}

		/// <summary>
		/// The first stage of the persist chain. When the types are exhausted it moves on to seat
		/// rows, so the types exist before their details are sent.
		/// </summary>
		private void AddNextCapcityType()
		{
			if (this._capTypeList.Count > 0)
			{
				NCapcityType cType = this._capTypeList[0];
				this._capTypeList.RemoveAt(0);
				this.StatusString = "Added capacity type:" + cType.CapacityType;
				if (OnStatusChange != null)
				{
					OnStatusChange(this);
				}

				var client = ((App)Application.Current).GetSVServiceClient();
				client.AddNewCapacityTypeCompleted += Client_AddNewCapacityTypeCompleted;
				client.AddNewCapacityTypeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, cType);
			}
			else
			{
				this.AddNextCapacityTypeDetail();
			}
		}

		private void Client_AddNewCapacityTypeCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			AddNextCapcityType();
		}

		/// <summary>
		/// Seat rows are sent before vehicles, so every capacity type is fully defined by the time
		/// vehicles refer to it.
		/// </summary>
		private void AddNextCapacityTypeDetail()
		{
			if (this._capDetailList.Count > 0)
			{
				var details = this._capDetailList[0];
				_capDetailList.RemoveAt(0);
				this.StatusString = "Added capacity type detail:" + details._capType;
				if (OnStatusChange != null)
				{
					OnStatusChange(this);
				}

				var client = ((App)(Application.Current)).GetSVServiceClient();
				client.UpdateCapacityDetailRowCompleted += Client_UpdateCapacityDetailRowCompleted;
				client.UpdateCapacityDetailRowAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
					details._capType, details._stc);


			}
			else
			{
                AddNextVehicle();
            }
		}

		private void Client_UpdateCapacityDetailRowCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			AddNextCapacityTypeDetail();
		}
		/// <summary>
		/// Seats per capacity type: Sedan 4 AMB, Minivan 6 AMB, WCH Van 2 AMB plus 1 WCH, STR Van 1
		/// STR plus 2 AMB, Bus 12 AMB. All rows use sequence 1.
		/// </summary>
		private void CreateCapcityDetailList()
		{
			this._capDetailList.Add(new CapacityDetail
			{
				_capType = "Sedan",
				_stc = new NSpaceTypeCapacity
				{
					Capapcity = 4,
					SpaceType = "AMB",
					Sequence = 1,
					IsPrimitive = false
				}
			});

			_capDetailList.Add(new CapacityDetail
			{
				_capType = "Minivan",
				_stc = new NSpaceTypeCapacity
				{
					Capapcity = 6,
					SpaceType = "AMB",
					Sequence = 1,
					IsPrimitive = false
				}
			});

			_capDetailList.Add(new CapacityDetail
			{
				_capType = "WCH Van",
				_stc = new NSpaceTypeCapacity
				{
					Capapcity = 2,
					SpaceType = "AMB",
					Sequence = 1,
					IsPrimitive = false
				}
			});

			_capDetailList.Add(new CapacityDetail
			{
				_capType = "WCH Van",
				_stc = new NSpaceTypeCapacity
				{
					Capapcity = 1,
					SpaceType = "WCH",
					Sequence = 1,
					IsPrimitive = false
				}
			});

			_capDetailList.Add(new CapacityDetail
			{
				_capType = "STR Van",
				_stc = new NSpaceTypeCapacity
				{
					Capapcity = 1,
					SpaceType = "STR",
					Sequence = 1,
					IsPrimitive = false
				}
			});

			_capDetailList.Add(new CapacityDetail
			{
				_capType = "STR Van",
				_stc = new NSpaceTypeCapacity
				{
					Capapcity = 2,
					SpaceType = "AMB",
					Sequence = 1,
					IsPrimitive = false
				}
			});

			_capDetailList.Add(new CapacityDetail
			{
				_capType = "Bus",
				_stc = new NSpaceTypeCapacity
				{
					Capapcity = 12,
					SpaceType = "AMB",
					Sequence = 1,
					IsPrimitive = false
				}
			});
		}

        /// <summary>
        /// Starts the billing chain. It reads billing items, then funding sources, then each
        /// source's existing billing items. Missing sources are added and fetched again, Base Rate
        /// and Mileage are ensured, and finally each funding-source rate is added one by one.
        /// </summary>
        public void GetBillingInfo()
        {
            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetBillingItemsCompleted += GetBillingItemsProxy_GetBillingItemsCompleted;
            client.GetBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }
        void GetBillingItemsProxy_GetBillingItemsCompleted(object sender, SVServiceReference.GetBillingItemsCompletedEventArgs e)
        {
            _billingItemList = e.Result;
            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetFundingSourcesCompleted += GetFundingSourceProxy_GetFundingSourcesCompleted;
            client.GetFundingSourcesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        void GetFundingSourceProxy_GetFundingSourcesCompleted(object sender, SVServiceReference.GetFundingSourcesCompletedEventArgs e)
        {
            _fsList = e.Result;
            // Restarting at 0 makes the per-source loop cover the list just received.
            _fsArrayIndex = 0;
            GetNextFundingSourceBillingItems();
        }

        private void GetNextFundingSourceBillingItems()
        {
            if ((_fsList != null) && (_fsList.Count() > _fsArrayIndex))
            {
                FundingSource fs = _fsList[_fsArrayIndex];
                SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.GetFundingSourceBillingItemsCompleted += GetFundingSourceBillingItemsProxy_GetFundingSourceBillingItemsCompleted;
                // The window runs from the client's current time to DateTime.MaxValue, both sent
                // as ToString text in the current culture's format.
                client.GetFundingSourceBillingItemsAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId,
                    _fsList[_fsArrayIndex].FundingSourceId,
                    UtilTool.NowForClient().ToString(),
                    DateTime.MaxValue.ToString());

            }
            else
            {
                _fundingSourceToAddList = new List<FundingSource>();
                // Charge sources with no exact name match on the server are queued once each,
                // however many charges name them.
                foreach (var item in _spaceTypeCharges)
                {
                    var knownCount = _fsList.Where(x => x.Name == item.FundingSource).Count();
                    if (knownCount == 0)
                    {
                        var pendingCount = _fundingSourceToAddList.Where(x => x.Name == item.FundingSource).Count();
                        if (pendingCount == 0)
                        {
                            _fundingSourceToAddList.Add(new FundingSource { Name = item.FundingSource });
                        }
                    }
                }

                if (_fundingSourceToAddList.Count() > 0)
                {
                    AddNextFundingSourceForBilling();
                }
                else
                {
                    this.AddBillingItems();
                }
            }
        }

        private void AddBillingItems()
        {
            _billingItemToAdd = new List<BillingItem>();
            // Base Rate (UNIT) and Mileage (MILE) are created only when no item with that exact
            // description exists.
            if (_billingItemList.Where(x => x.Description == "Base Rate").Count() == 0)
            {
                _billingItemToAdd.Add(new BillingItem
                {
                    Description = "Base Rate",
                    Unit = "UNIT" 
                });
            }
            if (_billingItemList.Where(x => x.Description == "Mileage").Count() == 0)
            {
                _billingItemToAdd.Add(new BillingItem { Description = "Mileage", Unit = "MILE" } );
            }
            if (_billingItemToAdd.Count() > 0)
            {
                this.AddNextBillingItem();
            }
            else
            {
                this.AddFundingSourceBillingItems();
            }
        }
        private void AddNextBillingItem()
        {
            if (_billingItemToAdd.Count > 0)
            {
                var item = _billingItemToAdd[0];
                _billingItemToAdd.RemoveAt(0);
                var client = ((App)Application.Current).GetSVServiceClient();
                client.AddNewBillingItemCompleted += AddBillingItemProxy_AddNewBillingItemCompleted;
                client.AddNewBillingItemAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, item, ((App)Application.Current).User.Email);
            }
            else
            {
                // After the last add, billing items are fetched again so the new items carry
                // server ids.
                SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.GetBillingItemsCompleted += GetRecentBillingItemProxy_GetBillingItemsCompleted;
                client.GetBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            }
        }

        void GetRecentBillingItemProxy_GetBillingItemsCompleted(object sender, SVServiceReference.GetBillingItemsCompletedEventArgs e)
        {
            _billingItemList = e.Result;
            this.AddFundingSourceBillingItems();
        }
        /// <summary>
        /// First throws unless both items exist, which the earlier steps ensure. Mileage Fee maps
        /// to Mileage and any other charge to Base Rate. Charges whose source name is not on the
        /// server are skipped. The first charge per item, space type and source wins: two groups
        /// both named "Other" become "Private Pay", and only the first group's rates are kept.
        /// </summary>
        private void AddFundingSourceBillingItems()
        {
            var baseBI = _billingItemList.Where(x => x.Description == "Base Rate").First();
            var mileBI = _billingItemList.Where(x => x.Description == "Mileage").First();
            
            _FSbillingItemsToAdd = new List<FundingSourceBillingItem>();
            foreach (var item in _spaceTypeCharges)
            {
                var fs = _fsList.Where(x => x.Name == item.FundingSource).FirstOrDefault();
                if (fs != null)
                {

                    var biId = 0;
                    if (item.ChargeType == "Mileage Fee")
                    {
                        biId = mileBI.BillingItemsId;
                    }
                    else
                    {
                        biId = baseBI.BillingItemsId;
                    }
                    var currCount = _FSbillingItemsToAdd.Where(x => x.BillingItemId == biId &&x.SpaceType == item.SpaceType && x.FundingSourceId == fs.FundingSourceId).Count();
                    if(currCount == 0)
                    { 
                        var fsBillingItem = new FundingSourceBillingItem
                        {
                            Rate = item.ChargeAmount,
                            FromDate = UtilTool.NowForClient().Date,
                            ToDate = DateTime.MaxValue,
                            Description = item.ChargeType,
                            SpaceType = item.SpaceType,
                            FundingSourceId = fs.FundingSourceId,
                            BillingItemId = biId,
                            IsDefault = true
                        };

                        _FSbillingItemsToAdd.Add(fsBillingItem);
                    }
                }
            }

            if(_FSbillingItemsToAdd.Count() > 0)
            {
                this.AddNextFundingSourceBillingItem();
            }


        }

        /// <summary>
        /// Sends one rate and removes it. The completion handler calls back here until the queue is
        /// empty.
        /// </summary>
        public void AddNextFundingSourceBillingItem()
        {
            if (_FSbillingItemsToAdd.Count > 0)
            {
                var item = _FSbillingItemsToAdd[0];
                this._FSbillingItemsToAdd.RemoveAt(0);
                var client = ((App)Application.Current).GetSVServiceClient();
                client.AddNewFundingSourceBillingItemCompleted += AddNewFSBillingItemProxy_AddNewFundingSourceBillingItemCompleted;
                client.AddNewFundingSourceBillingItemAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId,
                    item,
                    ((App)Application.Current).User.Email);
            }
        }

        void AddNewFSBillingItemProxy_AddNewFundingSourceBillingItemCompleted(object sender, SVServiceReference.AddNewFundingSourceBillingItemCompletedEventArgs e)
        {
            this.AddNextFundingSourceBillingItem();
        }
        /// <summary>
        /// New funding sources are added one at a time. The list is then fetched again, so rates
        /// built afterwards can use the new ids.
        /// </summary>
        private void AddNextFundingSourceForBilling()
        {
            if (_fundingSourceToAddList.Count > 0)
            {
                FundingSource fs = _fundingSourceToAddList[0];
                _fundingSourceToAddList.RemoveAt(0);
                SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.AddNewFundingSourceCompleted += AddNewFSForBillingProxy_AddNewFundingSourceCompleted;
                client.AddNewFundingSourceAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fs, ((App)Application.Current).User.Email);
            }
            else
            {
                SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.GetFundingSourcesCompleted += ReadFSProxy_GetFundingSourcesCompleted;
                client.GetFundingSourcesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            }
        }

        void ReadFSProxy_GetFundingSourcesCompleted(object sender, SVServiceReference.GetFundingSourcesCompletedEventArgs e)
        {
            // With the ids refreshed, the chain continues by ensuring the two billing items exist.
            _fsList = e.Result;
            AddBillingItems();
        }

        void  AddBillingItemProxy_AddNewBillingItemCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.AddNextBillingItem();
        }

        void AddNewFSForBillingProxy_AddNewFundingSourceCompleted(object sender, SVServiceReference.AddNewFundingSourceCompletedEventArgs e)
        {
            this.AddNextFundingSourceForBilling();
        }

        /// <summary>
        /// Appends this source's existing items, then advances the cursor and asks for the next
        /// source. Past the last source, GetNextFundingSourceBillingItems moves on to adding
        /// missing sources.
        /// </summary>
        void GetFundingSourceBillingItemsProxy_GetFundingSourceBillingItemsCompleted(object sender, SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            if (_billingItemListBilling == null)
            {
                _billingItemListBilling = new ObservableCollection<FundingSourceBillingItem>();
            }
            foreach (FundingSourceBillingItem fsbi in e.Result)
            {
                _billingItemListBilling.Add(fsbi);
            }
            _fsArrayIndex++;
            GetNextFundingSourceBillingItems();

        }
        private void AddRequiredBillingInfo() { }

        /// <summary>
        /// Editable user row. Each setter raises PropertyChanged with its property name, and the
        /// IEditableObject members do nothing.
        /// </summary>
        public class User: INotifyPropertyChanged, IEditableObject
		{
			bool _wasError;
			public bool WasError { get { return _wasError; } set { _wasError = value; OnPropertyChanged("WasError"); } }
			string _errorMessage;
			public string ErrorMessage { get { return _errorMessage; } set { _errorMessage = value; OnPropertyChanged("ErrorMessage"); } }
			[Display(Name = "FirstName", Description = "Driver for event")]
			string _FirstName;
			public string FirstName { get { return _FirstName; } set { _FirstName = value; OnPropertyChanged("FirstName"); } }
			[Display(Name = "LastName", Description = "Driver for event")]
			string _LastName;
			public string LastName { get { return _LastName; } set { _LastName = value; OnPropertyChanged("LastName"); } }
			[Display(Name = "DLNumber", Description = "Driver for event")]
			string _DLNumber;
			public string DLNumber { get { return _DLNumber; } set { _DLNumber = value; OnPropertyChanged("DLNumber"); } }
			[Display(Name = "DLState", Description = "Driver for event")]
			string _DLState;
			public string DLState { get { return _DLState; } set { _DLState = value; OnPropertyChanged("DLState"); } }
			[Display(Name = "Email", Description = "Driver for event")]
			string _Email;
			public string Email { get { return _Email; } set { _Email = value; OnPropertyChanged("Email"); } }
			[Display(Name = "UserName", Description = "Driver for event")]
			string _UserName;
			public string UserName { get { return _UserName; } set { _UserName = value; OnPropertyChanged("UserName"); } }

			DateTime? _DLExpiration;
			[Display(Name = "DLExpiration", Description = "Driver for event")]
			public DateTime? DLExpiration { get { return _DLExpiration; } set { _DLExpiration = value; OnPropertyChanged("DLExpiration"); } }
			bool _IsDriver;
			public bool IsDriver { get { return _IsDriver; } set { _IsDriver = value; OnPropertyChanged("IsDriver"); } }
			bool _IsDesktopUser;
			public bool IsDesktopUser { get { return _IsDesktopUser; } set { _IsDesktopUser = value; OnPropertyChanged("IsDesktopUser"); } }
			int _EmployeeId;
			public int EmployeeId { get { return _EmployeeId; } set { _EmployeeId = value; OnPropertyChanged("EmployeeId"); } }
			public NEmployee ExistingEmp { get; internal set; }

			public event PropertyChangedEventHandler PropertyChanged;

			protected void OnPropertyChanged(string name)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(name));
				}
			}

			void IEditableObject.BeginEdit()
			{

			}

			void IEditableObject.CancelEdit()
			{

			}

			void IEditableObject.EndEdit()
			{

			}
		}

        /// <summary>
        /// Editable vehicle row. Latitude and Longitude raise no change event. VehicleType and
        /// APIVehicleType announce under "VehcileType" and "APIVehcileType", so a listener must
        /// match those strings.
        /// </summary>
        public class Vehicle : INotifyPropertyChanged, IEditableObject
        {
            bool _wasError;
            public bool WasError { get { return _wasError; } set { _wasError = value; OnPropertyChanged("WasError"); } }
            string _errorMessage;
            public string ErrorMessage { get { return _errorMessage; } set { _errorMessage = value; OnPropertyChanged("ErrorMessage"); } }
            string _Name;
            public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
            string _VehicleType;
            public string VehicleType { get { return _VehicleType; } set { _VehicleType = value; OnPropertyChanged("VehcileType"); } }
            string _APIVehicleType;
            public string APIVehicleType { get { return _APIVehicleType; } set { _APIVehicleType = value; OnPropertyChanged("APIVehcileType"); } }
            string _GarageAddress;
            public string GarageAddress { get { return _GarageAddress; } set { _GarageAddress = value; OnPropertyChanged("GarageAddress"); } }
            string _GarageCity;
            public string GarageCity { get { return _GarageCity; } set { _GarageCity = value; OnPropertyChanged("GarageCity"); } }
            string _GarageState;
            public string GarageState { get { return _GarageState; } set { _GarageState = value; OnPropertyChanged("GarageState"); } }
            string _GarageZip;
            public string GarageZip { get { return _GarageZip; } set { _GarageZip = value; OnPropertyChanged("GarageZip"); } }
            string _VIN;
            public string VIN { get { return _VIN; } set { _VIN = value; OnPropertyChanged("VIN"); } }
            string _LPNumber;
            public string LPNumber { get { return _LPNumber; } set { _LPNumber = value; OnPropertyChanged("LPNumber"); } }
            string _LPState;
            public string LPState { get { return _LPState; } set { _LPState = value; OnPropertyChanged("LPState"); } }
            string _Color;
            public string Color { get { return _Color; } set { _Color = value; OnPropertyChanged("Color"); } }
            string _Model;
            public string Model { get { return _Model; } set { _Model = value; OnPropertyChanged("Model"); } }
            string _Make;
            public string Make { get { return _Make; } set { _Make = value; OnPropertyChanged("Make"); } }
            string _Year;
            public string Year { get { return _Year; } set { _Year = value; OnPropertyChanged("Year"); } }

            bool _Monday;
            public bool Monday { get { return _Monday; } set { _Monday = value; OnPropertyChanged("Monday"); } }
            bool _Tuesday;
            public bool Tuesday { get { return _Tuesday; } set { _Tuesday = value; OnPropertyChanged("Tuesday"); } }
            bool _Wednesday;
            public bool Wednesday { get { return _Wednesday; } set { _Wednesday = value; OnPropertyChanged("Wednesday"); } }
            bool _Thursday;
            public bool Thursday { get { return _Thursday; } set { _Thursday = value; OnPropertyChanged("Thursday"); } }
            bool _Friday;
            public bool Friday { get { return _Friday; } set { _Friday = value; OnPropertyChanged("Friday"); } }
            bool _Saturday;
            public bool Saturday { get { return _Saturday; } set { _Saturday = value; OnPropertyChanged("Saturday"); } }
            bool _Sunday;
            public bool Sunday { get { return _Sunday; } set { _Sunday = value; OnPropertyChanged("Sunday"); } }
            public double Latitude { get; set; }
            public double Longitude { get; set; }

            bool _Geocoded;
            public bool Geocoded { get { return _Geocoded; } set { _Geocoded = value; OnPropertyChanged("Geocoded"); } }

            string _MDCId;
            public string MDCID { get { return _MDCId; } set { _MDCId = value; OnPropertyChanged("MDCID"); } }
            string _CapacityType;
            public string CapacityType { get { return _CapacityType; } set { _CapacityType = value; OnPropertyChanged("CapacityType"); } }


            public event PropertyChangedEventHandler PropertyChanged;

            public void OnPropertyChanged(string name)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                // While the application's AreScheduling flag is set, no change events go out, so
                // edits then trigger no lookups.
                if ((handler != null) && (!((App)Application.Current).AreScheduling))
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }

            void IEditableObject.BeginEdit()
            {

            }

            void IEditableObject.CancelEdit()
            {

            }

            void IEditableObject.EndEdit()
            {

            }
        }

#pragma warning disable
        /// <summary>
        /// Target type for the System.Text.Json call in TestLPAPI. With default options, JSON keys
        /// must match these property names exactly, case included.
        /// </summary>
        public class APIVehicleInfo
        {
            public string VehicleDescriptor { get; set; }
            public string Make { get; set; }
            public string ManufacturerName { get; set; }
            public string Model { get; set; }
            public string ModelYear { get; set; }
            public string PlantCity { get; set; }
            public string VehicleType { get; set; }
            public string PlantCountry { get; set; }
            public string PlantState { get; set; }
            public string BodyClass { get; set; }
            public string Doors { get; set; }
            public string GrossVehicleWeightRatingFrom { get; set; }
            public string GrossVehicleWeightRatingTo { get; set; }
            public string BedType { get; set; }
            public string CabType { get; set; }
            public string TrailerTypeConnection { get; set; }
            public string TrailerBodyType { get; set; }
            public string SteeringLocation { get; set; }
            public string EVDriveUnit { get; set; }
            public string EngineModel { get; set; }
            public string FuelTypePrimary { get; set; }
            public string ElectrificationLevel { get; set; }
            public string SeatBeltType { get; set; }
            public string OtherRestraintSystemInfo { get; set; }
            public string FrontAirBagLocations { get; set; }
            public string KneeAirBagLocations { get; set; }
            public string SideAirBagLocations { get; set; }
            public string NCSABodyType { get; set; }
            public string NCSAMake { get; set; }
            public string NCSAModel { get; set; }
            public string BusFloorConfigurationType { get; set; }
            public string BusType { get; set; }
            public string CustomMotorcycleType { get; set; }
            public string MotorcycleSuspensionType { get; set; }
            public string MotorcycleChassisType { get; set; }
            public string VIN { get; set; }
            public string LicensePlate { get; set; }
        }
#pragma warning restore
    }
}
