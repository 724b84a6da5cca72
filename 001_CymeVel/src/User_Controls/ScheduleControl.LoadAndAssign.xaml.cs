/*
 * Loads one day's schedule from the service and rebuilds this control's runs, trips and lookups
 * from it. It also draws a selected unscheduled trip on the map and runs bulk unschedule, assign
 * and unassign operations. A bulk operation keeps its trip GUIDs in _tripsToUnschedule and sends
 * at most ten per call. Each completion handler drops the batch it sent and either sends the next
 * batch or calls DoneWithUnschedule, which reloads the day. Reloads finish in a GetSchDay
 * completion handler that stores _localSchDay and goes through LoadComplete, BuildInternalData and
 * BuildRunsAndTrips. OnLoadSchedule and OnLoadScheduleComplete are raised around these steps so a
 * host can show and clear its loading state.
 */
using Microsoft.Maps.MapControl.WPF;
using CymeVel.BrokerageService;
using CymeVel.Controls;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Utils;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.ServiceBus.Messaging;
using RestSharp;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;
using Xceed.Wpf.Toolkit.Primitives;
using Microsoft.Maps.MapControl.WPF;
using System.Windows.Controls;

namespace CymeVel.User_Controls
{
    public partial class ScheduleControl : UserControl
    {
        /// <summary>
        /// Adds a 16-pixel up-arrow pin at the pickup and a down-arrow pin at the dropoff to
        /// MapLayerUnsch, each with a tooltip. The tooltip names otherTripForCust's run when that
        /// trip has one. The layer is not cleared here, so callers such as
        /// client_UpdateSchTripCompleted clear it first to avoid leftover pins. A null trip draws
        /// nothing.
        /// </summary>
        void ShowUnschTrip(SchTrip schTrip, SchTrip otherTripForCust)
        {
            if (schTrip == null)
                return;

            myMap.MapLayerUnsch.Visibility = System.Windows.Visibility.Visible;

            Button pushPinPickup = new Button();
            pushPinPickup.Style = (Application.Current as CymeVel.App).Resources["ButtonArrowUp"] as System.Windows.Style;
            pushPinPickup.DataContext = schTrip;
            string runInfo = (otherTripForCust != null && otherTripForCust.TripRun != null) ? "Other run for customer:" + otherTripForCust.TripRun.RunName : "Currently selected unscheduled trip";

            System.Windows.Controls.ToolTipService.SetToolTip(pushPinPickup, (Application.Current as CymeVel.App).CreateSchEventToolTip(schTrip.PickupEvent, String.Empty, runInfo));
            pushPinPickup.Height = pushPinPickup.Width = 16;
            Location locPickup = new Location(schTrip.PickupEvent.EventLocation.Latitude, schTrip.PickupEvent.EventLocation.Longitude);
            myMap.MapLayerUnsch.AddChild(pushPinPickup, locPickup, PositionOrigin.Center);

            Button pushPinDropoff = new Button();
            pushPinDropoff.Style = (Application.Current as CymeVel.App).Resources["ButtonArrowDown"] as System.Windows.Style;
            pushPinDropoff.DataContext = schTrip;
            System.Windows.Controls.ToolTipService.SetToolTip(pushPinDropoff, (Application.Current as CymeVel.App).CreateSchEventToolTip(schTrip.DropoffEvent, String.Empty, runInfo));
            pushPinDropoff.Height = pushPinDropoff.Width = 16;
            Location locDropoff = new Location(schTrip.DropoffEvent.EventLocation.Latitude, schTrip.DropoffEvent.EventLocation.Longitude);
            myMap.MapLayerUnsch.AddChild(pushPinDropoff, locDropoff, PositionOrigin.Center);

            // The view changes only when a pin falls outside the current viewport. It becomes the
            // union of the current bounds and BestMapView's rectangle, so the map widens to
            // include both points rather than moving away from what was shown.
            var boundingRect = myMap.mapMain.BoundingRectangle;

            if (!MapUtils.LocInRect(locPickup, boundingRect) || !MapUtils.LocInRect(locDropoff, boundingRect))
            {
                List<Location> locations = new List<Location>();
                locations.Add(locPickup);
                locations.Add(locDropoff);

                LocationRect rect = null;
                // Any exception from computing or applying the view is ignored, and the pins stay
                // on the layer.
                try
                {
                    rect = BestMapView(locations);
                    myMap.SetView(MapUtils.UnionRect(boundingRect, rect));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Hard cast: sender must be a Button whose DataContext is a SchEvent. The hovered event is
        /// kept in _curHoverSchEvent until the mouse leaves.
        /// </summary>
        private void buttonPos_MouseEnter(object sender, MouseEventArgs e)
        {
            SchEvent schEvent = (SchEvent)(sender as Button).DataContext;
            _curHoverSchEvent = schEvent;
        }

        private void buttonPos_MouseLeave(object sender, MouseEventArgs e)
        {
            _curHoverSchEvent = null;
        }


        /// <summary>
        /// Runs when the trip editor closes. The trip lock is released with Guid.Empty whether the
        /// dialog was accepted or cancelled, and nothing else happens on cancel.
        /// </summary>
        private void _schTripEditWindow_Closed(object sender, EventArgs e)
        {
            TripEditWindow2 ucTemp = (TripEditWindow2)sender;

            List<string> tripChanges = ucTemp.TripChanges;

            _localServiceBusTool.LockTrip(Guid.Empty);

            if (ucTemp.DialogResult.HasValue && ucTemp.DialogResult.Value == true)
            {
                SchTrip updatedTrip = (SchTrip)ucTemp.DataContext;

                // Copies the edited values onto the matching instance in AllTrips so grids and the
                // map bound to that object show the edit. If no trip has that GUID, only the
                // server-side update below proceeds.
                SchTrip orgTrip = AllTrips.Where(x => x.TripGUID == updatedTrip.TripGUID).FirstOrDefault();
                if (orgTrip != null)
                {
                    updatedTrip.CopyTo(orgTrip);
                }

                NSchTrip nschTrip = App.Current.CreateNSchTripForUpdate(updatedTrip);


                // Clears the day-of-week template and both events' recurring parent IDs, so the
                // update sent is not linked to a recurring template.
                nschTrip.DOWTemplate = string.Empty;
                nschTrip.PickupEvent.RecurringParentId = nschTrip.DropoffEvent.RecurringParentId = Guid.Empty;

                App.Current.GetSVServiceClient();
                try
                {
                    // A trip with an empty GUID is not sent. Otherwise the changes are processed
                    // with a source tag of "[SchControl D]" in Dispatch context and "[SchControl
                    // S]" otherwise. The unscheduled-trip pins are then cleared and a trip-changed
                    // message goes out on the local service bus.
                    if (nschTrip.TripGUID != System.Guid.Empty)
                    {
                        TripEditTool tripEditTool = new TripEditTool();
                        string src = "[SchControl " + ((_context == Context.Dispatch) ? "D]" : "S]");
                        tripEditTool.ProcessTripChanges(nschTrip, updatedTrip, tripChanges, SelectedDate, src);

                        myMap.MapLayerUnsch.Children.Clear();

                        _localServiceBusTool.SendTripChanged(nschTrip.TripGUID);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " " + ex.InnerException, "Error", MessageBoxButton.OK);
                }
            }
        }


        /// <summary>
        /// A non-empty Result is shown to the user as a message. An empty Result counts as success
        /// and broadcasts _canceldTripGUID as changed.
        /// </summary>
        private void client_UpdateSchTripCompleted(object sender, CymeVel.SVServiceReference.UpdateSchTripCompletedEventArgs e)
        {
            SchTrip schTrip = (SchTrip)DataGridUnsch.SelectedItem;


            myMap.MapLayerUnsch.Children.Clear();

            if (!String.IsNullOrEmpty(e.Result))
            {
                MessageBox.Show(e.Result);
            }
            else
            {
                _localServiceBusTool.SendTripChanged(_canceldTripGUID);
            }
        }



        /// <summary>
        /// Redraws the trip currently selected in DataGridUnsch after clearing the layer; with no
        /// selection ShowUnschTrip draws nothing. It then refreshes the unscheduled grid and
        /// restores the cursor.
        /// </summary>
        private void client_UpdateSchTripCompleted(object sender, AsyncCompletedEventArgs e)
        {

            SchTrip schTrip = (SchTrip)DataGridUnsch.SelectedItem;


            myMap.MapLayerUnsch.Children.Clear();
            ShowUnschTrip(schTrip, null);
            UpdateUnschGrid();

            this.Cursor = Cursors.Arrow;

        }


        private void StoryboardEndSingleSch_Completed(object sender, EventArgs e)
        {
            // Detaches itself, so a later run of this storyboard calls it again only if it is
            // re-attached. Then it hides the results grid, clears _selGUID and rebuilds the map
            // layer with false.
            StoryboardEndSingleSch.Completed -= StoryboardEndSingleSch_Completed;
            gridSchResults.Visibility = Visibility.Collapsed;
            _selGUID = System.Guid.Empty;
            CreateMapLayer(false);
        }



        /// <summary>
        /// Once the results slide in, the first result row is selected and the unscheduled grid is
        /// collapsed.
        /// </summary>
        private void StoryboardBeginSingleSch_Completed(object sender, EventArgs e)
        {
            this.dgSchResults.SelectedIndex = 0;
            this.Cursor = Cursors.Arrow;

            gridUnschDataGrid.Visibility = Visibility.Collapsed;
        }


        /// <summary>
        /// Requests the schedule for one day; the reply arrives in client_GetSchDayCompleted.
        /// Clearing _timeSinceLastReverseGeocode first resets that timer for the new day.
        /// </summary>
        public void GetSchedule()
        {
            _timeSinceLastReverseGeocode = null;

            if (OnLoadSchedule != null)
            {
                OnLoadSchedule(this);
            }

            Service1Client svClient = App.Current.GetSVServiceClient();
            svClient.GetSchDayCompleted += client_GetSchDayCompleted;
            try
            {
                // Only the Scheduling context keeps the chosen date. Any other context switches
                // SelectedDate to today's date from UtilTool.NowForClient, and the date is sent as
                // a short date string in the current culture.
                SelectedDate = _context == Context.Scheduling ? SelectedDate : UtilTool.NowForClient().Date;

                string strDate = SelectedDate.ToShortDateString();

                svClient.GetSchDayAsync(App.Current.WCFToken, App.Current.User.SVClientId, strDate, App.Current.ClientId, true);

                this.Cursor = Cursors.Wait;
            }
            catch (Exception ex)
            {
                // If starting the call throws, OnLoadScheduleComplete is raised so the host can
                // leave its loading state before the error is shown.
                if (OnLoadScheduleComplete != null)
                {
                    OnLoadScheduleComplete(this);
                }
                MessageBox.Show(ex.Message + " " + ex.InnerException, "Error", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Like GetSchedule, but it keeps SelectedDate in every context and routes the reply to
        /// clientGetSchFromButtonClick_GetSchDayCompleted.
        /// </summary>
        public void GetScheduleFromButtonClick()
        {
            if (OnLoadSchedule != null)
            {
                OnLoadSchedule(this);
            }

            Service1Client svClient = App.Current.GetSVServiceClient();
            svClient.GetSchDayCompleted += clientGetSchFromButtonClick_GetSchDayCompleted;
            try
            {
                svClient.GetSchDayAsync(App.Current.WCFToken, App.Current.User.SVClientId, SelectedDate.ToShortDateString(), App.Current.ClientId, true);

                this.Cursor = Cursors.Wait;
            }
            catch (Exception ex)
            {
                if (OnLoadScheduleComplete != null)
                {
                    OnLoadScheduleComplete(this);
                }
                MessageBox.Show(ex.Message + " " + ex.InnerException, "Error", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Unlike client_GetSchDayCompleted, this handler warns on an error message but still loads
        /// e.Result. BatchStatus comes from DatePicker1, whose SelectedDate must have a value or
        /// .Value throws.
        /// </summary>
        void clientGetSchFromButtonClick_GetSchDayCompleted(object sender, GetSchDayCompletedEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show("There was an error, results are not valid. Do not perform any operation (unschedule, schedule, etc) on this data. Contact ZenleVio support. Error message:" + e.errorMessage);
            }

            _localSchDay = e.Result;
            _localSchDay.BatchStatus = DatePicker1.SelectedDate.Value.ToShortDateString();
            LoadComplete();

            this.Cursor = Cursors.Arrow;

            if (OnLoadScheduleComplete != null)
            {
                OnLoadScheduleComplete(this);
            }
        }

        /// <summary>
        /// On a service error it shows the message, restores the cursor, raises
        /// OnLoadScheduleComplete and returns, leaving _localSchDay as it was.
        /// </summary>
        public void client_GetSchDayCompleted(object sender, GetSchDayCompletedEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show("There was an error, results are not valid. Do not perform any operation (unschedule, schedule, etc) on this data. Contact ZenleVio support. Error message:" + e.errorMessage);
                this.Cursor = Cursors.Arrow;
                if (OnLoadScheduleComplete != null)
                {
                    OnLoadScheduleComplete(this);
                }
                return;
            }

            _localSchDay = e.Result;
            _localSchDay.BatchStatus = SelectedDate.ToShortDateString();

            // DateTime.Today is the local machine date. For today or an earlier date it requests
            // the employee list and returns before LoadComplete, leaving the rest to
            // getEmployeeProxy_GetEmployeesQuickCompleted. Example: with SelectedDate set to
            // tomorrow, the employee request is skipped and LoadComplete runs. In Scheduling
            // context a first run is then selected and EmployeeList is reset to an empty
            // collection.
            if (SelectedDate.Date <= DateTime.Today.Date)
            {
                Service1Client employeeClient = App.Current.GetSVServiceClient();
                employeeClient.GetEmployeesQuickCompleted += getEmployeeProxy_GetEmployeesQuickCompleted;
                employeeClient.GetEmployeesQuickAsync(App.Current.WCFToken, App.Current.User.SVClientId);
                return;
            }

            LoadComplete();

            if (_context == Context.Scheduling)
                InitialSetSelectedRun();

            ((App)Application.Current).EmployeeList = new ObservableCollection<NEmployee>();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Does nothing when no day is loaded, and in that case it does not raise
        /// OnLoadScheduleComplete. Otherwise it rebuilds with every trip included and then raises
        /// the event.
        /// </summary>
        private void LoadComplete()
        {

            if (_localSchDay != null)
            {
                bool bInculdeAllTrips = true;

                BuildInternalData(_localSchDay, bInculdeAllTrips);

                if (OnLoadScheduleComplete != null)
                {
                    OnLoadScheduleComplete(this);
                }
            }
        }

        /// <summary>
        /// Hides the map, then selects the first run in ComboBoxRun whose estimated distance is
        /// above zero and shows the map again. If no run qualifies, the selection is unchanged and
        /// the map stays collapsed.
        /// </summary>
        private void InitialSetSelectedRun()
        {
            myMap.Visibility = Visibility.Collapsed;

            foreach (SchRun run in ComboBoxRun.Items)
            {
                if (run.EstimatedDistanceInMiles > 0)
                {
                    ComboBoxRun.SelectedItem = run;
                    myMap.Visibility = Visibility.Visible;
                    break;
                }

            }
        }

        private void BuildInternalData(NSchDay schDay, bool bInculdeAllTrips)
        {
            // Keeps the previous run list, because BuildRunsAndTrips replaces _runList with new
            // objects.
            ObservableCollection<SchRun> oldRunList = _runList;

            BuildRunsAndTrips(schDay, bInculdeAllTrips);

            if (oldRunList != null)
            {
                // Carries each old run's map flags over to the new run with the same RunId, so map
                // toggles survive a reload. A run shown as a route also keeps its ButtonStyle. Old
                // runs no longer present in the day are dropped.
                foreach (var oldRun in oldRunList.Where(mdRun => mdRun.MapDisplay || mdRun.MapDisplayPolygon || mdRun.MapDisplayVehicle))
                {

                    if (_runList.Where(r => r.RunId == oldRun.RunId).Count() > 0)
                    {
                        SchRun localRun = _runList.Where(r => r.RunId == oldRun.RunId).First();

                        if (oldRun.MapDisplay)
                        {
                            localRun.ButtonStyle = oldRun.ButtonStyle;
                            localRun.MapDisplay = true;
                        }
                        if (oldRun.MapDisplayPolygon)
                        {
                            localRun.MapDisplayPolygon = true;
                        }
                        if (oldRun.MapDisplayVehicle)
                        {
                            localRun.MapDisplayVehicle = true;
                        }
                    }
                }
            }

            // Rebinding after the flags are restored lets the combo and map see them.
            BindRunCombo();

            UpdateUnschGrid();
        }

        private void BuildRunsAndTrips(NSchDay schDay, bool bInculdeAllTrips)
        {
            string summaryFromResult;
            // App.BuildInternalData fills the unscheduled run ID, run list, trip list, customer
            // dictionary and an optional summary through out parameters, and passes whether the
            // context is Dispatch.
            App.Current.BuildInternalData(schDay, bInculdeAllTrips, out _unscheduledRunId, _context == Context.Dispatch,
                                               out _runList,
                                              out _allTrips,
                                              out _dictCustomer,
                                              out summaryFromResult);

            // Lookup by RunId. Dictionary.Add throws ArgumentException if two runs share a RunId.
            _runDictionary = new Dictionary<int, SchRun>();
            foreach (SchRun run in _runList)
            {
                _runDictionary.Add(run.RunId, run);
            }

            if (!String.IsNullOrEmpty(summaryFromResult))
            {
                MessageBox.Show(summaryFromResult);
            }

            // The trip filter takes its zip codes and unique addresses from list copies of the
            // freshly built trips.
            _ucTripFilter.InitZips(_allTrips.ToList());
            _ucTripFilter.InitUniqueAddresses(_allTrips.ToList());

            foreach (SchRun run in _runList)
            {
                // Computes each run's derived info with the SingleInsert violation set, passing
                // whether the context is Dispatch.
                SchAlgoLibHelper.PublicFillInRunInfo(run, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch, false);
            }
        }

        /// <summary>
        /// Starts a batched unschedule. OnUpdateLoadText fires only when OnLoadSchedule also has
        /// subscribers.
        /// </summary>
        public void UnscheduleTrips(ObservableCollection<Guid> tripGUIDs)
        {
            if (OnLoadSchedule != null)
            {
                OnLoadSchedule(this);
                if (OnUpdateLoadText != null)
                {
                    OnUpdateLoadText("Unscheduling " + tripGUIDs.Count.ToString() + " trips.");
                }
            }
            this.Cursor = Cursors.Wait;

            // Collects each run that loses trips, so their info is recomputed once at the end.
            _unschAffectedRuns = new Dictionary<int, IRun>();

            // Set while a bulk operation is in progress and cleared in DoneWithUnschedule.
            _savingSchedulingResult = true;

            // Stores the caller's own collection. The batch handlers remove from it, so it ends
            // empty once all trips are done.
            _tripsToUnschedule = tripGUIDs;

            UnscheduleTopTrip();
        }


        public void UnassignTrips(ObservableCollection<Guid> tripGUIDs)
        {
            if (OnLoadSchedule != null)
            {
                OnLoadSchedule(this);
                if (OnUpdateLoadText != null)
                {
                    OnUpdateLoadText("Un-assigning " + tripGUIDs.Count.ToString() + " trips.");
                }
            }
            this.Cursor = Cursors.Wait;

            _savingSchedulingResult = true;

            _tripsToUnschedule = tripGUIDs;

            UnassignTopTrip();
        }


        /// <summary>
        /// Remembers the provider name for every batch of this assignment.
        /// </summary>
        public void AssignTrips(ObservableCollection<Guid> tripGUIDs, string providerName)
        {
            _assignToProviderName = providerName;

            if (OnLoadSchedule != null)
            {
                OnLoadSchedule(this);
                if (OnUpdateLoadText != null)
                {
                    OnUpdateLoadText("Assigning " + tripGUIDs.Count.ToString() + " trips.");
                }
            }
            this.Cursor = Cursors.Wait;

            _savingSchedulingResult = true;

            _tripsToUnschedule = tripGUIDs;

            AssignTopTrip();
        }



        /// <summary>
        /// Does not set _assignToProviderName, so AssignTopTrip sends whatever name an earlier call
        /// left there.
        /// </summary>
        public void AssignTrips(ObservableCollection<Guid> tripGUIDs)
        {

            if (OnLoadSchedule != null)
            {
                OnLoadSchedule(this);
                if (OnUpdateLoadText != null)
                {
                    OnUpdateLoadText("Assigning " + tripGUIDs.Count.ToString() + " trips.");
                }
            }
            this.Cursor = Cursors.Wait;

            _savingSchedulingResult = true;

            _tripsToUnschedule = tripGUIDs;

            AssignTopTrip();
        }

        private void UnscheduleTopTrip()
        {
            Service1Client client = App.Current.GetSVServiceClient();
            client.UnscheduleTrips1Completed += unscheduleOneProxy_UnscheduleTrips1Completed;

            // Copies up to the first ten GUIDs without removing them; the completion handler
            // removes them afterwards. Example: 23 trips are sent as batches of 10, 10 and 3.
            ObservableCollection<Guid> topTenTrips = new ObservableCollection<Guid>();

            for (int iii = 0; iii < _tripsToUnschedule.Count && iii < 10; iii++)
            {
                topTenTrips.Add(_tripsToUnschedule[iii]);
            }

            // Passes _unscheduledRunId as the target run and the current user's email with the
            // batch.
            client.UnscheduleTrips1Async(App.Current.WCFToken, App.Current.User.SVClientId, topTenTrips, _unscheduledRunId, ((CymeVel.App)(Application.Current)).User.Email);
        }


        private void UnassignTopTrip()
        {
            BrokerageServiceClient client = App.Current.GetBrokerageServiceProxy();
            client.UnassignTripsCompleted += unassingProxy_UnassignTripsCompleted;

            // Same batching as UnscheduleTopTrip, sent through the brokerage service.
            ObservableCollection<Guid> topTenTrips = new ObservableCollection<Guid>();

            for (int iii = 0; iii < _tripsToUnschedule.Count && iii < 10; iii++)
            {
                topTenTrips.Add(_tripsToUnschedule[iii]);
            }

            client.UnassignTripsAsync(App.Current.User.SVClientId, topTenTrips);
        }


        private void AssignTopTrip()
        {
            BrokerageServiceClient client = App.Current.GetBrokerageServiceProxy();
            client.AssignTripsCompleted += assingProxy_AssignTripsCompleted;

            // Same ten-trip batching, with the stored provider name.
            ObservableCollection<Guid> topTenTrips = new ObservableCollection<Guid>();

            for (int iii = 0; iii < _tripsToUnschedule.Count && iii < 10; iii++)
            {
                topTenTrips.Add(_tripsToUnschedule[iii]);
            }

            client.AssignTripsAsync(App.Current.User.SVClientId, topTenTrips, _assignToProviderName);
        }


        private void assingProxy_AssignTripsCompleted(object sender, AssignTripsCompletedEventArgs e)
        {
            // Math.Min also covers the final partial batch. Example: with 3 left, three heads are
            // removed and the list ends empty.
            int batchCount = Math.Min(_tripsToUnschedule.Count, 10);
            for (int iii = 0; iii < batchCount; iii++)
            {
                _tripsToUnschedule.RemoveAt(0);
            }

            if (_tripsToUnschedule.Count > 0)
            {
                if (OnUpdateLoadText != null)
                {
                    OnUpdateLoadText("Assigning " + _tripsToUnschedule.Count.ToString() + " remaining trips.");
                }

                AssignTopTrip();
            }
            else
            {
                DoneWithUnschedule();
            }
        }


        private void unassingProxy_UnassignTripsCompleted(object sender, UnassignTripsCompletedEventArgs e)
        {
            // Removes the batch just sent from the head of the list, then continues or reloads, as
            // for assignment.
            int batchCount = Math.Min(_tripsToUnschedule.Count, 10);
            for (int iii = 0; iii < batchCount; iii++)
            {
                _tripsToUnschedule.RemoveAt(0);
            }

            if (_tripsToUnschedule.Count > 0)
            {
                if (OnUpdateLoadText != null)
                {
                    OnUpdateLoadText("Un-assigning " + _tripsToUnschedule.Count.ToString() + " remaining trips.");
                }

                UnassignTopTrip();
            }
            else
            {
                DoneWithUnschedule();
            }
        }


        private void unscheduleOneProxy_UnscheduleTrips1Completed(object sender, AsyncCompletedEventArgs e)
        {
            // On failure the rest of the list is left unprocessed and DoneWithUnschedule reloads
            // the day, so the screen shows the server's state.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK);
                DoneWithUnschedule();
                return;
            }

            int batchCount = Math.Min(_tripsToUnschedule.Count, 10);
            for (int iii = 0; iii < batchCount; iii++)
            {
                // Always reads index 0, because each pass removes the head. Single throws if the
                // GUID is missing from _allTrips or matches more than one trip.
                SchTrip tripToUnschedule = _allTrips.Where(x => x.TripGUID == _tripsToUnschedule[0]).Single();
                // Broadcasts the unschedule with the run the trip is leaving, before TripRun is
                // cleared below.
                _localServiceBusTool.SendUnschedule(tripToUnschedule.TripRun.RunId, tripToUnschedule.PickupEvent.ServiceId, tripToUnschedule.TripGUID);

                // Removes both of the trip's events from its old run. The i-- keeps the index
                // aligned after Remove shifts later events down.
                for (int i = 0; i < tripToUnschedule.TripRun.Events.Count; i++)
                {
                    if (tripToUnschedule.TripRun.Events[i].TripGUID == tripToUnschedule.TripGUID)
                    {
                        tripToUnschedule.TripRun.Events.Remove(tripToUnschedule.TripRun.Events[i]);
                        i--;
                    }
                }

                if (!_unschAffectedRuns.ContainsKey(tripToUnschedule.TripRun.RunId))
                {
                    _unschAffectedRuns.Add(tripToUnschedule.TripRun.RunId, tripToUnschedule.TripRun);
                }

                // Moves both events to the unscheduled run and detaches the trip from its old run
                // in the local model.
                tripToUnschedule.PickupEvent.RunId = tripToUnschedule.DropoffEvent.RunId = _unscheduledRunId;
                tripToUnschedule.TripRun = null;
                _tripsToUnschedule.RemoveAt(0);
            }

            if (_tripsToUnschedule.Count > 0)
            {
                if (OnUpdateLoadText != null)
                {
                    OnUpdateLoadText("Unscheduling " + _tripsToUnschedule.Count.ToString() + " remaining trips.");
                }
                UnscheduleTopTrip();
            }
            else
            {
                // After the last batch, each affected run has its info, summary and violation
                // brushes recomputed once. The Dispatch flag is passed as false here in every
                // context.
                foreach (var run in _unschAffectedRuns.ToList())
                {
                    SchAlgoLibHelper.PublicFillInRunInfo(run.Value as SchRun, NViolationSet.SetType.SingleInsert, false, false);
                    run.Value.UpdateSummary();
                    SchRun.UpdateViolationBrushes(run.Value as SchRun);
                }
                DoneWithUnschedule();
            }
        }

        /// <summary>
        /// Sends the whole list in one call. Its completion only reloads the day and updates no
        /// local model first.
        /// </summary>
        private void UnscheduleAllAtOnce()
        {
            Service1Client client = App.Current.GetSVServiceClient();
            client.UnscheduleTrips1Completed += client_UnscheduleTrips1Completed;
            client.UnscheduleTrips1Async(App.Current.WCFToken, App.Current.User.SVClientId, _tripsToUnschedule, _unscheduledRunId, ((CymeVel.App)(Application.Current)).User.Email);
        }

        private void client_UnscheduleTrips1Completed(object sender, AsyncCompletedEventArgs e)
        {
            DoneWithUnschedule();
        }

        /// <summary>
        /// Shared ending for every bulk operation: it reloads the day into
        /// client_GetSchDayCompleted.
        /// </summary>
        private void DoneWithUnschedule()
        {
            if (OnUpdateLoadText != null)
            {
                OnUpdateLoadText("Loading schedule...");
            }

            Service1Client client = App.Current.GetSVServiceClient();
            client.GetSchDayCompleted += client_GetSchDayCompleted;
            try
            {
                if (OnLoadSchedule != null)
                {
                    OnLoadSchedule(this);
                }

                client.GetSchDayAsync(App.Current.WCFToken, App.Current.User.SVClientId, SelectedDate.ToShortDateString(), App.Current.ClientId, true);

                this.Cursor = Cursors.Wait;
            }
            catch (Exception ex)
            {
                if (OnLoadScheduleComplete != null)
                {
                    OnLoadScheduleComplete(this);
                }
                MessageBox.Show(ex.Message + " " + ex.InnerException, "Error", MessageBoxButton.OK);
            }

            // Cleared as soon as the reload request starts, not when its reply arrives.
            _savingSchedulingResult = false;
        }

        public bool SchResultsVisible()
        {
            return (gridSchResults.Visibility == Visibility.Visible);
        }

        /// <summary>
        /// Clears the selected result and _dspGUID, then restores the unscheduled grid and hides
        /// the results grid. Dispatcher.Invoke runs this synchronously on the UI thread, so it can
        /// be called from another thread.
        /// </summary>
        public void HideSchResults()
        {
            RemoveSelectedSchResult();

            _dspGUID = Guid.Empty;
            this.Dispatcher.Invoke(new Action(() =>
            {
                gridUnschDataGrid.Opacity = 1.0;
                gridUnschDataGrid.Visibility = Visibility.Visible;
                dgSchResults.ItemsSource = null;
                gridSchResults.Visibility = Visibility.Collapsed;
                gridSchResults.Opacity = 0.0;
            }));
        }



        /// <summary>
        /// Returns null when no run is selected. Hard cast: a selected item that is not a SchRun
        /// throws.
        /// </summary>
        public SchRun GetSelectedRun()
        {
            return (SchRun)ComboBoxRun.SelectedItem;
        }

        /// <summary>
        /// Marshals the selection onto the combo's UI thread and waits for it to finish.
        /// </summary>
        public void SetSelectedRun(SchRun run)
        {
            ComboBoxRun.Dispatcher.Invoke(new Action(() =>
            {
                ComboBoxRun.SelectedItem = run;
            }));
        }

        /// <summary>
        /// A function which the runs have to comform to to be displayed.
        /// </summary>
        public Func<SchRun, bool> RunConformsToFilters { get; set; }
    }
}
