/*
 * Partial page code for the trip grid, manual and bulk geocoding, and inline trip edits. Bulk
 * geocoding queues every pickup or drop-off whose latitude or longitude is zero into a
 * BulkGeocodeTool. When it finishes, matching appointment trips get a second pickup-time pass, and
 * then DoneWithBulkAddressMatch restores the grid and reloads trips. A map click in Pen cursor
 * mode places a pickup, drop-off or customer home point, and can reverse geocode it to fill the
 * address boxes. Grid sorting, the Auth No lookup and the inline edit handlers all work on
 * `_allTrips`; each ItemsSource swap is wrapped in the `_bindingDataGrid` flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SVModel;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.SVServiceReference;
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.BrokerageService;
using CymeVel.Model;
using CymeVel.User_Controls;
using System.Windows.Data;
using BingMapsRESTToolkit;
using CymeVel.Tools;
using System.Collections.ObjectModel;
using SchAlgoLib.Model;
using static SchAlgoLib.Model.RunEventEnum;
using static SVModel.NSchTrip;
using SchAlgoLib;
using Location = Microsoft.Maps.MapControl.WPF.Location;

namespace CymeVel.Views
{
    public partial class Home2 : Page
    {
        public bool _didInitOfUniqueLocations { get; set; }
        public bool _ignoreTimeChange { get; set; }
        public object VallenexLoginUserControl { get; private set; }

        /// <summary>
        /// Hides the four content grids and shows the wait overlay before any check. Even the
        /// early-exit path therefore goes through DoneWithBulkAddressMatch, which shows grid1
        /// again; grid0, gridRideStat and gridRunDisplay stay hidden.
        /// </summary>
        private void btnBulkGeocode_Click(object sender, RoutedEventArgs e)
        {
            grid0.Visibility = Visibility.Hidden;
            gridRideStat.Visibility = Visibility.Hidden;
            gridRunDisplay.Visibility = Visibility.Hidden;
            grid1.Visibility = Visibility.Hidden;

            gridWait1.Opacity = 1.0;
            gridWait1.Visibility = Visibility.Visible;
            indicatorWait1.Start();

            // A coordinate of exactly 0 in either axis counts as not geocoded. A pickup at (0,
            // -80) is caught, for example. When no trip has such an event, the message is shown
            // and the grid is restored and reloaded.
            if (_allTrips.Where(x => x.PickupEvent.EventLocation.Latitude == 0 || x.PickupEvent.EventLocation.Longitude == 0 ||
                                     x.DropoffEvent.EventLocation.Latitude == 0 || x.DropoffEvent.EventLocation.Longitude == 0).Count() == 0)
            {
                MessageBox.Show("No non-geocoded addresses present.");
                DoneWithBulkAddressMatch();
                return;
            }

            // Uses the map's session id when it is non-empty, otherwise the application's Bing
            // Maps key.
            BulkGeocodeTool bgt = new BulkGeocodeTool(String.IsNullOrEmpty(mapMain._mapSessionId) ? App.Current.BingMapKey : mapMain._mapSessionId);

            // Pickup and drop-off are tested on their own, so each trip adds zero, one or two
            // events to the tool's queue.
            foreach (SchTrip myTrip in _allTrips)
            {
                if (myTrip.PickupEvent.EventLocation.Latitude == 0 || myTrip.PickupEvent.EventLocation.Longitude == 0)
                {
                    bgt.AddSchEvent(myTrip.PickupEvent);
                }

                if (myTrip.DropoffEvent.EventLocation.Latitude == 0 || myTrip.DropoffEvent.EventLocation.Longitude == 0)
                {
                    bgt.AddSchEvent(myTrip.DropoffEvent);
                }
            }

            // The status text is reset and both handlers are attached before
            // StartBulkAddressMatch, so no status or completion event goes unheard.
            _updateMsg = String.Empty;
            bgt.OnStatusChanged += bgt_OnStatusChanged;
            bgt.OnBulkGeocodeComplete += bgt_OnBulkGeocodeComplete;
            bgt.StartBulkAddressMatch();
        }

        /// <summary>
        /// Runs when geocoding completes and looks only at appointment trips, to decide whether a
        /// pickup-time pass is needed.
        /// </summary>
        private void bgt_OnBulkGeocodeComplete(object sender)
        {
            BulkGeocodeTool bgt = (BulkGeocodeTool)sender;
            bool bUpdatePickupTimes = false;

            foreach (SchTrip myTrip in _allTrips)
            {
                if (myTrip.TheTripType == TripType.Appointment)
                {
                    // Queues a trip when its pickup requested time equals the drop-off
                    // no-later-than time and both events now have a non-zero latitude. For
                    // example, an appointment with pickup ReqTime 10:00 and drop-off NoLaterThan
                    // 10:00 is queued once geocoded.
                    if (myTrip.PickupEvent.ReqTime == myTrip.DropoffEvent.NoLaterThan &&
                        myTrip.PickupEvent.EventLocation.Latitude != 0 && myTrip.DropoffEvent.EventLocation.Latitude != 0)
                    {
                        bgt.AddTripToUpdatePickupTime(myTrip);
                        bUpdatePickupTimes = true;
                    }
                }
            }

            // If any trip was queued, the flow continues asynchronously and ends in
            // bgt_OnUpdatePickupTimeComplete; otherwise it ends here directly. Both paths finish
            // in DoneWithBulkAddressMatch.
            if (bUpdatePickupTimes)
            {
                bgt.OnUpdatePickupTimeComplete += bgt_OnUpdatePickupTimeComplete;
                bgt.StartUpdatePickupTime();
            }
            else
            {
                DoneWithBulkAddressMatch();
            }
        }

        private void bgt_OnUpdatePickupTimeComplete(object sender)
        {
            DoneWithBulkAddressMatch();
        }

        /// <summary>
        /// Common end of every bulk geocode path. It hides the overlay, resets its opacity to 1.0
        /// for the next use, shows grid1, and sets the force-refresh flag before GetSchTrips
        /// reloads the trips.
        /// </summary>
        private void DoneWithBulkAddressMatch()
        {
            gridWait1.Visibility = Visibility.Hidden;
            gridWait1.Opacity = 1.0;

            grid1.Visibility = Visibility.Visible;
            _bForceGridRefresh = true;

            GetSchTrips();
        }

        /// <summary>
        /// BeginInvoke queues the text update onto the page's dispatcher thread, so the tool can
        /// raise this event from any thread. The status text is whatever the sender's ToString
        /// returns.
        /// </summary>
        private void bgt_OnStatusChanged(object sender)
        {
            Dispatcher.BeginInvoke(new Action<string>(UpdateGeocodeStatusText), sender.ToString());
        }

        private void UpdateGeocodeStatusText(string statusText)
        {
            textBlockLoading1.Text = statusText;
        }

        /// <summary>
        /// Makes the filter control visible at opacity 0 and lets the storyboard fade it in. The
        /// trip grid is hidden only once the fade completes.
        /// </summary>
        private void btnFilter_Click(object sender, RoutedEventArgs e)
        {
            _ucTripFilter.Visibility = Visibility.Visible;
            _ucTripFilter.Opacity = 0.0;

            Storyboard sb = (Storyboard)Resources["StoryboardTripFilterFadeIn"];
            sb.Completed += sbTripFilterFadeIn_Completed;
            sb.Begin();
        }

        private void sbTripFilterFadeIn_Completed(object sender, EventArgs e)
        {
            dgAllTrips.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Requires a date to be selected: SelectedDate.Value throws when the picker is empty.
        /// </summary>
        private void btnScheduleViewer_Click(object sender, RoutedEventArgs e)
        {
            gridRunDisplay.Visibility = Visibility.Visible;
            grid1.Visibility = Visibility.Hidden;

            runVerticalDisplayControl.Initalize(datePickerFromDate.SelectedDate.Value);
        }

        /// <summary>
        /// Acts only when a grid row is selected and the user confirms. The service takes a list,
        /// so the single trip GUID is wrapped in one. The wait cursor stays until the completion
        /// handler runs.
        /// </summary>
        private void btnReject_Click(object sender, RoutedEventArgs e)
        {
            SchTrip myTrip = (SchTrip)dgAllTrips.SelectedItem;
            if (myTrip != null)
            {
                if (MessageBox.Show("Are you SURE you want to reject this trip?", "Confirm Trip Reject", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    ObservableCollection<Guid> tripGUIDList = new ObservableCollection<Guid>();
                    tripGUIDList.Add(myTrip.TripGUID);

                    BrokerageServiceClient brokerageServiceProxy = App.Current.GetBrokerageServiceProxy();
                    brokerageServiceProxy.RejectTripsCompleted += brokerageServiceProxy_RejectTripsCompleted;
                    brokerageServiceProxy.RejectTripsAsync(App.Current.User.SVClientId, tripGUIDList);

                    this.Cursor = Cursors.Wait;
                }
            }
        }

        /// <summary>
        /// A call counts as failed when it has an error or returns false. The error message is
        /// preferred over the service's error string, and the grid is refreshed in either case.
        /// </summary>
        private void brokerageServiceProxy_RejectTripsCompleted(object sender, RejectTripsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null || !e.Result)
            {
                MessageBox.Show(e.Error != null ? e.Error.Message : e.errorString);
            }


            btnRefresh_Click(null, null);
        }

        private void btnTripOffers_Click(object sender, RoutedEventArgs e)
        {
            // Accepted offers become trips, so the list is reloaded when the window closes.
            IncomingTripOffers offersWindow = new IncomingTripOffers();
            // ShowDialog blocks until the window closes, so the forced reload below runs only
            // afterward.
            offersWindow.ShowDialog();
            _bForceGridRefresh = true;
            GetSchTrips();
        }

        /// <summary>
        /// Empty search text is rejected before any filtering.
        /// </summary>
        private void btnLookupTripByAuthNo_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(tbSearchByAuth.Text))
            {
                MessageBox.Show("No Auth No specified.");
                return;
            }

            // Case-insensitive prefix match on the authorization number: "ab" matches "AB123".
            List<SchTrip> tripsWithAuth = _allTrips.Where(x => x.AuthorizationNumber.ToUpper().StartsWith(tbSearchByAuth.Text.ToUpper())).ToList();
            if (tripsWithAuth.Count() > 0)
            {
                // The flag is held only for the ItemsSource swap. Dispatcher.Invoke is
                // synchronous, so the flag is cleared after the binding is set.
                _bindingDataGrid = true;
                dgAllTrips.Dispatcher.Invoke(() => dgAllTrips.ItemsSource = new ListCollectionView(tripsWithAuth));
                _bindingDataGrid = false;
            }
            else
            {
                MessageBox.Show("No trips with an Authorization No starting with '" + tbSearchByAuth.Text + "' found.");
                // With no match, the grid is put back to the normal filtered trip list.
                FilterTripsForGrid();
            }
        }

        /// <summary>
        /// Acts only while the map cursor is the Pen. It converts the click position to a map
        /// location through the inner map of the NavigableMap sender.
        /// </summary>
        private void mapMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (mapMain.Cursor == System.Windows.Input.Cursors.Pen)
            {
                NavigableMap nm = (NavigableMap)sender;

                Location loc = nm.mapMain.ViewportPointToLocation(e.GetPosition(nm.mapMain));

                // This marker button is placed only in the customer home branch.
                Button btnLoc = new Button();
                btnLoc.Style = (Style)App.Current.Resources["RoundButtonBlueSmall"];

                // With trip details visible, the page DataContext is the trip being edited;
                // otherwise the customer comes from the patient info control.
                if (_bTripDetailVisible)
                {
                    SchTrip myTrip = (SchTrip)DataContext;

                    // The reverse geocode request is built up front but sent only after the user
                    // confirms and only while the new-location panel is visible.
                    ReverseGeocodeRequest rgr = new ReverseGeocodeRequest();
                    rgr.Point = new Coordinate(loc.Latitude, loc.Longitude);
                    rgr.IncludeEntityTypes = new List<EntityType> { EntityType.AdminDivision1, EntityType.CountryRegion };
                    rgr.IncludeNeighborhood = true;
                    rgr.IncludeIso2 = true;
                    rgr.BingMapsKey = String.IsNullOrEmpty(mapMain._mapSessionId) ? App.Current.BingMapKey : mapMain._mapSessionId;

                    // Only the Pickup type edits the pickup; every other location type edits the
                    // drop-off.
                    if (_curLocType == RunEventType.Pickup)
                    {
                        if (MessageBox.Show("Use this location for the pickup?", "Manual Geocode", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {
                            // `_newCommonLoc` is created lazily with zeros. The clicked
                            // coordinates are then written both to it and to the event's location.
                            if (_newCommonLoc == null)
                            {
                                _newCommonLoc = new Location { Altitude = 0, Latitude = 0, Longitude = 0 };
                            }
                            _newCommonLoc.Latitude = myTrip.PickupEvent.EventLocation.Latitude = loc.Latitude;
                            _newCommonLoc.Longitude = myTrip.PickupEvent.EventLocation.Longitude = loc.Longitude;

                            ShowTripOnMap(myTrip, true);

                            if (borderNewLoc.Visibility == Visibility.Visible)
                            {
                                ProcessReverseGeocodeRequest(rgr);
                            }
                        }
                    }
                    else
                    {
                        if (MessageBox.Show("Use this location for the drop-off?", "Manual Geocode", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {
                            if (_newCommonLoc == null)
                            {
                                _newCommonLoc = new Location { Altitude = 0, Latitude = 0, Longitude = 0 };
                            }
                            _newCommonLoc.Latitude = myTrip.DropoffEvent.EventLocation.Latitude = loc.Latitude;
                            _newCommonLoc.Longitude = myTrip.DropoffEvent.EventLocation.Longitude = loc.Longitude;

                            ShowTripOnMap(myTrip, true);

                            if (borderNewLoc.Visibility == Visibility.Visible)
                            {
                                ProcessReverseGeocodeRequest(rgr);
                            }
                        }
                    }

                    // The trip is redrawn once more after either branch, even when the user
                    // cancelled.
                    ShowTripOnMap(myTrip, true);
                }
                else
                {
                    Customer myCust = (Customer)ucPatientInfo.DataContext;
                    if (myCust != null)
                    {
                        if (MessageBox.Show("Use this location as the home address?", "Manual Geocode", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {
                            myCust.Latitude = loc.Latitude;
                            myCust.Longitude = loc.Longitude;

                            // The customer layer is cleared first so that only one home marker is
                            // shown.
                            mapMain.mapLayerCustLoc.Children.Clear();
                            mapMain.mapLayerCustLoc.AddChild(btnLoc, loc, PositionOrigin.Center);
                        }
                    }
                }

                // Resetting the cursor and the control-key flag ends Pen mode after a single
                // click, whatever the user chose.
                mapMain.Cursor = Cursors.Arrow;
                _bCtlKeyDown = false;
            }
        }

        /// <summary>
        /// Async void: any failure, including a request error or a bad cast, is caught here and
        /// shown in a message box instead of escaping.
        /// </summary>
        private async void ProcessReverseGeocodeRequest(BaseRestRequest request)
        {
            try
            {
                // Process the request by using the ServiceManager.
                Response response = await ServiceManager.GetResponseAsync(request);

                // Proceeds only on HTTP 200 with at least one resource set, and reads the first
                // resource of the first set as an address.
                if (response.StatusCode == 200 &&
                    response.ResourceSets.Count() > 0)
                {
                    // `_bIgnoreNewLocChange` is raised only while the four address boxes are
                    // filled; `_doingManualGeoCode` stays set after this method returns.
                    _doingManualGeoCode = true;
                    _bIgnoreNewLocChange = true;

                    BingMapsRESTToolkit.Location bloc = (BingMapsRESTToolkit.Location)response.ResourceSets[0].Resources[0];
                    tbNewLocAddress.Text = bloc.Address.AddressLine;
                    tbNewLocAddressCity.Text = bloc.Address.Locality;
                    tbNewLocAddressState.Text = bloc.Address.AdminDistrict;
                    tbNewLocAddressZip.Text = bloc.Address.PostalCode;

                    _bIgnoreNewLocChange = false;

                    // The save button for the new common location is made visible through the
                    // dispatcher once the address is filled.
                    await this.Dispatcher.BeginInvoke(new Action<Button>(SetButtonVisible), btnSaveNewCommonLoc1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Make sure that this block of code happens only once.
            if (!page_already_loaded)
            {
                NavAction();
                page_already_loaded = true;
            }
        }

        private void dgAllTrips_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
        }

        /// <summary>
        /// Replaces the grid's built-in sort. Any direction other than Ascending, including none,
        /// becomes Ascending; a first click on an unsorted column therefore sorts ascending.
        /// Handled stops the default sort.
        /// </summary>
        private void dgAllTrips_Sorting(object sender, DataGridSortingEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            ListSortDirection sortDirection = e.Column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            e.Column.SortDirection = sortDirection;
            e.Handled = true;

            // While the added-trips control is showing specific trips, only those GUIDs are
            // sorted; otherwise the current filtered list is sorted.
            List<SchTrip> tripList = null;
            if (_ucTripsAddedUserControl.ShowingSpecificTrips)
            {
                tripList = _allTrips.Where(x => _ucTripsAddedUserControl.CurrentSpecificTripsList.Contains(x.TripGUID)).ToList();
            }
            else
            {
                tripList = GetFilteredTrips();
            }

            // The default view of a List is a ListCollectionView, which supports CustomSort.
            // TripSorter is keyed by the column's HeaderStringFormat when set, otherwise by its
            // header text.
            ListCollectionView listcolview = (ListCollectionView)CollectionViewSource.GetDefaultView(tripList);
            listcolview.CustomSort = new TripSorter(String.IsNullOrEmpty(e.Column.HeaderStringFormat) ? e.Column.Header.ToString() : e.Column.HeaderStringFormat, e.Column.SortDirection == ListSortDirection.Ascending);

            _bindingDataGrid = true;
            dgAllTrips.Dispatcher.Invoke(() =>
            {
                dgAllTrips.ItemsSource = listcolview;
                dgAllTrips.Refresh();
            });
            _bindingDataGrid = false;

            // The direction is set again after the rebind so the column header shows the new sort
            // direction.
            e.Column.SortDirection = sortDirection;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Opens the change-customer dialog only for a trip with a non-empty GUID. The Closed
        /// handler is attached before ShowDialog so it sees the result.
        /// </summary>
        private void TextBlock_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            ChangeTripCustWindow ctcw = new ChangeTripCustWindow();
            SchTrip schTrip = (SchTrip)this.DataContext;

            if (schTrip.TripGUID != Guid.Empty )
            {
                ctcw.DataContext = schTrip;
                ctcw.Closed += new EventHandler(changeTripCustWindows_Closed);
                ctcw.ShowDialog();
            }
        }

        /// <summary>
        /// Sends the change only when the dialog returned true. The grid is not reloaded here; the
        /// completion message asks the user to refresh.
        /// </summary>
        private void changeTripCustWindows_Closed(object sender, EventArgs e)
        {
            ChangeTripCustWindow ctcw = (ChangeTripCustWindow)sender;
            if (ctcw.DialogResult == true)
            {
                SchTrip schTrip = (SchTrip)this.DataContext;
                
                MessageBox.Show("Change trip " + schTrip.TripGUID.ToString() + " cust id:" + schTrip.TripCustomer.CustomerId.ToString() + 
                    " to new cust id" + ctcw.SelectedCustomer.CustomerId.ToString());

                ReportingServiceClient changeTripCustIdProxy = App.Current.GetReportServiceClient();
                changeTripCustIdProxy.ChangeTripCustomerIdCompleted += changeTripCustIdProxy_ChangeTripCustomerIdCompleted;
                changeTripCustIdProxy.ChangeTripCustomerIdAsync(App.Current.WCFToken, App.Current.User.SVClientId, schTrip.TripGUID, ctcw.SelectedCustomer.CustomerId, App.Current.User.Email);
            }
        }

        private void changeTripCustIdProxy_ChangeTripCustomerIdCompleted(object sender, ChangeTripCustomerIdCompletedEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
            }
            else
            {
                MessageBox.Show("Customer Id updated. Refresh Datagrid to see results.");
            }
        }

        private void mapMain_MouseLeftButtonDown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reloads the grid after the status update and only then restores the cursor.
        /// </summary>
        private void report_UpdateTripNotificationStatusCompleted(object sender, UpdateTripNotificationStatusCompletedEventArgs e)
        {
            btnRefresh_Click(this, null);
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Maps combo indexes 0 to 6 to status strings; any other index, such as -1, leaves the
        /// status empty.
        /// </summary>
        private void cboNotificationStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string statusTo = string.Empty;

            try
            {
                ComboBox cbo = (ComboBox)sender;
                SchTrip myTrip = (SchTrip)this.DataContext;

                if (cbo.SelectedIndex == 0)
                {
                    statusTo = "Confirmed";
                }
                else if (cbo.SelectedIndex == 1)
                {
                    statusTo = "Cancel Requested";
                }
                else if (cbo.SelectedIndex == 2)
                {
                    statusTo = "Notified";
                }
                else if (cbo.SelectedIndex == 3)
                {
                    statusTo = "Same Day Confirmed";
                }
                else if (cbo.SelectedIndex == 4)
                {
                    statusTo = "Same Day Cancel Requested";
                }
                else if (cbo.SelectedIndex == 5)
                {
                    statusTo = "Same Day Notified";
                }
                else if (cbo.SelectedIndex == 6)
                {
                    statusTo = "Clear";
                }

                // Sends a change only when the status differs. With no current status, index 0 is
                // not sent; only a higher index is.
                if ((myTrip.NotificationStatus != null && !myTrip.NotificationStatus.Equals(statusTo))
                    || (myTrip.NotificationStatus == null && cbo.SelectedIndex > 0))
                {
                    // Comfirm with user
                    string msg = "Are you sure you want to change the notification status" +
                        " from " + myTrip.NotificationStatus + " to " + statusTo + 
                        " for " + myTrip.CustomerName + "?";

                    // Cancel leaves the trip unchanged and makes no service call.
                    if (MessageBox.Show(msg, "Confirm Changing Trip Notification Status", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        return;
                    }

                    this.Cursor = Cursors.Wait;
                    ReportingServiceClient report = App.Current.GetReportServiceClient();
                    // Removing the handler before adding it keeps exactly one subscription if the
                    // same client instance is returned again.
                    report.UpdateTripNotificationStatusCompleted -= report_UpdateTripNotificationStatusCompleted;
                    report.UpdateTripNotificationStatusCompleted += report_UpdateTripNotificationStatusCompleted;
                    report.UpdateTripNotificationStatusAsync(App.Current.WCFToken, 
                        App.Current.User.SVClientId, 
                        myTrip.ServiceDate, 
                        myTrip.CustomerId, 
                        statusTo, 
                        App.Current.User.Email,
                        myTrip.TripGUID);

                }
            }
            catch
            {
            }
        }

        private void textBlockTripLock_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
        }

        private void textBlockTripLock_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            ((TextBlock)sender).TextDecorations = null;
        }

        /// <summary>
        /// Unlocking only clears the LockedForEdit flag on the trip object; this handler makes no
        /// service call.
        /// </summary>
        private void textBlockTripLock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SchTrip myTrip = (SchTrip)((TextBlock)sender).DataContext;
            if (MessageBox.Show("Unlock trip currently locked for edit by: " + myTrip.LockedBy + "?", "Unlock Trip", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                myTrip.LockedForEdit = false;
            }
        }

        /// <summary>
        /// The Caller box is saved when it loses focus, through the shared update method.
        /// </summary>
        private void CallerOnTripBar_LostFocus(object sender, RoutedEventArgs e)
        {
            SchTrip myTrip = (SchTrip)((TextBox)sender).DataContext;
            string value = (sender as TextBox).Text;
            UpdatePropertiesInGridOnExit(myTrip, NSchTrip.Field.Caller, value);
        }

        /// <summary>
        /// SelectedItem is read as a string, so a non-string selection passes null as the value.
        /// </summary>
        private void Other1TripBar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SchTrip myTrip = (SchTrip)((ComboBox)sender).DataContext;
            string value = (sender as ComboBox).SelectedItem as string;
            UpdatePropertiesInGridOnExit(myTrip, NSchTrip.Field.Other1, value);
        }

        private void OtherTripBar(object sender, SelectionChangedEventArgs e)
        {
            SchTrip myTrip = (SchTrip)((ComboBox)sender).DataContext;
            string value = (sender as ComboBox).SelectedItem as string;
            UpdatePropertiesInGridOnExit(myTrip, NSchTrip.Field.Other, value);
        }

        private void AuthorizationNumberOnTripBar(object sender, RoutedEventArgs e)
        {
            SchTrip myTrip = (SchTrip)((TextBox)sender).DataContext;
            string value = (sender as TextBox).Text;
            UpdatePropertiesInGridOnExit(myTrip, NSchTrip.Field.AuthorizationNumber, value);
        }

        /// <summary>
        /// Writes the value to the trip only when it differs and then sends one UpdateTripField
        /// request. An unchanged value returns with no call. A field outside the four cases leaves
        /// `_fieldname` null, so nothing is sent. For example, Caller "Smith" to "Smith" does
        /// nothing, while "Smith" to "Jones" sets the property and sends it.
        /// </summary>
        private void UpdatePropertiesInGridOnExit(SchTrip myTrip, NSchTrip.Field other, string value)
        {
            Field? _fieldname = null;

            switch (other)
            {
                case Field.Other:
                    _fieldname = Field.Other;
                    if (myTrip.Other == value)
                    {
                        return;
                    }
                    myTrip.Other = value;
                    break;

                case Field.Other1:
                    _fieldname = Field.Other1;
                    if (myTrip.Other1 == value)
                    {
                        return;
                    }
                    myTrip.Other1 = value;
                    break;

                case Field.Caller:
                    _fieldname = Field.Caller;
                    if (myTrip.Caller == value)
                    {
                        return;
                    }
                    myTrip.Caller = value;
                    break;

                case Field.AuthorizationNumber:
                    _fieldname = Field.AuthorizationNumber;
                    if (myTrip.AuthorizationNumber == value)
                    {
                        return;
                    }
                    myTrip.AuthorizationNumber = value;
                    break;
            }

            if ((_fieldname != null) && (myTrip != null))
            {
                Service1Client mySVClient = App.Current.GetSVServiceClient();
                // Stores the trip GUID before the async call. The editor's email gets a " [Home
                // DG]" suffix in the request.
                _updateTripGuid = myTrip.TripGUID;
                mySVClient.UpdateTripFieldCompleted += UpdateEventClient_UpdateTripFieldCompleted;
                mySVClient.UpdateTripFieldAsync(App.Current.WCFToken, App.Current.User.SVClientId, App.Current.User.Email + " [Home DG]", _fieldname.Value, myTrip.TripGUID, value);
            }
        }
    }
}
