/*
 * Manages three areas of the billing-maintenance screen: the claim-form settings, trip
 * authorizations and batch claim runs. All of them use asynchronous calls on the service client
 * obtained from the App object, and the replies arrive in Completed handlers. Claim-form edits are
 * copied from the text boxes and check boxes onto the company item selected in
 * cboCompanySelection, and then the whole company collection is sent in one update. Trip
 * authorizations for _lastSelectedFundingSource are listed, added, edited and deleted, and changes
 * are followed by a reload through BindTripAuthDataGrid using the current date filter. Batch
 * claims consume _ediDateRange in GetEDITripsForNextDate, collect the returned trips and customers
 * in _ediTripList and _ediCustomerList, and add a clickable link for each returned file.
 */
using CymeVel.SVServiceReference;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.Packaging;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Newtonsoft.Json;

using System.Windows.Markup;

namespace CymeVel.User_Controls
{
    public partial class BillingMaintControl : UserControl
    {
        #region Save HICF and Billing info

        /// <summary>
        /// Saves the claim-form settings: it checks permission, copies the screen values onto the
        /// selected company, then sends the whole company list to the service.
        /// </summary>
        void btnSaveValues_Click(object sender, RoutedEventArgs e)
        {
            // The match is case-insensitive, so any entry equal to "1500 HICF/EDI Setup" in any
            // letter case blocks saving.
            if (_unEditableLinks.Any(a => string.Equals(a, "1500 HICF/EDI Setup", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to save.");
                return;
            }
            // The update is sent only when SaveCurrentHICFVals returns true, which means the
            // signature image passed its size check.
            if (SaveCurrentHICFVals())
            {
                var proxy = ((App)Application.Current).GetSVServiceClient();
                // The full ItemsSource collection is sent, not just the selected item, so edits
                // made earlier to other companies in the same list go out too. ItemsSource must be
                // an ObservableCollection of HICFAValues or the cast throws.
                proxy.UpdateHICFAValuesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, (ObservableCollection<SVModel.HICFAValues>)cboCompanySelection.ItemsSource);
            }
        }

        /// <summary>
        /// Writes every field of the form onto the company object selected in cboCompanySelection
        /// and returns false only when the signature image is over the size limit.
        /// </summary>
        private bool SaveCurrentHICFVals()
        {
            // This assumes a company is selected; the fields below are written straight onto this
            // object, so the change is visible in the bound list before anything is sent.
            SVModel.HICFAValues sel = (SVModel.HICFAValues)cboCompanySelection.SelectedItem;
            sel.CompanyName = this.textBoxCoName.Text;
            sel.FederalTaxId = this.textBoxFedTaxId.Text;
            sel.NPI = this.textBoxNPI.Text;
            sel.AccessNum = this.textAccessNumber.Text;
            // A new address object replaces the old one each time instead of updating its fields.
            sel.Address = new SchAlgoLib.Model.NAddressLocation()
            {
                Phone = this.textBoxPhone.Text
                ,
                Address = this.textBoxAddress.Text
                ,
                Address1 = this.textBoxAddress1.Text
                ,
                City = this.textBoxCity.Text
                ,
                State = this.textBoxState.Text
                ,
                Zip = this.textBoxZip.Text
            };

            // An unset (null) check box state is stored as false.
            sel.AcceptAssignmentYes = this.checkBoxAcceptAssignment.IsChecked ?? false;
            sel.AutoAccidentNo = this.checkBoxAutoAccidentNo.IsChecked ?? false;
            sel.IncludeAmmountPaid0 = checkBoxAmountPaid0.IsChecked ?? false;
            sel.IncludeBallanceDue = checkBoxBallanceDue.IsChecked ?? false;
            sel.IncludeDOB2 = checkBoxDateOfBirth2.IsChecked ?? false;
            sel.IncludeEmployementNo = checkBoxEmployementNo.IsChecked ?? false;
            sel.IncludeGender = checkBoxGender.IsChecked ?? false;
            sel.IncludePatientId = checkBoxPatientAccountNo == null ? false : checkBoxPatientAccountNo.IsChecked.Value;
            sel.MedicaidOther = checkBoxOther.IsChecked ?? false;
            sel.InsuranceOnLeft = checkBoxIncludeInsuranceOnLeft == null ? false : checkBoxIncludeInsuranceOnLeft.IsChecked.Value;
            sel.OtherAccidentNo = checkBoxOtherAccidentNo == null ? false : checkBoxOtherAccidentNo.IsChecked.Value;
            sel.PatientRelationshipSelf = checkBoxPatientRelationship == null ? false : checkBoxPatientRelationship.IsChecked.Value;
            // An empty text box is stored as String.Empty.
            sel.IPlexusFTPUserName = string.IsNullOrEmpty(this.textBoxIplexusUserName.Text) ? String.Empty : textBoxIplexusUserName.Text;
            sel.IPlexusFTPPassword = string.IsNullOrEmpty(this.textBoxIplexusPassword.Text) ? String.Empty : textBoxIplexusPassword.Text;


            // The limit is 10000 bytes; for example, a 10001-byte image returns false here. The
            // fields above have already been written onto the selected item at this point, and
            // only the signature bytes and the service update are skipped.
            if (_currentImageInBytes != null && _currentImageInBytes.Length > 10000)
            {
                MessageBox.Show("Signature image size cannot excede 10K. Values not saved.");
                return false;
            }
            // A null _currentImageInBytes passes the check and is stored as null.
            sel.SignatueImageBytes = _currentImageInBytes;
            return true;
        }
        #endregion
        #region TripAuth

        /// <summary>
        /// Reloads data for the funding-source tab that has just been opened: calendar trips for
        /// the billing-items tab, or trip authorizations for the tab at index 3.
        /// </summary>
        void tcFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event that bubbles up from nested selectors such as
            // grids and combo boxes inside the tabs, so only changes raised by this tab control
            // are handled.
            if (e.OriginalSource != tcFundingSource)
            {
                return;
            }
            try
            {
                // The header is reset to its plain text; the trip count is added back when the
                // calendar-trip reply arrives.
                tabItemFundingSourceCalendarTrips.Header = "Calendar Trips";
                if (tcFundingSource.SelectedItem == tiFundingSourceBillingItems)
                {
                    // With no funding source selected, no request is made and the trip grid keeps
                    // its previous contents.
                    var sel = _lastSelectedFundingSource;
                    if (sel != null)
                    {
                        var proxy = ((App)Application.Current).GetSVServiceClient();
                        proxy.GetCalendarTripsForFundingSourceCompleted += getFundingSourceCalendarTripsProxy_GetCalendarTripsForFundingSourceCompleted;
                        proxy.GetCalendarTripsForFundingSourceAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                            sel.FundingSourceId);
                        // The cursor is set back to the arrow in the Completed handler, on both
                        // the success and the error path.
                        Cursor = Cursors.Wait;
                    }
                }
                else if (tcFundingSource.SelectedIndex == 3)
                {
                    BindTripAuthDataGrid();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Requests the trip authorizations for the last selected funding source and shows a wait
        /// cursor until getTripAuthProxy_GetTripAuthorizationsCompleted fills the grid.
        /// </summary>
        private void BindTripAuthDataGrid()
        {
            var sel = _lastSelectedFundingSource;
            if (sel != null)
            {
                var proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.GetTripAuthorizationsCompleted += getTripAuthProxy_GetTripAuthorizationsCompleted;
                // When _checkBoxAllAuth is checked, a null date is sent. Otherwise the date picker
                // must hold a date, because SelectedDate.Value is read directly;
                // _checkBoxAllAuth_Unchecked sets the date to today before calling here.
                proxy.GetTripAuthorizationsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                    null, sel.FundingSourceId, _checkBoxAllAuth.IsChecked == true ? (DateTime?)null : _tripAutDatePicker.SelectedDate.Value);
                Cursor = Cursors.Wait;
            }
        }
        /// <summary>
        /// Fills the authorization grid and the heading count from the reply, or shows the error
        /// and leaves the grid as it was.
        /// </summary>
        void getTripAuthProxy_GetTripAuthorizationsCompleted(object sender, GetTripAuthorizationsCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error getting trip authorizations", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The text starts with a comma; for example, 4 results gives ", 4 Trip Authorizations
            // valid for:".
            _textBlockTripAuthHeading.Text = ", " + e.Result.Count.ToString() + " Trip Authorizations valid for:";
            this.dgFundingSourceTripAuth.ItemsSource = e.Result;
        }
        /// <summary>
        /// Builds the calendar-trip list for the funding source, pairs each trip with its customer,
        /// and stores both in _allTrips and _dictCustomer for the suspend popup.
        /// </summary>
        void getFundingSourceCalendarTripsProxy_GetCalendarTripsForFundingSourceCompleted(object sender, GetCalendarTripsForFundingSourceCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error getting calendar trips", MessageBoxButton.OK, MessageBoxImage.Error);
                Cursor = Cursors.Arrow;
                return;
            }
            // For example, 12 trips gives the header "Calendar Trips (12)".
            tabItemFundingSourceCalendarTrips.Header = "Calendar Trips (" + e.Result.NSchTripList.Count().ToString() + ")";
            // This raw binding is replaced below by _allTrips, so the grid ends up bound to the
            // wrapped SchTrip objects.
            dgFundingSourceTrips.ItemsSource = e.Result.NSchTripList;
            ((App)Application.Current).BuildCustomerDictionary(e.Result.CustomerList.ToList(), out _dictCustomer);
            _allTrips = new ObservableCollection<Model.SchTrip>();
            foreach (var nTrip in e.Result.NSchTripList)
            {
                // The customer comes from the pickup event, or from the dropoff event when there
                // is no pickup. Either event's CustomerId must have a value.
                int customerId = nTrip.PickupEvent == null ? nTrip.DropoffEvent.CustomerId.Value : nTrip.PickupEvent.CustomerId.Value;
                // Each trip's customer id must be a key in _dictCustomer, so the reply's customer
                // list must cover every trip or the lookup throws.
                var schTrip = new Model.SchTrip(nTrip, _dictCustomer[customerId]);
                _allTrips.Add(schTrip);
            }
            this.dgFundingSourceTrips.ItemsSource = _allTrips;
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The suspend text block acts as a link: hovering underlines it and shows the hand cursor.
        /// </summary>
        private void textBlockSuspend_MouseEnter(object sender, MouseEventArgs e)
        {
            textBlockSuspend.TextDecorations = TextDecorations.Underline;
            Cursor = Cursors.Hand;
        }

        private void textBlockSuspend_MouseLeave(object sender, MouseEventArgs e)
        {
            textBlockSuspend.TextDecorations = null;
            Cursor = Cursors.Arrow;
            textBlockSuspend.FontWeight = FontWeights.Normal;
        }

        /// <summary>
        /// Pressing the mouse makes the text bold, which gives press feedback; releasing or leaving
        /// the block restores normal weight.
        /// </summary>
        private void textBlockSuspend_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            textBlockSuspend.FontWeight = FontWeights.Bold;
        }

        /// <summary>
        /// Resets the link look, then opens the suspend popup modally with the trips and customers
        /// from the last calendar-trip load.
        /// </summary>
        private void textBlockSuspend_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            textBlockSuspend.TextDecorations = null;
            textBlockSuspend.FontWeight = FontWeights.Normal;
            Cursor = Cursors.Arrow;
            var cstw = new PopupWindows.CalendarTripSuspendChildWindow()
            {
                CalendarTripList = _allTrips.ToList(),
                DictCustomer = _dictCustomer
            };
            cstw.ShowDialog();
        }

        /// <summary>
        /// Opens the authorization editor with a blank authorization for the selected funding
        /// source; the save happens in taWindow_Closed.
        /// </summary>
        private void btnAddTripAuth_Click(object sender, RoutedEventArgs e)
        {
            // Adding, editing and deleting authorizations are all blocked by a "Funding Sources"
            // entry in _unEditableLinks, matched case-insensitively.
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to add Authorizations.");
                return;
            }
            var sel = _lastSelectedFundingSource;
            if (sel != null)
            {
                // The new authorization starts with empty text fields, zero trips and a 30-day
                // window from today to today plus 30 days.
                var taWindow = new PopupWindows.TripAuthChildWindow()
                {
                    DataContext = new SVModel.TripAuthorization()
                    {
                        AuthNo = string.Empty,
                        CaseManagerName = string.Empty,
                        CaseManagerPhone = string.Empty,
                        Comment = string.Empty,
                        CreBy = string.Empty,
                        CustomerName = string.Empty,
                        Description = string.Empty,
                        FromDate = DateTime.Today,
                        FundingSourceId = sel.FundingSourceId,
                        FundingSourceName = sel.Name,
                        NumTrip = 0,
                        ProcedureCode = string.Empty,
                        ToDate = DateTime.Today.AddDays(30)
                    },
                    FundingSourceId = sel.FundingSourceId
                };
                taWindow.Closed += new EventHandler(taWindow_Closed);
                taWindow.ShowDialog();
            }
            else
                MessageBox.Show("A Funding Source must be selected first.");
        }

        /// <summary>
        /// Sends the new authorization to the service only when the editor closed with DialogResult
        /// true; false or null discards it.
        /// </summary>
        void taWindow_Closed(object sender, EventArgs e)
        {
            PopupWindows.TripAuthChildWindow cw = (PopupWindows.TripAuthChildWindow)sender;
            if (cw.DialogResult.HasValue)
            {
                if (cw.DialogResult.Value)
                {
                    SVModel.TripAuthorization ndlwi = (SVModel.TripAuthorization)cw.DataContext;
                    var proxy = ((App)Application.Current).GetSVServiceClient();
                    proxy.AddNewTripAutorizationCompleted += addTripAuthProxy_AddNewTripAutorizationCompleted;
                    // The current user's email is sent with the new authorization.
                    proxy.AddNewTripAutorizationAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, ndlwi, ((App)Application.Current).User.Email);
                }
            }
        }
        /// <summary>
        /// Shows the server message when the add failed, but reloads the grid in both cases.
        /// </summary>
        void addTripAuthProxy_AddNewTripAutorizationCompleted(object sender, AddNewTripAutorizationCompletedEventArgs e)
        {
            if (!e.Result)
                MessageBox.Show(e.errorMsg);
            BindTripAuthDataGrid();
        }

        /// <summary>
        /// Opens the editor on the authorization bound to the clicked row's button; tacw_Closed
        /// sends the update.
        /// </summary>
        void buttonEditAuth_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to edit Authorizations.");
                return;
            }
            // The sender must be a Button whose DataContext is a TripAuthorization, as set by the
            // row template.
            Button b = (Button)sender;

            SVModel.TripAuthorization ta = (SVModel.TripAuthorization)b.DataContext;
            var taWindow = new PopupWindows.TripAuthChildWindow()
            {
                DataContext = ta
            };
            taWindow.Closed += new EventHandler(tacw_Closed);
            taWindow.ShowDialog();

        }

        /// <summary>
        /// Sends the edited authorization to the service only when the editor closed with
        /// DialogResult true.
        /// </summary>
        void tacw_Closed(object sender, EventArgs e)
        {
            PopupWindows.TripAuthChildWindow cw = (PopupWindows.TripAuthChildWindow)sender;
            if (cw.DialogResult.HasValue)
            {
                if (cw.DialogResult.Value)
                {
                    SVModel.TripAuthorization ta = (SVModel.TripAuthorization)cw.DataContext;
                    var proxy = ((App)Application.Current).GetSVServiceClient();
                    proxy.UpdateNewTripAutorizationCompleted += updateTripAuthProxy_UpdateNewTripAutorizationCompleted;
                    proxy.UpdateNewTripAutorizationAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, ta
                        , ((App)Application.Current).User.Email);
                    Cursor = Cursors.Wait;
                }
            }
        }
        /// <summary>
        /// Restores the cursor, shows any server message, and reloads the grid whether or not the
        /// update succeeded.
        /// </summary>
        void updateTripAuthProxy_UpdateNewTripAutorizationCompleted(object sender, UpdateNewTripAutorizationCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (!string.IsNullOrEmpty(e.errorMsg))
                MessageBox.Show(e.errorMsg);
            BindTripAuthDataGrid();
        }
        /// <summary>
        /// Reloads the authorizations for the newly chosen date.
        /// </summary>
        private void _tripAutDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            BindTripAuthDataGrid();
        }

        /// <summary>
        /// When "all" is selected, the date filter is disabled and cleared; because the box is
        /// already checked, BindTripAuthDataGrid sends a null date.
        /// </summary>
        private void _checkBoxAllAuth_Checked(object sender, RoutedEventArgs e)
        {
            _tripAutDatePicker.IsEnabled = false;
            this._tripAutDatePicker.SelectedDate = null;
            BindTripAuthDataGrid();
        }

        /// <summary>
        /// The date is set to today before rebinding, so BindTripAuthDataGrid has a date to read
        /// when the box is unchecked.
        /// </summary>
        private void _checkBoxAllAuth_Unchecked(object sender, RoutedEventArgs e)
        {
            this._tripAutDatePicker.SelectedDate = DateTime.Today.Date;
            _tripAutDatePicker.IsEnabled = true;
            BindTripAuthDataGrid();
        }
        /// <summary>
        /// Deletes the clicked row's authorization after an OK/Cancel confirmation that names its
        /// customer.
        /// </summary>
        private void buttonDeleteAuth_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to delete Authorizations.");
                return;
            }
            Button b = (Button)sender;

            SVModel.TripAuthorization ta = (SVModel.TripAuthorization)b.DataContext;
            if (MessageBox.Show("Are you SURE you want to delete this Authorization for " + ta.CustomerName, string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                var proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.DeleteTripAuthCompleted += deleteAuthProxy_DeleteTripAuthCompleted;
                // The whole authorization object is sent, not just an id.
                proxy.DeleteTripAuthAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, ta);
            }

        }

        /// <summary>
        /// On failure, shows the server message and keeps the current grid; on success, reloads the
        /// list.
        /// </summary>
        void deleteAuthProxy_DeleteTripAuthCompleted(object sender, DeleteTripAuthCompletedEventArgs e)
        {
            if (!e.Result)
            {
                MessageBox.Show(e.errorMsg);
                return;
            }
            BindTripAuthDataGrid();
        }
        /// <summary>
        /// Loads the trips performed under the authorization selected in dgFundingSourceTripAuth
        /// when the tab at index 1 is opened.
        /// </summary>
        void tabControlAuth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same bubbling guard as in tcFundingSource_SelectionChanged: only this tab control's
            // own selection changes are handled.
            if (e.OriginalSource != tabControlAuth)
            {
                return;
            }

            try
            {
                if (tabControlAuth.SelectedIndex == 1)
                {
                    // The grid is cleared first so trips from an earlier authorization are not
                    // shown while the new request runs, or when no authorization is selected.
                    this._dataGridAuthTrips.ItemsSource = null;
                    SVModel.TripAuthorization taOps = (SVModel.TripAuthorization)dgFundingSourceTripAuth.SelectedItem;
                    if (taOps != null)
                    {
                        var proxy = ((App)Application.Current).GetSVServiceClient();
                        proxy.GetPerformedTripsForAuthCompleted += getAuthTripsProxy_GetPerformedTripsForAuthCompleted;
                        proxy.GetPerformedTripsForAuthAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, taOps);
                        Cursor = Cursors.Wait;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Binds the performed trips from the reply; unlike the other handlers, it does not check
        /// e.Error.
        /// </summary>
        void getAuthTripsProxy_GetPerformedTripsForAuthCompleted(object sender, GetPerformedTripsForAuthCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            _dataGridAuthTrips.ItemsSource = e.Result.NSchTripList;
        }
        void dgAuthTrips_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }



        void _btnGetTrips_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Sends one batch-claim request covering the whole of _ediDateRange, or finishes the run
        /// when the range is empty. The Completed handler calls back here, so each run makes one
        /// request and then takes the finishing branch.
        /// </summary>
        private void GetEDITripsForNextDate()
        {

            if (_ediDateRange.Count > 0)
            {
                // A funding source must be selected in cboEDIFundingSource, or the cast fails.
                int fundingSourceId = ((SVModel.FundingSource)cboEDIFundingSource.SelectedItem).FundingSourceId;
                if (_ediDateRange.Count > 0)
                {
                    // The indicator reads "Creating claim for" when _actuallySubmitClaims is set
                    // and "Getting trips for" otherwise, followed by the first date of the range.
                    this.textBlockEDIIndicator.Text = (_actuallySubmitClaims ? "Creating claim for " : "Getting trips for ") + _ediDateRange[0].ToShortDateString();
                }

                // A null customer id is sent when the customer lookup control has no customer in
                // its DataContext.
                int? customerId = custLookupControl.DataContext == null ? (int?)null : ((SVModel.Customer)custLookupControl.DataContext).CustomerId;
                DateTime batchClaimDate = _ediDateRange.ElementAt(0);
                _ediDateRange.RemoveAt(0);
                var proxy = ((App)Application.Current).GetSVServiceClient();

                proxy.DoZirmedBatchClaimForDateCompleted += getEDITripsProxy_DoZirmedBatchClaimForDateCompleted;
                var fromDate = batchClaimDate;
                // Worked case: a range of [d1, d2, d3] gives fromDate d1 and, after d1 is removed,
                // endDate d3; a single-date range gives endDate equal to fromDate.
                var endDate = _ediDateRange.Count > 0 ? _ediDateRange[_ediDateRange.Count - 1] : fromDate;
                // Clearing the range here means the next call from the Completed handler takes the
                // else branch and finishes the run.
                _ediDateRange.Clear();
                // The dates are sent as short-date strings, so their format follows the current
                // culture.
                proxy.DoZirmedBatchClaimForDateAsync(((App)Application.Current).User.SVClientId, fromDate.ToShortDateString(), endDate.ToShortDateString(),
                    fundingSourceId, customerId, _actuallySubmitClaims);
            }
            else
            {
                // Finishing branch: restores the main grid, hides the wait panel, stops the
                // indicator and passes the collected customers and trips to EDIGetTripsComplete.
                this.gridEDIMain.Visibility = System.Windows.Visibility.Visible;
                borderEDIWait.Visibility = System.Windows.Visibility.Collapsed;
                this.indicatorWait.Stop();
                EDIGetTripsComplete(_ediCustomerList, _ediTripList);
            }
        }

        /// <summary>
        /// Handles a batch-claim reply: it collects the trips and customers, moves the run on
        /// through GetEDITripsForNextDate, then adds a download link for each returned file.
        /// </summary>
        void getEDITripsProxy_DoZirmedBatchClaimForDateCompleted(object sender, DoZirmedBatchClaimForDateCompletedEventArgs e)
        {
            // A reply counts as an error only when msg starts with "ERROR" in any letter case; for
            // example, "Error: no trips" fails, while an empty msg or "Done" succeeds.
            if (string.IsNullOrEmpty(e.msg) || !e.msg.ToUpper().StartsWith("ERROR"))
            {
                if (_ediTripList == null)
                {
                    // The lists are created on first use and then only appended to in this code,
                    // so each reply adds to what earlier replies collected.
                    _ediTripList = new List<SVModel.NSchTrip>();
                }
                if (_ediCustomerList == null)
                {
                    _ediCustomerList = new List<SVModel.Customer>();
                }

                foreach (SVModel.NSchTrip nTrip in e.Result)
                {
                    _ediTripList.Add(nTrip);
                }
                foreach (SVModel.NSchTrip nTrip in e.Result)
                {
                    // One customer entry is added per trip, so a customer with several trips
                    // appears several times.
                    _ediCustomerList.Add(nTrip.Customer);
                }

                // This is called before the file links are added, so EDIGetTripsComplete runs
                // before this reply's links appear in the panel.
                GetEDITripsForNextDate();

                foreach (var file in e.fileList)
                {
                    TextBlock tb = new TextBlock();
                    tb.DataContext = file;
                    // The link shows only the part after the last '/'; for example,
                    // "out/batch/claim.txt" shows "claim.txt". The full path stays in the
                    // DataContext for tbEDIFile_MouseLeftButtonUp.
                    var vals = file.Split('/');
                    tb.Text = vals[vals.Length - 1];
                    tb.SetValue(MarginProperty, new Thickness(2));
                    tb.FontSize = 12;
                    tb.Foreground = new SolidColorBrush(Colors.Blue);
                    tb.MouseEnter += new MouseEventHandler(tbEDIFile_MouseEnter);
                    tb.MouseLeave += new MouseEventHandler(tbEDIFile_MouseLeave);
                    tb.MouseLeftButtonUp += new MouseButtonEventHandler(tbEDIFile_MouseLeftButtonUp);
                    this.stackPanelDownloadLinks.Children.Add(tb);
                }
                // The link area is shown only when the panel holds at least one link, including
                // links from earlier replies.
                this.scrollViewerFileLinks.Visibility = this.stackPanelDownloadLinks.Children.Count > 0 ?
                    Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                // On an error the batch is not continued; the main grid is shown again and the
                // wait indicator is stopped.
                Cursor = Cursors.Arrow;
                this.gridEDIMain.Visibility = System.Windows.Visibility.Visible;
                borderEDIWait.Visibility = System.Windows.Visibility.Collapsed;
                this.indicatorWait.Stop();
                this.scrollViewerFileLinks.Visibility = this.stackPanelDownloadLinks.Children.Count > 0 ?
                   Visibility.Visible : Visibility.Collapsed;
                MessageBox.Show(e.msg);
            }
        }
        /// <summary>
        /// Has the same success path as getEDITripsProxy_DoZirmedBatchClaimForDateCompleted for a
        /// different batch-claim reply type; its error branch restores the cursor, link area and
        /// message only.
        /// </summary>
        void getEDITripsProxy_DoMNConnectBatchClaimForDateCompleted(object sender, DoMNConnectBatchClaimForDateCompletedEventArgs e)
        {
            // Same error test: a msg starting with "ERROR" in any letter case takes the else
            // branch.
            if (string.IsNullOrEmpty(e.msg) || !e.msg.ToUpper().StartsWith("ERROR"))
            {
                if (_ediTripList == null)
                {
                    _ediTripList = new List<SVModel.NSchTrip>();
                }
                if (_ediCustomerList == null)
                {
                    _ediCustomerList = new List<SVModel.Customer>();
                }

                foreach (SVModel.NSchTrip nTrip in e.Result)
                {
                    _ediTripList.Add(nTrip);
                }
                foreach (SVModel.NSchTrip nTrip in e.Result)
                {
                    _ediCustomerList.Add(nTrip.Customer);
                }

                // The run moves on before the links below are added, as in the other batch
                // handlers.
                GetEDITripsForNextDate();

                foreach (var file in e.fileList)
                {
                    TextBlock tb = new TextBlock();
                    tb.DataContext = file;
                    var vals = file.Split('/');
                    tb.Text = vals[vals.Length - 1];
                    tb.SetValue(MarginProperty, new Thickness(2));
                    tb.FontSize = 12;
                    tb.Foreground = new SolidColorBrush(Colors.Blue);
                    tb.MouseEnter += new MouseEventHandler(tbEDIFile_MouseEnter);
                    tb.MouseLeave += new MouseEventHandler(tbEDIFile_MouseLeave);
                    tb.MouseLeftButtonUp += new MouseButtonEventHandler(tbEDIFile_MouseLeftButtonUp);
                    this.stackPanelDownloadLinks.Children.Add(tb);
                }
                this.scrollViewerFileLinks.Visibility = this.stackPanelDownloadLinks.Children.Count > 0 ?
                    Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                Cursor = Cursors.Arrow;
                this.scrollViewerFileLinks.Visibility = this.stackPanelDownloadLinks.Children.Count > 0 ?
                   Visibility.Visible : Visibility.Collapsed;
                MessageBox.Show(e.msg);
            }
        }

        /// <summary>
        /// Another batch-claim reply handler with the same collection, continuation and link steps
        /// as the other two.
        /// </summary>
        void getEDITripsProxy_DoLogisticareBatchClaimForDateCompleted(object sender, DoLogisticareBatchClaimForDateCompletedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.msg) || !e.msg.ToUpper().StartsWith("ERROR"))
            {
                if (_ediTripList == null)
                {
                    _ediTripList = new List<SVModel.NSchTrip>();
                }
                if (_ediCustomerList == null)
                {
                    _ediCustomerList = new List<SVModel.Customer>();
                }

                foreach (SVModel.NSchTrip nTrip in e.Result)
                {
                    _ediTripList.Add(nTrip);
                }
                foreach (SVModel.NSchTrip nTrip in e.Result)
                {
                    _ediCustomerList.Add(nTrip.Customer);
                }

                // After the first request clears _ediDateRange, this call ends the run through the
                // finishing branch.
                GetEDITripsForNextDate();

                foreach (var file in e.fileList)
                {
                    TextBlock tb = new TextBlock();
                    tb.DataContext = file;
                    var vals = file.Split('/');
                    tb.Text = vals[vals.Length - 1];
                    tb.SetValue(MarginProperty, new Thickness(2));
                    tb.FontSize = 12;
                    tb.Foreground = new SolidColorBrush(Colors.Blue);
                    tb.MouseEnter += new MouseEventHandler(tbEDIFile_MouseEnter);
                    tb.MouseLeave += new MouseEventHandler(tbEDIFile_MouseLeave);
                    tb.MouseLeftButtonUp += new MouseButtonEventHandler(tbEDIFile_MouseLeftButtonUp);
                    this.stackPanelDownloadLinks.Children.Add(tb);
                }
                this.scrollViewerFileLinks.Visibility = this.stackPanelDownloadLinks.Children.Count > 0 ?
                    Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                Cursor = Cursors.Arrow;
                this.scrollViewerFileLinks.Visibility = this.stackPanelDownloadLinks.Children.Count > 0 ?
                   Visibility.Visible : Visibility.Collapsed;
                MessageBox.Show(e.msg);
            }
        }

        /// <summary>
        /// Handles the date-range batch reply; it matches the other handlers but reads file names
        /// from fileNameList and wraps long link text.
        /// </summary>
        void getEDITripsProxy_DoBatchClaimDateRangeCompleted(object sender, DoBatchClaimDateRangeCompletedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.msg) || !e.msg.ToUpper().StartsWith("ERROR"))
            {
                if (_ediTripList == null)
                {
                    _ediTripList = new List<SVModel.NSchTrip>();
                }
                if (_ediCustomerList == null)
                {
                    _ediCustomerList = new List<SVModel.Customer>();
                }

                foreach (SVModel.NSchTrip nTrip in e.Result)
                {
                    _ediTripList.Add(nTrip);
                }
                foreach (SVModel.NSchTrip nTrip in e.Result)
                {
                    _ediCustomerList.Add(nTrip.Customer);
                }

                // Continues or ends the run in the same way as the per-date handlers.
                GetEDITripsForNextDate();

                foreach (var file in e.fileNameList)
                {
                    TextBlock tb = new TextBlock();
                    tb.DataContext = file;
                    var vals = file.Split('/');
                    tb.Text = vals[vals.Length - 1];
                    tb.SetValue(MarginProperty, new Thickness(2));
                    tb.FontSize = 12;
                    // Wrapping keeps long file names inside the link panel instead of stretching
                    // it.
                    tb.TextWrapping = TextWrapping.Wrap;
                    tb.Foreground = new SolidColorBrush(Colors.Blue);
                    tb.MouseEnter += new MouseEventHandler(tbEDIFile_MouseEnter);
                    tb.MouseLeave += new MouseEventHandler(tbEDIFile_MouseLeave);
                    tb.MouseLeftButtonUp += new MouseButtonEventHandler(tbEDIFile_MouseLeftButtonUp);
                    this.stackPanelDownloadLinks.Children.Add(tb);
                }
                this.scrollViewerFileLinks.Visibility = this.stackPanelDownloadLinks.Children.Count > 0 ?
                    Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                Cursor = Cursors.Arrow;
                this.scrollViewerFileLinks.Visibility = this.stackPanelDownloadLinks.Children.Count > 0 ?
                   Visibility.Visible : Visibility.Collapsed;
                MessageBox.Show(e.msg);
            }
        }

        #endregion
    }
}
