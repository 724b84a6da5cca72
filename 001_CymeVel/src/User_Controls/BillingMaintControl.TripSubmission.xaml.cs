/*
 * Summarizes imported trips, checks the grid selection, and sends the selected trips for payment
 * by one of several routes, chosen by the brokerage string of the selected funding source. Some
 * routes call a service proxy asynchronously and finish in its completion handlers. One route
 * starts a trip-history fetch, and the fetch's completion event builds and posts completed-trip
 * records. Another route drives an API tool session inline. Shared fields carry state from the
 * click handler to those callbacks: validation rebuilds the trip lists, _saveToFile selects saving
 * over sending, and sendNextBatch with batchedTripGuids paces batches and drops repeated results.
 */
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Tools.MASAPI;
using Microsoft.Win32;
using SVModel;
using Xceed.Wpf.Toolkit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using Microsoft.Maps.MapControl.WPF;
using Button = System.Windows.Controls.Button;
using Point = System.Windows.Point;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using CymeVel.Model;
using System.Reflection.Emit;
using System.Net;
using System.Net.Http;
using CymeVel.SVServiceReference2;
using CymeVel.Tools.LogisticareAPI;
using SVModel.API.Logisticare;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl : UserControl
    {
        /// <summary>
        /// Rebuilds the summary text from _logisticareImportTrips. A trip is valid when it has a
        /// charge, both perform times, a driver name and a vehicle name. The incomplete set is the
        /// exact logical complement, so each trip falls in exactly one of the two. Example: two
        /// valid trips charged 10.25 and 20.50 produce "2 completed trips for a total charge of
        /// $30.75." Each extra line is appended only when its count is positive, or, for
        /// signatures, when that check ran.
        /// </summary>
        private void UpdateLogisticareSubmissionSummary()
        {
            // The grid is re-enabled before the early returns, so it becomes usable again even
            // when there is nothing to summarize.
            dataGridLogisticareEDITrips.IsEnabled = true;
            if (_logisticareImportTrips == null)
                return;

            FundingSource selFundingSource = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;
            if (selFundingSource == null)
                return;

            int missingChargeCount = 0;
            decimal totalCharge = 0;
            decimal totalNoInfoCharge = 0;
            // Null means the signature check was skipped for this brokerage. Null suppresses both
            // the unsigned-trip line and the recount of _logisticareTripsWithSignature.
            int? missingSignatureCount = null;
            int missingSigImageCount = 0;
            int pickupAfterDropoffCount = 0;

            List<LogisticareAPITrip> validTrips = null;
            List<LogisticareAPITrip> incompleteTrips = null;

            validTrips = _logisticareImportTrips.Where(x => x.TripCharge.HasValue && x.PickupPerformTime.HasValue &&
                                                            x.DropoffPerformTime.HasValue && x.DriverName != null && x.DriverName.Length > 0 &&
                                                            (x.VehicleName != null && x.VehicleName.Length > 0)).ToList();

            incompleteTrips = _logisticareImportTrips.Where(x => !x.TripCharge.HasValue || !x.PickupPerformTime.HasValue ||
                                                            !x.DropoffPerformTime.HasValue || x.DriverName == null || x.DriverName.Length == 0 ||
                                                            (x.VehicleName == null || x.VehicleName.Length == 0)).ToList();

            // Counts both null and zero charges, so a trip with a zero charge can be counted here
            // while still being in the valid set.
            missingChargeCount = _logisticareImportTrips.Where(x => x.TripCharge == null || x.TripCharge.Value == Decimal.Zero).Count();
            totalCharge = validTrips.Select(x => x.TripCharge.Value).Sum();
            // Incomplete trips without a charge add zero, so the total covers only the charges
            // that are present.
            totalNoInfoCharge = incompleteTrips.Select(x => x.TripCharge.GetValueOrDefault()).Sum();
            missingSigImageCount = _logisticareImportTrips.Where(x => (x.HasBadSignature)).Count();

            if (selFundingSource.Brokerage != "MAS")     
            {              
                missingSignatureCount = _logisticareImportTrips.Where(x => x.PassengerSignatureStrokes == null || x.PassengerSignatureStrokes.Length == 0).Count();
            }

            // Only trips with both times are compared, so a missing time never counts as pickup
            // after dropoff.
            pickupAfterDropoffCount = _logisticareImportTrips.Where(x => x.DropoffPerformTime.HasValue && x.PickupPerformTime.HasValue &&
                                                                           x.PickupPerformTime.Value > x.DropoffPerformTime.Value).Count();
            if (missingSignatureCount != null)
            {
                // Example: 10 trips with 2 unsigned give 8. If 1 of those has a bad image, the
                // next step lowers it to 7. When the check was skipped, the field keeps its
                // earlier value before any subtraction.
                _logisticareTripsWithSignature = _logisticareImportTrips.Count() - missingSignatureCount.Value;
            }

            if (missingSigImageCount > 0)
            {
                _logisticareTripsWithSignature = _logisticareTripsWithSignature - missingSigImageCount;
            }

            textBlockGetTripsSummary.Text = validTrips.Count.ToString() + " completed trips for a total charge of $" + Decimal.Round(totalCharge, 2).ToString() + ".";

            if (incompleteTrips.Count > 0)
            {
                textBlockGetTripsSummary.Text += "\r\n" + incompleteTrips.Count.ToString() + " trips with missing information wtih a total charge of $" + Decimal.Round(totalNoInfoCharge, 2).ToString() + ".";
            }

            if (missingSignatureCount != null)
            {
                textBlockGetTripsSummary.Text += "\r\n" + missingSignatureCount.Value.ToString() + " trips with with no signature.";
            }
            if (missingSigImageCount > 0)
            {
                textBlockGetTripsSummary.Text += "\r\n" + missingSigImageCount.ToString() + " trips with with missing signature image.";
            }
            if (pickupAfterDropoffCount > 0)
            {
                textBlockGetTripsSummary.Text += "\r\n" + pickupAfterDropoffCount.ToString() + " trips with Pickup after Dropoff.";
            }

            if (missingChargeCount > 0)
            {
                textBlockGetTripsSummary.Text += "\r\n" + missingChargeCount.ToString() + " trips with no charge.";
            }
        }

        /// <summary>
        /// Validation fills _completedTripGUIDList, which every submit route below reads. An
        /// invalid selection stops here before any prompt.
        /// </summary>
        private async void btnSubmitTrips_Click(object sender, RoutedEventArgs e)
        {
            if (ValidateSubmissionRequest() == false)
                return;

            await SubmitTrips(false);
        }

        /// <summary>
        /// toFile is stored in _saveToFile because the trip-history completion handler reads it
        /// later, after this method has returned. The first two brokerage tests compare exactly,
        /// the third ignores case, and any other brokerage falls to the generic batch ride-receipt
        /// call.
        /// </summary>
        private async Task SubmitTrips(bool toFile)
        {
            _saveToFile = toFile;
            FundingSource selFundingSource = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;
            string userName = textBoxLogiticareEDIUserName.Text;
            _rideReceiptTrips = new List<LogisticareAPITrip>();

            if (MessageBox.Show((_saveToFile == true ? "Save locally " : "Submit ") + _completedTripGUIDList.Count.ToString() + " for payment?",
                "Confirm Submit", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
            {
                // One proxy serves every route in this method. Its completion events go to the
                // handlers further down.
                Service1Client submitTripsProxy = ((App)System.Windows.Application.Current).GetSVServiceClient();;

                this.Cursor = System.Windows.Input.Cursors.Wait;
                if (selFundingSource.Brokerage.Equals("Southeastrans"))
                {
                    if (_saveToFile == false)
                    {
                        // The target label comes from whether textBoxSETest holds a specific
                        // prefix. OK falls through the empty block and continues. Cancel restores
                        // the cursor and leaves.
                        if (MessageBox.Show("Submit trips for " + (textBoxSETest.Text == "TST_" ? "TEST" : "PRODUCTION") +
                        " processing to Southeastrans?", "Southeastrans Completed Trip Submittal", System.Windows.MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {

                        }
                        else
                        {
                            Cursor = System.Windows.Input.Cursors.Arrow;
                            return;
                        }
                    }

                    Cursor = System.Windows.Input.Cursors.Wait;
                    // The control stays disabled until TripHistoryTool_OnGetTripHistoryComplete
                    // sets IsEnabled back to true.
                    IsEnabled = false;
                    TripHistoryTool myTripHistoryTool = new TripHistoryTool(((App)System.Windows.Application.Current).EmployeeList.ToList(), _vehicleList.ToList(), checkBoxUseArrive.IsChecked == true);
                    myTripHistoryTool.OnGetTripHistoryComplete += TripHistoryTool_OnGetTripHistoryComplete;
                    myTripHistoryTool.OnStatusMessageChange += TripHistoryTool_OnStatusMessageChange;
                    List<TripGUIDAuthNo> tripAuths = new List<TripGUIDAuthNo>();

                    foreach (Guid g in _completedTripGUIDList)
                    {
                        // Single requires each validated GUID to appear exactly once in
                        // _logisticareAPITrips. Zero or multiple matches throw.
                        NSchTrip t = _logisticareAPITrips.Where(x => x.TripGUID == g).Single();

                        tripAuths.Add(new TripGUIDAuthNo { AuthNo = t.AuthNo, TripGUID = g });
                    }

                    // Returns without waiting. Building, saving or posting happens in the
                    // completion handler.
                    myTripHistoryTool.StartGetHistory(tripAuths);
                }
                else if (selFundingSource.Brokerage.Equals("MAS"))
                {
                    MASAPITool mastool = new MASAPITool();

                    // The session is opened, used for invoicing and closed in that order, with
                    // each step awaited before the next.
                    await mastool.StartSession(selFundingSource.ATMSAPIKey);

                    List<LogisticareAPITrip> tripsToSubmit = _logisticareImportTrips.Where(x => _completedTripGUIDList.Contains(x.TripGUID)).ToList();
                    string msg = await mastool.InvoiceTrips(tripsToSubmit);

                    await mastool.EndSession();

                    Cursor = System.Windows.Input.Cursors.Arrow;

                    // Upper-casing makes this match ignore case. When the status is found, the raw
                    // reply is replaced with a readable reason and the steps to correct it.
                    if (msg.ToUpper().Contains("STATUS: 2050"))
                    {
                        string rejectDesc = "One or more trips has been rejected by MAS for reason \"2050 - Please verify that all driver and vehicle information has been submitted to MAS prior to sending for attestation\"";

                        string fixit = "To correct this, make certain that all of your drivers and vehicles have a valid MAS ID and then click on Resubmit GPS before attesting the trip.";

                        msg = rejectDesc + System.Environment.NewLine + System.Environment.NewLine + fixit;
                    }
                    MessageBox.Show(tripsToSubmit.Count.ToString() + " trips submitted to MAS for processing." + System.Environment.NewLine + System.Environment.NewLine + msg, "MAS Trip Submittal", MessageBoxButton.OK);

                }
                else if (selFundingSource.Brokerage.Equals("Logisticare", StringComparison.InvariantCultureIgnoreCase))
                {
                    // SelectedDate.Value throws when no date is picked. The date decides whether
                    // the batched receipt path applies.
                    DateTime ediFileDate = _ediDatePickerForDate.SelectedDate.Value;

                    // Only setting 2, with a file date on or after the application's start date,
                    // takes the batched path and returns. Other cases fall through to the
                    // UseATMSNewApi checks below.
                    if (selFundingSource.UseATMSNewApi == 2 && selFundingSource.Brokerage == "Logisticare")
                    {
                        if (((App)System.Windows.Application.Current).ModivCareStartDate.Date <= ediFileDate.Date)
                        {
                            // Reads the grid selection directly. Validation has already rejected
                            // any selection that contains an incomplete trip.
                            List<LogisticareAPITrip> tripsToSubmit = dataGridLogisticareEDITrips.SelectedItems.Cast<LogisticareAPITrip>().ToList();

                            if (tripsToSubmit.Any())
                            {
                                // The progress bar is set up only when there is something to send.
                                // An empty list leaves the panel hidden, and the loop below exits
                                // on its first empty batch.
                                stackPanelModivcareTripSubmitStatus.Visibility = System.Windows.Visibility.Visible;
                                modivCareTripSubmissionProgressBar.Minimum = 0;
                                modivCareTripSubmissionProgressBar.Maximum = tripsToSubmit.Count();
                                modivCareTripSubmissionProgressBar.Value = 0;
                            }

                            List<ModivcareRideReceiptModel> rideReceipts = new List<ModivcareRideReceiptModel>();

                            foreach (LogisticareAPITrip trip in tripsToSubmit)
                            {
                                // Each receipt gets a new EventId. RideId carries the trip GUID,
                                // which the completion handler uses to find the trip again. A null
                                // charge is sent as 0.
                                ModivcareRideReceiptModel rideReceipt = new ModivcareRideReceiptModel
                                {
                                    BillAmount = (float)(trip.TripCharge ?? 0.0M),
                                    EventId = Guid.NewGuid().ToString(),
                                    EventTime = DateTime.UtcNow,
                                    EventType = "rideReceipt",
                                    RideId = trip.TripGUID.ToString()
                                };

                                rideReceipts.Add(rideReceipt);
                            }

                            var tripGrammar = tripsToSubmit.Count == 1 ? "receipt" : "receipts";
                            tBmodivcareTripSubmission.Text = string.Format("Batch processing {0} ride {1}. Please wait.", tripsToSubmit.Count, tripGrammar);

                            // Clearing the set of seen GUIDs lets results from this run be
                            // recorded even for trips handled by an earlier run.
                            if (batchedTripGuids.Any()) {
                                batchedTripGuids.Clear();
                            }

                            // Keeps the grid's collection so the batch handler can update trips in
                            // place and the grid can be rebound at the end. The cast requires
                            // ItemsSource to be an ObservableCollection.
                            modivCareTrips = (ObservableCollection<LogisticareAPITrip>)dataGridLogisticareEDITrips.ItemsSource;
                            
                            modivCareTripSubmissionProgressBar.IsIndeterminate = true;
                            this.Cursor = System.Windows.Input.Cursors.Wait;

                            bool errorOccurred = false;

                            // Sends receipts in batches of 20 on a background thread. After each
                            // send the loop clears sendNextBatch and polls it until the completion
                            // handler sets it again. Example: 45 receipts go out as 20, 20 and 5,
                            // and the fourth pass skips 60, finds nothing and breaks.
                            await Task.Run(() => {
                                int batchSize = 20;
                                int iterationCount = 0;
                                sendNextBatch = true;

                                while (true) {
                                    if (sendNextBatch) {
                                        try {
                                            sendNextBatch = false;
                                            var tripBatch = rideReceipts.Skip(iterationCount * batchSize).Take(batchSize).ToList();

                                            iterationCount++;

                                            if (!tripBatch.Any()) {
                                                break;
                                            }

                                            submitTripsProxy.BatchSendLogisticareRideReceiptsCompleted += SubmitTripsProxy_BatchSendLogisticareRideReceiptsCompleted;
                                            submitTripsProxy.BatchSendLogisticareRideReceiptsAsync(((App)System.Windows.Application.Current).WCFToken, tripBatch.ToObservableCollection(), 
                                                ((App)System.Windows.Application.Current).User.SVClientId, selFundingSource.FundingSourceId);
                                        }
                                        catch {
                                            // An exception while slicing or sending stops the
                                            // loop. The error is reported on the UI thread after
                                            // the await.
                                            errorOccurred = true;
                                            break;
                                        }
                                    }
                                }
                            });

                            if (errorOccurred) {
                                System.Windows.MessageBox.Show("Error executing batch ride receipt submission.", "Batch Ride Receipts", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                            // Setting ItemsSource to null and back makes the grid redraw the
                            // ModivCareResponse values set by the callbacks. The return keeps the
                            // code below from running.
                            modivCareTripSubmissionProgressBar.IsIndeterminate = false;
                            this.Cursor = System.Windows.Input.Cursors.Arrow;
                            dataGridLogisticareEDITrips.UnselectAll();
                            dataGridLogisticareEDITrips.ItemsSource = null;
                            dataGridLogisticareEDITrips.ItemsSource = modivCareTrips;
                            stackPanelModivcareTripSubmitStatus.Visibility = System.Windows.Visibility.Collapsed;
                            return;
                        }
                    }

                    // Any nonzero setting uses the newer submit path, which needs an auth token.
                    // Without a token the main grid is swapped for a login control, and its
                    // success or cancel handlers take over.
                    if (selFundingSource.UseATMSNewApi != 0)
                    {
                        if (string.IsNullOrEmpty(((App)System.Windows.Application.Current).LogisticCareAuthToken))
                        {
                            this.gridMain.Visibility = Visibility.Collapsed;
                            this.gridLogisticareLogin.Visibility = Visibility.Visible;
                            this.gridLogisticareLogin.Children.Clear();

                            LogisticareLoginUserControl llucSubmitTrips = new LogisticareLoginUserControl();
                            this.gridLogisticareLogin.Children.Add(llucSubmitTrips);
                            llucSubmitTrips.OnLoginSuccess += LlucSubmitTrips_OnLoginSuccess;
                            llucSubmitTrips.OnLoginCancel += LlucSubmitTrips_OnLoginCancel;
                        }
                        else
                        {
                            this.SubmitLogisticareTripsNew();
                        }
                    }
                    else
                    {
                        // Setting 0 uses the older service call. It passes the GUID list, the
                        // arrive flag and the user's email, and the result arrives in the
                        // completion handler.
                        submitTripsProxy.LogisticareAPISubmitTripsForPaymentCompleted += submitTripsProxy_LogisticareAPISubmitTripsForPaymentCompleted;
                        submitTripsProxy.LogisticareAPISubmitTripsForPaymentAsync(((App)System.Windows.Application.Current).User.SVClientId, userName, selFundingSource.ATMSAPIKey, selFundingSource.ATMSStateAbbr, _completedTripGUIDList, checkBoxUseArrive.IsChecked == true, ((App)System.Windows.Application.Current).User.Email);
                    }
                }
                else
                {
                    // Stored so SubmitTripsProxy_BatchSendRideReceiptsCompleted can match result
                    // keys back to trips and their charges.
                    _rideReceiptTrips = _logisticareImportTrips.Where(x => _completedTripGUIDList.Contains(x.TripGUID)).ToList();

                    try
                    {
                        // Removing before adding leaves at most one subscription of this handler
                        // on the proxy. Removing a handler that is not attached is a no-op for
                        // events.
                        submitTripsProxy.BatchSendRideReceiptsCompleted -= SubmitTripsProxy_BatchSendRideReceiptsCompleted;
                    }
                    catch
                    {
                    }

                    submitTripsProxy.BatchSendRideReceiptsCompleted += SubmitTripsProxy_BatchSendRideReceiptsCompleted;
                    submitTripsProxy.BatchSendRideReceiptsAsync(((App)System.Windows.Application.Current).WCFToken, _completedTripGUIDList,
                        ((App)System.Windows.Application.Current).User.SVClientId, selFundingSource.FundingSourceId, selFundingSource.Brokerage);
                }
            }
        }

		/// <summary>
		/// Turns each GUID-to-response pair into a billing-history row. A response equal to
		/// "success", ignoring case, is recorded as sent, and anything else as failed. The raw
		/// response goes in Note, and the charge or 0 goes in Amount. Keys not found in
		/// _rideReceiptTrips are ignored. When e.Error is set, nothing further happens.
		/// </summary>
		private void SubmitTripsProxy_BatchSendRideReceiptsCompleted(object sender, BatchSendRideReceiptsCompletedEventArgs e)
		{
			List<TripBillingHistory> billingHistoryList = new List<TripBillingHistory>();
			if (e.Error == null)
			{
				foreach (var kvp in e.Result)
				{
					var currentTrip = _rideReceiptTrips.Where(s => s.TripGUID == kvp.Key).FirstOrDefault();

					if (currentTrip != null)
					{
						currentTrip.ModivCareResponse = kvp.Value;
						billingHistoryList.Add(new TripBillingHistory()
						{
							TripGUID = kvp.Key,
							Type = kvp.Value.Equals("success", StringComparison.InvariantCultureIgnoreCase) ? TripBillingHistory.BillingHistoryType.RideReceiptSent : TripBillingHistory.BillingHistoryType.RideReceiptFailed,
							CreDateTime = DateTime.Now,
							CreBy = ((App)System.Windows.Application.Current).Username,
							Note = kvp.Value,
							Amount = currentTrip.TripCharge ?? 0
						});
					}
				}


				// Bulk-adding is skipped when no row was built. Its completion handler resets the
				// cursor and reports failures.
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
		}

		/// <summary>
		/// Completion handler for each batch sent by the background loop. On success it sets
		/// sendNextBatch first, which releases the loop to send the next batch while these results
		/// are still being recorded. On error it keeps the flag cleared, so no further batch is
		/// sent.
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
					// batchedTripGuids makes a GUID repeated across callbacks produce only one
					// response update and one billing row.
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
								Type = currentTrip.ModivCareResponse.Equals("success", StringComparison.InvariantCultureIgnoreCase) ? TripBillingHistory.BillingHistoryType.RideReceiptSent : TripBillingHistory.BillingHistoryType.RideReceiptFailed,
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
				sendNextBatch = false;
			}
		}

		/// <summary>
		/// Dispatcher.Invoke puts the cursor change on the UI thread, since the completion may
		/// arrive on another thread. Resetting the cursor here ends the wait cursor set by the
		/// receipt routes.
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
        /// Records one receipt result per distinct GUID in rideReceiptResults and advances the
        /// progress bar by one each time. When the number of distinct results equals the grid's
        /// selected count, it restores the cursor and rebinds the grid. Example: with 3 selected
        /// trips, the third distinct result finishes the run.
        /// </summary>
        private void SubmitTripsProxy_SendLogisticareRideReceiptsCompleted(object sender, SVServiceReference.SendLogisticareRideReceiptsCompletedEventArgs e)
        {

            ObservableCollection<LogisticareAPITrip> importedTrips = (ObservableCollection<LogisticareAPITrip>)dataGridLogisticareEDITrips.ItemsSource;

            if (rideReceiptResults.ContainsKey(e.Result.key) == false)
            {
                rideReceiptResults.Add(e.Result.key, e.Result.value);
                modivCareTripSubmissionProgressBar.Value += 1;

                tBmodivcareTripSubmission.Text = string.Format("{0} trips are submitted", modivCareTripSubmissionProgressBar.Value);

                LogisticareAPITrip updateTrip = importedTrips.Where(s => s.TripGUID == e.Result.key).FirstOrDefault();
                if (updateTrip != null)
                    updateTrip.ModivCareResponse = e.Result.value;
            }

            if (dataGridLogisticareEDITrips.SelectedItems.Count == rideReceiptResults.Count)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                dataGridLogisticareEDITrips.UnselectAll();
                dataGridLogisticareEDITrips.ItemsSource = null; // Clear and unload data set
                dataGridLogisticareEDITrips.ItemsSource = importedTrips;
                stackPanelModivcareTripSubmitStatus.Visibility = Visibility.Hidden;
            }
        }


		/// <summary>
		/// All or nothing: one incomplete selected trip fails the whole request after a message.
		/// Example: 4 trips selected with 1 missing a vehicle shows "1 trip missing required
		/// information..." and returns false. Both lists are recreated on every call, so nothing
		/// from an earlier submit carries over.
		/// </summary>
		bool ValidateSubmissionRequest()
		{
			if (!IsFundingSourceSelected())
				return false;

			// clear any referenced list for submission.
			_completedTripGUIDList = new ObservableCollection<System.Guid>();
			_selectedTripList = new List<LogisticareAPITrip>();

			int missingInfo = 0;

			 

			SVModel.FundingSource fundingSource = (SVModel.FundingSource)this.cboEDIElectronicFundingSource.SelectedItem;
			foreach (LogisticareAPITrip selTrip in this.dataGridLogisticareEDITrips.SelectedItems)
			{
				// Chooses which completeness rule IsTripInfoComplete applies. This comparison
				// ignores case.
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
			if (!HandleMissingInfo(missingInfo))
				return false;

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
		/// The MAS rule needs only driver and vehicle names. Every other brokerage also needs both
		/// perform times. Charge is not checked here, unlike the valid set in the summary.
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

		/// <summary>
		/// Builds the singular or plural text. Example: 3 gives "3 trips missing required
		/// information. No trips submitted for payment." and returns false, while 0 passes
		/// silently.
		/// </summary>
		bool HandleMissingInfo(int numMissingInfo)
		{
			if (numMissingInfo > 0)
			{
				System.Windows.MessageBox.Show(((numMissingInfo > 1) ? numMissingInfo.ToString() + " trips" : "1 trip") + " missing required information. No trips submitted for payment.");
				return false;
			}
			return true;
		}

        /// <summary>
        /// The tool may raise this event off the UI thread, so the text is set through the
        /// Dispatcher.
        /// </summary>
        private void TripHistoryTool_OnStatusMessageChange(object sender)
        {
            var tripHistoryTool = (TripHistoryTool)sender;

            this.Dispatcher.Invoke(() =>
            {
                textBlockGetTripsSummary.Text = tripHistoryTool.StatusMessage;
            });
        }

        /// <summary>
        /// Reads the funding source and check boxes when the fetch completes, not when it started.
        /// It then builds the completed-trip records, optionally asks for a folder, and hands
        /// everything to the API tool. An empty result string means success, and any other text is
        /// shown as the error.
        /// </summary>
        private async void TripHistoryTool_OnGetTripHistoryComplete(object sender)
        {
            var selectedFundingSource = ((FundingSource)cboEDIElectronicFundingSource.SelectedItem);
            var userName = textBoxLogiticareEDIUserName.Text;
            var brokerage = selectedFundingSource.Brokerage;
            var apiKey = selectedFundingSource.ATMSAPIKey;
            var state = selectedFundingSource.ATMSStateAbbr;
            var accountNumber = selectedFundingSource.AccountNumber;
            this.IsEnabled = true;

            var tripHistoryTool = (TripHistoryTool)sender;
            // The tool clears its status when every history was fetched; a failure leaves its message.
            if (!string.IsNullOrEmpty(tripHistoryTool.StatusMessage))
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show(tripHistoryTool.StatusMessage, "Submission Error");
                return;
            }

            // Signatures are downloaded here one trip at a time, so this await grows with the
            // number of trips.
            List<SVModel.SETransCompletedTrip> compeltedTrips = await CreateSETransCompletedTripList(_completedTripGUIDList);
            string strResult = string.Empty;

            string folderPath = string.Empty;

            // A cancelled folder dialog leaves SelectedPath empty, and that empty path is passed
            // on unchanged.
            if (_saveToFile)
            {
                using (System.Windows.Forms.FolderBrowserDialog directoryDialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    directoryDialog.ShowDialog();
                    folderPath = directoryDialog.SelectedPath;
                }

            }

            // The test flag comes from the same text-box prefix used in the earlier confirm
            // prompt. The tool also receives the history tool that gathered the events.
            strResult =  await CymeVel.Tools.LogisticareAPI.LogisticareAPITool.SETransAPISubmitTripsForPayment(selectedFundingSource.EDIOrgName, state, selectedFundingSource.EDIProviderPayerId, selectedFundingSource.ATMSAPIKey,
                compeltedTrips, checkBoxUseArrive.IsChecked == true ? true : false, ((App)(Application.Current)).User.Email, textBoxSETest.Text == "TST_" ? true : false, tripHistoryTool, folderPath);
            this.Cursor = System.Windows.Input.Cursors.Arrow;

            if (!string.IsNullOrEmpty(strResult))
            {
                System.Windows.MessageBox.Show("There was an error:" + Environment.NewLine + strResult + Environment.NewLine + Environment.NewLine + "API KEY:'" + Environment.NewLine + selectedFundingSource.ATMSAPIKey + "'", "Submission Error");
            }
            else
            {
                System.Windows.MessageBox.Show(compeltedTrips.Count().ToString() + " trips successfully " + (_saveToFile ? "saved locally." : "submitted to Southeastrans"), "Submission Success");
            }
        }


        /// <summary>
        /// Builds one record per GUID in list order from _logisticareAPITrips, so each GUID must
        /// match exactly one trip. The charge is sent in cents: 25.50 becomes 2550. Convert.ToInt32
        /// rounds halves to even, so 12.345 becomes 1234. A driver missing from EmployeeDict leaves
        /// all driver fields empty.
        /// </summary>
        private async Task<List<SVModel.SETransCompletedTrip>> CreateSETransCompletedTripList(ObservableCollection<Guid> completedTripGUIDList)
        {
            List<SETransCompletedTrip> ret = new List<SETransCompletedTrip>();
            bool useArrive = checkBoxUseArrive.IsChecked == true ? true : false;

            foreach (Guid tripGUID in completedTripGUIDList)
            {
                NSchTrip schTrip = _logisticareAPITrips.Where(x => x.TripGUID == tripGUID).Single();
                NEmployee se = schTrip.DriverEmployeeId != null && ((App)Application.Current).EmployeeDict.ContainsKey(schTrip.DriverEmployeeId.Value) ? ((App)Application.Current).EmployeeDict[schTrip.DriverEmployeeId.Value] : null;
                string signature = await GetPassengerSignature(schTrip);

                SVModel.SETransCompletedTrip seCompTrip = new SETransCompletedTrip()
                {
                    BilledAmount = schTrip.TripCharge != null ? Convert.ToInt32((schTrip.TripCharge * 100)) : 0,
                    BillingNote = string.Empty,
                    Copay = 0,
                    DOCoordinates = CreateCoordinates(schTrip.DropoffEvent, useArrive),
                    PUCoordinates = CreateCoordinates(schTrip.PickupEvent, useArrive),
                    DOOdometer = schTrip.DropoffEvent.Odometer,
                    PUOdometer = schTrip.PickupEvent.Odometer,
                    DOTimeStamp = CreateEventTimeStamp(schTrip.DropoffEvent, useArrive),
                    PUTimeStamp = CreateEventTimeStamp(schTrip.PickupEvent, useArrive),
                    DriverFirstName = se == null ? string.Empty : se.FirstName,
                    DriverLastName = se == null ? string.Empty : se.LastName,
                    DriverLicenseNum = se == null ? string.Empty : se.DLNumber,
                    DriverName = se == null ? string.Empty : se.NameSummary,
                    SouthEastransDriverId = se == null ? string.Empty : se.SoutheastransID,
                    TripID = schTrip.AuthNo,
                    TripDate = schTrip.ServiceDate.ToString("yyyy-MM-dd"),
                    VehicleVin = schTrip.PerformedByVehicleVIN,
                    RiderCallTimeStamp = schTrip.WillCallTime != null ? schTrip.WillCallTime.Value.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty,
                    RiderSignatureReceived = string.Empty,
                    SignatureImage = signature
                };

                ret.Add(seCompTrip);
            }
            return ret;
        }

        /// <summary>
        /// Takes the pickup event's StrokesXAML as a URL and falls back to the dropoff event's. The
        /// downloaded text is encoded with Encoding.Default and then Base64. Without a URL the
        /// result is an empty string. A failed download throws through
        /// CreateSETransCompletedTripList to the completion handler.
        /// </summary>
        private async Task<string> GetPassengerSignature(NSchTrip schTrip)
        {
            string base64 = string.Empty;
            string url = string.Empty;

            if (!string.IsNullOrEmpty(schTrip.PickupEvent.StrokesXAML))
            {
                url = schTrip.PickupEvent.StrokesXAML;
            }
            else if (!string.IsNullOrEmpty(schTrip.DropoffEvent.StrokesXAML))
            {
                url = schTrip.DropoffEvent.StrokesXAML;
            }

            if (!string.IsNullOrEmpty(url))
            {
                using (WebClient client = new WebClient())
                {
                    string strokeXAML =  await client.DownloadStringTaskAsync(new Uri(url));
                    base64 = Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(strokeXAML));
                }
            }

            return base64;
        }

        /// <summary>
        /// Used for both pickup and dropoff events despite the parameter name. useArrive picks
        /// ArriveDateTime over PerformDateTime, and a null time yields an empty string.
        /// </summary>
        private string CreateEventTimeStamp(NSchEvent dropoffEvent, bool useArrive)
        {
            string ret = string.Empty;
            if (useArrive)
            {
                ret = dropoffEvent.ArriveDateTime != null ? dropoffEvent.ArriveDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty;
            }
            else
            {
                ret = dropoffEvent.PerformDateTime != null ? dropoffEvent.PerformDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty;
            }
            return ret;

        }

        /// <summary>
        /// Picks arrive or perform coordinates by useArrive, converts each double to decimal and
        /// rounds it to 8 places. Each axis stays null on its own when its value is missing.
        /// </summary>
        private LogisticareCoordinate CreateCoordinates(NSchEvent dropoffEvent, bool useArrive)
        {
            decimal? lat = null;
            decimal? lon = null;

            if (useArrive)
            {
                lat = dropoffEvent.ArriveLat == null ? (decimal?)null : Decimal.Round(Convert.ToDecimal(dropoffEvent.ArriveLat.Value), 8);
                lon = dropoffEvent.ArriveLon == null ? (decimal?)null : Decimal.Round(Convert.ToDecimal(dropoffEvent.ArriveLon.Value), 8);
            }
            else
            {
                lat = dropoffEvent.PerformLat == null ? (decimal?)null : Decimal.Round(Convert.ToDecimal(dropoffEvent.PerformLat.Value), 8);
                lon = dropoffEvent.PerformLon == null ? (decimal?)null : Decimal.Round(Convert.ToDecimal(dropoffEvent.PerformLon.Value), 8);
            }
                  
            return new SVModel.LogisticareCoordinate() { Latitude = lat, Longitude = lon };
        }
    }
}
