/*
 * A type-ahead customer search box. Each key release turns the typed text into a last name, a
 * first name or a '#'-prefixed client code, then starts an asynchronous service query.
 * ForceUseWheresMyRideLookup and RestrictToLocations decide which of two service calls runs. Both
 * completion handlers pass their results to ProcessCustomers, which filters by the user's funding
 * sources, binds the list and shows a match count. Picking an item sets DataContext to that
 * Customer and raises OnCustomerSelected, guarded by a flag that the next key release clears.
 */
using BingMapsRESTToolkit;
using CymeVel.SVServiceReference;
using CymeVel.Utils;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CymeVel.User_Controls
{
    public partial class AutoCustLookup : UserControl
    {
        public delegate void CustomerSelected(object sender);
        /// <summary>
        /// Raised with this control as sender; handlers can read the chosen Customer from its
        /// DataContext.
        /// </summary>
        public event CustomerSelected OnCustomerSelected;

        /// <summary>
        /// Sent only to the standard lookup as its show-inactive argument; starts true and then
        /// follows the checkbox.
        /// </summary>
        private bool _showInactive = true;
        /// <summary>
        /// Set by the first selection after a key release, so later SelectionChanged events until
        /// the next key release don't raise OnCustomerSelected again.
        /// </summary>
        private bool _selectChangedFired;

        #region Member Variables
        /// <summary>
        /// A non-empty collection switches searches to the Where's My Ride lookup, which receives
        /// these locations.
        /// </summary>
        public ObservableCollection<string> RestrictToLocations { get; set; }
        /// <summary>
        /// Passed only to the Where's My Ride lookup.
        /// </summary>
        public bool ForTodayOrTommorow { get; set; }
        #endregion

        #region Member Variables
        public bool ForceUseWheresMyRideLookup { get; set; }
        #endregion

        public int FundingSourceId { get; set; }

        public AutoCustLookup()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(AutoCustLookup_Loaded);
        }

        void AutoCustLookup_Loaded(object sender, RoutedEventArgs e)
        {
            // The control starts with no customer bound; a selection later sets DataContext to the
            // chosen Customer.
            this.DataContext = null;
        }

        private void autoCustLookup_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release re-arms selection, so the next pick raises the event again.
            _selectChangedFired = false;

            // Arrow keys move through the open list and don't restart the search; a trailing
            // comma, as in "Smith,", waits for a first name.
            if (e.Key == Key.Up || e.Key == Key.Down || autoCustLookup.Text.Length == 0 || autoCustLookup.Text[autoCustLookup.Text.Length - 1] == ',')
            {
                return;
            }

            // With fewer than three characters, the results and count are cleared without a
            // service call; "Smi" is the shortest text searched.
            if (autoCustLookup.Text.Length < 3)
            {
                tbNumPatientFound.Text = string.Empty;
                autoCustLookup.ItemsSource = null;
                return;
            }
            string txtlast = string.Empty;
            string txtfirst = string.Empty;
            string txtclientCode = string.Empty;
            // Stays empty, so a mobile number is never part of the hint.
            string txtMobileNumber = string.Empty;

            // "Smith, Jo" gives last "Smith" and first "Jo"; text without a comma is taken as a
            // last name only.
            string[] nameParts = autoCustLookup.Text.Split(',');
            if (nameParts.Length >= 1)
            {
                txtlast = nameParts[0].Trim();
            }
            if (nameParts.Length > 1)
            {
                txtfirst = nameParts[1].Trim();
            }

            // "#ab12" searches by client code "ab12" alone, with both names cleared.
            if (txtlast.StartsWith("#"))
            {
                txtclientCode = txtlast.Substring(1);
                txtlast = string.Empty;
                txtfirst = string.Empty;
            }

            var client = ((App)Application.Current).GetSVServiceClient();

            // Forcing, or any restricted location, picks the lookup that also carries the user's
            // trip, funding source and payee restrictions; null funding source ids are sent as an
            // empty collection.
            if (ForceUseWheresMyRideLookup || (RestrictToLocations != null && RestrictToLocations.Count > 0))
            {
                client.GetCustomersWithHintForWheresMyRideCompleted += new EventHandler<GetCustomersWithHintForWheresMyRideCompletedEventArgs>(client_GetCustomersWithHintForWheresMyRideCompleted);
                client.GetCustomersWithHintForWheresMyRideAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId,
                    txtfirst,
                    txtlast,
                    txtMobileNumber,
                    txtclientCode,
                    RestrictToLocations,
                    ((App)Application.Current).User.RestrictToTripOther.Select(x => x.Value).ToObservableCollection(),
                    ForTodayOrTommorow,
                    ((App)Application.Current).User.FundingSourceIds == null ? new ObservableCollection<int>() : ((App)Application.Current).User.FundingSourceIds.ToObservableCollection(),
                    ((App)Application.Current).User.PayeeIds.ToObservableCollection());
            }
            else
            {
                client.GetCustomersWithHintCompleted += new EventHandler<GetCustomersWithHintCompletedEventArgs>(client_GetCustomersWithHintCompleted);
                client.GetCustomersWithHintAsync(((App)Application.Current).WCFToken,
                                                 ((App)Application.Current).User.SVClientId, 
                                                 txtfirst, 
                                                 txtlast, 
                                                 txtMobileNumber, 
                                                 txtclientCode, 
                                                 0, 
                                                 _showInactive);
            }


            // The wait cursor is reset by either completion handler.
            this.Cursor = Cursors.Wait;
        }

        void client_GetCustomersWithHintForWheresMyRideCompleted(object sender, GetCustomersWithHintForWheresMyRideCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // An error or cancellation is shown as no matches: "(0)" and a closed dropdown.
            if (e.Error != null || e.Cancelled)
            {
                ProcessCustomers(new List<Customer>());
                return;
            }
            ProcessCustomers(e.Result.ToList());
        }

        private void client_GetCustomersWithHintCompleted(object sender, GetCustomersWithHintCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null || e.Cancelled)
            {
                ProcessCustomers(new List<Customer>());
                return;
            }
            ProcessCustomers(e.Result.ToList());
        }

        private void ProcessCustomers(List<Customer> initialList)
        {
            // Works on a copy so the filter below can replace it without touching the passed list.
            List<Customer> custs = initialList.ToList();
            //if the user is restricted to specific funding sources then restrict those customers
            if (!((App)Application.Current).IsAdmin 
                    && ((App)Application.Current).User.FundingSourceIds != null
                    && ((App)Application.Current).User.FundingSourceIds.Count > 0)
            {
                // Non-admin users with funding sources {3, 5} see only customers whose
                // FundingSourceId is 3 or 5; customers without one are dropped.
                custs = initialList.Where(x =>
                                x.FundingSourceId.HasValue &&
                                ((App)Application.Current).User.FundingSourceIds.Contains(x.FundingSourceId.Value))
                                .ToList();
            }

            bool noMatches = true;

            // Re-reads the current text, which may have changed since the query was sent.
            string[] nameParts = autoCustLookup.Text.Split(',');
            string txtlast = string.Empty;
            string txtfirst = string.Empty;

            if (nameParts.Length >= 1)
            {
                txtlast = nameParts[0].Trim();
            }
            if (nameParts.Length > 1)
            {
                txtfirst = nameParts[1].Trim();
            }

            // Both branches bind the filtered list and show its count, e.g. "(4)".
            if (custs.Count > 0)
            {
                if (txtlast.StartsWith("#") && custs[0].ClientCode.StartsWith(txtlast.Substring(1).ToUpper()))
                {
                    autoCustLookup.ItemsSource = custs;
                    this.tbNumPatientFound.Text = custs.Count > 0 ? "(" + custs.Count.ToString() + ")" : string.Empty;
                    noMatches = false;
                } 
                else 
                {

                    autoCustLookup.ItemsSource = custs;
                    this.tbNumPatientFound.Text = custs.Count > 0 ? "(" + custs.Count.ToString() + ")" : string.Empty;
                    noMatches = false;
                }

            }
            else
            {
                this.tbNumPatientFound.Text = "(0)";
            }

            // Clears any earlier results so the dropdown can't offer stale customers.
            if (noMatches == true)
            {
                autoCustLookup.ItemsSource = null;
                this.tbNumPatientFound.Text = string.Empty;
                this.tbNumPatientFound.Text = "(0)";
            }

            // Opens the list only when something matched, which lets arrow keys and selection
            // follow.
            this.autoCustLookup.IsDropDownOpen = custs.Count > 0;
        }

        private void autoCustLookup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The cast assumes ItemsSource holds Customer objects, as ProcessCustomers binds.
            if (autoCustLookup.SelectedItem != null && !_selectChangedFired)
            {
                _selectChangedFired = true;
                var customer = (Customer)autoCustLookup.SelectedItem;
                this.DataContext = customer;

                if (OnCustomerSelected != null)
                {
                    OnCustomerSelected(this);
                }
            }
        }

        private void _checkBoxShowInactivePatients_Checked(object sender, RoutedEventArgs e)
        {
            // Takes effect from the next key release; results already shown stay as they are.
            _showInactive = true;
        }

        private void _checkBoxShowInactivePatients_Unchecked(object sender, RoutedEventArgs e)
        {
            _showInactive = false;
        }
    }
}
