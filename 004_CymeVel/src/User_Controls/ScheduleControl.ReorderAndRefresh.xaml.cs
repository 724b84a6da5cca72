/*
 * Handles several actions of the schedule screen: a dialog for vehicle-animation options, forcing
 * an unscheduled trip into a run without moving existing events, a reorder overlay for the
 * selected run, routed-distance updates, splitter sizes and the refresh status text. In the
 * reorder flow, _btnReoroder_Click puts a copy of the selected run into _reorderRunPackage.
 * ReorderInit and reorderFadeIn_Completed show that copy, and DataGridReorder_RowsMoved
 * recalculates it after each drag. _buttonOkReorder_Click applies the copy's order back to the run
 * selected in ComboBoxRun. When a new break pair is present, the OK handler first inserts the
 * break through the report service, and the completion handler calls the OK handler again.
 * _reorderRunPackage, ComboBoxRun's selection and _savingSchedulingResult are shared across these
 * handlers.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.Tools;
using SchAlgoLib.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace CymeVel.User_Controls
{
	public partial class ScheduleControl : UserControl
	{
		private void _btnVehicAni_Click(object sender, RoutedEventArgs e)
		{
			// The current options are copied field by field into a new object, so edits in the
			// dialog reach _vehicleAnimator only if mapDspWindow_Closed accepts them.
			VehicMapDisplayWindow mapDspWindow = new VehicMapDisplayWindow()
			{
				DataContext = new VehicleDisplayOptions()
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
				}
			};
			// Subscribed before ShowDialog because ShowDialog blocks until the window closes.
			mapDspWindow.Closed += mapDspWindow_Closed;
			mapDspWindow.ShowDialog();
		}
		private async void buttonForceToRunNoMove_Click(object sender, RoutedEventArgs e)
		{
			Button btnSender = (Button)sender;
			SchTrip unschTrip = (SchTrip)btnSender.DataContext;
			// Cancelled trips are ignored without a message.
			if (!IsTripCancelled(unschTrip.TripGUID))
			{
				SchRun selectedRun = (SchRun)ComboBoxRun.SelectedItem;
				if (selectedRun == null)
				{
					return;
				}
				if (selectedRun.IsCanceled)
				{
					MessageBox.Show("Currently selected Run is canceled. Force not allowed.");
					return;
				}
				ForceTripNoMove(unschTrip, selectedRun, false);
			}
		}
		/// <summary>
		/// Runs its work through Dispatcher.Invoke, so it can be called from a non-UI thread.
		/// Because the delegate is async, Invoke returns once the delegate reaches its first await.
		/// </summary>
		public void ForceTripNoMove(SchTrip unschTrip, SchRun run, bool bServiceBusInitiated = false)
		{
			// A pending driver cancel message on the run stops the force before any state changes.
			if (PendingDriverCancelMessage(run))
			{
				return;
			}
			Dispatcher.Invoke(new Action(async delegate
			{
				_bMoveMapOverride = true;
				// The run selection is cleared while the run is changed and is set back to run at
				// the end, on both the success and failure paths.
				ComboBoxRun.SelectedItem = null;
				this.Cursor = Cursors.Wait;
				_savingSchedulingResult = true;
				((App)Application.Current).AreScheduling = true;
				// The NoMove violation set is used, and the AreScheduling flag is true only for
				// the duration of this search.
				ForceResult forceResult = SchAlgoLibHelper.FindBestForceForRun1(unschTrip.PickupEvent, unschTrip.DropoffEvent, run, NViolationSet.SetType.NoMove, false, false);
				((App)Application.Current).AreScheduling = false;
				if (forceResult == null)
				{
					_savingSchedulingResult = false;
					this.Cursor = Cursors.Arrow;
					MessageBox.Show("Force failed. Consider changing the force violation set.");
				}
				else if (forceResult != null)
				{
					// Pickup is inserted first, so the dropoff index applies to the list that
					// already holds the pickup: on [A,B,C] with PickupIndex 1 and DropoffIndex 3
					// the result is [A,P,B,D,C].
					forceResult.Run.Events.Insert(forceResult.PickupIndex, unschTrip.PickupEvent);
					forceResult.Run.Events.Insert(forceResult.DropoffIndex, unschTrip.DropoffEvent);
					unschTrip.PickupEvent.RunId = (unschTrip.DropoffEvent.RunId = forceResult.Run.RunId);
					unschTrip.TripRun = forceResult.Run;
					unschTrip.PickupEvent.InDispatch = (unschTrip.DropoffEvent.InDispatch = _context == ScheduleControl.Context.Dispatch);
					if (_useBingTravelTimes)
					{
						// The map session id is used when present; otherwise the application's
						// Bing key is used.
						TravelTimeTool travelTool = new TravelTimeTool((!string.IsNullOrEmpty(myMap._mapSessionId)) ? myMap._mapSessionId : ((App)Application.Current).BingMapKey);
						this.Cursor = Cursors.Wait;
						// The second argument is true only when the schedule date is today on the
						// client clock.
						await travelTool.GetTravelTimesUseRoute(forceResult.Run, SelectedDate.Date == UtilTool.NowForClient().Date);
						this.Cursor = Cursors.Arrow;
					}
					// Run info is recalculated after any travel-time update and before the save,
					// so the stored run reflects the new times.
					SchAlgoLibHelper.PublicFillInRunInfo(forceResult.Run, NViolationSet.SetType.BestSet, _context == ScheduleControl.Context.Dispatch, false);
					SaveRunToDB(forceResult.Run, "[Force No Move]");
					// Other clients are told about the scheduled trip only after the run has been
					// saved.
					_localServiceBusTool.SendTripScheduled(unschTrip.TripGUID, forceResult.Run.RunId, forceResult.Run.RunName);
					RemoveTripFromUnschGrid(unschTrip);
					SchRun.UpdateViolationBrushes(forceResult.Run);
					run.UpdateSummary();
					tbRunSummary.DataContext = run;
					this.Cursor = Cursors.Arrow;
					_dspGUID = unschTrip.TripGUID;
				}
				ComboBoxRun.SelectedItem = run;
				_bMoveMapOverride = false;
			}));
		}
		private void mapDspWindow_Closed(object sender, EventArgs e)
		{
			VehicMapDisplayWindow mapWin = (VehicMapDisplayWindow)sender;
			// DialogResult is null when the window closed without setting it, and new options are
			// applied only when it is true.
			if (mapWin.DialogResult != null)
			{
				if (mapWin.DialogResult.Value)
				{
					VehicleDisplayOptions newOpt = (VehicleDisplayOptions)mapWin.DataContext;
					_vehicleAnimator.VehicDisplayOptions.DisplayBlipForAllSelectedVehicles = newOpt.DisplayBlipForAllSelectedVehicles;
					_vehicleAnimator.VehicDisplayOptions.CurVehicleBlipColor = newOpt.CurVehicleBlipColor;
					_vehicleAnimator.VehicDisplayOptions.DisplayBlipForCurrentVehicle = newOpt.DisplayBlipForCurrentVehicle;
					_vehicleAnimator.VehicDisplayOptions.SelectedVehiclesBlipColor = newOpt.SelectedVehiclesBlipColor;
					_vehicleAnimator.VehicDisplayOptions.AnimateBusses = newOpt.AnimateBusses;
					_vehicleAnimator.VehicDisplayOptions.AnimateRefreshRateSeconds = newOpt.AnimateRefreshRateSeconds;
					_vehicleAnimator.VehicDisplayOptions.TotalAnimationTimeSeconds = newOpt.TotalAnimationTimeSeconds;
					_vehicleAnimator.VehicDisplayOptions.AnimateJustSelectedBuss = newOpt.AnimateJustSelectedBuss;
					_vehicleAnimator.VehicDisplayOptions.MaxTimeSpanMinutes = newOpt.MaxTimeSpanMinutes;
					UpdateVehicleLocations();
				}
			}
		}
		public void RefreshBegin()
		{
			// "Refreshing..." is not shown while a scheduling result is being saved or when
			// dispatch refresh is disabled; RefreshEnd clears the text in every case.
			if (!this._savingSchedulingResult && !((App)Application.Current).DisableDispatchRefresh)
			{
				this.tbLastUpdate.Text = "Refreshing...";
			}
		}
		public void RefreshEnd()
		{
			this.tbLastUpdate.Text = string.Empty;
		}
		private void EnableDataGrids(bool isEnabled)
		{
			this.DataGrid1.IsEnabled = isEnabled;
			this.dgSchResults.IsEnabled = isEnabled;
		}
		private void _btnReoroder_Click(object sender, RoutedEventArgs e)
		{
			// Viewer-only users cannot reorder.
			if (((App)Application.Current).IsScheduleViewerOnly)
			{
				MessageBox.Show("Access denied.");
				return;
			}
			SchRun curRun = (SchRun)this.ComboBoxRun.SelectedItem;
			if (curRun == null)
			{
				return;
			}
			// The reorder edits a SchRun built from the selected run. A null ForceResult marks a
			// plain reorder; later steps use this to allow breaks and to skip inserting a forced
			// trip.
			this._reorderRunPackage = new ScheduleControl.RunReorderPackage
			{
				ReorderRun = new SchRun(curRun),
				ForceResult = null,
				ForceTrip = null
			};
			this.ReorderInit();
		}
		private void ReorderInit()
		{
			if (this._reorderRunPackage == null)
			{
				return;
			}
			this.Cursor = Cursors.Arrow;
			TextBlock origMilesBlock = this._textBlockOrigEstMiles;
			// Both the original and the reordered miles labels start with the same value, rounded
			// to two places, for example 12.3456 becomes "12.35 miles". Only the reordered label
			// changes after rows move.
			string text = this._textBlockReorgEstMiles.Text = decimal.Round(Convert.ToDecimal(this._reorderRunPackage.ReorderRun.TotalEstimatedDistanceInMiles), 2) + " miles";
			origMilesBlock.Text = text;
			this._textBlockReoderRunName.Text = this._reorderRunPackage.ReorderRun.RunName;
			this._gridReorder.Opacity = 0.0;
			this._gridReorder.Visibility = Visibility.Visible;
			// The handler is attached on each init and detached when it fires, so it never runs
			// more than once per fade.
			this.StoryboardReorderFadeIn.Completed += this.reorderFadeIn_Completed;
			this.StoryboardReorderFadeIn.Begin();
		}
		private void reorderFadeIn_Completed(object sender, EventArgs e)
		{
			this.StoryboardReorderFadeIn.Completed -= this.reorderFadeIn_Completed;
			// The main grid is hidden only after the overlay has fully faded in.
			this._gridMain.Visibility = Visibility.Hidden;
			this._gridReorder.Visibility = Visibility.Visible;
			// Break insertion is turned off on every event of the copy.
			using (List<IRunEvent>.Enumerator enumerator = this._reorderRunPackage.ReorderRun.Events.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IRunEvent ev = enumerator.Current;
					((SchEvent)ev).CanInsertBreak = false;
				}
			}
			// The last argument is true only for a plain reorder.
			SchAlgoLibHelper.PublicFillInRunInfo(this._reorderRunPackage.ReorderRun, NViolationSet.SetType.BestSet, false, this._reorderRunPackage.ForceResult == null);
			SchRun.UpdateViolationBrushes(this._reorderRunPackage.ReorderRun);
			this._reorderRunPackage.ReorderRun.UpdateSummary();
			// The break-minutes panel appears only when time keeping is allowed and no forced trip
			// is involved.
			this.stackPanelBreakMinutes.Visibility = ((((App)Application.Current).AllowTimeKeeping && this._reorderRunPackage.ForceResult == null) ? Visibility.Visible : Visibility.Collapsed);
			this.stackPanelBreakStart.Visibility = (this._reorderRunPackage.ReorderRun.Events.Where((IRunEvent x) => !x.IsCanceled).Count<IRunEvent>() == 2) ? Visibility.Collapsed : Visibility.Collapsed;
			this.timePickerBreakStart.Text = string.Empty;
			this.timePickerBreakStart.Clear();
			this.timePickerBreakStart.Value = default(DateTime?);
			// The grid shows only non-cancelled events, wrapped in a new view each time.
			this.DataGridReorder.ItemsSource = new ListCollectionView(this._reorderRunPackage.ReorderRun.Events.Where((IRunEvent x) => !x.IsCanceled).ToList<IRunEvent>());
			// Column layout for the reorder grid is set up once per control instance.
			if (!this._bReorderGridInit)
			{
				new DataGridColumnManager(this.GRID_NAME, new List<DataGrid>
				{
					this.DataGridReorder
				}).InitalizeGrids();
				this._bReorderGridInit = true;
			}
		}
		public void ResetUI()
		{
			try
			{
				// Restores the main view, hides the overlay and unbinds the reorder grid.
				this._gridMain.Opacity = 1.0;
				this._gridReorder.Opacity = 0.0;
				this._gridMain.Visibility = Visibility.Visible;
				this._gridReorder.Visibility = Visibility.Hidden;
				this.DataGridReorder.ItemsSource = null;
			}
			catch
			{
			}
		}
		private void _buttonOkReorder_Click(object sender, RoutedEventArgs e)
		{
			// The trip lock is released before the result is applied.
			this._localServiceBusTool.LockTrip(Guid.Empty);
			SchRun curRun = (SchRun)this.ComboBoxRun.SelectedItem;
			if (curRun != null)
			{
				// In a force with move, the forced trip's events are first inserted into the real
				// run at the force indexes, in pickup-then-dropoff order, so SaveReorderedRun can
				// find them by ServiceId.
				if (this._reorderRunPackage.ForceResult != null)
				{
					curRun.Events.Insert(this._reorderRunPackage.ForceResult.PickupIndex, this._reorderRunPackage.ForceTrip.PickupEvent);
					curRun.Events.Insert(this._reorderRunPackage.ForceResult.DropoffIndex, this._reorderRunPackage.ForceTrip.DropoffEvent);
					this._reorderRunPackage.ForceTrip.PickupEvent.RunId = (this._reorderRunPackage.ForceTrip.DropoffEvent.RunId = curRun.RunId);
					this._reorderRunPackage.ForceTrip.TripRun = curRun;
					this._reorderRunPackage.ForceTrip.PickupEvent.InDispatch = (this._reorderRunPackage.ForceTrip.DropoffEvent.InDispatch = (this._context == ScheduleControl.Context.Dispatch));
					this.RemoveTripFromUnschGrid(this._reorderRunPackage.ForceTrip);
					this._dspGUID = this._reorderRunPackage.ForceTrip.TripGUID;
					this.SaveReorderedRun(curRun);
				}
				else
				{
					// Exactly two events with ServiceId 0 and space type "[BRK]" mean that a new,
					// unsaved break pair is present in the copy.
					if (this._reorderRunPackage.ReorderRun.Events.Where((IRunEvent x) => x.ServiceId == 0 && x.SpaceType == "[BRK]").ToList<IRunEvent>().Count == 2)
					{
						List<IRunEvent> insertedBreakEvents = this._reorderRunPackage.ReorderRun.Events.Where((IRunEvent x) => x.ServiceId == 0 && x.SpaceType == "[BRK]").ToList<IRunEvent>();
						// The break length runs from the first break event's ReqTime to the second
						// one's NoLaterThan, so 12:00 to 12:30 gives 30 minutes.
						double breakMinutes = (insertedBreakEvents[1].NoLaterThan.Value - insertedBreakEvents[0].ReqTime.Value).TotalMinutes;
						// The event following the break is found by EventSequence, and its
						// ServiceId is sent to the server with the break.
						IRunEvent nextEvent = this._reorderRunPackage.ReorderRun.Events.Where((IRunEvent x) => x.EventSequence > insertedBreakEvents[1].EventSequence).FirstOrDefault<IRunEvent>();
						if (nextEvent == null)
						{
							MessageBox.Show("A break cannot be placed after the last event of the run.");
							return;
						}
						ReportingServiceClient client = ((App)Application.Current).GetReportServiceClient();
						client.InsertBreakCompleted += this.insertBreakProxy_InsertBreakCompleted;
						// The call is asynchronous; the method returns here, and the save
						// continues in insertBreakProxy_InsertBreakCompleted.
						client.InsertBreakAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curRun.RunId, breakMinutes, ((App)Application.Current).User.Email, insertedBreakEvents[0].ReqTime.Value.ToString(), nextEvent.ServiceId);
						this.Cursor = Cursors.Wait;
						return;
					}
					this.SaveReorderedRun(curRun);
					return;
				}
			}
			else
			{
				// With no run selected, the overlay just fades out and nothing is saved.
				this._gridMain.Visibility = Visibility.Visible;
				this._gridMain.Opacity = 0.0;
				this.StoryboardReorderFadeOut.Completed += this.StoryboardReorderFadeOut_Completed;
				this.StoryboardReorderFadeOut.Begin();
			}
		}
		private void insertBreakProxy_InsertBreakCompleted(object sender, InsertBreakCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
			if (e.Error == null && string.IsNullOrEmpty(e.errorMsg) && e.Result != null)
			{
				// On success, the break pair gets the server's ServiceIds and trip GUID. Because
				// these ServiceIds are no longer 0, the second call of the OK handler skips the
				// break branch and saves.
				List<IRunEvent> insertedBreakEvents = this._reorderRunPackage.ReorderRun.Events.Where((IRunEvent x) => x.ServiceId == 0 && x.SpaceType == "[BRK]").ToList<IRunEvent>();
				insertedBreakEvents[0].ServiceId = e.Result.PickupEvent.ServiceId;
				insertedBreakEvents[1].ServiceId = e.Result.DropoffEvent.ServiceId;
				insertedBreakEvents[0].TripGUID = (insertedBreakEvents[1].TripGUID = e.Result.TripGUID);
				SchRun curRun = (SchRun)this.ComboBoxRun.SelectedItem;
				// The break events are inserted into the real run before its last event, so
				// SaveReorderedRun can match them by ServiceId.
				curRun.Events.InsertRange(curRun.Events.Count - 1, insertedBreakEvents);
				// The break is also recorded as a trip in _allTrips.
				this._allTrips.Add(new SchTrip
				{
					PickupEvent = new SchEvent(e.Result.PickupEvent),
					DropoffEvent = new SchEvent(e.Result.DropoffEvent),
					TripGUID = e.Result.TripGUID,
					ServiceDate = e.Result.ServiceDate
				});
				this._buttonOkReorder_Click(null, null);
				return;
			}
			// The message shows the transport error first, then the server's errorMsg, then a
			// generic text.
			MessageBox.Show(e.Error != null ? e.Error.Message
				: (string.IsNullOrEmpty(e.errorMsg) ? "There was a problem inserting the break." : e.errorMsg));
			this._gridMain.Visibility = Visibility.Visible;
			this._gridMain.Opacity = 0.0;
			this.StoryboardReorderFadeOut.Completed += this.StoryboardReorderFadeOut_Completed;
			this.StoryboardReorderFadeOut.Begin();
		}
		/// <summary>
		/// Rebuilds selRun.Events in the copy's order, reusing the run's own event objects matched
		/// by ServiceId and giving each the copy's EventSequence.
		/// </summary>
		private void SaveReorderedRun(SchRun selRun)
		{
			List<IRunEvent> existingEvents = selRun.Events;
			selRun.Events = new List<IRunEvent>();
			using (List<IRunEvent>.Enumerator enumerator = this._reorderRunPackage.ReorderRun.Events.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IRunEvent ev = enumerator.Current;
					try
					{
                        // Single throws when zero or several events share the ServiceId. In that
                        // case the original list is put back, the user is told, and the overlay
                        // stays open.
                        IRunEvent selectedEvent = existingEvents.Where((IRunEvent x) => x.ServiceId == ev.ServiceId).Single<IRunEvent>();
						selectedEvent.EventSequence = ev.EventSequence;
						selRun.Events.Add(selectedEvent);
					}
					catch
					{
						selRun.Events = existingEvents;
						MessageBox.Show("There was a problem saving the reordered run. Please cancel and try again.");
						return;
					}
				}
			}
			SchAlgoLibHelper.PublicFillInRunInfo(selRun, NViolationSet.SetType.BestSet, this._context == ScheduleControl.Context.Dispatch, false);
			// Events with both arrive and perform times are hidden unless the performed checkbox
			// is checked.
			this.DataGrid1.ItemsSource = new ListCollectionView(selRun.Events.Where<IRunEvent>((IRunEvent x) => !x.IsCanceled && (this.checkBoxDispayPerformed.IsChecked.GetValueOrDefault() || (!x.ArriveDateTime.HasValue || !x.PerformDateTime.HasValue))).ToList<IRunEvent>());
			// Plain reorders and forces with move are both saved under the "[Force With Move]"
			// label.
			this.SaveRunToDB(selRun, "[Force With Move]");
			this._gridMain.Visibility = Visibility.Visible;
			this._gridMain.Opacity = 0.0;
			this.StoryboardReorderFadeOut.Completed += this.StoryboardReorderFadeOut_Completed;
			this.StoryboardReorderFadeOut.Begin();
		}
		private void StoryboardReorderFadeOut_Completed(object sender, EventArgs e)
		{
			// Unbinds the reorder grid and detaches this handler only once the fade-out has
			// finished.
			this.DataGridReorder.ItemsSource = null;
			this.StoryboardReorderFadeOut.Completed -= this.StoryboardReorderFadeOut_Completed;
			this._gridReorder.Visibility = Visibility.Hidden;
		}
		private void _buttonCancelReorder_Click(object sender, RoutedEventArgs e)
		{
            // Cancel discards the working copy: the run is unchanged, and only the trip lock is
            // released.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this._gridMain.Visibility = Visibility.Visible;
                this._gridMain.Opacity = 0.0;
                this._localServiceBusTool.LockTrip(Guid.Empty);
                this.StoryboardReorderFadeOut.Completed += this.StoryboardReorderFadeOut_Completed;
                this.StoryboardReorderFadeOut.Begin();
            }));
		}
		private void DataGridReorder_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
		}
		private void DataGridReorder_RowsMoved(int StartIndex, int DestinationIndex)
		{
			// Recalculation happens only when RunRowsMoved reports a move. The grid is then
			// rebound, sorted by the new EventSequence.
			if (this.RunRowsMoved(this._reorderRunPackage.ReorderRun, StartIndex, DestinationIndex, this.DataGridReorder))
			{
				this._textBlockReorgEstMiles.Text = decimal.Round(Convert.ToDecimal(this._reorderRunPackage.ReorderRun.TotalEstimatedDistanceInMiles), 2) + " miles";
				SchAlgoLibHelper.PublicFillInRunInfo(this._reorderRunPackage.ReorderRun, NViolationSet.SetType.BestSet, false, this._reorderRunPackage.ForceResult == null);
				SchRun.UpdateViolationBrushes(this._reorderRunPackage.ReorderRun);
				this._reorderRunPackage.ReorderRun.UpdateSummary();
				this.DataGridReorder.ItemsSource = new ListCollectionView((from x in this._reorderRunPackage.ReorderRun.Events
				where !x.IsCanceled
				orderby x.EventSequence
				select x).ToList<IRunEvent>());
			}
		}
		private void btnDataGridRunProp_Click(object sender, RoutedEventArgs e)
		{
		}
		private void btnDataGridReorderProp_Click(object sender, RoutedEventArgs e)
		{
			DataGridLayoutWindow layWin = new DataGridLayoutWindow(this.DataGridReorder, this.GRID_NAME);
			layWin.ShowDialog();
		}
		private void _gridSplitterVert_MouseMove(object sender, MouseEventArgs e)
		{
		}
		/// <summary>
		/// Splitter sizes are stored on the application when the mouse is released.
		/// </summary>
		private void _gridSplitterVert_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			((App)Application.Current).ColWidthSchData = this.colSchGrid.ActualWidth;
		}
		private void _gridSplitterHorz_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			((App)Application.Current).RowHeightSchData = this._rowMap.ActualHeight;
		}
		private void _btnRoutedDistances_Click(object sender, RoutedEventArgs e)
		{
			SchRun selRun = (SchRun)this.ComboBoxRun.SelectedItem;
			if (selRun != null)
			{
				// The map session id is preferred over the application key, as in ForceTripNoMove.
				TripDistUpdateTool tool = new TripDistUpdateTool((!string.IsNullOrEmpty(this.myMap._mapSessionId)) ? this.myMap._mapSessionId : ((App)Application.Current).BingMapKey);
				tool.OnDistanceUpdateComplete += this.distUpdatedTool_OnDistanceUpdateComplete;
				tool.UpdateEventDistances(selRun.Events.ToList<IRunEvent>());
				this.Cursor = Cursors.Wait;
				// The control stays disabled until distUpdatedTool_OnDistanceUpdateComplete runs.
				base.IsEnabled = false;
			}
		}
		private void distUpdatedTool_OnDistanceUpdateComplete(object sender)
		{
			this.Cursor = Cursors.Arrow;
			base.IsEnabled = true;
			SchRun selRun = (SchRun)this.ComboBoxRun.SelectedItem;
			double runDist = 0.0;
			// Both distance fields get the sum of the per-event distances, for example 2.5 + 4 +
			// 1.5 gives 8 miles.
			foreach (IRunEvent ev in selRun.Events)
			{
				runDist += ev.Distance;
			}
			selRun.EstimatedDistanceInMiles = runDist;
			selRun.TotalEstimatedDistanceInMiles = runDist;
			selRun.UpdateSummary();
			this.tbRunSummary.Text = selRun.Summary;
			// The selection is cleared and set again so that the combo box registers a new
			// selection of the same run.
			this.ComboBoxRun.SelectedItem = null;
			this.ComboBoxRun.SelectedItem = selRun;
		}
		private void checkBoxShowWillCall_Checked(object sender, RoutedEventArgs e)
		{
            // Drawing the will-call layer is deferred to the dispatcher queue.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.DisplayWillCallOnMap(this.myMap.MapLayerWillCall);
            }));
		}
	}
}
