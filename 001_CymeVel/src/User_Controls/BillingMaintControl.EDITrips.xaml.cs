/*
 * Drives the EDI part of the billing maintenance screen. It gathers trips for one funding source
 * over an inclusive date range and shows them one row per trip with totals. It also exports that
 * grid to CSV, downloads 837 files, and lets the user edit and save a selected trip's charges and
 * payments. Get Trips and Submit Claim both build _ediDateRange, reset the customer and trip
 * accumulators and call GetEDITripsForNextDate; fetched lists reach EDIGetTripsComplete, whose
 * final step depends on _actuallySubmitClaims. Charge edits flow from ChargeControl events into
 * _wasChargeChange and _wasPaidChange, and saving sends charges before billing history, with
 * _modivCareChargeChange choosing which panel's controls are used. Each asynchronous service call
 * sets a wait cursor that its completion handler restores.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Customer = SVModel.Customer;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Billing Maint
    /// </summary>
    public partial class BillingMaintControl : UserControl
    {
        /// <summary>
        /// Shared between the click handler and the async download callback: each download's
        /// handler puts back the dialog chosen for its own click before the callback writes.
        /// </summary>

        private void tbEDIFile_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A new dialog is created per click, with the link's text as the suggested file name
            // and .837 as the default extension; nothing is downloaded when the user cancels.
            TextBlock tb = (TextBlock)sender;
            _dialog = new SaveFileDialog();
            _dialog.DefaultExt = ".837";
            _dialog.Filter = "837 Files|*.837|All Files|*.*";
            _dialog.FileName = ((TextBlock)sender).Text;
            if (_dialog.ShowDialog() == true)
            {
                try
                {
                    // The link is repainted black once a save location has been chosen.
                    tb.Foreground = new SolidColorBrush(Colors.Black);
                    ReportingServiceClient downloadFileProxy = ((App)Application.Current).GetReportServiceClient();
                    SaveFileDialog dialog = _dialog;
                    downloadFileProxy.DownloadFileCompleted += (s, args) => { _dialog = dialog; downloadFileProxy_DownloadFileCompleted(s, args); };
                    // The file to fetch is identified by the link's DataContext converted to a
                    // string, sent with the session token and the user's client id.
                    downloadFileProxy.DownloadFileAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tb.DataContext.ToString());
                    // The wait cursor is set after the asynchronous call starts and is restored in
                    // downloadFileProxy_DownloadFileCompleted; if creating the proxy or starting
                    // the call throws, the cursor is left unchanged and the exception message is
                    // shown.
                    this.Cursor = Cursors.Wait;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void downloadFileProxy_DownloadFileCompleted(object sender, DownloadFileCompletedEventArgs e)
        {
            // The cursor is restored first so it returns to normal on every path, including the
            // one where errorMsg is empty and Result is null and no message appears.
            this.Cursor = Cursors.Arrow;
            // A server error message takes precedence: when errorMsg is non-empty, nothing is
            // written even if bytes arrived.
            if (!string.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
            }
            else if (e.Result != null)
            {
                try
                {
                    byte[] results = e.Result;
                    // OpenFile opens the file the user picked for writing; the whole byte array is
                    // written in one call, and SafeFileName, the name without its folder, is used
                    // in the confirmation.
                    using (Stream writer = _dialog.OpenFile())
                    {
                        writer.Write(results, 0, results.Length);
                        writer.Close();
                        MessageBox.Show("File " + _dialog.SafeFileName + " saved!");
                    }
                }
                catch (Exception ex)
                {
                    // Failures opening or writing the chosen file, such as a locked or read-only
                    // target, are reported here instead of escaping the event handler.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Together with tbEDIFile_MouseEnter this gives each download link a hyperlink look:
        /// underline and hand cursor while hovered, plain text and arrow cursor after.
        /// </summary>
        private void tbEDIFile_MouseLeave(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = null;
            this.Cursor = Cursors.Arrow;
        }

        private void tbEDIFile_MouseEnter(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Fills _ediDateRange with every calendar day from the From date to the To date inclusive,
        /// using only the date part of each picker. From the 1st to the 3rd yields three entries,
        /// and From later than To yields an empty list. Both pickers must hold a date, since
        /// reading Value on an empty nullable throws InvalidOperationException.
        /// </summary>
        private void CreateDateListForEDI()
        {
            DateTime myDateSeries = _ediDatePickerFromDate.SelectedDate.Value.Date;
            _ediDateRange = new List<DateTime>();

            while (myDateSeries <= _ediDatePickerToDate.SelectedDate.Value.Date)
            {
                _ediDateRange.Add(myDateSeries);
                myDateSeries = myDateSeries.AddDays(1);
            }
        }

        private void _btnGetEDITrips_Click(object sender, RoutedEventArgs e)
        {
            // Validation runs before any UI is reset, so a missing funding source or bad range
            // leaves the previous results on screen.
            if (!ValidateEDISetup()) return;

            // Download links and the summary line from an earlier run are cleared so they cannot
            // be mistaken for results of the new request.
            stackPanelDownloadLinks.Children.Clear();
            scrollViewerFileLinks.Visibility = Visibility.Hidden;
            tbNumAddressNoZip.Text = string.Empty;
            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            Customer cust = null;
            int? custId = cust == null ? (int?)null : cust.CustomerId;
            FundingSource fundSource = (FundingSource)cboEDIFundingSource.SelectedItem;
            // ValidateEDISetup has already rejected an empty selection, so SelectedItem is
            // non-null at this point.
            int? fsId = fundSource.FundingSourceId;
            // The claim name is the two dates in FormatDateString form joined by a dash: day 1 to
            // day 15 of month 7 becomes the year followed by 0701, a dash, then the year followed
            // by 0715.
            _claimName = FormatDateString(_ediDatePickerFromDate.SelectedDate.Value) + "-" + FormatDateString(_ediDatePickerToDate.SelectedDate.Value);
            // Cleared so the trips are only fetched, not submitted; Submit Claim sets it.
            _actuallySubmitClaims = false;
            // The day list is rebuilt on every click so it matches the current pickers; the
            // indicator names the first day being fetched.
            CreateDateListForEDI();
            if (_ediDateRange.Count > 0)
            {
                textBlockEDIIndicator.Text = (_actuallySubmitClaims ? "Creatae claim for " : "Getting trips for ") + _ediDateRange[0].ToShortDateString();
            }
            // The wait overlay replaces the main grid until the fetch finishes.
            borderEDIWait.Visibility = Visibility.Visible;
            indicatorWait.Start();
            gridEDIMain.Visibility = Visibility.Hidden;
            // Fresh accumulators for customers and trips are created before the fetch begins, so
            // nothing from a previous run is mixed in.
            _ediCustomerList = new List<SVModel.Customer>();
            _ediTripList = new List<SVModel.NSchTrip>();
            GetEDITripsForNextDate();
            // The wait cursor set here is restored in EDIGetTripsComplete.
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Builds a yyyyMMdd string by zero-padding day and month to two digits: month 7, day 4
        /// gives the year followed by 0704. The year is not padded, so it is written with however
        /// many digits it has.
        /// </summary>
        private string FormatDateString(DateTime myDate)
        {
            string tDay  = myDate.Day.ToString();
            string tMonth = myDate.Month.ToString();
            if (tDay.Length == 1)
            {
                tDay = "0" + tDay;
            }
            if (tMonth.Length == 1)
            {
                tMonth = "0" + tMonth;
            }
            return myDate.Year.ToString() + tMonth + tDay;

        }
        private void EDIclientProxy_GetTripsForCustomerCompleted(object sender, GetTripsForCustomerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Turns the fetched customer and trip lists into the grid contents. Only trips whose
        /// FundingSourceId matches the funding source selected now are kept, each wrapped in a
        /// SchTrip with its customer. The summary counts are then computed, and _tripCharges
        /// becomes the grid's ItemsSource.
        /// </summary>
        private void EDIGetTripsComplete(List<SVModel.Customer> custList, List<SVModel.NSchTrip> tripList)
        {
            ((App)Application.Current).BuildCustomerDictionary(custList, out _dictCustomer);
            // build list of Trip objects that have customer object for use in EDI creation
            _allTrips = new ObservableCollection<SchTrip>();
            FundingSource selFundingSource = (FundingSource)cboEDIFundingSource.SelectedItem;
            foreach (SVModel.NSchTrip nTrip in tripList.Where(x=>x.FundingSourceId == selFundingSource.FundingSourceId).ToList())
            {
                // A trip's customer comes from its pickup event, or from the dropoff event when
                // there is no pickup; trips whose customer id is missing from _dictCustomer are
                // left out of _allTrips.
                int custId = nTrip.PickupEvent == null ? (int)nTrip.DropoffEvent.CustomerId : (int)nTrip.PickupEvent.CustomerId;
                if (_dictCustomer.ContainsKey(custId))
                {
                    SchTrip tSchTrip = new SchTrip(nTrip, _dictCustomer[custId]);
                    // Charges are copied onto the wrapper because the totals and rows built below
                    // read them from SchTrip.
                    tSchTrip.TripCharges = nTrip.TripCharges;
                    _allTrips.Add(tSchTrip);
                }
            }
            Dictionary<Int32, SVModel.Customer> custDict = new Dictionary<int, SVModel.Customer>();
            int i = 0;
            decimal dChargeTotal = 0;
            _tripCharges = new List<SchTripCharge>();
            // Counts trips where either the pickup or the dropoff location has no zip code; a trip
            // missing both still counts once.
            int noZipCode = 0;
            // Keyed by TripGUID so each trip contributes at most one row to _tripCharges, even if
            // the same trip appears twice.
            Dictionary<Guid, SchTrip> DictTripCredit = new Dictionary<Guid, SchTrip>();
            foreach (SchTrip sTrip in _allTrips)
            {
                if (string.IsNullOrEmpty(sTrip.PickupEvent.EventLocation.Zip) || string.IsNullOrEmpty(sTrip.DropoffEvent.EventLocation.Zip))
                {
                    noZipCode++;
                }
                i++;
                if (!custDict.ContainsKey(sTrip.TripCustomer.CustomerId))
                {
                    custDict.Add(sTrip.TripCustomer.CustomerId, sTrip.TripCustomer);
                }
                // A trip without charges still gets a row with no Charge, so it remains visible
                // and exportable.
                if (sTrip.TripCharges == null || sTrip.TripCharges.Count()==0)
                {
                    if (!DictTripCredit.ContainsKey(sTrip.TripGUID))
                    {
                        DictTripCredit.Add(sTrip.TripGUID, sTrip);
                        _tripCharges.Add(new SchTripCharge() { Trip = sTrip });
                    }
                }
                else
                {
                    foreach (SVModel.TripCharge qCharge in sTrip.TripCharges)
                    {
                        
                        // Every charge is added to the total, but only the first charge of a trip
                        // becomes its grid row: charges of 10, 20 and 5 add 35 to the total and
                        // produce one row showing the 10 charge.
                        dChargeTotal += qCharge.ExtAmount;
                        if (!DictTripCredit.ContainsKey(sTrip.TripGUID))
                        {
                            DictTripCredit.Add(sTrip.TripGUID, sTrip);
                            _tripCharges.Add(new SchTripCharge() { Trip = sTrip, Charge = qCharge });
                        }
                    }
                }
            }
            // The customer count is taken from the whole customer dictionary, not only from
            // customers of the filtered trips; the trip count is every trip in _allTrips. A result
            // reads like: 12 customers, 40 trips, $1234.50 charges. 2 with missing zip code.
            // decimal.Round uses banker's rounding at the midpoint.
            tbNumAddressNoZip.Text = _dictCustomer.Values.Count.ToString() + " customers, " + i + " trips, $" + decimal.Round(dChargeTotal,2).ToString() + " charges. " + noZipCode + " with missing zip code.";
            // The summary turns red as a warning whenever any trip lacks a zip code.
            tbNumAddressNoZip.Foreground = new SolidColorBrush(noZipCode > 0 ? Colors.Red : Colors.Black);
            dgEDITrips.ItemsSource = _tripCharges;
            this.Cursor = Cursors.Arrow;

            // Only a run started by Submit Claim reports creation; the flag is then cleared so a
            // later Get Trips run does not repeat the message.
            if (_actuallySubmitClaims)
            {
                int totalDays = Convert.ToInt32((_ediDatePickerToDate.SelectedDate.Value - _ediDatePickerFromDate.SelectedDate.Value).TotalDays);
                MessageBox.Show("Claims for " + _allTrips.Count.ToString() + " trips from " + _ediDatePickerFromDate.SelectedDate.Value.ToShortDateString() + " to " + _ediDatePickerToDate.SelectedDate.Value.ToShortDateString() + " created.");
                _actuallySubmitClaims = false;
            }
        }

        /// <summary>
        /// Emptying the grid also empties what ExportBillingDataGrid writes, since the export reads
        /// the grid's ItemsSource.
        /// </summary>
        private void ClearEDIResults()
        {
           dgEDITrips.ItemsSource = null;
            tbNumAddressNoZip.Text = string.Empty;
        }

        /// <summary>
        /// The CSV text is built before the file is opened, and the success message appears only
        /// when writing finished without an exception.
        /// </summary>
        private void btnExcelExportBillingTripSheet_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveDlg = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            bool bResultOk = false;
            if (saveDlg.ShowDialog() == true)
            {
                this.Cursor = Cursors.Wait;
                string rsltStr = ExportBillingDataGrid();
                this.Cursor = Cursors.Arrow;
                try
                {
                    using (Stream writer = saveDlg.OpenFile())
                    {
                        // StreamWriter writes UTF-8 by default; disposing it also closes the
                        // underlying stream, so the later Close on that stream has no further
                        // effect.
                        using (StreamWriter writeTextStr = new StreamWriter(writer))
                        {
                            writeTextStr.Write(rsltStr);
                            writeTextStr.Close();
                        }
                        writer.Close();
                        bResultOk = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            if (bResultOk)
            {
                MessageBox.Show("File '" + saveDlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Produces CSV text: the SchTrip report header plus columns for charge, payment,
        /// adjustment, birth date, authorization, procedure code, account and trip id, then one
        /// line per grid row. Fields are wrapped in double quotes and separated by commas, lines
        /// end with CRLF, and one extra blank line is added at the end.
        /// </summary>
        public string ExportBillingDataGrid()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(SchTrip.ReportHeader1());
            sb.Append(",\"Charge\",\"Unit\",\"Qty\",\"Rate\",\"Ext Amount\",\"Payment Type\",\"Payment Amount\",\"Adjustment Type\",\"Adjustment Amount\",\"DOB\",\"Authorization\",\"Procedure Code\",\"FS Account No\",\"Trip Id\"");
            sb.Append("\r\n");
            // Iterates the grid's ItemsSource; when the results were cleared only the header is
            // written.
            foreach (SchTripCharge sTrip in dgEDITrips.ItemsSource ?? Enumerable.Empty<SchTripCharge>())
            {
                // ReportRow1 supplies the leading trip columns; every later value is placed
                // between quotes, so a row with no Charge writes empty quoted fields for each
                // charge column.
                sb.Append(sTrip.Trip.ReportRow1());
                sb.Append(",\"");
                sb.Append(sTrip.Charge == null ? string.Empty : sTrip.Charge.Description);
                sb.Append("\",\"");
                sb.Append(sTrip.Charge == null ? string.Empty : sTrip.Charge.Unit);
                sb.Append("\",\"");
                sb.Append(sTrip.Charge == null ? string.Empty : sTrip.Charge.Qty.ToString());
                sb.Append("\",\"");
                // When the user's HideChargeInfo is set, the rate, extended amount, payment amount
                // and adjustment amount columns are written empty, while description, unit and
                // quantity still appear.
                sb.Append(sTrip.Charge == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo ? string.Empty : sTrip.Charge.Rate.ToString());
                sb.Append("\",\"");
                sb.Append(sTrip.Charge == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo ? string.Empty : sTrip.Charge.ExtAmount.ToString());
                sb.Append("\",\"");
                // Payment columns come from the row's BillingHistory and adjustment columns from
                // its BillingAdjustment; each pair is empty when that object is null.
                sb.Append(sTrip.BillingHistory == null ? string.Empty : sTrip.BillingHistory.Type.ToString());
                sb.Append("\",\"");
                sb.Append(sTrip.BillingHistory == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo ? string.Empty : sTrip.BillingHistory.Amount.Value.ToString());
                sb.Append("\",\"");
                sb.Append(sTrip.BillingAdjustment == null ? string.Empty : sTrip.BillingAdjustment.Type.ToString());
                sb.Append("\",\"");
                sb.Append(sTrip.BillingAdjustment == null ? string.Empty : ((App)Application.Current).User.HideChargeInfo ? string.Empty : sTrip.BillingAdjustment.Amount.Value.ToString());
                sb.Append("\",\"");
                sb.Append(sTrip.Trip.TripCustomer.DateOfBirth == null ? string.Empty : sTrip.Trip.TripCustomer.DateOfBirth.Value.ToShortDateString());
                sb.Append("\",\"");
                sb.Append(sTrip.Charge == null ? string.Empty : sTrip.Charge.AuthNo);
                sb.Append("\",\"");
                sb.Append(sTrip.Charge == null ? string.Empty : sTrip.Charge.ProcedureCode);
                sb.Append("\",\"");
                // The last two columns come from the trip's funding source account number and the
                // pickup event's ServiceId.
                sb.Append(sTrip.Trip.FundingSource.AccountNumber);
                sb.Append("\",\"");
                sb.Append(sTrip.Trip.PickupEvent.ServiceId);
                sb.Append("\"");
                sb.Append("\r\n");
            }
            sb.Append("\r\n");

            return sb.ToString();
        }
        /// <summary>
        /// Passes the result's customer and NSchTrip lists to EDIGetTripsComplete, converted to
        /// List.
        /// </summary>
        private void EDIclientProxy_GetSchTripsAsSchDayCompleted(object sender, GetSchTripsAsSchDayCompletedEventArgs e)
        {
            EDIGetTripsComplete(e.Result.CustomerList.ToList(), e.Result.NSchTripList.ToList());
        }
        /// <summary>
        /// Requires a selected funding source and both dates, with From not after To; equal dates
        /// are accepted and give a one-day range. The first failing check shows its message and
        /// returns false.
        /// </summary>
        private bool ValidateEDISetup()
        {
            if (cboEDIFundingSource.SelectedItem == null)
            {
                MessageBox.Show("A Funding Source must be selected.");
                return false;
            }
            if (!_ediDatePickerFromDate.SelectedDate.HasValue || !_ediDatePickerToDate.SelectedDate.HasValue || (_ediDatePickerFromDate.SelectedDate > _ediDatePickerToDate.SelectedDate))
            {
                MessageBox.Show("Invalid From Date, To Date selection.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks for confirmation, showing the number of trips currently in _allTrips and the picker
        /// range, then runs the same fetch as Get Trips with _actuallySubmitClaims set, so
        /// EDIGetTripsComplete ends by reporting the claims as created.
        /// </summary>
        private void _btnSubmitClaim_Click(object sender, RoutedEventArgs e)
        {
            string fromDate = String.Empty;
            FundingSource selFundingSource = (FundingSource)cboEDIFundingSource.SelectedItem;
            int fundSourceId = selFundingSource.FundingSourceId;
            if (MessageBox.Show("Submit claim for " + _allTrips.Count().ToString() + " trips from " + _ediDatePickerFromDate.SelectedDate.Value.ToShortDateString() + " to " + _ediDatePickerToDate.SelectedDate.Value.ToShortDateString()+"?", String.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Set before the fetch starts so the indicator text and the completion step both
                // see submit mode.
                _actuallySubmitClaims = true;
                DateTime myDateSeries = _ediDatePickerFromDate.SelectedDate.Value.Date;
                // Both pickers must still hold dates here, since CreateDateListForEDI reads their
                // values directly.
                CreateDateListForEDI();
                if (_ediDateRange.Count > 0)
                {
                    textBlockEDIIndicator.Text = (_actuallySubmitClaims ? "Submitting claim for " : "Getting trips for ") + _ediDateRange[0].ToShortDateString();
                }
                this.Cursor = Cursors.Wait;
                borderEDIWait.Visibility = Visibility.Visible;
                gridEDIMain.Visibility = Visibility.Hidden;
                indicatorWait.Start();
                _ediCustomerList = new List<SVModel.Customer>();
                _ediTripList = new List<SVModel.NSchTrip>();
                GetEDITripsForNextDate();
            }
            this.Cursor = Cursors.Wait;

        }

        /// <summary>
        /// Loads the chosen company's claim-form values into the form through SetHICFVals; a null
        /// selection, as when the list is cleared, changes nothing.
        /// </summary>
        private void cboCompanySelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HICFAValues hicFormValues = (HICFAValues)cboCompanySelection.SelectedItem;
            
            if (hicFormValues != null)
            {
                SetHICFVals(hicFormValues);
            }
        }

        private void btnAddCompany_Click(object sender, RoutedEventArgs e)
        {
            // The ItemsSource must already be an ObservableCollection of HICFAValues; the new
            // record is added to that same collection, so the combo box lists it at once.
            ObservableCollection<HICFAValues> tHICFormTypes = (ObservableCollection<HICFAValues>)cboCompanySelection.ItemsSource;
            // A new record gets a fresh RowId, empty strings, false flags, an empty address and no
            // signature image, with a placeholder company name.
            HICFAValues newHICForm = new HICFAValues()
            {
                RowId = Guid.NewGuid(),
                AcceptAssignmentYes = false,
                AccessNum = string.Empty,
                Address = new NAddressLocation() { Address = string.Empty, Address1 = string.Empty, City = string.Empty, Zip = string.Empty, State = string.Empty },
                AutoAccidentNo = false,
                IncludeAmmountPaid0 = false,
                OtherAccidentNo = false,
                CompanyName = "(NEW COMPANY)",
                FederalTaxId = string.Empty,
                IncludeBallanceDue = false,
                IncludeDOB2 = false,
                IncludeEmployementNo = false,
                IncludeGender = false,
                IncludePatientId = false,
                InsuranceOnLeft = false,
                IPlexusFTPPassword = string.Empty,
                IPlexusFTPUserName = string.Empty,
                MedicaidOther = false,
                NPI = string.Empty,
                PatientRelationshipSelf = false,
                SignatueImageBytes = null
            };
            tHICFormTypes.Add(newHICForm);
            cboCompanySelection.ItemsSource = tHICFormTypes;
            // Selecting the new record raises SelectionChanged, which loads these blank values
            // into the form for editing.
            cboCompanySelection.SelectedItem = newHICForm;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }


        private void buttonUpdateTripChargesFundingSource_Click(object sender, RoutedEventArgs e)
        {
            // Users whose non-editable links include Funding Sources, compared without regard to
            // case, are stopped before any window opens.
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to update Trip Charges.");
                
                return;
            }

            // The popup works on the funding source last selected elsewhere in this control, in
            // its update-using-default mode.
            FundingSource tFundingSource = _lastSelectedFundingSource;
            UpdateChargePopupWindow updTripChargesWindow = new UpdateChargePopupWindow
            {
                UIContext = CymeVel.PopupWindows.UpdateChargePopupWindow.ChargeChangeContext.UpdateUsingDefault,
                FundingSource = tFundingSource
            };

            // Closed is subscribed before ShowDialog so the follow-up runs when the modal window
            // closes.
            updTripChargesWindow.Closed += new EventHandler(updTripChargesWindow_Closed);
            updTripChargesWindow.ShowDialog();
            


        }
        /// <summary>
        /// Proceeds only when the popup returned true and the user confirms. The request carries
        /// the funding source id, the chosen dates as short date strings in the current culture,
        /// and the user's email tagged with [Admin].
        /// </summary>
        private void updTripChargesWindow_Closed(object sender, EventArgs e)
        {
            UpdateChargePopupWindow wnd = (UpdateChargePopupWindow)sender;
            if (wnd.DialogResult == true)
            {
                if (MessageBox.Show("Update daily calendar trips to defalt charges?", "Confirm Copy", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    ReportingServiceClient updateTripChargesFundingSourceProxy = ((App)Application.Current).GetReportServiceClient();
                    updateTripChargesFundingSourceProxy.UpdateTripChargesForFundingSourceCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(updateTripChargesFundingSourceProxy_UpdateTripChargesForFundingSourceCompleted);
                    updateTripChargesFundingSourceProxy.UpdateTripChargesForFundingSourceAsync(((App)Application.Current).User.SVClientId, wnd.FundingSource.FundingSourceId, wnd.FromDate.ToShortDateString(), wnd.ToDate.ToShortDateString(), ((App)Application.Current).User.Email+ " [Admin]");
                    this.Cursor = Cursors.Wait;
                }
            }
        }
        /// <summary>
        /// Restores the cursor set in updTripChargesWindow_Closed, then reports that the update was
        /// submitted to the service.
        /// </summary>
        private void updateTripChargesFundingSourceProxy_UpdateTripChargesForFundingSourceCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            MessageBox.Show("Trip Charge Update task has been submitted!");
        }

        /// <summary>
        /// Each selection builds a new ChargeControl for the selected trip and disables the save
        /// button until an edit event enables it again; with no selection, a hint text takes its
        /// place.
        /// </summary>
        private void dgEDITrips_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dgEDITrips.SelectedItem != null)
            {
                btnSaveChargeChanges.IsEnabled = false;
                ChargeControl myCharge = new ChargeControl();
                SchTripCharge sched = (SchTripCharge)dgEDITrips.SelectedItem;
                // When the trip has no billing distance, its displayed distance is used as the
                // routed distance and the calculation mode is switched to Routed. DistCalcMode is
                // set through the type, so the change applies to every SchTrip, not only this one.
                if(sched.Trip.BillingDistance==0)
                {
                    sched.Trip.RoutedDistance = sched.Trip.DisplayDistance;
                    SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Routed;
                }
                myCharge.DataContext = sched.Trip;
                // Both edit handlers are attached before SetupForCharges runs.
                myCharge.OnTotalChargeChange += new ChargeControl.TotalChargeChange(myChargeControl_OnTotalChargeChange);
                myCharge.OnTotalPaidChange += new ChargeControl.TotalPaidChange(myChargeControl_OnTotalPaidChange);
                myCharge.SetupForCharges();
                borderChargeControl.Child = myCharge;
            }
            else
            {
                TextBlock txt = new TextBlock();
                txt.Text = "Select trip to display and edit charges";
                borderChargeControl.Child = txt;
            }
        }
        /// <summary>
        /// Records a payment edit and enables the save controls of whichever panel is active: Save
        /// and Cancel in the ModivCare panel when _modivCareChargeChange is set, otherwise
        /// btnSaveChargeChanges.
        /// </summary>
        private void myChargeControl_OnTotalPaidChange(object chargeControl)
        {
            if (_modivCareChargeChange)
            {
                btnSaveCharges.IsEnabled = true;
                btnCancelCharges.IsEnabled = true;
            }
            else
            {
                btnSaveChargeChanges.IsEnabled = true;
            }
            _wasPaidChange = true;
        }

        /// <summary>
        /// Works like the paid handler, but records a charge edit in _wasChargeChange.
        /// </summary>
        private void myChargeControl_OnTotalChargeChange(object chargeControl)
        {
            if (_modivCareChargeChange)
            {
                btnSaveCharges.IsEnabled = true;
                btnCancelCharges.IsEnabled = true;
            }
            else
            {
                btnSaveChargeChanges.IsEnabled = true;
            }
            _wasChargeChange = true;
        }
        /// <summary>
        /// Saves the selected trip's edits, and a charge edit takes priority. Only charges are sent
        /// here; a pending payment edit is then sent from client_SaveTripChargesCompleted once the
        /// charges succeed. With only a payment edit, billing history is sent directly.
        /// </summary>
        private void btnSaveChargeChanges_Click(object sender, RoutedEventArgs e)
        {
            SchTripCharge sched = (SchTripCharge)dgEDITrips.SelectedItem;
            if (sched != null)
            {
                ChargeControl myCharge = (ChargeControl)borderChargeControl.Child;
                if (myCharge != null)
                {
                    SVServiceReference.Service1Client tSVClient = ((App)Application.Current).GetSVServiceClient();
                    if (_wasChargeChange)
                    {
                        this.Cursor = Cursors.Wait;
                        // The trip's total is updated locally from the control before the charge
                        // list is sent.
                        sched.Trip.TripCharge = myCharge.ChargeTotal;

                        tSVClient.SaveTripChargesCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_SaveTripChargesCompleted);
                        tSVClient.SaveTripChargesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, sched.Trip.TripGUID, sched.Trip.TripCharges.ToObservableCollection(), ((App)Application.Current).User.Email);
                    }
                    else if (_wasPaidChange)
                    {
                        this.Cursor = Cursors.Wait;
                        sched.Trip.AmountPaid = myCharge.PaidTotal;;

                        tSVClient.SaveTripBillingHistoryCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_SaveTripBillingHistoryCompleted);
                        tSVClient.SaveTripBillingHistoryAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, sched.Trip.TripGUID, sched.Trip.TripBillingHistory.ToObservableCollection(), ((App)Application.Current).User.Email);
                    }
                }
            }
        }
        /// <summary>
        /// On error the message is shown and _wasPaidChange stays set, so the user can save again;
        /// on success the flag is cleared and the active panel's save controls are disabled.
        /// </summary>
        private void client_SaveTripBillingHistoryCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            _wasPaidChange = false;
            if (_modivCareChargeChange)
            {
                btnSaveCharges.IsEnabled = false;
                btnCancelCharges.IsEnabled = false;
            }
            else
            {
                btnSaveChargeChanges.IsEnabled = false;
            }
        }
        /// <summary>
        /// Finishes a charge save; on error every flag stays as it was. On success _wasChargeChange
        /// is cleared. A pending payment edit is then saved, taking the trip and ChargeControl from
        /// the ModivCare panel or the EDI grid according to _modivCareChargeChange. Otherwise, in
        /// ModivCare mode, the API trip receives the new total and the panel's editor is removed
        /// and its buttons hidden; in EDI mode the save button is disabled.
        /// </summary>
        private void client_SaveTripChargesCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            _wasChargeChange = false;
            if (_wasPaidChange)
            {
                LogisticareAPITrip myApiTrip = null;
                SchTripCharge sTripCharge = null;
                if (_modivCareChargeChange)
                {
                    myApiTrip = (LogisticareAPITrip)dataGridLogisticareEDITrips.SelectedItem;
                    sTripCharge = myApiTrip.ModivCareTripCharge;
                }
                else
                {
                    sTripCharge = (SchTripCharge)dgEDITrips.SelectedItem;
                }
                if (sTripCharge != null)
                {
                    ChargeControl myCharge = null;
                    if (_modivCareChargeChange)
                    {
                        myCharge = (ChargeControl)bdModivCareChargeControl.Child;
                    }
                    else
                    {
                        myCharge = (ChargeControl)borderChargeControl.Child;
                    }
                    if (myCharge != null)
                    {
                        SVServiceReference.Service1Client tSVClient = ((App)Application.Current).GetSVServiceClient();
                        // The save buttons stay enabled through this chained call and are disabled
                        // in client_SaveTripBillingHistoryCompleted.
                        sTripCharge.Trip.AmountPaid = myCharge.PaidTotal;;

                        tSVClient.SaveTripBillingHistoryCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_SaveTripBillingHistoryCompleted);
                        tSVClient.SaveTripBillingHistoryAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, sTripCharge.Trip.TripGUID, sTripCharge.Trip.TripBillingHistory.ToObservableCollection(), ((App)Application.Current).User.Email);
                        this.Cursor = Cursors.Wait;
                    }
                }
            }
            else if (_modivCareChargeChange)
            {
                LogisticareAPITrip myAPITrip = (LogisticareAPITrip)dataGridLogisticareEDITrips.SelectedItem;
                if (myAPITrip != null)
                {
                    ChargeControl myCharge = (ChargeControl)bdModivCareChargeControl.Child;
                    if (myCharge != null)
                    {
                        // Copies the saved total back onto the API trip row so it matches what was
                        // stored.
                        myAPITrip.TripCharge = myCharge.ChargeTotal;
                    }
                }
                btnSaveCharges.IsEnabled = false;
                btnCancelCharges.IsEnabled = false;
                _modivCareChargeChange = false;
                bdModivCareChargeControl.Child = null;
                btnSaveCharges.Visibility = Visibility.Hidden;
                btnCancelCharges.Visibility = Visibility.Hidden;
            }
            else
            {
                btnSaveChargeChanges.IsEnabled = false;
                _modivCareChargeChange = false;
            }
        }

        /// <summary>
        /// Opens a modal window for changing the layout of the EDI trips grid, keyed by
        /// GRID_NAME_EDI_TRIPS.
        /// </summary>
        private void dgEDITripsProp_Click(object sender, RoutedEventArgs e)
        {
            DataGridLayoutWindow dgLayoutWindow = new DataGridLayoutWindow(dgEDITrips, GRID_NAME_EDI_TRIPS);
            dgLayoutWindow.ShowDialog();
        }


        /// <summary>
        /// Column management is initialized once per control instance; _bGridInitalized keeps
        /// repeat calls from doing it again.
        /// </summary>
        private void InitDataGrids()
        {
            if (!_bGridInitalized)
            {
                DataGridColumnManager dataManager = new DataGridColumnManager(GRID_NAME_EDI_TRIPS, GetDataGridList());
                dataManager.InitalizeGrids();
                _bGridInitalized = true;
            }
        }
        private List<DataGrid> GetDataGridList()
        {
            return new List<DataGrid>()
                    {
                        dgEDITrips
                    };
        }


		/// <summary>
		/// Reconfigures the brokerage-specific controls from the funding source selected in
		/// cboEDIElectronicFundingSource, and clears the EDI results every time, even when nothing
		/// is selected there.
		/// </summary>
		private void cboEDIFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.cboEDIElectronicFundingSource.SelectedItem != null)
			{
				FundingSource fundingSource = (FundingSource)this.cboEDIElectronicFundingSource.SelectedItem;
				this.textBoxLogiticareEDIUserName.Text = fundingSource.ATMSUserName;
				// Submitting trips is possible only for a funding source with a non-empty
				// Brokerage.
				this.btnSubmitTrips.IsEnabled = !string.IsNullOrEmpty(fundingSource.Brokerage);
				// Brokerage is compared with ==, so a null Brokerage simply does not match.
				if (fundingSource.Brokerage == "MAS")
				{
					// For MAS the arrive option is forced off and locked, and the GPS resubmit
					// button is offered; any other brokerage unlocks the option without changing
					// its value and hides that button.
					this.checkBoxUseArrive.IsChecked = new bool?(false);
					this.checkBoxUseArrive.IsEnabled = false;
					this.btnResubmitGps.Visibility = Visibility.Visible;
					this.btnResubmitGps.IsEnabled = true;
				}
				else
				{
					this.checkBoxUseArrive.IsEnabled = true;
					this.btnResubmitGps.Visibility = Visibility.Collapsed;
					this.btnResubmitGps.IsEnabled = false;
				}
				// A single For Date is the default; only Logisticare switches to a From and To
				// date pair.
				this._forDateText.Text = "For Date";
				this._toDateText.Visibility = Visibility.Collapsed;
				this._ediModivcareDatePickerToDate.Visibility = Visibility.Collapsed;
				if (fundingSource.Brokerage == "Logisticare")
				{
					this._forDateText.Text = "From Date";
					this._toDateText.Visibility = Visibility.Visible;
					this._ediModivcareDatePickerToDate.Visibility = Visibility.Visible;
				}
				this.tbAPIName.Text = fundingSource.Brokerage;
				// The portal user name panel appears only for Logisticare when UseATMSNewApi is 0.
				this.stackPanelLogisticarePortalUserName.Visibility = (fundingSource.Brokerage == "Logisticare" && fundingSource.UseATMSNewApi == 0) ? Visibility.Visible : Visibility.Hidden;
				this.textBoxSETest.Text = string.Empty;
				// The chained assignment gives the SE panel and the test box the same visibility,
				// visible only for Southeastrans; the test box text is emptied first.
				this.stackPanelSE.Visibility = (this.textBoxSETest.Visibility = ((fundingSource.Brokerage == "Southeastrans") ? Visibility.Visible : Visibility.Hidden));
			}
			this.ClearEDIResults();
		}
        /// <summary>
        /// A changed date, here or in the To picker, no longer matches the listed trips, so the
        /// results are cleared rather than left showing another range.
        /// </summary>
        private void _ediDatePickerFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearEDIResults();
        }
        private void _ediDatePickerToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearEDIResults();
        }

        /// <summary>
        /// Uses the same Funding Sources permission check as the trip charge update, then opens the
        /// upload window for the last selected funding source; when none is selected, nothing
        /// happens.
        /// </summary>
        private void btnAuthUpload_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to upload authorizations.");
                return;
            }

            FundingSource fs = _lastSelectedFundingSource;
            if (fs != null)
            {
                AuthUploadChildWindow1 uploadAuth = new AuthUploadChildWindow1();
                uploadAuth.Closed += new EventHandler(wnd_Closed);
                uploadAuth.FundingSourceId = fs.FundingSourceId;
                uploadAuth.FundingSourceName = fs.Name;
                uploadAuth.ShowDialog();
            }
        }
        /// <summary>
        /// The authorization grid is rebound whenever the upload window closes, whatever the
        /// outcome.
        /// </summary>
        private void wnd_Closed(object sender, EventArgs e)
        {
            BindTripAuthDataGrid();
        }
    }
}
