using System.Windows;
using System.Windows.Controls;
using CymeVel.User_Controls;
using WaitIndicator = CymeVel.Controls.WaitIndicator;
using WatermarkTextBox = Xceed.Wpf.Toolkit.WatermarkTextBox;

namespace CymeVel.Views {
    public partial class Home2 : Page {
        #region Named elements
        internal Grid gridTalsarexLogin;
        internal Grid LayoutRoot;
        internal Grid grid0;
        internal TalsarexImportControl talsarexImportControl;
        internal Grid gridRideStat;
        internal DALRORIXTripControl rideStatusControl;
        internal Grid gridRunDisplay;
        internal RunVerticalDisplay runVerticalDisplayControl;
        internal Grid grid1;
        internal RowDefinition rowTopMain;
        internal Grid gridMain;
        internal ColumnDefinition colCharges;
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
        internal NavigableMap mapMain;
        internal Grid gridRerouteControl;
        internal TripFilterControl _ucTripFilter;
        internal DataGrid dgAllTrips;
        internal DataGridTemplateColumn notificationStatusColumn;
        internal Grid gridWait;
        internal TextBlock textBlockLoading;
        internal WaitIndicator indicatorWait;
        internal Grid gridWait1;
        internal TextBlock textBlockLoading1;
        internal WaitIndicator indicatorWait1;
        internal PageMsgUserControl _pageMsgUserControl;
        #endregion

        #region Build named elements
        // buttons grow slightly while the mouse is over them
        private Button CreateHoverButton() {
            // Every button built here shares this one pair of hover handlers, including buttons
            // that have nothing to do with will-call. Changing the two handlers changes the hover
            // behaviour of every button made through this method.
            Button b = new Button();
            // The handlers are attached once, when the button is created. A button made with new
            // Button() instead of through this method gets no hover effect.
            b.MouseEnter += btnWillCall_MouseEnter;
            b.MouseLeave += btnWillCall_MouseLeave;
            return b;
        }

        /// <summary>
        /// Six save buttons, one on each trip-detail section, are built through this method. They
        /// all route to the same btnSaveTrip_Click, so the handler can only tell them apart by
        /// checking the sender.
        /// </summary>
        private Button CreateSaveTripButton() {
            // This builds on CreateHoverButton so that the save buttons keep the shared hover
            // effect as well as the save click.
            Button b = CreateHoverButton();
            b.Click += btnSaveTrip_Click;
            return b;
        }

        /// <summary>
        /// All seven weekday boxes share one Checked handler and one Unchecked handler. A handler
        /// that needs to know the weekday must look at the sender.
        /// </summary>
        private CheckBox CreateDayOfWeekCheckBox() {
            CheckBox cb = new CheckBox();
            // Checked and Unchecked fire whenever IsChecked changes, also when code sets it.
            // Loading a saved repeat pattern into these boxes therefore runs the same handlers as
            // a user click.
            cb.Checked += cbDOW_Checked;
            cb.Unchecked += cbDOW_UnChecked;
            return cb;
        }

        /// <summary>
        /// A null handler means no TextChanged subscription is made, so that box raises nothing
        /// from this wiring.
        /// </summary>
        private WatermarkTextBox CreateNewLocTextBox(TextChangedEventHandler handler) {
            WatermarkTextBox tb = new WatermarkTextBox();
            // Without this check, a null handler would be passed straight to the event. The phone
            // box depends on the check, because it is created with null.
            if (handler != null)
                tb.TextChanged += handler;
            return tb;
        }

        /// <summary>
        /// Each named field is assigned exactly once here, and events are attached right after each
        /// element is created. A handler that reads another field works only if that field's
        /// assignment runs before the handler can fire.
        /// </summary>
        private void BuildNamedElements() {
            // Page_Loaded is subscribed first, so the handler is in place before any element
            // exists. Loaded is only raised once the page is shown, which is after this method has
            // assigned every field below.
            Loaded += Page_Loaded;

            // page frame
            gridTalsarexLogin = new Grid();
            LayoutRoot = new Grid();
            grid0 = new Grid();
            talsarexImportControl = new TalsarexImportControl();
            gridRideStat = new Grid();
            rideStatusControl = new DALRORIXTripControl();
            gridRunDisplay = new Grid();
            runVerticalDisplayControl = new RunVerticalDisplay();
            grid1 = new Grid();
            rowTopMain = new RowDefinition();
            gridMain = new Grid();
            colCharges = new ColumnDefinition();
            rowTripDetail = new RowDefinition();

            // Each button is built first and its own Click is attached right after. This keeps the
            // shared hover wiring separate from the per-button action.
            btnScheduleViewer = CreateHoverButton();
            btnScheduleViewer.Click += btnScheduleViewer_Click;
            btnWillCall = CreateHoverButton();
            btnWillCall.Click += btnWillCall_Click;

            // patient lookup
            autoCustLookup = new AutoCompleteBox();
            // The patient lookup reacts to KeyUp for typing and to SelectionChanged for a picked
            // entry. These are two separate paths into the lookup logic.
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
            // Both subscription date pickers listen to SelectedDateChanged and to GotFocus.
            // Setting SelectedDate from code raises SelectedDateChanged as well, so the handler
            // also runs for changes made by code.
            datePickerSubFromDate.SelectedDateChanged += datePickerSubFromDate_SelectedDateChanged;
            datePickerSubFromDate.GotFocus += datePickerSubFromDate_GotFocus;
            checkBoxSubIndefinite = new CheckBox();
            // Checked and Unchecked each have their own handler, so the box's state is known from
            // which handler runs.
            checkBoxSubIndefinite.Checked += checkBoxSubIndefinite_Checked;
            checkBoxSubIndefinite.Unchecked += checkBoxSubIndefinite_Unchecked;
            datePickerSubToDate = new DatePicker();
            datePickerSubToDate.SelectedDateChanged += datePickerSubToDate_SelectedDateChanged;
            datePickerSubToDate.GotFocus += datePickerSubToDate_GotFocus;
            textBlockSuspend = new TextBlock();
            // The suspend text block acts like a link. Enter and Leave give hover feedback, and
            // both the left button down and up events are handled.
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
            timePickerAppt = new TimePickerTextbox();
            stackPanelReturnTripTime = new StackPanel();
            stackPanelReturnTime = new StackPanel();
            timePickerReturn = new TimePickerTextbox();
            checkBoxWillCall = new CheckBox();
            // Click is raised only by user interaction, while Checked and Unchecked are also
            // raised when code sets IsChecked. Code that only reacts to a user toggle belongs in
            // the Click handler.
            checkBoxWillCall.Click += checkBoxWillCall_Click;
            checkBoxWillCall.Checked += checkBoxWillCall_Checked;
            checkBoxWillCall.Unchecked += checkBoxWillCall_Unchecked;
            stackPanelTripDetailTop = new StackPanel();
            btnReverseLocs = CreateHoverButton();
            btnReverseLocs.Click += btnReverseLocs_Click;
            btnPickupOrDropoff = CreateHoverButton();
            btnPickupOrDropoff.Click += btnPickupOrDropoff_Click;
            tbCurrentLocName = new TextBlock();
            // This location name acts like a link: hover feedback on Enter and Leave, and the
            // action on left button up.
            tbCurrentLocName.MouseEnter += tbCurrentLocName_MouseEnter;
            tbCurrentLocName.MouseLeave += tbCurrentLocName_MouseLeave;
            tbCurrentLocName.MouseLeftButtonUp += tbCurrentLocName_MouseLeftButtonUp;
            borderSaveTripButton = new Border();
            // This is the first of six save-trip buttons. All six share btnSaveTrip_Click.
            btnSaveTrip = CreateSaveTripButton();
            btnCalendarTrip = CreateHoverButton();
            btnCalendarTrip.Click += btnCalendarTrip_Click;
            borderCommonLocs = new Border();
            stackPanelOneWayRoundTrip = new StackPanel();
            radioRoundTrip = new RadioButton();
            // The round-trip and one-way radios use Click, not Checked. Setting IsChecked from
            // code does not raise Click, so their handlers do not run.
            radioRoundTrip.Click += radioRoundTrip_Click;
            radioOneWay = new RadioButton();
            radioOneWay.Click += radioOneWay_Click;
            stackPanelTripType = new StackPanel();
            // The trip-type radios likewise react only to user clicks.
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
            // The common-location lookup handles both KeyDown and KeyUp. KeyDown is raised before
            // the box processes the key, and KeyUp after the typed text has changed.
            autoCommonLocLookup.KeyDown += autoCommonLocLookup_KeyDown;
            autoCommonLocLookup.KeyUp += autoCommonLocLookup_KeyUp;
            autoCommonLocLookup.SelectionChanged += autoCommonLocLookup_SelectionChanged;
            btnNewCommonLoc = CreateHoverButton();
            btnNewCommonLoc.Click += btnNewCommonLoc_Click;
            borderNewLocChooseAddress = new Border();
            cboAddressCandidates = new ComboBox();
            cboAddressCandidates.SelectionChanged += cboAddressCandidates_SelectionChanged;
            // This button is created with new Button() rather than CreateHoverButton, so it has no
            // hover effect.
            btnBackFromMultipleAddressMatch = new Button();
            btnBackFromMultipleAddressMatch.Click += btnBackFromMultipleAddressMatch_Click;

            // new location
            borderNewLoc = new Border();
            tbNewLocName = CreateNewLocTextBox(tbNewLocName_TextChanged);
            tbNewLocAddress = CreateNewLocTextBox(tbNewLocAddress_TextChanged);
            tbNewLocAddress1 = CreateNewLocTextBox(tbNewLocAddress1_TextChanged);
            tbNewLocAddressCity = CreateNewLocTextBox(tbNewLocAddressCity_TextChanged);
            tbNewLocAddressState = CreateNewLocTextBox(tbNewLocAddressState_TextChanged);
            tbNewLocAddressZip = CreateNewLocTextBox(tbNewLocAddressZip_TextChanged);
            // The phone box gets no TextChanged handler, unlike the name and address boxes.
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
            // The space list reacts to gaining focus as well as to a change of selection.
            cboSpace.GotFocus += cboSpace_GotFocus;
            cboSpace.SelectionChanged += cboSpace_SelectionChanged;
            tbSpaeTypeLabel = new TextBlock();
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
            // This text block is private, unlike the other named elements, and only right-button
            // up is wired on it.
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
            // The weekdays are built in order from Monday to Sunday. All of them share the
            // day-of-week handlers.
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
            // The from-date label acts like a link: hover feedback on Enter and Leave, and the
            // action on left button up.
            textBlockFromDate.MouseEnter += textBlockFromDate_MouseEnter;
            textBlockFromDate.MouseLeave += textBlockFromDate_MouseLeave;
            textBlockFromDate.MouseLeftButtonUp += textBlockFromDate_MouseLeftButtonUp;
            datePickerFromDate = new DatePicker();
            datePickerFromDate.SelectedDateChanged += datePickerFromDate_SelectedDateChanged;
            stackPanelRefresh = new StackPanel();
            // No event is wired on the auto-refresh box here, so toggling it runs no handler from
            // this wiring.
            checkBoxSameDayAutoRefresh = new CheckBox();
            btnRefresh = CreateHoverButton();
            btnRefresh.Click += btnRefresh_Click;
            textBlockToDate = new TextBlock();
            datePickerToDate = new DatePicker();
            datePickerToDate.SelectedDateChanged += datePickerToDate_SelectedDateChanged;
            cboTripType = new ComboBox();
            cboTripType.SelectionChanged += cboTripType_SelectionChanged;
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
            tabControlCharges.SelectionChanged += tabControlCharges_SelectionChanged;
            stackPanelTotalCharge = new StackPanel();
            btn1500 = CreateHoverButton();
            btn1500.Click += btn1500_Click;
            tbChargeTotalForDate = new TextBlock();

            // map and trip grid
            mapMain = new NavigableMap();
            gridRerouteControl = new Grid();
            _ucTripFilter = new TripFilterControl();
            dgAllTrips = new DataGrid();
            dgAllTrips.SelectionChanged += dgAllTrips_SelectionChanged;
            // Sorting is raised before the DataGrid applies its sort, and BeginningEdit before a
            // cell enters edit. Both can be cancelled through their event args.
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
        }
        #endregion
    }
}
