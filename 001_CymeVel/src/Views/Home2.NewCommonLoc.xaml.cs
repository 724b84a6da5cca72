/*
 * Event handlers for a trip-editing page, all working on the Model.SchTrip held in DataContext.
 * They set the trip type, swap pickup and dropoff, run a panel for entering and geocoding a new
 * common location, back out of trip creation, build a day-of-week template for recurring trips and
 * load a recurring trip for editing. In the location panel, NewLocAddressLookup builds a query for
 * ProcessGeoRequest, which fills the fields, stores _newCommonLoc and shows the save button.
 * btnSaveNewCommonLoc1_Click then passes that point to SetCurEventLocation. Editing any address
 * field afterwards hides the save button again, so a changed address has to be looked up again
 * before it can be saved.
 */
namespace CymeVel.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.DataVisualization.Charting;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using BingMapsRESTToolkit;
    using Microsoft.Maps.MapControl.WPF;
    using RestSharp;
    using SchAlgoLib.Model;
    using SVModel;
    using Xceed.Wpf.Toolkit;
    using CymeVel.Tools;
    using MessageBox = System.Windows.MessageBox;

    public partial class Home2 : Page, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Switches the trip to a return trip and renames both events from the patient summary and
        /// the radio's caption. For example, a NameSummary of "DOE, JANE" and a caption of "Return"
        /// give "DOE, JANE - Pickup Return". It also clears the dropoff deadline and all three time
        /// pickers, so no time from the previous trip type carries over.
        /// </summary>
        private void radioTripTypeReturn_Click(object sender, RoutedEventArgs e)
        {
            Model.SchTrip curTrip = (Model.SchTrip)this.DataContext;
            checkBoxWillCall.Visibility = Visibility.Visible;

            SVModel.Customer curPatient = (SVModel.Customer)ucPatientInfo.DataContext;
            curTrip.TheTripType = SchAlgoLib.Model.RunEventEnum.TripType.Return;

            curTrip.PickupEvent.EventName = curPatient.NameSummary + " - Pickup " + radioTripTypeReturn.Content.ToString();
            curTrip.DropoffEvent.EventName = curPatient.NameSummary + " - Dropoff " + radioTripTypeReturn.Content.ToString();

            curTrip.DropoffEvent.NoLaterThan = null;

            // Both panels are set from the current radio states rather than forced on or off, so
            // each one follows whichever radio is checked.
            stackPanelReturnTime.Visibility = radioTripTypeReturn.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
            stackPanelApptTime.Visibility = radioTripTypeAppt.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;

            // Dispatcher.Invoke runs each reset synchronously on the picker's own thread before
            // the handler returns.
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
        }

        /// <summary>
        /// Swaps the pickup and dropoff locations, phones and comments in place, then refreshes the
        /// location label and redraws the trip on the map.
        /// </summary>
        private void btnReverseLocs_Click(object sender, RoutedEventArgs e)
        {
            Model.SchTrip curTrip = (Model.SchTrip)this.DataContext;

            // The flag stays raised for the whole swap and both service calls, and is lowered
            // before the label and map refresh.
            _bIgnoreEventChanges = true;

            // Snapshot of the pickup values, including X and Y, taken before the pickup is
            // overwritten. Without it, the old pickup would be lost when the dropoff is copied
            // over it.
            NAddressLocation tempCurLoc = new NAddressLocation()
            {
                LocationName = curTrip.PickupEvent.EventLocation.LocationName,
                Address = curTrip.PickupEvent.EventLocation.Address,
                Address1 = curTrip.PickupEvent.EventLocation.Address1,
                City = curTrip.PickupEvent.EventLocation.City,
                State = curTrip.PickupEvent.EventLocation.State,
                Zip = curTrip.PickupEvent.EventLocation.Zip,
                X = curTrip.PickupEvent.EventLocation.X,
                Y = curTrip.PickupEvent.EventLocation.Y,
                Latitude = curTrip.PickupEvent.EventLocation.Latitude,
                Longitude = curTrip.PickupEvent.EventLocation.Longitude,
                Phone = curTrip.PickupEvent.EventLocation.Phone
            };
            string tempCurPhone = curTrip.PickupEvent.Phone;
            string tempCurComment = curTrip.PickupEvent.Comment;

            var serviceClient = ((App)Application.Current).GetSVServiceClient();

            curTrip.PickupEvent.EventLocation.LocationName = curTrip.DropoffEvent.EventLocation.LocationName;
            curTrip.PickupEvent.EventLocation.Address = curTrip.DropoffEvent.EventLocation.Address;
            curTrip.PickupEvent.EventLocation.Address1 = curTrip.DropoffEvent.EventLocation.Address1;
            curTrip.PickupEvent.EventLocation.City = curTrip.DropoffEvent.EventLocation.City;
            curTrip.PickupEvent.EventLocation.State = curTrip.DropoffEvent.EventLocation.State;
            curTrip.PickupEvent.EventLocation.X = curTrip.DropoffEvent.EventLocation.X;
            curTrip.PickupEvent.EventLocation.Y = curTrip.DropoffEvent.EventLocation.Y;
            curTrip.PickupEvent.EventLocation.Latitude = curTrip.DropoffEvent.EventLocation.Latitude;
            curTrip.PickupEvent.EventLocation.Longitude = curTrip.DropoffEvent.EventLocation.Longitude;
            curTrip.PickupEvent.EventLocation.Zip = curTrip.DropoffEvent.EventLocation.Zip;
            curTrip.PickupEvent.EventLocation.Phone = curTrip.DropoffEvent.EventLocation.Phone;
            curTrip.PickupEvent.Phone = curTrip.DropoffEvent.Phone;
            curTrip.PickupEvent.Comment = curTrip.DropoffEvent.Comment;

            // Only a trip with a non-empty GUID sends each new location to the service. The
            // request is started and not awaited. The NAddressLocation sent carries no X or Y.
            if (curTrip.TripGUID != Guid.Empty)
            {
                var loc = new NAddressLocation()
                {
                    Address = curTrip.PickupEvent.EventLocation.Address,
                    Address1 = curTrip.PickupEvent.EventLocation.Address1,
                    City = curTrip.PickupEvent.EventLocation.City,
                    Latitude = curTrip.PickupEvent.EventLocation.Latitude,
                    LocationName = curTrip.PickupEvent.EventLocation.LocationName,
                    Longitude = curTrip.PickupEvent.EventLocation.Longitude,
                    Phone = curTrip.PickupEvent.EventLocation.Phone,
                    State = curTrip.PickupEvent.EventLocation.State,
                    Zip = curTrip.PickupEvent.EventLocation.Zip
                };

                serviceClient.UpdateEventLocationAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curTrip.PickupEvent.ServiceId, loc);
            }

            // The dropoff is written from the snapshot, not from the pickup, because the pickup
            // already holds the old dropoff values at this point.
            curTrip.DropoffEvent.EventLocation.LocationName = tempCurLoc.LocationName;
            curTrip.DropoffEvent.EventLocation.Address = tempCurLoc.Address;
            curTrip.DropoffEvent.EventLocation.Address1 = tempCurLoc.Address1;
            curTrip.DropoffEvent.EventLocation.City = tempCurLoc.City;
            curTrip.DropoffEvent.EventLocation.State = tempCurLoc.State;
            curTrip.DropoffEvent.EventLocation.X = tempCurLoc.X;
            curTrip.DropoffEvent.EventLocation.Y = tempCurLoc.Y;
            curTrip.DropoffEvent.EventLocation.Latitude = tempCurLoc.Latitude;
            curTrip.DropoffEvent.EventLocation.Longitude = tempCurLoc.Longitude;
            curTrip.DropoffEvent.EventLocation.Zip = tempCurLoc.Zip;
            curTrip.DropoffEvent.EventLocation.Phone = tempCurLoc.Phone;
            curTrip.DropoffEvent.Phone = tempCurPhone;
            curTrip.DropoffEvent.Comment = tempCurComment;

            if (curTrip.TripGUID != Guid.Empty)
            {
                var loc = new NAddressLocation()
                {
                    Address = curTrip.DropoffEvent.EventLocation.Address,
                    Address1 = curTrip.DropoffEvent.EventLocation.Address1,
                    City = curTrip.DropoffEvent.EventLocation.City,
                    Latitude = curTrip.DropoffEvent.EventLocation.Latitude,
                    LocationName = curTrip.DropoffEvent.EventLocation.LocationName,
                    Longitude = curTrip.DropoffEvent.EventLocation.Longitude,
                    Phone = curTrip.DropoffEvent.EventLocation.Phone,
                    State = curTrip.DropoffEvent.EventLocation.State,
                    Zip = curTrip.DropoffEvent.EventLocation.Zip
                };
                serviceClient.UpdateEventLocationAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curTrip.DropoffEvent.ServiceId, loc);
            }

            _bIgnoreEventChanges = false;

            UpdateLocLabel();

            _lastTripShownOnMap = null;
            ShowTripOnMap(curTrip, true);
        }

        private void btnCancelNewCommonLoc_Click(object sender, RoutedEventArgs e)
        {
            CancelNewCommonLoc();
        }

        /// <summary>
        /// Works in two steps. If any field in the new-location panel has text, it clears all of
        /// them and leaves the panel open. Only when every field is already empty does it close the
        /// panel. The override checkbox is unchecked in both cases.
        /// </summary>
        protected void CancelNewCommonLoc()
        {
            _checkBoxOverrideAddress.IsChecked = false;

            if (tbNewLocName.Text.Length > 0 || tbNewLocAddress.Text.Length > 0 || tbNewLocAddress1.Text.Length > 0 || tbNewLocAddressState.Text.Length > 0 || tbNewLocAddressZip.Text.Length > 0 || tbNewLocAddressCity.Text.Length > 0 || tbNewLocPhone.Text.Length > 0)
            {

                tbNewLocAddress.Text = tbNewLocAddress1.Text = tbNewLocAddressState.Text = tbNewLocAddressZip.Text = tbNewLocPhone.Text = tbNewLocAddressCity.Text = tbNewLocName.Text = String.Empty;
            }
            else
            {
                FadeOutCommonLoc();
            }
        }

        /// <summary>
        /// Shows the trip-detail, return-time and common-location panels again before the fade-out
        /// storyboard starts.
        /// </summary>
        private void FadeOutCommonLoc()
        {
            stackPanelTripDetailTop.Visibility = Visibility.Visible;
            stackPanelReturnTripTime.Visibility = Visibility.Visible;
            stackPanelReturnTime.Visibility = Visibility.Visible;
            borderCommonLocs.Visibility = Visibility.Visible;
            this.StoryboardFadeOutNewLoc.Begin();
        }

        #region stuff for adding a new common loc
        /// <summary>
        /// Hides the save button when the address text no longer ends with _lastAddress, the
        /// uppercased address from the last geocode. Both strings are reversed, so StartsWith on
        /// them tests the end of the original text. For example, "123 MAIN ST" reversed starts with
        /// "TS NIAM", so a _lastAddress of "MAIN ST" keeps the button visible. The comparison is
        /// case-sensitive. Nothing is hidden while the override box is checked.
        /// </summary>
        private void tbNewLocAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            string reversedCurAddress = Reverse(tbNewLocAddress.Text);
            if(_checkBoxOverrideAddress.IsChecked != true && !_doingManualGeoCode)
            {
                if (string.IsNullOrEmpty(_lastAddress) || !reversedCurAddress.StartsWith(Reverse(_lastAddress)))
                {
                    btnSaveNewCommonLoc1.Visibility = Visibility.Hidden;
                }
            }
            // The reset means _doingManualGeoCode suppresses only the single change event that
            // follows it.
            _doingManualGeoCode = false;
        }

        /// <summary>
        /// Returns the characters of s in reverse order.
        /// </summary>
        public static string Reverse(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// After a geocode, any edit to the city hides the save button unless the override box is
        /// checked or _bIgnoreNewLocChange is set. The state and zip handlers below apply the same
        /// rule.
        /// </summary>
        private void tbNewLocAddressCity_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!_bIgnoreNewLocChange)
            {
                if (_checkBoxOverrideAddress.IsChecked != true)
                {
                    btnSaveNewCommonLoc1.Visibility = Visibility.Hidden;
                }
            }
        }

        private void tbNewLocAddressState_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!_bIgnoreNewLocChange)
            {
                if (_checkBoxOverrideAddress.IsChecked != true)
                {
                    btnSaveNewCommonLoc1.Visibility = Visibility.Hidden;
                }
            }
        }

        private void tbNewLocAddressZip_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!_bIgnoreNewLocChange)
            {
                if (_checkBoxOverrideAddress.IsChecked != true)
                {
                    btnSaveNewCommonLoc1.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Geocodes only when an address is entered along with a state or a zip. The fields are
        /// joined with commas and empty ones are kept as blanks. For example, "100 Elm", an empty
        /// city, "TX" and an empty zip give "100 Elm,,TX,".
        /// </summary>
        private void NewLocAddressLookup()
        {
            string fullAddress;

            if (tbNewLocAddress.Text.Length > 0)
            {
                if (tbNewLocAddressState.Text.Length > 0 || tbNewLocAddressZip.Text.Length > 0)
                {
                    fullAddress = tbNewLocAddress.Text + "," +
                        (String.IsNullOrEmpty(tbNewLocAddressCity.Text) ? String.Empty : tbNewLocAddressCity.Text) + "," +
                        (String.IsNullOrEmpty(tbNewLocAddressState.Text) ? String.Empty : tbNewLocAddressState.Text) + "," +
                        (String.IsNullOrEmpty(tbNewLocAddressZip.Text) ? String.Empty : tbNewLocAddressZip.Text);

                    GeocodeRequest geocodeRequest = new GeocodeRequest()
                    {
                        Query = fullAddress,
                        IncludeIso2 = true,
                        IncludeNeighborhood = true,
                        MaxResults = 5,
                        BingMapsKey = String.IsNullOrEmpty(mapMain._mapSessionId) == true ? ((App)Application.Current).BingMapKey : mapMain._mapSessionId
                    };

                    ProcessGeoRequest(geocodeRequest);

                    // ProcessGeoRequest is async void, so it returns at its first await. The wait
                    // cursor set here is reset to the arrow once a 200 response has been handled.
                    this.Cursor = Cursors.Wait;
                }
            }
        }

        /// <summary>
        /// Handles the geocode response by case. Exactly one match fills the fields and pins the
        /// map. Several matches are offered in cboAddressCandidates. Anything else shows "Address
        /// not found". Exceptions are reported in a message box.
        /// </summary>
        private async void ProcessGeoRequest(BaseRestRequest request)
        {
            try
            {
                var response = await ServiceManager.GetResponseAsync(request);
                if (response.StatusCode == 200)
                {
                    if (response.ResourceSets.Count() == 1 &&
                        response.ResourceSets[0].Resources.Count() == 1)
                    {
                        //got exactly one resource - call off the addresse ListBox control
                        BingMapsRESTToolkit.Location loc = (BingMapsRESTToolkit.Location)response.ResourceSets[0].Resources[0];

                        // _lastAddress is set before the text boxes are written, so the address
                        // TextChanged handler, which runs while they are filled, already compares
                        // against the new value.
                        _checkBoxOverrideAddress.IsChecked = false;
                        _lastAddress = loc.Address.FormattedAddress.ToUpper();
                        tbNewLocAddress.Text = loc.Address.AddressLine == null ? String.Empty : loc.Address.AddressLine.ToUpper();
                        tbNewLocAddressCity.Text = loc.Address.Locality == null ? String.Empty : loc.Address.Locality.ToUpper();
                        tbNewLocAddressState.Text = loc.Address.AdminDistrict == null ? String.Empty : loc.Address.AdminDistrict.ToUpper();
                        // A null postal code leaves the zip field empty; any other value is passed
                        // through UtilTool.ParsePostalCode.
                        tbNewLocAddressZip.Text = loc.Address.PostalCode == null ? String.Empty : UtilTool.ParsePostalCode(loc.Address.PostalCode);

                        // Bing returns point coordinates as latitude then longitude, which matches
                        // the order of this Location constructor.
                        _newCommonLoc = new Microsoft.Maps.MapControl.WPF.Location(loc.Point.Coordinates[0], loc.Point.Coordinates[1]);

                        var pinButton = new Button();
                        pinButton.Style = (Style)((App)Application.Current).Resources["RoundButtonBlueSmall"];
                        mapMain.mapLayerCustLoc.AddChild(pinButton, _newCommonLoc, PositionOrigin.Center);
                        // Centres the map on the new pin at zoom level 17.
                        mapMain.SetView(_newCommonLoc, 17);

                        // Setting the fields above raises their TextChanged handlers
                        // synchronously, and those handlers can hide the save button. Queuing the
                        // show on the dispatcher makes it run after them, so the button ends up
                        // visible.
                        await Dispatcher.BeginInvoke(new Action<Button>(SetButtonVisible), btnSaveNewCommonLoc1);
                    }
                    else if (response.ResourceSets.Count() == 1 &&
                        response.ResourceSets[0].Resources.Count() > 1)
                    {
                        //found multiple addresses - offer the user an addresse list to choose from

                        cboAddressCandidates.ItemsSource = response.ResourceSets[0].Resources;
                        // The border starts fully transparent so that the storyboard fades it in
                        // from nothing.
                        borderNewLocChooseAddress.Opacity = 0;
                        borderNewLocChooseAddress.Visibility = Visibility.Visible;
                        // The handler removes itself when it runs, so adding it again before each
                        // Begin still runs it only once per animation.
                        StoryboardAddressIn.Completed += new EventHandler(StoryboardAddressesIn_Completed);
                        StoryboardAddressIn.Begin();
                    }
                    else
                    {
                        MessageBox.Show("Address not found.", "Address Control", MessageBoxButton.OK);
                    }
                    this.Cursor = Cursors.Arrow;
                }
            }
            catch (Exception geoEx)
            {
                MessageBox.Show(geoEx.Message);
            }

        }

        /// <summary>
        /// Splits a leading house number off an address. For example, "  123 Main St " becomes 123
        /// and "Main St". If there is no space or the first word does not parse as an int, such as
        /// "Main St" or "99999999999 X", the number is null and the trimmed text is returned
        /// unchanged. Any exception, including one from a null address, yields null and an empty
        /// line.
        /// </summary>
        private void ParseAddressString(string address, out int? addressNumber, out string addressLine)
        {
            try
            {
                addressNumber = null;
                addressLine = address.Trim();
                int indexOfSpace = addressLine.IndexOf(' ');
                // After trimming, a space can't be at index 0, so the check only requires that a
                // space exists.
                if (indexOfSpace > 0)
                {
                    int numberPortion;
                    if (int.TryParse(addressLine.Substring(0, indexOfSpace), out numberPortion))
                    {
                        addressNumber = numberPortion;
                        addressLine = addressLine.Substring(indexOfSpace + 1);
                    }
                }
            }
            catch
            {
                addressNumber = null;
                addressLine = string.Empty;
            }
        }

        private void SetButtonVisible(Button button)
        {
            button.Visibility = Visibility.Visible;
        }

        private void StoryboardAddressesIn_Completed(object sender, EventArgs e)
        {
            StoryboardAddressIn.Completed -= StoryboardAddressesIn_Completed;
            borderNewLoc.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Unlike CancelNewCommonLoc, this always clears every field and never closes the panel.
        /// </summary>
        private void btnClearNewCommonLoc_Click(object sender, RoutedEventArgs e)
        {
            //clear
            _checkBoxOverrideAddress.IsChecked = false;

            tbNewLocAddress.Text = tbNewLocAddress1.Text = tbNewLocAddressState.Text = tbNewLocAddressCity.Text = tbNewLocAddressZip.Text = tbNewLocPhone.Text = tbNewLocName.Text = string.Empty;
        }

        /// <summary>
        /// Does nothing until a geocode has stored _newCommonLoc. The coordinates come from that
        /// point, while the other values are read from the text boxes as they are now.
        /// </summary>
        private void btnSaveNewCommonLoc1_Click(object sender, RoutedEventArgs e)
        {
            if (_newCommonLoc == null)
            {
                return;
            }

            SetCurEventLocation(new NAddressLocation
            {
                LocationName = tbNewLocName.Text,
                Address = tbNewLocAddress.Text,
                Address1 = tbNewLocAddress1.Text,
                City = tbNewLocAddressCity.Text,
                Latitude = _newCommonLoc.Latitude,
                Longitude = _newCommonLoc.Longitude,
                Phone = tbNewLocPhone.Text,
                State = tbNewLocAddressState.Text,
                Zip = tbNewLocAddressZip.Text,
            });

            FadeOutCommonLoc();
        }
        #endregion

        /// <summary>
        /// Clears both trip-mode flags, calls LockTrip with Guid.Empty when the current trip has a
        /// GUID, shows the wait cursor and starts the map slide-out.
        /// </summary>
        private void btnUndoTripCreation_Click(object sender, RoutedEventArgs e)
        {
            _creatingNewTrip = false;
            _editingExistingTrip = false;

            Model.SchTrip curTrip = (Model.SchTrip)this.DataContext;
            if ((curTrip != null) && (curTrip.TripGUID != Guid.Empty))
            {
                _localServiceBusTool.LockTrip(Guid.Empty);
            }

            this.Cursor = Cursors.Wait;

            StoryboardMapSlideOut.Begin();
        }

        /// <summary>
        /// Returns the page to the trip list. It clears the grid selection, charge tabs and three
        /// map layers, and collapses the charges column to zero width. It then drops the
        /// DataContext, brings the calendar back in if that border is visible, restores the top row
        /// to 365 and fades out the trip detail.
        /// </summary>
        private void StoryboardMapSlideOut_Completed(object sender, EventArgs e)
        {
            dgAllTrips.SelectedItem = null;
            tabControlCharges.Items.Clear();
            gridCharges.Visibility = Visibility.Collapsed;
            colCharges.Width = new GridLength(0);
            mapMain.MapLayerPUDO.Children.Clear();
            mapMain.mapLayerRoute.Children.Clear();
            mapMain.mapLayerSelected.Children.Clear();

            this.DataContext = null;
            SetTripDetailBackGround();
            if (borderCalendarTrip.Visibility == Visibility.Visible)
            {
                StoryboardCalendarIn.Begin();
            }
            border.Visibility = dgAllTrips.Visibility = Visibility.Visible;
            rowTopMain.Height = new GridLength(365);
            StoryboardTripDetailFadeOut.Begin();
        }

        private void btnPrintManifest_Click(object sender, RoutedEventArgs e)
        {
            // Comparing short date strings checks only the calendar day, so two different times on
            // the same date pass. The report itself is not produced; a message is shown instead.
            if (datePickerFromDate.SelectedDate.Value.ToShortDateString() != datePickerToDate.SelectedDate.Value.ToShortDateString())
            {
                MessageBox.Show("Only one day at a time can be selected for this report. Make the from and to dates the same.");
                return;
            }

            MessageBox.Show("Tried to use a feature not yet ported");
        }


        private void cbDOW_Checked(object sender, RoutedEventArgs e)
        {
            DOWCheckChange((CheckBox)sender);
        }

        /// <summary>
        /// Rebuilds _curDOWTemplate as seven '0' or '1' characters, Sunday first, from the day
        /// checkboxes. For example, Monday and Friday checked gives "0100010". A template with any
        /// '1' marks the trip as recurring. An empty one either brings the calendar back or, for a
        /// trip that already has a FromDate, is refused.
        /// </summary>
        private void DOWCheckChange(CheckBox target)
        {
            Model.SchTrip curTrip = (Model.SchTrip)this.DataContext;

            char[] tempDOW = new char[7] { '0', '0', '0', '0', '0', '0', '0' };
            tempDOW[0] = cbSun.IsChecked.Value ? '1' : '0';
            tempDOW[1] = cbMonday.IsChecked.Value ? '1' : '0';
            tempDOW[2] = cbTues.IsChecked.Value ? '1' : '0';
            tempDOW[3] = cbWed.IsChecked.Value ? '1' : '0';
            tempDOW[4] = cbThrus.IsChecked.Value ? '1' : '0';
            tempDOW[5] = cbFri.IsChecked.Value ? '1' : '0';
            tempDOW[6] = cbSat.IsChecked.Value ? '1' : '0';

            _curDOWTemplate = new string(tempDOW);
            if ((_curDOWTemplate.IndexOf('1') >= 0) && (!_bIgnoreDOWChange))
            {
                // The calendar is slid out only if it is fully shown (opacity 1), so repeated
                // checks do not restart the animation.
                if (borderCalenar.Opacity == 1)
                {
                    _bSelectedRecurringTrip = true;
                    StoryboardCalendarOut.Begin();
                }


                //implies recurring trip
                if ((curTrip.FromDate != null) && (curTrip.TripGUID != Guid.Empty))
                {
                    // Only a saved calendar trip, with a FromDate and a non-empty GUID, switches
                    // the UI to save calendar changes.
                    SetSaveCalendarChangesUI();
                }
            }
            else if (_curDOWTemplate.IndexOf('1') < 0)
            {
                if (!_bIgnoreDOWChange)
                {
                    // The empty-template case is acted on only while the calendar is hidden
                    // (opacity 0).
                    if ((borderCalenar.Opacity == 0))
                    {
                        if (curTrip.FromDate != null)
                        {
                            MessageBox.Show("A Calendar Trip requires at least one day of week be selected.");
                            if (target != null)
                            {
                                // Re-checks the box that was just cleared, so at least one day
                                // stays selected for an existing calendar trip.
                                target.IsChecked = true;
                            }
                        }
                        else
                        {
                            StoryboardCalendarIn.Begin();
                        }
                    }
                }
            }
        }

        private void cbDOW_UnChecked(object sender, RoutedEventArgs e)
        {
            DOWCheckChange((CheckBox)sender);
        }

        /// <summary>
        /// Requests the recurring trip using the RecurringParentId of both events. The result
        /// arrives in client_GetRecurringTripCompleted, which is subscribed to this client before
        /// the call starts.
        /// </summary>
        private void btnCalendarTrip_Click(object sender, RoutedEventArgs e)
        {

            this.Cursor = Cursors.Wait;

            Model.SchTrip curTrip = (Model.SchTrip)this.DataContext;

            var serviceClient = ((App)Application.Current).GetSVServiceClient();
            serviceClient.GetRecurringTripCompleted += new EventHandler<CymeVel.SVServiceReference.GetRecurringTripCompletedEventArgs>(client_GetRecurringTripCompleted);

            serviceClient.GetRecurringTripAsync(
                ((App)Application.Current).WCFToken,
                ((App)Application.Current).User.SVClientId,
                curTrip.PickupEvent.RecurringParentId,
                curTrip.DropoffEvent.RecurringParentId,
                ((App)Application.Current).ClientId);
        }

        /// <summary>
        /// On success, rebuilds _dictCustomer from the returned customer list and creates two
        /// separate SchTrip objects from the same result, each with the customer of the pickup
        /// event. One goes through CreateChargeTabItems and SetTripForEdit for editing. The other
        /// is kept as _recurringTripCopy. On error, it restores the arrow cursor and shows the
        /// error message.
        /// </summary>
        private void client_GetRecurringTripCompleted(object sender, CymeVel.SVServiceReference.GetRecurringTripCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                this.Cursor = Cursors.Wait;

                _ = (Model.SchTrip)this.DataContext;

                ((App)Application.Current).BuildCustomerDictionary(e.custList.ToList<Customer>(), out _dictCustomer);

                var recurringTripForUI = new CymeVel.Model.SchTrip(e.Result, _dictCustomer[e.Result.PickupEvent.CustomerId.Value]);

                _recurringTripCopy = new CymeVel.Model.SchTrip(e.Result, _dictCustomer[e.Result.PickupEvent.CustomerId.Value]);

                List<CymeVel.Model.SchTrip> recurringTripsForUI = new List<CymeVel.Model.SchTrip>() { recurringTripForUI };
                var newTrip = CreateChargeTabItems(recurringTripsForUI);

                // The recurring flag is set before SetTripForEdit is called.
                _bSelectedRecurringTrip = true;
                SetTripForEdit(newTrip, true);
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show(string.Format("Unable to edit calendar trips: {0}", e.Error.Message), "Cannot Edit Calendar Trips", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
