/*
 * Keeps the trip editor's charge summary, selected customer, map pins and route, and
 * common-location lookup in step, and checks a trip before it is saved. A customer lookup reply
 * updates the selected customer and bolds that customer's trips. Picking a common location writes
 * the address into the pickup or dropoff event of the trip in DataContext. It copies that address,
 * reversed, into a return-trip tab, then redraws the map and starts a routed-distance calculation.
 * That calculation's completion callback writes the distances back onto the trips. The methods
 * share _allTrips, _lastTripShownOnMap, the lookup flags and the tabs of tabControlCharges, whose
 * content is a ChargeControl with a SchTrip as its DataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Maps.MapControl.WPF;
using System.Data;


using CymeVel;
using CymeVel.SVServiceReference;
using CymeVel.Views;
using CymeVel.Tools;
using CymeVel.PopupWindows;
using CymeVel.Model;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SchAlgoLib.Model;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using SVModel;
using Xceed.Wpf.Toolkit;
using CymeVel.Model.MTM;

namespace CymeVel.Views
{
    /// <summary>
    /// Schedule Home Page
    /// </summary>
    public partial class Home2 : Page
    {
        #region private local class members declaration
        
        /// <summary>
        /// Rebuilds the day summary text from the trip in DataContext. For a non-recurring trip it
        /// sums TripCharge over every trip in _allTrips with the same customer and service date,
        /// counting a null charge as 0. For example, charges 12.50, null and 7.255 give "3 trips,
        /// $19.76 total charge for day", because decimal.Round rounds 19.755 to the even neighbour.
        /// A recurring trip shows only its own charge. Any exception is swallowed, which leaves the
        /// summary text as it was.
        /// </summary>
        protected void UpdateTotalCharge()
        {
            try
            {
                SchTrip curTrip = DataContext as SchTrip;
                if (!_bSelectedRecurringTrip)
                {
                    btn1500.Visibility = Visibility.Visible;
                    // The query is deferred, so both the foreach and Count() run the filter over
                    // _allTrips again.
                    var sameDateTrips = _allTrips.Where(x => x.TripCustomer.CustomerId == curTrip.TripCustomer.CustomerId && x.ServiceDate == curTrip.ServiceDate);
                    decimal totalCharge = 0M;
                    foreach (SchTrip chgTrip in sameDateTrips)
                    {
                        totalCharge += !chgTrip.TripCharge.HasValue ? 0M : (chgTrip.TripCharge.Value);
                    }
                    tbChargeTotalForDate.Text = sameDateTrips.Count().ToString() + " trips, $" + decimal.Round(totalCharge, 2).ToString() + " total charge for day";
                }
                else
                {
                    btn1500.Visibility = Visibility.Collapsed;
                    // A recurring trip ignores the other trips of that day and uses only its own
                    // charge, with null read as 0.
                    decimal totalCharge = !curTrip.TripCharge.HasValue ? 0M : (curTrip.TripCharge.Value);
                    tbChargeTotalForDate.Text = "Calendar trip $" + decimal.Round(totalCharge, 2).ToString() + " total charge";
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Walks every charge tab and casts its content to ChargeControl, so every tab must host
        /// one or the cast throws. The figure on screen comes from UpdateTotalCharge, which reads
        /// charges from _allTrips rather than from these controls.
        /// </summary>
        private void cc_OnTotalChargeChange()
        {
            Decimal totalTripCharge = 0;

            int tabCnt = 0;
            foreach (TabItem tab in tabControlCharges.Items)
            {
                CymeVel.User_Controls.ChargeControl cc = (CymeVel.User_Controls.ChargeControl)tab.Content;
                totalTripCharge += cc.ChargeTotal;
                tabCnt++;
            }

            UpdateTotalCharge();
        }

        /// <summary>
        /// Shows the patient buttons again before the error check, so they come back even when the
        /// lookup failed. On error nothing else changes.
        /// </summary>
        private void client_GetSpecificCustomerCompleted(object sender, SVServiceReference.GetSpecificCustomerCompletedEventArgs e)
        {
            btnNewPatient.Visibility = btnSavePatient.Visibility = Visibility.Visible;
            if (e.Error != null)
                return;
            SelCustChange(e.Result);
            // With the trip detail hidden, a pending new-customer flow takes priority: the flag is
            // cleared and a new trip is opened without the bolding pass. Otherwise every trip in
            // _allTrips is bolded or un-bolded by customer id.
            if (!_bTripDetailVisible)
            {
                if (_bAddingNewCust)
                {
                    _bAddingNewCust = false;
                    // Called with null arguments, so btnNewTrip_Click must not rely on sender or
                    // event args.
                    btnNewTrip_Click(null, null);
                    return;
                }
                foreach (SchTrip tt in _allTrips)
                {
                    tt.FntWeight = tt.TripCustomer.CustomerId == e.Result.CustomerId ? "Bold" : "Normal";
                }
            }
            else
            {
                // With the trip detail visible, only the trips bound to the grid are re-weighted,
                // not all of _allTrips.
                foreach (SchTrip tt in dgAllTrips.ItemsSource)
                {
                    tt.FntWeight = tt.TripCustomer.CustomerId == e.Result.CustomerId ? "Bold" : "Normal";
                }
            }
        }

        /// <summary>
        /// Pushes the chosen customer into the lookup box, tooltip and patient-info control.
        /// _bIgnoreEventChanges is raised around these updates so that handlers fired by them can
        /// tell they were set in code.
        /// </summary>
        protected void SelCustChange(SVModel.Customer selCust)
        {
            _bIgnoreEventChanges = true;
            

            btnNewTrip.SetValue(ToolTipService.ToolTipProperty, "New trip for " + selCust.NameSummary);

            autoCustLookup.Text = selCust.NameSummary;
            tbNumPatientFound.Text = String.Empty;

            // Removing before adding means a customer object selected again does not get
            // cust_PropertyChanged attached twice.
            if (mPropertyChangedEventSubscribed)
            {
                selCust.PropertyChanged -= cust_PropertyChanged;
            }
            selCust.PropertyChanged += cust_PropertyChanged;
            mPropertyChangedEventSubscribed = true;

            this.ucPatientInfo.SetCustomer(selCust);
            this.ucPatientInfo.SetCustomerLanguage(selCust);  // Cust Lang

            _bIgnoreEventChanges = false;
        }

        /// <summary>
        /// Draws the trip's pickup and dropoff pins, fits the view and starts a route request. The
        /// customer-location layer is cleared on every call. A second call with the trip already
        /// shown clears _lastTripShownOnMap and returns without drawing, so callers that must
        /// redraw reset that field to null first.
        /// </summary>
        private void ShowTripOnMap(SchTrip schTrip, bool hasLocationChanged)
        {
            this.mapMain.mapLayerCustLoc.Children.Clear();
            if (schTrip == _lastTripShownOnMap)
            {
                _lastTripShownOnMap = null; // add on! need to ignore next logic so "destroy" this
                return;
            }
            _lastTripShownOnMap = schTrip;

            App app = App.Current;
            // Nothing is drawn or requested while the map is hidden, but _lastTripShownOnMap has
            // already been updated.
            if (mapMain.Visibility == Visibility.Visible)
            {
                // Reads ApplicationId from the MapCredentials application resource; if that
                // resource is absent the property access throws.
                ApplicationIdCredentialsProvider applicationIdProvider =
                    new ApplicationIdCredentialsProvider(((ApplicationIdCredentialsProvider)app.Resources["MapCredentials"]).ApplicationId);

                List<Microsoft.Maps.MapControl.WPF.Location> viewCoords = new List<Location>();
                // A missing event, a missing location or a latitude of exactly 0.0 all count as
                // having no point, so no pin or route is made for it.
                Microsoft.Maps.MapControl.WPF.Location pickupLoc = schTrip.PickupEvent == null ||
                        schTrip.PickupEvent.EventLocation == null ||
                        schTrip.PickupEvent.EventLocation.Latitude == 0.0 ? null :
                            new Microsoft.Maps.MapControl.WPF.Location(schTrip.PickupEvent.EventLocation.Latitude,
                                schTrip.PickupEvent.EventLocation.Longitude);

                Microsoft.Maps.MapControl.WPF.Location dropoffLoc = schTrip.DropoffEvent == null ||
                        schTrip.DropoffEvent.EventLocation == null ||
                            schTrip.DropoffEvent.EventLocation.Latitude == 0.0 ? null :
                                new Microsoft.Maps.MapControl.WPF.Location(schTrip.DropoffEvent.EventLocation.Latitude,
                                    schTrip.DropoffEvent.EventLocation.Longitude);

                Button btnPickupPin = new Button();
                Button btnDropoffPin = new Button();
                btnPickupPin.Style = (Style)app.Resources["PickupButton"];
                btnDropoffPin.Style = (Style)app.Resources["DropoffButton"];

                // The selected layer is cleared here, inside the visible-map branch, so pins from
                // the previous trip go away only when the map is shown.
                this.mapMain.mapLayerSelected.Children.Clear();

                if (pickupLoc != null)
                {
                    ToolTipService.SetToolTip(btnPickupPin, schTrip.PickupEvent.EventLocation.AddressSummary);
                    this.mapMain.mapLayerSelected.AddChild(btnPickupPin, pickupLoc, PositionOrigin.Center);
                    viewCoords.Add(pickupLoc);
                }
                if (dropoffLoc != null)
                {
                    ToolTipService.SetToolTip(btnDropoffPin, schTrip.DropoffEvent.EventLocation.AddressSummary);
                    this.mapMain.mapLayerSelected.AddChild(btnDropoffPin, dropoffLoc, PositionOrigin.Center);
                    viewCoords.Add(dropoffLoc);
                }
                try
                {
                    // Two points fit a bounding rectangle, and one point is centred at zoom level
                    // 17. With no points the view is left unchanged, and any SetView failure is
                    // ignored.
                    if (viewCoords.Count > 1)
                    {
                        this.mapMain.SetView(new LocationRect(viewCoords));
                    }
                    else if (viewCoords.Count() == 1)
                    {
                        this.mapMain.SetView(viewCoords[0], 17);
                    }
                }
                catch
                {
                    // not needed!
                }

                //show route
                if (pickupLoc != null && dropoffLoc != null)
                {
                    // The route request uses the map's session id when one exists and falls back
                    // to the app's key. It also passes the normalization setting and the trip type
                    // along.
                    RoutedDistanceHelper routeDistTool = new RoutedDistanceHelper(
                                pickupLoc.Latitude, pickupLoc.Longitude,
                                dropoffLoc.Latitude, dropoffLoc.Longitude,
                                string.IsNullOrEmpty(mapMain._mapSessionId) ? app.BingMapKey : mapMain._mapSessionId,
                                _RoutedDistanceNormalization,
                                schTrip.TheTripType);

                    // Both handlers are attached before CalcDistance starts. Each of them sets the
                    // cursor back to Arrow after the Wait cursor set below.
                    routeDistTool.OnDistanceCalcComplete += new RoutedDistanceHelper.DistanceCalcComplete(routeDistTool_OnDistanceCalcComplete);
                    routeDistTool.OnDistanceCalcError += new RoutedDistanceHelper.DistanceCalcError(routeDistTool_OnDistanceCalcError);
                    // hasLocationChanged travels through the helper and returns as
                    // isLocationChanged in the completion handler.
                    routeDistTool.CalcDistance(schTrip.PickupEvent.ReqTime, hasLocationChanged);

                    Cursor = Cursors.Wait;
                }
            }
        }

        /// <summary>
        /// Replaces the route layer with the new route line and, when the location changed, writes
        /// the computed distances onto the trip in the selected charge tab. A selected tab is
        /// required, or the cast throws. Nothing else happens unless the routed A-to-B miles differ
        /// from the stored RoutedDistance, compared exactly as doubles.
        /// </summary>
        private void routeDistTool_OnDistanceCalcComplete(object sender, bool isLocationChanged)
        {
            RoutedDistanceHelper dh = (RoutedDistanceHelper)sender;

            if (dh.RouteLine != null)
            {
                Panel p = (Panel)mapMain.mapLayerRoute;
                p.Children.Clear();
                p.Children.Add(dh.RouteLine);

                SchTrip curTrip = (SchTrip)((TabItem)tabControlCharges.SelectedItem).DataContext;
                if (isLocationChanged)
                {
                    if (dh.A2BDistanceInMiles != curTrip.RoutedDistance)
                    {
                        // Unless the funding source imports its distances, ImportedDistance
                        // follows the newly routed A-to-B miles.
                        if (curTrip.FundingSource.DistChargeCalcMode != SVModel.FundingSource.DistanceChargeCalcMode.Imported)
                        {
                            curTrip.ImportedDistance = dh.A2BDistanceInMiles;
                        }
                        // A trip with an empty GUID gets RoutedDistance directly. When the global
                        // mode is Routed, ImportedDistance is set to the same value.
                        if (curTrip.TripGUID == Guid.Empty)
                        {
                            curTrip.RoutedDistance = dh.A2BDistanceInMiles;
                            //Note: if distance calc should be 'automatic at save',
                            // then must the imported distance be updated automatically.
                            if (SchTrip.DistCalcMode == SchTrip.DistanceCalculationMode.Routed)
                            {
                                curTrip.ImportedDistance = curTrip.RoutedDistance;
                            }

                            //only do this with from two way trips
                            if (tabControlCharges.Items.Count > 1 && curTrip.TheTripType == RunEventEnum.TripType.Appointment)
                            {
                                // For an appointment trip with several tabs, every other tab
                                // holding a Return trip gets the B-to-A miles. It is updated only
                                // when its routed distance differs from them.
                                foreach (TabItem tab in tabControlCharges.Items)
                                {
                                    CymeVel.User_Controls.ChargeControl cc = (CymeVel.User_Controls.ChargeControl)tab.Content;
                                    SchTrip cloneTrip = (SchTrip)cc.DataContext;

                                    if (curTrip != cloneTrip && cloneTrip.TheTripType == RunEventEnum.TripType.Return && cloneTrip.RoutedDistance != dh.B2ADistanceInMiles)
                                    {
                                        cloneTrip.RoutedDistance = dh.B2ADistanceInMiles;
                                        //see notes above
                                        if (SchTrip.DistCalcMode == SchTrip.DistanceCalculationMode.Routed)
                                        {
                                            cloneTrip.ImportedDistance = dh.B2ADistanceInMiles;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            //cheesy way to get app to recalc distance
                            double distSave = curTrip.RoutedDistance;
                            curTrip.RoutedDistance = dh.A2BDistanceInMiles;
                            curTrip.RoutedDistance = distSave;
                            curTrip.RoutedDistance = dh.A2BDistanceInMiles;
                        }
                    }
                }
            }
            // The cursor is restored whether or not a route line came back.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// On a failed calculation only the cursor is restored. The route layer and the trip
        /// distances keep their previous values.
        /// </summary>
        private void routeDistTool_OnDistanceCalcError(object sender)
        {
            this.Cursor = Cursors.Arrow;
            RoutedDistanceHelper dh = (RoutedDistanceHelper)sender;
        }

        #endregion
      
        #region GetPreviousLocations and funcs

        /// <summary>
        /// Each key release goes through debounceTimer.Debounce with a 500 ms interval at
        /// ApplicationIdle priority. The lambda reads the key from this event's args.
        /// </summary>
        private void autoCommonLocLookup_KeyUp(object sender, KeyEventArgs e)
        {
            //NOTE: main trigger is SelectionChanged event
            debounceTimer.Debounce(500, parm => {
                // No request is made while one is still in flight or the text is under three
                // characters. It is also skipped when the selected item's AddressSummary already
                // matches tbCurrentLocName, or when the key was Up or Down, which move through the
                // open list.
                if (_bLookingForCommonAddresses ||
                    autoCommonLocLookup.Text.Length < 3 ||
                    (autoCommonLocLookup.SelectedItem != null &&
                    ((NAddressLocation)autoCommonLocLookup.SelectedItem).AddressSummary == tbCurrentLocName.Text) ||
                    e.Key == Key.Up || e.Key == Key.Down || autoCommonLocLookup.Text.Length == 0)
                    return;
                // The flag blocks overlapping lookups and the KeyDown handler until the reply
                // clears it. The old results are emptied before the call.
                _bLookingForCommonAddresses = true;
                _strLookingForCommonAddressHint = autoCommonLocLookup.Text;
                this.Cursor = Cursors.Wait;
                autoCommonLocLookup.ItemsSource = null;

                // A service client is fetched for every lookup, and the completion handler is
                // attached to it before the async call.
                Service1Client client = App.Current.GetSVServiceClient();
                client.GetUniqueAppointmentLocationsWithHintCompleted += new EventHandler<GetUniqueAppointmentLocationsWithHintCompletedEventArgs>(client_GetUniqueAppointmentLocationsWithHintCompleted);
                client.GetUniqueAppointmentLocationsWithHintAsync(
                                App.Current.WCFToken,
                                App.Current.User.SVClientId,
                                autoCommonLocLookup.Text);
            }, null, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Clears the in-flight flag and hint first, so typing can start a new lookup even after a
        /// failed call. On error only the cursor is reset, and the list stays empty.
        /// </summary>
        private void client_GetUniqueAppointmentLocationsWithHintCompleted(object sender, GetUniqueAppointmentLocationsWithHintCompletedEventArgs e)
        {
            _bLookingForCommonAddresses = false;
            _strLookingForCommonAddressHint = string.Empty;
            if (e.Error != null)
            {
                this.Cursor = Cursors.Arrow;
                return;
            }
            autoCommonLocLookup.ItemsSource = e.Result;
            // The drop-down opens only when results came back. The header shows the count, for
            // example "Common Locations (4)".
            autoCommonLocLookup.IsDropDownOpen = e.Result.Count > 0;
            tbCommonLocations.Text = "Common Locations (" + e.Result.Count.ToString() + ")";
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// While a lookup is in flight, Handled is flipped. A key arriving unhandled is swallowed,
        /// and one already marked handled becomes unhandled.
        /// </summary>
        private void autoCommonLocLookup_KeyDown(object sender, KeyEventArgs e)
        {
            if (_bLookingForCommonAddresses)
                e.Handled = !e.Handled;
        }
        /// <summary>
        /// A cleared selection (null) is ignored. Otherwise the recent-locations combo is
        /// deselected and the chosen location is applied to the current event.
        /// </summary>
        private void autoCommonLocLookup_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            NAddressLocation currentLocation = (NAddressLocation)autoCommonLocLookup.SelectedItem;

            if (currentLocation != null)
            {
                cboRecentLocs.SelectedItem = null;
                SetCurEventLocation(currentLocation);
            }
        }

        /// <summary>
        /// Copies a chosen address into the pickup or dropoff event of the trip in DataContext,
        /// creating that event if needed. Nothing happens without both a trip and a location. Any
        /// _curLocType other than Pickup targets the dropoff.
        /// </summary>
        private void SetCurEventLocation(NAddressLocation addrLoc)
        {

            bool hasLocationChanged = false;

            CymeVel.Model.SchEvent curLoc = null;
            SVModel.Customer curCust = (SVModel.Customer)ucPatientInfo.DataContext;
            SchTrip trip = (SchTrip)this.DataContext;
            if (trip != null && addrLoc != null)
            {
                if (_curLocType == RunEventEnum.RunEventType.Pickup)
                {
                    if (trip.PickupEvent == null)
                        trip.PickupEvent = new CymeVel.Model.SchEvent();
                    curLoc = (CymeVel.Model.SchEvent)trip.PickupEvent;
                }
                else
                {
                    if (trip.DropoffEvent == null)
                        trip.DropoffEvent = new CymeVel.Model.SchEvent();
                    curLoc = (CymeVel.Model.SchEvent)trip.DropoffEvent;
                }

                curLoc.EventLocation.Address = addrLoc.Address;
                curLoc.EventLocation.Address1 = addrLoc.Address1;
                curLoc.EventLocation.City = addrLoc.City;
                curLoc.EventLocation.State = addrLoc.State;

                // Coordinates are compared rounded to three decimals, before being overwritten
                // below. For example, 40.7121 and 40.7124 both give 40.712 and count as unchanged,
                // while 40.7124 and 40.7126 give 40.712 and 40.713 and count as changed.
                if (Decimal.Round(Convert.ToDecimal(curLoc.EventLocation.Latitude), 3) != Decimal.Round(Convert.ToDecimal(addrLoc.Latitude), 3) ||
                    Decimal.Round(Convert.ToDecimal(curLoc.EventLocation.Longitude), 3) != Decimal.Round(Convert.ToDecimal(addrLoc.Longitude), 3))
                {
                    hasLocationChanged = true;
                    // A moved point also marks the trip as having a scheduling-related change.
                    _scheduleRelatedChangeMade = true;
                }

                curLoc.EventLocation.Latitude = addrLoc.Latitude;
                curLoc.EventLocation.Longitude = addrLoc.Longitude;
                curLoc.EventLocation.Zip = addrLoc.Zip;
                curLoc.EventLocation.LocationName = addrLoc.LocationName;
                curLoc.Phone = addrLoc.Phone;

                //check for FOC trips
                SchTrip cloneTrip = null;
                // Only the first other tab whose trip is a Return is used as the mirror target.
                foreach (TabItem tab in tabControlCharges.Items)
                {
                    CymeVel.User_Controls.ChargeControl cc = (CymeVel.User_Controls.ChargeControl)tab.Content;
                    SchTrip dropoffTrip = (SchTrip)cc.DataContext;
                    if (trip != dropoffTrip && dropoffTrip.TheTripType == RunEventEnum.TripType.Return)
                    {
                        cloneTrip = dropoffTrip;
                        break;
                    }
                }

                if (cloneTrip != null)
                {
                    // The return trip's pickup takes this trip's dropoff and its dropoff takes
                    // this trip's pickup. This needs both events on both trips, and a customer in
                    // ucPatientInfo for the event names.
                    cloneTrip.PickupEvent.EventLocation.Address = trip.DropoffEvent.EventLocation.Address;
                    cloneTrip.PickupEvent.EventLocation.Address1 = trip.DropoffEvent.EventLocation.Address1;
                    cloneTrip.PickupEvent.EventLocation.City = trip.DropoffEvent.EventLocation.City;
                    cloneTrip.PickupEvent.EventLocation.State = trip.DropoffEvent.EventLocation.State;
                    cloneTrip.PickupEvent.EventLocation.Zip = trip.DropoffEvent.EventLocation.Zip;
                    cloneTrip.PickupEvent.EventLocation.Latitude = trip.DropoffEvent.EventLocation.Latitude;
                    cloneTrip.PickupEvent.EventLocation.Longitude = trip.DropoffEvent.EventLocation.Longitude;
                    cloneTrip.PickupEvent.EventLocation.LocationName = trip.DropoffEvent.EventLocation.LocationName;
                    cloneTrip.PickupEvent.Phone = trip.DropoffEvent.Phone;
                    cloneTrip.PickupEvent.EventName = curCust.NameSummary + " - Pickup Return";

                    cloneTrip.DropoffEvent.EventLocation.Address = trip.PickupEvent.EventLocation.Address;
                    cloneTrip.DropoffEvent.EventLocation.Address1 = trip.PickupEvent.EventLocation.Address1;
                    cloneTrip.DropoffEvent.EventLocation.City = trip.PickupEvent.EventLocation.City;
                    cloneTrip.DropoffEvent.EventLocation.State = trip.PickupEvent.EventLocation.State;
                    cloneTrip.DropoffEvent.EventLocation.Zip = trip.PickupEvent.EventLocation.Zip;
                    cloneTrip.DropoffEvent.EventLocation.Latitude = trip.PickupEvent.EventLocation.Latitude;
                    cloneTrip.DropoffEvent.EventLocation.Longitude = trip.PickupEvent.EventLocation.Longitude;
                    cloneTrip.DropoffEvent.EventLocation.LocationName = trip.PickupEvent.EventLocation.LocationName;
                    cloneTrip.DropoffEvent.Phone = trip.PickupEvent.Phone;
                    cloneTrip.DropoffEvent.EventName = curCust.NameSummary + " - Dropoff Return";
                }

                UpdateLocLabel();

                // Clearing the last-shown trip stops ShowTripOnMap from treating this call as a
                // repeat and skipping the redraw. The call always passes true for the location
                // change, even when the rounded coordinates matched.
                _lastTripShownOnMap = null;
                ShowTripOnMap(trip, true);

                // The pickup time is recalculated only when the rounded coordinates actually
                // moved.
                if (hasLocationChanged)
                {
                    CalculatePickupTime();
                }
            }
        }

        /// <summary>
        /// Checks a trip before saving and then calls SaveTripInfo. A space type is required first.
        /// The page is disabled while the checks run and re-enabled on every exit path.
        /// </summary>
        private void btnSaveTrip_Click(object sender, RoutedEventArgs e)
        {
            if (cboSpace.SelectedItem == null)
            {
                MessageBox.Show("You must select a space type before saving the trip", "Missing space type", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            this.IsEnabled = false;
            foreach (TabItem tabCharge in tabControlCharges.Items)
            {
                User_Controls.ChargeControl cc = (User_Controls.ChargeControl)tabCharge.Content;
                SchTrip chargeTrip = (SchTrip)cc.DataContext;

                // The first tab whose funding source requires authorization decides the outcome.
                // With no charges the save stops with a message. Otherwise AuthSelectChildWindow
                // is shown modally with the trips, and this handler returns without calling
                // SaveTripInfo or running the date-range check; the window's Closed event goes to
                // authSelectWindow_Closed.
                if ((chargeTrip.FundingSource != null) && (chargeTrip.FundingSource.RequireAuthorization))
                {
                    //if no charges authorized, don't show 
                    //(for canceled trip, the charges will get removed in the DoSaveTrip method)
                    if (IsTripWithNoCharges())
                    {
                        MessageBox.Show("Missing charges for Funding Source that requires authorization.");
                        this.IsEnabled = true;
                        return;
                    }

                    AuthSelectChildWindow authSelectWindow = new AuthSelectChildWindow();
                    authSelectWindow.TripList = GetTrips();
                    authSelectWindow.Closed += authSelectWindow_Closed;
                    authSelectWindow.ShowDialog();
                    this.IsEnabled = true;
                    return;
                }
            }

            //check to see if date violates customers authorized date range.
            SVModel.Customer curCust = (SVModel.Customer)ucPatientInfo.DataContext;
            // The authorized-range check runs only when _curDOWTemplate contains no '1' character
            // and the customer has at least one insurance bound.
            if (_curDOWTemplate.IndexOf('1') < 0)
            {
                if (curCust.InsuranceIssueFromDate.HasValue || curCust.InsuranceIssueToDate.HasValue)
                {
                    foreach (TabItem tabCharge in tabControlCharges.Items)
                    {
                        User_Controls.ChargeControl cc = (User_Controls.ChargeControl)tabCharge.Content;
                        SchTrip chargeTrip = (SchTrip)cc.DataContext;

                        // The bounds are inclusive: a trip dated exactly on InsuranceIssueFromDate
                        // or InsuranceIssueToDate passes. The first tab out of range stops the
                        // save.
                        if (curCust.InsuranceIssueFromDate.HasValue && chargeTrip.ServiceDate < curCust.InsuranceIssueFromDate.Value)
                        {
                            MessageBox.Show("Date of trip of outside of authorized date range for customer.");
                            this.IsEnabled = true;
                            return;
                        }

                        if (curCust.InsuranceIssueToDate.HasValue && chargeTrip.ServiceDate > curCust.InsuranceIssueToDate.Value)
                        {
                            MessageBox.Show("Date of trip of outside of authorized date range for customer.");
                            this.IsEnabled = true;
                            return;
                        }
                    }
                }
            }

            SaveTripInfo();
            this.IsEnabled = true;
        }

        /// <summary>
        /// Builds the confirmation text shown when a save affects a scheduled trip. A cancel
        /// request takes the first branch. Any other trip whose ServiceDate is not in year 1900
        /// gets the save-or-unschedule wording. A year-1900 date falls through to the Master
        /// Calendar wording.
        /// </summary>
        private string GetScheduleTripMessage(SchTrip chargeTrip, bool isCancelRequest)
        {
            if (isCancelRequest)
            {
                // "TODAY" needs ServiceDate to equal DateTime.Today exactly, including its time
                // part. Any other value, earlier or later, gets the future-day wording with its
                // long date.
                string strDate = chargeTrip.ServiceDate == DateTime.Today ?
                    "the trip is scheduled for TODAY " :
                    "the trip is schedule for a future day (" + chargeTrip.ServiceDate.ToLongDateString() + ") ";
                strDate += " on run " + chargeTrip.RunName + ". ";

                return "You have requested to cancel a trip and " + strDate +
                    "Click 'OK' to unschedule the trip and save the changes. Click 'Cancel' to quit the save.";

            }

            // The year-1900 test alone separates the regular message from the Master Calendar
            // message below.
            if (chargeTrip.ServiceDate.Year != 1900)
            {
                string strDate = chargeTrip.ServiceDate == DateTime.Today ?
                    "the trip is scheduled for TODAY " :
                    "the trip is schedule for a future day (" + chargeTrip.ServiceDate.ToLongDateString() + ") ";
                strDate += " on run " + chargeTrip.RunName + ". ";

                return "Scheduling related changes were made, e.g. space type, pickup, dropoff locations or times and " + strDate +
                    Environment.NewLine + Environment.NewLine +
                    "Clicking 'Save Without Unschedule' leaves the trip scheduled. This may violate scheduling rules. " +
                    Environment.NewLine + Environment.NewLine +
                    "Clicking 'Unschedule And Save' will unschedule the trip before saving." +
                    Environment.NewLine + Environment.NewLine +
                    "Clicking 'Cancel Save' will cancel the request.";
            }

            string strDateWithMC = chargeTrip.ServiceDate == DateTime.Today ?
                    "the trip is scheduled for TODAY " :
                    "the trip is schedule for a future day (" + chargeTrip.ServiceDate.ToLongDateString() + ") ";
            strDateWithMC += " on run " + chargeTrip.RunName + ". ";

            return "Scheduling related changes were made, e.g. space type, pickup, dropoff locations or times and to a Master Calendar Trip. " +
                   "Future scheduled trips will be unscheduled." +
                    "Click 'OK' to proceed. Click 'Cancel' to quit the save.";

        }




        #endregion


    }
}
