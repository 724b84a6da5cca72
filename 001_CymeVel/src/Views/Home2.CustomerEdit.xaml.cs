/*
 * Covers the customer side of the Home2 page: creating, checking, saving and deleting passengers,
 * finding them by name or number, and building blank appointment and return trips for the loaded
 * customer. Saving runs ValidateCustomer and then an async UpdateCustomer call, whose completion
 * asks GetSpecificCustomer for the stored record using the key the service returned.
 * SetupNewTripForSelectedCustomer builds one or two SchTrip objects from the customer's home
 * address, funding source and space type, draws the first on the map and passes the list to
 * CreateChargeTabItems and SetTripForEdit. Page flags such as
 * _bIgnoreSpaceTypeCountPropertyChange, _ignoreTimeChange and _bIgnoreEventChanges are set before
 * a batch of programmatic updates and cleared right after, so they are true only while those
 * updates run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.User_Controls;
using Microsoft.Win32;
using SchAlgoLib;
using SchAlgoLib.Model;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Home2.xaml
    /// </summary>
    public partial class Home2 : Page
    {
        

        /// <summary>
        /// Resets the trip-entry controls and builds new trips for the customer in ucPatientInfo.
        /// The radio buttons decide what is built. Round trip builds both an appointment trip and a
        /// return trip. The appointment trip type alone builds only the first, and the return trip
        /// type alone builds only the second. For example, with radioRoundTrip checked,
        /// aNewTripList ends up with two trips, appointment first.
        /// </summary>
        private void SetupNewTripForSelectedCustomer()
        {
            stackPanelApptTime.Visibility = Visibility.Visible;
            stackPanelTripType.Visibility = Visibility.Collapsed;
            timePickerReturn.IsEnabled = true;

            // Dispatcher.Invoke runs each clear on the picker's own UI thread and waits for it to
            // finish, so all three pickers are empty before the next step.
            timePickerAppt.Dispatcher.Invoke( new Action( ( ) => 
            {
                timePickerAppt.Value = null;
            } ) );

            timePickerPickup.Dispatcher.Invoke( new Action( ( ) =>
            {
                timePickerPickup.Value = null;
            } ) );

            timePickerReturn.Dispatcher.Invoke( new Action( ( ) =>
            {
                timePickerReturn.Value = null;
            } ) );

            checkBoxWillCall.Visibility = Visibility.Visible;
            checkBoxWillCall.IsChecked = false;
            mapMain.mapLayerCustLoc.Children.Clear();

            if (_bTripDetailVisible && borderCommonLocs.Visibility == Visibility.Collapsed)
                FadeOutCommonLoc( );

            // The ignore flag is held true only while every shared count in App.SpaceTypeCountList
            // is set to null, and it is cleared as soon as the loop ends.
            _bIgnoreSpaceTypeCountPropertyChange = true;
            foreach (NSpaceTypeCount spaceCount in ((App)Application.Current).SpaceTypeCountList)
            {
                spaceCount.Count = null;
            }
            _bIgnoreSpaceTypeCountPropertyChange = false;

            radioOneWay.Visibility = radioRoundTrip.Visibility = Visibility.Visible;

            calendarTripDate.IsEnabled = true;

            textBlockCalendarComment.Text = "If you want this trip to be recurring on a weekly basis, specify the days of the week.";
            autoCommonLocLookup.Text = string.Empty;
            autoCommonLocLookup.ItemsSource = null;
            timePickerReturn.Dispatcher.Invoke(new Action(() =>
            {
                timePickerReturn.Value = null;
            }));            

            if (cboRecentLocs.SelectedItem != null)
            {
                NAddressLocation address = (NAddressLocation)(cboRecentLocs.SelectedItem);
            }
            else if (autoCommonLocLookup.SelectedItem != null)
            {
                NAddressLocation address = (NAddressLocation)(cboRecentLocs.SelectedItem);
            }

            // Holds whichever trips get built, appointment first and return second, and that order
            // is the order CreateChargeTabItems receives them in.
            List<SchTrip> aNewTripList = new List<SchTrip>();

            stackPanelApptTime.Visibility = stackPanelReturnTime.Visibility = Visibility.Visible;

            SchTrip newPickupTrip = null;
            SchTrip newReturnTrip = null;
            // This stays null if the customer has no funding source id or the id is not a key of
            // FundingSourceDict. The empty catch swallows the exception from .Value or from the
            // dictionary lookup, and then neither trip copies ClientCode into AuthorizationNumber.
            SVModel.FundingSource curFundingSource = null;

            // The code below dereferences cust without a null check, so a customer must already be
            // loaded into ucPatientInfo.
            SVModel.Customer cust = (SVModel.Customer)ucPatientInfo.DataContext;

            try
            {
                curFundingSource = ((App)Application.Current).FundingSourceDict[cust.FundingSourceId.Value];
            }
            catch { }

            if (radioRoundTrip.IsChecked == true || radioTripTypeAppt.IsChecked == true)
            {
                // FromDate is today and ToDate is DateTime.MaxValue, which gives an open-ended
                // range. ServiceDate reads calendarTripDate.SelectedDate.Value, so a date must be
                // selected. Guid.Empty is the value that calendarTripDate_SelectedDatesChanged
                // checks before re-running DOWCheckChange for the displayed trip.
                newPickupTrip = new SchTrip();
                newPickupTrip.FromDate = DateTime.Today;
                newPickupTrip.ToDate = DateTime.MaxValue;
                // A customer with no funding source gets 0 rather than null on the trip.
                newPickupTrip.FundingSourceId = cust.FundingSourceId == null ? 0 : cust.FundingSourceId.Value;

                if (curFundingSource != null && curFundingSource.CopyClientCodeToAuth)
                    newPickupTrip.AuthorizationNumber = cust.ClientCode;

                newPickupTrip.TheTripType = RunEventEnum.TripType.Appointment;
                newPickupTrip.TripGUID = System.Guid.Empty;
                newPickupTrip.ServiceDate = calendarTripDate.SelectedDate.Value;
                newPickupTrip.TripCustomer = cust;

                newPickupTrip.PickupEvent.CustomerId = cust.CustomerId;
                newPickupTrip.PickupEvent.EventName = cust.NameSummary + " - Pickup Appt.";
                newPickupTrip.PickupEvent.Comment = cust.Comment;
                newPickupTrip.PickupEvent.Phone = cust.Phone;
                // If cust.SpaceType is null or not a key in SpaceTypeDictionary, the catch leaves
                // the event's space type as it was.
                try { newPickupTrip.PickupEvent.SpaceType = App.Current.SpaceTypeDictionary[cust.SpaceType].SpaceType; }
                catch { }

                if (!string.IsNullOrEmpty(cust.ServiceLevel))
                    newPickupTrip.ServiceLevel = cust.ServiceLevel;

                // The home address is copied only when both coordinates are nonzero, the same rule
                // ValidateCustomer uses for a matched address. For the appointment trip, home is
                // the pickup point, so the dropoff location is left for the user to choose.
                if (cust.Latitude != 0 && cust.Longitude != 0)
                {
                    newPickupTrip.PickupEvent.EventLocation.LocationName = string.IsNullOrEmpty(cust.LocationName) ? string.Empty :cust.LocationName;
                    newPickupTrip.PickupEvent.EventLocation.Address = cust.Address;
                    newPickupTrip.PickupEvent.EventLocation.Address1 = cust.Address1;
                    newPickupTrip.PickupEvent.EventLocation.City = cust.City;
                    newPickupTrip.PickupEvent.EventLocation.Latitude = cust.Latitude;
                    newPickupTrip.PickupEvent.EventLocation.Longitude = cust.Longitude;
                    newPickupTrip.PickupEvent.EventLocation.State = cust.State;
                    newPickupTrip.PickupEvent.EventLocation.Zip = cust.Zip;
                }

                newPickupTrip.DropoffEvent.EventName = cust.NameSummary + " - Dropoff Appt.";
                // The chained assignment gives the pickup and dropoff events the same space type,
                // repeating the earlier pickup assignment.
                try { newPickupTrip.PickupEvent.SpaceType = newPickupTrip.DropoffEvent.SpaceType = App.Current.SpaceTypeDictionary[cust.SpaceType].SpaceType; }
                catch { }
            }

            if (radioRoundTrip.IsChecked == true || radioTripTypeReturn.IsChecked == true)
            {
                newReturnTrip = new SchTrip();

                newReturnTrip.FundingSourceId = cust.FundingSourceId == null ? 0 : cust.FundingSourceId.Value;

                if (curFundingSource != null && curFundingSource.CopyClientCodeToAuth)
                    newReturnTrip.AuthorizationNumber = cust.ClientCode;

                newReturnTrip.TheTripType = RunEventEnum.TripType.Return;
                newReturnTrip.TripGUID = System.Guid.Empty;
                newReturnTrip.ServiceDate = calendarTripDate.SelectedDate.Value;
                newReturnTrip.FromDate = DateTime.Today;
                newReturnTrip.ToDate = DateTime.MaxValue;
                newReturnTrip.TripCustomer = cust;
                // The chained assignment puts the customer id on both events, whereas the
                // appointment trip sets it only on its pickup event.
                newReturnTrip.PickupEvent.CustomerId = newReturnTrip.DropoffEvent.CustomerId = cust.CustomerId;

                // The return trip is the mirror of the appointment trip: the customer's home
                // becomes the dropoff location, and the pickup location stays undefined.
                if (cust.Latitude != 0 && cust.Longitude != 0)
                {
                    newReturnTrip.DropoffEvent.EventLocation.LocationName = string.IsNullOrEmpty(cust.LocationName) ? string.Empty : cust.LocationName;
                    newReturnTrip.DropoffEvent.EventLocation.Address = cust.Address;
                    newReturnTrip.DropoffEvent.EventLocation.Address1 = cust.Address1;
                    newReturnTrip.DropoffEvent.EventLocation.City = cust.City;
                    newReturnTrip.DropoffEvent.EventLocation.Latitude = cust.Latitude;
                    newReturnTrip.DropoffEvent.EventLocation.Longitude = cust.Longitude;
                    newReturnTrip.DropoffEvent.EventLocation.State = cust.State;
                    newReturnTrip.DropoffEvent.EventLocation.Zip = cust.Zip;
                }

                newReturnTrip.DropoffEvent.Comment = cust.Comment;
                newReturnTrip.DropoffEvent.Phone = cust.Phone;
                try { newReturnTrip.DropoffEvent.SpaceType = ((App)Application.Current).SpaceTypeDictionary[cust.SpaceType].SpaceType; }
                catch { }

                if (!string.IsNullOrEmpty(cust.ServiceLevel))
                    newReturnTrip.ServiceLevel = cust.ServiceLevel;

                newReturnTrip.DropoffEvent.EventName = cust.NameSummary + " - Dropoff Return";
                newReturnTrip.PickupEvent.EventName = cust.NameSummary + " - Pickup Return";
                try { newReturnTrip.PickupEvent.SpaceType = newReturnTrip.DropoffEvent.SpaceType = ((App)Application.Current).SpaceTypeDictionary[cust.SpaceType].SpaceType; }
                catch { }
            }

            // Location editing switches to the dropoff side, and the button style is set to match,
            // because for both kinds of new trip that is the side still being decided.
            // UpdateLocLabel then refreshes the label text for that side.
            _curLocType = RunEventEnum.RunEventType.Dropoff;
            btnPickupOrDropoff.Style = (Style)(((App)Application.Current).Resources["DropoffButton"]);
            UpdateLocLabel();

            // Only one trip is drawn: the appointment trip when it exists, otherwise the return
            // trip.
            if (newPickupTrip != null)
                ShowTripOnMap(newPickupTrip, true);
            else if (newReturnTrip != null)
                ShowTripOnMap(newReturnTrip, true);

            if (newPickupTrip != null)
                aNewTripList.Add(newPickupTrip);

            if (newReturnTrip != null)
                aNewTripList.Add(newReturnTrip);

            this.DataContext = null;
            SetTripDetailBackGround();

            // Unlike the clears at the top of the method, this second round runs with
            // _ignoreTimeChange set, and it covers exactly the three synchronous Invoke calls.
            _ignoreTimeChange = true;
            timePickerAppt.Dispatcher.Invoke(new Action(() =>
            {
                timePickerAppt.Value = null;
            }));

            timePickerPickup.Dispatcher.Invoke(new Action(() =>
            {
                timePickerPickup.Value = null;
            }));

            timePickerReturn.Dispatcher.Invoke(new Action(() =>
            {
                timePickerReturn.Value = null;
            }));
            _ignoreTimeChange = false;
            
            // CreateChargeTabItems turns the new trips into charge tabs and returns the trip that
            // SetTripForEdit opens.
            SchTrip aSelectedTrip = CreateChargeTabItems(aNewTripList);
            SetTripForEdit(aSelectedTrip, true);
        }

        /// <summary>
        /// Handles the completion of the request for a customer's earlier trip addresses. On an
        /// error or cancellation, the recent-locations list is emptied and hidden. Otherwise the
        /// result is bound, and the panel is shown only when it holds at least one address; zero
        /// addresses keep it collapsed.
        /// </summary>
        void client_GetCustomerUniqueTripAddressesCompleted(object sender, GetCustomerUniqueTripAddressesCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                cboRecentLocs.ItemsSource = null;
                stackPanelRecentLocs.Visibility = Visibility.Collapsed;
                return;
            }
            cboRecentLocs.ItemsSource = e.Result;
            stackPanelRecentLocs.Visibility = ((IEnumerable<NAddressLocation>)e.Result).Count() == 0 ? Visibility.Collapsed : Visibility.Visible;
            SVModel.Customer cust = (SVModel.Customer)ucPatientInfo.DataContext;
        }

        /// <summary>
        /// Attached to each blank customer in SetupForNewCustomer. Only a "Comment" change does
        /// anything: the new comment is copied into the PickupEvent of the trip behind every charge
        /// tab. Every tab's Content must be a ChargeControl whose DataContext is a SchTrip, or the
        /// cast throws.
        /// </summary>
        void cust_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SVModel.Customer cust = (SVModel.Customer)sender;
            if (e.PropertyName == "FundingSourceId")
            {
            }
            else if (e.PropertyName == "SpaceType")
            {
            }
            else if( e.PropertyName == "Comment")
            {
                foreach (TabItem item in tabControlCharges.Items)
                {
                    ((SchTrip)((ChargeControl)item.Content).DataContext).PickupEvent.Comment = cust.Comment;
                }
            }

        }

        private void btnDeletePatient_Click(object sender, RoutedEventArgs e)
        {
            SVModel.Customer cust = (SVModel.Customer)ucPatientInfo.DataContext;
            // A customer not yet saved (id 0) has nothing to delete.
            if (cust == null || cust.CustomerId == 0)
                return;

            // Deletion needs an OK in the confirmation box. The wait cursor stays until
            // client_DeleteCustomerCompleted restores it.
            if (MessageBox.Show("Delete passenger " + cust.NameSummary + "?", "Delete Passenger", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                Service1Client client = ((App)Application.Current).GetSVServiceClient();
                // The completion handler is attached to this client before the async call starts,
                // so the result comes back to client_DeleteCustomerCompleted.
                client.DeleteCustomerCompleted += client_DeleteCustomerCompleted;
                client.DeleteCustomerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, cust.CustomerId);
                this.Cursor = Cursors.Wait;
            }
        }

        private void client_DeleteCustomerCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // The arrow cursor is restored first, so it comes back on both the error path and the
            // success path. On success, the form is reset to a blank customer.
            this.Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show("Unable to delete passenger: " + e.Error.Message);
                return;
            }
            SetupForNewCustomer();
        }

        private void btnNewPatient_Click(object sender, RoutedEventArgs e)
        {
            SetupForNewCustomer();
        }

        /// <summary>
        /// Puts the page into the state for entering a new customer. If the trip detail is open,
        /// every map layer, the page DataContext and all charge tabs are cleared, and the map
        /// slide-out storyboard starts.
        /// </summary>
        private void SetupForNewCustomer()
        {
            _bAddingNewCust = true;

            if (_bTripDetailVisible)
            {                
                mapMain.mapLayerAll.Children.Clear();
                mapMain.mapLayerSelected.Children.Clear();
                mapMain.mapLayerRoute.Children.Clear();
                mapMain.MapLayerPolygons.Children.Clear();
                mapMain.MapLayerRoute.Children.Clear();
                mapMain.MapLayerLocs.Children.Clear();
                mapMain.MapLayerUnsch.Children.Clear();
                mapMain.MapLayerSchGridHlt.Children.Clear();
                mapMain.MapLayerPUDO.Children.Clear();
                this.DataContext = null;

                tabControlCharges.Items.Clear();
                StoryboardMapSlideOut.Begin();
            }

            if (dgAllTrips.ItemsSource != null)
            {
                // Every trip in the all-trips grid goes back to a normal font weight, and then the
                // grid selection is cleared.
                foreach (SchTrip trip in dgAllTrips.ItemsSource)
                    trip.FntWeight = "Normal";
            }

            dgAllTrips.SelectedItem = null;
            _bIgnoreEventChanges = true;
            // Text fields start as empty strings rather than null, so checks such as
            // FirstName.Length in ValidateCustomer work on the blank customer. CustomerId 0 marks
            // the record as not yet stored: btnDeletePatient_Click returns on 0, and
            // btnSavePatient_Click sets _bAddingNewCust from it.
            SVModel.Customer newCust = new SVModel.Customer()
            {
                ServiceLevel = string.Empty,
                Address = string.Empty,
                Address1 = string.Empty,
                AddressSummary = string.Empty,
                AltContactFirstName = string.Empty,
                AltContactLastName = string.Empty,
                AltContactMiddleName = string.Empty,
                AltContactSalutation = string.Empty,
                City = string.Empty,
                
                CustomerId = 0,
                CustomerName = string.Empty,
                DateOfBirth = null,
                Email = string.Empty,
                Fax = string.Empty,
                FirstName = string.Empty,
                FundingSourceId = null,
                LastName = string.Empty,
                Latitude = 0,
                Longitude = 0,
                MiddleName = string.Empty,
                MobilePhone = string.Empty,
                NameSummary = string.Empty,
                Phone = string.Empty,
                PolicyNumber = string.Empty,
                Salutation = string.Empty,
                SpaceType = string.Empty,
                State = string.Empty,
                Zip = string.Empty,
            };

            ucPatientInfo.SetCustomer ( newCust );
            ucPatientInfo.SetCustomerLanguage(newCust);

            if (mPropertyChangedEventSubscribed)
                newCust.PropertyChanged -= this.cust_PropertyChanged;

            // Each new customer object gets cust_PropertyChanged, so edits to its comment reach
            // the open charge tabs, and the flag records that a subscription exists.
            newCust.PropertyChanged += this.cust_PropertyChanged;
            mPropertyChangedEventSubscribed = true;

            autoCommonLocLookup.SelectedItem = autoCustLookup.SelectedItem = null;
            autoCommonLocLookup.Text = autoCustLookup.Text = string.Empty;

            this.DataContext = null;
            SetTripDetailBackGround();

            btnWillCall.Visibility = borderNewTripButton.Visibility = Visibility.Collapsed;
            
            _bIgnoreEventChanges = false;
        }

        /// <summary>
        /// If the address was edited without running an address match, the user must confirm before
        /// saving. ValidateCustomer then has to pass. The New and Save buttons are hidden while the
        /// request is in flight. In the code shown, only the failure path of
        /// client_UpdateCustomerCompleted makes them visible again.
        /// </summary>
        private void btnSavePatient_Click(object sender, RoutedEventArgs e)
        {
            SVModel.Customer cust = (SVModel.Customer)ucPatientInfo.DataContext;
            bool bContinue = true;
            if (ucPatientInfo.AddressChangedNoAddressMatch)
            {
                MessageBoxResult aResult = MessageBox.Show("You changed the address but have not clicked the 'Find Address' button. The latitude/longitude may not be in the correct location of the address. Continue with save?", string.Empty, MessageBoxButton.OKCancel);
                if (aResult == MessageBoxResult.Cancel)
                    bContinue = false;
            }

            if (bContinue)
            {
                if (ValidateCustomer(cust))
                {
                    btnNewPatient.Visibility = btnSavePatient.Visibility = Visibility.Collapsed;
                    // This is recorded before the call because the customer id is still 0 here for
                    // a customer that has never been saved.
                    _bAddingNewCust = cust.CustomerId == 0;
                    Service1Client client = ((App)Application.Current).GetSVServiceClient();
                    client.UpdateCustomerCompleted += new EventHandler<UpdateCustomerCompletedEventArgs>(client_UpdateCustomerCompleted);
                    client.UpdateCustomerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, cust, ((App)Application.Current).User.Email);    
                }
            }
        }
        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, showing its message and
        /// returning false. FirstName and LastName must be non-null, since their Length is read
        /// directly. A missing address match offers to start one but still returns false, so the
        /// user must click Save again afterwards.
        /// </summary>
        protected bool ValidateCustomer( SVModel.Customer cust )
        {

            if (cust.FirstName.Length == 0 || cust.LastName.Length == 0)
            { 
                MessageBox.Show ( "A first and last name are required", "Validate Customer", MessageBoxButton.OK );
                return false;
            }

            if (cust.Latitude == 0 || cust.Longitude == 0)
            {
                if (MessageBox.Show("A valid home address is required. Attempt address match?", "Validate Customer", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    ucPatientInfo.AddressMatchHomeAddress();
                }
                return false;
            }

            if (cust.SpaceType == null || cust.SpaceType.Length == 0)
            {
                MessageBox.Show("A valid space type is required", "Validate Customer", MessageBoxButton.OK);
                return false;
            }

            if (cust.IsFemale == false && cust.IsMale == false)
            {
                MessageBox.Show("Please specify the gender of the new customer", "Validate Customer", MessageBoxButton.OK);
                return false;
            }

            // When a date of birth is not required, a missing one is filled with a fixed default
            // date. The customer object is changed even if a later check fails.
            if (cust.DateOfBirth == null)
            {
                if (((App)Application.Current).RequireClientDOB)
                {
                    MessageBox.Show("Please specify the date of birth of the new customer", "Validate Customer", MessageBoxButton.OK);
                    return false;
                }
                else
                    cust.DateOfBirth = new DateTime(1900, 1, 1);
            }

            if (string.IsNullOrEmpty(cust.Phone) && ((App)Application.Current).RequireClientPhoneNumber)
            {
                MessageBox.Show("Please specify the phone number of the new customer", "Validate Customer", MessageBoxButton.OK);
                return false;
            }

            // A funding source id of null or 0 is rejected the same way.
            if (cust.FundingSourceId == null || cust.FundingSourceId == 0)
            {
                MessageBox.Show("Please specify the Funding Source of the new customer", "Validate Customer", MessageBoxButton.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// On failure, the message includes the error text when there is one, and the New and Save
        /// buttons come back. On success, e.Result is passed as the lookup argument to
        /// GetSpecificCustomerAsync, and client_GetSpecificCustomerCompleted handles the reply.
        /// </summary>
        private void client_UpdateCustomerCompleted(object sender, UpdateCustomerCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                MessageBox.Show("The customer could not be saved. " + (e.Error != null ? e.Error.Message : string.Empty), "Save Customer", MessageBoxButton.OK);
                btnNewPatient.Visibility = btnSavePatient.Visibility = Visibility.Visible;
                return;
            }
            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetSpecificCustomerCompleted += new EventHandler<GetSpecificCustomerCompletedEventArgs>(client_GetSpecificCustomerCompleted);
            client.GetSpecificCustomerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, e.Result);
        }

        private void autoCustLookup_KeyUp(object sender, KeyEventArgs e)
        {
            // Arrow keys, text shorter than three characters, and text ending in a comma start no
            // search. The length check also keeps the index Text.Length - 1 inside the string.
            _selectionChangedFired = false;
            if (e.Key == Key.Up || e.Key == Key.Down ||
                autoCustLookup.Text.Length < 3 ||
                autoCustLookup.Text[autoCustLookup.Text.Length - 1] == ',')
                return;

            // Debounce waits 500 ms at ApplicationIdle priority and runs only the latest
            // keystroke's action. The text is read when the action runs, not when the key went up.
            debounceTimer.Debounce(500, (p) =>
            {
                string lastName = string.Empty;
                string firstName = string.Empty;
                string id = string.Empty;
                string address = string.Empty;

                // The text is parsed as "Last, First". For example, "Doe, Jan" gives lastName
                // "Doe" and firstName "Jan". A leading '#' turns the last-name part into an id
                // search: "#42" gives id "42" with both names empty.
                string[] hints = this.autoCustLookup.Text.Split(',');
                if (hints.Length > 0)
                    lastName = hints[0].Trim();

                if (hints.Length > 1)
                    firstName = hints[1].Trim();

                if (lastName.StartsWith( "#" ))
                {
                    id = lastName.Substring(1);
                    lastName = string.Empty;
                    firstName = string.Empty;

                }

                Service1Client client = ((App)Application.Current).GetSVServiceClient();
                // The flag makes the remove-then-add pair leave at most one subscription of this
                // handler if GetSVServiceClient hands back the same client again.
                if (mGetCustomersWithHintSubscribed)
                    client.GetCustomersWithHintCompleted -= this.client_GetCustomersWithHintCompleted;

                client.GetCustomersWithHintCompleted += this.client_GetCustomersWithHintCompleted;
                mGetCustomersWithHintSubscribed = true;
                client.GetCustomersWithHintAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, firstName, lastName, address, id,0, false);
                this.Cursor = System.Windows.Input.Cursors.Wait;

            }, null, DispatcherPriority.ApplicationIdle, null);
        }

        private void buttonEditFromAllTrips_Click(object sender, RoutedEventArgs e)
        {

        }

        private void buttonAddTrip_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The calendar selection drives several things, and SelectedDate must be non-null because
        /// its Value is read. While the calendar is enabled, every charge tab's trip takes the new
        /// ServiceDate. For a displayed trip with an empty TripGUID, DOWCheckChange runs again if
        /// any weekday box is disabled.
        /// </summary>
        private void calendarTripDate_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            calendarTripDate.DisplayDate = calendarTripDate.SelectedDate.Value;
            tbCurDate.Text = calendarTripDate.SelectedDate.Value.ToLongDateString();
            if (calendarTripDate.IsEnabled)
                foreach (TabItem item in tabControlCharges.Items)
                {
                    ((SchTrip)((ChargeControl)item.Content).DataContext).ServiceDate = (DateTime)calendarTripDate.SelectedDate;
                }

            SchTrip aCurTrip = ( SchTrip )this.DataContext;
            if (aCurTrip != null && _bTripDetailVisible && aCurTrip.TripGUID == System.Guid.Empty)
            {
                if (cbMonday.IsEnabled == false || cbTues.IsEnabled == false || cbWed.IsEnabled == false || cbThrus.IsEnabled == false || cbFri.IsEnabled == false || cbSat.IsEnabled == false || cbSun.IsEnabled == false)
                    DOWCheckChange(null);
            }

            // Trips are reloaded only when no from-date is set or the new date falls outside the
            // from/to range. Both pickers then collapse to the selected day. For example, with a
            // range of the 3rd to the 9th, choosing the 12th sets both pickers to the 12th and
            // calls GetSchTrips, while choosing the 5th reloads nothing.
            if (datePickerFromDate.SelectedDate == null || !(calendarTripDate.SelectedDate >= datePickerFromDate.SelectedDate.Value && calendarTripDate.SelectedDate <= datePickerToDate.SelectedDate.Value))
            {
                if (_bTripDetailVisible)
                    _dateChangedWhileEditingATrip = true;

                // The to-date change caused by the next line is flagged while a trip is being
                // created or edited, and _dateChangedWhileEditingATrip records that the day moved
                // under an open trip.
                if (_creatingNewTrip || _editingExistingTrip)
                    _bIgnoreToDateChange = true;
                datePickerToDate.SelectedDate = datePickerFromDate.SelectedDate = calendarTripDate.SelectedDate;
                GetSchTrips();
            }
        }

        void client_GetSchDayCompleted(object sender, GetSchDayCompletedEventArgs e)
        {
        }

        private void mapMain_Loaded(object sender, RoutedEventArgs e)
        {
            // A new credentials provider is built from the ApplicationId of the "MapCredentials"
            // application resource. The GetCredentials callback then stores the session
            // credentials' ApplicationId in _mapSessionCred.
            ApplicationIdCredentialsProvider appCredentials = new ApplicationIdCredentialsProvider(((ApplicationIdCredentialsProvider)((App)Application.Current).Resources["MapCredentials"]).ApplicationId);            
            mapMain.CredentialsProvider = appCredentials;
            mapMain.CredentialsProvider.GetCredentials((c) =>             
            {
                _mapSessionCred = c.ApplicationId;

            });
        }

        private void btnPickupOrDropoff_Click(object sender, RoutedEventArgs e)
        {
            // The style is compared with the PickupButton resource. A pickup style switches to
            // dropoff, and any other style switches to pickup.
            if (((Button)sender).Style == (Style)((App)Application.Current).Resources["PickupButton"])
            {
                _curLocType = RunEventEnum.RunEventType.Dropoff;
                ((Button)sender).Style = (Style)((App)Application.Current).Resources["DropoffButton"];
            }
            else
            {
                _curLocType = RunEventEnum.RunEventType.Pickup;
                ((Button)sender).Style = (Style)((App)Application.Current).Resources["PickupButton"];
            }
            UpdateLocLabel();
        }

        /// <summary>
        /// Shows the address for the side chosen in _curLocType. The dropoff address is shown when
        /// the type is not Pickup, and also when the type is Pickup but PickupEvent is null. An
        /// empty summary becomes an italic placeholder, and with no trip in DataContext the label
        /// is blank. The colour stays black in every case.
        /// </summary>
        private void UpdateLocLabel()
        {
            string straLocName = string.Empty;
            SchTrip curTrip = (SchTrip)this.DataContext;
            Color aLocSummaryColor = Colors.Black;
            FontStyle aLocSummaryStyle = FontStyles.Normal;

            if (curTrip != null)
            {
                if (_curLocType == RunEventEnum.RunEventType.Pickup && curTrip.PickupEvent != null)
                {
                    straLocName = curTrip.PickupEvent.EventLocation.AddressSummary;
                    if (straLocName.Length == 0)
                    {
                        straLocName = "(pickup location not yet defined)";
                        aLocSummaryStyle = FontStyles.Italic;
                    }
                }
                else if (curTrip.DropoffEvent != null)
                {
                    straLocName = curTrip.DropoffEvent.EventLocation.AddressSummary;
                    if (straLocName.Length == 0)
                    {
                        straLocName = "(dropoff location not yet defined)";
                        aLocSummaryStyle = FontStyles.Italic;
                    }
                }
            }
            tbCurrentLocName.Text = straLocName;
            tbCurrentLocName.Foreground = new SolidColorBrush(aLocSummaryColor);
            tbCurrentLocName.FontStyle = aLocSummaryStyle;
        }


        private void btn1500_Click(object sender, RoutedEventArgs e)
        {
            // Print 1500
            SchTrip curTrip = (SchTrip)this.DataContext;
            // The current trip and customer are handed to the modal print dialog, and ShowDialog
            // blocks until it closes.
            SVModel.Customer curCust = (SVModel.Customer)(ucPatientInfo.DataContext);

            HICFPrintDialog hicfPrintDialog = new HICFPrintDialog(curTrip, curCust);

            hicfPrintDialog.Closed += new EventHandler(hicfPrintDiag_Closed);
            hicfPrintDialog.ShowDialog();
        }

        void hicfPrintDiag_Closed(object sender, EventArgs e)
        { 
        }       

        private void cboFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any change of funding source re-filters the all-trips grid.
            FilterTripsForGrid();
        }

        private void SetTripOtherDropdown ( SchTrip curTrip )
        {
            // Each dropdown selects the first TripOtherList entry whose Value matches the trip and
            // whose Category is 0 or 1 respectively. If nothing matches, FirstOrDefault leaves the
            // selection null.
            cboTripOther.SelectedItem = ((App)Application.Current).TripOtherList.Where(x => x.Value == curTrip.Other && x.Category == 0).FirstOrDefault();
            cboTripOther1.SelectedItem = ( ( App ) Application.Current ).TripOtherList.Where( x => x.Value == curTrip.Other1 && x.Category == 1 ).FirstOrDefault( );
            CymeVel.Model.MultiSelectComboBoxModel model = new CymeVel.Model.MultiSelectComboBoxModel();
            // The multi-select list is refilled from a fresh MultiSelectComboBoxModel, and any
            // earlier selection is cleared first.
            multiOther.SelectedItems?.Clear();
            multiOther.ItemsSource = model.Items;
            if (!string.IsNullOrEmpty(curTrip.OtherMulti))
            {

                // OtherMulti is a '|'-separated list, and each value becomes both key and value of
                // the selection. For example, "A|B" selects A and B. A repeated value such as
                // "A|A" makes Dictionary.Add throw ArgumentException.
                string[] straOtherMultiValues = curTrip.OtherMulti.Split('|');
                if (straOtherMultiValues.Count() > 0)
                {
                    multiOther.SelectedItems = new Dictionary<string, dynamic>();

                    for (int i = 0; i < straOtherMultiValues.Count(); i++)
                        multiOther.SelectedItems.Add(straOtherMultiValues[i], straOtherMultiValues[i]);
                }

                // Refresh runs only when OtherMulti has text; an empty value leaves the cleared
                // selection as it is.
                multiOther.Refresh();
            }
        }
    }
}
