/*
 * Event handlers for one WPF page: calendar-trip schedule changes, trip deletion and editing,
 * will-call toggling, address-candidate selection on the map, per-trip "Other" fields, history,
 * suspend and import windows, and recent-location removal. Most edits work on the tabs in
 * tabControlCharges, where each TabItem holds a ChargeControl whose DataContext is one SchTrip,
 * while the page's own DataContext is the trip being edited. Server calls follow one pattern:
 * attach a Completed handler to the service client, start the Async call, then switch to the wait
 * cursor. Every GetSchTrips call here is preceded by setting _bForceGridRefresh to true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using System.Linq;
using System.Collections.Generic;
using CymeVel.Tools;
using CymeVel.SVServiceReference;
using ICSharpCode.SharpZipLib.Zip;
using SVModel;
using CymeVel.Model;
using BingMapsRESTToolkit;
using CymeVel.PopupWindows;
using Microsoft.Win32;
using Customer = SVModel.Customer;
using System.ComponentModel;
using System.Windows.Media.Animation;
using CymeVel.User_Controls;

namespace CymeVel.Views
{
    public partial class Home2 : Page
    {
        /// <summary>
        /// Sends a calendar trip's day-of-week template and date range to the server after the user
        /// confirms. The result arrives in client_CalendarTripSchChangeCompleted.
        /// </summary>
        private void btnSaveDOWChanges_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Making changes to a Calendar Trip's 'Day of Week', 'From' or 'To Date' settings will delete and or add future trips based on this Calendar Trip. Continue?", "Calendar Change", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                return;

            // The page's DataContext is the calendar trip being edited; its TripGUID identifies it
            // to the server.
            SchTrip trip = (SchTrip)DataContext;

            // Both dates are checked only after the confirmation and before any client is created,
            // so a missing date sends nothing.
            if (!datePickerSubFromDate.SelectedDate.HasValue || !datePickerSubToDate.SelectedDate.HasValue)
            {
                MessageBox.Show("Please select both a From and a To date.");
                return;
            }

            // The completion handler is attached to this client before the call starts, so the
            // reply is not missed.
            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.CalendarTripSchChangeCompleted += client_CalendarTripSchChangeCompleted;
            // Both dates go to the server as short date strings in the current culture.
            client.CalendarTripSchChangeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, trip.TripGUID, _curDOWTemplate, datePickerSubFromDate.SelectedDate.Value.ToShortDateString(), datePickerSubToDate.SelectedDate.Value.ToShortDateString(), ((App)Application.Current).User.Email);

            // The wait cursor is set only after the request is sent;
            // client_CalendarTripSchChangeCompleted puts the arrow back.
            Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Runs on success and on failure alike. It shows either the transport error's message or
        /// the server's msg text, then reloads the trip grid and slides the map panel out.
        /// </summary>
        void client_CalendarTripSchChangeCompleted(object sender, CalendarTripSchChangeCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;

            MessageBox.Show(e.Error != null ? e.Error.Message : e.msg);
            _bForceGridRefresh = true;
            GetSchTrips();
            StoryboardMapSlideOut.Begin();
        }

        private void btnNewAddressLookup_Click(object sender, RoutedEventArgs e)
        {
            NewLocAddressLookup();
        }

        /// <summary>
        /// Deletes the trip bound to the clicked row after confirmation. The prompt is built from
        /// the service date and the pickup and dropoff event names.
        /// </summary>
        private void btnDeleteTrip_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SchTrip trip = (SchTrip)((Button)sender).DataContext;
            if (MessageBox.Show("Delete trip: " + trip.ServiceDate.ToShortDateString() + " " + trip.PickupEvent.EventName + " --> " + trip.DropoffEvent.EventName + "?", "Delete Trip", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                _lastDeletedCustomerId = trip.TripCustomer.CustomerId;
                Service1Client client = ((App)Application.Current).GetSVServiceClient();
                // The trip is taken out of _allTrips before the server answers. Single throws
                // unless exactly one entry has this TripGUID.
                _allTrips.Remove(_allTrips.Where(x => x.TripGUID == trip.TripGUID).Single());
                client.DeleteTripCompleted += client_DeleteTripCompleted;
                client.DeleteTripAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, trip.TripGUID, ((App)Application.Current).User.Email);
                Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// Enter and Leave work as a pair. While the pointer is over this panel the grid's
        /// selection handler is detached, and only the Leave handler attaches it again.
        /// </summary>
        private void StackPanel_MouseEnter(object sender, MouseEventArgs e)
        {
            dgAllTrips.SelectionChanged -= dgAllTrips_SelectionChanged;
        }

        private void StackPanel_MouseLeave(object sender, MouseEventArgs e)
        {
            dgAllTrips.SelectionChanged += dgAllTrips_SelectionChanged;
        }

        /// <summary>
        /// Hover styling that marks the From/To label as clickable.
        /// </summary>
        private void textBlockFromDate_MouseEnter(object sender, MouseEventArgs e)
        {
            textBlockFromDate.TextDecorations = TextDecorations.Underline;
            Cursor = Cursors.Hand;
        }

        private void textBlockFromDate_MouseLeave(object sender, MouseEventArgs e)
        {
            textBlockFromDate.TextDecorations = null;
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Toggles the date filter between a range ("From" … To) and a single day ("For"). Example:
        /// the text "From" becomes "For", IndexOf("From") then gives -1, and both the To label and
        /// the To picker collapse.
        /// </summary>
        private void textBlockFromDate_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            textBlockFromDate.Text = textBlockFromDate.Text.IndexOf("From") >= 0 ? "For" : "From";
            // One chained assignment sets the visibility of both the To label and the To picker.
            textBlockToDate.Visibility = datePickerToDate.Visibility = textBlockFromDate.Text.IndexOf("From") >= 0 ? Visibility.Visible : Visibility.Collapsed;
            // Range mode hides the refresh panel.
            if (stackPanelRefresh.Visibility == Visibility.Visible && 
                datePickerToDate.Visibility == Visibility.Visible)
            {
                stackPanelRefresh.Visibility = Visibility.Hidden;
            }
            // Single-day mode copies the From date into the To date, so the range covers one day,
            // then reloads the grid. The refresh panel is shown unless the just-customer box is
            // checked.
            if (datePickerToDate.Visibility == Visibility.Collapsed)
            {
                if (checkBoxJustCustomer.IsChecked == null || !checkBoxJustCustomer.IsChecked.Value)
                    stackPanelRefresh.Visibility = Visibility.Visible;

                _bIgnoreToDateChange = true;
                datePickerToDate.SelectedDate = datePickerFromDate.SelectedDate;                
                _bForceGridRefresh = true;
                GetSchTrips();
            }            
        }        

        /// <summary>
        /// Unless _bIgnoreEventChanges is set, copies the chosen From date into the trip of every
        /// charge tab, including a null when the date is cleared.
        /// </summary>
        private void datePickerSubFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_bIgnoreEventChanges)
            {                
                foreach (TabItem item in tabControlCharges.Items)
                {
                    SchTrip tripFromControl = (SchTrip)((ChargeControl)item.Content).DataContext;
                    tripFromControl.FromDate = datePickerSubFromDate.SelectedDate;
                }

                SchTrip curTrip = (SchTrip)DataContext;
                // The save-calendar-changes UI appears only for a trip already saved, meaning its
                // TripGUID is not empty, and only when it has a From date.
                if (curTrip != null && curTrip.FromDate.HasValue && curTrip.TripGUID != Guid.Empty)
                {
                    SetSaveCalendarChangesUI();
                }
            }
        }

        /// <summary>
        /// Focusing either sub-date picker brings the calendar-trip tab forward.
        /// </summary>
        private void datePickerSubFromDate_GotFocus(object sender, RoutedEventArgs e)
        {
            tabControlTripDetail.SelectedIndex = (int)TripDetailTabTab.CalendarTripTab;
        }

        private void datePickerSubToDate_GotFocus(object sender, RoutedEventArgs e)
        {
            tabControlTripDetail.SelectedIndex = (int)TripDetailTabTab.CalendarTripTab;
        }

        private void cboServiceLevel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {   
            SchTrip trip = (SchTrip)DataContext;
        }

        /// <summary>
        /// Opens the clicked grid row's trip for editing. It first clears the new-trip,
        /// recurring-copy and new-customer state and un-bolds every row. Canceled trips are
        /// ignored.
        /// </summary>
        private void btnEditTrip_Click_1(object sender, RoutedEventArgs e)
        {
            _recurringTripCopy = null;
            _creatingNewTrip = false;
            _bAddingNewCust = false;
            foreach (SchTrip trip in dgAllTrips.ItemsSource)
                trip.FntWeight = "Normal";
            _justSelectedTripForEdit = (SchTrip)((Button)sender).DataContext;
            if (_justSelectedTripForEdit != null && (_justSelectedTripForEdit.IsCanceled == false))
            {                 
                // The patient panel is rebound only when the trip belongs to a different customer
                // than the one shown.
                if (((Customer)ucPatientInfo.DataContext).CustomerId != _justSelectedTripForEdit.CustomerId)
                {
                    ucPatientInfo.DataContext = _justSelectedTripForEdit.TripCustomer;
                }
                // The appointment time is pre-filled from the dropoff's NoLaterThan only when the
                // picker is empty, so a time the user already entered is kept.
                if (timePickerAppt.Text.Equals(""))
                {
                    if (_justSelectedTripForEdit.DropoffEvent.NoLaterThan != null)
                    {
                        timePickerAppt.Text = _justSelectedTripForEdit.DropoffEvent.NoLaterThan.Value.ToShortTimeString();
                    }
                }
                _editingExistingTrip = true;
                SetEditTripUI();
            }
        } 

        /// <summary>
        /// Builds the charge tabs from a single SchTrip constructed from the selected trip, marked
        /// as not recurring. It locks that trip's GUID through _localServiceBusTool, loads recent
        /// locations, and puts the trip into edit mode. Finally it shows the customer's NameSummary
        /// in the lookup box with its item list cleared.
        /// </summary>
        private void SetEditTripUI()
        {
            List<SchTrip> trips = new List<SchTrip>();
            trips.Add(new SchTrip(_justSelectedTripForEdit));
            _bSelectedRecurringTrip = false;
            SchTrip trip = CreateChargeTabItems(trips);
            _localServiceBusTool.LockTrip(trip.TripGUID);
            SetCustRecentLocs();
            SetTripForEdit(trip, true);
            autoCustLookup.ItemsSource = null;
            autoCustLookup.Text = _justSelectedTripForEdit.TripCustomer.NameSummary;
        }

        /// <summary>
        /// Asks the server for the recurring trip this row came from. The pickup and dropoff events
        /// each supply their RecurringParentId.
        /// </summary>
        private void btnGridCalendarTrip_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            SchTrip trip = (SchTrip)((Button)sender).DataContext;
            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetRecurringTripCompleted += client_GetRecurringTripCompleted;
            client.GetRecurringTripAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, trip.PickupEvent.RecurringParentId, trip.DropoffEvent.RecurringParentId, ((App)Application.Current).ClientId);
        }

        /// <summary>
        /// A user click toggles IsChecked first, which runs the Checked or Unchecked handler with
        /// false. This handler then runs with true, so only real clicks take the user-initiated
        /// path.
        /// </summary>
        private void checkBoxWillCall_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (checkBoxWillCall.IsChecked == true)
            {
                Check_checkBoxWillCall(true);
            }
            else
            {
                Uncheck_checkBoxWillCall(true);
            }
        }

        private void checkBoxWillCall_Checked(object sender, RoutedEventArgs e)
        {
            Check_checkBoxWillCall(false);
        }

        private void checkBoxWillCall_Unchecked(object sender, RoutedEventArgs e)
        {
            Uncheck_checkBoxWillCall(false);
        }

        /// <summary>
        /// The will-call trip is the only tab's trip when there is one tab, otherwise the second
        /// tab's trip. Its pickup NoSoonerThan and ReqTime are both set to 23:59:59 on the service
        /// date, and the return-time picker is filled and locked.
        /// </summary>
        private void Check_checkBoxWillCall(bool isUserInitiated)
        {
            if (tabControlCharges.Items.Count == 0) return;
            SchTrip curTrip = null;
            if (tabControlCharges.Items.Count == 1)
            {
                ChargeControl curTab = (ChargeControl)(((TabItem)tabControlCharges.Items[0]).Content);
                curTrip = (SchTrip)curTab.DataContext;
            }
            else
            {
                ChargeControl curTab = (ChargeControl)(((TabItem)tabControlCharges.Items[1]).Content);
                curTrip = (SchTrip)curTab.DataContext;
            }

            if (curTrip != null)
            {
                curTrip.WillCallStat = SchTrip.WillCallStatus.IsWillCall;
                curTrip.PickupEvent.NoSoonerThan = curTrip.PickupEvent.ReqTime = new DateTime(curTrip.ServiceDate.Year,
                    curTrip.ServiceDate.Month, curTrip.ServiceDate.Day, 23, 59, 59);
                // BeginInvoke queues the picker update, so it runs after this handler returns,
                // while IsEnabled changes at once.
                timePickerReturn.Dispatcher.BeginInvoke(new System.Action(() => { timePickerReturn.Value =  curTrip.PickupEvent.ReqTime; }));
                timePickerReturn.IsEnabled = false;
            }
        }

        /// <summary>
        /// Uses the same tab choice as Check_checkBoxWillCall. Only a user-initiated uncheck clears
        /// the pickup times and the return picker. A change made in code keeps the times and just
        /// re-enables the picker.
        /// </summary>
        private void Uncheck_checkBoxWillCall(bool isUserInitiated)
        {
            SchTrip curTrip = null;
            if (tabControlCharges.Items.Count == 0) return;
            if (tabControlCharges.Items.Count == 1)
            {
                ChargeControl curTab = (ChargeControl)(((TabItem)tabControlCharges.Items[0]).Content);
                curTrip = (SchTrip)curTab.DataContext;
            }
            else
            {
                ChargeControl curTab = (ChargeControl)(((TabItem)tabControlCharges.Items[1]).Content);
                curTrip = (SchTrip)curTab.DataContext;
            }

            if (curTrip != null)
            {
                curTrip.WillCallStat = SchTrip.WillCallStatus.IsNotWillCall;
                if (isUserInitiated)
                {
                    curTrip.PickupEvent.NoSoonerThan = curTrip.PickupEvent.ReqTime = null;
                    // Invoke here runs the picker update synchronously, unlike the queued update
                    // in Check_checkBoxWillCall.
                    timePickerReturn.Dispatcher.Invoke(new System.Action(() => { timePickerReturn.Value = null; }));
                }
                timePickerReturn.IsEnabled = true;
            }
        }

        /// <summary>
        /// Shows the ride-status grid over grid1 for the customer in the patient panel, with its
        /// own customer lookup hidden and its trip list reloaded.
        /// </summary>
        private void btnWillCall_Click(object sender, RoutedEventArgs e)
        {
            gridRideStat.Visibility = Visibility.Visible;
            gridRideStat.Opacity = 1;
            grid1.Visibility = Visibility.Hidden;
            rideStatusControl.DataContext = (Customer)ucPatientInfo.DataContext;
            rideStatusControl.HideCustomerLookup();
            rideStatusControl.RefreshTripsForCustomer();
        }

        /// <summary>
        /// Runs when the slide-in animation ends. It locks the will-call, new-patient and lookup
        /// controls while ride status is shown, then detaches itself so it fires once per
        /// subscription.
        /// </summary>
        private void StoryboardRideStatIn_Completed(object sender, EventArgs e)
        {
            btnWillCall.IsEnabled = false;
            btnNewPatient.IsEnabled = false;
            autoCustLookup.IsEnabled = false;
            StoryboardRideStatIn.Completed -= StoryboardRideStatIn_Completed;
            grid1.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Reloads the trip grid after this window closes.
        /// </summary>
        private void dalrorixWindow_Closed(object sender, EventArgs e)
        {
            _bForceGridRefresh = true;
            GetSchTrips();
        }

        /// <summary>
        /// The completion handlers for these field updates only put the arrow cursor back.
        /// </summary>
        private void clientWillCall_UpdateEventFieldCompleted(object sender, AsyncCompletedEventArgs e)
        {            
            Cursor = Cursors.Arrow;
        }

        private void clientWillCallReqTime_UpdateEventFieldCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }        

        private void clientWillCallNoLaterThan_UpdateEventFieldCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void cboAddressCandidates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // called when selecting one of the candidate addresses
            // updates the map with the selection
            var selLocation = (BingMapsRESTToolkit.Location)cboAddressCandidates.SelectedItem;

            if (selLocation != null)
            {
                // _bIgnoreNewLocChange is the flag tbNewLocAddress1_TextChanged checks before
                // showing the save button. It stays raised while these fields are filled from the
                // chosen candidate.
                _bIgnoreNewLocChange = true;
                // Each address part is upper-cased, and a null or empty part becomes an empty
                // string. The postal code goes through UtilTool.ParsePostalCode.
                tbNewLocAddress.Text = string.IsNullOrEmpty(selLocation.Address.AddressLine) ?  string.Empty : selLocation.Address.AddressLine.ToUpper();
                tbNewLocAddressCity.Text = string.IsNullOrEmpty(selLocation.Address.Locality) ? string.Empty : selLocation.Address.Locality.ToUpper();
                tbNewLocAddressState.Text = string.IsNullOrEmpty(selLocation.Address.AdminDistrict) ? string.Empty : selLocation.Address.AdminDistrict.ToUpper();
                tbNewLocAddressZip.Text = UtilTool.ParsePostalCode(selLocation.Address.PostalCode);

                // The REST toolkit's coordinates are latitude then longitude, which matches the
                // order of the map Location constructor. The point is kept in _newCommonLoc as the
                // new location.
                var loc = new Microsoft.Maps.MapControl.WPF.Location(selLocation.Point.Coordinates[0], selLocation.Point.Coordinates[1]);
                _newCommonLoc = loc;

                Button pin = new Button();
                pin.Style = (System.Windows.Style)((App)Application.Current).Resources["RoundButtonBlueSmall"];
                // A small round pin is added at the point, and the map centers there at zoom level
                // 17.
                mapMain.mapLayerCustLoc.AddChild(pin, loc, PositionOrigin.Center);
                mapMain.SetView(loc, 17);

                _bIgnoreNewLocChange = false;

                Dispatcher.BeginInvoke(new Action<Button>(SetButtonVisible), btnSaveNewCommonLoc1);
                btnSaveNewCommonLoc1.Visibility = Visibility.Visible;
                // The new-location panel starts transparent, so the out-animation can fade it in
                // while the candidate list leaves. The handler attached here hides the list once
                // the animation ends.
                borderNewLoc.Opacity = 0;
                borderNewLoc.Visibility = Visibility.Visible;
                StoryboardAddressOut.Completed += StoryboardAddressesOut_Completed;
                StoryboardAddressOut.Begin();
            }
        }

        /// <summary>
        /// Leaving the candidate list clears every address field and hides the save button, then
        /// runs the same out-animation as choosing a candidate.
        /// </summary>
        private void btnBackFromMultipleAddressMatch_Click(object sender, RoutedEventArgs e)
        {
            tbNewLocAddress.Text = String.Empty;
            tbNewLocAddressCity.Text = String.Empty;
            tbNewLocAddressState.Text = String.Empty;
            tbNewLocAddressZip.Text = String.Empty;
            btnSaveNewCommonLoc1.Visibility = Visibility.Hidden;
            borderNewLoc.Opacity = 0;
            borderNewLoc.Visibility = Visibility.Visible;
            StoryboardAddressOut.Completed += StoryboardAddressesOut_Completed;
            StoryboardAddressOut.Begin();
        }

        /// <summary>
        /// Detaches itself so the handler added on each run fires once.
        /// </summary>
        private void StoryboardAddressesOut_Completed(object sender, EventArgs e)
        {
            StoryboardAddressOut.Completed -= StoryboardAddressesOut_Completed;
            borderNewLocChooseAddress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sets Other on the page's trip. When the first tab holds that same trip, the second tab's
        /// trip gets the value too, but only if its Other is still empty. Example: outbound in tab
        /// 0 and return in tab 1 with no Other, so the return copies the choice; a return that
        /// already has a value keeps it.
        /// </summary>
        private void cboTripOther_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SchTrip trip = (SchTrip)DataContext;
            TripOther selectedItem = (TripOther)cboTripOther.SelectedItem;

            if (selectedItem != null && trip != null)
            {
                trip.Other = selectedItem.Value;

                bool bFoundFirstTrip = false;
                for (int i = 0; i < tabControlCharges.Items.Count; i++)
                {
                    TabItem tabChild = tabControlCharges.Items[i] as TabItem;
                    ChargeControl theControl = tabChild.Content as ChargeControl;
                    SchTrip curTrip = (SchTrip)theControl.DataContext;

                    // bFoundFirstTrip is true only when tab 0's trip equals the page trip under
                    // ==. Tabs after index 1 are never changed.
                    if (i == 0)
                    {
                        if (curTrip == trip)
                        {
                            bFoundFirstTrip = true;
                            continue;
                        }
                    }

                    if (i == 1 && bFoundFirstTrip)
                    {
                        if (string.IsNullOrEmpty(curTrip.Other))
                        {
                            curTrip.Other = selectedItem.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same propagation as cboTripOther_SelectionChanged, applied to Other1 from cboTripOther1.
        /// </summary>
        private void cboTripOther1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SchTrip trip = (SchTrip)DataContext;
            TripOther selectedItem = (TripOther)cboTripOther1.SelectedItem;

            if (selectedItem != null && trip != null)
            {
                trip.Other1 = selectedItem.Value;

                bool bFoundFirstTrip = false;
                for (int i = 0; i < tabControlCharges.Items.Count; i++)
                {
                    TabItem tabChild = tabControlCharges.Items[i] as TabItem;
                    ChargeControl theControl = tabChild.Content as ChargeControl;
                    SchTrip curTrip = (SchTrip)theControl.DataContext;

                    if (i == 0)
                    {
                        if (curTrip == trip)
                        {
                            bFoundFirstTrip = true;
                            continue;
                        }
                    }

                    if (i == 1 && bFoundFirstTrip)
                    {
                        if (string.IsNullOrEmpty(curTrip.Other1))
                        {
                            curTrip.Other1 = selectedItem.Value;
                        }
                    }
                }
            }
        }

        private void textBlockSuspend_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
            textBlockSuspend.TextDecorations = TextDecorations.Underline;
        }

        /// <summary>
        /// Leaving undoes both the underline and the bold set on mouse-down.
        /// </summary>
        private void textBlockSuspend_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
            textBlockSuspend.TextDecorations = null;
            textBlockSuspend.FontWeight = FontWeights.Normal;
        }

        /// <summary>
        /// Opens the suspend dialog modally on the same trip. Its Closed handler runs before
        /// ShowDialog returns.
        /// </summary>
        private void textBlockSuspend_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Cursor = Cursors.Arrow;
            textBlockSuspend.TextDecorations = null;
            textBlockSuspend.FontWeight = FontWeights.Normal;
            var suspWindow = new CalendarTripSuspendChildWindow();
            suspWindow.Closed += calenderTripSuspWindow_Closed;
            suspWindow.DataContext = DataContext;
            suspWindow.ShowDialog();
        }

        /// <summary>
        /// The trip is saved only when the dialog closes with DialogResult true; a null or false
        /// result saves nothing.
        /// </summary>
        private void calenderTripSuspWindow_Closed(object sender, EventArgs e)
        {
            var calSusWindow = (CalendarTripSuspendChildWindow)sender;
            if (calSusWindow.DialogResult != null)
            {
                if ((bool)calSusWindow.DialogResult)
                {
                    btnSaveTrip_Click(null, null);
                }
            }
        }

        private void textBlockSuspend_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            textBlockSuspend.FontWeight = FontWeights.Bold;
        }

        /// <summary>
        /// Shows the change log of the clicked row's trip, limited to the Trip table. The header
        /// lists the customer, then the pickup and dropoff addresses.
        /// </summary>
        private void btnTripHistory_Click(object sender, RoutedEventArgs e)
        {
            SchTrip trip = (SchTrip)((Button)sender).DataContext;

            var window = new ChangesChildWindow();
            window.HeaderText = trip.TripCustomer.NameSummary + "\r\n" +
                trip.PickupEvent.EventLocation.AddressSummary +
                " to \r\n" + trip.DropoffEvent.EventLocation.AddressSummary;
            window.TripGUID = trip.TripGUID;
            window.Trip = trip;
            window.Table = ChangeLog.ETableName.Trip;
            window.ShowDialog();
        }

        /// <summary>
        /// Shows the change log of the page's trip. The window's Table is left at whatever value it
        /// had on creation.
        /// </summary>
        private void buttonCalendarHistory_Click(object sender, RoutedEventArgs e)
        {
            SchTrip trip = (SchTrip)DataContext;

            var window = new ChangesChildWindow();
            window.HeaderText = trip.TripCustomer.NameSummary + "\r\n" +
                trip.PickupEvent.EventLocation.AddressSummary +
                " to \r\n" + trip.DropoffEvent.EventLocation.AddressSummary;
            window.TripGUID = trip.TripGUID;
            window.Trip = trip;            
            window.ShowDialog();
        }

        /// <summary>
        /// The import panel is made visible but transparent so the storyboard can fade it in after
        /// the import control is initialised.
        /// </summary>
        private void btnTripDownload_Click(object sender, RoutedEventArgs e)
        {
            grid0.Visibility = Visibility.Visible;
            grid0.Opacity = 0;
            logisticareImportControl.DoInit();
            this.StoryboardImportFadeIn.Begin();
        }       

        /// <summary>
        /// Returns false as soon as any charge of any tab's trip has a null or empty AuthNo. With
        /// no tabs, or trips with empty charge lists, it returns true.
        /// </summary>
        private bool AllChargesHaveAuth()
        {
            foreach (TabItem item in tabControlCharges.Items)
            {
                if (((SchTrip)((ChargeControl)item.Content).DataContext).TripCharges
                    .Where(x => string.IsNullOrEmpty(x.AuthNo)).Count() > 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Collects the tab trips in tab order and stamps each one with _curDOWTemplate. The trip
        /// objects themselves are modified, not copies. No tabs gives an empty list.
        /// </summary>
        private List<SchTrip> GetTrips()
        {
            List<SchTrip> trips = new List<SchTrip>();

            foreach (TabItem item in tabControlCharges.Items)
            {
                SchTrip trip = (SchTrip)((ChargeControl)item.Content).DataContext;
                trip.DOWTemplate = _curDOWTemplate;
                trips.Add(trip);
            }

            return trips;
        }

        /// <summary>
        /// Returns true if any tab's trip has a null or empty charge list; with no tabs it returns
        /// false.
        /// </summary>
        private bool IsTripWithNoCharges()
        {
            foreach (TabItem item in tabControlCharges.Items)
            {
                SchTrip trip = (SchTrip)((ChargeControl)item.Content).DataContext;
                if (trip.TripCharges == null || trip.TripCharges.Count == 0)
                    return true;
            }
            
            return false;
        }

        private void tbNewLocAddress1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!_bIgnoreNewLocChange)
            {
                btnSaveNewCommonLoc1.Visibility = Visibility.Visible;
            }
        }

        private void tbNewLocName_TextChanged(object sender, TextChangedEventArgs e)
        {
            btnSaveNewCommonLoc1.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Excludes the clicked address from the current customer's recent locations. The address
        /// comes from the button's NAddressLocation binding, and the customer from the patient
        /// panel.
        /// </summary>
        private void _btnDeleteRecentLoc_Click(object sender, RoutedEventArgs e)
        {
            var cust = (SVModel.Customer)ucPatientInfo.DataContext;
            var addressSummary = ((NAddressLocation)((System.Windows.Controls.Button)sender).DataContext).AddressSummary;

            if (System.Windows.MessageBox.Show("Remove '" + addressSummary + "' from recent locations for this customer?",
                string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                var deleteRecentAddressProxy = ((App)Application.Current).GetReportServiceClient();
                deleteRecentAddressProxy.AddAddressExcludeCompleted += deleteRecentAddressProxy_AddAddressExcludeCompleted;
                deleteRecentAddressProxy.AddAddressExcludeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, cust.CustomerId, addressSummary);
                // The list is cleared right away. The completion handler rebuilds it through
                // SetCustRecentLocs whether or not the call succeeded.
                cboRecentLocs.ItemsSource = null;
            }
        }

        private void deleteRecentAddressProxy_AddAddressExcludeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            SetCustRecentLocs();
        }

        /// <summary>
        /// The reschedule window is modal, and the trip grid is reloaded when it closes.
        /// </summary>
        private void _btnRescheduleCalendarTrips_Click(object sender, RoutedEventArgs e)
        {
            var childWindow = new ChangeCalendarTripChildWindow1();
            childWindow.Closed += reschCalendarWindow_Closed;
            childWindow.ShowDialog();
        }

        private void reschCalendarWindow_Closed(object sender, EventArgs e)
        {
            _bForceGridRefresh = true;
            GetSchTrips();
        }

        /// <summary>
        /// Checking the override box shows the save button for the new location; unchecking it
        /// hides the button again.
        /// </summary>
        private void _checkBoxOverrideAddress_Checked(object sender, RoutedEventArgs e)
        {
            btnSaveNewCommonLoc1.Visibility = Visibility.Visible;
        }

        private void _checkBoxOverrideAddress_Unchecked(object sender, RoutedEventArgs e)
        {
            btnSaveNewCommonLoc1.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Manual reload of the trip grid.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            _bForceGridRefresh = true;
            GetSchTrips();
        }

        private void btnWillCall_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void btnWillCall_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }
    }
}
