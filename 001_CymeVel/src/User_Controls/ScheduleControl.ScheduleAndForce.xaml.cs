/*
 * Schedules a single trip from the schedule control: a trip picked in the unscheduled grid is
 * previewed as ranked insertion results, then committed or cancelled, or it is forced onto a
 * chosen run, and run events are drawn on the map. Each insertion path takes a ForceResult with
 * pickup and dropoff indexes, inserts the trip's two events into that result's run, and recomputes
 * the run with PublicFillInRunInfo. A committed run is saved and announced over the local service
 * bus, and the trip leaves the unscheduled grid. Handlers share _dspGUID, _selGUID, justScheduled,
 * _savingSchedulingResult, _bMoveMapOverride and the App flags DisplayingSchResults and
 * AreScheduling. Many steps set ComboBoxRun.SelectedItem to null and then back to a run so the
 * selection-change path runs again and dependent displays refresh.
 */
using Microsoft.Maps.MapControl.WPF;
using ForceResult = CymeVel.Model.ForceResult;
using IronXL;
using CymeVel.Tools;
using CymeVel.PopupWindows;
using Microsoft.Win32;
using Newtonsoft.Json;
using RestSharp;
using SVModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Web;
using Microsoft.ServiceBus.Messaging;
using ICSharpCode.SharpZipLib.Zip;
using SchAlgoLib.Model;
using CymeVel.Model;
using static SchAlgoLib.Model.NViolationSet;
using System.Windows.Media.Effects;
using static CymeVel.Tools.SchAlgoLibHelper;
using Microsoft.Win32.SafeHandles;
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for ScheduleControl.xaml
    /// </summary>
    public partial class ScheduleControl : UserControl
    {
        /// <summary>
        /// Previews the picked result row by inserting the trip currently selected in DataGridUnsch
        /// into that result's run and making that run the selected run.
        /// </summary>
        private void dgSchResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event that bubbles up from selectors inside the grid's
            // templates, so only changes raised by dgSchResults itself are handled.
            if (e.OriginalSource != dgSchResults)
                return;

            SchTrip unschTrip = (SchTrip)DataGridUnsch.SelectedItem;

            // After a commit, RemoveTripFromUnschGrid sets justScheduled, so the one selection
            // change that then finds no unscheduled trip stays silent. The flag is reset here so a
            // later empty selection still shows the message.
            if (unschTrip == null)
            {
                if (!justScheduled)
                    MessageBox.Show("There has been a problem with this operation. Please try again.");
                justScheduled = false;
                return;
            }

            // Hides the unscheduled-trip layer while a candidate insertion is shown on the map.
            myMap.MapLayerUnsch.Visibility = Visibility.Collapsed;

            RemoveSelectedSchResult();

            ForceResult fr = (ForceResult)dgSchResults.SelectedItem;

            if (fr != null)
            {
                fr.IsSelected = true;

                // A result whose run has RunId 0 is not previewed by insertion; the else branch
                // instead reselects the run that is already chosen.
                if (fr.Run.RunId != 0)
                {
                    // Pickup goes in first, so DropoffIndex counts positions in the list after
                    // that insertion. Example: events [A,B,C] with PickupIndex 1 and DropoffIndex
                    // 3 become [A,P,B,C] and then [A,P,B,D,C].
                    fr.Run.Events.Insert(fr.PickupIndex, unschTrip.PickupEvent);
                    fr.Run.Events.Insert(fr.DropoffIndex, unschTrip.DropoffEvent);
                    // Recomputes run info for the new event list; the third argument is true only
                    // in the Dispatch context. The summary is rebuilt from it on the next line.
                    SchAlgoLibHelper.PublicFillInRunInfo(fr.Run, SetType.SingleInsert, _context == Context.Dispatch, false);
                    fr.Run.UpdateSummary();
                    tbRunSummary.Text = fr.Run.Summary;
                    tbRunSummary.DataContext = fr.Run;

                    // _selGUID makes CreateMapLayer draw this trip's events with the PickupButton
                    // and DropoffButton styles, and _dspGUID marks the trip being displayed.
                    _selGUID = _dspGUID = unschTrip.TripGUID;

                    // this couldn't be done with data bind, because of delay executing the placemark binding
                    // so it's been changed to be handled by code (god forbid!)
                    ComboBoxRun.Dispatcher.Invoke(() =>
                    {
                        // Selecting fr.Run here is what later lets buttonSelect_Click save the run
                        // by reading ComboBoxRun.SelectedItem.
                        ComboBoxRun.SelectedItem = fr.Run;
                    });
                }
                else
                {
                    // Captures the current run so that, after the event grid and the display GUID
                    // are cleared, the combo can go through null and back to it and redraw without
                    // the trip.
                    SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;
                    _dspGUID = Guid.Empty;
                    DataGrid1.SelectedItem = null;
                    DataGrid1.SelectedItems.Clear();
                    DataGrid1.ItemsSource = null;
                    ComboBoxRun.SelectedItem = null;
                    ComboBoxRun.SelectedItem = selRun;
                }
            }
        }

        /// <summary>
        /// Commits the previewed insertion: it saves the selected run, records the trip as
        /// scheduled, and returns the view from the results grid to the unscheduled grid.
        /// </summary>
        private void buttonSelect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each row's select button has its ForceResult as DataContext.
                ForceResult fr = (ForceResult)((Button)sender).DataContext;

                // A pending driver cancel request on the run blocks the commit, and the message is
                // shown inside the check.
                if (PendingDriverCancelMessage(fr.Run))
                    return;

                ((App)Application.Current).DisplayingSchResults = false;

                _dspGUID = Guid.Empty;

                // The grid is made visible at zero opacity before the end storyboard begins.
                gridUnschDataGrid.Opacity = 0;
                gridUnschDataGrid.Visibility = Visibility.Visible;

                // The handler is added each time this method runs.
                this.StoryboardEndSingleSch.Completed += new System.EventHandler(StoryboardEndSingleSch_Completed);
                this.StoryboardEndSingleSch.Begin();

                // As in the preview, a result with RunId 0 is not saved; only the display is reset
                // below.
                if (fr.Run.RunId != 0)
                {
                    SchTrip unschTrip = (SchTrip)DataGridUnsch.SelectedItem;

                    SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;

                    // The run saved is the one the preview put into ComboBoxRun, which already
                    // holds the trip's inserted events.
                    if (selRun != null)
                    {
                        // "[Shopping]" is passed as the origin argument, the same parameter
                        // ForceTrip fills with its caller's origin.
                        SaveRunToDB(selRun, "[Shopping]");

                        // Both events and the trip itself now point at the run they were placed
                        // in.
                        unschTrip.PickupEvent.RunId = unschTrip.DropoffEvent.RunId = selRun.RunId;
                        unschTrip.TripRun = selRun;

                        // Releasing the lock with Guid.Empty happens before the scheduled notice
                        // is sent for the trip.
                        _localServiceBusTool.LockTrip(Guid.Empty);

                        _localServiceBusTool.SendTripScheduled(unschTrip.TripGUID,
                                                              selRun.RunId,
                                                              selRun.RunName);

                        // Besides refreshing the grid, this sets justScheduled so the selection
                        // change that follows is not reported as an error.
                        RemoveTripFromUnschGrid(unschTrip);

                        SchRun.UpdateViolationBrushes(selRun);

                        // this couldn't be done with data bind, because of delay executing the placemark binding
                        // so it's been changed to be handled by code (god forbid!)
                        ComboBoxRun.SelectedItem = null;
                        // Setting null first ensures the reassignment to the same run raises a
                        // selection change.
                        ComboBoxRun.SelectedItem = selRun;
                    }
                }

                // this couldn't be done with data bind, because of delay executing the placemark binding
                // so it's been changed to be handled by code (god forbid!)
                dgSchResults.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Queued with BeginInvoke, so the results list is cleared after this click
                        // handler returns rather than while the grid's own button event is still
                        // running.
                        dgSchResults.ItemsSource = null;
                    }));

                gridSchResults.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                // Any failure in the steps above is reported with the exception text, and the
                // remaining steps are skipped.
                MessageBox.Show("There has been a problem with this operation. Please try again.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Redraws the unscheduled-trip layer for the newly selected trip unless
        /// _ignoreUnschSelectionChange is set.
        /// </summary>
        private void DataGridUnsch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_ignoreUnschSelectionChange)
            {
                myMap.MapLayerUnsch.Children.Clear();

                SchTrip tripToShow = (SchTrip)((DataGrid)sender).SelectedItem;

                if (tripToShow != null)
                {
                    // Finds another trip of the same customer, the first match in _allTrips with a
                    // different GUID. It is null when either customer is missing or no other trip
                    // exists.
                    var tripLinked = _allTrips.Where(x => x.TripCustomer != null && 
                                                          tripToShow.TripCustomer != null &&
                                                          x.TripCustomer.CustomerId == tripToShow.TripCustomer.CustomerId && 
                                                          x.TripGUID != tripToShow.TripGUID)
                                          .FirstOrDefault();
                    ShowUnschTrip(tripToShow, tripLinked);
                }
            }
        }

        private void btnSelectFieldsUnSch_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal dialog to choose the unscheduled grid's columns, keyed by GRID_NAME.
            DataGridLayoutWindow dataGridLayoutWindow = new DataGridLayoutWindow(DataGridUnsch, GRID_NAME);
            dataGridLayoutWindow.ShowDialog();
        }

        /// <summary>
        /// Locks the trip, then opens one of two modal editors on a new SchTrip built from the row;
        /// each editor's Closed handler finishes the work.
        /// </summary>
        private void buttonEdit_Click(object sender, RoutedEventArgs e)
        {
            SchTrip trip = (SchTrip)((Button)sender).DataContext;
            
            if (trip != null)
            {
                _localServiceBusTool.LockTrip(trip.TripGUID);

                SchTrip editTrip = new SchTrip(trip);
                // A will-call trip for today's client date gets the quick set-ready window; every
                // other trip gets the full edit window.
                if (trip.WillCallStat == SchTrip.WillCallStatus.IsWillCall && editTrip.ServiceDate.Date == UtilTool.NowForClient().Date)
                {

                    QuickWillCallSetReadyChildWindow willStatWindow = new QuickWillCallSetReadyChildWindow();
                    willStatWindow.Closed += new EventHandler(willStatWindow_Closed);
                    willStatWindow.DataContext = editTrip;
                    willStatWindow.ShowDialog();
                }
                else
                {
                    var dlg = new TripEditWindow2();
                    dlg.Closed += new EventHandler(_schTripEditWindow_Closed);
                    dlg.DataContext = editTrip;
                    dlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs when the quick will-call window closes; the lock taken in buttonEdit_Click is
        /// released whatever the result.
        /// </summary>
        void willStatWindow_Closed(object sender, EventArgs e)
        {
            QuickWillCallSetReadyChildWindow winSender = (QuickWillCallSetReadyChildWindow)sender;
            SchTrip editTrip = (SchTrip)winSender.DataContext;

            _localServiceBusTool.LockTrip(Guid.Empty);

            // Only a true DialogResult applies the change; cancel or close leaves the trip as it
            // was.
            if (winSender.DialogResult == true)
            {
                _localServiceBusTool.SendWillCallToReady(editTrip.TripGUID, editTrip.PickupEvent.ReqTime);

                // Single requires exactly one trip with that GUID in AllTrips and throws on none
                // or several.
                var schTrip = AllTrips
                    .Where(x => x.TripGUID == editTrip.TripGUID)
                    .Single();

                // The edited copy's times are copied onto the trip held in AllTrips, and it is
                // marked WasWillCall.
                schTrip.WillCallStat = SchTrip.WillCallStatus.WasWillCall;
                schTrip.PickupEvent.NoSoonerThan = editTrip.PickupEvent.NoSoonerThan;
                schTrip.PickupEvent.ReqTime = editTrip.PickupEvent.ReqTime;

                // Builds the update payload from the edited copy and starts the webhook call with
                // the app's token and client id.
                SVModel.NSchTrip client = ((App)Application.Current).CreateNSchTripForUpdate(editTrip);
                ((App)Application.Current).GetSVServiceClient().TriggerWebhooksForWillCallChangeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, client);

                UpdateUnschGrid();
            }
        }

        /// <summary>
        /// Schedules the row's trip while allowing violations; the wait cursor doubles as a busy
        /// flag, so clicks during a running operation are ignored.
        /// </summary>
        private void buttonSchLeaveViolations_Click(object sender, RoutedEventArgs e)
        {
            if (this.Cursor == Cursors.Wait)
                return;

            SchTrip tripToSch = (SchTrip)((Button)sender).DataContext;

            // Cancelled trips are not scheduled.
            if (IsTripCancelled(tripToSch.TripGUID))
                return;

            SingleInsertSchedule(tripToSch);
        }

        /// <summary>
        /// The trip must be the DataGridUnsch selection because the preview and commit handlers
        /// read the trip from there, not from an argument.
        /// </summary>
        public void SingleInsertSchedule(SchTrip tripToSch)
        {
            if (tripToSch != (SchTrip)DataGridUnsch.SelectedItem)
                DataGridUnsch.SelectedItem = tripToSch;

            SchUsingVioSet(tripToSch, SetType.SingleInsert);
        }

        /// <summary>
        /// Same as SingleInsertSchedule but uses the Force set type.
        /// </summary>
        public void ForceSchedule(SchTrip tripToSch)
        {
            if (tripToSch != (SchTrip)DataGridUnsch.SelectedItem)
                DataGridUnsch.SelectedItem = tripToSch;

            SchUsingVioSet(tripToSch, SetType.Force);
        }

        /// <summary>
        /// Force counterpart of buttonSchLeaveViolations_Click, with the same busy and cancelled
        /// checks.
        /// </summary>
        private void buttonSchForceVio_Click(object sender, RoutedEventArgs e)
        {
            if (this.Cursor == Cursors.Wait)
                return;

            SchTrip tripToSch = (SchTrip)((Button)sender).DataContext;

            if (IsTripCancelled(tripToSch.TripGUID))
                return;

            ForceSchedule(tripToSch);
        }

        /// <summary>
        /// Stops showing a run on the map: its brush is cleared, its MapDisplay is set from the
        /// check box, and the map is redrawn without moving the view. IsChecked.Value throws if the
        /// box is in its null state.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chkBox = (CheckBox)sender;

            SchRun run = (SchRun)chkBox.DataContext;
            run.BackgroundBrush = null;
            run.MapDisplay = chkBox.IsChecked.Value;

            CreateMapLayer(false);
        }

        /// <summary>
        /// While hovering over a pickup or dropoff in the schedule grid, places a 30-pixel green or
        /// red marker at that event on the highlight layer; other event types get no marker.
        /// </summary>
        private void btnSchGridEvent_MouseEnter(object sender, MouseEventArgs e)
        {
            myMap.MapLayerSchGridHlt.Children.Clear();

            SchEvent ev = (SchEvent)((Button)sender).DataContext;

            if (ev.EventType == RunEventEnum.RunEventType.Pickup ||
                ev.EventType == RunEventEnum.RunEventType.Dropoff)
            {
                Button b = new Button();
                b.DataContext = ev;
                b.Height = b.Width = 30;

                b.Style = ev.EventType == RunEventEnum.RunEventType.Pickup ? (Style)((App)Application.Current).Resources["RoundButtonGreen"]
                    : (Style)((App)Application.Current).Resources["RoundButtonRed"];

                myMap.MapLayerSchGridHlt.AddChild(b, new Location(ev.EventLocation.Latitude, ev.EventLocation.Longitude), PositionOrigin.Center);
            }
        }

        private void btnSchGridEvent_MouseLeave(object sender, MouseEventArgs e)
        {
            myMap.MapLayerSchGridHlt.Children.Clear();
        }

        /// <summary>
        /// Abandons the preview: it removes the trip's events from the selected run, recomputes it,
        /// and returns to the unscheduled grid.
        /// </summary>
        private void buttonCancelSch_Click(object sender, RoutedEventArgs e)
        {
            ((App)Application.Current).DisplayingSchResults = false;

            // With no selected trip or run, the null access lands in the catch and the view reset
            // after it still runs.
            try
            {
                SchTrip unschTrip = (SchTrip)DataGridUnsch.SelectedItem;

                _localServiceBusTool.LockTrip(Guid.Empty);

                // Ensure the unsch trip is not included in the map display.
                SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;
                // Walks the whole list because the preview inserted two events, pickup and
                // dropoff, for the trip.
                for (int i = 0; i < selRun.Events.Count; i++)
                {
                    if (selRun.Events[i].TripGUID == unschTrip.TripGUID)
                    {
                        selRun.Events.RemoveAt(i);
                        // RemoveAt shifts later items down one place; stepping back rechecks index
                        // i. Example: matches at 2 and 3 become matches at 2 and 2, and both are
                        // removed.
                        i--; // recheck this index
                    }
                }

                // this couldn't be done with data bind, because of delay executing the placemark binding
                // so it's been changed to be handled by code (god forbid!)
                this.Dispatcher.Invoke(() =>
                    {
                        // Deselects first so reselecting the same run after the recompute raises a
                        // selection change.
                        ComboBoxRun.SelectedItem = null;
                        SchAlgoLibHelper.PublicFillInRunInfo(selRun, SetType.SingleInsert, _context == Context.Dispatch, false);
                        selRun.UpdateSummary();
                        tbRunSummary.Text = selRun.Summary;
                        tbRunSummary.DataContext = selRun;
                        ComboBoxRun.SelectedItem = selRun;
                    });
            }
            catch
            {
                // silence
            }
            
            _dspGUID = Guid.Empty;

            gridUnschDataGrid.Opacity = 0;
            gridUnschDataGrid.Visibility = Visibility.Visible;

            this.StoryboardEndSingleSch.Completed += new System.EventHandler(StoryboardEndSingleSch_Completed);
            StoryboardEndSingleSch.Begin();

            // this couldn't be done with data bind, because of delay executing the placemark binding
            // so it's been changed to be handled by code (god forbid!)
            dgSchResults.Dispatcher.BeginInvoke(new Action(() =>
            {
                dgSchResults.ItemsSource = null;
            }));            
        }

        /// <summary>
        /// Returns true and warns when any event on the run has a driver cancel request; callers
        /// then stop. Any exception during the check returns false, so the caller goes on.
        /// </summary>
        public bool PendingDriverCancelMessage(IRun run)
        {
            try
            {
                int pendingDriverCancelMessages = run.Events
                    .Where(x => x.DriverReqCancel == true)
                    .Count();
                if (pendingDriverCancelMessages > 0)
                {
                    MessageBox.Show("Pending driver cancel message! You must first acknowledge driver cancel message before modifying the schedule.", "Schedule Change Not Allowed", MessageBoxButton.OK);
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Forces the row's trip onto the run chosen in ComboBoxRun through the reorder flow; a
        /// missing or cancelled run is refused with a message.
        /// </summary>
        private void buttonForceToRun_Click(object sender, RoutedEventArgs e)
        {
            SchTrip unschTrip = (SchTrip)((Button)sender).DataContext;

            if (IsTripCancelled(unschTrip.TripGUID))
                return;

            SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;

            if (selRun == null)
            {
                MessageBox.Show("No run selected.");
                return;
            }

            if (selRun.IsCanceled == true)
            {
                MessageBox.Show("Currently selected Run is canceled. Force not allowed.");
                return;
            }

            ForceTripWithReorder(unschTrip, selRun);
        }

        /// <summary>
        /// Searches for a forced insertion on a copy of the run and, if one is found, packages it
        /// for reordering. It runs synchronously on the dispatcher.
        /// </summary>
        public void ForceTripWithReorder(SchTrip unschTrip, SchRun run)
        {
            if (PendingDriverCancelMessage(run))
                return;

            this.Dispatcher.Invoke(() =>
                {
                    // _bMoveMapOverride stays true until the run is reselected at the end. The
                    // combo is emptied while the search and insertion change run data.
                    _bMoveMapOverride = true;
                    ComboBoxRun.SelectedItem = null;
                    
                    this.Cursor = Cursors.Wait;
                    _savingSchedulingResult = true;
                    // The search runs on a copy, so the passed run's own event list is not the one
                    // FindBestForceForRun1 works on.
                    SchRun origRun = new SchRun(run);

                    ((App)Application.Current).AreScheduling = true;
                    var fr = SchAlgoLibHelper.FindBestForceForRun1(unschTrip.PickupEvent,
                                                              unschTrip.DropoffEvent,
                                                             origRun,
                                                              SetType.Force, false, false);
                    ((App)Application.Current).AreScheduling = false;
                    
                    // On failure the busy state is undone here. On success the wait cursor and
                    // _savingSchedulingResult are left set when ReorderInit is called.
                    if (fr == null)
                    {
                        _savingSchedulingResult = false;
                        this.Cursor = Cursors.Arrow;
                        MessageBox.Show("Force failed. Consider changing the force violation set.");
                    }
                    else if (fr != null)
                    {
                        // Same pickup-then-dropoff insertion as the preview, so DropoffIndex
                        // refers to the list after the pickup is in place.
                        fr.Run.Events.Insert(fr.PickupIndex, unschTrip.PickupEvent);
                        fr.Run.Events.Insert(fr.DropoffIndex, unschTrip.DropoffEvent);
                        SchAlgoLibHelper.PublicFillInRunInfo(fr.Run, SetType.SingleInsert, _context == Context.Dispatch, false);
                        
                        // The package keeps a further copy of the unmodified run as the reorder
                        // source, plus the result that holds the inserted trip and the trip
                        // itself.
                        _reorderRunPackage = new RunReorderPackage()
                        {
                            ReorderRun = new SchRun(origRun),
                            ForceResult = fr,
                            ForceTrip = unschTrip,
                        };

                        // The trip stays locked while the reorder is under way.
                        _localServiceBusTool.LockTrip(unschTrip.TripGUID);

                        ReorderInit();
                    }
                    // Reselects the original run on both success and failure.
                    ComboBoxRun.SelectedItem = run;
                    _bMoveMapOverride = false;
                });
        }

        /// <summary>
        /// Forces a trip onto the given run and commits it at once. It is async void, so callers
        /// are not told when it finishes and do not see its exceptions.
        /// </summary>
        public async void ForceTrip(SchTrip unschTrip, SchRun run, string origin)
        {
            if (PendingDriverCancelMessage(run))
                return;

            ForceResult useForceResult = null;
            // Calls tagged "[Trips Tab]" run the search synchronously on the calling thread; any
            // other origin runs it on a thread-pool task that is awaited.
            if (origin!= "[Trips Tab]")
            {
                await Task.Factory.StartNew(() =>
                {
                    // On the pool thread the cursor can only be changed through the dispatcher.
                    this.Dispatcher.Invoke(() => { this.Cursor = Cursors.Wait; });
                    _savingSchedulingResult = true;

                    ((App)Application.Current).AreScheduling = true;
                    // Unlike ForceTripWithReorder, the search here is given the passed run itself,
                    // not a copy.
                    useForceResult = SchAlgoLibHelper.FindBestForceForRun1(unschTrip.PickupEvent,
                                                               unschTrip.DropoffEvent,
                                                               run,
                                                               SetType.Force, false, false);
                    ((App)Application.Current).AreScheduling = false;
                });
            }
            else
            {
                this.Dispatcher.Invoke(() => { this.Cursor = Cursors.Wait; });
                _savingSchedulingResult = true;

                ((App)Application.Current).AreScheduling = true;
                useForceResult = SchAlgoLibHelper.FindBestForceForRun1(unschTrip.PickupEvent,
                                                           unschTrip.DropoffEvent,
                                                           run,
                                                           SetType.Force, false, false);
                ((App)Application.Current).AreScheduling = false;
            }

            // All list, grid and map updates after the search are marshalled to the UI thread.
            this.Dispatcher.Invoke(() =>
            {
                if (useForceResult == null)
                {
                    _savingSchedulingResult = false;
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show("Force failed. Consider changing the force violation set.");
                }
                if (useForceResult != null)
                {
                    _bMoveMapOverride = true;
                    this.ComboBoxRun.SelectedItem = null;
                    // The trip's events go into the result's run, pickup first, at the indexes
                    // from the search.
                    useForceResult.Run.Events.Insert(useForceResult.PickupIndex, unschTrip.PickupEvent);
                    useForceResult.Run.Events.Insert(useForceResult.DropoffIndex, unschTrip.DropoffEvent);
                    unschTrip.PickupEvent.UpdateStatus();
                    unschTrip.DropoffEvent.UpdateStatus();
                    SchAlgoLibHelper.PublicFillInRunInfo(useForceResult.Run, SetType.SingleInsert, _context == Context.Dispatch, false);
                    // The origin string is passed through to the save.
                    SaveRunToDB(useForceResult.Run, origin);

                    _localServiceBusTool.SendTripScheduled(unschTrip.TripGUID,
                                                            useForceResult.Run.RunId,
                                                            useForceResult.Run.RunName);

                    // Both events and the trip now point at the run they were placed in.
                    unschTrip.PickupEvent.RunId = unschTrip.DropoffEvent.RunId = useForceResult.Run.RunId;
                    unschTrip.TripRun = useForceResult.Run;

                    RemoveTripFromUnschGrid(unschTrip);

                    SchRun.UpdateViolationBrushes(useForceResult.Run);

                    // The summary and the reselection use the run argument; the saved and notified
                    // run is useForceResult.Run.
                    run.UpdateSummary();
                    tbRunSummary.DataContext = run;

                    this.Cursor = Cursors.Arrow;
                    // Only _dspGUID is set to the trip; _selGUID, which drives the highlight
                    // styles in CreateMapLayer, is left unchanged.
                    _dspGUID = unschTrip.TripGUID;
                    // this couldn't be done with data bind, because of delay executing the placemark binding
                    // so it's been changed to be handled by code (god forbid!)
                    this.ComboBoxRun.SelectedItem = run;
                    _bMoveMapOverride = false;
                }
            });
        }

        /// <summary>
        /// Shared by the commit and force paths: it refreshes the unscheduled grid, raises
        /// OnTripRemovedFromUnschGrid with the trip, and sets justScheduled.
        /// </summary>
        private void RemoveTripFromUnschGrid(SchTrip unschTrip)
        {
            UpdateUnschGrid();

            OnTripRemovedFromUnschGrid?.Invoke(unschTrip);
            justScheduled = true;
        }

        #region map bings

        /// <summary>
        /// Rebuilds the location layer with one button per visible event, for runs with MapDisplay
        /// set and for the selected run, and can fit the view to the collected points.
        /// </summary>
        protected void CreateMapLayer(bool bMoveMap = true)
        {
            List<Location> locs = new List<Location>();
            myMap.MapLayerLocs.Children.Clear();
            myMap.mapLayerTrafficIncidents.Children.Clear();
            myMap.mapLayerRoute.Children.Clear();
            
            // Selected runs are drawn even when their MapDisplay is false.
            foreach (SchRun sch in ComboBoxRun.Items)
            {
                if (sch.MapDisplay || sch == ComboBoxRun.SelectedItem)
                {
                    if (bShowTrafficIncidents)
                    {
                        // Incidents load only when viewing today and only once, while the
                        // incidents field is still null, using the first run that reaches here;
                        // later runs reuse that list.
                        if (SelectedDate.Date == today.Date&& incidents == null)
                        {
                            var trafficIncidentTool = new TrafficIncidentTool();
                            incidents = trafficIncidentTool.GetIncidentsForRoute(sch);
                        }

                        if (incidents != null && incidents.Count > 0)
                        {
                            DisplayTrafficIncidents();
                        }
                    }

                    // Cancelled events are always skipped. When checkBoxDispayPerformed is not
                    // checked, only events missing an arrive time or a perform time are kept.
                    foreach (SchEvent ev in sch.Events
                        .Where(x => x.IsCanceled == false && (checkBoxDispayPerformed.IsChecked == true || ((x.ArriveDateTime.HasValue == false) || (x.PerformDateTime.HasValue == false))))
                        )
                    {
                        ev.UpdateStatus();

                        // An event at 0,0 is left out of the view fit but still gets its button
                        // below.
                        if (ev.EventLocation.Latitude != 0 || ev.EventLocation.Longitude != 0)
                        {
                            locs.Add(new Location(ev.EventLocation.Latitude, ev.EventLocation.Longitude));
                        }

                        Button b = new Button();

                        b.DataContext = ev;
                        b.Height = b.Width = 18;
                        Style s = null;
                        PositionOrigin po;
                        StringBuilder sbToolTip = new StringBuilder();

                        // An empty TripGUID marks a garage event; comparing the string forms gives
                        // the same answer as comparing the Guids.
                        if (ev.TripGUID.ToString() == Guid.Empty.ToString())
                        {
                            // Any name containing "IN" in any case counts as a pull-in event,
                            // anchored at bottom centre; others are anchored at top centre. A
                            // performed garage event uses GarageButtonOutP in both branches.
                            if (ev.EventName.ToUpper().IndexOf("IN") >= 0)
                            {
                                po = PositionOrigin.BottomCenter;
                                if (ev.PerformDateTime.HasValue)
                                {
                                    s = (Style)((App)Application.Current).Resources["GarageButtonOutP"];
                                }
                                else
                                {
                                    s = (Style)((App)Application.Current).Resources["GarageButtonIn"];
                                }
                            }
                            else
                            {
                                po = PositionOrigin.TopCenter;
                                if (ev.PerformDateTime.HasValue)
                                {
                                    s = (Style)((App)Application.Current).Resources["GarageButtonOutP"];
                                }
                                else
                                {
                                    s = (Style)((App)Application.Current).Resources["GarageButtonOut"];
                                }
                            }
                        }
                        else
                        {
                            // Only the selected run's trip buttons get pickup and dropoff colours
                            // and the select click; other runs' buttons force to the selected run
                            // when clicked.
                            if (sch == ComboBoxRun.SelectedItem)
                            {
                                string ev_color = String.Empty;

                                if (ev.SpaceType == "[BRK]")
                                {
                                    s = (Style)((App)Application.Current).Resources["ButtonLunch"];
                                    po = PositionOrigin.TopCenter;
                                }
                                else if (ev.EventType == RunEventEnum.RunEventType.Pickup)
                                {
                                    ev_color = "RoundButtonGreenSmall";
                                    // A performed event gets the P variant, for example
                                    // "RoundButtonGreenSmallP".
                                    ev_color += ev.PerformDateTime.HasValue ? "P" : string.Empty;
                                    s = ev.TripGUID == _selGUID ? (Style)((App)Application.Current).Resources["PickupButton"] : (Style)((App)Application.Current).Resources[ev_color];
                                    po = ev.TripGUID == _selGUID ? PositionOrigin.TopRight : PositionOrigin.TopCenter;

                                    // Only the events of the trip in _selGUID get the highlighted
                                    // status; every other event keeps the status it had.
                                    ev.CurrentEventButtonStatus = ev.TripGUID == _selGUID ? SchEvent.EventButtonStatus.HltPickup : ev.CurrentEventButtonStatus;
                                }
                                else
                                {
                                    ev_color = "RoundButtonRedSmall";
                                    ev_color += ev.PerformDateTime.HasValue ? "P" : string.Empty;
                                    s = ev.TripGUID == _selGUID ? (Style)((App)Application.Current).Resources["DropoffButton"] : (Style)((App)Application.Current).Resources[ev_color];
                                    po = ev.TripGUID == _selGUID ? PositionOrigin.BottomLeft : PositionOrigin.BottomCenter;

                                    ev.CurrentEventButtonStatus = ev.TripGUID == _selGUID ? SchEvent.EventButtonStatus.HltDropoff : ev.CurrentEventButtonStatus;
                                }
                                b.Click += new RoutedEventHandler(buttonPos_Click);
                                sbToolTip.AppendLine("Press Shift Key to show pickup and dropoff");
                                sbToolTip.AppendLine("Click to select");
                            }
                            else
                            {
                                if (ev.SpaceType == "[BRK]")
                                {
                                    s = (Style)((App)Application.Current).Resources["ButtonLunch"];
                                    po = PositionOrigin.TopCenter;
                                }
                                else if (ev.EventType == RunEventEnum.RunEventType.Pickup)
                                {
                                    // Pickups and dropoffs on other runs share the style named by
                                    // the run's ButtonStyle suffix; only the anchor differs.
                                    s = (Style)((App)Application.Current).Resources["RoundButtonSmall" + sch.ButtonStyle];
                                    po = PositionOrigin.TopCenter;
                                }
                                else
                                {
                                    s = (Style)((App)Application.Current).Resources["RoundButtonSmall" + sch.ButtonStyle];
                                    po = PositionOrigin.BottomCenter;
                                }

                                b.Click += new RoutedEventHandler(buttonPos_ClickSelectRun);
                                sbToolTip.AppendLine("Press Shift Key to show pickup and dropoff");
                                sbToolTip.AppendLine("Click to force to currently selected run");
                            }
                        }

                        b.KeyUp += new KeyEventHandler(buttonPos_KeyUp);
                        b.KeyDown += new KeyEventHandler(buttonPos_KeyDown);
                        b.MouseEnter += new MouseEventHandler(buttonPos_MouseEnter);
                        b.MouseLeave += new MouseEventHandler(buttonPos_MouseLeave);

                        // The event keeps its chosen style and its button so other code can reach
                        // them later.
                        ev.ButtonStyle = s; //pass button style to view model for later use
                        b.Style = s;

                        ev.MapButton = b;

                        System.Windows.Controls.Grid toolTip = ((App)Application.Current).CreateSchEventToolTip(ev, sch.RunName, sbToolTip.ToString()); ;
                        ToolTipService.SetToolTip(b, toolTip);

                        // Break events get a button and tooltip but are not placed on the map.
                        if (ev.SpaceType != "[BRK]")
                        {
                            myMap.MapLayerLocs.AddChild(b, new Location(ev.EventLocation.Latitude, ev.EventLocation.Longitude), po);
                        }
                    }
                }
            }

            // Only when bMoveMap is true is the view refitted to the points collected above.
            if (bMoveMap)
            {
                _mapDisplay = BestMapView(locs);
                try
                {
                    myMap.SetView(_mapDisplay);
                }
                catch (System.InvalidOperationException)
                {
                    // When SetView throws InvalidOperationException, myMap_SizeChanged is
                    // subscribed instead.
                    myMap.SizeChanged += new SizeChangedEventHandler(myMap_SizeChanged);
                }
            }
        }
        #endregion
    }
}
