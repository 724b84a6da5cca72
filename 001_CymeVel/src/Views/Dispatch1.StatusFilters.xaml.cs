/*
 * Event handlers for the dispatch page. They cancel trips through the service client when a
 * turnback control reports a failure or a reroute cancel, and they toggle run-status filters, map
 * overview options and the traffic incident display. Status toggles work two ways: clicking a
 * status label flips its checkbox, restyles the label and redraws the map overview, while each
 * checkbox's own Checked and Unchecked handlers restyle the label again and refresh the runs grid.
 * Traffic incident checkboxes set severity flags and a reset-map flag, then call
 * DisplayTrafficIncidents. An hourly timer clears and redraws the incidents while they are shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.User_Controls;
using SVModel;

namespace CymeVel.Views
{
	public partial class Dispatch1
	{
		/// <summary>
		/// Called when a turnback control reports a cancel failure. For a TurnbackUserControl it
		/// brings back the unscheduled grid and its tab control. Any other sender is cast to
		/// LogisticareTurnbackUserControl and brings back the whole layout root. Both branches
		/// unsubscribe this handler from the control, hide the reroute grid, show the control's
		/// error text and cancel the trip selected for edit, tagged "Cancel Failure".
		/// </summary>
		private void TurnBackUC_OnCancelFailure(object sender)
		{
			// GetType().Equals is an exact type match, so a subclass of TurnbackUserControl would
			// go to the else branch and its cast.
			if (sender.GetType().Equals(typeof(TurnbackUserControl)))
			{
				var turnBackUC = (TurnbackUserControl)sender;
				turnBackUC.OnCancelFailure -= TurnBackUC_OnCancelFailure;

				dgUnSch.Visibility = Visibility.Visible;
				tabControlUnSch.Visibility = Visibility.Visible;
				gridRerouteControl.Visibility = Visibility.Collapsed;

				MessageBox.Show(turnBackUC.RerouteErrorMsg);
				CancelTrip(_curSelectedTripForEdit, "Cancel Failure");
			}
			else
			{
				var turnBackUC = (LogisticareTurnbackUserControl)sender;
				turnBackUC.OnCancelFailure -= TurnBackUC_OnCancelFailure;

				LayoutRoot.Visibility = Visibility.Visible;
				gridRerouteControl.Visibility = Visibility.Collapsed;

				MessageBox.Show(turnBackUC.RerouteErrorMsg);
				CancelTrip(_curSelectedTripForEdit, "Cancel Failure");
			}
		}

		/// <summary>
		/// Handles a reroute cancel. For a TurnbackUserControl, two trips are cancelled with two
		/// separate service calls: the SchTrip bound as the control's DataContext and its
		/// OtherTrip, both tagged "Reroute". The other control kind cancels only the trip selected
		/// for edit.
		/// </summary>
		private void TurnBackUC_OnRerouteCancel(object sender)
		{
			if (sender.GetType().Equals(typeof(TurnbackUserControl)))
			{
				var turnBackUC = (TurnbackUserControl)sender;
				turnBackUC.OnRerouteSuccess -= TurnBackUC_OnRerouteSuccess;

				dgUnSch.Visibility = Visibility.Visible;
				tabControlUnSch.Visibility = Visibility.Visible;
				gridRerouteControl.Visibility = Visibility.Collapsed;

				CancelTrip((SchTrip)turnBackUC.DataContext, "Reroute");
				// CancelTrip overwrites _curSelectedTripForEdit on each call, so after these two
				// calls it refers to OtherTrip.
				CancelTrip(turnBackUC.OtherTrip, "Reroute");
			}
			else
			{
				var turnBackUC = (LogisticareTurnbackUserControl)sender;
				turnBackUC.OnRerouteCancel -= TurnBackUC_OnRerouteCancel;

				LayoutRoot.Visibility = Visibility.Visible;
				gridRerouteControl.Visibility = Visibility.Collapsed;
				CancelTrip(_curSelectedTripForEdit, "Reroute Cancel");
			}
		}

		/// <summary>
		/// Sends a one-item cancel request and marks the trip canceled locally without waiting for
		/// the reply. The By text is the user's email, with the action appended in brackets when
		/// one is given. For example, addAction "Reroute" gives the email followed by " [Reroute]",
		/// and an empty addAction leaves the email alone. The service date is sent as a short date
		/// string in the current culture's format.
		/// </summary>
		private void CancelTrip(SchTrip curTrip, string addAction)
		{
			var svc = ((App)Application.Current).GetSVServiceClient();
			var cancelledTripGuids = new ObservableCollection<Guid>();
			cancelledTripGuids.Add(curTrip.TripGUID);
			string By = ((App)Application.Current).User.Email + (string.IsNullOrEmpty(addAction) ? string.Empty : " [" + addAction + "]");
			// The completion handler is attached before the async call starts, so it is in place
			// when the call finishes.
			svc.CancelTripsCompleted += client_CancelTripsCompleted;
			svc.CancelTripsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curTrip.ServiceDate.ToShortDateString(), cancelledTripGuids, By);
			// These two assignments happen as soon as the request is queued, so they take effect
			// even if the service call later fails.
			curTrip.IsCanceled = true;
			_curSelectedTripForEdit = curTrip;
		}

		/// <summary>
		/// Runs when the cancel call finishes. The event args are not read, so the same steps run
		/// whatever the outcome: the unscheduled grid is re-enabled, the cursor is restored, the
		/// cancel is broadcast on the local service bus using _cancledTripGUID, and the unscheduled
		/// grid is reloaded.
		/// </summary>
		private void client_CancelTripsCompleted(object sender, AsyncCompletedEventArgs e)
		{
			dgUnSch.IsEnabled = true;
			Cursor = Cursors.Arrow;
			_localServiceBusTool.SendTripCanceled(_cancledTripGUID);
			UpdateUnschGrid();
		}

		/// <summary>
		/// Opens the column layout dialog for the all-events grid under GRID_NAME. ShowDialog
		/// blocks until the dialog closes.
		/// </summary>
		private void btnDataGridAllEventsProp_Click(object sender, RoutedEventArgs e)
		{
			var winDatagridLayout = new DataGridLayoutWindow(
				dataGridAllEvents,
				GRID_NAME
				);
			winDatagridLayout.ShowDialog();
		}

		private void btnSchGridEvent_MouseEnter(object sender, MouseEventArgs e)
		{
			Cursor = Cursors.Hand;
		}

		private void btnSchGridEvent_MouseLeave(object sender, MouseEventArgs e)
		{
			Cursor = Cursors.Arrow;
		}

		private void buttonRun_Click(object sender, RoutedEventArgs e)
		{
			// The clicked button's DataContext must be a SchRun, or this cast throws.
			var run = (SchRun)((Button)sender).DataContext;
			OverViewToRun(run);
		}

		/// <summary>
		/// The underline plus a hand cursor marks the run name as a link, and MouseLeave undoes
		/// both.
		/// </summary>
		private void textBlockRunName_MouseEnter(object sender, MouseEventArgs e)
		{
			((TextBlock)sender).TextDecorations = TextDecorations.Underline;
			Cursor = Cursors.Hand;
		}

		private void textBlockRunName_MouseLeave(object sender, MouseEventArgs e)
		{
			((TextBlock)sender).TextDecorations = null;
			Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Reads the RunAndEvent from the TextBlock's parent Border, so the template must keep the
		/// TextBlock directly inside a Border. The scheduling control's selection panel is made
		/// visible before moving to the run on the overview.
		/// </summary>
		private void textBlockRunName_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var runAndEvent = (RunAndEvent)((Border)((TextBlock)sender).Parent).DataContext;
			if (_schControl.stackPanelSelections.Visibility == Visibility.Collapsed)
			{
				_schControl.stackPanelSelections.Visibility = Visibility.Visible;
			}
			OverViewToRun(runAndEvent.Run);
		}

		public List<int> _RunsIdsWithUnAckSchChanges { get; set; }

		/// <summary>
		/// Checking and unchecking both redraw the map overview with the same argument. The box's
		/// state is not passed in.
		/// </summary>
		private void checkBoxAllEVentsShowUnperformed_Checked(object sender, RoutedEventArgs e)
		{
			UpdateMapOverview(true);
		}

		private void checkBoxAllEVentsShowUnperformed_Unchecked(object sender, RoutedEventArgs e)
		{
			UpdateMapOverview(true);
		}

		/// <summary>
		/// The all-events grid's column manager is built lazily, the first time the tab at index 1
		/// is selected. _allEventsDataGridInit keeps it from being built again. The null check
		/// guards against the event arriving before the tabControlOverview field is assigned.
		/// </summary>
		private void tabControlOverview_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (tabControlOverview != null && tabControlOverview.SelectedIndex == 1 && !this._allEventsDataGridInit)
			{
				var gridManager = new DataGridColumnManager(GRID_NAME, new List<DataGrid>() { dataGridAllEvents });
				gridManager.InitalizeGrids();
				this._allEventsDataGridInit = true;
			}
		}

		private void Page_Unloaded(object sender, RoutedEventArgs e)
		{
			// After the page unloads, timer ticks are ignored unless dispatch messages are set to
			// display globally.
			this._ignoreTick = !this._displayDispatchMessagesGlobaly;
		}

		private void checkBoxMissingMsg_Checked(object sender, RoutedEventArgs e)
		{
			this.RefreshRunsDataGrid();
		}

		private void checkBoxMissingMsg_Unchecked(object sender, RoutedEventArgs e)
		{
			this.RefreshRunsDataGrid();
		}

		private void checkBoxDisplayWillCall_Checked(object sender, RoutedEventArgs e)
		{
			// Show wil Calls on my scheduling map
			this._schControl.ShowWillCalls(true);
		}

		private void checkBoxDisplayWillCall_Unchecked(object sender, RoutedEventArgs e)
		{
			// Do not show Wil Calls on scheduling map
			this._schControl.ShowWillCalls(false);
		}

		public SchRun _selectedRunFromMapOverView { get; set; }
		/// <summary>
		/// Switches the unscheduled area to the trip filter by hiding the trips-added control, the
		/// unscheduled grid and the will-call panel. Dispatcher.Invoke runs the block synchronously
		/// on the UI thread.
		/// </summary>
		private void btnFilter_Click(object sender, RoutedEventArgs e)
		{
			this.Dispatcher.Invoke(new Action(() =>
			{
				_ucTripsAddedUserControl.Visibility = Visibility.Collapsed;
				gridTripFilter.Visibility = Visibility.Visible;              //Trip Filter on Unscheduled Grid
				dgUnSch.Visibility = Visibility.Collapsed;
				stackPanelDisplayWillCall.Visibility = Visibility.Collapsed;
			}));
		}

		/// <summary>
		/// Loaded can fire each time the control re-enters the visual tree. The Initalized check is
		/// what keeps OnDone and OnFilterChange from being subscribed a second time.
		/// </summary>
		private void _ucTripFilterLoaded(object sender, RoutedEventArgs e)
		{
			if (!_ucTripFilter.Initalized)
			{
				_ucTripFilter.OnDone += _ucTripFilter_OnDone;
				_ucTripFilter.OnFilterChange += _ucTripFilter_OnFilterChange;
				_ucTripFilter.Initalize(TripFilter.TripFilterArea.Dispatch);
			}
		}

		/// <summary>
		/// Any change in the trip filter reloads the unscheduled grid.
		/// </summary>
		private void _ucTripFilter_OnFilterChange(object sender)
		{
			UpdateUnschGrid();
		}

		private void tb_MouseEnter(object sender, MouseEventArgs e)
		{
			((TextBlock)sender).TextDecorations = TextDecorations.Underline;
			Cursor = Cursors.Hand;
		}

		/// <summary>
		/// On leaving a status label, its look is restored from the matching checkbox rather than
		/// simply cleared, so a disabled status keeps its strikethrough. The match is on the exact
		/// label text; for example, "Loaded:" maps to cbIncludeLoaded. Any other text just loses
		/// its underline. The cursor is reset only in that default case.
		/// </summary>
		private void tb_MouseLeave(object sender, MouseEventArgs e)
		{
			var tb = (TextBlock)sender;
			switch (tb.Text)
			{
				case "Off Line:":
					// IsChecked.Value assumes a two-state checkbox; a null state would throw here.
					SetTextBlockStyle(tb, cbIncludeOffLine.IsChecked.Value);
					break;
				case "On Break:":
					SetTextBlockStyle(tb, cbIncludeOnBreak.IsChecked.Value);
					break;
				case "En Route:":
					SetTextBlockStyle(tb, cbIncludeEnRoute.IsChecked.Value);
					break;
				case "Loaded:":
					SetTextBlockStyle(tb, cbIncludeLoaded.IsChecked.Value);
					break;
				case "Clear:":
					SetTextBlockStyle(tb, cbIncludeClear.IsChecked.Value);
					break;
				default:
					tb.TextDecorations = null;
					Cursor = Cursors.Arrow;
					break;
			}
		}

		private void btn_MouseEnter(object sender, MouseEventArgs e)
		{
			Cursor = Cursors.Hand;
		}

		private void btn_MouseLeave(object sender, MouseEventArgs e)
		{
			Cursor = Cursors.Arrow;
		}

		private void tbRight_MouseDown(object sender, MouseButtonEventArgs e)
		{
		}

		private void tbRight_MouseEnter(object sender, MouseEventArgs e)
		{
			tbRight.TextDecorations = TextDecorations.Underline;
			Cursor = Cursors.Hand;
		}

		private void tbRight_MouseLeave(object sender, MouseEventArgs e)
		{
			tbRight.TextDecorations = null;
			Cursor = Cursors.Arrow;
		}

		private void tbRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
		}

		/// <summary>
		/// Clicking the Clear label flips cbIncludeClear. Setting IsChecked also raises
		/// cbIncludeClear_Checked or cbIncludeClear_Unchecked, which restyle the label and refresh
		/// the runs grid. This handler then restyles the clicked label and redraws the map
		/// overview, so both views update on one click.
		/// </summary>
		private void tbClear_Click(object sender, MouseButtonEventArgs e)
		{
			var tb = (TextBlock)sender;
			if (cbIncludeClear.IsChecked == true)
			{
				cbIncludeClear.IsChecked = false;
			}
			else
			{
				cbIncludeClear.IsChecked = true;
			}
			SetTextBlockStyle(tb, cbIncludeClear.IsChecked.Value);
			UpdateMapOverview(true);
		}

		/// <summary>
		/// The same toggle sequence as tbClear_Click, applied to the Loaded status.
		/// </summary>
		private void tbLoaded_Click(object sender, MouseButtonEventArgs e)
		{
			var tb = (TextBlock)sender;
			if (cbIncludeLoaded.IsChecked == true)
			{
				cbIncludeLoaded.IsChecked = false;
			}
			else
			{
				cbIncludeLoaded.IsChecked = true;
			}
			SetTextBlockStyle(tb, cbIncludeLoaded.IsChecked.Value);
			UpdateMapOverview(true);
		}

		/// <summary>
		/// An enabled status shows white text with no decoration, and a disabled one shows
		/// Gainsboro text with a strikethrough. A null label is ignored. New brushes are created on
		/// every call.
		/// </summary>
		private void SetTextBlockStyle(TextBlock tb, bool enabled)
		{
			if (tb != null)
			{
				tb.Foreground = enabled ? new SolidColorBrush(Colors.White) : new SolidColorBrush(Colors.Gainsboro);
				tb.TextDecorations = enabled ? null : System.Windows.TextDecorations.Strikethrough;
			}
		}

		/// <summary>
		/// The same toggle sequence as tbClear_Click, applied to the En Route status.
		/// </summary>
		private void tbEnRoute_Click(object sender, MouseButtonEventArgs e)
		{
			var tb = (TextBlock)sender;
			if (cbIncludeEnRoute.IsChecked == true)
			{
				cbIncludeEnRoute.IsChecked = false;
			}
			else
			{
				cbIncludeEnRoute.IsChecked = true;
			}
			SetTextBlockStyle(tb, cbIncludeEnRoute.IsChecked.Value);
			UpdateMapOverview(true);
		}

		/// <summary>
		/// The same toggle sequence as tbClear_Click, applied to the On Break status.
		/// </summary>
		private void tbOnBreak_MouseClick(object sender, MouseButtonEventArgs e)
		{
			var tb = (TextBlock)sender;
			if (cbIncludeOnBreak.IsChecked == true)
			{
				cbIncludeOnBreak.IsChecked = false;
			}
			else
			{
				cbIncludeOnBreak.IsChecked = true;
			}
			SetTextBlockStyle(tb, cbIncludeOnBreak.IsChecked.Value);
			UpdateMapOverview(true);
		}

		/// <summary>
		/// The same toggle sequence as tbClear_Click, applied to the Off Line status.
		/// </summary>
		private void tbOffLine_Click(object sender, MouseButtonEventArgs e)
		{
			var tb = (TextBlock)sender;
			if (cbIncludeOffLine.IsChecked == true)
			{
				cbIncludeOffLine.IsChecked = false;
			}
			else
			{
				cbIncludeOffLine.IsChecked = true;
			}
			SetTextBlockStyle(tb, cbIncludeOffLine.IsChecked.Value);
			UpdateMapOverview(true);
		}

		/// <summary>
		/// Keeps the label in step however the checkbox changes, then refreshes the runs grid with
		/// the new set of statuses.
		/// </summary>
		private void cbIncludeClear_Checked(object sender, RoutedEventArgs e)
		{
			SetTextBlockStyle(tbClear, cbIncludeClear.IsChecked.Value);
			RefreshRunsDataGrid();
		}

		private void cbIncludeClear_Unchecked(object sender, RoutedEventArgs e)
		{
			SetTextBlockStyle(tbClear, cbIncludeClear.IsChecked.Value);
			RefreshRunsDataGrid();
		}

		private void cbIncludeLoaded_Checked(object sender, RoutedEventArgs e)
		{
			SetTextBlockStyle(tbLoaded, cbIncludeLoaded.IsChecked.Value);
			RefreshRunsDataGrid();
		}

		private void cbIncludeLoaded_Unchecked(object sender, RoutedEventArgs e)
		{
			SetTextBlockStyle(tbLoaded, cbIncludeLoaded.IsChecked.Value);
			RefreshRunsDataGrid();
		}

		private void cbIncludeEnRoute_Checked(object sender, RoutedEventArgs e)
		{
			SetTextBlockStyle(tbEnRoute, cbIncludeEnRoute.IsChecked.Value);
			RefreshRunsDataGrid();
		}

		private void cbIncludeEnRoute_Unchecked(object sender, RoutedEventArgs e)
		{
			SetTextBlockStyle(tbEnRoute, cbIncludeEnRoute.IsChecked.Value);
			RefreshRunsDataGrid();
		}

		private void cbIncludeOnBreak_Checked(object sender, RoutedEventArgs e)
		{
			SetTextBlockStyle(tbOnBreak, cbIncludeOnBreak.IsChecked.Value);
			RefreshRunsDataGrid();
		}

		private void cbIncludeOnBreak_Unchecked(object sender, RoutedEventArgs e)
		{
			SetTextBlockStyle(tbOnBreak, cbIncludeOnBreak.IsChecked.Value);
			RefreshRunsDataGrid();
		}

		private void cbIncludeOffLine_Checked(object sender, RoutedEventArgs e)
		{
			SetTextBlockStyle(tbOffLine, cbIncludeOffLine.IsChecked.Value);
			RefreshRunsDataGrid();
		}

		private void cbIncludeOffLine_Unchecked(object sender, RoutedEventArgs e)
		{
			SetTextBlockStyle(tbOffLine, cbIncludeOffLine.IsChecked.Value);
			RefreshRunsDataGrid();
		}

		/// <summary>
		/// A mouse-button adapter that forwards to the routed click handler with a null sender and
		/// null args, so btnRefresh_Click must not depend on either.
		/// </summary>
		private void btnRefresh_Click1(object sender, MouseButtonEventArgs e)
		{
			btnRefresh_Click(null, null);
		}

		// Sort info of the unscheduled grid is kept here so it can be sorted again after pulling data.
		public String _unschDataGridSortColumn { get; set; }
		public ListSortDirection _unschDataGridSortDirection { get; set; }

		private void textBlockTripLock_MouseEnter(object sender, MouseEventArgs e)
		{
			Cursor = Cursors.Hand;
			((TextBlock)sender).TextDecorations = TextDecorations.Underline;
		}

		private void textBlockTripLock_MouseLeave(object sender, MouseEventArgs e)
		{
			Cursor = Cursors.Arrow;
			((TextBlock)sender).TextDecorations = null;
		}

		/// <summary>
		/// Clears only the local LockedForEdit flag, and only after OK is chosen. The prompt names
		/// the current holder from trip.LockedBy.
		/// </summary>
		private void textBlockTripLock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// allow dispatcher to unlock if needed.
			var tb = (TextBlock)sender;
			SchTrip trip = (SchTrip)tb.DataContext;
			if (MessageBox.Show("Unlock trip currently locked for edit by: " + trip.LockedBy + "?", "Unlock Trip", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
			{
				trip.LockedForEdit = false;
			}
		}

		/// <summary>
		/// Records the column and the direction the grid is about to apply. Sorting fires before
		/// SortDirection is updated, so the stored direction is the opposite of the current one:
		/// null or Descending becomes Ascending, and Ascending becomes Descending. SortMemberPath
		/// is stored as the column key.
		/// </summary>
		private void dgUnSch_Sorting(object sender, DataGridSortingEventArgs e)
		{
			this._unschDataGridSortColumn = e.Column.SortMemberPath;
			if (e.Column.SortDirection == null || e.Column.SortDirection == ListSortDirection.Descending)
			{
				this._unschDataGridSortDirection = ListSortDirection.Ascending;
			}
			else
			{
				this._unschDataGridSortDirection = ListSortDirection.Descending;
			}
		}

		private void CheckBoxShowPullOutPullIn_Checked(object sender, RoutedEventArgs e)
		{
			UpdateMapOverview(true);
		}

		private void CheckBoxShowPullOutPullIn_Unchecked(object sender, RoutedEventArgs e)
		{
			UpdateMapOverview(true);
		}

		/// <summary>
		/// Opens the change-log window for the clicked trip. The header spans three lines: the
		/// customer name, then the pickup address followed by " to", then the dropoff address. The
		/// trip, its GUID and the Trip table name are passed to the window.
		/// </summary>
		private void btnTripHistoryForTrip_Click(object sender, RoutedEventArgs e)
		{
			var btn = (Button)sender;
			var trip = (SchTrip)btn.DataContext;

			var win = new ChangesChildWindow();
			win.HeaderText = trip.TripCustomer.NameSummary + "\r\n" + trip.PickupEvent.EventLocation.AddressSummary
									+ " to \r\n" + trip.DropoffEvent.EventLocation.AddressSummary;
			win.Trip = trip;
			win.TripGUID = trip.TripGUID;
			win.Table = ChangeLog.ETableName.Trip;
			win.ShowDialog();
		}

		private void btnMapOverView_Click(object sender, MouseButtonEventArgs e)
		{
			GoToMapOverview();
		}

		/// <summary>
		/// While late pickups are shown, the unperformed-events and pull-out/pull-in options are
		/// disabled, and unchecking enables them again.
		/// </summary>
		private void CheckBoxShowLatePickups_Checked(object sender, RoutedEventArgs e)
		{
			this.checkBoxAllEVentsShowUnperformed.IsEnabled = this.checkBoxShowPullOutPullIn.IsEnabled = false;
			UpdateMapOverview(true);
		}

		private void CheckBoxShowLatePickups_Unchecked(object sender, RoutedEventArgs e)
		{
			// Any exception from re-enabling the options or redrawing the map is swallowed here.
			try
			{
				this.checkBoxAllEVentsShowUnperformed.IsEnabled = this.checkBoxShowPullOutPullIn.IsEnabled = true;
				UpdateMapOverview(true);
			}
			catch { }
		}

		/// <summary>
		/// Where "back" goes depends on the selection panel. If the scheduling control's selection
		/// panel is collapsed, the overview is hidden and that panel is shown again. Otherwise the
		/// main grid is restored to full visibility and opacity.
		/// </summary>
		private void btnBackFromMapOverView_Click(object sender, MouseButtonEventArgs e)
		{
			if (_schControl.stackPanelSelections.Visibility == Visibility.Collapsed)
			{
				griMapOverView.Visibility = Visibility.Collapsed;
				_schControl.stackPanelSelections.Visibility = Visibility.Visible;
			}
			else
			{
				gridMain.Visibility = Visibility.Visible;
				gridMain.Opacity = 1;
				griMapOverView.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Turning incidents on sets every severity checkbox and flag to true, shows the severity
		/// panel and the right menu, and starts the refresh timer before drawing.
		/// </summary>
		private void checkBoxShowTrafficIncidents_Checked(object sender, RoutedEventArgs e)
		{
			_showTrafficIncidents = true;
			_resetMapView = true;
			stackPanelIncidentSeverity.Visibility = Visibility.Visible;
			// If a box was unchecked, assigning IsChecked raises its Checked handler, which sets
			// the same flag and calls DisplayTrafficIncidents once more.
			checkBoxShowMinor.IsChecked = _showMinorTrafficIncidents = true;
			checkBoxShowModerate.IsChecked = _showModerateTrafficIncidents = true;
			checkBoxShowSerious.IsChecked = _showSeriousTrafficIncidents = true;
			pnlRightMenu.Visibility = Visibility.Visible;


			// 1000 ms * 60 * 60 = 3,600,000 ms, which is one hour. System.Timers.Timer raises
			// Elapsed on a thread-pool thread.
			_incidentTimer.Interval = 1000 * 60 * 60;
			_incidentTimer.Elapsed += new System.Timers.ElapsedEventHandler(_incidentTimer_Elapsed);
			_incidentTimer.Start();

			DisplayTrafficIncidents();
		}

		/// <summary>
		/// The hourly refresh empties the incident list before redrawing.
		/// </summary>
		private void _incidentTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			_incidents.Clear();
			DisplayTrafficIncidents();
		}

		/// <summary>
		/// Turning incidents off reverses the Checked handler: flags are set false, panels
		/// collapsed, the list cleared, the timer stopped and its handler removed, then incidents
		/// are redrawn in the off state. Removing the handler with a new delegate instance works
		/// because delegates compare equal by target and method.
		/// </summary>
		private void checkBoxShowTrafficIncidents_Unchecked(object sender, RoutedEventArgs e)
		{
			_showTrafficIncidents = false;
			_resetMapView = true;
			stackPanelIncidentSeverity.Visibility = Visibility.Collapsed;
			checkBoxShowMinor.IsChecked = _showMinorTrafficIncidents = false;
			checkBoxShowModerate.IsChecked = _showModerateTrafficIncidents = false;
			checkBoxShowSerious.IsChecked = _showSeriousTrafficIncidents = false;
			pnlRightMenu.Visibility = Visibility.Collapsed;
			_incidents.Clear();
			_incidentTimer.Stop();
			_incidentTimer.Elapsed -= new System.Timers.ElapsedEventHandler(_incidentTimer_Elapsed);
			DisplayTrafficIncidents();
		}

		/// <summary>
		/// Each severity box sets its own flag and redraws, keeping the checkbox state and the flag
		/// in step.
		/// </summary>
		private void checkBoxShowMinor_Checked(object sender, RoutedEventArgs e)
		{
			_showMinorTrafficIncidents = true;
			DisplayTrafficIncidents();
		}

		private void checkBoxShowMinor_Unchecked(object sender, RoutedEventArgs e)
		{
			_showMinorTrafficIncidents = false;
			DisplayTrafficIncidents();
		}

		private void checkBoxShowModerate_Checked(object sender, RoutedEventArgs e)
		{
			_showModerateTrafficIncidents = true;
			DisplayTrafficIncidents();
		}

		private void checkBoxShowModerate_Unchecked(object sender, RoutedEventArgs e)
		{
			_showModerateTrafficIncidents = false;
			DisplayTrafficIncidents();
		}

		private void checkBoxShowSerious_Checked(object sender, RoutedEventArgs e)
		{
			_showSeriousTrafficIncidents = true;
			DisplayTrafficIncidents();
		}

		private void checkBoxShowSerious_Unchecked(object sender, RoutedEventArgs e)
		{
			_showSeriousTrafficIncidents = false;
			DisplayTrafficIncidents();
		}

		private void btnRightMenuHide_Click(object sender, RoutedEventArgs e)
		{
			ShowHideMenu("sbHideRightMenu", btnRightMenuHide, btnRightMenuShow, pnlRightMenu);
		}

		private void btnRightMenuShow_Click(object sender, RoutedEventArgs e)
		{
			ShowHideMenu("sbShowRightMenu", btnRightMenuHide, btnRightMenuShow, pnlRightMenu);
		}

		/// <summary>
		/// Starts the named storyboard from Resources on the panel, then branches on the name. A
		/// name containing "Show" shows the hide button and pauses _timerMainView. A name
		/// containing "Hide" swaps the buttons back, sets _resetMapView, restarts the timer and
		/// redraws incidents. In both cases any drawn incident route is cleared. The storyboard
		/// must exist in Resources, or the as-cast yields null and Begin throws.
		/// </summary>
		private void ShowHideMenu(string StoryboardName, Button btnHide, Button btnShow, StackPanel pnl)
		{
			(Resources[StoryboardName] as Storyboard).Begin(pnl);
			if (StoryboardName.Contains("Show"))
			{
				btnHide.Visibility = Visibility.Visible;
				btnShow.Visibility = Visibility.Hidden;

				if (_timerMainView.IsEnabled)
				{
					_timerMainView.IsEnabled = false;
				}
			}
			else if (StoryboardName.Contains("Hide"))
			{
				btnHide.Visibility = Visibility.Hidden;
				btnShow.Visibility = Visibility.Visible;
				_resetMapView = true;

				if (!_timerMainView.IsEnabled)
				{
					_timerMainView.IsEnabled = true;
				}

				DisplayTrafficIncidents();
			}

			this.mapOverView.mapLayerTrafficIncidentRoute.Children.Clear();
		}

		/// <summary>
		/// Finds the clicked row from the original event source and ignores clicks outside rows,
		/// such as on headers. The route line comes from the app-wide IncidentLocations cache,
		/// keyed by IncidentId. On a miss, TrafficIncidentTool builds it from the from and to
		/// points, and it is cached when an id exists. The line's colour follows severity:
		/// Goldenrod by default, DarkOrange for Moderate, Red for Serious. It is drawn 5 wide, and
		/// the map is centred on the from point at zoom level 15.
		/// </summary>
		private void dgIncidentLedger_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var row = ItemsControl.ContainerFromElement((DataGrid)sender, e.OriginalSource as DependencyObject) as DataGridRow;
			if (row == null) return;

			// Only one incident route is shown at a time, so the previous one is removed first.
			this.mapOverView.mapLayerTrafficIncidentRoute.Children.Clear();
			var incident = (Incident)row.DataContext;


			Microsoft.Maps.MapControl.WPF.LocationCollection locationCollection = null;
			var center = new Microsoft.Maps.MapControl.WPF.Location(incident.FromPoint.Lat, incident.FromPoint.Lon);

			if (incident.IncidentId.HasValue)
			{
				if (((App)Application.Current).IncidentLocations.ContainsKey(incident.IncidentId.Value))
				{
					locationCollection = ((App)Application.Current).IncidentLocations[incident.IncidentId.Value];
				}
			}

			if (locationCollection == null)
			{
				var trafficIncidentDataTool = new CymeVel.Tools.TrafficIncidentTool();
				locationCollection = trafficIncidentDataTool.GetPointsForDrawLine(incident.FromPoint, incident.ToPoint);
				// Incidents without an id are never cached, so their line is rebuilt on each
				// click.
				if (incident.IncidentId.HasValue)
				{
					((App)Application.Current).IncidentLocations.Add((int)incident.IncidentId, locationCollection);
				}
			}

			if (locationCollection != null)
			{
				var incidentColor = new SolidColorBrush(System.Windows.Media.Colors.Goldenrod);
				if (incident.Severity == Incident.SeverityLevelEnum.Moderate)
				{
					incidentColor = new SolidColorBrush(System.Windows.Media.Colors.DarkOrange);
				}
				else if (incident.Severity == Incident.SeverityLevelEnum.Serious)
				{
					incidentColor = new SolidColorBrush(System.Windows.Media.Colors.Red);
				}

				var trafficIncidentLoc = new MapPolyline()
				{
					Locations = locationCollection,
					Stroke = incidentColor,
					StrokeThickness = 5
				};

				this.mapOverView.mapLayerTrafficIncidentRoute.Children.Add(trafficIncidentLoc);
			}

			this.mapOverView.SetView(center, 15);
		}

		/// <summary>
		/// Asks the service whether the trip is cancelled, using a direct non-async call. If the
		/// answer is true, it also tells the user the trip cannot be shopped. Either way it returns
		/// the service's answer.
		/// </summary>
		private bool IsTripCancelled(Guid tripGuid)
		{
			bool IsCancelled = ((App)Application.Current).GetSVServiceClient().GetIsTripCancelled(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tripGuid);
			if (IsCancelled)
			{
				MessageBox.Show("The selected trip is currently cancelled and cannot be shopped.", "Trip Currently Cancelled", MessageBoxButton.OK, MessageBoxImage.Information);
			}

			return IsCancelled;
		}
	}
}
