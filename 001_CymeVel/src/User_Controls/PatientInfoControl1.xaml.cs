/*
 * Edits a Customer that SetCustomer sets as this WPF control's DataContext. It fills combo boxes
 * for space type, funding source, default driver and language from lists held on App, and writes
 * each selection back onto the customer. Home addresses are geocoded with the Bing Maps REST
 * toolkit, either by taking the first match or, in the candidate flow, by applying a single match
 * and offering a list when several come back; a successful match clears
 * _addressChangedNoAddressMatch and raises OnHomeAddressChange. A debounced WCF lookup offers
 * common locations once three characters are typed, and cust_PropertyChanged, the wait cursor and
 * _selectedCommonLoc together decide whether an address edit counts as unmatched. Storyboards move
 * between the main grid, the More panel, the notification settings and the candidate list, and
 * each Completed handler detaches itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using SVModel;
using SchAlgoLib.Model;
using CymeVel.SVServiceReference;
using CymeVel.ReportService;
using CymeVel.Tools;
using BingMapsRESTToolkit;
using CymeVel.PopupWindows;

namespace CymeVel.User_Controls
{
    public partial class PatientInfoControl1 : UserControl
    {
        #region private declarations
        /// <summary>
        /// Set by cust_PropertyChanged when Address changes outside a geocode or a common-location
        /// pick. It is cleared by SetCustomer, by each successful match, when a candidate request
        /// is sent and when the address is blanked. AddressChangedNoAddressMatch exposes it
        /// read-only.
        /// </summary>
        protected bool _addressChangedNoAddressMatch;

        /// <summary>
        /// Raised after the customer's address or coordinates are replaced by a geocode match, a
        /// candidate pick, a common-location pick or a blanked address. It is invoked without a
        /// null check, so a handler must be attached before any of those paths run.
        /// </summary>
        public event HomeAddressChange OnHomeAddressChange;
        public bool AddressChangedNoAddressMatch { get { return _addressChangedNoAddressMatch; } }
        /// <summary>
        /// Looked up once in the constructor with TryFindResource, which yields null when a key is
        /// absent. The Completed handlers attached to them detach themselves, so repeated runs do
        /// not stack handlers.
        /// </summary>
        Storyboard StoryboardOtherIn, StoryboardOtherOut, StoryboardAddressesIn, StoryboardAddressesOut;
        /// <summary>
        /// Schedules the common-location service call made from autoCommonLocLookup_KeyUp, using an
        /// interval and a dispatcher priority.
        /// </summary>
        CymeVel.Tools.DebounceDispatcher debounceTimer = new CymeVel.Tools.DebounceDispatcher();
        #endregion

        #region public constructors
        public PatientInfoControl1()
        {
            InitializeComponent();

            // Setup that reads the bound customer and the App settings waits for Loaded, because
            // DataContext may not be assigned yet while the constructor runs.
            Loaded += PatientInfoControl1_Loaded;

            StoryboardOtherIn = (Storyboard)this.TryFindResource("StoryboardOtherIn");
            StoryboardOtherOut = (Storyboard)this.TryFindResource("StoryboardOtherOut");
            StoryboardAddressesIn = (Storyboard)this.TryFindResource("StoryboardAddressesIn");
            StoryboardAddressesOut = (Storyboard)this.TryFindResource("StoryboardAddressesOut");

            // Both secondary panels start hidden so only grid1 shows; tbMore_MouseLeftButtonUp and
            // btnNotificationSetup_Click bring them in.
            gridMore.Visibility = Visibility.Collapsed;
            gridNotifications.Visibility = Visibility.Collapsed;

            // The notification setup entry is offered only when the client has notifications
            // enabled. FormatNotificationCheckboxes is gated on the same flag in Loaded and
            // SetSelection.
            stackPanelNotificationButton.Visibility = (((App)(Application.Current)).ClientData.IsNotificationsEnabled) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void PatientInfoControl1_Loaded(object sender, RoutedEventArgs e)
        {
            // Single throws when no setting, or more than one, has the type ShowDefaultDriver, so
            // that setting must exist exactly once in App.Settings.
            SVServiceReference2.Setting1 showDefaultDriver = ((App)Application.Current).Settings.Where(x => x.Type == "ShowDefaultDriver").Single();
            bool defaultDriverEnabled = false;
            // A value that does not parse as a boolean, such as "yes", leaves defaultDriverEnabled
            // false and the driver panel collapsed.
            bool.TryParse(showDefaultDriver.Value, out defaultDriverEnabled);
            var visibility = defaultDriverEnabled ? Visibility.Visible : Visibility.Collapsed;

            // Only active space types are offered, sorted by description; SetCustomer rebuilds the
            // same list before it selects an entry.
            cboSpace.ItemsSource = ((App)Application.Current).SpaceTypes.Where(x => x.Inactive == false).OrderBy(x => x.Description).ToList();

            borderAddressCandidates.Visibility = Visibility.Collapsed;

            this._stackPanelDefaultDriver.Visibility = visibility;
            cboCustomerLanguage.ItemsSource = ((App)Application.Current).ClientInfo.LanguageCodes;

            // The cast yields null when no customer has been bound yet, and then the branch below
            // is skipped.
            Customer cust = (Customer)this.DataContext;

            if (cust != null)
            {
                // A customer id of 0 marks an unsaved customer, which gets the common-location
                // lookup; a saved customer shows the location name panel instead.
                this.stackPanelLocLookup.Visibility = (cust.CustomerId==0) ? Visibility.Visible : Visibility.Collapsed;
                this.stackPanelLocName.Visibility = (cust.CustomerId==0) ? Visibility.Collapsed : Visibility.Visible;

                if (((App)Application.Current).ClientData.IsNotificationsEnabled)
                {
                    FormatNotificationCheckboxes();
                }
            }

            gridMore.Visibility = Visibility.Collapsed;

            this.checkBoxNoteTxtSD.IsEnabled = ((App)(Application.Current)).ClientData.IsProximityAlertsEnabled;
        }

        void client_GetFundingSourcesCompleted(object sender, GetFundingSourcesCompletedEventArgs e)
        {
            // A failed or cancelled call leaves FundingSourceList as it was and the combo
            // unfilled.
            if (e.Error != null || e.Cancelled)
                return;
            // When the user is limited to certain funding sources, only those ids are kept; an
            // empty id list keeps every returned source. For example, ids {3, 7} keep sources 3
            // and 7 and drop the rest.
            if (((App)Application.Current).User.FundingSourceIds.Count>0)
                ((App)Application.Current).FundingSourceList = e.Result.Where(f => ((App)Application.Current).User.FundingSourceIds.Contains(f.FundingSourceId)).ToObservableCollection();
            else
            { 
                ((App)Application.Current).FundingSourceList = e.Result;
            }
            // SetupFundingSource fills the combo from ActiveFundingSourceList, not directly from
            // the list stored above.
            SetupFundingSource();
        }
        
        private void cboFundingCustomerSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A chosen entry copies its id onto the customer; a cleared selection (null) leaves
            // FundingSourceId unchanged.
            FundingSource fundingSource = (FundingSource)((ComboBox)sender).SelectedItem;
            Customer cust = (Customer)this.DataContext;

            if (fundingSource!=null)
            {
                cust.FundingSourceId = fundingSource.FundingSourceId;
            }
        }

        /// <summary>
        /// Selects the customer's language in cboCustomerLanguage, which Loaded fills from
        /// ClientInfo.LanguageCodes. A stored LanguageCode is matched exactly. A customer with a
        /// first and last name but no code gets en-US, and any other case clears the selection.
        /// Single throws on zero or several matches, or when the list is null; that exception is
        /// swallowed and the current selection stays in place.
        /// </summary>
        public void SetCustomerLanguage(Customer cust)
        {
            if (cust!= null)
            {
                var languageCodes = (IEnumerable<SVModel.TwilioLanguageCodes>)cboCustomerLanguage.ItemsSource;
             
                if (cust != null && cust.LanguageCode!=null )
                {
                    try
                    {
                        var lang = languageCodes.Where(x => x.Code == cust.LanguageCode).Single();
                        cboCustomerLanguage.SelectedItem = lang;
                    }
                    catch
                    {
                        //do nothing; leave array empty
                    }
                }
                else if (languageCodes != null && cust.FirstName!=null && cust.LastName!=null && cust.LanguageCode==null)
                {
                    try
                    {
                        // For example, a customer with both names set and a null LanguageCode ends
                        // up with the en-US entry selected.
                        var lang = languageCodes.Where(x => x.Code == "en-US").Single();
                        cboCustomerLanguage.SelectedItem = lang;
                    }
                    catch
                    {
                        //do nothing; leave array empty
                    }
                }
                else
                {
                    cboCustomerLanguage.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Binds a customer and resets the view. It closes the candidate list, fills and selects
        /// the space type, loads or reuses funding sources, subscribes to the customer's property
        /// changes, slides back to grid1 if the More panel is showing, and clears the
        /// common-location lookup. Later lines dereference cust without a check, so it must not be
        /// null.
        /// </summary>
        public void SetCustomer(Customer cust)
        {
            borderAddressCandidates.Visibility = Visibility.Collapsed;

            cboSpace.ItemsSource = ((App)Application.Current).SpaceTypes.Where(x => x.Inactive == false).OrderBy(x => x.Description).ToList();
            // DataContext is set before any selection logic runs, because SetSelection and
            // FormatNotificationCheckboxes read the customer back from it.
            this.DataContext = cust;

            if (cust != null && cust.SpaceType!=null && cust.SpaceType.Length > 0)
            {
                try
                {
                    // First throws when no space type code matches, and the catch leaves the
                    // combo's selection untouched.
                    var spaceType = ((App)Application.Current).SpaceTypes.Where(x => x.SpaceType.Equals(cust.SpaceType)).First();

                    cboSpace.SelectedItem = spaceType;
                }
                catch
                {
                    //do nothing; leave array empty
                }
            }
            else
            {
                cboSpace.SelectedItem = null;
            }

            // The funding combo is filled only once. The first time, the list comes from the
            // service when App has none cached, and from the cache otherwise. When the combo is
            // already filled, or no user is signed in, only SetSelection runs.
            if (cboFundingCustomerSource.ItemsSource == null && ((App)Application.Current).User != null)
            {
                if (((App)Application.Current).FundingSourceList == null)
                { 
                    var proxy = ((App)Application.Current).GetSVServiceClient();
                    // The completed handler stores the list on App and then runs
                    // SetupFundingSource, so this customer's selection is applied only once the
                    // reply arrives.
                    proxy.GetFundingSourcesCompleted += client_GetFundingSourcesCompleted;
                    proxy.GetFundingSourcesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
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

            // cust_PropertyChanged watches Address edits to maintain
            // _addressChangedNoAddressMatch.
            cust.PropertyChanged += cust_PropertyChanged;

            // A freshly bound customer starts out as matched.
            _addressChangedNoAddressMatch = false;

            // If the More panel had moved grid1 away, the same steps as btnBackFromOther_Click
            // bring it back for the new customer.
            if (this.grid1.Visibility == Visibility.Collapsed)
            {
                this.grid1.Visibility = Visibility.Visible;
                this.grid1.Opacity = 0;
                this.grid1.Margin = new Thickness(0);
                this.StoryboardOtherOut.Completed += StoryboardOtherOut_Completed;
                this.StoryboardOtherOut.Begin();
            }

            autoCommonLocLookup.Text = string.Empty;
            tbCommonLocations.Text = "Common Location Lookup";
            autoCommonLocLookup.ItemsSource = null;

            this.stackPanelLocLookup.Visibility = (cust.CustomerId == 0) ? Visibility.Visible : Visibility.Collapsed;
            this.stackPanelLocName.Visibility = (cust.CustomerId == 0) ? Visibility.Collapsed : Visibility.Visible;
            _selectedCommonLoc = false;
        }

        /// <summary>
        /// Fills funding sources, leaving out payee sources. When the default-driver panel is
        /// visible and App holds a driver list, it also fills the active drivers. SetSelection then
        /// picks this customer's entries.
        /// </summary>
        protected void SetupFundingSource()
        {
            cboFundingCustomerSource.ItemsSource = ((App)Application.Current).ActiveFundingSourceList.Where(x => x.IsPayee == false).ToList();

            if (((App)Application.Current).DriverList!= null && this._stackPanelDefaultDriver.Visibility == Visibility.Visible)
                cboDefaultDriver.ItemsSource = ((App)Application.Current).DriverList.Where(x => x.Inactive == false).ToObservableCollection();

            SetSelection();

        }

        /// <summary>
        /// True from the moment a common-location request is sent until its reply arrives. While it
        /// is set, key presses in the lookup are swallowed and KeyUp clears the list instead of
        /// searching.
        /// </summary>
        bool _bLookingForCommonAddresses =false;
        /// <summary>
        /// Holds the text sent with the current common-location request and is reset when the reply
        /// arrives.
        /// </summary>
        string _strLookingForCommonAddressHint = string.Empty;
        /// <summary>
        /// Set while a common-location pick copies its fields into the customer, so those Address
        /// changes are not treated as unmatched edits.
        /// </summary>
        bool _selectedCommonLoc = false;
        /// <summary>
        /// Flags the address as unmatched when Address changes, except while the wait cursor shows
        /// or a common location is being applied. The wait cursor shows during a geocode request,
        /// so fields written from a geocode result never set the flag.
        /// </summary>
        void cust_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Cursor != System.Windows.Input.Cursors.Wait && e.PropertyName == "Address" && !_selectedCommonLoc)
            {
                _addressChangedNoAddressMatch = true;
                _selectedCommonLoc = false;
            }
        }
        #endregion



        /// <summary>
        /// Geocodes the current address and takes the first result. Address, city and state must
        /// all be non-empty; a null zip concatenates as empty. For example, 1 MAIN ST, SPRINGFIELD,
        /// IL with a null Zip gives the query "1 MAIN ST,SPRINGFIELD,IL,".
        /// </summary>
        public void AddressMatchHomeAddress()
        {
            Customer cust = (Customer)this.DataContext;

            if (cust.Address != null && cust.Address.Length >0 && cust.City!=null && cust.City.Length >0 && cust.State != null && cust.State.Length > 0)
            {
                string address = (cust.Address + "," + cust.City + "," + cust.State + "," + cust.Zip);

                // Up to five matches are requested, but ProcessGeoRequest uses only the first.
                var request = new GeocodeRequest
                {
                    Query = address,
                    IncludeIso2 = true,
                    IncludeNeighborhood = true,
                    MaxResults = 5,
                    BingMapsKey = ((App)Application.Current).BingMapKey,
                };
                ProcessGeoRequest(request);
                // ProcessGeoRequest runs synchronously up to its first await and sets the Arrow
                // cursor there, so Wait is set after the call and holds for the rest of the
                // request; its finally block restores Arrow. While Wait shows,
                // cust_PropertyChanged ignores the address fields written from the result.
                Cursor = System.Windows.Input.Cursors.Wait;
            }
        }

        /// <summary>
        /// Runs fire-and-forget as async void, and every exception is caught here and shown in a
        /// message box. A non-200 status shows nothing and leaves the customer unchanged.
        /// </summary>
        async void ProcessGeoRequest(BaseRestRequest request)
        {
            Cursor = System.Windows.Input.Cursors.Arrow;

            try
            {
                // Awaited from the UI thread, so the code after it can touch the bound customer
                // and the controls directly.
                Response response = await ServiceManager.GetResponseAsync(request);
                if (response.StatusCode == 200)
                {
                    if (response.ResourceSets.Count() > 0)
                    {
                        if (response.ResourceSets[0].Resources.Count() > 0)
                        {
                            // Only the first resource is used. A GeocodeRequest returns Location
                            // resources, hence the cast.
                            var loc = (Location)response.ResourceSets[0].Resources[0];

                            Customer cust = (Customer)this.DataContext;

                            // These calls have no null guards, unlike ProcessGeoRequestWithCandidates. A result
                            // missing a part throws and is shown as a Geocode Error.
                            cust.Address = loc.Address.AddressLine.ToUpper();
                            cust.City = loc.Address.Locality.ToUpper();
                            cust.State = loc.Address.AdminDistrict.ToUpper();
                            cust.Zip = UtilTool.ParsePostalCode(loc.Address.PostalCode);
                            // Bing point coordinates are ordered latitude first, then longitude.
                            cust.Latitude = loc.Point.Coordinates[0];
                            cust.Longitude = loc.Point.Coordinates[1];

                            // Reset after the fields are written, because a match makes the
                            // address current again.
                            _addressChangedNoAddressMatch = false;

                            OnHomeAddressChange(this);
                        }
                        else
                        {
                            MessageBox.Show("Address not found.", "Address Control", MessageBoxButton.OK);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Address not found.", "Address Control", MessageBoxButton.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Geocode Error", MessageBoxButton.OK);
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Geocodes with three outcomes. Exactly one resource set holding one resource is applied
        /// directly. One set with several resources fills cboAddressCandidates and slides that list
        /// in over the address fields so the user can pick. Anything else, including no resources,
        /// reports Address not found. Missing address parts become empty strings, and a non-200
        /// status ends without a message.
        /// </summary>
        async void ProcessGeoRequestWithCandidates(BaseRestRequest request)
        {
            Cursor = System.Windows.Input.Cursors.Arrow;

            try
            {
                Response response = await ServiceManager.GetResponseAsync(request);
                if (response.StatusCode == 200)
                {
                    if (response.ResourceSets.Count() == 1 && response.ResourceSets[0].Resources.Count()==1)
                    {
                        var loc = (Location)response.ResourceSets[0].Resources[0];

                        Customer cust = (Customer)this.DataContext;

                        cust.Address = (loc.Address.AddressLine==null)? string.Empty : loc.Address.AddressLine.ToUpper();
                        cust.City = (loc.Address.Locality == null) ? string.Empty : loc.Address.Locality.ToUpper();
                        cust.State = (loc.Address.AdminDistrict == null) ? string.Empty : loc.Address.AdminDistrict.ToUpper();
                        cust.Zip = (loc.Address.PostalCode == null) ? string.Empty : UtilTool.ParsePostalCode(loc.Address.PostalCode);
                        cust.Latitude = loc.Point.Coordinates[0];
                        cust.Longitude = loc.Point.Coordinates[1];

                        _addressChangedNoAddressMatch = false;

                        OnHomeAddressChange(this);

                        return;
                    }

                    if (response.ResourceSets.Count() == 1 && response.ResourceSets[0].Resources.Count() > 1)
                    {
                        // The Location resources themselves become the items, and
                        // cboAddressCandidates_SelectionChanged casts them back.
                        this.cboAddressCandidates.ItemsSource = response.ResourceSets[0].Resources;
                        borderAddressCandidates.Opacity = 0;
                        // Made visible at zero opacity so StoryboardAddressesIn can fade it in;
                        // its Completed handler then collapses borderAddress.
                        borderAddressCandidates.Visibility = Visibility.Visible;
                        StoryboardAddressesIn.Completed += StoryboardAddressesIn_Completed;
                        StoryboardAddressesIn.Begin();
                        return;
                    }

                    MessageBox.Show("Address not found.", "Address Control", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Geocode Error", MessageBoxButton.OK);
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Starts a candidate geocode when any of city, state or zip is non-empty; the street may
        /// be empty. The city adds its trailing comma only when present. So 1 MAIN ST with no city,
        /// State IL and Zip 62701 gives "1 MAIN ST,IL,62701", while City SPRINGFIELD gives "1 MAIN
        /// ST,SPRINGFIELD,IL,62701".
        /// </summary>
        public void AddressMatchHomeAddressWithCandidates()
        {
            Customer cust = (Customer)this.DataContext;

            if (cust.City != null && cust.City.Length > 0  || cust.State != null && cust.State.Length > 0 || cust.Zip != null && cust.Zip.Length > 0)
            {
                string address = (cust.Address + "," + (string.IsNullOrEmpty(cust.City) ? string.Empty :  cust.City +",") + cust.State + "," + cust.Zip);

                var request = new GeocodeRequest
                {
                    Query = address,
                    IncludeIso2 = true,
                    IncludeNeighborhood = true,
                    MaxResults = 5,
                    BingMapsKey = ((App)Application.Current).BingMapKey,
                };
                ProcessGeoRequestWithCandidates(request);
                // Same ordering as in AddressMatchHomeAddress: ProcessGeoRequestWithCandidates sets Arrow
                // before its first await, so Wait must follow the call.
                Cursor = System.Windows.Input.Cursors.Wait;

                // Cleared when the request is sent rather than when it resolves. The success paths
                // clear it again, and a failed or ambiguous lookup leaves it false.
                _addressChangedNoAddressMatch = false;
            }
        }

        /// <summary>
        /// Detaches itself so each Begin adds exactly one handler, then hides the address fields
        /// that the candidate list now covers.
        /// </summary>
        private void StoryboardAddressesIn_Completed(object sender, EventArgs e)
        {
            StoryboardAddressesIn.Completed -= StoryboardAddressesIn_Completed;

            borderAddress.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Applies this customer's funding source and default driver to the combos, makes the
        /// funding panel visible and, with notifications enabled, sets the address summary. An id
        /// of 0, a missing id or an unmatched id clears the funding selection.
        /// </summary>
        private void SetSelection()
        {
            this.stackPanelFundingSource.Visibility = Visibility.Visible;
            Customer cust = (Customer)this.DataContext;

            if (cust != null && cust.FundingSourceId.HasValue && cust.FundingSourceId != 0)
            {
                try
                {
                    // FirstOrDefault gives null when the id is absent from the list, for example a
                    // payee source, which SetupFundingSource filters out. A null ItemsSource makes
                    // Where throw, and the catch also turns that into no selection.
                    var answer = ((IEnumerable<FundingSource>)cboFundingCustomerSource.ItemsSource).Where(x => x.FundingSourceId == cust.FundingSourceId).FirstOrDefault();
                    
                    if (answer != null)
                    {
                        cboFundingCustomerSource.SelectedItem = answer;
                    }
                    else
                    {
                        cboFundingCustomerSource.SelectedItem = null;
                    }
                }
                catch
                {
                    cboFundingCustomerSource.SelectedItem = null;
                }
            }
            else
            {
                cboFundingCustomerSource.SelectedItem = null;
            }

            if (this._stackPanelDefaultDriver.Visibility==Visibility.Visible && cust!=null && cust.DefaultDriverId.HasValue && cust.DefaultDriverId != 0)
            {
                try
                {
                    // Single throws when the driver is not in the list, such as an inactive driver
                    // filtered out in SetupFundingSource, or when ItemsSource is null. The catch
                    // leaves the current selection in place.
                    var answer = ((IEnumerable<NEmployee>)cboDefaultDriver.ItemsSource).Where(x => x.EmployeeId == cust.DefaultDriverId).Single();

                    cboDefaultDriver.SelectedItem = answer;
                }
                catch
                {
                    //do nothing; leave array empty
                }
            }
            else
            {
                cboDefaultDriver.SelectedItem = null;
            }

            if (cust!=null && ((App)(Application.Current)).ClientData.IsNotificationsEnabled)
            {
                if (cust.CustomerId != 0)
                {
                    // Saved customers get a one-line summary, for example "1 MAIN ST, SPRINGFIELD,
                    // IL, 62701", which also heads the change history window; unsaved customers
                    // get a prompt instead.
                    cust.AddressSummary = cust.Address + ", " + cust.City + ", " + cust.State + ", " + cust.Zip;

                    FormatNotificationCheckboxes();
                }
                else
                {
                    cust.AddressSummary = "Select a trip below";
                }
            }
        }

        /// <summary>
        /// Shows the client-wide notification switches and this customer's preferences. Each
        /// channel checkbox is enabled only when its global switch is on, with a styled indicator
        /// and Globally Enabled or Globally Disabled text. DataContext must hold a customer,
        /// because the opt-out lines dereference it; each caller checks that first.
        /// </summary>
        private void FormatNotificationCheckboxes()
        {
            Customer cust = (Customer)this.DataContext;

            checkBoxNoteEmail.IsEnabled = (((App)(Application.Current)).ClientData.EmailNotify);
            buttonEmailEnabled.Style = (((App)(Application.Current)).ClientData.EmailNotify) ?
                (Style)((App)(Application.Current)).Resources["ButtonGreenCheck"] : (Style)((App)(Application.Current)).Resources["ButtonDeleteTrip"];

            textBlockEmailEnabled.Text = (((App)(Application.Current)).ClientData.EmailNotify) ? "Globally Enabled" : "Globally Disabled";

            checkBoxNoteTxt.IsEnabled = (((App)(Application.Current)).ClientData.TextNotify);
            buttonTextEnabled.Style = (((App)(Application.Current)).ClientData.TextNotify) ?
                (Style)((App)(Application.Current)).Resources["ButtonGreenCheck"] : (Style)((App)(Application.Current)).Resources["ButtonDeleteTrip"];

            textBlockTextEnabled.Text = (((App)(Application.Current)).ClientData.TextNotify) ? "Globally Enabled" : "Globally Disabled";

            checkBoxNoteTelephone.IsEnabled = (((App)(Application.Current)).ClientData.VoiceNotify);
            buttonVoiceEnabled.Style = (((App)(Application.Current)).ClientData.VoiceNotify) ?
                (Style)((App)(Application.Current)).Resources["ButtonGreenCheck"] : (Style)((App)(Application.Current)).Resources["ButtonDeleteTrip"];

            textBlockVoiceEnabled.Text = (((App)(Application.Current)).ClientData.VoiceNotify) ? "Globally Enabled" : "Globally Disabled";

            // Without proximity alerts, the same-day controls are hidden rather than styled;
            // Loaded has already disabled checkBoxNoteTxtSD in that case.
            if (((App)(Application.Current)).ClientData.IsProximityAlertsEnabled)
            {
                checkBoxNoteTxtSD.IsEnabled = (((App)(Application.Current)).ClientData.AtrNotify);
                buttonSameDayEnabled.Style = (((App)(Application.Current)).ClientData.AtrNotify) ?
                    (Style)((App)(Application.Current)).Resources["ButtonGreenCheck"] : (Style)((App)(Application.Current)).Resources["ButtonDeleteTrip"];

                textBlockSameDayEnabled.Text = (((App)(Application.Current)).ClientData.AtrNotify) ? "Globally Enabled" : "Globally Disabled";
            }
            else
            {
                buttonSameDayEnabled.Visibility = Visibility.Collapsed;
                textBlockSameDayEnabled.Visibility = Visibility.Collapsed;
                checkBoxNoteTxtSD.Visibility = Visibility.Collapsed;
            }

            buttonOptOut.Style = (!cust.OptOutNotification) ? 
                    (Style)((App)(Application.Current)).Resources["ButtonGreenCheck"] : (Style)((App)(Application.Current)).Resources["ButtonDeleteTrip"];

            textBlockOptOut.Text = (cust.OptOutNotification) ? "Opt Out of ALL Notifications" : "Notifications Enabled";

            // SetCurrentValue changes the displayed state without replacing any binding on
            // IsChecked, which a direct assignment would do. The channel boxes show the inverse of
            // the Inactive flags, so TextNotifyInactive false shows as checked.
            checkBoxNoteOptOut.SetCurrentValue(ToggleButton.IsCheckedProperty, cust.OptOutNotification);
            checkBoxNoteEmail.SetCurrentValue(ToggleButton.IsCheckedProperty, !cust.EmailNotifyInactive);
            checkBoxNoteTxt.SetCurrentValue(ToggleButton.IsCheckedProperty, !cust.TextNotifyInactive);
            checkBoxNoteTelephone.SetCurrentValue(ToggleButton.IsCheckedProperty, !cust.VoiceNotifyInactive);
            checkBoxNoteTxtSD.SetCurrentValue(ToggleButton.IsCheckedProperty, cust.SameDayATR);
        }

        #region parent event handlers

        #region MiscellaneousEventHandlers
        /// <summary>
        /// Writes the chosen space type code back to the customer; a cleared selection leaves
        /// SpaceType as it was.
        /// </summary>
        private void cboSpace_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Customer cust = (Customer)this.DataContext;

            var answer = cboSpace.SelectedItem;

            if (answer != null)
            {
                var spaceType=(NSpaceType)answer;
                cust.SpaceType = spaceType.SpaceType;
            }

        }
        /// <summary>
        /// Refills the combo from the active SpaceTypes when it is empty as it gains focus.
        /// </summary>
        private void cboSpace_GotFocus(object sender, RoutedEventArgs e)
        {
            if (cboSpace.Items==null || cboSpace.Items.Count==0)
                cboSpace.ItemsSource = ((App)Application.Current).SpaceTypes.Where(x => x.Inactive == false).OrderBy(x => x.Description).ToList();

        }

        #endregion

        private void btnAddressSearch_Click(object sender, RoutedEventArgs e)
        {
            AddressMatchHomeAddressWithCandidates();
        }

        /// <summary>
        /// Applies a picked candidate just as a single match would, raises OnHomeAddressChange and
        /// slides the address fields back in; StoryboardAddressesOut_Completed then collapses the
        /// candidate list.
        /// </summary>
        private void cboAddressCandidates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Candidates are the Bing Location resources from ProcessGeoRequestWithCandidates.
            Location loc = (Location)cboAddressCandidates.SelectedItem;

            if (loc!=null)
            {
                SVModel.Customer cust = (SVModel.Customer)this.DataContext;

                cust.Address = (string.IsNullOrEmpty(loc.Address.AddressLine)) ? string.Empty : loc.Address.AddressLine.ToUpper();
                cust.City = (string.IsNullOrEmpty(loc.Address.Locality)) ? string.Empty : loc.Address.Locality.ToUpper();
                cust.State = (string.IsNullOrEmpty(loc.Address.AdminDistrict)) ? string.Empty : loc.Address.AdminDistrict.ToUpper();
                cust.Zip = UtilTool.ParsePostalCode(loc.Address.PostalCode);
                cust.Latitude = loc.Point.Coordinates[0];
                cust.Longitude = loc.Point.Coordinates[1];

                // The writes above run with the normal cursor, so cust_PropertyChanged has just
                // set the flag. It is cleared here because the address now comes from a match.
                _addressChangedNoAddressMatch = false;

                OnHomeAddressChange(this);

                borderAddress.Opacity = 0;
                borderAddress.Visibility = Visibility.Visible;
                StoryboardAddressesOut.Completed += StoryboardAddressesOut_Completed;
                StoryboardAddressesOut.Begin();
            }
        }

        /// <summary>
        /// Only a non-null selection is written back, so clearing the combo in SetCustomerLanguage
        /// leaves LanguageCode unchanged.
        /// </summary>
        private void cboLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TwilioLanguageCodes lang = (TwilioLanguageCodes)cboCustomerLanguage.SelectedItem;

            if (lang!=null)
            {
                Customer cust = (Customer)this.DataContext;
                cust.LanguageCode = lang.Code;
            }
        }

        /// <summary>
        /// Mirrors StoryboardAddressesIn_Completed: it detaches itself and hides the candidate list
        /// once the address fields are back.
        /// </summary>
        private void StoryboardAddressesOut_Completed(object sender, EventArgs e)
        {
            StoryboardAddressesOut.Completed -= StoryboardAddressesOut_Completed;
            borderAddressCandidates.Visibility = Visibility.Collapsed;
        }

        #region report events
        /// <summary>
        /// Opens the change log for this customer as a modal dialog, headed by the name and the
        /// address summary.
        /// </summary>
        private void buttonCustHistory_Click(object sender, RoutedEventArgs e)
        {
            Customer cust = (Customer)this.DataContext;

            ChangesChildWindow changesWindow = new ChangesChildWindow();
            changesWindow.ObjectId = cust.CustomerId;
            changesWindow.HeaderText = cust.NameSummary + "\r\n" + cust.AddressSummary;
            changesWindow.Table = ChangeLog.ETableName.Customer;

            changesWindow.ShowDialog();
        }

        /// <summary>
        /// Shows the returned change rows as the window's DataContext, and restores the Arrow
        /// cursor before the modal dialog blocks.
        /// </summary>
        void getHistoryProxy_GetChangeDetail1Completed(object sender, GetChangeDetail1CompletedEventArgs e)
        {
            Customer cust = (Customer)this.DataContext;

            ChangesChildWindow changesWindow = new ChangesChildWindow();
            changesWindow.HeaderText = cust.NameSummary + "\r\n" + cust.AddressSummary;
            changesWindow.DataContext = e.Result.ToList();

            this.Cursor = System.Windows.Input.Cursors.Arrow;
            changesWindow.ShowDialog();
        }

        #endregion

        #region AuthorizationIssuesPopup functions

        /// <summary>
        /// The issue dates act as a link only for saved customers, those whose CustomerId is not 0.
        /// </summary>
        private void textBlockIssueDates_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.DataContext != null && ((Customer)this.DataContext).CustomerId != 0)
            {
                this.Cursor = System.Windows.Input.Cursors.Hand;
                textBlockIssueDates.TextDecorations = System.Windows.TextDecorations.Underline;
            }
        }

        private void textBlockIssueDates_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.DataContext != null && ((Customer)this.DataContext).CustomerId != 0)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                textBlockIssueDates.TextDecorations = null;
            }
        }

        /// <summary>
        /// Opens the authorisation picker for the bound customer; unsaved customers get no window.
        /// </summary>
        private void textBlockIssueDates_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.DataContext != null && ((Customer)this.DataContext).CustomerId != 0)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                textBlockIssueDates.TextDecorations = null;

                var childWindow = new AuthSelectChildWindow()
                {
                    Customer = (Customer)this.DataContext,
                };

                childWindow.ShowDialog();
            }
        }

        #endregion

        /// <summary>
        /// A cleared selection is not written back, so buttonNullDefaultDriver_Click is the way to
        /// remove a default driver.
        /// </summary>
        private void cboDefaultDriver_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NEmployee driver = (NEmployee)((ComboBox)sender).SelectedItem;
            Customer cust = (Customer)this.DataContext;

            if (driver != null)
            {
                cust.DefaultDriverId = driver.EmployeeId;
            }
        }

        private void buttonNullDefaultDriver_Click(object sender, RoutedEventArgs e)
        {
            Customer cust = (Customer)this.DataContext;
            if (cust != null)
            {
                // The id is cleared before the selection, and cboDefaultDriver_SelectionChanged
                // ignores a null selection, so the id stays null.
                cust.DefaultDriverId = null;
                cboDefaultDriver.SelectedItem = null;
            }

        }

        private void buttonNullDefaultDriver_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void buttonNullDefaultDriver_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        #region movement among screens
        /// <summary>
        /// Reverses tbMore_MouseLeftButtonUp. grid1 returns to its normal margin at zero opacity so
        /// StoryboardOtherOut can fade it back in, and the handler attached here collapses gridMore
        /// afterwards.
        /// </summary>
        private void btnBackFromOther_Click(object sender, RoutedEventArgs e)
        {
            this.StoryboardOtherOut.Completed += StoryboardOtherOut_Completed;
            this.grid1.Visibility = Visibility.Visible;
            this.grid1.Opacity = 0;
            this.grid1.Margin = new Thickness(0);
            this.StoryboardOtherOut.Begin();
        }

        /// <summary>
        /// Detaches itself so each Begin runs it once, then hides the More panel and makes grid1
        /// fully opaque.
        /// </summary>
        private void StoryboardOtherOut_Completed(object sender, EventArgs e)
        {
            this.StoryboardOtherOut.Completed -= StoryboardOtherOut_Completed;
            this.gridMore.Visibility = Visibility.Collapsed;
            this.gridMore.Opacity = 0;
            this.grid1.Opacity = 1;
        }

        private void tbMore_MouseEnter(object sender, MouseEventArgs e)
        {
            tbMore.TextDecorations = System.Windows.TextDecorations.Underline;
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void tbMore_MouseLeave(object sender, MouseEventArgs e)
        {
            tbMore.TextDecorations = null;
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Shows the More panel at zero opacity with its detail view visible, then starts
        /// StoryboardOtherIn; the completion step moves grid1 out of the way.
        /// </summary>
        private void tbMore_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            gridMore.Visibility = Visibility.Visible;
            this.gridMore.Opacity = 0;
            this.gridMoreDetail.Opacity = 1;
            gridMoreDetail.Visibility = Visibility.Visible;
            StoryboardOtherIn.Completed += StoryboardOtherIn_Completed;
            StoryboardOtherIn.Begin();
        }

        private void StoryboardOtherIn_Completed(object sender, EventArgs e)
        {
            StoryboardOtherIn.Completed -= StoryboardOtherIn_Completed;

            this.gridMore.Opacity = 1;
            this.grid1.Visibility = Visibility.Collapsed;
            this.grid1.Opacity = 0;
            // A left margin of -1024 shifts grid1 1024 units to the left; SetCustomer and
            // btnBackFromOther_Click reset it to 0.
            this.grid1.Margin = new Thickness(-1024, 0, 0, 0);
        }

        private void btnBackFromOther_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void btnBackFromOther_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Flips Handled while a lookup is pending, so a key not yet handled is swallowed and the
        /// text cannot change under the outstanding request.
        /// </summary>
        private void autoCommonLocLookup_KeyDown(object sender, KeyEventArgs e)
        {
            if (_bLookingForCommonAddresses)
            {
                e.Handled = !e.Handled;

            }
        }

        private void autoCommonLocLookup_KeyUp(object sender, KeyEventArgs e)
        {
            // With fewer than three characters, or a request already pending, the suggestions are
            // cleared and the drop-down closed instead of searching.
            if (_bLookingForCommonAddresses || autoCommonLocLookup.Text.Length<3)
            {
                this.autoCommonLocLookup.ItemsSource = null;
                tbCommonLocations.Text = "Common Location Lookup";
                autoCommonLocLookup.IsDropDownOpen = false;
                return;
            }

            // Arrow keys move through the open suggestions and must not start a new search.
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                return;
            }

            // The callback runs later through debounceTimer, with the 500 interval and
            // ApplicationIdle priority. It therefore clears the list and rechecks the length
            // against the text as it stands at that time.
            debounceTimer.Debounce(500, 
                                   parm =>
                                   {
                                       this.autoCommonLocLookup.ItemsSource = null;

                                       if (autoCommonLocLookup.Text.Length < 3)
                                       {
                                           tbCommonLocations.Text = "Common Location Lookup";
                                           autoCommonLocLookup.IsDropDownOpen = false;
                                           return;
                                       }

                                       // Marks the request as pending before it is sent; the
                                       // completed handler clears the mark on success and on
                                       // failure alike.
                                       _bLookingForCommonAddresses = true;
                                       _strLookingForCommonAddressHint = autoCommonLocLookup.Text;
                                       this.Cursor = System.Windows.Input.Cursors.Wait;
                                       // Each search uses a new service client with its own
                                       // completed handler.
                                       var proxy = ((App)Application.Current).GetSVServiceClient();
                                       proxy.GetUniqueAppointmentLocationsWithHintCompleted += client_GetUniqueAppointmentLocationsWithHintCompleted;
                                       proxy.GetUniqueAppointmentLocationsWithHintAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, autoCommonLocLookup.Text);
                                   },
                                   null, 
                                   System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                                   null);
        }

        /// <summary>
        /// Ends the pending lookup whatever the outcome. On success, the results feed the drop-down
        /// and the label shows their count, for example "Common Location Lookup (4)" for four
        /// locations. On error or cancel, only the label and the cursor are reset.
        /// </summary>
        private void client_GetUniqueAppointmentLocationsWithHintCompleted(object sender, GetUniqueAppointmentLocationsWithHintCompletedEventArgs e)
        {
            _bLookingForCommonAddresses = false;
            _strLookingForCommonAddressHint = string.Empty;
            if (e.Error != null || e.Cancelled)
            {
                tbCommonLocations.Text = "Common Location Lookup";
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            autoCommonLocLookup.ItemsSource = e.Result;
            _selectedCommonLoc = false;
            tbCommonLocations.Text = "Common Location Lookup (" + e.Result.Count.ToString() + ")";
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Copies every field of the picked location onto the customer, coordinates included.
        /// _selectedCommonLoc is true during the copy so cust_PropertyChanged does not mark the
        /// address unmatched, since the coordinates come with the location. OnHomeAddressChange is
        /// raised even when the selection was cleared.
        /// </summary>
        private void autoCommonLocLookup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NAddressLocation location = (NAddressLocation)autoCommonLocLookup.SelectedItem;

            if (location!=null)
            {
                _selectedCommonLoc = true;
                Customer cust = (Customer)this.DataContext;
                cust.Address = location.Address;
                cust.Address1 = location.Address1;
                cust.City = location.City;
                cust.State = location.State;
                cust.Zip = location.Zip;
                cust.LocationName = location.LocationName;
                cust.Latitude = location.Latitude;
                cust.Longitude = location.Longitude;
                _selectedCommonLoc = false;
            }
            OnHomeAddressChange(this);
        }

        /// <summary>
        /// Lets a saved customer switch from the location name display to the lookup.
        /// </summary>
        private void btnShowLocationSearch_Click(object sender, RoutedEventArgs e)
        {
            this.stackPanelLocLookup.Visibility = Visibility.Visible;
            this.stackPanelLocName.Visibility = Visibility.Collapsed;
            _selectedCommonLoc = false;
        }

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = System.Windows.TextDecorations.Underline;
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = null;
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }



        #endregion

        #region Notification functions
        /// <summary>
        /// Fades the notification settings in over the More detail panel, and sbNoteIn_Completed
        /// then collapses the detail panel. The storyboard is read from this control's own
        /// Resources rather than found with TryFindResource.
        /// </summary>
        private void btnNotificationSetup_Click(object sender, RoutedEventArgs e)
        {
            this.gridMoreDetail.Opacity = 100;
            this.gridNotifications.Visibility = Visibility.Visible;
            this.gridNotifications.Opacity = 0;

            Storyboard s = (Storyboard)this.Resources["StoryboardNoteIn"];

            s.Completed += sbNoteIn_Completed;
            s.Begin();
        }

        /// <summary>
        /// Detaches itself, then hides the detail panel that the notifications grid now covers.
        /// </summary>
        private void sbNoteIn_Completed(object sender, EventArgs e)
        {
            Storyboard s = (Storyboard)this.Resources["StoryboardNoteIn"];
            s.Completed -= sbNoteIn_Completed;

            this.gridMoreDetail.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This overload and the routed one below share a body, serving a mouse-button event and a
        /// click event. Each shows the detail panel at zero opacity and runs StoryboardNoteOut,
        /// whose completion collapses the notifications grid.
        /// </summary>
        private void btnBackFromNotification_Click(object sender, MouseButtonEventArgs e)
        {
            this.gridMoreDetail.Visibility = Visibility.Visible;
            this.gridMoreDetail.Opacity = 0;

            Storyboard s = (Storyboard)this.Resources["StoryboardNoteOut"];
            s.Completed += sbNoteOut_Completed;
            s.Begin();
        }

        private void sbNoteOut_Completed(object sender, EventArgs e)
        {
            this.gridNotifications.Visibility = Visibility.Collapsed;
            Storyboard s = (Storyboard)this.Resources["StoryboardNoteOut"];
            s.Completed -= sbNoteOut_Completed;
        }

        private void btnBackFromNotification_Click(object sender, RoutedEventArgs e)
        {
            this.gridMoreDetail.Visibility = Visibility.Visible;
            this.gridMoreDetail.Opacity = 0;

            Storyboard s = (Storyboard)this.Resources["StoryboardNoteOut"];
            s.Completed += sbNoteOut_Completed;
            s.Begin();
        }

        /// <summary>
        /// After a customer update, requests that customer again using the id returned in e.Result.
        /// </summary>
        private void client_UpdateCustomerCompleted(object sender, UpdateCustomerCompletedEventArgs e)
        {
            SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetSpecificCustomerCompleted += client_GetSpecificCustomerCompleted;
            proxy.GetSpecificCustomerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, e.Result);
        }

        private void client_GetSpecificCustomerCompleted(object sender, GetSpecificCustomerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Any notification checkbox change re-runs FormatNotificationCheckboxes, which resets each
        /// box's IsChecked from the customer's flags.
        /// </summary>
        private void checkBoxNote_Checked(object sender, RoutedEventArgs e)
        {
            if (((Customer)this.DataContext) != null)
                FormatNotificationCheckboxes();
        }
        #endregion

        /// <summary>
        /// Leaves the candidate list by blanking the address and setting latitude and longitude to
        /// 0. It raises OnHomeAddressChange so listeners see the blank address, then slides the
        /// address fields back in.
        /// </summary>
        private void btnBackFromMultipleAddressMatch_Click(object sender, RoutedEventArgs e)
        {
            Customer cust = (Customer)this.DataContext;

            cust.Address = string.Empty;
            cust.City = string.Empty;
            cust.State = string.Empty;
            cust.Zip = string.Empty;
            cust.Latitude = 0;
            cust.Longitude = 0;

            _addressChangedNoAddressMatch = false;

            OnHomeAddressChange(this);
            
            borderAddress.Opacity = 0;
            borderAddress.Visibility = Visibility.Visible;
            StoryboardAddressesOut.Completed += StoryboardAddressesOut_Completed;
            StoryboardAddressesOut.Begin();
        }

        #endregion

        /// <summary>
        /// Signature of OnHomeAddressChange; every raise in this control passes the control itself
        /// as the sender.
        /// </summary>
        public delegate void HomeAddressChange(object sender);
    }
}
