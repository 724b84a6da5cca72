/*
 * Exchanges XML with a remote provider API over HTTPS. A successful StartSession stores the
 * authentication string and the returned session identifier in two fields. Every later request
 * shown here embeds those fields, so StartSession has to succeed before GetTrips, UpdateVehicles,
 * UpdateDrivers, InvoiceTrips or EndSession. Each operation builds its request by concatenating
 * XML text and sends it through MASRequest, which deserializes the reply into a typed response
 * object. GetTrips turns the roster reply into one LogisticareImportTrip per leg. The update and
 * invoice methods handle items one at a time and join the per-item status lines with newlines.
 */
using CymeVel.Model;
using CymeVel.Model.MASAPI;
using SVModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace CymeVel.Tools.MASAPI
{
    public class MASAPITool
    {
        /// <summary>
        /// Authentication string saved by a successful StartSession and written into each later
        /// request. It is null until then, and null concatenates as nothing.
        /// </summary>
        string _auth;
        /// <summary>
        /// Session identifier returned by a successful StartSession; it is null, and so adds
        /// nothing to a request, until one succeeds.
        /// </summary>
        string _sessionId;
        public MASAPITool()
        {
        }
        /// <summary>
        /// updMode is sent, as its decimal text, in the roster request's status element.
        /// </summary>
        internal async Task<List<LogisticareImportTrip>> GetTrips(DateTime forDateTime, int updMode)
        {
            return await GetTripsInternal(forDateTime, updMode);
        }

        private async Task<List<LogisticareImportTrip>> GetTripsInternal(DateTime forDate, int updMode)
        {
            List<LogisticareImportTrip> trips = new List<LogisticareImportTrip>();
            // Start and end date are the same day, in MM-dd-yyyy form, so the roster pull covers
            // exactly one day.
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

            TPGetTripsResponse resp = await MASRequest<TPGetTripsResponse>(req);

            // This constant is compared with each customer's trip_status below, so only trips
            // whose status text equals it are imported.
            const string BILLING_TYPE_MEDICAID = "1";

            // The reply is used only when its status is "1000" and it holds at least one trip;
            // otherwise the empty list is returned.
            if (resp.response.responseStatus == "1000" && resp.response.trips.Count() > 0)
            {
                foreach (MASTrip trp in resp.response.trips.Where(x => x.customer.trip_status == BILLING_TYPE_MEDICAID).ToList())
                {
                    foreach (MASLeg leg in trp.legs)
                    {
                        // One import row is built per leg, so a trip with two legs yields two rows
                        // that share the same customer fields.
                        LogisticareImportTrip newTrip = new LogisticareImportTrip();
                        // AuthNo joins invoice and leg with ';'; invoice 5001 with leg 2 gives
                        // "5001;2". InvoiceAttestInternal splits its job number on ';' into
                        // exactly this two-part shape.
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

                        // DOB is set only when the birthdate text parses; otherwise it keeps the
                        // new object's default.
                        if (DateTime.TryParse(trp.customer.birthdate, out DateTime dateOfBirth))
                        {
                            newTrip.DOB = dateOfBirth;
                        }
                        // The name is formatted as "first,last middle", and Trim drops the
                        // trailing space when there is no middle name: "Ann", "Lee", "" gives
                        // "Ann,Lee".
                        newTrip.CustomerName = string.Format("{0},{1} {2}", trp.customer.recipient_first, trp.customer.recipient_last, trp.customer.recipient_middle).Trim();
                        newTrip.HomePhone = trp.customer.recipient_phone;
                        if (DateTime.TryParse(leg.pickup_date, out DateTime serviceDate))
                        {
                            // Only the date part is kept, so that FormatTime can attach the leg's
                            // pickup and dropoff times to it.
                            newTrip.ServiceDate = serviceDate.Date;
                        }
                        // Both times are built on ServiceDate, which keeps the new object's
                        // default value if pickup_date did not parse.
                        newTrip.PickupReqTime = FormatTime(newTrip.ServiceDate, leg.pickup_time);
                        newTrip.DropoffNoLaterThan = FormatTime(newTrip.ServiceDate, leg.dropoff_time);
                        newTrip.ClientCode = trp.customer.medicaid_number;
                        newTrip.Gender = trp.customer.gender;
                        // The check ignores case, so any transport type containing WHEELCHAIR maps
                        // to WCH, and every other type maps to AMB.
                        newTrip.SpaceType = (trp.customer.transport_type.ToUpper().Contains("WHEELCHAIR")) ? "WCH" : "AMB";

                        trips.Add(newTrip);
                    }
                }
            }
            return trips;
        }

        /// <summary>
        /// Joins a date with a four-character HHmm time. For "0930" it builds "&lt;short date&gt;
        /// 09:30:00.000" and parses it, giving that date at 09:30. Input of any other trimmed
        /// length, or text that fails to parse, returns 1 January 1900. Building and parsing both
        /// use the current culture, so the short date text parses back the same way.
        /// </summary>
        DateTime FormatTime(DateTime serviceDate, string timeString)
        {
            DateTime returnDateTime = new DateTime(1900, 1, 1);
            string trimmedString = timeString.Trim();
            if (trimmedString.Length == 4)
            {
                trimmedString = serviceDate.ToShortDateString() + " " + trimmedString.Substring(0, 2) + ":" + trimmedString.Substring(2, 2) + ":00.000";
                if (DateTime.TryParse(trimmedString, out DateTime newTime))
                {
                    returnDateTime = newTime;
                }
            }
            return returnDateTime;
        }

        /// <summary>
        /// Sends a session start request with the given authentication string and a fixed client IP
        /// attribute. Returns true only when a response body exists and its status is "1000".
        /// </summary>
        public async Task<bool> StartSession(string auth)
        {
            string req = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                            "<TPRequest>" +
                            "<authentication>%auth%</authentication>" +
                            "<startSession>" +
                            "<attributes>" +
                            "<attribute>" +
                            "<name>CLIENT IP</name><value>10.10.10.10</value>" +
                            "</attribute>" +
                            "</attributes>" +
                            "</startSession>" +
                            "</TPRequest>";

            // The authentication string is inserted as-is in place of the %auth% placeholder.
            req = req.Replace("%auth%", auth);

            TPStartSessionResponse resp = await MASRequest<TPStartSessionResponse>(req);
            // The fields are overwritten only on success, so a failed call leaves any earlier
            // session values in place.
            if (resp.response != null && resp.response.responseStatus == "1000")
            {
                _auth = auth;
                _sessionId = resp.response.sessionIdentifier;
            }

            return (resp.response != null && resp.response.responseStatus == "1000");
        }
        /// <summary>
        /// Ends the session named by the stored fields. The fields are not cleared afterwards, and
        /// the method returns true only for status "1000".
        /// </summary>
        public async Task<bool> EndSession()
        {
            string endReq = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                            "<TPRequest>" +
                            "<authentication>" + _auth + "</authentication>" +
                            "<endSession>" +
                            "<sessionIdentifier>" + _sessionId + "</sessionIdentifier>" +
                            "</endSession>" +
                            "</TPRequest>";
            TPEndSessionResponse resp = await MASRequest<TPEndSessionResponse>(endReq);
            return (resp.response.responseStatus == "1000");
        }

        /// <summary>
        /// Runs the blocking HttpWebRequest on a thread-pool thread. It posts the request as UTF-8
        /// bytes to the fixed endpoint and deserializes the XML body into T with XmlSerializer.
        /// Network or deserialization exceptions thrown inside the task propagate through the await
        /// to the caller.
        /// </summary>
        public async Task<T> MASRequest<T>(string req)
         where T : class
        {
            T returnObj = null;
            Task runTask = Task.Run(() =>
            {

                byte[] data = UTF8Encoding.UTF8.GetBytes(req); ;

                HttpWebRequest Req = (HttpWebRequest)WebRequest.Create("https://www.medanswering.com/Provider_API.taf");

                Req.Method = "POST";

                Req.Accept = "application/xml";

                Req.ContentType = "application/xml";

                // ContentLength must equal the byte count, not the character count; these differ
                // whenever the text has multi-byte UTF-8 characters.
                Req.ContentLength = data.Length;

                Stream dataStream = Req.GetRequestStream();

                dataStream.Write(data, 0, data.Length);

                // The request stream is closed before GetResponse so that the request body is
                // complete before the response is read.
                dataStream.Close();

                using (WebResponse webResp = Req.GetResponse())
                using (StreamReader rdr = new StreamReader(webResp.GetResponseStream()))
                {
                var ser = new XmlSerializer(typeof(T));

                // With DTD processing prohibited and no resolver, a reply containing a DOCTYPE
                // throws an XmlException instead of being processed.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader xmlRdr = XmlReader.Create(rdr, settings))
                {
                    returnObj = (T)ser.Deserialize(xmlRdr);
                }
                }
            });
            // Awaiting the single task surfaces any exception from it. It also ensures returnObj,
            // which the closure assigns, is read only after the task finishes.
            await Task.WhenAll(new Task[] { runTask });
            return returnObj;
        }
        /// <summary>
        /// Sends one update request per vehicle whose ClientDefined1 yields both a registration id
        /// and an expiry date. Vehicles without both get a message line and no request.
        /// </summary>
        internal async Task<string> UpdateVehicles(List<Vehicle> selectedVehicles)
        {
            string result = string.Empty;
            foreach (Vehicle vehic in selectedVehicles)
            {
                // A newline goes before an item's text whenever earlier text exists. If an earlier
                // item produced an empty string, no separator is added for it.
                result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);

                if (GetRegAndExp(vehic, out string vehicRegId, out string vehicExpDate))
                {
                    result += await UpdateVehicleInternal(vehic, vehicRegId, vehicExpDate);
                }
                else
                {
                    result += $"Vehicle Name:{vehic.Name} Update Status:MASRegId and/or MASExpDate not defined";
                }
            }
            return result;
        }

        /// <summary>
        /// Sends one invoice attest request per trip, in list order, awaiting each before the next.
        /// </summary>
        internal async Task<string> InvoiceTrips(List<LogisticareAPITrip> trips)
        {
            string result = string.Empty;
            foreach (LogisticareAPITrip trp in trips)
            {
                result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                result += await InvoiceAttestInternal(trp);
            }
            return result;
        }

        /// <summary>
        /// Sends one driver update request per employee, in list order, awaiting each before the
        /// next.
        /// </summary>
        internal async Task<string> UpdateDrivers(List<NEmployee> selectedDrviers)
        {
            string result = string.Empty;
            foreach (NEmployee emp in selectedDrviers)
            {
                result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                result += await UpdateDriverInternal(emp);
            }
            return result;
        }

        /// <summary>
        /// Reads key=value tokens from ClientDefined1, for example
        /// "MASREGID=R1,MASEXPDATE=&lt;date&gt;". Tokens are split on commas and spaces, and at
        /// least two tokens are required. Keys are matched case-insensitively, unknown keys are
        /// ignored, and a repeated key keeps its last usable value. Returns true only when both the
        /// id and a parseable expiry date were found.
        /// </summary>
        public static bool GetRegAndExp(Vehicle vehic, out string vehicRegId, out string vehicExpDate)
        {
            vehicRegId = vehicExpDate = string.Empty;
            if (!string.IsNullOrEmpty(vehic.ClientDefined1))
            {
                // Splitting on spaces also breaks values that contain spaces. Any resulting
                // fragment without exactly one '=' is skipped.
                string[] parameters = vehic.ClientDefined1.Trim().Split(new char[] { ',', ' ' });
                if (parameters.Count() >= 2)
                {
                    foreach (string p in parameters)
                    {
                        string[] par = p.Split(new char[] { '=' });
                        if (par.Count() == 2)
                        {
                            switch (par[0].ToUpper().Trim())
                            {
                                case "MASREGID":
                                    vehicRegId = par[1].Trim();
                                    break;
                                case "MASEXPDATE":
                                    if (DateTime.TryParse(par[1], out DateTime expDate))
                                    {
                                        // The expiry date is rewritten as MM/dd/yyyy. An
                                        // unparseable date leaves this empty, so the method
                                        // returns false.
                                        vehicExpDate = expDate.ToString("MM/dd/yyyy");
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            return (!string.IsNullOrEmpty(vehicRegId) && !string.IsNullOrEmpty(vehicExpDate));
        }

        /// <summary>
        /// Sends one vehicle with status 0 if it is inactive and 1 if active, with the name
        /// XML-escaped. Returns one line per vehicle entry in the reply, each followed by the
        /// reply's overall message.
        /// </summary>
        private async Task<string> UpdateVehicleInternal(Vehicle vehic, string vehicRegId, string vehicExpDate)
        {
            string result = string.Empty;
            string req = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                            "<TPRequest>" +
                            "<authentication>" + _auth + "</authentication>" +
                            "<VehicleUpdate>" +
                            "<sessionIdentifier>" + _sessionId + "</sessionIdentifier>" +
                            "<Vehicles>" +
                            "<Vehicle>" +
                            $"<Status>{(vehic.Inactive?"0":"1")}</Status>" +
                            $"<VehicleName>{SecurityElement.Escape(vehic.Name)}</VehicleName>" +
                            $"<VehicleType>{vehic.TheCapacityType.Description}</VehicleType>" +
                            $"<RegistrationID>{vehicRegId}</RegistrationID>" +
                            $"<ExpirationDate>{vehicExpDate}</ExpirationDate>" +
                            "</Vehicle>" +
                            "</Vehicles>" +
                            "</VehicleUpdate>" +
                            "</TPRequest>";
            TPUpdateVehicleResponse resp = await MASRequest<TPUpdateVehicleResponse>(req);
            foreach (MASVehicleResponse vehResp in resp.response.Vehicles)
            {
                result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                result += $"Vehicle Name:{vehResp.VehicleName} Update Status:({vehResp.UpdateStatus}) {resp.response.responseMessage}";
            }
            return result;
        }

        /// <summary>
        /// Sends one driver with status 0 if inactive and 1 if active, with names XML-escaped. The
        /// expiration is MM/dd/yyyy, or empty when no licence expiry is set. Returns one line per
        /// driver entry in the reply.
        /// </summary>
        private async Task<string> UpdateDriverInternal(NEmployee emp)
        {
            string result = string.Empty;
            string req = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                            "<TPRequest>" +
                            "<authentication>" + _auth + "</authentication>" +
                            "<DriverUpdate>" +
                            "<sessionIdentifier>" + _sessionId + "</sessionIdentifier>" +
                            "<Drivers>" +
                            "<Driver>" +
                            $"<Status>{(emp.Inactive ? "0" : "1")}</Status>" +
                            $"<FirstName>{SecurityElement.Escape(emp.FirstName)}</FirstName>" +
                            $"<LastName>{SecurityElement.Escape(emp.LastName)}</LastName>" +
                            $"<MotoristID>{emp.DLNumber}</MotoristID>" +
                            $"<ExpirationDate>{(emp.DriversLicenseExpirationDate.HasValue ? emp.DriversLicenseExpirationDate.Value.ToString("MM/dd/yyyy") : string.Empty)}</ExpirationDate>" +
                            "</Driver>" +
                            "</Drivers>" +
                            "</DriverUpdate>" +
                            "</TPRequest>";
            TPUpdateDriverResponse resp = await MASRequest<TPUpdateDriverResponse>(req);
            foreach (MASDriverResponse driverResp in resp.response.Drivers)
            {
                result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                result += $"Vehicle Name:{driverResp.FirstName} {driverResp.LastName} Update Status:({driverResp.UpdateStatus}) {resp.response.responseMessage}";
            }
            return result;
        }
        /// <summary>
        /// Attests one trip leg. The job number is split on ';' into invoice number and leg number;
        /// any other piece count leaves both empty, but the request is still sent. Invoice and leg
        /// status are fixed at 0, and a missing distance is sent as 0.
        /// </summary>
        private async Task<string> InvoiceAttestInternal(LogisticareAPITrip trip)
        {
            string result = string.Empty;
            string[] logisticareIds = trip.LogisticareJobNumber.Split(new char[] { ';' });
            string invoid = string.Empty;
            string legid = string.Empty;
            if (logisticareIds.Length == 2)
            {
                invoid = logisticareIds[0].Trim();
                legid = logisticareIds[1].Trim();
            }
            string req = "<TPRequest>" +
                            "<authentication>" + _auth + "</authentication>" +
                            "<InvoiceAttest version=\"3\">" +
                            "<sessionIdentifier>" + _sessionId + "</sessionIdentifier>" +
                            "<Invoices>" +
                            "<Invoice>" +
                            "<Status>0</Status>" +
                            "<invoicenumber>" + invoid + "</invoicenumber>" +
                            "<legs>" +
                            "<leg>" +
                            "<legnumber>" + legid + "</legnumber>" +
                            "<legstatus>0</legstatus>" +
                            "<driverid>" + trip.DriverDLNumber + "</driverid>" +
                            "<vehicleid>" + trip.VehicleRegId + "</vehicleid>" +
                            "<usemileage>" + trip.Distance.GetValueOrDefault(0.0).ToString() + "</usemileage>" +
                            "<pickuptimestamp>" + trip.PickupPerformTime.ToString() + "</pickuptimestamp>" +
                            "<dropofftimestamp>" + trip.DropoffPerformTime.ToString() + "</dropofftimestamp>" +
                            "<pickupGPSData>" +
                            "<latitude>" + trip.PickupLat.ToString() + "</latitude>" +
                            "<longitude>" + trip.PickupLon.ToString() + "</longitude>" +
                            "</pickupGPSData>" +
                            "<dropoffGPSData>" +
                            "<latitude>" + trip.DropoffLat.ToString() + "</latitude>" +
                            "<longitude>" + trip.DropoffLon.ToString() + "</longitude>" +
                            "</dropoffGPSData>" +
                            "</leg>" +
                            "</legs>" +
                            "</Invoice>" +
                            "</Invoices>" +
                            "</InvoiceAttest>" +
                            "</TPRequest>";
            TPInvoiceAttestResponse resp = await MASRequest<TPInvoiceAttestResponse>(req);
            // Returns one line per invoice entry in the reply, each followed by the reply's
            // overall message.
            foreach (MASInvoiceAttestResponse invoAttest in resp.response.Invoices)
            {
                result += (string.IsNullOrEmpty(result) ? string.Empty : Environment.NewLine);
                result += $"Invoice:{invoAttest.InvoiceNumber} Update Status:({invoAttest.UpdateStatus}) {resp.response.responseMessage}";
            }
            return result;
        }
    }
}
