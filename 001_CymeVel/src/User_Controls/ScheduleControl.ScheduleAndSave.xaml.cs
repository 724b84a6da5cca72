/*
 * Manages the map layers, run edits, single-trip scheduling and run saves for the schedule
 * control. CreatePolygonLayer and BestMapView turn run and location data into map shapes and a
 * view rectangle. Closing a template window leads to BeginUpdateRun, which sends an async work-day
 * update; its completion handler rebinds the run combo, recomputes the run and broadcasts the
 * change. SchUsingVioSet filters the candidate runs by context, searches them on a worker thread
 * and switches the view to a results grid. SaveRunToDB disables the control until
 * client_SaveRunCompleted re-enables it. The App flags AreScheduling and DisplayingSchResults, set
 * here, make UpdateUnschGrid do nothing while they are true.
 */
using Microsoft.Maps.MapControl.WPF;
using ForceResult = CymeVel.Model.ForceResult;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CymeVel.Model;
using System.Data;
using SchAlgoLib.Model;
using CymeVel.Tools;
using System.Collections.ObjectModel;
using System.Windows.Data;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using System.Threading.Tasks;

namespace CymeVel.User_Controls
{
    public partial class ScheduleControl : UserControl
    {
        /// <summary>
        /// Rebuilds the polygon layer from scratch on each call. Each run with MapDisplayPolygon
        /// set and a polygon gets one shape: a 1-pixel black outline, its fill taken from the
        /// polygon's FillColor, and its vertices added in list order.
        /// </summary>
        private void CreatePolygonLayer()
        {
            // Without the clear, repeated calls would stack duplicate polygons on the layer.
            myMap.MapLayerPolygons.Children.Clear();
            foreach (SchRun run in _runList)
            {
                if (run.MapDisplayPolygon)
                {
                    // A flagged run with no polygon is skipped, so later runs are still drawn.
                    if (run.ServiceAreaPolygon == null)
                        continue;
                    SolidColorBrush colorBrush = new SolidColorBrush(Colors.Black);
                    MapPolygon boundPoly = new MapPolygon();
                    boundPoly.Locations = new LocationCollection();
                    boundPoly.Stroke = colorBrush;
                    // Opacity applies to the whole element, so the fill and the outline are both
                    // drawn at 0.375.
                    boundPoly.Opacity = 0.375;
                    boundPoly.StrokeThickness = 1;
                    boundPoly.Fill = new SolidColorBrush(run.ServiceAreaPolygon.FillColor);
                    foreach (SVPolygonVert vertex in run.ServiceAreaPolygon.Vertices)
                    {
                        boundPoly.Locations.Add(new Location(vertex.Latitude, vertex.Longitude));
                    }

                    myMap.MapLayerPolygons.Children.Add(boundPoly);
                }
            }
        }
        /// <summary>
        /// Computes a bounding box over all locations and pads it by 0.01 degrees on every side.
        /// The extremes start inverted (north -85, south +85, east -180, west +180), so the first
        /// location overwrites all four. For example, (40.0,-75.0) and (40.5,-74.2) give north
        /// 40.5, south 40.0, east -74.2 and west -75.0, which become the rectangle 40.51, -75.01,
        /// 39.99, -74.19. An empty list returns the padded inverted seeds.
        /// </summary>
        public LocationRect BestMapView(IList<Location> locations)
        {
            double north = -85;
            double south = +85;
            double east = -180;
            double west = +180;

            for (int i = 0; i < locations.Count; i++)
            {
                if (locations[i].Latitude > north)
                    north = locations[i].Latitude;
                if (locations[i].Latitude < south)
                    south = locations[i].Latitude;
                if (locations[i].Longitude > east)
                    east = locations[i].Longitude;
                if (locations[i].Longitude < west)
                    west = locations[i].Longitude;
            }

            // LocationRect takes its arguments in the order north, west, south, east, so the
            // padding widens every edge outward.
            return new LocationRect(north + .01, west - .01, south - .01, east + .01);
        }

        /// <summary>
        /// Posting the call with BeginInvoke lets BeginUpdateRun run after the Closed event has
        /// finished, rather than inside it.
        /// </summary>
        private void templateWindow_Closed(object sender, EventArgs e)
        {
             ServiceTemplateChildWindow runEditWindow = (ServiceTemplateChildWindow)sender;
            Dispatcher.BeginInvoke(new Action<ServiceTemplateChildWindow>(BeginUpdateRun), runEditWindow);
        }
        private void BeginUpdateRun(ServiceTemplateChildWindow runEditWindow)
        {
            // DialogResult is nullable; a null or false result (closed or cancelled) leaves
            // everything unchanged.
            if (runEditWindow.DialogResult != null && runEditWindow.DialogResult.Value)
            {
                // Builds the work day from the edited template. The date comes from DatePicker1,
                // so SelectedDate must be set. The from and to times keep only hour, minute and
                // second on 1 Jan 1900. Both garage addresses are copied field by field into new
                // NAddressLocation objects. The polygon id and the vehicle id become null when the
                // template has none.
                SVModel.ServiceWorkTemplate editedTemplate = (SVModel.ServiceWorkTemplate)runEditWindow.DataContext;
                SchRun dailyRun = runEditWindow.DailyRun;
                SVModel.ServiceWorkDay runToUpdate = new SVModel.ServiceWorkDay()
                {
                    DayOfWeek = DatePicker1.SelectedDate.Value.DayOfWeek.ToString(),
                    Description = editedTemplate.Description,
                    ServiceDate = new DateTime(DatePicker1.SelectedDate.Value.Year, DatePicker1.SelectedDate.Value.Month, DatePicker1.SelectedDate.Value.Day),
                    WorkDayId = dailyRun.RunId,
                    EmployeeId = editedTemplate.Driver.EmployeeId,
                    FromTime = new DateTime(1900, 1, 1, editedTemplate.FromTime.Hour, editedTemplate.FromTime.Minute, editedTemplate.FromTime.Second),
                    ToTime = new DateTime(1900, 1, 1, editedTemplate.ToTime.Hour, editedTemplate.ToTime.Minute, editedTemplate.ToTime.Second),
                    GarageAddress = new NAddressLocation() { Address = editedTemplate.GarageAddress.Address, Address1 = editedTemplate.GarageAddress.Address1, City = editedTemplate.GarageAddress.City, State = editedTemplate.GarageAddress.State, Latitude = editedTemplate.GarageAddress.Latitude, Longitude = editedTemplate.GarageAddress.Longitude, Phone = editedTemplate.GarageAddress.Phone, Zip = editedTemplate.GarageAddress.Zip },
                    ToGarageAddress = new NAddressLocation() { Address = editedTemplate.ToGarageAddress.Address, Address1 = editedTemplate.ToGarageAddress.Address1, City = editedTemplate.ToGarageAddress.City, State = editedTemplate.ToGarageAddress.State, Zip = editedTemplate.ToGarageAddress.Zip, Latitude = editedTemplate.ToGarageAddress.Latitude, Longitude = editedTemplate.ToGarageAddress.Longitude, Phone = editedTemplate.ToGarageAddress.Phone },
                    IsInactive = dailyRun.IsCanceled,
                    Name = editedTemplate.Name,
                    ServiceAreaPolyId = editedTemplate.ServiceAreaPolygon == null ? (int?)null : editedTemplate.ServiceAreaPolygon.ServiceAreaPolygonId,
                    VehicleId = editedTemplate.Vehicle == null ? (int?)null : editedTemplate.Vehicle.VehicleId,
                    FundingSourceId = editedTemplate.FundingSourceId
                };
                // The local run's funding source is updated before the service call. If no run in
                // _runList has this id, only the server copy is changed.
                SchRun run = _runList.Where(x => x.RunId == runToUpdate.WorkDayId).FirstOrDefault();
                if (run != null)
                    run.FundingSourceId = runToUpdate.FundingSourceId;
                CymeVel.SVServiceReference.Service1Client updateRunClient = ((App)Application.Current).GetSVServiceClient();
                // Kept so the completion handler can broadcast which run changed.
                _updatedRunId = runToUpdate.WorkDayId;
                updateRunClient.UpdateServiceWorkDayCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(updateRunClient_UpdateServiceWorkDayCompleted);
                updateRunClient.UpdateServiceWorkDayAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, runToUpdate, ((App)Application.Current).User.Email);
                // The wait cursor stays until updateRunClient_UpdateServiceWorkDayCompleted resets
                // it on either the error path or the success path.
                Cursor = Cursors.Wait;
            }
        }
        /// <summary>
        /// Works as a toggle. Clicking the button of the trip already selected clears _selGUID and
        /// the grid selection; any other event becomes the grid selection. The map is redrawn in
        /// both cases.
        /// </summary>
        private void buttonPos_Click(object sender, RoutedEventArgs e)
        {
            Button posButton = (Button)sender;
            if (((SchEvent)posButton.DataContext).TripGUID == _selGUID)
            {
                _selGUID = Guid.Empty;
                DataGrid1.SelectedItem = null;
            }
            else
                DataGrid1.SelectedItem = posButton.DataContext;
            CreateMapLayer(false);
        }


        public void UpdateUnschGrid()
        {
            // The grid is not replaced while a search runs or results are shown, so the selected
            // unscheduled trip stays in place.
            if (((App)Application.Current).AreScheduling || ((App)Application.Current).DisplayingSchResults)
                return;
            if (_allTrips == null)
                return;
            try
            {
                // The catch only covers posting to the dispatcher; exceptions thrown inside the
                // posted action are not caught by it.
                Dispatcher.BeginInvoke(new Action(() => 
                {
                    // Raised around the ItemsSource swap so selection-change handling can tell
                    // this rebind apart from a user selection.
                    _ignoreUnschSelectionChange = true;
                    DataGridUnsch.ItemsSource = new ListCollectionView(GetFilteredTrips());
                    // Counts from all trips, not the filtered list: 5 will-call trips with 2 of
                    // them cancelled display "(3 Will Calls)".
                    textBlockNumWillCall.Text = string.Format("({0} Will Calls)", _allTrips.Where(x => x.WillCallStat == SchTrip.WillCallStatus.IsWillCall && x.IsCanceled == false).Count());
                    _ignoreUnschSelectionChange = false;
                }));
            }
            catch (Exception)
            {
            }
        }
        private List<SchTrip> GetFilteredTrips()
        {
            // The filter gets a copy of _allTrips together with the will-call checkbox state and
            // the current sort column and direction.
            return _ucTripFilter.ApplyFilter(_allTrips.ToList(), true, checkBoxShowWillCall.IsChecked == true, null, _unschDataGridSortDirection, _unschDataGridSortColumn);
        }
        protected async void SchUsingVioSet(SchTrip unschTrip, NViolationSet.SetType vioSet)
        {
            // Cancelling this prompt returns before the trip is locked or any state changes.
            if(unschTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall && MessageBox.Show("Will Call Trip requested pickup time being set to now.", string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            List<ForceResult> localForceResultList = null;

            // The trip stays locked while the search runs. It is released with
            // LockTrip(Guid.Empty) only on the no-solution path.
            _localServiceBusTool.LockTrip(unschTrip.TripGUID);
            Cursor = Cursors.Wait;

            List<SchRun> subList = null;
            if (_context == Context.Dispatch)
            {
                // In Dispatch context, candidates are runs that are ticked in tfHolder, not
                // cancelled and allowed for the trip's funding source.
                IEnumerable<int> selectedRuns = tfHolder.SelectedRuns.Where(x => x.Selected).Select(x => x.Run.RunId).Distinct();
                subList = _runList.ToList()
                    .Where(x => 
                    {
                        if (x.IsCanceled == false && selectedRuns.Contains(x.RunId))
                        {
                            // An empty exclusivity list means the run accepts any funding source.
                            if (x.ExclusiveToFundingSourceIds.Count() == 0 || x.ExclusiveToFundingSourceIds.Contains(unschTrip.PickupEvent.FundingSourceId))
                            {
                                // A run that is not on break and has no break end is kept only
                                // when its GPS position is known and not gone; runs on
                                // break, or with a break end set, pass regardless of GPS status.
                                if (x.CurrentLoginStatus != SchRun.LoginStatus.OnBreak && x.CurrentLoginStatus != SchRun.LoginStatus.OnBreakLate && x.BreakEnd == null) 
                                {
                                    return x.CurrentGPSPositionStatus != SchRun.GPSPositionStatus.GPSGone && x.CurrentGPSPositionStatus != SchRun.GPSPositionStatus.Unknown;
                                }
                                return true;
                            }
                        }
                        return false;
                    }).ToList();
            }
            else
            {
                // A user with assigned vehicles sees only runs on those vehicles. Cancelled runs
                // are included only when the show-cancelled box is checked.
                if (((App)Application.Current).User.VehicleIds != null && ((App)Application.Current).User.VehicleIds.Count > 0)
                    subList = _runList.ToList().Where(x => 
                    {
                        if (x.ExclusiveToFundingSourceIds.Count() == 0 || x.ExclusiveToFundingSourceIds.Contains(unschTrip.PickupEvent.FundingSourceId))
                        {
                            if (checkBoxShowCanceledRuns.IsChecked.Value == true || x.IsCanceled == false)
                                return ((App)Application.Current).User.VehicleIds.Contains(x.VehicleId);
                        }
                        return false;
                    }).ToList();
                else
                {
                    // Otherwise vehicle groups filter the runs. If no group is selected, every
                    // non-cancelled run passes; if some are selected, runs with no group are
                    // excluded.
                    HashSet<Guid> selectedVehicleGroups = new HashSet<Guid>();
                    foreach(VehicleGroupSelect vgs in cboVehicGroup.ItemsSource)
                    {
                        if (vgs.Selected)
                        {
                            selectedVehicleGroups.Add(vgs.VehicleGroup.VehicleGroupId);
                        }
                    }
                    subList = _runList.ToList().Where(x =>
                    {
                        if (x.IsCanceled == false)
                        {
                            if (selectedVehicleGroups.Count == 0 ||
                                (x.VehicleGroupId != null && selectedVehicleGroups.Contains((Guid)x.VehicleGroupId)))
                            {
                                if (x.ExclusiveToFundingSourceIds.Count() == 0 || x.ExclusiveToFundingSourceIds.Contains(unschTrip.PickupEvent.FundingSourceId))
                                {
                                    // An exclusive run also checks the payee funding source when
                                    // one is set. A run exclusive to {3}, with pickup funding 3
                                    // and payee 7, is rejected; with payee null it is accepted.
                                    if(x.ExclusiveToFundingSourceIds.Count() != 0)
                                    {
                                        if(unschTrip.PickupEvent.PayeeFundingSourceId != null)
                                        {
                                            return x.ExclusiveToFundingSourceIds.Contains((int)unschTrip.PickupEvent.PayeeFundingSourceId);
                                        }
                                    }
                                    return true;
                                }
                            } 
                        }
                        return false;
                    }).ToList();
                }
            }
            // The search runs on a worker thread so the UI stays responsive. AreScheduling is true
            // meanwhile, which makes UpdateUnschGrid return early.
            await Task.Run(() =>
            {
                ((App)Application.Current).AreScheduling = true;
                localForceResultList = SchAlgoLibHelper.FindBestSolution(subList, unschTrip.PickupEvent, unschTrip.DropoffEvent, vioSet, null, _context == Context.Dispatch, false);
                ((App)Application.Current).AreScheduling = false;
            });

            if (localForceResultList != null && localForceResultList.Count() > 0)
            {
                SchTrip selectedTrip = (SchTrip)DataGridUnsch.SelectedItem;

                // Computes pickup distances for the results against the candidate runs and the
                // currently selected unscheduled trip.
                UtilTool.CalcPUDistance(localForceResultList, subList, selectedTrip, justScheduled, ComboBoxRun, _context == Context.Dispatch);

                // Clears the run selection and the event grid, binds the results and makes the
                // results grid visible at opacity 0 before starting the storyboard. Setting
                // DisplayingSchResults keeps UpdateUnschGrid from rebinding while the results are
                // shown.
                Dispatcher.Invoke(new Action(() =>
                {
                    ComboBoxRun.SelectedItem = null;
                    DataGrid1.SelectedItems.Clear();
                    DataGrid1.SelectedItem = null;
                    DataGrid1.ItemsSource = null;
                    dgSchResults.ItemsSource = localForceResultList;
                    gridSchResults.Opacity = 0;
                    gridSchResults.Visibility = Visibility.Visible;
                    ((App)Application.Current).DisplayingSchResults = true;
                    StoryboardBeginSingleSch.Completed += new EventHandler(StoryboardBeginSingleSch_Completed);
                    try
                    {
                        StoryboardBeginSingleSch.Begin();
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }));
            }
            else
            {
                Cursor = Cursors.Arrow;
                // Setting the selection to null and then back to the same run raises a selection
                // change, so the run's display is rebuilt with the cleared GUIDs.
                if (ComboBoxRun.SelectedItem != null)
                {
                    SchRun oldSelection = (SchRun)ComboBoxRun.SelectedItem;
                    ComboBoxRun.SelectedItem = null;
                    DataGrid1.SelectedItems.Clear();
                    DataGrid1.SelectedItem = null;
                    _dspGUID = _selGUID = Guid.Empty;
                    DataGrid1.ItemsSource = null;
                    ComboBoxRun.SelectedItem = oldSelection;
                }
                MessageBox.Show("No solution found.");
                _localServiceBusTool.LockTrip(Guid.Empty);
            }
        }
        private void buttonPos_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing Shift while hovering an event restores the original styles of both of that
            // trip's buttons.
            if (_curHoverSchEvent != null)
            {
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                {
                    HltOtherEvent(_curHoverSchEvent, false);
                }
            }
        }
        /// <summary>
        /// Sends the run to the service and disables the whole control until
        /// client_SaveRunCompleted runs. Each pickup and dropoff event adds its ServiceId to the
        /// list passed to the service. The last argument is the user's email, a space and the
        /// trimmed originAction, such as "[Map Display]", so originAction must not be null.
        /// </summary>
        protected void SaveRunToDB(IRun run, string originAction)
        {
            _savingSchedulingResult = true;

            CymeVel.SVServiceReference.Service1Client saveRunWS = ((App)Application.Current).GetSVServiceClient();
            ObservableCollection<int> servicesToIgnore = new ObservableCollection<int>();
            foreach (SchEvent se in run.Events)
            {
                if (se.EventType == RunEventEnum.RunEventType.Pickup || se.EventType == RunEventEnum.RunEventType.Dropoff)
                    servicesToIgnore.Add(se.ServiceId);
            }
            this.IsEnabled = false;
            // Stored so the completion handler can broadcast this run id.
            _savingRunId = run.RunId;
            saveRunWS.SaveRunCompleted += new EventHandler<SaveRunCompletedEventArgs>(client_SaveRunCompleted);
            saveRunWS.SaveRunAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, SelectedDate.ToShortDateString(), run.RunId, servicesToIgnore, ((App)Application.Current).User.Email + " " + originAction.Trim());
            Cursor = Cursors.Wait;
        }
        private void client_SaveRunCompleted(object sender, SaveRunCompletedEventArgs e)
        {
            // The UI is restored on both the error path and the success path. An error only shows
            // its message and skips both the broadcast and OnSaveRunComplete.
            Cursor = Cursors.Arrow;
            this.IsEnabled = true;
            _savingSchedulingResult = false;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            _localServiceBusTool.SendRunChanged(_savingRunId);
            if (OnSaveRunComplete != null)
                OnSaveRunComplete(this);
        }

        /// <summary>
        /// Highlights or restores the buttons of the other half of the hovered event's trip. Events
        /// of the selected trip, or events with no trip, are ignored. If no trip matches the GUID,
        /// First throws and the empty catch makes the call do nothing.
        /// </summary>
        private void HltOtherEvent(SchEvent hoverEvent, bool bMouseIn)
        {
            if (hoverEvent.TripGUID == _selGUID || hoverEvent.TripGUID == Guid.Empty)
                return;
            try
            {
                SchTrip trip = _allTrips.Where(trip1 => trip1.TripGUID == hoverEvent.TripGUID).First();
                SchEvent otherEvent = (trip.PickupEvent == hoverEvent ? trip.DropoffEvent : trip.PickupEvent);
                Style otherBrush = null;
                Style thisBrush = null;

                if (bMouseIn)
                {
                    // While highlighting, both events' MouseEnter values are reset to
                    // DateTime.MinValue. Each button then gets the style of its own event type: if
                    // the other event is a pickup, it gets PickupButton and the hovered event gets
                    // DropoffButton.
                    hoverEvent.MouseEnter = otherEvent.MouseEnter = DateTime.MinValue;
                    if (otherEvent.EventType == RunEventEnum.RunEventType.Pickup)
                    {
                        otherBrush = (Style)((App)Application.Current).Resources["PickupButton"];
                        thisBrush = (Style)((App)Application.Current).Resources["DropoffButton"];
                    }
                    else
                    {
                        otherBrush = (Style)((App)Application.Current).Resources["DropoffButton"];
                        thisBrush = (Style)((App)Application.Current).Resources["PickupButton"];
                    }
                }
                else
                {
                    // On release, each button goes back to the ButtonStyle stored on its own
                    // event.
                    otherBrush = otherEvent.ButtonStyle;
                    thisBrush = hoverEvent.ButtonStyle;
                }
                otherEvent.MapButton.Style = otherBrush;
                hoverEvent.MapButton.Style = thisBrush;
            }
            catch
            {

            }
        }

        private void updateRunClient_UpdateServiceWorkDayCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Cursor = Cursors.Arrow;
                MessageBox.Show(e.Error.Message);
                return;
            }
            // The run is captured before the selection is cleared, so it can be recomputed and
            // re-selected after BindRunCombo.
            SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;
           
            // BeginInvoke only queues this clear, so BindRunCombo and PublicFillInRunInfo run
            // first. The re-select below is queued after the clear.
            ComboBoxRun.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ComboBoxRun.SelectedItem = null;
                }));
            BindRunCombo();
            SchAlgoLibHelper.PublicFillInRunInfo(selRun, NViolationSet.SetType.Force, _context == Context.Dispatch, false);
            try
            {
                ComboBoxRun.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ComboBoxRun.SelectedItem = selRun;
                }));
               
            }
            catch
            {
                try
                {
                    ComboBoxRun.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ComboBoxRun.SelectedItem = ComboBoxRun.Items[0];
                    }));
                }
                catch
                {
                }
            }
            Cursor = Cursors.Arrow;
            // Broadcasts the id stored by BeginUpdateRun.
            _localServiceBusTool.SendRunChanged(_updatedRunId);
        }
        private void buttonPos_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Shift while hovering an event highlights the other event of the same trip.
            if (_curHoverSchEvent != null)
            {
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                {
                    HltOtherEvent(_curHoverSchEvent, true);
                }
            }
        }


        /// <summary>
        /// Takes the selected unscheduled trip out of the selected run and deselects every result.
        /// Any exception, such as no trip being selected, is swallowed.
        /// </summary>
        public void RemoveSelectedSchResult()
        {
            try
            {
                SchTrip selectedTrip = (SchTrip)DataGridUnsch.SelectedItem;
                _selGUID = selectedTrip.TripGUID;
                SchRun selectedRun = (SchRun)ComboBoxRun.SelectedItem;
                if (selectedRun != null && selectedRun.Events.Where(x => x.TripGUID == selectedTrip.TripGUID).Count() > 0)
                {
                    // Stepping i back after RemoveAt keeps the next event from being skipped. With
                    // [A, B, C], where A and B belong to the trip, removing A moves B to index 0,
                    // and without i-- the loop would check C next.
                    for (int i = 0; i < selectedRun.Events.Count(); i++)
                    {
                        if (selectedRun.Events[i].TripGUID == selectedTrip.TripGUID)
                        {
                            selectedRun.Events.RemoveAt(i);
                            i--;
                        }
                    }
                    // The run's info and summary are recomputed after the removal, because its
                    // event list changed.
                    SchAlgoLibHelper.PublicFillInRunInfo(selectedRun, NViolationSet.SetType.Force, _context == Context.Dispatch, false);
                    selectedRun.UpdateSummary();
                }
                if (dgSchResults.ItemsSource != null)
                    foreach (ForceResult item in dgSchResults.ItemsSource)
                    {
                        item.IsSelected = false;
                    }
            }
            catch
            {

            }
        }
        
        /// <summary>
        /// Moves the clicked event's trip from its current run into the run selected in the combo.
        /// Single requires exactly one trip with that GUID. The search runs synchronously on the UI
        /// thread, and AreScheduling is set for its duration.
        /// </summary>
        private void buttonPos_ClickSelectRun(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    myMap.MapLayerUnsch.Visibility = Visibility.Hidden;
                    SchEvent hoverEvent = (SchEvent)((Button)sender).DataContext;
                    SchTrip trip = _allTrips.Where(x => x.TripGUID == hoverEvent.TripGUID).Single();
                    IRun selectedTrun = trip.TripRun;
                    _selGUID = trip.TripGUID;
                    SchRun oldSelection = (SchRun)ComboBoxRun.SelectedItem;
                    ComboBoxRun.SelectedItem = null;
                    Cursor = Cursors.Wait;
                    ((App)Application.Current).AreScheduling = true;
                    ForceResult forceResult = SchAlgoLibHelper.FindBestForceForRun1(trip.PickupEvent, trip.DropoffEvent, oldSelection, NViolationSet.SetType.Force, _context == Context.Dispatch, false);
                    ((App)Application.Current).AreScheduling = false;
                    if (forceResult != null)
                    {
                        // The events are removed from the source run before the insert, and that
                        // run is recomputed with the SingleInsert set.
                        selectedTrun.Events.Remove(trip.PickupEvent);
                        selectedTrun.Events.Remove(trip.DropoffEvent);
                        SchAlgoLibHelper.PublicFillInRunInfo((SchRun)selectedTrun, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch, false);
                        selectedTrun.UpdateSummary();
                        SchRun.UpdateViolationBrushes((SchRun)selectedTrun);
                        Cursor = Cursors.Arrow;
                        forceResult.IsSelected = true;
                        // The pickup is inserted first, so DropoffIndex counts positions in a list
                        // that already contains the pickup.
                        forceResult.Run.Events.Insert(forceResult.PickupIndex, trip.PickupEvent);
                        forceResult.Run.Events.Insert(forceResult.DropoffIndex, trip.DropoffEvent);
                        SchAlgoLibHelper.PublicFillInRunInfo(forceResult.Run, NViolationSet.SetType.Force, _context == Context.Dispatch, false);
                        // Only the destination run is passed to SaveRunToDB here; trip RunIds and
                        // TripRun are updated locally afterwards.
                        SaveRunToDB(forceResult.Run, "[Map Display]");
                        trip.PickupEvent.RunId = trip.DropoffEvent.RunId = forceResult.Run.RunId;
                        trip.TripRun = forceResult.Run;

                        forceResult.Run.UpdateSummary();
                        SchRun.UpdateViolationBrushes(forceResult.Run);
                        CreateMapLayer(false);
                    }
                    else
                    {
                        Cursor = Cursors.Arrow;
                        if (ComboBoxRun.SelectedItem != null)
                        {
                            SchRun older = (SchRun)ComboBoxRun.SelectedItem;
                            ComboBoxRun.SelectedItem = null;
                            DataGrid1.SelectedItems.Clear();
                            DataGrid1.SelectedItem = null;
                            _dspGUID = _selGUID = Guid.Empty;
                            DataGrid1.ItemsSource = null;
                            ComboBoxRun.SelectedItem = older;
                        }
                        MessageBox.Show("No solution found. Consider relaxing violation restrictions.");
                    }
                    // The combo selection is restored on both the success path and the no-solution
                    // path.
                    ComboBoxRun.SelectedItem = oldSelection;
                }));
        }
    }
}
