/*
 * Drives the unscheduled-trip side of the schedule control: it pins will-call pickups on the map,
 * filters and edits run events, and finds event rows under the pointer for drag and drop.
 * Canceling a trip stores it in _tripToCancel, then either opens one of two turnback controls,
 * whose result handlers read that field back, or confirms and sends the cancel to the service
 * directly. PerformCancel marks the trip canceled at once, and client_CancelTripsCompleted undoes
 * that if the call fails. A Wait cursor marks busy work, and the refresh button does nothing while
 * it is showing.
 */
using Microsoft.Maps.MapControl.WPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CymeVel.Tools;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using System.Windows.Data;
using DataGrid=System.Windows.Controls.DataGrid;
using System.Windows.Controls.Primitives;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for ScheduleControl.xaml
    /// </summary>
    public partial class ScheduleControl : UserControl
    {
        /// <summary>
        /// Filters unscheduled will-call trips, pins their pickups on the given layer, and then
        /// refreshes the unscheduled grid and notifies listeners. A trip counts as will-call here
        /// only if it has no run, is not canceled and is flagged IsWillCall.
        /// </summary>
        public void DisplayWillCallOnMap(MapLayer layerToUse)
        {
            // Nothing has been loaded yet, so neither the layer nor the grid is touched.
            if (_allTrips == null)
                return;

            List<SchTrip> willCallTrips;

            // In the dispatch context the trip filter panel's selections narrow the list further;
            // any other context shows every unscheduled, uncanceled will-call trip.
            if (_context == Context.Dispatch)
            {
                // A trip's pickup space type must be among the checked ones, so with no space type
                // checked no trip is pinned.
                var selectedSpaceTypes = tfHolder.SelectedSpaceTypes.Where(x => x.Selected).Select(x => x.SpaceType.SpaceType).Distinct();
                var selectedFundingSources = tfHolder.SelectedFundingSources.Where(x => x.Selected).Select(x => x.FundingSource.FundingSourceId).Distinct();
                // An empty Other selection means no filtering on that field: with nothing checked
                // Count() is 0 and every trip passes; with one value checked only trips whose
                // Other equals it pass.
                var selectedTripOther = tfHolder.SelectedTripOther.Where(x => x.Selected).Select(x => x.TripOther.Value).Distinct();
                willCallTrips = _allTrips.Where(willCallTrip => willCallTrip.TripRun == null && !willCallTrip.IsCanceled &&
                    willCallTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall && selectedSpaceTypes.Contains(willCallTrip.PickupEvent.SpaceType)
                    && (willCallTrip.FundingSourceId == 0 || selectedFundingSources.Contains(willCallTrip.FundingSourceId))  // "TripFundingSourceId==0" allows manually entered trips to show up (as they never have a FundingSourceId)
                    && (selectedTripOther.Count() == 0 || selectedTripOther.Contains(willCallTrip.Other))).ToList();
            }
            else
            {
                willCallTrips = _allTrips.Where(willCallTrip => willCallTrip.TripRun == null && !willCallTrip.IsCanceled &&
                    willCallTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall).ToList();
            }

            // One pin per will-call pickup; the trip picked with its Will Call button gets the
            // pickup highlight.
            layerToUse.Children.Clear();
            foreach (var willCallTrip in willCallTrips)
            {
                var pushPin = new Button();
                pushPin.Style = (Style)((App)Application.Current).Resources[willCallTrip.TripGUID == _selectedWillCallTripGUID ? "PickupButton" : "ButtonArrowUp"];
                pushPin.DataContext = willCallTrip;
                ToolTipService.SetToolTip(pushPin, ((App)Application.Current).CreateSchEventToolTip(willCallTrip.PickupEvent, String.Empty, String.Empty));
                pushPin.Height = pushPin.Width = 16;
                // The pin is centered on the pickup coordinates, so its 16-pixel square sits over
                // the point rather than beside it.
                layerToUse.AddChild(pushPin, new Location(willCallTrip.PickupEvent.EventLocation.Latitude, willCallTrip.PickupEvent.EventLocation.Longitude), PositionOrigin.Center);
            }

            // Runs after the pins are placed, so listeners raised through OnShowWillCallClick see
            // the layer already rebuilt.
            UpdateUnschGrid();
            OnShowWillCallClick?.Invoke(this);
        }

        private void btnPickup_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the highlighted pin again clears the selection by setting Guid.Empty;
            // clicking any other pin moves the highlight to it. The whole layer is then redrawn so
            // the old pin loses its pickup style.
            if (_selectedWillCallTripGUID == ((SchTrip)(((Button)sender).DataContext)).TripGUID)
                _selectedWillCallTripGUID = Guid.Empty;
            else
                _selectedWillCallTripGUID = ((SchTrip)(((Button)sender).DataContext)).TripGUID;

            DisplayWillCallOnMap(myMap.MapLayerWillCall);
        }

        private void checkBoxShowWillCall_Unchecked(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues the clearing on the dispatcher, so it runs after the current
            // Unchecked handling returns rather than inside it.
            Dispatcher.BeginInvoke(new Action(() => { ClearDisplayOfWillCalls(); }));
        }

        /// <summary>
        /// Removes every will-call pin, then runs the same grid refresh and notification as
        /// DisplayWillCallOnMap so listeners see the emptied layer.
        /// </summary>
        private void ClearDisplayOfWillCalls()
        {
            this.myMap.MapLayerWillCall.Children.Clear();
            UpdateUnschGrid();
            OnShowWillCallClick?.Invoke(this);
        }

        private void btnFilter_Click(object sender, RoutedEventArgs e)
        {
            // The filter panel starts fully transparent but visible so the storyboard can fade it
            // in; only when the fade completes is the unscheduled grid collapsed beneath it.
            var sb = (Storyboard)Resources["StoryboardFilterFadeIn"];
            sb.Completed += sbFilterFadeIn_Completed;
            _ucTripFilter.Opacity = 0;
            _ucTripFilter.Visibility = Visibility.Visible;
            sb.Begin();
        }

        void sbFilterFadeIn_Completed(object sender, EventArgs e)
        {
            DataGridUnsch.Visibility = Visibility.Collapsed;
        }

        private void btn_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void btn_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the vehicle group rebuilds the run choices.
            BindRunCombo();
        }

        private void buttonRefreshSch_Click(object sender, RoutedEventArgs e)
        {
            // A Wait cursor is set while a cancel or turnback setup is in progress, and a refresh
            // click is ignored until it returns to something else.
            if (this.Cursor == Cursors.Wait) return;

            // Dispatch reloads the schedule itself; every other context hands the refresh to the
            // OnRefreshClick subscriber, and nothing happens if there is none.
            switch (_context)
            {
                case Context.Dispatch:
                    {
                        GetScheduleFromButtonClick();
                        break;
                    }
                default:
                    if (OnRefreshClick != null)
                        OnRefreshClick(this);
                    break;
            }
        }

        private void checkBoxDispayPerformed_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() => { DisplayPerformed(); }));
        }

        /// <summary>
        /// Rebinds the event grid from the run chosen in ComboBoxRun and redraws the map layer;
        /// with no run selected neither changes.
        /// </summary>
        private void DisplayPerformed()
        {
            var _schRun = (SchRun)ComboBoxRun.SelectedItem;
            if (_schRun != null)
            {
                // Canceled events are always hidden. When the Performed box is unchecked only
                // events still missing an arrive or perform time are listed; when it is checked
                // every uncanceled event is listed.
                DataGrid1.ItemsSource = new ListCollectionView(_schRun
                    .Events
                    .Where(x=>x.IsCanceled == false)
                    .Where(x =>
                        (x.ArriveDateTime == null
                        || x.PerformDateTime == null)
                        || checkBoxDispayPerformed.IsChecked == true)
                        .ToList());

                CreateMapLayer(false);
            }
        }

        public bool _ignoreUnschSelectionChange { get; set; }

        #region TripCancel

        #region Reroute

        /// <summary>
        /// Decides from the client's current time and the pickup's requested time whether a
        /// turnback is allowed. A missing ReqTime becomes DateTime.MinValue, whose difference from
        /// now is far negative, so the result is false. The rules below only ever set ret to true,
        /// and on Sunday none of them applies, so Sunday always gives false.
        /// </summary>
        static public bool IsCirculationTurnbackOkay(SchTrip trip)
        {
            bool ret = false;
            DateTime currentDT = UtilTool.NowForClient();

            DateTime tripDT = trip.PickupEvent.ReqTime.GetValueOrDefault();

            //if today is monday-thrusday
            if ((currentDT.DayOfWeek > DayOfWeek.Sunday && currentDT.DayOfWeek <= DayOfWeek.Thursday) 
                && IsNextDay(tripDT, currentDT)
                && currentDT.TimeOfDay < TimeSpan.Parse("15:00:00"))
            {
                // Monday through Thursday before 15:00, a trip dated tomorrow passes once it is at
                // least 24 hours away, so its time of day must be no earlier than now. Example:
                // Monday 10:00 with a Tuesday 11:00 pickup is 25 hours out and returns true; a
                // Tuesday 09:00 pickup is 23 hours out and falls through.
                if (tripDT.Subtract(currentDT).TotalHours >= 24)
                {
                    return true;
                }
            }
                
            //then rule is 24 hours
            if (currentDT.DayOfWeek >= DayOfWeek.Monday && currentDT.DayOfWeek < DayOfWeek.Thursday)
            {
                // Monday to Wednesday, a trip not counted as tomorrow needs 24 hours. From 15:00
                // IsNextDay is false even for tomorrow's trips, so Monday 16:00 with a Tuesday
                // 17:00 pickup (25 hours) passes here, while a next-day trip before 15:00 that
                // failed the first check stays false.
                if (!IsNextDay(tripDT, currentDT) && tripDT.Subtract(currentDT).TotalHours >= 24)
                {
                    ret = true;
                }
            }
            else if (currentDT.DayOfWeek == DayOfWeek.Thursday)
            {
                // Thursday needs 96 hours, Friday 72 and Saturday 48. A trip counted as tomorrow
                // is under 48 hours away and can never meet these, so in effect only the
                // not-tomorrow half can pass. Example: Thursday 14:00 to Monday 14:00 is exactly
                // 96 hours and passes; Monday 13:00 is 95 and fails.
                if ((IsNextDay(tripDT, currentDT) && currentDT.TimeOfDay < TimeSpan.Parse("15:00:00") && tripDT.Subtract(currentDT).TotalHours >= 96)
                    || (!IsNextDay(tripDT, currentDT) && tripDT.Subtract(currentDT).TotalHours >= 96))
                {
                    ret = true;
                }
            }
            else if (currentDT.DayOfWeek == DayOfWeek.Friday)
            {
                // Friday 10:00 to Monday 10:00 is 72 hours and passes; Monday 09:00 is 71 and
                // fails.
                if ((IsNextDay(tripDT, currentDT) && currentDT.TimeOfDay < TimeSpan.Parse("15:00:00") && tripDT.Subtract(currentDT).TotalHours >= 72)
                    || (!IsNextDay(tripDT, currentDT) && tripDT.Subtract(currentDT).TotalHours >= 72))
                {
                    ret = true;
                }
            }
            else if (currentDT.DayOfWeek == DayOfWeek.Saturday)
            {
                // Saturday 10:00 to Monday 10:00 is 48 hours and passes; Monday 09:00 is 47 and
                // fails.
                if ((IsNextDay(tripDT, currentDT) && currentDT.TimeOfDay < TimeSpan.Parse("15:00:00") && tripDT.Subtract(currentDT).TotalHours >= 48)
                    || (!IsNextDay(tripDT, currentDT) && tripDT.Subtract(currentDT).TotalHours >= 48))
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// True only when the trip's calendar date is exactly one day after today's and the current
        /// time is before 15:00; from 15:00 on, tomorrow's trips are treated like any later trip.
        /// Only the dates are subtracted, so the trip's time of day plays no part.
        /// </summary>
        static private bool IsNextDay(DateTime tripDate, DateTime currentDate)
        {
            return ((tripDate.Date - currentDate.Date).TotalDays.Equals(1) && currentDate.TimeOfDay < TimeSpan.Parse("15:00:00")) ? true : false; // this checks if the trip day is 'tomorrow'
        }

        /// <summary>
        /// Routes a cancel request by the trip's funding source, first matching test wins:
        /// UseATMSNewApi of 2, one named brokerage with UseATMSNewApi of 1, or a brokerage listed
        /// in BrokeragesWithCancelReasons opens TurnbackUserControl; otherwise
        /// UtilTool.ShowLogisticareTurnback selects the LogisticareTurnbackUserControl path;
        /// anything else is canceled directly.
        /// </summary>
        private void btnCancelTrip_Click_1(object sender, RoutedEventArgs e)
        {
            var curTrip = ((SchTrip)((Button)sender).DataContext);
            bool useATMSCancelReasons = false;

            if(!String.IsNullOrEmpty(curTrip.FundingSource.Brokerage))
            {
                useATMSCancelReasons = ((App)Application.Current).BrokeragesWithCancelReasons.Contains(curTrip.FundingSource.Brokerage);
            }

            if (curTrip != null && curTrip.TripGUID != System.Guid.Empty)
            {
                // _tripToCancel must be set before either turnback UI opens, because their result
                // handlers cancel this stored trip rather than one passed to them.
                _tripToCancel = curTrip;

                if(curTrip.FundingSource.UseATMSNewApi == 2)
                {
                    SetupCircualtionTurnbackUI();
                    return;
                }

                if (curTrip.FundingSource.Brokerage == "MTM" && curTrip.FundingSource.UseATMSNewApi == 1) // 1 = true
                {
                    SetupCircualtionTurnbackUI();
                    return;
                }

                if(useATMSCancelReasons)
                {
                    SetupCircualtionTurnbackUI();
                    return;
                }

                if (UtilTool.ShowLogisticareTurnback(curTrip))
                {
                    // If the token is still empty after the login control is shown, the next check
                    // fails and the method ends; UlucCancelTrip_OnLoginSuccess then opens the
                    // turnback UI once login succeeds.
                    if (string.IsNullOrEmpty(((App)Application.Current).LogisticCareAuthToken))
                    {
                        var uc = new LogisticareLoginUserControl();
                        uc.OnLoginSuccess += new LogisticareLoginUserControl.LoginSuccess(UlucCancelTrip_OnLoginSuccess);
                        uc.OnLoginCancel += new LogisticareLoginUserControl.LoginCancel(UlucCancelTrip_OnLoginCancel);
                        this.gridLogisticareLogin.Children.Clear();
                        this.gridLogisticareLogin.Children.Add(uc);
                        this.LayoutRoot.Visibility = Visibility.Collapsed;
                        this.gridLogisticareLogin.Visibility = Visibility.Visible;
                    }

                    if (!string.IsNullOrEmpty(((App)Application.Current).LogisticCareAuthToken))
                    {
                        SetupTurnbackUI();
                        return;
                    }
                }
                else
                {
                    string addlAction = string.Empty;
                    // A trip with no brokerage gets only CancelTrip's own confirmation; a brokered
                    // trip first gets a Yes/No warning about reporting to the broker, and Yes
                    // leads on to CancelTrip's second confirmation.
                    if (string.IsNullOrEmpty(curTrip.FundingSource.Brokerage))
                        CancelTrip(curTrip, addlAction);
                    else
                    {
                        string txt = string.Format("Are you sure you want to cancel?" +
                        "\r\n\r\n" +
                        "This will cancel the trip in GalbeVan AND will immediately report the cancelation to the broker via our real time integration(API)");
                        if (MessageBox.Show(txt, "Cancel Trip", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                            CancelTrip(curTrip, addlAction);
                    }
                }
            }
        }

        /// <summary>
        /// Pull trip off of current run(if trip is on a run) and sends the trip guid to LocalServiceBusTool (to be sent to other clients via service bus)
        /// </summary>
        /// <param name="curTrip">trip data object</param>
        private void CancelTrip(SchTrip curTrip, string addlAction, bool showMessageBox=true)
        {
            // Proceeds on any dialog result other than Cancel. The turnback success handlers pass
            // false, so those paths cancel without this prompt.
            if (showMessageBox)
            {
                string txt = "Cancel trip for " + curTrip.TripCustomer.NameSummary + "?";
                if (MessageBox.Show(txt, "Confirm Cancel", MessageBoxButton.OKCancel) != MessageBoxResult.Cancel)
                {
                    PerformCancel(curTrip, addlAction);
                }
            }
            else
            {
                PerformCancel(curTrip, addlAction);
            }
        }

        private void PerformCancel(SchTrip curTrip, string addlAction)
        {
            // The grid stays disabled and the cursor stays Wait until client_CancelTripsCompleted
            // restores both.
            DataGridUnsch.IsEnabled = false;
            this.Cursor = Cursors.Wait;

            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            ObservableCollection<Guid> tgArray = new ObservableCollection<Guid>();
            tgArray.Add(curTrip.TripGUID);
            // The canceler is the user's email, with the action appended in brackets when one is
            // given, for example the email followed by [LG Cancel].
            var canceler = ((App)Application.Current).User.Email + (String.IsNullOrEmpty(addlAction) ? "" : " [" + addlAction + "]");
            // This holds only the most recent trip to be canceled. The completion handler
            // uses the trip passed as the call's user state.
            _canceldTripGUID = curTrip.TripGUID;
            // The completion handler is attached before the call starts so it is in place when
            // this call's result arrives.
            client.CancelTripsCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_CancelTripsCompleted);
            // The trip goes along as the user state so the completion handler knows which trip to
            // restore or broadcast; the service date is sent as a short date string.
            client.CancelTripsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curTrip.ServiceDate.ToShortDateString(), tgArray, canceler, curTrip);
            // The trip is marked canceled and listeners are told before the service answers;
            // client_CancelTripsCompleted sets IsCanceled back to false if the call fails.
            curTrip.IsCanceled = true;
            OnCancelTripComplete?.Invoke(curTrip);
        }

        /// <summary>
        /// Login was abandoned, so the main layout returns and no cancel happens.
        /// </summary>
        private void UlucCancelTrip_OnLoginCancel(object sender)
        {
            LayoutRoot.Visibility = Visibility.Visible;
            this.gridLogisticareLogin.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Restores the main layout and continues into the LogisticareTurnbackUserControl path that
        /// the missing token interrupted.
        /// </summary>
        private void UlucCancelTrip_OnLoginSuccess(object sender)
        {
            LayoutRoot.Visibility = Visibility.Visible;
            this.gridLogisticareLogin.Visibility = Visibility.Collapsed;
            SetupTurnbackUI();
        }

        /// <summary>
        /// Reuses the first child of the reroute grid if one exists and creates it otherwise. A
        /// child of another type is replaced by a new control of the type this method expects.
        /// </summary>
        private async void SetupTurnbackUI()
        {
            this.gridUnschMain.Visibility = Visibility.Collapsed;
            this.gridRerouteControl.Visibility = Visibility.Visible;
            LogisticareTurnbackUserControl turnBackUC;
            if (gridRerouteControl.Children.Count == 0 || !(gridRerouteControl.Children[0] is LogisticareTurnbackUserControl))
            {
                gridRerouteControl.Children.Clear();
                turnBackUC = new LogisticareTurnbackUserControl();
                turnBackUC.HorizontalAlignment = HorizontalAlignment.Left;
                turnBackUC.VerticalAlignment = VerticalAlignment.Top;
                turnBackUC.SetValue(Grid.RowProperty, 1);

                gridRerouteControl.Children.Add(turnBackUC);
            }
            else
            {
                turnBackUC = (LogisticareTurnbackUserControl)gridRerouteControl.Children[0];
            }

            turnBackUC.DataContext = _tripToCancel;
            // OtherTrip is the first other trip of the same customer on the same service date, or
            // null if there is none; the reroute success handler cancels it as well.
            turnBackUC.OtherTrip = _allTrips.Where(x => x.CustomerId == _tripToCancel.CustomerId && x.ServiceDate == _tripToCancel.ServiceDate && x.TripGUID != _tripToCancel.TripGUID).FirstOrDefault();

            // The Wait cursor during InitAsync also makes buttonRefreshSch_Click ignore clicks
            // until setup finishes.
            this.Cursor = Cursors.Wait;
            await turnBackUC.InitAsync();
            turnBackUC.InitUI();
            this.Cursor = Cursors.Arrow;

            // Handlers are removed before being added so a reused control ends up with one
            // subscription per event rather than one per visit.
            turnBackUC.OnRerouteCancel -= new LogisticareTurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
            turnBackUC.OnCancelFailure -= new LogisticareTurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
            turnBackUC.OnCancelSuccess -= new LogisticareTurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
            turnBackUC.OnRerouteFailure -= new LogisticareTurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
            turnBackUC.OnRerouteSuccess -= new LogisticareTurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
            turnBackUC.OnBack -= new LogisticareTurnbackUserControl.Back(TurnBackUC_OnBack);
            turnBackUC.OnRerouteCancel += new LogisticareTurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
            turnBackUC.OnCancelFailure += new LogisticareTurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
            turnBackUC.OnCancelSuccess += new LogisticareTurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
            turnBackUC.OnRerouteFailure += new LogisticareTurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
            turnBackUC.OnRerouteSuccess += new LogisticareTurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
            turnBackUC.OnBack += new LogisticareTurnbackUserControl.Back(TurnBackUC_OnBack);
        }

        /// <summary>
        /// Same flow as SetupTurnbackUI but for TurnbackUserControl, which also receives the trip's
        /// funding source before InitAsync runs.
        /// </summary>
        private async void SetupCircualtionTurnbackUI()
        {
            this.gridUnschMain.Visibility = Visibility.Collapsed;
            this.gridRerouteControl.Visibility = Visibility.Visible;
            TurnbackUserControl turnBackUC;
            if (gridRerouteControl.Children.Count == 0 || !(gridRerouteControl.Children[0] is TurnbackUserControl))
            {
                gridRerouteControl.Children.Clear();
                turnBackUC = new TurnbackUserControl();
                turnBackUC.HorizontalAlignment = HorizontalAlignment.Left;
                turnBackUC.VerticalAlignment = VerticalAlignment.Top;
                turnBackUC.SetValue(Grid.RowProperty, 1);

                gridRerouteControl.Children.Add(turnBackUC);
            }
            else
            {
                turnBackUC = (TurnbackUserControl)gridRerouteControl.Children[0];
            }

            turnBackUC.DataContext = _tripToCancel;
            turnBackUC.OtherTrip = _allTrips.Where(x => x.CustomerId == _tripToCancel.CustomerId && x.ServiceDate == _tripToCancel.ServiceDate && x.TripGUID != _tripToCancel.TripGUID).FirstOrDefault();
            turnBackUC.FundingSource = _tripToCancel.FundingSource;

            this.Cursor = Cursors.Wait;
            await turnBackUC.InitAsync();
            turnBackUC.InitUI();
            this.Cursor = Cursors.Arrow;

            turnBackUC.OnRerouteCancel -= new TurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
            turnBackUC.OnCancelFailure -= new TurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
            turnBackUC.OnCancelSuccess -= new TurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
            turnBackUC.OnRerouteFailure -= new TurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
            turnBackUC.OnRerouteSuccess -= new TurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
            turnBackUC.OnBack -= new TurnbackUserControl.Back(TurnBackUC_OnBack);
            turnBackUC.OnRerouteCancel += new TurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
            turnBackUC.OnCancelFailure += new TurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
            turnBackUC.OnCancelSuccess += new TurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
            turnBackUC.OnRerouteFailure += new TurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
            turnBackUC.OnRerouteSuccess += new TurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
            turnBackUC.OnBack += new TurnbackUserControl.Back(TurnBackUC_OnBack);
        }

        /// <summary>
        /// Going back only swaps the views; the trip is not canceled and _tripToCancel keeps its
        /// value.
        /// </summary>
        private void TurnBackUC_OnBack(object sender)
        {
            this.gridUnschMain.Visibility = Visibility.Visible;
            this.gridRerouteControl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The exact runtime type picks the cast: anything that is not exactly TurnbackUserControl
        /// is treated as LogisticareTurnbackUserControl. Each result handler detaches only its own
        /// event, and the next setup reattaches it.
        /// </summary>
        private void TurnBackUC_OnRerouteSuccess(object sender)
        {
            if (sender.GetType().Equals(typeof(TurnbackUserControl)))
            {
                var turnBackUC = (TurnbackUserControl)sender;
                turnBackUC.OnRerouteSuccess -= new TurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
                this.gridUnschMain.Visibility = Visibility.Visible;
                this.gridRerouteControl.Visibility = Visibility.Collapsed;
                // After a reroute the trip is canceled without a prompt and the customer's other
                // trip that day with one, both tagged LG Reroute.
                CancelTrip((SchTrip)turnBackUC.DataContext, "LG Reroute", false);
                CancelTrip(turnBackUC.OtherTrip, "LG Reroute");
            } else { 
                var turnBackUC = (LogisticareTurnbackUserControl)sender;
                turnBackUC.OnRerouteSuccess -= new LogisticareTurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
                this.gridUnschMain.Visibility = Visibility.Visible;
                this.gridRerouteControl.Visibility = Visibility.Collapsed;
                CancelTrip((SchTrip)turnBackUC.DataContext, "LG Reroute", false);
                CancelTrip(turnBackUC.OtherTrip, "LG Reroute");
            }
        }

        private void TurnBackUC_OnRerouteFailure(object sender)
        {
            if (sender.GetType().Equals(typeof(TurnbackUserControl)))
            {
                var turnBackUC = (TurnbackUserControl)sender;
                turnBackUC.OnRerouteFailure -= new TurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
                this.gridUnschMain.Visibility = Visibility.Visible;
                this.gridRerouteControl.Visibility = Visibility.Collapsed;
                // The error text is shown, then the stored trip goes through an ordinary confirmed
                // cancel tagged as a reroute failure.
                MessageBox.Show(turnBackUC.RerouteErrorMsg);
                CancelTrip(_tripToCancel, "LG Reroute Failure");
            }
            else
            {
                var turnBackUC = (LogisticareTurnbackUserControl)sender;
                turnBackUC.OnRerouteFailure -= new LogisticareTurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
                this.gridUnschMain.Visibility = Visibility.Visible;
                this.gridRerouteControl.Visibility = Visibility.Collapsed;
                MessageBox.Show(turnBackUC.RerouteErrorMsg);
                CancelTrip(_tripToCancel,"LG Reroute Failure");
            }
        }

        private void TurnBackUC_OnCancelSuccess(object sender)
        {
            if (sender.GetType().Equals(typeof(TurnbackUserControl)))
            {
                var turnBackUC = (TurnbackUserControl)sender;
                turnBackUC.OnCancelSuccess -= new TurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
                this.gridUnschMain.Visibility = Visibility.Visible;
                this.gridRerouteControl.Visibility = Visibility.Collapsed;
                // The turnback control reported a successful cancel, so the trip is canceled here
                // without a second prompt.
                CancelTrip((SchTrip)turnBackUC.DataContext, "LG Cancel", false);
            }
            else
            {
                var turnBackUC = (LogisticareTurnbackUserControl)sender;
                turnBackUC.OnCancelSuccess -= new LogisticareTurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
                this.gridUnschMain.Visibility = Visibility.Visible;
                this.gridRerouteControl.Visibility = Visibility.Collapsed;
                CancelTrip((SchTrip)turnBackUC.DataContext, "LG Cancel", false);
            }
        }

        private void TurnBackUC_OnCancelFailure(object sender)
        {
            if (sender.GetType().Equals(typeof(TurnbackUserControl)))
            {
                var turnBackUC = (TurnbackUserControl)sender;
                turnBackUC.OnCancelFailure -= new TurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
                this.gridUnschMain.Visibility = Visibility.Visible;
                this.gridRerouteControl.Visibility = Visibility.Collapsed;
                // Cancel failures also show RerouteErrorMsg, then fall back to a confirmed cancel
                // of the stored trip.
                MessageBox.Show(turnBackUC.RerouteErrorMsg);
                CancelTrip(_tripToCancel, "LG Cancel Failure");
            }
            else
            {
                var turnBackUC = (LogisticareTurnbackUserControl)sender;
                turnBackUC.OnCancelFailure -= new LogisticareTurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
                this.gridUnschMain.Visibility = Visibility.Visible;
                this.gridRerouteControl.Visibility = Visibility.Collapsed;
                MessageBox.Show(turnBackUC.RerouteErrorMsg);
                CancelTrip(_tripToCancel, "LG Cancel Failure");
            }
        }

        private void TurnBackUC_OnRerouteCancel(object sender)
        {
            if (sender.GetType().Equals(typeof(TurnbackUserControl)))
            {
                var turnBackUC = (TurnbackUserControl)sender;
                turnBackUC.OnRerouteCancel -= new TurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
                this.gridUnschMain.Visibility = Visibility.Visible;
                this.gridRerouteControl.Visibility = Visibility.Collapsed;
                // Declining the reroute still leads to an ordinary confirmed cancel with no action
                // tag.
                CancelTrip(_tripToCancel, string.Empty);
            }
            else
            {
                var turnBackUC = (LogisticareTurnbackUserControl)sender;
                turnBackUC.OnRerouteCancel -= new LogisticareTurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
                this.gridUnschMain.Visibility = Visibility.Visible;
                this.gridRerouteControl.Visibility = Visibility.Collapsed;
                CancelTrip(_tripToCancel, string.Empty);
            }
        }

        /// <summary>
        /// This handler runs whether or not the service call succeeded. On success other clients
        /// are told the trip was canceled; on error the trip is unmarked and the error is shown.
        /// The grid is then re-enabled and refreshed.
        /// </summary>
        void client_CancelTripsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // If the user state is not a SchTrip, the broadcast falls back to _canceldTripGUID,
            // the last trip sent by PerformCancel.
            var canceledTrip = e.UserState as SchTrip;
            if (e.Error != null)
            {
                if (canceledTrip != null)
                    canceledTrip.IsCanceled = false;
                MessageBox.Show(e.Error.Message, "Cancel Trip");
            }
            else
                _localServiceBusTool.SendTripCanceled(canceledTrip != null ? canceledTrip.TripGUID : _canceldTripGUID);
            // Restoring Arrow ends the busy state that buttonRefreshSch_Click checks.
            this.Cursor = Cursors.Arrow;
            DataGridUnsch.IsEnabled = true;
            UpdateUnschGrid();
        }
        #endregion
        #endregion

        private void DataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Edits are cancelled unless the user is an admin or has AllowScheduleEdit.
            bool enable = ((App)(Application.Current)).IsAdmin || ((App)(Application.Current)).User.AllowScheduleEdit;
            e.Cancel = !enable;
        }

        private void ArriveTimePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Writes the picked time into the selected event, and a null picker value clears
            // ArriveDateTime; without a selected row nothing happens.
            var isItem = (SchEvent)DataGrid1.SelectedItem;
            if (isItem == null || e.OriginalSource == null) return;

            var dtPicker = (TimePickerTextbox)e.OriginalSource;
            isItem.ArriveDateTime = (DateTime?)dtPicker.Value;
        }

        private void PerformTimePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Same as the arrive picker, but for PerformDateTime.
            var isItem = (SchEvent)DataGrid1.SelectedItem;
            if (isItem == null || e.OriginalSource == null) return;

            var dtPicker = (TimePickerTextbox)e.OriginalSource;
            isItem.PerformDateTime = (DateTime?)dtPicker.Value;
        }

       

        #region Drag-n-Drop DataGrid rows

        private void DataGrid1_Drop(object sender, DragEventArgs e)
        {
            try
            {
                // The row at _DataGrid1oldindex gets its default border back first, even if the
                // drop is then rejected.
                if (_DataGrid1oldindex >= 0
                    && _DataGrid1oldindex < DataGrid1.Items.Count)
                {
                    var rowItem = GetDataGridRowFromItemContainer(DataGrid1, _DataGrid1oldindex);
                    rowItem.BorderThickness = DEFAULT_THICKNESS;
                }

                // _datagrid1Row is the index captured on mouse down; -1 means the press was not on
                // a row.
                if (this._datagrid1Row < 0)
                    return;

                // Drops outside any row, onto the dragged row itself, or onto the last row are
                // rejected; only then is the row moved from the source to the target index.
                var index = this.GetCurrentRowIndex(e.GetPosition, DataGrid1);

                if (index < 0)
                    return;

                if (index == this._datagrid1Row)
                    return;

                if (index == DataGrid1.Items.Count - 1)
                {
                    MessageBox.Show("This row-index cannot be dropped");
                    return;
                }

                DataGrid1_RowsMoved(this._datagrid1Row, index);
            }
            catch
            {
            }
        }

        private void DataGrid1_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Recording the start row here is what lets DataGrid1_Drop know the source index.
            this._datagrid1Row = this.GetCurrentRowIndex(e.GetPosition, DataGrid1);

            if (this._datagrid1Row < 0)
                return;

            DataGrid1.SelectedIndex = this._datagrid1Row;
            var selectedItem = DataGrid1.Items[this._datagrid1Row];
            if (selectedItem == null)
                return;

            DragDropEffects dragdropeffects = DragDropEffects.Move;
            // DoDragDrop blocks until the drag ends, so DataGrid1_Drop runs before this returns;
            // if the drop was accepted the item is reselected.
            if (DragDrop.DoDragDrop(DataGrid1, selectedItem, dragdropeffects) != DragDropEffects.None)
            {
                DataGrid1.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// Hit-tests by checking whether the pointer, taken relative to the row, lies in the row's
        /// descendant bounds; a null row never matches.
        /// </summary>
        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            if (theTarget == null)
                return false;

            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        private DataGridRow GetRowItem(int index, DataGrid dataGrid)
        {
            // Until the generator has built the row containers no row is returned, so
            // GetCurrentRowIndex finds nothing and gives -1.
            if (dataGrid.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                return null;

            return GetDataGridRowFromItemContainer(dataGrid, index);
        }

        /// <summary>
        /// Scans rows in order and returns the first whose bounds contain the pointer, or -1 if
        /// none does; a pointer over the third row returns 2.
        /// </summary>
        private int GetCurrentRowIndex(GetPosition pos, DataGrid dataGrid)
        {
            int curIndex = -1;
            for (int i = 0; i < dataGrid.Items.Count; i++)
            {
                DataGridRow itm = GetRowItem(i, dataGrid);
                if (GetMouseTargetRow(itm, pos))
                {
                    curIndex = i;
                    break;
                }
            }

            return curIndex;
        }

        /// <summary>
        /// Same container check as GetRowItem, bound to DataGridReorder.
        /// </summary>
        private DataGridRow ReorderGetRowItem(int index)
        {
            if (DataGridReorder.ItemContainerGenerator.Status
                    != GeneratorStatus.ContainersGenerated)
            {
                return null;
            }

            return GetDataGridRowFromItemContainer(DataGridReorder, index);

        }

        /// <summary>
        /// Same scan as GetCurrentRowIndex over DataGridReorder's rows, returning -1 when the
        /// pointer is over none.
        /// </summary>
        private int ReorderGetCurrentRowIndex(GetPosition pos)
        {
            int curIndex = -1;
            for (int i = 0; i < DataGridReorder.Items.Count; i++)
            {
                DataGridRow itm = ReorderGetRowItem(i);
                if (GetMouseTargetRow(itm, pos))
                {
                    curIndex = i;
                    break;
                }
            }
            return curIndex;
        }


        #endregion

    }
}
