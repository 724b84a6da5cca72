/*
 * Handles several parts of the schedule screen. It drags rows to reorder them in DataGridReorder,
 * highlights the row under the pointer during drags, and sorts the unscheduled-trip grid by
 * column. It inserts a break into the run being reordered, opens trip history, unlock and link
 * dialogs, draws traffic incident markers on the map, and toggles map vehicles, travel times and
 * auto refresh. Break insertion needs two steps in order: btnInsertBreak_Click builds
 * _reorderRunPackage, and btnInsertBreakEvent_Click then changes that package's run. Drag state is
 * shared through fields: mouse-down records the source row in _datagridreorderRow and DragOver
 * records the hovered row so the next pass or the drop can clear its highlight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using DaltaLio.SDK;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.Tools;
using SVInfrastructure.SvShared;
using SVModel;
using ChangeLog = SVModel.ChangeLog;
using SchAlgoLib;
using SchAlgoLib.Model;
using DaltaLio.Models;
using Microsoft.Web.WebView2.Core;
using System.Windows.Media.Imaging;
using System.Net.Http;
using Xceed.Wpf.Toolkit.Core.Converters;
using System.Security.Policy;


namespace CymeVel.User_Controls;

public partial class ScheduleControl : UserControl
{
    public SchTrip _unscheduledTrip { get; set; }

	#region ReorderEventTable

	/// <summary>
	/// Starts a drag of the row under the pointer. DragDrop.DoDragDrop blocks until the drop
	/// finishes, so DataGridReorder_Drop has already run when the effect is checked. A successful
	/// move then reselects the dragged item.
	/// </summary>
	private void DataGridReorder_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		_datagridreorderRow = ReorderGetCurrentRowIndex(new GetPosition(e.GetPosition));
		// A negative index means no row is under the pointer. No drag starts, and the negative
		// _datagridreorderRow makes a later Drop return early.
		if (_datagridreorderRow < 0)
		{
			return;
		}
		DataGridReorder.SelectedIndex = _datagridreorderRow;
		// The pattern fails only when the item is null, which ends the handler before a drag
		// starts.
		if (!(DataGridReorder.Items[_datagridreorderRow] is object o))
		{
			return;
		}
		DragDropEffects allowedEffects = DragDropEffects.Move;
		if (DragDrop.DoDragDrop(DataGridReorder, o, allowedEffects) != DragDropEffects.None)
		{
			DataGridReorder.SelectedItem = o;
		}
	}

	private void DataGridReorder_Drop(object sender, DragEventArgs e)
	{
		// Clears the border that DragOver left on the last hovered row. The bounds check guards
		// against an index that no longer matches the item count.
		if (_DataGridReorderoldindex >= 0 && _DataGridReorderoldindex < DataGridReorder.Items.Count)
		{
			GetDataGridRowFromItemContainer(DataGridReorder, _DataGridReorderoldindex).BorderThickness = DEFAULT_THICKNESS;
		}
		if (_datagridreorderRow < 0)
		{
			return;
		}
		int currentRowIndex = GetCurrentRowIndex(new GetPosition(e.GetPosition), DataGridReorder);
		if (currentRowIndex >= 0 && currentRowIndex != _datagridreorderRow)
		{
			// Dropping onto the last row is refused. With 5 rows, a target index of 4 shows the
			// message and nothing moves.
			if (currentRowIndex == DataGridReorder.Items.Count - 1) {
				MessageBox.Show("This row-index cannot be dropped");
                return;
			}
			// DataGridReorder_RowsMoved performs the move from the source index recorded at
			// mouse-down to the drop index.
			DataGridReorder_RowsMoved(_datagridreorderRow, currentRowIndex);
		}
	}

    #endregion
    /// <summary>
    /// Drag feedback for DataGrid1. Each pass resets the previously hovered row to the default
    /// border, then gives the row now under the pointer the drag brush and thickness. Any exception
    /// in these steps is caught and ignored, so the drag goes on without feedback.
    /// </summary>
    private void DataGrid1_DragOver(object sender, DragEventArgs e)
    {
        try
        {
            if (_DataGrid1oldindex >= 0 && _DataGrid1oldindex < DataGrid1.Items.Count)
            {
                DataGridRow oldRow = GetDataGridRowFromItemContainer(DataGrid1, _DataGrid1oldindex);
                if (oldRow != null)
                    oldRow.BorderThickness = DEFAULT_THICKNESS;
            }
            int currentRowIndex = GetCurrentRowIndex(new GetPosition(e.GetPosition), DataGrid1);
            if (currentRowIndex >= 0 && currentRowIndex < DataGrid1.Items.Count)
            {
                DataGridRow dataGridRowFromItemContainer = GetDataGridRowFromItemContainer(DataGrid1, currentRowIndex);
                dataGridRowFromItemContainer.BorderBrush = DRAG_ABOVE_BRUSH;
                dataGridRowFromItemContainer.BorderThickness = DRAG_BORDER_THICKNESS;
            }
            // The index is stored even when negative, so the next pass skips the reset step.
            _DataGrid1oldindex = currentRowIndex;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same highlight logic as DataGrid1_DragOver but for the reorder grid, with no exception
    /// guard.
    /// </summary>
    private void DataGridReorder_DragOver(object sender, DragEventArgs e)
    {
        if (_DataGridReorderoldindex >= 0 && _DataGridReorderoldindex < DataGridReorder.Items.Count)
        {
            DataGridRow oldRow = GetDataGridRowFromItemContainer(DataGridReorder, _DataGridReorderoldindex);
            if (oldRow != null)
                oldRow.BorderThickness = DEFAULT_THICKNESS;
        }
        int currentRowIndex = GetCurrentRowIndex(new GetPosition(e.GetPosition), DataGridReorder);
        if (currentRowIndex >= 0 && currentRowIndex < DataGridReorder.Items.Count)
        {
            DataGridRow dataGridRowFromItemContainer = GetDataGridRowFromItemContainer(DataGridReorder, currentRowIndex);
            dataGridRowFromItemContainer.BorderBrush = DRAG_ABOVE_BRUSH;
            dataGridRowFromItemContainer.BorderThickness = DRAG_BORDER_THICKNESS;
        }
        _DataGridReorderoldindex = currentRowIndex;
    }

    /// <summary>
    /// ContainerFromIndex gives null while a row's container has not been generated yet. Forcing
    /// UpdateLayout generates the containers and allows one retry.
    /// </summary>
    private DataGridRow GetDataGridRowFromItemContainer(DataGrid myDataGrid, int index)
    {
        DataGridRow dataGridRow = myDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        if (dataGridRow == null)
        {
            myDataGrid.UpdateLayout();
            dataGridRow = (DataGridRow)myDataGrid.ItemContainerGenerator.ContainerFromIndex(index);
        }
        return dataGridRow;
    }

    /// <summary>
    /// Sorts the unscheduled trips with TripSorter instead of the grid's built-in sort, which
    /// e.Handled suppresses. The ItemsSource is either already a ListCollectionView or a
    /// List&lt;SchTrip&gt; whose default view is taken.
    /// </summary>
    private void DataGridUnsch_Sorting(object sender, DataGridSortingEventArgs e)
    {
        _unschDataGridSortColumn = e.Column.SortMemberPath;
        Cursor = Cursors.Wait;
        ListCollectionView listCollectionView;
        if (!(DataGridUnsch.ItemsSource is ListCollectionView))
        {
            listCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView((List<SchTrip>)DataGridUnsch.ItemsSource);
        }
        else
        {
            listCollectionView = (ListCollectionView)DataGridUnsch.ItemsSource;
        }
        // Direction cycles per click. A column with no direction or Descending becomes Ascending,
        // and Ascending becomes Descending: first click Ascending, second Descending, third
        // Ascending again.
        if (e.Column.SortDirection != null && e.Column.SortDirection.Value != ListSortDirection.Descending)
        {
            _unschDataGridSortDirection = ListSortDirection.Descending;
        }
        else
        {
            _unschDataGridSortDirection = ListSortDirection.Ascending;
        }
        e.Column.SortDirection = _unschDataGridSortDirection;
        e.Handled = true;
        // The comparer is keyed on the column header text, not on the SortMemberPath saved above,
        // plus a flag that is true for ascending.
        var myComparer = new TripSorter(e.Column.Header.ToString(), e.Column.SortDirection == ListSortDirection.Ascending);

        try
        {
            listCollectionView.CustomSort = myComparer;
            DataGridUnsch.ItemsSource = listCollectionView;
            DataGridUnsch.Refresh();
        }
        catch
        {
            // If applying the sort fails, the grid is rebuilt through UpdateUnschGrid instead.
            UpdateUnschGrid();
        }
        Cursor = Cursors.Arrow;
        // Applied again after the refresh so the header arrow still matches the chosen direction.
        e.Column.SortDirection = _unschDataGridSortDirection;
    }

    #region Template Schedules
    /// <summary>
    /// Counts trips that have a TripRun as scheduled and passes that count, the total trip count
    /// and the picked date to the template dialog. DatePicker1 must have a date, because .Value is
    /// read directly.
    /// </summary>
    private void buttonTemplateSchedulesNew_Click(object sender, RoutedEventArgs e)
    {
        var scheduledTrips = AllTrips.Where(x => x.TripRun != null).Count();
        var buildTemplateScheduleWindow = new TemplateSchedulesChildWindow(DatePicker1.SelectedDate.Value,
                                                                           scheduledTrips,
                                                                           AllTrips.Count()
                                                                          );
        buildTemplateScheduleWindow.ShowDialog();
    }

    #endregion

    private void checkBoxShowAllVehicles_Checked(object sender, RoutedEventArgs e)
    {
        // BeginInvoke queues the work on the dispatcher, so the checkbox finishes its state change
        // before the wait cursor and the map update run.
        Dispatcher.BeginInvoke(new Action(delegate
        {
            Cursor = Cursors.Wait;
            MakeAllVehiclesVisible(true);
            Cursor = Cursors.Arrow;
        }));

    }

    private void checkBoxShowAllVehicles_Unchecked(object sender, RoutedEventArgs e)
    {
        Dispatcher.BeginInvoke(new Action(delegate
        {
            Cursor = Cursors.Wait;
            MakeAllVehiclesVisible(false);
            Cursor = Cursors.Arrow;
        }));
    }

    /// <summary>
    /// Sets MapDisplayVehicle on every run in ComboBoxRun, casting each item to SchRun, then
    /// redraws through UpdateVehicleLocations.
    /// </summary>
    private void MakeAllVehiclesVisible(bool visibility)
    {
        foreach (var schRun in ComboBoxRun.Items)
        {
            ((SchRun)schRun).MapDisplayVehicle = visibility;
        }
        UpdateVehicleLocations();
    }

    internal void ShowWillCalls(bool p)
    {
        // Invoke marshals the assignment to the UI thread synchronously, so other threads can call
        // this. The lambda's return value is discarded.
        Dispatcher.Invoke( () => { return checkBoxShowWillCall.IsChecked = p; } );
    }


    private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
    {
    }

    private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
    }

    public DateTime SelectedDate
    {
        get => _selectedDate;
        private set => _selectedDate = value;
    }


    public void SetSelectedDate(DateTime selDate)
    {
        // The picker is updated later through BeginInvoke, so SelectedDate is still the old value
        // here and the helper takes selDate directly.
        Dispatcher.BeginInvoke(new Action(() => DatePicker1.SelectedDate = selDate));
        HelperSchControl.ScheduleControlDateTimeSelected = selDate;
    }


    /// <summary>
    /// Link-style hover: underline plus hand cursor, undone by tb_MouseLeave.
    /// </summary>
    private void tb_MouseEnter(object sender, MouseEventArgs e)
    {
        ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
        Cursor = Cursors.Hand;
    }

    private void tb_MouseLeave(object sender, MouseEventArgs e)
    {
        ((TextBlock)sender).TextDecorations = null;
        Cursor = Cursors.Arrow;
    }

    /// <summary>
    /// Viewer-only users are refused. Otherwise a new SchRun built from the selected run goes into
    /// _reorderRunPackage with no forced result or trip, and ReorderInit takes over.
    /// btnInsertBreakEvent_Click depends on this package existing.
    /// </summary>
    private void btnInsertBreak_Click(object sender, RoutedEventArgs e)
    {
        if (((App)Application.Current).IsScheduleViewerOnly)
        {
            MessageBox.Show("Access denied.");
            return;
        }

        var selRun = (SchRun)ComboBoxRun.SelectedItem;
        if (selRun == null) {
            return;
        }

		_reorderRunPackage = new RunReorderPackage()
		{
			ReorderRun = new SchRun(selRun), ForceResult = null, ForceTrip = null
		};

		ReorderInit();
	}

    private void insertBreakWindow_Closed(object sender, EventArgs e)
    {
    }

    //based on the service ID, add these two events
    private void btnInsertBreakEvent_Click(object sender, RoutedEventArgs e)
    {
        // An event with ServiceId 0 and space type "[BRK]" counts as an already inserted break,
        // and any such event blocks another insertion.
        var breaksCount = _reorderRunPackage.ReorderRun.Events.Where(x => x.ServiceId == 0 && x.SpaceType == "[BRK]").Count();
        if (breaksCount > 0) {
            MessageBox.Show("Only one break can be inserted at a time.");
            return;
        }

        // The clicked row's event is the anchor; the break is placed right after the first run
        // event with the same ServiceId.
        var rowData = (SchEvent)((Button)sender).DataContext;

        int idxToInsert = -1;
        for (var i = 0; i < _reorderRunPackage.ReorderRun.Events.Count; i++) {
            if (((SchEvent)_reorderRunPackage.ReorderRun.Events[i]).ServiceId == rowData.ServiceId) {
                idxToInsert = i;
                break;
            }
        }

        // If no event matches, idxToInsert stays -1 and the click does nothing.
        if (idxToInsert != -1) {
            var breakTime = 0.0;
            // Break minutes come from the text box; unparsable input aborts before the run is
            // touched.
            if (!double.TryParse(textBoxBreakMinutes.Text, out breakTime)) {
                MessageBox.Show("Invalid break minutes.");
				return;
			}

			// Unload time comes from the app's space-type table; an empty or null space type gives
			// zero.
			TimeSpan TimeToUnload = string.IsNullOrEmpty(_reorderRunPackage.ReorderRun.Events[idxToInsert].SpaceType) ? new TimeSpan() : ((App)Application.Current).SpaceTypeDictionary[_reorderRunPackage.ReorderRun.Events[idxToInsert].SpaceType].UnloadTime;
			
			//sets the Id for the trip unique ID
			Guid guidBreaks = Guid.NewGuid();
			// The break starts once the anchor event's ETA plus unload time has passed, so ETA
			// must have a value. For ETA 10:00 and a 5-minute unload, NoSoonerThan and ReqTime are
			// 10:05. Both events share one new TripGUID, which pairs them.
			SchEvent breakBeginEvent = new SchEvent
            {
                FundingSourceId = 0,
                PayeeFundingSourceId = null,
				SpaceType = "[BRK]",
				EventName = "START BREAK",
				NoSoonerThan = _reorderRunPackage.ReorderRun.Events[idxToInsert].ETA!.Value + TimeToUnload,
				ReqTime = _reorderRunPackage.ReorderRun.Events[idxToInsert].ETA!.Value + TimeToUnload,
                TripGUID = guidBreaks,
                ButtonStyle = (Style)((App)Application.Current).Resources["ButtonLunch"],
                CanUnschedule = true,
                EventType = RunEventEnum.RunEventType.LBegin,
				EventLocation = new NAddressLocation { Latitude = 0.0, Longitude = 0.0 }
			};

            // The end is bounded by start plus break minutes: with 30 minutes, NoLaterThan is
            // 10:35.
            SchEvent breakEndEvent = new SchEvent
            {
				FundingSourceId = 0,
				PayeeFundingSourceId = null,
				SpaceType = "[BRK]",
                EventName = "END BREAK",
                CanUnschedule = true,
                NoLaterThan = breakBeginEvent.ReqTime.Value.AddMinutes(breakTime),
                TripGUID = guidBreaks,
                ButtonStyle = (Style)((App)Application.Current).Resources["ButtonLunch"],
                EventType = RunEventEnum.RunEventType.LEnd ,
                EventLocation = new NAddressLocation() { Latitude = 0.0, Longitude = 0.0 }
            };
            var events = new List<SchEvent> { breakBeginEvent, breakEndEvent };

            // Begin then end are inserted together directly after the anchor event.
            _reorderRunPackage.ReorderRun.Events.InsertRange(idxToInsert + 1, events);

            //need to update the event sequence values
            var seqForInsert = 0;
            // Renumbers every event from 1 so sequence matches list order again. Inserting after
            // the 3rd of 5 events gives 1 to 7, with the break at 4 and 5.
            foreach (var item in _reorderRunPackage.ReorderRun.Events)
            {
                item.EventSequence = ++seqForInsert;
            }

            // Recomputes run timing with all violation sets. The last argument is true only while
            // the package has no forced result. Then the violation colours and summary are
            // refreshed.
            SchAlgoLibHelper.PublicFillInRunInfo(_reorderRunPackage.ReorderRun, NViolationSet.SetType.ALL, false, _reorderRunPackage.ForceResult == null);

			SchRun.UpdateViolationBrushes(_reorderRunPackage.ReorderRun);
			_reorderRunPackage.ReorderRun.UpdateSummary();
			// The grid shows only events that are not cancelled, while Events keeps them all. Grid
			// row indexes match Events indexes only when nothing is cancelled.
			DataGridReorder.ItemsSource = new ListCollectionView(_reorderRunPackage.ReorderRun.Events.Where(x => !x.IsCanceled).ToList());

		}
	}

    /// <summary>
    /// Same hover styling as tb_MouseEnter, for the lock indicator.
    /// </summary>
    private void textBlockTripLock_MouseEnter(object sender, MouseEventArgs e)
    {
        this.Cursor = Cursors.Hand;
        ((TextBlock)(sender)).TextDecorations = TextDecorations.Underline;
    }

    private void textBlockTripLock_MouseLeave(object sender, MouseEventArgs e)
    {
        this.Cursor = Cursors.Arrow;
        ((TextBlock)(sender)).TextDecorations = null;
    }

    /// <summary>
    /// After OK, the bound trip's LockedForEdit is cleared; Cancel leaves the lock as it was.
    /// </summary>
    private void textBlockTripLock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        var rowData = (SchTrip)((TextBlock)sender).DataContext;

        if (System.Windows.MessageBox.Show("Unlock trip currently locked for edit by: " + rowData.LockedBy + "?", "Unlock Trip", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
        {
            rowData.LockedForEdit = false;
        }
    }

    /// <summary>
    /// Shows the change log of the event's trip, keyed by TripGUID in the Trip table. The header is
    /// the event name over its address.
    /// </summary>
    private void btnTripHistory_Click(object sender, RoutedEventArgs e)
    {
        var rowData = (SchEvent)((Button)sender).DataContext;

        var changeLogWindow = new ChangesChildWindow
        {
            HeaderText = rowData.EventName + "\r\n" + rowData.EventLocation.AddressSummary,
            ObjectGUID = rowData.TripGUID,
            Table = ChangeLog.ETableName.Trip,
            Trip = rowData.EventTrip
        };
        changeLogWindow.ShowDialog();
    }

    /// <summary>
    /// Trip-row variant of the history dialog. The header is the customer name, then pickup address
    /// "to" dropoff address.
    /// </summary>
    private void btnTripHistoryForTrip_Click(object sender, RoutedEventArgs e)
    {
        var rowData = (SchTrip)((Button)sender).DataContext;

        var changeLogWindow = new ChangesChildWindow();
        changeLogWindow.HeaderText = rowData.TripCustomer.NameSummary + "\r\n" + rowData.PickupEvent.EventLocation.AddressSummary + " to \r\n" + rowData.DropoffEvent.EventLocation.AddressSummary;
        changeLogWindow.Trip = rowData;
        changeLogWindow.ObjectGUID = rowData.TripGUID;
        changeLogWindow.Table = ChangeLog.ETableName.Trip;
        changeLogWindow.ShowDialog();

    }

    /// <summary>
    /// Builds a 300-wide tooltip holding a three-row grid: bold, right-aligned labels in a 75-wide
    /// column and values in a 150-wide column. The description wraps. An empty or null type shows
    /// "Unknown"; severity and description appear as given.
    /// </summary>
    private StackPanel CreateToolTipForTrafficIncidents(string type, string severity, string description)
    {
        var stackPanel = new StackPanel { Width = 300 };

        var grid = new Grid();
        grid.Width = 300;

        var colDef1 = new ColumnDefinition();
        var colDef2 = new ColumnDefinition();
        colDef1.Width = new GridLength(75);
        colDef2.Width = new GridLength(150);
        grid.ColumnDefinitions.Add(colDef1);
        grid.ColumnDefinitions.Add(colDef2);

        var rowDef1 = new RowDefinition();
        var rowDef2 = new RowDefinition();
        var rowDef3 = new RowDefinition();
        grid.RowDefinitions.Add(rowDef1);
        grid.RowDefinitions.Add(rowDef2);
        grid.RowDefinitions.Add(rowDef3);

        var typeLabel = new TextBlock();
        var typeValue = new TextBlock();
        typeLabel.Text = "Type: ";
        typeLabel.FontWeight = FontWeights.Bold;
        typeLabel.HorizontalAlignment = HorizontalAlignment.Right;

        var severityLabel = new TextBlock();
        var severityValue = new TextBlock();
        severityLabel.Text = "Severity: ";
        severityLabel.FontWeight = FontWeights.Bold;
        severityLabel.HorizontalAlignment = HorizontalAlignment.Right;

        var descriptionLabel = new TextBlock();
        var descriptionValue = new TextBlock();
        descriptionLabel.Text = "Description: ";
        descriptionLabel.FontWeight = FontWeights.Bold;
        descriptionLabel.HorizontalAlignment = HorizontalAlignment.Right;
        descriptionValue.TextWrapping = TextWrapping.Wrap;

        if (string.IsNullOrEmpty(type))
        {
            typeValue.Text = "Unknown";
        }
        else
        {
            typeValue.Text = type;
        }
        severityValue.Text = severity;
        descriptionValue.Text = description;

        Grid.SetRow(typeLabel, 0);
        Grid.SetColumn(typeLabel, 0);
        Grid.SetRow(typeValue, 0);
        Grid.SetColumn(typeValue, 1);

        Grid.SetRow(severityLabel, 1);
        Grid.SetColumn(severityLabel, 0);
        Grid.SetRow(severityValue, 1);
        Grid.SetColumn(severityValue, 1);

        Grid.SetRow(descriptionLabel, 2);
        Grid.SetColumn(descriptionLabel, 0);
        Grid.SetRow(descriptionValue, 2);
        Grid.SetColumn(descriptionValue, 1);

        grid.Children.Add(typeLabel);
        grid.Children.Add(typeValue);
        grid.Children.Add(severityLabel);
        grid.Children.Add(severityValue);
        grid.Children.Add(descriptionLabel);
        grid.Children.Add(descriptionValue);

        stackPanel.Children.Add(grid);
        return stackPanel;
    }

    /// <summary>
    /// For each incident, adds a 24x24 severity icon at the incident's FromPoint to the traffic
    /// incident map layer, with a tooltip from CreateToolTipForTrafficIncidents.
    /// </summary>
    private void DisplayTrafficIncidents()
    {
        var waypoints = new List<Waypoint>();

        if (incidents.Count > 0)
        {
            foreach (var item in incidents)
            {
                // Yellow is the default icon, replaced by orange for Moderate and red for Serious.
                var imgUri = new Uri("../Assets/severity-yellow.png", UriKind.Relative);
                if (item.Severity == Incident.SeverityLevelEnum.Moderate)
                {
                    imgUri = new Uri("../Assets/severity-orange.png", UriKind.Relative);
                }
                else if (item.Severity == Incident.SeverityLevelEnum.Serious)
                {
                    imgUri = new Uri("../Assets/severity-red.png", UriKind.Relative);
                }

                var image = new System.Windows.Controls.Image();
                var imageSource = new BitmapImage();
                imageSource.BeginInit();
                imageSource.UriSource = imgUri;
                imageSource.EndInit();
                image.Source = imageSource;
                image.Height = 24;
                image.Width = 24;
                Microsoft.Maps.MapControl.WPF.MapLayer.SetPosition(image, new Microsoft.Maps.MapControl.WPF.Location(item.FromPoint.Lat, item.FromPoint.Lon));

                var waypoint = new Waypoint(item.FromPoint.Lat, item.FromPoint.Lon);
                waypoints.Add(waypoint);

                // A missing incident type stays an empty string, which the tooltip shows as
                // "Unknown".
                var incidentTypeString = string.Empty;
                if (item.IncidentType.HasValue)
                {
                    incidentTypeString = item.IncidentType.ToString();
                }
                var myTooltip = CreateToolTipForTrafficIncidents(incidentTypeString, item.Severity.ToString(), item.Description);
                ToolTipService.SetToolTip(image, myTooltip);

                myMap.mapLayerTrafficIncidents.Children.Add(image);
            }
        }
    }

    /// <summary>
    /// Checking and unchecking differ only in the flag stored; both then call CreateMapLayer(true).
    /// </summary>
    private void chkShowTrafficIncidents_Checked(object sender, RoutedEventArgs e)
    {
        bShowTrafficIncidents = true;
        CreateMapLayer(true);
    }

    private void chkShowTrafficIncidents_Unchecked(object sender, RoutedEventArgs e)
    {
        bShowTrafficIncidents = false;
        CreateMapLayer(true);
    }

    /// <summary>
    /// Asks the service, using the app's token and client id, whether the trip is cancelled. A true
    /// result shows a notice and is returned so the caller can stop.
    /// </summary>
    private bool IsTripCancelled(Guid tripGuid)
    {
        var isCanceled = ((App)Application.Current).GetSVServiceClient().GetIsTripCancelled(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tripGuid);

        if(isCanceled == true)
        {
            MessageBox.Show("The selected trip is currently cancelled and cannot be shopped.", "Trip Currently Cancelled", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        return isCanceled;
    }

    /// <summary>
    /// Opens the link dialog with the trip's GUID, customer and service date. Any failure shows a
    /// generic error message.
    /// </summary>
    private void btnSendDALRORIXLink_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            var trip = (SchTrip)((Button)sender).DataContext;
            var sendDALRORIXLinkWindow = new SendDALRORIXLink(trip.TripGUID, trip.CustomerId, trip.ServiceDate);
            sendDALRORIXLinkWindow.ShowDialog();
        }
        catch {
            MessageBox.Show("Unable to show the link dialog", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// Event variant: needs a customer id and uses the date part of ReqTime as the service date.
    /// Failures are caught without any message.
    /// </summary>
    private void btnSendDALRORIXLinkEvent_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            var schEvent = (SchEvent)((Button)sender).DataContext;
            if (schEvent.CustomerId == null)
            {
                MessageBox.Show("The selected event does not contain a customer Id", "Customer Id Not Found", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            var sendDALRORIXLinkWindow = new SendDALRORIXLink(schEvent.TripGUID, schEvent.CustomerId.Value, schEvent.ReqTime.Value.Date);
            sendDALRORIXLinkWindow.ShowDialog();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Only a Yes answer flips _useBingTravelTimes; No and Cancel keep it but the rest still runs.
    /// If the flag is off, every run's TravelTimes is cleared. If it is on, times for the selected
    /// run are fetched again, so answering No while on still refreshes them.
    /// </summary>
    private async void tbRunSummary_LeftMouseButtonUp(object sender, MouseButtonEventArgs e)
    {    
        if( MessageBox.Show("Turn improved travel times " + (_useBingTravelTimes? "OFF?" : "ON?"), "Travel Time Toggle", MessageBoxButton.YesNoCancel ) == MessageBoxResult.Yes ){_useBingTravelTimes = !_useBingTravelTimes;}

        var selRun = (SchRun)ComboBoxRun.SelectedItem;
        if( !_useBingTravelTimes ){ foreach (SchRun run in _runList){ run.TravelTimes = null; } }
        else{
            // The tool uses the map session id when one exists and otherwise the app's map key.
            var ttWorker = new TravelTimeTool(!string.IsNullOrEmpty(myMap._mapSessionId) ? myMap._mapSessionId : ((App)Application.Current).BingMapKey);

			Cursor = Cursors.Wait;

            // The second argument is true when the selected date is today on the client clock.
            // Awaiting keeps the UI responsive until the cursor is restored.
            await ttWorker.GetTravelTimesUseRoute( selRun, SelectedDate.Date == UtilTool.NowForClient().Date );

			Cursor = Cursors.Arrow;
		}
		// Recomputes the selected run with all violation sets whichever branch ran. The third
		// argument is true only in the Dispatch context.
		SchAlgoLibHelper.PublicFillInRunInfo(selRun, NViolationSet.SetType.ALL, _context == Context.Dispatch, false);

	}

    /// <summary>
    /// AllowAutoRefresh mirrors the checkbox; the Unchecked handler sets it back to false.
    /// </summary>
    private void chkAutoReresh_Checked(object sender, RoutedEventArgs e)
    {
        AllowAutoRefresh = true;
    }

    private void chkAutoReresh_Unchecked(object sender, RoutedEventArgs e)
    {
        AllowAutoRefresh = false;
    }
}
