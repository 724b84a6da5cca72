/*
 * Creates the page's named controls in code and assembles them into its visual tree.
 * BuildNamedElements instantiates every field and hooks each control's events to the page's
 * handlers, using a few small factories for wiring that many controls share. It then calls
 * LayoutNamedElements as its last step. That method sets captions, item display paths and two-way
 * bindings, nests the controls into grids, stack panels and dock panels, and assigns the page's
 * Content. It also points storyboards taken from the resources at their targets. The internal
 * fields keep these controls reachable from the rest of the partial class once layout is done.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using CymeVel.User_Controls;
using WaitIndicator = CymeVel.Controls.WaitIndicator;
using WatermarkTextBox = Xceed.Wpf.Toolkit.WatermarkTextBox;

namespace CymeVel.Views {
    public partial class Home2 : Page {
        #region Named elements
        /// <summary>
        /// Starts collapsed and is the first child of the page's root grid. LayoutRoot is added
        /// after it in the same cell, so LayoutRoot draws above it whenever both are visible.
        /// </summary>
        internal Grid gridLogisticareLogin;
        /// <summary>
        /// A single-cell grid: it gets no row or column definitions, so every child overlaps and
        /// later children draw above earlier ones. That leaves _pageMsgUserControl, added last, on
        /// top.
        /// </summary>
        internal Grid LayoutRoot;
        internal Grid grid0;
        internal LogisticareImportControl logisticareImportControl;
        internal Grid gridRideStat;
        internal DALRORIXTripControl rideStatusControl;
        internal Grid gridRunDisplay;
        internal RunVerticalDisplay runVerticalDisplayControl;
        internal Grid grid1;
        /// <summary>
        /// First row of grid1, holding gridMain. As created it is a star row, so it shares grid1's
        /// height equally with rowTripDetail and the unnamed third row unless its Height is
        /// changed. For example, 900 pixels of height gives 300 to each row.
        /// </summary>
        internal RowDefinition rowTopMain;
        internal Grid gridMain;
        /// <summary>
        /// Third column of gridMain, holding gridCharges. Its default star width splits what is
        /// left after the fixed 420-pixel patient column equally with the map column: at 1220
        /// pixels wide, each gets 400.
        /// </summary>
        internal ColumnDefinition colCharges;
        /// <summary>
        /// Second row of grid1, holding the trip detail dock panel; like rowTopMain, it starts as a
        /// star row.
        /// </summary>
        internal RowDefinition rowTripDetail;
        internal Button btnScheduleViewer;
        internal Button btnWillCall;
        internal AutoCompleteBox autoCustLookup;
        internal TextBlock tbNumPatientFound;
        internal StackPanel stackPanelPatientButtons;
        internal Button btnSavePatient;
        internal Button btnNewPatient;
        internal Border borderNewTripButton;
        internal Button btnNewTrip;
        internal Border borderPatientInfo;
        internal PatientInfoControl1 ucPatientInfo;
        internal Border border1;
        internal Border borderCalenar;
        internal TextBlock tbCurDate;
        internal Calendar calendarTripDate;
        internal Border borderCalendarTrip;
        internal DatePicker datePickerSubFromDate;
        internal CheckBox checkBoxSubIndefinite;
        internal DatePicker datePickerSubToDate;
        internal TextBlock textBlockSuspend;
        internal TabControl tabControlTripDetail;
        internal Border borderCurLoc;
        internal Grid gridTripDetail;
        internal StackPanel stackPanelApptTime;
        internal StackPanel stackPanelApptTimes;
        internal TimePickerTextbox timePickerPickup;
        internal TimePickerTextbox timePickerAppt;
        internal StackPanel stackPanelReturnTripTime;
        internal StackPanel stackPanelReturnTime;
        internal TimePickerTextbox timePickerReturn;
        internal CheckBox checkBoxWillCall;
        internal StackPanel stackPanelTripDetailTop;
        internal Button btnReverseLocs;
        internal Button btnPickupOrDropoff;
        internal TextBlock tbCurrentLocName;
        internal Border borderSaveTripButton;
        internal Button btnSaveTrip;
        internal Button btnCalendarTrip;
        internal Border borderCommonLocs;
        internal StackPanel stackPanelOneWayRoundTrip;
        internal RadioButton radioRoundTrip;
        internal RadioButton radioOneWay;
        internal StackPanel stackPanelTripType;
        internal RadioButton radioTripTypeAppt;
        internal RadioButton radioTripTypeReturn;
        internal StackPanel stackPanelRecentLocs;
        internal TextBlock tbRecentLocations;
        internal ComboBox cboRecentLocs;
        internal TextBlock tbCommonLocations;
        internal StackPanel stackPanelLocLookUp;
        internal AutoCompleteBox autoCommonLocLookup;
        internal Button btnNewCommonLoc;
        internal Border borderNewLocChooseAddress;
        internal ComboBox cboAddressCandidates;
        internal Button btnBackFromMultipleAddressMatch;
        internal Border borderNewLoc;
        internal WatermarkTextBox tbNewLocName;
        internal WatermarkTextBox tbNewLocAddress;
        internal WatermarkTextBox tbNewLocAddress1;
        internal WatermarkTextBox tbNewLocAddressCity;
        internal WatermarkTextBox tbNewLocAddressState;
        internal WatermarkTextBox tbNewLocAddressZip;
        internal WatermarkTextBox tbNewLocPhone;
        internal CheckBox _checkBoxOverrideAddress;
        internal Button btnNewAddressLookup;
        internal Button btnSaveNewCommonLoc1;
        internal Button btnCancelNewCommonLoc;
        internal Border borderSpaces;
        internal ComboBox cboSpace;
        internal TextBlock tbSpaeTypeLabel;
        internal Button btnSaveTrip1;
        internal DataGrid dgAdditionalSpaces;
        internal Border borderPickup;
        internal TextBox tbPickupName;
        internal Button btnSaveTrip2;
        internal TextBox tbPickupPhone;
        internal TextBox tbPickupComment;
        internal Border borderDropoff;
        internal TextBox tbDropoffName;
        internal Button btnSaveTrip3;
        internal TextBox tbDropoffPhone;
        internal TextBox tbDropoffComment;
        internal Border borderOther;
        internal Grid gridOther;
        internal Button btnSaveTrip4;
        internal ComboBox cboTripOther;
        internal ComboBox cboTripOther1;
        internal MultiSelectComboBox multiOther;
        private TextBlock textBlockOther;
        internal TextBox tbCaller;
        internal TextBox textBoxAuthNo;
        internal CreByUserControl userControlTripCreBy;
        internal Border borderCalendar1;
        internal TextBlock textBlockCalendarComment;
        internal TextBlock _textBlockCalendarTripHistorLabel;
        internal Button buttonCalendarHistory;
        internal CheckBox cbMonday;
        internal CheckBox cbTues;
        internal CheckBox cbWed;
        internal CheckBox cbThrus;
        internal CheckBox cbFri;
        internal CheckBox cbSat;
        internal CheckBox cbSun;
        internal Button btnSaveTrip5;
        internal Border border;
        internal Grid grid;
        internal Border borderGridActions;
        internal TextBlock textBlockFromDate;
        internal DatePicker datePickerFromDate;
        internal StackPanel stackPanelRefresh;
        internal CheckBox checkBoxSameDayAutoRefresh;
        internal Button btnRefresh;
        internal TextBlock textBlockToDate;
        internal DatePicker datePickerToDate;
        internal ComboBox cboTripType;
        internal WatermarkTextBox tbSearchByAuth;
        internal Button btnLookupTripByAuthNo;
        internal TripsAddedUserControl _ucTripsAddedUserControl;
        internal TextBlock textBoxTripCount;
        internal CheckBox checkBoxJustCustomer;
        internal CheckBox checkBoxIncludeCanceled;
        internal Button btnTripDownload;
        internal Button btnTripLegs;
        internal Button btnExcel;
        internal Button _btnRescheduleCalendarTrips;
        internal Button btnUndoTripCreation;
        internal CheckBox checkBoxShowCharges1;
        internal Grid gridCharges;
        internal TabControl tabControlCharges;
        internal StackPanel stackPanelTotalCharge;
        internal Button btn1500;
        internal TextBlock tbChargeTotalForDate;
        /// <summary>
        /// Sits in the second, star-width column of the calendar-and-map grid, so it takes whatever
        /// width the calendar borders leave.
        /// </summary>
        internal NavigableMap mapMain;
        internal Grid gridRerouteControl;
        internal TripFilterControl _ucTripFilter;
        internal DataGrid dgAllTrips;
        /// <summary>
        /// Appended after the columns read from the TripColumns resource, so as built it is the
        /// trip grid's last column.
        /// </summary>
        internal DataGridTemplateColumn notificationStatusColumn;
        /// <summary>
        /// Its Visibility is never set here, so this wait overlay is visible from the moment the
        /// page is built, unlike gridWait1.
        /// </summary>
        internal Grid gridWait;
        internal TextBlock textBlockLoading;
        internal WaitIndicator indicatorWait;
        /// <summary>
        /// Starts collapsed. It shares LayoutRoot's single cell with gridWait and, being added
        /// later, draws above it when shown.
        /// </summary>
        internal Grid gridWait1;
        internal TextBlock textBlockLoading1;
        internal WaitIndicator indicatorWait1;
        /// <summary>
        /// Last child of LayoutRoot, so it draws above every other overlay in that cell.
        /// </summary>
        internal PageMsgUserControl _pageMsgUserControl;
        #endregion

        #region Build named elements
        // buttons grow slightly while the mouse is over them
        private Button CreateHoverButton() {
            // Every button made here, whatever its purpose, gets the same enter and leave handlers
            // named for btnWillCall; the caller adds any Click handler.
            Button b = new Button();
            b.MouseEnter += btnWillCall_MouseEnter;
            b.MouseLeave += btnWillCall_MouseLeave;
            return b;
        }

        private Button CreateSaveTripButton() {
            // Used for all six save buttons, one per trip detail tab, so saving from any tab goes
            // through the single btnSaveTrip_Click handler.
            Button b = CreateHoverButton();
            b.Click += btnSaveTrip_Click;
            return b;
        }

        private CheckBox CreateDayOfWeekCheckBox() {
            // All seven weekday boxes share one pair of handlers, so the sender argument is what
            // identifies which day changed. Checked and Unchecked fire when IsChecked is changed
            // from code as well as on user clicks.
            CheckBox cb = new CheckBox();
            cb.Checked += cbDOW_Checked;
            cb.Unchecked += cbDOW_UnChecked;
            return cb;
        }

        private WatermarkTextBox CreateNewLocTextBox(TextChangedEventHandler handler) {
            WatermarkTextBox tb = new WatermarkTextBox();
            // WPF's routed-event add accessor throws on a null handler. This check is what lets a
            // box such as the phone field be built without a TextChanged handler.
            if (handler != null)
                tb.TextChanged += handler;
            return tb;
        }

        private void BuildNamedElements() {
            // The handler runs only once the page is loaded into a tree, which is after
            // construction has finished.
            Loaded += Page_Loaded;

            // page frame
            gridLogisticareLogin = new Grid();
            LayoutRoot = new Grid();
            grid0 = new Grid();
            logisticareImportControl = new LogisticareImportControl();
            gridRideStat = new Grid();
            rideStatusControl = new DALRORIXTripControl();
            gridRunDisplay = new Grid();
            runVerticalDisplayControl = new RunVerticalDisplay();
            grid1 = new Grid();
            rowTopMain = new RowDefinition();
            gridMain = new Grid();
            colCharges = new ColumnDefinition();
            rowTripDetail = new RowDefinition();

            // Each button is built by a factory and then given its own Click handler; the
            // factory's hover handlers are attached first.
            btnScheduleViewer = CreateHoverButton();
            btnScheduleViewer.Click += btnScheduleViewer_Click;
            btnWillCall = CreateHoverButton();
            btnWillCall.Click += btnWillCall_Click;

            // patient lookup
            autoCustLookup = new AutoCompleteBox();
            // The patient lookup handles only KeyUp for typing and SelectionChanged for the chosen
            // item. Its filtering is switched off in layout.
            autoCustLookup.KeyUp += autoCustLookup_KeyUp;
            autoCustLookup.SelectionChanged += autoCustLookup_SelectionChanged;
            tbNumPatientFound = new TextBlock();
            stackPanelPatientButtons = new StackPanel();
            btnSavePatient = CreateHoverButton();
            btnSavePatient.Click += btnSavePatient_Click;
            btnNewPatient = CreateHoverButton();
            btnNewPatient.Click += btnNewPatient_Click;
            borderNewTripButton = new Border();
            btnNewTrip = CreateHoverButton();
            btnNewTrip.Click += btnNewTrip_Click;
            borderPatientInfo = new Border();
            ucPatientInfo = new PatientInfoControl1();
            border1 = new Border();

            // calendar and subscription dates
            borderCalenar = new Border();
            tbCurDate = new TextBlock();
            calendarTripDate = new Calendar();
            calendarTripDate.SelectedDatesChanged += calendarTripDate_SelectedDatesChanged;
            borderCalendarTrip = new Border();
            datePickerSubFromDate = new DatePicker();
            datePickerSubFromDate.SelectedDateChanged += datePickerSubFromDate_SelectedDateChanged;
            // Both subscription date pickers handle GotFocus as well as SelectedDateChanged.
            // Focusing a picker without choosing a date therefore still reaches the page.
            datePickerSubFromDate.GotFocus += datePickerSubFromDate_GotFocus;
            checkBoxSubIndefinite = new CheckBox();
            // Checked and Unchecked are raised for programmatic changes to IsChecked too, not only
            // for user clicks.
            checkBoxSubIndefinite.Checked += checkBoxSubIndefinite_Checked;
            checkBoxSubIndefinite.Unchecked += checkBoxSubIndefinite_Unchecked;
            datePickerSubToDate = new DatePicker();
            datePickerSubToDate.SelectedDateChanged += datePickerSubToDate_SelectedDateChanged;
            datePickerSubToDate.GotFocus += datePickerSubToDate_GotFocus;
            textBlockSuspend = new TextBlock();
            // The text block acts as a clickable control: enter and leave handle hover, and
            // separate handlers take the press and the release of the left button.
            textBlockSuspend.MouseEnter += textBlockSuspend_MouseEnter;
            textBlockSuspend.MouseLeave += textBlockSuspend_MouseLeave;
            textBlockSuspend.MouseLeftButtonUp += textBlockSuspend_MouseLeftButtonUp;
            textBlockSuspend.MouseLeftButtonDown += textBlockSuspend_MouseLeftButtonDown;

            // trip detail
            tabControlTripDetail = new TabControl();
            borderCurLoc = new Border();
            gridTripDetail = new Grid();
            stackPanelApptTime = new StackPanel();
            stackPanelApptTimes = new StackPanel();
            timePickerPickup = new TimePickerTextbox();
            timePickerPickup.ValueChanged += timePickerPickup_ValueChanged;
            timePickerAppt = new TimePickerTextbox();
            timePickerAppt.ValueChanged += timePickerAppt_ValueChanged;
            stackPanelReturnTripTime = new StackPanel();
            stackPanelReturnTime = new StackPanel();
            timePickerReturn = new TimePickerTextbox();
            timePickerReturn.ValueChanged += timePickerReturn_ValueChanged;
            // Besides value changes, the return time picker handles its own Loaded event, which
            // fires when it joins the visual tree.
            timePickerReturn.Loaded += timePickerReturn_Loaded;
            checkBoxWillCall = new CheckBox();
            // Wired to Click and to Checked/Unchecked. Click comes only from user interaction,
            // while Checked and Unchecked also follow IsChecked being set from code, so a user
            // click raises both kinds.
            checkBoxWillCall.Click += checkBoxWillCall_Click;
            checkBoxWillCall.Checked += checkBoxWillCall_Checked;
            checkBoxWillCall.Unchecked += checkBoxWillCall_Unchecked;
            stackPanelTripDetailTop = new StackPanel();
            btnReverseLocs = CreateHoverButton();
            btnReverseLocs.Click += btnReverseLocs_Click;
            btnPickupOrDropoff = CreateHoverButton();
            btnPickupOrDropoff.Click += btnPickupOrDropoff_Click;
            tbCurrentLocName = new TextBlock();
            tbCurrentLocName.MouseEnter += tbCurrentLocName_MouseEnter;
            tbCurrentLocName.MouseLeave += tbCurrentLocName_MouseLeave;
            tbCurrentLocName.MouseLeftButtonUp += tbCurrentLocName_MouseLeftButtonUp;
            borderSaveTripButton = new Border();
            btnSaveTrip = CreateSaveTripButton();
            btnCalendarTrip = CreateHoverButton();
            btnCalendarTrip.Click += btnCalendarTrip_Click;
            borderCommonLocs = new Border();
            stackPanelOneWayRoundTrip = new StackPanel();
            // The radio buttons handle Click, not Checked, so setting IsChecked from code does not
            // reach these handlers.
            radioRoundTrip = new RadioButton();
            radioRoundTrip.Click += radioRoundTrip_Click;
            radioOneWay = new RadioButton();
            radioOneWay.Click += radioOneWay_Click;
            stackPanelTripType = new StackPanel();
            radioTripTypeAppt = new RadioButton();
            radioTripTypeAppt.Click += radioTripTypeAppt_Click;
            radioTripTypeReturn = new RadioButton();
            radioTripTypeReturn.Click += radioTripTypeReturn_Click;

            // recent and common locations
            stackPanelRecentLocs = new StackPanel();
            tbRecentLocations = new TextBlock();
            cboRecentLocs = new ComboBox();
            cboRecentLocs.SelectionChanged += cboRecentLocs_SelectionChanged;
            tbCommonLocations = new TextBlock();
            stackPanelLocLookUp = new StackPanel();
            autoCommonLocLookup = new AutoCompleteBox();
            // The common location lookup handles both KeyDown and KeyUp, unlike the patient
            // lookup, which handles only KeyUp.
            autoCommonLocLookup.KeyDown += autoCommonLocLookup_KeyDown;
            autoCommonLocLookup.KeyUp += autoCommonLocLookup_KeyUp;
            autoCommonLocLookup.SelectionChanged += autoCommonLocLookup_SelectionChanged;
            btnNewCommonLoc = CreateHoverButton();
            btnNewCommonLoc.Click += btnNewCommonLoc_Click;
            borderNewLocChooseAddress = new Border();
            cboAddressCandidates = new ComboBox();
            cboAddressCandidates.SelectionChanged += cboAddressCandidates_SelectionChanged;
            btnBackFromMultipleAddressMatch = new Button();
            btnBackFromMultipleAddressMatch.Click += btnBackFromMultipleAddressMatch_Click;

            // new location
            borderNewLoc = new Border();
            // Each name and address part gets its own TextChanged handler through the factory.
            tbNewLocName = CreateNewLocTextBox(tbNewLocName_TextChanged);
            tbNewLocAddress = CreateNewLocTextBox(tbNewLocAddress_TextChanged);
            tbNewLocAddress1 = CreateNewLocTextBox(tbNewLocAddress1_TextChanged);
            tbNewLocAddressCity = CreateNewLocTextBox(tbNewLocAddressCity_TextChanged);
            tbNewLocAddressState = CreateNewLocTextBox(tbNewLocAddressState_TextChanged);
            tbNewLocAddressZip = CreateNewLocTextBox(tbNewLocAddressZip_TextChanged);
            // The phone box is the only new-location field with no TextChanged handler.
            tbNewLocPhone = CreateNewLocTextBox(null);
            _checkBoxOverrideAddress = new CheckBox();
            _checkBoxOverrideAddress.Checked += _checkBoxOverrideAddress_Checked;
            _checkBoxOverrideAddress.Unchecked += _checkBoxOverrideAddress_Unchecked;
            btnNewAddressLookup = CreateHoverButton();
            btnNewAddressLookup.Click += btnNewAddressLookup_Click;
            btnSaveNewCommonLoc1 = CreateHoverButton();
            btnSaveNewCommonLoc1.Click += btnSaveNewCommonLoc1_Click;
            btnCancelNewCommonLoc = CreateHoverButton();
            btnCancelNewCommonLoc.Click += btnCancelNewCommonLoc_Click;

            // spaces
            borderSpaces = new Border();
            cboSpace = new ComboBox();
            cboSpace.GotFocus += cboSpace_GotFocus;
            cboSpace.SelectionChanged += cboSpace_SelectionChanged;
            tbSpaeTypeLabel = new TextBlock();
            // The save buttons on the Space, Pickup, Dropoff, Other and Calendar tabs come from
            // the same factory as btnSaveTrip.
            btnSaveTrip1 = CreateSaveTripButton();
            dgAdditionalSpaces = new DataGrid();

            // pickup and dropoff
            borderPickup = new Border();
            tbPickupName = new TextBox();
            btnSaveTrip2 = CreateSaveTripButton();
            tbPickupPhone = new TextBox();
            tbPickupComment = new TextBox();
            borderDropoff = new Border();
            tbDropoffName = new TextBox();
            btnSaveTrip3 = CreateSaveTripButton();
            tbDropoffPhone = new TextBox();
            tbDropoffComment = new TextBox();

            // other
            borderOther = new Border();
            gridOther = new Grid();
            btnSaveTrip4 = CreateSaveTripButton();
            cboTripOther = new ComboBox();
            cboTripOther.SelectionChanged += cboTripOther_SelectionChanged;
            cboTripOther1 = new ComboBox();
            cboTripOther1.SelectionChanged += cboTripOther1_SelectionChanged;
            multiOther = new MultiSelectComboBox();
            textBlockOther = new TextBlock();
            // The Other label is the only element here with a right-button handler.
            textBlockOther.MouseRightButtonUp += TextBlock_MouseRightButtonUp;
            tbCaller = new TextBox();
            textBoxAuthNo = new TextBox();
            userControlTripCreBy = new CreByUserControl();

            // recurring days
            borderCalendar1 = new Border();
            textBlockCalendarComment = new TextBlock();
            _textBlockCalendarTripHistorLabel = new TextBlock();
            buttonCalendarHistory = CreateHoverButton();
            buttonCalendarHistory.Click += buttonCalendarHistory_Click;
            cbMonday = CreateDayOfWeekCheckBox();
            cbTues = CreateDayOfWeekCheckBox();
            cbWed = CreateDayOfWeekCheckBox();
            cbThrus = CreateDayOfWeekCheckBox();
            cbFri = CreateDayOfWeekCheckBox();
            cbSat = CreateDayOfWeekCheckBox();
            cbSun = CreateDayOfWeekCheckBox();
            btnSaveTrip5 = CreateSaveTripButton();

            // trip list actions
            border = new Border();
            grid = new Grid();
            borderGridActions = new Border();
            textBlockFromDate = new TextBlock();
            textBlockFromDate.MouseEnter += textBlockFromDate_MouseEnter;
            textBlockFromDate.MouseLeave += textBlockFromDate_MouseLeave;
            textBlockFromDate.MouseLeftButtonUp += textBlockFromDate_MouseLeftButtonUp;
            datePickerFromDate = new DatePicker();
            datePickerFromDate.SelectedDateChanged += datePickerFromDate_SelectedDateChanged;
            stackPanelRefresh = new StackPanel();
            // Unlike the other check boxes in this group, the auto refresh box gets no handler
            // here.
            checkBoxSameDayAutoRefresh = new CheckBox();
            btnRefresh = CreateHoverButton();
            btnRefresh.Click += btnRefresh_Click;
            // The To label gets no mouse handlers, while the From label above has hover and click
            // handlers.
            textBlockToDate = new TextBlock();
            datePickerToDate = new DatePicker();
            datePickerToDate.SelectedDateChanged += datePickerToDate_SelectedDateChanged;
            cboTripType = new ComboBox();
            cboTripType.SelectionChanged += cboTripType_SelectionChanged;
            // The auth number search box has no handler of its own; the button beside it carries
            // the lookup's Click handler.
            tbSearchByAuth = new WatermarkTextBox();
            btnLookupTripByAuthNo = CreateHoverButton();
            btnLookupTripByAuthNo.Click += btnLookupTripByAuthNo_Click;
            _ucTripsAddedUserControl = new TripsAddedUserControl();
            textBoxTripCount = new TextBlock();
            checkBoxJustCustomer = new CheckBox();
            checkBoxJustCustomer.Checked += checkBoxJustCustomer_Checked;
            checkBoxJustCustomer.Unchecked += checkBoxJustCustomer_Unchecked;
            checkBoxIncludeCanceled = new CheckBox();
            checkBoxIncludeCanceled.Checked += checkBoxIncludeCanceled_Checked;
            checkBoxIncludeCanceled.Unchecked += checkBoxIncludeCanceled_Unchecked;
            btnTripDownload = CreateHoverButton();
            btnTripDownload.Click += btnTripDownload_Click;
            btnTripLegs = CreateHoverButton();
            btnTripLegs.Click += btnTripLegs_Click;
            btnExcel = CreateHoverButton();
            btnExcel.Click += btnExcel_Click;
            _btnRescheduleCalendarTrips = CreateHoverButton();
            _btnRescheduleCalendarTrips.Click += _btnRescheduleCalendarTrips_Click;
            btnUndoTripCreation = CreateHoverButton();
            btnUndoTripCreation.Click += btnUndoTripCreation_Click;

            // charges
            checkBoxShowCharges1 = new CheckBox();
            checkBoxShowCharges1.Checked += checkBoxShowCharges1_Checked;
            checkBoxShowCharges1.Unchecked += checkBoxShowCharges1_Unchecked;
            gridCharges = new Grid();
            tabControlCharges = new TabControl();
            // SelectionChanged is a bubbling routed event, so this handler can also receive
            // selection changes from combo boxes or other selectors inside the charge tabs. The
            // event's source tells them apart.
            tabControlCharges.SelectionChanged += tabControlCharges_SelectionChanged;
            stackPanelTotalCharge = new StackPanel();
            btn1500 = CreateHoverButton();
            btn1500.Click += btn1500_Click;
            tbChargeTotalForDate = new TextBlock();

            // map and trip grid
            mapMain = new NavigableMap();
            mapMain.Loaded += mapMain_Loaded;
            // The map's own MouseMove and MouseLeftButtonDown events hide the routed ones; the
            // handlers here take the routed events, whose sender is the map control.
            ((UIElement)mapMain).MouseMove += mapMain_MouseMove;
            ((UIElement)mapMain).MouseLeftButtonDown += mapMain_MouseLeftButtonDown;
            gridRerouteControl = new Grid();
            _ucTripFilter = new TripFilterControl();
            dgAllTrips = new DataGrid();
            // The same bubbling applies here: a selector inside a cell template would raise
            // SelectionChanged on this grid too.
            dgAllTrips.SelectionChanged += dgAllTrips_SelectionChanged;
            // Sorting fires before the grid applies a column sort, and BeginningEdit fires before
            // a cell enters edit mode and can cancel it.
            dgAllTrips.Sorting += dgAllTrips_Sorting;
            dgAllTrips.BeginningEdit += dgAllTrips_BeginningEdit;
            notificationStatusColumn = new DataGridTemplateColumn();

            // waiting indicators and messages
            gridWait = new Grid();
            textBlockLoading = new TextBlock();
            indicatorWait = new WaitIndicator();
            gridWait1 = new Grid();
            textBlockLoading1 = new TextBlock();
            indicatorWait1 = new WaitIndicator();
            _pageMsgUserControl = new PageMsgUserControl();

            // Layout reads every field assigned above, so this call must stay the last step; any
            // field left null here would fail there.
            LayoutNamedElements();
        }
        #endregion
            #region Lay out named elements
        /// <summary>
        /// Builds a stack panel with the given orientation and adds the children in order, so the
        /// first argument ends up at the top or the left.
        /// </summary>
        private static StackPanel Stack(Orientation orientation, params UIElement[] children) {
            StackPanel sp = new StackPanel { Orientation = orientation };
            Fill(sp, children);
            return sp;
        }

        /// <summary>
        /// Adds children in argument order and returns the same panel, so one call can build a
        /// panel and nest it inside another expression. In a single-cell Grid, that order is also
        /// the drawing order, last on top. A child that already has a parent makes Children.Add
        /// throw.
        /// </summary>
        private static T Fill<T>(T panel, params UIElement[] children) where T : Panel {
            foreach (UIElement child in children)
                panel.Children.Add(child);
            return panel;
        }

        /// <summary>
        /// Sets the attached Grid row and column and hands the element back for nesting. The values
        /// take effect only once the element's parent is a Grid. Column defaults to 0, so At(x, 1)
        /// means row 1, column 0.
        /// </summary>
        private static T At<T>(T element, int row, int column = 0) where T : UIElement {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, column);
            return element;
        }

        /// <summary>
        /// For buttons that need no field. Each gets the shared hover handlers, a caption and its
        /// Click handler, and afterwards is reachable only through its parent panel or the
        /// handler's sender.
        /// </summary>
        private Button HandlerButton(string content, RoutedEventHandler click) {
            Button b = CreateHoverButton();
            b.Content = content;
            b.Click += click;
            return b;
        }

        /// <summary>
        /// Pairs targets with the storyboard's animations by position: target i goes to
        /// Children[i]. The storyboard must have at least as many animations as targets, or the
        /// indexer throws. Animations beyond the last target keep whatever target they already had.
        /// </summary>
        private static void SetTargets(Storyboard storyboard, params DependencyObject[] targets) {
            for (int i = 0; i < targets.Length; i++)
                Storyboard.SetTarget(storyboard.Children[i], targets[i]);
        }

        /// <summary>
        /// Binds with no Source, so the path resolves against the element's inherited DataContext,
        /// and TwoWay writes edits back. For a TextBox, that write happens by default when the box
        /// loses focus.
        /// </summary>
        private void Bind(FrameworkElement element, DependencyProperty property, string path) {
            element.SetBinding(property, new Binding(path) { Mode = BindingMode.TwoWay });
        }

        /// <summary>
        /// Places the elements built by BuildNamedElements in the page, adds the buttons that only
        /// name a handler, the trip grid's columns from the page resources, the bindings of the
        /// trip detail boxes to the trip in DataContext, and the targets of the storyboards.
        /// </summary>
        private void LayoutNamedElements() {
            // captions
            btnScheduleViewer.Content = "Schedule";
            // Captions are plain strings set here; the unnamed buttons get theirs through
            // HandlerButton further down.
            btnWillCall.Content = "Will Call";
            btnSavePatient.Content = "Save Patient";
            btnNewPatient.Content = "New Patient";
            btnNewTrip.Content = "New Trip";
            checkBoxSubIndefinite.Content = "Indefinite";
            textBlockSuspend.Text = "Suspend";
            checkBoxWillCall.Content = "Will Call";
            btnReverseLocs.Content = "Reverse";
            btnPickupOrDropoff.Content = "Pickup/Dropoff";
            // Chained assignment evaluates right to left, so all six save buttons get the same
            // caption.
            btnSaveTrip.Content = btnSaveTrip1.Content = btnSaveTrip2.Content = btnSaveTrip3.Content = btnSaveTrip4.Content = btnSaveTrip5.Content = "Save Trip";
            btnCalendarTrip.Content = "Calendar Trip";
            radioRoundTrip.Content = "Round Trip";
            radioOneWay.Content = "One Way";
            radioTripTypeAppt.Content = "Appointment";
            radioTripTypeReturn.Content = "Return";
            tbRecentLocations.Text = "Recent Locations";
            tbCommonLocations.Text = "Common Locations";
            btnNewCommonLoc.Content = "New Location";
            btnBackFromMultipleAddressMatch.Content = "Back";
            _checkBoxOverrideAddress.Content = "Override address";
            btnNewAddressLookup.Content = "Find Address";
            btnSaveNewCommonLoc1.Content = "Use Location";
            btnCancelNewCommonLoc.Content = "Cancel";
            tbSpaeTypeLabel.Text = "Space type";
            textBlockOther.Text = "Other";
            _textBlockCalendarTripHistorLabel.Text = "History";
            buttonCalendarHistory.Content = "Calendar History";
            cbMonday.Content = "Mon"; cbTues.Content = "Tue"; cbWed.Content = "Wed"; cbThrus.Content = "Thu";
            cbFri.Content = "Fri"; cbSat.Content = "Sat"; cbSun.Content = "Sun";
            textBlockFromDate.Text = "From";
            textBlockToDate.Text = "To";
            checkBoxSameDayAutoRefresh.Content = "Auto refresh";
            btnRefresh.Content = "Refresh";
            btnLookupTripByAuthNo.Content = "Find Auth No";
            checkBoxJustCustomer.Content = "Just this customer";
            checkBoxIncludeCanceled.Content = "Include canceled";
            btnTripDownload.Content = "Import Trips";
            btnTripLegs.Content = "Trip Legs";
            btnExcel.Content = "Export to Excel";
            _btnRescheduleCalendarTrips.Content = "Reschedule Calendar Trips";
            btnUndoTripCreation.Content = "Close Trip";
            checkBoxShowCharges1.Content = "Show Charges";
            btn1500.Content = "1500";
            notificationStatusColumn.Header = "Notification Status";

            // item display
            cboSpace.DisplayMemberPath = "SpaceType";
            // Through the chained assignment, both other-option combo boxes show each item's Value
            // property.
            cboTripOther.DisplayMemberPath = cboTripOther1.DisplayMemberPath = "Value";
            // FindResource throws if the key is missing, so the page or application resources must
            // define RecentLocTemplate as a DataTemplate, or construction fails here.
            cboRecentLocs.ItemTemplate = (DataTemplate)FindResource("RecentLocTemplate");
            // A dotted path: each candidate shows its Address.FormattedAddress, so items must
            // expose an Address property.
            cboAddressCandidates.DisplayMemberPath = "Address.FormattedAddress";
            cboTripType.DisplayMemberPath = "Description";
            // the two lookups search the service themselves, so the box keeps their matches unfiltered
            autoCustLookup.FilterMode = autoCommonLocLookup.FilterMode = AutoCompleteFilterMode.None;
            // ValueMemberPath picks the text written into the box when a patient is selected; the
            // item template controls only how the dropdown rows look.
            autoCustLookup.ValueMemberPath = "NameSummary";
            autoCustLookup.ItemTemplate = (DataTemplate)FindResource("CustLookupTemplate");
            autoCommonLocLookup.ValueMemberPath = "LocationName";
            autoCommonLocLookup.ItemTemplate = (DataTemplate)FindResource("CommonLocLookupTemplate");
            // The chained assignment sets both flags false: columns come only from the two added
            // below, and the grid shows no blank new-item row.
            dgAdditionalSpaces.AutoGenerateColumns = dgAdditionalSpaces.CanUserAddRows = false;
            // Read-only, so only the count is editable; the dotted path shows the Description of
            // each row's SpaceType.
            dgAdditionalSpaces.Columns.Add(new DataGridTextColumn { Header = "Space Type", Binding = new Binding("SpaceType.Description"), IsReadOnly = true });
            dgAdditionalSpaces.Columns.Add(new DataGridTextColumn { Header = "Count", Binding = new Binding("Count") });

            // trip detail boxes edit the trip in DataContext
            Bind(tbPickupName, TextBox.TextProperty, "PickupEvent.EventName");
            Bind(tbPickupPhone, TextBox.TextProperty, "PickupEvent.Phone");
            Bind(tbPickupComment, TextBox.TextProperty, "PickupEvent.Comment");
            Bind(tbDropoffName, TextBox.TextProperty, "DropoffEvent.EventName");
            Bind(tbDropoffPhone, TextBox.TextProperty, "DropoffEvent.Phone");
            Bind(tbDropoffComment, TextBox.TextProperty, "DropoffEvent.Comment");
            // Caller and AuthorizationNumber bind directly on the trip rather than on one of its
            // events.
            Bind(tbCaller, TextBox.TextProperty, "Caller");
            Bind(textBoxAuthNo, TextBox.TextProperty, "AuthorizationNumber");

            // page frame: the broker login covers the page, the other grids share its cell
            gridLogisticareLogin.Visibility = Visibility.Collapsed;
            // Replaces the page's Content with a new single-cell grid holding the login grid and
            // LayoutRoot; LayoutRoot, added second, draws on top.
            Content = Fill(new Grid(), gridLogisticareLogin, LayoutRoot);
            grid0.Children.Add(logisticareImportControl);
            gridRideStat.Children.Add(rideStatusControl);
            gridRunDisplay.Children.Add(runVerticalDisplayControl);
            // Hidden, unlike Collapsed, keeps the run display's layout space while not drawing it.
            gridRunDisplay.Visibility = Visibility.Hidden;
            gridWait.Children.Add(Stack(Orientation.Vertical, textBlockLoading, indicatorWait));
            gridWait1.Children.Add(Stack(Orientation.Vertical, textBlockLoading1, indicatorWait1));
            gridWait1.Visibility = Visibility.Collapsed;
            // Child order sets the stacking within the shared cell. From lowest to highest: the
            // import grid, ride status, run display, the main grid, both wait overlays, and the
            // message control.
            Fill(LayoutRoot, grid0, gridRideStat, gridRunDisplay, grid1, gridWait, gridWait1, _pageMsgUserControl);

            // top: patient | calendar and map | charges
            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(420) });
            gridMain.ColumnDefinitions.Add(new ColumnDefinition());
            gridMain.ColumnDefinitions.Add(colCharges);
            // The patient button row: save, new, then a Delete Patient button that has no field.
            Fill(stackPanelPatientButtons, btnSavePatient, btnNewPatient, HandlerButton("Delete Patient", btnDeletePatient_Click));
            stackPanelPatientButtons.Orientation = Orientation.Horizontal;
            borderNewTripButton.Child = btnNewTrip;
            borderPatientInfo.Child = ucPatientInfo;
            // The patient column scrolls as a whole; with no At call, the ScrollViewer lands in
            // row 0, column 0.
            gridMain.Children.Add(new ScrollViewer {
                Content = Stack(Orientation.Vertical,
                    Stack(Orientation.Horizontal, btnScheduleViewer, btnWillCall),
                    Stack(Orientation.Horizontal, autoCustLookup, tbNumPatientFound),
                    stackPanelPatientButtons, borderNewTripButton, borderPatientInfo)
            });
            borderCalenar.Child = Stack(Orientation.Vertical, tbCurDate, calendarTripDate);
            // The subscription controls, top to bottom: start date, indefinite flag, end date and
            // the Suspend label.
            borderCalendarTrip.Child = Stack(Orientation.Vertical, datePickerSubFromDate, checkBoxSubIndefinite, datePickerSubToDate, textBlockSuspend);
            Grid calendarAndMap = new Grid();
            calendarAndMap.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            calendarAndMap.ColumnDefinitions.Add(new ColumnDefinition());
            // borderCalenar and borderCalendarTrip share one cell of an unnamed grid and overlap,
            // with borderCalendarTrip drawn above; the calendar storyboards target both.
            Fill(calendarAndMap, Fill(new Grid(), borderCalenar, borderCalendarTrip), At(mapMain, 0, 1));
            border1.Child = calendarAndMap;
            gridMain.Children.Add(At(border1, 0, 1));
            // The charge tabs take the star row, and the total row below sizes to its content.
            gridCharges.RowDefinitions.Add(new RowDefinition());
            gridCharges.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Fill(stackPanelTotalCharge, btn1500, tbChargeTotalForDate);
            stackPanelTotalCharge.Orientation = Orientation.Horizontal;
            Fill(gridCharges, tabControlCharges, At(stackPanelTotalCharge, 1));
            gridMain.Children.Add(At(gridCharges, 0, 2));

            // trip detail tabs; the calendar (recurring) tab is the last one, index 5
            Fill(stackPanelTripDetailTop, btnReverseLocs, btnPickupOrDropoff, tbCurrentLocName);
            stackPanelTripDetailTop.Orientation = Orientation.Horizontal;
            Fill(stackPanelOneWayRoundTrip, radioRoundTrip, radioOneWay);
            Fill(stackPanelTripType, radioTripTypeAppt, radioTripTypeReturn);
            stackPanelOneWayRoundTrip.Orientation = stackPanelTripType.Orientation = Orientation.Horizontal;
            // These caption text blocks are created inline and kept in no field.
            Fill(stackPanelApptTimes, new TextBlock { Text = "Pickup" }, timePickerPickup, new TextBlock { Text = "Appointment" }, timePickerAppt);
            stackPanelApptTimes.Orientation = Orientation.Horizontal;
            stackPanelApptTime.Children.Add(stackPanelApptTimes);
            Fill(stackPanelReturnTime, new TextBlock { Text = "Return" }, timePickerReturn, checkBoxWillCall);
            stackPanelReturnTime.Orientation = Orientation.Horizontal;
            stackPanelReturnTripTime.Children.Add(stackPanelReturnTime);
            borderSaveTripButton.Child = btnSaveTrip;
            Fill(stackPanelRecentLocs, tbRecentLocations, cboRecentLocs);
            Fill(stackPanelLocLookUp, autoCommonLocLookup, btnNewCommonLoc);
            borderCommonLocs.Child = Stack(Orientation.Vertical, stackPanelRecentLocs, tbCommonLocations, stackPanelLocLookUp);
            borderNewLocChooseAddress.Child = Stack(Orientation.Vertical, cboAddressCandidates, btnBackFromMultipleAddressMatch);
            // New-location entry in field order, ending in a button row that includes a Clear
            // button with no field.
            borderNewLoc.Child = Stack(Orientation.Vertical, tbNewLocName, tbNewLocAddress, tbNewLocAddress1, tbNewLocAddressCity,
                tbNewLocAddressState, tbNewLocAddressZip, tbNewLocPhone, _checkBoxOverrideAddress,
                Stack(Orientation.Horizontal, btnNewAddressLookup, btnSaveNewCommonLoc1, btnCancelNewCommonLoc, HandlerButton("Clear", btnClearNewCommonLoc_Click)));
            gridTripDetail.ColumnDefinitions.Add(new ColumnDefinition());
            gridTripDetail.ColumnDefinitions.Add(new ColumnDefinition());
            // The left column holds the trip options top to bottom, ending in the save and
            // calendar buttons. The right column holds an unnamed grid where the common locations,
            // address chooser and new location borders overlap in one cell.
            Fill(gridTripDetail,
                Stack(Orientation.Vertical, stackPanelTripDetailTop, stackPanelOneWayRoundTrip, stackPanelTripType, stackPanelApptTime,
                    stackPanelReturnTripTime, Stack(Orientation.Horizontal, borderSaveTripButton, btnCalendarTrip)),
                At(Fill(new Grid(), borderCommonLocs, borderNewLocChooseAddress, borderNewLoc), 0, 1));
            borderCurLoc.Child = gridTripDetail;
            borderSpaces.Child = Stack(Orientation.Vertical, tbSpaeTypeLabel, cboSpace, dgAdditionalSpaces, btnSaveTrip1);
            borderPickup.Child = Stack(Orientation.Vertical, tbPickupName, tbPickupPhone, tbPickupComment, btnSaveTrip2);
            borderDropoff.Child = Stack(Orientation.Vertical, tbDropoffName, tbDropoffPhone, tbDropoffComment, btnSaveTrip3);
            gridOther.Children.Add(Stack(Orientation.Vertical, textBlockOther, cboTripOther, cboTripOther1, multiOther, tbCaller, textBoxAuthNo,
                userControlTripCreBy, btnSaveTrip4));
            borderOther.Child = gridOther;
            borderCalendar1.Child = Stack(Orientation.Vertical, textBlockCalendarComment,
                Stack(Orientation.Horizontal, _textBlockCalendarTripHistorLabel, buttonCalendarHistory),
                Stack(Orientation.Horizontal, cbMonday, cbTues, cbWed, cbThrus, cbFri, cbSat, cbSun),
                Stack(Orientation.Horizontal, btnSaveTrip5, HandlerButton("Save Calendar Changes", btnSaveDOWChanges_Click)));
            // Headers and borders pair by index, so the two arrays must stay in the same order. A
            // longer header array leaves the extra headers unused, while a shorter one makes the
            // loop throw.
            string[] tabHeaders = { "Trip", "Space", "Pickup", "Dropoff", "Other", "Calendar" };
            Border[] tabBorders = { borderCurLoc, borderSpaces, borderPickup, borderDropoff, borderOther, borderCalendar1 };
            for (int i = 0; i < tabBorders.Length; i++)
                tabControlTripDetail.Items.Add(new TabItem { Header = tabHeaders[i], Content = tabBorders[i] });
            // DockPanel docks children in the order they are added and lets the last one fill what
            // remains, so the actions stack must be added before the tab control.
            DockPanel tripDetail = new DockPanel();
            StackPanel tripDetailActions = Stack(Orientation.Vertical, btnUndoTripCreation, checkBoxShowCharges1);
            DockPanel.SetDock(tripDetailActions, Dock.Right);
            Fill(tripDetail, tripDetailActions, tabControlTripDetail);

            // trip list: actions above the grid; the filter and the turnback panel share its cell
            Fill(stackPanelRefresh, checkBoxSameDayAutoRefresh, btnRefresh);
            stackPanelRefresh.Orientation = Orientation.Horizontal;
            // A WrapPanel lets this long run of filters and actions flow onto more lines when the
            // width runs out; the order here is the reading order.
            borderGridActions.Child = Fill(new WrapPanel(), textBlockFromDate, datePickerFromDate, textBlockToDate, datePickerToDate,
                stackPanelRefresh, cboTripType, tbSearchByAuth, btnLookupTripByAuthNo, checkBoxJustCustomer, checkBoxIncludeCanceled,
                HandlerButton("Filter", btnFilter_Click), btnTripDownload, btnTripLegs, btnExcel, _btnRescheduleCalendarTrips,
                HandlerButton("Grid Layout", btnDataGridLayout_Click), HandlerButton("Geocode Addresses", btnBulkGeocode_Click),
                HandlerButton("Reject Trip", btnReject_Click), HandlerButton("Trip Offers", btnTripOffers_Click),
                HandlerButton("Print Manifest", btnPrintManifest_Click),
                _ucTripsAddedUserControl, textBoxTripCount);
            grid.Children.Add(borderGridActions);
            border.Child = grid;
            // Only the resource columns plus the notification column appear; the rows' properties
            // are not turned into columns.
            dgAllTrips.AutoGenerateColumns = false;
            dgAllTrips.RowStyle = (Style)FindResource("TripRowStyle");
            // The TripColumns resource must be an array of DataGridColumn, or the cast throws; its
            // columns are added in array order.
            foreach (DataGridColumn column in (DataGridColumn[])FindResource("TripColumns"))
                dgAllTrips.Columns.Add(column);
            notificationStatusColumn.CellTemplate = (DataTemplate)FindResource("NotificationStatusTemplate");
            dgAllTrips.Columns.Add(notificationStatusColumn);
            // The filter control and gridRerouteControl start hidden over the trip grid, sharing
            // one cell with it.
            _ucTripFilter.Visibility = Visibility.Hidden;
            gridRerouteControl.Visibility = Visibility.Hidden;
            // gridRerouteControl gets an auto row above a star row but no children here.
            gridRerouteControl.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridRerouteControl.RowDefinitions.Add(new RowDefinition());
            DockPanel tripList = new DockPanel();
            // Docked to the top, the actions border takes only its own height, and the trip grid
            // cell, as the dock panel's last child, fills the rest.
            DockPanel.SetDock(border, Dock.Top);
            Fill(tripList, border, Fill(new Grid(), dgAllTrips, _ucTripFilter, gridRerouteControl));

            // Rows are added in this order, so rowTopMain is row 0 and rowTripDetail is row 1,
            // matching the At calls below.
            grid1.RowDefinitions.Add(rowTopMain);
            grid1.RowDefinitions.Add(rowTripDetail);
            grid1.RowDefinitions.Add(new RowDefinition());
            // gridMain takes row 0 by default, the trip detail row 1 and the trip list row 2.
            Fill(grid1, gridMain, At(tripDetail, 1), At(tripList, 2));

            // storyboard targets, in the order of each storyboard's animations
            SetTargets((Storyboard)FindResource("StoryboardImportFadeIn"), grid0);
            SetTargets((Storyboard)FindResource("StoryboardImportFadeOut"), grid1);
            SetTargets((Storyboard)FindResource("StoryboardRideStatIn"), gridRideStat);
            SetTargets((Storyboard)FindResource("StoryboardRideStatOut"), gridRideStat);
            SetTargets((Storyboard)FindResource("StoryboardMapSlideOut"), gridCharges);
            // Two targets: the first animation acts on borderCalenar and the second on
            // borderCalendarTrip.
            SetTargets((Storyboard)FindResource("StoryboardCalendarIn"), borderCalenar, borderCalendarTrip);
            SetTargets((Storyboard)FindResource("StoryboardCalendarOut"), borderCalenar, borderCalendarTrip);
            SetTargets((Storyboard)FindResource("StoryboardLoad"), dgAllTrips);
            SetTargets((Storyboard)FindResource("StoryboardUnLoad"), dgAllTrips);
            SetTargets((Storyboard)FindResource("StoryboardFadeInNewLoc"), borderNewLoc);
            SetTargets((Storyboard)FindResource("StoryboardFadeOutNewLoc"), borderNewLoc);
            SetTargets((Storyboard)FindResource("StoryboardTripDetailFadeIn"), tabControlTripDetail);
            SetTargets((Storyboard)FindResource("StoryboardTripDetailFadeOut"), tabControlTripDetail);
            SetTargets((Storyboard)FindResource("StoryboardDataGridFadeIn"), dgAllTrips);
            SetTargets((Storyboard)FindResource("StoryboardGridMainFadeOut"), gridMain);
            SetTargets((Storyboard)FindResource("StoryboardGridMainFadeIn"), gridMain);
            SetTargets((Storyboard)FindResource("StoryboardAddressIn"), borderNewLocChooseAddress);
            // The first animation targets the address chooser and the second the new-location
            // border.
            SetTargets((Storyboard)FindResource("StoryboardAddressOut"), borderNewLocChooseAddress, borderNewLoc);
            SetTargets((Storyboard)FindResource("StoryboardTripFilterFadeIn"), _ucTripFilter);
            // The first animation targets the filter control and the second the trip grid.
            SetTargets((Storyboard)FindResource("StoryboardTripFilterFadeOut"), _ucTripFilter, dgAllTrips);
        }
        #endregion
    }
}
