/*
 * Binds the control to a Customer and keeps the space type, service level and funding source combo
 * boxes in step with it in both directions. SetCustomer selects entries from the customer's stored
 * keys and fetches funding sources from the service once, when no list is cached. Address edits
 * set a flag. A Bing Maps geocode clears that flag when it rewrites the address, then raises
 * OnHomeAddressChange. The wait cursor also marks that a geocode is in progress.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CymeVel.SVServiceReference;
using SVModel;
using System.Linq;
using CymeVel.Tools;
using System.Collections.Generic;
using BingMapsRESTToolkit;
using System.Windows.Input;
using SchAlgoLib.Model;
using CymeVel.Model;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for PatientInfoControl.xaml
    /// </summary>
    public partial class PatientInfoControl : UserControl
    {
        public delegate void HomeAddressChange(Object sender);
        public event HomeAddressChange OnHomeAddressChange;

        /// <summary>
        /// True once the customer's Address has changed other than through a geocode match; cleared
        /// by SetCustomer and by a successful match.
        /// </summary>
        private bool _addressChangedNoAddressMatch = false;

        public bool AddressChangedNoAddressMatch
        {
            get { return _addressChangedNoAddressMatch; }
        }

        public PatientInfoControl()
        {
            InitializeComponent();
            this.Loaded += PatientInfoControl_Loaded;
        }


        void PatientInfoControl_Loaded(object sender, RoutedEventArgs e)
        {
            cboSpace.ItemsSource = App.Current.SpaceTypes;
            comboServiceLevel.ItemsSource = App.Current.ServiceLevelList;
        }

        /// <summary>
        /// Caches the returned funding sources app-wide, keeping only the user's own ids when the
        /// user has any, then binds the combo; on error or cancellation the combo is left without
        /// items.
        /// </summary>
        void client_GetFundingSourcesCompleted(object sender, GetFundingSourcesCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
                return;
            if (App.Current.User.FundingSourceIds.Count > 0)
            {
                App.Current.FundingSourceList = e.Result.Where(f => App.Current.User.FundingSourceIds.Contains(f.FundingSourceId)).ToObservableCollection();
            }
            else
            {
                App.Current.FundingSourceList = e.Result;
            }
            SetupFundingSource();
        }

        private void cboFundingCustomerSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FundingSource source = (FundingSource)((ComboBox)sender).SelectedItem;
            Customer cust = (Customer)DataContext;
            // A null selection leaves the customer's FundingSourceId as it was.
            if (source != null) cust.FundingSourceId = source.FundingSourceId;
        }

        /// <summary>
        /// Binds a customer, selects each combo's entry from the customer's stored values and
        /// watches it for address edits; a null customer clears every selection.
        /// </summary>
        public void SetCustomer(Customer cust)
        {
            // SetCustomer can run before Loaded, so the lists are filled here if still empty.
            if (cboSpace.ItemsSource == null)
            {
                cboSpace.ItemsSource = App.Current.SpaceTypes;
                comboServiceLevel.ItemsSource = App.Current.ServiceLevelList;
            }
            this.DataContext = cust;

            if (cust != null && cust.SpaceType != null && cust.SpaceType.Length > 0)
            {
                try
                {
                    // A SpaceType missing from the dictionary throws and is swallowed, leaving the
                    // previous selection in place.
                    cboSpace.SelectedItem = App.Current.SpaceTypeDictionary[cust.SpaceType];
                }
                catch { ;}
            }
            else cboSpace.SelectedItem = null;

            if (cust != null && !String.IsNullOrEmpty(cust.ServiceLevel))
            {
                try
                {
                    // Single throws when no entry, or more than one, has that ShortName, and the
                    // selection is then cleared.
                    comboServiceLevel.SelectedItem = App.Current.ServiceLevelList.Where(x => x.ShortName == cust.ServiceLevel).Single();
                }
                catch
                {
                    comboServiceLevel.SelectedItem = null;
                }
            }
            else
                comboServiceLevel.SelectedItem = null;

            // Funding sources are set up only when the combo has no items yet and a user is set;
            // otherwise only the selection is updated.
            if ((cboFundingCustomerSource.ItemsSource == null) && (App.Current.User != null))
            {
                if (App.Current.FundingSourceList == null)
                {
                    // The fetched list is cached in App.Current.FundingSourceList, so later
                    // customers reuse it without a service call; the selection is made in the
                    // completion handler.
                    Service1Client client = App.Current.GetSVServiceClient();
                    client.GetFundingSourcesCompleted += client_GetFundingSourcesCompleted;
                    client.GetFundingSourcesAsync(App.Current.WCFToken, App.Current.User.SVClientId);
                }
                else
                {
                    SetupFundingSource();
                }
            }
            else
            {
                SetSelection();
            }

            // The handler flags later Address changes; the flag is cleared after subscribing so a
            // newly bound customer starts unflagged.
            if (cust != null)
                cust.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(cust_PropertyChanged);
            _addressChangedNoAddressMatch = false;
        }

        protected void SetupFundingSource()
        {
            cboFundingCustomerSource.ItemsSource = App.Current.ActiveFundingSourceList;
            SetSelection();
        }

        void cust_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The wait cursor is up during a geocode, so the geocode's own write to Address does
            // not set the flag.
            if (((Cursor != Cursors.Wait)) && e.PropertyName == "Address")
                _addressChangedNoAddressMatch = true;
        }

        /// <summary>
        /// Geocodes the customer's address only when address, city and state are all non-empty;
        /// otherwise it does nothing.
        /// </summary>
        public void AddressMatchHomeAddress()
        {
            Customer cust = (Customer)DataContext;
            if (cust.Address != null && cust.Address.Length > 0 &&
                cust.City != null && cust.City.Length > 0 &&
                cust.State != null && cust.State.Length > 0)
            {
                // Zip is not required: with Address "1 A St", City "X", State "Y" and a null Zip,
                // the query is "1 A St,X,Y,".
                string query = cust.Address + "," + cust.City + "," + cust.State + "," + cust.Zip;
                GeocodeRequest request = new GeocodeRequest()
                {
                    Query = query,
                    IncludeIso2 = true,
                    IncludeNeighborhood = true,
                    MaxResults = 5,
                    BingMapsKey = App.Current.BingMapKey
                };
                // The wait cursor stays up until ProcessGeoRequest sets it back.
                this.Cursor = Cursors.Wait;
                ProcessGeoRequest(request);
            }
        }

        private async void ProcessGeoRequest(BaseRestRequest request)
        {
            // Resets the cursor to an arrow once the request has finished, whether it succeeded
            // or failed.
            try
            {
                var response = await ServiceManager.GetResponseAsync(request);
                if (response.StatusCode == 200)
                {
                    if (response.ResourceSets.Count() > 0 && response.ResourceSets[0].Resources.Count() > 0)
                    {
                        // Only the first resource of the first set is used, even when up to five
                        // results come back.
                        Location loc = (Location)response.ResourceSets[0].Resources[0];
                        Customer cust = (Customer)DataContext;
                        // Text parts are upper-cased and missing parts become empty strings; the
                        // postal code goes through UtilTool.ParsePostalCode.
                        cust.Address = loc.Address.AddressLine == null ? String.Empty : loc.Address.AddressLine.ToUpper();
                        cust.City = loc.Address.Locality == null ? String.Empty : loc.Address.Locality.ToUpper();
                        cust.State = loc.Address.AdminDistrict == null ? String.Empty : loc.Address.AdminDistrict.ToUpper();
                        cust.Zip = loc.Address.PostalCode == null ? String.Empty : UtilTool.ParsePostalCode(loc.Address.PostalCode);
                        // Coordinates holds latitude first, then longitude.
                        cust.Latitude = loc.Point.Coordinates[0];
                        cust.Longitude = loc.Point.Coordinates[1];
                        // The address now matches a geocoded location, so the flag is cleared
                        // before listeners are told the home address changed.
                        _addressChangedNoAddressMatch = false;
                        OnHomeAddressChange(this);
                    }
                    else
                        MessageBox.Show("Address not found.", "Address Control", MessageBoxButton.OK);
                }
            }
            catch (Exception e)
            {
                // Any exception is shown in a message box instead of escaping the async void
                // method.
                MessageBox.Show(e.Message, "Geocode Error", MessageBoxButton.OK);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Selects the funding source whose id matches the customer's, or clears the selection when
        /// there is no customer or the id is null or zero.
        /// </summary>
        private void SetSelection()
        {
            Customer cust = (Customer)DataContext;
            if (cust != null)
            {
                if (cust.FundingSourceId.HasValue && cust.FundingSourceId != 0)
                {
                    IEnumerable<FundingSource> fundingSources = (IEnumerable<FundingSource>)cboFundingCustomerSource.ItemsSource;
                    try
                    {
                        // If no source matches, or the combo has no items, the exception is
                        // swallowed and the previous selection stays.
                        FundingSource source = fundingSources.Where(x => x.FundingSourceId == cust.FundingSourceId).First();
                        cboFundingCustomerSource.SelectedItem = source;
                    }
                    catch { ;}

                    return;
                }
            }
            cboFundingCustomerSource.SelectedItem = null;
        }

        private void cboSpace_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Customer cust = (Customer)DataContext;
            NSpaceType space = (NSpaceType)cboSpace.SelectedItem;
            // Clearing the selection keeps the customer's old space type.
            if (space != null) cust.SpaceType = space.SpaceType;
        }

        private void cboSpace_GotFocus(object sender, RoutedEventArgs e)
        {
            if (cboSpace.Items == null || cboSpace.Items.Count == 0)
                cboSpace.ItemsSource = App.Current.SpaceTypes;
        }

        private void btnAddressSearch_Click(object sender, RoutedEventArgs e)
        {
            AddressMatchHomeAddress();
        }

        private void comboServiceLevel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Customer cust = (Customer)DataContext;
            ServiceLevel level = (ServiceLevel)comboServiceLevel.SelectedItem;
            // Stores the level's ShortName, the same key SetCustomer uses to find the selection.
            if (level != null) cust.ServiceLevel = level.ShortName;
        }
    }
}
