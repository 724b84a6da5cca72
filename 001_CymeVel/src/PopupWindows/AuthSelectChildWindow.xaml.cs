/*
 * Lets the user view or pick trip authorizations for a customer, in one of two modes chosen at
 * load by whether TripList was set. With trips, it fetches the customer's authorizations, filters
 * them to the first trip's funding source and dates, auto-assigns matching authorizations to
 * charges that lack one, and enables OK only when every charge has an AuthNo; any close other than
 * OK clears every AuthNo again. Without trips, it lists the Customer's authorizations and, on
 * selection, chains requests for that authorization's unauthorized and performed trips, so
 * selected unauthorized trips can be moved to another authorization whose dates cover them. Adding
 * or editing an authorization in TripAuthChildWindow sends it to the service and then refetches,
 * so the grids are rebuilt from a fresh _allAuth.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SVModel;
using CymeVel.SVServiceReference;
using CymeVel.Model;
using CymeVel.ReportService;

namespace CymeVel.PopupWindows
{
    public partial class AuthSelectChildWindow
    {
        /// <summary>
        /// Set when the authorization request is sent, so the completion handler can append the
        /// elapsed time to _tbTS.
        /// </summary>
        DateTime _bindStart;
        /// <summary>
        /// ViewAuths is used when no trips were supplied, to browse a customer's authorizations.
        /// AuthSelect is used when trips were supplied and their charges need authorization
        /// numbers.
        /// </summary>
        private enum Context { ViewAuths, AuthSelect }
        Context _curContext;

        /// <summary>
        /// Subset of _allAuth that passes the current filter in BindAuthGrid. It feeds the
        /// authorization grid, auto-matching, the Closing check and the destination combo box.
        /// </summary>
        private List<TripAuthorization> _validAuth;
        /// <summary>
        /// Every authorization the service returned for the customer. The Show Expired checkbox
        /// refilters from this list without another service call.
        /// </summary>
        private List<TripAuthorization> _allAuth;
        /// <summary>
        /// Whether this list is set decides the context in the Loaded handler. Element 0 supplies
        /// the customer, funding source and dates used for filtering, and only the first two trips
        /// get a charge grid.
        /// </summary>
        private List<SchTrip> _tripList;
        public List<CymeVel.Model.SchTrip> TripList
        {
            set { _tripList = value; }
        }

        /// <summary>
        /// Used only when no trip list is set, to supply the customer id and the defaults for a new
        /// authorization.
        /// </summary>
        public Customer _customer;
        public Customer Customer
        {
            set { _customer = value; }
        }

        /// <summary>
        /// Handlers are attached here so that Loaded can pick the context after the caller has set
        /// TripList or Customer on the new instance.
        /// </summary>
        public AuthSelectChildWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            Closing += AuthSelectChildWindow_Closing;
            Closed += AuthSelectChildWindow_Closed;
            Loaded += AuthSelectChildWindow_Loaded;
        }

        /// <summary>
        /// Runs only for an OK close with trips. For client id 26, it compares each assigned
        /// authorization's procedure code with the charge's full code and asks about every
        /// mismatch. Choosing Cancel in any prompt cancels the close and skips the remaining
        /// charges. Charges whose AuthNo is not in _validAuth are not checked.
        /// </summary>
        private void AuthSelectChildWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == true && _tripList != null)
            {
                foreach (SchTrip mySchTrip in _tripList)
                {
                    foreach (TripCharge myCharge in mySchTrip.TripCharges)
                    {
                        if (!string.IsNullOrEmpty(myCharge.AuthNo))
                        {
                            TripAuthorization myAuth = _validAuth.Where(x => x.AuthNo == myCharge.AuthNo).FirstOrDefault();

                            if (myAuth != null)
                            {
                                if (myAuth.ProcedureCode != CreateFullCode(myCharge) && ((App)Application.Current).User.SVClientId == 26)
                                {
                                    if (MessageBoxResult.Cancel == MessageBox.Show("Procedure Codes do not match!\r\n\r\nAuthorization Code\t\tCharge Code\r\n" +
                                        myAuth.ProcedureCode + "\t\t\t" + CreateFullCode(myCharge) + "\r\n\r\n" +
                                        "Authorization: " + myAuth.AuthNo + "\r\n" +
                                        "Charge: " + myCharge.Description + "\r\n" +
                                        "\r\nContinue to save the trip?",
                                        "Procedure Code Mismatch",
                                        MessageBoxButton.OKCancel))
                                    {
                                        e.Cancel = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins the procedure code and up to two modifiers with single spaces, skipping empty
        /// parts, so the result compares with an authorization's space-separated ProcedureCode. For
        /// example, code X100 with Modifier M1 and no Modifier1 gives "X100 M1". An empty code with
        /// Modifier M1 gives " M1", with a leading space.
        /// </summary>
        private string CreateFullCode(TripCharge tripCharge)
        {
            return (string.Empty +
                (string.IsNullOrEmpty(tripCharge.ProcedureCode) ? string.Empty : tripCharge.ProcedureCode) +
                (string.IsNullOrEmpty(tripCharge.Modifier) ? string.Empty : " " + tripCharge.Modifier) +
                (string.IsNullOrEmpty(tripCharge.Modifier1) ? string.Empty : " " + tripCharge.Modifier1));
        }

        private void AuthSelectChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The tab items not used in the chosen context are removed from the tab control,
            // although the fields still refer to them.
            if (_tripList == null)
            {
                Title = "Authorizations";
                tabControlMain.Items.Remove(tabItemsCharges);
                _curContext = Context.ViewAuths;
            }
            else
            {
                Title = "Authorization Select";
                tabControlMain.Items.Remove(tabItemsUnauthorized);
                tabControlMain.Items.Remove(tabItemsAssociated);
                _curContext = Context.AuthSelect;
            }

            BindAutDataGrid();
        }

        /// <summary>
        /// Requests the customer's authorizations asynchronously; the result arrives in
        /// getAuthProxy_GetTripAuthorizationsCompleted. Either a non-empty trip list or Customer
        /// must be set, or the customer lookup throws.
        /// </summary>
        private void BindAutDataGrid()
        {
            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();

            var custId = _tripList == null ? _customer.CustomerId : _tripList[0].TripCustomer.CustomerId;
            // _tbTS shows the customer id now, and the elapsed time and result count are appended
            // when the call completes.
            _tbTS.Text = custId.ToString();
            _bindStart = DateTime.Now;
                        
            proxy.GetTripAuthorizationsCompleted += getAuthProxy_GetTripAuthorizationsCompleted;
            proxy.GetTripAuthorizationsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, custId, null, null);            
        }

        /// <summary>
        /// Filters _allAuth into _validAuth and rebinds the authorization grid. When Show Expired
        /// is checked, every date and remaining-trip test below is bypassed.
        /// </summary>
        private void BindAuthGrid()
        {
            if (_tripList != null)
            {
                // When the first trip's DOWTemplate contains a '1', the trip's FromDate–ToDate
                // range is used. An authorization qualifies if it lies inside that range, or if
                // the trip's FromDate or ToDate falls inside the authorization. For example, a
                // trip from day 10 to day 20 accepts days 1–15 (FromDate inside) and days 12–14
                // (authorization inside), but not days 21–30.
                if (!string.IsNullOrEmpty(_tripList[0].DOWTemplate) && _tripList[0].DOWTemplate.IndexOf('1') >= 0)
                {
                    // For client id 2228, an authorization also needs TripsRemaining above zero,
                    // unless its NumTrip is zero.
                    if (((App)Application.Current).User.SVClientId == 2228)
                    {
                        _validAuth = _allAuth.Where(x => (x.FundingSourceId == _tripList[0].FundingSource.FundingSourceId) && 
                            (checkBoxShowExpired.IsChecked.Value || x.TripsRemaining > 0 || x.NumTrip == 0) &&
                            (checkBoxShowExpired.IsChecked.Value ||
                            ((!checkBoxShowExpired.IsChecked.Value && _tripList[0].FromDate <= x.FromDate && _tripList[0].ToDate >= x.ToDate) ||
                            (!checkBoxShowExpired.IsChecked.Value && _tripList[0].FromDate >= x.FromDate && _tripList[0].FromDate <= x.ToDate) ||
                            (!checkBoxShowExpired.IsChecked.Value && _tripList[0].ToDate >= x.FromDate && _tripList[0].ToDate <= x.ToDate)))).ToList();
                    }
                    else
                        _validAuth = _allAuth.Where(x => x.FundingSourceId == _tripList[0].FundingSource.FundingSourceId &&
                            (checkBoxShowExpired.IsChecked.Value ||
                            ((!checkBoxShowExpired.IsChecked.Value && _tripList[0].FromDate <= x.FromDate && _tripList[0].ToDate >= x.ToDate) ||
                            (!checkBoxShowExpired.IsChecked.Value && _tripList[0].FromDate >= x.FromDate && _tripList[0].FromDate <= x.ToDate) ||
                            (!checkBoxShowExpired.IsChecked.Value && _tripList[0].ToDate >= x.FromDate && _tripList[0].ToDate <= x.ToDate)))).ToList();
                }
                else if (((App)Application.Current).User.SVClientId == 2228)
                {
                    // Without the DOWTemplate condition, the single ServiceDate of the first trip
                    // must lie within the authorization's FromDate–ToDate, with both ends
                    // inclusive.
                    _validAuth = _allAuth.Where(x => (x.FundingSourceId == _tripList[0].FundingSource.FundingSourceId) && 
                        (checkBoxShowExpired.IsChecked.Value || x.TripsRemaining > 0 || x.NumTrip == 0) &&
                        (checkBoxShowExpired.IsChecked.Value || (_tripList[0].ServiceDate >= x.FromDate && _tripList[0].ServiceDate <= x.ToDate))).ToList();
                }
                else
                    _validAuth = _allAuth.Where(x => x.FundingSourceId == _tripList[0].FundingSource.FundingSourceId &&
                        (checkBoxShowExpired.IsChecked.Value || (_tripList[0].ServiceDate >= x.FromDate && _tripList[0].ServiceDate <= x.ToDate))).ToList();
            }
            else
            {
                // With no trips, there is no funding source test. An authorization is shown while
                // its ToDate, compared by date only, is today or later.
                _validAuth = _allAuth.Where(x => (checkBoxShowExpired.IsChecked.Value || x.ToDate.Date >= DateTime.Today.Date)).ToList();
            }
            dgFundingSourceTripAuth.ItemsSource = _validAuth;
        }

        /// <summary>
        /// After the fetch it refilters. Then, for each charge that has a procedure code but no
        /// AuthNo, it takes the first authorization in _validAuth whose code matches and copies its
        /// AuthNo. Charges that already carry an AuthNo are left alone.
        /// </summary>
        private void getAuthProxy_GetTripAuthorizationsCompleted(object sender, GetTripAuthorizationsCompletedEventArgs e)
        {
            _allAuth = e.Result.ToList();
            // For example, customer 1234, a 0.412-second call and seven authorizations give "1234
            // 00:00:00.4120000 7".
            _tbTS.Text += " " + (DateTime.Now - _bindStart).ToString() + " " + _allAuth.Count().ToString();

            BindAuthGrid();

            // The move-trips button starts disabled after every reload, until SetCanUpdateAuth
            // enables it.
            _buttonUpdateAuth.IsEnabled = false;
            
            if (_tripList != null)
            {
                foreach (SchTrip mySchTrip in _tripList)
                {
                    foreach (TripCharge myCharge in mySchTrip.TripCharges)
                    {
                        if (string.IsNullOrEmpty(myCharge.AuthNo) && !string.IsNullOrEmpty(myCharge.ProcedureCode))
                        {
                            TripAuthorization tripAuth = null;
                            foreach (TripAuthorization ta in _validAuth)
                            {
                                // For client id 2228, a bare charge code can also match a
                                // multi-part authorization code by its first part, and the charge
                                // then takes the authorization's modifiers.
                                if (((App)Application.Current).User.SVClientId == 2228)
                                {
                                    if (ta.ProcedureCode == CreateFullCode(myCharge))
                                    {
                                        tripAuth = ta;
                                        break;
                                    }
                                    else
                                    {
                                        // Example: authorization "X100 M1 M2" and a charge with
                                        // ProcedureCode "X100". If the full codes differ, the
                                        // charge code has one part and the authorization three,
                                        // and the first parts agree. So Modifier becomes M1,
                                        // Modifier1 becomes M2 and this authorization is chosen.
                                        // Any existing modifiers on the charge are overwritten.
                                        string[] procCode = ta.ProcedureCode.Split(' ');
                                        string[] chargeProcCode = myCharge.ProcedureCode.Split(' ');
                                        if (chargeProcCode.Length == 1 && procCode.Length > 1)
                                        {
                                            if (procCode[0] == myCharge.ProcedureCode)
                                            {
                                                for (int k = 1; k < procCode.Length; k++)
                                                {
                                                    switch (k)
                                                    {
                                                        case 1:
                                                            myCharge.Modifier = procCode[k];
                                                            // Both continue and break leave only the switch, so
                                                            // the loop moves on either way. Parts after the
                                                            // third have no case. A two-part authorization sets
                                                            // only Modifier and leaves Modifier1 as it was.
                                                            continue;
                                                        case 2:
                                                            myCharge.Modifier1 = procCode[k];
                                                            break;
                                                    }
                                                }
                                                tripAuth = ta;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (ta.ProcedureCode == CreateFullCode(myCharge))
                                {
                                    tripAuth = ta;
                                    break;
                                }
                            }

                            // If nothing matches, AuthNo stays empty, which keeps OK disabled
                            // until the user picks an authorization by hand.
                            if (tripAuth != null)
                            {
                                myCharge.AuthNo = tripAuth.AuthNo;
                            }
                        }
                    }
                }
                // Rebinding shows the auto-assigned numbers in the charge grids.
                BindChargeGrids();
            }

            EnableOkButton();
        }

        /// <summary>
        /// The first trip's charges go in the appointment grid and the second trip's in the return
        /// grid. With a single trip, the return row collapses to zero height.
        /// </summary>
        private void BindChargeGrids()
        {
            if (_tripList != null)
            {
                dataGridAppointmentTripCharges.ItemsSource = _tripList[0].TripCharges;
                if (_tripList.Count > 1)
                {
                    dataGridReturnTripCharges.ItemsSource = _tripList[1].TripCharges;
                }
                else
                {
                    gridRowReturn.Height = new GridLength(0);
                }
            }
        }

        /// <summary>
        /// With trips, any close other than OK, including the window's close box, clears AuthNo on
        /// every charge of every trip. This includes numbers that were set before the window
        /// opened.
        /// </summary>
        private void AuthSelectChildWindow_Closed(object sender, EventArgs e)
        {
            if (_tripList != null)
            {
                if (!DialogResult.HasValue || !DialogResult.Value)
                {
                    foreach (SchTrip mySchTrip in _tripList)
                    {
                        foreach (TripCharge myCharge in mySchTrip.TripCharges)
                        {
                            myCharge.AuthNo = string.Empty;
                        }
                    }
                }
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }


        /// <summary>
        /// The button sits in an authorization row, so its DataContext is that row's
        /// TripAuthorization. The same object is given to the edit window and is sent to the
        /// service when that window closes with OK.
        /// </summary>
        private void buttonEditAuth_Click(object sender, RoutedEventArgs e)
        {
            TripAuthorization tripAuth = (TripAuthorization)((Button)sender).DataContext;

            TripAuthChildWindow tacw = new TripAuthChildWindow() { DataContext = tripAuth };
            tacw.Closed += tacw_Closed;
            tacw.ShowDialog();
        }

        /// <summary>
        /// Only an OK result from the edit window sends the update. The wait cursor stays until the
        /// update completes.
        /// </summary>
        private void tacw_Closed(object sender, EventArgs e)
        {
            var tacw = (TripAuthChildWindow)sender;
            if (tacw.DialogResult.HasValue && tacw.DialogResult.Value)
            {
                var myAuth = (TripAuthorization)tacw.DataContext;

                Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.UpdateNewTripAutorizationCompleted += updateTripAuthProxy_UpdateNewTripAutorizationCompleted;
                proxy.UpdateNewTripAutorizationAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myAuth, ((App)Application.Current).User.Email);
                Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// The list is refetched whether or not the update reported an error.
        /// </summary>
        private void updateTripAuthProxy_UpdateNewTripAutorizationCompleted(object sender, UpdateNewTripAutorizationCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (!string.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
            }
            BindAutDataGrid();
        }

        /// <summary>
        /// Clearing the authorization selection means that choosing the same authorization again
        /// for the newly selected charges still raises its SelectionChanged.
        /// </summary>
        private void dataGridAppointmentTripCharges_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            dgFundingSourceTripAuth.SelectedItem = null;
        }

        private void dataGridReturnTripCharges_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            dgFundingSourceTripAuth.SelectedItem = null;
        }

        /// <summary>
        /// Assigns the selected authorization to every selected charge in both grids. For client id
        /// 2228, a bare charge code with a multi-part authorization code also takes the modifiers
        /// along with the AuthNo.
        /// </summary>
        private void dgFundingSourceTripAuth_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            TripAuthorization tripAuth = (TripAuthorization)dgFundingSourceTripAuth.SelectedItem;

            if (tripAuth != null)
            {
                // Example: "X100 M1" splits into two parts, so a charge with a single-part code
                // takes M1 as its Modifier under client id 2228.
                string[] authProcCode = tripAuth.ProcedureCode.Split(' ');

                foreach (TripCharge tc in dataGridAppointmentTripCharges.SelectedItems)
                {
                    // A null or empty charge code counts as zero parts here, so that charge gets
                    // only the AuthNo.
                    int chargeCodeLen = string.IsNullOrEmpty(tc.ProcedureCode) ? 0 : tc.ProcedureCode.Split(' ').Length;

                    if (((App)Application.Current).User.SVClientId == 2228 && 
                        authProcCode.Length > 1 && chargeCodeLen == 1)
                    {
                        for (int i = 1; i < authProcCode.Length; i++)
                        {
                            switch (i)
                            {
                                case 1:
                                    tc.Modifier = authProcCode[i];
                                    continue;
                                case 2:
                                    tc.Modifier1 = authProcCode[i];
                                    break;
                            }
                        }
                        tc.AuthNo = tripAuth.AuthNo;
                    }
                    else
                    {
                        tc.AuthNo = tripAuth.AuthNo;
                    }
                        
                }

                foreach (TripCharge tc in dataGridReturnTripCharges.SelectedItems)
                {
                    // Unlike the appointment loop, a null code is written back as an empty string.
                    // Splitting an empty string gives one part, so an empty return charge takes
                    // the modifiers under client id 2228.
                    if (tc.ProcedureCode == null)
                        tc.ProcedureCode = string.Empty;
                    string[] chgProcCode = tc.ProcedureCode.Split(' ');
                    if (((App)Application.Current).User.SVClientId == 2228 &&
                        authProcCode.Length > 1 && chgProcCode.Length == 1)
                    {
                        for (int i = 1; i < authProcCode.Length; i++)
                        {
                            switch (i)
                            {
                                case 1:
                                    tc.Modifier = authProcCode[i];
                                    continue;
                                case 2:
                                    tc.Modifier1 = authProcCode[i];                                        
                                    break;
                            }
                        }
                        tc.AuthNo = tripAuth.AuthNo;
                    }
                    else
                    {
                        tc.AuthNo = tripAuth.AuthNo;
                    }
                }
            }
            else
            {
                // Reached when the selection is cleared: the tab headers lose their counts and the
                // unauthorized list is emptied. Any exception from this reset is swallowed.
                try
                {
                    tabItemsAssociated.Header = "Associated Trips";
                    tabItemsUnauthorized.Header = "Unauthorized Trips";
                    dgUnauthTrips.ItemsSource = null;
                }
                catch { }
            }

            // Only the view context loads trip lists for the selected authorization. In the select
            // context, the tabs that show them were removed at load.
            if (_curContext == Context.ViewAuths && tripAuth != null)
                GetUnauthorizedTripsForAuth(tripAuth);

            // Rebinding the charge grids shows the AuthNo values just written.
            BindChargeGrids();

            EnableOkButton();
        }

        /// <summary>
        /// Starts a chain of two requests: unauthorized trips first, then the performed trips,
        /// requested from the first one's completion handler. The wait cursor set here is reset
        /// only when the second request completes.
        /// </summary>
        private void GetUnauthorizedTripsForAuth(TripAuthorization tripAuth)
        {
            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();

            proxy.GetUnauthorizedTripsForAuthCompleted += getUnAuthTripsProxy_GetUnauthorizedTripsForAuthCompleted;
            proxy.GetUnauthorizedTripsForAuthAsync(((App)Application.Current).User.SVClientId, tripAuth.AuthId);
            Cursor = Cursors.Wait;
        }

        /// <summary>
        /// The selected authorization is read again at completion time, not captured when the
        /// request was sent.
        /// </summary>
        private void getUnAuthTripsProxy_GetUnauthorizedTripsForAuthCompleted(object sender, SVServiceReference.GetUnauthorizedTripsForAuthCompletedEventArgs e)
        {
            TripAuthorization selectedAuth = (TripAuthorization)dgFundingSourceTripAuth.SelectedItem;
            
            dgUnauthTrips.ItemsSource = e.Result.ToList();
            tabItemsUnauthorized.Header = "Unauthorized Trips (" + e.Result.Count.ToString() + ")";

            // Until unauthorized trips are chosen, the destination list holds every other
            // authorization in _validAuth.
            _comboBoxAuth.ItemsSource = _validAuth.Where(x => x.AuthNo != selectedAuth.AuthNo).ToList();

            var tripAuth = (TripAuthorization)dgFundingSourceTripAuth.SelectedItem;

            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();

            // The performed-trips request is sent only after the unauthorized trips have been
            // shown.
            proxy.GetPerformedTripsForAuthCompleted += getAssociatedTripsProxy_GetPerformedTripsForAuthCompleted;
            proxy.GetPerformedTripsForAuthAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tripAuth);
        }

        /// <summary>
        /// Ends the chain begun in GetUnauthorizedTripsForAuth by filling the associated-trips grid
        /// and its two count labels.
        /// </summary>
        private void getAssociatedTripsProxy_GetPerformedTripsForAuthCompleted(object sender, GetPerformedTripsForAuthCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            dgAssociatedTrips.ItemsSource = e.Result.NSchTripList;
            tabItemsAssociated.Header = "Associated Trips (" + e.Result.NSchTripList.Count.ToString() + ")";
            _textBlockAssociatedHeading.Text = e.Result.NSchTripList.Count.ToString() + " performed, associated trips";
        }

        /// <summary>
        /// With trips, OK is enabled only when no charge in any trip has an empty AuthNo; a trip
        /// with no charges passes. Without trips, the button is always enabled.
        /// </summary>
        private void EnableOkButton()
        {
            bool isValid = true;

            if (_tripList != null)
            {
                foreach (SchTrip mySchTrip in _tripList)
                {
                    if (mySchTrip.TripCharges.Where(x => string.IsNullOrEmpty(x.AuthNo)).Count() > 0)
                    {
                        isValid = false;
                        break;
                    }
                }
            }

            OKButton.IsEnabled = isValid;
        }

        /// <summary>
        /// Opens the edit window on a blank authorization, valid from today for 30 days with
        /// NumTrip zero. The customer and funding source come from the first trip or, without
        /// trips, from Customer, whose FundingSourceId must have a value.
        /// </summary>
        private void buttonAddNewAuth_Click(object sender, RoutedEventArgs e)
        {
            TripAuthChildWindow itemWindow = new TripAuthChildWindow()
            {
                DataContext = new TripAuthorization
                {
                    AuthNo = string.Empty,
                    CaseManagerName = string.Empty,
                    CaseManagerPhone = string.Empty,
                    Comment = string.Empty,
                    CreBy = string.Empty,
                    CustomerId = _tripList == null ? _customer.CustomerId : _tripList[0].TripCustomer.CustomerId,
                    CustomerName = _tripList == null ? _customer.NameSummary : _tripList[0].TripCustomer.NameSummary,
                    Description = string.Empty,
                    FromDate = DateTime.Today,
                    FundingSourceId = _tripList == null ? _customer.FundingSourceId.Value : _tripList[0].FundingSource.FundingSourceId,
                    FundingSourceName = _tripList == null ? _customer.FundingSourceName : _tripList[0].FundingSource.Name,
                    NumTrip = 0,
                    ProcedureCode = string.Empty,
                    ToDate = DateTime.Today.AddDays(30),
                }
            };

            itemWindow.Closed += taWindow_Closed;
            itemWindow.ShowDialog();
        }

        /// <summary>
        /// Only an OK close sends the new authorization; otherwise it is discarded without a
        /// service call.
        /// </summary>
        private void taWindow_Closed(object sender, EventArgs e)
        {
            var taWindow = (TripAuthChildWindow)sender;
            if (taWindow.DialogResult.HasValue && taWindow.DialogResult.Value)
            {
                var item = (TripAuthorization)taWindow.DataContext;
                
                Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.AddNewTripAutorizationCompleted += addTripAuthProxy_AddNewTripAutorizationCompleted;
                proxy.AddNewTripAutorizationAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, item, ((App)Application.Current).User.Email);
            }
        }

        /// <summary>
        /// The list is refetched even when adding failed, after the error message is shown.
        /// </summary>
        private void addTripAuthProxy_AddNewTripAutorizationCompleted(object sender, AddNewTripAutorizationCompletedEventArgs e)
        {
            if (!e.Result)
                MessageBox.Show(e.errorMsg);

            BindAutDataGrid();
        }

        /// <summary>
        /// Narrows the destination authorizations to those whose dates cover all selected
        /// unauthorized trips, using the earliest and latest ServiceDate. Trips on days 5, 9 and 7
        /// give 5 to 9, so days 1–10 qualify and days 6–12 do not. With nothing selected, the
        /// bounds stay at MaxValue and MinValue, so both date tests pass.
        /// </summary>
        private void dgUnauthTrips_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DateTime fromDate = DateTime.MaxValue;
            DateTime toDate = DateTime.MinValue;
            foreach (NSchTrip trip in dgUnauthTrips.SelectedItems)
            {
                if (trip.ServiceDate < fromDate)
                    fromDate = trip.ServiceDate;
                if (trip.ServiceDate > toDate)
                    toDate = trip.ServiceDate;
            }

            TripAuthorization selectedAuth = (TripAuthorization)dgFundingSourceTripAuth.SelectedItem;
            // The currently selected authorization is left out of the destinations. When no
            // authorization is selected, AuthNo is compared with null.
            _comboBoxAuth.ItemsSource = _validAuth.Where(x => 
                ((x.AuthNo != selectedAuth?.AuthNo) && 
                fromDate.Date >= x.FromDate.Date && 
                toDate.Date <= x.ToDate.Date)).ToList();

            SetCanUpdateAuth();            
        }

        private void _comboBoxAuth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetCanUpdateAuth();
        }

        /// <summary>
        /// A move is allowed only when a destination is chosen and at least one unauthorized trip
        /// is selected. Any exception while checking leaves the button disabled.
        /// </summary>
        private void SetCanUpdateAuth()
        {
            try { _buttonUpdateAuth.IsEnabled = _comboBoxAuth.SelectedItem != null && dgUnauthTrips.SelectedItems.Count > 0; }
            catch { _buttonUpdateAuth.IsEnabled = false; }
        }

        /// <summary>
        /// Sends the GUIDs of the selected unauthorized trips, with the source and destination
        /// AuthIds, to the reporting service. Nothing is sent unless both authorizations are
        /// selected.
        /// </summary>
        private void _buttonUpdateAuth_Click(object sender, RoutedEventArgs e)
        {
            TripAuthorization selectedAuth = (TripAuthorization)dgFundingSourceTripAuth.SelectedItem;
            TripAuthorization destAuth = (TripAuthorization)_comboBoxAuth.SelectedItem;

            if (selectedAuth != null && destAuth != null)
            {
                var tripGuidCol = new ObservableCollection<System.Guid>();
                foreach (NSchTrip trip in dgUnauthTrips.SelectedItems)
                {
                    tripGuidCol.Add(trip.TripGUID);
                }

                ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();

                proxy.ChangeTripAuthCompleted += updateTripAuthProxy_ChangeTripAuthCompleted;
                proxy.ChangeTripAuthAsync(((App)Application.Current).User.SVClientId, selectedAuth.AuthId, destAuth.AuthId, tripGuidCol, ((App)Application.Current).User.Email);
                Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// After a move, whether it succeeded or not, the first tab is shown, Cancel is disabled
        /// and the authorizations are refetched. An error is shown only when the call failed and
        /// returned a message. Nothing in this class enables Cancel again.
        /// </summary>
        private void updateTripAuthProxy_ChangeTripAuthCompleted(object sender, ChangeTripAuthCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (!e.Result)
            {
                if (!string.IsNullOrEmpty(e.errorMessage))
                    MessageBox.Show(e.errorMessage);
            }

            tabControlMain.SelectedIndex = 0;
            CancelButton.IsEnabled = false;
            BindAutDataGrid();
        }

        /// <summary>
        /// Checking or unchecking Show Expired refilters the already fetched _allAuth without
        /// calling the service.
        /// </summary>
        private void checkBoxShowExpired_Checked(object sender, RoutedEventArgs e)
        {
            BindAuthGrid();
        }

        private void checkBoxShowExpired_Unchecked(object sender, RoutedEventArgs e)
        {
            BindAuthGrid();
        }

        /// <summary>
        /// Paired with Window_Closed: TintWindows is called when this window loads and
        /// UntintWindows when it closes.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Tools.WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Tools.WindowAnimationTool.UntintWindows();
        }
    }
}
