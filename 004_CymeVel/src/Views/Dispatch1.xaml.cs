/*
 * Drives a WPF dispatch page. A timer tick polls the service for unacknowledged driver messages
 * for the filtered runs. The completion callback copies those messages onto each run, raises
 * popups and sounds, and rebinds the runs grid when the set of runs with unconfirmed schedule
 * changes has changed. Selecting a run fetches its full message history and last GPS ping and
 * splits them into incoming and sent grids. The first completed poll also initializes column
 * layouts and subscribes to the local service bus, whose trip events are queued onto the
 * dispatcher to patch trips held by the schedule control.
 */
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.Properties;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.User_Controls;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace CymeVel.Views
{
	public partial class Dispatch1 : Page
	{
		#region MEMBERS
		/// <summary>
		/// When true, messages whose text is exactly "Driver Reorder" are dropped from the message
		/// grids and from each run's pending list.
		/// </summary>
		private bool _disableDisplayOfDriverReorderMessages;
		private ScheduleControl _schControl;
		/// <summary>
		/// Polling interval; each tick compares the time since the last poll started against it.
		/// </summary>
		private TimeSpan _refreshTimeSpan;
		/// <summary>
		/// Set after the first completed poll so the column layouts are initialized only once.
		/// </summary>
		private bool _bInitDataGrids;
		/// <summary>
		/// When true, BindMessageGrids returns without touching the grids.
		/// </summary>
		private bool _blockBindOfMessageGrid;
		private bool _ignoreTick;
		/// <summary>
		/// Start of the last unacknowledged-message request, set just before the async call, so the
		/// countdown runs from the request and not from its completion.
		/// </summary>
		private DateTime _dateTimeStartGetNonAck;
		/// <summary>
		/// Key under which the layouts of both the runs grid and the unscheduled grid are stored
		/// and loaded.
		/// </summary>
		private const string GRID_NAME = "Dispatch20210413";
		private TripFilterHolder _tfHolder;
		/// <summary>
		/// Created on the first completed poll; while null, no bus events are subscribed.
		/// </summary>
		private LocalServiceBusTool _localServiceBusTool;
		private DateTime _dateTimeDidRunRefresh;
		/// <summary>
		/// Next moment the late-route check may run; starting at construction time lets the first
		/// eligible tick run it, after which it is pushed five minutes ahead.
		/// </summary>
		private DateTime _lastLateRouteCheckTime = DateTime.Now;
		#endregion

		#region PROPERTIES
		/// <summary>
		/// Run ids that the last poll reported as having unconfirmed schedule changes; each new
		/// response is compared with this to decide whether the runs grid needs rebinding.
		/// </summary>
		public List<Int32> _RunsIdsWithUnAckSchChanges { get; set; }
		#endregion

		#region METHODS
		/// <summary>
		/// Does nothing when no run is selected; otherwise takes a fresh client, attaches the
		/// completion handler to it and requests every message for the selected run.
		/// </summary>
		protected void GetMessagesNow()
		{
			var runSel = _schControl.GetSelectedRun();
			if (runSel != null)
			{
				Service1Client clientMsgView = ((App)Application.Current).GetSVServiceClient();
				clientMsgView.GetAllMessagesForRunCompleted += new System.EventHandler<GetAllMessagesForRunCompletedEventArgs>(clientMsgView_GetAllMessagesForRunCompleted);
				clientMsgView.GetAllMessagesForRunAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, runSel.RunId);
			}
		}

		private void BindMessageGrids(ObservableCollection<MDCDispatchMessage> msgs)
		{
			if (_blockBindOfMessageGrid == true) return;

            // The query is lazy, so the loop below enumerates it and the grid enumerates it again;
            // the time change still shows because it rewrites the message objects themselves.
            var inMessages = msgs.Where(x => x.MessageType == MDCMessage.Type.FromMDC && (_disableDisplayOfDriverReorderMessages == false || x.MessageText != "Driver Reorder")).OrderByDescending(x => x.MessageDateTime);

            if(inMessages != null)
            {
                foreach (MDCDispatchMessage dis in inMessages)
                {
                    // The stored timestamp is overwritten; since ToLocalTime returns a Local-kind
                    // value, passing the same object through here again leaves it unchanged.
                    if (dis.CreBy.Equals("ATR"))
                    {
                        dis.MessageDateTime = dis.MessageDateTime.ToLocalTime();

                    }
                }
            }


            dgIncomingMessages.ItemsSource = inMessages;
			dgSentMessages.ItemsSource = msgs.Where(x => x.MessageType == MDCMessage.Type.ToMDC).OrderByDescending(x => x.MessageDateTime);
			// The current-GPS layer is passed for both layer parameters; vehicle positions are
			// refreshed after the grids are bound.
			ucRunActivity.ResfreshDisplay(_schControl.GetSelectedRun(), myMapDetail.MapLayerCurGPS, myMapDetail.MapLayerCurGPS, _schControl.GetSelectedTripGUID(), myMapDetail, true);
			if (_schControl != null) _schControl.UpdateVehicleLocations();
		}
		#endregion

		#region EVENT HANDLERS
		/// <summary>
		/// Builds a new NGPSPing from the returned last ping and attaches it to the selected run
		/// before binding. Any exception, including reading Result of a faulted call, is swallowed,
		/// so the grids keep their earlier content.
		/// </summary>
		void clientMsgView_GetAllMessagesForRunCompleted(object sender, GetAllMessagesForRunCompletedEventArgs e)
		{
			try
			{
				var sel = _schControl.GetSelectedRun();
				if(sel != null && e.lastPing != null)
                {
					sel.LastPing = new NGPSPing()
					{
						Altitude = e.lastPing.Altitude,
						DateTime = e.lastPing.DateTime,
						Direction = e.lastPing.Direction,
						GPSPingId = e.lastPing.GPSPingId,
						Latitude = e.lastPing.Latitude,
						Longitude = e.lastPing.Longitude,
						MDCID = e.lastPing.MDCID,
						Speed = e.lastPing.Speed,
						VehicleId = e.lastPing.VehicleId
					};
                }
				BindMessageGrids(e.Result);
			}
			catch
			{

			}
		}

		/// <summary>
		/// Same steps as DisplayMessages, but for the run already selected in the schedule control.
		/// </summary>
		private void _schControl_OnShowMessages(object sender)
		{
			RefreshRunActivity();
			gridMessages.Visibility = Visibility.Visible;
			// Every panel switch on this page sets the grid visible at zero opacity and then hands
			// it to SetGridVisible.
			gridMessages.Opacity = 0;
			SetGridVisible(gridMessages);
			GetMessagesNow();
		}

		private void RefreshRunActivity()
		{
			ucRunActivity.ResfreshDisplay(_schControl.GetSelectedRun(), myMapDetail.MapLayerCurGPS, myMapDetail.MapLayerCurGPS, _schControl.GetSelectedTripGUID(), myMapDetail, true);
		}

		private void ucRunActivity_OnBack(object sender)
		{
			gridMain.Visibility = Visibility.Visible;
			gridMain.Opacity = 0;
			SetGridVisible(gridMain);
		}

		/// <summary>
		/// The string form of sender picks the target: empty returns to the main grid, anything
		/// else opens the map overview set up for late pickups.
		/// </summary>
		private void _schControl_OnBack(object sender)
		{
			gridMain.Visibility = Visibility.Visible;
			gridMain.Opacity = 0;

			if (string.IsNullOrEmpty(sender.ToString()))
				SetGridVisible(gridMain);
			else
				SetUIForLatePickups();

		}

		/// <summary>
		/// Shows the map overview, refreshes it, selects its second tab and ticks the late-pickups
		/// box; each Invoke runs synchronously in that order.
		/// </summary>
		private void SetUIForLatePickups()
		{
			SetGridVisible(griMapOverView);
			Dispatcher.Invoke(() =>
			{				
				UpdateMapOverview(true);
			});

			Dispatcher.Invoke(() =>
			{
				tabControlOverview.SelectedIndex = 1;
			});
			Dispatcher.Invoke(() =>
			{
				checkBoxShowLatePickups.IsChecked = true;
			});
		}

		/// <summary>
		/// Two independent jobs: the optional late-route warning, then either starting a poll or
		/// updating the countdown text.
		/// </summary>
		private void _timerMainView_Tick(object sender, EventArgs e)
		{
			if (_ignoreTick == true) return; 

			if(_schControl != null && _schControl.RunList != null && _schControl.RunList.Count > 0)
            {
				var diffDisplayFreshen = DateTime.Now - _dateTimeDidRunRefresh;

				if (checkBoxCheckForLateRoutes.IsChecked == true)
                {
					List<String> runsWithNoPullOut = new List<string>();
					// Gated to once every five minutes; between checks the list stays empty, so no
					// message box appears.
					if (this._lastLateRouteCheckTime < DateTime.Now)
					{

						this._lastLateRouteCheckTime = DateTime.Now.AddMinutes(5);

						foreach (var run in this._schControl.RunList)
						{
							// Only runs with more than two events are checked, and the first event
							// is taken as the pull-out. Example: ETA 8:00 and no perform time, at
							// 8:01:30 the run is listed because 8:01 is earlier than now.
							if (run.Events.Count > 2)
							{
								var pullOutEvent = run.Events[0];

								if (pullOutEvent.PerformDateTime.HasValue == false)
								{
									if (pullOutEvent.ETA.HasValue)
									{
										if (pullOutEvent.ETA.Value.AddMinutes(1) < DateTime.Now)
										{
											var driverName = string.IsNullOrEmpty(run.DriverNameSummary) ? "No Driver Assigned" : run.DriverNameSummary;
											runsWithNoPullOut.Add("Route: " + run.RunName.Trim() + " - Driver: " + driverName);
										}
									}
								}
							}
						}
					}

					if(runsWithNoPullOut.Count > 0)
                    {
						var sb = new System.Text.StringBuilder();
						sb.AppendLine("The following routes have not performed a pull-out yet. The trips on these routes will be late.");
						sb.AppendLine(string.Empty);
						foreach(var routeLine in runsWithNoPullOut)
                        {
							sb.AppendLine(routeLine);
                        }
						MessageBox.Show(sb.ToString(), "Routes Running Late", MessageBoxButton.OK, MessageBoxImage.Exclamation);
					}
				}
			}

			var diffNonAck = DateTime.Now - _dateTimeStartGetNonAck;

			// Example: interval 60 s, last request 45 s ago, so the text reads "15 seconds until
			// next refresh"; "f0" rounds to whole seconds.
			if (diffNonAck >= _refreshTimeSpan)
			{
				GetUnacknowlegedMessages();
			}
			else
			{
				var diff = _refreshTimeSpan - diffNonAck;
				var text = diff.TotalSeconds.ToString("f0") + " seconds until next refresh";
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight, text);
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight1, text);
			}
		}

		/// <summary>
		/// Collects the ids of runs that are both ticked in the trip filter and present in the
		/// loaded run list, then starts the async poll for them.
		/// </summary>
		void GetUnacknowlegedMessages()
		{
			ObservableCollection<int> lastRunIds = new ObservableCollection<int>();

			// Distinct drops repeated run ids from the filter; the query is re-evaluated for each
			// Contains call below.
			var selectedRuns = _tfHolder.SelectedRuns.Where(x => x.Selected == true).Select(x => x.Run.RunId).Distinct();
			// With no loaded run list, an empty id list is sent.
			if (_schControl.RunList != null)
			foreach (SchRun r in _schControl.RunList.Where(x => selectedRuns.Contains(x.RunId)))
			{
				lastRunIds.Add(r.RunId);
			}

			// When dispatch refresh is disabled, only the button and status text are left alone;
			// the request still goes out.
			if (((App)Application.Current).DisableDispatchRefresh == false)
			{
				Dispatcher.BeginInvoke(new Action<Button, bool>(EnableButton), btnRefresh, false);
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight, "Refreshing...");
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight1, "Refreshing...");
			}
			if (_schControl != null) _schControl.RefreshBegin();

			var clientMessages = ((App)Application.Current).GetSVServiceClient();
			_dateTimeStartGetNonAck = DateTime.Now;
			clientMessages.GetNonAcknowegedMessagesForDate1Completed += new EventHandler<GetNonAcknowegedMessagesForDate1CompletedEventArgs>(client_GetNonAcknowegedMessagesForDate1Completed);
			clientMessages.GetNonAcknowegedMessagesForDate1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, lastRunIds);
		}

		private void UpdateTextBlock(TextBlock tb, string text)
		{
			tb.Text = text;
		}

		/// <summary>
		/// Progress is shown in both status blocks; an exception stops processing and shows its
		/// message there. The one-time grid and bus setup below runs whether or not processing
		/// failed.
		/// </summary>
		void client_GetNonAcknowegedMessagesForDate1Completed(object sender, GetNonAcknowegedMessagesForDate1CompletedEventArgs e)
		{
			try
			{
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight, "Refreshing...2)");
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight1, "Refreshing...2)");
				if (_schControl != null && _schControl.RunList != null)
				{
					ProcessMessages(e.Result);
					Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight, "Refreshing...3)");
					Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight1, "Refreshing...3)");
					_schControl.UpdateRunsAndPings();
				}
			}
			catch (Exception ex)
			{
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight, "ERROR! " + ex.Message);
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight1, "ERROR! " + ex.Message);
			}

			if (!_bInitDataGrids)
			{
				DataGridColumnManager dataGridColumnManager = new DataGridColumnManager(GRID_NAME, GetDataGridList());
				dataGridColumnManager.InitalizeGrids();
				_bInitDataGrids = true;
			}

			if (_localServiceBusTool == null)
			{
				// The schedule control gets the same instance, and SetLocalServiceBus is called
				// only after every handler is attached.
				_schControl.LocalServiceBusTool = _localServiceBusTool = new LocalServiceBusTool(((App)Application.Current).ServiceBusTool);
				_localServiceBusTool.OnTripChange += new LocalServiceBusTool.TripChange(_localServiceBusTool_OnTripChange);
				_localServiceBusTool.OnTripLock += new LocalServiceBusTool.TripLock(_localServiceBusTool_OnTripLock);
				_localServiceBusTool.OnTripUnlock += new LocalServiceBusTool.TripUnlock(_localServiceBusTool_OnTripUnlock);
				_localServiceBusTool.OnTripAddNew += new LocalServiceBusTool.TripForce(_localServiceBusTool_OnTripAddNew);
				_localServiceBusTool.OnGPS += new LocalServiceBusTool.GPS(_localServiceBusTool_OnGPS);
				_localServiceBusTool.OnDriverMessage += new LocalServiceBusTool.DriverMessage(_localServiceBusTool_OnDriverMessage);
				_localServiceBusTool.OnDriverAckMessage += new LocalServiceBusTool.DriverAckMessage(_localServiceBusTool_OnDriverAckMessage);
				_localServiceBusTool.OnTripWillCallReady += new LocalServiceBusTool.TripWillCallReady(_localServiceBusTool_OnTripWillCallReady);
				_localServiceBusTool.OnTripCanceled += new LocalServiceBusTool.TripCanceled(_localServiceBusTool_OnTripCanceled);
				_localServiceBusTool.OnTripUnCanceled += new LocalServiceBusTool.TripUnCanceled(_localServiceBusTool_OnTripUnCanceled);
				_localServiceBusTool.OnTripScheduled += new LocalServiceBusTool.TripScheduled(_localServiceBusTool_OnTripScheduled);
				_localServiceBusTool.OnBatchScheduleComplete += new LocalServiceBusTool.BatchScheduleComplete(_localServiceBusTool_OnBatchScheduleComplete);
				_schControl.SetLocalServiceBus();
			}
		}

		private void _localServiceBusTool_OnBatchScheduleComplete(object sender)
		{
			// Only batch runs for the client's current date are announced; other dates are
			// ignored.
			Dispatcher.BeginInvoke(new Action(() =>
			{
				var tli = (TripMsgInfo)sender;
				if (tli.ServiceDate.Date == UtilTool.NowForClient().Date)
				{
					_pageMsgUserControl.MsgText = "Batch Scheduling has been performed for date:" + tli.ServiceDate.ToShortDateString() + " by: " + tli.MsgOriginator;
				}
			}));
		}

		/// <summary>
		/// Moves the trip to the run named in the message, updating both events and the run name
		/// and clearing cancellation. Nothing happens if the trip or the run id is not loaded.
		/// </summary>
		private void _localServiceBusTool_OnTripScheduled(object sender)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (_schControl.RunList == null) return;

				var tli = (TripMsgInfo)sender;

				var trip = _schControl.AllTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();

				if (trip != null)
				{

					if (_schControl.RunDictionary.ContainsKey(tli.RunId))
					{
						var newRun = _schControl.RunDictionary[tli.RunId];

						trip.TripRun = newRun;
						trip.PickupEvent.RunId = newRun.RunId;
						trip.DropoffEvent.RunId = newRun.RunId;
						trip.RunName = newRun.RunName;
						trip.IsCanceled = false;

						UpdateUnschGrid();
						_schControl.UpdateUnschGrid();
					}
				}
			}));
		}

		/// <summary>
		/// Clears the cancel flag and refreshes the page's unscheduled grid; the added-trips
		/// control is told only when another user sent the change.
		/// </summary>
		private void _localServiceBusTool_OnTripUnCanceled(object sender)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (_schControl.RunList == null) return;

				var tli = (TripMsgInfo)sender;

				var trip = _schControl.AllTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();

				if (trip != null)
				{
					trip.IsCanceled = false;

					UpdateUnschGrid();

					if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator) _ucTripsAddedUserControl.TripChanged(trip.TripGUID, tli.Source);
				}
			}));
		}

		/// <summary>
		/// Marks the trip canceled and refreshes both unscheduled grids; the added-trips control is
		/// told only for changes sent by another user.
		/// </summary>
		private void _localServiceBusTool_OnTripCanceled(object sender)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (_schControl.RunList == null) return;

				var tli = (TripMsgInfo)sender;

				var trip = _schControl.AllTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();

				if (trip != null)
				{
					trip.IsCanceled = true;

					_schControl.UpdateUnschGrid();

					UpdateUnschGrid();
					if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator) _ucTripsAddedUserControl.TripChanged(trip.TripGUID, tli.Source);
				}
			}));
		}

		/// <summary>
		/// Marks the trip as a former will-call and sets both its pickup no-sooner-than and
		/// requested time to the time in the message.
		/// </summary>
		private void _localServiceBusTool_OnTripWillCallReady(object sender)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (_schControl.RunList == null) return;

				var tli = (TripMsgInfo)sender;

				var trip = _schControl.AllTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();

				if (trip != null)
				{
					trip.WillCallStat = SchTrip.WillCallStatus.WasWillCall;
					trip.PickupEvent.NoSoonerThan = trip.PickupEvent.ReqTime = tli.ReqTime;
					_schControl.UpdateUnschGrid();
					UpdateUnschGrid();
					if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator) _ucTripsAddedUserControl.TripChanged(trip.TripGUID, tli.Source);
				}
			}));
		}

		private void ProcessMessages(DispatchGetMessagesResponse messageResponse)
		{
			// Example: three runs with unconfirmed changes show "Unconfirmed Schedule Changes
			// (3)"; none hides the box.
			if (messageResponse.RunsIdsWithUnAckSchChanges.Count > 0)
			{
				checkBoxMissingMsg.Content = "Unconfirmed Schedule Changes" + " (" + messageResponse.RunsIdsWithUnAckSchChanges.Count.ToString() + ")";
				checkBoxMissingMsg.Visibility = Visibility.Visible;
			}
			else
			{
				checkBoxMissingMsg.Visibility = Visibility.Collapsed;
			}

			if (_schControl != null && _schControl.RunList != null)
			{
				// check if list has chaned...
				bool refreshGrid = checkBoxMissingMsg.IsChecked.Value;

				if (refreshGrid)
				{
					refreshGrid = ((_RunsIdsWithUnAckSchChanges == null
						|| _RunsIdsWithUnAckSchChanges.Count != messageResponse.RunsIdsWithUnAckSchChanges.Count
						|| messageResponse.RunsIdsWithUnAckSchChanges.Where(x => _RunsIdsWithUnAckSchChanges.Contains(x) == false).Count() > 0
						|| _RunsIdsWithUnAckSchChanges.Where(x => messageResponse.RunsIdsWithUnAckSchChanges.Contains(x) == false).Count() > 0));
				}

				// Stored after the comparison so the next poll compares against this response.
				_RunsIdsWithUnAckSchChanges = messageResponse.RunsIdsWithUnAckSchChanges;

				foreach (SchRun run in _schControl.RunList)
				{
					// Each run's pending list is rebuilt from this response, newest first,
					// optionally without reorder messages and without texts starting with LOGIN or
					// LOGOFF.
					run.PendingMessages = CollectionUtils.ToObservableCollection<MDCDispatchMessage>(messageResponse.DispatchMessages
						.Where(x => x.RunId == run.RunId
						&& (_disableDisplayOfDriverReorderMessages == false || x.MessageText != "Driver Reorder")
						&& (((App)Application.Current).DisableDispatchLoginLogoutPopup == false || (!x.MessageText.ToUpper().StartsWith("LOGIN") && !x.MessageText.ToUpper().StartsWith("LOGOFF"))))
						.OrderByDescending(x => x.MessageDateTime));

					// An unacknowledged "!!! CANCEL" message flags the event with the same
					// ServiceId; an acknowledged one clears it. Clearing runs second, so if both
					// exist for one ServiceId the flag ends false.
					foreach (MDCDispatchMessage cancelReqMsg in run.PendingMessages.Where(x => x.MessageText.ToUpper().StartsWith("!!! CANCEL") && !x.Acknowleged))
					{
						var ev = run.Events.Where(x => x.ServiceId == cancelReqMsg.ServiceId).FirstOrDefault();
						if (ev != null) ev.DriverReqCancel = true;
					}

					foreach (MDCDispatchMessage noLongerCancelReqMsg in run.PendingMessages.Where(x => x.MessageText.ToUpper().StartsWith("!!! CANCEL") && x.Acknowleged == true))
					{
						var ev = run.Events.Where(x => x.ServiceId == noLongerCancelReqMsg.ServiceId).FirstOrDefault();
						if (ev != null) ev.DriverReqCancel = false;
					}

					// Only messages from the vehicle count as pending; messages sent to it do not.
					run.HasPendingMessages = run.PendingMessages.Where(x => x.MessageType == MDCMessage.Type.FromMDC).Count() > 0;

					// The popup and the sound happen once per run with pending messages, so
					// several such runs give several popups and plays per poll.
					if (!checkBoxDisablePopupMessages.IsChecked.GetValueOrDefault())
					{
						if (run.HasPendingMessages)
						{
							((MainWindow)((App)Application.Current).MainWindow).AddDispatchMessage(run, this);
						}
					}

					if (((App)Application.Current).User.AllowAudibleAlert)
					{
						if (run.HasPendingMessages)
						{
							((App)Application.Current).SoundDefault.Play();
						}
					}
				}

				if (refreshGrid) RefreshRunsDataGrid();
			}
		}

		#region UNACK CLICKS
		/// <summary>
		/// Clicking a run name in the unacknowledged list opens that run's messages; the handlers
		/// below only change underline and cursor.
		/// </summary>
		private void tbUnackRun_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			DisplayMessages((SchRun)((TextBlock)sender).DataContext);
		}

	
		private void tbUnackRun_MouseLeave(object sender, MouseEventArgs e)
		{
			((TextBlock)sender).TextDecorations = null;
			this.Cursor = Cursors.Arrow;
		}

		private void tbUnackRun_MouseEnter(object sender, MouseEventArgs e)
		{
			((TextBlock)sender).TextDecorations = TextDecorations.Underline;
			this.Cursor = Cursors.Hand;
		}

		#endregion

		/// <summary>
		/// Opens the layout dialog for the runs grid under the shared layout key.
		/// </summary>
		private void btnRunDataGridLayout_Click(object sender, RoutedEventArgs e)
		{
			DataGridLayoutWindow dataGridLayoutWindow = new DataGridLayoutWindow(this.dgRuns, GRID_NAME);
			dataGridLayoutWindow.ShowDialog();
		}

		private void btnDisplayRun_Click(object sender, RoutedEventArgs e)
		{
			DisplayRun((SchRun)((Button)sender).DataContext);
		}

		/// <summary>
		/// Selects the run in the schedule control before showing the schedule panel.
		/// </summary>
		public void DisplayRun(SchRun toDisplay)
		{
			_schControl.SetSelectedRun(toDisplay);
			Dispatcher.Invoke(() =>
			{
				gridSchedule.Visibility = Visibility.Visible;
				gridSchedule.Opacity = 0;
			});
			SetGridVisible(gridSchedule);
		}

		private void btnMessages_Click(object sender, RoutedEventArgs e)
		{
			var selRun = (SchRun)((Button)sender).DataContext;
			DisplayMessages(selRun);
		}

		/// <summary>
		/// Selecting the run first lets RefreshRunActivity and GetMessagesNow work on it; the
		/// message grids fill only when the async call returns.
		/// </summary>
		public void DisplayMessages(SchRun selRun)
		{
			_schControl.SetSelectedRun(selRun);

			RefreshRunActivity();
			gridMessages.Visibility = Visibility.Visible;
			gridMessages.Opacity = 0;
			SetGridVisible(gridMessages);
			GetMessagesNow();
		}

		/// <summary>
		/// Opens the layout dialog for the unscheduled grid, stored under the same key as the runs
		/// grid.
		/// </summary>
		private void btnUnSchDataGridLayout_Click(object sender, RoutedEventArgs e)
		{
			DataGridLayoutWindow dataGridLayoutWindow = new DataGridLayoutWindow(this.dgUnSch, GRID_NAME);
			dataGridLayoutWindow.ShowDialog();
		}

		#endregion
	}
}
