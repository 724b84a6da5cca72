/*
 * Builds the Dispatch1 page in code: a single-cell LayoutRoot grid holds five full-page layers and
 * a bottom message bar, stacked in one cell, so only Visibility decides which one shows. At start
 * every layer is collapsed except the map overview. Children added later draw on top, so the wait
 * overlay covers the views and the page message covers everything. Small factory methods give
 * buttons, check boxes, text blocks and grid columns their shared settings and hover handlers, and
 * they look up cell and item templates by key in the page's resources.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CymeVel.Controls;
using CymeVel.User_Controls;

namespace CymeVel.Views
{
    public partial class Dispatch1
    {
        /// <summary>
        /// Creates, once, each element that Dispatch1.xaml.Main.cs declares, lays them out and
        /// attaches the handlers the page names. Grid cells use the templates in Dispatch1.xaml.
        /// Check boxes get their starting state before their handlers are attached.
        /// </summary>
        private void BuildNamedElements()
        {
            Unloaded += Page_Unloaded;

            // LayoutRoot has no rows or columns, so every layer added to it fills the whole page
            // and overlaps the others.
            LayoutRoot = new Grid();
            Content = LayoutRoot;

            #region main view: runs and unscheduled trips

            // Two rows (the top bar, sized to its content, and the rest) by two equal columns:
            // runs on the left and unscheduled trips on the right.
            gridMain = new Grid { Visibility = Visibility.Collapsed };
            gridMain.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridMain.RowDefinitions.Add(new RowDefinition());
            gridMain.ColumnDefinitions.Add(new ColumnDefinition());
            gridMain.ColumnDefinitions.Add(new ColumnDefinition());
            LayoutRoot.Children.Add(gridMain);

            StackPanel topBar = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            // The bar spans both columns, and it sits in row 0 because it sets no row.
            Grid.SetColumnSpan(topBar, 2);
            gridMain.Children.Add(topBar);
            ucLatePickups = new LatePickupsUserControl();
            topBar.Children.Add(ucLatePickups);
            _btnExportSchedule = HoverButton("Export Schedule");
            _btnExportSchedule.Click += _btnExportSchedule_Click;
            topBar.Children.Add(_btnExportSchedule);
            btnMapOverView = HoverButton("Map Overview");
            btnMapOverView.Click += btnMapOverView_Click;
            topBar.Children.Add(btnMapOverView);
            btnRefresh = HoverButton("Refresh");
            btnRefresh.Click += btnRefresh_Click;
            topBar.Children.Add(btnRefresh);
            // This box starts collapsed, and it has handlers for both ticking and clearing.
            checkBoxMissingMsg = new CheckBox { Content = "Unconfirmed Schedule Changes", Visibility = Visibility.Collapsed, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 0, 0) };
            checkBoxMissingMsg.Checked += checkBoxMissingMsg_Checked;
            checkBoxMissingMsg.Unchecked += checkBoxMissingMsg_Unchecked;
            topBar.Children.Add(checkBoxMissingMsg);
            checkBoxDisablePopupMessages = new CheckBox { Content = "Disable popup messages", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 0, 0) };
            topBar.Children.Add(checkBoxDisablePopupMessages);
            tbRight = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(12, 0, 0, 0) };
            tbRight.MouseEnter += tbRight_MouseEnter;
            tbRight.MouseLeave += tbRight_MouseLeave;
            // Clicking this text runs the same handler as clicking tbRight1 on the map overview.
            tbRight.MouseLeftButtonUp += btnRefresh_Click1;
            topBar.Children.Add(tbRight);

            // runs
            tabControlRuns = new TabControl { Margin = new Thickness(2) };
            tabControlRuns.SelectionChanged += tabControlRuns_SelectionChanged;
            // The runs tab control takes row 1, column 0, the left half under the bar.
            Grid.SetRow(tabControlRuns, 1);
            gridMain.Children.Add(tabControlRuns);

            Grid runsTab = new Grid();
            runsTab.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            runsTab.RowDefinitions.Add(new RowDefinition());
            Button btnRunDataGridLayout = HoverButton("Columns");
            btnRunDataGridLayout.HorizontalAlignment = HorizontalAlignment.Right;
            btnRunDataGridLayout.Click += btnRunDataGridLayout_Click;
            runsTab.Children.Add(btnRunDataGridLayout);
            // Only the three grids that get a Columns button are given a Name: dgRuns, dgUnSch and
            // dataGridAllEvents.
            dgRuns = NewDataGrid();
            dgRuns.Name = "dgRuns";
            // Columns appear in the order they are added, so this order is the order on screen.
            dgRuns.Columns.Add(TemplateColumn("Run", "RunNameCellTemplate"));
            dgRuns.Columns.Add(TemplateColumn("Driver Messages", "RunMessagesCellTemplate"));
            dgRuns.Columns.Add(TextColumn("Vehicle", "VehicleName"));
            dgRuns.Columns.Add(TextColumn("On Board", "CurOnBoard"));
            dgRuns.Columns.Add(TextColumn("Last Performed", "LastPerformedString"));
            dgRuns.Columns.Add(TextColumn("Violations", "ViolationString"));
            dgRuns.Columns.Add(TemplateColumn(string.Empty, "RunButtonsCellTemplate"));
            Grid.SetRow(dgRuns, 1);
            runsTab.Children.Add(dgRuns);
            // The Runs tab is added first, so it is tab 0; Run Select, added next, is tab 1.
            tabControlRuns.Items.Add(new TabItem { Header = "Runs", Content = runsTab });

            // run selection
            tabItemRunSelect = new TabItem { Header = "Run Select" };
            tabControlRuns.Items.Add(tabItemRunSelect);
            DockPanel runSelect = new DockPanel { Margin = new Thickness(4) };
            tabItemRunSelect.Content = runSelect;
            WrapPanel statusFilters = new WrapPanel();
            DockPanel.SetDock(statusFilters, Dock.Top);
            runSelect.Children.Add(statusFilters);
            // Each status filter is added to statusFilters already ticked and only then given its
            // Checked and Unchecked handlers, so none of them fires while the page is built.
            cbIncludeClear = IncludeCheckBox("Clear", statusFilters);
            cbIncludeClear.Checked += cbIncludeClear_Checked;
            cbIncludeClear.Unchecked += cbIncludeClear_Unchecked;
            cbIncludeLoaded = IncludeCheckBox("Loaded", statusFilters);
            cbIncludeLoaded.Checked += cbIncludeLoaded_Checked;
            cbIncludeLoaded.Unchecked += cbIncludeLoaded_Unchecked;
            cbIncludeEnRoute = IncludeCheckBox("En Route", statusFilters);
            cbIncludeEnRoute.Checked += cbIncludeEnRoute_Checked;
            cbIncludeEnRoute.Unchecked += cbIncludeEnRoute_Unchecked;
            cbIncludeOnBreak = IncludeCheckBox("On Break", statusFilters);
            cbIncludeOnBreak.Checked += cbIncludeOnBreak_Checked;
            cbIncludeOnBreak.Unchecked += cbIncludeOnBreak_Unchecked;
            cbIncludeOffLine = IncludeCheckBox("Off Line", statusFilters);
            cbIncludeOffLine.Checked += cbIncludeOffLine_Checked;
            cbIncludeOffLine.Unchecked += cbIncludeOffLine_Unchecked;

            StackPanel runSelectButtons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 4, 0, 4) };
            DockPanel.SetDock(runSelectButtons, Dock.Top);
            runSelect.Children.Add(runSelectButtons);
            btnSelectAllRun = HoverButton("Select All");
            btnSelectAllRun.Click += btnSelectAllRun_Click;
            runSelectButtons.Children.Add(btnSelectAllRun);
            btnDeselectAllRun = HoverButton("Deselect All");
            btnDeselectAllRun.Click += btnDeselectAllRun_Click;
            runSelectButtons.Children.Add(btnDeselectAllRun);

            stackPanelCboVehicleGroupSelect = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, 4) };
            DockPanel.SetDock(stackPanelCboVehicleGroupSelect, Dock.Top);
            runSelect.Children.Add(stackPanelCboVehicleGroupSelect);
            stackPanelCboVehicleGroupSelect.Children.Add(new TextBlock { Text = "Vehicle groups:", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 4, 0) });
            // FindResource throws when the key is not found, so VehicleGroupItemTemplate must
            // exist in the page's resources or an ancestor's before this runs.
            cboVehicGroup = new ComboBox { Width = 200, ItemTemplate = (DataTemplate)FindResource("VehicleGroupItemTemplate") };
            stackPanelCboVehicleGroupSelect.Children.Add(cboVehicGroup);

            dataGridRunSelect = NewDataGrid();
            // This grid overrides the read-only default from NewDataGrid, so its Select boxes can
            // be ticked.
            dataGridRunSelect.IsReadOnly = false;
            // With PropertyChanged, ticking a box writes Selected to the row's item at once,
            // instead of waiting for the row edit to be committed.
            dataGridRunSelect.Columns.Add(new DataGridCheckBoxColumn { Header = "Select", Binding = new Binding("Selected") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged } });
            dataGridRunSelect.Columns.Add(TextColumn("Run", "Run.RunName"));
            // This grid is the DockPanel's last child and sets no dock, so it fills the space left
            // below the filters, buttons and group picker.
            runSelect.Children.Add(dataGridRunSelect);

            // unscheduled trips
            UnscheduledGrid = new Grid { Margin = new Thickness(2) };
            // The unscheduled area takes row 1, column 1, the right half under the bar.
            Grid.SetRow(UnscheduledGrid, 1);
            Grid.SetColumn(UnscheduledGrid, 1);
            gridMain.Children.Add(UnscheduledGrid);
            gridRerouteControl = new Grid { Visibility = Visibility.Collapsed };
            gridRerouteControl.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridRerouteControl.RowDefinitions.Add(new RowDefinition());
            // gridRerouteControl and tabControlUnSch share UnscheduledGrid's one cell, and the tab
            // control, added later, draws above it.
            UnscheduledGrid.Children.Add(gridRerouteControl);
            tabControlUnSch = new TabControl();
            tabControlUnSch.SelectionChanged += tabControlUnSch_SelectionChanged;
            UnscheduledGrid.Children.Add(tabControlUnSch);

            Grid unschTab = new Grid();
            unschTab.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            unschTab.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The Unscheduled tab has three rows: the button bar, the trips-added control, and a
            // last row that fills the rest.
            unschTab.RowDefinitions.Add(new RowDefinition());
            tabControlUnSch.Items.Add(new TabItem { Header = "Unscheduled", Content = unschTab });

            StackPanel unschBar = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 2, 0, 2) };
            unschTab.Children.Add(unschBar);
            Button btnFilter = HoverButton("Filter");
            btnFilter.Click += btnFilter_Click;
            unschBar.Children.Add(btnFilter);
            Button btnUnSchDataGridLayout = HoverButton("Columns");
            btnUnSchDataGridLayout.Click += btnUnSchDataGridLayout_Click;
            unschBar.Children.Add(btnUnSchDataGridLayout);
            stackPanelDisplayWillCall = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(6, 0, 0, 0) };
            unschBar.Children.Add(stackPanelDisplayWillCall);
            checkBoxDisplayWillCall = new CheckBox { Content = "Will calls", VerticalAlignment = VerticalAlignment.Center };
            checkBoxDisplayWillCall.Checked += checkBoxDisplayWillCall_Checked;
            checkBoxDisplayWillCall.Unchecked += checkBoxDisplayWillCall_Unchecked;
            stackPanelDisplayWillCall.Children.Add(checkBoxDisplayWillCall);
            textBlockNumWillCall = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 0, 0) };
            stackPanelDisplayWillCall.Children.Add(textBlockNumWillCall);

            _ucTripsAddedUserControl = new TripsAddedUserControl();
            Grid.SetRow(_ucTripsAddedUserControl, 1);
            unschTab.Children.Add(_ucTripsAddedUserControl);

            // The trip filter and dgUnSch both take row 2, and dgUnSch is added later, so it draws
            // over the filter grid whenever both are visible.
            gridTripFilter = new Grid { Visibility = Visibility.Collapsed };
            Grid.SetRow(gridTripFilter, 2);
            unschTab.Children.Add(gridTripFilter);
            _ucTripFilter = new TripFilterControl();
            _ucTripFilter.Loaded += _ucTripFilterLoaded;
            gridTripFilter.Children.Add(_ucTripFilter);

            dgUnSch = NewDataGrid();
            dgUnSch.Name = "dgUnSch";
            dgUnSch.Sorting += dgUnSch_Sorting;
            dgUnSch.Columns.Add(TemplateColumn(string.Empty, "UnschButtonsCellTemplate"));
            DataGridTemplateColumn patientColumn = TemplateColumn("Patient", "UnschPatientCellTemplate");
            // A template column has no binding to sort by, so SortMemberPath gives the path that a
            // header click sorts on; without it the column cannot be sorted this way.
            patientColumn.SortMemberPath = "TripCustomer.NameSummary";
            dgUnSch.Columns.Add(patientColumn);
            // The t format is the culture's short time; under en-US a 14:30 NoSoonerThan shows as
            // 2:30 PM.
            dgUnSch.Columns.Add(TextColumn("PU Time", "PickupEvent.NoSoonerThan", "t"));
            dgUnSch.Columns.Add(TextColumn("Apt Time", "DropoffEvent.NoLaterThan", "t"));
            dgUnSch.Columns.Add(TextColumn("Pickup Address", "PickupEvent.EventLocation.AddressSummary"));
            dgUnSch.Columns.Add(TextColumn("Dropoff Address", "DropoffEvent.EventLocation.AddressSummary"));
            dgUnSch.Columns.Add(TextColumn("Space", "PickupEvent.SpaceType"));
            // The column is kept in a field, unlike the other columns, and its sort path is the
            // bound item's NotificationStatus.
            notificationStatusColumn = TemplateColumn("Notification Status", "NotificationStatusCellTemplate");
            notificationStatusColumn.SortMemberPath = "NotificationStatus";
            dgUnSch.Columns.Add(notificationStatusColumn);
            Grid.SetRow(dgUnSch, 2);
            unschTab.Children.Add(dgUnSch);

            #endregion

            #region schedule view: the schedule control

            gridSchedule = new Grid { Visibility = Visibility.Collapsed };
            LayoutRoot.Children.Add(gridSchedule);
            // gridSchControl is added empty; nothing in this method fills it.
            gridSchControl = new Grid();
            gridSchedule.Children.Add(gridSchControl);

            #endregion

            #region messages of the selected run

            gridMessages = new Grid { Visibility = Visibility.Collapsed };
            // The storyboard starts each time gridMessages turns visible, including when an
            // ancestor turns visible, and never when it is hidden. Passing gridMessages as the
            // containing object lets the storyboard find the elements it targets inside that grid.
            gridMessages.IsVisibleChanged += (s, e) => { if (gridMessages.IsVisible) ((Storyboard)Resources["StoryboardMessages"]).Begin(gridMessages); };
            // Star rows split the height two to one: at 900 pixels high, the top row gets 600 and
            // the bottom row 300.
            gridMessages.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            gridMessages.RowDefinitions.Add(new RowDefinition());
            LayoutRoot.Children.Add(gridMessages);

            gridSubMsg1 = new Grid();
            // The run detail column is a fixed 360 pixels and is kept in a field; the second
            // column takes the remaining width.
            colRunDetailGrid = new ColumnDefinition { Width = new GridLength(360) };
            gridSubMsg1.ColumnDefinitions.Add(colRunDetailGrid);
            gridSubMsg1.ColumnDefinitions.Add(new ColumnDefinition());
            gridSubMsg1.RowDefinitions.Add(new RowDefinition());
            gridSubMsg1.RowDefinitions.Add(new RowDefinition());
            gridMessages.Children.Add(gridSubMsg1);
            ucRunActivity = new RunActivityControl();
            ucRunActivity.Loaded += ucRunActivity_Loaded;
            // The run activity control spans both rows of column 0; incoming messages fill the top
            // of column 1 and the map fills the bottom.
            Grid.SetRowSpan(ucRunActivity, 2);
            gridSubMsg1.Children.Add(ucRunActivity);
            dgIncomingMessages = NewDataGrid();
            dgIncomingMessages.Columns.Add(TemplateColumn(string.Empty, "IncomingMessageButtonsCellTemplate"));
            // The g format is the culture's short date and short time together.
            dgIncomingMessages.Columns.Add(TextColumn("Received", "MessageDateTime", "g"));
            dgIncomingMessages.Columns.Add(TextColumn("Message", "MessageText"));
            dgIncomingMessages.Columns.Add(TextColumn("Acknowledged By", "AcknowledgedBy"));
            Grid.SetColumn(dgIncomingMessages, 1);
            gridSubMsg1.Children.Add(dgIncomingMessages);
            myMapDetail = new NavigableMap();
            Grid.SetRow(myMapDetail, 1);
            Grid.SetColumn(myMapDetail, 1);
            gridSubMsg1.Children.Add(myMapDetail);

            gridSubMsg2 = new Grid();
            // The sent messages take row 1 of gridMessages, the lower third, and span its full
            // width.
            Grid.SetRow(gridSubMsg2, 1);
            gridMessages.Children.Add(gridSubMsg2);
            dgSentMessages = NewDataGrid();
            dgSentMessages.Columns.Add(TextColumn("Sent", "MessageDateTime", "g"));
            dgSentMessages.Columns.Add(TextColumn("Message", "MessageText"));
            dgSentMessages.Columns.Add(TextColumn("Sent By", "CreBy"));
            dgSentMessages.Columns.Add(TextColumn("Acknowledged", "AcknowlegedDateTime", "g"));
            gridSubMsg2.Children.Add(dgSentMessages);

            #endregion

            #region map overview

            // No Visibility is set here, so the map overview is the one layer showing when the
            // page is first built.
            griMapOverView = new Grid();
            // Three rows: the button bar, the vehicle counts, and the tab control, which takes the
            // remaining height.
            griMapOverView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            griMapOverView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            griMapOverView.RowDefinitions.Add(new RowDefinition());
            LayoutRoot.Children.Add(griMapOverView);

            WrapPanel overviewBar = new WrapPanel { Margin = new Thickness(4) };
            griMapOverView.Children.Add(overviewBar);
            btnBackFromMapOverView = HoverButton("Back");
            btnBackFromMapOverView.Click += btnBackFromMapOverView_Click;
            overviewBar.Children.Add(btnBackFromMapOverView);
            checkBoxShowWillCalMapOverview = new CheckBox { Content = "Will calls", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 0, 0) };
            checkBoxShowWillCalMapOverview.Checked += checkBoxShowWillCalMapOverview_Checked;
            checkBoxShowWillCalMapOverview.Unchecked += checkBoxShowWillCalMapOverview_Unchecked;
            overviewBar.Children.Add(checkBoxShowWillCalMapOverview);
            checkBoxShowTrafficIncidents = new CheckBox { Content = "Traffic incidents", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 0, 0) };
            checkBoxShowTrafficIncidents.Checked += checkBoxShowTrafficIncidents_Checked;
            checkBoxShowTrafficIncidents.Unchecked += checkBoxShowTrafficIncidents_Unchecked;
            overviewBar.Children.Add(checkBoxShowTrafficIncidents);
            // The severity boxes sit in a collapsed panel and start unticked, so their handlers do
            // not run at build time.
            stackPanelIncidentSeverity = new StackPanel { Orientation = Orientation.Horizontal, Visibility = Visibility.Collapsed };
            overviewBar.Children.Add(stackPanelIncidentSeverity);
            checkBoxShowMinor = new CheckBox { Content = "Minor", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 0, 0) };
            checkBoxShowMinor.Checked += checkBoxShowMinor_Checked;
            checkBoxShowMinor.Unchecked += checkBoxShowMinor_Unchecked;
            stackPanelIncidentSeverity.Children.Add(checkBoxShowMinor);
            checkBoxShowModerate = new CheckBox { Content = "Moderate", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 0, 0) };
            checkBoxShowModerate.Checked += checkBoxShowModerate_Checked;
            checkBoxShowModerate.Unchecked += checkBoxShowModerate_Unchecked;
            stackPanelIncidentSeverity.Children.Add(checkBoxShowModerate);
            checkBoxShowSerious = new CheckBox { Content = "Serious", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 0, 0) };
            checkBoxShowSerious.Checked += checkBoxShowSerious_Checked;
            checkBoxShowSerious.Unchecked += checkBoxShowSerious_Unchecked;
            stackPanelIncidentSeverity.Children.Add(checkBoxShowSerious);
            tbRight1 = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(12, 0, 0, 0) };
            // This shares btnRefresh_Click1 with tbRight on the main view.
            tbRight1.MouseLeftButtonUp += btnRefresh_Click1;
            overviewBar.Children.Add(tbRight1);

            // vehicle counts; clicking a status label includes or excludes that status
            WrapPanel counts = new WrapPanel { Margin = new Thickness(4, 0, 4, 4) };
            Grid.SetRow(counts, 1);
            griMapOverView.Children.Add(counts);
            counts.Children.Add(new TextBlock { Text = "Vehicles:", Margin = new Thickness(0, 0, 4, 0) });
            // CountTextBlock and StatusTextBlock append to the panel as they are called, so the
            // call order makes each bold count follow the label before it.
            tbOverviewNumVehic = CountTextBlock(counts);
            tbClear = StatusTextBlock("Clear:", counts);
            tbClear.MouseLeftButtonUp += tbClear_Click;
            tbOverviewNumVehicClear = CountTextBlock(counts);
            tbLoaded = StatusTextBlock("Loaded:", counts);
            tbLoaded.MouseLeftButtonUp += tbLoaded_Click;
            tbOverviewNumVehicLoaded = CountTextBlock(counts);
            tbEnRoute = StatusTextBlock("En Route:", counts);
            tbEnRoute.MouseLeftButtonUp += tbEnRoute_Click;
            tbOverviewNumEnRoute = CountTextBlock(counts);
            tbOnBreak = StatusTextBlock("On Break:", counts);
            tbOnBreak.MouseLeftButtonUp += tbOnBreak_MouseClick;
            tbOverviewNumVehicOnBreak = CountTextBlock(counts);
            tbOffLine = StatusTextBlock("Off Line:", counts);
            tbOffLine.MouseLeftButtonUp += tbOffLine_Click;
            tbOverviewNumVehicOffLine = CountTextBlock(counts);
            // The traffic incident label and its count both start collapsed, unlike the vehicle
            // counts.
            tbTrafficIncidents = new TextBlock { Text = "Traffic Incidents:", Visibility = Visibility.Collapsed, Margin = new Thickness(8, 0, 4, 0) };
            counts.Children.Add(tbTrafficIncidents);
            tbOverviewTrafficIncidents = CountTextBlock(counts);
            tbOverviewTrafficIncidents.Visibility = Visibility.Collapsed;

            tabControlOverview = new TabControl();
            tabControlOverview.SelectionChanged += tabControlOverview_SelectionChanged;
            Grid.SetRow(tabControlOverview, 2);
            griMapOverView.Children.Add(tabControlOverview);

            // tab 0: the map, with the incident ledger in a menu on its right
            Grid mapTab = new Grid();
            mapTab.ColumnDefinitions.Add(new ColumnDefinition());
            // The Auto column is only as wide as the right menu, so collapsing pnlRightMenu gives
            // that width back to the map.
            mapTab.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            tabControlOverview.Items.Add(new TabItem { Header = "Map", Content = mapTab });
            mapOverView = new NavigableMap();
            mapTab.Children.Add(mapOverView);
            StackPanel rightMenu = new StackPanel { Orientation = Orientation.Horizontal };
            Grid.SetColumn(rightMenu, 1);
            mapTab.Children.Add(rightMenu);
            btnRightMenuHide = HoverButton(">");
            btnRightMenuHide.VerticalAlignment = VerticalAlignment.Top;
            btnRightMenuHide.Click += btnRightMenuHide_Click;
            rightMenu.Children.Add(btnRightMenuHide);
            btnRightMenuShow = HoverButton("<");
            btnRightMenuShow.VerticalAlignment = VerticalAlignment.Top;
            // Hidden, unlike Collapsed, keeps the button's space in the layout, so the menu strip
            // does not change width when the show button appears or goes away.
            btnRightMenuShow.Visibility = Visibility.Hidden;
            btnRightMenuShow.Click += btnRightMenuShow_Click;
            rightMenu.Children.Add(btnRightMenuShow);
            // The ledger panel starts collapsed, and its grid is fixed at 320 pixels wide whenever
            // the panel is shown.
            pnlRightMenu = new StackPanel { Width = 320, Visibility = Visibility.Collapsed };
            rightMenu.Children.Add(pnlRightMenu);
            dgIncidentLedger = NewDataGrid();
            dgIncidentLedger.MouseLeftButtonUp += dgIncidentLedger_MouseLeftButtonUp;
            dgIncidentLedger.Columns.Add(TextColumn("Severity", "Severity"));
            dgIncidentLedger.Columns.Add(TextColumn("Type", "IncidentType"));
            dgIncidentLedger.Columns.Add(TextColumn("Description", "Description"));
            pnlRightMenu.Children.Add(dgIncidentLedger);

            // tab 1: every event of the day
            DockPanel eventsTab = new DockPanel();
            tabControlOverview.Items.Add(new TabItem { Header = "Events", Content = eventsTab });
            StackPanel eventsBar = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            DockPanel.SetDock(eventsBar, Dock.Top);
            eventsTab.Children.Add(eventsBar);
            textBlockOverviewEvents = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            eventsBar.Children.Add(textBlockOverviewEvents);
            checkBoxAllEVentsShowUnperformed = new CheckBox { Content = "Show performed", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8, 0, 0, 0) };
            checkBoxAllEVentsShowUnperformed.Checked += checkBoxAllEVentsShowUnperformed_Checked;
            checkBoxAllEVentsShowUnperformed.Unchecked += checkBoxAllEVentsShowUnperformed_Unchecked;
            eventsBar.Children.Add(checkBoxAllEVentsShowUnperformed);
            checkBoxShowPullOutPullIn = new CheckBox { Content = "Pull out/in", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8, 0, 0, 0) };
            checkBoxShowPullOutPullIn.Checked += CheckBoxShowPullOutPullIn_Checked;
            checkBoxShowPullOutPullIn.Unchecked += CheckBoxShowPullOutPullIn_Unchecked;
            eventsBar.Children.Add(checkBoxShowPullOutPullIn);
            checkBoxShowLatePickups = new CheckBox { Content = "Late pickups only", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8, 0, 0, 0) };
            checkBoxShowLatePickups.Checked += CheckBoxShowLatePickups_Checked;
            checkBoxShowLatePickups.Unchecked += CheckBoxShowLatePickups_Unchecked;
            eventsBar.Children.Add(checkBoxShowLatePickups);
            Button btnDataGridAllEventsProp = HoverButton("Columns");
            btnDataGridAllEventsProp.Click += btnDataGridAllEventsProp_Click;
            eventsBar.Children.Add(btnDataGridAllEventsProp);
            dataGridAllEvents = NewDataGrid();
            dataGridAllEvents.Name = "dataGridAllEvents";
            dataGridAllEvents.Columns.Add(TemplateColumn("Run", "AllEventsRunCellTemplate"));
            dataGridAllEvents.Columns.Add(TemplateColumn("Event", "AllEventsEventCellTemplate"));
            dataGridAllEvents.Columns.Add(TextColumn("Address", "Event.EventLocation.AddressSummary"));
            dataGridAllEvents.Columns.Add(TextColumn("Req", "Event.ReqTime", "t"));
            dataGridAllEvents.Columns.Add(TextColumn("ETA", "Event.ETA", "t"));
            dataGridAllEvents.Columns.Add(TextColumn("Arrive", "Event.ArriveDateTime", "t"));
            dataGridAllEvents.Columns.Add(TextColumn("Perform", "Event.PerformDateTime", "t"));
            // As the DockPanel's last child, the events grid fills everything below the events
            // bar.
            eventsTab.Children.Add(dataGridAllEvents);

            #endregion

            #region waiting and page messages

            // The overlay's background is black with alpha 0x40, about a quarter opaque. Because
            // it has a brush, it takes mouse hits, so while it is visible, clicks do not reach the
            // views under it.
            gridWait = new Grid { Visibility = Visibility.Collapsed, Background = new SolidColorBrush(Color.FromArgb(0x40, 0, 0, 0)) };
            LayoutRoot.Children.Add(gridWait);
            border = new Border { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Padding = new Thickness(16), Background = Brushes.White };
            gridWait.Children.Add(border);
            indicatorWait = new WaitIndicator();
            border.Child = indicatorWait;

            // Added last, the page message draws over every layer, the wait overlay included, and
            // it sits along the bottom edge.
            _pageMsgUserControl = new PageMsgUserControl { VerticalAlignment = VerticalAlignment.Bottom };
            LayoutRoot.Children.Add(_pageMsgUserControl);

            #endregion
        }

        private Button HoverButton(string content)
        {
            // Every hover button gets the same small side margin and the same MouseEnter and
            // MouseLeave handlers; the caller attaches the Click handler.
            Button b = new Button { Content = content, Margin = new Thickness(2, 0, 2, 0) };
            b.MouseEnter += btn_MouseEnter;
            b.MouseLeave += btn_MouseLeave;
            return b;
        }

        /// <summary>
        /// The run status filters start checked, so every run shows until one is excluded.
        /// </summary>
        private static CheckBox IncludeCheckBox(string content, Panel parent)
        {
            CheckBox cb = new CheckBox { Content = content, IsChecked = true, Margin = new Thickness(0, 0, 8, 0) };
            parent.Children.Add(cb);
            return cb;
        }

        private TextBlock StatusTextBlock(string text, Panel parent)
        {
            // Status labels share the tb_MouseEnter and tb_MouseLeave handlers, and the caller
            // attaches each label's own click handler.
            TextBlock tb = new TextBlock { Text = text, Margin = new Thickness(8, 0, 4, 0) };
            tb.MouseEnter += tb_MouseEnter;
            tb.MouseLeave += tb_MouseLeave;
            parent.Children.Add(tb);
            return tb;
        }

        private static TextBlock CountTextBlock(Panel parent)
        {
            TextBlock tb = new TextBlock { FontWeight = FontWeights.Bold };
            parent.Children.Add(tb);
            return tb;
        }

        private static DataGrid NewDataGrid()
        {
            // With AutoGenerateColumns off, only the columns added here appear. CanUserAddRows off
            // removes the blank new-item row, and read-only is the default that dataGridRunSelect
            // alone overrides.
            return new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, IsReadOnly = true };
        }

        private static DataGridTextColumn TextColumn(string header, string path, string format = null)
        {
            // With a null format the value shows as its plain string; a format such as t applies
            // only to this column.
            return new DataGridTextColumn { Header = header, Binding = new Binding(path) { StringFormat = format } };
        }

        private DataGridTemplateColumn TemplateColumn(string header, string templateKey)
        {
            // The template is looked up by key in the page's resources and then up the element
            // tree; a missing key makes FindResource throw during the build.
            return new DataGridTemplateColumn { Header = header, CellTemplate = (DataTemplate)FindResource(templateKey) };
        }
    }
}
