/*
 * Loads a trip into the page's edit form and manages one charge tab per trip leg. SetTripForEdit
 * fills the form while the _bIgnore... flags keep change handlers from reacting, then fetches the
 * customer; the reply fills the patient panel and bolds that customer's trips.
 * CreateChargeTabItems builds a ChargeControl tab for each trip and subscribes to its events.
 * Those handlers copy distance, distance-method and funding-source changes to the other legs and
 * keep the save buttons disabled while charges recalculate. A changed total is sent to the
 * service, and for a calendar trip the recurring trips are then fetched again.
 */
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.User_Controls;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Xceed.Wpf.Toolkit;

namespace CymeVel.Views
{
	public partial class Home2 : Page
	{
        /// <summary>
        /// Fills the editor from curTrip, selects it in the grid and makes it the page's
        /// DataContext. bShowDetail controls whether the detail and charge areas are opened and
        /// animated in. The suppression flags set below are cleared again at the end, so change
        /// handlers do not react to the values being loaded.
        /// </summary>
        private void SetTripForEdit(SchTrip curTrip, bool bShowDetail = false)
        {
            if (this.borderCommonLocs.Visibility == Visibility.Collapsed)
            {
                FadeOutCommonLoc();
            }
            this.stackPanelApptTime.Visibility = Visibility.Visible;

            // These flags stay set until near the end of the method. Handlers that check them
            // ignore the control changes made here and do not mark the trip as changed.
            _bIgnoreSchRelatedChanges = true;
            _bIgnoreEventChanges = true;
            _scheduleRelatedChangeMade = false;
            try
            {
                ((ChargeControl)((TabItem)this.tabControlCharges.Items[0]).Content).IgnoreTripChanges = true;
            }
            catch { }
            // Every later step reads from curTrip. PickupEvent, DropoffEvent and TripCustomer must
            // be non-null, or the method throws partway through.
            SetTripOtherDropdown(curTrip);

            // Builds the grid rows from the application-wide space type counts. Entries of type
            // "[BRK]" and inactive types are left out. Each row's Count is then set from the
            // trip's list, using only entries whose count is above zero.
            var items = CollectionUtils.ToObservableCollection(((App)Application.Current).SpaceTypeCountList.Where(s => !((NSpaceTypeCount)s).SpaceType.SpaceType.Equals("[BRK]") && ((NSpaceTypeCount)s).SpaceType.Inactive == false)).ToList();
            ISpaceTypeCount curSpaceTypeCount = null;
            foreach (var spcTypeCount in items)
            {
                if (curTrip.SpaceCountList != null)
                {
                    curSpaceTypeCount = curTrip.SpaceCountList.Where(spl => spl.SpaceType.SpaceType.Equals(spcTypeCount.SpaceType.SpaceType) && spl.Count > 0).FirstOrDefault();
                }

                if (curSpaceTypeCount != null)
                {
                    spcTypeCount.Count = curSpaceTypeCount.Count;
                }
            }
            this.dgAdditionalSpaces.ItemsSource = items;


            // The space list is loaded only once. Later calls only change the selection.
            if (cboSpace.ItemsSource == null)
            {
                cboSpace.ItemsSource = ((App)Application.Current).SpaceTypes.Where(x => !x.Inactive && !x.SpaceType.Equals("[BRK]")).ToList();
            }
            // Selects the active space type that matches the pickup's type. If that type is
            // inactive or unknown, the selection becomes null.
            this.cboSpace.SelectedItem = ((App)Application.Current).SpaceTypes.Where(x => x.SpaceType == curTrip.PickupEvent.SpaceType && x.Inactive == false).FirstOrDefault();

            // For a saved appointment trip that has only one charge tab, the will-call box is
            // hidden. In other appointment cases its visibility is left as it was. Non-appointment
            // trips show it and mirror the trip's will-call state.
            if (curTrip.TheTripType == RunEventEnum.TripType.Appointment)
            {
                if (this.tabControlCharges.Items.Count == 1 && curTrip.TripGUID != Guid.Empty)
                {
                    this.checkBoxWillCall.Visibility = Visibility.Hidden;
                }

            }
            else
            {
                this.checkBoxWillCall.Visibility = Visibility.Visible;
                this.checkBoxWillCall.IsChecked = curTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall;
                // The return time picker is disabled while the trip is will-call.
                this.timePickerReturn.IsEnabled = curTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall ? false : true;
            }


            // The shared SpaceTypeCountList is reset to match this trip. A type the trip lacks
            // gets a null Count, not zero. If the trip has no list at all, every count is cleared.
            // _bIgnoreSpaceTypeCountPropertyChange keeps these writes from being handled as user
            // edits.
            _bIgnoreSpaceTypeCountPropertyChange = true;
            _bIgnoreSchRelatedChanges = true;
            if (curTrip.SpaceCountList != null)
            {
                foreach (var spaceTypeCount in ((App)Application.Current).SpaceTypeCountList)
                {
                    var tmpTypeCount = curTrip.SpaceCountList.Where(x => x.SpaceType.SpaceType == spaceTypeCount.SpaceType.SpaceType).FirstOrDefault();
                    spaceTypeCount.Count = (tmpTypeCount != null) ? tmpTypeCount.Count : null;

                }
            }
            else
            {
                foreach (var spaceTypeCount in ((App)Application.Current).SpaceTypeCountList)
                {
                    spaceTypeCount.Count = null;
                }
            }

            _bIgnoreSchRelatedChanges = false;
            _bIgnoreSpaceTypeCountPropertyChange = false;
            this.autoCommonLocLookup.Text = string.Empty;

            // The grid selection is reassigned only when it shows a different trip, compared by
            // TripGUID. Selecting the same trip again does not re-set it.
            var selTrip = (SchTrip)this.dgAllTrips.SelectedItem;
            if (selTrip == null || selTrip.TripGUID != curTrip.TripGUID)
            {
                this.dgAllTrips.SelectedItem = curTrip;
            }

            this.DataContext = curTrip;

            SetTripDetailBackGround();

            if (bShowDetail)
            {
                gridCharges.Visibility = Visibility.Visible;
            }

            // The charges column widens to 455 only when charges are set to show and the detail
            // was requested.
            if (this.checkBoxShowCharges1.IsChecked == true && bShowDetail)
            {
                this.colCharges.Width = new GridLength(455);

            }

            this.btnSaveTrip.IsEnabled = true;
            // The trip date can be changed only for a new trip (empty GUID) or a trip that has no
            // run name yet.
            this.calendarTripDate.IsEnabled = curTrip.TripGUID == Guid.Empty || string.IsNullOrEmpty(curTrip.RunName);


            // A new trip offers the one-way or round-trip choice. A saved trip shows its
            // appointment or return type instead.
            this.stackPanelOneWayRoundTrip.Visibility = curTrip.TripGUID == Guid.Empty ? Visibility.Visible : Visibility.Collapsed;
            this.stackPanelTripType.Visibility = curTrip.TripGUID == Guid.Empty ? Visibility.Collapsed : Visibility.Visible;

            radioTripTypeAppt.IsChecked = curTrip.TheTripType == RunEventEnum.TripType.Appointment;
            radioTripTypeReturn.IsChecked = curTrip.TheTripType == RunEventEnum.TripType.Return;

            if (bShowDetail)
            {
                this.rowTripDetail.Height = new GridLength(180);
            }
            // Just before the detail fades in, the state of the "just customer" box is saved, but
            // only when the detail was hidden and is being shown now.
            if (!this._bTripDetailVisible)
            {
                if (bShowDetail)
                {
                    this._justCustomerWasChecked = this.checkBoxJustCustomer.IsChecked == true;

                    StoryboardTripDetailFadeIn.Begin();
                }
            }

            tabControlTripDetail.SelectedIndex = 0;
            // The return time row shows for return trips and for new trips. The appointment time
            // row shows only for appointment trips.
            this.stackPanelReturnTime.Visibility = (curTrip.TheTripType == RunEventEnum.TripType.Return || curTrip.TripGUID == Guid.Empty) ? Visibility.Visible : Visibility.Collapsed;
            this.stackPanelApptTime.Visibility = curTrip.TheTripType == RunEventEnum.TripType.Appointment ? Visibility.Visible : Visibility.Collapsed;

            var customerInfo = (SVModel.Customer)this.ucPatientInfo.DataContext;

            // The customer is fetched asynchronously. The completed handler fills the customer
            // lookup and patient panel after this method has returned.
            var client = ((App)Application.Current).GetSVServiceClient();
            client.GetSpecificCustomerCompleted += clientGetCustForEditTrip_GetSpecificCustomerCompleted;
            client.GetSpecificCustomerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curTrip.TripCustomer.CustomerId);


            // A latitude of exactly 0 on either end counts as having no coordinates, so the trip
            // is not drawn on the map.
            if (this.mapMain != null && curTrip.PickupEvent.EventLocation.Latitude != 0 && curTrip.DropoffEvent.EventLocation.Latitude != 0)
            {
                ShowTripOnMap(curTrip, false);
            }


            // The calendar-trip button is shown only when the pickup has a recurring parent id.
            this.btnCalendarTrip.Visibility = curTrip.PickupEvent.RecurringParentId == Guid.Empty ? Visibility.Collapsed : Visibility.Visible;

            UpdateLocLabel();
            // A return trip's pickup request time goes into the return picker, and any other
            // trip's into the pickup picker. Dispatcher.Invoke runs the assignment synchronously
            // on the picker's thread.
            if (curTrip.TheTripType == RunEventEnum.TripType.Return)
            {
                timePickerReturn.Dispatcher.Invoke(delegate ()
                {
                    timePickerReturn.Value = curTrip.PickupEvent.ReqTime;
                });
            }
            else
            {
                timePickerPickup.Dispatcher.Invoke(delegate ()
                {
                    timePickerPickup.Value = curTrip.PickupEvent.ReqTime;

                });

            }
            // The assignment inside the condition sets the calendar tab's visibility from
            // _bSelectedRecurringTrip. It then tests the result, so the note and the hidden button
            // apply only to a selected recurring trip.
            if ((((TabItem)((this.tabControlTripDetail)).Items[(int)TripDetailTabTab.CalendarTripTab]).Visibility = ((this._bSelectedRecurringTrip) ? Visibility.Visible : Visibility.Collapsed)) == Visibility.Visible)
            {
                this.textBlockCalendarComment.Text = "This is a calendar trip. Changes made will be reflected in future trips based on this original template.";
                this.btnCalendarTrip.Visibility = Visibility.Hidden;
            }

            // DOWTemplate is read one character per weekday, with index 0 as Sunday and index 6 as
            // Saturday, and '1' means checked. For example "0111110" checks Monday to Friday. The
            // template must have at least 7 characters. _bIgnoreDOWChange stops the checkbox
            // handlers from reacting while the boxes are set.
            if (curTrip.FromDate != (DateTime?)null && !string.IsNullOrEmpty(curTrip.DOWTemplate))
            {
                this._bIgnoreDOWChange = true;
                this.cbSun.IsEnabled = (this.cbMonday.IsEnabled = (this.cbTues.IsEnabled = (this.cbWed.IsEnabled = (this.cbThrus.IsEnabled = (this.cbFri.IsEnabled = (this.cbSat.IsEnabled = true))))));
                for (int i = 0; i < 7; i++)
                {
                    bool value = curTrip.DOWTemplate.ToCharArray()[i] == '1';
                    switch (i)
                    {
                        case 0:
                            this.cbSun.IsChecked = value;
                            break;
                        case 1:
                            this.cbMonday.IsChecked = value;
                            break;
                        case 2:
                            this.cbTues.IsChecked = value;
                            break;
                        case 3:
                            this.cbWed.IsChecked = value;
                            break;
                        case 4:
                            this.cbThrus.IsChecked = value;
                            break;
                        case 5:
                            this.cbFri.IsChecked = value;
                            break;
                        case 6:
                            this.cbSat.IsChecked = value;
                            break;
                    }
                }
                this.datePickerSubFromDate.SelectedDate = curTrip.FromDate;
                this.datePickerSubToDate.SelectedDate = curTrip.ToDate;
                // A ToDate of DateTime.MaxValue stands for an open-ended schedule, so "indefinite"
                // is checked.
                this.checkBoxSubIndefinite.IsChecked = new bool?(curTrip.ToDate == DateTime.MaxValue);
                this._bIgnoreDOWChange = false;
            }
            // A recurring selection plays the calendar-out storyboard. Otherwise the calendar-in
            // storyboard plays only if that border is already visible and the detail was
            // requested.
            if (this._bSelectedRecurringTrip)
            {
                this.StoryboardCalendarOut.Begin();
            }
            else if (this.borderCalendarTrip.Visibility == Visibility.Visible)
            {
                if (bShowDetail)
                {
                    this.StoryboardCalendarIn.Begin();
                }
            }
            _bIgnoreEventChanges = false;
            try
            {
                ((ChargeControl)((TabItem)this.tabControlCharges.Items[0]).Content).IgnoreTripChanges = false;
            }
            catch
            {
            }
            _bIgnoreSchRelatedChanges = false;
            // The return radio is labelled "Return" when the pickup is a Subsequent event or the
            // dropoff name contains "RETURN" in any case. Otherwise it reads "One Way".
            this.radioTripTypeReturn.Content = curTrip.PickupEvent.TripType == RunEventEnum.RunEventTripType.Subsequent || curTrip.DropoffEvent.EventName.ToUpper().Contains("RETURN") ? "Return" : "One Way";
        }

        /// <summary>
        /// Runs when the customer request from SetTripForEdit finishes. Nothing changes if the call
        /// failed or returned no customer.
        /// </summary>
        private void clientGetCustForEditTrip_GetSpecificCustomerCompleted(object sender, GetSpecificCustomerCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null)
            {
                this.autoCustLookup.Text = e.Result.NameSummary;
                this.tbNumPatientFound.Text = string.Empty;
                // The handler is removed before it is added, so this customer instance holds at
                // most one cust_PropertyChanged subscription even when the reply is handled again.
                if (this.mPropertyChangedEventSubscribed)
                {
                    e.Result.PropertyChanged -= new PropertyChangedEventHandler(cust_PropertyChanged);
                }
                e.Result.PropertyChanged += new PropertyChangedEventHandler(cust_PropertyChanged);
                this.mPropertyChangedEventSubscribed = true;

                this.ucPatientInfo.SetCustomer(e.Result);
                this.ucPatientInfo.SetCustomerLanguage(e.Result);
                // Recent locations are loaded only while the trip detail is visible.
                if (_bTripDetailVisible)
                {
                    SetCustRecentLocs();
                }

                // Every trip of this customer in the full list is shown in bold, and all other
                // trips in normal weight.
                foreach (SchTrip trip in _allTrips)
                {
                    trip.FntWeight = trip.TripCustomer.CustomerId == e.Result.CustomerId ? "Bold" : "Normal";
                }

            }
        }

        /// <summary>
        /// After the space-type update finishes, the dropoff is given the pickup's space type so
        /// both events of the current trip match.
        /// </summary>
        private void updateSpaceTypeClient_UpdateTripFieldCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            var curTrip = (SchTrip)this.DataContext;
            curTrip.DropoffEvent.SpaceType = curTrip.PickupEvent.SpaceType;
        }

        /// <summary>
        /// Sends the trip's whole charge list to the service as a new ObservableCollection, along
        /// with the user's email. The wait cursor set here is restored in
        /// client_SaveTripChargesCompleted.
        /// </summary>
        protected void UpdateSchTripCharges(SchTrip selTrip)
        {
            var client = ((App)Application.Current).GetSVServiceClient();
            client.SaveTripChargesCompleted += client_SaveTripChargesCompleted;
            client.SaveTripChargesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selTrip.TripGUID,
                new ObservableCollection<TripCharge>(selTrip.TripCharges), ((App)Application.Current).User.Email);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// A non-recurring trip just gets the arrow cursor back. For a selected recurring trip, the
        /// recurring trips are requested again so the saved charges show up there.
        /// </summary>
        private void client_SaveTripChargesCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {

            if (_bSelectedRecurringTrip)
            {
                var curTrip = (SchTrip)this.DataContext;
                var serviceClient = ((App)Application.Current).GetSVServiceClient();
                serviceClient.GetRecurringSchTripsCompleted += serviceClient_GetRecurringSchTripsCompleted;
                string WCFToken = ((App)Application.Current).WCFToken;
                int SVClientId = ((App)Application.Current).User.SVClientId;
                // The requested range runs from the day before today to 45 days after it, which is
                // 47 days inclusive. Both dates are sent as short date strings in the current
                // culture.
                string fromDate = DateTime.Today.AddDays(-1.0).ToShortDateString();
                string toDate = DateTime.Today.AddDays(45.0).ToShortDateString();
                serviceClient.GetRecurringSchTripsAsync(WCFToken, SVClientId, fromDate, toDate, curTrip.PickupEvent.RecurringParentId, curTrip.DropoffEvent.RecurringParentId, ((App)Application.Current).User.Email, true);
            }
            else
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Replaces every charge tab with one ChargeControl per trip and returns the first trip. An
        /// empty list leaves the existing tabs alone and returns null. _bIgnoreEventChanges is held
        /// for the whole build, so total-change events raised during setup are not saved.
        /// </summary>
        private SchTrip CreateChargeTabItems(List<SchTrip> tripList)
        {
            SchTrip rtnTrip = null;
            _bIgnoreEventChanges = true;
            if (tripList.Count > 0)
            {

                this.tabControlCharges.Items.Clear();
                foreach (SchTrip schTrip in tripList)
                {
                    if (rtnTrip == null)
                    {
                        rtnTrip = schTrip;
                    }
                    var cc = new ChargeControl();
                    // datePickerFromDate must have a selected date, because .Value throws when it
                    // is null.
                    cc.DateToUseForCalendarTrip = this.datePickerFromDate.SelectedDate.Value.Date;

                    cc.OnNoChangeAccessMessage += cc_OnNoChangeAccessMessage;
                    cc.OnUpdatingChargesBegin += cc_OnUpdatingChargesBegin;
                    cc.OnUpdatingChargesEnd += cc_OnUpdatingChargesEnd;
                    cc.OnTotalChargeChange += cc_OnTotalChargeChange;
                    cc.OnInitialGetCharges += Cc_OnInitialGetCharges;
                    #region Allow Update Charge
                    // When ChargeControlAllowUpdate is set, the space and location controls stay
                    // locked until the control's lock event unlocks them. Otherwise they are
                    // editable from the start.
                    if (((App)Application.Current).ChargeControlAllowUpdate)
                    {
                        cc.OnLockChargeChanged += Cc_OnLockChargeChanged;
                        this.cboSpace.IsEnabled = false;
                        this.tbSpaeTypeLabel.Visibility = Visibility.Visible;
                        this.btnReverseLocs.Visibility = 
                        this.tbCurrentLocName.Visibility = this.cboRecentLocs.Visibility = this.tbCommonLocations.Visibility = this.btnPickupOrDropoff.Visibility = this.stackPanelLocLookUp.Visibility = Visibility.Hidden;
                        tbRecentLocations.Text = "Click Allow Update in Charge Section to edit Address";
                        tbRecentLocations.FontWeight = FontWeights.Bold;
                    }
                    else
                    {
                        this.tbSpaeTypeLabel.Visibility = Visibility.Hidden;
                        this.cboSpace.IsEnabled = true;
                        this.btnReverseLocs.Visibility = 
                        this.tbCurrentLocName.Visibility = this.cboRecentLocs.Visibility = this.tbCommonLocations.Visibility = this.btnPickupOrDropoff.Visibility = this.stackPanelLocLookUp.Visibility = Visibility.Visible;
                        tbRecentLocations.Text = "Recent Locations";
                    }
                    #endregion
                    // DataContext is set before SetupForCharges so that the setup reads this trip.
                    cc.DataContext = schTrip;

                    SetTripDetailBackGround();

                    cc.SetupForCharges();
                    TabItem ti = new TabItem();
                    // The tab header combines trip type, date and pickup time, for example "Appt
                    // <short date> 9:30 AM". A trip whose ServiceDate equals _nullDate gets
                    // "Calendar" in place of the date, as in "Return Calendar 2:00 PM".
                    var fromTime = schTrip.PickupEvent.ReqTime.HasValue ? schTrip.PickupEvent.ReqTime.Value.ToShortTimeString() : string.Empty;
                    var calendarTime = fromTime;
                    if (schTrip.ServiceDate != _nullDate)
                    {
                        ti.Header = (schTrip.TheTripType == RunEventEnum.TripType.Appointment ? "Appt" : "Return") + " " + schTrip.ServiceDate.ToShortDateString() + " " + fromTime;
                    }
                    else
                    {
                        ti.Header = (schTrip.TheTripType == RunEventEnum.TripType.Appointment ? "Appt" : "Return") + " " + "Calendar" + " " + calendarTime;
                    }

                    ti.Content = cc;
                    this.tabControlCharges.Items.Add(ti);

                    // These three handlers are added after the tab is in the control. Each one
                    // forwards a change from this leg to the other tabs.
                    cc.OnFundingSourceChange += cc_OnFundingSourceChange;
                    cc.OnDistCalcMethodChange += Cc_OnDistCalcMethodChange;
                    cc.OnDistanceManuallyChanged += Cc_OnDistanceManuallyChanged;
                }
                this.tabControlCharges.SelectedIndex = 0;
            }

            foreach (var tab in this.tabControlCharges.Items)
            {
                var cc = (ChargeControl)((TabItem)tab).Content;
                SchTrip trip = (SchTrip)cc.DataContext;
            }

            _bIgnoreEventChanges = false;

            return rtnTrip;
        }

        /// <summary>
        /// The sender is a boxed bool. True unlocks the location and space controls, and false
        /// locks them again and shows the bold hint. The work is queued on the page's dispatcher.
        /// </summary>
        private void Cc_OnLockChargeChanged(object sender)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                var isChecked = (bool)sender;
                this.tbCurrentLocName.Visibility = this.cboRecentLocs.Visibility = this.tbCommonLocations.Visibility = this.btnPickupOrDropoff.Visibility = this.btnReverseLocs.Visibility = this.stackPanelLocLookUp.Visibility = isChecked ? Visibility.Visible : Visibility.Hidden;
                this.cboSpace.IsEnabled = isChecked;
                this.tbSpaeTypeLabel.Visibility = isChecked ? Visibility.Hidden : Visibility.Visible;
                if (isChecked)
                {
                    tbRecentLocations.Text = "Recent Locations";
                }
                else
                {
                    tbRecentLocations.Text = "Click Allow Update in Charge Section to edit Address";
                    tbRecentLocations.FontWeight = FontWeights.Bold;
                }
            }));
        }

        /// <summary>
        /// When the trip that loaded its charges is the recurring copy (same TripGUID), its charges
        /// are copied field by field into new TripCharge objects. Later edits to the trip's charges
        /// then do not change the copy.
        /// </summary>
        private void Cc_OnInitialGetCharges(object sender)
        {
            SchTrip trip = (SchTrip)((ChargeControl)sender).DataContext;
            if (_recurringTripCopy != null && _recurringTripCopy.TripGUID == trip.TripGUID)
            {
                _recurringTripCopy.TripCharges = new ObservableCollection<TripCharge>();
                foreach (var item in trip.TripCharges)
                {
                    _recurringTripCopy.TripCharges.Add(new TripCharge { AuthNo = item.AuthNo, ExtAmount = item.ExtAmount, BillingItemId = item.BillingItemId, Description = item.Description, FreeQty = item.FreeQty, FundingSourceBillingId = item.FundingSourceBillingId, FundingSourceId = item.FundingSourceId, IsCopay = item.IsCopay, MileagePrecision = item.MileagePrecision, Modifier = item.Modifier, Modifier1 = item.Modifier1, ProcedureCode = item.ProcedureCode, Qty = item.Qty, Rate = item.Rate, TripChargeId = item.TripChargeId, TripGUID = item.TripGUID, Unit = item.Unit });
                }
            }
        }

        /// <summary>
        /// While the detail is visible, the sender trip's ImportedDistance is pushed to every other
        /// tab. The tabs are compared by object reference, so the sender's own tab is skipped.
        /// </summary>
        private void Cc_OnDistanceManuallyChanged(object sender)
        {
            if (_bTripDetailVisible)
            {
                SchTrip curTrip = (SchTrip)((ChargeControl)sender).DataContext;
                var distance = curTrip.ImportedDistance;

                foreach (var tab in this.tabControlCharges.Items)
                {
                    ChargeControl cc = (ChargeControl)((TabItem)tab).Content;
                    SchTrip trip = (SchTrip)cc.DataContext;
                    if (trip != curTrip)
                    {
                        cc.UpdateReturnTripDistance(distance);
                    }
                }
            }

        }

        /// <summary>
        /// A change of distance method on one leg makes every other tab recalculate its charges.
        /// This happens only while the detail is visible.
        /// </summary>
        private void Cc_OnDistCalcMethodChange(object sender)
        {
            if (_bTripDetailVisible)
            {
                SchTrip curTrip = (SchTrip)((ChargeControl)sender).DataContext;
                foreach (var tab in this.tabControlCharges.Items)
                {
                    ChargeControl cc = (ChargeControl)((TabItem)tab).Content;
                    SchTrip trip = (SchTrip)cc.DataContext;
                    if (trip != curTrip)
                    {
                        cc.RecalcCharges();
                    }
                }
            }
        }

        /// <summary>
        /// The funding source chosen on one leg is selected on every other tab, so all legs share
        /// it.
        /// </summary>
        private void cc_OnFundingSourceChange(object sender)
        {
            if (_bTripDetailVisible)
            {
                SchTrip curTrip = (SchTrip)((ChargeControl)sender).DataContext;
                foreach (TabItem tab in this.tabControlCharges.Items)
                {
                    ChargeControl cc = (ChargeControl)tab.Content;
                    SchTrip trip = (SchTrip)cc.DataContext;
                    if (trip != curTrip)
                    {
                        cc.ChangeFundingSourceSelection(curTrip.FundingSourceId);
                    }
                }
            }
        }

        private void cc_OnNoChangeAccessMessage(object sender)
        {
            if (_bTripDetailVisible)
            {
                System.Windows.MessageBox.Show("Admin rights required to change charge.");
            }
        }

        /// <summary>
        /// Sets all six save buttons to one state on the page's dispatcher. Any exception,
        /// including one from the dispatcher operation, is swallowed.
        /// </summary>
        private async void SetEnableOfSaveButtons(bool enable)
        {
            try
            {
                await this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.btnSaveTrip5.IsEnabled = this.btnSaveTrip4.IsEnabled = this.btnSaveTrip3.IsEnabled = this.btnSaveTrip2.IsEnabled = this.btnSaveTrip1.IsEnabled =
                        this.btnSaveTrip.IsEnabled = enable;
                }));
            }
            catch { };


        }

        /// <summary>
        /// Together with cc_OnUpdatingChargesBegin, this keeps saving disabled from the start of a
        /// charge recalculation until it ends.
        /// </summary>
        private void cc_OnUpdatingChargesEnd(object sender)
        {
            SetEnableOfSaveButtons(true);
        }

        private void cc_OnUpdatingChargesBegin(object sender)
        {
            SetEnableOfSaveButtons(false);
        }

        /// <summary>
        /// A charge total is saved only when events are not suppressed, the page's trip is saved
        /// (non-empty GUID) and the control has finished initializing. It is also sent only if it
        /// differs from the stored TripCharge, so an unchanged total makes no service call.
        /// UpdateTotalCharge runs in every case.
        /// </summary>
        private void cc_OnTotalChargeChange(object chargeControl)
        {
            if (!_bIgnoreEventChanges && this.DataContext != null && ((SchTrip)this.DataContext).TripGUID != Guid.Empty && ((ChargeControl)chargeControl).InitComplete)
            {
                var trip = (SchTrip)((ChargeControl)chargeControl).DataContext;
                if (trip.TripCharge != ((ChargeControl)chargeControl).ChargeTotal)
                {
                    trip.TripCharge = ((ChargeControl)chargeControl).ChargeTotal;
                    UpdateSchTripCharges(trip);
                }
            }
            UpdateTotalCharge();
        }
    }
}
