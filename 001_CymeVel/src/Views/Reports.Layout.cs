/*
 * Builds the Reports page's visual tree in code. ArrangeLayout sets captions and radio group names
 * on controls the page holds in fields, then nests them into grids, stack panels, dock panels and
 * tab controls through the small Layout helpers. Last, it places the filters, the main tab
 * control, the progress panel and the wait panel in LayoutRoot. Each helper fills or creates one
 * container and returns it, so the calls nest as expressions and the tree reads from the inside
 * out. Storyboard targets are set only after their elements are placed, and the default radio
 * choices are checked at the very end.
 */
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CymeVel.Views
{
    /// <summary>
    /// Places the controls that InitializeLayout creates: the filters and buttons above the
    /// report tabs, the tabs (their headers are what the page's code switches on), the
    /// buttons of the handlers that no field holds, the list templates and the storyboards'
    /// targets.
    /// </summary>
    public partial class Reports : Page
    {
        /// <summary>
        /// Must run once, after every field it touches holds its control. A second call would
        /// throw: WPF will not add an element that already has a parent to a panel, and the Click
        /// and Checked handlers would also be attached twice.
        /// </summary>
        private void ArrangeLayout()
        {
            // Filters: stackPanelEmployee moves between columns 1 and 2 (see SetUI).
            Grid filters = new Grid();
            // Seven auto-width columns, one for each filter panel in row 0 (columns 0 to 6). Row 1
            // uses only columns 0, 1, 3 and 4.
            for (int i = 0; i < 7; i++)
                filters.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Two auto-height rows: the date, employee, vehicle, run, funding source and space
            // type filters on top; the customer lookup, vehicle group and trip-other filters
            // below.
            filters.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            filters.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The From label is the field textBlockFromDate, so its text is set here. The To label
            // is a new TextBlock from LayoutLabel that no field keeps.
            textBlockFromDate.Text = "From";
            LayoutFill(stackPanelFromDate, textBlockFromDate, datePickerTripSheet);
            LayoutFill(stackPanelToDate, LayoutLabel("To"), datePickerTripSheetTo);
            // A chained assignment evaluates from right to left, so all four buttons get the same
            // "All" string.
            btnSelectAllEmployee.Content = btnSelectAllFundingSource.Content = btnSelectAllVehic.Content = btnSelectAllRun.Content = "All";
            _checkBoxShowInactiveEmployees.Content = _checkBoxShowInactiveFundingSources.Content = _checkBoxShowInactiveVehicles.Content =
                _checkBoxShowInactiveRuns.Content = _checkBoxShowInactiveSpaceTypes.Content = "Show inactive";
            // Each filter panel stacks its label, its combo box and a horizontal row holding the
            // "All" button and the "Show inactive" box.
            LayoutFill(stackPanelEmployee, LayoutLabel("Employee"), cboEmployee, LayoutRow(btnSelectAllEmployee, _checkBoxShowInactiveEmployees));
            LayoutFill(stackPanelVehicle, LayoutLabel("Vehicle"), cboVehicle, LayoutRow(btnSelectAllVehic, _checkBoxShowInactiveVehicles));
            LayoutFill(stackPanelRun, LayoutLabel("Run"), cboRun, LayoutRow(btnSelectAllRun, _checkBoxShowInactiveRuns));
            LayoutFill(stackPanelFundingSource, LayoutLabel("Funding Source"), cboFundingSource, LayoutRow(btnSelectAllFundingSource, _checkBoxShowInactiveFundingSources));
            // Space Type gets only the "Show inactive" box and no "All" button.
            LayoutFill(stackPanelSpaceType, LayoutLabel("Space Type"), cboSpaceType, _checkBoxShowInactiveSpaceTypes);
            LayoutFill(stackaPanelVehicleGroup, LayoutLabel("Vehicle Group"), cboVehicleGroup);
            // The vehicle group panel is placed in the grid but collapsed, so it takes no space
            // until its Visibility is changed.
            stackaPanelVehicleGroup.Visibility = Visibility.Collapsed;
            radioOther.Content = "AN";
            radioOther1.Content = "PCS";
            // The shared group name makes AN and PCS mutually exclusive, apart from the other
            // radio groups on the page.
            radioOther.GroupName = radioOther1.GroupName = "TripOther";
            LayoutFill(stackPanelTripOther, LayoutRow(radioOther, radioOther1), cboOther);
            LayoutCell(filters, stackPanelFromDate, 0, 0);
            LayoutCell(filters, stackPanelToDate, 0, 1);
            LayoutCell(filters, stackPanelEmployee, 0, 2);
            LayoutCell(filters, stackPanelVehicle, 0, 3);
            LayoutCell(filters, stackPanelRun, 0, 4);
            LayoutCell(filters, stackPanelFundingSource, 0, 5);
            LayoutCell(filters, stackPanelSpaceType, 0, 6);
            // The customer lookup spans columns 0 and 1 of row 1, under the From and To date
            // panels.
            LayoutCell(filters, custLookupControl, 1, 0);
            Grid.SetColumnSpan(custLookupControl, 2);
            LayoutCell(filters, stackaPanelVehicleGroup, 1, 3);
            LayoutCell(filters, stackPanelTripOther, 1, 4);

            // Each filter item shows as a check box bound two-way to the item's Selected, with
            // text from a nested path such as FundingSource.Name. The items must therefore expose
            // both Selected and that nested object.
            cboFundingSource.ItemTemplate = LayoutCheckTemplate("FundingSource.Name");
            cboVehicle.ItemTemplate = LayoutCheckTemplate("Vehicle.Name");
            cboEmployee.ItemTemplate = LayoutCheckTemplate("Employee.NameSummary");
            cboRun.ItemTemplate = LayoutCheckTemplate("Run.Name");
            cboSpaceType.ItemTemplate = LayoutCheckTemplate("SpaceType.SpaceType");
            cboVehicleGroup.ItemTemplate = LayoutCheckTemplate("VehicleGroup.Name");
            cboOther.ItemTemplate = LayoutCheckTemplate("TripOther.Value");
            // Both custom report combos share one template from the page resources. FindResource
            // throws if that key is missing.
            cboCustomReports.ItemTemplate = cboCustomReportsBilling.ItemTemplate = (DataTemplate)FindResource("TripSheetDefItemTemplate");

            btnGetData.Content = "Get Data";
            btnPrintTripSheets.Content = "Print";

            // Trip sheet tab: custom sheets, the broker (standard) sheets and the preview, which
            // must stay the last tab.
            checkBoxDisplayUnscheduledTrips.Content = "Display unscheduled trips";
            btnAddNewCustomTripSheet.Content = "New Custom Trip Sheet";
            // TripSheetDisplayTool.ConfigureDataGrid keeps the export grids' column 0 and puts the
            // sheet definition's columns after it; nothing fills column 0, so it is hidden.
            foreach (DataGrid exportGrid in new[] { dataGridExportCustom, dataGridExportStandard })
            {
                // With auto-generation off, only the hidden column added next and the columns
                // added later appear.
                exportGrid.AutoGenerateColumns = false;
                exportGrid.Columns.Add(new DataGridTextColumn { Visibility = Visibility.Collapsed });
            }
            // dataGrid1 is used as a panel here. It receives the row with the unscheduled-trips
            // box and its Excel export button.
            LayoutFill(dataGrid1, LayoutRow(checkBoxDisplayUnscheduledTrips, LayoutButton("Excel Export", btnExcelExportCustomDatagrid_Click)));
            scrollViewer1.Content = stackPanelScroll;
            // The custom sheet area has two inner tabs: the scrolling sheets, and a grid tab with
            // dataGrid1 docked above the custom export grid.
            TabControl customTabs = LayoutTabs(LayoutTab(new TabItem(), "Sheets", scrollViewer1), LayoutTab(new TabItem(), "Grid", LayoutDock(dataGrid1, dataGridExportCustom)));

            radioLogistiCareStandard.Content = "Standard";
            radioLogistiCareAZ.Content = "Arizona";
            radioLogistiCareVA.Content = "Virginia";
            radioLogistiCareMA.Content = "Maine";
            radioAHCCCS.Content = "AHCCCS";
            radioAHCCCSNew.Content = "AHCCCS 2";
            radioLogistiCareRI.Content = "Rhode Island";
            radioHICF1500.Content = "CMS-1500";
            radio295.Content = "295";
            radio296.Content = "296";
            radiMTMTX.Content = "MTM Texas";
            radioSETrans.Content = "Southeastrans";
            radioParatransitPTS.Content = "Paratransit PTS";
            radioAccess2Care.Content = "Access2Care";
            WrapPanel styles = new WrapPanel();
            // All fourteen style radios share the group TripSheetStyle, so at most one sheet style
            // is checked. They are added straight to the wrap panel, so they get only the 8-pixel
            // right margin and not LayoutFill's margin of 2.
            foreach (RadioButton radio in new[] { radioLogistiCareStandard, radioLogistiCareAZ, radioLogistiCareVA, radioLogistiCareMA, radioAHCCCS, radioAHCCCSNew,
                radioLogistiCareRI, radioHICF1500, radio295, radio296, radiMTMTX, radioSETrans, radioParatransitPTS, radioAccess2Care })
            {
                radio.GroupName = "TripSheetStyle";
                radio.Margin = new Thickness(0, 0, 8, 0);
                styles.Children.Add(radio);
            }
            scrollViewerLogisticare.Content = stackPanelLogisticareScroll;
            // Like the custom area, the standard area has Sheets and Grid tabs, but here the
            // export button is docked above the standard export grid.
            TabControl standardTabs = LayoutTabs(LayoutTab(new TabItem(), "Sheets", scrollViewerLogisticare),
                LayoutTab(new TabItem(), "Grid", LayoutDock(LayoutButton("Excel Export", btnExcelExportStandardTripSheet_Click), dataGridExportStandard)));

            checkBoxIncludeCanceled.Content = "Include canceled";
            checkBoxIncludeUnscheduled.Content = "Include unscheduled";
            checkBoxOnlyCanceled.Content = "Only canceled";
            checkBoxIncludeDryRun.Content = "Include dry runs";
            checkBoxOnlyDryRun.Content = "Only dry runs";
            _btnCallTheCarExport.Content = "CallTheCar";
            _btnMTSExport.Content = "MTS";
            _btnMTMExport.Content = "MTM";
            _btnMTMLinkExport.Content = "MTM Link";
            _btnWellTransExport.Content = "WellTrans";
            _btnTNCarriersExport.Content = "TN Carriers";
            // Two rows above the trip grid: the trip count with the cancel, unscheduled and
            // dry-run filters, then the export buttons. The MTM Beta button exists only here and
            // is wired by LayoutButton.
            StackPanel tripGridTop = LayoutColumn(
                LayoutRow(textBlockTripCount, checkBoxIncludeCanceled, checkBoxIncludeUnscheduled, checkBoxOnlyCanceled, checkBoxIncludeDryRun, checkBoxOnlyDryRun),
                LayoutRow(LayoutButton("Excel Export", btnExcelExportTripSheet_Click_1), _btnCallTheCarExport, _btnMTSExport, _btnMTMExport,
                    LayoutButton("MTM Beta", _btnMTMBetaExport_Click), _btnMTMLinkExport, _btnWellTransExport, _btnTNCarriersExport));

            scrollViewerPreview.Content = stackPanelScrollPreview;
            // Fills the existing tabControlTripSheet rather than creating a new one, so code
            // holding that field sees these four tabs.
            LayoutTab(tabItemTripSheet, "Trip Sheet", LayoutTabs(tabControlTripSheet,
                LayoutTab(new TabItem(), "Custom", LayoutDock(LayoutRow(cboCustomReports, btnAddNewCustomTripSheet), customTabs)),
                LayoutTab(new TabItem(), "Standard", LayoutDock(LayoutColumn(styles, ucVallenexHeader), standardTabs)),
                LayoutTab(new TabItem(), "Trips", LayoutDock(tripGridTop, dataGridTripSheet)),
                LayoutTab(new TabItem(), "Preview", scrollViewerPreview)));

            LayoutTab(tabItemChangeLog, "Login History", dataGridLoginLog);

            // Billing tab: trips (charges and billing history) or run charges.
            radioTrips.Content = "Trips";
            radioChargeTypeRun.Content = "Runs";
            // One group makes Trips and Runs exclusive.
            radioTrips.GroupName = radioChargeTypeRun.GroupName = "BillingType";
            // The handlers are attached in code, so every change of the billing type from here on
            // runs them.
            radioChargeTypeRun.Checked += radioBillingRuns_Checked;
            radioChargeTypeRun.Unchecked += radioBillingRuns_Unchecked;
            radioRunHour.Content = "Per hour";
            radioRunMile.Content = "Per mile";
            // Per hour and per mile form their own group, and so do estimated and actual times, so
            // one choice of each can be checked at the same time.
            radioRunHour.GroupName = radioRunMile.GroupName = "RunChargeType";
            checkBoxRunBillingJustRecurring.Content = "Just recurring";
            checkBoxOneRowPerCapEvent.Content = "One row per capacity event";
            checkBoxJustPerformed.Content = "Just performed";
            radioUseEstimatedTimes.Content = "Estimated times";
            radioUseActualTimes.Content = "Actual times";
            radioUseEstimatedTimes.GroupName = radioUseActualTimes.GroupName = "BillingTimes";
            // LayoutFill gives each of the seven controls a margin of 2. The next line turns the
            // panel horizontal, so they sit in a single row.
            LayoutFill(stackPanelRunChargeType, radioRunHour, radioRunMile, radioUseEstimatedTimes, radioUseActualTimes, checkBoxRunBillingJustRecurring,
                checkBoxOneRowPerCapEvent, checkBoxJustPerformed);
            stackPanelRunChargeType.Orientation = Orientation.Horizontal;
            // The run billing tab control gets a Runs tab and a Legs tab, one data grid each.
            LayoutTabs(tabControlBillingRuns, LayoutTab(new TabItem(), "Runs", dgBillingRuns), LayoutTab(new TabItem(), "Legs", dgBillingRunsLegs));

            checkBoxBillingIncludeCancel.Content = "Include canceled";
            checkBoxBillingIncludeDriverCancel.Content = "Include driver canceled";
            checkBoxBillingIncludeNonPerformed.Content = "Include non-performed";
            _btnZalvoLiaExport.Content = "ZalvoLia";
            _btnQuickBooksExport.Content = "QuickBooks";
            _btnZollExport.Content = "Zoll";
            _btnNemsisExport.Content = "NEMSIS";
            checkBoxIncludePrivateComment.Content = "Include private comment";
            btnAddNewCustomBillingReport.Content = "New Custom Billing Sheet";
            scrollViewer2.Content = stackPanelBilling;
            scrollViewerBillingPreview.Content = stackPanelScrollBillingPreview;
            // The trip billing tab control gets Charges, Billing History, Billing Sheets and
            // Preview. Only the Billing History tab is a field.
            LayoutTabs(tabControlBillingTrips,
                LayoutTab(new TabItem(), "Charges", LayoutDock(LayoutColumn(
                    LayoutRow(textBlockBillingInfo, checkBoxBillingIncludeCancel, checkBoxBillingIncludeDriverCancel, checkBoxBillingIncludeNonPerformed),
                    LayoutRow(LayoutButton("Excel Export", btnExcelExportBillingTripSheet_Click), _btnZalvoLiaExport, _btnQuickBooksExport, _btnZollExport, _btnNemsisExport)),
                    dataGridTripBilling)),
                LayoutTab(tabItemBillingHistory, "Billing History", LayoutDock(LayoutButton("Excel Export", btnExcelExportBillingHistory_Click), dataGridTripBillingHistory)),
                LayoutTab(new TabItem(), "Billing Sheets", LayoutDock(LayoutRow(cboCustomReportsBilling, btnAddNewCustomBillingReport, checkBoxIncludePrivateComment), scrollViewer2)),
                LayoutTab(new TabItem(), "Preview", scrollViewerBillingPreview));
            // Neither billing tab control is given a row or column, so both sit in the grid's
            // single cell and overlap. The run tab control, added second, is drawn on top when
            // both are visible.
            Grid billingResults = new Grid();
            billingResults.Children.Add(tabControlBillingTrips);
            billingResults.Children.Add(tabControlBillingRuns);
            // The Billing tab docks the type and charge options and the status text above the
            // overlapped result controls.
            LayoutTab(tabItemBilling, "Billing", LayoutDock(LayoutColumn(
                LayoutRow(radioTrips, radioChargeTypeRun, stackPanelRunChargeType, LayoutButton("Excel Export Runs", btnExcelExport_Click)),
                textBlockGetDataStatus), billingResults));

            // GPS tab
            LayoutFill(stackPanelProgress, progressBar1, textBlockProgress);
            // Set after LayoutFill, which only replaces a zero margin and leaves the height alone.
            progressBar1.Height = 12;
            // GPS controls: the time range and export row with the progress panel below it, docked
            // above the GPS data grid.
            DockPanel gpsTop = LayoutDock(LayoutColumn(
                LayoutRow(LayoutLabel("From"), _timePickerGPSFromTime, LayoutLabel("To"), _timePickerGPSToTime, LayoutButton("Excel Export", btnExcelExportGPS_Click)),
                stackPanelProgress), dgGPS);
            // Two equal star-sized columns: the GPS data on the left, the map on the right.
            Grid gpsGrid = new Grid();
            gpsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            gpsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            LayoutCell(gpsGrid, gpsTop, 0, 0);
            LayoutCell(gpsGrid, mapGPS, 0, 1);
            LayoutTab(tabItemGPS, "GPS", gpsGrid);

            LayoutTab(tabItemMDCMessages, "Smartphone Messages",
                LayoutDock(LayoutButton("Excel Export", btnExcelExportSmartphoneMessages_Click), dataGridSmartphoneMessages));

            // The trip authorization tab is held only in this local, and so is the operational tab
            // below. The main tab order is set further down.
            TabItem tabItemTripAuth = LayoutTab(new TabItem(), "Trip Authorizations", LayoutTabs(
                LayoutTab(new TabItem(), "Authorizations", LayoutDock(LayoutButton("Excel Export", _btnTripAuthExcelExport_Click), _dataGridTripAuth)),
                LayoutTab(_tabItemUnauthTrips, "Unauthorized Trips", LayoutDock(LayoutButton("Excel Export", _btnUnAuthTripsExcelExport_Click), _dataGridAuthTrips))));

            // tcOperational is a field and gets two tabs. Only the Scheduling Details tab is a
            // field.
            LayoutTabs(tcOperational, LayoutTab(new TabItem(), "On Time Performance", _gridOTPControl),
                LayoutTab(tabItemSchedulingDetails, "Scheduling Details",
                    LayoutDock(LayoutButton("Excel Export", btnSchedulingDetailsExcelExport_Click), _datagridSchedulingDetails)));
            TabItem tabItemOperational = LayoutTab(new TabItem(), "Operational", tcOperational);

            // Vehicle login: the code renames column 1 of the counts and column 3 of the detail.
            radioDLByVehci.Content = "By vehicle";
            radioDLByRun.Content = "By run";
            radioDLByVehci.GroupName = radioDLByRun.GroupName = "VehicleLogin";
            radioDLByVehci.IsChecked = true;
            // LayoutColumns uses each property path as both the header and the binding, so these
            // headers read like "NumLogin" unless code changes them.
            LayoutColumns(_dataGridVehicLogin, "VehicleId", "VehicleName", "NumLogin", "DistinctDays", "DistinctDevices");
            LayoutColumns(_dataGridVehicLoginDetail, "LoginDateTime", "DriverName", "MDCID", "RunName", "EmployeeId");
            Grid loginGrid = new Grid();
            loginGrid.ColumnDefinitions.Add(new ColumnDefinition());
            loginGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // The vehicle login counts go on the left and the per-login detail on the right. Each
            // grid has its own title text and export button.
            LayoutCell(loginGrid, LayoutDock(LayoutRow(_textBlockNumLoginVehic, LayoutButton("Excel Export", btnExcelExportVehicLogin_Click)), _dataGridVehicLogin), 0, 0);
            LayoutCell(loginGrid, LayoutDock(LayoutRow(_textBlockLoginVehicName, LayoutButton("Excel Export", btnExcelExportVehicLoginDetail_Click)), _dataGridVehicLoginDetail), 0, 1);
            TabItem tabItemVehicleLogin = LayoutTab(new TabItem(), "Vehicle Login", LayoutDock(LayoutRow(radioDLByVehci, radioDLByRun), loginGrid));

            TabItem tabItemRuns = LayoutTab(new TabItem(), "Runs",
                LayoutDock(LayoutRow(_textBlockActiveRuns, LayoutButton("Excel Export", btnExcelExportActiveRuns_Click)), dataGridActiveRuns));

            // Driver and run statistics
            radioByDriverTrip.Content = "By driver";
            radioByDriverRun.Content = "By driver and run";
            radioByDriverTrip.GroupName = radioByDriverRun.GroupName = "DriverStat";
            radioByDriverTrip.IsChecked = true;
            radioPOToFirstPickupUseBuffer.Content = "Pull-out to first pickup: route summary";
            radioPOToFirstPickupUseActual.Content = "Pull-out to first pickup: actual";
            radioPOToFirstPickupUseBuffer.GroupName = radioPOToFirstPickupUseActual.GroupName = "PullOut";
            radioPOToFirstPickupUseBuffer.IsChecked = true;
            // Both buffers default to the text "30", and both boxes are 40 wide.
            textBoxPickupBuffer.Text = textBoxDropoffBuffer.Text = "30";
            textBoxPickupBuffer.Width = textBoxDropoffBuffer.Width = 40;
            // DriverStatTool.BindDataGrid names columns 9 to 34 after the space types (Col0..Col25);
            // column 0 keeps that count and shows nothing, so it is hidden.
            dgDriverStatSummary.Columns.Add(new DataGridTextColumn { Visibility = Visibility.Collapsed });
            LayoutColumns(dgDriverStatSummary, "DriverNameSummary", "VehicleNameSummary", "BillableMiles", "OdometerMiles",
                "PercentBillableMiles", "PayableHours", "TotalTrips", "NoShowTrips");
            // Adds 26 columns, each with its name as header and binding path; for example, col 3
            // gives a column headed and bound to "Col3".
            for (int col = 0; col < 26; col++)
                LayoutColumns(dgDriverStatSummary, "Col" + col);
            // The Drivers tab docks the grouping, buffer and pull-out options above four inner
            // tabs. Each inner tab has its own export button.
            TabItem tabItemDrivers = LayoutTab(new TabItem(), "Drivers", LayoutDock(
                LayoutRow(radioByDriverTrip, radioByDriverRun, LayoutLabel("Pickup buffer"), textBoxPickupBuffer, LayoutLabel("Dropoff buffer"), textBoxDropoffBuffer,
                    radioPOToFirstPickupUseBuffer, radioPOToFirstPickupUseActual),
                LayoutTabs(
                    LayoutTab(new TabItem(), "Summary", LayoutDock(LayoutButton("Excel Export", btnExcelExportDriverStatSummary_Click), dgDriverStatSummary)),
                    LayoutTab(new TabItem(), "Detail", LayoutDock(LayoutButton("Excel Export", btnExcelExportDriverStatDetail_Click), dgDriverStatDetail)),
                    LayoutTab(new TabItem(), "Runs", LayoutDock(LayoutButton("Excel Export", btnExcelExportRunStatDetail_Click), dataGridDriverRuns)),
                    LayoutTab(new TabItem(), "Run Events", LayoutDock(LayoutButton("Excel Export", btnExcelExportRunStatEvents_Click), dataGridDriverRunEvents)))));

            TabItem tabItemUnperformedRuns = LayoutTab(new TabItem(), "Unperformed Runs",
                LayoutDock(LayoutRow(textBlockUnperformedRunsSummary, LayoutButton("Excel Export", btnExcelExportUnperformedRuns_Click)), dgUnperformedRuns));

            // Time keeping: the advanced report is on the web client.
            string webClientUrl = ConfigurationManager.AppSettings["WebClientUrl"];
            if (!string.IsNullOrEmpty(webClientUrl))
                _hyperlinkTimeKeeping.NavigateUri = new Uri(webClientUrl);
            // The link text is added whether or not an address was set.
            _hyperlinkTimeKeeping.Inlines.Add("advanced Time-Keeping report");
            // The hyperlink is wrapped in a TextBlock so that it can be docked like any other
            // element.
            TextBlock timeKeepingLink = new TextBlock(_hyperlinkTimeKeeping);
            _scrollViewerTimeKeeping.Content = _stackPanelScrollTimeKeeping;
            LayoutTabs(tabControlTimeKeepingDataGrid,
                LayoutTab(new TabItem(), "Time Sheets", _scrollViewerTimeKeeping),
                LayoutTab(new TabItem(), "Time", LayoutDock(LayoutButton("Excel Export", btnExcelExportTimeKeeping_Click), dataGridTimeKeeping)),
                LayoutTab(new TabItem(), "Breaks", LayoutDock(LayoutButton("Excel Export", btnExcelExportBreakDetail_Click), dataGridBreakDetail)));
            // The time keeping link is docked above the three time keeping tabs.
            LayoutTab(tabItemTimeKeeping, "Time Keeping", LayoutDock(timeKeepingLink, tabControlTimeKeepingDataGrid));

            LayoutTab(tabItemRevenue, "Revenue", _ucRevControl);

            // Sets the order of the main tabs, left to right. Each top-level TabItem is added
            // exactly once here.
            LayoutTabs(tabControlMain, tabItemTripSheet, tabItemChangeLog, tabItemBilling, tabItemGPS, tabItemMDCMessages, tabItemTripAuth,
                tabItemOperational, tabItemVehicleLogin, tabItemRuns, tabItemDrivers, tabItemUnperformedRuns, tabItemTimeKeeping, tabItemRevenue);

            // Page: the controls, the progress panel over them and the wait panel.
            gridControls.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridControls.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridControls.RowDefinitions.Add(new RowDefinition());
            LayoutCell(gridControls, filters, 0, 0);
            LayoutCell(gridControls, LayoutRow(btnGetData, btnPrintTripSheets), 1, 0);
            LayoutCell(gridControls, tabControlMain, 2, 0);

            progressBar2.Width = 300;
            progressBar2.Height = 16;
            // The progress text sits above a bar fixed at 300 by 16.
            LayoutFill(gridProgress, LayoutColumn(textBlockProgressStatus, progressBar2));
            border.Child = gridProgress;
            border.HorizontalAlignment = HorizontalAlignment.Center;
            border.VerticalAlignment = VerticalAlignment.Center;

            // Alpha 0xCC is about 80% opaque white, so the page shows faintly through the wait
            // panel.
            borderWait.Background = new SolidColorBrush(Color.FromArgb(0xCC, 0xFF, 0xFF, 0xFF));
            borderWait.Child = LayoutColumn(textBlockIndicator, indicatorWait);
            // LayoutRoot gets no rows or columns, so all three layers share one cell. Because
            // borderWait is added last, it covers the others when visible.
            LayoutFill(LayoutRoot, gridControls, border, borderWait);

            // In both progress storyboards, child 0 animates gridProgress and child 1 animates
            // gridControls.
            LayoutTarget("StoryboardProgressFadeIn", gridProgress, gridControls);
            LayoutTarget("StoryboardProgressFadeOut", gridProgress, gridControls);
            LayoutTarget("StoryboardRunChargeTypeFadeIn", stackPanelRunChargeType);
            LayoutTarget("StoryboardRunChargeTypeFadeOut", stackPanelRunChargeType);
            LayoutTarget("StoryboardStatusFadeIn", borderWait);
            LayoutTarget("StoryboardStatusFadeOut", borderWait);

            // The defaults are checked only now, after the radio groups and the billing handlers
            // are set up.
            radioTrips.IsChecked = true;
            radioRunHour.IsChecked = true;
            radioUseEstimatedTimes.IsChecked = true;
        }

        /// <summary>
        /// Points the storyboard's animations, in order, at the given elements.
        /// </summary>
        private void LayoutTarget(string storyboardKey, params DependencyObject[] targets)
        {
            // FindResource throws if the key is missing. Children[i] throws if the storyboard has
            // fewer animations than the targets given. Extra animations keep whatever target they
            // had.
            Storyboard storyboard = (Storyboard)FindResource(storyboardKey);
            for (int i = 0; i < targets.Length; i++)
                Storyboard.SetTarget(storyboard.Children[i], targets[i]);
        }

        /// <summary>
        /// A check box bound to the item's Selected, with the text at the given path.
        /// </summary>
        private static DataTemplate LayoutCheckTemplate(string textPath)
        {
            // FrameworkElementFactory builds the template's visual tree, so every item gets its
            // own check box.
            FrameworkElementFactory check = new FrameworkElementFactory(typeof(CheckBox));
            // TwoWay, so ticking a box writes back to the item's Selected, and code that changes
            // Selected updates the box.
            check.SetBinding(ToggleButton.IsCheckedProperty, new Binding("Selected") { Mode = BindingMode.TwoWay });
            check.SetBinding(ContentControl.ContentProperty, new Binding(textPath));
            return new DataTemplate { VisualTree = check };
        }

        private static void LayoutColumns(DataGrid grid, params string[] paths)
        {
            // Turning generation off means the grid shows only the columns added here and before,
            // never one per property.
            grid.AutoGenerateColumns = false;
            foreach (string path in paths)
                grid.Columns.Add(new DataGridTextColumn { Header = path, Binding = new Binding(path) });
        }

        private static TextBlock LayoutLabel(string text)
        {
            // The 2-pixel margin is non-zero, so LayoutFill keeps it when the label is placed.
            return new TextBlock { Text = text, Margin = new Thickness(2), VerticalAlignment = VerticalAlignment.Center };
        }

        private static Button LayoutButton(string content, RoutedEventHandler click)
        {
            Button button = new Button { Content = content };
            // Handlers attached here are held by buttons that no field refers to.
            button.Click += click;
            return button;
        }

        private static void LayoutFill(Panel panel, params UIElement[] children)
        {
            foreach (UIElement child in children)
            {
                // default(Thickness) is all zeros, so only an unset margin becomes 2 and a margin
                // set earlier stays. Elements that are not FrameworkElements are added unchanged.
                if (child is FrameworkElement element && element.Margin == default(Thickness))
                    element.Margin = new Thickness(2);
                panel.Children.Add(child);
            }
        }

        private static StackPanel LayoutRow(params UIElement[] children)
        {
            // A horizontal StackPanel. Its children get LayoutFill's default margin.
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal };
            LayoutFill(row, children);
            return row;
        }

        private static StackPanel LayoutColumn(params UIElement[] children)
        {
            // StackPanel stacks vertically by default.
            StackPanel column = new StackPanel();
            LayoutFill(column, children);
            return column;
        }

        /// <summary>
        /// The top element docked above the fill element.
        /// </summary>
        private static DockPanel LayoutDock(UIElement top, UIElement fill)
        {
            DockPanel dock = new DockPanel();
            // DockPanel fills the remaining space with its last child by default, so fill is added
            // after top and takes the rest of the space.
            DockPanel.SetDock(top, Dock.Top);
            LayoutFill(dock, top, fill);
            return dock;
        }

        private static void LayoutCell(Grid grid, UIElement child, int row, int column)
        {
            // The row and column must already exist in the grid. If they do not, WPF places the
            // child in the last row or column.
            Grid.SetRow(child, row);
            Grid.SetColumn(child, column);
            LayoutFill(grid, child);
        }

        private static TabItem LayoutTab(TabItem tab, string header, object content)
        {
            // Returns the same tab, so a field's tab and a new TabItem can both be set up inside a
            // nested call.
            tab.Header = header;
            tab.Content = content;
            return tab;
        }

        private static TabControl LayoutTabs(params TabItem[] tabs)
        {
            // Creates a new control and passes it to the overload below.
            return LayoutTabs(new TabControl(), tabs);
        }

        private static TabControl LayoutTabs(TabControl tabControl, params TabItem[] tabs)
        {
            // Tabs are added in argument order, and the first one added is selected by default.
            foreach (TabItem tab in tabs)
                tabControl.Items.Add(tab);
            return tabControl;
        }
    }
}
