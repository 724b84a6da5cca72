using CymeVel.UserControls;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Tools.MASAPI;
using Microsoft.Win32;
using SchAlgoLib1;
using SchAlgoLib1.Basic;
using SchAlgoLib1.Optimization;
using SchAlgoLib1.Performance;
using SchAlgoLib1.Residence;
using SEES;
using SVController;
using SVModel;
using SVController.HTTP;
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
using static SVController.RouteServer1;
using Button = System.Windows.Controls.Button;
using Point = System.Windows.Point;
using SVController.VROOM;
using System.Windows.Xps;
using SEES.pdfCreator;
using System.Windows.Xps.Packaging;
using CymeVel.Model;
using System.Reflection.Emit;
using AddressParser;
using System.Net;
using System.Net.Http;
using CymeVel.SVServiceReference2;
using CymeVel.Tools.LogisticareAPI;
using CymeVel.Model.API.Logisticare;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl : UserControl
    {
        private void UpdateLogisticareSubmissionSummary()
        {
            dataGridLogisticareEDITrips.IsEnabled = true;
            if (_logisticareImportTrips == null)
                return;

            FundingSource selFundingSource = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;
            if (selFundingSource == null)
                return;

            int missingChargeCount = 0;
            decimal totalCharge = 0;
            decimal totalNoInfoCharge = 0;
            int? missingSignatureCount = null;
            int missingSigImageCount = 0;
            int pickupAfterDropoffCount = 0;

            List<LogisticareAPITrip> validTrips = null;
            List<LogisticareAPITrip> incompleteTrips = null;

            // A trip counts as completed only with a charge, both perform times, a driver name and
            // a vehicle name. incompleteTrips is the exact complement, so each imported trip lands
            // in exactly one list.
            validTrips = _logisticareImportTrips.Where(x => x.TripCharge.HasValue && x.PickupPerformTime.HasValue &&
                                                            x.DropoffPerformTime.HasValue && x.DriverName != null && x.DriverName.Length > 0 &&
                                                            (x.VehicleName != null && x.VehicleName.Length > 0)).ToList();

            incompleteTrips = _logisticareImportTrips.Where(x => !x.TripCharge.HasValue || !x.PickupPerformTime.HasValue ||
                                                            !x.DropoffPerformTime.HasValue || x.DriverName == null || x.DriverName.Length == 0 ||
                                                            (x.VehicleName == null || x.VehicleName.Length == 0)).ToList();

            // This counts over all imported trips, valid or not, and treats a zero charge the same
            // as a missing one.
            missingChargeCount = _logisticareImportTrips.Where(x => x.TripCharge == null || x.TripCharge.Value == Decimal.Zero).Count();
            totalCharge = validTrips.Select(x => x.TripCharge.Value).Sum();
            // Incomplete trips without a charge contribute 0 to this total instead of being
            // skipped.
            totalNoInfoCharge = incompleteTrips.Select(x => x.TripCharge.GetValueOrDefault()).Sum();
            missingSigImageCount = _logisticareImportTrips.Where(x => (x.HasBadSignature)).Count();

            // For MAS, missingSignatureCount stays null. That suppresses the "no signature" line
            // and leaves _logisticareTripsWithSignature at its previous value before the bad-image
            // subtraction.
            if (selFundingSource.Brokerage != "MAS")     
            {              
                missingSignatureCount = _logisticareImportTrips.Where(x => x.PassengerSignatureStrokes == null || x.PassengerSignatureStrokes.Length == 0).Count();
            }

            // Only trips with both times present are compared. Trips missing either time are not
            // counted here.
            pickupAfterDropoffCount = _logisticareImportTrips.Where(x => x.DropoffPerformTime.HasValue && x.PickupPerformTime.HasValue &&
                                                                           x.PickupPerformTime.Value > x.DropoffPerformTime.Value).Count();
            if (missingSignatureCount != null)
            {
                // This is the trip count minus trips with no strokes. For example, 10 trips with 2
                // lacking strokes gives 8. The bad-image step below then takes that to 7 if one
                // image is bad.
                _logisticareTripsWithSignature = _logisticareImportTrips.Count() - missingSignatureCount.Value;
            }

            if (missingSigImageCount > 0)
            {
                // The subtraction applies to whatever value the field already holds. For MAS, that
                // is a value left over from an earlier run, not one recomputed here.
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

        private async void btnSubmitTrips_Click(object sender, RoutedEventArgs e)
        {
            if (ValidateSubmissionRequest() == false)
                return;

            await SubmitTrips(false);
        }

        private async Task SubmitTrips(bool toFile)
        {
            // The flag is kept in a field because the Southeastrans path finishes in an event
            // handler that reads it later.
            _saveToFile = toFile;
            var selectedFundingSource = ((FundingSource)cboEDIElectronicFundingSource.SelectedItem);
            var userName = textBoxLogiticareEDIUserName.Text;
            var brokerage = selectedFundingSource.Brokerage;
            var apiKey = selectedFundingSource.ATMSAPIKey;
            var state = selectedFundingSource.ATMSStateAbbr;
            var accountNumber = selectedFundingSource.AccountNumber;
            var messageBoxText = (_saveToFile ? "Save locally " : "Submit ") + _completedTripGUIDList.Count.ToString() + " for payment?";
            var caption = "Confirm Submit";
            MessageBoxButton button = MessageBoxButton.OKCancel;

            var res = System.Windows.MessageBox.Show(messageBoxText, caption, button);

            if (res == MessageBoxResult.OK)
            {
                SVServiceReference.Service1Client submitTripsProxy = ((App)Application.Current).GetSVServiceClient();
                this.Cursor = System.Windows.Input.Cursors.Wait;

                if (brokerage.Equals("Southeastrans"))
                {
                    if (!_saveToFile)
                    {
                        // The "TST_" prefix in the test box selects the test environment. Any
                        // other text means production. The same test is repeated when submitting
                        // after the history is loaded.
                        var seEnv = textBoxSETest.Text == "TST_" ? "TEST" : "PRODUCTION";
                        var submitToSostheastrans = System.Windows.MessageBox.Show("Submit trips for " + seEnv + " processing to Southeastrans?", "Southeastrans Completed Trip Submittal", MessageBoxButton.OKCancel);

                        if (submitToSostheastrans != MessageBoxResult.OK)
                        {
                            this.Cursor = System.Windows.Input.Cursors.Arrow;
                            return;
                        }
                    }

                    this.Cursor = System.Windows.Input.Cursors.Wait;
                    // The control stays disabled until TripHistoryTool_OnGetTripHistoryComplete
                    // re-enables it. The submission itself then continues in that handler.
                    this.IsEnabled = false;
                    List<SVModel.NEmployee> employeeList = ((App)(Application.Current)).EmployeeList.ToList();
                    var vehicleList = _vehicleList.ToList();
                    var tripHistoryTool = new TripHistoryTool(employeeList, vehicleList, checkBoxUseArrive.IsChecked == true ? true : false);

                    tripHistoryTool.OnGetTripHistoryComplete += TripHistoryTool_OnGetTripHistoryComplete;
                    tripHistoryTool.OnStatusMessageChange += TripHistoryTool_OnStatusMessageChange;

                    var getHistTrips = new List<TripGUIDAuthNo>();

                    foreach (var tripGUID in _completedTripGUIDList)
                    {
                        // Single throws if a selected GUID has no matching trip or has more than
                        // one in _logisticareAPITrips.
                        var authNo = _logisticareAPITrips.Where(x => x.TripGUID == tripGUID).Single();
                        getHistTrips.Add(new TripGUIDAuthNo() { TripGUID = tripGUID, AuthNo = authNo.AuthNo });
                    }

                    tripHistoryTool.StartGetHistory(getHistTrips);
                }
                else if (brokerage.Equals("MAS"))
                {
                    var masTool = new MASAPITool();
                    await masTool.StartSession(selectedFundingSource.ATMSAPIKey);
                    // Only imported trips whose GUID passed validation are invoiced. The session
                    // is opened before invoicing and closed after it.
                    var tripsToSubmit = _logisticareImportTrips.Where(x => _completedTripGUIDList.Contains(x.TripGUID)).ToList();
                    var submitTripResult = await masTool.InvoiceTrips(tripsToSubmit);
                    await masTool.EndSession();
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    System.Windows.MessageBox.Show(tripsToSubmit.Count.ToString() + " trips submitted to MAS for processing." + Environment.NewLine + Environment.NewLine + submitTripResult, "MAS Trip Submittal", MessageBoxButton.OK);
                    
                }
                else
                {
                    // SelectedDate.Value throws if no date is picked in the date picker.
                    DateTime paymentTripDate = _ediDatePickerForDate.SelectedDate.Value;
                    // With the new API set to 2, a Logisticare trip dated on or after
                    // ModivCareStartDate goes through the ride-receipt path and returns without
                    // reaching the older submission paths below.
                    if (selectedFundingSource.UseATMSNewApi == 2 && selectedFundingSource.Brokerage == "Logisticare")
                    {
                        if (((App)(Application.Current)).ModivCareStartDate.Date <= paymentTripDate.Date)
                        {
                            CymeVel.SVServiceReference2.Setting1 isEnabledSetting = ((App)(Application.Current)).Settings.Where(s => s.Type.Equals("EnableModivCareRideReceipt")).FirstOrDefault();
                            bool isEnabled = false;
                            // A missing setting, or a value that does not parse as a boolean,
                            // leaves isEnabled false, so nothing is sent.
                            if (isEnabledSetting != null)
                                bool.TryParse(isEnabledSetting.Value, out isEnabled);

                            if (!isEnabled)
                            {
                                System.Windows.MessageBox.Show("Not currently set to send trips to Modivcare for payment");
                                return;
                            }

                            // This path sends the grid's current selection, not
                            // _completedTripGUIDList, so trips rejected by validation would still
                            // be included here.
                            List<LogisticareAPITrip> selectedTrips = dataGridLogisticareEDITrips.SelectedItems.Cast<LogisticareAPITrip>().ToList();

                            if (selectedTrips.Any())
                            {
                                stackPanelModivcareTripSubmitStatus.Visibility = Visibility.Visible;
                                modivCareTripSubmissionProgressBar.Minimum = 0;
                                modivCareTripSubmissionProgressBar.Maximum = selectedTrips.Count();
                                modivCareTripSubmissionProgressBar.Value = 0;
                            }

                            foreach (var trip in selectedTrips)
                            {
                                SVModel.API.Logisticare.ModivcareRideReceiptModel request = new SVModel.API.Logisticare.ModivcareRideReceiptModel()
                                {
                                    BillAmount = (float)trip.TripCharge.GetValueOrDefault(),
                                    EventId = Guid.NewGuid().ToString(),
                                    EventTime = DateTime.UtcNow,
                                    EventType = "rideReceipt",
                                    RideId = trip.TripGUID.ToString()
                                };

                                submitTripsProxy.SendLogisticareRideReceiptsCompleted += SubmitTripsProxy_SendLogisticareRideReceiptsCompleted;
                                // Each call is asynchronous. Results arrive in
                                // SubmitTripsProxy_SendLogisticareRideReceiptsCompleted and are
                                // gathered per trip there.
                                submitTripsProxy.SendLogisticareRideReceiptsAsync(((App)(Application.Current)).WCFToken, request, ((App)(Application.Current)).User.SVClientId, selectedFundingSource.FundingSourceId);

                            }

                            return;
                        }
                    }

                    // A nonzero UseATMSNewApi needs a LogisticCare auth token. Without one, the
                    // login control is shown and submission continues from its success handler.
                    if (selectedFundingSource.UseATMSNewApi != 0)
                    {
                        if (string.IsNullOrEmpty(((App)(Application.Current)).LogisticCareAuthToken))
                        {
                            gridMain.Visibility = Visibility.Hidden;
                            gridLogisticareLogin.Visibility = Visibility.Visible;
                            gridLogisticareLogin.Children.Clear();
                            LogisticareLoginUserControl llcuTripSubmit = new LogisticareLoginUserControl();
                            gridLogisticareLogin.Children.Add(llcuTripSubmit);
                            llcuTripSubmit.OnLoginSuccess += LlucSubmitTrips_OnLoginSuccess;
                            llcuTripSubmit.OnLoginCancel += LlucSubmitTrips_OnLoginCancel;
                        }
                        else
                        {
                            SubmitLogisticareTripsNew();
                        }

                    }
                    else
                    {
                        submitTripsProxy.LogisticareAPISubmitTripsForPaymentCompleted += submitTripsProxy_LogisticareAPISubmitTripsForPaymentCompleted;
                        // A zero UseATMSNewApi sends the GUID list to the web service in a single
                        // call. The outcome is handled in the completion event.
                        submitTripsProxy.LogisticareAPISubmitTripsForPaymentAsync(((App)(Application.Current)).User.SVClientId, userName, apiKey, state, _completedTripGUIDList, checkBoxUseArrive.IsChecked == true ? true : false, ((App)(Application.Current)).User.Email);
                    }
                }
            }
        }

        private void SubmitTripsProxy_SendLogisticareRideReceiptsCompleted(object sender, SVServiceReference.SendLogisticareRideReceiptsCompletedEventArgs e)
        {

            ObservableCollection<LogisticareAPITrip> importedTrips = (ObservableCollection<LogisticareAPITrip>)dataGridLogisticareEDITrips.ItemsSource;

            // Results are keyed by trip GUID, so a second completion for the same trip is ignored
            // and neither advances the progress bar nor changes the stored response.
            if (rideReceiptResults.ContainsKey(e.Result.key) == false)
            {
                rideReceiptResults.Add(e.Result.key, e.Result.value);
                modivCareTripSubmissionProgressBar.Value += 1;

                tBmodivcareTripSubmission.Text = string.Format("{0} trips are submitted", modivCareTripSubmissionProgressBar.Value);

                LogisticareAPITrip updateTrip = importedTrips.Where(s => s.TripGUID == e.Result.key).FirstOrDefault();
                if (updateTrip != null)
                    updateTrip.ModivCareResponse = e.Result.value;
            }

            // Completion is judged by matching the number of distinct results against the grid's
            // current selection count. The selection must stay unchanged until every receipt has
            // come back, or the panel is never hidden.
            if (dataGridLogisticareEDITrips.SelectedItems.Count == rideReceiptResults.Count)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                dataGridLogisticareEDITrips.UnselectAll();
                // Setting ItemsSource to null and then back to the same collection makes the grid
                // rebuild its rows, which shows the updated ModivCareResponse values.
                dataGridLogisticareEDITrips.ItemsSource = null; // Clear and unload data set
                dataGridLogisticareEDITrips.ItemsSource = importedTrips;
                stackPanelModivcareTripSubmitStatus.Visibility = Visibility.Hidden;
            }
        }


        private bool ValidateSubmissionRequest()
        {
            // The lists are rebuilt on every validation, so earlier selections never carry over
            // into a new submission.
            _completedTripGUIDList = new System.Collections.ObjectModel.ObservableCollection<Guid>();
            _selectedTripList = new List<LogisticareAPITrip>();
            int missingInfoCount = 0;

            foreach (LogisticareAPITrip trip in dataGridLogisticareEDITrips.SelectedItems)
            {
                if (trip.PickupPerformTime == null || trip.DropoffPerformTime == null || string.IsNullOrEmpty(trip.DriverName) || string.IsNullOrEmpty(trip.VehicleName))
                {
                    missingInfoCount++;
                }
                else
                {
                    _selectedTripList.Add(trip);
                    _completedTripGUIDList.Add(trip.TripGUID);
                }
            }

            // If any selected trip lacks required information, the whole submission is refused,
            // even when other selected trips are complete.
            if (missingInfoCount > 0)
            {
                System.Windows.MessageBox.Show((missingInfoCount > 1 ? missingInfoCount.ToString() + " trips" : "1 trip") + " missing required information. No trips submittted for payment.");
                return false;
            }

            // This check runs after the missing-info check, so an empty selection reports "No
            // trips are selected." only when nothing was rejected.
            if (_completedTripGUIDList.Count == 0)
            {
                System.Windows.MessageBox.Show("No trips are selected.");
                return false;
            }

            if (cboEDIElectronicFundingSource.SelectedItem == null)
            {
                System.Windows.MessageBox.Show("Please select a Funding Source");
                return false;
            }

            return true;


        }

        private void TripHistoryTool_OnStatusMessageChange(object sender)
        {
            var tripHistoryTool = (TripHistoryTool)sender;

            // The status event may be raised off the UI thread, so the text is set through the
            // Dispatcher.
            this.Dispatcher.Invoke(() =>
            {
                textBlockGetTripsSummary.Text = tripHistoryTool.StatusMessage;
            });
        }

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

            List<SVModel.SETransCompletedTrip> compeltedTrips = await CreateSETransCompletedTripList(_completedTripGUIDList);
            string strResult = string.Empty;

            string folderPath = string.Empty;

            if (_saveToFile)
            {
                // When saving to file, the chosen folder is passed on. A cancelled dialog leaves
                // SelectedPath empty.
                using (System.Windows.Forms.FolderBrowserDialog directoryDialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    directoryDialog.ShowDialog();
                    folderPath = directoryDialog.SelectedPath;
                }

            }

            strResult =  await CymeVel.Tools.LogisticareAPI.LogisticareAPITool.SETransAPISubmitTripsForPayment(selectedFundingSource.EDIOrgName, state, selectedFundingSource.EDIProviderPayerId, selectedFundingSource.ATMSAPIKey,
                compeltedTrips, checkBoxUseArrive.IsChecked == true ? true : false, ((App)(Application.Current)).User.Email, textBoxSETest.Text == "TST_" ? true : false, tripHistoryTool, folderPath);
            this.Cursor = System.Windows.Input.Cursors.Arrow;

            // An empty result string means success. Any text is treated as an error message.
            if (!string.IsNullOrEmpty(strResult))
            {
                System.Windows.MessageBox.Show("There was an error:" + Environment.NewLine + strResult + Environment.NewLine + Environment.NewLine + "API KEY:'" + Environment.NewLine + selectedFundingSource.ATMSAPIKey + "'", "Submission Error");
            }
            else
            {
                System.Windows.MessageBox.Show(compeltedTrips.Count().ToString() + " trips successfully " + (_saveToFile ? "saved locally." : "submitted to Southeastrans"), "Submission Success");
            }
        }


        private async Task<List<SVModel.SETransCompletedTrip>> CreateSETransCompletedTripList(ObservableCollection<Guid> completedTripGUIDList)
        {
            List<SETransCompletedTrip> ret = new List<SETransCompletedTrip>();
            bool useArrive = checkBoxUseArrive.IsChecked == true ? true : false;

            foreach (Guid tripGUID in completedTripGUIDList)
            {
                // Single requires exactly one matching trip per GUID. The driver is looked up by
                // id and stays null if the id is missing or unknown.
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
                    DriverName = se.NameSummary,
                    SouthEastransDriverId = se.SoutheastransID,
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

        private async Task<string> GetPassengerSignature(NSchTrip schTrip)
        {
            string base64 = string.Empty;
            string url = string.Empty;

            // The pickup signature is preferred. The dropoff one is used only when the pickup has
            // none. The value is treated as a URL to download.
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
                    // The downloaded XAML text is base64-encoded using the system default ANSI
                    // encoding, not UTF-8. If neither event has strokes, an empty string is
                    // returned.
                    base64 = Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(strokeXAML));
                }
            }

            return base64;
        }

        /// <summary>
        /// This works for either event despite the parameter name. useArrive chooses the arrive
        /// time over the perform time. A missing time gives an empty string in "yyyy-MM-dd
        /// HH:mm:ss" format, with a 24-hour clock.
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
        /// useArrive chooses the arrive position over the perform position. Each coordinate is
        /// rounded to 8 decimal places, and a missing value stays null.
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
                  
            SVModel.LogisticareCoordinate ret = new SVModel.LogisticareCoordinate() { Latitude = lat, Longitude = lon };
            return ret;
        }
    }
}
