/*
 * Manages the run grid of the schedule control. Toggling canceled runs rebinds the run list and
 * keeps the chosen run. Selecting grid rows either redraws the map for one trip or requests a
 * driving route through the selected events. Dragging rows reorders a run's events after pickup,
 * dropoff and break checks, then saves the run. Unscheduling removes a trip's events from a run
 * locally, calls the service, and on completion raises OnUnscheduleComplete and sends a service
 * bus message. Fields such as _selGUID, _bLastOppUnsch, _unscheduledTrip and
 * _savingSchedulingResult carry state between these handlers and the asynchronous callbacks.
 */
using BingMapsRESTToolkit;
using IronXL;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Input;
using Microsoft.ServiceBus.Messaging;
using System.Windows.Ink;
using System.Diagnostics.Eventing.Reader;
using System.Xml.Linq;

namespace CymeVel.User_Controls
{
	public partial class ScheduleControl : UserControl
	{
		#region Visibility and Selection
		private void checkBoxShowCanceledRuns_Checked(object sender, RoutedEventArgs e)
		{
			// Deferred through the dispatcher so the rebind runs after the checkbox event
			// finishes. The selected run is captured before BindRunCombo and restored after it, so
			// the rebuilt list keeps the user's run selected.
			this.Dispatcher.BeginInvoke(new Action(() =>
																							{
																								SchRun sr = (SchRun)ComboBoxRun.SelectedItem;
																								BindRunCombo();
																								ComboBoxRun.SelectedItem = sr;
																								ToolTipService.SetToolTip(checkBoxShowCanceledRuns, "Uncheck to hide canceled runs");
																							}));
		}
		private void checkBoxShowCanceledRuns_Unchecked(object sender, RoutedEventArgs e)
		{
			this.Dispatcher.BeginInvoke(new Action(() =>
																							{
																								// Same capture, rebind and restore as the checked
																								// handler; only the tooltip text differs.
																								SchRun sr = (SchRun)ComboBoxRun.SelectedItem;
																								BindRunCombo();
																								ComboBoxRun.SelectedItem = sr;
																								ToolTipService.SetToolTip(checkBoxShowCanceledRuns, "Check to display canceled runs");
																							}));
		}
		private void DataGrid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Old route lines, pickup/dropoff markers and routed distance are cleared first so a
			// new selection never shows the previous route.
			myMap.MapLayerRoute.Children.Clear();
			myMap.MapLayerPUDO.Children.Clear();
			tbRoutedDistance.Text = string.Empty;
			// Exactly one selected row yields an event; zero or several rows fall through to the
			// route logic below.
			SchEvent se = (this.DataGrid1.SelectedItems.Count == 1) ? (SchEvent)this.DataGrid1.SelectedItem : null;
			if (se != null)
			{
				try
				{
					// A failed scroll is ignored so it cannot stop the map from updating.
					DataGrid1.ScrollIntoView(se, DataGrid1.Columns[0]);
				}
				catch
				{ }

				// _bLastOppUnsch is set at the end of UnscheduleTrip, so the first single
				// selection after an unschedule draws the map with no trip highlighted and clears
				// the flag.
				if (!_bLastOppUnsch)
				{
					_selGUID = se.TripGUID;
					CreateMapLayer();
				}
				else
				{
					_selGUID = Guid.Empty;
					CreateMapLayer();
					_bLastOppUnsch = false;
				}
				return;
			}

			// So if none selected or more than one

			if (this.Cursor == Cursors.Wait) return;

			// From here on no single trip is highlighted; the map shows the route through the
			// selection instead.
			_selGUID = Guid.Empty;
			RouteRequest routeRequest = new RouteRequest
			{
				RouteOptions = new RouteOptions
				{
					Avoid = new List<AvoidType>() { AvoidType.MinimizeTolls },
					TravelMode = TravelModeType.Driving,
					DistanceUnits = DistanceUnitType.Miles,
					Heading = 45,
					RouteAttributes = new List<RouteAttributeType> { RouteAttributeType.RoutePath },
					Optimize = ((App)Application.Current).UseTimeForRouteCalc ? RouteOptimizationType.Time : RouteOptimizationType.Distance
				},
				Waypoints = new List<SimpleWaypoint>(),
				BingMapsKey = (!string.IsNullOrEmpty(myMap._mapSessionId)) ? myMap._mapSessionId : ((App)Application.Current).BingMapKey,
			};
			// Reset to an inverted range; only a multi-row selection replaces these with the first
			// and last selected ETAs for the GPS layer.
			_gpsFromDateTime = DateTime.MaxValue;
			_gpsToDateTime = DateTime.MinValue;
			// SelectedItems is in click order, so it is sorted by grid row; clicking rows 5, 2, 8
			// gives the order 2, 5, 8.
			List<SchEvent> selectedInRowOrder = DataGrid1.SelectedItems.Cast<SchEvent>().OrderBy(x => DataGrid1.Items.IndexOf(x)).ToList();

			if (DataGrid1.SelectedItems.Count > 1)
			{
				SchEvent first = selectedInRowOrder[0];
				SchEvent last = selectedInRowOrder[selectedInRowOrder.Count - 1];
				// These use the selection in row order and assume both ETAs are set; .Value
				// throws on a null ETA.
				_gpsFromDateTime = first.ETA.Value;
				_gpsToDateTime = last.ETA.Value;
			}

			int count = 0;
			foreach(SchEvent ev in selectedInRowOrder)
			{
				// Waypoints are added while fewer than 24 exist, plus the last selected event in
				// every case. With 30 rows selected, rows 0 to 23 and row 29 are used, giving 25
				// waypoints.
				if (routeRequest.Waypoints.Count < 24 || count == (DataGrid1.SelectedItems.Count - 1))
				{
					routeRequest.Waypoints.Add(((App)Application.Current).SchEventToWaypoint(ev));
				}

				count++;
			}

			// A single selection has already returned above, so the else branch only runs when
			// nothing is selected.
			if (DataGrid1.SelectedItems != null && DataGrid1.SelectedItems.Count > 1)
			{
				try
				{
					// ProcessRouteRequest sets the cursor back to Arrow before its first await, so
					// the wait cursor lasts only until that point.
					this.Cursor = Cursors.Wait;
					ProcessRouteRequest(routeRequest);

				}
				catch (Exception ex)
				{
					// Catches only exceptions raised before ProcessRouteRequest's first await;
					// later failures are handled inside that method.
					MessageBox.Show("There was an error calulating route:" + ex.Message);
				}
			}
			else
			{
				CreateMapLayer();
			}

		}
		/// <summary>
		/// Awaits the route response, draws the first route's path as a translucent blue line and
		/// shows its travel distance, then redraws the event layer. The GPS layer is drawn
		/// afterwards whether or not routing succeeded.
		/// </summary>
		private async void ProcessRouteRequest(BaseRestRequest request)
		{

			try
			{
				this.Cursor = Cursors.Arrow;
				var routeResponse = await ServiceManager.GetResponseAsync(request);

				// The mileage format string controls the decimal places shown in the routed
				// distance.
				string mileageFormat = UtilTool.GetMileagePrecisionToString();
				if (routeResponse.StatusCode == 200 &&
					   routeResponse.ResourceSets.Count() > 0)
				{//Use first route

					// Only the first resource of the first resource set is used, cast to a Route.
					BingMapsRESTToolkit.Route route = (BingMapsRESTToolkit.Route)routeResponse.ResourceSets[0].Resources[0];

					var parentLine = new MapPolyline();
					SolidColorBrush connectorRouteLineBrush = new SolidColorBrush(Colors.Blue);
					parentLine.Locations = new Microsoft.Maps.MapControl.WPF.LocationCollection();
					parentLine.Stroke = connectorRouteLineBrush;
					parentLine.Opacity = 0.5;
					parentLine.StrokeThickness = 8;
					tbRoutedDistance.Text = route.TravelDistance.ToString(mileageFormat) + " routed";
					//Get the routed path from each itinerary item.
					foreach (var item in route.RoutePath.Line.Coordinates)
					{
						// Each path coordinate is read as a latitude and longitude pair, in that
						// order.
						parentLine.Locations.Add(new Microsoft.Maps.MapControl.WPF.Location(item[0], item[1]));
					}
					myMap.MapLayerRoute.Children.Add(parentLine);
				}

				CreateMapLayer();
			}
			catch
			{
				this.Cursor = Cursors.Arrow;
			}
			// Placed after the try/catch so GPS points for the ETA range still appear when the
			// route request fails.
			CreateGPSLayer(_gpsFromDateTime, _gpsToDateTime);
		}
		private void PrintEventSequence(SchRun schRun)
		{
			for (int i = 0; i < schRun.Events.Count(); i++)
			{
			}
		}
		#endregion

		#region Reorder Logic
		/// <summary>
		/// This handles the reordering logic.
		/// </summary>
		private void DataGrid1_RowsMoved(int StartIndex, int DestinationIndex)
		{
			// Reordering is ignored while the scheduling results grid is shown.
			if (gridSchResults.Visibility == Visibility.Visible)
				return;
			SchRun run = (SchRun)ComboBoxRun.SelectedItem;
			if (PendingDriverCancelMessage(run)) return;
			if (((App)Application.Current).IsScheduleViewerOnly)
			{
				MessageBox.Show("Schdule reorder not allowed.");
				return;
			}
			// On success, the summary is refreshed, the grid's view is rebuilt from the reordered
			// events, and the run is saved with an "[Events Moved]" tag.
			if (RunRowsMoved(run, StartIndex, DestinationIndex, DataGrid1))
			{
				tbRunSummary.Text = run.Summary;
				// An event is kept if it is not canceled and either "display performed" is checked
				// or it lacks an arrive or perform time. An event with both times set is hidden
				// when the box is unchecked.
				DataGrid1.ItemsSource = new ListCollectionView(run.Events.Where(x => !x.IsCanceled && (checkBoxDispayPerformed.IsChecked == true || (!x.ArriveDateTime.HasValue || !x.PerformDateTime.HasValue))).ToList());
				SaveRunToDB(run, "[Events Moved]");
			}
		}
		/// <summary>
		/// The indexes refer to rows of the grid's filtered view, while the move itself uses the
		/// events' EventSequence values. Each rule check shows a message and returns false. Any
		/// exception is reported by email and shown as an invalid move.
		/// </summary>
		private bool RunRowsMoved(SchRun run, int startIndex, int destinationIndex, DataGrid dataGridRun)
		{
			// Records how far the method got; the value is included in the error email.
			int debugstep = 0;
			try
			{
				debugstep = 1;
				// GetItemAt throws when an index lies outside the view, which lands in the catch
				// below.
				SchEvent fromEvent = (SchEvent)((ListCollectionView)dataGridRun.ItemsSource).GetItemAt(startIndex);
				SchEvent toEvent = (SchEvent)((ListCollectionView)dataGridRun.ItemsSource).GetItemAt(destinationIndex);
				debugstep = 2;
				// desitination index cannot be greater than the count of the events.
				if (destinationIndex >= run.Events.Count)
				{
					MessageBox.Show("You can't move the event after the pullin.");
					return false;
				}
				debugstep = 3;
				// If either event has an arrive or perform time, the move is refused unless the
				// allow-move-of-performed box is checked.
				if ((fromEvent.ArriveDateTime != null || fromEvent.PerformDateTime != null || toEvent.ArriveDateTime != null || toEvent.PerformDateTime != null) &&
					_checkBoxAllowMoveOfPerformed.IsChecked != true)
				{
					MessageBox.Show("You cannot move events that have been performed. First unperform events before moving.");
					return false;
				}
				debugstep = 4;

				// Single requires exactly one partner event with the same TripGUID and the other
				// event type; otherwise it throws into the catch.
				SchEvent otherSchEvent = (SchEvent)run.Events.Where(x => x.TripGUID == fromEvent.TripGUID && x.EventType != fromEvent.EventType).Single();
				// Example: pickup at sequence 3 and dropoff at 6; a target with sequence 7 is
				// refused because 6 < 7.
				if (fromEvent.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup && otherSchEvent.EventSequence < toEvent.EventSequence)
				{
					MessageBox.Show("You cannot move the pickup after the dropoff. " + fromEvent.EventName + " " + otherSchEvent.EventName);
					return false;
				}

				// Example: pickup at sequence 3; a dropoff target of 3 or lower is refused and 4
				// is allowed.
				if (fromEvent.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff && otherSchEvent.EventSequence >= toEvent.EventSequence)
				{
					MessageBox.Show("You cannot move the dropoff before the pickup. " + fromEvent.EventName + " " + otherSchEvent.EventName);
					return false;
				}

				// A "[BRK]" trip is a break whose dropoff row is the BREAK END, so targeting that
				// row is refused.
				if (toEvent.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff && toEvent.SpaceType == "[BRK]")
				{
					MessageBox.Show("You cannot move anything between a BREAK START and BREAK END.");
					return false;
				}

				// When a break end is dragged, the row just above it in the grid is checked for
				// arrive or perform times.
				if (fromEvent.SpaceType == "[BRK]" && fromEvent.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff &&
					startIndex > 0)
				{
					SchEvent beforeEvent = (SchEvent)((ListCollectionView)dataGridRun.ItemsSource).GetItemAt(startIndex - 1);
					if (beforeEvent.ArriveDateTime != null || beforeEvent.PerformDateTime != null)
					{
						MessageBox.Show("You cannot move a BREAK that has started.");
						return false;
					}
				}

				if (fromEvent.SpaceType == "[BRK]")
				{
					// The event with the highest sequence below the target decides the load. First
					// throws if no earlier event exists, which goes to the catch.
					if (run.Events.Where(x => x.EventSequence < toEvent.EventSequence).OrderByDescending(x => x.EventSequence).First().OnBoard > 0)
					{
						MessageBox.Show("You cannot move a BREAK to a position where someone is on board.");
						return false;
					}
				}

				// Set before the run is changed; this method does not reset it.
				_savingSchedulingResult = true;

				SchAlgoLibHelper.MoveEvent(run, fromEvent.EventSequence, toEvent.EventSequence, NViolationSet.SetType.SingleInsert);
				if (fromEvent.SpaceType == "[BRK]")
				{//update all brk
					// Only the first "[BRK]" event among the non-canceled events is updated,
					// because of the break below. It is treated as the break start, with the next
					// event as its end and the previous event as the drop before it.
					List<IRunEvent> ievt = run.Events.Where(x => x.IsCanceled == false).ToList();
					for (int i = 0; i < ievt.Count; ++i)
						if (ievt[i].SpaceType == "[BRK]")
						{
							DateTime? after_end = ievt[i + 1].NoLaterThan;
							// The break length is kept. Example: start ReqTime 12:00 and end
							// NoLaterThan 12:30 give 30 minutes. If the prior drop's ETA is 13:10
							// with 5 minutes unload, the start becomes 13:15 and the end 13:45.
							TimeSpan between = after_end.Value - ievt[i].ReqTime.Value;
							// before end
							SchEvent before_drop = (SchEvent)ievt[i - 1];

							TimeSpan time_unload;
							// The unload time comes from the previous event's space type; an
							// unknown type makes the dictionary indexer throw into the catch.
							if (!string.IsNullOrEmpty(before_drop.SpaceType))
								time_unload = ((App)Application.Current).SpaceTypeDictionary[before_drop.SpaceType].UnloadTime;//in minutes
							else time_unload = new TimeSpan(0);
							ievt[i].NoSoonerThan = before_drop.ETA + time_unload;

							ievt[i].ReqTime = ievt[i].NoSoonerThan;
							ievt[i + 1].NoLaterThan = ievt[i].ReqTime + between;


							Service1Client svc = ((App)Application.Current).GetSVServiceClient();

							// Each time is combined with the selected date, shifted by
							// -TimeZoneDif hours, converted to UTC and sent as a short time
							// string. No completion handler is attached.
							svc.UpdateBrkTimesAsync(
								((App)Application.Current).WCFToken,
								((App)Application.Current).User.SVClientId,
								ievt[i].ServiceId,
								ievt[i + 1].ServiceId,
								new DateTime(DatePicker1.SelectedDate.Value.Year, DatePicker1.SelectedDate.Value.Month, DatePicker1.SelectedDate.Value.Day, ievt[i].ReqTime.Value.Hour, ievt[i].ReqTime.Value.Minute, ievt[i].ReqTime.Value.Second).AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(),
								new DateTime(DatePicker1.SelectedDate.Value.Year, DatePicker1.SelectedDate.Value.Month, DatePicker1.SelectedDate.Value.Day, ievt[i + 1].NoLaterThan.Value.Hour, ievt[i + 1].NoLaterThan.Value.Minute, ievt[i + 1].NoLaterThan.Value.Second).AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(),
								((App)Application.Current).User.Email
								);


							break;
						}

				}

				// Run info is recomputed after the move so that times and violations match the new
				// order before the brushes and summary are refreshed.
				SchAlgoLibHelper.PublicFillInRunInfo(run, NViolationSet.SetType.SingleInsert, false, false);
				SchRun.UpdateViolationBrushes(run);
				run.UpdateSummary();
				// When a grid other than DataGrid1 did the move and a forced result exists, its
				// pickup and dropoff indexes are re-read from the trip's new positions.
				if (dataGridRun != DataGrid1 && _reorderRunPackage != null && _reorderRunPackage.ForceResult != null)
				{
					_reorderRunPackage.ForceResult.PickupIndex = run.Events.IndexOf(run.Events.Where(x => x.TripGUID == _reorderRunPackage.ForceResult.TripGUID && x.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup).Single());
					_reorderRunPackage.ForceResult.DropoffIndex = run.Events.IndexOf(run.Events.Where(x => x.TripGUID == _reorderRunPackage.ForceResult.TripGUID && x.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff).Single());
				}
				return true;
			}
			catch (Exception ex)
			{
				((App)Application.Current).GetReportServiceClient().EmailClientErrorAsync(new NEmployee()
				{
					SVClientId = ((App)Application.Current).User.SVClientId,
					Email = ((App)Application.Current).User.Email,
					SVClientName = ((App)Application.Current).User.SVClientName,
					AllowScheduleEdit = ((App)Application.Current).User.AllowScheduleEdit,
					EmployeeId = ((App)Application.Current).User.EmployeeId
				}, "RunRowsMoved Error!, debug step=" + debugstep + " error step:" + ex.Message + "; Run length=" + run.Events.Count + " start index:" + startIndex + " dest index:" + destinationIndex);
				MessageBox.Show("Invalid move. Please try again.");
				return false;
			}
		}
		private void btnSelectFieldsRun_Click(object sender, RoutedEventArgs e)
		{
			DataGridLayoutWindow dgLayoutWindow = new DataGridLayoutWindow(DataGrid1, GRID_NAME);
			dgLayoutWindow.ShowDialog();
		}
		#endregion

		#region Unschedule, UnperformAll, UnscheduleAll, DeleteSingle Handlers
		private void buttonUnschedule_Click(object sender, RoutedEventArgs e)
		{
			// The click is ignored while a wait cursor is showing or the results grid is visible.
			// The event comes from the clicked button's row DataContext.
			if (this.Cursor == Cursors.Wait
				|| gridSchResults.Visibility == Visibility.Visible) return;
			SchRun run = (SchRun)ComboBoxRun.SelectedItem;
			if (PendingDriverCancelMessage(run)) return;
			SchEvent se = (SchEvent)((Button)sender).DataContext;
			UnscheduleTrip(se, run, false);
		}
		/// <summary>
		/// The work runs on the dispatcher. With bServiceBusInitiated true, the checks,
		/// confirmation and server call are skipped: the run is updated locally and
		/// OnUnscheduleComplete is raised directly.
		/// </summary>
		public void UnscheduleTrip(SchEvent se, IRun selRun, bool bServiceBusInitiated = false)
		{
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (!bServiceBusInitiated)
				{
					// Only when the dropoff row is used is the trip's pickup checked, perform time
					// first and then arrive time.
					if (se.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff)
					{
						var pickupEvent = selRun.Events.Where(x => x.TripGUID == se.TripGUID && x.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup).Single();
						if (pickupEvent.PerformDateTime != null)
						{
							MessageBox.Show("Unschedule not allowed because the pickup for this trip already been performed. If you wish to unschedule this trip, first unperform the pickup event.");
							return;
						}
						if (pickupEvent.ArriveDateTime != null)
						{
							MessageBox.Show("Unschedule not allowed because the arrive for this trip already been performed. If you wish to unschedule this trip, first un-arrive the pickup event.");
							return;
						}
					}
					// Confirmation is asked only in the Dispatch context.
					if (_context == Context.Dispatch &&
						MessageBox.Show("Are you SURE you want to unschedule this trip, " + se.EventName, "Unschedule Confirmation", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
					{
						return;
					}
				}
				SchRun selectedRun = (SchRun)ComboBoxRun.SelectedItem;
				// The run is deselected during the edit, with _bMoveMapOverride set, and
				// reselected further down if it was the run on display.
				if (selectedRun != null && selectedRun.RunId == selRun.RunId) { _bMoveMapOverride = true; ComboBoxRun.SelectedItem = null; }

				Guid dsp_GUID = Guid.Empty;
				// Every event of the trip is removed; i-- keeps the loop on the element that
				// shifted into index i. dsp_GUID takes the TripGUID of the event just before the
				// trip's first event. Example: [A, B-pick, C-pick, B-drop] with B removed gives
				// A's GUID and removes indexes 1 and 3.
				for (int i = 0; i < selRun.Events.Count; i++)
				{
					if (selRun.Events[i].TripGUID == se.TripGUID)
					{
						if (dsp_GUID == Guid.Empty)
						{
							dsp_GUID = selRun.Events[i - 1].TripGUID;
						}
						selRun.Events.Remove(selRun.Events[i]);
						i--;
					}
				}
				SchAlgoLibHelper.PublicFillInRunInfo((SchRun)selRun, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch, false);
				selRun.UpdateSummary();
				((SchRun)selRun).UpdateStatus();
				tbRunSummary.Text = selRun.Summary;
				tbRunSummary.DataContext = selRun;
				SchRun.UpdateViolationBrushes((SchRun)selRun);
				// The matching trip is reset to an unscheduled state: not canceled, RunId set to
				// _unscheduledRunId, arrive and perform times and coordinates cleared, and no run.
				_unscheduledTrip = _allTrips.Where(t => t.TripGUID == se.TripGUID).FirstOrDefault();
				if (_unscheduledTrip != null)
				{
					_unscheduledTrip.DropoffEvent.IsCanceled = _unscheduledTrip.IsCanceled = _unscheduledTrip.PickupEvent.IsCanceled = false;
					_unscheduledTrip.PickupEvent.RunId = _unscheduledTrip.DropoffEvent.RunId = _unscheduledRunId;
					_unscheduledTrip.PickupEvent.PerformDateTime = _unscheduledTrip.PickupEvent.ArriveDateTime = _unscheduledTrip.DropoffEvent.ArriveDateTime = _unscheduledTrip.DropoffEvent.PerformDateTime = null;
					_unscheduledTrip.PickupEvent.ArriveLon = _unscheduledTrip.PickupEvent.ArriveLat = _unscheduledTrip.DropoffEvent.ArriveLat = _unscheduledTrip.DropoffEvent.ArriveLon = null;
					_unscheduledTrip.TripRun = null;
				}
				if (dsp_GUID != Guid.Empty)
				{
					// _dspGUID keeps its earlier value when no preceding event was found.
					_dspGUID = dsp_GUID;
				}

				// Break trips are dropped from _allTrips rather than shown as unscheduled; the
				// completion handler deletes them on the server.
				if (_unscheduledTrip != null && _unscheduledTrip.PickupEvent.SpaceType == "[BRK]")
				{
					_allTrips = _allTrips.Where(X => X.TripGUID != _unscheduledTrip.TripGUID).ToObservableCollection();
				}
				if (selectedRun != null && selectedRun.RunId == selRun.RunId)
					ComboBoxRun.SelectedItem = selRun;
				_selGUID = Guid.Empty;
				UpdateUnschGrid();
				if (!bServiceBusInitiated)
				{
					// These are read by the completion handler when it sends the service bus
					// unschedule message.
					this._unscheduledTripGUID = se.TripGUID;
					this._unscheduledEventId = se.ServiceId;
					Service1Client clientUnscheduleOne = ((App)Application.Current)
							.GetSVServiceClient();
					ObservableCollection<Guid> trips = new ObservableCollection<Guid>();
					trips.Add(se.TripGUID);
					_savingSchedulingResult = true;
					// The control stays disabled with a wait cursor until the completion handler
					// enables it again.
					this.IsEnabled = false;
					this.Cursor = Cursors.Wait;
					// The lambda restores this captured trip to _unscheduledTrip before the
					// handler runs, because the field may change before the server replies.
					var unschTrip = _unscheduledTrip;
					clientUnscheduleOne.UnscheduleTrips1Completed += (s, args) => { _unscheduledTrip = unschTrip; clientUnscheduleOne_UnscheduleTrips1Completed(s, args); };
					clientUnscheduleOne.UnscheduleTrips1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, trips, this._unscheduledRunId, ((App)Application.Current).User.Email);
					_bMoveMapOverride = false;
				}
				else
				{
					if (_unscheduledTrip != null)
					{
						OnUnscheduleComplete?.Invoke(_unscheduledTrip);
					}
				}
				// Set on both paths; DataGrid1_SelectionChanged reads and clears it.
				_bLastOppUnsch = true;
			}));
		}
		/// <summary>
		/// On error the control is enabled again and the method stops, so no service bus message is
		/// sent. A break trip is then deleted on the server. Other trips raise OnUnscheduleComplete
		/// here. In both cases the unschedule is broadcast for the selected run.
		/// </summary>
		private void clientUnscheduleOne_UnscheduleTrips1Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			this.IsEnabled = true;
			this.Cursor = Cursors.Arrow;
			_savingSchedulingResult = false;
			if (e.Error != null)
			{
				MessageBox.Show("There was an error unscheduling the trip: " + e.Error.Message);
				return;
			}
			// if Break delete the trip
			if (_unscheduledTrip != null && _unscheduledTrip.PickupEvent.SpaceType == "[BRK]")
			{
				Service1Client deleteBRKTripProxy = ((App)Application.Current).GetSVServiceClient();
				deleteBRKTripProxy.DeleteTripCompleted += new EventHandler<AsyncCompletedEventArgs>(deleteBRKTripProxy_DeleteTripCompleted);
				deleteBRKTripProxy.DeleteTripAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _unscheduledTrip.TripGUID, ((App)Application.Current).User.Email);
			}
			else if (_unscheduledTrip != null)
			{
				OnUnscheduleComplete?.Invoke(_unscheduledTrip);
			}
			SchRun sr = (SchRun)ComboBoxRun.SelectedItem;
			// Uses the run selected in ComboBoxRun together with the event and trip IDs stored by
			// UnscheduleTrip.
			this._localServiceBusTool.SendUnschedule(sr.RunId, this._unscheduledEventId, this._unscheduledTripGUID);
		}
		private void deleteBRKTripProxy_DeleteTripCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// For deleted break trips, the control itself is passed to OnUnscheduleComplete
			// instead of the trip.
			if (OnUnscheduleComplete != null)
				OnUnscheduleComplete(this);//update UI just in case at the current date, haven't reloaded run.
		}


		#endregion
	}
}
