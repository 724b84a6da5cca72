/*
 * Sets up and drives the trip booking page: LoadIt and NavAction prepare its panels and storyboard
 * handlers, read pickup-time settings from the App, and start a 60-second auto-refresh timer. A
 * passenger hint search fills the passenger lookup box, filtered by funding source for non-admin
 * users. Picking a passenger requests the full record asynchronously, and LoadCustomer puts it
 * into the patient info control and may reload trips or start a new trip. Edits to the shared
 * space-type counts are copied into the SchTrip held in DataContext. Shared flags such as
 * _bTripDetailVisible and _bForceGridRefresh pass state between the animation handlers, the timer
 * and GetSchTrips.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.ServiceModel.Channels;
using System.Windows.Threading;
using SchAlgoLib.Model;
using CymeVel.Model;
using IronXL;
using SchAlgoLib;
using System.Deployment.Application;


namespace CymeVel.Views
{
    public partial class Home2 : Page
    {
        #region Initializers

        /// <summary>
        /// Init ui elements.
        /// </summary>
        protected void LoadIt()
        {
            // The ride status panel starts collapsed and transparent; rideStatusControl_OnDone
            // collapses it again and restores the main grid.
            gridRideStat.Visibility = Visibility.Collapsed;
            gridRideStat.Opacity = 0;

            // When the ride status control raises Done, rideStatusControl_OnDone turns the
            // new-trip, will-call and new-patient controls and the passenger lookup back on.
            rideStatusControl.OnDone += new User_Controls.DALRORIXTripControl.Done(rideStatusControl_OnDone);

            // Each shared NSpaceTypeCount reports its edits to spaceTypeCount_PropertyChanged,
            // which copies them into the current trip; when the list is null, no handlers are
            // attached and a message box is shown instead.
            if (((App)Application.Current).SpaceTypeCountList != null)
            {
                foreach (NSpaceTypeCount sc in ((App)Application.Current).SpaceTypeCountList)
                {
                    sc.PropertyChanged += spaceTypeCount_PropertyChanged;
                }
            }
            else
            {
                MessageBox.Show("Space Type Count List is null");
            }

            // grid1 starts visible and grid0 hidden; the import storyboards' Completed handlers
            // collapse whichever grid has just faded out.
            grid0.Visibility = Visibility.Collapsed;
            grid0.Opacity = 0;
            grid1.Opacity = 1;
            grid1.Visibility = Visibility.Visible;

            StoryboardImportFadeIn.Completed += StoryboardImportFadeIn_Completed;
            StoryboardImportFadeOut.Completed += StoryboardImportFadeOut_Completed;

            // The grid shows only active space types and hides the "[BRK]" entry. The grid is
            // left unbound when SpaceTypeCountList is null.
            if (((App)Application.Current).SpaceTypeCountList != null)
                dgAdditionalSpaces.ItemsSource = ((App)Application.Current).SpaceTypeCountList.Where(s => !s.SpaceType.SpaceType.Equals("[BRK]") && !s.SpaceType.Inactive);
            _bIgnoreDateChange = true;
            _bIgnoreDateChange = false;

            // The top row starts at 365 px and the trip detail row at zero height;
            // StoryboardTripDetailFadeIn_Completed later raises the top row to 510 px.
            rowTopMain.Height = new GridLength(365);
            rowTripDetail.Height = new GridLength(0);
            textBoxTripCount.Text = string.Empty;

            borderCalendarTrip.Opacity = 0;
            borderCalendarTrip.Visibility = Visibility.Collapsed;

            // The charges panel is hidden and its column given zero width, so it takes no layout
            // space.
            gridCharges.Visibility = System.Windows.Visibility.Collapsed;
            colCharges.Width = new GridLength(0);

            // "Both" has a null TripType and "Dry Run" sets IsDryRun rather than a TripType, so
            // the selected filter is told apart by both fields.
            List<TripTypeSelect> tripTypes = new List<TripTypeSelect>();
            tripTypes.Add(new TripTypeSelect() { Description = "Both", TripType = null });
            tripTypes.Add(new TripTypeSelect() { Description = "Appointment", TripType = SchAlgoLib.Model.RunEventEnum.TripType.Appointment });
            tripTypes.Add(new TripTypeSelect() { Description = "Return", TripType = SchAlgoLib.Model.RunEventEnum.TripType.Return });
            tripTypes.Add(new TripTypeSelect() { Description = "Dry Run", IsDryRun = true });
            cboTripType.ItemsSource = tripTypes;

            SVServiceReference2.Setting1 setting;
            // Single throws when the setting is missing or appears more than once, so each of the
            // five settings read here must be present exactly once in App.Settings or LoadIt
            // fails.
            setting = ((App)Application.Current).Settings.Where((x) => x.Type == "PickupTimeCalcMode").Single();
            // "N/A" and "StaticValue" both become StaticValue, and any other value except
            // CalculateValue warns and falls back to StaticValue, so the stored mode is only ever
            // one of those two.
            if (setting.Value == "N/A" || setting.Value == "StaticValue")
            {
                _settingPickupTimeCalcMode = new SVServiceReference2.Setting1() { Type = "PickupTimeCalcMode", Description = setting.Description, Value = "StaticValue" };
            }
            else if (setting.Value == "CalculateValue")
            {
                _settingPickupTimeCalcMode = new SVServiceReference2.Setting1() { Type = "PickupTimeCalcMode", Description = setting.Description, Value = setting.Value };
            }
            else
            {
                MessageBox.Show("Unknown pickup time cal mode:" + setting.Value);
                _settingPickupTimeCalcMode = new SVServiceReference2.Setting1() { Type = "PickupTimeCalcMode", Description = setting.Description, Value = "StaticValue" };
            }

            // An offset of "N/A" becomes "60"; any other value is kept as the raw string without
            // parsing, so "45" stays "45".
            setting = ((App)Application.Current).Settings.Where((x) => x.Type == "ReqPickupTimeOffsetMinutes").Single();
            _settingPickupTimeOffsetMinutes = new SVServiceReference2.Setting1 { Description = setting.Description, Type = "ReqPickupTimeOffsetMinutes", Value = ((setting.Value == "N/A") ? "60" : setting.Value) };

            setting = ((App)Application.Current).Settings.Where((x) => x.Type == "ReturnTripTimeOffsetMinutes").Single();
            _settingReturnTimeOffsetMinutes = new SVServiceReference2.Setting1 { Description = setting.Description, Type = "ReturnTripTimeOffsetMinutes", Value = ((setting.Value == "N/A") ? "60" : setting.Value) };

            setting = ((App)Application.Current).Settings.Where((x) => x.Type == "WillCallReqTimeOffset").Single();
            _settingWillCallReqTimeOffset = new SVServiceReference2.Setting1 { Description = setting.Description, Type = "ReturnTripTimeOffsetMinutes", Value = ((setting.Value == "N/A") ? "60" : setting.Value) };

            // When the value does not parse as an int, TryParse leaves 0 and the normalization is
            // set to 1, e.g. "N/A" or "1.5" both give 1.
            setting = ((App)Application.Current).Settings.Where((x) => x.Type == "RoutedDistanceNormalization").Single();
            if (int.TryParse(setting.Value, out _RoutedDistanceNormalization))
            {
            }
            else
            {
                _RoutedDistanceNormalization = 1;
            }

            // The timer ticks on the UI dispatcher, so its handler can touch controls directly; it
            // only reloads when the refresh panel is visible, same-day auto-refresh is checked and
            // no trip detail is open.
            _timerAutoRefresh = new DispatcherTimer();
            _timerAutoRefresh.Interval = TimeSpan.FromSeconds(60);
            _timerAutoRefresh.Tick += _timerAutoRefresh_Tick;
            _timerAutoRefresh.Start();
        }

        #endregion

        private void rideStatusControl_OnWillCallUpdate(object sender)
        {
            // The sender is the updated trip. It is matched by TripGUID against the collection
            // underlying dgAllTrips, which must be a ListCollectionView over an IList<SchTrip>, or
            // the cast throws.
            SchTrip updatedTrip = (SchTrip)sender;
            if (updatedTrip != null)
            {
                SchTrip tripToUpdate = (from x in (((ListCollectionView)dgAllTrips.ItemsSource).SourceCollection as IList<SchTrip>) where x.TripGUID.Equals(updatedTrip.TripGUID) select x).FirstOrDefault();
                if (tripToUpdate != null)
                {
                    // The grid's copy gets the new requested time as both its earliest pickup and
                    // its requested time, and is marked as a former will-call.
                    tripToUpdate.PickupEvent.NoSoonerThan = tripToUpdate.PickupEvent.ReqTime = updatedTrip.PickupEvent.ReqTime;
                    tripToUpdate.WillCallStat = SchTrip.WillCallStatus.WasWillCall;
                }
            }
        }

        private void rideStatusControl_OnDone(object sender)
        {
            btnNewTrip.Visibility = Visibility.Visible;
            btnWillCall.IsEnabled = true;
            btnNewPatient.IsEnabled = true;
            autoCustLookup.IsEnabled = true;
            grid1.Visibility = Visibility.Visible;
            gridRideStat.Visibility = Visibility.Collapsed;
        }

        private void StoryboardRideStatOut_Completed(object sender, EventArgs e)
        {
            // The handler unsubscribes itself, so each subscription fires only once.
            StoryboardRideStatOut.Completed -= StoryboardRideStatOut_Completed;
            gridRideStat.Visibility = Visibility.Collapsed;
        }

        private void _timerAutoRefresh_Tick(object sender, EventArgs e)
        {
            if (stackPanelRefresh.Visibility == Visibility.Visible)
            {
                if (checkBoxSameDayAutoRefresh.IsChecked.HasValue && checkBoxSameDayAutoRefresh.IsChecked.Value)
                {
                    if (!_bTripDetailVisible)
                    {
                        // The forced-refresh flag is set before GetSchTrips, which reads it during
                        // the reload.
                        _bForceGridRefresh = true;
                        GetSchTrips();
                    }
                }
            }
        }

        private void StoryboardImportFadeOut_Completed(object sender, EventArgs e)
        {
            // After the import view fades out, trips are reloaded with the same forced flag before
            // grid0 is collapsed.
            _bForceGridRefresh = true;
            GetSchTrips();
            grid0.Visibility = Visibility.Collapsed;
        }

        private void StoryboardImportFadeIn_Completed(object sender, EventArgs e)
        {
            grid1.Visibility = Visibility.Collapsed;
        }

        private void spaceTypeCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Copies one edited NSpaceTypeCount into the trip's SpaceCountList, matched by
            // SpaceType code. If the trip holds type A with count 1, setting A to 2 updates it,
            // setting it to 0 removes it, and a new type B with 3 is added as a fresh copy. The
            // passenger summary is then rebuilt.
            try
            {
                // A null DataContext returns with nothing changed. A DataContext that is not a
                // SchTrip throws, and the outer catch ends the handler.
                SchTrip trip = (SchTrip)DataContext;
                if (trip == null)
                    return;

                int numAdditionalPassengers;

                if (!_bIgnoreSpaceTypeCountPropertyChange && trip != null)
                {
                    NSpaceTypeCount spaceTypeCount = (NSpaceTypeCount)sender;
                    bool listCreated = false;

                    if (trip.SpaceCountList == null)
                    {
                        // A new NSpaceTypeCount and NSpaceType are built from the sender's values,
                        // so the trip's list holds its own copies rather than the shared page
                        // objects.
                        if (spaceTypeCount != null && spaceTypeCount.Count != null && spaceTypeCount.Count > 0)
                        {
                            trip.SpaceCountList = new List<ISpaceTypeCount>();
                            trip.SpaceCountList.Add(new NSpaceTypeCount { Count = spaceTypeCount.Count.Value, SpaceType = new NSpaceType { SpaceType = spaceTypeCount.SpaceType.SpaceType, Description = spaceTypeCount.SpaceType.Description } });
                            listCreated = true;
                        }
                    }

                    if (!listCreated)
                    {
                        int spaceIndex;
                        // The loop stops at the first entry with the same code. A null, zero or
                        // negative count removes that entry; a positive count overwrites it.
                        for (spaceIndex = 0; spaceIndex < trip.SpaceCountList.Count; spaceIndex++)
                        {
                            if (trip.SpaceCountList[spaceIndex].SpaceType.SpaceType == spaceTypeCount.SpaceType.SpaceType)
                            {
                                if (spaceTypeCount.Count != null && spaceTypeCount.Count > 0)
                                {
                                    trip.SpaceCountList[spaceIndex].Count = spaceTypeCount.Count.Value;
                                }
                                else
                                {
                                    trip.SpaceCountList.RemoveAt(spaceIndex);
                                }
                                break;
                            }
                        }

                        // spaceIndex equals Count only when no entry matched, so a positive count is added
                        // as a new entry. After a RemoveAt, spaceIndex may also equal the shorter Count,
                        // but the count is not positive then, so nothing is added.
                        if (spaceIndex == trip.SpaceCountList.Count && spaceTypeCount != null)
                        {
                            if (spaceTypeCount.Count != null && spaceTypeCount.Count > 0)
                            {
                                trip.SpaceCountList.Add(new NSpaceTypeCount { Count = spaceTypeCount.Count.Value, SpaceType = new NSpaceType { SpaceType = spaceTypeCount.SpaceType.SpaceType, Description = spaceTypeCount.SpaceType.Description } });
                            }
                        }
                    }
                }

                // The schedule-change flag is set unless _bIgnoreSchRelatedChanges is on, even
                // when _bIgnoreSpaceTypeCountPropertyChange skipped the list edit above.
                if (!_bIgnoreSchRelatedChanges)
                {
                    _scheduleRelatedChangeMade = true;
                }

                // The summary string and count are rebuilt from the whole list; a total of zero is
                // stored as null rather than 0.
                trip.AdditionalPassengers = SchTrip.CreateAdditionalPassengersString(trip.SpaceCountList, out numAdditionalPassengers);
                if (numAdditionalPassengers > 0)
                {
                    trip.NumAdditionalPassengers = numAdditionalPassengers;
                }
                else
                {
                    trip.NumAdditionalPassengers = null;
                }
            }
            catch (Exception x)
            {

            }
        }

        #region Nav Actions

        /// <summary>
        /// Nav action of page.
        /// </summary>
        protected void NavAction()
        {
            // The calendar trip-history label is shown only to admins.
            this._textBlockCalendarTripHistorLabel.Visibility = App.Current.IsAdmin ? Visibility.Visible : Visibility.Collapsed;

            this.borderNewLocChooseAddress.Visibility = this.borderNewLoc.Visibility = Visibility.Collapsed;
            borderCommonLocs.Visibility = Visibility.Visible;

            borderNewLoc.Opacity = 0;

            // These handlers finish each animation by setting visibility, focus or layout once its
            // storyboard completes.
            StoryboardCalendarIn.Completed += StoryboardCalendarIn_Completed;
            StoryboardLoad.Completed += StoryboardLoad_Completed;
            StoryboardMapSlideOut.Completed += StoryboardMapSlideOut_Completed;
            StoryboardFadeInNewLoc.Completed += StoryboardFadeInNewCommonLoc_Completed;
            StoryboardTripDetailFadeOut.Completed += StoryboardTripDetailFadeOut_Completed;
            StoryboardTripDetailFadeIn.Completed += StoryboardTripDetailFadeIn_Completed;
            StoryboardFadeOutNewLoc.Completed += StoryboardFadeOutNewLoc_Completed;
            StoryboardCalendarOut.Completed += StoryboardCalendarOut_Completed;
            StoryboardDataGridFadeIn.Completed += StoryboardDataGridFadeIn_Completed;

            this.btnWillCall.Visibility = borderNewTripButton.Visibility = Visibility.Collapsed;

            checkBoxShowCharges1.Visibility = btnUndoTripCreation.Visibility = Visibility.Collapsed;

            tabControlTripDetail.Opacity = 0;

            // The calendar reopens on the date kept in App.HomePageSelectedDate.
            calendarTripDate.SelectedDate = ((App)Application.Current).HomePageSelectedDate;


            // With DataContext cleared, no trip is loaded and spaceTypeCount_PropertyChanged
            // returns early until one is set.
            this.DataContext = null;

            SetTripDetailBackGround();

            UpdateLocLabel();

            gridCharges.Visibility = System.Windows.Visibility.Collapsed;
            colCharges.Width = new GridLength(0);

            // The total-charge panel is hidden for users whose HideChargeInfo is set.
            this.stackPanelTotalCharge.Visibility = ((App)Application.Current).User.HideChargeInfo ? Visibility.Collapsed : Visibility.Visible;

            SetupForNewCustomer();
        }

        private void StoryboardDataGridFadeIn_Completed(object sender, EventArgs e)
        {
            // Once the grid has faded in, the selected trip is scrolled into view, anchored on the
            // first column.
            if (dgAllTrips.SelectedItem != null)
            {
                dgAllTrips.ScrollIntoView(dgAllTrips.SelectedItem, dgAllTrips.Columns[0]);
            }
        }

        private void StoryboardCalendarIn_Completed(object sender, EventArgs e)
        {
            borderCalendarTrip.Visibility = Visibility.Collapsed;
        }

        private void StoryboardCalendarOut_Completed(object sender, EventArgs e)
        {
            borderCalendarTrip.Visibility = Visibility.Visible;

            var curTrip = (SchTrip)DataContext;

            try
            {
                // The trip counts as indefinite when ToDate falls on DateTime.MaxValue's date;
                // comparing short date strings ignores the time part. The to-date picker is
                // enabled only otherwise. A null trip or ToDate throws, and the catch leaves both
                // controls as they were.
                checkBoxSubIndefinite.IsChecked = curTrip.ToDate.Value.ToShortDateString() == DateTime.MaxValue.ToShortDateString();

                datePickerSubToDate.IsEnabled = (curTrip.ToDate.Value.ToShortDateString() != DateTime.MaxValue.ToShortDateString());
            }
            catch (Exception x)
            {
            }
        }

        private void StoryboardFadeOutNewLoc_Completed(object sender, EventArgs e)
        {
            // The common-location lookup is cleared as the new-location form fades out.
            this.autoCommonLocLookup.Text = string.Empty;
            this.autoCommonLocLookup.ItemsSource = null;
            this.borderNewLoc.Visibility = Visibility.Collapsed;
        }

        private void StoryboardFadeInNewCommonLoc_Completed(object sender, EventArgs e)
        {
            // The trip detail and return-time panels are hidden and every new-location field is
            // emptied before focus moves to the address box.
            this.stackPanelTripDetailTop.Visibility = Visibility.Collapsed;
            this.stackPanelReturnTripTime.Visibility = Visibility.Collapsed;
            this.stackPanelReturnTime.Visibility = Visibility.Collapsed;
            this.btnSaveNewCommonLoc1.Visibility = Visibility.Collapsed;
            this.borderCommonLocs.Visibility = Visibility.Collapsed;
            this._checkBoxOverrideAddress.IsChecked = false;
            this.tbNewLocAddressZip.Text = this.tbNewLocPhone.Text = this.tbNewLocAddressState.Text = this.tbNewLocAddressCity.Text = this.tbNewLocAddress.Text = this.tbNewLocName.Text = string.Empty;
            this.tbNewLocAddress.Focus();
        }



        private void StoryboardTripDetailFadeIn_Completed(object sender, EventArgs e)
        {
            // Once trip detail has faded in, the undo and charges controls appear and the top row
            // grows to 510 px.
            checkBoxShowCharges1.Visibility = btnUndoTripCreation.Visibility = Visibility.Visible;
            rowTopMain.Height = new GridLength(510);

            SchTrip trip = (SchTrip)this.DataContext;

            try
            {
                StoryboardDataGridFadeIn.Begin();
                border.Visibility = Visibility.Collapsed;
                // _bTripDetailVisible makes the timer skip auto-refresh, and makes LoadCustomer
                // start a new trip for the selected passenger.
                _bTripDetailVisible = true;
            }
            catch (Exception x)
            {
            }
        }

        #endregion

        #region Event Handlers

        private void client_GetCustomersWithHintCompleted(object sender, SVServiceReference.GetCustomersWithHintCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;

            try
            {
                // For a non-admin user with funding source IDs, only customers whose
                // FundingSourceId is in that list are kept; customers without one are dropped.
                // With IDs {3, 7}, customers with 3, 5 and null leave only the one with 3.
                List<SVModel.Customer> customers = e.Result.ToList();
                
                autoCustLookup.ItemsSource = null;

                if (!App.Current.IsAdmin)
                {
                    if (App.Current.User.FundingSourceIds != null && App.Current.User.FundingSourceIds.Count > 0)
                    {
                        customers = e.Result.Where((x) => x.FundingSourceId.HasValue && ((App)Application.Current).User.FundingSourceIds.Contains(x.FundingSourceId.Value)).ToList();
                    }
                }

                bool bClear = true;

                // Only the trimmed text before the first comma is used, e.g. "Smith, John" gives
                // "Smith". Split always returns at least one element.
                string[] hintParts = autoCustLookup.Text.Split(',');

                string firstPart = string.Empty;

                if (hintParts.Length >= 1)
                {
                    firstPart = hintParts[0].Trim();
                }

                // Any non-empty result is bound and its count shown in parentheses, e.g. "(4)".
                // bClear stays true only when no customers remain.
                if (customers.Count > 0)
                {
                    if (firstPart.StartsWith("#"))
                    {
                        if (customers[0].ClientCode.StartsWith(firstPart.Substring(1).ToUpper()))
                        {
                            autoCustLookup.ItemsSource = customers;

                            tbNumPatientFound.Text = customers.Count > 0 ? "(" + customers.Count.ToString() + ")" : string.Empty;

                            bClear = false;
                        }
                        else
                        {
                            autoCustLookup.ItemsSource = customers;

                            tbNumPatientFound.Text = customers.Count > 0 ? "(" + customers.Count.ToString() + ")" : string.Empty;

                            bClear = false;
                        }
                    }
                    else
                    {
                        autoCustLookup.ItemsSource = customers;

                        tbNumPatientFound.Text = customers.Count > 0 ? "(" + customers.Count.ToString() + ")" : string.Empty;

                        bClear = false;
                    }
                }

                if (bClear)
                {
                    autoCustLookup.ItemsSource = null;
                    tbNumPatientFound.Text = string.Empty;
                }

                // The dropdown opens only when at least one customer remains after filtering.
                autoCustLookup.IsDropDownOpen = customers.Count > 0;
            }
            catch (Exception x)
            {
            }
        }

        private void autoCustLookup_TextChanged(object sender, RoutedEventArgs e)
        {
        }

        private void autoCustLookup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.autoCustLookup.IsEnabled && autoCustLookup.SelectedItem != null)
            {
                // Once _selectionChangedFired is set, later selection changes return here without
                // sending another request.
                if (_selectionChangedFired)
                    return;

                _selectionChangedFired = true;

                CymeVel.SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                SVModel.Customer cust = (SVModel.Customer)autoCustLookup.SelectedItem;

                // Removing before adding leaves a single subscription, so a reused client does not
                // run the handler twice.
                client.GetCustomerFromMRMSByIdCompleted -= Client_GetCustomerFromMRMSByIdCompleted;
                client.GetCustomerFromMRMSByIdCompleted += Client_GetCustomerFromMRMSByIdCompleted;

                this.Cursor = System.Windows.Input.Cursors.Wait;
                client.GetCustomerFromMRMSByIdAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, cust.CustomerId);
            }
        }

        private void Client_GetCustomerFromMRMSByIdCompleted(object sender, SVServiceReference.GetCustomerFromMRMSByIdCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;

            // On success, the full customer record goes to LoadCustomer; on failure, the error
            // message is shown in a message box.
            if (e.Error == null)
            {
                LoadCustomer(e.Result);
            }
            else
            {
                MessageBox.Show(string.Format("Error loading passenger: {0}", e.Error.Message), "Error loading passenger", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void LoadCustomer(SVModel.Customer cust)
        {
            this.btnWillCall.Visibility = borderNewTripButton.Visibility = Visibility.Visible;
            // _bIgnoreEventChanges stays true for the whole load, so change handlers that check it
            // ignore the updates made here.
            _bIgnoreEventChanges = true;
            _curSelectedTripForEdit = null;
            ToolTipService.SetToolTip(btnNewTrip, "New trip for " + cust.NameSummary);
            this.autoCommonLocLookup.Text = string.Empty;
            this.autoCommonLocLookup.ItemsSource = null;

            ucPatientInfo.SetCustomer(cust);
            ucPatientInfo.SetCustomerLanguage(cust);

            // The handler is removed from this customer before being added, so loading the same
            // customer object again does not attach it twice.
            if (mPropertyChangedEventSubscribed)
            {
                cust.PropertyChanged -= cust_PropertyChanged;
            }

            cust.PropertyChanged += cust_PropertyChanged;
            mPropertyChangedEventSubscribed = true;

            // Trips are reloaded only when JustCustomerSelectedOnHome is set. If trip detail is
            // already open, btnNewTrip_Click is called with null arguments to start a new trip for
            // this passenger.
            if (App.Current.JustCustomerSelectedOnHome)
            {
                GetSchTrips();
            }

            if (_bTripDetailVisible)
            {
                btnNewTrip_Click(null, null);
            }

            _bIgnoreEventChanges = false;
        }

        #endregion

        #region Helper Methods

        protected void SetCustRecentLocs()
        {
            CymeVel.SVServiceReference.Service1Client client;
            SVModel.Customer cust;

            client = ((App)Application.Current).GetSVServiceClient();
            // The customer is taken from the patient info control's DataContext, so a passenger
            // must be loaded first.
            cust = ((SVModel.Customer)(this.ucPatientInfo.DataContext));

            client.GetCustomerUniqueTripAddressesCompleted += client_GetCustomerUniqueTripAddressesCompleted;
            // The request covers trip addresses from the last 90 days, with the start date sent as
            // a short date string in the current culture.
            client.GetCustomerUniqueTripAddressesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, cust.CustomerId,
                DateTime.Today.AddDays(-90).ToShortDateString());
        }
        #endregion
    }
}
