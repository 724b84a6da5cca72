/*
 * Handles the Home2 page's trip editing: finishing the trip-save service call, checking a trip
 * before it is saved, switching between charge tabs, preparing the form for a new trip, one-way
 * and round-trip switching, and drawing run service-area polygons on the map. The trip being
 * edited is the page DataContext, and each charge tab holds a ChargeControl whose DataContext is
 * one SchTrip leg, so tab switching swaps the page DataContext. Page fields such as
 * _ignoreEventChanges, _bIgnoreSchRelatedChanges, _bIgnorePickupTimeChange and _bIgnoreDOWChange
 * are set around programmatic updates and cleared afterwards so handlers skip those updates.
 * btnNewTrip_Click records the just-customer checkbox state that
 * StoryboardTripDetailFadeOut_Completed later checks to put the checkbox back.
 */
using Microsoft.Maps.MapControl.WPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media;
using System.ComponentModel;
using CymeVel.Model;
using SVModel;
using SchAlgoLib.Model;
using CymeVel.PopupWindows;
using Xceed.Wpf.Toolkit;
using System.Windows.Controls.Primitives;
using CymeVel.User_Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Annotations;
using System.Windows.Markup;
using MessageBox = System.Windows.MessageBox;

namespace CymeVel.Views
{
    public partial class Home2 : Page
    {
        #region [ Schedule Trip Methods ]

        /// <summary>
        /// Completion handler for the UpdateSchTrip1 service call. For a calendar (recurring) trip
        /// it ends the wait state, fades the main grid back in and reloads the trip list. Otherwise
        /// it copies the edited trip into the grid row object, so the grid shows the saved values
        /// without a reload.
        /// </summary>
        private void client_UpdateSchTrip1Completed(object sender, CymeVel.SVServiceReference.UpdateSchTrip1CompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show(e.errorMessage);
            }
            // Runs whether or not an error message came back, so the save button is enabled again
            // after any result.
            btnSaveTrip.IsEnabled = true;

            if (_bSelectedRecurringTrip)
            {
                indicatorWait.Stop();
                checkBoxShowCharges1.Visibility = Visibility.Visible;
                autoCustLookup.IsEnabled = true;
                dgAllTrips.Opacity = 1;
                gridWait.Visibility = Visibility.Collapsed;
                btnUndoTripCreation.Visibility = Visibility.Visible;

                StoryboardGridMainFadeIn.Completed += StoryboardGridMainFadeIn_Completed;
                StoryboardGridMainFadeIn.Begin();
                GetSchTrips();
            }
            else
            {
                // scheventCur is the edited copy bound to the form, and scheventList is the object
                // shown in the grid. CopyTo writes the first into the second.
                var scheventCur = (SchTrip)this.DataContext;
                var scheventList = (SchTrip)dgAllTrips.SelectedItem;

                if (scheventList != null)
                {

                    // ChargeControls stop reacting to trip changes during the copy, and are
                    // switched back on afterwards in a matching loop.
                    foreach (TabItem chargeTabItem in tabControlCharges.Items)
                    {
                        var chargeControl = (ChargeControl)chargeTabItem.Content;
                        chargeControl.IgnoreTripChanges = true;
                    }

                    // The page's own change handlers are also silenced, so the copy is not treated
                    // as a user edit.
                    _ignoreEventChanges = true;

                    scheventCur.CopyTo(scheventList);

                    _ignoreEventChanges = false;

                    foreach (TabItem chargeTabItem in tabControlCharges.Items)
                    {
                        var chargeControl = (ChargeControl)chargeTabItem.Content;
                        chargeControl.IgnoreTripChanges = false;
                    }

                    ((SchTrip)dgAllTrips.SelectedItem).FntForeground = new SolidColorBrush(Colors.Black);
                    ((SchTrip)dgAllTrips.SelectedItem).FntWeight = "Bold";

                }

                this.Cursor = Cursors.Arrow;

                // Recomputes the displayed total after the row object has taken the saved values.
                UpdateTotalCharge();

            }

        }

        /// <summary>
        /// Runs when the trip detail fade-out finishes. It re-enables the page, collapses the
        /// detail row to zero height and clears the grid selection. The new-trip and will-call
        /// buttons come back only for a loaded customer with a CustomerId above zero.
        /// </summary>
        private void StoryboardTripDetailFadeOut_Completed(object sender, EventArgs e)
        {
            this.IsEnabled = true;
            this.Cursor = Cursors.Arrow;

            checkBoxShowCharges1.Visibility = btnUndoTripCreation.Visibility = Visibility.Collapsed;
            border1.Visibility = Visibility.Visible;
            dgAllTrips.IsEnabled = true;

            rowTripDetail.Height = new GridLength(0);
            _bTripDetailVisible = true;

            _bTripDetailVisible = false;
            var customer = (Customer)ucPatientInfo.DataContext;
            if (customer != null && customer.CustomerId > 0)
            {
                btnWillCall.Visibility = borderNewTripButton.Visibility = Visibility.Visible;
            }
            dgAllTrips.SelectedItem = null;

            // btnNewTrip_Click stored whether the just-customer box was checked before it forced
            // the box on. If the current state differs from that stored state, the box is
            // unchecked again. Otherwise the trip list is reloaded here.
            if ((checkBoxJustCustomer.IsChecked == true) != _justCustomerWasChecked)
            {
                checkBoxJustCustomer.IsChecked = false;
            }
            else
            {
                GetSchTrips();
            }

        }

        /// <summary>
        /// Checks a trip in a fixed order and stops at the first failure, showing a message and
        /// returning false. For appointment trips it may also change the trip, moving the pickup
        /// and appointment times onto the service date before comparing them.
        /// </summary>
        private bool ValidateTrip(SchTrip schTrip)
        {

            // Authorization is needed only when the trip's funding source requires it. In that
            // case every charge must carry an authorization.
            if (schTrip.FundingSource != null && schTrip.FundingSource.RequireAuthorization)
            {
                if (AllChargesHaveAuth() == false)
                {
                    MessageBox.Show("Authorization required for this Funding Source. Trip not saved.", "Validate Trip", MessageBoxButton.OK);
                    return false;
                }
            }

            if (_bSelectedRecurringTrip)
            {
                // A calendar trip needs both a From date and a To date.
                if (!schTrip.FromDate.HasValue || !schTrip.ToDate.HasValue)
                {
                    MessageBox.Show("Both the From and To dates are required for a Calendar Trip.", "Validate Trip", MessageBoxButton.OK);
                    return false;
                }

                if (checkBoxSubIndefinite.IsChecked.Value == false && (!schTrip.FromDate.HasValue || !schTrip.ToDate.HasValue))
                {
                    MessageBox.Show("Both the From and To dates are required for a Calendar Trip.", "Validate Trip", MessageBoxButton.OK);
                    return false;
                }
            }
            // The customer's funding source must exist in the app-wide list and must not be
            // inactive. Funding sources that are missing and inactive ones get the same message.
            if (((App)(Application.Current)).CompleteFundingSourceList.Where(x =>
                                  x.FundingSourceId == schTrip.TripCustomer.FundingSourceId && x.Inactive == false).FirstOrDefault() == null)
            {
                MessageBox.Show("Invalid or missing Funding Source for Customer.", "Validate Trip", MessageBoxButton.OK);
                return false;
            }

            if (((App)(Application.Current)).CompleteFundingSourceList.Where(x =>
                                  x.FundingSourceId == schTrip.FundingSourceId && x.Inactive == false).FirstOrDefault() == null)
            {
                MessageBox.Show("Invalid or missing Funding Source for Trip", "Validate Trip", MessageBoxButton.OK);
                return false;
            }

            // A latitude of exactly 0 counts as no location, so an address that was never geocoded
            // is rejected.
            if (schTrip.PickupEvent.EventLocation == null || schTrip.PickupEvent.EventLocation.Latitude == 0)
            {
                MessageBox.Show("A valid pickup location is required. Trip not saved.", "Validate Trip", MessageBoxButton.OK);
                return false;
            }

            if (schTrip.DropoffEvent.EventLocation == null || schTrip.DropoffEvent.EventLocation.Latitude == 0)
            {
                MessageBox.Show("A valid dropoff location is required. Trip not saved.", "Validate Trip", MessageBoxButton.OK);
                return false;
            }

            if (schTrip.TheTripType == RunEventEnum.TripType.Appointment)
            {
                if (schTrip.PickupEvent.ReqTime == null || schTrip.DropoffEvent.NoLaterThan == null)
                {
                    MessageBox.Show("A valid pickup time and appointment time are required for an appointment trip. Trip not saved.", "Validate Trip", MessageBoxButton.OK);
                    return false;
                }

                // Raised while the pickup time is moved onto the service date, so the pickup-time
                // handler ignores this change.
                _bIgnorePickupTimeChange = true;

                // Date parts are compared by their short-date text. On a mismatch, only the hour,
                // minute and second are kept. Example: a 09:30 pickup stored on another day
                // becomes 09:30 on the service date.
                if (schTrip.PickupEvent.ReqTime.Value.ToShortDateString() != schTrip.ServiceDate.ToShortDateString())
                {
                    schTrip.PickupEvent.ReqTime = new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, schTrip.PickupEvent.ReqTime.Value.Hour, schTrip.PickupEvent.ReqTime.Value.Minute, schTrip.PickupEvent.ReqTime.Value.Second);
                }

                if (schTrip.DropoffEvent.NoLaterThan.Value.ToShortDateString() != schTrip.ServiceDate.ToShortDateString())
                {
                    schTrip.DropoffEvent.NoLaterThan = new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, schTrip.DropoffEvent.NoLaterThan.Value.Hour, schTrip.DropoffEvent.NoLaterThan.Value.Minute, schTrip.DropoffEvent.NoLaterThan.Value.Second);
                }

                _bIgnorePickupTimeChange = false;
                // Both values are non-null here and lie on the service date. A pickup equal to the
                // appointment time is rejected, as well as one after it.
                if (schTrip.PickupEvent.ReqTime >= schTrip.DropoffEvent.NoLaterThan)
                {
                    MessageBox.Show("The requested pickup time must be before the appointment time for an appointment trip. Trip not saved.", "Validate Trip", MessageBoxButton.OK);
                    return false;

                }
            }
            else
            {
                // Trips that are not appointments need only the pickup time. The message words it
                // as the return time.
                if (schTrip.PickupEvent.ReqTime == null)
                {
                    MessageBox.Show("A valid return trip time is required for the return trip. Trip not saved.", "Validate Trip", MessageBoxButton.OK);
                    return false;
                }

            }

            if (schTrip.TripCharges != null)
            {
                // Charges are grouped by billing item, unit and description together, with the
                // largest group first. Example: two charges with the same item, unit and
                // description form a group of 2 and are rejected. The same item with two different
                // units forms two groups of 1 and is accepted.
                var chargesByType = from tcgroup in (from x in schTrip.TripCharges
                                                     group x by new { x.BillingItemId, x.Unit, x.Description })
                                                    let count = tcgroup.Count()
                                                    orderby count descending
                                                    select new { Count = count, BillingItemId = tcgroup.Key.BillingItemId, Unit = tcgroup.Key.Unit, Description = tcgroup.Key.Description };


                if (chargesByType.Where(x => x.Count > 1).Count() > 0)
                {
                    // Because of the descending order, the reported description is the one from
                    // the largest duplicated group.
                    var duplicateCharges = chargesByType.Where(x => x.Count > 1).FirstOrDefault();
                    if (duplicateCharges != null)
                    {
                        MessageBox.Show("Duplicate charges detected on " + schTrip.TheTripType.ToString().ToUpper() + " trip. There are duplicate charges of the type: " + duplicateCharges.Description, "Validate Trip", MessageBoxButton.OK);
                        return false;
                    }


                }
            }

            return true;

        }

        /// <summary>
        /// Saves only when the authorization dialog closed with a true result. A false or null
        /// result leaves the trip unsaved.
        /// </summary>
        private void authSelectWindow_Closed(object sender, EventArgs e)
        {
            var window = (AuthSelectChildWindow)sender;

            if (window.DialogResult.HasValue)
            {
                if (window.DialogResult.Value)
                {
                    SaveTripInfo();
                }
            }
        }

        private void tabControlCharges_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors nested inside the tabs, so only changes
            // raised by the tab control itself are handled.
            if (e.OriginalSource != tabControlCharges)
                return;

            // Held while the form is loaded from the chosen leg, so bound control updates are not
            // written back as trip edits.
            _bIgnoreSchRelatedChanges = true;
            var selectedTabItem = (TabItem)tabControlCharges.SelectedItem;

            if (selectedTabItem != null)
            {
                var chargeControl = (ChargeControl)selectedTabItem.Content;

                var curTrip = (SchTrip)chargeControl.DataContext;

                ShowTripOnMap(curTrip, false);

                SetTripOtherDropdown(curTrip);

                // The calendar-trip button shows only for trips with a recurring parent, meaning a
                // non-empty RecurringParentId.
                btnCalendarTrip.Visibility = curTrip.PickupEvent.RecurringParentId == Guid.Empty ? Visibility.Collapsed : Visibility.Visible;
                // keep the calendar date when the trip still has the default service date, otherwise use the trip date.
                calendarTripDate.SelectedDate = curTrip.ServiceDate.ToShortDateString() == _nullDate.ToShortDateString() ? calendarTripDate.SelectedDate : curTrip.ServiceDate;

                // Setting DataContext rebinds the whole detail form to this leg.
                // SetTripDetailBackGround runs after the rebinding.
                this.DataContext = curTrip;
                SetTripDetailBackGround();

                stackPanelApptTime.Visibility = curTrip.TheTripType == RunEventEnum.TripType.Return ? Visibility.Collapsed : Visibility.Visible;

                // A return leg shows its pickup time in the return picker and hides the
                // appointment panel. Other legs use the pickup picker.
                if (curTrip.TheTripType == RunEventEnum.TripType.Return)
                {
                    timePickerReturn.Dispatcher.Invoke((Action)(() =>
                        {
                        timePickerReturn.Value = curTrip.PickupEvent.ReqTime;
                        }));
                }
                else
                {
                    timePickerPickup.Dispatcher.Invoke((Action)(() =>
                        {
                        timePickerPickup.Value = curTrip.PickupEvent.ReqTime;
                        }));
                }

                UpdateLocLabel();
            }


            _bIgnoreSchRelatedChanges = false;
        }

        private void btnNewTrip_Click(object sender, RoutedEventArgs e)
        {
            // The "other" selection is cleared first, even when no customer is loaded and nothing
            // else happens.
            if (multiOther.SelectedItems != null)
                multiOther.SelectedItems.Clear();
            if (ucPatientInfo.DataContext != null)
            {


                // An inactive customer blocks trip creation before any flag is changed.
                if (((Customer)ucPatientInfo.DataContext).Inactive)
                {
                    MessageBox.Show("Selected Customer is currently flagged as Inactive. New Trip creation not allowed.", "Customer Inactive");
                    return;
                }

                _justCustomerWasChecked = checkBoxJustCustomer.IsChecked == true;

                // Marks that a new trip is being created. The trips are then reloaded, either
                // through the checkbox change or directly when the box is already checked.
                _creatingNewTrip = true;
                if (checkBoxJustCustomer.IsChecked != true)
                {
                    checkBoxJustCustomer.IsChecked = true;
                }
                else
                {
                    GetSchTrips();
                }
            }


        }

        /// <summary>
        /// Resets the page for entering a new trip for the selected customer. It releases any trip
        /// lock, shows the grid instead of the filter and opens the detail row. It also sets
        /// round-trip and indefinite defaults, clears the day-of-week choices and rebuilds the grid
        /// and recent-location list.
        /// </summary>
        private void SetNewTripUI()
        {
            var scheventCur = (SchTrip)this.DataContext;

            // A trip that was already saved (non-empty TripGUID) was being edited, so the lock is
            // released by calling LockTrip with Guid.Empty.
            if (scheventCur != null && scheventCur.TripGUID != Guid.Empty)
            {
                _localServiceBusTool.LockTrip(Guid.Empty);
            }

            if (dgAllTrips.Visibility == Visibility.Collapsed && _ucTripFilter.Visibility == Visibility.Visible)
            {
                dgAllTrips.Visibility = Visibility.Visible;
                _ucTripFilter.Visibility = Visibility.Collapsed;

            }

            this.Cursor = Cursors.Wait;
            if (datePickerFromDate.SelectedDate != calendarTripDate.SelectedDate)
            {
                calendarTripDate.SelectedDate = datePickerFromDate.SelectedDate;
            }

            _bSelectedRecurringTrip = false;



            borderCalenar.Visibility = Visibility.Visible;
            borderCalenar.Opacity = 1.0;
            borderCalendarTrip.Visibility = Visibility.Collapsed;
            borderCalendarTrip.Opacity = 0.0;
            mapMain.mapLayerRoute.Children.Clear();
            checkBoxSubIndefinite.IsChecked = true;
            // The indefinite option is paired with DateTime.MaxValue as the To date.
            datePickerSubToDate.SelectedDate = DateTime.MaxValue;
            radioRoundTrip.IsChecked = true;


            // The 180-pixel row and the fade-in are applied only when the detail area is hidden.
            // Opacity starts at 0 so the storyboard animates it in.
            if (_bTripDetailVisible == false)
            {
                rowTripDetail.Height = new GridLength(180);
                tabControlTripDetail.Opacity = 0.0;
                stackPanelTripType.Visibility = System.Windows.Visibility.Collapsed;
                StoryboardTripDetailFadeIn.Begin();
            }


            tabControlTripDetail.SelectedIndex = 0;
            _bTripDetailVisible = true;

            SetupNewTripForSelectedCustomer();


            // A seven-character day template with every day off, matching the seven day checkboxes
            // cleared below.
            _curDOWTemplate = "0000000";
            ((TabItem)tabControlTripDetail.Items[tabControlTripDetail.Items.Count - 1]).Visibility = Visibility.Visible;


            // Stops the day checkbox handlers from reacting while all seven boxes are cleared.
            _bIgnoreDOWChange = true;
            cbMonday.IsChecked = cbTues.IsChecked = cbWed.IsChecked = cbThrus.IsChecked = cbFri.IsChecked = cbSat.IsChecked = cbSun.IsChecked = false;
            _bIgnoreDOWChange = false;

            // The new trip's From and To dates both start on the date chosen in the calendar.
            datePickerFromDate.SelectedDate = datePickerToDate.SelectedDate = calendarTripDate.SelectedDate;

            FilterTripsForGrid();

            stackPanelTotalCharge.Visibility = Visibility.Collapsed;

            SetCustRecentLocs();

            this.Cursor = Cursors.Arrow;
        }

        private void cboRecentLocs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Choosing a recent location clears the common-location lookup, then applies the
            // location to the current trip event.
            var nAddrLoc = (NAddressLocation)cboRecentLocs.SelectedItem;

            autoCommonLocLookup.SelectedItem = null;
            autoCommonLocLookup.Text = string.Empty;

            SetCurEventLocation(nAddrLoc);
        }

        /// <summary>
        /// Switches the new trip to one way. The second leg, at index 1, is removed, and the trip
        /// defaults to the appointment type with the will-call option hidden.
        /// </summary>
        private void radioOneWay_Click(object sender, RoutedEventArgs e)
        {
            radioOneWay.Visibility = radioRoundTrip.Visibility = Visibility.Collapsed;
            // remove the second trip leg, if any
            try
            {
                // RemoveAt throws when there is no tab at index 1. The catch below swallows that,
                // so a single-leg trip is left as it is.
                tabControlCharges.Items.RemoveAt(1);
            }
            catch
            {
                // there was only one trip we cant remove it, fine
            }
            radioTripTypeReturn.Content = "Return";

            stackPanelTripType.Visibility = radioOneWay.IsChecked.Value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            if (radioOneWay.IsChecked.Value)
            {
                radioTripTypeAppt.IsChecked = true;
                stackPanelReturnTime.Visibility = Visibility.Collapsed;
                stackPanelApptTime.Visibility = Visibility.Visible;
                checkBoxWillCall.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Rebuilds the new trip for the selected customer. In round-trip mode both time panels are
        /// shown. Otherwise each panel follows its trip-type radio.
        /// </summary>
        private void radioRoundTrip_Click(object sender, RoutedEventArgs e)
        {
            SetupNewTripForSelectedCustomer();

            stackPanelTripType.Visibility = radioOneWay.IsChecked.Value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            if (radioRoundTrip.IsChecked.Value)
            {
                stackPanelApptTime.Visibility = stackPanelReturnTime.Visibility = Visibility.Visible;
                return;
            }
            else
            {
                stackPanelReturnTime.Visibility = radioTripTypeReturn.IsChecked.Value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                stackPanelApptTime.Visibility = radioTripTypeAppt.IsChecked.Value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            }

        }

        /// <summary>
        /// Collects every tab's trip in tab order and rebuilds all charge tabs from that list
        /// through CreateChargeTabItems.
        /// </summary>
        private void ChargeRelatedChange()
        {
            List<SchTrip> tripList = new List<SchTrip>();
            foreach (TabItem chargeTabItem in tabControlCharges.Items)
            {
                var chargeControl = (ChargeControl)chargeTabItem.Content;

                SchTrip trip = (SchTrip)chargeControl.DataContext;
                tripList.Add(trip);

            }

            CreateChargeTabItems(tripList);
        }

        private void btnTripLegs_Click(object sender, RoutedEventArgs e)
        {
            // Opens the print window modally for the From date. The page waits until that window
            // closes.
            PrintWindow printWindow = new PrintWindow(datePickerFromDate.SelectedDate.Value);
            printWindow.ShowDialog();

        }

        #endregion

        #region [ Run MapDisplay Methods ]
        /// <summary>
        /// Copies the checkbox state into the run's MapDisplay flag. The row checkbox's DataContext
        /// is the SchRun.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;

            SchRun schRun = (SchRun)cb.DataContext;

            schRun.MapDisplay = cb.IsChecked.Value;

        }

        private void cbDisplayPolygon_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;

            SchRun schRun = (SchRun)cb.DataContext;

            // Marks the run, then redraws the whole polygon layer instead of adding a single
            // shape.
            schRun.MapDisplayPolygon = true;

            CreatePolygonLayer();
        }

        /// <summary>
        /// Clears the polygon layer and redraws one shape for each run in _runList that is marked
        /// for display. Unmarked runs leave nothing behind after a clear.
        /// </summary>
        private void CreatePolygonLayer()
        {
            mapMain.MapLayerPolygons.Children.Clear();

            foreach (var run in _runList)
            {
                if (run.MapDisplayPolygon)
                {
                    // A marked run without a polygon is skipped, so runs after it are still drawn.
                    if (run.ServiceAreaPolygon == null)
                    {
                        continue;
                    }
                    // Every polygon gets a 1-pixel black outline and 0.375 opacity, with the fill
                    // colour taken from the run's service area. The vertices are added in their
                    // stored order.
                    var solidBrush = new SolidColorBrush(Colors.Black);

                    MapPolygon polygon = new MapPolygon();
                    polygon.Locations = new LocationCollection();
                    polygon.Stroke = solidBrush;
                    polygon.Opacity = 0.375;
                    polygon.StrokeThickness = 1;
                    polygon.Fill = new SolidColorBrush(run.ServiceAreaPolygon.FillColor);

                    foreach (var vert in run.ServiceAreaPolygon.Vertices)
                    {

                        polygon.Locations.Add(new Microsoft.Maps.MapControl.WPF.Location(vert.Latitude, vert.Longitude));

                    }
                    mapMain.MapLayerPolygons.Children.Add(polygon);

                }
            }
        }

        /// <summary>
        /// Clears the run's flag and redraws the layer, so the shape for this run is dropped.
        /// </summary>
        private void cbDisplayPolygon_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;

            SchRun schRun = (SchRun)cb.DataContext;

            schRun.MapDisplayPolygon = false;

            CreatePolygonLayer();
        }
        #endregion

        private void btnNewCommonLoc_Click(object sender, RoutedEventArgs e)
        {
            // The storyboard starts first. The local opacity of 0 is set after it, and the running
            // animation takes precedence over that local value.
            StoryboardFadeInNewLoc.Begin();

            borderNewLoc.Visibility = Visibility.Visible;
            borderNewLoc.Opacity = 0.0;
        }

        /// <summary>
        /// Applies the chosen common location only when the dialog returned true and both the
        /// dialog's DataContext and the current trip are non-null.
        /// </summary>
        private void commonLocWindow_Closed(object sender, EventArgs e)
        {
            var nSchTrip = (SchTrip)this.DataContext;

            var window = (CommonLocWindow)sender;

            if (window.DialogResult.HasValue)
            {
                if (window.DialogResult.Value)
                {
                    if (window.DataContext != null && nSchTrip != null)
                    {
                        var commonLoc = (NAddressLocation)window.DataContext;

                        SetCurEventLocation(commonLoc);
                    }
                }
            }
        }


        /// <summary>
        /// Turns the current trip into an appointment trip. Both events are renamed from the
        /// customer's NameSummary, and the pickup, no-sooner-than and appointment times are
        /// cleared. All three time pickers are emptied as well, so the user must enter times again.
        /// </summary>
        private void radioTripTypeAppt_Click(object sender, RoutedEventArgs e)
        {
            checkBoxWillCall.Visibility = Visibility.Collapsed;
            SchTrip schTrip = (SchTrip)this.DataContext;
            var curCust = (Customer)ucPatientInfo.DataContext;
            schTrip.TheTripType = RunEventEnum.TripType.Appointment;
            schTrip.PickupEvent.EventName = curCust.NameSummary + " - Pickup Appt.";
            schTrip.DropoffEvent.EventName = curCust.NameSummary + " - Dropoff Appt."; ;
            schTrip.DropoffEvent.NoLaterThan = null;
            schTrip.PickupEvent.NoSoonerThan = schTrip.PickupEvent.ReqTime = null;
            stackPanelReturnTime.Visibility = radioTripTypeReturn.IsChecked.Value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            stackPanelApptTime.Visibility = radioTripTypeAppt.IsChecked.Value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            // Dispatcher.Invoke runs each picker reset on the picker's UI thread and waits for it
            // to finish.
            timePickerAppt.Dispatcher.Invoke((Action)(() =>
                {
                    timePickerAppt.Value = null;
                }));
            timePickerPickup.Dispatcher.Invoke((Action)(() =>
            {
                timePickerPickup.Value = null;
            }));
            timePickerReturn.Dispatcher.Invoke((Action)(() =>
            {
                timePickerReturn.Value = null;
            }));
        }


    }
}
