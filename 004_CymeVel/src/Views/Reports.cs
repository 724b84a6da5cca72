/*
 * Builds the Reports page's controls in code rather than from markup. The fields hold one instance
 * per control, and InitializeLayout creates each one and attaches its event handlers: date
 * filters, combo filters, trip sheet, billing, GPS, operational, time keeping and revenue. Every
 * field stays null until InitializeLayout runs, so it must run before any handler or other member
 * reads them. Apart from making LayoutRoot the page Content, the method sets no parents,
 * properties or layout. Several handlers are shared between controls, so one handler can be raised
 * by more than one sender.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using CymeVel.Controls;
using CymeVel.User_Controls;

namespace CymeVel.Views
{
  public partial class Reports : Page
  {
    #region Layout Elements

    /// <summary>
    /// Root grid that InitializeLayout assigns to the page Content; the other fields are only
    /// constructed there, not added under it.
    /// </summary>
    internal Grid LayoutRoot;
    internal Border border;
    internal Grid gridProgress;
    internal TextBlock textBlockProgressStatus;
    internal ProgressBar progressBar2;
    internal Grid gridControls;
    internal StackPanel stackPanelFromDate;
    internal TextBlock textBlockFromDate;
    /// <summary>
    /// Paired with datePickerTripSheetTo below; each picker has its own SelectedDateChanged
    /// handler, attached in InitializeLayout.
    /// </summary>
    internal DatePicker datePickerTripSheet;
    internal StackPanel stackPanelToDate;
    internal DatePicker datePickerTripSheetTo;
    internal StackPanel stackPanelFundingSource;
    internal ComboBox cboFundingSource;
    internal Button btnSelectAllFundingSource;
    /// <summary>
    /// Each filter block (funding source, vehicle, employee, run) follows one pattern: a ComboBox
    /// with SelectionChanged, a select-all Button with Click, and a show-inactive CheckBox with
    /// both Checked and Unchecked handlers.
    /// </summary>
    internal CheckBox _checkBoxShowInactiveFundingSources;
    internal StackPanel stackPanelVehicle;
    internal ComboBox cboVehicle;
    internal Button btnSelectAllVehic;
    internal CheckBox _checkBoxShowInactiveVehicles;
    internal StackPanel stackPanelEmployee;
    internal ComboBox cboEmployee;
    internal Button btnSelectAllEmployee;
    internal CheckBox _checkBoxShowInactiveEmployees;
    internal StackPanel stackPanelRun;
    internal ComboBox cboRun;
    internal Button btnSelectAllRun;
    internal CheckBox _checkBoxShowInactiveRuns;
    /// <summary>
    /// Customer lookup control; InitializeLayout creates it but attaches no handler to it.
    /// </summary>
    internal AutoCustLookup custLookupControl;
    internal StackPanel stackaPanelVehicleGroup;
    internal ComboBox cboVehicleGroup;
    internal StackPanel stackPanelTripOther;
    /// <summary>
    /// radioOther and radioOther1 are both wired to radioOther_Checked, so that handler runs for
    /// either button.
    /// </summary>
    internal RadioButton radioOther;
    internal RadioButton radioOther1;
    internal ComboBox cboOther;
    internal StackPanel stackPanelSpaceType;
    internal ComboBox cboSpaceType;
    internal CheckBox _checkBoxShowInactiveSpaceTypes;
    internal Button btnGetData;
    internal Button btnPrintTripSheets;
    internal TabControl tabControlMain;
    internal TabItem tabItemTripSheet;
    internal TabControl tabControlTripSheet;
    internal ScrollViewer scrollViewer1;
    internal StackPanel stackPanelScroll;
    /// <summary>
    /// Despite its name this field holds a StackPanel, and InitializeLayout creates a StackPanel
    /// for it, so code using it gets panel members, not DataGrid ones.
    /// </summary>
    internal StackPanel dataGrid1;
    internal CheckBox checkBoxDisplayUnscheduledTrips;
    internal DataGrid dataGridExportCustom;
    internal ScrollViewer scrollViewerLogisticare;
    internal StackPanel stackPanelLogisticareScroll;
    internal DataGrid dataGridExportStandard;
    internal TextBlock textBlockTripCount;
    internal CheckBox checkBoxIncludeCanceled;
    internal CheckBox checkBoxIncludeUnscheduled;
    internal CheckBox checkBoxOnlyCanceled;
    internal CheckBox checkBoxIncludeDryRun;
    internal CheckBox checkBoxOnlyDryRun;
    internal Button _btnCallTheCarExport;
    internal Button _btnMTSExport;
    internal Button _btnMTMExport;
    internal Button _btnMTMLinkExport;
    internal Button _btnWellTransExport;
    internal Button _btnTNCarriersExport;
    internal DataGrid dataGridTripSheet;
    internal Button btnAddNewCustomTripSheet;
    internal ComboBox cboCustomReports;
    internal ScrollViewer scrollViewerPreview;
    internal StackPanel stackPanelScrollPreview;
    internal RadioButton radioLogistiCareStandard;
    internal RadioButton radioLogistiCareAZ;
    internal RadioButton radioLogistiCareVA;
    internal RadioButton radioLogistiCareMA;
    internal RadioButton radioAHCCCS;
    internal RadioButton radioAHCCCSNew;
    internal RadioButton radioLogistiCareRI;
    internal RadioButton radioHICF1500;
    internal RadioButton radio295;
    internal RadioButton radio296;
    internal RadioButton radiMTMTX;
    internal RadioButton radioSETrans;
    internal RadioButton radioParatransitPTS;
    internal RadioButton radioAccess2Care;
    /// <summary>
    /// Field named ucVallenexHeader but typed and created as LogisticareHeaderControl; no events
    /// are attached to it.
    /// </summary>
    internal LogisticareHeaderControl ucVallenexHeader;
    internal TabItem tabItemChangeLog;
    internal DataGrid dataGridLoginLog;
    internal TabItem tabItemBilling;
    internal RadioButton radioTrips;
    internal RadioButton radioChargeTypeRun;
    internal StackPanel stackPanelRunChargeType;
    internal RadioButton radioRunHour;
    internal RadioButton radioRunMile;
    internal CheckBox checkBoxRunBillingJustRecurring;
    internal CheckBox checkBoxOneRowPerCapEvent;
    internal CheckBox checkBoxJustPerformed;
    internal RadioButton radioUseEstimatedTimes;
    internal RadioButton radioUseActualTimes;
    internal TextBlock textBlockGetDataStatus;
    internal TabControl tabControlBillingRuns;
    internal DataGrid dgBillingRuns;
    internal DataGrid dgBillingRunsLegs;
    internal TabControl tabControlBillingTrips;
    internal ScrollViewer scrollViewer2;
    internal StackPanel stackPanelBilling;
    internal TextBlock textBlockBillingInfo;
    internal CheckBox checkBoxBillingIncludeCancel;
    internal CheckBox checkBoxBillingIncludeDriverCancel;
    internal CheckBox checkBoxBillingIncludeNonPerformed;
    internal Button _btnZalvoLiaExport;
    internal Button _btnQuickBooksExport;
    internal Button _btnZollExport;
    internal Button _btnNemsisExport;
    internal DataGrid dataGridTripBilling;
    internal TabItem tabItemBillingHistory;
    internal DataGrid dataGridTripBillingHistory;
    internal CheckBox checkBoxIncludePrivateComment;
    internal Button btnAddNewCustomBillingReport;
    internal ComboBox cboCustomReportsBilling;
    internal ScrollViewer scrollViewerBillingPreview;
    internal StackPanel stackPanelScrollBillingPreview;
    internal TabItem tabItemGPS;
    internal StackPanel stackPanelProgress;
    internal ProgressBar progressBar1;
    internal TextBlock textBlockProgress;
    /// <summary>
    /// Time pickers from the Xceed WPF Toolkit; both share one ValueChanged handler.
    /// </summary>
    internal Xceed.Wpf.Toolkit.TimePicker _timePickerGPSFromTime;
    internal Xceed.Wpf.Toolkit.TimePicker _timePickerGPSToTime;
    internal DataGrid dgGPS;
    /// <summary>
    /// Map control shown on the GPS tab alongside dgGPS.
    /// </summary>
    internal NavigableMap mapGPS;
    internal TabItem tabItemMDCMessages;
    internal DataGrid dataGridSmartphoneMessages;
    internal DataGrid _dataGridTripAuth;
    internal TabItem _tabItemUnauthTrips;
    internal DataGrid _dataGridAuthTrips;
    internal TabControl tcOperational;
    internal Grid _gridOTPControl;
    internal TabItem tabItemSchedulingDetails;
    internal DataGrid _datagridSchedulingDetails;
    internal RadioButton radioDLByVehci;
    internal RadioButton radioDLByRun;
    internal TextBlock _textBlockNumLoginVehic;
    internal DataGrid _dataGridVehicLogin;
    internal TextBlock _textBlockLoginVehicName;
    internal DataGrid _dataGridVehicLoginDetail;
    internal TextBlock _textBlockActiveRuns;
    internal DataGrid dataGridActiveRuns;
    internal RadioButton radioByDriverTrip;
    internal RadioButton radioByDriverRun;
    internal TextBox textBoxPickupBuffer;
    internal TextBox textBoxDropoffBuffer;
    internal RadioButton radioPOToFirstPickupUseBuffer;
    internal RadioButton radioPOToFirstPickupUseActual;
    internal DataGrid dgDriverStatSummary;
    internal DataGrid dgDriverStatDetail;
    internal DataGrid dataGridDriverRuns;
    internal DataGrid dataGridDriverRunEvents;
    internal TextBlock textBlockUnperformedRunsSummary;
    internal DataGrid dgUnperformedRuns;
    internal TabItem tabItemTimeKeeping;
    /// <summary>
    /// The only layout field that is private rather than internal, so only this class can reach it.
    /// </summary>
    private Hyperlink _hyperlinkTimeKeeping;
    internal ScrollViewer _scrollViewerTimeKeeping;
    internal StackPanel _stackPanelScrollTimeKeeping;
    internal TabControl tabControlTimeKeepingDataGrid;
    internal DataGrid dataGridTimeKeeping;
    internal DataGrid dataGridBreakDetail;
    internal TabItem tabItemRevenue;
    internal SchRevenueControl _ucRevControl;
    internal Border borderWait;
    internal TextBlock textBlockIndicator;
    /// <summary>
    /// Part of the wait overlay with borderWait and textBlockIndicator; no handlers are attached to
    /// any of the three.
    /// </summary>
    internal WaitIndicator indicatorWait;

    #endregion

    #region Layout Initialization

    /// <summary>
    /// Creates every layout field and subscribes its handlers, in the order the fields are
    /// declared. Handlers are attached right after each control is constructed and before any value
    /// is assigned. As a result, any later code that sets a control's value (SelectedDate,
    /// IsChecked, SelectedItem) raises that control's handler. Calling this method twice would
    /// replace every field with a new control, and the old controls would keep their subscriptions.
    /// </summary>
    private void InitializeLayout()
    {
      LayoutRoot = new Grid();
      // Assigned before any other control is created, so the page Content is the root grid from
      // the start of construction.
      Content = LayoutRoot;
      border = new Border();
      gridProgress = new Grid();
      textBlockProgressStatus = new TextBlock();
      progressBar2 = new ProgressBar();
      gridControls = new Grid();

      // Date filters
      stackPanelFromDate = new StackPanel();
      textBlockFromDate = new TextBlock();
      datePickerTripSheet = new DatePicker();
      // Subscribed before SelectedDate is set, so assigning a default date in code afterwards
      // raises this handler like a user pick would.
      datePickerTripSheet.SelectedDateChanged += datePickerTripSheet_SelectedDateChanged;
      stackPanelToDate = new StackPanel();
      datePickerTripSheetTo = new DatePicker();
      datePickerTripSheetTo.SelectedDateChanged += datePickerTripSheetTo_SelectedDateChanged;

      // Funding source filter
      stackPanelFundingSource = new StackPanel();
      cboFundingSource = new ComboBox();
      cboFundingSource.SelectionChanged += cboFundingSource_SelectionChanged;
      btnSelectAllFundingSource = new Button();
      btnSelectAllFundingSource.Click += btnSelectAllFundingSource_Click;
      _checkBoxShowInactiveFundingSources = new CheckBox();
      // Both Checked and Unchecked are wired, so the handler pair sees the box going on and off;
      // setting IsChecked in code raises them too.
      _checkBoxShowInactiveFundingSources.Checked += _checkBoxShowInactiveFundingSources_Checked;
      _checkBoxShowInactiveFundingSources.Unchecked += _checkBoxShowInactiveFundingSources_Unchecked;

      // Vehicle filter
      stackPanelVehicle = new StackPanel();
      cboVehicle = new ComboBox();
      cboVehicle.SelectionChanged += cboVehicle_SelectionChanged;
      btnSelectAllVehic = new Button();
      btnSelectAllVehic.Click += btnSelectAllVehic_Click;
      _checkBoxShowInactiveVehicles = new CheckBox();
      _checkBoxShowInactiveVehicles.Checked += _checkBoxShowInactiveVehicles_Checked;
      _checkBoxShowInactiveVehicles.Unchecked += _checkBoxShowInactiveVehicles_Unchecked;

      // Employee filter
      stackPanelEmployee = new StackPanel();
      cboEmployee = new ComboBox();
      cboEmployee.SelectionChanged += cboEmployee_SelectionChanged;
      btnSelectAllEmployee = new Button();
      btnSelectAllEmployee.Click += btnSelectAllEmployee_Click;
      _checkBoxShowInactiveEmployees = new CheckBox();
      _checkBoxShowInactiveEmployees.Checked += _checkBoxShowInactiveEmployees_Checked;
      _checkBoxShowInactiveEmployees.Unchecked += _checkBoxShowInactiveEmployees_Unchecked;

      // Run filter
      stackPanelRun = new StackPanel();
      cboRun = new ComboBox();
      cboRun.SelectionChanged += cboRun_SelectionChanged;
      btnSelectAllRun = new Button();
      btnSelectAllRun.Click += btnSelectAllRun_Click;
      _checkBoxShowInactiveRuns = new CheckBox();
      _checkBoxShowInactiveRuns.Checked += _checkBoxShowInactiveRuns_Checked;
      _checkBoxShowInactiveRuns.Unchecked += _checkBoxShowInactiveRuns_Unchecked;

      // No events are subscribed on the lookup control here.
      custLookupControl = new AutoCustLookup();

      // Vehicle group filter
      stackaPanelVehicleGroup = new StackPanel();
      cboVehicleGroup = new ComboBox();
      cboVehicleGroup.SelectionChanged += cboVehicleGroup_SelectionChanged;

      // Other filter
      stackPanelTripOther = new StackPanel();
      radioOther = new RadioButton();
      // Both "other" radio buttons share radioOther_Checked; if it needs to know which was picked,
      // it must inspect sender. Unchecking one does not call it.
      radioOther.Checked += radioOther_Checked;
      radioOther1 = new RadioButton();
      radioOther1.Checked += radioOther_Checked;
      cboOther = new ComboBox();
      // cboOther reuses cboEmployee_SelectionChanged, so a change in this combo runs the employee
      // filter's handler.
      cboOther.SelectionChanged += cboEmployee_SelectionChanged;

      // Space type filter
      stackPanelSpaceType = new StackPanel();
      cboSpaceType = new ComboBox();
      // cboSpaceType also reuses cboEmployee_SelectionChanged, making three combos that feed one
      // handler: employee, other and space type.
      cboSpaceType.SelectionChanged += cboEmployee_SelectionChanged;
      _checkBoxShowInactiveSpaceTypes = new CheckBox();
      _checkBoxShowInactiveSpaceTypes.Checked += _checkBoxShowInactiveSpaceTypes_Checked;
      _checkBoxShowInactiveSpaceTypes.Unchecked += _checkBoxShowInactiveSpaceTypes_Unchecked;

      // Data-loading and printing buttons; each has only a Click handler.
      btnGetData = new Button();
      btnGetData.Click += btnGetData_Click;
      btnPrintTripSheets = new Button();
      btnPrintTripSheets.Click += btnPrintTripSheets_Click;

      tabControlMain = new TabControl();
      // Selector.SelectionChanged is a bubbling routed event in WPF. If combos, data grids or the
      // inner tab controls are placed inside this tab control, their selection changes also reach
      // this handler unless marked handled, so the handler may need to check e.OriginalSource.
      tabControlMain.SelectionChanged += tabControlMain_SelectionChanged;

      // Trip sheet tab
      tabItemTripSheet = new TabItem();
      tabControlTripSheet = new TabControl();
      scrollViewer1 = new ScrollViewer();
      stackPanelScroll = new StackPanel();
      dataGrid1 = new StackPanel();
      checkBoxDisplayUnscheduledTrips = new CheckBox();
      // Checked and Unchecked each have a dedicated handler for the unscheduled-trips display
      // option.
      checkBoxDisplayUnscheduledTrips.Checked += checkBoxDisplayUnscheduledTrips_Checked;
      checkBoxDisplayUnscheduledTrips.Unchecked += checkBoxDisplayUnscheduledTrips_Unchecked;
      dataGridExportCustom = new DataGrid();
      scrollViewerLogisticare = new ScrollViewer();
      stackPanelLogisticareScroll = new StackPanel();
      dataGridExportStandard = new DataGrid();
      textBlockTripCount = new TextBlock();
      // The include and only checkboxes for canceled and dry-run trips each get separate Checked
      // and Unchecked handlers. Any rule keeping an "include" and an "only" box consistent has to
      // live in those handlers.
      checkBoxIncludeCanceled = new CheckBox();
      checkBoxIncludeCanceled.Checked += checkBoxIncludeCanceled_Checked;
      checkBoxIncludeCanceled.Unchecked += checkBoxIncludeCanceled_Unchecked;
      checkBoxIncludeUnscheduled = new CheckBox();
      checkBoxIncludeUnscheduled.Checked += checkBoxIncludeUnscheduled_Checked;
      checkBoxIncludeUnscheduled.Unchecked += checkBoxIncludeUnscheduled_Unchecked;
      checkBoxOnlyCanceled = new CheckBox();
      checkBoxOnlyCanceled.Checked += checkBoxOnlyCanceled_Checked;
      checkBoxOnlyCanceled.Unchecked += checkBoxOnlyCanceled_Unchecked;
      checkBoxIncludeDryRun = new CheckBox();
      checkBoxIncludeDryRun.Checked += checkBoxIncludeDryRun_Checked;
      checkBoxIncludeDryRun.Unchecked += checkBoxIncludeDryRun_Unchecked;
      checkBoxOnlyDryRun = new CheckBox();
      checkBoxOnlyDryRun.Checked += checkBoxOnlyDryRun_Checked;
      checkBoxOnlyDryRun.Unchecked += checkBoxOnlyDryRun_Unchecked;

      // Trip sheet export buttons
      _btnCallTheCarExport = new Button();
      // Export buttons share two sets of hover handlers, named after the Nemsis and QuickBooks
      // buttons. Which set a button gets decides its hover behavior: CallTheCar, MTS, WellTrans,
      // TNCarriers, QuickBooks, Zoll and Nemsis use the Nemsis pair, while MTM, MTMLink and ZalvoLia
      // use the QuickBooks pair.
      _btnCallTheCarExport.MouseEnter += btnNemsisExport_MouseEnter;
      _btnCallTheCarExport.MouseLeave += btnNemsisExport_MouseLeave;
      _btnCallTheCarExport.Click += _btnCallTheCarExport_Click;
      _btnMTSExport = new Button();
      _btnMTSExport.Click += _btnMTSExport_Click;
      _btnMTSExport.MouseEnter += btnNemsisExport_MouseEnter;
      _btnMTSExport.MouseLeave += btnNemsisExport_MouseLeave;
      _btnMTMExport = new Button();
      _btnMTMExport.MouseEnter += btnQuickBooksExport_MouseEnter;
      _btnMTMExport.MouseLeave += btnQuickBooksExport_MouseLeave;
      _btnMTMExport.Click += _btnMTMExport_Click;
      _btnMTMLinkExport = new Button();
      _btnMTMLinkExport.MouseEnter += btnQuickBooksExport_MouseEnter;
      _btnMTMLinkExport.MouseLeave += btnQuickBooksExport_MouseLeave;
      _btnMTMLinkExport.Click += _btnMTMLinkExport_Click;
      _btnWellTransExport = new Button();
      _btnWellTransExport.MouseEnter += btnNemsisExport_MouseEnter;
      _btnWellTransExport.MouseLeave += btnNemsisExport_MouseLeave;
      _btnWellTransExport.Click += _btnWellTransExport_Click;
      _btnTNCarriersExport = new Button();
      _btnTNCarriersExport.MouseEnter += btnNemsisExport_MouseEnter;
      _btnTNCarriersExport.MouseLeave += btnNemsisExport_MouseLeave;
      _btnTNCarriersExport.Click += _btnTNCarriersExport_Click;
      // The trip sheet grid gets no handler here, unlike the billing, GPS and driver grids below.
      dataGridTripSheet = new DataGrid();

      // Custom trip sheet reports
      btnAddNewCustomTripSheet = new Button();
      btnAddNewCustomTripSheet.Click += BtnAddNewCustomTripSheet_Click;
      cboCustomReports = new ComboBox();
      // cboCustomReports and cboCustomReportsBilling share CboCustomReport_SelectionChanged, so
      // the handler receives changes from both the trip sheet and billing report pickers.
      cboCustomReports.SelectionChanged += CboCustomReport_SelectionChanged;
      scrollViewerPreview = new ScrollViewer();
      stackPanelScrollPreview = new StackPanel();

      // Broker trip sheet formats
      radioLogistiCareStandard = new RadioButton();
      // Each broker-format radio button has its own Checked handler and no Unchecked handler. When
      // the selection moves between buttons, only the newly selected button's handler runs.
      radioLogistiCareStandard.Checked += radioLogistiCareStandard_Checked;
      radioLogistiCareAZ = new RadioButton();
      radioLogistiCareAZ.Checked += radioLogistiCareAZ_Checked;
      radioLogistiCareVA = new RadioButton();
      radioLogistiCareVA.Checked += radioLogistiCareVA_Checked;
      radioLogistiCareMA = new RadioButton();
      radioLogistiCareMA.Checked += radioLogistiCareMA_Checked;
      radioAHCCCS = new RadioButton();
      radioAHCCCS.Checked += radioAHCCCS_Checked;
      radioAHCCCSNew = new RadioButton();
      radioAHCCCSNew.Checked += radioAHCCCSNew_Checked;
      radioLogistiCareRI = new RadioButton();
      radioLogistiCareRI.Checked += radioLogistiCareRI_Checked;
      radioHICF1500 = new RadioButton();
      radioHICF1500.Checked += radioHICF1500_Checked;
      radio295 = new RadioButton();
      radio295.Checked += radio295_Checked;
      radio296 = new RadioButton();
      radio296.Checked += radio296_Checked;
      radiMTMTX = new RadioButton();
      radiMTMTX.Checked += radiMTMTX_Checked;
      radioSETrans = new RadioButton();
      radioSETrans.Checked += radioSETrans_Checked;
      radioParatransitPTS = new RadioButton();
      radioParatransitPTS.Checked += radioParatransitPTS_Checked;
      radioAccess2Care = new RadioButton();
      radioAccess2Care.Checked += radioAccess2Care_Checked;
      // Header control created with no subscriptions.
      ucVallenexHeader = new LogisticareHeaderControl();

      // Change log tab
      tabItemChangeLog = new TabItem();
      dataGridLoginLog = new DataGrid();

      // Billing tab
      tabItemBilling = new TabItem();
      radioTrips = new RadioButton();
      // radioTrips gets both Checked and Unchecked handlers, so its handlers also run when it is
      // cleared.
      radioTrips.Checked += radioTrips_Checked;
      radioTrips.Unchecked += radioTrips_Unchecked;
      // radioChargeTypeRun has no handler here, so code that reacts to this choice runs through
      // radioTrips's Checked and Unchecked handlers.
      radioChargeTypeRun = new RadioButton();
      stackPanelRunChargeType = new StackPanel();
      radioRunHour = new RadioButton();
      radioRunMile = new RadioButton();
      // Same pattern as radioTrips: radioRunHour has no handler, and radioRunMile's Checked and
      // Unchecked handlers are the ones that run on this choice.
      radioRunMile.Checked += radioRunMile_Checked;
      radioRunMile.Unchecked += radioRunMile_Unchecked;
      checkBoxRunBillingJustRecurring = new CheckBox();
      checkBoxOneRowPerCapEvent = new CheckBox();
      checkBoxJustPerformed = new CheckBox();
      radioUseEstimatedTimes = new RadioButton();
      radioUseActualTimes = new RadioButton();
      // radioUseEstimatedTimes has no handler; changes between estimated and actual times are
      // observed through radioUseActualTimes's Checked and Unchecked handlers.
      radioUseActualTimes.Checked += radioUseActualTimes_Checked;
      radioUseActualTimes.Unchecked += radioUseActualTimes_Unchecked;
      textBlockGetDataStatus = new TextBlock();
      tabControlBillingRuns = new TabControl();
      dgBillingRuns = new DataGrid();
      // Only the runs grid has a SelectionChanged handler; dgBillingRunsLegs below has none.
      dgBillingRuns.SelectionChanged += dgBillingRuns_SelectionChanged;
      dgBillingRunsLegs = new DataGrid();
      tabControlBillingTrips = new TabControl();
      scrollViewer2 = new ScrollViewer();
      stackPanelBilling = new StackPanel();
      textBlockBillingInfo = new TextBlock();
      checkBoxBillingIncludeCancel = new CheckBox();
      checkBoxBillingIncludeCancel.Checked += checkBoxBillingIncludeCancel_Checked;
      checkBoxBillingIncludeCancel.Unchecked += checkBoxBillingIncludeCancel_Unchecked;
      checkBoxBillingIncludeDriverCancel = new CheckBox();
      // The driver-cancel and non-performed checkboxes reuse the include-cancel handlers, so all
      // three billing filters run the same Checked and Unchecked code; use sender to tell them
      // apart.
      checkBoxBillingIncludeDriverCancel.Checked += checkBoxBillingIncludeCancel_Checked;
      checkBoxBillingIncludeDriverCancel.Unchecked += checkBoxBillingIncludeCancel_Unchecked;
      checkBoxBillingIncludeNonPerformed = new CheckBox();
      checkBoxBillingIncludeNonPerformed.Checked += checkBoxBillingIncludeCancel_Checked;
      checkBoxBillingIncludeNonPerformed.Unchecked += checkBoxBillingIncludeCancel_Unchecked;

      // Billing export buttons
      _btnZalvoLiaExport = new Button();
      _btnZalvoLiaExport.MouseEnter += btnQuickBooksExport_MouseEnter;
      _btnZalvoLiaExport.MouseLeave += btnQuickBooksExport_MouseLeave;
      _btnZalvoLiaExport.Click += _btnZalvoLiaExport_Click;
      _btnQuickBooksExport = new Button();
      _btnQuickBooksExport.MouseEnter += btnNemsisExport_MouseEnter;
      _btnQuickBooksExport.MouseLeave += btnNemsisExport_MouseLeave;
      _btnQuickBooksExport.Click += _btnQuickBooksExport_Click;
      _btnZollExport = new Button();
      _btnZollExport.MouseEnter += btnNemsisExport_MouseEnter;
      _btnZollExport.MouseLeave += btnNemsisExport_MouseLeave;
      _btnZollExport.Click += _btnZollExport_Click;
      _btnNemsisExport = new Button();
      _btnNemsisExport.MouseEnter += btnNemsisExport_MouseEnter;
      _btnNemsisExport.MouseLeave += btnNemsisExport_MouseLeave;
      _btnNemsisExport.Click += _btnNemsisExport_Click;
      dataGridTripBilling = new DataGrid();

      // Billing history tab
      tabItemBillingHistory = new TabItem();
      dataGridTripBillingHistory = new DataGrid();
      // No handler is attached to the private-comment checkbox.
      checkBoxIncludePrivateComment = new CheckBox();
      btnAddNewCustomBillingReport = new Button();
      btnAddNewCustomBillingReport.Click += BtnAddNewCustomBillingReport_Click;
      cboCustomReportsBilling = new ComboBox();
      cboCustomReportsBilling.SelectionChanged += CboCustomReport_SelectionChanged;
      scrollViewerBillingPreview = new ScrollViewer();
      stackPanelScrollBillingPreview = new StackPanel();

      // GPS tab
      tabItemGPS = new TabItem();
      stackPanelProgress = new StackPanel();
      progressBar1 = new ProgressBar();
      textBlockProgress = new TextBlock();
      _timePickerGPSFromTime = new Xceed.Wpf.Toolkit.TimePicker();
      // Both GPS time pickers are wired to timePickerGPSFromTime_ValueChaged, so a change to
      // either the from or the to time runs the same handler.
      _timePickerGPSFromTime.ValueChanged += timePickerGPSFromTime_ValueChaged;
      _timePickerGPSToTime = new Xceed.Wpf.Toolkit.TimePicker();
      _timePickerGPSToTime.ValueChanged += timePickerGPSFromTime_ValueChaged;
      dgGPS = new DataGrid();
      // Selecting a GPS row raises dgGPS_SelectionChanged.
      dgGPS.SelectionChanged += dgGPS_SelectionChanged;
      mapGPS = new NavigableMap();

      // Messages tab
      tabItemMDCMessages = new TabItem();
      dataGridSmartphoneMessages = new DataGrid();

      // Authorization tabs
      _dataGridTripAuth = new DataGrid();
      // Only the trip authorization grid has a SelectionChanged handler; _dataGridAuthTrips has
      // none.
      _dataGridTripAuth.SelectionChanged += _dataGridTripAuth_SelectionChanged;
      _tabItemUnauthTrips = new TabItem();
      _dataGridAuthTrips = new DataGrid();

      // Operational tabs
      tcOperational = new TabControl();
      _gridOTPControl = new Grid();
      tabItemSchedulingDetails = new TabItem();
      _datagridSchedulingDetails = new DataGrid();
      // The by-vehicle and by-run radio buttons have no handlers here, so picking one runs no code
      // until something else reads their IsChecked.
      radioDLByVehci = new RadioButton();
      radioDLByRun = new RadioButton();
      _textBlockNumLoginVehic = new TextBlock();
      _dataGridVehicLogin = new DataGrid();
      // Selection in the vehicle login grid raises its own handler; the detail grid and its name
      // text block below have none.
      _dataGridVehicLogin.SelectionChanged += _dataGridVehicLogin_SelectionChanged;
      _textBlockLoginVehicName = new TextBlock();
      _dataGridVehicLoginDetail = new DataGrid();
      _textBlockActiveRuns = new TextBlock();
      dataGridActiveRuns = new DataGrid();

      // Driver statistics
      radioByDriverTrip = new RadioButton();
      radioByDriverRun = new RadioButton();
      // Buffer text boxes with no TextChanged handler, so typing in them runs no code here.
      textBoxPickupBuffer = new TextBox();
      textBoxDropoffBuffer = new TextBox();
      radioPOToFirstPickupUseBuffer = new RadioButton();
      radioPOToFirstPickupUseActual = new RadioButton();
      dgDriverStatSummary = new DataGrid();
      // Both driver summary and driver runs grids have SelectionChanged handlers; their detail and
      // events grids below have none.
      dgDriverStatSummary.SelectionChanged += dgDriverStatSummary_SelectionChanged;
      dgDriverStatDetail = new DataGrid();
      dataGridDriverRuns = new DataGrid();
      dataGridDriverRuns.SelectionChanged += dataGridDriverRuns_SelectionChanged;
      dataGridDriverRunEvents = new DataGrid();
      textBlockUnperformedRunsSummary = new TextBlock();
      dgUnperformedRuns = new DataGrid();

      // Time keeping tab
      tabItemTimeKeeping = new TabItem();
      _hyperlinkTimeKeeping = new Hyperlink();
      // Hyperlink_RequestNavigate is attached to this hyperlink; it is the only control in this
      // method that uses RequestNavigate.
      _hyperlinkTimeKeeping.RequestNavigate += Hyperlink_RequestNavigate;
      _scrollViewerTimeKeeping = new ScrollViewer();
      _stackPanelScrollTimeKeeping = new StackPanel();
      tabControlTimeKeepingDataGrid = new TabControl();
      dataGridTimeKeeping = new DataGrid();
      // Selection in the time keeping grid raises its handler; the break detail grid has none.
      dataGridTimeKeeping.SelectionChanged += dataGridTimeKeeping_SelectionChanged;
      dataGridBreakDetail = new DataGrid();

      // Revenue tab
      tabItemRevenue = new TabItem();
      // Revenue control created with no subscriptions.
      _ucRevControl = new SchRevenueControl();

      // Wait indicator
      borderWait = new Border();
      textBlockIndicator = new TextBlock();
      // Created last, after every tab's controls.
      indicatorWait = new WaitIndicator();
    }

    #endregion
  }
}
