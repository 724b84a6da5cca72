/*
 * Wraps the MAS API. It opens and closes a session, pulls trip rosters and turns each leg into a
 * LogisticareImportTrip record, pushes drivers and vehicles, attests finished trips, and sends
 * corrections, turnbacks and GPS milestones. StartSession has to succeed first, because it stores
 * the authentication string and session identifier that the later requests embed. Most calls build
 * an XML string by hand and send it through MASRequest, which posts it to the MASAPIUri endpoint
 * and deserializes the reply as XML or JSON. Import records carry an "invoice;leg" key that
 * InvoiceAttestInternal and ResubmitTrips split apart again, and driver and vehicle Ids returned
 * by the API are saved as broker settings through the App.Current service clients.
 */
using CymeVel.Model;
using CymeVel.Model.MASAPI;
using Newtonsoft.Json;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace CymeVel.Tools.MASAPI
{
    /// <summary>
    /// Holds one session's state. Until StartSession returns true, _auth and _sessionId are null,
    /// and the requests built here concatenate them as empty text.
    /// </summary>
    public class MASAPITool
    {
        #region Vars
        /// <summary>
        /// Authentication string, stored by StartSession only on success. It is sent again in the
        /// PullRoster, endSession and InvoiceAttest requests.
        /// </summary>
        string _auth;
        /// <summary>
        /// Session identifier returned by StartSession. Every XML request except startSession
        /// embeds it; the GPS milestone payloads in ResubmitTrips use their token parameter
        /// instead.
        /// </summary>
        string _sessionId;
        /// <summary>
        /// Read-only view of the current session identifier; null before a successful StartSession.
        /// </summary>
        public string SessionId
        {
            get
            {
                return this._sessionId;
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes the MAS API Tool.
        /// </summary>
        public MASAPITool()
        {

        }

        #endregion

        #region Trips

        /// <summary>
        /// Pulls the roster with the version 3 PullRoster request, sending updMode as the status
        /// element; the bool overload below uses the tripRoster request and a JSON reply instead.
        /// </summary>
        internal async Task<List<LogisticareImportTrip>> GetTrips(DateTime forDateTime, int updMode)
        {
            return await GetTripsInternal(forDateTime, updMode);
        }

        /// <summary>
        /// Builds a PullRoster request whose start and end dates are the same day, so one call
        /// covers exactly forDate, then turns every leg of each kept trip into its own import
        /// record.
        /// </summary>
        private async Task<List<LogisticareImportTrip>> GetTripsInternal(DateTime forDate, int updMode)
        {
            List<LogisticareImportTrip> trips = new List<LogisticareImportTrip>();
            // Both dates use MM-dd-yyyy, so any time part of forDate is dropped.
            string sDt = forDate.ToString("MM-dd-yyyy");
            string eDt = forDate.ToString("MM-dd-yyyy");
            string updM = updMode.ToString();

            string req = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<TPRequest>" +
                "<authentication>" + _auth + "</authentication>" +
                "<PullRoster version=\"3\">" +
                "<sessionIdentifier>" + _sessionId + "</sessionIdentifier>" +
                "<attributes>" +
                "<startdate>" + sDt + "</startdate>" +
                "<enddate>" + eDt + "</enddate>" +
                "<status>" + updM + "</status>" +
                "<standingorder>No</standingorder>" +
                "</attributes>" +
                "</PullRoster>" +
                "</TPRequest>";

            // Sent with useJSON left false, so XmlSerializer reads the reply into
            // TPGetTripsResponse.
            TPGetTripsResponse resp = await MASRequest<TPGetTripsResponse>(req);

            const string BILLING_TYPE_MEDICAID = "1";

            // A status other than 1000, or a reply with no trips, gives back an empty list rather
            // than an error.
            if (resp.response.responseStatus == "1000" && resp.response.trips.Count() > 0)
            {
                // Only trips whose customer trip_status equals "1" are kept; ToList takes the
                // filtered result before the nested loops run.
                foreach (MASTrip trp in resp.response.trips.Where(x => x.customer.trip_status == BILLING_TYPE_MEDICAID).ToList())
                {
                    foreach (MASLeg leg in trp.legs)
                    {
                        LogisticareImportTrip newTrip = new LogisticareImportTrip();
                        // AuthNo joins the invoice number and leg Id with a semicolon, so invoice
                        // 5001 and leg 2 give "5001;2". InvoiceAttestInternal and ResubmitTrips
                        // split on that semicolon and need exactly two parts.
                        newTrip.AuthNo = trp.customer.invoice_number + ";" + leg.leg_id;
                        newTrip.PickupAddress = leg.pickup_address;
                        newTrip.PickupAddress1 = leg.pickup_detail;
                        newTrip.PickupCity = leg.pickup_city;
                        newTrip.PickupState = leg.pickup_state;
                        newTrip.PickupZip = leg.pickup_zip;
                        newTrip.DropoffAddress = leg.dropoff_address;
                        newTrip.DropoffAddress1 = leg.dropoff_detail;
                        newTrip.DropoffCity = leg.dropoff_city;
                        newTrip.DropoffState = leg.dropoff_state;
                        newTrip.DropoffZip = leg.dropoff_zip;
                        newTrip.ImportMiles = (double)leg.mileage;
                        newTrip.PickupComment = leg.instructions;

                        // A birthdate that does not parse leaves DOB at its default instead of
                        // failing the import.
                        if (DateTime.TryParse(trp.customer.birthdate, out DateTime dateOfBirth))
                        {
                            newTrip.DOB = dateOfBirth;
                        }
                        // Formats as "last,first middle", the order MASTripImportTool.ParseName
                        // reads; Trim only drops a trailing space when the middle name is empty.
                        newTrip.CustomerName = string.Format("{0},{1} {2}", trp.customer.recipient_last, trp.customer.recipient_first, trp.customer.recipient_middle).Trim();
                        newTrip.HomePhone = trp.customer.recipient_phone;
                        // ServiceDate must be set before the two FormatTime calls below, which
                        // take their date from it; an unparsable pickup_date leaves ServiceDate at
                        // its default, and FormatTime then builds on that default date.
                        if (DateTime.TryParse(leg.pickup_date, out DateTime serviceDate))
                        {
                            newTrip.ServiceDate = serviceDate.Date;
                        }
                        newTrip.PickupReqTime = FormatTime(newTrip.ServiceDate, leg.pickup_time);
                        newTrip.DropoffNoLaterThan = FormatTime(newTrip.ServiceDate, leg.dropoff_time);
                        newTrip.ClientCode = trp.customer.medicaid_number;
                        newTrip.Gender = trp.customer.gender;
                        // Any transport type containing WHEELCHAIR, in any case, maps to WCH and
                        // everything else to AMB; unlike GetMASSpaceType, no stretcher value comes
                        // out here.
                        newTrip.SpaceType = (trp.customer.transport_type.ToUpper().Contains("WHEELCHAIR")) ? "WCH" : "AMB";

                        trips.Add(newTrip);
                    }
                }
            }
            return trips;
        }

        /// <summary>
        /// Get trip records and convert to GalbeVan record format for importing when all Trips are submitted
        /// </summary>
        /// <param name="forDateTime">The date to retrieve</param>
        /// <param name="changedSinceLastViewed">MAS Flag for last viewed status</param>
        /// <returns></returns>
        internal async Task<List<LogisticareImportTrip>> GetTrips(DateTime forDateTime, bool changedSinceLastViewed)
        {
            // Passes straight through to the bool overload of GetTripsInternal.
            return await this.GetTripsInternal(forDateTime, changedSinceLastViewed);
        }
        /// <summary>
        /// Gets the trips for a specified date
        /// </summary>
        /// <param name="forDate">The date to get for</param>
        /// <param name="changedSinceLastViewed">Changed Since Last Viewed</param>
        /// <returns></returns>
        async Task<List<LogisticareImportTrip>> GetTripsInternal(DateTime forDate, bool changedSinceLastViewed)
        {
            // Builds a version 1 tripRoster request for a single date and maps each accepted item
            // to a LogisticareImportTrip, filling coordinates, cost and a comment built from its
            // instructions.
            List<LogisticareImportTrip> trips = new List<LogisticareImportTrip>();

            var date = forDate.ToString("MM-dd-yyyy");
            // The flag goes out as 1 or 0, not true or false.
            var changedSinceLastViewedValue = changedSinceLastViewed ? 1 : 0;

            // Build request
            string req = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                         "<TPRequest>" +
                            "<tripRoster version=\"1\">" +
                                "<sessionIdentifier>" + this._sessionId + "</sessionIdentifier>" +
                                "<tripDate>" + date + "</tripDate>" +
                                "<changedSinceLastViewed>" + changedSinceLastViewedValue.ToString() + "</changedSinceLastViewed>" +
                            "</tripRoster>" +
                         "</TPRequest>";

            // Make request and use response
            MASTripRosterRequest response = await this.MASRequest<MASTripRosterRequest>(req, true);
            // The request body is still XML, but useJSON true asks for a JSON reply that
            // Newtonsoft maps onto MASTripRosterRequest. A status other than 1000, or no trips,
            // returns an empty list.
            if (response.TPResponse.tripRoster.responseStatus == "1000" && response.TPResponse.tripRoster.trips.Count() > 0)
            {
                // Only items whose tripLegStatus is "1" are considered, and each accepted item
                // yields exactly one record.
                List<Trip> tripsList = response.TPResponse.tripRoster.trips.Where(x => x.tripLegStatus == "1").ToList();
                foreach (Trip trip in tripsList)
                {
                    // Each TryParse below overwrites this value, and only a successful parse is
                    // copied into the record.
                    DateTime parsedDatetime = DateTime.Now;
                    // A record is created for every item, but it is added to trips only when the
                    // status test below passes.
                    LogisticareImportTrip impTrip = new LogisticareImportTrip();
                    // A missing status counts as eligible. Otherwise the status must contain
                    // "ELIGIBLE" in any case, but not "INELIGIBLE".
                    if (trip.status is null || (trip.status.ToUpper().Contains("ELIGIBLE") && !trip.status.ToUpper().Contains("INELIGIBLE")))
                    {
                        // Same "invoice;leg" AuthNo layout as the int overload, which
                        // InvoiceAttestInternal and ResubmitTrips later split on the semicolon.
                        impTrip.AuthNo = trip.invoiceNumber + ";" + trip.tripLegId;
                        impTrip.PickupAddress = trip.pickupAddress.address;
                        impTrip.PickupAddress1 = trip.pickupAddress.address2;
                        impTrip.PickupCity = trip.pickupAddress.city;
                        impTrip.PickupState = trip.pickupAddress.state;
                        impTrip.PickupZip = trip.pickupAddress.zip;
                        impTrip.DropoffAddress = trip.dropoffAddress.address;
                        impTrip.DropoffAddress1 = trip.dropoffAddress.address2;
                        impTrip.DropoffCity = trip.dropoffAddress.city;
                        impTrip.DropoffState = trip.dropoffAddress.state;
                        impTrip.DropoffZip = trip.dropoffAddress.zip;

                        double pickLat = 0;
                        double pickLon = 0;
                        double dropLat = 0;
                        double dropLon = 0;
                        // A missing or unparsable coordinate stays 0 instead of stopping the
                        // import.
                        Double.TryParse(trip.pickupAddress.lat, out pickLat);
                        Double.TryParse(trip.pickupAddress.lon, out pickLon);
                        Double.TryParse(trip.dropoffAddress.lat, out dropLat);
                        Double.TryParse(trip.dropoffAddress.lon, out dropLon);

                        impTrip.PickupLat = pickLat;
                        impTrip.PickupLon = pickLon;
                        impTrip.DropoffLat = dropLat;
                        impTrip.DropoffLon = dropLon;

                        double miles = 0;
                        // Empty mileage and text that fails to parse both leave ImportMiles at 0.
                        if (!string.IsNullOrEmpty(trip.legMileage))
                        {
                            Double.TryParse(trip.legMileage, out miles);
                        }
                        impTrip.ImportMiles = miles;

                        // CreateComment flattens the instructions object into one comma-separated
                        // line that becomes the pickup comment.
                        impTrip.PickupComment = CreateComment(trip);

                        if (DateTime.TryParse(trip.DOB, out parsedDatetime))
                        {
                            impTrip.DOB = parsedDatetime;
                        }

                        //Customer cost
                        decimal tripCost = 0.0M;
                        // Leg cost is parsed as a decimal, and is 0 when absent or unparsable.
                        if (!string.IsNullOrEmpty(trip.legCost))
                        {
                            decimal.TryParse(trip.legCost, out tripCost);
                        }

                        impTrip.TripCost = tripCost;

                        // Each pair of spaces becomes one, and a run of three becomes two, since
                        // Replace makes a single pass. These assignments change the fields on the
                        // response object itself.
                        trip.firstName = trip.firstName.Replace("  ", " ");
                        trip.lastName = trip.lastName.Replace("  ", " ");
                        // Same "last,first middle" layout as the int overload, using middleInitial
                        // as the third part.
                        impTrip.CustomerName = $"{trip.lastName},{trip.firstName} {trip.middleInitial}".Trim();
                        impTrip.HomePhone = trip.recipientPhone;
                        // ServiceDate must be set before the FormatTime calls, which combine its
                        // date with the four-digit pickup and dropoff times.
                        if (DateTime.TryParse(trip.pickupDate, out parsedDatetime))
                        {
                            impTrip.ServiceDate = parsedDatetime.Date;
                        }
                        impTrip.PickupReqTime = this.FormatTime(impTrip.ServiceDate, trip.pickupTime);
                        impTrip.DropoffNoLaterThan = this.FormatTime(impTrip.ServiceDate, trip.dropoffTime);
                        impTrip.ClientCode = trip.medicaidNumber;
                        impTrip.Gender = trip.gender;
                        // Unlike the int overload, serviceType is matched whole rather than by
                        // substring, and stretcher legs can map to STR.
                        impTrip.SpaceType = this.GetMASSpaceType(trip.serviceType);

                        trips.Add(impTrip);
                    }
                }
            }

            return trips;
        }

        /// <summary>
        /// Get the space type that MAS DOT USES for serviceType in the Logisticare API 
        /// </summary>
        /// <param name="serviceType">The service type which is mapped to MAS DOT spacetypes</param>
        /// <returns></returns>
        public string GetMASSpaceType(string serviceType)
        {
            // Matching ignores case, so "WHEELCHAIR" and "wheelchair" both give WCH; any other
            // value, including an empty string, falls through to AMB.
            if (serviceType.Equals("Wheelchair", StringComparison.OrdinalIgnoreCase))
            {
                return "WCH";
            }
            else if (serviceType.Equals("Stretcher", StringComparison.OrdinalIgnoreCase))
            {
                return "STR";
            }
            return "AMB";
        }

        /// <summary>
        /// Creates a comment from Instructions object
        /// </summary>
        /// <param name="trip"></param>
        /// <returns></returns>
        private string CreateComment(Trip trip)
        {
            // Collects one "Label: value" entry for each instruction that has a value, then joins
            // them with ", "; with no entries the result stays the empty string.
            string comment = string.Empty;
            Instructions commentObj = trip.instructions;

            List<string> commentsList = new List<string>();

            //Enrollee on oxygen
            if (commentObj.enrolleeOnOxygen.HasValue)
            {
                // Nullable values print through ToString, so a bool shows as True or False and a
                // number as its digits.
                commentsList.Add($"Enrollee On Oxygen: {commentObj.enrolleeOnOxygen.ToString()}");
            }
            //Vendor supplies
            if (commentObj.vendorSuppliesOxygen.HasValue)
            {
                commentsList.Add($"Vendor Supplies Oxygen: {commentObj.vendorSuppliesOxygen}");
            }
            //Additional rider
            if (commentObj.additionalRiders.HasValue)
            {
                commentsList.Add($"Additional Riders: {commentObj.additionalRiders.ToString()}");
            }
            if (commentObj.carSeats.HasValue)
            {
                commentsList.Add($"Car Seats: {commentObj.carSeats.ToString()}");
            }
            if (commentObj.serviceAnimal.HasValue)
            {
                commentsList.Add($"Service Animal: {commentObj.serviceAnimal.ToString()}");
            }
            // enrolleeWeight and wheelchairType are objects rather than nullable values, so they
            // are tested against null and their value member is printed.
            if (commentObj.enrolleeWeight != null)
            {
                commentsList.Add($"Enrollee Weight: {commentObj.enrolleeWeight.value}");
            }
            if (commentObj.stairsOverLimit.HasValue)
            {
                commentsList.Add($"Stairs Over Limit: {commentObj.stairsOverLimit.ToString()}");
            }
            if (commentObj.wheelchairType != null)
            {
                commentsList.Add($"Wheelchair Type: {commentObj.wheelchairType.value}");
            }
            if (commentObj.orthoCushion.HasValue)
            {
                commentsList.Add($"Ortho Cushion: {commentObj.orthoCushion.ToString()}");
            }

            // The first entry starts the string and each later one is appended after a comma, so
            // oxygen true and two car seats give "Enrollee On Oxygen: True, Car Seats: 2".
            foreach (string commentItem in commentsList)
            {
                if (String.IsNullOrEmpty(comment))
                {
                    comment = commentItem;
                }
                else
                {
                    comment = $"{comment}, {commentItem}";
                }
            }

            return comment;
        }

        /// <summary>
        /// Formats the time from the Logisticare format to a valid DateTime format
        /// </summary>
        /// <param name="serviceDate">The service date</param>
        /// <param name="timeString">The time string value to convert</param>
        /// <returns></returns>
        private DateTime FormatTime(DateTime serviceDate, string timeString)
        {
            // If the time is not exactly four characters after trimming, or does not parse, this
            // fallback value is returned rather than an exception thrown.
            DateTime returnDateTime = new DateTime(1900, 1, 1);
            string trimmedString = timeString.Trim();
            // Expects an HHmm string: "0930" becomes "<service date in short form> 09:30:00.000",
            // which parses back to 9:30 on the service date. Values such as "930" or "09:30" fail
            // the length test and get the fallback.
            if (trimmedString.Length == 4)
            {
                // ToShortDateString and TryParse both follow the current culture, so the date text
                // is written and read under the same settings.
                trimmedString = $"{serviceDate.ToShortDateString()} {trimmedString.Substring(0, 2)}:{trimmedString.Substring(2, 2)}:00.000";
                DateTime newTime;
                if (DateTime.TryParse(trimmedString, out newTime))
                {
                    returnDateTime = newTime;
                }
            }

            return returnDateTime;
        }
        #endregion

        #region Connect

        /// <summary>
        /// Starts a MAS Session and returns a boolean value
        /// </summary>
        /// <param name="auth"></param>
        /// <returns></returns>
        public async Task<bool> StartSession(string auth)
        {
            // Build request
            string req = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                         "<TPRequest>" +
                            "<authentication>" + auth + "</authentication>" +
                            "<startSession>" +
                                "<attributes />" +
                            "</startSession>" +
                         "</TPRequest>";

            // Make request and use response
            TPStartSessionResponse response = await this.MASRequest<TPStartSessionResponse>(req, false);

            // Success needs a non-null inner response with status 1000; a failed call leaves any
            // earlier _auth and _sessionId as they were.
            bool success = response.response != null && response.response.responseStatus == "1000";

            if (success)
            {
                // Set only here, and later requests concatenate these two fields, so they must be
                // filled before any trip, driver or vehicle call.
                _auth = auth;
                _sessionId = response.response.sessionIdentifier;
            }

            return success;
        }

        /// <summary>
        /// Ends a MAS Session and returns a boolean value
        /// </summary>
        /// <returns></returns>
        public async Task<bool> EndSession()
        {
            // Sends the stored auth and session Id; nothing here clears them afterwards, so the
            // instance keeps the ended session's values.
            string req = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                         "<TPRequest>" +
                            "<authentication>" + _auth + "</authentication>" +
                                "<endSession>" +
                                    "<sessionIdentifier>" + _sessionId + "</sessionIdentifier>" +
                                "</endSession>" +
                         "</TPRequest>";

            // Make request and use response
            TPEndSessionResponse response = await this.MASRequest<TPEndSessionResponse>(req, false);

            // True only when the reply status is 1000.
            return response.response.responseStatus == "1000";
        }
        #endregion


        #region Helper Methods

        /// <summary>
        /// Posts an XML body to the MASAPIUri endpoint and deserializes the reply into T. useJSON
        /// changes only the Accept header and the parser; ContentType stays application/xml either
        /// way. The blocking HttpWebRequest work runs on the thread pool through Task.Run, and any
        /// web or parse exception is rethrown when that task is awaited.
        /// </summary>
        public async Task<T> MASRequest<T>(string req, bool useJSON = false) where T : class
        {
            // Assigned inside the lambda and returned once the task finishes.
            T returnObj = default(T);
            string json = string.Empty;
            var runTask = Task.Run(() =>
            {
                byte[] data = Encoding.UTF8.GetBytes(req);

                // The setting is read from app configuration on every call; if the key is absent,
                // ToString on the null result throws before any request is sent.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["MASAPIUri"].ToString());
                request.Method = "POST";

                if (useJSON)
                {
                    request.Accept = "application/json";
                }
                else
                {
                    request.Accept = "application/xml";
                }
                request.ContentType = "application/xml";
                // ContentLength is the UTF-8 byte count, not the character count, so it matches
                // the bytes written even when the text holds non-ASCII characters.
                request.ContentLength = data.Length;
                var requestStream = request.GetRequestStream();

                requestStream.Write(data, 0, data.Length);
                // The request stream is closed before GetResponse so the whole body has been
                // written when the response is requested.
                requestStream.Close();
                using (var responseStream = new System.IO.StreamReader(request.GetResponse().GetResponseStream()))
                {
                    if (useJSON)
                    {
                        json = responseStream.ReadToEnd();
                        returnObj = JsonConvert.DeserializeObject<T>(json);
                    }
                    else
                    {
                        // XmlSerializer maps the reply's root element onto T, so that element must
                        // match T's XML root mapping or Deserialize throws.
                        XmlSerializer serializer = new XmlSerializer(typeof(T));
                        returnObj = (T)serializer.Deserialize(responseStream);
                    }
                }
            });

            // WhenAll over one task simply waits for it; a fault inside the task is rethrown here
            // to the caller.
            await Task.WhenAll(runTask);
            return returnObj;
        }
        #endregion

        #region Driver & Vehicles

        /// <summary>
        /// Checks each vehicle locally before calling the API; a vehicle failing either check is
        /// reported and never sent. The results for all vehicles are joined one per line.
        /// </summary>
        internal async Task<string> UpdateVehicles(List<Vehicle> selectedVehicles)
        {
            var result = string.Empty;
            foreach (var vehic in selectedVehicles)
            {
                // A newline goes before every vehicle's entry except the first.
                result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                string vehicRegId;
                string vehicExpDate;
                // Registration Id and expiration date come from the licence plate and MASExpDate
                // first, otherwise from key=value pairs in ClientDefined1.
                var hasRegAndExp = GetRegAndExp(vehic, out vehicRegId, out vehicExpDate);
                var isValidCapacityType = GetCapactiyType(vehic);
                if (hasRegAndExp && isValidCapacityType)
                {
                    result += await this.UpdateVehicleInternal(vehic, vehicRegId, vehicExpDate);
                }
                else
                {
                    // Both messages can be added for one vehicle, one after the other on the same
                    // line with no separator.
                    if (!hasRegAndExp)
                    {
                        result += $"Error updating vehicle {vehic.Name.Trim()}. Missing vehicle registration Id or expiration date.";
                    }
                    if (!isValidCapacityType)
                    {
                        result += $"Error updating vehicle {vehic.Name.Trim()}. Invalid capacity type.";
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Invoice Trips
        /// </summary>
        /// <param name="trips"></param>
        /// <returns></returns>
        internal async Task<string> InvoiceTrips(List<LogisticareAPITrip> trips)
        {
            // Each trip is attested, then its result text is saved as a billing-history note. Save
            // errors are gathered separately and appended after all the trip results.
            var result = string.Empty;
            string tripInvoiceResult = string.Empty;
            string errorMessage = string.Empty;
            // ToList loops over a copy, so the caller's list can change during the awaits without
            // breaking the foreach.
            foreach (LogisticareAPITrip trip in trips.ToList())
            {
                result += string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine;
                
                // The attest result text is saved whatever its outcome, so a failed attest is also
                // recorded as a note.
                tripInvoiceResult = await InvoiceAttestInternal(trip);
                result += tripInvoiceResult;
                var saveErrorMessage = await SaveMASTripBillingHistoryAsync(trip, tripInvoiceResult);
                if (!string.IsNullOrEmpty(saveErrorMessage))
                {
                    errorMessage += (string.IsNullOrEmpty(errorMessage) ? string.Empty : Environment.NewLine) + saveErrorMessage;
                }
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                result += string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine;
                result += errorMessage;
            }
            return result;
        }

        private async Task<string> SaveMASTripBillingHistoryAsync(LogisticareAPITrip trip, string note)
        {
            // Filled through the out parameter of the service call; an empty string means the save
            // reported no error.
            string errorMessage = string.Empty;
            ObservableCollection<TripBillingHistory> tbiList = new ObservableCollection<TripBillingHistory>()
            {
                new TripBillingHistory()
                {
                    // A trip without a charge is stored with an amount of 0.
                    Amount = trip.TripCharge.GetValueOrDefault(0.00m),
                    CreDateTime = DateTime.Now,
                    Note = note,
                    TripGUID = trip.TripGUID,
                    Type = TripBillingHistory.BillingHistoryType.Note
                }
            };
            // The service call is synchronous, so it runs on the thread pool; the lambda captures
            // errorMessage, which is read after the await.
            await Task.Run(() =>
            {
                App.Current.GetReportServiceClient().SaveTripBillingHistory(out errorMessage, App.Current.WCFToken, App.Current.User.SVClientId, tbiList, App.Current.User.Email);
            });

            return errorMessage;
        }

        /// <summary>
        /// Update Drivers
        /// </summary>
        /// <param name="selectedDrviers"></param>
        /// <returns></returns>
        internal async Task<string> UpdateDrivers(List<NEmployee> selectedDrviers)
        {
            // Drivers are sent one at a time in list order, and each result goes on its own line.
            var result = string.Empty;
            foreach (var emp in selectedDrviers)
            {
                result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                result += await this.UpdateDriverInternal(emp);
            }
            return result;
        }

        /// <summary>
        /// Gets the MAS registration id and expiration date of the vehicle
        /// </summary>
        /// <param name="vehic"></param>
        /// <returns></returns>
        public static bool GetRegAndExp(Vehicle vehic, out string vehicRegId, out string vehicExpDate)
        {
            // Both outputs start empty, and the method returns true only when both end up
            // non-empty.
            vehicExpDate = vehicRegId = string.Empty;

            // A licence plate together with MASExpDate wins outright; a plate without a date falls
            // through to the ClientDefined1 parsing below.
            if (!string.IsNullOrEmpty(vehic.LicencePlate))
            {
                if (vehic.MASExpDate.HasValue)
                {
                    vehicRegId = vehic.LicencePlate;
                    // This path formats the date as the current culture's short date, while the
                    // ClientDefined1 path always uses MM/dd/yyyy.
                    vehicExpDate = vehic.MASExpDate.Value.ToShortDateString();
                    return true;
                }
            }

            if (!string.IsNullOrEmpty(vehic.ClientDefined1))
            {
                // ClientDefined1 is split on commas and spaces, so
                // "MASREGID=AB12,MASEXPDATE=<date>" yields two pairs. Keys match in any case, a
                // token without exactly one '=' is ignored, and a value containing a space is cut
                // at that space.
                var clientVals = vehic.ClientDefined1.Trim().Split(new[] { ',', ' ' });
                // With fewer than two tokens both keys cannot be present, so parsing is skipped.
                if (clientVals.Count() >= 2)
                {
                    foreach (var clientVal in clientVals)
                    {
                        var clientSubVals = clientVal.Split(new[] { '=' });
                        if (clientSubVals.Count() == 2)
                        {
                            switch (clientSubVals[0].ToUpper().Trim())
                            {
                                case "MASREGID":
                                    vehicRegId = clientSubVals[1].Trim();
                                    break;
                                case "MASEXPDATE":
                                    DateTime parsedDatetime;
                                    // A date that does not parse leaves the expiration empty, so
                                    // the method returns false.
                                    if (DateTime.TryParse(clientSubVals[1], out parsedDatetime))
                                    {
                                        vehicExpDate = parsedDatetime.ToString("MM/dd/yyyy");
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            return (!string.IsNullOrEmpty(vehicRegId) && !string.IsNullOrEmpty(vehicExpDate));
        }

        /// <summary>
        /// Checks whether the vehicle type is a valid MAS capacity type.
        /// </summary>
        /// <param name="vehicle"></param>
        /// <returns></returns>
        private static bool GetCapactiyType(Vehicle vehicle)
        {
            // The type is upper-cased and trimmed before matching, so " wheelchair " is accepted;
            // any type not listed is rejected.
            switch (vehicle.VehicleType.ToUpper().Trim())
            {
                case "AMULANCE":
                case "AMBULANCE":
                case "LIVERY":
                case "PERSONAL CAR":
                case "SPECIALTY":
                case "STRETCHER":
                case "TAXI":
                case "WHEELCHAIR":
                    return true;

                default:
                    return false;
            }
        }

        private async Task<string> UpdateVehicleInternal(Vehicle vehicle, string vehicleRegId, string vehicleExpDate)
        {
            // Client for the local service, used only after a reply with a record, to store the
            // returned vehicle Id.
            var proxy = App.Current.GetSVServiceClient();
            VehicleBrokerSetting vehicSetting = new VehicleBrokerSetting();
            string result = string.Empty;
            // The builder escapes the name, type, registration Id and date with
            // SecurityElement.Escape, so characters such as & and < can't break the XML.
            string req = BuildUpdateVehicleRequest(vehicle, vehicleRegId, vehicleExpDate);

            TPUpdateVehicleResponse response = await this.MASRequest<TPUpdateVehicleResponse>(req, false);
            // With no record the vehicle is not confirmed; even status 1000 with the message
            // Success. is reported as an unknown error, because there is no vehicle Id to store.
            if (response.response.record is null)
            {
                if (response.response.responseStatus == "1000" && response.response.responseMessage.Equals("Success.", StringComparison.OrdinalIgnoreCase))
                {
                    result = "An unkown error has occurred for vehicle \"" + vehicle.Name + ".\" The response came back successful, but there was no data returned.";
                }
                else
                {
                    result = $"Error message: {response.response.responseMessage} - Status: {response.response.responseStatus}";
                }
            }
            else
            {
                // The API's vehicleId is saved under the key "vehicleId" for the local vehicle,
                // through an AddOrUpdate call on the service.
                vehicSetting = new VehicleBrokerSetting()
                {
                    ScheduleViewerClientId = App.Current.User.SVClientId,
                    VehicleId = vehicle.VehicleId,
                    SettingKey = "vehicleId",
                    SettingValue = response.response.record.vehicleId.ToString().Trim(),
                    
                };
                result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                result += $"Vehicle Name: {response.response.record.vehicleName} Update Status: ({response.response.record.updateStatus}) {response.response.responseMessage}";
                proxy.AddOrUpdateVehicleBrokerSetting(App.Current.WCFToken, App.Current.User.SVClientId, vehicSetting);
            }
            return result;
        }

        /// <summary>
        /// Builds the API request to update the vehicle.
        /// </summary>
        /// <param name="vehicle"></param>
        /// <param name="vehicleRegId"></param>
        /// <param name="vehicleExpDate"></param>
        /// <returns></returns>
        private string BuildUpdateVehicleRequest(Vehicle vehicle, string vehicleRegId, string vehicleExpDate)
        {
            // AppendLine puts each element on its own line; the whitespace between elements holds
            // no data.
            StringBuilder vehicleRequest = new StringBuilder();
            vehicleRequest.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            vehicleRequest.AppendLine("<TPRequest>");
            vehicleRequest.AppendLine("<VehicleUpdate version=\"3\">");
            vehicleRequest.AppendLine("<sessionIdentifier>" + _sessionId + "</sessionIdentifier>");
            // Inactive vehicles are sent with status 0 and active ones with 1.
            vehicleRequest.AppendLine("<status>" + (vehicle.Inactive ? "0" : "1") + "</status>");
            vehicleRequest.AppendLine("<vehicleName>" + SecurityElement.Escape(vehicle.Name) + "</vehicleName>");
            vehicleRequest.AppendLine("<vehicleType>" + SecurityElement.Escape(vehicle.VehicleType) + "</vehicleType>");
            vehicleRequest.AppendLine("<registrationId>" + SecurityElement.Escape(vehicleRegId) + "</registrationId>");
            vehicleRequest.AppendLine("<expirationDate>" + SecurityElement.Escape(vehicleExpDate) + "</expirationDate>");
            vehicleRequest.AppendLine("</VehicleUpdate>");
            vehicleRequest.AppendLine("</TPRequest>");

            return vehicleRequest.ToString();
        }

        internal async Task<List<MASDriver>> GetMASDrivers(bool getInactive = false)
        {
            // getInactive is passed through as the disabled flag of the listDrivers request.
            return await this.ListDriversInternal(getInactive);
        }

        /// <summary>
        /// List Drivers
        /// </summary>
        /// <returns></returns>
        private async Task<List<MASDriver>> ListDriversInternal(bool returnDisabled)
        {
            // An unsuccessful reply, meaning a status other than 1000 or a message other than
            // Success. in any case, returns an empty list rather than throwing.
            var masDrivers = new List<MASDriver>();
            var disabledValue = returnDisabled ? 1 : 0;

            var req = this.CreateListDriversRequest(disabledValue);
            var response = await this.MASRequest<TPListDriverResponse>(req, false);
            if (response.response.responseStatus == "1000" && response.response.responseMessage.Equals("Success.", StringComparison.OrdinalIgnoreCase))
            {
                masDrivers.AddRange(response.response.drivers);
            }
            return masDrivers;
        }
        /// <summary>
        /// Creates the Request Xml for List Drivers to obtain all drivers from MAS server.
        /// </summary>
        /// <returns></returns>
        private string CreateListDriversRequest(int disabledValue)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            builder.AppendLine("<TPRequest>");
            builder.AppendLine("<listDrivers version=\"5\">");
            builder.AppendLine("<sessionIdentifier>" + _sessionId + "</sessionIdentifier>");
            // Sent as 1 when returnDisabled is true, else 0.
            builder.AppendLine($"<disabled>{disabledValue}</disabled>");
            builder.AppendLine("</listDrivers>");
            builder.AppendLine("</TPRequest>");
            return builder.ToString();
        }

        internal async Task<List<MASVehicle>> GetMASVehicles()
        {
            return await this.ListVehiclesInternal();
        }

        /// <summary>
        /// List Vehicles
        /// </summary>
        /// <returns></returns>
        private async Task<List<MASVehicle>> ListVehiclesInternal()
        {
            // Same success rule as the driver list: status 1000 and message Success., otherwise an
            // empty list.
            var masVehicles = new List<MASVehicle>();

            var req = this.CreateListVehiclesRequest();
            var response = await this.MASRequest<TPListVehicleResponse>(req, false);
            if (response.response.responseStatus == "1000" && response.response.responseMessage.Equals("Success.", StringComparison.OrdinalIgnoreCase))
            {
                masVehicles.AddRange(response.response.vehicles);
            }
            return masVehicles;
        }

        /// <summary>
        /// Creates the Request Xml for List Vehicles to obtain all vehicles from MAS server.
        /// </summary>
        /// <returns></returns>
        private string CreateListVehiclesRequest()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            builder.AppendLine("<TPRequest>");
            // listVehicles carries no version attribute and no filters, only the session Id.
            builder.AppendLine("<listVehicles>");
            builder.AppendLine("<sessionIdentifier>" + _sessionId + "</sessionIdentifier>");
            builder.AppendLine("</listVehicles>");
            builder.AppendLine("</TPRequest>");
            return builder.ToString();
        }

        /// <summary>
        /// Builds the API request to update the driver.
        /// </summary>
        /// <param name="emp"></param>
        /// <returns></returns>
        private async Task<string> UpdateDriverInternal(NEmployee emp)
        {
            // Chooses between adding and updating by whether the local service already holds a
            // "driverId" broker setting for the employee. The setting is created after the first
            // successful add and saved again after each successful update.
            var result = string.Empty;
            var driverReq = string.Empty;
            var isNewDriver = false;
            var addedOrUpdated = false;
            EmployeeBrokerSetting driverSetting = new EmployeeBrokerSetting();
            var proxy = App.Current.GetSVServiceClient();
            // This lookup is a synchronous service call, made before any request is built.
            var settingsList = proxy.GetAllEmployeeBrokerSettings(App.Current.WCFToken, App.Current.User.SVClientId, emp.EmployeeId).ToList();
            // The key comparison is exact and case-sensitive.
            var driverIdSetting = settingsList.Where(s => s.SettingKey.Equals("driverId")).FirstOrDefault();
            if (driverIdSetting is null)
            {
                isNewDriver = true;
                // A new driver's license expiration goes out as MM/dd/yyyy, while the update
                // request below uses yyyy-MM-dd; a missing date sends an empty element. allowLogin
                // is 0 in both requests.
                driverReq = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                "<TPRequest>" +
                                    "<newDriver version=\"5\">" +
                                        "<sessionIdentifier>" + _sessionId + "</sessionIdentifier>" +
                                        "<firstName>" + SecurityElement.Escape(emp.FirstName) + "</firstName>" +
                                        "<lastName>" + SecurityElement.Escape(emp.LastName) + "</lastName>" +
                                        "<licenseState>" + SecurityElement.Escape(emp.DriversLicenseState) + "</licenseState>" +
                                        "<licenseNumber>" + SecurityElement.Escape(emp.DLNumber) + "</licenseNumber>" +
                                        "<licenseExpiration>" + (emp.DriversLicenseExpirationDate.HasValue ? emp.DriversLicenseExpirationDate.Value.ToString("MM/dd/yyyy") : string.Empty) + "</licenseExpiration>" +
                                        "<allowLogin>0</allowLogin>" +
                                    "</newDriver>" +
                                "</TPRequest>";
            }
            else
            {
                driverReq = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                "<TPRequest>" +
                                    "<updateDriver version=\"5\">" +
                                        "<sessionIdentifier>" + _sessionId + "</sessionIdentifier>" +
                                        "<driverId>" + SecurityElement.Escape(driverIdSetting.SettingValue) + "</driverId>" +
                                        "<firstName>" + SecurityElement.Escape(emp.FirstName) + "</firstName>" +
                                        "<lastName>" + SecurityElement.Escape(emp.LastName) + "</lastName>" +
                                        "<licenseState>" + SecurityElement.Escape(emp.DriversLicenseState) + "</licenseState>" +
                                        "<licenseNumber>" + SecurityElement.Escape(emp.DLNumber) + "</licenseNumber>" +
                                        "<licenseExpiration>" + (emp.DriversLicenseExpirationDate.HasValue ? emp.DriversLicenseExpirationDate.Value.ToString("yyyy-MM-dd") : string.Empty) + "</licenseExpiration>" +
                                        "<allowLogin>0</allowLogin>" +
                                    "</updateDriver>" +
                                "</TPRequest>";
            }
            if (isNewDriver)
            {
                var response = await this.MASRequest<TPAddDriverResponse>(driverReq, false);
                // The outer callMessage and the inner message must both equal Success. exactly,
                // case included; the list calls above ignore case.
                if (response.callMessage.Equals("Success.") && response.newDriver.responseMessage.Equals("Success."))
                {
                    result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                    result += "Driver Name:" + emp.FirstName + " " + emp.LastName + " Added Successfully";
                    //Only create the settings when a new driver is added. So after the driver is updated for the first time.
                    driverSetting = new EmployeeBrokerSetting()
                    {
                        ScheduleViewerClientId = App.Current.User.SVClientId,
                        EmployeeId = emp.EmployeeId,
                        SettingKey = "driverId",
                        SettingValue = response.newDriver.DriverLogin.driverId,
                        
                    };
                    // Marks that the setting must be saved; it stays false on any error, so
                    // nothing is stored.
                    addedOrUpdated = true;
                }
                else
                {
                    result += $"Error message: {response.newDriver.responseMessage} - Status: {response.newDriver.responseStatus}";
                }
            }
            else
            {
                var response = await this.MASRequest<TPUpdateDriverResponse>(driverReq, false);
                if (response.callMessage.Equals("Success.") && response.response.responseMessage.Equals("Success."))
                {
                    result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                    result += "Driver Name:" + emp.FirstName + " " + emp.LastName + " Updated Successfully";
                    // The existing setting is saved again unchanged, because the update request
                    // reuses its driver Id.
                    driverSetting = driverIdSetting;
                    addedOrUpdated = true;
                }
                else
                {
                    result += $"Error message: {response.response.responseMessage} - Status: {response.response.responseStatus}";
                }
            }

            if (addedOrUpdated)
            {
                // Runs after a successful add or update, storing the new or existing setting.
                proxy.AddOrUpdateEmployeeBrokerSetting(App.Current.WCFToken, App.Current.User.SVClientId, driverSetting);
            }

            return result;
        }

        #endregion

        #region Trip Completion

        /// <summary>
        /// Updates and then Attests the invoices for the specified Trip.
        /// </summary>
        /// <param name="trip"></param>
        /// <returns></returns>
        private async Task<string> InvoiceAttestInternal(LogisticareAPITrip trip)
        {
            // Builds a version 5 InvoiceAttest request for one leg, with dispatch, pickup, start,
            // dropoff and end events. statusID and the dropoff and end timestamps depend on
            // whether the trip was a dry run, was cancelled after arriving at pickup, or was
            // completed.
            string result = string.Empty;
            // LogisticareJobNumber holds the "invoice;leg" pair, so "5001;2" gives invoice 5001
            // and leg 2. Anything that does not split into exactly two parts leaves both empty,
            // and they are sent as empty elements.
            var jobNumberArr = trip.LogisticareJobNumber.Split(new char[] { ';' });
            var invoiceNumber = string.Empty;
            var legNumber = string.Empty;
            if (jobNumberArr.Length == 2)
            {
                invoiceNumber = jobNumberArr[0].Trim();
                legNumber = jobNumberArr[1].Trim();
            }
            var noShowXml = string.Empty;
            var dropoffXml = string.Empty;
            var endXml = string.Empty;
            var statusID = 0;

            // A cancellation takes the second branch only when a pickup arrival time exists; the
            // dry-run test runs first and wins even if the trip is also cancelled.
            bool isCanceledAfterPickupArrival = trip.IsCancelled && trip.PickupArriveTime.HasValue;

            // In this branch every event, dropoff and end included, uses the pickup perform time
            // and the pickup coordinates, and a noshow element is added.
            if (trip.IsDryRun)
            {
                //statusID needs to be set to 2 (complete) in the Invoices xml. This results in Dry Runs being completed.
                statusID = 2;
                //No Show Trip
                noShowXml = "<noshow><timestamp>" + trip.PickupPerformTime.Value.ToString("MM/dd/yyyy HH:mm:ss") + "</timestamp>" +
                            "<latitude>" + trip.PickupLat + "</latitude>" +
                            "<longitude>" + trip.PickupLon + "</longitude></noshow>";
                dropoffXml = "<timestamp>" + trip.PickupPerformTime.Value.ToString("MM/dd/yyyy HH:mm:ss") + "</timestamp>" +
                            "<latitude>" + trip.PickupLat + "</latitude>" +
                            "<longitude>" + trip.PickupLon + "</longitude>";
                endXml = "<timestamp>" + trip.PickupPerformTime.Value.ToString("MM/dd/yyyy HH:mm:ss") + "</timestamp>" +
                            "<latitude>" + trip.PickupLat + "</latitude>" +
                            "<longitude>" + trip.PickupLon + "</longitude>";
            }
            else if (isCanceledAfterPickupArrival)
            {
                //Cancelled trip after arriving at pickup
                statusID = 1;
                // Here dropoff uses the dropoff ETA but end uses the pickup perform time, both at
                // the dropoff coordinates.
                dropoffXml = "<timestamp>" + trip.DropoffETA.Value.ToString("MM/dd/yyyy HH:mm:ss") + "</timestamp>" +
                                "<latitude>" + trip.DropoffLat + "</latitude>" +
                                "<longitude>" + trip.DropoffLon + "</longitude>";
                endXml = "<timestamp>" + trip.PickupPerformTime.Value.ToString("MM/dd/yyyy HH:mm:ss") + "</timestamp>" +
                            "<latitude>" + trip.DropoffLat + "</latitude>" +
                            "<longitude>" + trip.DropoffLon + "</longitude>";
            }
            else
            {
                //Completed Trip
                statusID = 0;
                // Completed trips stamp both dropoff arrival and end with DropoffArriveTime.
                dropoffXml = "<timestamp>" + trip.DropoffArriveTime.Value.ToString("MM/dd/yyyy HH:mm:ss") + "</timestamp>" +
                                "<latitude>" + trip.DropoffLat + "</latitude>" +
                                "<longitude>" + trip.DropoffLon + "</longitude>";
                endXml = "<timestamp>" + trip.DropoffArriveTime.Value.ToString("MM/dd/yyyy HH:mm:ss") + "</timestamp>" +
                            "<latitude>" + trip.DropoffLat + "</latitude>" +
                            "<longitude>" + trip.DropoffLon + "</longitude>";
            }

            // Dispatch and start use PickupPerformTime and arriveatpickup uses PickupArriveTime,
            // so both need values on every branch. Timestamps use MM/dd/yyyy HH:mm:ss with a
            // 24-hour clock.
            string invReq = "<TPRequest>" +
                                "<authentication>" + this._auth + "</authentication>" +
                                    "<InvoiceAttest version=\"5\">" +
                                        "<sessionIdentifier>" + this._sessionId + "</sessionIdentifier>" +
                                            "<Invoices>" +
                                                "<Invoice>" +
                                                    "<Status>" + statusID + "</Status>" +
                                                        "<invoicenumber>" + SecurityElement.Escape(invoiceNumber) + "</invoicenumber>" +
                                                        "<legs>" +
                                                            "<leg>" +
                                                                "<legnumber>" + SecurityElement.Escape(legNumber) + "</legnumber>" +
                                                                "<legstatus>0</legstatus>" +
                                                                "<driverid>" + SecurityElement.Escape(trip.DriverDLNumber) + "</driverid>" +
                                                                "<vehicleid>" + SecurityElement.Escape(trip.VehicleRegId) + "</vehicleid>" +
                                                                "<dispatch>" +
                                                                    "<timestamp>" + trip.PickupPerformTime.Value.ToString("MM/dd/yyyy HH:mm:ss") + "</timestamp>" +
                                                                    "<latitude>" + trip.PickupLat + "</latitude>" +
                                                                    "<longitude>" + trip.PickupLon + "</longitude>" +
                                                                "</dispatch>" +
                                                                "<arriveatpickup>" +
                                                                    "<timestamp>" + trip.PickupArriveTime.Value.ToString("MM/dd/yyyy HH:mm:ss") + "</timestamp>" +
                                                                    "<latitude>" + trip.PickupLat + "</latitude>" +
                                                                    "<longitude>" + trip.PickupLon + "</longitude>" +
                                                                "</arriveatpickup>" + noShowXml + //Only place that there should be a No Show exists.
                                                                "<start>" +
                                                                    /*Pickup Actual***/"<timestamp>" + trip.PickupPerformTime.Value.ToString("MM/dd/yyyy HH:mm:ss") + "</timestamp>" +
                                                                    "<latitude>" + trip.PickupLat + "</latitude>" +
                                                                    "<longitude>" + trip.PickupLon + "</longitude>" +
                                                                "</start>" +
                                                                "<arriveatdropoff>" + dropoffXml +
                                                                "</arriveatdropoff>" +
                                                                "<end>" + endXml +
                                                                "</end>" +
                                                            "</leg>" +
                                                        "</legs>" +
                                                    "</Invoice>" +
                                                "</Invoices>" +
                                            "</InvoiceAttest>" +
                                    "</TPRequest>";
            TPInvoiceAttestResponse response = await this.MASRequest<TPInvoiceAttestResponse>(invReq, false);
            // A null Invoices list or any status other than 1000 returns one error line naming the
            // job number; otherwise each returned invoice adds one line.
            if (response.response.Invoices is null || response.response.responseStatus != "1000")
            {
                return $"Error message: {response.response.responseMessage} - Authorization: {trip.LogisticareJobNumber} - Status: {response.response.responseStatus} - Please verify that all Driver and Vehicle information has been submitted to MAS prior to sending trips for attestation.";
            }
            else
            {
                foreach (MASInvoiceAttestResponse resp in response.response.Invoices)
                {
                    result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                    result += "Invoice:" + resp.InvoiceNumber + " Update Status:(" + resp.UpdateStatus + ") " + response.response.responseMessage;
                }
            }

            return result;
        }

        #endregion

        #region Resubmit GPS

        /// <summary>
        /// Sends a version 1 refuseTrip request for one invoice with a refusal reason Id. A null
        /// reply falls to the error message rather than throwing.
        /// </summary>
        public async Task<string> TurnbackTripAsync(int invoiceNumber, int refusalReason)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?> " +
                         "<TPRequest> " +
                            "<refuseTrip version=\"1\">" +
                                $"<sessionIdentifier>{_sessionId}</sessionIdentifier> " +
                                $"<invoiceNumber>{invoiceNumber.ToString()}</invoiceNumber> " +
                                $"<tripRefusalReasonId>{refusalReason.ToString()}</tripRefusalReasonId>" +
                            "</refuseTrip>" +
                         "</TPRequest>";
            TPRefuseTripResponse response = await this.MASRequest<TPRefuseTripResponse>(xml);
            // ResponseStatus is compared with the number 1000 here, while the correction replies
            // compare it with text.
            if (response?.RefuseTrip?.ResponseStatus == 1000)
            {
                return "Trip turnback successful";
            }
            else
            {
                return "Error turning back trip: " + response?.RefuseTrip?.ResponseMessage;
            }
        }

        /// <summary>
        /// Files a correction request of type 11, carrying the mileage reason Id, the miles value
        /// and an escaped description.
        /// </summary>
        public async Task<string> SendMileageCorrectionAsync(int invoiceNumber, int mileageUpgradeReason, double miles, string mileageUpgradeDescription)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?> " +
                         "<TPRequest>" +
                            "<newCorrectionRequest version=\"1\">" +
                                $"<sessionIdentifier>{_sessionId}</sessionIdentifier>" +
                                $"<invoiceNumber>{invoiceNumber.ToString()}</invoiceNumber>" +
                                "<correctionTypeId>11</correctionTypeId>" +
                                $"<correctionDescription>{SecurityElement.Escape(mileageUpgradeDescription)}</correctionDescription>" +
                                $"<mileageUpgradeReasonId>{mileageUpgradeReason.ToString()}</mileageUpgradeReasonId>" +
                                $"<miles>{miles.ToString()}</miles>" +
                            "</newCorrectionRequest>" +
                         "</TPRequest>";
            // A null reply, or one without NewCorrectionRequest, goes to the error branch with an
            // empty message.
            TPTripCorrectionResponse response = await this.MASRequest<TPTripCorrectionResponse>(xml);
            if (response?.NewCorrectionRequest?.ResponseStatus == "1000")
            {
                return "Trip correction sent";
            }
            else
            {
                return "Error with trip correction: " + response?.NewCorrectionRequest?.ResponseMessage;
            }
        }

        /// <summary>
        /// The same correction request as the mileage method, but with type 10 and only a
        /// description, no miles or reason.
        /// </summary>
        public async Task<string> SendAttestationErrorCorrectionAsync(int invoiceNumber, string correctionDescription)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?> " +
                         "<TPRequest>" +
                            "<newCorrectionRequest version=\"1\">" +
                                $"<sessionIdentifier>{_sessionId}</sessionIdentifier>" +
                                $"<invoiceNumber>{invoiceNumber.ToString()}</invoiceNumber>" +
                                "<correctionTypeId>10</correctionTypeId>" +
                                $"<correctionDescription>{SecurityElement.Escape(correctionDescription)}</correctionDescription>" +
                            "</newCorrectionRequest>" +
                         "</TPRequest>";
            TPTripCorrectionResponse response = await this.MASRequest<TPTripCorrectionResponse>(xml);
            if (response?.NewCorrectionRequest?.ResponseStatus == "1000")
            {
                return "Trip correction sent";
            }
            else
            {
                return "Error with trip correction: " + response?.NewCorrectionRequest?.ResponseMessage;
            }
        }

        /// <summary>
        /// Replays each trip's events as GPS milestones posted as JSON to the MASGPSUrl endpoint.
        /// Trips missing a driver or vehicle, their MAS Ids, an invoice or leg number, or
        /// coordinates are reported and skipped. The returned text starts with a summary of trips
        /// sent and milestones accepted or rejected, followed by the detail messages.
        /// </summary>
        public async Task<string> ResubmitTrips(List<LogisticareAPITrip> trips, string token)
        {
            var result = string.Empty;
            var legNo = string.Empty;
            int tripCount = trips.Count;
            int errorCount = 0;
            int errorsReturned = 0;
            int successReturned = 0;
            var proxy = App.Current.GetSVServiceClient();
            // Read once before the loop. The token parameter, not _sessionId, becomes each
            // payload's sessionIdentifier.
            var masGpsUrl = ConfigurationManager.AppSettings["MASGPSUrl"].ToString();

            // One HttpClient serves every trip and is disposed when the loop ends.
            using (var client = new System.Net.Http.HttpClient())
            {
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                foreach (var trip in trips)
                {
                    var fullname = $"{trip.Customer.FirstName} {trip.Customer.LastName}";
                    // A missing driver Id is reported in the else below, and the vehicle Id is
                    // checked separately after it, so a trip lacking both adds two lines and two
                    // to errorCount.
                    if (trip.ScheduleViewerDriverId.HasValue)
                    {
                        if (trip.ScheduleViewerVehicleId.HasValue)
                        {
                            var jobNumberArr = trip.LogisticareJobNumber.Split(new char[] { ';' });
                            var invoiceNumber = string.Empty;
                            legNo = string.Empty;
                            if (jobNumberArr.Length == 2)
                            {
                                invoiceNumber = jobNumberArr[0].Trim();
                                legNo = jobNumberArr[1].Trim();
                            }

                            // The local service maps the driver and vehicle to their MAS Ids; 0 in
                            // either item means no Id is stored.
                            var masDriverVehcileIds = proxy.GetMASDriverAndVehicleId(App.Current.WCFToken, App.Current.User.SVClientId, trip.ScheduleViewerDriverId.Value, trip.ScheduleViewerVehicleId.Value, trip.TripGUID);
                            if (masDriverVehcileIds.Item1 == 0)
                            {
                                result += $"Trip for {fullname} is missing the MAS Driver Id.";
                                result += Environment.NewLine;
                                errorCount++;
                                continue;
                            }
                            if (masDriverVehcileIds.Item2 == 0)
                            {
                                result += $"Trip for {fullname} is missing the MAS Vehicle Id.";
                                result += Environment.NewLine;
                                errorCount++;
                                continue;
                            }
                            if (string.IsNullOrEmpty(invoiceNumber))
                            {
                                result += $"Trip for {fullname} is missing the Invoice Number.";
                                result += Environment.NewLine;
                                errorCount++;
                                continue;
                            }
                            if (string.IsNullOrEmpty(legNo))
                            {
                                result += $"Trip for {fullname} is missing the Leg Number.";
                                result += Environment.NewLine;
                                errorCount++;
                                continue;
                            }
                            // A coordinate of exactly 0 is treated as missing.
                            if (trip.PickupLat == 0)
                            {
                                result += $"Trip for {fullname} is missing the Pickup Latitiude.";
                                result += Environment.NewLine;
                                errorCount++;
                                continue;
                            }
                            if (trip.PickupLon == 0)
                            {
                                result += $"Trip for {fullname} is missing the Pickup Longitude.";
                                result += Environment.NewLine;
                                errorCount++;
                                continue;
                            }
                            // Dropoff coordinates are required only for trips that are not dry
                            // runs.
                            if (!trip.IsDryRun)
                            {
                                if (trip.DropoffLat == 0)
                                {
                                    result += $"Trip for {fullname} is missing the Dropoff Latitiude.";
                                    result += Environment.NewLine;
                                    errorCount++;
                                    continue;
                                }
                                if (trip.DropoffLon == 0)
                                {
                                    result += $"Trip for {fullname} is missing the Dropoff Longitude.";
                                    result += Environment.NewLine;
                                    errorCount++;
                                    continue;
                                }
                            }

                            var masReqList = new List<MASUpdateVehicleLocationRequest>();

                            // The first two milestones are backdated from the pickup arrival: an
                            // arrival at 10:30 gives 10:20 for dispatching and 10:21 for
                            // travelling to pickup.
                            masReqList.Add(CreateMasVehicleUpdateRequest(legNo, masDriverVehcileIds.Item1, masDriverVehcileIds.Item2, "Dispatching_Leg", trip.PickupArriveTime.Value.AddMinutes(-10), token, trip.PickupLat, trip.PickupLon));
                            masReqList.Add(CreateMasVehicleUpdateRequest(legNo, masDriverVehcileIds.Item1, masDriverVehcileIds.Item2, "Travelling_To_Pickup", trip.PickupArriveTime.Value.AddMinutes(-9), token, trip.PickupLat, trip.PickupLon));
                            masReqList.Add(CreateMasVehicleUpdateRequest(legNo, masDriverVehcileIds.Item1, masDriverVehcileIds.Item2, "Arriving_At_Pickup", trip.PickupArriveTime.Value, token, trip.PickupLat, trip.PickupLon));

                            // A dry run ends with a no-show at the pickup perform time. Other
                            // trips get travelling, arriving and completing milestones, the last
                            // two at the dropoff coordinates, so they need PickupPerformTime,
                            // DropoffArriveTime and DropoffPerformTime to have values.
                            if (trip.IsDryRun)
                            {
                                masReqList.Add(CreateMasVehicleUpdateRequest(legNo, masDriverVehcileIds.Item1, masDriverVehcileIds.Item2, "Enrollee_No_Show", trip.PickupPerformTime.Value, token, trip.PickupLat, trip.PickupLon));
                            }
                            else
                            {
                                masReqList.Add(CreateMasVehicleUpdateRequest(legNo, masDriverVehcileIds.Item1, masDriverVehcileIds.Item2, "Travelling_with_Enrollee", trip.PickupPerformTime.Value, token, trip.PickupLat, trip.PickupLon));
                                masReqList.Add(CreateMasVehicleUpdateRequest(legNo, masDriverVehcileIds.Item1, masDriverVehcileIds.Item2, "Arriving_At_Dropoff", trip.DropoffArriveTime.Value, token, trip.DropoffLat, trip.DropoffLon));
                                masReqList.Add(CreateMasVehicleUpdateRequest(legNo, masDriverVehcileIds.Item1, masDriverVehcileIds.Item2, "Completing_Leg", trip.DropoffPerformTime.Value, token, trip.DropoffLat, trip.DropoffLon));
                            }

                            // Keyed by the serialized payload; each milestone name differs within
                            // a trip, so no entry overwrites another.
                            var masResponses = new Dictionary<string, System.Net.Http.HttpResponseMessage>();

                            // Posts are awaited one at a time in milestone order, and bodies are
                            // read only after every post for the trip is done.
                            foreach (MASUpdateVehicleLocationRequest masReq in masReqList)
                            {
                                var masMilestoneJson = JsonConvert.SerializeObject(masReq);
                                var masMilestoneResponse = await client.PostAsync(masGpsUrl, new System.Net.Http.StringContent(masMilestoneJson, Encoding.UTF8, "application/json"));
                                masResponses[masMilestoneJson] = masMilestoneResponse;
                            }

                            foreach (var pair in masResponses)
                            {
                                var masMilestoneJson = pair.Key;
                                var masResponseJson = await pair.Value.Content.ReadAsStringAsync();
                                var masResponse = JsonConvert.DeserializeObject<MASVehicleUpdateResponse>(masResponseJson);
                                // Anything but callStatus 1000 counts as a returned error,
                                // including an empty body that deserializes to null.
                                if (masResponse?.TPResponse?.callStatus != "1000")
                                {
                                    var errorMessage = masResponse?.TPResponse?.callMessage;
                                    // Authentication failures are also appended to MASDebug.csv in
                                    // the user's personal folder, with the token replaced by ***
                                    // in the payload. Each append writes its own header line, and
                                    // any file error is ignored.
                                    if (errorMessage != null && errorMessage.Contains("Authentication Failed."))
                                    {
                                        var payloadJson = string.IsNullOrEmpty(token) ? masMilestoneJson : masMilestoneJson.Replace(token, "***");
                                        var csvLine = "TripLegId,Timestamp,PayloadJson,ResponseJson\n" + legNo + "," + DateTime.UtcNow.ToString() + "," + EscapeCsv(payloadJson) + "," + EscapeCsv(masResponseJson);
                                        var exportLogPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MASDebug.csv");
                                        try
                                        {
                                            System.IO.File.AppendAllText(exportLogPath, csvLine + Environment.NewLine);
                                        }
                                        catch { }
                                    }
                                    // A null callMessage adds only the newline.
                                    result += errorMessage;
                                    result += Environment.NewLine;
                                    errorsReturned++;
                                }
                                else
                                {
                                    successReturned++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // This branch puts its newline before the message, while the checks above
                        // put theirs after.
                        result += string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine;
                        result += $"Trip for {fullname} is missing the GalbeVan Driver Id.";
                        errorCount++;
                    }
                    if (!trip.ScheduleViewerVehicleId.HasValue)
                    {
                        result += string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine;
                        result += $"Trip for {fullname} is missing the GalbeVan Vehicle Id.";
                        errorCount++;
                    }
                }

            }
            var footer = string.Empty;
            var txtTripLabel = string.Empty;
            // Counts trips sent as tripCount minus errorCount, so 5 trips with 2 errors report "3
            // trips submitted"; when the errors reach the trip count, the no-trips sentence is
            // used.
            if (errorCount != 0)
            {
                int resubCount = tripCount - errorCount;
                if (resubCount > 0)
                {
                    txtTripLabel = resubCount == 1 ? "trip" : "trips";
                    footer = $"{resubCount} {txtTripLabel} submitted to MAS for processing.";
                }
                else
                {
                    footer = "There were no trips submitted to MAS for processing.";
                }
                footer += Environment.NewLine;
            }
            else
            {
                txtTripLabel = tripCount == 1 ? "trip" : "trips";
                footer = $"{tripCount} {txtTripLabel} submitted to MAS for processing.";
                footer += Environment.NewLine;
            }

            // Milestones are counted per payload, so a completed trip accepted in full adds 6 and
            // a fully accepted dry run adds 4.
            if(successReturned > 0)
            {
                var wasWere = successReturned == 1 ? "was" : "were";
                var milestones = successReturned == 1 ? "milestone" : "milestones";
                footer += $"There {wasWere} {successReturned} GPS {milestones} accepted by MAS.";
                footer += Environment.NewLine;
            }
            if (errorsReturned > 0)
            {
                var errors = errorsReturned == 1 ? "error" : "errors";
                var wasWere = errorsReturned == 1 ? "was" : "were";
                footer += $"There {wasWere} {errorsReturned} GPS milestone {errors} returned from MAS.";
                footer += Environment.NewLine;
            }
            footer += Environment.NewLine;
            // The footer and a blank line go before all the detail messages.
            result = footer + result;
            return result;
        }

        /// <summary>
        /// Quotes a value only when it contains a comma or a double quote, doubling the inner
        /// quotes: a"b,c becomes "a""b,c". Newlines are left as they are.
        /// </summary>
        private static string EscapeCsv(string value)
        {
            if (value.Contains(",") || value.Contains("\""))
            {
                value = value.Replace("\"", "\"\"");
                value = "\"" + value + "\"";
            }
            return value;
        }

        /// <summary>
        /// Builds one UpdateVehicleLocation payload, version 5, with speed 0 and the timestamp in
        /// Unix milliseconds; the token goes in as sessionIdentifier.
        /// </summary>
        private MASUpdateVehicleLocationRequest CreateMasVehicleUpdateRequest(string legId, int driverId, int vehicleId, string milestone, DateTime timestamp, string token, double lat, double lon)
        {
            int legIdNum;
            // A leg Id that is not an integer becomes 0; ResubmitTrips rejects only an empty leg
            // number before calling here.
            int.TryParse(legId, out legIdNum);
            var request = new MASUpdateVehicleLocationRequest
            {
                sessionIdentifier = token,
                call = "UpdateVehicleLocation",
                version = 5,
                legId = legIdNum,
                vehicleId = vehicleId,
                driverId = driverId,
                locationData = new LocationData()
                {
                    lat = lat,
                    lng = lon,
                    speed = 0.0,
                    timestamp = GetEpochTime(timestamp),
                    milestone = milestone,
                }
            };
            return request;
        }

        /// <summary>
        /// Converts to milliseconds since the Unix epoch. ToUniversalTime treats Local and
        /// Unspecified kinds as local time, so a UTC time one second past the epoch gives 1000.
        /// </summary>
        private long GetEpochTime(DateTime datetime)
        {
            return (long)(datetime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }
        #endregion



    }
}
