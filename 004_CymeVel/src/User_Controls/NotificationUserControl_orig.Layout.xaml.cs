/*
 * Builds the notification control's whole visual tree in code rather than from markup.
 * InitializeComponent creates a root tab control with ten tabs, and each Build method creates one
 * tab's controls, stores them in the internal fields, wires their events to the control's handler
 * methods, and returns the finished panel. Small New factory helpers each create a control, attach
 * one or two handlers and return it, so that the layout calls can nest them directly inside
 * NewStack. The fields are filled only as a side effect of building, so they stay null until
 * InitializeComponent has run. Several handlers are shared by more than one control.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.ServiceModel;
using Microsoft.Win32;
using System.Data.SqlClient;
using CymeVel;
using DaltaLio.Models;
using SVModel;
using System.Net.Http;
using RestSharp;
using Newtonsoft.Json;
using WatermarkTextBox = Xceed.Wpf.Toolkit.WatermarkTextBox;
using DateTimePicker = Xceed.Wpf.Toolkit.DateTimePicker;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Notification templates, previews, sending, scheduling and history.
    /// </summary>
    public partial class NotificationUserControl_orig : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Root of the control's content. Its tab items are added in a fixed order, so index 0 is
        /// Setup and index 9 is Phone Numbers, and any code that selects or tests tabs by index
        /// depends on that order.
        /// </summary>
        internal TabControl tcNotifications;
        internal TextBlock lblNoteFieldsInstructions;
        internal TextBlock lblNoteFieldsCustomer;
        internal Button btnNoteFirstName;
        internal Button btnNoteLastName;
        internal TextBlock lblNoteFieldsCustomerPU;
        internal Button btnNotePickupDateTime;
        internal Button btnNotePickupDate;
        internal Button btnNotePickupTime;
        internal Button btnNotePickupAddress;
        internal TextBlock lblNoteFieldsCustomerDO;
        internal Button btnNoteDropOffDateTime;
        internal Button btnNoteDropOffDate;
        internal Button btnNoteDropOffTime;
        internal Button btnNoteDropOffAddress;
        internal TextBlock lblNoteCompany;
        internal Button btnNoteCompanyName;
        internal Button btnNoteCompanyPhone;
        internal Button btnNoteCompanyAddress;
        internal Button btnNoteCompanyEmail;
        internal TextBlock lblNoteShortUrl;
        internal Button btnNoteShortUrl;
        /// <summary>
        /// Groups lblFacility and btnFacilityTable so that the field-button column holds the pair
        /// as a single child, and the two can be shown, hidden or moved together through this one
        /// panel.
        /// </summary>
        internal StackPanel spFacilityTableField;
        internal TextBlock lblFacility;
        internal Button btnFacilityTable;
        /// <summary>
        /// Its Content is the clearSelectedTemplate TextBlock, and buttonDeleteSelectedTemplate's
        /// is deleteSelectedTemplate. Because those TextBlocks are kept in fields, the visible
        /// labels can be changed without replacing either button's content.
        /// </summary>
        internal Button buttonNullSelectedTemplate;
        internal TextBlock clearSelectedTemplate;
        internal Button buttonDeleteSelectedTemplate;
        internal TextBlock deleteSelectedTemplate;
        /// <summary>
        /// These three combo boxes get their SelectionChanged handlers when they are created. Any
        /// later change to their selection, whether a user pick or a programmatic SelectedItem or
        /// SelectedIndex assignment, therefore runs the matching handler.
        /// </summary>
        internal ComboBox cboSavedTemplates;
        internal ComboBox cboTemplateType;
        internal ComboBox cboTemplateLanguage;
        internal StackPanel customTemplateNameDescription;
        internal WatermarkTextBox txtTemplateName;
        internal WatermarkTextBox txtTemplateDescription;
        /// <summary>
        /// Added to the same Grid as tcNotificationSetup, after it. A Grid with no row or column
        /// definitions puts both children in one cell and draws the later child on top, so this
        /// border can cover the setup tabs whenever it is visible.
        /// </summary>
        internal Border borderBlankSetupArea;
        internal TabControl tcNotificationSetup;
        internal TextBlock lblNoteEmailFromAddress;
        internal Button btnNoteEmailSettingsUpdate;
        internal WatermarkTextBox txtNoteEmailFromAddress;
        internal StackPanel spEmailSubject;
        internal TextBlock lblNoteEmailSubject;
        internal Button btnNoteClearSubject;
        internal Button btnNoteLoadSubjectDefaultText;
        internal WatermarkTextBox txtNoteEmailSubject;
        internal StackPanel spEmailBody;
        internal TextBlock lblNoteEmailBody;
        internal Button btnNoteClearBody;
        internal Button btnNoteLoadEmailDefaultText;
        internal WatermarkTextBox txtNoteEmailBody;
        internal StackPanel spVoiceBody;
        internal TextBlock lblNotePhoneCall;
        internal Button btnNoteClearVoice;
        internal Button btnNoteLoadVoiceDefaultText;
        internal CheckBox chkVoiceResponseIsRequired;
        internal Button btnNoteVoiceSettingsUpdate;
        internal WatermarkTextBox txtNotePhoneCall;
        internal TextBlock txtNotePhoneNumberTestResults;
        internal StackPanel spTextBody;
        internal TextBlock lblNoteTextMessage;
        internal Button btnNoteClearText;
        internal Button btnNoteLoadTextDefaultText;
        internal CheckBox chkTextResponseIsRequired;
        internal Button btnNoteSMSSettingsUpdate;
        internal Button btnTextSegments;
        internal WatermarkTextBox txtNoteTextMsgBody;
        internal TextBlock txtNoteTextTestResults;
        /// <summary>
        /// Unlike the other setup tabs, the two proximity-alert TabItems are stored in fields, so
        /// the tab items themselves, and not only their contents, can be reached after
        /// construction.
        /// </summary>
        internal TabItem tiProximityAlertVoice;
        internal StackPanel spProximityVoiceBody;
        internal TextBlock lblNoteProximityPhoneCall;
        internal Button btnNoteProximityClearVoice;
        internal Button btnNoteProximityLoadVoiceDefaultText;
        internal CheckBox chkProxVoiceResponseIsRequired;
        internal Button btnNoteProximityVoiceSettingsUpdate;
        internal WatermarkTextBox txtNoteProximityPhoneCall;
        internal TextBlock txtNoteProximityPhoneNumberTestResults;
        internal TabItem tiProximityAlertText;
        internal StackPanel spProximityTextBody;
        internal TextBlock lblNoteProximityTextMessage;
        internal Button btnNoteProximityClearText;
        internal Button btnNoteLoadProximityTextDefaultText;
        internal CheckBox chkProxTextResponseIsRequired;
        internal Button btnNoteProximitySMSSettingsUpdate;
        internal Button btnTextSegments2;
        internal WatermarkTextBox txtNoteProximityTextMsgBody;
        internal TextBlock txtNoteProximityTextTestResults;
        internal TextBlock lblNoteFacilityEmailFromAddress;
        internal Button btnNoteFacilityEmailSettingsUpdate;
        internal WatermarkTextBox txtNoteFacilityEmailFromAddress;
        internal StackPanel spFacilityEmailSubject;
        internal TextBlock lblNoteFacilityEmailSubject;
        internal Button btnNoteClearFacilitySubject;
        internal Button btnNoteLoadFacilitySubjectDefaultText;
        internal WatermarkTextBox txtNoteFacilityEmailSubject;
        internal StackPanel spFacilityEmailBody;
        internal TextBlock lblNoteFacilityEmailBody;
        internal Button btnNoteClearFacilityBody;
        internal Button btnNoteLoadFacilityEmailDefaultText;
        internal WatermarkTextBox txtNoteFacilityEmailBody;
        /// <summary>
        /// No Checked or Unchecked handlers are attached to these four boxes, so toggling them runs
        /// no code by itself. Their IsChecked values matter only where other code reads them.
        /// </summary>
        internal CheckBox checkBoxEmailEnabled;
        internal CheckBox checkBoxPhoneEnabled;
        internal CheckBox checkBoxTextEnabled;
        internal CheckBox checkBoxAtrEnabled;
        internal Button btnUpdateClientNotifySettings;
        /// <summary>
        /// Despite the checkBox prefix these are RadioButtons. All three sit in one StackPanel and
        /// have no GroupName, so WPF treats them as one group: checking one unchecks the other two.
        /// </summary>
        internal RadioButton checkBoxNoteEmail;
        internal RadioButton checkBoxNoteTelephone;
        internal RadioButton checkBoxNoteTxt;
        internal Border borderBlank;
        internal Border borderCustInfo;
        internal Grid gridCustInfo;
        /// <summary>
        /// These four buttons get no Click handler here. Each shows a TextBlock kept in its own
        /// field (textBlockEmailEnabled and so on), so their text can be set directly.
        /// </summary>
        internal Button buttonEmailEnabled;
        internal TextBlock textBlockEmailEnabled;
        internal Button buttonVoiceEnabled;
        internal TextBlock textBlockVoiceEnabled;
        internal Button buttonTextEnabled;
        internal TextBlock textBlockTextEnabled;
        internal Button buttonOptOut;
        internal TextBlock textBlockOptOut;
        internal WatermarkTextBox txtNoteEmailAddressTest;
        internal WatermarkTextBox txtNotePhoneNumberTest;
        /// <summary>
        /// Toggles between using the default template and picking one in cboPreviewSavedTemplates.
        /// Its Checked and Unchecked events go to separate handlers, and an indeterminate state
        /// raises neither of them.
        /// </summary>
        internal CheckBox checkBoxPreviewUseDefaultTemplate;
        internal StackPanel spSelectAnyPreviewTemplate;
        internal Button buttonNullSelectedPreviewTemplate;
        internal ComboBox cboPreviewSavedTemplates;
        internal Button btnNoteTest;
        internal TabControl tcNotificationPreview;
        internal WatermarkTextBox txtNoteEmailSubjectPreview;
        /// <summary>
        /// One of two WebBrowser hosts on the preview tab. The other is facilityEmailFrame, and
        /// each shares a vertical panel with its subject preview box.
        /// </summary>
        internal WebBrowser emailFrame;
        internal WatermarkTextBox txtNoteVoicePreview;
        internal WatermarkTextBox txtNoteTextPreview;
        internal WatermarkTextBox txtNoteFacilityEmailSubjectPreview;
        internal WebBrowser facilityEmailFrame;
        internal DatePicker datePickTrips;
        internal Button btnRefresh;
        internal DataGrid DataGridTrips;
        /// <summary>
        /// A Grid that holds a single horizontal StackPanel: the count label, five notification
        /// radio buttons, and the enable and disable buttons. Because the five radios share that
        /// panel, only one of them can be checked at a time.
        /// </summary>
        internal Grid enableNotificationPanel;
        internal TextBlock customerCountLabel;
        internal RadioButton radioEmailNotify;
        internal RadioButton radioTextNotify;
        internal RadioButton radioVoiceNotify;
        internal RadioButton radioProximityAlerts;
        internal RadioButton radioNotificatioOptOut;
        internal Button buttonEnableNotification;
        internal Button buttonDisableNotification;
        internal TextBox tbFirstName;
        internal TextBox tbLastName;
        internal TextBox tbHomePhone;
        internal TextBox tbPolicy;
        internal CheckBox chkFilterByTripDateRange;
        internal StackPanel fromDatePanel;
        internal DatePicker dpFromDate;
        internal StackPanel toDatePanel;
        internal DatePicker dpToDate;
        internal Button buttonNullFundingSource;
        internal ComboBox cboFundingSource;
        internal Button buttonNullSpaceType;
        internal ComboBox cboSpaceType;
        internal Button buttonNullCustEmailFilter;
        /// <summary>
        /// Each Enabled/IsDisabled pair shares a StackPanel with its null button, so the two radios
        /// of a pair exclude each other while pairs in other rows stay independent. Every one of
        /// them comes from NewFilterRadio.
        /// </summary>
        internal RadioButton radioFilterCustEmailEnabled;
        internal RadioButton radioFilterCustEmailIsDisabled;
        internal Button buttonNullCustTextFilter;
        internal RadioButton radioFilterCustTextEnabled;
        internal RadioButton radioFilterCustTextIsDisabled;
        internal Button buttonNullCustVoiceFilter;
        internal RadioButton radioFilterCustVoiceEnabled;
        internal RadioButton radioFilterCustVoiceIsDisabled;
        internal Button buttonNullCustOptoutFilter;
        internal RadioButton radioFilterCustOptoutEnabled;
        internal RadioButton radioFilterCustOptoutIsDisabled;
        internal Button btnSearch;
        /// <summary>
        /// Covers dgCustomers from the same Grid cell. It is added after the grid, so it draws on
        /// top, and lblBlankCustomers is its only child.
        /// </summary>
        internal Border borderBlankCustomers;
        internal TextBlock lblBlankCustomers;
        internal DataGrid dgCustomers;
        /// <summary>
        /// The only column this code adds to dgCustomers explicitly. Any other columns come from
        /// the grid's own settings or from other code.
        /// </summary>
        internal DataGridTemplateColumn dgtcSameDayAtr;
        internal RadioButton radioNotificationProcessEmail;
        internal RadioButton radioNotificatioProcessText;
        internal RadioButton radioNotificatioProcessVoice;
        internal RadioButton radioNotificatioProcessAll;
        internal Button buttonProcessNotification;
        internal CheckBox checkBoxUseDefaultTemplate;
        internal StackPanel spSelectAnyLiveProcessingTemplate;
        internal Button buttonNullSelectedLiveTemplate;
        internal TextBlock liveProcessingTemplateMoreInfo;
        internal ComboBox cboLiveProcessingSavedTemplates;
        /// <summary>
        /// Six buttons, one per channel and state. Each displays a TextBlock held in a field and
        /// gets no Click handler here.
        /// </summary>
        internal Button btnEmailDisabled;
        internal TextBlock txtEmailDisabled;
        internal Button btnEmailEnabled;
        internal TextBlock txtEmailEnabled;
        internal Button btnVoiceDisabled;
        internal TextBlock txtVoiceDisabled;
        internal Button btnVoiceEnabled;
        internal TextBlock txtVoiceEnabled;
        internal Button btnTextDisabled;
        internal TextBlock txtTextDisabled;
        internal Button btnTextEnabled;
        internal TextBlock txtTextEnabled;
        internal TextBox tbFirstName2;
        internal TextBox tbLastName2;
        internal TextBox tbHomePhone2;
        internal TextBox tbPolicy2;
        internal Button buttonNullFundingSource2;
        internal ComboBox cboFundingSourceLive;
        internal Button buttonNullEmailFilter;
        internal RadioButton radioFilterEmailEnabled;
        internal RadioButton radioFilterEmailIsDisabled;
        internal Button buttonNullTextFilter;
        internal RadioButton radioFilterTextEnabled;
        internal RadioButton radioFilterTextIsDisabled;
        internal Button buttonNullVoiceFilter;
        internal RadioButton radioFilterVoiceEnabled;
        internal RadioButton radioFilterVoiceIsDisabled;
        internal Button buttonNullOptoutFilter;
        internal RadioButton radioFilterOptoutEnabled;
        internal RadioButton radioFilterOptoutIsDisabled;
        internal Button buttonNullSentFilter;
        internal RadioButton radioFilterSentEnabled;
        internal RadioButton radioFilterSentIsDisabled;
        internal Button btnSearch2;
        internal TextBlock lPCustomerGridHeader;
        internal DatePicker datePickForLiveCustomers;
        internal Button btnRefreshLive;
        /// <summary>
        /// Overlays dgLiveCustomers in the same Grid cell, drawn above the grid because it is added
        /// after it.
        /// </summary>
        internal Border borderLiveCustomers;
        internal TextBlock lblLiveCustomers;
        internal DataGrid dgLiveCustomers;
        internal CheckBox facilityTest;
        internal WatermarkTextBox txtFacilityEmailAddressTest;
        internal TextBlock sendFacilityEmailInfo;
        internal TextBlock facEmailCustomerGridHeader;
        internal DatePicker datePickForFacilityEmailCustomers;
        internal Button btnRefreshSendFacilityEmail;
        internal CheckBox facilityCheckBoxUseDefaultTemplate;
        internal StackPanel spSelectAnyFacilityTemplate;
        internal Button buttonNullSelectedFacilityTemplate;
        internal ComboBox cboFacilitySavedTemplates;
        internal Button btnSendFacilityEmail;
        internal TextBlock btnTextSendFacilityEmail;
        /// <summary>
        /// Overlays dgNotificationSendFacilityEmail in the same Grid cell, drawn above the grid
        /// because it is added second.
        /// </summary>
        internal Border borderFacilityEmailCustomers;
        internal TextBlock lblFacilityEmailCustomers;
        internal DataGrid dgNotificationSendFacilityEmail;
        internal Button btnSaveNotificationSchedule;
        internal ComboBox cboScheduleNotificationTemplate;
        internal WatermarkTextBox txtSchNumDays;
        internal DateTimePicker dateSchedStartDate;
        internal CheckBox ckbxSchExpire;
        internal DateTimePicker dateSchedExpireDate;
        internal CheckBox ckbxSchSunday;
        internal CheckBox ckbxSchMonday;
        internal CheckBox ckbxSchTuesday;
        internal CheckBox ckbxSchWednesday;
        internal CheckBox ckbxSchThursday;
        internal CheckBox ckbxSchFriday;
        internal CheckBox ckbxSchSaturday;
        internal CheckBox ckbxSchEnabled;
        internal CheckBox ckbxSchLocked;
        /// <summary>
        /// This is a ListBox, not a ComboBox. Its SelectionChanged handler is attached directly
        /// rather than through NewComboBox, because that helper creates and returns a ComboBox.
        /// </summary>
        internal ListBox cboSchFundingSource;
        internal Button buttonNullSchFundingSource;
        internal CheckBox chkScheduleEmail;
        internal CheckBox chkScheduleText;
        internal CheckBox chkScheduleVoice;
        internal CheckBox chkScheduleFacilityEmail;
        /// <summary>
        /// All five frequency radios share one StackPanel, so they form one exclusive group. Only
        /// checkBoxSchWeekly has handlers: checking Daily while Weekly is checked unchecks Weekly
        /// and so raises checkBoxSchWeekly_Unchecked, while a switch between two other frequencies
        /// raises nothing here.
        /// </summary>
        internal RadioButton checkBoxSchOneTime;
        internal RadioButton checkBoxSchDaily;
        internal RadioButton checkBoxSchWeekly;
        internal RadioButton checkBoxSchMonthly;
        internal RadioButton checkBoxSchYearly;
        internal Button buttonNullSelectedScheduledNotification;
        internal DataGrid dgNotificationSavedSchedule;
        internal TextBlock notificationResultsLabel;
        internal DatePicker dateFromPickForNotificatonResults;
        internal DatePicker dateToPickForNotificatonResults;
        internal Button btnRefreshNotificatonResults;
        internal DataGrid dgNotificationResults;
        internal CheckBox checkBoxShowAllHistory;
        internal TextBlock historyFromLabel;
        internal DatePicker datePickFromDateHistory;
        internal TextBlock historyToLabel;
        internal DatePicker datePickToDateHistory;
        internal Button btnSearchHistory;
        internal DataGrid dgNotificationLog;
        internal DataGrid dgPhoneNumbers;

        /// <summary>
        /// Creates every control and assembles the tree. It must run before any handler or other
        /// member touches the fields, since all of them are assigned only inside the Build methods
        /// it calls.
        /// </summary>
        private void InitializeComponent()
        {
            tcNotifications = new TabControl();
            tcNotifications.Items.Add(NewTab("Setup", BuildSetupTab()));
            tcNotifications.Items.Add(NewTab("Preview & Test", BuildPreviewTab()));
            tcNotifications.Items.Add(NewTab("Trips", BuildTripsTab()));
            tcNotifications.Items.Add(NewTab("Customers", BuildCustomersTab()));
            tcNotifications.Items.Add(NewTab("Live Processing", BuildLiveProcessingTab()));
            tcNotifications.Items.Add(NewTab("Send Facility Email", BuildFacilityEmailTab()));
            tcNotifications.Items.Add(NewTab("Schedule", BuildScheduleTab()));
            tcNotifications.Items.Add(NewTab("Results", BuildResultsTab()));
            tcNotifications.Items.Add(NewTab("History", BuildHistoryTab()));
            tcNotifications.Items.Add(NewTab("Phone Numbers", BuildPhoneNumbersTab()));
            tcNotifications.SelectionChanged += tcNotificationsInner_SelectionChanged;
            Content = tcNotifications;
        }

        /// <summary>
        /// Builds the Setup tab as two columns. The left column is a stack of field-insertion
        /// buttons under section labels. The right column holds template selection, name and
        /// description, the channel setup tabs with their blanking overlay, and the client
        /// notification settings.
        /// </summary>
        private UIElement BuildSetupTab()
        {
            lblNoteFieldsInstructions = new TextBlock();
            lblNoteFieldsCustomer = new TextBlock();
            // Every field button gets its own Click handler, so adding a field means creating a
            // button with its handler and also placing it in fieldsPanel below.
            btnNoteFirstName = NewButton(btnNoteFirstName_Click);
            btnNoteLastName = NewButton(btnNoteLastName_Click);
            lblNoteFieldsCustomerPU = new TextBlock();
            btnNotePickupDateTime = NewButton(btnNotePickupDateTime_Click);
            btnNotePickupDate = NewButton(btnNotePickupDate_Click);
            btnNotePickupTime = NewButton(btnNotePickupTime_Click);
            btnNotePickupAddress = NewButton(btnNotePickupAddress_Click);
            lblNoteFieldsCustomerDO = new TextBlock();
            btnNoteDropOffDateTime = NewButton(btnNoteDropOffDateTime_Click);
            btnNoteDropOffDate = NewButton(btnNoteDropOffDate_Click);
            btnNoteDropOffTime = NewButton(btnNoteDropOffTime_Click);
            btnNoteDropOffAddress = NewButton(btnNoteDropOffAddress_Click);
            lblNoteCompany = new TextBlock();
            btnNoteCompanyName = NewButton(btnNoteCompanyName_Click);
            btnNoteCompanyPhone = NewButton(btnNoteCompanyPhone_Click);
            btnNoteCompanyAddress = NewButton(btnNoteCompanyAddress_Click);
            btnNoteCompanyEmail = NewButton(btnNoteCompanyEmail_Click);
            lblNoteShortUrl = new TextBlock();
            btnNoteShortUrl = NewButton(btnNoteShortUrl_Click);
            lblFacility = new TextBlock();
            btnFacilityTable = NewButton(btnFacilityTable_Click);
            // The facility label and button are wrapped before being added to fieldsPanel, so they
            // take one slot, the last one, in that column.
            spFacilityTableField = NewStack(Orientation.Vertical, lblFacility, btnFacilityTable);

            // Children appear top to bottom in argument order, so each section label must come
            // directly before its own buttons. A WPF element can have only one parent, so none of
            // these may also be added to another panel.
            var fieldsPanel = NewStack(Orientation.Vertical,
                lblNoteFieldsInstructions,
                lblNoteFieldsCustomer, btnNoteFirstName, btnNoteLastName,
                lblNoteFieldsCustomerPU, btnNotePickupDateTime, btnNotePickupDate, btnNotePickupTime, btnNotePickupAddress,
                lblNoteFieldsCustomerDO, btnNoteDropOffDateTime, btnNoteDropOffDate, btnNoteDropOffTime, btnNoteDropOffAddress,
                lblNoteCompany, btnNoteCompanyName, btnNoteCompanyPhone, btnNoteCompanyAddress, btnNoteCompanyEmail,
                lblNoteShortUrl, btnNoteShortUrl,
                spFacilityTableField);

            clearSelectedTemplate = new TextBlock();
            // NewNullButton attaches the click and shared hover handlers. The Content is then
            // replaced with a TextBlock held in a field, so the label stays reachable.
            buttonNullSelectedTemplate = NewNullButton(buttonNullSelectedTemplate_Click);
            buttonNullSelectedTemplate.Content = clearSelectedTemplate;
            deleteSelectedTemplate = new TextBlock();
            buttonDeleteSelectedTemplate = NewNullButton(buttonDeleteSelectedTemplate_Click);
            buttonDeleteSelectedTemplate.Content = deleteSelectedTemplate;
            cboSavedTemplates = NewComboBox(cboSavedTemplates_SelectionChanged);
            cboTemplateType = NewComboBox(cboTemplateType_SelectionChanged);
            cboTemplateLanguage = NewComboBox(cboTemplateLanguage_SelectionChanged);
            // Template name and description come from NewOtherTextBox, so a mouse press on either
            // goes to OtherTextBox_MouseDown before the text box handles it.
            txtTemplateName = NewOtherTextBox();
            txtTemplateDescription = NewOtherTextBox();
            customTemplateNameDescription = NewStack(Orientation.Vertical, txtTemplateName, txtTemplateDescription);

            borderBlankSetupArea = new Border();
            // Channel setup tabs, in order: Email, Voice, Text, Proximity Alert Voice, Proximity
            // Alert Text, Facility Email. tcNotificationsSetup_SelectionChanged receives their
            // switches, and the same routed event then bubbles on to the root tab control's
            // handler.
            tcNotificationSetup = new TabControl();
            tcNotificationSetup.Items.Add(NewTab("Email", BuildEmailSetup()));
            tcNotificationSetup.Items.Add(NewTab("Voice", BuildVoiceSetup()));
            tcNotificationSetup.Items.Add(NewTab("Text", BuildTextSetup()));
            tiProximityAlertVoice = NewTab("Proximity Alert Voice", BuildProximityVoiceSetup());
            tcNotificationSetup.Items.Add(tiProximityAlertVoice);
            tiProximityAlertText = NewTab("Proximity Alert Text", BuildProximityTextSetup());
            tcNotificationSetup.Items.Add(tiProximityAlertText);
            tcNotificationSetup.Items.Add(NewTab("Facility Email", BuildFacilityEmailSetup()));
            tcNotificationSetup.SelectionChanged += tcNotificationsSetup_SelectionChanged;

            // Both children share the single cell. borderBlankSetupArea is added second and so is
            // drawn above tcNotificationSetup.
            var setupArea = new Grid();
            setupArea.Children.Add(tcNotificationSetup);
            setupArea.Children.Add(borderBlankSetupArea);

            // Vertical order of the right column: a row with the clear and delete buttons and the
            // saved-template combo, then type, language, name and description, the overlaid setup
            // area, and finally the client settings block.
            var templatePanel = NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, buttonNullSelectedTemplate, buttonDeleteSelectedTemplate, cboSavedTemplates),
                cboTemplateType,
                cboTemplateLanguage,
                customTemplateNameDescription,
                setupArea,
                BuildClientSettings());

            // The horizontal stack puts the field buttons on the left and the template editor on
            // the right.
            return NewStack(Orientation.Horizontal, fieldsPanel, templatePanel);
        }

        /// <summary>
        /// Builds the Email setup tab: a from-address row with its update button, then a subject
        /// section and a body section, each with a label, a clear button, a load-default button and
        /// a text box.
        /// </summary>
        private UIElement BuildEmailSetup()
        {
            lblNoteEmailFromAddress = new TextBlock();
            // btnUpdate_Click is shared by six update buttons: email, voice, SMS, proximity voice,
            // proximity SMS and facility email. The handler must use the sender to know which
            // settings to update.
            btnNoteEmailSettingsUpdate = NewWillCallButton(btnUpdate_Click);
            txtNoteEmailFromAddress = NewOtherTextBox();

            lblNoteEmailSubject = new TextBlock();
            btnNoteClearSubject = NewButton(btnNoteClearEmailSubject_Click);
            btnNoteLoadSubjectDefaultText = NewButton(btnNoteEmailSubjectLoadDefaultText_Click);
            spEmailSubject = NewStack(Orientation.Horizontal, lblNoteEmailSubject, btnNoteClearSubject, btnNoteLoadSubjectDefaultText);
            // Made directly rather than through NewOtherTextBox, so a press is routed to
            // SubjectTextBox_MouseDown instead. PreviewMouseDown tunnels, so that handler runs
            // before the text box itself reacts to the click.
            txtNoteEmailSubject = new WatermarkTextBox();
            txtNoteEmailSubject.PreviewMouseDown += SubjectTextBox_MouseDown;
            // notificationSubject_OnTextChanged is also attached to txtNoteFacilityEmailSubject,
            // so it runs for edits in both subject boxes.
            txtNoteEmailSubject.TextChanged += notificationSubject_OnTextChanged;

            lblNoteEmailBody = new TextBlock();
            btnNoteClearBody = NewButton(btnNoteClearEmailBody_Click);
            btnNoteLoadEmailDefaultText = NewButton(btnNoteEmailBodyLoadDefaultText_Click);
            spEmailBody = NewStack(Orientation.Horizontal, lblNoteEmailBody, btnNoteClearBody, btnNoteLoadEmailDefaultText);
            // The body box gets a PreviewMouseDown handler but no TextChanged handler, so body
            // edits raise no text-change code from this wiring.
            txtNoteEmailBody = new WatermarkTextBox();
            txtNoteEmailBody.PreviewMouseDown += BodyTextBox_MouseDown;

            return NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, lblNoteEmailFromAddress, btnNoteEmailSettingsUpdate),
                txtNoteEmailFromAddress,
                spEmailSubject, txtNoteEmailSubject,
                spEmailBody, txtNoteEmailBody);
        }

        /// <summary>
        /// Builds the Voice setup tab: a body header row, a response-required check box beside its
        /// update button, the call script box, and a TextBlock for test results.
        /// </summary>
        private UIElement BuildVoiceSetup()
        {
            lblNotePhoneCall = new TextBlock();
            btnNoteClearVoice = NewButton(btnNoteClearVoiceBody_Click);
            btnNoteLoadVoiceDefaultText = NewButton(btnNoteVoiceBodyLoadDefaultText_Click);
            spVoiceBody = NewStack(Orientation.Horizontal, lblNotePhoneCall, btnNoteClearVoice, btnNoteLoadVoiceDefaultText);
            // No handlers are attached, so the box is read-only state until other code reads
            // IsChecked. The same holds for the other three ResponseIsRequired boxes.
            chkVoiceResponseIsRequired = new CheckBox();
            btnNoteVoiceSettingsUpdate = NewWillCallButton(btnUpdate_Click);
            txtNotePhoneCall = new WatermarkTextBox();
            txtNotePhoneNumberTestResults = new TextBlock();

            return NewStack(Orientation.Vertical,
                spVoiceBody,
                NewStack(Orientation.Horizontal, chkVoiceResponseIsRequired, btnNoteVoiceSettingsUpdate),
                txtNotePhoneCall,
                txtNotePhoneNumberTestResults);
        }

        /// <summary>
        /// Builds the Text setup tab, which has the same layout as Voice plus a segments button on
        /// the settings row.
        /// </summary>
        private UIElement BuildTextSetup()
        {
            lblNoteTextMessage = new TextBlock();
            btnNoteClearText = NewButton(btnNoteClearTextBody_Click);
            btnNoteLoadTextDefaultText = NewButton(btnNoteTextBodyLoadDefaultText_Click);
            spTextBody = NewStack(Orientation.Horizontal, lblNoteTextMessage, btnNoteClearText, btnNoteLoadTextDefaultText);
            chkTextResponseIsRequired = new CheckBox();
            btnNoteSMSSettingsUpdate = NewWillCallButton(btnUpdate_Click);
            // btnTextSegments_Click is shared with btnTextSegments2 on the proximity text tab, so
            // the handler must use the sender to tell which message body to measure.
            btnTextSegments = NewButton(btnTextSegments_Click);
            txtNoteTextMsgBody = new WatermarkTextBox();
            // Among the message body boxes, this one and txtNoteProximityTextMsgBody are the only
            // ones with a TextChanged handler, and each has its own.
            txtNoteTextMsgBody.TextChanged += notificationBody_OnTextChanged;
            txtNoteTextTestResults = new TextBlock();

            return NewStack(Orientation.Vertical,
                spTextBody,
                NewStack(Orientation.Horizontal, chkTextResponseIsRequired, btnNoteSMSSettingsUpdate, btnTextSegments),
                txtNoteTextMsgBody,
                txtNoteTextTestResults);
        }

        /// <summary>
        /// Builds the Proximity Alert Voice setup tab with the same layout as the Voice tab, using
        /// the proximity fields and handlers.
        /// </summary>
        private UIElement BuildProximityVoiceSetup()
        {
            lblNoteProximityPhoneCall = new TextBlock();
            btnNoteProximityClearVoice = NewButton(btnNoteProximityClearVoiceBody_Click);
            btnNoteProximityLoadVoiceDefaultText = NewButton(btnNoteProximityVoiceBodyLoadDefaultText_Click);
            spProximityVoiceBody = NewStack(Orientation.Horizontal, lblNoteProximityPhoneCall, btnNoteProximityClearVoice, btnNoteProximityLoadVoiceDefaultText);
            chkProxVoiceResponseIsRequired = new CheckBox();
            btnNoteProximityVoiceSettingsUpdate = NewWillCallButton(btnUpdate_Click);
            txtNoteProximityPhoneCall = new WatermarkTextBox();
            txtNoteProximityPhoneNumberTestResults = new TextBlock();

            return NewStack(Orientation.Vertical,
                spProximityVoiceBody,
                NewStack(Orientation.Horizontal, chkProxVoiceResponseIsRequired, btnNoteProximityVoiceSettingsUpdate),
                txtNoteProximityPhoneCall,
                txtNoteProximityPhoneNumberTestResults);
        }

        /// <summary>
        /// Builds the Proximity Alert Text setup tab with the same layout as the Text tab, using
        /// the proximity fields.
        /// </summary>
        private UIElement BuildProximityTextSetup()
        {
            lblNoteProximityTextMessage = new TextBlock();
            btnNoteProximityClearText = NewButton(btnNoteProximityClearTextBody_Click);
            btnNoteLoadProximityTextDefaultText = NewButton(btnNoteProximityTextBodyLoadDefaultText_Click);
            spProximityTextBody = NewStack(Orientation.Horizontal, lblNoteProximityTextMessage, btnNoteProximityClearText, btnNoteLoadProximityTextDefaultText);
            chkProxTextResponseIsRequired = new CheckBox();
            btnNoteProximitySMSSettingsUpdate = NewWillCallButton(btnUpdate_Click);
            btnTextSegments2 = NewButton(btnTextSegments_Click);
            txtNoteProximityTextMsgBody = new WatermarkTextBox();
            // ProximityNotificationBody_OnTextChanged is separate from the handler on the regular
            // text body, so edits in each box run different code.
            txtNoteProximityTextMsgBody.TextChanged += ProximityNotificationBody_OnTextChanged;
            txtNoteProximityTextTestResults = new TextBlock();

            return NewStack(Orientation.Vertical,
                spProximityTextBody,
                NewStack(Orientation.Horizontal, chkProxTextResponseIsRequired, btnNoteProximitySMSSettingsUpdate, btnTextSegments2),
                txtNoteProximityTextMsgBody,
                txtNoteProximityTextTestResults);
        }

        /// <summary>
        /// Builds the Facility Email setup tab with the same layout as Email. Its subject and body
        /// boxes have their own mouse-down handlers, and the subject shares the email subject's
        /// TextChanged handler.
        /// </summary>
        private UIElement BuildFacilityEmailSetup()
        {
            lblNoteFacilityEmailFromAddress = new TextBlock();
            btnNoteFacilityEmailSettingsUpdate = NewWillCallButton(btnUpdate_Click);
            txtNoteFacilityEmailFromAddress = NewOtherTextBox();

            lblNoteFacilityEmailSubject = new TextBlock();
            btnNoteClearFacilitySubject = NewButton(btnNoteClearFacilityEmailSubject_Click);
            btnNoteLoadFacilitySubjectDefaultText = NewButton(btnNoteFacilityEmailSubjectLoadDefaultText_Click);
            spFacilityEmailSubject = NewStack(Orientation.Horizontal, lblNoteFacilityEmailSubject, btnNoteClearFacilitySubject, btnNoteLoadFacilitySubjectDefaultText);
            txtNoteFacilityEmailSubject = new WatermarkTextBox();
            txtNoteFacilityEmailSubject.PreviewMouseDown += FacilitySubjectTextBox_MouseDown;
            txtNoteFacilityEmailSubject.TextChanged += notificationSubject_OnTextChanged;

            lblNoteFacilityEmailBody = new TextBlock();
            btnNoteClearFacilityBody = NewButton(btnNoteClearFacilityEmailBody_Click);
            btnNoteLoadFacilityEmailDefaultText = NewButton(btnNoteFacilityEmailBodyLoadDefaultText_Click);
            spFacilityEmailBody = NewStack(Orientation.Horizontal, lblNoteFacilityEmailBody, btnNoteClearFacilityBody, btnNoteLoadFacilityEmailDefaultText);
            txtNoteFacilityEmailBody = new WatermarkTextBox();
            txtNoteFacilityEmailBody.PreviewMouseDown += FacilityBodyTextBox_MouseDown;

            return NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, lblNoteFacilityEmailFromAddress, btnNoteFacilityEmailSettingsUpdate),
                txtNoteFacilityEmailFromAddress,
                spFacilityEmailSubject, txtNoteFacilityEmailSubject,
                spFacilityEmailBody, txtNoteFacilityEmailBody);
        }

        /// <summary>
        /// Builds the client settings block: channel check boxes with an update button, a row of
        /// three exclusive radios, a blank border, and a bordered grid of four status buttons.
        /// </summary>
        private UIElement BuildClientSettings()
        {
            checkBoxEmailEnabled = new CheckBox();
            checkBoxPhoneEnabled = new CheckBox();
            checkBoxTextEnabled = new CheckBox();
            checkBoxAtrEnabled = new CheckBox();
            // The only button in this block with a Click handler. Through NewWillCallButton it
            // also gets the shared btnWillCall hover handlers.
            btnUpdateClientNotifySettings = NewWillCallButton(btnUpdateClientNotifySettings_Click);
            checkBoxNoteEmail = new RadioButton();
            checkBoxNoteTelephone = new RadioButton();
            checkBoxNoteTxt = new RadioButton();
            // This border sits in a StackPanel, not a Grid, so unlike the other blank borders it
            // stacks below the radios instead of overlaying another element.
            borderBlank = new Border();

            textBlockEmailEnabled = new TextBlock();
            buttonEmailEnabled = new Button { Content = textBlockEmailEnabled };
            textBlockVoiceEnabled = new TextBlock();
            buttonVoiceEnabled = new Button { Content = textBlockVoiceEnabled };
            textBlockTextEnabled = new TextBlock();
            buttonTextEnabled = new Button { Content = textBlockTextEnabled };
            textBlockOptOut = new TextBlock();
            buttonOptOut = new Button { Content = textBlockOptOut };

            // gridCustInfo holds one horizontal panel with the four status buttons, and
            // borderCustInfo wraps the grid.
            gridCustInfo = new Grid();
            gridCustInfo.Children.Add(NewStack(Orientation.Horizontal, buttonEmailEnabled, buttonVoiceEnabled, buttonTextEnabled, buttonOptOut));
            borderCustInfo = new Border { Child = gridCustInfo };

            return NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, checkBoxEmailEnabled, checkBoxPhoneEnabled, checkBoxTextEnabled, checkBoxAtrEnabled, btnUpdateClientNotifySettings),
                NewStack(Orientation.Horizontal, checkBoxNoteEmail, checkBoxNoteTelephone, checkBoxNoteTxt),
                borderBlank,
                borderCustInfo);
        }

        /// <summary>
        /// Builds the Preview &amp; Test tab: test address and phone inputs, a default-template
        /// check box, a template picker row, a test button, and a tab control with four previews
        /// whose order matches the channel setup tabs minus the proximity ones.
        /// </summary>
        private UIElement BuildPreviewTab()
        {
            txtNoteEmailAddressTest = NewOtherTextBox();
            txtNotePhoneNumberTest = new WatermarkTextBox();
            checkBoxPreviewUseDefaultTemplate = NewCheckBox(previewCheckBoxUseDefault_Checked, previewCheckBoxUseDefault_Unchecked);
            buttonNullSelectedPreviewTemplate = NewNullButton(buttonNullSelectedPreviewTemplate_Click);
            // The preview template combo reports to cboLivePreviewTemplate_SelectionChanged. Live
            // processing uses cboLiveProcessingTemplate_SelectionChanged, so the two pickers run
            // different handlers.
            cboPreviewSavedTemplates = NewComboBox(cboLivePreviewTemplate_SelectionChanged);
            spSelectAnyPreviewTemplate = NewStack(Orientation.Horizontal, buttonNullSelectedPreviewTemplate, cboPreviewSavedTemplates);
            btnNoteTest = NewButton(btnNoteTest_Click);

            txtNoteEmailSubjectPreview = new WatermarkTextBox();
            emailFrame = new WebBrowser();
            txtNoteVoicePreview = new WatermarkTextBox();
            txtNoteTextPreview = new WatermarkTextBox();
            txtNoteFacilityEmailSubjectPreview = new WatermarkTextBox();
            facilityEmailFrame = new WebBrowser();

            // tcNotificationsPreview_SelectionChanged receives switches between these previews. As
            // with the setup tabs, the event then bubbles to the root tab control's handler.
            tcNotificationPreview = new TabControl();
            tcNotificationPreview.Items.Add(NewTab("Email", NewStack(Orientation.Vertical, txtNoteEmailSubjectPreview, emailFrame)));
            tcNotificationPreview.Items.Add(NewTab("Voice", txtNoteVoicePreview));
            tcNotificationPreview.Items.Add(NewTab("Text", txtNoteTextPreview));
            tcNotificationPreview.Items.Add(NewTab("Facility Email", NewStack(Orientation.Vertical, txtNoteFacilityEmailSubjectPreview, facilityEmailFrame)));
            tcNotificationPreview.SelectionChanged += tcNotificationsPreview_SelectionChanged;

            return NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, txtNoteEmailAddressTest, txtNotePhoneNumberTest),
                checkBoxPreviewUseDefaultTemplate,
                spSelectAnyPreviewTemplate,
                btnNoteTest,
                tcNotificationPreview);
        }

        /// <summary>
        /// Builds the Trips tab: a date picker and refresh button above the trips grid.
        /// </summary>
        private UIElement BuildTripsTab()
        {
            datePickTrips = NewDatePicker(datePickTrips_SelectedDateChanged);
            btnRefresh = NewWillCallButton(btnRefresh_Click);
            DataGridTrips = new DataGrid();
            // The grid's selection and sorting go to the DataGridUnsch handlers. Sorting fires
            // before the grid applies its own sort, so a handler can take over by setting
            // e.Handled.
            DataGridTrips.SelectionChanged += DataGridUnsch_SelectionChanged;
            DataGridTrips.Sorting += DataGridUnsch_Sorting;

            return NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, datePickTrips, btnRefresh),
                DataGridTrips);
        }

        /// <summary>
        /// Builds the Customers tab: a bulk enable/disable bar, name, phone and policy search
        /// boxes, an optional trip date range, funding source and space type pickers, four
        /// enabled/disabled filter pairs, a search button, and the customers grid with its overlay.
        /// </summary>
        private UIElement BuildCustomersTab()
        {
            customerCountLabel = new TextBlock();
            radioEmailNotify = new RadioButton();
            radioTextNotify = new RadioButton();
            radioVoiceNotify = new RadioButton();
            radioProximityAlerts = new RadioButton();
            radioNotificatioOptOut = new RadioButton();
            buttonEnableNotification = NewButton(buttonEnableNotification_Click);
            buttonDisableNotification = NewButton(buttonDisableNotification_Click);
            enableNotificationPanel = new Grid();
            // The count label, five notification-type radios and both action buttons share one
            // panel. Only one radio can be checked, so each enable or disable click applies to a
            // single notification type.
            enableNotificationPanel.Children.Add(NewStack(Orientation.Horizontal,
                customerCountLabel,
                radioEmailNotify, radioTextNotify, radioVoiceNotify, radioProximityAlerts, radioNotificatioOptOut,
                buttonEnableNotification, buttonDisableNotification));

            // These search boxes have no handlers here, so their text is used only when something
            // reads it, such as the search button's handler.
            tbFirstName = new TextBox();
            tbLastName = new TextBox();
            tbHomePhone = new TextBox();
            tbPolicy = new TextBox();
            // Each date picker sits in its own panel (fromDatePanel, toDatePanel), so either range
            // end can be shown or hidden as a unit when the range filter is checked or unchecked.
            chkFilterByTripDateRange = NewCheckBox(chkFilterByTripDateRange_Checked, chkFilterByTripDateRange_Unchecked);
            dpFromDate = NewDatePicker(dpFromDate_SelectedDateChanged);
            fromDatePanel = NewStack(Orientation.Horizontal, dpFromDate);
            dpToDate = NewDatePicker(dpToDate_SelectedDateChanged);
            toDatePanel = NewStack(Orientation.Horizontal, dpToDate);

            buttonNullFundingSource = NewNullButton(buttonNullFundingSource_Click);
            cboFundingSource = NewComboBox(cboFundingSource_SelectionChanged);
            // Unlike the other null buttons, this one is made with NewButton and wired to its own
            // buttonNullSpaceType hover handlers, not the shared funding-source ones.
            buttonNullSpaceType = NewButton(buttonNullSpaceType_Click);
            buttonNullSpaceType.MouseEnter += buttonNullSpaceType_MouseEnter;
            buttonNullSpaceType.MouseLeave += buttonNullSpaceType_MouseLeave;
            cboSpaceType = NewComboBox(cboSpaceType_SelectionChanged);

            // Each filter row pairs a null button with two radios. The radios raise only
            // radioButtons_CheckedChanged, so clearing a row is left to its null button's own
            // handler.
            buttonNullCustEmailFilter = NewNullButton(buttonNullCustEmailFilter_Click);
            radioFilterCustEmailEnabled = NewFilterRadio();
            radioFilterCustEmailIsDisabled = NewFilterRadio();
            buttonNullCustTextFilter = NewNullButton(buttonNullCustTextFilter_Click);
            radioFilterCustTextEnabled = NewFilterRadio();
            radioFilterCustTextIsDisabled = NewFilterRadio();
            buttonNullCustVoiceFilter = NewNullButton(buttonNullCustVoiceFilter_Click);
            radioFilterCustVoiceEnabled = NewFilterRadio();
            radioFilterCustVoiceIsDisabled = NewFilterRadio();
            buttonNullCustOptoutFilter = NewNullButton(buttonNullCustOptoutFilter_Click);
            radioFilterCustOptoutEnabled = NewFilterRadio();
            radioFilterCustOptoutIsDisabled = NewFilterRadio();
            btnSearch = NewButton(btnSearch_Click);

            lblBlankCustomers = new TextBlock();
            borderBlankCustomers = new Border { Child = lblBlankCustomers };
            dgtcSameDayAtr = new DataGridTemplateColumn();
            dgCustomers = new DataGrid();
            dgCustomers.Columns.Add(dgtcSameDayAtr);
            dgCustomers.SelectionChanged += dgCustomers_SelectionChanged;

            // The grid and its blank border share one cell, and the border, added second, draws on
            // top.
            var customersArea = new Grid();
            customersArea.Children.Add(dgCustomers);
            customersArea.Children.Add(borderBlankCustomers);

            return NewStack(Orientation.Vertical,
                enableNotificationPanel,
                NewStack(Orientation.Horizontal, tbFirstName, tbLastName, tbHomePhone, tbPolicy),
                NewStack(Orientation.Horizontal, chkFilterByTripDateRange, fromDatePanel, toDatePanel),
                NewStack(Orientation.Horizontal, buttonNullFundingSource, cboFundingSource),
                NewStack(Orientation.Horizontal, buttonNullSpaceType, cboSpaceType),
                NewStack(Orientation.Horizontal, buttonNullCustEmailFilter, radioFilterCustEmailEnabled, radioFilterCustEmailIsDisabled),
                NewStack(Orientation.Horizontal, buttonNullCustTextFilter, radioFilterCustTextEnabled, radioFilterCustTextIsDisabled),
                NewStack(Orientation.Horizontal, buttonNullCustVoiceFilter, radioFilterCustVoiceEnabled, radioFilterCustVoiceIsDisabled),
                NewStack(Orientation.Horizontal, buttonNullCustOptoutFilter, radioFilterCustOptoutEnabled, radioFilterCustOptoutIsDisabled),
                btnSearch,
                customersArea);
        }

        /// <summary>
        /// Builds the Live Processing tab: channel radios and a process button, template selection,
        /// six channel status buttons, a second set of search boxes and filters that includes a
        /// sent filter, a date row with refresh, and the live customers grid with its overlay.
        /// </summary>
        private UIElement BuildLiveProcessingTab()
        {
            // Email, Text, Voice and All share one panel with buttonProcessNotification, so
            // exactly one choice can be active when processing starts.
            radioNotificationProcessEmail = new RadioButton();
            radioNotificatioProcessText = new RadioButton();
            radioNotificatioProcessVoice = new RadioButton();
            radioNotificatioProcessAll = new RadioButton();
            buttonProcessNotification = NewButton(buttonProcessNotification_Click);

            // Same pattern as the preview tab, but with its own check box handlers and combo
            // handler, plus a liveProcessingTemplateMoreInfo TextBlock between the null button and
            // the combo.
            checkBoxUseDefaultTemplate = NewCheckBox(checkBoxUseDefault_Checked, checkBoxUseDefault_Unchecked);
            buttonNullSelectedLiveTemplate = NewNullButton(buttonNullSelectedLiveTemplate_Click);
            liveProcessingTemplateMoreInfo = new TextBlock();
            cboLiveProcessingSavedTemplates = NewComboBox(cboLiveProcessingTemplate_SelectionChanged);
            spSelectAnyLiveProcessingTemplate = NewStack(Orientation.Horizontal, buttonNullSelectedLiveTemplate, liveProcessingTemplateMoreInfo, cboLiveProcessingSavedTemplates);

            txtEmailDisabled = new TextBlock();
            btnEmailDisabled = new Button { Content = txtEmailDisabled };
            txtEmailEnabled = new TextBlock();
            btnEmailEnabled = new Button { Content = txtEmailEnabled };
            txtVoiceDisabled = new TextBlock();
            btnVoiceDisabled = new Button { Content = txtVoiceDisabled };
            txtVoiceEnabled = new TextBlock();
            btnVoiceEnabled = new Button { Content = txtVoiceEnabled };
            txtTextDisabled = new TextBlock();
            btnTextDisabled = new Button { Content = txtTextDisabled };
            txtTextEnabled = new TextBlock();
            btnTextEnabled = new Button { Content = txtTextEnabled };

            // A second, separate set of name, phone and policy boxes. Text typed on the Customers
            // tab does not appear here, because these are distinct controls.
            tbFirstName2 = new TextBox();
            tbLastName2 = new TextBox();
            tbHomePhone2 = new TextBox();
            tbPolicy2 = new TextBox();
            buttonNullFundingSource2 = NewNullButton(buttonNullFundingSourceLive_Click);
            cboFundingSourceLive = NewComboBox(cboFundingSourceLive_SelectionChanged);

            // Five filter pairs: email, text, voice, opt-out and sent. They all share
            // radioButtons_CheckedChanged with the Customers tab filters, so the handler must use
            // the sender to know which tab's filter changed.
            buttonNullEmailFilter = NewNullButton(buttonNullEmailFilter_Click);
            radioFilterEmailEnabled = NewFilterRadio();
            radioFilterEmailIsDisabled = NewFilterRadio();
            buttonNullTextFilter = NewNullButton(buttonNullTextFilter_Click);
            radioFilterTextEnabled = NewFilterRadio();
            radioFilterTextIsDisabled = NewFilterRadio();
            buttonNullVoiceFilter = NewNullButton(buttonNullVoiceFilter_Click);
            radioFilterVoiceEnabled = NewFilterRadio();
            radioFilterVoiceIsDisabled = NewFilterRadio();
            buttonNullOptoutFilter = NewNullButton(buttonNullOptoutFilter_Click);
            radioFilterOptoutEnabled = NewFilterRadio();
            radioFilterOptoutIsDisabled = NewFilterRadio();
            buttonNullSentFilter = NewNullButton(buttonNullSentFilter_Click);
            radioFilterSentEnabled = NewFilterRadio();
            radioFilterSentIsDisabled = NewFilterRadio();
            btnSearch2 = NewButton(btnSearchLive_Click);

            lPCustomerGridHeader = new TextBlock();
            // The date picker raises its own SelectedDateChanged handler, and btnRefreshLive gives
            // a separate refresh path with the shared hover behaviour.
            datePickForLiveCustomers = NewDatePicker(datePickForLiveCustomers_SelectedDateChanged);
            btnRefreshLive = NewWillCallButton(btnRefreshLive_Click);
            lblLiveCustomers = new TextBlock();
            borderLiveCustomers = new Border { Child = lblLiveCustomers };
            dgLiveCustomers = new DataGrid();

            var liveCustomersArea = new Grid();
            liveCustomersArea.Children.Add(dgLiveCustomers);
            liveCustomersArea.Children.Add(borderLiveCustomers);

            return NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, radioNotificationProcessEmail, radioNotificatioProcessText, radioNotificatioProcessVoice, radioNotificatioProcessAll, buttonProcessNotification),
                checkBoxUseDefaultTemplate,
                spSelectAnyLiveProcessingTemplate,
                NewStack(Orientation.Horizontal, btnEmailDisabled, btnEmailEnabled, btnVoiceDisabled, btnVoiceEnabled, btnTextDisabled, btnTextEnabled),
                NewStack(Orientation.Horizontal, tbFirstName2, tbLastName2, tbHomePhone2, tbPolicy2),
                NewStack(Orientation.Horizontal, buttonNullFundingSource2, cboFundingSourceLive),
                NewStack(Orientation.Horizontal, buttonNullEmailFilter, radioFilterEmailEnabled, radioFilterEmailIsDisabled),
                NewStack(Orientation.Horizontal, buttonNullTextFilter, radioFilterTextEnabled, radioFilterTextIsDisabled),
                NewStack(Orientation.Horizontal, buttonNullVoiceFilter, radioFilterVoiceEnabled, radioFilterVoiceIsDisabled),
                NewStack(Orientation.Horizontal, buttonNullOptoutFilter, radioFilterOptoutEnabled, radioFilterOptoutIsDisabled),
                NewStack(Orientation.Horizontal, buttonNullSentFilter, radioFilterSentEnabled, radioFilterSentIsDisabled),
                btnSearch2,
                NewStack(Orientation.Horizontal, lPCustomerGridHeader, datePickForLiveCustomers, btnRefreshLive),
                liveCustomersArea);
        }

        /// <summary>
        /// Builds the Send Facility Email tab: a test toggle with a test address box, an info line,
        /// a date and refresh row, template selection, a send button, the customers grid with its
        /// overlay, and a TextBlock at the bottom that reacts to right clicks.
        /// </summary>
        private UIElement BuildFacilityEmailTab()
        {
            // facilityTest raises separate Checked and Unchecked handlers.
            // txtFacilityEmailAddressTest comes from NewOtherTextBox and so shares
            // OtherTextBox_MouseDown.
            facilityTest = NewCheckBox(facilityTest_Checked, facilityTest_Unchecked);
            txtFacilityEmailAddressTest = NewOtherTextBox();
            sendFacilityEmailInfo = new TextBlock();
            facEmailCustomerGridHeader = new TextBlock();
            datePickForFacilityEmailCustomers = NewDatePicker(datePickForFacilityEmailCustomers_SelectedDateChanged);
            btnRefreshSendFacilityEmail = NewWillCallButton(btnRefreshFacilityEmail_Click);

            // The Unchecked handler's name is spelled differently from the Checked one and is
            // wired exactly as named.
            facilityCheckBoxUseDefaultTemplate = NewCheckBox(facilityCheckBoxUseDefault_Checked, faciltiyCheckBoxUseDefault_Unchecked);
            buttonNullSelectedFacilityTemplate = NewNullButton(buttonNullSelectedFacilityTemplate_Click);
            cboFacilitySavedTemplates = NewComboBox(cboFacilityTemplate_SelectionChanged);
            spSelectAnyFacilityTemplate = NewStack(Orientation.Horizontal, buttonNullSelectedFacilityTemplate, cboFacilitySavedTemplates);

            btnTextSendFacilityEmail = new TextBlock();
            // The send button's label is the btnTextSendFacilityEmail TextBlock, which despite its
            // prefix is not a button, so the label text can be changed through that field.
            btnSendFacilityEmail = NewButton(btnSendFaciltiyEmails_Click);
            btnSendFacilityEmail.Content = btnTextSendFacilityEmail;

            lblFacilityEmailCustomers = new TextBlock();
            borderFacilityEmailCustomers = new Border { Child = lblFacilityEmailCustomers };
            dgNotificationSendFacilityEmail = new DataGrid();
            // DataGridSchedule_SelectionChanged is also attached to dgNotificationSavedSchedule,
            // so the handler receives selections from both grids and must tell them apart by
            // sender.
            dgNotificationSendFacilityEmail.SelectionChanged += DataGridSchedule_SelectionChanged;

            var facilityCustomersArea = new Grid();
            facilityCustomersArea.Children.Add(dgNotificationSendFacilityEmail);
            facilityCustomersArea.Children.Add(borderFacilityEmailCustomers);

            // Kept only in a local variable, so it can be reached later only through the sender of
            // TextBlock_MouseRightButtonUp.
            var copyTextBlock = new TextBlock();
            copyTextBlock.MouseRightButtonUp += TextBlock_MouseRightButtonUp;

            return NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, facilityTest, txtFacilityEmailAddressTest),
                sendFacilityEmailInfo,
                NewStack(Orientation.Horizontal, facEmailCustomerGridHeader, datePickForFacilityEmailCustomers, btnRefreshSendFacilityEmail),
                facilityCheckBoxUseDefaultTemplate,
                spSelectAnyFacilityTemplate,
                btnSendFacilityEmail,
                facilityCustomersArea,
                copyTextBlock);
        }

        /// <summary>
        /// Builds the Schedule tab: save button, template combo and day count, start and optional
        /// expiry dates, weekday check boxes, enabled and locked flags, a funding source list,
        /// channel check boxes, frequency radios, and the saved schedules grid with its clear
        /// button.
        /// </summary>
        private UIElement BuildScheduleTab()
        {
            btnSaveNotificationSchedule = NewWillCallButton(btnSaveNotificationSchedule_Click);
            cboScheduleNotificationTemplate = NewComboBox(cboSchTemplate_SelectionChanged);
            txtSchNumDays = new WatermarkTextBox();
            dateSchedStartDate = new DateTimePicker();
            // Expiry is a check box with separate Checked and Unchecked handlers next to its own
            // DateTimePicker. dateSchedStartDate and dateSchedExpireDate get no handlers here.
            ckbxSchExpire = NewCheckBox(checkBoxSchExpire_Checked, checkBoxSchExpire_Unchecked);
            dateSchedExpireDate = new DateTimePicker();

            // All seven weekday boxes share the same two handlers, so the handlers must use the
            // sender to know which day changed.
            ckbxSchSunday = NewCheckBox(checkBoxSchDaySelected_Checked, checkBoxSchDaySelected_Unchecked);
            ckbxSchMonday = NewCheckBox(checkBoxSchDaySelected_Checked, checkBoxSchDaySelected_Unchecked);
            ckbxSchTuesday = NewCheckBox(checkBoxSchDaySelected_Checked, checkBoxSchDaySelected_Unchecked);
            ckbxSchWednesday = NewCheckBox(checkBoxSchDaySelected_Checked, checkBoxSchDaySelected_Unchecked);
            ckbxSchThursday = NewCheckBox(checkBoxSchDaySelected_Checked, checkBoxSchDaySelected_Unchecked);
            ckbxSchFriday = NewCheckBox(checkBoxSchDaySelected_Checked, checkBoxSchDaySelected_Unchecked);
            ckbxSchSaturday = NewCheckBox(checkBoxSchDaySelected_Checked, checkBoxSchDaySelected_Unchecked);

            // ckbxSchEnabled has Checked and Unchecked handlers, while ckbxSchLocked has none.
            ckbxSchEnabled = NewCheckBox(checkBoxSchEnabled_Checked, checkBoxSchEnabled_Unchecked);
            ckbxSchLocked = new CheckBox();

            cboSchFundingSource = new ListBox();
            cboSchFundingSource.SelectionChanged += cboSchFundingSource_SelectionChanged;
            // Made with NewWillCallButton, so it gets the btnWillCall hover handlers rather than
            // the funding-source hover handlers used by the other null buttons.
            buttonNullSchFundingSource = NewWillCallButton(buttonNullSchFundingSource_Click);

            // The four channel check boxes have no handlers, so a schedule's channels are known
            // only when their IsChecked values are read.
            chkScheduleEmail = new CheckBox();
            chkScheduleText = new CheckBox();
            chkScheduleVoice = new CheckBox();
            chkScheduleFacilityEmail = new CheckBox();

            checkBoxSchOneTime = new RadioButton();
            checkBoxSchDaily = new RadioButton();
            checkBoxSchWeekly = new RadioButton();
            checkBoxSchWeekly.Checked += checkBoxSchWeekly_Checked;
            checkBoxSchWeekly.Unchecked += checkBoxSchWeekly_Unchecked;
            checkBoxSchMonthly = new RadioButton();
            checkBoxSchYearly = new RadioButton();

            buttonNullSelectedScheduledNotification = NewNullButton(buttonNullSelectedScheduledNotification_Click);
            dgNotificationSavedSchedule = new DataGrid();
            // Shares DataGridSchedule_SelectionChanged with the facility email grid.
            dgNotificationSavedSchedule.SelectionChanged += DataGridSchedule_SelectionChanged;

            return NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, btnSaveNotificationSchedule, cboScheduleNotificationTemplate, txtSchNumDays),
                NewStack(Orientation.Horizontal, dateSchedStartDate, ckbxSchExpire, dateSchedExpireDate),
                NewStack(Orientation.Horizontal, ckbxSchSunday, ckbxSchMonday, ckbxSchTuesday, ckbxSchWednesday, ckbxSchThursday, ckbxSchFriday, ckbxSchSaturday),
                NewStack(Orientation.Horizontal, ckbxSchEnabled, ckbxSchLocked),
                NewStack(Orientation.Horizontal, cboSchFundingSource, buttonNullSchFundingSource),
                NewStack(Orientation.Horizontal, chkScheduleEmail, chkScheduleText, chkScheduleVoice, chkScheduleFacilityEmail),
                NewStack(Orientation.Horizontal, checkBoxSchOneTime, checkBoxSchDaily, checkBoxSchWeekly, checkBoxSchMonthly, checkBoxSchYearly),
                buttonNullSelectedScheduledNotification,
                dgNotificationSavedSchedule);
        }

        /// <summary>
        /// Builds the Results tab: a label, from and to date pickers with no handlers, a refresh
        /// button, and the results grid. Changing a date does nothing until refresh is clicked.
        /// </summary>
        private UIElement BuildResultsTab()
        {
            notificationResultsLabel = new TextBlock();
            dateFromPickForNotificatonResults = new DatePicker();
            dateToPickForNotificatonResults = new DatePicker();
            btnRefreshNotificatonResults = NewWillCallButton(btnRefreshNotificatonResults_Click);
            dgNotificationResults = new DataGrid();

            return NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, notificationResultsLabel, dateFromPickForNotificatonResults, dateToPickForNotificatonResults, btnRefreshNotificatonResults),
                dgNotificationResults);
        }

        /// <summary>
        /// Builds the History tab: a show-all check box with separate Checked and Unchecked
        /// handlers, from and to labels and pickers, a search button, and the log grid. The date
        /// pickers raise no events here.
        /// </summary>
        private UIElement BuildHistoryTab()
        {
            checkBoxShowAllHistory = NewCheckBox(checkBoxShowAllHistory_Checked, checkBoxShowAllHistory_Unchecked);
            historyFromLabel = new TextBlock();
            datePickFromDateHistory = new DatePicker();
            historyToLabel = new TextBlock();
            datePickToDateHistory = new DatePicker();
            btnSearchHistory = NewButton(btnSearchHistory_Click);
            dgNotificationLog = new DataGrid();

            return NewStack(Orientation.Vertical,
                NewStack(Orientation.Horizontal, checkBoxShowAllHistory, historyFromLabel, datePickFromDateHistory, historyToLabel, datePickToDateHistory, btnSearchHistory),
                dgNotificationLog);
        }

        /// <summary>
        /// The phone numbers grid is the tab's entire content, and no handlers are attached to it
        /// here.
        /// </summary>
        private UIElement BuildPhoneNumbersTab()
        {
            dgPhoneNumbers = new DataGrid();
            return dgPhoneNumbers;
        }

        /// <summary>
        /// Wraps content in a TabItem. The selection handlers switch on the header text, so it
        /// must match the names they test.
        /// </summary>
        private static TabItem NewTab(string header, UIElement content)
        {
            return new TabItem { Header = header, Content = content };
        }

        /// <summary>
        /// Adds the children in argument order, top to bottom or left to right. WPF lets an element
        /// have only one logical parent, so adding an element that is already in another panel
        /// throws InvalidOperationException.
        /// </summary>
        private static StackPanel NewStack(Orientation orientation, params UIElement[] children)
        {
            var panel = new StackPanel { Orientation = orientation };
            foreach (var child in children)
            {
                panel.Children.Add(child);
            }
            return panel;
        }

        /// <summary>
        /// Static because the handler is passed in. The Click handler is attached at creation, so
        /// every button built through the helpers is live as soon as it is placed.
        /// </summary>
        private static Button NewButton(RoutedEventHandler click)
        {
            var button = new Button();
            button.Click += click;
            return button;
        }

        /// <summary>
        /// An instance method because the hover handlers it attaches belong to this control. It
        /// calls NewButton first, so the Click handler is attached before the hover handlers.
        /// </summary>
        private Button NewWillCallButton(RoutedEventHandler click)
        {
            var button = NewButton(click);
            button.MouseEnter += btnWillCall_MouseEnter;
            button.MouseLeave += btnWillCall_MouseLeave;
            return button;
        }

        /// <summary>
        /// Every button made here shares the buttonNullFundingSource hover handlers, whatever field
        /// the button clears, so those handlers run for each null button on every tab.
        /// </summary>
        private Button NewNullButton(RoutedEventHandler click)
        {
            var button = NewButton(click);
            button.MouseEnter += buttonNullFundingSource_MouseEnter;
            button.MouseLeave += buttonNullFundingSource_MouseLeave;
            return button;
        }

        private static ComboBox NewComboBox(SelectionChangedEventHandler selectionChanged)
        {
            var comboBox = new ComboBox();
            comboBox.SelectionChanged += selectionChanged;
            return comboBox;
        }

        /// <summary>
        /// Checked runs when IsChecked becomes true and Unchecked when it becomes false. With the
        /// default IsThreeState of false, clicks never produce the null state.
        /// </summary>
        private static CheckBox NewCheckBox(RoutedEventHandler checkedHandler, RoutedEventHandler uncheckedHandler)
        {
            var checkBox = new CheckBox();
            checkBox.Checked += checkedHandler;
            checkBox.Unchecked += uncheckedHandler;
            return checkBox;
        }

        /// <summary>
        /// SelectedDateChanged also fires when code assigns SelectedDate, not only when the user
        /// picks a date.
        /// </summary>
        private static DatePicker NewDatePicker(EventHandler<SelectionChangedEventArgs> selectedDateChanged)
        {
            var datePicker = new DatePicker();
            datePicker.SelectedDateChanged += selectedDateChanged;
            return datePicker;
        }

        /// <summary>
        /// Only Checked is wired. When one radio of a group is checked, the handler runs once for
        /// the newly checked radio and not for the one that was unchecked.
        /// </summary>
        private RadioButton NewFilterRadio()
        {
            var radioButton = new RadioButton();
            radioButton.Checked += radioButtons_CheckedChanged;
            return radioButton;
        }

        /// <summary>
        /// Used for the email from-address, facility from-address, template name and description,
        /// and the two test email address boxes. A press on any of these reaches
        /// OtherTextBox_MouseDown before the text box reacts.
        /// </summary>
        private WatermarkTextBox NewOtherTextBox()
        {
            var textBox = new WatermarkTextBox();
            textBox.PreviewMouseDown += OtherTextBox_MouseDown;
            return textBox;
        }
    }
}
