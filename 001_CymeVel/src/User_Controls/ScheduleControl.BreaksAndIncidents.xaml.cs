/*
 * Handles the schedule control's break, lock, trip history, traffic incident, travel time and
 * batch scheduling interactions. A break is added in two steps: the insert-break button stores the
 * selected run in the reorder package and asks for a length, then a button on a reorder grid row
 * splices a start/end break pair after that row's event, renumbers the run and recomputes its
 * violations. Traffic incidents in the shared incidents list become severity-colored pins with
 * grid tooltips on the map's incident layer. The travel-time toggle recomputes the selected run's
 * info, and the batch path saves changed runs through the service before reloading the day with
 * GetSchedule.
 */
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.Properties;
using CymeVel.Tools;
using SchAlgoLib.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Xceed.Wpf.Toolkit;
using Location = Microsoft.Maps.MapControl.WPF.Location;
using MessageBox = System.Windows.MessageBox;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using System.Net.Mail;
using SVModel;
namespace CymeVel.User_Controls;

public partial class ScheduleControl : UserControl
{



    #region TextBlock Event Handlers

    /// <summary>
    /// Undoes the hover look by removing the underline and restoring the arrow cursor.
    /// </summary>
    private void tb_MouseLeave(object sender, MouseEventArgs e)
    {
        ((TextBlock)sender).TextDecorations = null;
        Cursor = Cursors.Arrow;
    }

    #endregion

    #region buttons

    private void btnInsertBreak_Click(object sender, RoutedEventArgs e)
    {
        // Viewer-only users are turned away before the reorder package is touched.
        if (((App)Application.Current).IsScheduleViewerOnly)
        {
            MessageBox.Show("Access denied.");
            return;
        }

        var run = (SchRun)ComboBoxRun.SelectedItem;

        // only break if a run is selected
        if (run == null)
            return;

        // The package is rebuilt with ForceResult null, which later makes the break placement pass
        // true as the last argument to PublicFillInRunInfo.
        _reorderRunPackage = new RunReorderPackage()
        {
            ReorderRun = new SchRun(run),
            ForceResult = null,
            ForceTrip = null
        };
        // The break length is asked first; the reorder view then places the break.
        var insertBreakWindow = new InsertBreakWindow();
        // The handler is attached before ShowDialog, which blocks until the window closes.
        insertBreakWindow.Closed += insertBreakWindow_Closed;
        insertBreakWindow.ShowDialog();
    }

    /// <summary>
    /// The minutes given go to the reorder view's break minutes, read by its "Break After"
    /// buttons; a cancel leaves the schedule as it was.
    /// </summary>
    private void insertBreakWindow_Closed(object sender, EventArgs e)
    {
        var insertBreakWindow = (InsertBreakWindow)sender;
        if (insertBreakWindow.DialogResult != true)
            return;
        textBoxBreakMinutes.Text = insertBreakWindow.BreakMinutes.ToString();
        ReorderInit();
    }

    private void buttonTemplateSchedulesNew_Click( object sender, RoutedEventArgs e )
    {
        // Counts trips that already have a run; for example, 40 trips with 25 on runs passes 25
        // and 40 to the template window along with the picked date.
        int iNumberOfTrips = AllTrips.Where( x => x.TripRun != null ).Count();
        TemplateSchedulesChildWindow tsc = new TemplateSchedulesChildWindow( ( DateTime )DatePicker1.SelectedDate, iNumberOfTrips, AllTrips.Count() );
        tsc.ShowDialog();
    }

    private void btnInsertBreakEvent_Click(object sender, RoutedEventArgs e)
    {
        // Events with ServiceId 0 and space type [BRK] count as an inserted break, and any one of
        // them blocks a second insert.
        if (_reorderRunPackage.ReorderRun.Events.Where(x => x.ServiceId == 0 && x.SpaceType == "[BRK]").Count() > 0)
        {
            MessageBox.Show("Only one break can be inserted at a time.");
            return;
        }

        // The row's event is matched back into the run by ServiceId, so the break follows the
        // first event with that id.
        SchEvent evReference = (SchEvent)((Button)sender).DataContext;

        // insert the break following this event
        int iIndex = -1;
        for (int i = 0; i < _reorderRunPackage.ReorderRun.Events.Count; i++)
        {
            if (((SchEvent)_reorderRunPackage.ReorderRun.Events[i]).ServiceId == evReference.ServiceId)
            {
                iIndex = i;
                break;
            }
        }

        // When no event matches, the handler ends with no change and no message.
        if (iIndex != -1)
        {
            var dBreakDuration = 0.0;
            // The minutes come from the text box the insert break dialog filled, and non-numeric
            // text stops the handler before the run changes.
            if (!double.TryParse(textBoxBreakMinutes.Text, out dBreakDuration))
            {
                MessageBox.Show("Invalid break minutes.");
                return;
            }

            // The unload time comes from the app's space type dictionary for the reference event's
            // space type, and an event with no space type adds zero.
            var tsUnloadTime = !string.IsNullOrEmpty(_reorderRunPackage.ReorderRun.Events[iIndex].SpaceType) ?
              ((App)Application.Current).SpaceTypeDictionary[_reorderRunPackage.ReorderRun.Events[iIndex].SpaceType].UnloadTime :
              new TimeSpan();

            // add in the unload time for the start break, which will be skipped because it's considered a BREAK
            var tsUnloadTimeOffset = tsUnloadTime;
            Guid g = Guid.NewGuid();

            // The start break is set to the reference event's ETA plus its unload time, used for
            // both NoSoonerThan and ReqTime. For example, an ETA of 12:00 with a 5 minute unload
            // gives 12:05. Both events share one new TripGUID, zero coordinates and the
            // ButtonLunch style.
            SchEvent breakStartEvent = new SchEvent { FundingSourceId = 0, PayeeFundingSourceId = null, SpaceType = "[BRK]", EventName = "START BREAK", NoSoonerThan = _reorderRunPackage.ReorderRun.Events[iIndex].ETA.Value + tsUnloadTimeOffset, ReqTime = _reorderRunPackage.ReorderRun.Events[iIndex].ETA.Value + tsUnloadTimeOffset, TripGUID = g, ButtonStyle = ((App)Application.Current).Resources["ButtonLunch"] as Style, CanUnschedule = true, EventType = RunEventEnum.RunEventType.Pickup, EventLocation = new NAddressLocation() { Latitude = 0.0, Longitude = 0.0 } };
            // The end break only gets NoLaterThan, equal to the start plus the break minutes. For
            // example, 12:05 with 30 minutes gives 12:35. The pair is typed as pickup and dropoff,
            // like a trip's two events.
            SchEvent breakEndEvent = new SchEvent { FundingSourceId = 0, PayeeFundingSourceId = null, SpaceType = "[BRK]", EventName = "END BREAK", CanUnschedule = true, NoLaterThan = breakStartEvent.ReqTime.Value.AddMinutes(dBreakDuration), TripGUID = g, ButtonStyle = ((App)Application.Current).Resources["ButtonLunch"] as Style, EventType = RunEventEnum.RunEventType.Dropoff, EventLocation = new NAddressLocation() { Latitude = 0.0, Longitude = 0.0 } };

            var listInsertEvents = new List<SchEvent>();
            listInsertEvents.Add(breakStartEvent);
            listInsertEvents.Add(breakEndEvent);

            // Inserting at iIndex + 1 places the pair directly after the reference event, with the
            // start before the end.
            _reorderRunPackage.ReorderRun.Events.InsertRange(iIndex + 1, listInsertEvents);

            // renumber the event sequence
            int iSequence = 0;
            // Sequences are rewritten 1..n over the whole list, canceled events included, so every
            // event after the pair moves up by two.
            foreach (var runEvent in _reorderRunPackage.ReorderRun.Events)
            {
                runEvent.EventSequence = ++iSequence;
            }

            // Recomputes times and violations for the changed run, and the last argument is true
            // only when the package has no ForceResult.
            SchAlgoLibHelper.PublicFillInRunInfo(_reorderRunPackage.ReorderRun, NViolationSet.SetType.SingleInsert, false, _reorderRunPackage.ForceResult == null);

            // Brushes and summary are refreshed after the recompute so they show the new times.
            SchRun.UpdateViolationBrushes(_reorderRunPackage.ReorderRun);
            _reorderRunPackage.ReorderRun.UpdateSummary();

            // update the grid
            DataGridReorder.ItemsSource = new ListCollectionView(_reorderRunPackage.ReorderRun.Events.Where(x => !x.IsCanceled).ToList());
        }
    }
    #endregion

    private void textBlockTripLock_MouseEnter(object sender, MouseEventArgs e)
	{
		// The hand cursor and underline mark the lock text as clickable, and MouseLeave reverts
		// both.
		Cursor = Cursors.Hand;
		((TextBlock)sender).TextDecorations = TextDecorations.Underline;
	}

	private void textBlockTripLock_MouseLeave(object sender, MouseEventArgs e)
	{
		Cursor = Cursors.Arrow;
		((TextBlock)sender).TextDecorations = null;
	}

	private void textBlockTripLock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
	{
		var trip = (SchTrip)((TextBlock)sender).DataContext;
		// LockedBy is shown so the user sees whose lock is released. Only OK clears LockedForEdit,
		// and Cancel leaves the lock in place.
		if (MessageBox.Show("Unlock trip currently locked for edit by: " + trip.LockedBy + "?", "Unlock Trip", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
		{
			trip.LockedForEdit = false;
		}
	}

	private void btnTripHistory_Click(object sender, RoutedEventArgs e)
	{
		// Opens the trip change log from an event row, headed by the event name and address on two
		// lines, and passes the event's TripGUID and EventTrip.
		var eventButtonClickedFrom = (SchEvent)((Button)sender).DataContext;
		var changes = new ChangesChildWindow();
		changes.HeaderText = eventButtonClickedFrom.EventName + "\r\n" + eventButtonClickedFrom.EventLocation.AddressSummary;
		changes.TripGUID = eventButtonClickedFrom.TripGUID;
		changes.Table = ChangeLog.ETableName.Trip;
		changes.Trip = eventButtonClickedFrom.EventTrip;
		changes.ShowDialog();
	}

	private void btnTripHistoryForTrip_Click(object sender, RoutedEventArgs e)
	{
		// Opens the same change log from a trip row, with a header of the customer name, the
		// pickup address, then "to" and the dropoff address on their own lines.
		var trip = (SchTrip)((Button)sender).DataContext;
		var changes = new ChangesChildWindow();
		changes.HeaderText = trip.TripCustomer.NameSummary + "\r\n" + trip.PickupEvent.EventLocation.AddressSummary + " to " + "\r\n" + trip.DropoffEvent.EventLocation.AddressSummary;
		changes.Trip = trip;
		changes.TripGUID = trip.TripGUID;
		changes.Table = ChangeLog.ETableName.Trip;
		changes.ShowDialog();
	}

	private StackPanel CreateToolTipForTrafficIncidents(string type, string severity, string description)
	{
		//This method creates the tooltips for each incident marker on the map. 
		StackPanel toolTip = new StackPanel() { Width = 300 };

		// Lays out a 300-wide grid of three rows and two columns, with bold right-aligned labels
		// in the 75-wide column 0 and values in the 150-wide column 1.
		Grid tooltipGrid = new Grid();
		tooltipGrid.Width = 300;

		ColumnDefinition gridCol1 = new ColumnDefinition();
		ColumnDefinition gridCol2 = new ColumnDefinition();

		gridCol1.Width = new GridLength(75);
		gridCol2.Width = new GridLength(150);
		tooltipGrid.ColumnDefinitions.Add(gridCol1);
		tooltipGrid.ColumnDefinitions.Add(gridCol2);

		RowDefinition gridRow1 = new RowDefinition();
		RowDefinition gridRow2 = new RowDefinition();
		RowDefinition gridRow3 = new RowDefinition();
		tooltipGrid.RowDefinitions.Add(gridRow1);
		tooltipGrid.RowDefinitions.Add(gridRow2);
		tooltipGrid.RowDefinitions.Add(gridRow3);

		TextBlock typeTextBlock = new TextBlock();
		TextBlock typeTextBlockData = new TextBlock();

		typeTextBlock.Text = "Type: ";
		typeTextBlock.FontWeight = FontWeights.Bold;
		typeTextBlock.HorizontalAlignment = HorizontalAlignment.Right;

		TextBlock severityTextBlock = new TextBlock();
		TextBlock severityTextBlockData = new TextBlock();
		severityTextBlock.Text = "Severity: ";
		severityTextBlock.FontWeight = FontWeights.Bold;
		severityTextBlock.HorizontalAlignment = HorizontalAlignment.Right;

		TextBlock descriptionTextBlock = new TextBlock();
		TextBlock descriptionTextBlockData = new TextBlock();
		descriptionTextBlock.Text = "Description: ";
		descriptionTextBlock.FontWeight = FontWeights.Bold;
		descriptionTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
		descriptionTextBlockData.TextWrapping = TextWrapping.Wrap;

		// A null or empty type shows as Unknown. Severity and description are shown as passed, and
		// only the description wraps.
		if (string.IsNullOrEmpty(type))
		{
			typeTextBlockData.Text = "Unknown";
		}
		else
		{
			typeTextBlockData.Text = type;
		}
		severityTextBlockData.Text = severity;
		descriptionTextBlockData.Text = description;

		// Rows 0, 1 and 2 hold type, severity and description, each with its label on the left and
		// its value on the right.
		Grid.SetRow(typeTextBlock, 0);
		Grid.SetColumn(typeTextBlock, 0);

		Grid.SetRow(typeTextBlockData, 0);
		Grid.SetColumn(typeTextBlockData, 1);

		Grid.SetRow(severityTextBlock, 1);
		Grid.SetColumn(severityTextBlock, 0);

		Grid.SetRow(severityTextBlockData, 1);
		Grid.SetColumn(severityTextBlockData, 1);

		Grid.SetRow(descriptionTextBlock, 2);
		Grid.SetColumn(descriptionTextBlock, 0);

		Grid.SetRow(descriptionTextBlockData, 2);
		Grid.SetColumn(descriptionTextBlockData, 1);
		tooltipGrid.Children.Add(typeTextBlock);
		tooltipGrid.Children.Add(typeTextBlockData);
		tooltipGrid.Children.Add(severityTextBlock);
		tooltipGrid.Children.Add(severityTextBlockData);
		tooltipGrid.Children.Add(descriptionTextBlock);
		tooltipGrid.Children.Add(descriptionTextBlockData);

		toolTip.Children.Add(tooltipGrid);

		return toolTip;
	}



	private void DisplayTrafficIncidents()
	{
		var waypoints = new List<Waypoint>();
		//This method takes the incidents on the selected run and creates a marker with a tooltip on the map.
		if (incidents.Count > 0)
		{


			foreach (var incident in incidents)
			{
				// The pin color follows severity: Moderate is orange, Serious is red and any other
				// level is yellow.
				var severitySource = new Uri("../Assets/severity-yellow.png", UriKind.Relative);
				if (incident.Severity == global::CymeVel.Model.Incident.SeverityLevelEnum.Moderate)
				{
					severitySource = new Uri("../Assets/severity-orange.png", UriKind.Relative);
				}
				else if (incident.Severity == global::CymeVel.Model.Incident.SeverityLevelEnum.Serious)
				{
					severitySource = new Uri("../Assets/severity-red.png", UriKind.Relative);
				}

				// Each pin is a 24 by 24 image positioned at the incident's FromPoint latitude and
				// longitude.
				Image pushpin = new Image();
				BitmapImage icon = new BitmapImage();
				icon.BeginInit();
				icon.UriSource = severitySource;
				icon.EndInit();
				pushpin.Source = icon;
				pushpin.Height = 24;
				pushpin.Width = 24;
				MapLayer.SetPosition(pushpin, new Location(incident.FromPoint.Lat, incident.FromPoint.Lon));
				Waypoint wp = new Waypoint(incident.FromPoint.Lat, incident.FromPoint.Lon);
				waypoints.Add(wp);

				var typeString = string.Empty;
				// A missing IncidentType passes an empty string, which the tooltip turns into
				// Unknown.
				if (incident.IncidentType.HasValue)
				{
					typeString = incident.IncidentType.ToString();
				}

				var toolTip = CreateToolTipForTrafficIncidents(typeString, incident.Severity.ToString(), incident.Description);
				ToolTipService.SetToolTip(pushpin, toolTip);

				myMap.mapLayerTrafficIncidents.Children.Add(pushpin);

			}
		}
	}
	private void chkShowTrafficIncidents_Checked(object sender, RoutedEventArgs e)
	{
		// The flag is set before CreateMapLayer(true) runs, so that call runs with the new value
		// already in place.
		bShowTrafficIncidents = true;
		CreateMapLayer(true);

	}

	private void chkShowTrafficIncidents_Unchecked(object sender, RoutedEventArgs e)
	{
		bShowTrafficIncidents = false;
		CreateMapLayer(true);
	}


	private bool IsTripCancelled(Guid tripGuid)
	{
		// Asks the service synchronously using the app's token and client id. A cancelled trip
		// also gets a notice, so callers only need to stop on true.
		bool blnIsCancelled = ((App)Application.Current).GetSVServiceClient().GetIsTripCancelled(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tripGuid);

		if (blnIsCancelled)
		{
			MessageBox.Show("The selected trip is currently cancelled and cannot be shopped.", "Trip Currently Cancelled", MessageBoxButton.OK, MessageBoxImage.Asterisk);

		}
		return blnIsCancelled;

	}

	private void btnSendDALRORIXLink_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			// Builds the SendDALRORIXLink dialog from the trip row's GUID, customer id and service
			// date, and any exception while building or showing it brings up an error box.
			SchTrip trip = (SchTrip)((Button)sender).DataContext;
			SendDALRORIXLink sendwmr = new SendDALRORIXLink(trip.TripGUID, trip.CustomerId, trip.ServiceDate);
			sendwmr.ShowDialog();
		}
		catch
		{
			MessageBox.Show("Unable to show the link dialog", "Error", MessageBoxButton.OK, MessageBoxImage.Error);

		}
	}

	private void btnSendDALRORIXLinkEvent_Click(object sender, RoutedEventArgs e)
	{
		try
		{

			SchEvent evntSel = (SchEvent)((Button)sender).DataContext;
			// CustomerId is nullable on events, so it is checked before the cast, and the date
			// passed is the date part of ReqTime.
			if (evntSel.CustomerId == null)
			{
				MessageBox.Show("The selected event does not contain a customer Id", "Customer Id Not Found", MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}

			SendDALRORIXLink sendwmr = new SendDALRORIXLink(evntSel.TripGUID, (int)evntSel.CustomerId, ((DateTime)evntSel.ReqTime).Date);
			sendwmr.ShowDialog();

		}
		catch
		{
		}
	}


    #region improved travel times and auto refresh

    /// <summary>
    /// Set from the run summary: when true, travel times along the selected run come from the
    /// routing service instead of the speed table.
    /// </summary>
    private bool _useBingTravelTimes;

    /// <summary>
    /// Set by the auto refresh check box; the host's refresh timer reads it.
    /// </summary>
    public bool AllowAutoRefresh { get; set; } = true;

    private async void tbRunSummary_LeftMouseButtonUp(object sender, MouseButtonEventArgs e)
    {
        // Yes flips the setting, while No and Cancel keep it, but the rest of the handler runs
        // either way.
        if (MessageBox.Show("Turn improved travel times " + (_useBingTravelTimes ? "OFF?" : "ON?"), "Travel Time Toggle", MessageBoxButton.YesNoCancel) == MessageBoxResult.Yes) { _useBingTravelTimes = !_useBingTravelTimes; }

        var selRun = (SchRun)ComboBoxRun.SelectedItem;
        // Turning the setting off clears TravelTimes on every loaded run. Turning it on fetches
        // routed times for the selected run only, keyed by the map session id when one exists and
        // the app's map key otherwise, and flags whether the loaded day is the client's today.
        if (!_useBingTravelTimes) { foreach (SchRun run in _runList) { run.TravelTimes = null; } }
        else if (selRun != null)
        {
            var ttWorker = new TravelTimeTool(!string.IsNullOrEmpty(myMap._mapSessionId) ? myMap._mapSessionId : ((App)Application.Current).BingMapKey);

            // The wait cursor covers the awaited fetch, and WPF resumes the handler on the UI
            // thread, so the later UI updates are valid.
            Cursor = Cursors.Wait;

            await ttWorker.GetTravelTimesUseRoute(selRun, SelectedDate.Date == UtilTool.NowForClient().Date);

            Cursor = Cursors.Arrow;
        }
        // Violations are recomputed for the selected run whichever branch ran.
        if (selRun != null)
        {
            // Recomputes the selected run with the dispatch-context flag, then refreshes its
            // summary and the summary text block.
            SchAlgoLibHelper.PublicFillInRunInfo(selRun, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch, false);
            selRun.UpdateSummary();
            tbRunSummary.Text = selRun.Summary;
        }
    }

    private void chkAutoReresh_Checked(object sender, RoutedEventArgs e)
    {
        AllowAutoRefresh = true;
    }

    private void chkAutoReresh_Unchecked(object sender, RoutedEventArgs e)
    {
        AllowAutoRefresh = false;
    }

    #endregion

    #region batch scheduling

    /// <summary>
    /// Opens the batch scheduler for the unscheduled trips that pass the trip filter on the loaded
    /// day. Will-call trips alone are forced onto their appointment runs.
    /// </summary>
    private void buttonBatchSchedule_Click(object sender, RoutedEventArgs e)
    {
        // Viewer-only users are refused, and nothing happens until both the runs and the trips are
        // loaded.
        if (((App)Application.Current).IsScheduleViewerOnly)
        {
            MessageBox.Show("Access denied.");
            return;
        }
        if (_runList == null || _allTrips == null)
            return;

        // Candidates are trips that pass the filter, have no run and are not canceled.
        List<SchTrip> unschTrips = GetFilteredTrips().Where(x => x.TripRun == null && !x.IsCanceled).ToList();
        if (unschTrips.Count == 0)
        {
            MessageBox.Show("There are no unscheduled trips to schedule.");
            return;
        }

        // The last argument is true only when every candidate is will-call. For example, 3 of 3
        // gives true and 2 of 3 gives false.
        var batchWindow = new BatchSchWindow1(_runList, _allTrips, unschTrips.Select(x => x.TripGUID).ToList(), _unscheduledRunId, SelectedDate,
            unschTrips.All(x => x.WillCallStat == SchTrip.WillCallStatus.IsWillCall));
        batchWindow.Closed += batchSchWindow_Closed;
        batchWindow.ShowDialog();
    }

    /// <summary>
    /// A template match is saved by the service as it goes, so the day is only reloaded. A batch
    /// run changed the runs here: the changed runs are saved, other clients are told, and the day
    /// is reloaded. A batch left without OK is dropped by reloading the day.
    /// </summary>
    private void batchSchWindow_Closed(object sender, EventArgs e)
    {
        var batchWindow = (BatchSchWindow1)sender;
        // Without OK, the day reloads only if the window produced results, so those results are
        // discarded from the screen.
        if (batchWindow.DialogResult != true)
        {
            if (batchWindow.BatchResultRunAbstracts != null)
                GetSchedule();
            return;
        }

        // OK with a template match, or with no run results, just reloads the day.
        if (batchWindow.DidMatchToTemplate || batchWindow.BatchResultRunAbstracts == null || batchWindow.BatchResultRunAbstracts.Count == 0)
        {
            GetSchedule();
            return;
        }

        // _savingSchedulingResult stays true until the completion handler clears it.
        _savingSchedulingResult = true;
        Cursor = Cursors.Wait;
        var client = ((App)Application.Current).GetSVServiceClient();
        // The completion handler is attached before the async call starts, and the user's email
        // with " [Batch]" appended is passed as the last argument.
        client.SaveRunsCompleted += saveRunsClient_SaveRunsCompleted;
        client.SaveRunsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, SelectedDate.ToShortDateString(),
            batchWindow.BatchResultRunAbstracts, ((App)Application.Current).User.Email + " [Batch]");
    }

    private void saveRunsClient_SaveRunsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
        // The saving flag and the cursor are reset whether or not the save failed.
        _savingSchedulingResult = false;
        Cursor = Cursors.Arrow;
        if (e.Error != null)
        {
            MessageBox.Show(e.Error.Message);
        }
        else
        {
            // Only a successful save announces the finished batch for the date on the local
            // service bus.
            _localServiceBusTool.SendBatchScheduleComplete(SelectedDate);
        }
        // The day reloads after both success and failure.
        GetSchedule();
    }

    #endregion
}
