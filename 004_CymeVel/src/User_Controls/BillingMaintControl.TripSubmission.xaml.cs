/*
 * Submits a day's completed broker trips for payment and keeps the billing grid's summary text
 * current. When a trip in the grid is edited, its PropertyChanged event sends the changed perform
 * time, vehicle or driver to the service, then rebuilds the summary. Signature arrivals are
 * counted against an expected total that the summary computes, which is how the wait cursor gets
 * reset. SubmitTrips confirms with the user, then branches on the selected funding source's
 * brokerage: Southeastrans through a trip history tool, MAS through an API session, Logisticare
 * through batched ride receipts or a newer or legacy service call, and any other broker through
 * batched ride receipts. Several of these paths finish in completion event handlers subscribed
 * here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Tools.MASAPI;
using CymeVel.Views;
using Microsoft.Win32;
using Microsoft.Web.WebView2.Core;
using DaltaLio.Models;
using OxyPlot;
using OxyPlot.Series;
using SVModel;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Windows.Ink;
using System.Windows.Media.Effects;
using EventWaitHandle = System.Threading.EventWaitHandle;
using System.Text.Json;
using SVModel.API;
using SVModel.API.Logisticare;
using static CymeVel.Tools.UtilTool;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Handles PropertyChanged raised by a grid trip, so the sender must be a
        /// LogisticareAPITrip or the cast throws. Each handled property name sends one field to the
        /// service, and other names are ignored.
        /// </summary>
        private void logisticareAPITrip_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A fresh service client is taken for every change, and the async update calls started
            // on it are not awaited here.
            Service1Client client = ((App)System.Windows.Application.Current).GetSVServiceClient();
            LogisticareAPITrip myTrip = (LogisticareAPITrip)sender;

            switch (e.PropertyName)
            {
                case "PickupPerformTime":
                    if (myTrip.PickupPerformTime.HasValue)
                    {
                        // Combines the date picked in the EDI date picker with the time of day of
                        // the edited value, so a pickup time of 09:15:30 becomes that picked day
                        // at 09:15:30. The picker must have a selected date or reading Value
                        // throws.
                        DateTime myDateTime = new DateTime(_ediDatePickerForDate.SelectedDate.Value.Year, _ediDatePickerForDate.SelectedDate.Value.Month,
                            _ediDatePickerForDate.SelectedDate.Value.Day, myTrip.PickupPerformTime.Value.Hour, 
                            myTrip.PickupPerformTime.Value.Minute, myTrip.PickupPerformTime.Value.Second);

                        // The time is shifted back by TimeZoneDif hours, converted with
                        // ToUniversalTime, and sent only as a short time string, so the date part
                        // is dropped. With TimeZoneDif of 2, 09:15 becomes 07:15 before the UTC
                        // conversion. The arrive-time field is written when the Use Arrive box is
                        // checked, otherwise the EventActualEarriveTime field.
                        client.UpdateEventFieldArrivePerformAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId,
                            myTrip.PickupServiceId, checkBoxUseArrive.IsChecked == true ? NSchEvent.Field.EventActualArriveTime : NSchEvent.Field.EventActualEarriveTime, myDateTime.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)System.Windows.Application.Current).User.Email);

                        UpdateLogisticareSubmissionSummary();
                    }
                    break;
                case "VehicleName":
                    // Takes the first active vehicle whose name matches exactly. With no match
                    // nothing is sent and the summary is not rebuilt.
                    Vehicle vehicle = _vehicleList.Where(x => !x.Inactive && x.Name == myTrip.VehicleName).FirstOrDefault();
                    if (vehicle != null)
                    {
                        // The vehicle id is written to Field1 of the dropoff event, not the pickup
                        // event, and the user's email is tagged with " [Billing]".
                        client.UpdateEventField1Async(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId,
                            myTrip.DropoffServiceId, SVModel.NSchEvent.Field.Field1, vehicle.VehicleId.ToString(), ((App)System.Windows.Application.Current).User.Email + " [Billing]");

                        UpdateLogisticareSubmissionSummary();
                    }
                    break;
                case "DriverName":
                    // Drivers are matched on NameSummary among active employees. The id goes to
                    // Field2 of the dropoff event through the same UpdateEventField1Async call
                    // used for vehicles.
                    NEmployee driver = _employeeList.Where(x => !x.Inactive && x.NameSummary == myTrip.DriverName).FirstOrDefault();
                    if (driver != null)
                    {
                        client.UpdateEventField1Async(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId,
                            myTrip.DropoffServiceId, SVModel.NSchEvent.Field.Field2, driver.EmployeeId.ToString(), ((App)System.Windows.Application.Current).User.Email + " [Billing]");

                        UpdateLogisticareSubmissionSummary();
                    }
                    break;
                case "WillCallTime":
                    // Will-call time is written to the pickup event's actual pickup time field.
                    // Unlike the other cases, this one does not rebuild the summary.
                    if (myTrip.WillCallTime.HasValue)
                    {
                        DateTime myDateTime = new DateTime(_ediDatePickerForDate.SelectedDate.Value.Year, _ediDatePickerForDate.SelectedDate.Value.Month,
                            _ediDatePickerForDate.SelectedDate.Value.Day, myTrip.WillCallTime.Value.Hour,
                            myTrip.WillCallTime.Value.Minute, myTrip.WillCallTime.Value.Second);

                        client.UpdateEventFieldArrivePerformAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId,
                            myTrip.PickupServiceId, SVModel.NSchEvent.Field.EventActualPickupTime, myDateTime.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)System.Windows.Application.Current).User.Email);
                    }
                    break;
                case "DropoffPerformTime":
                    if (myTrip.DropoffPerformTime.HasValue)
                    {
                        DateTime myDateTime = new DateTime(_ediDatePickerForDate.SelectedDate.Value.Year, _ediDatePickerForDate.SelectedDate.Value.Month,
                            _ediDatePickerForDate.SelectedDate.Value.Day, myTrip.DropoffPerformTime.Value.Hour,
                            myTrip.DropoffPerformTime.Value.Minute, myTrip.DropoffPerformTime.Value.Second);

                        // Same conversion as the pickup case, but written against the dropoff
                        // event's service id.
                        client.UpdateEventFieldArrivePerformAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId,
                            myTrip.DropoffServiceId, checkBoxUseArrive.IsChecked == true ? NSchEvent.Field.EventActualArriveTime : NSchEvent.Field.EventActualEarriveTime, myDateTime.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)System.Windows.Application.Current).User.Email);

                        UpdateLogisticareSubmissionSummary();
                    }
                    break;
                case nameof(myTrip.SignatureImage):
                    // Counts each signature image that arrives. Once the count equals the expected
                    // total set by UpdateLogisticareSubmissionSummary, the cursor is restored and
                    // the summary is rebuilt.
                    _logisticareSignaturesUpdated++;

                    // Queued on the dispatcher, so the progress text updates after this handler
                    // returns.
                    Dispatcher.BeginInvoke(new Action(UpdateSigReadStatus));
                    if (_logisticareTripsWithSignature == _logisticareSignaturesUpdated)
                    {
                        Cursor = System.Windows.Input.Cursors.Arrow;
                        Dispatcher.BeginInvoke(new Action(UpdateLogisticareSubmissionSummary));
                    }

                    break;
            }
        }

        /// <summary>
        /// Overwrites the summary text with progress, e.g. "3 of 8 signatures fetched.", until the
        /// summary is rebuilt.
        /// </summary>
        private void UpdateSigReadStatus()
        {
            textBlockGetTripsSummary.Text = _logisticareSignaturesUpdated.ToString() + " of " + _logisticareTripsWithSignature.ToString() + " signatures fetched.";
        }

        /// <summary>
        /// Rebuilds the multi-line summary from the imported trips. It also resets the expected
        /// signature count that the SignatureImage case compares against.
        /// </summary>
        private void UpdateLogisticareSubmissionSummary()
        {
            // Enabled before the early returns, so the grid is usable even when there is nothing
            // to summarize.
            dataGridLogisticareEDITrips.IsEnabled = true;

            if (_logisticareImportTrips == null)
            {
                return;
            }

            int tripsWithBadInformation = 0;
            decimal badInformationTotalCharge = 0;
            decimal tripChargeTotal = 0;
            int? noSignature = null;
            int tripsWhereEarliestPickupAfterActualDropoff = 0;
            int tripsWithMissingSignatureImageFile = 0;
            FundingSource fs = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;

            // With no funding source selected, the method returns and leaves the existing text
            // unchanged.
            if (fs == null)
            {
                return;
            }

            // A trip is ready when it has a charge, both perform times, and non-empty driver and
            // vehicle names. The missing list is its exact complement, so the two counts add up to
            // the total.
            var ready = _logisticareImportTrips.Where(x => x.TripCharge.HasValue && x.PickupPerformTime.HasValue && x.DropoffPerformTime.HasValue &&
                x.DriverName != null && x.DriverName.Length > 0 && x.VehicleName != null && x.VehicleName.Length > 0).ToList();
            var missing = _logisticareImportTrips.Where(x => !(x.TripCharge.HasValue && x.PickupPerformTime.HasValue && x.DropoffPerformTime.HasValue &&
                x.DriverName != null && x.DriverName.Length > 0 && x.VehicleName != null && x.VehicleName.Length > 0)).ToList();

            // Counted on its own, separate from ready and missing: a trip with a charge of zero
            // can still be ready and is reported here as well.
            tripsWithBadInformation = _logisticareImportTrips.Where(x => !x.TripCharge.HasValue || x.TripCharge.Value == 0).Count();
            tripChargeTotal = ready.Select(x => x.TripCharge.Value).Sum();
            // Missing trips without a charge add zero to the missing total.
            badInformationTotalCharge = missing.Select(x => x.TripCharge.GetValueOrDefault()).Sum();
            tripsWithMissingSignatureImageFile = _logisticareImportTrips.Where(x => x.HasBadSignature).Count();

            // MAS trips skip the stroke check. noSignature then stays null, so the no-signature
            // line is omitted and the expected count is not recomputed from it.
            if (fs.Brokerage != "MAS")
            {
                noSignature = _logisticareImportTrips.Where(x => x.PassengerSignatureStrokes == null || x.PassengerSignatureStrokes.Length == 0).Count();
            }

            // Counts trips whose recorded pickup time is later than their dropoff time. Trips
            // missing either time are not counted.
            tripsWhereEarliestPickupAfterActualDropoff = _logisticareImportTrips.Where(x => x.DropoffPerformTime.HasValue && x.PickupPerformTime.HasValue && 
                x.PickupPerformTime.Value > x.DropoffPerformTime.Value).Count();

            if (noSignature.HasValue)
            {
                // Expected signatures are the trips that have strokes, minus those flagged with a
                // bad signature. For example, 10 trips with 3 lacking strokes and 1 bad signature
                // gives 6.
                _logisticareTripsWithSignature = _logisticareImportTrips.Count() - noSignature.Value;
            }

            if (tripsWithMissingSignatureImageFile > 0)
            {
                _logisticareTripsWithSignature = _logisticareTripsWithSignature - tripsWithMissingSignatureImageFile;
            }

            // Replaces any earlier text, and each later line is appended. Decimal.Round uses
            // banker's rounding by default, so 12.345 shows as 12.34.
            textBlockGetTripsSummary.Text = ready.Count.ToString() + " completed trips for a total charge of $" + Decimal.Round(tripChargeTotal, 2).ToString() + ".";

            if (missing.Count > 0)
            {
                textBlockGetTripsSummary.Text += "\r\n" + missing.Count.ToString() + " trips with missing information wtih a total charge of $" + Decimal.Round(badInformationTotalCharge, 2).ToString() + ".";
            }

            if (noSignature.HasValue)
            {
                textBlockGetTripsSummary.Text += "\r\n" + noSignature.Value.ToString() + " trips with with no signature.";
            }

            if (tripsWithMissingSignatureImageFile > 0)
            {
                textBlockGetTripsSummary.Text += "\r\n" + tripsWithMissingSignatureImageFile.ToString() + " trips with with missing signature image.";
            }

            if (tripsWhereEarliestPickupAfterActualDropoff > 0)
            {
                textBlockGetTripsSummary.Text += "\r\n" + tripsWhereEarliestPickupAfterActualDropoff.ToString() + " trips with Pickup after Dropoff.";
            }

            if (tripsWithBadInformation > 0)
            {
                textBlockGetTripsSummary.Text += "\r\n" + tripsWithBadInformation.ToString() + " trips with no charge.";
            }
        }

        /// <summary>
        /// Runs validation before anything is submitted. As async void, any exception thrown by
        /// SubmitTrips goes to the dispatcher rather than to a caller.
        /// </summary>
        private async void btnSubmitTrips_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!ValidateSubmissionRequest())
            {
                return;
            }

            await SubmitTrips(false);
        }

        /// <summary>
        /// Keeps the to-file flag in a field so code running later can read it, and resets the ride
        /// receipt trip list. Nothing happens if the user cancels the first prompt.
        /// </summary>
        private async Task SubmitTrips(bool toFile)
        {
            _saveToFile = toFile;
            FundingSource selFundingSource = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;
            string userName = textBoxLogiticareEDIUserName.Text;
            _rideReceiptTrips = new List<LogisticareAPITrip>();

            // The count shown is the completed-trip GUID list, while the Logisticare ride receipt
            // path submits the grid's selected rows.
            if (MessageBox.Show((_saveToFile == true ? "Save locally " : "Submit ") + _completedTripGUIDList.Count.ToString() + " for payment?",
                "Confirm Submit", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
            {
                Service1Client submitTripsProxy = ((App)System.Windows.Application.Current).GetSVServiceClient();;

                this.Cursor = System.Windows.Input.Cursors.Wait;
                if (selFundingSource.Brokerage.Equals("Southeastrans"))
                {
                    if (_saveToFile == false)
                    {
                        // This second prompt appears only when submitting rather than saving to
                        // file. It names TEST when the prefix box holds "TST_" and PRODUCTION
                        // otherwise; cancelling restores the cursor and returns.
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
                    // The control stays disabled after this method returns, while the history tool
                    // reports status and completion through the two events subscribed below.
                    IsEnabled = false;
                    TripHistoryTool myTripHistoryTool = new TripHistoryTool(((App)System.Windows.Application.Current).EmployeeList.ToList(), _vehicleList.ToList(), checkBoxUseArrive.IsChecked == true);
                    myTripHistoryTool.OnGetTripHistoryComplete += TripHistoryTool_OnGetTripHistoryComplete;
                    myTripHistoryTool.OnStatusMessageChange += TripHistoryTool_OnStatusMessageChange;
                    List<TripGUIDAuthNo> tripAuths = new List<TripGUIDAuthNo>();

                    foreach (Guid g in _completedTripGUIDList)
                    {
                        // Single requires exactly one trip per GUID in the API trip list,
                        // otherwise it throws before any history is requested.
                        NSchTrip t = _logisticareAPITrips.Where(x => x.TripGUID == g).Single();

                        tripAuths.Add(new TripGUIDAuthNo { AuthNo = t.AuthNo, TripGUID = g });
                    }

                    myTripHistoryTool.StartGetHistory(tripAuths);
                }
                else if (selFundingSource.Brokerage.Equals("MAS"))
                {
                    MASAPITool mastool = new MASAPITool();

                    // The session is opened with the funding source's API key, and every trip in
                    // the completed list is invoiced in one call before the session is closed.
                    await mastool.StartSession(selFundingSource.ATMSAPIKey);

                    List<LogisticareAPITrip> tripsToSubmit = _logisticareImportTrips.Where(x => _completedTripGUIDList.Contains(x.TripGUID)).ToList();
                    string msg = await mastool.InvoiceTrips(tripsToSubmit);

                    await mastool.EndSession();

                    Cursor = System.Windows.Input.Cursors.Arrow;

                    // The upper-cased reply is checked so status 2050 matches in any case, and
                    // that reply is replaced with an explanation and the steps to correct it.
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
                    // The picker must have a selected date. It decides below whether the ride
                    // receipt path applies.
                    DateTime ediFileDate = _ediDatePickerForDate.SelectedDate.Value;

                    // This path needs ride-receipts mode, a brokerage of exactly "Logisticare"
                    // (case-sensitive, unlike the check above it), and a picked date on or after
                    // the ModivCare start date. Otherwise control falls through to the API choice
                    // below.
                    if (selFundingSource.UseATMSNewApi == (int)FundingSource.ATMSAPI.RideReceipts && selFundingSource.Brokerage == "Logisticare")
                    {
                        if (((App)System.Windows.Application.Current).ModivCareStartDate.Date <= ediFileDate.Date)
                        {
                            // Sends the rows selected in the grid, not the completed GUID list.
                            List<LogisticareAPITrip> tripsToSubmit = dataGridLogisticareEDITrips.SelectedItems.Cast<LogisticareAPITrip>().ToList();

                            if (tripsToSubmit.Any())
                            {
                                stackPanelModivcareTripSubmitStatus.Visibility = System.Windows.Visibility.Visible;
                                modivCareTripSubmissionProgressBar.Minimum = 0;
                                modivCareTripSubmissionProgressBar.Maximum = tripsToSubmit.Count();
                                modivCareTripSubmissionProgressBar.Value = 0;
                            }

                            List<ModivcareRideReceiptModel> rideReceipts = new List<ModivcareRideReceiptModel>();

                            foreach (LogisticareAPITrip trip in tripsToSubmit)
                            {
                                // Each receipt carries the charge as a float (0 when there is
                                // none), a new event id, the current UTC time, and the trip GUID
                                // as the ride id.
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

                            // Emptied so that this run starts with no batched trip GUIDs.
                            if (batchedTripGuids.Any()) {
                                batchedTripGuids.Clear();
                            }

                            // The grid's collection is kept so it can be bound again once the
                            // batches finish.
                            modivCareTrips = (ObservableCollection<LogisticareAPITrip>)dataGridLogisticareEDITrips.ItemsSource;
                            
                            modivCareTripSubmissionProgressBar.IsIndeterminate = true;
                            this.Cursor = System.Windows.Input.Cursors.Wait;

                            bool errorOccurred = false;

                            // Runs on a thread-pool thread and sends receipts 20 at a time, taking
                            // the next slice only while the sendNextBatch field is true. After
                            // each send the flag is cleared and the loop spins until it is set
                            // again; this method sets it only once, at the start. For 45 receipts
                            // the slices are 20, 20 and 5, then the empty slice at offset 60 ends
                            // the loop.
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

                                            // The completion handler is added again on every
                                            // batch, on the same proxy.
                                            submitTripsProxy.BatchSendLogisticareRideReceiptsCompleted += SubmitTripsProxy_BatchSendLogisticareRideReceiptsCompleted;
                                            submitTripsProxy.BatchSendLogisticareRideReceiptsAsync(((App)System.Windows.Application.Current).WCFToken, tripBatch.ToObservableCollection(), 
                                                ((App)System.Windows.Application.Current).User.SVClientId, selFundingSource.FundingSourceId);
                                        }
                                        catch {
                                            // An exception on any batch stops the loop, and the
                                            // error box is shown on the UI thread after the await.
                                            errorOccurred = true;
                                            break;
                                        }
                                    }
                                }
                            });

                            if (errorOccurred) {
                                System.Windows.MessageBox.Show("Error executing batch ride receipt submission.", "Batch Ride Receipts", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                            // Clears the selection and rebinds the saved collection, setting it to
                            // null first so the grid refreshes. The return skips the API choice
                            // below.
                            modivCareTripSubmissionProgressBar.IsIndeterminate = false;
                            this.Cursor = System.Windows.Input.Cursors.Arrow;
                            dataGridLogisticareEDITrips.UnselectAll();
                            dataGridLogisticareEDITrips.ItemsSource = null;
                            dataGridLogisticareEDITrips.ItemsSource = modivCareTrips;
                            stackPanelModivcareTripSubmitStatus.Visibility = System.Windows.Visibility.Collapsed;
                            return;
                        }
                    }

                    // Any mode except Disabled uses the newer API. Without a stored token, the
                    // main grid is swapped for a login control, and its success and cancel events
                    // take over from here.
                    if (selFundingSource.UseATMSNewApi != (int)FundingSource.ATMSAPI.Disabled)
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
                        // The legacy path sends the completed GUID list with the username from the
                        // text box, the API key and the state abbreviation. Its result arrives in
                        // the subscribed completion handler.
                        submitTripsProxy.LogisticareAPISubmitTripsForPaymentCompleted += submitTripsProxy_LogisticareAPISubmitTripsForPaymentCompleted;
                        submitTripsProxy.LogisticareAPISubmitTripsForPaymentAsync(((App)System.Windows.Application.Current).User.SVClientId, userName, selFundingSource.ATMSAPIKey, selFundingSource.ATMSStateAbbr, _completedTripGUIDList, checkBoxUseArrive.IsChecked == true, ((App)System.Windows.Application.Current).User.Email);
                    }
                }
                else
                {
                    // Keeps the completed trips so they are at hand when the batch completes.
                    _rideReceiptTrips = _logisticareImportTrips.Where(x => _completedTripGUIDList.Contains(x.TripGUID)).ToList();

                    try
                    {
                        // Removing before adding leaves exactly one subscription of this handler
                        // on the proxy. Removing a handler that was never added does not throw.
                        submitTripsProxy.BatchSendRideReceiptsCompleted -= SubmitTripsProxy_BatchSendRideReceiptsCompleted;
                    }
                    catch
                    {
                    }

                    submitTripsProxy.BatchSendRideReceiptsCompleted += SubmitTripsProxy_BatchSendRideReceiptsCompleted;
                    // Sends the completed GUID list along with the brokerage name, so one service
                    // call covers all remaining brokers.
                    submitTripsProxy.BatchSendRideReceiptsAsync(((App)System.Windows.Application.Current).WCFToken, _completedTripGUIDList,
                        ((App)System.Windows.Application.Current).User.SVClientId, selFundingSource.FundingSourceId, selFundingSource.Brokerage);
                }
            }
        }
    }
}
