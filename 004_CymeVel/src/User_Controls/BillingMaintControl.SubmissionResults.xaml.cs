/*
 * Handles what happens after trips are picked for broker billing in the billing maintenance
 * control. It checks the selected grid rows and builds payloads with cent amounts, coordinates,
 * timestamps, driver details and a downloaded signature. Async service callbacks turn per-trip
 * responses into billing history rows and save them in bulk. ValidateSubmissionRequest rebuilds
 * _completedTripGUIDList and _selectedTripList, and CreateSETransCompletedTripList and
 * SubmitLogisticareTripsNew read that list later, so validation has to run first. The rest covers
 * CSV export, change-history dialogs, the run-charge update dialog and handlers that rebind grids.
 */
namespace CymeVel.User_Controls
{
	using CymeVel.Model;
	using CymeVel.PopupWindows;
	using CymeVel.ReportService;
	using CymeVel.SVServiceReference;
	using CymeVel.Tools;
	using CymeVel.Tools.LogisticareAPI;
	using Microsoft.Win32;
	using SVModel;
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Net;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Collections.ObjectModel;
	using SVInfrastructure.SvShared;
	using System.Threading.Tasks;
	using System.Windows.Markup;
	using System.Windows.Threading;
	using System.Windows.Forms;
	using Model;

	/// <summary>
	/// Interaction logic for BillingMaintControl.xaml
	/// </summary>
	public partial class BillingMaintControl : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// e.Result maps a trip GUID to the response text. Each key that matches a trip in
		/// _rideReceiptTrips gets that text stored on the trip and a history row. The row is typed
		/// as a receipt only when the text equals "success", ignoring case; any other text is typed
		/// as an error and kept as the note. Keys with no matching trip are skipped, and when
		/// e.Error is set nothing is recorded or shown.
		/// </summary>
		private void SubmitTripsProxy_BatchSendRideReceiptsCompleted(object sender, BatchSendRideReceiptsCompletedEventArgs e)
		{
			List<TripBillingHistory> billingHistoryList = new List<TripBillingHistory>();
			if (e.Error == null)
			{
				foreach (var kvp in e.Result)
				{
					// FirstOrDefault gives null for a GUID that is not in the list, so the check
					// below skips it and nothing throws.
					var currentTrip = _rideReceiptTrips.Where(s => s.TripGUID == kvp.Key).FirstOrDefault();

					if (currentTrip != null)
					{
						currentTrip.ModivCareResponse = kvp.Value;
						billingHistoryList.Add(new TripBillingHistory()
						{
							TripGUID = kvp.Key,
							Type = kvp.Value.Equals("success", StringComparison.InvariantCultureIgnoreCase) ? TripBillingHistory.BillingHistoryType.ModivCareRideReceipt : TripBillingHistory.BillingHistoryType.ModivCareRideReceiptError,
							CreDateTime = DateTime.Now,
							CreBy = ((App)System.Windows.Application.Current).Username,
							Note = kvp.Value,
							Amount = currentTrip.TripCharge ?? 0
						});
					}
				}


				// The bulk save runs only when at least one response matched a trip, so an empty
				// result makes no service call.
				if (billingHistoryList.Count > 0)
				{
					var submitTripsProxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
					try
					{
						// Removing the handler before adding it means a client returned again by
						// GetSVServiceClient ends up with one subscription, so one completion does
						// not run the handler twice.
						submitTripsProxy.BulkAddTripBillingHistoryCompleted -= new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(Client_BulkAddTripBillingHistoryCompleted);
					}
					catch { }
					submitTripsProxy.BulkAddTripBillingHistoryCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(Client_BulkAddTripBillingHistoryCompleted);
					// The call does not block. Client_BulkAddTripBillingHistoryCompleted resets
					// the cursor and reports any save error.
					submitTripsProxy.BulkAddTripBillingHistoryAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, ((App)System.Windows.Application.Current).User.Email, billingHistoryList.ToObservableCollection());
				}
			}
		}

		/// <summary>
		/// This is the batched form of the handler above. Trips are looked up in modivCareTrips,
		/// and sendNextBatch records whether the last batch call returned without error.
		/// batchedTripGuids persists across calls, so a GUID already handled in an earlier batch is
		/// ignored. For example, if batch one returns A and batch two returns A and B, only B is
		/// processed the second time, so A gets no duplicate history row.
		/// </summary>
		private void SubmitTripsProxy_BatchSendLogisticareRideReceiptsCompleted(object sender, BatchSendLogisticareRideReceiptsCompletedEventArgs e)
		{
			
			Dictionary<Guid, string> receiptTripBatch = new Dictionary<Guid, string>();
			List<TripBillingHistory> billingHistoryList = new List<TripBillingHistory>();
			if (e.Error == null)
			{
				sendNextBatch = true;
				foreach (var kvp in e.Result)
				{
					if (!batchedTripGuids.Contains(kvp.Key))
					{
						batchedTripGuids.Add(kvp.Key);
						receiptTripBatch.Add(kvp.Key, kvp.Value);
						var currentTrip = modivCareTrips.Where(s => s.TripGUID == kvp.Key).FirstOrDefault();

						if (currentTrip != null)
						{
							currentTrip.ModivCareResponse = kvp.Value;
							billingHistoryList.Add(new TripBillingHistory()
							{
								TripGUID = kvp.Key,
								Type = currentTrip.ModivCareResponse.Equals("success", StringComparison.InvariantCultureIgnoreCase) ? TripBillingHistory.BillingHistoryType.ModivCareRideReceipt : TripBillingHistory.BillingHistoryType.ModivCareRideReceiptError,
								CreDateTime = DateTime.Now,
								CreBy = ((App)System.Windows.Application.Current).Username,
								Note = kvp.Value,
								Amount = currentTrip.TripCharge ?? 0
							});
						}
					}
				}


				if (billingHistoryList.Count > 0)
				{
					var submitTripsProxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
					try
					{
						submitTripsProxy.BulkAddTripBillingHistoryCompleted -= new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(Client_BulkAddTripBillingHistoryCompleted);
					}
					catch { }
					submitTripsProxy.BulkAddTripBillingHistoryCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(Client_BulkAddTripBillingHistoryCompleted);
					submitTripsProxy.BulkAddTripBillingHistoryAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, ((App)System.Windows.Application.Current).User.Email, billingHistoryList.ToObservableCollection());
				}
			}
			else
			{
				// A failed call leaves batchedTripGuids unchanged, so the trips in that batch can
				// still be processed when they come back in a later result.
				sendNextBatch = false;
			}
		}
		/// <summary>
		/// The cursor change goes through Dispatcher.Invoke so it runs on the control's UI thread.
		/// Only a failed save shows a message; a successful one is silent.
		/// </summary>
		private void Client_BulkAddTripBillingHistoryCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			this.Dispatcher.Invoke(new Action(() =>
			{
				this.Cursor = System.Windows.Input.Cursors.Arrow;
			}));

			if (e.Error != null)
			{
				System.Windows.MessageBox.Show("Error updating trip billing history for ModivCare Ride Receipts: \r\n" + e.Error.Message, "Trip Billing History", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}
		/// <summary>
		/// Returns true only when a funding source is chosen, every selected grid row passes
		/// IsTripInfoComplete, and at least one row is selected. Both shared lists are replaced on
		/// each call, so after a false return they may still hold the complete trips from this
		/// attempt. Callers must check the return value before using them.
		/// </summary>
		bool ValidateSubmissionRequest()
		{
			if (!IsFundingSourceSelected())
				return false;

			// clear any referenced list for submission.
			_completedTripGUIDList = new ObservableCollection<System.Guid>();
			_selectedTripList = new List<LogisticareAPITrip>();

			int missingInfo = 0;

			 

			// This cast cannot be null here, because IsFundingSourceSelected has already returned
			// true.
			SVModel.FundingSource fundingSource = (SVModel.FundingSource)this.cboEDIElectronicFundingSource.SelectedItem;
			foreach (LogisticareAPITrip selTrip in this.dataGridLogisticareEDITrips.SelectedItems)
			{
				// The brokerage is compared without regard to case. A MAS funding source changes
				// which fields IsTripInfoComplete demands.
				bool masBrokerage = fundingSource.Brokerage.Equals("MAS", StringComparison.OrdinalIgnoreCase);


				// determine if we have enough info to submit the trip
				bool tripComplete = IsTripInfoComplete(selTrip, masBrokerage);
				if (tripComplete)
				{
					_selectedTripList.Add(selTrip);
					_completedTripGUIDList.Add(selTrip.TripGUID);
				}
				else
				{
					missingInfo++;
				}
			}
			// A single incomplete trip blocks the whole submission, even when the other selected
			// trips are complete.
			if (!HandleMissingInfo(missingInfo))
				return false;

			// This is reached only when no trip was missing information, so a count of zero means
			// no rows were selected.
			if (_completedTripGUIDList.Count == 0)
			{
				System.Windows.MessageBox.Show("No trips are selected.");
				return false;
			}
			return true;
		}

		bool IsFundingSourceSelected()
		{
			if (this.cboEDIElectronicFundingSource.SelectedItem == null)
			{
				System.Windows.MessageBox.Show("Please select a Funding Source");
				return false;
			}
			return true;
		}

		/// <summary>
		/// For MAS, DriverName and VehicleName must both be non-empty. Other brokerages also need
		/// both PickupPerformTime and DropoffPerformTime. For example, a non-MAS trip with driver
		/// and vehicle set, a pickup time and no dropoff time returns false.
		/// </summary>
		bool IsTripInfoComplete(LogisticareAPITrip selTrip, bool isMASBrokerage)
		{
			System.Nullable<DateTime> pickupTime = selTrip.PickupPerformTime;
			System.Nullable<DateTime> DropOffTime = selTrip.DropoffPerformTime;
			if (isMASBrokerage)
			{
				bool driverAndVehicleExists = !string.IsNullOrEmpty(selTrip.DriverName) && !string.IsNullOrEmpty(selTrip.VehicleName);
				return driverAndVehicleExists;
			}
			else
			{
				bool tripTimeExists = pickupTime.HasValue && DropOffTime.HasValue;
				var driverAndVehicleExists = !string.IsNullOrEmpty(selTrip.DriverName) && !string.IsNullOrEmpty(selTrip.VehicleName);
				return tripTimeExists && driverAndVehicleExists;
			}
			
		}
		bool HandleMissingInfo(int numMissingInfo)
		{
			if (numMissingInfo > 0)
			{
				// One trip gives "1 trip missing…", and three give "3 trips missing…".
				System.Windows.MessageBox.Show(((numMissingInfo > 1) ? numMissingInfo.ToString() + " trips" : "1 trip") + " missing required information. No trips submitted for payment.");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs after the trip history tool reports completion. It re-enables the control and
		/// builds the payload from _completedTripGUIDList, so ValidateSubmissionRequest must have
		/// filled that list. The payload is sent with the funding source's organisation, state,
		/// payer id and key. The test flag is true only when textBoxSETest holds exactly "TST_".
		/// </summary>
		async void TripHistoryTool_OnGetTripHistoryComplete(object sender)
		{
			FundingSource selFundingSource = (FundingSource)this.cboEDIElectronicFundingSource.SelectedItem;
			string sAPILogisticareState = selFundingSource.ATMSStateAbbr;

			this.IsEnabled = true;

			var tripHistoryTool = (TripHistoryTool)sender;
			List<SETransCompletedTrip> compeltedTrips = await CreateSETransCompletedTripList(this._completedTripGUIDList);
			string directoryPath = String.Empty;
			// When _saveToFile is set, a folder dialog supplies directoryPath. ShowDialog's result
			// is not checked, so the path is whatever SelectedPath holds when the dialog closes.
			if (_saveToFile)
			{
				using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
				{
					dialog.ShowDialog();
					directoryPath = dialog.SelectedPath;
				}
			}
			string err = await LogisticareAPITool.SETransAPISubmitTripsForPayment(selFundingSource.EDIOrgName, sAPILogisticareState, selFundingSource.EDIProviderPayerId,
				selFundingSource.ATMSAPIKey, compeltedTrips, checkBoxUseArrive.IsChecked.GetValueOrDefault(), ((App)System.Windows.Application.Current).User.Email,
				textBoxSETest.Text == "TST_", tripHistoryTool, directoryPath);
			this.Cursor = System.Windows.Input.Cursors.Arrow;
			// A null or empty err counts as success. The success message counts every trip in the
			// built list.
			if (!String.IsNullOrEmpty(err))
			{
				System.Windows.MessageBox.Show("There was an error:" + System.Environment.NewLine + err + System.Environment.NewLine + System.Environment.NewLine
					+ "API KEY:'" + System.Environment.NewLine + selFundingSource.ATMSAPIKey + "'", "Submission Error");
			}
			else
			{
				System.Windows.MessageBox.Show(compeltedTrips.Count().ToString() + " trips successfully " + (_saveToFile ? "saved locally." : "submitted to Southeastrans"), "Submission Success");
			}
		}

		void TripHistoryTool_OnStatusMessageChange(object sender)
		{
			var tripHistoryTool = (TripHistoryTool)sender;
			// The status text is set through the dispatcher so the TextBlock is updated on its own
			// thread.
			this.Dispatcher.Invoke(new Action(() =>
			{
				this.textBlockGetTripsSummary.Text = tripHistoryTool.StatusMessage;
			}));
		}


		/// <summary>
		/// Each GUID must match exactly one trip in _logisticareAPITrips, because Single throws for
		/// a GUID that is missing or duplicated. The driver comes from EmployeeDict only when
		/// DriverEmployeeId is set and present as a key; otherwise every driver field is an empty
		/// string. Signatures are awaited one trip at a time, so the downloads run in order.
		/// </summary>
		private async Task<List<SETransCompletedTrip>> CreateSETransCompletedTripList(ObservableCollection<Guid> completedTripGUIDList)
		{

			List<SETransCompletedTrip> results = new List<SETransCompletedTrip>();
			bool useArrive = checkBoxUseArrive.IsChecked.GetValueOrDefault();

			foreach (Guid tripGUID in completedTripGUIDList)
			{
				NSchTrip schTrip = this._logisticareAPITrips.Where(x => x.TripGUID == tripGUID).Single();
				NEmployee driver = schTrip.DriverEmployeeId==null? null: (((App)System.Windows.Application.Current).EmployeeDict.ContainsKey(schTrip.DriverEmployeeId.Value) ? ((App)System.Windows.Application.Current).EmployeeDict[schTrip.DriverEmployeeId.Value] : null);

				// BilledAmount is in cents, and Convert.ToInt32 rounds halves to the nearest even
				// number. For example, 12.50 gives 1250, and 12.345 gives 1234.5, which rounds to
				// 1234. Timestamps use "yyyy-MM-dd HH:mm:ss", the trip date uses "yyyy-MM-dd", and
				// a missing will-call time becomes an empty string.
				SETransCompletedTrip completedTrip = new SETransCompletedTrip()
				{
					BilledAmount = schTrip.TripCharge.HasValue ? Convert.ToInt32(schTrip.TripCharge.Value * 100) : 0,
					BillingNote = string.Empty,
					Copay = 0,
					DOCoordinates = CreateCoordinates(schTrip.DropoffEvent, useArrive),
					PUCoordinates = CreateCoordinates(schTrip.PickupEvent, useArrive),
					DOOdometer = schTrip.DropoffEvent.Odometer,
					PUOdometer = schTrip.PickupEvent.Odometer,
					DOTimeStamp = CreateEventTimeStamp(schTrip.DropoffEvent, useArrive),
					PUTimeStamp = CreateEventTimeStamp(schTrip.PickupEvent, useArrive),
					DriverFirstName = driver == null ? string.Empty : driver.FirstName,
					DriverLastName = driver == null ? string.Empty : driver.LastName,
					DriverLicenseNum = driver == null ? string.Empty : driver.DLNumber,
					DriverName = driver == null ? string.Empty : driver.NameSummary,
					SouthEastransDriverId = driver == null ? string.Empty : driver.SoutheastransID,
					TripID = schTrip.AuthNo,
					TripDate = schTrip.ServiceDate.ToString("yyyy-MM-dd"),
					VehicleVin = schTrip.PerformedByVehicleVIN,
					RiderCallTimeStamp = schTrip.WillCallTime.HasValue == false ? string.Empty : schTrip.WillCallTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),
					RiderSignatureReceived = string.Empty,
					SignatureImage = await GetPassengerSignature(schTrip),
				};
				results.Add(completedTrip);
			}
			return results;
		}

		/// <summary>
		/// Prefers the pickup event's StrokesXAML and falls back to the dropoff's. The value is
		/// treated as a URI, its text is downloaded, and the bytes are Base64-encoded using
		/// Encoding.Default. Returns an empty string when neither event has a value. A string that
		/// is not an absolute URI makes new Uri throw, and a download failure propagates to
		/// CreateSETransCompletedTripList.
		/// </summary>
		private async Task<string> GetPassengerSignature(NSchTrip schTrip)
		{
			string signature = string.Empty;
			string strokesXAML = String.Empty;
			// If we have a pickup Strokes XMl, then we use that
			if (!String.IsNullOrEmpty(schTrip.PickupEvent.StrokesXAML))
			{
				strokesXAML = schTrip.PickupEvent.StrokesXAML;
			}
			// otherwise if we have a dropoff strokes XMl, then we use that
			else if (!String.IsNullOrEmpty(schTrip.DropoffEvent.StrokesXAML))
			{
				strokesXAML = schTrip.DropoffEvent.StrokesXAML;
			}
			if (!String.IsNullOrEmpty(strokesXAML))
			{
				using (WebClient wClient = new WebClient())
				{
					string content = await wClient.DownloadStringTaskAsync(new Uri(strokesXAML));
					signature = System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(content));
				}
			}
			return signature;
		}

		/// <summary>
		/// The parameter is named dropoffEvent but the method is called for pickup events too.
		/// useArrive picks ArriveDateTime over PerformDateTime, and a missing value gives an empty
		/// string rather than null.
		/// </summary>
		private string CreateEventTimeStamp(NSchEvent dropoffEvent, bool useArrive)
		{
			string timeStamp = string.Empty;
			if (useArrive)
			{
				timeStamp = dropoffEvent.ArriveDateTime.HasValue == false ? string.Empty : dropoffEvent.ArriveDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
			}
			else
			{
				timeStamp = dropoffEvent.PerformDateTime.HasValue == false ? string.Empty : dropoffEvent.PerformDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
			}
			return timeStamp;
		}

		/// <summary>
		/// Latitude and longitude are rounded to 8 decimal places each on their own, so one can be
		/// null while the other is set. For example, 12.123456789 becomes 12.12345679. useArrive
		/// chooses the arrive coordinates over the perform ones, matching CreateEventTimeStamp.
		/// </summary>
		private LogisticareCoordinate CreateCoordinates(NSchEvent dropoffEvent, bool useArrive)
		{
			decimal? lat = null;
			decimal? lon = null;
			if (useArrive)
			{
				lat = (dropoffEvent.ArriveLat.HasValue == false ? null : new decimal?(Decimal.Round(Convert.ToDecimal(dropoffEvent.ArriveLat.Value), 8))); ;
				lon = (dropoffEvent.ArriveLon.HasValue == false ? null : new decimal?(Decimal.Round(Convert.ToDecimal(dropoffEvent.ArriveLon.Value), 8)));
			}
			else
			{
				lat = (dropoffEvent.PerformLat.HasValue == false ? null : new decimal?(Decimal.Round(Convert.ToDecimal(dropoffEvent.PerformLat.Value), 8)));
				lon = (dropoffEvent.PerformLon.HasValue == false ? null : new decimal?(Decimal.Round(Convert.ToDecimal(dropoffEvent.PerformLon.Value), 8)));
			}
			return new LogisticareCoordinate() { Latitude = lat, Longitude = lon };
		}

		/// <summary>
		/// Uploads completions only for trips whose GUID is in _completedTripGUIDList. Any
		/// non-empty result string is shown and treated as failure, and no billing history is saved
		/// then. An empty result records one LogisticareATMS history row per GUID.
		/// </summary>
		private async void SubmitLogisticareTripsNew()
		{
			this.Cursor = System.Windows.Input.Cursors.Wait;
			string result = await LogisticareAPITool.UploadCompletedTrips(
				await LogisticareAPITool.CreateTripCompletions(this._logisticareAPITrips.Where(x => this._completedTripGUIDList.Contains(x.TripGUID)).ToList(),
				this._dictEmp, checkBoxUseArrive.IsChecked.GetValueOrDefault()));
			this.Cursor = System.Windows.Input.Cursors.Arrow;
			if (!String.IsNullOrEmpty(result))
			{
				System.Windows.MessageBox.Show(result, "Upload Result");
			}
			else
			{
				ObservableCollection<TripBillingHistory> tripHistoryList = new ObservableCollection<TripBillingHistory>();
				foreach (Guid billedTripGUID in this._completedTripGUIDList)
				{
					NSchTrip schTripBilled = this._logisticareAPITrips.Where(x => x.TripGUID == billedTripGUID).FirstOrDefault();

					tripHistoryList.Add(new TripBillingHistory
					{
						Amount = new decimal?(schTripBilled == null ? 0m : schTripBilled.TripCharge.GetValueOrDefault()),
						CreDateTime = DateTime.Now,
						Note = "Logisticare ATMS Submitted",
						TripGUID = billedTripGUID,
						Type = TripBillingHistory.BillingHistoryType.LogisticareATMS
					});
				}

				ReportingServiceClient logisticareCausedTripHistory = ((App)System.Windows.Application.Current).GetReportServiceClient();
				logisticareCausedTripHistory.SaveTripBillingHistoryCompleted += new EventHandler<SaveTripBillingHistoryCompletedEventArgs>(CreateBillingHistoryProxy_SaveTripBillingHistoryCompleted);
				logisticareCausedTripHistory.SaveTripBillingHistoryAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, tripHistoryList, ((App)System.Windows.Application.Current).User.Email);

			}

		}

		/// <summary>
		/// A false result means the upload itself already succeeded and only saving the billing
		/// history failed. The message says so and includes e.errorMsg.
		/// </summary>
		void CreateBillingHistoryProxy_SaveTripBillingHistoryCompleted(object sender, SaveTripBillingHistoryCompletedEventArgs e)
		{
			if (e.Result == true)
			{
				System.Windows.MessageBox.Show("Upload successfull!", "Upload Result");
			}
			else
			{
				string message = "Upload to Logisticare succeeded but saving the billing history had the following error:" + Environment.NewLine + Environment.NewLine + e.errorMsg;
				System.Windows.MessageBox.Show(message, "Upload Result");
			}
		}
		/// <summary>
		/// Cancelling the login only swaps the visible grids back and submits nothing.
		/// </summary>
		void LlucSubmitTrips_OnLoginCancel(object sender)
		{
			this.gridMain.Visibility = Visibility.Visible;
			this.gridLogisticareLogin.Visibility = Visibility.Collapsed;
		}
		/// <summary>
		/// Submission starts only after the grids are restored, and it relies on
		/// _completedTripGUIDList already being filled.
		/// </summary>
		void LlucSubmitTrips_OnLoginSuccess(object sender)
		{
			this.gridMain.Visibility = Visibility.Visible;
			this.gridLogisticareLogin.Visibility = Visibility.Collapsed;	
			SubmitLogisticareTripsNew();
		}
		/// <summary>
		/// An error dialog appears only when e.Result is null and errorString is non-empty.
		/// Otherwise success is reported, with the count shown as "(unknown)" when Result is null.
		/// Generated WCF event args throw when Result is read after a failed call, and the catch
		/// shows that exception's message.
		/// </summary>
		private void submitTripsProxy_LogisticareAPISubmitTripsForPaymentCompleted(object sender, LogisticareAPISubmitTripsForPaymentCompletedEventArgs e)
		{
			this.Cursor = System.Windows.Input.Cursors.Arrow;
			try
			{
				if (e.Result == null && !String.IsNullOrEmpty(e.errorString))
				{
					System.Windows.MessageBox.Show(e.errorString);
				}
				else
				{
					System.Windows.MessageBox.Show(((e.Result != null)?e.Result.Count.ToString() + " " : "(unknown) ")+ "Trip completions submitted successfully.");
				}
			}
			catch (Exception ex)
			{
				System.Windows.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Any non-empty errorString is shown as the outcome; otherwise success is reported.
		/// </summary>
		private void submitTripsProxy_SETransAPISubmitTripsForPaymentCompleted(object sender, SETransAPISubmitTripsForPaymentCompletedEventArgs e)
		{
			this.Cursor = System.Windows.Input.Cursors.Arrow;
			try
			{
				if (!String.IsNullOrEmpty(e.errorString))
				{
					System.Windows.MessageBox.Show(e.errorString);
				}
				else
				{
					System.Windows.MessageBox.Show("Trip completions submitted successfully.");
				}
			}
			catch { }
		}

		public ObservableCollection<Vehicle> _vehicleList { get; set; }
		public ObservableCollection<NEmployee> _employeeList { get; set; }



		/// <summary>
		/// The CSV text is built only after the user confirms a file name. A write failure shows
		/// the exception message, and fileCreated is set only after the stream is written and
		/// closed, so the confirmation appears only on success.
		/// </summary>
		private void btnExcelExportTripSheet_Click_1(object sender, RoutedEventArgs e)
		{
			Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
			dialog.DefaultExt = "csv";
			dialog.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
			dialog.FilterIndex = 1;
			bool? dialogResult = dialog.ShowDialog();
			bool fileCreated = false;
			if (dialogResult == true)
			{
				this.Cursor = System.Windows.Input.Cursors.Wait;
				string csvString = this.ExportLogisticareAPITrips();
				this.Cursor = System.Windows.Input.Cursors.Arrow;
				try
				{
					using (System.IO.Stream stream = dialog.OpenFile())
					{
						using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(stream))
						{
							streamWriter.Write(csvString);
							streamWriter.Close();
						}

						stream.Close();

						fileCreated = true;
					}
				}
				catch (Exception ex)
				{
					System.Windows.MessageBox.Show(ex.Message);
				}
			}




			if (fileCreated)
			{
				System.Windows.MessageBox.Show("File '" + dialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
			}
		}

		public int _logisticareTripsWithSignature { get; set; }
		public int _logisticareSignaturesUpdated { get; set; }
		#region Logisticare
		/// <summary>
		/// Writes the header, then one row for every item in the grid's ItemsSource, not just the
		/// selected rows, each ending with CRLF. The cast throws if ItemsSource holds items of
		/// another type.
		/// </summary>
		private string ExportLogisticareAPITrips()
		{
			StringBuilder build = new StringBuilder();
			build.Append(LogisticareAPITrip.ReportHeader());
			build.Append("\r\n");
			foreach (LogisticareAPITrip trip in dataGridLogisticareEDITrips.ItemsSource)
			{
				build.Append(trip.ReportRow());
				build.Append("\r\n");
			}
			return build.ToString();
		}
		/// <summary>
		/// Checking and unchecking both recompute the submission summary, so either state change
		/// refreshes it.
		/// </summary>
		private void checkBoxJustPerformed_Checked(object sender, RoutedEventArgs e)
		{
			this.UpdateLogisticareSubmissionSummary();
		}
		private void checkBoxJustPerformed_Unchecked(object sender, RoutedEventArgs e)
		{
			this.UpdateLogisticareSubmissionSummary();
		}
		private void dataGridTripSheet_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{

		}
		private void dataGridLogisticareEDITrips_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{

		}
		private void logisticareDropoffEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{

		}
		private void logisticarePickupEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{

		}
		private void logisticareTrip_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{

		}
		private void logisticareChargeControl_OnTotalPaidChange(object chargeControl)
		{

		}
		private void logisticareChargeControl_OnTotalChargeChange(object chargeControl)
		{

		}
		private void btnSaveChargeChangesLogisticare_Click(object sender, RoutedEventArgs e)
		{

		}
		#endregion
		#region Funding Source History
		/// <summary>
		/// Uses the funding source bound to the clicked button's DataContext and skips the dialog
		/// when that is null. The history window opens modally.
		/// </summary>
		private void btnFundingSourceHistory_Click(object sender, RoutedEventArgs e)
		{
			FundingSource fs = (FundingSource)((System.Windows.Controls.Button)sender).DataContext;
			if (fs != null)
			{
				ChangesChildWindow changesChildWindow = new ChangesChildWindow
				{
					HeaderText = "Funding Source Name: " + fs.Name,
					ObjectGUID = new System.Guid?(fs.RowId),
					Table = ChangeLog.ETableName.FundingSource,
					FallbackRowKeyId = fs.FundingSourceId.ToString()
				};
				changesChildWindow.ShowDialog();
			}
		}
		#endregion
		/// <summary>
		/// Both states rebind the billing item grid, so the grid refreshes either way.
		/// </summary>
		private void checkBoxShowExpired_Checked(object sender, RoutedEventArgs e)
		{
			this.BindFundingSourceBillingItemGrid();
		}
		private void checkBoxShowExpired_Unchecked(object sender, RoutedEventArgs e)
		{
			this.BindFundingSourceBillingItemGrid();
		}
		private void dgFundingSources_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
		{

		}
		/// <summary>
		/// Stops when _unEditableLinks contains "Funding Sources", ignoring case. The popup gets a
		/// null FundingSource, and its Closed handler starts the update.
		/// </summary>
		private void buttonUpdateRunCharges_Click(object sender, RoutedEventArgs e)
		{
			if (this._unEditableLinks.Any((string a) => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				System.Windows.MessageBox.Show("You do not have access to update run charges.");
				return;
			}
			UpdateChargePopupWindow updRunChargesWindow = new UpdateChargePopupWindow
			{
				FundingSource = null
			};
			updRunChargesWindow.Closed += new EventHandler(this.updRunChargesWindow_Closed);
			updRunChargesWindow.ShowDialog();
		}
		/// <summary>
		/// The service call runs only when the dialog closed with DialogResult true. Dates are sent
		/// as short date strings in the current culture, and the wait cursor is set here and reset
		/// in the completion handler.
		/// </summary>
		private void updRunChargesWindow_Closed(object sender, EventArgs e)
		{
			UpdateChargePopupWindow win = (UpdateChargePopupWindow)sender;
			if (win.DialogResult.GetValueOrDefault())
			{
				ReportingServiceClient updRunChargesProxy = ((App)System.Windows.Application.Current).GetReportServiceClient();
				updRunChargesProxy.UpdateRunChargesCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(this.updateRunChargesProxy_UpdateRunChargesCompleted);
				updRunChargesProxy.UpdateRunChargesAsync(((App)System.Windows.Application.Current).User.SVClientId, win.FromDate.ToShortDateString(), win.ToDate.ToShortDateString(), ((App)System.Windows.Application.Current).User.Email);
				this.Cursor = System.Windows.Input.Cursors.Wait;
			}
		}
		private void updateRunChargesProxy_UpdateRunChargesCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			this.Cursor = System.Windows.Input.Cursors.Arrow;
			System.Windows.MessageBox.Show("Run Charge Update task has been submitted!");
		}
		/// <summary>
		/// Opens the change history for the billing item bound to the clicked button, filed under
		/// the FundingSourceBillingItem table.
		/// </summary>
		private void btnHistoryFundingSourceBillingItem_Click(object sender, RoutedEventArgs e)
		{
			FundingSourceBillingItem fsbi = (FundingSourceBillingItem)((System.Windows.Controls.Button)sender).DataContext;
			new ChangesChildWindow
			{
				HeaderText = fsbi.Description,
				ObjectGUID = new System.Guid?(fsbi.RowId),
				FallbackRowKeyId = fsbi.FundingSourceBillingItemId.ToString(),
				Table = ChangeLog.ETableName.FundingSourceBillingItem
			}.ShowDialog();
		}
		/// <summary>
		/// Checking and unchecking both rebind the funding source grid.
		/// </summary>
		private void radioPayors_Checked(object sender, RoutedEventArgs e)
		{
			this.BindFundingSourceGrid();
		}
		private void radioPayors_Unchecked(object sender, RoutedEventArgs e)
		{
			this.BindFundingSourceGrid();
		}
	}
}
