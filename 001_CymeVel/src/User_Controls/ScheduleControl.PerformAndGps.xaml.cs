/*
 * Handles the dispatch actions of a schedule control: arriving, performing and unperforming
 * events, marking trips as dry runs, applying driver-requested cancels, forcing an unscheduled
 * trip into a run, and drawing vehicle GPS positions on a map. Button handlers take the event or
 * trip from the button's DataContext and the run from ComboBoxRun. They check for a pending driver
 * cancel and for out-of-order changes, set timestamps on the local event, then start asynchronous
 * calls on a service client. Several paths set ComboBoxRun.SelectedItem to null and back, or to
 * the run saved in _selRun once a call completes, so that views bound to the selected run are
 * rebuilt. Map drawing goes through two layers: UpdateVehicleLocations rebuilds the
 * current-position layer, and CreateGPSLayer requests a ping history that
 * gpsClient_GetGPSCompleted draws on the route layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using CymeVel.Model;
using CymeVel.Tools;
using SVModel;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using CymeVel.SVServiceReference;

namespace CymeVel.User_Controls
{
	public partial class ScheduleControl : UserControl, IComponentConnector, IStyleConnector
	{
		public Guid GetSelectedTripGUID()
		{
			// With no selection the result is Guid.Empty. With several rows selected, only the
			// first row's trip is used.
			if (DataGrid1.SelectedItems == null || DataGrid1.SelectedItems.Count == 0)
			{
				return Guid.Empty;
			}
			return ((SchEvent)DataGrid1.SelectedItems[0]).TripGUID;
		}

		/// <summary>
		/// Returns false only when a driver cancel is pending or the user cancels the confirmation.
		/// Returns true when the event's neighbours are in order or the user confirms. An event is
		/// in order when its nearest earlier non-canceled event is performed (or has no trip) and
		/// its next non-canceled event has neither an arrive nor a perform time (or has no trip).
		/// </summary>
		private bool ValidateSchEventPerformOrder(SchEvent schEvent, SchRun selRun)
		{
			for (int i = 0; i < selRun.Events.Count; i++)
			{
				SchEvent runEvent = (SchEvent)selRun.Events[i];
				// Only non-canceled events with the same ServiceId as the target are checked;
				// every other event is skipped.
				if (runEvent.IsCanceled || runEvent.ServiceId != schEvent.ServiceId)
				{
					continue;
				}
				SchEvent prevEvent = null;
				for (int k = i - 1; k >= 1; k--)
				{
					prevEvent = (SchEvent)selRun.Events[k];
					if (!prevEvent.IsCanceled)
					{
						break;
					}
				}
				SchEvent nextEvent = null;
				// Canceled events are stepped over, so a canceled event between two live ones does
				// not affect the order check.
				for (int j = i + 1; j < selRun.Events.Count; j++)
				{
					if (!selRun.Events[j].IsCanceled)
					{
						nextEvent = (SchEvent)selRun.Events[j];
						break;
					}
				}
				// Example: if the previous event was performed and the next has no arrive or
				// perform time, both flags are true, the loop ends, and the method returns true
				// with no prompt.
				bool prevPerformed = prevEvent == null || prevEvent.TripGUID == Guid.Empty || prevEvent.PerformDateTime.HasValue;
				bool nextUnperformed = nextEvent == null || nextEvent.TripGUID == Guid.Empty || (!nextEvent.PerformDateTime.HasValue && !nextEvent.ArriveDateTime.HasValue);
				if (prevPerformed && nextUnperformed)
				{
					break;
				}
				// A pending driver cancel blocks the change before the user is asked, so an
				// out-of-order change never gets past an unresolved cancel.
				if (PendingDriverCancelMessage(selRun))
				{
					return false;
				}
				if (MessageBox.Show("Are you SURE you want to change the perform status of an event out of order?", "Dispatch Perform", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Each click moves the event one step. With no arrive time it arrives; with an arrive time
		/// but no perform time it performs; with a perform time it is unperformed. A pending driver
		/// cancel request on the event only raises OnShowMessages. The order check runs before any
		/// of these branches, including the driver-cancel case.
		/// </summary>
		private void buttonPerform_Click(object sender, RoutedEventArgs e)
		{
			Button button = (Button)sender;
			SchEvent schEvent = (SchEvent)button.DataContext;
			SchRun run = (SchRun)ComboBoxRun.SelectedItem;
			if (!ValidateSchEventPerformOrder(schEvent, run))
			{
				return;
			}
			// One service client is fetched per click. Its calls are fire-and-forget here, because
			// no completion handler is attached.
			Service1Client serviceClient = ((App)System.Windows.Application.Current).GetSVServiceClient();
			if (schEvent.DriverReqCancel)
			{
				if (this.OnShowMessages != null)
				{
					this.OnShowMessages(this);
				}
			}
			else if (schEvent.PerformDateTime.HasValue)
			{
				if (PendingDriverCancelMessage(run))
				{
					return;
				}
				// When a performed pickup had its dropoff canceled, the dropoff is restored first.
				// Unperforming the pickup brings its trip back to a normal pickup-and-dropoff
				// pair.
				if (schEvent.EventType == RunEventEnum.RunEventType.Pickup && schEvent.DropoffCanceled)
				{
					// Single throws if the trip has anything other than exactly one other event in
					// the run, so the pickup must have exactly one partner event.
					IRunEvent runEvent = Enumerable.Single(Enumerable.Where(run.Events, (IRunEvent x) => x.TripGUID == schEvent.TripGUID && x.ServiceId != schEvent.ServiceId));
					runEvent.IsCanceled = false;
					schEvent.DropoffCanceled = false;
					// The audit text ends in "D]" for the Dispatch context and "S]" otherwise,
					// which tells apart where the change was made.
					serviceClient.UpdateEventField1Async(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, runEvent.ServiceId, NSchEvent.Field.DropoffCancel, runEvent.IsCanceled.ToString(), ((App)System.Windows.Application.Current).User.Email + "[SchControl EF" + ((_context == Context.Dispatch) ? "D]" : "S]"));
				}
				serviceClient.UnperformEventAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, schEvent.ServiceId, ((App)System.Windows.Application.Current).User.Email);
				// Both timestamps are cleared, so the next click starts again from the arrive
				// step.
				schEvent.PerformDateTime = (schEvent.ArriveDateTime = null);
				// The ItemsSource is set to null before the new view is assigned so the grid drops
				// its old rows and rebuilds from the filtered list.
				DataGrid1.ItemsSource = null;
				DataGrid1.ItemsSource = new ListCollectionView(Enumerable.ToList(Enumerable.Where(((SchRun)ComboBoxRun.SelectedItem).Events, delegate(IRunEvent x)
				{
					if (!x.IsCanceled)
					{
						bool? isChecked = checkBoxDispayPerformed.IsChecked;
						// With the "display performed" box unchecked, only events missing an
						// arrive or perform time stay. An event with both times is hidden right
						// away, while one with only an arrive time remains. Canceled events are
						// always left out.
						if (!(isChecked.GetValueOrDefault() == true & isChecked.HasValue))
						{
							return !x.ArriveDateTime.HasValue || !x.PerformDateTime.HasValue;
						}
						return true;
					}
					return false;
				})));
			}
			else if (schEvent.ArriveDateTime.HasValue)
			{
				if (!PendingDriverCancelMessage(run))
				{
					// The local time is set first and its string form is sent, so the grid and the
					// service get the same value.
					schEvent.PerformDateTime = UtilTool.NowForClient();
					serviceClient.PeformEventAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, schEvent.ServiceId, schEvent.PerformDateTime.ToString(), ((App)System.Windows.Application.Current).User.Email);
				}
			}
			else if (!PendingDriverCancelMessage(run))
			{
				schEvent.ArriveDateTime = UtilTool.NowForClient();
				serviceClient.ArriveEventAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, schEvent.ServiceId, schEvent.ArriveDateTime.ToString(), ((App)System.Windows.Application.Current).User.Email);
			}
		}

		public bool SelectEvent(int serviceId)
		{
			// Only the run now selected in the combo box is searched. Returns false when none of
			// its events has this ServiceId, and the grid selection is left as it was.
			SchEvent schEvent = (SchEvent)Enumerable.FirstOrDefault(Enumerable.Where(((SchRun)ComboBoxRun.SelectedItem).Events, (IRunEvent x) => x.ServiceId == serviceId));
			if (schEvent != null)
			{
				DataGrid1.SelectedItem = schEvent;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Applies the cancel to the run from the message. It refreshes the display only when that
		/// run, matched by RunId, is the one on screen.
		/// </summary>
		public void CancelEvent(int serviceId, SchRun msgRun)
		{
			CancelEvent(msgRun, serviceId);
			SchRun schRun = (SchRun)ComboBoxRun.SelectedItem;
			if (schRun != null && schRun.RunId == msgRun.RunId)
			{
				// The refresh is queued on the dispatcher. Clearing SelectedItem and then setting
				// it back makes the combo box raise a selection change even though the run is the
				// same.
				Dispatcher.BeginInvoke((Action)delegate
				{
					ComboBoxRun.SelectedItem = null;
					tbRunSummary.Text = schRun.Summary;
					tbRunSummary.DataContext = schRun;
					ComboBoxRun.SelectedItem = schRun;
				});
			}
		}

		/// <summary>
		/// Finds the event by ServiceId and clears its driver cancel request. It marks the dropoff
		/// of the same trip as canceled, recomputes the run's timing and violations, refreshes its
		/// summary, status and brushes, and announces the trip as a dry run. Does nothing when the
		/// run is null or has no matching event.
		/// </summary>
		public void CancelEvent(SchRun selRun, int serviceId)
		{
			if (selRun == null)
			{
				return;
			}
			IRunEvent runEvent = Enumerable.FirstOrDefault(Enumerable.Where(selRun.Events, (IRunEvent x) => x.ServiceId == serviceId));
			if (runEvent != null)
			{
				IRunEvent dropoffEvent = Enumerable.FirstOrDefault(Enumerable.Where(selRun.Events, (IRunEvent x) => x.TripGUID == runEvent.TripGUID && x.EventType == RunEventEnum.RunEventType.Dropoff));
				runEvent.DriverReqCancel = false;
				if (dropoffEvent != null)
				{
					dropoffEvent.IsCanceled = true;
				}
				// The run info must be recomputed before UpdateSummary and UpdateStatus, which
				// work from the filled-in run.
				SchAlgoLibHelper.PublicFillInRunInfo(selRun, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch);
				selRun.UpdateSummary();
				selRun.UpdateStatus(null);
				SchRun.UpdateViolationBrushes(selRun);
				_localServiceBusTool.SendTripDryRun(runEvent.TripGUID);
			}
		}

		/// <summary>
		/// Clears the current-GPS layer and redraws it. Each run with a last ping that is either
		/// flagged for map display or is the selected run gets a clickable button, plus a colored
		/// marker when its position status is known.
		/// </summary>
		public void UpdateVehicleLocations()
		{
			myMap.MapLayerCurGPS.Children.Clear();
			SchRun schRun = (SchRun)ComboBoxRun.SelectedItem;
			foreach (SchRun run in _runList)
			{
				// The selected run is drawn even if its MapDisplayVehicle flag is off.
				if (run.LastPing != null && (run.MapDisplayVehicle || run == (SchRun)ComboBoxRun.SelectedItem))
				{
					Button button = new Button();
					button.Height = 18.0;
					button.Width = 18.0;
					button.DataContext = run;
					button.Click += curGPSButton_Click;
					button.Style = SchRun.GetGPSButtonStyleBasedOnCurrentStatusForMap(run.CurrentGPSPositionStatus, run.CurrentLoginStatus);
					MapLocControl1 mapLocControl = null;
					// A position status of 0 or Unknown gets only the button, with no colored
					// marker.
					if (run.CurrentGPSPositionStatus != 0 && run.CurrentGPSPositionStatus != SchRun.GPSPositionStatus.Unknown)
					{
						mapLocControl = new MapLocControl1();
						mapLocControl.FillColor = new SolidColorBrush(_vehicleAnimator.VehicDisplayOptions.SelectedVehiclesBlipColor);
					}
					Grid toolTip = ((App)System.Windows.Application.Current).CreateGPSPingToolTip(run);
					ToolTipService.SetToolTip((DependencyObject)button, toolTip);
					if (mapLocControl != null)
					{
						// Marker color follows a fixed priority: SeaShell for the selected run,
						// then yellow for Loaded, magenta for EnRoute, and the selected-vehicles
						// color for anything else. Only the selected run's marker pulses.
						if (run == schRun)
						{
							mapLocControl.FillColor = new SolidColorBrush(System.Windows.Media.Colors.SeaShell);
						}
						else if (run.CurrentRunStatus == SchRun.RunStatus.Loaded)
						{
							mapLocControl.FillColor = new SolidColorBrush(System.Windows.Media.Colors.Yellow);
						}
						else if (run.CurrentRunStatus == SchRun.RunStatus.EnRoute)
						{
							mapLocControl.FillColor = new SolidColorBrush(System.Windows.Media.Colors.Magenta);
						}
						else
						{
							mapLocControl.FillColor = new SolidColorBrush(_vehicleAnimator.VehicDisplayOptions.SelectedVehiclesBlipColor);
						}
						if (run == schRun)
						{
							mapLocControl.DoPulse = true;
						}
					}
					// The marker is added before the button at the same point, so the button sits
					// on top and still takes clicks.
					if (mapLocControl != null)
					{
						myMap.MapLayerCurGPS.AddChild(mapLocControl, new Microsoft.Maps.MapControl.WPF.Location(run.LastPing.Latitude, run.LastPing.Longitude), PositionOrigin.Center);
					}
					myMap.MapLayerCurGPS.AddChild(button, new Microsoft.Maps.MapControl.WPF.Location(run.LastPing.Latitude, run.LastPing.Longitude), PositionOrigin.Center);
				}
				// Every run in _runList is passed to the animator here, including runs that were
				// not drawn above.
				_vehicleAnimator.AddVehiclePing(run, run.LastPing);
			}
		}

		private void curGPSButton_Click(object sender, RoutedEventArgs e)
		{
			SchRun schRun = (SchRun)((Button)sender).DataContext;
			if (schRun != null)
			{
				// The override flag is raised before the selection changes, so whatever reacts to
				// the new selection already sees it set.
				_bMoveMapOverride = true;
				ComboBoxRun.SelectedItem = schRun;
			}
		}

		/// <summary>
		/// Attaches the completion handler and then starts the request, so the handler is in place
		/// before any result can arrive. The request is for the selected run's vehicle, with both
		/// times sent as strings.
		/// </summary>
		private void CreateGPSLayer(DateTime gpsFromDateTime, DateTime gpsToDateTime)
		{
			Service1Client serviceClient = ((App)System.Windows.Application.Current).GetSVServiceClient();
			serviceClient.GetGPSCompleted += gpsClient_GetGPSCompleted;
			SchRun schRun = (SchRun)ComboBoxRun.SelectedItem;
			serviceClient.GetGPSAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, schRun.VehicleId, 0, gpsFromDateTime.ToString(), gpsToDateTime.ToString());
		}

		private void gpsClient_GetGPSCompleted(object sender, GetGPSCompletedEventArgs e)
		{
			// On error or cancel, the cursor is reset and nothing is drawn.
			if (e.Error != null || e.Cancelled)
			{
				this.Cursor = System.Windows.Input.Cursors.Arrow;
				return;
			}
			DateTime gpsFromDateTime = _gpsFromDateTime;
			DateTime gpsToDateTime = _gpsToDateTime;
			// The pings are filtered again against the _gpsFromDateTime and _gpsToDateTime fields,
			// not the times passed to the request, and sorted by time so the animator replays them
			// in order.
			List<GPSPing> gpsPings = (from x in e.Result
				where x.DateTime >= gpsFromDateTime && x.DateTime <= gpsToDateTime
				orderby x.DateTime
				select x).ToList();
			foreach (GPSPing gpsPing in gpsPings)
			{
				Button button = new Button();
				button.DataContext = gpsPing;
				// A stopped ping, or one whose direction has no "ButtonGPS_" style, gets the small
				// round blue style. Otherwise the direction style is kept and capped at 18 by 18.
				// The lookup and the assignment happen inside the condition, so a missing resource
				// leaves null and falls through to the round style.
				if (gpsPing.Speed == 0.0 || (button.Style = (Style)((App)System.Windows.Application.Current).Resources["ButtonGPS_" + gpsPing.Direction]) == null)
				{
					button.Style = (Style)((App)System.Windows.Application.Current).Resources["RoundButtonBlueSmall"];
				}
				else
				{
					button.MaxHeight = 18.0;
					button.MaxWidth = 18.0;
				}
				Grid toolTip = ((App)System.Windows.Application.Current).CreateGPSPingToolTip(gpsPing);
				ToolTipService.SetToolTip((DependencyObject)button, toolTip);
				myMap.MapLayerRoute.AddChild(button, new Microsoft.Maps.MapControl.WPF.Location(gpsPing.Latitude, gpsPing.Longitude), PositionOrigin.Center);
			}
			List<MapLayer> list = new List<MapLayer>();
			list.Add(myMap.MapLayerCurGPS);
			list.Add(myMap.MapLayerRoute);
			// The animator works on both layers and the sorted pings. Its distance is appended to
			// the existing text with one decimal, so 12.34 shows as "12.3 traveled miles".
			double returnDistanceInMiles = new QuickVehicleAnimator(this, _canvasVehicQuickAnimation, myMap, gpsPings, _vehicleAnimator.VehicDisplayOptions, list).GetReturnDistanceInMiles();
			TextBlock textBlock = tbRoutedDistance;
			textBlock.Text = textBlock.Text + " " + returnDistanceInMiles.ToString("f1") + " traveled miles";
			this.Cursor = System.Windows.Input.Cursors.Arrow;
		}

		private void checkBoxMapDisplayVehicle_Checked(object sender, RoutedEventArgs e)
		{
			CheckBox checkBox = (CheckBox)sender;
			// The exact type is compared, so a DataContext of any other type leaves the flag
			// unchanged and skips the redraw.
			if (checkBox.DataContext.GetType() == typeof(SchRun))
			{
				((SchRun)checkBox.DataContext).MapDisplayVehicle = true;
				UpdateVehicleLocations();
			}
		}

		private void checkBoxMapDisplayVehicle_Unchecked(object sender, RoutedEventArgs e)
		{
			CheckBox checkBox = (CheckBox)sender;
			if (checkBox.DataContext.GetType() == typeof(SchRun))
			{
				((SchRun)checkBox.DataContext).MapDisplayVehicle = false;
				UpdateVehicleLocations();
			}
		}

		/// <summary>
		/// Toggles a trip between a dry run and a normal trip. The clicked event is the one kept;
		/// the trip's other event is canceled or restored. Any exception, including Single finding
		/// zero or several partner events, is shown in a message box instead of being thrown.
		/// </summary>
		private void btnDryRun_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The run is kept in _selRun because the completion handler for the field update
				// reselects it after the selection is cleared below.
				_selRun = (SchRun)ComboBoxRun.SelectedItem;
				if (PendingDriverCancelMessage(_selRun))
				{
					return;
				}
				SchEvent dryRunEvent = (SchEvent)((Button)sender).DataContext;
				SchEvent schEvent = (SchEvent)Enumerable.Single(Enumerable.Where(_selRun.Events, (IRunEvent x) => x.TripGUID == dryRunEvent.TripGUID && x.ServiceId != dryRunEvent.ServiceId));
				if (!ValidateSchEventPerformOrder(schEvent, _selRun))
				{
					return;
				}
				string messageBoxText = "Are you SURE you want to change the status of this trip (" + dryRunEvent.EventName + " --> " + schEvent.EventName + ") " + (schEvent.IsCanceled ? "from a Dry Run to a Unperformed Trip?" : "to a Dry Run?");
				if (MessageBoxResult.Cancel == MessageBox.Show(messageBoxText, "Dispatch Dry Run", MessageBoxButton.OKCancel))
				{
					return;
				}
				// The selection is cleared while both events change.
				// ServiceClient_UpdateEventField1Completed puts it back.
				ComboBoxRun.SelectedItem = null;
				schEvent.IsCanceled = !schEvent.IsCanceled;
				// Un-dry-running a clicked event that already has times resets its flags,
				// unperforms it on the service and clears both times, so the whole trip returns to
				// unperformed.
				if (!schEvent.IsCanceled)
				{
					if (dryRunEvent.ArriveDateTime.HasValue || dryRunEvent.PerformDateTime.HasValue)
					{
						dryRunEvent.DropoffCanceled = false;
						dryRunEvent.CanPerform = true;
						dryRunEvent.CanUnschedule = true;
						Service1Client serviceClient = ((App)System.Windows.Application.Current).GetSVServiceClient();
						serviceClient.UnperformEventCompleted += UnperformProxy_UnperformEventCompleted;
						serviceClient.UnperformEventAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, dryRunEvent.ServiceId, ((App)System.Windows.Application.Current).User.Email);
						dryRunEvent.PerformDateTime = (dryRunEvent.ArriveDateTime = null);
					}
				}
				else if (!dryRunEvent.ArriveDateTime.HasValue || !dryRunEvent.PerformDateTime.HasValue)
				{
					if (!dryRunEvent.ArriveDateTime.HasValue)
					{
						dryRunEvent.ArriveDateTime = UtilTool.NowForClient();
						((App)System.Windows.Application.Current).GetSVServiceClient().ArriveEventAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, dryRunEvent.ServiceId, dryRunEvent.ArriveDateTime.ToString(), ((App)System.Windows.Application.Current).User.Email);
					}
					if (!dryRunEvent.PerformDateTime.HasValue)
					{
						dryRunEvent.PerformDateTime = UtilTool.NowForClient();
						((App)System.Windows.Application.Current).GetSVServiceClient().PeformEventAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, dryRunEvent.ServiceId, dryRunEvent.PerformDateTime.ToString(), ((App)System.Windows.Application.Current).User.Email);
					}
				}
				// The canceled or restored partner never keeps arrive or perform times, in either
				// direction.
				if (schEvent.ArriveDateTime.HasValue || schEvent.PerformDateTime.HasValue)
				{
					schEvent.PerformDateTime = (schEvent.ArriveDateTime = null);
					((App)System.Windows.Application.Current).GetSVServiceClient().UnperformEventAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, schEvent.ServiceId, ((App)System.Windows.Application.Current).User.Email);
				}
				// DropoffCanceled on the clicked event mirrors the partner's canceled state.
				// buttonPerform_Click relies on this flag when unperforming.
				dryRunEvent.DropoffCanceled = schEvent.IsCanceled;
				Service1Client fieldClient = ((App)System.Windows.Application.Current).GetSVServiceClient();
				fieldClient.UpdateEventField1Completed += ServiceClient_UpdateEventField1Completed;
				fieldClient.UpdateEventField1Async(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, schEvent.ServiceId, NSchEvent.Field.DropoffCancel, schEvent.IsCanceled.ToString(), ((App)System.Windows.Application.Current).User.Email + " [SchControl EF" + ((_context == Context.Dispatch) ? "D]" : "S]"));
				SchAlgoLibHelper.PublicFillInRunInfo(_selRun, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch);
				// A trip that became a dry run is published as a dry run; a restored one is
				// published as changed.
				if (schEvent.IsCanceled)
				{
					_localServiceBusTool.SendTripDryRun(schEvent.TripGUID);
				}
				else
				{
					_localServiceBusTool.SendTripChanged(schEvent.TripGUID);
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// A failed update is reported, but the saved run is reselected in either case so the
		/// display comes back.
		/// </summary>
		private void ServiceClient_UpdateEventField1Completed(object sender, UpdateEventField1CompletedEventArgs e)
		{
			if (!e.Result)
			{
				MessageBox.Show(e.errorMessage);
			}
			ComboBoxRun.SelectedItem = _selRun;
		}

		/// <summary>
		/// Only reports errors. The local event was already cleared before the call, so nothing is
		/// rolled back here.
		/// </summary>
		private void UnperformProxy_UnperformEventCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message);
			}
		}

		private void cancelProxy_UpdateEventFieldCompleted(object sender, AsyncCompletedEventArgs e)
		{
			ComboBoxRun.SelectedItem = _selRun;
		}

		private void _btnVehicAni_Click(object sender, RoutedEventArgs e)
		{
			// The dialog gets a new options object with copied values, so edits in the dialog do
			// not touch the animator's options object directly. ShowDialog blocks until the window
			// closes.
			PopupWindows.VehicMapDisplayWindow vehicMapDisplayWindow = new PopupWindows.VehicMapDisplayWindow();
			vehicMapDisplayWindow.DataContext = new VehicleDisplayOptions
			{
				AnimateJustSelectedBuss = _vehicleAnimator.VehicDisplayOptions.AnimateJustSelectedBuss,
				AnimateBusses = _vehicleAnimator.VehicDisplayOptions.AnimateBusses,
				AnimateRefreshRateSeconds = _vehicleAnimator.VehicDisplayOptions.AnimateRefreshRateSeconds,
				DisplayBlipForAllSelectedVehicles = _vehicleAnimator.VehicDisplayOptions.DisplayBlipForAllSelectedVehicles,
				TotalAnimationTimeSeconds = _vehicleAnimator.VehicDisplayOptions.TotalAnimationTimeSeconds,
				CurVehicleBlipColor = _vehicleAnimator.VehicDisplayOptions.CurVehicleBlipColor,
				DisplayBlipForCurrentVehicle = _vehicleAnimator.VehicDisplayOptions.DisplayBlipForCurrentVehicle,
				SelectedVehiclesBlipColor = _vehicleAnimator.VehicDisplayOptions.SelectedVehiclesBlipColor,
				MaxTimeSpanMinutes = _vehicleAnimator.VehicDisplayOptions.MaxTimeSpanMinutes
			};
			vehicMapDisplayWindow.Closed += mapDspWindow_Closed;
			vehicMapDisplayWindow.ShowDialog();
		}

		private void buttonForceToRunNoMove_Click(object sender, RoutedEventArgs e)
		{
			SchTrip trip = (SchTrip)((Button)sender).DataContext;
			// Nothing happens for a canceled trip, when no run is selected, or, with a message,
			// when the selected run is canceled.
			if (IsTripCancelled(trip.TripGUID))
			{
				return;
			}
			SchRun schRun = (SchRun)ComboBoxRun.SelectedItem;
			if (schRun == null)
			{
				return;
			}
			if (schRun.IsCanceled)
			{
				MessageBox.Show("Currently selected Run is canceled. Force not allowed.");
			}
			else
			{
				ForceTripNoMove(trip, schRun);
			}
		}

		/// <summary>
		/// Asks the scheduling helper for the best pickup and dropoff positions in the run without
		/// moving other trips. It inserts both events there, fills in the run, saves it, publishes
		/// the scheduled trip and removes the trip from the unscheduled grid. Invoke runs all of
		/// this synchronously on the UI thread.
		/// </summary>
		public void ForceTripNoMove(SchTrip unschTrip, SchRun run, bool bServiceBusInitiated = false)
		{
			if (PendingDriverCancelMessage(run))
			{
				return;
			}
			Dispatcher.Invoke((Action)delegate
			{
				_bMoveMapOverride = true;
				ComboBoxRun.SelectedItem = null;
				this.Cursor = System.Windows.Input.Cursors.Wait;
				_savingSchedulingResult = true;
				((App)System.Windows.Application.Current).AreScheduling = true;
				CymeVel.Model.ForceResult forceResult = SchAlgoLibHelper.FindBestForceForRun1(unschTrip.PickupEvent, unschTrip.DropoffEvent, run, NViolationSet.SetType.Force, false, false);
				((App)System.Windows.Application.Current).AreScheduling = false;
				if (forceResult == null)
				{
					_savingSchedulingResult = false;
					this.Cursor = System.Windows.Input.Cursors.Arrow;
					MessageBox.Show("Force failed. Consider changing the force violation set.");
				}
				else if (forceResult != null)
				{
					// The pickup is inserted first, so DropoffIndex is applied to the list that
					// already contains the pickup.
					forceResult.Run.Events.Insert(forceResult.PickupIndex, unschTrip.PickupEvent);
					forceResult.Run.Events.Insert(forceResult.DropoffIndex, unschTrip.DropoffEvent);
					unschTrip.PickupEvent.RunId = (unschTrip.DropoffEvent.RunId = forceResult.Run.RunId);
					unschTrip.TripRun = forceResult.Run;
					// InDispatch is true only in the Dispatch context.
					unschTrip.PickupEvent.InDispatch = (unschTrip.DropoffEvent.InDispatch = _context == Context.Dispatch);
					SchAlgoLibHelper.PublicFillInRunInfo(forceResult.Run, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch);
					// The run is filled in before it is saved, so the stored run includes the
					// recomputed timing and violations.
					SaveRunToDB(forceResult.Run, "[Force No Move]");
					_localServiceBusTool.SendTripScheduled(unschTrip.TripGUID, forceResult.Run.RunId, forceResult.Run.RunName);
					RemoveTripFromUnschGrid(unschTrip);
					SchRun.UpdateViolationBrushes(forceResult.Run);
					run.UpdateSummary();
					tbRunSummary.DataContext = run;
					this.Cursor = System.Windows.Input.Cursors.Arrow;
					_dspGUID = unschTrip.TripGUID;
				}
				// The run is reselected whether or not the force succeeded. Clearing
				// _bMoveMapOverride afterwards keeps the override active only for this
				// reselection.
				ComboBoxRun.SelectedItem = run;
				_bMoveMapOverride = false;
			});
		}
	}
}
