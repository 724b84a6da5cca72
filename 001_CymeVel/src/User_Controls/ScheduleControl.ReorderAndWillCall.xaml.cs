/*
 * Manages the run-reorder panel, the saving of a reordered run or a forced trip insert, break
 * insertion through the report service, will-call pins on the map, routed distance updates and a
 * few display toggles of the schedule control. A reorder starts by wrapping a new SchRun built
 * from the selected run in _reorderRunPackage. It then fades in the reorder grid and recomputes
 * violations on that copy each time rows are dragged. On OK the copy's order is written back to
 * the selected run in one of three ways: a forced trip insert, an asynchronous break insert that
 * re-enters the OK handler when it finishes, or a plain sequence copy. Each path that saves ends
 * by fading the reorder grid out. Will-call display reads the shared _allTrips list and the
 * toggled _selectedWillCallTripGUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Windows.Controls.DataVisualization.Charting;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using System.Windows.Data;
using System.Windows.Markup.Primitives;
using SchAlgoLib.Model;
using SchAlgoLib;
using CymeVel.ReportService;
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.PopupWindows;
using IronXL;

namespace CymeVel.User_Controls
{
    public partial class ScheduleControl
    {
        void mapDspWindow_Closed(object sender, EventArgs e)
        {
            VehicMapDisplayWindow vehicMapDspWindow = (VehicMapDisplayWindow)sender;

            // The options are copied only when the dialog closed with a true result; a null or
            // false result leaves the animator's settings and the vehicle positions unchanged.
            if(vehicMapDspWindow.DialogResult.HasValue)
            {
                if(vehicMapDspWindow.DialogResult.Value)
                {
                    // Each option is copied field by field into the animator's existing options
                    // object rather than replacing that object with the window's DataContext.
                    VehicleDisplayOptions vdo = (VehicleDisplayOptions)vehicMapDspWindow.DataContext;
                    _vehicleAnimator.VehicDisplayOptions.DisplayBlipForAllSelectedVehicles = vdo.DisplayBlipForAllSelectedVehicles;
                    _vehicleAnimator.VehicDisplayOptions.CurVehicleBlipColor = vdo.CurVehicleBlipColor;
                    _vehicleAnimator.VehicDisplayOptions.DisplayBlipForCurrentVehicle = vdo.DisplayBlipForCurrentVehicle;
                    _vehicleAnimator.VehicDisplayOptions.SelectedVehiclesBlipColor = vdo.SelectedVehiclesBlipColor;
                    _vehicleAnimator.VehicDisplayOptions.AnimateBusses = vdo.AnimateBusses;
                    _vehicleAnimator.VehicDisplayOptions.AnimateRefreshRateSeconds = vdo.AnimateRefreshRateSeconds;
                    _vehicleAnimator.VehicDisplayOptions.TotalAnimationTimeSeconds = vdo.TotalAnimationTimeSeconds;
                    _vehicleAnimator.VehicDisplayOptions.AnimateJustSelectedBuss = vdo.AnimateJustSelectedBuss;
                    _vehicleAnimator.VehicDisplayOptions.MaxTimeSpanMinutes = vdo.MaxTimeSpanMinutes;

                    UpdateVehicleLocations();
                }
            }
        }

        public void RefreshBegin()
        {
            // The "Refreshing..." text is suppressed while a scheduling result is being saved or
            // when dispatch refresh is disabled app-wide; RefreshEnd clears the text either way.
            if (!_savingSchedulingResult && !((App)Application.Current).DisableDispatchRefresh)
                tbLastUpdate.Text = "Refreshing...";
        }

        public void RefreshEnd()
        {
            tbLastUpdate.Text = string.Empty;
        }

        private void EnableDataGrids(bool isEnabled)
        {
            DataGrid1.IsEnabled = isEnabled;
            dgSchResults.IsEnabled = isEnabled;
        }

        private void _btnReoroder_Click(object sender, RoutedEventArgs e)
        {
            // Viewer-only users are stopped before any reorder state is created.
            if (((App)Application.Current).IsScheduleViewerOnly)
            {
                MessageBox.Show("Access denied.");
                return;
            }

            SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;
            if(selRun == null)
                return;

            // Edits happen on a new SchRun built from the selection, so the selected run is only
            // changed when OK is pressed. Null ForceResult and ForceTrip mark a plain reorder,
            // which is the case the rest of this file tests for.
            _reorderRunPackage = new RunReorderPackage()
            {
                ReorderRun = new SchRun(selRun),
                //for planning, pass null.
                ForceResult = null,
                ForceTrip = null
            };

            ReorderInit();
        }

        private void ReorderInit()
        {
            if (_reorderRunPackage == null)
                return;

            Cursor = Cursors.Arrow;
            // The original and reorganized mile labels start with the same value and only the
            // reorganized one changes as rows move. For example, 12.3456 miles is shown as "12.35
            // miles".
            _textBlockReorgEstMiles.Text = _textBlockOrigEstMiles.Text = 
                decimal.Round(Convert.ToDecimal(_reorderRunPackage.ReorderRun.TotalEstimatedDistanceInMiles), 2).ToString() + " miles";
            _textBlockReoderRunName.Text = _reorderRunPackage.ReorderRun.RunName;
            _gridReorder.Opacity = 0;
            _gridReorder.Visibility = Visibility.Visible;
            // The handler is subscribed just before Begin and removes itself when it runs, so
            // repeated reorders do not stack handlers.
            StoryboardReorderFadeIn.Completed += new EventHandler(reorderFadeIn_Completed);
            StoryboardReorderFadeIn.Begin();
        }

        void reorderFadeIn_Completed(object sender, EventArgs e)
        {
            // Removing a new delegate works because delegates to the same instance method on the
            // same target compare equal.
            StoryboardReorderFadeIn.Completed -= new EventHandler(reorderFadeIn_Completed);
            _gridMain.Visibility = Visibility.Collapsed;
            _gridReorder.Visibility = Visibility.Visible;

            // Break insertion is turned off on every event of the copy, canceled ones included,
            // before violations are recomputed.
            foreach(SchEvent ev in _reorderRunPackage.ReorderRun.Events)
                ev.CanInsertBreak = false;

            // The last argument is true only for a plain reorder, that is when no forced trip
            // result is present.
            SchAlgoLibHelper.PublicFillInRunInfo(_reorderRunPackage.ReorderRun, NViolationSet.SetType.SingleInsert, false, _reorderRunPackage.ForceResult == null);
            SchRun.UpdateViolationBrushes(_reorderRunPackage.ReorderRun);
            _reorderRunPackage.ReorderRun.UpdateSummary();

            // The break-minutes panel appears only when time keeping is allowed and the reorder is
            // not a forced trip insert.
            stackPanelBreakMinutes.Visibility = ((App)Application.Current).AllowTimeKeeping 
                && _reorderRunPackage.ForceResult == null ? Visibility.Visible : Visibility.Collapsed;

            // Canceled events stay in the copy's event list but are left out of the reorder grid.
            DataGridReorder.ItemsSource = new ListCollectionView(_reorderRunPackage.ReorderRun.Events.Where(x=>!x.IsCanceled).ToList());

            // The column manager for the reorder grid is set up once per control instance and is
            // reused on later reorders.
            if (!_bReorderGridInit)
            {
                List<DataGrid> holder = new List<DataGrid>();
                holder.Add(DataGridReorder);
                DataGridColumnManager dgReorderColMgr = new DataGridColumnManager(GRID_NAME, holder);
                dgReorderColMgr.InitalizeGrids();
                _bReorderGridInit = true;
            }
        }

        public void ResetUI()
        {
            try
            {
                // Forces the main grid back into view without animation, and any exception raised
                // while doing so is swallowed.
                _gridMain.Opacity = 1;
                _gridReorder.Opacity = 0;
                _gridMain.Visibility = Visibility.Visible;
                _gridReorder.Visibility = Visibility.Collapsed;

                DataGridReorder.ItemsSource = null;
            }
            catch { }
        }

        private void _buttonOkReorder_Click(object sender, RoutedEventArgs e)
        {
            // This runs before any branch, so it happens even when no run is selected or when the
            // save is later aborted.
            _localServiceBusTool.LockTrip(Guid.Empty);

            SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;
            if (selRun != null)
            {
                // Forced insert: the pickup is inserted first, so the dropoff index is applied to
                // a list that already contains the pickup.
                if (_reorderRunPackage.ForceResult != null)
                {
                    //insert the new trip
                    selRun.Events.Insert(_reorderRunPackage.ForceResult.PickupIndex, _reorderRunPackage.ForceTrip.PickupEvent);
                    selRun.Events.Insert(_reorderRunPackage.ForceResult.DropoffIndex, _reorderRunPackage.ForceTrip.DropoffEvent);
                    //set the trip properties.
                    _reorderRunPackage.ForceTrip.PickupEvent.RunId = _reorderRunPackage.ForceTrip.DropoffEvent.RunId = selRun.RunId;
                    _reorderRunPackage.ForceTrip.TripRun = selRun;
                    _reorderRunPackage.ForceTrip.PickupEvent.InDispatch = _reorderRunPackage.ForceTrip.DropoffEvent.InDispatch =
                        (_context == Context.Dispatch);

                    // The trip is removed from the unscheduled grid and its GUID is kept in
                    // _dspGUID before the run is saved.
                    RemoveTripFromUnschGrid(_reorderRunPackage.ForceTrip);

                    _dspGUID = _reorderRunPackage.ForceTrip.TripGUID;
                    SaveReorderedRun(selRun);
                    return;
                }
                else
                {
                    //check whether a break pair was added that is not saved yet
                    bool hasNonScheduledBreaks = _reorderRunPackage.ReorderRun.Events.Where(x => x.ServiceId == 0 && x.SpaceType == "[BRK]").Count() == 2;

                    if (hasNonScheduledBreaks)
                    {
                        // The existence check above requires exactly two such events; with one, or
                        // three or more, the code skips the service call and goes straight to the
                        // plain save.
                        List<IRunEvent> insertedBreakEvents = _reorderRunPackage.ReorderRun.Events.Where(x => x.ServiceId == 0 && x.SpaceType == "[BRK]").ToList();
                        // The break length runs from the first break event's requested time to the
                        // second one's no-later-than time. For example, 12:00 to 12:30 gives 30
                        // minutes. Either value being null throws at the cast.
                        double schBreakMinutes = ((DateTime)insertedBreakEvents[1].NoLaterThan - (DateTime)insertedBreakEvents[0].ReqTime).TotalMinutes;
                        // The event picked here is the first one sequenced after the second break
                        // event; its ServiceId is sent to the service along with the break.
                        // No such event exists if the break pair is the last thing in the run.
                        IRunEvent EventBeforeBreakStart = _reorderRunPackage.ReorderRun.Events.Where(x => x.EventSequence > insertedBreakEvents[1].EventSequence).FirstOrDefault();
                        if (EventBeforeBreakStart == null)
                        {
                            MessageBox.Show("A break cannot be placed after the last event of the run.");
                            return;
                        }

                        ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
                        // A completion handler is attached on each call, and the panel stays open
                        // with a wait cursor until that handler runs.
                        proxy.InsertBreakCompleted += new EventHandler<InsertBreakCompletedEventArgs>(insertBreakProxy_InsertBreakCompleted);
                        proxy.InsertBreakAsync(((App)Application.Current).WCFToken,
                            ((App)Application.Current).User.SVClientId, selRun.RunId, schBreakMinutes, ((App)Application.Current).User.Email,
                            insertedBreakEvents[0].ReqTime.Value.ToString(), EventBeforeBreakStart.ServiceId);

                        this.Cursor = Cursors.Wait;

                        return;
                    }

                    SaveReorderedRun(selRun);
                    return;
                }
            }

            _gridMain.Visibility = Visibility.Visible;
            _gridMain.Opacity = 0;
            StoryboardReorderFadeOut.Completed += new EventHandler(StoryboardReorderFadeOut_Completed);
            StoryboardReorderFadeOut.Begin();
        }

        private void insertBreakProxy_InsertBreakCompleted(object sender, InsertBreakCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;

            // Success needs no transport error, an empty service error message and a non-null
            // result. Otherwise the message shown is the transport error first, then the service
            // message, then a generic text.
            if (e.Error == null && string.IsNullOrEmpty(e.errorMsg) && (e.Result != null))
            {
                List<IRunEvent> insertedBreakEvents = _reorderRunPackage.ReorderRun.Events.Where(x => x.ServiceId == 0 && x.SpaceType == "[BRK]").ToList();
                // Once the break events carry real ServiceIds they no longer count as unsaved, so
                // the OK handler called below takes the plain save path instead of calling the
                // service again.
                insertedBreakEvents[0].ServiceId = e.Result.PickupEvent.ServiceId;
                insertedBreakEvents[1].ServiceId = e.Result.DropoffEvent.ServiceId;
                insertedBreakEvents[0].TripGUID = insertedBreakEvents[1].TripGUID = e.Result.TripGUID;

                SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;
                // The break events are also placed in the selected run, ahead of its last event,
                // so that SaveReorderedRun can find them by ServiceId when it matches the copy's
                // events back to the run.
                selRun.Events.InsertRange(selRun.Events.Count - 1, insertedBreakEvents);
                _allTrips.Add(new SchTrip
                {
                    PickupEvent = new SchEvent(e.Result.PickupEvent),
                    DropoffEvent = new SchEvent(e.Result.DropoffEvent),
                    TripGUID = e.Result.TripGUID,
                    ServiceDate = e.Result.ServiceDate
                });

                // Re-enters the OK handler with null arguments, and that handler performs the save
                // and the fade-out.
                _buttonOkReorder_Click(null, null);
                return;
            }

            MessageBox.Show(e.Error != null ? e.Error.Message
                : (string.IsNullOrEmpty(e.errorMsg) ? "There was a problem inserting the break." : e.errorMsg));
            // On failure the reorder grid fades out without saving, and the selected run keeps its
            // original events.
            _gridMain.Visibility = Visibility.Visible;
            _gridMain.Opacity = 0;
            StoryboardReorderFadeOut.Completed += new EventHandler(StoryboardReorderFadeOut_Completed);
            StoryboardReorderFadeOut.Begin();
        }

        void SaveReorderedRun(SchRun selRun)
        {
            //reorder the run based on the order the user choose to reorder..
            List<IRunEvent> oldEvents = selRun.Events;
            // The run's events are rebuilt in the copy's order: each original event object is kept
            // and only its EventSequence is taken from the copy.
            selRun.Events = new List<IRunEvent>();
            foreach (IRunEvent ev in _reorderRunPackage.ReorderRun.Events)
            {
                try
                {
                    // Each reordered event is matched back to the original run by ServiceId;
                    // Single() throws on a missing or duplicated id, which aborts the save with a
                    // message and puts the original event list back on selRun.
                    IRunEvent eventOld = oldEvents.Where(x => x.ServiceId == ev.ServiceId).Single();
                    eventOld.EventSequence = ev.EventSequence;
                    selRun.Events.Add(eventOld);
                }
                catch
                {
                    selRun.Events = oldEvents;
                    MessageBox.Show("There was a problem saving the reordered run. Please cancel and try again.");
                    return;
                }
            }

            //rerun the viol & summaries...
            SchAlgoLibHelper.PublicFillInRunInfo(selRun, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch, false);
            // The main grid hides canceled events and, unless the performed box is checked, hides
            // events that have both an arrive and a perform time; DisplayPerformed applies the
            // same filter.
            DataGrid1.ItemsSource = new ListCollectionView(selRun.Events.Where(x =>
                x.IsCanceled == false && (checkBoxDispayPerformed.IsChecked==true || !x.ArriveDateTime.HasValue || !x.PerformDateTime.HasValue)).ToList());

            // The run is saved with the "[Force With Move]" tag whether it was reordered,
            // force-inserted or given a break.
            SaveRunToDB(selRun, "[Force With Move]");

            _gridMain.Visibility = Visibility.Visible;
            _gridMain.Opacity = 0;
            StoryboardReorderFadeOut.Completed += new EventHandler(StoryboardReorderFadeOut_Completed);
            StoryboardReorderFadeOut.Begin();
        }

        void StoryboardReorderFadeOut_Completed(object sender, EventArgs e)
        {
            // Runs after any of the fade-outs started in this file; each of them subscribes this
            // handler just before Begin.
            DataGridReorder.ItemsSource = null;
            StoryboardReorderFadeOut.Completed -= new EventHandler(StoryboardReorderFadeOut_Completed);
            _gridReorder.Visibility = Visibility.Collapsed;
        }

        private void _buttonCancelReorder_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is written back to the selected run here; the UI work is queued on the
            // dispatcher rather than run inline.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _gridMain.Visibility = Visibility.Visible;
                _gridMain.Opacity = 0;
                _localServiceBusTool.LockTrip(Guid.Empty);
                StoryboardReorderFadeOut.Completed += new EventHandler(StoryboardReorderFadeOut_Completed);
                StoryboardReorderFadeOut.Begin();

            }));
        }

        private void DataGridReorder_SelectionChanged(object sender, SelectionChangedEventArgs e) { }

        private void DataGridReorder_RowsMoved(int StartIndex, int DestinationIndex)
        {
            // The grid and violations are refreshed only when RunRowsMoved reports the move was
            // applied to the copy.
            if (RunRowsMoved(_reorderRunPackage.ReorderRun, StartIndex, DestinationIndex, DataGridReorder))
            {
                _textBlockReorgEstMiles.Text =
                    decimal.Round(Convert.ToDecimal(_reorderRunPackage.ReorderRun.TotalEstimatedDistanceInMiles), 2).ToString() + " miles";
                SchAlgoLibHelper.PublicFillInRunInfo(_reorderRunPackage.ReorderRun, NViolationSet.SetType.SingleInsert, false, _reorderRunPackage.ForceResult == null);
                SchRun.UpdateViolationBrushes(_reorderRunPackage.ReorderRun);
                _reorderRunPackage.ReorderRun.UpdateSummary();

                // Unlike the first binding, rows are re-sorted by EventSequence so the grid shows
                // the order just set by the move.
                DataGridReorder.ItemsSource = new ListCollectionView(_reorderRunPackage.ReorderRun.Events.Where(x => 
                    x.IsCanceled == false).OrderBy(x => x.EventSequence).ToList());
            }
        }

        private void btnDataGridRunProp_Click(object sender, RoutedEventArgs e) { }

        private void btnDataGridReorderProp_Click(object sender, RoutedEventArgs e)
        {
            DataGridLayoutWindow dg = new DataGridLayoutWindow(DataGridReorder, GRID_NAME);
            dg.ShowDialog();
        }

        private void _gridSplitterVert_MouseMove(object sender, MouseEventArgs e) { }

        private void _gridSplitterVert_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ((App)Application.Current).ColWidthSchData = colSchGrid.ActualWidth;
        }

        private void _gridSplitterHorz_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ((App)Application.Current).RowHeightSchData = _rowMap.ActualHeight;
        }

        private void _btnRoutedDistances_Click(object sender, RoutedEventArgs e)
        {
            SchRun run = (SchRun)ComboBoxRun.SelectedItem;
            if (run != null)
            {
                // The map's session id is used when one exists, otherwise the configured Bing Maps
                // key.
                string credentials = string.IsNullOrEmpty(myMap._mapSessionId) ? 
                    ((App)Application.Current).BingMapKey : myMap._mapSessionId;

                TripDistUpdateTool distTool = new TripDistUpdateTool(credentials);
                distTool.OnDistanceUpdateComplete += new CymeVel.Tools.TripDistUpdateTool.DistanceUpdateComplete(distUpdatedTool_OnDistanceUpdateComplete);
                distTool.UpdateEventDistances(run.Events.ToList());

                Cursor = Cursors.Wait;
                // The whole control is disabled until the distance tool raises its completion
                // event.
                IsEnabled = false;
            }
        }

        /// <summary>
        /// Restores the cursor and the enabled state, then recomputes the run's distance from the
        /// routed per-event values.
        /// </summary>
        void distUpdatedTool_OnDistanceUpdateComplete(object sender)
        {
            Cursor = Cursors.Arrow;
            IsEnabled = true;
            SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;

            double dist = 0;
            // Every event's distance is summed, canceled events included. For example, legs of
            // 1.5, 2.0 and 0.5 miles give 4.0, which is stored as both the estimated and the total
            // distance.
            foreach (IRunEvent ev in selRun.Events)
                dist += ev.Distance;

            selRun.EstimatedDistanceInMiles = dist;
            selRun.TotalEstimatedDistanceInMiles = dist;
            selRun.UpdateSummary();

            tbRunSummary.Text = selRun.Summary;

            //force the minimaps to update...
            ComboBoxRun.SelectedItem = null;
            ComboBoxRun.SelectedItem = selRun;
        }

        private void checkBoxShowWillCall_Checked(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                DisplayWillCallOnMap(myMap.MapLayerWillCall);

            }));
        }

        public void DisplayWillCallOnMap(MapLayer layerToUse)
        {
            List<SchTrip> willCallTrips;

            if (_context == Context.Dispatch)
            {
                // In dispatch context the trip filter's checked space types, funding sources and
                // "other" values narrow the pins.
                IEnumerable<string> selectedSpaceTypes = tfHolder.SelectedSpaceTypes.Where(x => x.Selected).Select(x => x.SpaceType.SpaceType).Distinct();
                IEnumerable<int> selectedFundingSources = tfHolder.SelectedFundingSources.Where(x => x.Selected).Select(x => x.FundingSource.FundingSourceId).Distinct();
                IEnumerable<string> selectedTripOther = tfHolder.SelectedTripOther.Where(x => x.Selected).Select(x => x.TripOther.Value).Distinct();

                willCallTrips = _allTrips.Where(willCallTrip =>
                {
                    // A trip qualifies only if it has no run, is not canceled and is flagged
                    // will-call. A funding source id of 0 always passes, and an empty "other"
                    // selection lets every value through.
                    return (willCallTrip.TripRun == null &&
                        willCallTrip.IsCanceled == false && 
                        willCallTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall && 
                        selectedSpaceTypes.Contains(willCallTrip.PickupEvent.SpaceType) && 
                        (willCallTrip.FundingSourceId == 0 || selectedFundingSources.Contains(willCallTrip.FundingSourceId)) &&
                        (selectedTripOther.Count() == 0 || selectedTripOther.Contains(willCallTrip.Other)));
                }).ToList();
            }
            else
            {
                willCallTrips = _allTrips.Where(willCallTrip => 
                    willCallTrip.TripRun == null && 
                    willCallTrip.IsCanceled == false && 
                    willCallTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall
                ).ToList();
            }

            // One pin per will-call pickup; the trip picked with its Will Call button gets the
            // pickup highlight.
            layerToUse.Children.Clear();
            foreach (SchTrip willCallTrip in willCallTrips)
            {
                Button pushPin = new Button();
                pushPin.Style = (Style)((App)Application.Current).Resources[willCallTrip.TripGUID == _selectedWillCallTripGUID ? "PickupButton" : "ButtonArrowUp"];
                pushPin.DataContext = willCallTrip;
                ToolTipService.SetToolTip(pushPin, ((App)Application.Current).CreateSchEventToolTip(willCallTrip.PickupEvent, String.Empty, String.Empty));
                pushPin.Height = pushPin.Width = 16;
                // Each 16-pixel pin is centered on the trip's pickup location, and its DataContext
                // is the trip so the Pickup click handler can identify it.
                layerToUse.AddChild(pushPin, new Location(willCallTrip.PickupEvent.EventLocation.Latitude, willCallTrip.PickupEvent.EventLocation.Longitude), PositionOrigin.Center);
            }

            // The unscheduled grid and any OnShowWillCallClick subscriber are refreshed after the
            // pins change, as they are when the pins are cleared.
            UpdateUnschGrid();

            if (OnShowWillCallClick != null)
                OnShowWillCallClick(this);
        }

        private void btnPickup_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the highlighted trip again clears the highlight; clicking another trip
            // moves it, then all pins are redrawn.
            if (_selectedWillCallTripGUID == ((SchTrip)((Button)sender).DataContext).TripGUID)
                _selectedWillCallTripGUID = Guid.Empty;
            else
                _selectedWillCallTripGUID = ((SchTrip)((Button)sender).DataContext).TripGUID;

            DisplayWillCallOnMap(myMap.MapLayerWillCall);
        }

        private void checkBoxShowWillCall_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing is queued on the dispatcher, matching the queued redraw when the box is
            // checked.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                ClearDisplayOfWillCalls();
            }));
        }

        private void ClearDisplayOfWillCalls()
        {
            myMap.MapLayerWillCall.Children.Clear();
            UpdateUnschGrid();

            if (OnShowWillCallClick != null)
                OnShowWillCallClick(this);
        }

        private void btnFilter_Click(object sender, RoutedEventArgs e)
        {
            Storyboard story = (Storyboard)Resources["StoryboardFilterFadeIn"];
            // The unscheduled grid is collapsed only after the filter control has finished fading
            // in over it.
            story.Completed += new EventHandler(sbFilterFadeIn_Completed);
            _ucTripFilter.Opacity = 0;
            _ucTripFilter.Visibility = Visibility.Visible;
            story.Begin();
        }

        void sbFilterFadeIn_Completed(object sender, EventArgs e)
        {
            DataGridUnsch.Visibility = Visibility.Collapsed;
        }

        private void btn_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void btn_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindRunCombo();
        }

        private void buttonRefreshSch_Click(object sender, RoutedEventArgs e)
        {
            // Selecting a run on the dispatch screen from the disp-unsch list is 
            // very preformance intense.  This method is just to add a "lockout" until 
            // loading is complete.
            if (Cursor == Cursors.Wait)
                return;

            // In dispatch context the schedule is reloaded here; elsewhere the reload is left to
            // the OnRefreshClick subscriber, and nothing happens if there is none.
            if (_context == Context.Dispatch)
            {
                GetScheduleFromButtonClick();
            }
            else if(OnRefreshClick != null)
            {
                OnRefreshClick(this);
            }
        }

        private void checkBoxDispayPerformed_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other checkbox handlers, this runs synchronously on the dispatcher.
            Dispatcher.Invoke(new Action(() =>
            {
                DisplayPerformed();
            }));
        }

        private void DisplayPerformed()
        {
            SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;
            if (selRun != null)
            {
                DataGrid1.ItemsSource = new ListCollectionView(selRun.Events.Where(x =>
                    x.IsCanceled == false && (checkBoxDispayPerformed.IsChecked==true 
                    || !x.ArriveDateTime.HasValue || !x.PerformDateTime.HasValue)).ToList());
                    
                // The map layer is rebuilt after the grid so it reflects the same selected run.
                CreateMapLayer(false);
            }
        }

        public bool _ignoreUnschSelectionChange { get; set; }
    }
}
