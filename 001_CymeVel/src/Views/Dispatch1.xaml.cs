/*
 * Handles dispatch messaging and live trip updates for the dispatch page. A timer tick either
 * counts down to the next refresh or sends a request for unacknowledged messages for the selected
 * runs. The completion handler writes each run's pending messages, cancel-request flags, popups
 * and alert sounds. After the first completion it sets up the grid columns and creates one
 * LocalServiceBusTool. That tool's events arrive through the Dispatcher and patch the matching
 * SchTrip in _schControl.AllTrips. Run and message buttons select a run in _schControl before
 * switching the visible grid, and trip editing takes a bus lock that is released when its dialog
 * closes.
 */
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using RestSharp;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Xceed.Wpf.Toolkit.Primitives;
using Color = System.Windows.Media.Color;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;
using Point = System.Windows.Point;
using UserControl = System.Windows.Controls.UserControl;

namespace CymeVel.Views
{
	/// <summary>
	/// Interaction logic for Dispatch1.xaml
	/// </summary>
	public partial class Dispatch1 : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		/// <summary>
		/// Does nothing while _blockBindOfMessageGrid is set. Otherwise it shows Driver-type
		/// messages as incoming and Dispatch-type messages as sent, newest first. It then redraws
		/// the run activity panel and vehicle locations for the run currently selected in
		/// _schControl.
		/// </summary>
		private void BindMessageGrids(ObservableCollection<MDCDispatchMessage> msgs)
		{
			if (_blockBindOfMessageGrid)
				return;
			// When _disableDisplayOfDriverReorderMessages is true, a driver message whose text is
			// exactly "Driver Reorder" is dropped. Any other text, even with different case, still
			// shows.
			dgIncomingMessages.ItemsSource = msgs.Where(x => x.MessageType == MDCMessage.Type.Driver && (!_disableDisplayOfDriverReorderMessages || x.MessageText != "Driver Reorder")).OrderByDescending(x => x.MessageDateTime);
			dgSentMessages.ItemsSource = msgs.Where(x => x.MessageType == MDCMessage.Type.Dispatch).OrderByDescending(x => x.MessageDateTime);

            this.ucRunActivity.ResfreshDisplay(_schControl.GetSelectedRun(), this.myMapDetail.MapLayerCurGPS, 
                this.myMapDetail.MapLayerCurGPS, this._schControl.GetSelectedTripGUID(), (Map)myMapDetail, true);

            if (_schControl != null)
                _schControl.UpdateVehicleLocations();
		}

		/// <summary>
		/// Runs when the all-messages request for the selected run completes. If the response
		/// carries a last ping, that ping replaces the run's LastPing. Any exception, including one
		/// from reading e.Result after a failed call, is discarded, and the grids keep their
		/// previous contents.
		/// </summary>
		void clientMsgView_GetAllMessagesForRunCompleted(object sender, GetAllMessagesForRunCompletedEventArgs e)
		{
			try
			{
				SchRun run = _schControl.GetSelectedRun();
				if (run != null && e.lastPing != null)
				{
					// Copies the service ping field by field into a new NGPSPing, so the run holds
					// the model type rather than the service type.
					run.LastPing = new NGPSPing { Altitude = e.lastPing.Altitude, DateTime = e.lastPing.DateTime, Direction = e.lastPing.Direction, GPSPingId = e.lastPing.GPSPingId, Latitude = e.lastPing.Latitude, Longitude = e.lastPing.Longitude, MDCID = e.lastPing.MDCID, Speed = e.lastPing.Speed, VehicleId = e.lastPing.VehicleId };
				}
				BindMessageGrids(e.Result);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Refreshes the activity panel before the messages grid is shown, then requests fresh
		/// messages. The grid is made visible at opacity 0 before it is passed to SetGridVisible.
		/// </summary>
		void _schControl_OnShowMessages(object sender)
		{
			RefreshRunActivity();
			gridMessages.Visibility = Visibility.Visible;
			gridMessages.Opacity = 0;
			SetGridVisible(gridMessages);

			GetMessagesNow();
		}

		void RefreshRunActivity()
		{
			this.ucRunActivity.ResfreshDisplay(_schControl.GetSelectedRun(), 
                this.myMapDetail.MapLayerCurGPS, 
                this.myMapDetail.MapLayerCurGPS, this._schControl.GetSelectedTripGUID(), (Map)myMapDetail, true);
		}

		void ucRunActivity_OnBack(object sender)
		{
			gridMain.Visibility = Visibility.Visible;
			gridMain.Opacity = 0;
			SetGridVisible(gridMain);
		}

		/// <summary>
		/// The string form of sender picks the destination. An empty string returns to the main
		/// grid, and any other text opens the late-pickup overview. gridMain is made visible at
		/// opacity 0 on both paths.
		/// </summary>
		void _schControl_OnBack(object sender)
		{
			gridMain.Visibility = Visibility.Visible;
			gridMain.Opacity = 0;
			if (String.IsNullOrEmpty(sender.ToString()) == true) // normal back button
			{
				SetGridVisible(gridMain);
				return;
			}

			//msg not null, show overview
			SetUIForLatePickups();
		}

		/// <summary>
		/// Dispatcher.Invoke runs each step synchronously on the UI thread, in this order. The
		/// overview is refreshed first, then tab index 1 is selected and the late-pickups box is
		/// checked.
		/// </summary>
		private void SetUIForLatePickups()
		{
			SetGridVisible(griMapOverView);
			Dispatcher.Invoke(() => UpdateMapOverview(true));

			Dispatcher.Invoke(() => tabControlOverview.SelectedIndex = 1);
			Dispatcher.Invoke(() => checkBoxShowLatePickups.IsChecked = true);
		}

		/// <summary>
		/// Skipped when _ignoreTick is set or the schedule control disallows auto refresh.
		/// Otherwise it compares the time since the last request with _refreshTimeSpan. Example: a
		/// 60 s span with 45.4 s elapsed shows "15 seconds until next refresh", because "f0" rounds
		/// 14.6.
		/// </summary>
		void _timerMainView_Tick(object sender, EventArgs e)
		{
			// The schedule's auto refresh box turns the periodic refresh off.
			if (_ignoreTick || (_schControl != null && !_schControl.AllowAutoRefresh))
				return;
			TimeSpan dtSpan = DateTime.Now - _dateTimeStartGetNonAck;
			if (dtSpan >= _refreshTimeSpan) //ok to refresh
			{
				GetUnacknowlegedMessages();
			}
			else //update time until next refresh
			{
				TimeSpan dtUntilNextRefresh = _refreshTimeSpan - dtSpan;
				string sMsg = dtUntilNextRefresh.TotalSeconds.ToString("f0") + " seconds until next refresh";
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), new object[] { tbRight, sMsg });
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), new object[] { tbRight1, sMsg });
			}

		}
		/// <summary>
		/// Builds the list of selected run ids that also appear in _schControl.RunList. Distinct
		/// keeps each id once even if a run is selected twice. When RunList is null, the request is
		/// still sent with an empty list.
		/// </summary>
		void GetUnacknowlegedMessages()
		{
			ObservableCollection<int> runIdList = new ObservableCollection<int>();
			IEnumerable<int> selectedRuns = _tfHolder.SelectedRuns.Where(x => x.Selected == true).Select(x => x.Run.RunId).Distinct();
			if (_schControl.RunList != null)
			foreach (SchRun run in _schControl.RunList.Where(x => selectedRuns.Contains(x.RunId)))
			{
				runIdList.Add(run.RunId);
			}

			// The refresh button and "Refreshing..." text are only touched when dispatch refresh
			// is not disabled. BeginInvoke queues them on the UI thread without waiting.
			if (!((App)Application.Current).DisableDispatchRefresh)
			{
				Dispatcher.BeginInvoke(new Action<Button, bool>(EnableButton), new object[] { btnRefresh, false });
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), new object[] { tbRight, "Refreshing..." });
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), new object[] { tbRight1, "Refreshing..." });
			}
			if (_schControl != null)
				_schControl.RefreshBegin();
			SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
			// The timestamp is taken when the request is sent, not when it completes. So the
			// tick's countdown restarts at once, and a slow reply does not delay the next refresh.
			_dateTimeStartGetNonAck = DateTime.Now;
			client.GetNonAcknowegedMessagesForDate1Completed += client_GetNonAcknowegedMessagesForDate1Completed;
			client.GetNonAcknowegedMessagesForDate1Async(((App)Application.Current).WCFToken,
				((App)Application.Current).User.SVClientId,
				runIdList);

		}
		private void UpdateTextBlock(TextBlock tb, string text)
		{
			tb.Text = text;
		}

		/// <summary>
		/// The numbered "Refreshing..." texts mark how far processing got before an error.
		/// Processing and UpdateRunsAndPings run only when the schedule control has a run list.
		/// </summary>
		void client_GetNonAcknowegedMessagesForDate1Completed(object sender,
			GetNonAcknowegedMessagesForDate1CompletedEventArgs e)
		{
			try
			{
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), new object[] { tbRight, "Refreshing...2)" });
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), new object[] { tbRight1, "Refreshing...2)" });
				if (_schControl != null && _schControl.RunList != null)
				{
					ProcessMessages(e.Result);
					Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), new object[] { tbRight, "Refreshing...3)" });
					Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), new object[] { tbRight1, "Refreshing...3)" });
					_schControl.UpdateRunsAndPings();
				}
			}
			catch (Exception exp)
			{
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), new object[] {tbRight, "ERROR! " + exp.Message});
				Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), new object[] {tbRight1, "ERROR! " + exp.Message});
			}

			// Grid column setup and bus creation sit outside the try, so they still happen on the
			// first completion even if processing failed.
			if (!_bInitDataGrids)
			{
				DataGridColumnManager columnMgr = new DataGridColumnManager(GRID_NAME, this.GetDataGridList());
				columnMgr.InitalizeGrids();
				_bInitDataGrids = true;
			}

			if (_localServiceBusTool == null)
			{
				// The bus tool is created at most once, shared with _schControl, and each handler
				// is attached once. SetLocalServiceBus is called only after all handlers are
				// attached.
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

		/// <summary>
		/// The notice appears only when the batch's service date equals the client's current date.
		/// Batches for other dates are ignored.
		/// </summary>
		void _localServiceBusTool_OnBatchScheduleComplete(object sender)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				TripMsgInfo tli = (TripMsgInfo)sender;
				if (tli.ServiceDate.Date == UtilTool.NowForClient().Date)
				{
					_pageMsgUserControl.MsgText = "Batch Scheduling has been performed for date:" + tli.ServiceDate.ToShortDateString() + " by: " + tli.MsgOriginator;
				}
			}));
		}

		/// <summary>
		/// Finds the trip by GUID and moves it to the run named in the message. The trip, its
		/// pickup and dropoff events and its RunName all take the new run, and the trip is marked
		/// not canceled. If the run id is not in RunDictionary, nothing changes and no grid
		/// refreshes.
		/// </summary>
		void _localServiceBusTool_OnTripScheduled(object sender)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (_schControl.RunList == null)
					return;
				TripMsgInfo tli = (TripMsgInfo)sender;
				SchTrip tripUnSch = _schControl.AllTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
				if (tripUnSch != null)
				{
					if (_schControl.RunDictionary.ContainsKey(tli.RunId) == true)
					{
						SchRun newRun = _schControl.RunDictionary[tli.RunId];
						tripUnSch.TripRun = newRun;
						tripUnSch.PickupEvent.RunId = newRun.RunId;
						tripUnSch.DropoffEvent.RunId = newRun.RunId;
						tripUnSch.RunName = newRun.RunName;
						tripUnSch.IsCanceled = false;
						UpdateUnschGrid();
						_schControl.UpdateUnschGrid();
					}
				}
			}));
		}

		/// <summary>
		/// Clears the cancel flag and refreshes this page's unscheduled grid. TripChanged is raised
		/// only when another user sent the message, so a user's own changes are not echoed back to
		/// them.
		/// </summary>
		void _localServiceBusTool_OnTripUnCanceled(object sender)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (_schControl.RunList == null)
					return;
				TripMsgInfo tli = (TripMsgInfo)sender;
				SchTrip tripUnSch = _schControl.AllTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
				if (tripUnSch != null)
				{
                    tripUnSch.IsCanceled = false;
					UpdateUnschGrid();
					if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator)
					{
						_ucTripsAddedUserControl.TripChanged(tripUnSch.TripGUID, tli.Source);
					}
                }
			}));
		}

		/// <summary>
		/// Marks the trip canceled and refreshes both unscheduled grids. The added-trips control is
		/// told only when the message came from another user.
		/// </summary>
		void _localServiceBusTool_OnTripCanceled(object sender)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (_schControl.RunList == null)
					return;
				TripMsgInfo tli = (TripMsgInfo)sender;
				SchTrip tripScheduled = _schControl.AllTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
				if (tripScheduled != null)
				{
                    tripScheduled.IsCanceled = true;
                    _schControl.UpdateUnschGrid();
					UpdateUnschGrid();
                    if (((App) Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator)
                    {
                        _ucTripsAddedUserControl.TripChanged(tripScheduled.TripGUID, tli.Source);
                    }
                }
			}));
		}

		/// <summary>
		/// Turns a will-call trip into a ready trip. NoSoonerThan and ReqTime both take the ready
		/// time from the message.
		/// </summary>
		void _localServiceBusTool_OnTripWillCallReady(object sender)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (_schControl.RunList == null)
					return;
				TripMsgInfo tli = (TripMsgInfo)sender;
				SchTrip trip = _schControl.AllTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
				if (trip != null)
				{
					trip.WillCallStat = SchTrip.WillCallStatus.WasWillCall;
                    trip.PickupEvent.NoSoonerThan = trip.PickupEvent.ReqTime = tli.ReqTime;
                    
					_schControl.UpdateUnschGrid();
					UpdateUnschGrid();
					if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator)
					{
						_ucTripsAddedUserControl.TripChanged(trip.TripGUID, tli.Source);
					}
				}
			}));
		}
		/// <summary>
		/// Updates the confirmation checkbox from the response. Example: three runs with
		/// unacknowledged schedule changes give "Unconfirmed Schedule Changes (3)", and zero
		/// collapses the box. The rest of the method works only when the schedule control has a run
		/// list.
		/// </summary>
		void ProcessMessages(DispatchGetMessagesResponse messageResponse)
		{
            if (messageResponse.RunsIdsWithUnAckSchChanges.Count > 0)
            {
                checkBoxMissingMsg.Content = $"Unconfirmed Schedule Changes ({messageResponse.RunsIdsWithUnAckSchChanges.Count})";
                checkBoxMissingMsg.Visibility = Visibility.Visible;
            }
            else
            {
                checkBoxMissingMsg.Visibility = Visibility.Collapsed;
            }

            MainWindow mw = ((MainWindow)((App)Application.Current).MainWindow);
			if (_schControl != null && _schControl.RunList != null)
			{
				bool bRefreshGrid = false;
				//update each run's pending messages
				if (checkBoxMissingMsg.IsChecked == true)
				{
					// Computed only while the box is checked. The runs grid is redrawn when there
					// was no earlier list, the counts differ, or either list has an id the other
					// lacks. Example: earlier {4,7} and now {4,9} have equal counts, but 9 is new,
					// so the grid refreshes.
					bRefreshGrid = _RunsIdsWithUnAckSchChanges == null ||
						_RunsIdsWithUnAckSchChanges.Count != messageResponse.RunsIdsWithUnAckSchChanges.Count
						|| messageResponse.RunsIdsWithUnAckSchChanges.Where(x => !_RunsIdsWithUnAckSchChanges.Contains(x)).Count() > 0
						|| _RunsIdsWithUnAckSchChanges.Where(x => !messageResponse.RunsIdsWithUnAckSchChanges.Contains(x)).Count() > 0;
				}
				// Stored on every call, even when the box is unchecked, so the next comparison
				// uses the latest response.
				_RunsIdsWithUnAckSchChanges = messageResponse.RunsIdsWithUnAckSchChanges;
				//hack to set has message flag
				foreach (SchRun run in _schControl.RunList)
				{
					// Keeps only this run's messages, newest first. "Driver Reorder" is dropped
					// when that option is set. When login/logout popups are disabled, texts
					// starting with LOGIN or LOGOFF in any case are dropped too.
					run.PendingMessages = CollectionUtils.ToObservableCollection(messageResponse.DispatchMessages
						.Where(x => x.RunId == run.RunId
							&& (!_disableDisplayOfDriverReorderMessages || x.MessageText != "Driver Reorder")
							&& (!((App)Application.Current).DisableDispatchLoginLogoutPopup || (!x.MessageText.ToUpper().StartsWith("LOGIN")
							&& !x.MessageText.ToUpper().StartsWith("LOGOFF"))))
						.OrderByDescending(x => x.MessageDateTime));

					//handling of cancel pip.
					foreach (MDCDispatchMessage cancelReqMsg in run.PendingMessages
						.Where(x => x.MessageText.ToUpper().StartsWith("!!! CANCEL") && !x.Acknowleged))
					{
						// An unacknowledged "!!! CANCEL" message flags the event with the same
						// ServiceId as a driver cancel request. Messages with no matching event
						// are skipped.
						IRunEvent runEvent = run.Events.Where(x => x.ServiceId == cancelReqMsg.ServiceId).FirstOrDefault();
						if (runEvent != null)
						{
							runEvent.DriverReqCancel = true;
						}
					}

					foreach (MDCDispatchMessage noLongerCancelReqMsg in run.PendingMessages
						.Where(x => x.MessageText.ToUpper().StartsWith("!!! CANCEL") && x.Acknowleged))
					{
						// Acknowledged cancel messages clear the flag. This loop runs after the
						// setting loop, so when both kinds exist for one service, the flag ends up
						// false.
						IRunEvent runEvent = run.Events.Where(x => x.ServiceId == noLongerCancelReqMsg.ServiceId)
							.FirstOrDefault();
						if (runEvent != null)
						{
							runEvent.DriverReqCancel = false;
						}
					}

					// Only Driver-type messages count as pending. Dispatch-type messages in
					// PendingMessages do not raise the flag.
					run.HasPendingMessages = run.PendingMessages.Where(x => x.MessageType == MDCMessage.Type.Driver).Count() > 0;
					if (checkBoxDisablePopupMessages.IsChecked != true)
					{
						if (run.HasPendingMessages)
						{
							mw.AddDispatchMessage(run, this);
						}
					}
					// The sound plays once for each run with pending messages. Three such runs in
					// one refresh play it three times.
					if (((App)Application.Current).User.AllowAudibleAlert
						&& run.HasPendingMessages)
					{
						((App)Application.Current).SoundDefault.Play();
					}
				}
				if (bRefreshGrid)
				{
					this.RefreshRunsDataGrid();
				}
			}
		}




		/// <summary>
		/// The clicked text block's DataContext must be a SchRun. Its messages open through the
		/// same path as the Messages button.
		/// </summary>
		private void tbUnackRun_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			DisplayMessages((SchRun)((TextBlock)sender).DataContext);
		}

		/// <summary>
		/// Undoes the hover look set in MouseEnter: removes the underline and restores the arrow
		/// cursor.
		/// </summary>
		private void tbUnackRun_MouseLeave(object sender, MouseEventArgs e)
		{
			((TextBlock)sender).TextDecorations = null;
			this.Cursor = System.Windows.Input.Cursors.Arrow;
		}

		private void tbUnackRun_MouseEnter(object sender, MouseEventArgs e)
		{
			((TextBlock)sender).TextDecorations = TextDecorations.Underline;
			this.Cursor = System.Windows.Input.Cursors.Hand;
		}

		/// <summary>
		/// Opens the column layout dialog for the runs grid under GRID_NAME. The unscheduled grid's
		/// button below uses the same name.
		/// </summary>
		private void btnRunDataGridLayout_Click(object sender, RoutedEventArgs e)
		{
			CymeVel.PopupWindows.DataGridLayoutWindow win = new CymeVel.PopupWindows.DataGridLayoutWindow(dgRuns, GRID_NAME);
			win.ShowDialog();
		}

		private void btnDisplayRun_Click(object sender, RoutedEventArgs e)
		{
			SchRun run = (SchRun)((Button)sender).DataContext;
			this.DisplayRun(run);

		}

		/// <summary>
		/// The run is selected in _schControl first, so the schedule grid shows it when it appears.
		/// Invoke blocks until visibility and opacity are set, then SetGridVisible runs.
		/// </summary>
		public void DisplayRun(SchRun toDisplay)
		{
			this._schControl.SetSelectedRun(toDisplay);
			Dispatcher.Invoke((Action) (() =>
			{
				this.gridSchedule.Visibility = Visibility.Visible;
				this.gridSchedule.Opacity = 0;
			}));
			SetGridVisible(gridSchedule);
		}

		private void btnMessages_Click(object sender, RoutedEventArgs e)
		{
			SchRun run = (SchRun)((Button)sender).DataContext;
			DisplayMessages(run);
		}

		/// <summary>
		/// The run must be selected before RefreshRunActivity and GetMessagesNow, because both read
		/// the selected run from _schControl.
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

		private void btnUnSchDataGridLayout_Click(object sender, RoutedEventArgs e)
		{
			CymeVel.PopupWindows.DataGridLayoutWindow win = new CymeVel.PopupWindows.DataGridLayoutWindow(dgUnSch, GRID_NAME);
			win.ShowDialog();
		}

		/// <summary>
		/// Takes the bus lock on the trip's GUID before any dialog opens. The dialog gets a new
		/// SchTrip built from the row, not the row itself.
		/// </summary>
		private void buttonEdit_Click(object sender, RoutedEventArgs e)
		{
			SchTrip schTrip = (SchTrip)((Button)sender).DataContext;
			if (schTrip != null)
			{
				_localServiceBusTool.LockTrip(schTrip.TripGUID);
				SchTrip tripClone = new SchTrip(schTrip);

                // Non-will-call trips open the full editor, and its Closed handler takes over.
                // Will-call trips go to the quick "set ready" window instead.
                if (tripClone.WillCallStat != SchTrip.WillCallStatus.IsWillCall)
                {
                    TripEditWindow2 win = new TripEditWindow2();
					win.Closed += new EventHandler(schTripEditWindow_Closed);
					win.DataContext = tripClone;
					win.ShowDialog();
				}
				else
				{
					// A will-call trip can only be made ready on its service date; on other days
					// no dialog opens and the lock taken above is released.
					if (tripClone.ServiceDate.Date == UtilTool.NowForClient().Date)
					{
						var quickWillCallSetReadyChildWindow = new QuickWillCallSetReadyChildWindow { DataContext = tripClone };
						quickWillCallSetReadyChildWindow.Closed += willCallReadyWindow_Closed;
						quickWillCallSetReadyChildWindow.ShowDialog();
					}
					else
					{
						// No dialog opens here, so passing Guid.Empty releases the lock at once.
						_localServiceBusTool.LockTrip(Guid.Empty);
					}
				}
			}
		}

        /// <summary>
        /// The lock is released first, whatever the dialog result. Only an OK result applies the
        /// change.
        /// </summary>
        void willCallReadyWindow_Closed(object sender, EventArgs e)
		{
			_localServiceBusTool.LockTrip(Guid.Empty);
			Window temp = (Window)sender;
			if (temp.DialogResult == true)
			{
				//make ready send message
				SchTrip myTrip = (SchTrip)temp.DataContext;
				// Single throws if no trip in AllTrips has this GUID, or more than one does.
				// Values from the dialog copy are then written onto that trip.
				SchTrip trip = _schControl.AllTrips.Where(x => x.TripGUID == myTrip.TripGUID).Single();
				trip.WillCallStat = SchTrip.WillCallStatus.WasWillCall;
				trip.PickupEvent.ReqTime = myTrip.PickupEvent.ReqTime;
				trip.PickupEvent.NoSoonerThan = myTrip.PickupEvent.NoSoonerThan;
				// The ready time is broadcast on the bus before the webhook call. That call sends
				// an NSchTrip built from the updated trip and does not wait for the reply.
				_localServiceBusTool.SendWillCallToReady(myTrip.TripGUID, myTrip.PickupEvent.ReqTime);
				NSchTrip triptemp = ((App)Application.Current).CreateNSchTripForUpdate(trip);
				
                ((App)Application.Current).GetSVServiceClient().TriggerWebhooksForWillCallChangeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, triptemp);
			}
		}
	}
}
