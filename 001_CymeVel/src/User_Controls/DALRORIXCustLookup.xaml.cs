/*
 * Provides a type-ahead patient lookup. Each key release parses the text box as a last name and
 * first name, or as a client code prefixed with #, and once three characters are present it starts
 * an asynchronous search through the service client. Which service call is used depends on
 * ForceUseWheresMyRideLookup and RestrictToLocations. Both completion handlers restore the cursor
 * and pass results to ProcessCustomers, which filters by the user's funding sources for non-admins
 * and fills the drop-down and the count label. Picking an item makes that customer the DataContext
 * and raises OnCustomerSelected, guarded by a flag that each key release resets.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.SVServiceReference;
using SVModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace CymeVel.User_Controls
{
    public partial class DALRORIXCustLookup : UserControl
    {
        public bool ForceUseWheresMyRideLookup {get;set;}
        public ObservableCollection<string> RestrictToLocations { get; set; }

        // Define an event that EditCustomer entity can subscribe to and handle when customer is selected.
        public delegate void CustomerSelected(object sender);
        /// <summary>
        /// Raised with this control as sender, so subscribers read the chosen customer from its
        /// DataContext.
        /// </summary>
        public event CustomerSelected OnCustomerSelected;

        // Show inactive patients by default.
        private bool _showInactive = true;

        /// <summary>
        /// Set by the first handled selection and cleared on every key release, including arrow
        /// keys, so a selection counts only once per key release.
        /// </summary>
        private bool _selectChangedFired;

        /// <summary>
        /// Set this to true when pulling in a customer to be in addtions or edits
        /// This will cause the view to be populated with today + the next business day, so customers rides arent missed
        /// </summary>
        public bool ForTodayOrTommorow { get; set; } = false;

        /// <summary>
        /// This is the just frmo the TripsView... this will show the correct customers for Change Fund Source
        /// </summary>
        public int FundingSourceId { get; set; }

        public DALRORIXCustLookup()
        {
            InitializeComponent();
            Loaded += DALRORIXCustLookup_Loaded;
        }

        private void DALRORIXCustLookup_Loaded(object sender, RoutedEventArgs e)
        {
            // Clears any inherited DataContext each time the control loads, so it holds nothing
            // until a customer is picked.
            DataContext = null;
        }


        private void dalrorixCustLookup_KeyUp(object sender, KeyEventArgs e)
        {
            _selectChangedFired = false;

            // A trailing comma means the user is between last and first name, so no search is sent
            // until more text follows.
            if (e.Key == Key.Up || e.Key == Key.Down || dalrorixCustLookup.Text.Length == 0 || dalrorixCustLookup.Text[dalrorixCustLookup.Text.Length - 1] == ',')
            {
                // Ignore the key presses.
                return;
            }
            else if (dalrorixCustLookup.Text.Length < 3)
            {
                // Below three characters, the previous results and count are cleared instead of
                // searching.
                tbNumPatientFound.Text = string.Empty;
                dalrorixCustLookup.ItemsSource = null;
                return;
            }
            else
            {
                Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                // Parse the text into to parameters.

                string lastName = string.Empty;
                string firstName = string.Empty;
                string clientCode = string.Empty;
                string phone = string.Empty;
                // Text is read as "last, first". For example, "Smith, Jo" gives lastName "Smith" and
                // firstName "Jo".
                string[] split = dalrorixCustLookup.Text.Split(',');
                if (split.Length > 0)
                    lastName = split[0].Trim();
                if (split.Length > 1)
                    firstName = split[1].Trim();

                // A leading # switches to a client-code search; for example, #AB12 sends
                // clientCode AB12 with both names empty.
                if (lastName.StartsWith("#"))
                {
                    clientCode = lastName.Substring(1);
                    lastName = string.Empty;
                    firstName = string.Empty;
                }

                // The location-restricted service call is used when forced or when any restricting
                // location is set; otherwise the general lookup runs with the inactive-patient
                // flag.
                if(ForceUseWheresMyRideLookup  || ((this.RestrictToLocations != null && RestrictToLocations.Count > 0) ))
                {
                    proxy.GetCustomersWithHintForWheresMyRideCompleted += client_GetCustomersWithHintForWheresMyRideCompleted;

                    // A null FundingSourceIds list is sent as an empty collection, and
                    // ForTodayOrTommorow only affects this call.
                    proxy.GetCustomersWithHintForWheresMyRideAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, firstName, lastName, phone, clientCode, this.RestrictToLocations, ((App)(Application.Current)).User.RestrictToTripOther.Select(x => x.Value).ToObservableCollection(), ForTodayOrTommorow, ((App)Application.Current).User.FundingSourceIds == null ? new ObservableCollection<int>() : ((App)Application.Current).User.FundingSourceIds.ToObservableCollection(), ((App)Application.Current).User.PayeeIds.ToObservableCollection());
                }
                else
                {
                    proxy.GetCustomersWithHintCompleted += client_GetCustomersWithHintCompleted;
                    // _showInactive is read here at search time, so toggling the checkbox takes
                    // effect from the next keystroke.
                    proxy.GetCustomersWithHintAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, firstName, lastName, phone, clientCode, 0, _showInactive);
                }

                // The wait cursor stays until a completion handler runs, and that handler resets
                // it even on error or cancellation.
                this.Cursor = Cursors.Wait;
            }
        }

        private void client_GetCustomersWithHintForWheresMyRideCompleted(object sender, GetCustomersWithHintForWheresMyRideCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            // Errors and cancellations leave the previous list and count untouched.
            if (e.Error != null || e.Cancelled)
                return;

            ProcessCustomers(e.Result.ToList());
        }

        private void client_GetCustomersWithHintCompleted(object sender, GetCustomersWithHintCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            if (e.Error != null || e.Cancelled)
                return;

            ProcessCustomers(e.Result.ToList());
        }

        private void ProcessCustomers(List<Customer> initialList)
        {
            // Initialize this to all
            var filteredList = initialList.ToList();
            // Filter by patient's funding source
            if (!((App)(Application.Current)).IsAdmin && ((App)(Application.Current)).User.FundingSourceIds != null && ((App)(Application.Current)).User.FundingSourceIds.Count > 0)
                filteredList = initialList.Where(x => x.FundingSourceId.HasValue && ((App)(Application.Current)).User.FundingSourceIds.Contains(x.FundingSourceId.Value)).ToList();

            bool ResetListDropDown = true;

            // Pull out the parameters
            string[] split = dalrorixCustLookup.Text.Split(',');

            string lastName = string.Empty;
            string firstName = string.Empty;
            if (split.Length > 0)
                lastName = split[0].Trim();
            if (split.Length > 1)
                firstName = split[1].Trim();

            if (filteredList.Count > 0)
            {
                if (lastName.StartsWith("#") && filteredList[0].ClientCode.StartsWith(lastName.Substring(1).ToUpper()))
                {
                    dalrorixCustLookup.ItemsSource = filteredList;
                    // The count label reads, for example, (4) for four matches.
                    tbNumPatientFound.Text = filteredList.Count > 0 ? ("(" + filteredList.Count.ToString() + ")") : string.Empty;
                    ResetListDropDown = false;
                }
                else
                {
                    dalrorixCustLookup.ItemsSource = filteredList;
                    tbNumPatientFound.Text = filteredList.Count > 0 ? ("(" + filteredList.Count.ToString() + ")") : string.Empty;
                    ResetListDropDown = false;
                }
            }
            else
                tbNumPatientFound.Text = "(0)";

            // Only reached with an empty filtered list, where the drop-down is cleared and the
            // label shows (0).
            if (ResetListDropDown)
            {
                dalrorixCustLookup.ItemsSource = null;
                tbNumPatientFound.Text = string.Empty;
                tbNumPatientFound.Text = "(0)";
            }

            // The drop-down opens only when at least one customer survived filtering.
            dalrorixCustLookup.IsDropDownOpen = filteredList.Count > 0;
        }

        

        private void dalrorixCustLookup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Null selections, such as when ItemsSource is reset, are ignored.
            if (dalrorixCustLookup.SelectedItem != null && !_selectChangedFired)
            {
                _selectChangedFired = true;
                Customer cust = (Customer)dalrorixCustLookup.SelectedItem;

                // The chosen customer becomes the DataContext before subscribers are told, so
                // handlers can read it from there.
                DataContext = cust;

                if (OnCustomerSelected != null)
                {
                    this.OnCustomerSelected(this);
                }
            }
        }

        private void _checkBoxShowInactivePatients_Checked(object sender, RoutedEventArgs e)
        {
            _showInactive = true;
        }

        private void _checkBoxShowInactivePatients_Unchecked(object sender, RoutedEventArgs e)
        {
            _showInactive = false;
        }
    }
}
