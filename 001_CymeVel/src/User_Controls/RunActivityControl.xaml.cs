/*
 * A WPF control that shows one run's status: its last performed event, its next pending event, its
 * latest GPS ping with distances and ETA, and its break state. ResfreshDisplay clears every field,
 * makes the run the DataContext, fills the text, then calls CreateCURGPSMapLayer twice to redraw
 * two map layers from the same data. The break button sends a start or end break message through
 * the service proxy asynchronously. The completion handler reads _sentBreakStart to decide how to
 * update the run, then SetBreakUI redraws the break row. The Back, ShowRuns and NewMessage events
 * only pass clicks out to the host, with this control as sender.
 */
using CymeVel.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using System.Windows.Media;

namespace CymeVel.User_Controls
{

    public partial class RunActivityControl : UserControl
    {
        public delegate void Back(Object sender);
        public event Back OnBack;

        public delegate void ShowRuns(Object sender);
        public event ShowRuns OnShowRuns;

        public delegate void NewMessage(Object sender);
        public event NewMessage OnNewMessage;

        public RunActivityControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises OnBack only when a handler is attached, so a click with no subscriber does
        /// nothing instead of throwing.
        /// </summary>
        private void btnBackFromMessages_Click(object sender, RoutedEventArgs e)
        {
            if (OnBack != null)
                OnBack(this);
        }

        /// <summary>
        /// With a null selRun every field is left blank, DataContext becomes null and neither map
        /// layer is touched. selGUID marks the trip whose stops get the highlighted Pickup/Dropoff
        /// styles.
        /// </summary>
        public void ResfreshDisplay(SchRun selRun, MapLayer mapLayerCurGPS, MapLayer mapLayerRunMapCurGPS,
            Guid selGUID, Map myMap, bool moveMap = true)
        {
            // Clearing first means a value with no data behind it, such as no ping, no performed
            // event or no ETA, shows blank rather than the previous run's value.
            tbGPSSpeedTime.Text = tbEstTimeToNext.Text = tbDistToNext.Text = tbNextAddress.Text = tbNextPatron.Text = tbNextActivity.Text = tbDistFromLast.Text = tbLastAddress.Text = tbLastPatron.Text = tbLastActivity.Text = string.Empty;
            textBlockRunName.Text = String.Empty;
            textBlockDriverName.Text = String.Empty;
            this.DataContext = selRun;
            if (selRun != null)
            {
                // SetBreakUI reads DataContext, so it must run after the assignment above.
                SetBreakUI();

                textBlockRunName.Text = selRun.RunName;
                textBlockDriverName.Text = selRun.DriverNameSummary;
                // Takes the last performed event in the order of Events, not the one with the
                // latest PerformDateTime.
                SchEvent lastEvent = (SchEvent)(from x in selRun.Events where x.PerformDateTime.HasValue select x).LastOrDefault();
                if (lastEvent != null)
                {
                    tbLastActivity.Text = lastEvent.EventType.ToString();
                    tbLastPatron.Text = lastEvent.EventName;
                    tbLastAddress.Text = lastEvent.EventLocation.AddressSummary;
                }
                // The next activity is the first event not yet performed, skipping canceled events.
                SchEvent nextEvent = (SchEvent)(from x in selRun.Events where !x.PerformDateTime.HasValue && !x.IsCanceled select x).FirstOrDefault();
                // The next fields stay blank when every event is performed or canceled.
                if (nextEvent != null)
                {
                    tbNextActivity.Text = nextEvent.EventType.ToString();
                    tbNextPatron.Text = nextEvent.EventName;
                    tbNextAddress.Text = nextEvent.EventLocation.AddressSummary;
                }
                // Distances and ETA need a ping; without one only the activity, patron and address
                // fields are filled.
                if (selRun.LastPing != null)
                {
                    tbGPSSpeedTime.Text = String.Format("{0:f0} mph {1}", selRun.LastPing.Speed, selRun.LastPing.DateTime);
                    GeometricsBLL geo = new GeometricsBLL();
                    WorldPoint curGPSPoint = geo.ToWorld(selRun.LastPing.Latitude, selRun.LastPing.Longitude);
                    if (lastEvent != null)
                    {
                        WorldPoint pickupPoint = geo.ToWorld(lastEvent.EventLocation.Latitude, lastEvent.EventLocation.Longitude);
                        WorldLine curToLast = new WorldLine(curGPSPoint, pickupPoint);
                        // Format f1 rounds to one decimal, so a distance of 3.456 shows as "3.5
                        // miles".
                        tbDistFromLast.Text = String.Format("{0:f1} miles", curToLast.OrthogonalDistanceInMiles());
                    }
                    if (nextEvent != null)
                    {
                        // Without an ETA, neither the distance to the next stop nor the time
                        // estimate is shown.
                        if (nextEvent.ETA.HasValue)
                        {
                            WorldPoint dropoffPoint = geo.ToWorld(nextEvent.EventLocation.Latitude, nextEvent.EventLocation.Longitude);
                            WorldLine curToNext = new WorldLine(curGPSPoint, dropoffPoint);
                            tbDistToNext.Text = String.Format("{0:f1} miles", curToNext.OrthogonalDistanceInMiles());
                            // TravelTime minutes are rounded to a whole number, so 12.6 shows as
                            // 13.
                            tbEstTimeToNext.Text = String.Format("{0} ({1:f0} est. minutes from last GPS)", nextEvent.ETA.Value.ToString(((App)Application.Current).TimeFormatString), nextEvent.TravelTime.TotalMinutes);
                        }
                    }
                }

                // Both calls get the same map; only the first may move its view, the second always
                // passes false.
                CreateCURGPSMapLayer(mapLayerCurGPS, lastEvent, nextEvent, moveMap, selRun, selGUID, myMap);
                CreateCURGPSMapLayer(mapLayerRunMapCurGPS, lastEvent, nextEvent, false, selRun, selGUID, myMap);
            }
        }


        /// <summary>
        /// Rebuilds the layer from scratch with a ping marker, a ping button and buttons for the
        /// last and next events, collecting each location for the view extent. It also restyles the
        /// panel buttons btnGPSSpeedTime, btnLastActivity and btnNextActivity, so the second call
        /// writes the same values again.
        /// </summary>
        protected void CreateCURGPSMapLayer(MapLayer useLayer, SchEvent lastEvent, SchEvent nextEvent, bool bMoveMap, SchRun selRun, Guid selGUID, Map myMap)
        {
            useLayer.Children.Clear();
            List<Location> extentLocationList = new List<Location>();
            PositionOrigin posOrigin;
            if (selRun.LastPing != null)
            {
                extentLocationList.Add(new Location(selRun.LastPing.Latitude, selRun.LastPing.Longitude));
                Button btn = new Button();
                btn.DataContext = selRun.LastPing;
                // The assignment inside the condition loads the direction-specific style. A speed
                // of zero short-circuits before the lookup, and a missing resource key gives null;
                // either case falls back to the blue round style.
                if (selRun.LastPing.Speed == 0 || (btn.Style = (Style)App.Current.Resources["ButtonGPS_" + selRun.LastPing.Direction]) == null)
                {
                    btnGPSSpeedTime.Style = btn.Style = (Style)App.Current.Resources["RoundButtonBlueSmall"];
                }
                else
                {
                    btnGPSSpeedTime.Style = btn.Style;

                    // Only the directional style is capped at 18 by 18.
                    btnGPSSpeedTime.MaxHeight = btnGPSSpeedTime.MaxWidth = btn.MaxHeight = btn.MaxWidth = 18;
                }
                Grid myControl = (((App)Application.Current).CreateGPSPingToolTip((IRun)selRun, false));
                ToolTipService.SetToolTip(btn, myControl);
                MapLocControl1 pingMarker = new MapLocControl1();
                // The ping's age is measured against local DateTime.Now. A ping at 9:00 seen at
                // 9:11 is 11 minutes old and drawn red; anything 10 minutes or younger is
                // SeaShell.
                var pingAge = System.DateTime.Now - selRun.LastPing.DateTime;
                if (pingAge.TotalMinutes > 10)
                {
                    //Set color
                    pingMarker.FillColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                }
                else
                {
                    pingMarker.FillColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.SeaShell);
                }

                // The marker is added before the button, so the button draws above it.
                useLayer.AddChild(pingMarker, new Location(selRun.LastPing.Latitude, selRun.LastPing.Longitude), PositionOrigin.Center);
                useLayer.AddChild(btn, new Location(selRun.LastPing.Latitude, selRun.LastPing.Longitude), PositionOrigin.Center);
            }
            Button lastBtn;
            if (lastEvent != null)
            {
                extentLocationList.Add(new Location(lastEvent.EventLocation.Latitude, lastEvent.EventLocation.Longitude));
                lastBtn = new Button();
                btnLastActivity.DataContext = lastBtn.DataContext = lastEvent;
                // GetEventButtonStyle also returns the anchor, which sets where the button sits
                // relative to the event location.
                btnLastActivity.Style = lastBtn.Style = GetEventButtonStyle(lastEvent, selGUID, out posOrigin);
                Grid myEventControl = (((App)Application.Current).CreateSchEventToolTip(lastEvent, selRun.RunName, String.Empty));
                ToolTipService.SetToolTip(lastBtn, myEventControl);
                useLayer.AddChild(lastBtn, new Location(lastEvent.EventLocation.Latitude, lastEvent.EventLocation.Longitude), posOrigin);
            }
            if (nextEvent != null)
            {
                extentLocationList.Add(new Location(nextEvent.EventLocation.Latitude, nextEvent.EventLocation.Longitude));
                Button nextBtn = new Button();
                btnNextActivity.DataContext = nextBtn.DataContext = nextEvent;
                Grid myEventControl = (((App)Application.Current).CreateSchEventToolTip(nextEvent, selRun.RunName, String.Empty));
                ToolTipService.SetToolTip(nextBtn, myEventControl);
                btnNextActivity.Style = nextBtn.Style = GetEventButtonStyle(nextEvent, selGUID, out posOrigin);
                useLayer.AddChild(nextBtn, new Location(nextEvent.EventLocation.Latitude, nextEvent.EventLocation.Longitude), posOrigin);
            }
            // The view covers every collected point, widened by 0.01 degrees in width and height
            // so a single point or very close points still get a visible area.
            if (bMoveMap)
            {
                LocationRect viewRect = new Microsoft.Maps.MapControl.WPF.LocationRect(extentLocationList);
                viewRect = new LocationRect(viewRect.Center, viewRect.Width + .01, viewRect.Height + .01);
                // SetView is skipped while the map has no laid-out size.
                if (myMap.ActualHeight > 0 && myMap.ActualWidth > 0)
                    myMap.SetView(viewRect);
            }
        }

        /// <summary>
        /// Pickups are green and anchored at TopCenter, so their buttons hang below the point.
        /// Every other event type is red and anchored at BottomCenter, so it sits above the point.
        /// A "P" suffix selects the performed variant, and events of the selGUID trip use
        /// PickupButton or DropoffButton instead. Example: a performed pickup on another trip gives
        /// "RoundButtonGreenSmallP".
        /// </summary>
        protected Style GetEventButtonStyle(SchEvent myEvent, Guid selGUID, out PositionOrigin useOrigin)
        {
            string styleKeyName = string.Empty;
            Style bStyle = null;
            if (myEvent.EventType == RunEventEnum.RunEventType.Pickup)
            {
                styleKeyName = "RoundButtonGreenSmall";
                styleKeyName += myEvent.PerformDateTime.HasValue ? "P" : string.Empty;
                bStyle = myEvent.TripGUID == selGUID ? (Style)((App)Application.Current).Resources["PickupButton"] : (Style)((App)Application.Current).Resources[styleKeyName];

                useOrigin = PositionOrigin.TopCenter;
            }
            else
            {
                styleKeyName = "RoundButtonRedSmall";
                styleKeyName += myEvent.PerformDateTime.HasValue ? "P" : string.Empty;
                bStyle = myEvent.TripGUID == selGUID ? (Style)((App)Application.Current).Resources["DropoffButton"] : (Style)((App)Application.Current).Resources[styleKeyName];

                useOrigin = PositionOrigin.BottomCenter;
            }
            return bStyle;
        }

        private void btnShowRun_Click(object sender, RoutedEventArgs e)
        {
            if (OnShowRuns != null)
                OnShowRuns(this);
        }

        private void btnNewMessage_Click(object sender, RoutedEventArgs e)
        {
            if (OnNewMessage != null)
                OnNewMessage(this);
        }

        /// <summary>
        /// Set before each async call, so the completion handler knows whether the last request was
        /// a start or an end.
        /// </summary>
        bool _sentBreakStart = false;
        private void btnBreakAction_Click(object sender, RoutedEventArgs e)
        {
            SchRun user = (SchRun)this.DataContext;
            if (user != null)
            {
                // Stays disabled until SetBreakUI runs, either on a parse failure or in the
                // completion handler.
                btnBreakAction.IsEnabled = false;
                ObservableCollection<int> recIdList = new ObservableCollection<int>();
                recIdList.Add(user.RunId);
                var proxy = ((App)Application.Current).GetSVServiceClient();
                // The completion handler is attached to whatever proxy GetSVServiceClient returns
                // on each click.
                proxy.AddNewMDCDispatchMessageCompleted += sendBreakMessageProxy_AddNewMDCDispatchMessageCompleted;
                // The mode comes from the Content that SetBreakUI sets: "Start Break" or "End
                // Break".
                if (btnBreakAction.Content.ToString().Contains("Start"))
                {
                    double newMaxBreakMinutes;
                    // A non-numeric value aborts before anything is sent. SetBreakUI then
                    // re-enables the button and, while the run is not on break, empties the
                    // minutes box.
                    if (!double.TryParse(textBoxBreakMinutes.Text, out newMaxBreakMinutes))
                    {
                        MessageBox.Show("Invalid break minutes");
                        SetBreakUI();
                        return;
                    }
                    // The new limit is stored locally before the reply arrives, so it stays even
                    // if the call fails.
                    user.MaxBreakMinutes = newMaxBreakMinutes;
                    _sentBreakStart = true;
                    // The start request passes the flags true, false and the parsed minutes; the
                    // end request flips the flags and passes 0.
                    proxy.AddNewMDCDispatchMessageAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId
                       , recIdList, "Start break of " + textBoxBreakMinutes.Text + " minutes",
                        ((App)Application.Current).User.Email, true, false, newMaxBreakMinutes);
                }
                else
                {
                    _sentBreakStart = false;
                    proxy.AddNewMDCDispatchMessageAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId
                       , recIdList, "End break",
                        ((App)Application.Current).User.Email, false, true, 0);
                }
                // The wait cursor lasts until the completion handler sets it back to Arrow.
                this.Cursor = Cursors.Wait;
            }
        }
        /// <summary>
        /// This runs when the service call completes. A failed or canceled call only resets the
        /// break row. Otherwise a non-empty Result is shown to the dispatcher, but the local
        /// break state is updated either way.
        /// </summary>
        private void sendBreakMessageProxy_AddNewMDCDispatchMessageCompleted(object sender, CymeVel.SVServiceReference.AddNewMDCDispatchMessageCompletedEventArgs e)
        {
            // The cursor is restored on every outcome, before any message box.
            this.Cursor = Cursors.Arrow;
            if (e.Error != null || e.Cancelled)
            {
                if (e.Error != null)
                    MessageBox.Show(e.Error.Message);
                SetBreakUI();
                return;
            }
            if (!string.IsNullOrEmpty(e.Result))
            {
                MessageBox.Show(e.Result);
            }
            SchRun user = (SchRun)this.DataContext;
            if (user != null)
            {
                // A start sets OnBreak, stamps BreakStart and clears BreakEnd, which is the
                // combination SetBreakUI treats as on break. An end stamps BreakEnd, which ends
                // that state.
                if (_sentBreakStart)
                {
                    user.CurrentLoginStatus = SchRun.LoginStatus.OnBreak;
                    user.BreakStart = DateTime.Now;
                    user.BreakEnd = null;
                }
                else
                {
                    user.BreakEnd = DateTime.Now;
                    user.UpdateStatus(null);
                }
                SetBreakUI();
            }
        }

        #region UI updates

        /// <summary>
        /// Empty Loaded handler.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Re-enables the action button on every call, even when there is no run. A run counts as
        /// on break when BreakStart has a value and BreakEnd is null.
        /// </summary>
        private void SetBreakUI()
        {
            SchRun user = (SchRun)this.DataContext;
            btnBreakAction.IsEnabled = true;
            if (user == null)
                return;
            if (user.BreakStart.HasValue && user.BreakEnd == null)
            {
                textBlockBreakInfo.Text = @"On break since " + user.BreakStart.Value.ToShortTimeString();
                btnBreakAction.Content = "End Break";
                btnBreak.Style = SchRun.GetGPSButtonStyleBasedOnCurrentStatus1(user.CurrentGPSPositionStatus, user.CurrentLoginStatus);
                btnBreak.Visibility = Visibility.Visible;
                stackPanelBreakMinutes.Visibility = Visibility.Collapsed;
                string breakStatus = @"Break status";
                if (user.MaxBreakMinutes.HasValue)
                {
                    // Example: break started at 10:00 with 15 allowed minutes. At 10:20 the
                    // tooltip reads "5.0 minutes over allowed break time"; at 10:06 it reads "9.0
                    // minutes remain for allowed break time". Without MaxBreakMinutes it stays
                    // "Break status".
                    if (DateTime.Now - user.BreakStart.Value > TimeSpan.FromMinutes(user.MaxBreakMinutes.Value))
                    {
                        TimeSpan ts = DateTime.Now - user.BreakStart.Value - TimeSpan.FromMinutes(user.MaxBreakMinutes.Value);
                        breakStatus = ts.TotalMinutes.ToString(@"f1") + @" minutes over allowed break time";
                    }
                    else
                    {
                        breakStatus = (user.BreakStart.Value + TimeSpan.FromMinutes(user.MaxBreakMinutes.Value) - DateTime.Now).TotalMinutes.ToString(@"f1") + @" minutes remain for allowed break time";
                    }
                }
                ToolTipService.SetToolTip(btnBreak, breakStatus);
            }
            else
            {
                // Off break, the minutes entry is shown empty and the status button is hidden.
                textBlockBreakInfo.Text = "Not on break";
                btnBreakAction.Content = "Start Break";
                btnBreak.Visibility = Visibility.Collapsed;
                textBoxBreakMinutes.Text = string.Empty;
                stackPanelBreakMinutes.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Underlines the hovered TextBlock as a link cue; the hand cursor is set on the whole
        /// control and reset on leave.
        /// </summary>
        private void tb_MouseEnter(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
            this.Cursor = Cursors.Hand;
        }

        private void tb_MouseLeave(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = null;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Same cursor cue for buttons, with no underline.
        /// </summary>
        private void btn_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void btn_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        #endregion



    }
}
