/*
 * Saves the trip being edited on the Home2 screen and restores the screen once the service
 * replies. SaveTripInfo validates the trip on every charge tab, adjusts the trip filter, then
 * sends each existing trip as an update and collects new trips into _newSchTripList for one
 * AddNewSchTrips call. An update may first go through UnschQuestionWindow, whose Closed handler
 * can unschedule the trip and then update it. Recurring work is handed to CalendarTripTool, whose
 * status events drive the fade-in and wait-overlay cleanup. The static
 * ChargeControl.IgnoreEventChanges flag, the save buttons and the wait overlays are shared state
 * that each path must put back.
 */
using CymeVel.Controls;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.User_Controls;
using Microsoft.Maps.MapControl.WPF;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using SvcNew = CymeVel.SVServiceReference;

namespace CymeVel.Views
{
    public partial class Home2
    {

        /// <summary>
        /// Works in two passes over tabControlCharges. The first pass only validates, so one bad
        /// tab stops the whole save before any filter, cursor or service change. The second pass
        /// builds an NSchTrip per tab. A trip with a GUID is updated on its own. A trip without one
        /// is queued in _newSchTripList and sent in one batch after the loop.
        /// </summary>
        private void SaveTripInfo()
        {
            // Static flag that suppresses charge-control event handling while trips are read and
            // changed. Every exit from this method sets it back to false: the two validation
            // returns, the popup return and the end of the method.
            ChargeControl.IgnoreEventChanges = true;
       

            Customer curCust = (Customer)ucPatientInfo.DataContext;


            foreach (TabItem myTi in tabControlCharges.Items)
            {
                SchTrip chargeTrip = (SchTrip)((ChargeControl)(myTi.Content)).DataContext;

                if (!ValidateTrip(chargeTrip))
                {
                    // Validation failed: undo the suppression and re-enable the window before
                    // leaving, because nothing was sent and no completion handler will do it.
                    ChargeControl.IgnoreEventChanges = false;
                    IsEnabled = true;
                    return;
                }

                if (!ValidateTripNames(chargeTrip, curCust))
                {
                    ChargeControl.IgnoreEventChanges = false;
                    IsEnabled = true;
                    return;
                }

            }


            // The wait cursor is queued through the dispatcher. The direct assignments to Cursor
            // further down are separate.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Cursor = Cursors.Wait;
            }));

            // The save buttons stay disabled until a completion handler, a popup Cancel or an
            // unschedule error turns them back on.
            SetEnableOfSaveButtons(false);


            var datacontextTrip = (SchTrip)DataContext;

            // A new list on each save. client_AddNewSchTripsCompleted reads it by index (0 =
            // outbound, 1 = return) when the service replies.
            _newSchTripList = new ObservableCollection<NSchTrip>();

            var curTripFilterHolder = _ucTripFilter.tfHolder;
            // If the filter entry for the trip's funding source exists but is not selected, it is
            // selected. If no entry has that id, the filter is left as it is.
            if (curTripFilterHolder.SelectedFundingSources.Where(x => x.FundingSource.FundingSourceId == datacontextTrip.FundingSourceId && x.Selected).Count() == 0)
            {
                var curFundingSource = curTripFilterHolder.SelectedFundingSources.Where(x => x.FundingSource.FundingSourceId == datacontextTrip.FundingSourceId).FirstOrDefault();
                if (curFundingSource != null)
                {
                    curFundingSource.Selected = true;
                }

            }

            // Same handling for the space type of the pickup event.
            if (curTripFilterHolder.SelectedSpaceTypes.Where(x => x.SpaceType.SpaceType == datacontextTrip.PickupEvent.SpaceType && x.Selected).Count() == 0)
            {
                var curSpaceType = curTripFilterHolder.SelectedSpaceTypes.Where(x => x.SpaceType.SpaceType == datacontextTrip.PickupEvent.SpaceType).FirstOrDefault();
                if (curSpaceType != null)
                {
                    curSpaceType.Selected = true;
                }
            }

            // If any category 0 "other" filter is selected, all category 0 entries are cleared.
            // Category 1 below gets the same treatment, and all selected addresses are cleared
            // too.
            if (curTripFilterHolder.SelectedTripOther.Where(x => x.TripOther.Category == 0 && x.Selected).Count() > 0)
            {
                foreach (var curSelectedTripOther in curTripFilterHolder.SelectedTripOther.Where(x => x.TripOther.Category == 0).ToList())
                {
                    curSelectedTripOther.Selected = false;
                }
            }
            if (curTripFilterHolder.SelectedTripOther.Where(x => x.TripOther.Category == 1 && x.Selected).Count() > 0)
            {
                foreach (var curSelectedTripOther in curTripFilterHolder.SelectedTripOther.Where(x => x.TripOther.Category == 1).ToList())
                {
                    curSelectedTripOther.Selected = false;
                }
            }
            if (curTripFilterHolder.SelectedAddress.Where(x => x.Selected).Count() > 0)
            {
                foreach (var curAddress in curTripFilterHolder.SelectedAddress.Where(x => x.Selected).ToList())
                {
                    curAddress.Selected = false;
                }
            }

            TripFilterControl curTfc = new TripFilterControl();
            if (curTfc.cboZipCodeGroups.SelectedItem != null)
            {
                curTfc.cboZipCodeGroups = null;
            }


            // One client for the whole save. The UpdateSchTrip2 completion is hooked before the
            // loop, so each direct update made in the loop reports to
            // client_UpdateSchTrip2Completed.
            var client = ((App)Application.Current).GetSVServiceClient();
            client.UpdateSchTrip2Completed += client_UpdateSchTrip2Completed;

            // Built once and applied to every tab's trip, both on the SchTrip and on the NSchTrip
            // sent to the service.
            var selectedOtherMulti = GetSelectedComboBoxMultiSelectItems();

            foreach (TabItem myTi in tabControlCharges.Items)
            {
                ChargeControl curChargeControl = (ChargeControl)(myTi.Content);

                // Commissions are saved before GetTripCharges reads the charges from this control.
                curChargeControl.SaveCommissions();

                SchTrip chargeTrip = (SchTrip)(curChargeControl.DataContext);


                chargeTrip.TripCharges = curChargeControl.GetTripCharges();
                chargeTrip.FromDate = datePickerSubFromDate.SelectedDate;
                chargeTrip.ToDate = datePickerSubToDate.SelectedDate;

                chargeTrip.DOWTemplate = _curDOWTemplate;

                // The service-side object is created after the charges, dates and DOW template
                // have been written onto chargeTrip.
                NSchTrip nschTripForUpdate = ((App)Application.Current).CreateNSchTripForUpdate(chargeTrip);

                nschTripForUpdate.OtherMulti = selectedOtherMulti;
                chargeTrip.OtherMulti = selectedOtherMulti;

                // A second validation after the new values are set. Here a failing tab is skipped
                // and the loop goes on with the next tab.
                if (!ValidateTrip(chargeTrip)) continue;
                if (!ValidateTripNames(chargeTrip, curCust)) continue;

                // A non-empty GUID marks a trip that already exists, so it is updated. An empty
                // GUID marks a new trip, which is queued in the else branch.
                if (chargeTrip.TripGUID != Guid.Empty)
                {
                    _updateCalendarTrip = null;
                    _updateCalendarCust = null;
                    // The recurring link is removed only from the copy sent to the service.
                    // chargeTrip keeps the _curDOWTemplate assigned above.
                    if (!_bSelectedRecurringTrip)
                    {
                        nschTripForUpdate.DOWTemplate = null;
                        nschTripForUpdate.PickupEvent.RecurringParentId = Guid.Empty;
                    }

                    Cursor = Cursors.Wait;

                    if (dgAllTrips.SelectedItem != null)
                    {
                        ((SchTrip)(dgAllTrips.SelectedItem)).FntForeground = new SolidColorBrush(Colors.Blue); ;
                    }

                    // The question popup appears only when all four hold: the trip has not been
                    // performed, a schedule-related change was made, the service date is today or
                    // later, and the trip has a run name.
                    if (!CheckIfTripWasPerformed(chargeTrip) &&
                        _scheduleRelatedChangeMade &&
                        chargeTrip.ServiceDate >= DateTime.Today &&
                        !string.IsNullOrEmpty(nschTripForUpdate.RunName))
                    {
                        // The popup carries the trip, customer and NSchTrip, so
                        // UnschQuestionPopup_Closed can finish the save from them.
                        var popupWindow = new UnschQuestionWindow
                        {
                            DataContext = chargeTrip,
                            RunId = chargeTrip.PickupEvent.RunId,
                            TripToUpdate = nschTripForUpdate,
                            CurCust = curCust
                        };
                        // A ServiceDate in year 1900 marks a master calendar trip here.
                        // UnschQuestionPopup_Closed uses the same check.
                        popupWindow.PopupTitle = (chargeTrip.ServiceDate.Year == 1900 ? "Master Calendar Trip" : "Scheduled Trip");
                        popupWindow.Closed += UnschQuestionPopup_Closed;
                        // Modal. After it closes, this method returns without processing any later
                        // tabs or the new-trip batch, and without setting _bForceGridRefresh.
                        popupWindow.ShowDialog();
                        ChargeControl.IgnoreEventChanges = false;
                        return;
                    }
                    else
                    {

                        _updatedCustId = curCust.CustomerId;
                        dgAllTrips.IsEnabled = false;
                        Cursor = Cursors.Wait;
                        // With no recurring copy, the update goes straight to UpdateSchTrip2.
                        // Otherwise CalendarTripTool updates the calendar trip while the wait
                        // overlay is shown.
                        if (_recurringTripCopy == null)
                        {
                            client.UpdateSchTrip2Async(((App)Application.Current).WCFToken,
                                ((App)Application.Current).User.SVClientId,
                                chargeTrip.ServiceDate.ToShortDateString(),
                                nschTripForUpdate, curCust, ((App)Application.Current).User.Email + " [Home]");
                        }
                        else
                        {
                            indicatorWait.Start();
                            autoCustLookup.IsEnabled = false;
                            dgAllTrips.Opacity = 0;
                            checkBoxShowCharges1.Visibility = Visibility.Hidden;
                            btnUndoTripCreation.Visibility = Visibility.Hidden;
                            StoryboardGridMainFadeOut.Begin();
                            gridWait.Visibility = Visibility.Visible;
                            indicatorWait.Visibility = Visibility.Visible;

                            StoryboardLoad.Stop();
                            StoryboardUnLoad.Begin();

                            var calTripTool = new CalendarTripTool();
                            calTripTool.OnStatusChange += calTripTool_OnStatusChange;

                            // The window's own DataContext trip is passed as the filter holder,
                            // not the tab's trip.
                            var tfHolder = (SchTrip)DataContext;
                            calTripTool.UpdateCalendarTripNew(chargeTrip, nschTripForUpdate, curCust, _recurringTripCopy, tfHolder);
                        }
                    }
                }
                else
                {
                    // A template counts as recurring only if it is non-empty and contains at least
                    // one '1'. The pickup and dropoff events each get their own new parent GUID.
                    if (_curDOWTemplate.Length > 0 && _curDOWTemplate.IndexOf('1') >= 0)
                    {
                        nschTripForUpdate.DOWTemplate = _curDOWTemplate;
                        nschTripForUpdate.PickupEvent.RecurringParentId = Guid.NewGuid();
                        nschTripForUpdate.DropoffEvent.RecurringParentId = Guid.NewGuid();
                        nschTripForUpdate.DOWTemplate = _curDOWTemplate;
                    }

                    //if the FS is set to Copy the Client Code to the Authorization Number, the current logic replaces
                    //the Authorization Number with the Client Code
                    //add the nscTrip to the list

                    nschTripForUpdate.AuthNo = chargeTrip.FundingSource != null && chargeTrip.FundingSource.CopyClientCodeToAuth ? chargeTrip.TripCustomer.ClientCode : chargeTrip.AuthorizationNumber;

                    // New trips are only collected here. They are sent together after the loop.
                    _newSchTripList.Add(nschTripForUpdate);
                }
            }

            //call WCF method to save 
            if (_newSchTripList.Count() > 0)
            {

                // Exactly two new trips are treated as outbound [0] and return [1]. The return
                // trip gets new NSpaceTypeCount objects with the outbound counts. If the outbound
                // list is null, the return list is left empty.
                if (_newSchTripList.Count == 2)
                {
                    //set the return trip spacecount
                    _newSchTripList[1].SpaceCountList = new ObservableCollection<SchAlgoLib.Model.NSpaceTypeCount>();
                    if (_newSchTripList[0].SpaceCountList != null)
                    {
                        foreach (var curSpaceCount in _newSchTripList[0].SpaceCountList)
                        {
                            _newSchTripList[1].SpaceCountList.Add(new SchAlgoLib.Model.NSpaceTypeCount { Count = curSpaceCount.Count, SpaceType = curSpaceCount.SpaceType });
                        }
                    }

                    //set the return trip comments to match the outbound comments
                    if (!string.IsNullOrEmpty(_newSchTripList[0].PickupEvent.Comment))
                    {
                        // The comments cross over: the outbound pickup comment goes to the return
                        // dropoff, and the outbound dropoff comment goes to the return pickup. An
                        // empty outbound comment leaves the return comment as it was.
                        _newSchTripList[1].DropoffEvent.Comment = _newSchTripList[0].PickupEvent.Comment;
                    }
                    if (!string.IsNullOrEmpty(_newSchTripList[0].DropoffEvent.Comment))
                    {
                        _newSchTripList[1].PickupEvent.Comment = _newSchTripList[0].DropoffEvent.Comment;
                    }
                }



                // For a recurring batch, the return trip takes the outbound pickup date range, and
                // the wait overlay goes up. client_AddNewSchTripsCompleted takes it down on error,
                // or StoryboardGridMainFadeInAfterCalendarTripCreation_Completed does after
                // calendar creation.
                if (_curDOWTemplate.Length > 0 && _curDOWTemplate.IndexOf('1') >= 0)
                {
                    //set the recurring template

                    if (_newSchTripList.Count == 2)
                    {
                        _newSchTripList[1].PickupEvent.FromDate = _newSchTripList[0].PickupEvent.FromDate;
                        _newSchTripList[1].PickupEvent.ToDate = _newSchTripList[0].PickupEvent.ToDate;
                    }

                    indicatorWait1.Start();
                    gridWait1.Visibility = indicatorWait1.Visibility = Visibility.Visible;
                    gridWait1.Opacity = indicatorWait1.Opacity = 1;
                    autoCustLookup.IsEnabled = false;
                    dgAllTrips.Opacity = 0;
                    checkBoxShowCharges1.Visibility = Visibility.Hidden;
                    gridWait.Visibility = Visibility.Visible;
                    gridWait.Opacity = 1;
                    btnUndoTripCreation.Visibility = Visibility.Hidden;
                    StoryboardGridMainFadeOut.Begin();
                }

                // Hooked only when there are new trips, on the same client that may already have
                // carried updates.
                client.AddNewSchTripsCompleted += client_AddNewSchTripsCompleted;
                client.AddNewSchTripsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _newSchTripList, curCust, ((App)Application.Current).User.Email);

            }

            // Reached after the loop whether or not any new trips were sent.
            ChargeControl.IgnoreEventChanges = false;
            _bForceGridRefresh = true;
        }

        /// <summary>
        /// Joins the Value of each selected item with '|' and trims the trailing separator. For
        /// example, values A and B build "A|B|", which becomes "A|B". No selection, or a null list,
        /// gives an empty string.
        /// </summary>
        private string GetSelectedComboBoxMultiSelectItems()
        {

            string selectedItemString = "";

            if (multiOther.SelectedItems != null)
            {
                foreach (var kv in multiOther.SelectedItems)
                {
                    selectedItemString = string.Format("{0}{1}|", selectedItemString, kv.Value);
                }
            }

            return selectedItemString.TrimEnd('|');
        }

        /// <summary>
        /// Finishes the save that SaveTripInfo stopped at the popup. The trip, customer and
        /// NSchTrip come from properties set on the popup, not from the current screen.
        /// </summary>
        private void UnschQuestionPopup_Closed(object sender, EventArgs e)
        {
            var popup = (UnschQuestionWindow)sender;
            var curCust = popup.CurCust;

            var tfHolder = (SchTrip)popup.DataContext;

            var nschTripForUpdate = popup.TripToUpdate;

            switch (popup.UserResponse)
            {
                case UnschQuestionWindow.UnschQuestionResponse.CancelSave:
                    {
                        // Cancel puts back the row color that SaveTripInfo changed to blue: red
                        // for a dry run, black otherwise. Nothing is sent.
                        if (dgAllTrips.SelectedItem != null)
                        {
                            if (((SchTrip)(dgAllTrips.SelectedItem)).IsDryRun)
                            {
                                ((SchTrip)(dgAllTrips.SelectedItem)).FntForeground = new SolidColorBrush(Colors.Red);
                            }
                            else
                            {
                                ((SchTrip)(dgAllTrips.SelectedItem)).FntForeground = new SolidColorBrush(Colors.Black);
                            }
                        }
                        Cursor = Cursors.Arrow;
                        ChargeControl.IgnoreEventChanges = false;
                        SetEnableOfSaveButtons(true);
                        break;
                    }
                case UnschQuestionWindow.UnschQuestionResponse.SaveWithoutUnsch:
                    {
                        // Same call as the direct update path in SaveTripInfo, on a fresh client.
                        _updatedCustId = curCust.CustomerId;
                        dgAllTrips.IsEnabled = false;

                        var client = ((App)Application.Current).GetSVServiceClient();
                        client.UpdateSchTrip2Completed += client_UpdateSchTrip2Completed;
                        client.UpdateSchTrip2Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tfHolder.ServiceDate.ToShortDateString(), nschTripForUpdate, curCust, ((App)Application.Current).User.Email + " [Home]");
                        break;
                    }
                case UnschQuestionWindow.UnschQuestionResponse.UnschAndSave:
                    {
                        // A master calendar trip (year 1900) is not unscheduled. Choosing this
                        // option for one only re-enables saving, without any update.
                        if (tfHolder.ServiceDate.Year != 1900)
                        {
                            nschTripForUpdate.ServiceDate = tfHolder.ServiceDate;
                            // Kept in a field because
                            // clientUnschTripBeforeUpdate_UnscheduleTrips1Completed sends this
                            // same NSchTrip once the unschedule finishes.
                            _nschTripForUpdate = nschTripForUpdate;
                            var clientUnsch = ((App)Application.Current).GetSVServiceClient();
                            clientUnsch.UnscheduleTrips1Completed += clientUnschTripBeforeUpdate_UnscheduleTrips1Completed;
                            var TripList = new ObservableCollection<Guid>();
                            TripList.Add(nschTripForUpdate.TripGUID);
                            clientUnsch.UnscheduleTrips1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, TripList, 0, ((App)Application.Current).User.Email);
                        }
                        else
                        {
                            Cursor = Cursors.Arrow;
                            SetEnableOfSaveButtons(true);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Rejects a trip only when the pickup event name lacks the customer's first or last name
        /// and the dropoff event name contains both, compared in upper case. For customer Ann Lee:
        /// pickup "Clinic" with dropoff "Ann Lee Home" is rejected. Pickup "Ann Lee Home" passes
        /// whatever the dropoff is. Pickup "Clinic" with dropoff "Clinic" passes.
        /// </summary>
        private bool ValidateTripNames(SchTrip chargeTrip, Customer cust)
        {
            if (!chargeTrip.PickupEvent.EventName.ToUpper().Contains(cust.FirstName.ToUpper()) ||
                !chargeTrip.PickupEvent.EventName.ToUpper().Contains(cust.LastName.ToUpper()))
            {
                if (chargeTrip.DropoffEvent.EventName.ToUpper().Contains(cust.FirstName.ToUpper()) &&
                    chargeTrip.DropoffEvent.EventName.ToUpper().Contains(cust.LastName.ToUpper()))
                {
                    MessageBox.Show("Customer Name does not match Event Names correctly. Please try again", "Internal Error");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles the reply to AddNewSchTrips. For a recurring batch, an error message restores
        /// the screen and stops. For a non-recurring batch, the message is shown and the normal
        /// refresh path still runs.
        /// </summary>
        private void client_AddNewSchTripsCompleted(object sender, AddNewSchTripsCompletedEventArgs e)
        {


            if (!string.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show(e.errorMessage);
                if (_curDOWTemplate.Length > 0 && _curDOWTemplate.IndexOf('1') >= 0)
                {
                    indicatorWait1.Stop();
                    gridWait1.Visibility = Visibility.Hidden;
                    gridWait.Visibility = Visibility.Hidden;
                    checkBoxShowCharges1.Visibility = Visibility.Visible;
                    btnUndoTripCreation.Visibility = Visibility.Visible;
                    autoCustLookup.IsEnabled = true;
                    dgAllTrips.Opacity = 1;
                    StoryboardGridMainFadeIn.Begin();
                    SetEnableOfSaveButtons(true);
                    Cursor = Cursors.Arrow;
                    return;
                }
            }
            // Only btnSaveTrip is re-enabled here. On the recurring path the other save buttons
            // come back after calendar creation.
            btnSaveTrip.IsEnabled = true;
            // The service returns GUIDs in the same order as _newSchTripList, so position 0 is the
            // outbound trip and position 1 the return.
            if (_curDOWTemplate.Length > 0 && _curDOWTemplate.IndexOf('1') >= 0)
            {
                //update the trip guids with the ones return from the service so the the Calendar Trip Generator will work as is
                _newSchTripList[0].TripGUID = e.Result[0];//outbound
                if (_newSchTripList.Count > 1)
                    _newSchTripList[1].TripGUID = e.Result[1];//return
                //call calendar trip generator
                var calTripTool = new CalendarTripTool();
                // Calendar trips start on the selected from-date, or tomorrow if none is set, but
                // never earlier than tomorrow in client time. If today is the 10th, a picker date
                // of the 5th becomes the 11th and the 20th stays the 20th.
                calTripTool.NewCalendarTripFromDate = datePickerSubFromDate.SelectedDate == null ? UtilTool.NowForClient().Date.AddDays(1) : datePickerSubFromDate.SelectedDate.Value.Date;
                calTripTool.NewCalendarTripFromDate = calTripTool.NewCalendarTripFromDate < UtilTool.NowForClient().Date.AddDays(1) ?
                    UtilTool.NowForClient().Date.AddDays(1) : calTripTool.NewCalendarTripFromDate;

                calTripTool.OnStatusChange += calTripTool_OnStatusChange;
                calTripTool.AddNewCalenderTrips(_newSchTripList.ToList());
            }
            else
            {
                Cursor = Cursors.Arrow;
                _bJustAddedTrip = true;
                _creatingNewTrip = false; _editingExistingTrip = false;
                GetSchTrips();
            }






        }

        /// <summary>
        /// Every status message is passed to UpdateStatusText through the dispatcher. A message
        /// containing "COMPLETED", in any case, clears _recurringTripCopy and starts the fade-in
        /// whose one-shot handler restores the screen.
        /// </summary>
        private void calTripTool_OnStatusChange(object sender)
        {
            var curTool = (CalendarTripTool)sender;

            Dispatcher.BeginInvoke(new Action<string>(UpdateStatusText), curTool.StatusMessage);

            if (curTool.StatusMessage.ToUpper().Contains("COMPLETED"))
            {
                _recurringTripCopy = null;
                StoryboardGridMainFadeIn.Completed += StoryboardGridMainFadeInAfterCalendarTripCreation_Completed;
                StoryboardGridMainFadeIn.Begin();
            }
        }


        #region update master calendar trip

        /// <summary>
        /// Updates the master calendar trip one date at a time. Each completion calls this again
        /// for the next day until the date reaches today plus CalendarCreateDaysInAdvance. With 3
        /// days, starting today, it updates today, +1, +2 and +3, then stops. It uses the
        /// _updateCalendarTrip and _updateCalendarCust fields, and each call hooks a fresh client.
        /// </summary>
        private void UpdateCalendarTripForDate(DateTime forDate)
        {
            _curCalendarTripUpdateDate = forDate;

            var client = ((App)Application.Current).GetSVServiceClient();
            client.UpdateCalendarTripForDateCompleted += updateCalendarTripProxy_UpdateCalendarTripForDateCompleted;
            client.UpdateCalendarTripForDateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, forDate.ToShortDateString(), _updateCalendarTrip, _updateCalendarCust, ((App)Application.Current).User.Email, false);
        }


        private void updateCalendarTripProxy_UpdateCalendarTripForDateCompleted(object sender, SvcNew.UpdateCalendarTripForDateCompletedEventArgs e)
        {

            // The date just updated is compared with the limit. Only then is the overlay removed
            // and the grid reloaded; otherwise the next day is requested.
            if (_curCalendarTripUpdateDate >= DateTime.Today.AddDays(((App)Application.Current).CalendarCreateDaysInAdvance))
            {
                indicatorWait.Stop();
                checkBoxShowCharges1.Visibility = Visibility.Visible;
                autoCustLookup.IsEnabled = true;
                dgAllTrips.Opacity = 1;

                gridWait.Visibility = Visibility.Hidden;
                btnUndoTripCreation.Visibility = Visibility.Visible;
                StoryboardGridMainFadeIn.Completed += StoryboardGridMainFadeIn_Completed;
                StoryboardGridMainFadeIn.Begin();

                GetSchTrips();

            }
            else
            {
                UpdateCalendarTripForDate(_curCalendarTripUpdateDate.AddDays(1));
            }
        }

        #endregion

        /// <summary>
        /// Handles the reply to UpdateSchTrip2. An error message is shown, but the method goes on
        /// to re-enable the screen and copy the edited trip into the grid.
        /// </summary>
        private void client_UpdateSchTrip2Completed(object sender, UpdateSchTrip2CompletedEventArgs e)
        {
            //Enabled all  controls when call to WCF method completes
            Cursor = Cursors.Arrow;

            var curChargeControlDatacontextTrip = (SchTrip)DataContext;

            if (!string.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
            }
            _editingExistingTrip = false;

            IsEnabled = true;
            SetEnableOfSaveButtons(true);

            // The window's edited trip is copied into the selected grid row. IgnoreTripChanges on
            // each charge control and _ignoreEventChanges are set around CopyTo and cleared right
            // after it.
            if ((SchTrip)dgAllTrips.SelectedItem != null && curChargeControlDatacontextTrip != null)
            {
                foreach (TabItem myTi in tabControlCharges.Items)
                {
                    ChargeControl curChargeControl = (ChargeControl)(myTi.Content);
                    curChargeControl.IgnoreTripChanges = true;
                }
                _ignoreEventChanges = true;
                curChargeControlDatacontextTrip.CopyTo((SchTrip)dgAllTrips.SelectedItem);
                _ignoreEventChanges = false;
                foreach (TabItem myTi in tabControlCharges.Items)
                {
                    ChargeControl curChargeControl = (ChargeControl)(myTi.Content);
                    curChargeControl.IgnoreTripChanges = false;
                }
                // The row is shown in bold, red for a dry run and black otherwise, replacing the
                // blue set when the save began.
                var curColor = Colors.Black;
                if (((SchTrip)(dgAllTrips.SelectedItem)).IsDryRun)
                {
                    curColor = Colors.Red;
                }

                ((SchTrip)(dgAllTrips.SelectedItem)).FntForeground = new SolidColorBrush(curColor);
                ((SchTrip)(dgAllTrips.SelectedItem)).FntWeight = "Bold";
            }
            else
            {

                // With no grid selection or no edited trip, the screen is reset through the
                // undo-creation handler.
                btnUndoTripCreation_Click(null, null);
            }
            UpdateTotalCharge();
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Cursor = Cursors.Arrow;
            }));
            dgAllTrips.IsEnabled = true;
            // Publishes the saved trip's GUID on the local service bus after the grid has been
            // updated.
            _localServiceBusTool.SendTripChanged(curChargeControlDatacontextTrip.TripGUID);

        }

        /// <summary>
        /// Detaches itself first, because StoryboardGridMainFadeIn is shared with other Completed
        /// handlers. It then takes down the recurring-save overlay and resets the screen through
        /// the undo-creation handler.
        /// </summary>
        private void StoryboardGridMainFadeInAfterCalendarTripCreation_Completed(object sender, EventArgs e)
        {
            StoryboardGridMainFadeIn.Completed -= StoryboardGridMainFadeInAfterCalendarTripCreation_Completed;
            indicatorWait1.Stop();
            checkBoxShowCharges1.Visibility = Visibility.Visible;
            autoCustLookup.IsEnabled = true;
            dgAllTrips.Opacity = 1;
            gridWait1.Visibility = Visibility.Hidden;
            btnUndoTripCreation.Visibility = Visibility.Visible;
            SetEnableOfSaveButtons(true);

            btnUndoTripCreation_Click(null, null);
        }

        /// <summary>
        /// Second step of Unschedule-and-Save. If the unschedule failed, the update is not sent and
        /// saving is re-enabled. If it worked, the window's trip is cleared of its run, the bus is
        /// told, and then UpdateSchTrip1 saves _nschTripForUpdate.
        /// </summary>
        private void clientUnschTripBeforeUpdate_UnscheduleTrips1Completed(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                Cursor = Cursors.Arrow;
                SetEnableOfSaveButtons(true);
                return;
            }

            var client = ((App)Application.Current).GetSVServiceClient();
            // The run id is read before the run is cleared, so the unschedule message names the
            // run the trip was taken off.
            var runId = _nschTripForUpdate == null ? 0 : _nschTripForUpdate.RunId;

            var curTfHolder = (SchTrip)DataContext;
            if (client == null || curTfHolder == null) return;

            curTfHolder.RunName = string.Empty;
            curTfHolder.PickupEvent.RunId = curTfHolder.DropoffEvent.RunId = 0;

            var curCust = (Customer)ucPatientInfo.DataContext;
            if (curCust == null || _nschTripForUpdate == null) return;

            _localServiceBusTool.SendUnschedule(runId, _nschTripForUpdate.PickupEvent.ServiceId, _nschTripForUpdate.TripGUID);

            client.UpdateSchTrip1Completed += client_UpdateSchTrip1Completed;
            client.UpdateSchTrip1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                _nschTripForUpdate.ServiceDate.ToShortDateString(), _nschTripForUpdate, curCust, ((App)Application.Current).User.Email);
        }

        /// <summary>
        /// One-shot handler: it unhooks itself from the shared storyboard, then resets the screen
        /// after the master calendar update finishes.
        /// </summary>
        private void StoryboardGridMainFadeIn_Completed(object sender, EventArgs e)
        {
            StoryboardGridMainFadeIn.Completed -= StoryboardGridMainFadeIn_Completed;
            btnUndoTripCreation_Click(null, null);
        }
    }
}
