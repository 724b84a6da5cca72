/*
 * Talks to a transport broker's REST API to fetch drivers, vehicles, trips and cancellation and
 * reroute reasons, and to cancel or reroute trip legs, post driver signatures and upload completed
 * trips. It also builds payment CSV files and uploads them to a separate file-transfer service.
 * Most broker calls are split in two: an Internal method sends one request with the bearer token
 * held on the App and reports failure as null, false or an error string, and the public wrapper
 * then calls RefreshToken, which replaces the token pair on the App, and tries once more.
 * GetTripsInternal stores a download notification code on the App, and AckDownloadInternal reports
 * it back and clears it, so trips must be fetched before the download is acknowledged.
 * Circulation-trip cancels go through the application's service client instead.
 */
using CymeVel.Model.LogisticareAPI;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using SVModel;
using SVModel.API;
using SVModel.API.Logisticare;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace CymeVel.Tools.LogisticareAPI
{
	/// <summary>
	/// Static and stateless itself: every call reads and writes the same token and notification
	/// fields on the App, so a refresh made by one call changes the token used by all later calls.
	/// </summary>
	public static class LogisticareAPITool
	{
		private const string APIURI = "https://api.logisticare.com";
		private const string MRAUTHURI = "https://sp.galbevan.com";
		/// <summary>
		/// Fixed Basic authorization header sent only with the token-refresh request; the other
		/// broker requests carry the App's bearer token instead.
		/// </summary>
		private const string AUTH = "Authorization: Basic <BASE64_CLIENT_CREDENTIALS>";
		/// <summary>
		/// Raised by UploadSignatures before each upload; the sender argument is the progress text
		/// itself, such as "Uploading signature for &lt;first&gt; &lt;last&gt; (1/5)".
		/// </summary>
		public delegate void StatusChange(object sender);
		public static event StatusChange OnStatusChange;

		/// <summary>
		/// Pairs each broker driver with the first employee whose LogisticareID equals driver.id,
		/// downloads that employee's signature image, stores it on the employee as a PNG data URI
		/// and posts it to the driver's signature endpoint, keyed by license number. Drivers with
		/// no match or no signature URL are skipped. Returns how many posts got a response without
		/// throwing; a failed post is not counted and the loop goes on, but a failed image download
		/// or request-stream write is not caught and ends the whole call.
		/// </summary>
		public static async Task<int> UploadSignatures(List<NEmployee> employeeList, List<Driver> apiDriverList)
		{
			int numUpdated = 0;
			int numDriver = apiDriverList.Count;
			foreach (Driver driver in apiDriverList)
			{
				NEmployee employee = employeeList.Where(x => x.LogisticareID == driver.id).FirstOrDefault();
				if (employee != null && !string.IsNullOrEmpty(employee.SignatureImageURL))
				{
					// The shown index is numUpdated + 1, a count of successful posts, so it does
					// not advance past a failed post: with 5 drivers and the first post failing,
					// the second upload again shows (1/5).
					OnStatusChange?.Invoke(string.Concat("Uploading signature for ", employee.FirstName, " ", employee.LastName, " (", (numUpdated + 1).ToString(), "/", numDriver.ToString(), ")"));
					using (WebClient webClient = new WebClient())
					{
						// The prefix always says PNG, whatever bytes the URL returns; the full
						// data URI is what gets posted.
						employee.ImageBase64String = "data:image/png;base64," + Convert.ToBase64String(webClient.DownloadData(employee.SignatureImageURL));
					}


					HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/atms/v3/drivers/" + driver.driverLicenseNumber + "/signature");


					// There is no refresh-and-retry in this method, so a token the server rejects
					// is not renewed here and each post lands in the catch below.
					webRequest.Headers.Add("Authorization: Bearer " + ((App)Application.Current).LogisticCareAuthToken);
					webRequest.Date = DateTime.UtcNow;

					webRequest.Method = "POST";
					webRequest.Accept = "application/json";
					webRequest.ContentType = "application/json";
					string json = JsonConvert.SerializeObject(new Signature
					{
						Base64ImageData = employee.ImageBase64String
					});

					var buffer = Encoding.UTF8.GetBytes(json);


					// ContentLength has to be set before GetRequestStream, because HttpWebRequest
					// sends the headers once the stream is opened.
					webRequest.ContentLength = buffer.Length;
					var dataStream = webRequest.GetRequestStream();
					await dataStream.WriteAsync(buffer, 0, buffer.Length);

					dataStream.Close();

					try
					{
						// The body is not read; a post counts as done only because GetResponse did
						// not throw.
						WebResponse response = webRequest.GetResponse();
						response.Close();
						numUpdated++;
					}

					catch (System.Exception)
					{
					}
				}
			}

			return numUpdated;

		}

		/// <summary>
		/// A null from the first fetch covers any failure, including a rejected token; after one
		/// refresh the second result is returned as is. An empty list counts as success and is not
		/// retried.
		/// </summary>
		internal static List<Driver> GetDrivers()
		{
			List<Driver> driverList = GetDriversInternal();
			if (driverList == null)
			{
				RefreshToken();
				driverList = GetDriversInternal();
			}
			return driverList;
		}

		/// <summary>
		/// Any failure, whether the request, an error status (HttpWebRequest throws on those) or
		/// unreadable JSON, returns null so the wrapper can refresh and retry.
		/// </summary>
		private static List<Driver> GetDriversInternal()
		{
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/atms/v4/drivers");


			webRequest.Headers.Add("Authorization: Bearer " + ((App)Application.Current).LogisticCareAuthToken);

			webRequest.Method = "GET";
			webRequest.Accept = "application/json";
	
			List<Driver> driverList = new List<Driver>();
			try
			{
				WebResponse response = webRequest.GetResponse();

				Stream responseStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(responseStream);
				string responseDataString = reader.ReadToEnd();

				driverList = JsonConvert.DeserializeObject<List<Driver>>(responseDataString);
				return driverList;
			}

			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Same single refresh-and-retry as GetDrivers; a null after the retry is passed on to the
		/// caller.
		/// </summary>
		internal static async Task<ATMSGetCancellationReasons> GetCancellationReasons()
		{
			ATMSGetCancellationReasons reasons = await GetCancellationReasonsInternal();

			if (reasons == null)
			{
				RefreshToken();
				reasons = await GetCancellationReasonsInternal();
			}
			return reasons;
		}

		/// <summary>
		/// The body is read asynchronously, but the response is opened with the blocking
		/// GetResponse, so the calling thread waits for the server.
		/// </summary>
		private static async Task<ATMSGetCancellationReasons> GetCancellationReasonsInternal()
		{
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/atms/v3/tripLegs/reasons/cancellation");

			webRequest.Headers.Add("Authorization: Bearer " + ((App)Application.Current).LogisticCareAuthToken);

			webRequest.Method = "GET";
			webRequest.Accept = "application/json";

			try
			{
				WebResponse response = webRequest.GetResponse();

				Stream responseStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(responseStream);
				string responseDataString = await reader.ReadToEndAsync();

				ATMSGetCancellationReasons returnResult = JsonConvert.DeserializeObject<ATMSGetCancellationReasons>(responseDataString);


				return returnResult;
			}

			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Mirrors GetCancellationReasons for the reroute-reason list.
		/// </summary>
		internal static async Task<ATMSGetRerouteReasons> GetRerouteReasons()
		{
			ATMSGetRerouteReasons reasons = await GetRerouteReasonsInternal();

			if (reasons == null)
			{
				RefreshToken();
				reasons = await GetRerouteReasonsInternal();
			}
			return reasons;
		}

		private static async Task<ATMSGetRerouteReasons> GetRerouteReasonsInternal()
		{
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/atms/v3/tripLegs/reasons/reroute");

			webRequest.Headers.Add("Authorization: Bearer " + ((App)Application.Current).LogisticCareAuthToken);

			webRequest.Method = "GET";
			webRequest.Accept = "application/json";

			try
			{
				WebResponse response = webRequest.GetResponse();

				Stream responseStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(responseStream);
				string responseDataString = await reader.ReadToEndAsync();

				ATMSGetRerouteReasons returnResult = JsonConvert.DeserializeObject<ATMSGetRerouteReasons>(responseDataString);


				return returnResult;
			}

			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Tells the broker whether the last trip download was applied. A false from the first
		/// attempt triggers a refresh and a retry, and the retry's errorMsg replaces the first one.
		/// </summary>
		internal static bool AckDownload(bool wasSuccess, out string errorMsg)
		{
			bool returnResult = AckDownloadInternal(wasSuccess, out errorMsg);
			if (!returnResult)
			{
				RefreshToken();
				returnResult = AckDownloadInternal(wasSuccess, out errorMsg);
			}
			return returnResult;
		}

		/// <summary>
		/// Returns true without any request when no notification code is stored. That covers both a
		/// download that never happened and one already acknowledged, so repeated calls after a
		/// success do nothing. The code is cleared only after an OK response.
		/// </summary>
		internal static bool AckDownloadInternal(bool wasSuccess, out string errorMsg)
		{
			errorMsg = string.Empty;
			if (((App)Application.Current).LogisticareDownloadNotificationCode == 0)
			{
				return true;
			}
			// The flag is sent as the text of a bool, giving ?Success=True or ?Success=False.
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/atms/v3/notifications/" + ((App)Application.Current).LogisticareDownloadNotificationCode.ToString() + "?Success=" + wasSuccess.ToString());

			webRequest.Method = "PUT";

			webRequest.ContentType = "application/xml";
			webRequest.Accept = "application/json";
			webRequest.Headers.Add("Authorization: Bearer " + ((App)Application.Current).LogisticCareAuthToken);

			try
			{
				HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();

				// GetResponse throws on error statuses, so this branch only sees non-error codes
				// other than 200, such as 204. Those still count as failure, with the status in
				// errorMsg.
				if (response.StatusCode != HttpStatusCode.OK)
				{
					errorMsg = response.StatusCode.ToString() + " " + response.StatusDescription;
					return false;
				}
			}

			catch
			{
				// A thrown error leaves errorMsg empty, so the caller gets false with no message.
				return false;
			}
			((App)Application.Current).LogisticareDownloadNotificationCode = 0;
			return true;
		}

		/// <summary>
		/// A failure (null) or an empty result triggers a token refresh and a second fetch. A date
		/// that really has no trips is therefore always requested twice. Returns null only if the
		/// second fetch fails too.
		/// </summary>
		internal static async Task<List<LogisticareImportTrip>> GetTrips(DateTime forDateTime, ATMSUpdateMode mode)
		{
			List<LogisticareImportTrip> returnList = await GetTripsInternal(forDateTime, mode);
			if (returnList == null || returnList.Count == 0)
			{
				RefreshToken();
				returnList = await GetTripsInternal(forDateTime, mode);
			}
			return returnList;
		}

		/// <summary>
		/// Requests trip legs for one service date, sent as yyyy-MM-dd. The Full mode sends "full"
		/// and any other mode sends "serviceOnlyUpdate".
		/// </summary>
		private static async Task<List<LogisticareImportTrip>> GetTripsInternal(DateTime forDateTime, ATMSUpdateMode ATMSUpdateMode)
		{
			string strMode = ATMSUpdateMode == ATMSUpdateMode.Full ? "full" : "serviceOnlyUpdate";


			List<LogisticareImportTrip> result = new List<LogisticareImportTrip>();

			string strDateTime = forDateTime.ToString("yyyy-MM-dd");

			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/atms/v3/tripLegs?tripDate=" + strDateTime + "&notificationMode=" + strMode);

			webRequest.Headers.Add("Authorization: Bearer " + ((App)Application.Current).LogisticCareAuthToken);

			webRequest.Method = "GET";
			webRequest.Accept = "application/json";
			webRequest.ContentType = "application/json";

			try
			{
				WebResponse response = webRequest.GetResponse();

				Stream responseStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(responseStream);
				string responseDataString = await reader.ReadToEndAsync();

				// The response's notification code is stored on the App before mapping starts, so
				// AckDownload later acknowledges this download. When GetTrips retries, the second
				// response's code replaces the first. A null body throws on this access and the
				// method returns null.
				ATMSGetTripsResponse trips = JsonConvert.DeserializeObject<ATMSGetTripsResponse>(responseDataString);

				((App)Application.Current).LogisticareDownloadNotificationCode = trips.NotificationCode;

				// A response without a trip list yields an empty result, which GetTrips handles
				// like a failure by refreshing and fetching again.
				if (trips.Trips != null)
				{
					foreach (ATMSTrip t in trips.Trips)
					{
						DateTime? apptDateTime = null;
						DateTime? pickupTime = null;

						if (t.AppointmentTime.HasValue)
						{
							apptDateTime = t.AppointmentTime.Value;
						}

						// The pickup time is parsed from the text form of PickUp.Time; if it does
						// not parse, PickupReqTime keeps the trip date set further down.
						if (DateTime.TryParse(t.PickUp.Time.ToString(), out DateTime pickupMinsEarly))
						{
							pickupTime = pickupMinsEarly;
						}

						DateTime dropoffTime;
						DateTime.TryParse(t.DropOff.Time.ToString(), out dropoffTime);


						LogisticareImportTrip importTrip = new LogisticareImportTrip();

						importTrip.DropoffComment = t.Region;
						importTrip.AuthNo = t.Trip.Id;
						// Trip.Date and Rider.DOB must parse with DateTime.Parse. One bad value in
						// any trip throws into the catch and drops the whole batch.
						importTrip.ServiceDate = DateTime.Parse(t.Trip.Date);
						importTrip.SpaceType = t.LevelOfService;

						// The name is "Last, First Middle"; with no middle name, the outer Trim
						// removes the trailing space and gives "Last, First".
						importTrip.CustomerName = (t.Rider.Name.LastName + ", " + t.Rider.Name.FirstName + " " + (string.IsNullOrEmpty(t.Rider.Name.MiddleName) ? string.Empty : t.Rider.Name.MiddleName).Trim()).Trim();
						importTrip.DaysOfWeek = t.PrescheduleDays;
						importTrip.PickupLocationName = t.PickUp.FacilityName;
						importTrip.PickupAddress = t.PickUp.Address.FullStreet;
						importTrip.PickupAddress1 = string.IsNullOrEmpty(t.PickUp.Apartment) ? string.Empty : t.PickUp.Apartment.Trim();
						importTrip.PickupCity = t.PickUp.Address.City;
						importTrip.PickupState = t.PickUp.Address.State;
						// A four-digit ZIP gets a leading zero, so "2134" becomes "02134". Other
						// lengths pass through unchanged, and an empty or null ZIP becomes empty.
						importTrip.PickupZip = string.IsNullOrEmpty(t.PickUp.Address.ZipCode) ? string.Empty : (t.PickUp.Address.ZipCode.Length == 4) ? "0" + t.PickUp.Address.ZipCode : t.PickUp.Address.ZipCode;
						importTrip.PickupPhone = t.PickUp.Phone;
						importTrip.DropoffLocationName = t.DropOff.FacilityName;
						importTrip.DropoffAddress = t.DropOff.Address.FullStreet;
						importTrip.DropoffAddress1 = string.IsNullOrEmpty(t.DropOff.Apartment) ? string.Empty : t.DropOff.Apartment.Trim();
						importTrip.DropoffPhone = t.DropOff.Phone;
						importTrip.DropoffState = t.DropOff.Address.State;
						importTrip.DropoffCity = t.DropOff.Address.City;
						importTrip.DropoffZip = string.IsNullOrEmpty(t.DropOff.Address.ZipCode) ? string.Empty : t.DropOff.Address.ZipCode.Length == 4 ? "0" + t.DropOff.Address.ZipCode : t.DropOff.Address.ZipCode;
						importTrip.DOB = DateTime.Parse(t.Rider.DOB);
						importTrip.Gender = t.Rider.Sex;
						importTrip.Age = t.Rider.Age;
						importTrip.HomePhone = t.Rider.Phone;
						importTrip.ImportMiles = Convert.ToDouble(t.Miles);
						importTrip.ClientCode = t.Rider.Code.ToString();
						// NumPCA counts attendants plus escorts, each null taken as 0, so 1
						// attendant and 2 escorts give 3.
						importTrip.NumPCA = t.Attendants.HasValue ? t.Attendants.Value : 0;
						importTrip.NumPCA += t.Escorts.HasValue ? t.Escorts.Value : 0;
						importTrip.PickupComment = string.IsNullOrEmpty(t.CommentsForTP) ? string.Empty : t.CommentsForTP;


						// An assistance type containing "-to-" in any case goes in front of the
						// pickup comment: "Door-to-Door" with the comment "Call first" gives
						// "Door-to-Door, Call first", and with no comment it stands alone. Other
						// assistance types are not kept.
						if (!string.IsNullOrEmpty(t.AdditionalFields.AssistanceType) && t.AdditionalFields.AssistanceType.ToLower().Contains("-to-"))
						{
							string previousComment = importTrip.PickupComment;
							importTrip.PickupComment = t.AdditionalFields.AssistanceType;
							importTrip.PickupComment += string.IsNullOrEmpty(previousComment) ? string.Empty : ", " + previousComment;
						}


						// All three times start at the trip date. The appointment time then
						// replaces only DropoffNoLaterThan and the pickup time only PickupReqTime,
						// so DropoffNoSoonerThan stays the trip date.
						importTrip.DropoffNoLaterThan = importTrip.DropoffNoSoonerThan = importTrip.PickupReqTime = DateTime.Parse(t.Trip.Date);

						if (apptDateTime.HasValue)
						{
							importTrip.DropoffNoLaterThan = apptDateTime.Value;
						}

						if (pickupTime.HasValue)
						{
							importTrip.PickupReqTime = pickupTime.Value;
						}


						result.Add(importTrip);
					}
				}
			}
			catch
			{
				// Any mapping or request error discards every trip already mapped in this batch and
				// returns null, so a failure is not taken for a day with no trips.
				return null;
			}
			return result;
		}

	
		/// <summary>
		/// Maps scheduled trips to completion records, one per trip and in input order.
		/// useArriveTime picks the arrival timestamps and coordinates of the pickup and dropoff
		/// events instead of the perform ones. Each trip with a signature value causes one image
		/// download, awaited in turn, and a failing download ends the whole call with an exception.
		/// </summary>
		internal static async Task<List<TripCompletion>> CreateTripCompletions(List<NSchTrip> tripList, Dictionary<int, NEmployee> dictEmp, bool useArriveTime)
		{
			List<TripCompletion> result = new List<TripCompletion>();

			foreach (NSchTrip t in tripList)
			{

				string puStamp = string.Empty;
				string doStamp = string.Empty;
				
				double? puLat = null;
				double? puLong = null;
				double? doLat = null;
				double? doLong = null;

				string puSignatureImage;

	
				if (useArriveTime)
				{
					// Times are written as "yyyy-MM-dd HH:mm:ss", and a missing time becomes an
					// empty string rather than null.
					puStamp = t.PickupEvent.ArriveDateTime == null ? string.Empty : t.PickupEvent.ArriveDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
					doStamp = t.DropoffEvent.ArriveDateTime == null ? string.Empty : t.DropoffEvent.ArriveDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");

					puLong = t.PickupEvent.ArriveLon;
					puLat = t.PickupEvent.ArriveLat;
					doLat = t.DropoffEvent.ArriveLat;
					doLong = t.DropoffEvent.ArriveLon;
				}
				else
				{
					puStamp = t.PickupEvent.PerformDateTime == null ? string.Empty : t.PickupEvent.PerformDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
					doStamp = t.DropoffEvent.PerformDateTime == null ? string.Empty : t.DropoffEvent.PerformDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");

					puLong = t.PickupEvent.PerformLon;
					puLat = t.PickupEvent.PerformLat;
					doLat = t.DropoffEvent.PerformLat;
					doLong = t.DropoffEvent.PerformLon;
				}



				// BilledAmount is TripCharge in cents through Convert.ToInt32, so 25.50 gives
				// 2550, and a null charge gives 0. Present coordinates are rounded to 8 decimal
				// places and missing ones become 0. The driver fields look up DriverEmployeeId in
				// dictEmp, with a null id looked up as 0; an id that is not found leaves the
				// license and the "Last, First" name empty.
				TripCompletion tripCompletion = new TripCompletion
				{
					BilledAmount = t.TripCharge == null ? 0 : Convert.ToInt32(t.TripCharge.Value * 100),
					BillingNote = string.Empty,
					Copay = null,
					DOCoordinates = new Coordinate
					{
						Latitude = doLat.HasValue ? Decimal.Round(Convert.ToDecimal(doLat.Value), 8) : 0,
						Longitude = doLong.HasValue ? Decimal.Round(Convert.ToDecimal(doLong.Value), 8) : 0
					},
					DOTimeStamp = doStamp,
					DriverLicenseNum = !dictEmp.ContainsKey(t.DriverEmployeeId ?? 0) ? string.Empty : dictEmp[t.DriverEmployeeId.Value].DLNumber,
					DriverName = !dictEmp.ContainsKey(t.DriverEmployeeId ?? 0) ? string.Empty : dictEmp[t.DriverEmployeeId.Value].LastName   + ", " + dictEmp[t.DriverEmployeeId.Value].FirstName,
					PUCoordinates = new Coordinate
					{
						Latitude = puLat.HasValue ? Decimal.Round(Convert.ToDecimal(puLat.Value), 8) : 0,
						Longitude = puLong.HasValue ? Decimal.Round(Convert.ToDecimal(puLong.Value), 8) : 0
					},
					PUTimeStamp = puStamp,
					TripDate = t.ServiceDate.ToString("yyyy-MM-dd"),
					RiderCallTimeStamp = t.WillCallTime == null ? string.Empty : t.WillCallTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),
					VehicleVin = t.PerformedByVehicleVIN,
					TripID = t.AuthNo
				};


				// The pickup event's StrokesXAML is chosen over the dropoff's. The chosen value is
				// passed to DownloadDataTaskAsync, so it has to be a URL to the signature image.
				puSignatureImage = string.Empty;
				if (!string.IsNullOrEmpty(t.PickupEvent.StrokesXAML))
				{
					puSignatureImage = t.PickupEvent.StrokesXAML;
				}
				else if(!string.IsNullOrEmpty(t.DropoffEvent.StrokesXAML))
				{
					puSignatureImage = t.DropoffEvent.StrokesXAML;
				}



				// Any signature value leads to a download into a PNG data URI and the "received"
				// text. Without one, the record says the rider could not sign and SignatureImage
				// is left unset.
				if (!string.IsNullOrEmpty(puSignatureImage))
				{
					using (WebClient webClient = new WebClient())
					{
						byte[] contents = await webClient.DownloadDataTaskAsync(puSignatureImage);
						tripCompletion.SignatureImage = "data:image/png;base64," + Convert.ToBase64String(contents);
						tripCompletion.RiderSignatureReceived = "Rider Signature Received";
					}
				}
				else
				{
					tripCompletion.RiderSignatureReceived = "Rider Unable to Sign";
				}


				result.Add(tripCompletion);
			}



			return result;
		}

		/// <summary>
		/// Posts the whole list in one request. A non-empty message from the first attempt triggers
		/// a token refresh and a full resend of the same list; the second attempt's message is
		/// returned, or empty on success.
		/// </summary>
		internal static async Task<string> UploadCompletedTrips(List<TripCompletion> selectedTripList)
		{
			string errorMsg = await UploadCompletedTripsInternal(selectedTripList);
			if (!string.IsNullOrEmpty(errorMsg))
			{
				RefreshToken();
				errorMsg = await UploadCompletedTripsInternal(selectedTripList);
			}
			return errorMsg;
		}

		/// <summary>
		/// Returns an empty string on success and the exception message otherwise. The inner catch
		/// covers the server response, and the outer one covers serialization and writing the body.
		/// </summary>
		private static async Task<string> UploadCompletedTripsInternal(List<TripCompletion> selectedTripList)
		{
			string result = string.Empty;

			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/atms/v3/tripLegs");
			webRequest.Headers.Add("Authorization: Bearer " + ((App)Application.Current).LogisticCareAuthToken);

			webRequest.Method = "POST";
			webRequest.Accept = "application/json";
			webRequest.ContentType = "application/json";


			try
			{
				string json = JsonConvert.SerializeObject(selectedTripList);

				var buffer = Encoding.UTF8.GetBytes(json);

				webRequest.ContentLength = buffer.Length;
				var dataStream = webRequest.GetRequestStream();
				await dataStream.WriteAsync(buffer, 0, buffer.Length);

				dataStream.Close();

				try
				{
					// The response is not read; success means only that no exception was thrown.
					WebResponse response = webRequest.GetResponse();
				}

				catch(Exception ex)
				{
					result = ex.Message;
				}
			}

			catch (Exception ex)
			{
				result = ex.Message;
			}
			

			return result;
		}

		/// <summary>
		/// Reroutes the two legs named by authorization and authorization1 in one request, with one
		/// refresh-and-retry on false. When both attempts fail, errorMsg holds the second attempt's
		/// message.
		/// </summary>
		internal static bool RerouteTrip(string authorization, string authorization1, int rerouteReason, DateTime serviceDate, out string errorMsg)
		{
			bool returnResult = RerouteTripInternal(authorization, authorization1, rerouteReason, serviceDate, out errorMsg);
			if (!returnResult)
			{
				RefreshToken();
				returnResult = RerouteTripInternal(authorization, authorization1, rerouteReason, serviceDate, out errorMsg);
			}
			return returnResult;
		}

		private static bool RerouteTripInternal(string authorization, string authorization1, int rerouteReason, DateTime serviceDate, out string errorMsg)
		{
			errorMsg = string.Empty;


			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/atms/v3/tripLegs/reroute");
			webRequest.Headers.Add("Authorization: Bearer " + ((App)Application.Current).LogisticCareAuthToken);

			webRequest.Method = "POST";
			webRequest.Accept = "application/json";
			webRequest.ContentType = "application/json";

			// Both legs share the reason code and service date, and automatic rerouting is turned
			// off. Each leg id is "1-", the date as yyyyMMdd, "-", and the authorization without
			// its first two characters, so "AB12345" gives "1-yyyyMMdd-12345". An authorization
			// shorter than two characters throws here, outside the try, and the exception reaches
			// the caller without a retry.
			LogisticareReroute cancellation = new LogisticareReroute
			{
				AllowAutoReroute = false,
				TripLegRerouteRequests = new List<Reroute>
				{
					new Reroute
					{
						RerouteReasonCode = rerouteReason,
						TripLegId = "1-" + serviceDate.ToString("yyyyMMdd") + "-" + authorization.Substring(2)
					},
					new Reroute
					{
						RerouteReasonCode = rerouteReason,
						TripLegId = "1-" + serviceDate.ToString("yyyyMMdd") + "-" + authorization1.Substring(2)
					}
				}
			};

			string postData = JsonConvert.SerializeObject(cancellation);


			byte[] byteArray = Encoding.UTF8.GetBytes(postData);

			webRequest.ContentLength = byteArray.Length;
			// The body is written before the try, so a failure opening or writing the request
			// stream also escapes to the caller instead of returning false.
			Stream newStream = webRequest.GetRequestStream();
			newStream.Write(byteArray, 0, byteArray.Length);
			newStream.Close();
			try
			{
				// The body is read and discarded; reaching the end without an exception is what
				// makes the call succeed.
				WebResponse response = webRequest.GetResponse();

				Stream responseStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(responseStream);
				string responseDataString = reader.ReadToEnd();

				reader.Close();
				responseStream.Close();
				response.Close();


				return true;
			}

			catch (System.Exception ex)
			{
				errorMsg = "Logisticare Reroute failed.\r\n" + ex.Message;
				return false;
			}



		}

		/// <summary>
		/// Cancels two legs together with one refresh-and-retry on false. The request is built like
		/// RerouteTrip's but has no auto-reroute flag.
		/// </summary>
		internal static bool CancelTrip(string authorization, string authorization1, int cancelReason, DateTime serviceDate, out string errorMsg)
		{
			bool returnResult = CancelTripInternal(authorization, authorization1, cancelReason, serviceDate, out errorMsg);
			if (!returnResult)
			{
				RefreshToken();
				returnResult = CancelTripInternal(authorization, authorization1, cancelReason, serviceDate, out errorMsg);
			}
			return returnResult;
		}

		private static bool CancelTripInternal(string authorization, string authorization1, int cancelReason, DateTime serviceDate, out string errorMsg)
		{
			errorMsg = string.Empty;

			

			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/atms/v3/tripLegs/cancel");
			webRequest.Headers.Add("Authorization: Bearer " + ((App)Application.Current).LogisticCareAuthToken);

			webRequest.Method = "POST";
			webRequest.Accept = "application/json";
			webRequest.ContentType = "application/json";

			// Leg ids take the same "1-yyyyMMdd-" plus authorization-from-the-third-character form
			// as in RerouteTripInternal, and a short authorization throws from here in the same
			// way.
			LogisticareCancellation cancellation = new LogisticareCancellation
			{
				TripLegCancelRequests = new List<Cancel>
				{
					new Cancel
					{
						CancelReason = cancelReason,
						TripLegId = "1-" + serviceDate.ToString("yyyyMMdd") + "-" + authorization.Substring(2)
					},
					new Cancel
					{
						CancelReason = cancelReason,
						TripLegId = "1-" + serviceDate.ToString("yyyyMMdd") + "-" + authorization1.Substring(2)
					}
				}
			};

			string postData = JsonConvert.SerializeObject(cancellation);

			
			byte[] byteArray = Encoding.UTF8.GetBytes(postData);

			webRequest.ContentLength = byteArray.Length;
			Stream newStream = webRequest.GetRequestStream();
			newStream.Write(byteArray, 0, byteArray.Length);
			newStream.Close();
			try
			{
				WebResponse response = webRequest.GetResponse();

				Stream responseStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(responseStream);
				string responseDataString = reader.ReadToEnd();

				reader.Close();
				responseStream.Close();
				response.Close();


				return true;
			}

			catch (System.Exception ex)
			{
				errorMsg = "ModivCare Reroute failed.\r\n" + ex.Message;
				return false;
			}



		}

		/// <summary>
		/// Cancels or reroutes, depending on isCancel, through the application's service client
		/// rather than the broker's HTTP API, so no token refresh takes place. The request carries
		/// the trip GUID, the client id, the service date in UTC, the reason text and code, and the
		/// funding source.
		/// </summary>
		internal static bool CancelCirculationTrip(CymeVel.Model.SchTrip myTrip, string otherAuth, KeyValuePair<int, string> cancelReason, bool isCancel, out string errorMsg)
		{
			bool result = true;
			errorMsg = string.Empty;
			string cancelAttempt = string.Empty;
			try
			{
				string username = ((App)Application.Current).User.Email;

				ModivcareTripCancelModel model = new ModivcareTripCancelModel();
				if (isCancel)
				{
					model.ActionType = EnumActionType.Cancel;
				}
				else
				{
					model.ActionType = EnumActionType.Reroute;
				}
				
				// Set before the service call, so the catch message can name the action, for
				// example "Failed to reroute ..."; an exception before this line leaves the action
				// text empty.
				cancelAttempt = model.ActionType.ToString().ToLower();
				model.TripGuid = myTrip.TripGUID;
				model.SVClientId = ((App)Application.Current).User.SVClientId;
				model.ForDate = myTrip.ServiceDate.ToUniversalTime();
				model.CancelReason = cancelReason.Value;
				model.CancelCode = cancelReason.Key;
				model.FundingSourceId = myTrip.FundingSourceId;


				ModivcareCancelResultModel cancelResult = ((App)Application.Current).GetSVServiceClient().CancelCirculationTrips(((App)Application.Current).WCFToken, model, username);
				// A null result leaves the method returning true with no message.
				if(cancelResult != null)
				{
					// The status check below always runs after this and sets both outputs again,
					// so the outcome depends only on Status. "APPROVED" gives true with no
					// message, and any other status gives false with Reason as the message.
					if(cancelResult.ErrorMessage != string.Empty)
					{
						errorMsg = cancelResult.ErrorMessage;
						result = false;
					}
					if (cancelResult.Status == "APPROVED")
					{
						errorMsg = string.Empty;
						result = true;
					}
					else
					{
						errorMsg = cancelResult.Reason;
						result = false;
					}
				}
				
			
			}
			catch (Exception ex)
			{
				errorMsg = string.Format("Failed to {0} ModivCare trip: {1}", cancelAttempt, ex.Message);
				result = false;
			}


			return result;
		}

		/// <summary>
		/// Exchanges the stored refresh token for a new token pair and saves both on the App.
		/// Without a refresh token it does nothing, so the calling wrapper simply repeats its
		/// failed request with the same token.
		/// </summary>
		private static void RefreshToken()
		{

			if (string.IsNullOrEmpty(((App)Application.Current).LogisticCareRefreshToken))
			{
				return;
			}


			// The refresh token and redirect URI go in the query string, and the body is empty
			// with ContentLength 0.
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/auth/oauth/v2/token?" +
				"grant_type=refresh_token&" +
				"redirect_uri=" + MRAUTHURI + "/OAuth2/Logisticare&" +
				"refresh_token=" + ((App)Application.Current).LogisticCareRefreshToken);

			webRequest.Headers.Add(AUTH);
			webRequest.Method = "POST";
			webRequest.Accept = "application/json";
			webRequest.ContentType = "application/json";



			byte[] byteArray = Encoding.UTF8.GetBytes("");
			webRequest.ContentLength = byteArray.Length;

			try
			{
				Stream newStream = webRequest.GetRequestStream();
				newStream.Write(byteArray, 0, byteArray.Length);
				newStream.Close();
				WebResponse response = webRequest.GetResponse();
				Stream responseStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(responseStream);
				string responseDataString = reader.ReadToEnd();
				Oauth2Token token = JsonConvert.DeserializeObject<Oauth2Token>(responseDataString);
				// A body that deserializes to null clears both tokens to empty strings, so later
				// refreshes return at once until new tokens are stored.
				if (token != null)
				{
					((App)Application.Current).LogisticCareAuthToken = token.access_token;
					((App)Application.Current).LogisticCareRefreshToken = token.refresh_token;
				}
				else
				{
					((App)Application.Current).LogisticCareAuthToken = string.Empty;
					((App)Application.Current).LogisticCareRefreshToken = string.Empty;
				}
				reader.Close();
				responseStream.Close();
				response.Close();
			}

			catch (System.Exception ex)
			{
				// Only an error whose message contains "401" clears the tokens, setting them to
				// null. Any other failure, such as a timeout, keeps them so a later refresh can
				// try again.
				if (ex.Message.Contains("401"))
				{
					((App)Application.Current).LogisticCareAuthToken = null;
					((App)Application.Current).LogisticCareRefreshToken = null;
				}
			}

		}

		/// <summary>
		/// Same refresh-and-retry on null as GetDrivers; an empty list is returned without a retry.
		/// </summary>
		internal static List<ATMSVehicle> GetVehicles()
		{
			List<ATMSVehicle> vehicles = GetVehiclesInternal();
			if (vehicles == null)
			{
				RefreshToken();
				vehicles = GetVehiclesInternal();
			}
			return vehicles;
		}

		private static List<ATMSVehicle> GetVehiclesInternal()
		{
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.logisticare.com/ext/atms/v4/vehicles");

			webRequest.Headers.Add("Authorization: Bearer " + ((App)Application.Current).LogisticCareAuthToken);
			webRequest.Method = "GET";
			webRequest.Accept = "application/json";



			try
			{
				WebResponse response = webRequest.GetResponse();

				Stream responseStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(responseStream);
				string responseDataString = reader.ReadToEnd();
				return JsonConvert.DeserializeObject<List<ATMSVehicle>>(responseDataString);
			}

			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Turns completed trips into one CSV payment file, plus a change file when the trip
		/// history tool returns change contents. With filePath set, the files are only written to
		/// that folder and nothing is uploaded, so the result is empty. Otherwise they go to the
		/// temp folder, the main file is uploaded and deleted, and the change file is uploaded only
		/// if the main upload returned no error. Any exception becomes the returned message, and an
		/// empty or null list returns a fixed message.
		/// </summary>
		public static async Task<string> SETransAPISubmitTripsForPayment(string providerName, string state, string provider_id, string apiKey, List<SETransCompletedTrip> tripList, bool useArriveTime, string UserName, bool isTest, TripHistoryTool tripHistoryTool, string filePath = "")
		{
			string result = string.Empty;
		
			try
			{
				if (tripList != null && tripList.Count() > 0)
				{
					string CSVContents = string.Empty;

					foreach (SETransCompletedTrip t in tripList)
					{
						// Rows are separated by Environment.NewLine, with none after the last row.
						CSVContents += string.IsNullOrEmpty(CSVContents) ? string.Empty : Environment.NewLine;

						string trippedVin = string.IsNullOrEmpty(t.VehicleVin) ? string.Empty : t.VehicleVin.Trim();
						// A VIN of eight characters or more is cut to its last four, so a
						// 17-character VIN keeps characters 14 to 17; shorter VINs are sent whole.
						if (trippedVin.Length - 4 >= 4)
						{
							trippedVin = trippedVin.Substring(trippedVin.Length - 4);
						}

						// Drops everything up to and including the first comma, turning a
						// "data:image/png;base64,..." value into bare base64. This column does not
						// go through FormatCSVField.
						string sigImageTrunc = string.IsNullOrEmpty(t.SignatureImage) ? string.Empty : t.SignatureImage.Substring(t.SignatureImage.IndexOf(',') + 1);


						// Each row has thirteen columns: trip id, pickup and dropoff times, pickup
						// and dropoff odometer, pickup latitude and longitude, dropoff latitude
						// and longitude, driver id, VIN tail, signature, and a 1 or 0 flag for a
						// change after dropoff.
						CSVContents += FormatCSVField(t.TripID) + ",";
						CSVContents += FormatCSVField(t.PUTimeStamp.ToString()) + ",";
						CSVContents += FormatCSVField(t.DOTimeStamp.ToString()) + ",";
						CSVContents += FormatCSVField(t.PUOdometer == null ? FormatCSVField(string.Empty) : t.PUOdometer.Value.ToString()) + ",";
						CSVContents += FormatCSVField(t.DOOdometer == null ? FormatCSVField(string.Empty) : t.DOOdometer.Value.ToString()) + ",";
						CSVContents += FormatCSVField(t.PUCoordinates.Latitude.ToString()) + ",";
						CSVContents += FormatCSVField(t.PUCoordinates.Longitude.ToString()) + ",";
						CSVContents += FormatCSVField(t.DOCoordinates.Latitude.ToString()) + ",";
						CSVContents += FormatCSVField(t.DOCoordinates.Longitude.ToString()) + ",";
						CSVContents += FormatCSVField(t.SouthEastransDriverId) + ",";
						CSVContents += FormatCSVField(trippedVin) + ",";
						CSVContents += sigImageTrunc + ",";
						CSVContents += tripHistoryTool.WasChangeAfterDropoffPerform(t.TripID) ? "1" : "0";
					}

					DateTime now = UtilTool.NowForClient();

					// The name is an optional "TST_" prefix, the state, the provider id padded to
					// five digits, "_", the date as MMddyyyy, "_", the tick count and ".csv".
					// State "XX" and provider "123" give "XX00123_MMddyyyy_<ticks>.csv". The
					// change file adds "CF_" after the prefix and uses the same time, so the two
					// share a stamp.
					string fileName = (isTest ? "TST_" : string.Empty) + state + 
						provider_id.PadLeft(5, '0') + "_" +
						now.Month.ToString("D2") +
						now.Day.ToString("D2") +
						now.Year.ToString() +
						"_" +
						now.Ticks.ToString() +
						".csv";

					string changeFileName = (isTest ? "TST_" : string.Empty) + "CF_" + state +
						provider_id.PadLeft(5, '0') + "_" +
						now.Month.ToString("D2") +
						now.Day.ToString("D2") +
						now.Year.ToString() +
						"_" +
						now.Ticks.ToString() +
						".csv";

					string changeFileContents = tripHistoryTool.GetChangeFileContents();

	


					if (!string.IsNullOrEmpty(filePath))
					{
						File.WriteAllText(filePath + "\\" + fileName, CSVContents);
						if (!string.IsNullOrEmpty(changeFileContents))
						{
							File.WriteAllText(filePath + "\\" + changeFileName, changeFileContents);
						}


					}
					else
					{
						string tempDirectory = Path.GetTempPath();

					
						string pathString = tempDirectory + fileName;

					
						// The file must exist in the temp folder under fileName before uploading,
						// because UploadFileSETrans1 reads its bytes from there.
						File.WriteAllText(pathString, CSVContents);

						string changeFilePathString = string.Empty;
						
						if (!string.IsNullOrEmpty(changeFileContents))
						{
							changeFilePathString = tempDirectory + changeFileName;

							File.WriteAllText(changeFilePathString, changeFileContents);
						}

						// An empty string means success. The main file is deleted next, whether or
						// not the upload succeeded.
						result = UploadFileSETrans1(CSVContents, providerName, fileName, apiKey);

						File.Delete(pathString);

						if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(changeFileContents))
						{		
							result += string.IsNullOrEmpty(result) ? string.Empty : "\r\n";

							result += UploadFileSETrans1(changeFileContents, providerName, changeFileName, apiKey, true);
							File.Delete(changeFilePathString);
						}
					}

				}
				else
				{
					result = "No trips retrieved that qualify for payment.";
				}

			}
			catch (System.Exception ex)
			{
				result = ex.Message; ;
			}


			return result;
		}




		/// <summary>
		/// Returns empty for null or empty input. Otherwise it strips CR and LF and replaces each
		/// double quote with three, so a"b becomes a"""b; the value is not wrapped in quotes.
		/// </summary>
		public static string FormatCSVField(string data)
		{
			if (!string.IsNullOrEmpty(data))
			{
				return string.Format("{0}", data == null ? String.Empty : data.Replace("\"", "\"\"\"").Replace("\n", "").Replace("\r", ""));
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Uploads in three steps. A "put" POST to the folder path returns upload_uri and ref, the
		/// bytes are PUT to upload_uri, and an "end" POST with ref finishes the upload. Files go
		/// under /files/&lt;coName&gt;/Inbound, or /Supplemental when isSuplimentalFile is set.
		/// Only a 201 Created from the last step counts as success and returns an empty string;
		/// otherwise the error message or status is returned.
		/// </summary>
		private static string UploadFileSETrans1(string fileContents, string coName, string filename, string apiKey, bool isSuplimentalFile = false)
		{
			

			RestClient client = new RestClient("https://southeastrans.brickftp.com/api/rest/v1");
			client.Authenticator = new HttpBasicAuthenticator(apiKey, "x");
			string returnDirectory = "/files/" + coName.Trim();
			returnDirectory += isSuplimentalFile ? "/Supplemental/" + filename : "/Inbound/" + filename;
		
			RestRequest request = new RestRequest(returnDirectory);
			request.AddHeader("Content-Type", "application/json");
			request.AddHeader("Accept", "application/json");
			request.AddJsonBody(new { action = "put" });
			
			
			IRestResponse response = client.Post(request);
			// A reply that is not JSON, or that lacks those two fields, fails here or at the Uri
			// constructor and throws to the caller.
			dynamic content = JsonConvert.DeserializeObject<dynamic>(response.Content);



			string uploadUri = content.upload_uri;
			string referenceKey = content.@ref;



			var fileClient = new WebClient();
			Uri uri = new Uri(uploadUri);

			string tempDirectory = Path.GetTempPath();

			// The bytes come from the temp-folder file named filename, not from the fileContents
			// argument.
			fileClient.UploadData(uri, "PUT", File.ReadAllBytes(tempDirectory + filename));





			request = new RestRequest(returnDirectory);
			request.AddHeader("Content-Type", "application/json");
			request.AddHeader("Accept", "application/json");
			request.AddJsonBody(new { action = "end", @ref = referenceKey});

			response = client.Post(request);
			

			if (response.StatusCode != HttpStatusCode.Created)
			{
				return string.IsNullOrEmpty(response.ErrorMessage) ? response.StatusCode.ToString() + " " + response.StatusDescription : response.ErrorMessage;
			}


			return string.Empty;
		}


		/// <summary>
		/// Upload variant that sets TLS 1.2 for its own duration and collects failures as text
		/// instead of stopping. Each unsuccessful step appends a status code, and an exception
		/// appends its message on a new line.
		/// </summary>
		private static async Task<string> UploadFileSETrans(string fileContents, string coName, string filename, string apiKey, bool isSuplimentalFile = false)
		{
			string errorMsg = string.Empty;
			// Set the security protocol to TLS 1.2.
			SecurityProtocolType priorProtocol = ServicePointManager.SecurityProtocol;
			try
			{
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
				string returnDirectory = "https://southeastrans.brickftp.com/api/rest/v1/files/" + coName.Trim();
				returnDirectory += isSuplimentalFile ? "/Supplemental/" : "/Inbound/";
				var client = new RestClient(returnDirectory + filename);
				var request = new RestRequest(Method.POST);

				client.Authenticator = new HttpBasicAuthenticator(apiKey.Trim(), string.Empty);


				request.AddHeader("Accept", "application/json");
				request.AddHeader("Content-Type", "application/json");
				request.AddParameter("undefined", "{\n\"action\": \"put\"\n}", ParameterType.RequestBody);
				var response = client.Execute(request);
				if (!response.IsSuccessful)
				{
					errorMsg += response.StatusCode.ToString();
				}



				Response myResponse = JsonConvert.DeserializeObject<Response>(System.Text.Encoding.Default.GetString(response.RawBytes));
				string uploadUri = myResponse.UploadUri;
				string reference = myResponse.Ref;


				//To upload the file contents to upload_uri
				var uploadClient = new RestClient(uploadUri);
				request = new RestRequest(Method.PUT);
				request.Parameters.Clear();

				var body = Encoding.ASCII.GetBytes(fileContents);
				string contentType = "application/octet-stream";
				request.AddHeader("Content-Type", contentType);
				request.AddParameter(contentType, body, ParameterType.RequestBody);

				var uploadResponse = await uploadClient.ExecuteTaskAsync(request);

				if (!uploadResponse.IsSuccessful)
				{
					errorMsg += response.StatusCode.ToString();
				}



				//Finish the operation
				string MyJson = "{\n\t\"action\":\"end\"\n\t\"ref\":" + reference + "\"\n}";
				request.AddParameter("undefined", MyJson, ParameterType.RequestBody);
				response = client.Execute(request);
				if (!response.IsSuccessful)
				{
					errorMsg += response.StatusCode.ToString();
				}
			}
			catch (System.Exception ex)
			{
				errorMsg += string.IsNullOrEmpty(errorMsg) ? ex.Message : System.Environment.NewLine + ex.Message;
			}
			// Restored on both the normal and the exception path, since the catch above handles
			// every exception.
			ServicePointManager.SecurityProtocol = priorProtocol;
			return errorMsg;
		}
	}
}
