/*
 * Handles several dispatch-screen jobs on one page: saving an edited trip when its edit window
 * closes, scheduling or forcing a trip from a button, acknowledging driver messages and polling
 * for new ones, filtering the runs grid, exporting the schedule as CSV, switching to the map
 * overview and building traffic incident tooltips. Most handlers work through _schControl, which
 * holds RunList, AllTrips and the selected run, and through _tfHolder, which holds the run,
 * space-type, funding-source and trip-other selection lists. Other dispatch clients are told about
 * changes through _localServiceBusTool. Acknowledging a message sets _blockBindOfMessageGrid
 * before an async service call, and the call's completion handler clears it and then fetches
 * messages again.
 */
using Microsoft.Maps.MapControl.WPF;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.User_Controls;
using CymeVel.Model;
using CymeVel.PopupWindows;
using Microsoft.ServiceBus;
using SVModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;

namespace CymeVel.Views
{
    public partial class Dispatch1 : Page
    {
        /// <summary>
        /// Runs when the trip edit window closes, whatever the dialog result, so
        /// LockTrip(Guid.Empty) goes out on both OK and Cancel. Only on an OK result is the edited
        /// trip copied into its match in AllTrips, turned into an NSchTrip, and passed through
        /// TripEditTool with the change list the window collected. After that a trip-changed notice
        /// goes to the other clients.
        /// </summary>
        void schTripEditWindow_Closed(object sender, EventArgs e)
        {
            TripEditWindow2 schTripEditWindow = (TripEditWindow2)sender;
            List<string> TripChanges = schTripEditWindow.TripChanges;

            //Wake everyone up
            _localServiceBusTool.LockTrip(Guid.Empty);

            if (schTripEditWindow.DialogResult == true)
            {
                SchTrip tripToBecomeEdited = (SchTrip)schTripEditWindow.DataContext;
                // The match is by TripGUID. If no trip in AllTrips has that id, the in-memory list
                // stays as it is, but the database update below still runs.
                SchTrip tripOfInterestInRunList = _schControl.AllTrips.Where(x => x.TripGUID == tripToBecomeEdited.TripGUID).FirstOrDefault();
                if (tripOfInterestInRunList != null)
                {
                    tripToBecomeEdited.CopyTo(tripOfInterestInRunList);
                }
                NSchTrip dbTrip = ((App)Application.Current).CreateNSchTripForUpdate(tripToBecomeEdited);
                //Clear this or you end up with the trip always
                //moving when it is an event edit and you have DOW Template in the db
                dbTrip.DOWTemplate = string.Empty;
                //It has been edited on its own now so clear this
                dbTrip.PickupEvent.RecurringParentId = dbTrip.DropoffEvent.RecurringParentId = System.Guid.Empty;
                Service1Client svc = ((App)Application.Current).GetSVServiceClient();
                try
                {
                    // A trip whose id is Guid.Empty skips both ProcessTripChanges and the
                    // trip-changed notice.
                    if (dbTrip.TripGUID != Guid.Empty)
                    {
                        TripEditTool tripEditTool = new TripEditTool();
                        string sChanger = "[Dispatch]";
                        // The database copy and the edited trip are passed together with the
                        // window's change list, today's date and the "[Dispatch]" label.
                        // SendTripChanged on the next line is reached only if this call returns
                        // without throwing.
                        tripEditTool.ProcessTripChanges(dbTrip, tripToBecomeEdited, TripChanges, DateTime.Today, sChanger);
                        _localServiceBusTool.SendTripChanged(dbTrip.TripGUID);
                    }
                }
                catch (System.Exception x)
                {
                    // If processing or the notice throws, the message is shown together with the
                    // inner exception's full ToString text, and no trip-changed notice is sent.
                    MessageBox.Show(x.Message + " "  + (x.InnerException != null ? x.InnerException.ToString() : String.Empty), "Error", MessageBoxButton.OK);
                    return;
                }
            }
        }

        /// <summary>
        /// Completion for the typed UpdateSchTrip call. A non-empty Result string counts as an
        /// error and is shown. Only a null or empty result sends a trip-changed notice, and that
        /// notice uses _editedTripGUID, which must already hold the edited trip's id when this
        /// fires.
        /// </summary>
        void client_UpdateSchTripCompleted(object sender, UpdateSchTripCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Result))
            {
                //Oops
                MessageBox.Show(e.Result);
                return;
            }
            _localServiceBusTool.SendTripChanged(_editedTripGUID);
        }

        /// <summary>
        /// Completion overload for plain AsyncCompletedEventArgs. It rebinds the unscheduled grid
        /// and resets the cursor to an arrow without looking at e.Error.
        /// </summary>
        void client_UpdateSchTripCompleted(object sender, AsyncCompletedEventArgs e)
        {
            SchTrip myTrip = (SchTrip)dgUnSch.SelectedItem;
            UpdateUnschGrid();
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Inserts the button's trip into the schedule through SingleInsertSchedule, unless
        /// IsTripCancelled reports the trip as cancelled.
        /// </summary>
        private void buttonSchLeaveViolations_Click(object sender, RoutedEventArgs e)
        {
            SchTrip t = (SchTrip)((Button)sender).DataContext;
            if (IsTripCancelled(t.TripGUID)) { return; }
            _schControl.SingleInsertSchedule(t);
            
            //Make sure we an check the results (the shading for hints)
            gridSchedule.Visibility = Visibility.Visible;
            // The grid is made visible at zero opacity first, and SetGridVisible then brings it
            // forward. The force and event-message handlers below repeat the same three steps.
            gridSchedule.Opacity = 0;

            SetGridVisible(gridSchedule);
        }

        /// <summary>
        /// Same flow as the leave-violations button, but the trip goes through ForceSchedule
        /// instead of SingleInsertSchedule.
        /// </summary>
        private void buttonSchForceVio_Click(object sender, RoutedEventArgs e)
        {
            SchTrip t = (SchTrip)((Button)sender).DataContext;
            if (IsTripCancelled(t.TripGUID)) { return; }
            _schControl.ForceSchedule(t);
            
            //Make sure we an check the results (the shading for hints)
            gridSchedule.Visibility = Visibility.Visible;
            gridSchedule.Opacity = 0;

            SetGridVisible(gridSchedule);
        }

        private void btnEventMessage_Click(object sender, RoutedEventArgs e)
        {
            MDCDispatchMessage myMessage = (MDCDispatchMessage)((Button)sender).DataContext;
            // ServiceId.Value is read directly, so a message without a service id throws
            // InvalidOperationException here. When SelectEvent returns false, the message box
            // names the run that is currently selected.
            if (_schControl.SelectEvent(myMessage.ServiceId.Value))
            {
                //Move to the schedule
                //Make sure we an check the results (the shading for hints)
                gridSchedule.Visibility = Visibility.Visible;
                gridSchedule.Opacity = 0;

                SetGridVisible(gridSchedule);
            }
            else
            {
                MessageBox.Show("Selected event no longer on the schedule for " + _schControl.GetSelectedRun().RunName);
            }
        }

        private void btnAckMessage_Click(object sender, RoutedEventArgs e)
        {
            MDCDispatchMessage myMessage = (MDCDispatchMessage)((Button)sender).DataContext;
            AckMessage(myMessage);
        }

        /// <summary>
        /// Messages whose text contains either cancel marker must be confirmed, and choosing Cancel
        /// in the box returns before anything is marked or sent. For example, the text "Driver
        /// reports !!! CancelNoShow !!!" brings up the prompt; choosing OK sets isCancel to true
        /// and replaces any msgRun passed in with the selected run. Other messages keep isCancel
        /// false and msgRun as passed, which defaults to null.
        /// </summary>
        public void AckMessage(MDCDispatchMessage myMessage, SchRun msgRun = null)
        {
            bool isCancel = false;
            if (myMessage.MessageText.Contains("!!! CancelAtDoor !!!") || myMessage.MessageText.Contains("!!! CancelNoShow !!!"))
            {
                if (MessageBox.Show("Confirm this cancel? Click 'OK' to confirm 'Cancel' to not confirm.", "Driver Cancel Confirm", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    return;

                isCancel = true;
                msgRun = _schControl.GetSelectedRun();
            }
            AcknowlegeMessage(myMessage, isCancel, msgRun);
        }

        /// <summary>
        /// Marks the message acknowledged locally with the client's current time, broadcasts the
        /// acknowledgement on the service bus with the user's email, and then starts the async
        /// service call. The event cancel runs last, and only when the message was a confirmed
        /// cancel and a run is known.
        /// </summary>
        private void AcknowlegeMessage(MDCDispatchMessage myMessage, bool bWasACancel, SchRun msgRun)
        {
            myMessage.Acknowleged = true;
            myMessage.AcknowlegedDateTime = UtilTool.NowForClient();

            Service1Client svc = ((App)Application.Current).GetSVServiceClient();
            // Set before the async call starts. It stays true until
            // client_AcknowlegeSpecificMessageCompleted clears it and refetches messages.
            this._blockBindOfMessageGrid = true;
            _localServiceBusTool.SendMsgAck(myMessage, bWasACancel, ((App)Application.Current).User.Email);
            // Each acknowledgement gets a fresh client from GetSVServiceClient, and the completion
            // handler is attached to that instance before the call starts.
            svc.AcknowlegeSpecificMessageCompleted += new EventHandler<AsyncCompletedEventArgs>(client_AcknowlegeSpecificMessageCompleted);
            svc.AcknowlegeSpecificMessageAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                                               myMessage.DispatchMessageId, ((App)Application.Current).User.Email);

            if (bWasACancel && msgRun != null)
            {
                // This path needs ServiceId to have a value, because .Value is read to pick the
                // event to cancel on msgRun.
                _schControl.CancelEvent(myMessage.ServiceId.Value, msgRun);
            }
        }

        /// <summary>
        /// There is no branch on e.Error, so every completion clears the grid-binding block and
        /// asks for messages again, whether the call succeeded or not.
        /// </summary>
        void client_AcknowlegeSpecificMessageCompleted(object sender, AsyncCompletedEventArgs e)
        {
            _blockBindOfMessageGrid = false;
            GetMessagesNow();
        }

        /// <summary>
        /// The first call only creates and configures the timer and does not call Start, and a
        /// newly constructed DispatcherTimer is not enabled. Ticking therefore begins on a later
        /// call, which finds the timer existing but disabled and starts it.
        /// </summary>
        private void StartMessageTimer()
        {
            if (_timerMessageView == null)
            {
                _timerMessageView = new DispatcherTimer();
                // Polls every 30 seconds once started.
                _timerMessageView.Interval = TimeSpan.FromSeconds(30);
                _timerMessageView.Tick += new EventHandler(_timerMessageView_Tick);
            }
            else
            {
                if (!_timerMessageView.IsEnabled)
                {
                    _timerMessageView.Start();
                }
            }
        }

        void _timerMessageView_Tick(object sender, EventArgs e)
        {
            // Polls only while the messages grid is visible and tbRight's text, compared in upper
            // case, does not contain "REFRESH". A selected run is also required.
            if (gridMessages.Visibility == Visibility.Visible && tbRight.Text.ToUpper().Contains("REFRESH") == false)
            {
                SchRun run = _schControl.GetSelectedRun();
                if (run != null)
                {
                    Service1Client svc = ((App)Application.Current).GetSVServiceClient();
                    // Every tick creates a new client and subscribes
                    // clientMsgView_GetAllMessagesForRunCompleted on it before requesting all
                    // messages for the selected run.
                    svc.GetAllMessagesForRunCompleted += new EventHandler<GetAllMessagesForRunCompletedEventArgs>(clientMsgView_GetAllMessagesForRunCompleted);
                    svc.GetAllMessagesForRunAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, run.RunId);
                }
            }
        }

        /// <summary>
        /// Does nothing if StartMessageTimer has never created the timer.
        /// </summary>
        private void StopMessageTimer()
        {
            if (_timerMessageView != null)
            {
                _timerMessageView.Stop();
            }
        }

        private void ucRunActivity_Loaded(object sender, RoutedEventArgs e)
        {

        }
        
        private void tabControlRuns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
          

        }

        /// <summary>
        /// Rebinds dgRuns. Both paths drop cancelled runs and runs that fail RunConformsToFilters,
        /// and both apply the missing-message filter. The second path also keeps only runs whose
        /// ids are marked selected in _tfHolder, and only that path calls BindRunCombo.
        /// </summary>
        private void RefreshRunsDataGrid()
        {
            if (_schControl != null && _schControl.RunList != null)
            {
                if (_tfHolder.SelectedRuns == null)
                {
                    // The missing-message condition is bypassed when the box is unchecked or
                    // _RunsIdsWithUnAckSchChanges is null; otherwise only runs whose ids are in
                    // that set remain.
                    dgRuns.ItemsSource = _schControl.RunList.Where(x => !x.IsCanceled && this.RunConformsToFilters(x) && (!checkBoxMissingMsg.IsChecked.Value || _RunsIdsWithUnAckSchChanges == null || _RunsIdsWithUnAckSchChanges.Contains(x.RunId)));
                    return;
                }

                // selectedRuns is a deferred LINQ query, so it is re-evaluated for each run tested
                // in the Where below. Distinct collapses duplicate run ids.
                IEnumerable<int> selectedRuns = _tfHolder.SelectedRuns.Where(x => x.Selected).Select(x => x.Run.RunId).Distinct();
                dgRuns.ItemsSource = _schControl.RunList.Where(x => (!x.IsCanceled && this.RunConformsToFilters(x) && (selectedRuns.Contains(x.RunId))) &&
                                                                         (_RunsIdsWithUnAckSchChanges == null || checkBoxMissingMsg.IsChecked == false || _RunsIdsWithUnAckSchChanges.Contains(x.RunId)));
                _schControl.BindRunCombo();
            }
            else
            {
                // With no schedule control or no run list, the grid is cleared rather than left
                // showing stale runs.
                dgRuns.ItemsSource = null;
            }
        }

        /// <summary>
        /// Each unchecked "include" box excludes runs in its state: Clear for CurOnBoard of 0,
        /// Loaded for more than 0, and separate boxes for en route and GPS gone. A box whose
        /// IsChecked is null compares unequal to false, so it excludes nothing. The last check lets
        /// an en-route run back in whenever En Route is checked. For example, an en-route run with
        /// 2 on board, Loaded unchecked and En Route checked is first set false by the Loaded rule,
        /// then restored to true.
        /// </summary>
        private bool RunConformsToFilters(SchRun myRun)
        {
            bool bResults = true;

            if (cbIncludeClear.IsChecked == false && myRun.CurOnBoard == 0)
            {
                bResults = false;
            }
            if (cbIncludeEnRoute.IsChecked == false && myRun.CurrentRunStatus == SchRun.RunStatus.EnRoute)
            {
                bResults = false;
            }
            if (cbIncludeLoaded.IsChecked == false && myRun.CurOnBoard > 0)
            {
                bResults = false;
            }
            if (cbIncludeOffLine.IsChecked == false && myRun.CurrentGPSPositionStatus == SchRun.GPSPositionStatus.GPSGone)
            {
                bResults = false;
            }
            if (!bResults &&  cbIncludeEnRoute.IsChecked == true && myRun.CurrentRunStatus == SchRun.RunStatus.EnRoute)
            {
                bResults = true;
            }
            return bResults;
        }

        //Run Runs grid

        //Handle the filtering of runs, space types and pay sources
        private void btnSelectAllRun_Click(object sender, RoutedEventArgs e)
        {
            // Handlers run on the UI thread, so Dispatcher.Invoke runs the loop at once. Setting
            // Selected on each RunSelect changes the source of the run filter used by
            // RefreshRunsDataGrid.
            this.Dispatcher.Invoke(new Action(() =>
            {
                foreach (RunSelect selectedRun in _tfHolder.SelectedRuns)
                {
                    selectedRun.Selected = true;
                }
            }));
        }

        private void btnDeselectAllRun_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                foreach (RunSelect selectedRun in _tfHolder.SelectedRuns)
                {
                    selectedRun.Selected = false;
                }
            }));
        }

        /// <summary>
        /// The space-type, funding-source and trip-other buttons set their Selected flags directly,
        /// without going through the Dispatcher.
        /// </summary>
        private void btnSelectAllSpaceTypes_Click(object sender, RoutedEventArgs e)
        {
            foreach (SpaceTypeSelect selectedSpaceType in _tfHolder.SelectedSpaceTypes)
            {
                selectedSpaceType.Selected = true;
            }
        }

        private void btnDeselectAllSpaceTypes_Click(object sender, RoutedEventArgs e)
        {
            foreach (SpaceTypeSelect selectedSpaceType in _tfHolder.SelectedSpaceTypes)
            {
                selectedSpaceType.Selected = false;
            }
        }

        private void btnDeselectAllFundingSources_Click(object sender, RoutedEventArgs e)
        {
            foreach (FundingSourceSelect selectedFundingSources in _tfHolder.SelectedFundingSources)
            {
                selectedFundingSources.Selected = false;
            }
        }

        private void btnSelectAllFundingSources_Click(object sender, RoutedEventArgs e)
        {
            foreach (FundingSourceSelect selectedFundingSources in _tfHolder.SelectedFundingSources)
            {
                selectedFundingSources.Selected = true;
            }
        }

        
        //unscheduled event
        private void tabControlUnSch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }


        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (_schControl != null)
            {
                // The flag is set before GetSchedule reloads the schedule, and the map overview is
                // then redrawn.
                _btnRefreshClicked = true;
                this._schControl.GetSchedule();
                UpdateMapOverview(true);

                // When the map overview is visible, the selection panel is hidden. Otherwise only
                // a Collapsed panel is made visible; a Hidden panel stays hidden.
                if (griMapOverView.Visibility == Visibility.Visible)
                {
                    _schControl.stackPanelSelections.Visibility = Visibility.Hidden;
                }
                else if (_schControl.stackPanelSelections.Visibility == Visibility.Collapsed)
                {
                    _schControl.stackPanelSelections.Visibility = Visibility.Visible;
                }
            }
        }

        private void _btnExportSchedule_Click(object sender, RoutedEventArgs e)
        {
             // The CSV text is built before the dialog opens, so it is gathered even if the user
             // then cancels.
             string sCSV = GetExcelExportData();
             bool isFileCreated = false;            

            // Configure save file dialog box
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            
            // Show save file dialog box
            Nullable<bool> result = dlg.ShowDialog();
            
            // Process save file dialog box results
            if (result == true)
            {
                // Save project
                using (Stream fs = dlg.OpenFile())
                {
                    // StreamWriter with no encoding argument writes UTF-8, into the stream opened
                    // on the file the user chose.
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        sw.Write(sCSV);
                        sw.Close();
                    }
                    fs.Close();
                    isFileCreated = true;
                }                
            }
            if (isFileCreated)
            {
                // SafeFileName is just the file name without its folder, so the confirmation does
                // not show the full path.
                MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        private string GetExcelExportData()
        {
            StringBuilder returnMe = new StringBuilder();
            // Header of eight quoted columns. Every row, including this one, ends with CRLF, and
            // each value is wrapped in double quotes.
            returnMe.Append("\"Run\",\"Name\",\"Address\",\"Pickup\",\"Appt\",\"Space\",\"Arrive\",\"Perform\"");
            returnMe.Append("\r\n");
            //add rows
            foreach (SchRun run in _schControl.RunList)
            {
                // A run is exported when the user is admin, has no vehicle restriction (a null or
                // empty VehicleIds), or has this run's VehicleId in that list.
                if (((App)Application.Current).IsAdmin || ((App)Application.Current).User.VehicleIds == null || ((App)Application.Current).User.VehicleIds.Count == 0 || ((App)Application.Current).User.VehicleIds.Contains(run.VehicleId))
                {
                    foreach (var evnt in run.Events)
                    {
                        // Pull-out and pull-in events are left out. Only stops tied to a passenger are
                        // exported.
                        if (evnt.EventType != SchAlgoLib.Model.RunEventEnum.RunEventType.PullOut && evnt.EventType != SchAlgoLib.Model.RunEventEnum.RunEventType.PullIn)
                        {
                            // Times use the app's TimeFormatString, and a missing time becomes an
                            // empty quoted field. For example, an event with a request time but no
                            // arrive time yields a row like "Run 5","…","…","<time>","","…","","".
                            string row = "\"" + run.RunName + "\"," +
                                         "\"" + evnt.EventName + "\"," +
                                         "\"" + evnt.EventLocation.AddressSummary + "\"," +
                                         "\"" + (evnt.ReqTime.HasValue ? evnt.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty) + "\"," +
                                         "\"" + (evnt.NoLaterThan.HasValue ? evnt.NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty) + "\"," +
                                         "\"" + evnt.SpaceType + "\"," +
                                         "\"" + (evnt.ArriveDateTime.HasValue ? evnt.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty) + "\"," +
                                         "\"" + (evnt.PerformDateTime.HasValue ? evnt.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty) + "\"";
                            returnMe.Append(row);
                            returnMe.Append("\r\n");
                        }
                    }
                }
            }
           

            //now need the unsch'd trips, if there are any
            List<SchTrip> unschTrips = null;
            // The funding and payee restriction applies only to non-admins with at least one
            // funding source id or payee id. An empty list skips its own check, and a trip with no
            // payee passes the payee check. For example, a non-admin with funding ids {3} and no
            // payees gets unscheduled trips with funding source 3; those with funding source 4 are
            // left out.
            if (!((App)Application.Current).IsAdmin
                && (((App)Application.Current).User.FundingSourceIds.Count > 0 || ((App)Application.Current).User.PayeeIds.Count > 0))
            {
                unschTrips = _schControl.AllTrips.Where(unschTrip => unschTrip.TripRun == null
                                            && !unschTrip.IsCanceled
                                            && unschTrip.WillCallStat != SchTrip.WillCallStatus.IsWillCall
                                            && (((App)Application.Current).User.FundingSourceIds.Count == 0 || ((App)Application.Current).User.FundingSourceIds.Contains(unschTrip.FundingSourceId))
                                            && (((App)Application.Current).User.PayeeIds.Count == 0 || !unschTrip.PayeeFundingSourceId.HasValue || ((App)Application.Current).User.PayeeIds.Contains(unschTrip.PayeeFundingSourceId.Value))).OrderBy(unschTrip => unschTrip.PickupEvent.ReqTime).ToList();
            }
            else
            {
                // Both branches keep only trips with no run that are neither cancelled nor
                // will-call, ordered by pickup request time.
                unschTrips = _schControl.AllTrips.Where(unschTrip => unschTrip.TripRun == null
                                                 && !unschTrip.IsCanceled
                                                 && unschTrip.WillCallStat != SchTrip.WillCallStatus.IsWillCall).OrderBy(unschTrip => unschTrip.PickupEvent.ReqTime).ToList();
            }

            // Schedule-viewer-only users get no unscheduled rows at all.
            if (!((App)Application.Current).IsScheduleViewerOnly)
            {
                string runName = "(unscheduled)"; 
                // Each unscheduled trip adds two rows, pickup then dropoff, under the run name
                // "(unscheduled)", with empty Arrive and Perform columns. The casts to SchEvent
                // throw InvalidCastException if either event is some other IRunEvent.
                foreach (var ev in unschTrips)
                {
                    SchAlgoLib.Model.IRunEvent evPickup = ev.PickupEvent;
                    SchAlgoLib.Model.IRunEvent evDropoff = ev.DropoffEvent;
                    string row = "\"" + runName + "\"," +
                                 "\"" + ((SchEvent)evPickup).EventName + "\"," +
                                 "\"" + ((SchEvent)evPickup).EventLocation.AddressSummary + "\"," +
                                 "\"" + (((SchEvent)evPickup).ReqTime.HasValue ? ((SchEvent)evPickup).ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty) + "\"," +
                                 "\"" + (((SchEvent)evPickup).NoLaterThan.HasValue ? ((SchEvent)evPickup).NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty) + "\"," +
                                 "\"" + ((SchEvent)evPickup).SpaceType + "\"," +
                                 "\"" + string.Empty + "\"," +//ArriveDateTime
                                 "\"" + string.Empty + "\"";//PerformDateTime
                    returnMe.Append(row);
                    returnMe.Append("\r\n");

                    row = "\"" + runName + "\"," +
                                "\"" + ((SchEvent)evDropoff).EventName + "\"," +
                                "\"" + ((SchEvent)evDropoff).EventLocation.AddressSummary + "\"," +
                                "\"" + (((SchEvent)evDropoff).ReqTime.HasValue ? ((SchEvent)evDropoff).ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty) + "\"," +
                                "\"" + (((SchEvent)evDropoff).NoLaterThan.HasValue ? ((SchEvent)evDropoff).NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty) + "\"," +
                                "\"" + ((SchEvent)evDropoff).SpaceType + "\"," +
                                "\"" + string.Empty + "\"," +//ArriveDateTime
                                "\"" + string.Empty + "\"";//PerformDateTime
                    returnMe.Append(row);
                    returnMe.Append("\r\n");
                }
            }
            return returnMe.ToString();
            
        }

        //Run Runs grid

        //Handle the filtering of runs, space types and pay sources
        private void btnSelectAllTripOther_Click(object sender, RoutedEventArgs e)
        {
            foreach (TripOtherSelect selectedTripOther in _tfHolder.SelectedTripOther)
            {
                selectedTripOther.Selected = true;
            }
        }

        private void btnDeselectAllTripOther_Click(object sender, RoutedEventArgs e)
        {
            foreach (TripOtherSelect selectedTripOther in _tfHolder.SelectedTripOther)
            {
                selectedTripOther.Selected = false;
            }
        }


        private void btnMapOverView_Click(object sender, RoutedEventArgs e)
        {
            GoToMapOverview();
        }

        /// <summary>
        /// Hides the schedule, wait, main and messages grids, shows the map overview at full
        /// opacity, and then redraws it through UpdateMapOverview(true).
        /// </summary>
        private void GoToMapOverview()
        {
            gridSchedule.Visibility = gridWait.Visibility = gridMain.Visibility = gridMessages.Visibility = Visibility.Hidden;
            griMapOverView.Visibility = Visibility.Visible;
            griMapOverView.Opacity = 1;

            this.Dispatcher.Invoke(new Action(() =>
            {
                this.UpdateMapOverview(true);
            }));
        }

        /// <summary>
        /// Runs when the fade-in storyboard finishes. It leaves the same visibility state as
        /// GoToMapOverview: only the map overview is shown, at full opacity. Then it redraws the
        /// map.
        /// </summary>
        private void sbMapOverViewFadeIn_Completed(object sender, EventArgs e)
        {
            //Clean up the main grid visibilities
            gridMain.Visibility = Visibility.Hidden;
            griMapOverView.Visibility = Visibility.Visible;
            griMapOverView.Opacity = 1;

            //Don't forget the other grids
            gridSchedule.Visibility =
            gridWait.Visibility =
            gridMain.Visibility =
            gridMessages.Visibility = Visibility.Hidden;

            this.Dispatcher.Invoke(new Action(() =>
            {
                this.UpdateMapOverview(true);
            }));
        }

        /// <summary>
        /// Builds tooltip content for a traffic incident. A 300-pixel panel holds a grid with three
        /// rows and two columns of 75 and 150 pixels. Bold, right-aligned labels sit in column 0
        /// and the values in column 1, and only the description wraps.
        /// </summary>
        private StackPanel CreateToolTipForTrafficIncidents(string type, string severity, string description)
        {
            StackPanel stackPanel = new StackPanel();
            stackPanel.Width = 300;
            Grid grid = new Grid();
            grid.Width = 300;
            ColumnDefinition col1 = new ColumnDefinition();
            ColumnDefinition col2 = new ColumnDefinition();
            col1.Width = new GridLength(75);
            col2.Width = new GridLength(150);
            grid.ColumnDefinitions.Add(col1);
            grid.ColumnDefinitions.Add(col2);

            RowDefinition row1 = new RowDefinition();
            RowDefinition row2 = new RowDefinition();
            RowDefinition row3 = new RowDefinition();
            grid.RowDefinitions.Add(row1);
            grid.RowDefinitions.Add(row2);
            grid.RowDefinitions.Add(row3);

            TextBlock type1 = new TextBlock();
            TextBlock type2 = new TextBlock();
            type1.Text = "Type: ";
            type1.FontWeight = FontWeights.Bold;
            type1.HorizontalAlignment = HorizontalAlignment.Right;

            TextBlock severity1 = new TextBlock();
            TextBlock severity2 = new TextBlock();
            severity1.Text = "Severity: ";
            severity1.FontWeight = FontWeights.Bold;
            severity1.HorizontalAlignment = HorizontalAlignment.Right;

            TextBlock description1 = new TextBlock();
            TextBlock description2 = new TextBlock();
            description1.Text = "Description: ";
            description1.FontWeight = FontWeights.Bold;
            description1.HorizontalAlignment = HorizontalAlignment.Right;
            description2.TextWrapping = TextWrapping.Wrap;

            // A null or empty type is shown as "Unknown". Severity and description are shown
            // exactly as passed, so an empty severity leaves its value cell blank.
            if (String.IsNullOrEmpty(type))
            {
                type2.Text = "Unknown";
            }
            else
            {
                type2.Text = type;
            }
            severity2.Text = severity;
            description2.Text = description;

            // The row and column must be set on each TextBlock, because every child added without
            // them would stack in cell 0,0.
            Grid.SetRow(type1, 0);
            Grid.SetColumn(type1, 0);
            Grid.SetRow(type2, 0);
            Grid.SetColumn(type2, 1);
            Grid.SetRow(severity1, 1);
            Grid.SetColumn(severity1, 0);
            Grid.SetRow(severity2, 1);
            Grid.SetColumn(severity2, 1);
            Grid.SetRow(description1, 2);
            Grid.SetColumn(description1, 0);
            Grid.SetRow(description2, 2);
            Grid.SetColumn(description2, 1);
            grid.Children.Add(type1);
            grid.Children.Add(type2);
            grid.Children.Add(severity1);
            grid.Children.Add(severity2);
            grid.Children.Add(description1);
            grid.Children.Add(description2);
            stackPanel.Children.Add(grid);
            return stackPanel;
        }


    }
}
