/*
 * Cancels and uncancels trips on the Home2 page through asynchronous service calls, then
 * broadcasts each result through _localServiceBusTool. It also keeps the trip grid's selection,
 * the edit copy and the single-field event updates in step, and blocks trip deletion. The field
 * _curSelectedTripForEdit is the shared hand-off: click handlers set it before they start a
 * service call, and the completion handlers later read it to decide which trip to revert or
 * broadcast. Scheduled trips follow a fixed order: unschedule, then cancel with an action label,
 * then broadcast. The rest covers detail-panel styling, location-popup prefill, grid layout, the
 * charges column and calendar edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.User_Controls;
using SchAlgoLib.Model;
#region Aliases

using SchTrip = CymeVel.Model.SchTrip;
using SchEvent = CymeVel.Model.SchEvent;
using Color = System.Windows.Media.Color;
using TextBox = System.Windows.Controls.TextBox;

#endregion

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Home2.xaml
    /// </summary>
    public partial class Home2 : Page
    {
        #region update distance

        /// <summary>
        /// Status events may be raised off the UI thread, so the text is queued through the
        /// Dispatcher rather than set directly. sender.ToString() is evaluated here, on the raising
        /// thread, before the call is queued.
        /// </summary>
        void distUpdateTool_OnStatusChanged(object sender)
        {
            Dispatcher.BeginInvoke(new Action<string>(UpdateStatusText), sender.ToString());
        }

        /// <summary>
        /// Puts the same text on both loading text blocks. It must run on the UI thread, which is
        /// why it is only reached through Dispatcher.BeginInvoke.
        /// </summary>
        private void UpdateStatusText(string sText)
        {
            textBlockLoading1.Text = sText;
            textBlockLoading.Text = sText;
        }

        /// <summary>
        /// Queues SetDistUpdateUI(false) on the Dispatcher for the same cross-thread reason as the
        /// status handler above.
        /// </summary>
        void distUpdateTool_OnDistanceUpdateComplete(object sender)
        {
            Dispatcher.BeginInvoke(new Action<bool>(SetDistUpdateUI), false);
        }

        #endregion

        /// <summary>
        /// Builds a text export from one header row followed by one row per item in
        /// dgAllTrips.ItemsSource, in the grid's own order. Every item is cast to SchTrip, so any
        /// other item type throws InvalidCastException. A null ItemsSource throws when the foreach
        /// starts.
        /// </summary>
        public String ExportDataGrid()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(SchTrip.GetExcelHeader(true));

            foreach (SchTrip trip in this.dgAllTrips.ItemsSource)
            {
                sb.Append(trip.ToExcelRow(true));
            }
            return sb.ToString();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Chooses one cancel path per click. Trips with an empty GUID are ignored. Then, in order:
        /// broker cancel-reason UI, the turnback check from UtilTool (with a login step if needed),
        /// the unschedule-then-cancel path for today's or future trips on a run, and finally a
        /// direct cancel with optional broker confirmation.
        /// </summary>
        private void btnCancelTrip_Click_1(object sender, RoutedEventArgs e)
        {
            SchTrip curRow = (SchTrip)((Button)sender).DataContext;
            if (curRow.TripGUID != Guid.Empty)
            {
                // Stored before any branch runs, so the login success handler, the turnback UI and
                // the unschedule completion handler all work on this row.
                _curSelectedTripForEdit = curRow;
                // The reason UI is chosen when one of the two named brokerages has its matching
                // UseATMSNewApi value (2 for the first, 1 for the second), or when the brokerage
                // is listed in the App's BrokeragesWithCancelReasons.
                if ((curRow.FundingSource.Brokerage == "Logisticare" && curRow.FundingSource.UseATMSNewApi == 2) ||
                    (curRow.FundingSource.Brokerage == "MTM" && curRow.FundingSource.UseATMSNewApi == 1) || ((App)Application.Current).BrokeragesWithCancelReasons.Contains(curRow.FundingSource.Brokerage))
                {
                    SetupTurnbackUI(curRow.FundingSource);
                }
                else if (UtilTool.ShowLogisticareTurnback(curRow))
                {
                    // The login overlay appears only when no auth token is stored yet, and it is
                    // skipped entirely when the user's SVClientId is 53. After login,
                    // LlucTripCancel_OnLoginSuccess continues to the turnback UI.
                    if (((App)Application.Current).User.SVClientId != 53 && string.IsNullOrEmpty(((App)Application.Current).LogisticCareAuthToken))
                    {
                        LogisticareLoginUserControl llUC = new LogisticareLoginUserControl();
                        llUC.OnLoginSuccess += new LogisticareLoginUserControl.LoginSuccess(LlucTripCancel_OnLoginSuccess );
                        llUC.OnLoginCancel += new LogisticareLoginUserControl.LoginCancel(LlucTripCancel_OnLoginCancel );
                        // Any earlier login control is cleared so the grid hosts only one.
                        // LayoutRoot is collapsed while the overlay is up, and both login handlers
                        // make it visible again.
                        gridLogisticareLogin.Children.Clear();
                        gridLogisticareLogin.Children.Add(llUC);
                        gridLogisticareLogin.Visibility = Visibility.Visible;
                        LayoutRoot.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        SetupTurnbackUI();
                    }
                }
                
                else if (curRow.ServiceDate >= DateTime.Today && !string.IsNullOrEmpty(curRow.RunName))
                {
                    // Choosing Cancel in the dialog returns before anything is changed locally or
                    // on the server.
                    if (System.Windows.MessageBox.Show(GetScheduleTripMessage(curRow, true), "Scheduled Trip",
                                                       MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                    // Example: with ReqTime 10:20 and the clock at 10:00, the gap is 20 minutes,
                    // which is 30 or less, so the trip is refused. Past request times give
                    // negative minutes and are refused too. With no ReqTime, the check is skipped.
                    if (curRow.PickupEvent.ReqTime.HasValue)
                    {
                        if ((curRow.PickupEvent.ReqTime.Value - DateTime.Now).TotalMinutes <= 30)
                        {
                            System.Windows.MessageBox.Show("The requested pickup time is in less than 30 minutes. All scheduling activity must be performed in dispatch.",
                                   "Scheduled Trip",
                                   MessageBoxButton.OK);
                            return;
                        }
                    }
                    // A fresh client and handler are created for each click. The unschedule
                    // completion handler then performs the cancel, so the Wait cursor set below
                    // stays on until the cancel reply arrives or the unschedule fails.
                    Service1Client client = ((App)Application.Current).GetSVServiceClient();
                    client.UnscheduleTrips1Completed +=new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(clientUnschTripBeforeCancel_UnscheduleTrips1Completed);
                    ObservableCollection<Guid> trips = new ObservableCollection<Guid>();
                    trips.Add(curRow.TripGUID);
                    client.UnscheduleTrips1Async(((App)Application.Current).WCFToken,
                                                ((App)Application.Current).User.SVClientId,
                                                trips,
                                                0,
                                                ((App)Application.Current).User.Email);
                    this.Cursor = Cursors.Wait;
                }
                else
                {
                    // A brokerage that is set but is neither of the two named ones needs an
                    // explicit Yes before cancelling. Both answers return, so the check below is
                    // never reached for these trips.
                    if (!string.IsNullOrEmpty(curRow.FundingSource.Brokerage) &&
                        (curRow.FundingSource.Brokerage != "Logisticare") &&
                        (curRow.FundingSource.Brokerage != "MTM"))
                    {
                        if (System.Windows.MessageBox.Show("Are you sure you want to cancel?\r\n\r\nThis will cancel the trip in GalbeVan AND will immediately report the cancelation to the broker via our real time integration(API)", "Cancel Trip", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                        {
                            CancelTrip(curRow, string.Empty);
                            return;
                        }
                        else
                        {
                            return;
                        }
                    }
                    // Reached only when no broker confirmation was shown, so CancelTrip is called
                    // once per cancel.
                    if (curRow.FundingSource.Brokerage != "Logisticare" && curRow.FundingSource.UseATMSNewApi != 2)
                    {
                        CancelTrip(curRow, string.Empty);
                    }
                }
            }
        }

        

        /// <summary>
        /// Closes the login overlay and restores the page without cancelling anything.
        /// _curSelectedTripForEdit keeps the row that was clicked.
        /// </summary>
        private void LlucTripCancel_OnLoginCancel(object sender)
        {
            gridLogisticareLogin.Visibility = Visibility.Collapsed;
            LayoutRoot.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// After a successful login, the parameterless SetupTurnbackUI is opened. Unlike the
        /// broker-reason branch, no funding source is passed.
        /// </summary>
        private void LlucTripCancel_OnLoginSuccess(object sender)
        {
            gridLogisticareLogin.Visibility = Visibility.Collapsed;
            LayoutRoot.Visibility = Visibility.Visible;
            SetupTurnbackUI();
        }


        /// <summary>
        /// Sends a cancel for one trip. The scheduler text is the user's email, plus, when
        /// addAction is non-empty, a space and addAction in square brackets. For example, E with
        /// "Unscheduled Before Cancel" becomes "E [Unscheduled Before Cancel]".
        /// </summary>
        private void CancelTrip(SchTrip curTrip, string addAction)
        {
            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            ObservableCollection<Guid> trips = new ObservableCollection<Guid>();
            trips.Add(curTrip.TripGUID);
            string scheduler = ((App)Application.Current).User.Email + (string.IsNullOrEmpty(addAction)
                                                                             ? string.Empty
                                                                             : " [" + addAction + "]");
            // ServiceDate is sent as a short date string, so its format follows the current
            // culture.
            client.CancelTripsCompleted +=
                new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_CancelTripsCompleted);
            client.CancelTripsAsync(((App)Application.Current).WCFToken,
                                    ((App)Application.Current).User.SVClientId,
                                    curTrip.ServiceDate.ToShortDateString(),
                                    trips,
                                    scheduler);
            // The row is marked canceled before the reply arrives. client_CancelTripsCompleted
            // reverts the mark if the call fails, and needs the field set on the next line to find
            // this row.
            curTrip.IsCanceled = true;
            _curSelectedTripForEdit = curTrip;
        }

        /// <summary>
        /// On an unschedule error, the message is shown, the cursor is restored and the trip stays
        /// uncancelled. On success, the unschedule is broadcast with the pickup event's RunId and
        /// ServiceId, RunName is cleared locally, and CancelTrip runs with an action label.
        /// </summary>
        private void clientUnschTripBeforeCancel_UnscheduleTrips1Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                System.Windows.MessageBox.Show(e.Error.Message);
                this.Cursor = Cursors.Arrow;
                return;
            }
            _localServiceBusTool.SendUnschedule(
                _curSelectedTripForEdit.PickupEvent.RunId,
                _curSelectedTripForEdit.PickupEvent.ServiceId,
                _curSelectedTripForEdit.TripGUID);
            _curSelectedTripForEdit.RunName = string.Empty;

            CancelTrip(_curSelectedTripForEdit, "Unscheduled Before Cancel");
        }

        /// <summary>
        /// The cursor is restored first on both outcomes, which ends the Wait set on the unschedule
        /// path. The handler acts on whatever _curSelectedTripForEdit holds when the reply arrives,
        /// so that field must still point at the cancelled trip.
        /// </summary>
        void client_CancelTripsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // When the server call failed, the error is shown, the local cancel mark is undone and
            // other desks are not told.
            if (e.Error != null)
            {
                _curSelectedTripForEdit.IsCanceled = false;
                System.Windows.MessageBox.Show(e.Error.Message);
                return;
            }
            _localServiceBusTool.SendTripCanceled(_curSelectedTripForEdit.TripGUID);
        }
        
        /// <summary>
        /// Uncancels one saved trip, using the same empty-GUID guard as cancel. The service date is
        /// sent as a short date string and the user's email as the actor.
        /// </summary>
        private void btnUncancelTrip_Click(object sender, RoutedEventArgs e)
        {
            SchTrip curRow = (SchTrip)((Button)sender).DataContext;
            if (curRow.TripGUID != Guid.Empty)
            {
                Service1Client client = ((App) Application.Current).GetSVServiceClient();
                ObservableCollection<Guid> trips = new ObservableCollection<Guid>();
                trips.Add(curRow.TripGUID);
                // Local cancel flags on the trip and both events are cleared at once, and a dry
                // run mark is dropped, without waiting for the reply.
                client.UnCancelTripsCompleted += client_UnCancelTripsCompleted;
                client.UnCancelTripsAsync(((App) Application.Current).WCFToken,
                                        ((App) Application.Current).User.SVClientId,
                                        curRow.ServiceDate.ToShortDateString(),
                                        trips,
                                        ((App) Application.Current).User.Email);
                curRow.IsDryRun = false;
                curRow.PickupEvent.IsCanceled = false;
                curRow.DropoffEvent.IsCanceled = false;
                curRow.IsCanceled = false;
                _curSelectedTripForEdit = curRow;
            }
        }



        /// <summary>
        /// Broadcasts the un-cancel for whichever trip _curSelectedTripForEdit holds when the reply
        /// arrives.
        /// </summary>
        void client_UnCancelTripsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            _localServiceBusTool.SendTripUnCanceled(_curSelectedTripForEdit.TripGUID);
        }

        /// <summary>
        /// Both check states call FilterTripsForGrid, so every toggle refilters the grid with no
        /// server call.
        /// </summary>
        private void checkBoxIncludeCanceled_Checked(object sender, RoutedEventArgs e)
        {
            FilterTripsForGrid();
        }

        private void checkBoxIncludeCanceled_Unchecked(object sender, RoutedEventArgs e)
        {
            FilterTripsForGrid();
        }

        /// <summary>
        /// The choice is stored on the App object rather than the page, and the trips are then
        /// reloaded.
        /// </summary>
        private void checkBoxJustCustomer_Checked(object sender, RoutedEventArgs e)
        {
            ((App) Application.Current).JustCustomerSelectedOnHome = true;
            GetSchTrips();
        }

        /// <summary>
        /// Unlike checking, unchecking also sets _bForceGridRefresh before reloading.
        /// </summary>
        private void checkBoxJustCustomer_Unchecked(object sender, RoutedEventArgs e)
        {
            ((App)Application.Current).JustCustomerSelectedOnHome = false;
            _bForceGridRefresh = true;
            GetSchTrips();
        }

        /// <summary>
        /// Ignored while a trip is being created, edited or bound, or while the detail panel is
        /// shown. Otherwise it rebuilds the edit view from the selected row and moves the event
        /// change hooks onto that row.
        /// </summary>
        private void dgAllTrips_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_creatingNewTrip || _editingExistingTrip || _bindingDataGrid || _bTripDetailVisible)
            {
                return;
            }

            SchTrip curTrip = (SchTrip) dgAllTrips.SelectedItem;
            // Assigned even when the selection is null, so a cleared selection also clears the
            // shared edit target.
            _curSelectedTripForEdit = curTrip;
            if (curTrip != null && curTrip.LockedForEdit)
            {
                // UnselectAll raises SelectionChanged again with a null SelectedItem. That second
                // call only clears _curSelectedTripForEdit, because the null checks skip
                // everything else.
                dgAllTrips.UnselectAll();
                return;
            }
            
            if (curTrip != null)
            {
                if (_bTripDetailVisible)
                {
                    _localServiceBusTool.LockTrip(curTrip.TripGUID);
                }
                

                // The previous row's events are unhooked first, so Event_PropertyChanged only ever
                // listens to one trip's pickup and dropoff events.
                if(_curGridSelectedTrip != null)
                {
                    _curGridSelectedTrip.PickupEvent.PropertyChanged -=Event_PropertyChanged;
                    _curGridSelectedTrip.DropoffEvent.PropertyChanged -= Event_PropertyChanged;
                }
                _curGridSelectedTrip = curTrip;
                curTrip.PickupEvent.PropertyChanged += Event_PropertyChanged;
                curTrip.DropoffEvent.PropertyChanged += Event_PropertyChanged;
                List<SchTrip> tripList = new List<SchTrip>();
                _bAddingNewCust = false; 
                // The charge tabs are built from a new SchTrip made from the grid row, not from
                // the row instance itself.
                tripList.Add(new SchTrip(curTrip));

                // The recurring flag is captured before it is reset. When the previous selection
                // was recurring, the calendar jumps to this trip's date and the grid is forced to
                // reload.
                bool wasRecurringTrip = _bSelectedRecurringTrip;
                _bSelectedRecurringTrip = false;
                SchTrip newSchTrip = CreateChargeTabItems(tripList);
                SetTripForEdit(newSchTrip, false);

                if (wasRecurringTrip)
                {
                    calendarTripDate.SelectedDate = curTrip.ServiceDate;
                    _bForceGridRefresh = true;
                    GetSchTrips();
                }

                // The total-charge panel follows the user's HideChargeInfo setting on every
                // selection.
                stackPanelTotalCharge.Visibility = ((App)Application.Current).User.HideChargeInfo
                                                       ? Visibility.Collapsed
                                                       : Visibility.Visible;
                if (borderCalenar.Opacity == 0 && _bTripDetailVisible)
                {
                    StoryboardCalendarIn.Begin();
                }
            }
        }

        /// <summary>
        /// Broadcasts a change for _updateTripGuid, the GUID recorded when the update was sent.
        /// </summary>
        void UpdateEventClient_UpdateTripFieldCompleted(object sender, UpdateTripFieldCompletedEventArgs e)
        {
            _localServiceBusTool.SendTripChanged(_updateTripGuid);
        }

        /// <summary>
        /// Mirrors edits of Phone, EventName or Comment from the selected grid row to the matching
        /// event on the page's DataContext trip, then sends that single field to the service. Any
        /// other property name leaves eventField null, so nothing is sent.
        /// </summary>
        void Event_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SchEvent chgdEvent = (SchEvent)sender;
            SchTrip selTrip = (SchTrip)dgAllTrips.SelectedItem;
            if (selTrip != null && selTrip.TripGUID != Guid.Empty)
            {
                if (!_bIgnoreEventChanges)
                {
                    SVModel.NSchTrip.Field? tripField = null;
                    string changedVal = string.Empty;
                    SVModel.NSchEvent.Field? eventField = null;

                    SchTrip pmTrip = (SchTrip)this.DataContext;
                    SchEvent pmEvent = null;
                    // Reference comparison: only the selected row's own pickup event maps to the
                    // page's pickup event, and every other sender maps to the dropoff event.
                    if (chgdEvent == selTrip.PickupEvent)
                    {
                        pmEvent = pmTrip.PickupEvent;
                    }
                    else
                    {
                        pmEvent = pmTrip.DropoffEvent;
                    }

                    switch (e.PropertyName)
                    {
                        case "Phone":
                            eventField = SVModel.NSchEvent.Field.Phone;
                            pmEvent.Phone = chgdEvent.Phone;
                            changedVal = chgdEvent.Phone;
                            break;
                        case "EventName":
                            eventField = SVModel.NSchEvent.Field.EventName;
                            pmEvent.EventName = chgdEvent.EventName;
                            changedVal = chgdEvent.EventName;
                            break;
                        case "Comment":
                            eventField = SVModel.NSchEvent.Field.Comment;
                            pmEvent.Comment = chgdEvent.Comment;
                            changedVal = chgdEvent.Comment;
                            break;

                        default:
                            break;
                    }

                    // Both _bIgnoreEventChanges and _ignoreEventChanges must be false for the
                    // server call. Only the first one gates the local mirroring above.
                    if (!_ignoreEventChanges)
                    {
                        if (eventField.HasValue || tripField.HasValue)
                        {
                            if (eventField.HasValue)
                            {
                                // One shared field holds the GUID, so if updates overlap, each
                                // completion broadcasts the latest GUID that was stored.
                                _updateTripGuid = selTrip.TripGUID;
                                Service1Client updateEventClient = ((App) Application.Current).GetSVServiceClient();
                                updateEventClient.UpdateEventField1Completed +=
                                    new EventHandler<UpdateEventField1CompletedEventArgs>(
                                        UpdateEventClient_UpdateEventField1Completed);
                                // The ServiceId of the event that raised the change identifies the
                                // record, and the actor text is the user's email with " [Home]"
                                // appended.
                                updateEventClient.UpdateEventField1Async(((App) Application.Current).WCFToken,
                                                                        ((App) Application.Current).User.SVClientId,
                                                                        ((SchEvent) sender).ServiceId,
                                                                        eventField.Value,
                                                                        changedVal,
                                                                        ((App) Application.Current).User.Email + " [Home]");
                            }
                        }
                    }
                }
             }
        }

        /// <summary>
        /// Same broadcast as the trip-field completion, using the GUID stored before the call.
        /// </summary>
        void UpdateEventClient_UpdateEventField1Completed(object sender, UpdateEventField1CompletedEventArgs e)
        {
            _localServiceBusTool.SendTripChanged(_updateTripGuid);
        }

        /// <summary>
        /// Sets FntWeight to "Bold" on every loaded trip of the returned customer and to "Normal"
        /// on all others, then passes the customer to SelCustChange.
        /// </summary>
        void clientTripGridSelChange_GetSpecificCustomerCompleted(object sender, GetSpecificCustomerCompletedEventArgs e)
        {
            SVModel.Customer selectedCustomer = e.Result;
            foreach (SchTrip tripItem in _allTrips)
            {
                tripItem.FntWeight = tripItem.TripCustomer.CustomerId == selectedCustomer.CustomerId ? "Bold" : "Normal";
            }
            SelCustChange(e.Result);
        }

        /// <summary>
        /// Fills the combo on first focus only, with active space types. Later focus events find a
        /// non-null ItemsSource and do nothing.
        /// </summary>
        private void cboSpace_GotFocus(object sender, RoutedEventArgs e)
        {
            if (cboSpace.ItemsSource == null)
            {
                cboSpace.ItemsSource = ((App)Application.Current).SpaceTypes.Where(x => !x.Inactive).ToList();
                var curTrip = ((SchTrip)this.DataContext);
                if (curTrip != null)
                {
                    var spaceType =
                        ((App)Application.Current).SpaceTypes.Where(
                            x => x.SpaceType == curTrip.PickupEvent.SpaceType && !x.Inactive).FirstOrDefault();
                }

            }
        }

        /// <summary>
        /// Acts only while the detail panel is visible, a trip is bound, something is selected and
        /// the selection differs from the pickup's space type. Both events of every charge-tab trip
        /// then get the new type.
        /// </summary>
        private void cboSpace_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {


            if (cboSpace != null)
            {
                if (_bTripDetailVisible)
                {
                    SchTrip curTrip = (SchTrip)this.DataContext;
                   
                    // An empty selection is ignored.
                    if (curTrip != null && cboSpace.SelectedItem != null && curTrip.PickupEvent.SpaceType != (((NSpaceType)cboSpace.SelectedItem).SpaceType))
                    {
                        // The schedule-related flag is raised unless _bIgnoreSchRelatedChanges is
                        // set, and is never lowered here.
                        if (!_bIgnoreSchRelatedChanges)
                        {
                            _scheduleRelatedChangeMade = true;
                        }
                        foreach (TabItem tabItem in tabControlCharges.Items)
                        {
                            // Each tab's content must be a ChargeControl whose DataContext is a
                            // SchTrip, or the casts throw.
                            SchTrip trip = (SchTrip)((ChargeControl)tabItem.Content).DataContext;
                            trip.PickupEvent.SpaceType = trip.DropoffEvent.SpaceType = ((NSpaceType)cboSpace.SelectedItem).SpaceType;
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Returns true only when all four times are non-null: pickup arrive and perform, then
        /// dropoff arrive and perform. A null trip or null pickup event gives false.
        /// </summary>
        private bool CheckIfTripWasPerformed(SchTrip curTrip)
        {
            bool status = false;
            if (curTrip != null && curTrip.PickupEvent != null)
            {
                if (curTrip.PickupEvent.ArriveDateTime != null)
                {
                    if (curTrip.PickupEvent.PerformDateTime != null)
                    {
                        if (curTrip.DropoffEvent.ArriveDateTime != null)
                        {
                            if (curTrip.DropoffEvent.PerformDateTime != null)
                            {
                                status = true;
                            }
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Deletion is blocked: a bound row only gets an informational message and no service call
        /// is made. A null DataContext returns silently.
        /// </summary>
        private void btnDeleteTrip_Click(object sender, RoutedEventArgs e)
        {
            SchTrip dataContext = (SchTrip) ((Button) sender).DataContext;
            if (dataContext == null)
            {
                return;
            }

            System.Windows.MessageBox.Show("Deleting Trips has been disabled. Contact GalbeVan support for more information.");
        }

        /// <summary>
        /// After a delete reply, offers to delete one more loaded trip of the same customer. On
        /// Yes, that trip is removed from _allTrips before the server call, and this same handler
        /// is attached to the new call.
        /// </summary>
        void client_DeleteTripCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            _selGUID = Guid.Empty;
            if (_lastDeletedCustomerId != 0)
            {
                // Only the first matching trip is offered. The chained reply finds
                // _lastDeletedCustomerId already reset to 0 below, so it prompts no further.
                SchTrip otherTripForCustomer = _allTrips.Where(x => x.TripCustomer.CustomerId == _lastDeletedCustomerId).FirstOrDefault();
                if (otherTripForCustomer != null)
                {
                    if (System.Windows.MessageBox.Show(
                        "Also delete trip: " + otherTripForCustomer.ServiceDate.ToShortDateString() + " " +
                        otherTripForCustomer.PickupEvent.EventName
                        + " --> " + otherTripForCustomer.DropoffEvent.EventName + "?",
                        "Delete Additional Trips", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                        MessageBoxResult.Yes)
                    {
                        Service1Client client = ((App)Application.Current).GetSVServiceClient();
                        // Single throws unless exactly one loaded trip has that GUID. The trip was
                        // found in the same list just above.
                        _allTrips.Remove(_allTrips.Where(x => x.TripGUID == otherTripForCustomer.TripGUID).Single());
                        client.DeleteTripCompleted +=
                            new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_DeleteTripCompleted);
                        client.DeleteTripAsync(((App)Application.Current).WCFToken,
                                               ((App)Application.Current).User.SVClientId,
                                               otherTripForCustomer.TripGUID,
                                               ((App)Application.Current).User.Email);
                        this.Cursor = Cursors.Wait;
                    }
                }
            }
            // Runs on every reply, including chained ones, so the grid drops removed trips. An
            // open detail panel is then closed through the undo-creation handler.
            FilterTripsForGrid();
            _lastDeletedCustomerId = 0;
            if (_bTripDetailVisible)
            {
                btnUndoTripCreation_Click(null, null);
            }
        }


        /// <summary>
        /// Builds a two-stop radial brush with stops at offsets 0.478 and 0.957 and the same inner
        /// color in every case. The outer color depends on the state: a new trip (empty GUID), a
        /// saved trip without FromDate, or a saved trip with FromDate.
        /// </summary>
        private void SetTripDetailBackGround()
        {
            SchTrip tripObj = ((SchTrip)this.DataContext);
            GradientStopCollection g = new GradientStopCollection();
            GradientStop gs1 = new GradientStop();
            GradientStop gs2 = new GradientStop();
            gs1.Offset = .478d;
            gs2.Offset = .957d;
            g.Add(gs1);
            g.Add(gs2);

           
                RadialGradientBrush bgr = null;
               

                // With no bound trip, gridTripDetail's background is cleared, and bgr stays null,
                // so the six borders below are cleared too.
                if (tripObj == null)
                {
                    gridTripDetail.Background = null;
                }
                else
                {
                    if (tripObj.TripGUID == Guid.Empty)
                    {
                        // newTrip
                        gs1.Color = Color.FromArgb(255, 246, 250, 246);
                        gs2.Color = Color.FromArgb(255, 209, 248, 211);
                        // New trips hide the will-call and new-trip buttons and show Save. Saved
                        // trips show both buttons and leave the Save button as it was.
                        this.btnWillCall.Visibility = this.borderNewTripButton.Visibility = Visibility.Collapsed;

                        this.borderSaveTripButton.Visibility = Visibility.Visible;
                        bgr = new RadialGradientBrush(g);
                    }
                    else
                    {
                        if (tripObj.FromDate == null)
                        {
                            this.btnWillCall.Visibility = this.borderNewTripButton.Visibility = Visibility.Visible;
                            gs1.Color = Color.FromArgb(255, 246, 250, 246);
                            gs2.Color = Color.FromArgb(255, 209, 236, 248);
                            bgr = new RadialGradientBrush(g);
                        }
                        else
                        {
                            this.btnWillCall.Visibility = this.borderNewTripButton.Visibility = Visibility.Visible;
                            gs1.Color = Color.FromArgb(255, 246, 250, 246);
                            gs2.Color = Color.FromArgb(255, 248, 243, 209);
                            bgr = new RadialGradientBrush(g);
                        }

                    }
                }

                // One brush instance is shared by all six borders.
                borderCurLoc.Background = borderSpaces.Background = borderPickup.Background =
                    borderDropoff.Background = borderOther.Background = borderCalendar1.Background = bgr;
           
        }
        

        private void btnDeleteTrip_Click_1(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Hovering underlines the location name and shows a hand cursor, so it reads as a link.
        /// Leaving reverses both.
        /// </summary>
        private void tbCurrentLocName_MouseEnter(object sender, MouseEventArgs e)
        {
            tbCurrentLocName.TextDecorations = System.Windows.TextDecorations.Underline;
            this.Cursor = Cursors.Hand;
        }

        private void tbCurrentLocName_MouseLeave(object sender, MouseEventArgs e)
        {
            tbCurrentLocName.TextDecorations = null;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The handler is attached before the popup starts fading in, so the prefill runs once the
        /// fade-in finishes. The handler detaches itself, which gives one prefill per click.
        /// </summary>
        private void tbCurrentLocName_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.StoryboardFadeInNewLoc.Completed += StoryboardFadeInNewLoc_Completed;
            btnNewCommonLoc_Click(null, null);
        }

        /// <summary>
        /// Fills the new-location form from the pickup or dropoff location according to
        /// _curLocType, turning null text into empty strings. It also takes the marker position
        /// from the event's latitude and longitude.
        /// </summary>
        void StoryboardFadeInNewLoc_Completed(object sender, EventArgs e)
        {
            SchTrip pmTrip = (SchTrip)this.DataContext;
            NAddressLocation curLoc = null;
            SchEvent curEvent = null;
            if (_curLocType == RunEventEnum.RunEventType.Pickup)
            {
                curLoc = pmTrip.PickupEvent.EventLocation;
                curEvent = pmTrip.PickupEvent;
            }
            else
            {
                curLoc = pmTrip.DropoffEvent.EventLocation;
                curEvent = pmTrip.DropoffEvent;
            }
            ((TextBox)tbNewLocName).Text = string.IsNullOrEmpty(curLoc.LocationName) ? string.Empty : curLoc.LocationName;
            ((TextBox)tbNewLocAddress).Text = curLoc.Address == null ? string.Empty : curLoc.Address;
            ((TextBox)tbNewLocAddress1).Text = curLoc.Address1 == null ? string.Empty : curLoc.Address1;
            ((TextBox)tbNewLocAddressCity).Text = curLoc.City == null ? string.Empty : curLoc.City;
            ((TextBox)tbNewLocAddressState).Text = curLoc.State == null ? string.Empty : curLoc.State;
            ((TextBox)tbNewLocAddressZip).Text = curLoc.Zip == null ? string.Empty : curLoc.Zip;
            ((TextBox)tbNewLocPhone).Text = curEvent.Phone == null ? string.Empty : curEvent.Phone;
            _newCommonLoc = new Microsoft.Maps.MapControl.WPF.Location(curEvent.EventLocation.Latitude, curEvent.EventLocation.Longitude);
            
            // Detaching here stops the handlers from piling up on the shared storyboard across
            // clicks, and unchecks the address override.
            this.StoryboardFadeInNewLoc.Completed -= StoryboardFadeInNewLoc_Completed;
            _checkBoxOverrideAddress.IsChecked = false;
        }



        /// <summary>
        /// The layout dialog opens only after the trip grid is initialized, and it is modal.
        /// </summary>
        private void btnDataGridLayout_Click(object sender, RoutedEventArgs e)
        {
            if (_allTripsGridInitialized)
            {
                DataGridLayoutWindow dgLayout = new DataGridLayoutWindow(dgAllTrips, GRID_NAME);
                dgLayout.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the charges column at a width of 455. Any exception from setting the width is
        /// swallowed.
        /// </summary>
        private void checkBoxShowCharges1_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                colCharges.Width = new System.Windows.GridLength(455);
            }
            catch { }
            
        }

        /// <summary>
        /// Collapses the charges column to zero width, again swallowing any exception.
        /// </summary>
        private void checkBoxShowCharges1_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                colCharges.Width = new System.Windows.GridLength(0);
            }
            catch { }
        }

        /// <summary>
        /// Shows the Pen cursor while the Ctrl flag is set. The equality checks mean the cursor is
        /// only reassigned when it actually has to change.
        /// </summary>
        private void mapMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (_bCtlKeyDown)
            {
                if (mapMain.Cursor != Cursors.Pen)
                {
                    mapMain.Cursor = Cursors.Pen;
                }
            }
            else
            {
                if (mapMain.Cursor == Cursors.Pen)
                {
                    mapMain.Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// Unless event changes are being ignored, copies the picked end date onto every charge-tab
        /// trip and then re-evaluates the calendar change state.
        /// </summary>
        private void datePickerSubToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_bIgnoreEventChanges)
            {
                foreach (TabItem tabItem in tabControlCharges.Items)
                {
                    SchTrip trip = (SchTrip)((ChargeControl)tabItem.Content).DataContext;
                    trip.ToDate = datePickerSubToDate.SelectedDate;
                }
                SetSaveCalendarChangesUI();
            }
        }

        /// <summary>
        /// For saved trips, compares ToDate and FromDate with their pickers by short date string,
        /// so the time of day is ignored. A null on either side counts as unchanged for that date.
        /// A different DOW template also counts as a change.
        /// </summary>
        protected void SetSaveCalendarChangesUI()
        {
            SchTrip trip = (SchTrip)this.DataContext;
            if (trip != null)
            {
                if (trip.TripGUID != Guid.Empty)
                {
                    bool calendarChanged =
                        (trip.ToDate != null && datePickerSubToDate.SelectedDate != null && (trip.ToDate.Value.ToShortDateString() != datePickerSubToDate.SelectedDate.Value.ToShortDateString()))
                        || (trip.FromDate != null && datePickerFromDate.SelectedDate != null && (trip.FromDate.Value.ToShortDateString() != datePickerFromDate.SelectedDate.Value.ToShortDateString()))
                        || (_curDOWTemplate != trip.DOWTemplate);
                }
            }
        }
    }
}
