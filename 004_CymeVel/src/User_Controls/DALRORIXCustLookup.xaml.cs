/*
 * Drives a search-as-you-type customer box. Each key release reads the text as "last, first" or
 * "#code" and starts an asynchronous SV service query. The completion handler then filters the
 * returned customers, binds them to the dropdown and shows a count. ForceUseWheresMyRideLookup and
 * RestrictToLocations decide which service call is used. Picking an item puts that Customer in the
 * control's DataContext and raises OnCustomerSelected; _selectChangedFired limits this to once per
 * key release.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using CymeVel.SVServiceReference;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using SVModel;
using System.Collections.ObjectModel;

namespace CymeVel.User_Controls
{
    public partial class DALRORIXCustLookup : UserControl
    {
	    /// <summary>
	    /// Raised with the control itself as sender; handlers read the chosen Customer from the
	    /// control's DataContext.
	    /// </summary>
	    public event CustomerSelected OnCustomerSelected;

        /// <summary>
        /// When non-null and non-empty, the key handler switches to the location-restricted lookup
        /// and passes these locations through.
        /// </summary>
        public ObservableCollection<string> RestrictToLocations { get; set; }
        /// <summary>
        /// Sent only with the location-restricted lookup.
        /// </summary>
        public bool ForTodayOrTommorow { get; set; }
        public int FundingSourceId { get; set; }
        /// <summary>
        /// Starts true and is sent only with the general lookup; the checkbox handlers keep it in
        /// step with the checkbox.
        /// </summary>
        private bool _showInactive = true;
        /// <summary>
        /// Reset on every key release and set on the first selection afterwards, so later
        /// SelectionChanged events before the next key release are ignored.
        /// </summary>
        private bool _selectChangedFired = false;
        public delegate void CustomerSelected(object sender);

        public DALRORIXCustLookup()
        {
            InitializeComponent();
            this.Loaded += MyDALRORIXCustLookup_Loaded;
        }

        void MyDALRORIXCustLookup_Loaded(object sender, RoutedEventArgs e)
        {
            // No customer counts as chosen until the user picks one, because the selection is
            // handed over through DataContext.
            this.DataContext = null;
        }

        private void dalrorixCustLookup_KeyUp(object sender, KeyEventArgs e)
        {
            _selectChangedFired = false;
            // Arrow keys move through the open dropdown, so they must not start a new search. An
            // empty box or a trailing comma (the user is about to type a first name) also skips
            // the query.
            if (e.Key == Key.Up || e.Key == Key.Down || dalrorixCustLookup.Text.Length == 0 || dalrorixCustLookup.Text[dalrorixCustLookup.Text.Length - 1] == ',')
            {
                return;
            }
            // Under three characters the previous results and count are cleared instead of
            // querying.
            if (dalrorixCustLookup.Text.Length < 3)
            {
                tbNumPatientFound.Text = string.Empty;
                dalrorixCustLookup.ItemsSource = null;
                return;
            }

            string lastName = string.Empty;
            string firstName = string.Empty;
            string clientCode = string.Empty;
            // Example: "Smith, Jo" gives lastName "Smith" and firstName "Jo"; "#AB12" gives
            // clientCode "AB12" with both names emptied below.
            string[] split = dalrorixCustLookup.Text.Split(new Char[] { ',' });
            if (split.Length > 0)
            {
                lastName = split[0].Trim();
            }
            if (split.Length > 1)
            {
                firstName = split[1].Trim();
            }
            if (lastName.StartsWith("#"))
            {
                clientCode = lastName.Substring(1);
                lastName = string.Empty;
                firstName = string.Empty;
            }

            var client = App.Current.GetSVServiceClient();
            if (ForceUseWheresMyRideLookup || (RestrictToLocations != null && RestrictToLocations.Count > 0))
            {
                client.GetCustomersWithHintForWheresMyRideCompleted += client_GetCustomersWithHintForWheresMyRideCompleted;
                {
                    var restrictToTripOthers =
                        App.Current.User.RestrictToTripOther.Select(x => x.Value);

                    // A null FundingSourceIds list on the user is sent as an empty collection.
                    client.GetCustomersWithHintForWheresMyRideAsync(
                        App.Current.WCFToken,
                        App.Current.User.SVClientId, firstName, lastName, string.Empty, clientCode,
                        RestrictToLocations, restrictToTripOthers.ToObservableCollection(),
                        ForTodayOrTommorow,
                        App.Current.User.FundingSourceIds == null
                            ? new ObservableCollection<int>()
                            : App.Current.User.FundingSourceIds.ToObservableCollection(),
                        App.Current.User.PayeeIds.ToObservableCollection());
                }
            }
            else
            {
                client.GetCustomersWithHintCompleted += client_GetCustomersWithHintCompleted;
                
                client.GetCustomersWithHintAsync(
	                App.Current.WCFToken,
	                App.Current.User.SVClientId, firstName, lastName, string.Empty, clientCode, 0, this._showInactive);
            }

            // The wait cursor stays until one of the completion handlers resets it.
            this.Cursor = Cursors.Wait;
        }

        void client_GetCustomersWithHintForWheresMyRideCompleted(object sender, GetCustomersWithHintForWheresMyRideCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            // On error or cancellation nothing is rebound, so the dropdown keeps whatever it
            // showed before.
            if (e.Error != null || e.Cancelled)
                return;

            ProcessCustomers(e.Result.ToList());
        }

        void client_GetCustomersWithHintCompleted(object sender, GetCustomersWithHintCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null || e.Cancelled)
                return;
            ProcessCustomers(e.Result.ToList());
        }

        /// <summary>
        /// Works on a copy of the service result. For non-admin users who have funding sources, it
        /// keeps only customers in those sources, then binds the list and the "(n)" count and opens
        /// the dropdown only when something remains.
        /// </summary>
        void ProcessCustomers(List<Customer> initialList)
        {
            var list = initialList.ToList();
            if (App.Current.IsAdmin == false &&
                App.Current.User.FundingSourceIds != null &&
                App.Current.User.FundingSourceIds.Count > 0)
            {
                // Customers without a FundingSourceId are dropped here. Example: user sources {3,
                // 5} and customers with 3, null and 7 leave only the one with 3.
                list = initialList.Where(x => x.FundingSourceId != null &&
                                              App.Current.User.FundingSourceIds.Contains(x.FundingSourceId
                                                  .Value)).ToList();
            }

            var noResults = true;
            string lastName = string.Empty;
            string firstName = string.Empty;
            // Re-parses the box's current text, which may have changed since the query was sent.
            string[] split = dalrorixCustLookup.Text.Split(new Char[] { ',' });
            if (split.Length > 0)
            {
                lastName = split[0].Trim();
            }
            if (split.Length > 1)
            {
                firstName = split[1].Trim();
            }
            if (list.Count > 0)
            {
                if (lastName.StartsWith("#") && list[0].ClientCode.StartsWith(lastName.Substring(1).ToUpper()) == true)
                {
                    dalrorixCustLookup.ItemsSource = list;
                    tbNumPatientFound.Text = list.Count > 0 ? "(" + list.Count.ToString() + ")" : string.Empty;
                    noResults = false;
                }
                else
                {
                    dalrorixCustLookup.ItemsSource = list;
                    tbNumPatientFound.Text = list.Count > 0 ? "(" + list.Count.ToString() + ")" : string.Empty;
                    noResults = false;
                }
            }
            else
            {
                tbNumPatientFound.Text = "(0)";
            }

            // An empty filtered list unbinds the dropdown and shows "(0)".
            if (noResults == true)
            {
                dalrorixCustLookup.ItemsSource = null;
                tbNumPatientFound.Text = string.Empty;
                tbNumPatientFound.Text = "(0)";
            }


            dalrorixCustLookup.IsDropDownOpen = list.Count > 0; //  Dont show combobox if no records
        }

        public bool ForceUseWheresMyRideLookup { get; set; }

        private void dalrorixCustLookup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dalrorixCustLookup.SelectedItem != null && !_selectChangedFired)
            {
                _selectChangedFired = true;
                // The cast relies on ItemsSource holding the Customer list bound by
                // ProcessCustomers.
                Customer cust = (Customer)dalrorixCustLookup.SelectedItem;

                //  Explicit set the DataContext on the Parent only
                this.DataContext = cust;

                if (OnCustomerSelected != null)
                {
                    OnCustomerSelected(this);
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
