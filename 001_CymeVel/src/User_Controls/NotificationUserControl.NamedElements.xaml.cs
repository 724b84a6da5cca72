/*
 * Holds references to the named controls of NotificationUserControl and wires their events to
 * handlers in the rest of the partial class. The fields fall into screen areas: template editing,
 * per-channel message setup, previews and tests, trip and customer lists with their filters, live
 * processing, facility email sending, schedules, results and history. ConnectEventHandlers reads
 * the fields and subscribes each control to its handler, so it must run after every field is set,
 * and only once. Many handlers are shared by several controls, so changing one changes the
 * behaviour of every control wired to it.
 */
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ICSharpCode.SharpZipLib.Zip.Compression;
using CymeVel;
using Newtonsoft.Json;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl.xaml
    /// </summary>
    public partial class NotificationUserControl : UserControl
    {
        /// <summary>
        /// Outer tab control. Its SelectionChanged handler is wired first in ConnectEventHandlers
        /// and also receives selection changes that bubble up from selectors placed inside it.
        /// </summary>
        internal TabControl tcNotifications;
        internal TextBlock lblNoteFieldsInstructions;
        internal TextBlock lblNoteFieldsCustomer;
        /// <summary>
        /// The sixteen buttons from btnNoteFirstName through btnFacilityTable each get their own
        /// Click handler. The TextBlocks between them get no handlers here.
        /// </summary>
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
        internal StackPanel spFacilityTableField;
        internal TextBlock lblFacility;
        internal Button btnFacilityTable;
        /// <summary>
        /// Each of these two buttons is followed by a TextBlock field. Only the buttons receive
        /// events: hover through the shared funding-source pair, and a Click handler of their own.
        /// </summary>
        internal Button buttonNullSelectedTemplate;
        internal TextBlock clearSelectedTemplate;
        internal Button buttonDeleteSelectedTemplate;
        internal TextBlock deleteSelectedTemplate;
        /// <summary>
        /// Each of the three template combo boxes has its own SelectionChanged handler. The two
        /// WatermarkTextBoxes below share OtherTextBox_MouseDown.
        /// </summary>
        internal ComboBox cboSavedTemplates;
        internal ComboBox cboTemplateType;
        internal ComboBox cboTemplateLanguage;
        /// <summary>
        /// No event is wired for checkBoxRequireResponse, so any use of it comes from reading the
        /// field.
        /// </summary>
        internal CheckBox checkBoxRequireResponse;
        internal StackPanel customTemplateNameDescription;
        /// <summary>
        /// Xceed WPF Toolkit WatermarkTextBox is a TextBox that shows placeholder text while it is
        /// empty. It raises the normal TextBox events that ConnectEventHandlers uses, such as
        /// TextChanged and PreviewMouseDown.
        /// </summary>
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtTemplateName;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtTemplateDescription;
        internal Border borderBlankSetupArea;
        /// <summary>
        /// Tab control for the per-channel message editors. Its handler is
        /// tcNotificationsSetup_SelectionChanged, and its own selection changes also bubble to any
        /// TabControl that contains it.
        /// </summary>
        internal TabControl tcNotificationSetup;
        /// <summary>
        /// Email editor: a from address, a subject and a body. The subject and the body each have a
        /// clear button and a load-default button, and the from, subject and body boxes each get a
        /// different PreviewMouseDown handler.
        /// </summary>
        internal TextBlock lblNoteEmailFromAddress;
        internal Button btnNoteEmailSettingsUpdate;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteEmailFromAddress;
        internal StackPanel spEmailSubject;
        internal TextBlock lblNoteEmailSubject;
        internal Button btnNoteClearSubject;
        internal Button btnNoteLoadSubjectDefaultText;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteEmailSubject;
        internal StackPanel spEmailBody;
        internal TextBlock lblNoteEmailBody;
        internal Button btnNoteClearBody;
        internal Button btnNoteLoadEmailDefaultText;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteEmailBody;
        /// <summary>
        /// Voice and text editors each pair a body box with a results TextBlock. Only
        /// txtNoteTextMsgBody gets a TextChanged handler, and neither body box gets a
        /// PreviewMouseDown handler.
        /// </summary>
        internal StackPanel spVoiceBody;
        internal TextBlock lblNotePhoneCall;
        internal Button btnNoteClearVoice;
        internal Button btnNoteLoadVoiceDefaultText;
        internal Button btnNoteVoiceSettingsUpdate;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNotePhoneCall;
        internal TextBlock txtNotePhoneNumberTestResults;
        internal StackPanel spTextBody;
        internal TextBlock lblNoteTextMessage;
        internal Button btnNoteClearText;
        internal Button btnNoteLoadTextDefaultText;
        internal Button btnNoteSMSSettingsUpdate;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteTextMsgBody;
        internal TextBlock txtNoteTextTestResults;
        /// <summary>
        /// tiProximityAlertVoice and tiProximityAlertText are the only TabItem fields, so they are
        /// the only tabs that code can address directly by field.
        /// </summary>
        internal TabItem tiProximityAlertVoice;
        internal StackPanel spProximityVoiceBody;
        internal TextBlock lblNoteProximityPhoneCall;
        internal Button btnNoteProximityClearVoice;
        internal Button btnNoteProximityLoadVoiceDefaultText;
        internal Button btnNoteProximityVoiceSettingsUpdate;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteProximityPhoneCall;
        internal TextBlock txtNoteProximityPhoneNumberTestResults;
        internal TabItem tiProximityAlertText;
        internal StackPanel spProximityTextBody;
        internal TextBlock lblNoteProximityTextMessage;
        internal Button btnNoteProximityClearText;
        internal Button btnNoteLoadProximityTextDefaultText;
        internal Button btnNoteProximitySMSSettingsUpdate;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteProximityTextMsgBody;
        internal TextBlock txtNoteProximityTextTestResults;
        /// <summary>
        /// Facility email editor mirrors the email editor with its own clear, default and
        /// mouse-down handlers. Its subject box shares notificationSubject_OnTextChanged with
        /// txtNoteEmailSubject.
        /// </summary>
        internal TextBlock lblNoteFacilityEmailFromAddress;
        internal Button btnNoteFacilityEmailSettingsUpdate;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteFacilityEmailFromAddress;
        internal StackPanel spFacilityEmailSubject;
        internal TextBlock lblNoteFacilityEmailSubject;
        internal Button btnNoteClearFacilitySubject;
        internal Button btnNoteLoadFacilitySubjectDefaultText;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteFacilityEmailSubject;
        internal StackPanel spFacilityEmailBody;
        internal TextBlock lblNoteFacilityEmailBody;
        internal Button btnNoteClearFacilityBody;
        internal Button btnNoteLoadFacilityEmailDefaultText;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteFacilityEmailBody;
        /// <summary>
        /// The four channel check boxes have no handlers. btnUpdateClientNotifySettings has a Click
        /// handler and the shared btnWillCall hover pair.
        /// </summary>
        internal CheckBox checkBoxEmailEnabled;
        internal CheckBox checkBoxPhoneEnabled;
        internal CheckBox checkBoxTextEnabled;
        internal CheckBox checkBoxAtrEnabled;
        internal Button btnUpdateClientNotifySettings;
        /// <summary>
        /// These three are RadioButtons despite the checkBox prefix, and none of them gets a
        /// handler here.
        /// </summary>
        internal RadioButton checkBoxNoteEmail;
        internal RadioButton checkBoxNoteTelephone;
        internal RadioButton checkBoxNoteTxt;
        internal Border borderBlank;
        internal Border borderCustInfo;
        internal Grid gridCustInfo;
        /// <summary>
        /// Button and TextBlock pairs with no handlers wired in ConnectEventHandlers.
        /// </summary>
        internal Button buttonEmailEnabled;
        internal TextBlock textBlockEmailEnabled;
        internal Button buttonVoiceEnabled;
        internal TextBlock textBlockVoiceEnabled;
        internal Button buttonTextEnabled;
        internal TextBlock textBlockTextEnabled;
        internal Button buttonOptOut;
        internal TextBlock textBlockOptOut;
        /// <summary>
        /// Only txtNoteEmailAddressTest gets a PreviewMouseDown handler (OtherTextBox_MouseDown);
        /// txtNotePhoneNumberTest gets none.
        /// </summary>
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteEmailAddressTest;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNotePhoneNumberTest;
        /// <summary>
        /// checkBoxPreviewUseDefaultTemplate has both Checked and Unchecked handlers, so each
        /// toggle calls exactly one of them. spSelectAnyPreviewTemplate gets no handler here.
        /// </summary>
        internal CheckBox checkBoxPreviewUseDefaultTemplate;
        internal StackPanel spSelectAnyPreviewTemplate;
        internal Button buttonNullSelectedPreviewTemplate;
        internal ComboBox cboPreviewSavedTemplates;
        internal Button btnNoteTest;
        internal TabControl tcNotificationPreview;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteEmailSubjectPreview;
        /// <summary>
        /// emailFrame and facilityEmailFrame are WPF WebBrowser controls. These host a native
        /// browser window, so they draw above any WPF element that overlaps them.
        /// </summary>
        internal WebBrowser emailFrame;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteVoicePreview;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteTextPreview;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtNoteFacilityEmailSubjectPreview;
        internal WebBrowser facilityEmailFrame;
        /// <summary>
        /// datePickTrips and btnRefresh each have their own handler. DataGridTrips is wired to
        /// DataGridUnsch_SelectionChanged and DataGridUnsch_Sorting.
        /// </summary>
        internal DatePicker datePickTrips;
        internal Button btnRefresh;
        internal DataGrid DataGridTrips;
        internal Grid enableNotificationPanel;
        internal TextBlock customerCountLabel;
        /// <summary>
        /// These five radio buttons get no handlers. buttonEnableNotification and
        /// buttonDisableNotification each have their own Click handler.
        /// </summary>
        internal RadioButton radioEmailNotify;
        internal RadioButton radioTextNotify;
        internal RadioButton radioVoiceNotify;
        internal RadioButton radioProximityAlerts;
        internal RadioButton radioNotificatioOptOut;
        internal Button buttonEnableNotification;
        internal Button buttonDisableNotification;
        /// <summary>
        /// The search text boxes have no handlers, so their values matter only when code reads
        /// them, such as when btnSearch is clicked.
        /// </summary>
        internal TextBox tbFirstName;
        internal TextBox tbLastName;
        internal TextBox tbHomePhone;
        internal TextBox tbPolicy;
        /// <summary>
        /// chkFilterByTripDateRange has a Checked and an Unchecked handler, and each date picker
        /// has its own SelectedDateChanged handler. That handler also fires when a date is cleared
        /// to null.
        /// </summary>
        internal CheckBox chkFilterByTripDateRange;
        internal StackPanel fromDatePanel;
        internal DatePicker dpFromDate;
        internal StackPanel toDatePanel;
        internal DatePicker dpToDate;
        /// <summary>
        /// buttonNullSpaceType has its own hover pair, while buttonNullFundingSource uses the hover
        /// pair shared with most clear buttons. Each combo box has its own SelectionChanged
        /// handler.
        /// </summary>
        internal Button buttonNullFundingSource;
        internal ComboBox cboFundingSource;
        internal Button buttonNullSpaceType;
        internal ComboBox cboSpaceType;
        /// <summary>
        /// Each customer channel filter is a clear button plus an Enabled and IsDisabled radio
        /// pair. Only Checked is wired, so setting IsChecked to false raises Unchecked, which
        /// nothing here handles.
        /// </summary>
        internal Button buttonNullCustEmailFilter;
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
        internal Border borderBlankCustomers;
        internal TextBlock lblBlankCustomers;
        internal DataGrid dgCustomers;
        /// <summary>
        /// A DataGridTemplateColumn kept as a field. DataGrid columns are not part of the visual
        /// tree, so a named field is the direct way for code to reach the column object.
        /// </summary>
        internal DataGridTemplateColumn dgtcSameDayAtr;
        /// <summary>
        /// None of these four radios has a handler. buttonProcessNotification has its own Click
        /// handler.
        /// </summary>
        internal RadioButton radioNotificationProcessEmail;
        internal RadioButton radioNotificatioProcessText;
        internal RadioButton radioNotificatioProcessVoice;
        internal RadioButton radioNotificatioProcessAll;
        internal Button buttonProcessNotification;
        /// <summary>
        /// Live template chooser: a use-default check box with Checked and Unchecked handlers, a
        /// clear button and a saved-template combo box, each with its own handler.
        /// </summary>
        internal CheckBox checkBoxUseDefaultTemplate;
        internal StackPanel spSelectAnyLiveProcessingTemplate;
        internal Button buttonNullSelectedLiveTemplate;
        internal TextBlock liveProcessingTemplateMoreInfo;
        internal ComboBox cboLiveProcessingSavedTemplates;
        /// <summary>
        /// Status button and TextBlock pairs with no handlers wired here.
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
        /// <summary>
        /// Second set of search fields, marked by the 2 suffix or Live in the name. btnSearch2 goes
        /// to btnSearchLive_Click, and the funding-source clear button and combo box go to Live
        /// handlers.
        /// </summary>
        internal TextBox tbFirstName2;
        internal TextBox tbLastName2;
        internal TextBox tbHomePhone2;
        internal TextBox tbPolicy2;
        internal Button buttonNullFundingSource2;
        internal ComboBox cboFundingSourceLive;
        /// <summary>
        /// Five filters, including Sent. Their ten radios all share radioButtons_CheckedChanged
        /// with the eight customer-filter radios, so that handler serves eighteen radio buttons.
        /// </summary>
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
        /// <summary>
        /// datePickForLiveCustomers and btnRefreshLive each have their own handler. dgLiveCustomers
        /// gets no handler here.
        /// </summary>
        internal DatePicker datePickForLiveCustomers;
        internal Button btnRefreshLive;
        internal Border borderLiveCustomers;
        internal TextBlock lblLiveCustomers;
        internal DataGrid dgLiveCustomers;
        /// <summary>
        /// facilityTest has a Checked and an Unchecked handler. txtFacilityEmailAddressTest shares
        /// OtherTextBox_MouseDown.
        /// </summary>
        internal CheckBox facilityTest;
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtFacilityEmailAddressTest;
        internal TextBlock sendFacilityEmailInfo;
        internal TextBlock facEmailCustomerGridHeader;
        internal DatePicker datePickForFacilityEmailCustomers;
        internal Button btnRefreshSendFacilityEmail;
        /// <summary>
        /// Facility template chooser, built like the preview and live choosers: check box, clear
        /// button and combo box, each wired to its own handlers.
        /// </summary>
        internal CheckBox facilityCheckBoxUseDefaultTemplate;
        internal StackPanel spSelectAnyFacilityTemplate;
        internal Button buttonNullSelectedFacilityTemplate;
        internal ComboBox cboFacilitySavedTemplates;
        /// <summary>
        /// btnTextSendFacilityEmail is a TextBlock even though its name starts with btn. Only
        /// btnSendFacilityEmail receives the Click.
        /// </summary>
        internal Button btnSendFacilityEmail;
        internal TextBlock btnTextSendFacilityEmail;
        internal Border borderFacilityEmailCustomers;
        internal TextBlock lblFacilityEmailCustomers;
        /// <summary>
        /// dgNotificationSendFacilityEmail shares DataGridSchedule_SelectionChanged with
        /// dgNotificationSavedSchedule.
        /// </summary>
        internal DataGrid dgNotificationSendFacilityEmail;
        internal Button btnSaveNotificationSchedule;
        internal ComboBox cboScheduleNotificationTemplate;
        /// <summary>
        /// txtSchNumDays has no TextChanged handler here, so its text is only picked up when code
        /// reads it.
        /// </summary>
        internal Xceed.Wpf.Toolkit.WatermarkTextBox txtSchNumDays;
        /// <summary>
        /// Xceed DateTimePicker fields. ckbxSchExpire, which sits between the two pickers, has a
        /// Checked and an Unchecked handler.
        /// </summary>
        internal Xceed.Wpf.Toolkit.DateTimePicker dateSchedStartDate;
        internal CheckBox ckbxSchExpire;
        internal Xceed.Wpf.Toolkit.DateTimePicker dateSchedExpireDate;
        /// <summary>
        /// The seven day check boxes share checkBoxSchDaySelected_Checked and
        /// checkBoxSchDaySelected_Unchecked, so those handlers can tell the days apart only through
        /// their sender.
        /// </summary>
        internal CheckBox ckbxSchSunday;
        internal CheckBox ckbxSchMonday;
        internal CheckBox ckbxSchTuesday;
        internal CheckBox ckbxSchWednesday;
        internal CheckBox ckbxSchThursday;
        internal CheckBox ckbxSchFriday;
        internal CheckBox ckbxSchSaturday;
        /// <summary>
        /// ckbxSchEnabled has a Checked and an Unchecked handler; ckbxSchLocked has none.
        /// </summary>
        internal CheckBox ckbxSchEnabled;
        internal CheckBox ckbxSchLocked;
        /// <summary>
        /// cboSchFundingSource is a ListBox despite its prefix. Its SelectionChanged arguments list
        /// the AddedItems and RemovedItems of each change, which can be several when multiple
        /// selection is allowed.
        /// </summary>
        internal ListBox cboSchFundingSource;
        internal Button buttonNullSchFundingSource;
        /// <summary>
        /// The four schedule channel check boxes get no handlers here.
        /// </summary>
        internal CheckBox chkScheduleEmail;
        internal CheckBox chkScheduleText;
        internal CheckBox chkScheduleVoice;
        internal CheckBox chkScheduleFacilityEmail;
        /// <summary>
        /// Only checkBoxSchWeekly of these five frequency radios is wired. If they share a group,
        /// choosing another frequency unchecks Weekly and raises its Unchecked handler, while
        /// switching among the other four raises nothing here.
        /// </summary>
        internal RadioButton checkBoxSchOneTime;
        internal RadioButton checkBoxSchDaily;
        internal RadioButton checkBoxSchWeekly;
        internal RadioButton checkBoxSchMonthly;
        internal RadioButton checkBoxSchYearly;
        internal Button buttonNullSelectedScheduledNotification;
        /// <summary>
        /// dgNotificationSavedSchedule is the second grid that shares
        /// DataGridSchedule_SelectionChanged.
        /// </summary>
        internal DataGrid dgNotificationSavedSchedule;
        internal TextBlock notificationResultsLabel;
        /// <summary>
        /// The results date pickers have no handlers, so they are read only when code reads them,
        /// such as when btnRefreshNotificatonResults is clicked.
        /// </summary>
        internal DatePicker dateFromPickForNotificatonResults;
        internal DatePicker dateToPickForNotificatonResults;
        internal Button btnRefreshNotificatonResults;
        internal DataGrid dgNotificationResults;
        /// <summary>
        /// checkBoxShowAllHistory has a Checked and an Unchecked handler. The history date pickers
        /// have none, and btnSearchHistory has a Click handler.
        /// </summary>
        internal CheckBox checkBoxShowAllHistory;
        internal TextBlock historyFromLabel;
        internal DatePicker datePickFromDateHistory;
        internal TextBlock historyToLabel;
        internal DatePicker datePickToDateHistory;
        internal Button btnSearchHistory;
        internal DataGrid dgNotificationLog;
        /// <summary>
        /// dgPhoneNumbers gets no handler in ConnectEventHandlers.
        /// </summary>
        internal DataGrid dgPhoneNumbers;

        /// <summary>
        /// Each += adds another delegate, so a second call would make every handler run twice for
        /// each event. Calling it while any field is still null throws NullReferenceException at
        /// that subscription, leaving the later controls unwired.
        /// </summary>
        private void ConnectEventHandlers()
        {
            // SelectionChanged is a bubbling routed event in WPF, so this handler also receives
            // changes from ComboBoxes, DataGrids, ListBoxes and inner TabControls nested under
            // tcNotifications unless it checks the event's source.
            tcNotifications.SelectionChanged += tcNotificationsInner_SelectionChanged;

            btnNoteFirstName.Click += btnNoteFirstName_Click;
            btnNoteLastName.Click += btnNoteLastName_Click;
            btnNotePickupDateTime.Click += btnNotePickupDateTime_Click;
            btnNotePickupDate.Click += btnNotePickupDate_Click;
            btnNotePickupTime.Click += btnNotePickupTime_Click;
            btnNotePickupAddress.Click += btnNotePickupAddress_Click;
            btnNoteDropOffDateTime.Click += btnNoteDropOffDateTime_Click;
            btnNoteDropOffDate.Click += btnNoteDropOffDate_Click;
            btnNoteDropOffTime.Click += btnNoteDropOffTime_Click;
            btnNoteDropOffAddress.Click += btnNoteDropOffAddress_Click;
            btnNoteCompanyName.Click += btnNoteCompanyName_Click;
            btnNoteCompanyPhone.Click += btnNoteCompanyPhone_Click;
            btnNoteCompanyAddress.Click += btnNoteCompanyAddress_Click;
            btnNoteCompanyEmail.Click += btnNoteCompanyEmail_Click;
            btnNoteShortUrl.Click += btnNoteShortUrl_Click;
            btnFacilityTable.Click += btnFacilityTable_Click;

            // buttonNullFundingSource_MouseEnter and buttonNullFundingSource_MouseLeave serve as
            // the hover pair for seventeen clear or delete buttons across the control.
            buttonNullSelectedTemplate.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullSelectedTemplate.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullSelectedTemplate.Click += buttonNullSelectedTemplate_Click;
            buttonDeleteSelectedTemplate.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonDeleteSelectedTemplate.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonDeleteSelectedTemplate.Click += buttonDeleteSelectedTemplate_Click;
            cboSavedTemplates.SelectionChanged += cboSavedTemplates_SelectionChanged;
            cboTemplateType.SelectionChanged += cboTemplateType_SelectionChanged;
            cboTemplateLanguage.SelectionChanged += cboTemplateLanguage_SelectionChanged;
            // PreviewMouseDown tunnels, so it runs before the TextBox handles the press for focus
            // and caret placement, and marking it handled there would block that.
            // OtherTextBox_MouseDown is shared by six boxes.
            txtTemplateName.PreviewMouseDown += OtherTextBox_MouseDown;
            txtTemplateDescription.PreviewMouseDown += OtherTextBox_MouseDown;

            tcNotificationSetup.SelectionChanged += tcNotificationsSetup_SelectionChanged;

            // btnUpdate_Click is shared by six update buttons: email, voice, SMS, proximity voice,
            // proximity SMS and facility email. Any per-channel difference has to come from the
            // sender or from other state.
            btnNoteEmailSettingsUpdate.Click += btnUpdate_Click;
            // btnWillCall_MouseEnter and btnWillCall_MouseLeave serve as the hover pair for twelve
            // buttons, including the update, refresh and schedule-save buttons.
            btnNoteEmailSettingsUpdate.MouseEnter += btnWillCall_MouseEnter;
            btnNoteEmailSettingsUpdate.MouseLeave += btnWillCall_MouseLeave;
            txtNoteEmailFromAddress.PreviewMouseDown += OtherTextBox_MouseDown;
            btnNoteClearSubject.Click += btnNoteClearEmailSubject_Click;
            btnNoteLoadSubjectDefaultText.Click += btnNoteEmailSubjectLoadDefaultText_Click;
            txtNoteEmailSubject.PreviewMouseDown += SubjectTextBox_MouseDown;
            // TextChanged fires on every edit, including assignments to Text from code. The same
            // handler is attached to txtNoteFacilityEmailSubject further down.
            txtNoteEmailSubject.TextChanged += notificationSubject_OnTextChanged;
            btnNoteClearBody.Click += btnNoteClearEmailBody_Click;
            btnNoteLoadEmailDefaultText.Click += btnNoteEmailBodyLoadDefaultText_Click;
            txtNoteEmailBody.PreviewMouseDown += BodyTextBox_MouseDown;

            btnNoteClearVoice.Click += btnNoteClearVoiceBody_Click;
            btnNoteLoadVoiceDefaultText.Click += btnNoteVoiceBodyLoadDefaultText_Click;
            btnNoteVoiceSettingsUpdate.Click += btnUpdate_Click;
            btnNoteVoiceSettingsUpdate.MouseEnter += btnWillCall_MouseEnter;
            btnNoteVoiceSettingsUpdate.MouseLeave += btnWillCall_MouseLeave;

            btnNoteClearText.Click += btnNoteClearTextBody_Click;
            btnNoteLoadTextDefaultText.Click += btnNoteTextBodyLoadDefaultText_Click;
            btnNoteSMSSettingsUpdate.Click += btnUpdate_Click;
            btnNoteSMSSettingsUpdate.MouseEnter += btnWillCall_MouseEnter;
            btnNoteSMSSettingsUpdate.MouseLeave += btnWillCall_MouseLeave;
            // The text message body has its own TextChanged handler, which the email body does
            // not.
            txtNoteTextMsgBody.TextChanged += notificationBody_OnTextChanged;

            btnNoteProximityClearVoice.Click += btnNoteProximityClearVoiceBody_Click;
            btnNoteProximityLoadVoiceDefaultText.Click += btnNoteProximityVoiceBodyLoadDefaultText_Click;
            btnNoteProximityVoiceSettingsUpdate.Click += btnUpdate_Click;
            btnNoteProximityVoiceSettingsUpdate.MouseEnter += btnWillCall_MouseEnter;
            btnNoteProximityVoiceSettingsUpdate.MouseLeave += btnWillCall_MouseLeave;

            btnNoteProximityClearText.Click += btnNoteProximityClearTextBody_Click;
            btnNoteLoadProximityTextDefaultText.Click += btnNoteProximityTextBodyLoadDefaultText_Click;
            btnNoteProximitySMSSettingsUpdate.Click += btnUpdate_Click;
            btnNoteProximitySMSSettingsUpdate.MouseEnter += btnWillCall_MouseEnter;
            btnNoteProximitySMSSettingsUpdate.MouseLeave += btnWillCall_MouseLeave;
            // The proximity text body uses a different TextChanged handler from the regular text
            // body.
            txtNoteProximityTextMsgBody.TextChanged += ProximityNotificationBody_OnTextChanged;

            btnNoteFacilityEmailSettingsUpdate.Click += btnUpdate_Click;
            btnNoteFacilityEmailSettingsUpdate.MouseEnter += btnWillCall_MouseEnter;
            btnNoteFacilityEmailSettingsUpdate.MouseLeave += btnWillCall_MouseLeave;
            txtNoteFacilityEmailFromAddress.PreviewMouseDown += OtherTextBox_MouseDown;
            btnNoteClearFacilitySubject.Click += btnNoteClearFacilityEmailSubject_Click;
            btnNoteLoadFacilitySubjectDefaultText.Click += btnNoteFacilityEmailSubjectLoadDefaultText_Click;
            txtNoteFacilityEmailSubject.PreviewMouseDown += FacilitySubjectTextBox_MouseDown;
            txtNoteFacilityEmailSubject.TextChanged += notificationSubject_OnTextChanged;
            btnNoteClearFacilityBody.Click += btnNoteClearFacilityEmailBody_Click;
            btnNoteLoadFacilityEmailDefaultText.Click += btnNoteFacilityEmailBodyLoadDefaultText_Click;
            txtNoteFacilityEmailBody.PreviewMouseDown += FacilityBodyTextBox_MouseDown;

            btnUpdateClientNotifySettings.Click += btnUpdateClientNotifySettings_Click;
            btnUpdateClientNotifySettings.MouseEnter += btnWillCall_MouseEnter;
            btnUpdateClientNotifySettings.MouseLeave += btnWillCall_MouseLeave;

            txtNoteEmailAddressTest.PreviewMouseDown += OtherTextBox_MouseDown;
            checkBoxPreviewUseDefaultTemplate.Checked += previewCheckBoxUseDefault_Checked;
            checkBoxPreviewUseDefaultTemplate.Unchecked += previewCheckBoxUseDefault_Unchecked;
            buttonNullSelectedPreviewTemplate.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullSelectedPreviewTemplate.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullSelectedPreviewTemplate.Click += buttonNullSelectedPreviewTemplate_Click;
            // The preview combo box goes to cboLivePreviewTemplate_SelectionChanged, which is
            // separate from cboLiveProcessingTemplate_SelectionChanged used by the live processing
            // combo box.
            cboPreviewSavedTemplates.SelectionChanged += cboLivePreviewTemplate_SelectionChanged;
            btnNoteTest.Click += btnNoteTest_Click;
            tcNotificationPreview.SelectionChanged += tcNotificationsPreview_SelectionChanged;

            datePickTrips.SelectedDateChanged += datePickTrips_SelectedDateChanged;
            btnRefresh.Click += btnRefresh_Click;
            btnRefresh.MouseEnter += btnWillCall_MouseEnter;
            btnRefresh.MouseLeave += btnWillCall_MouseLeave;
            // DataGrid.Sorting is raised before the grid sorts. A handler that sets e.Handled to
            // true suppresses the built-in sort.
            DataGridTrips.SelectionChanged += DataGridUnsch_SelectionChanged;
            DataGridTrips.Sorting += DataGridUnsch_Sorting;

            buttonEnableNotification.Click += buttonEnableNotification_Click;
            buttonDisableNotification.Click += buttonDisableNotification_Click;

            // Only the range check box toggles are wired here; each date picker reports its own
            // changes to its own handler.
            chkFilterByTripDateRange.Checked += chkFilterByTripDateRange_Checked;
            chkFilterByTripDateRange.Unchecked += chkFilterByTripDateRange_Unchecked;
            dpFromDate.SelectedDateChanged += dpFromDate_SelectedDateChanged;
            dpToDate.SelectedDateChanged += dpToDate_SelectedDateChanged;

            buttonNullFundingSource.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullFundingSource.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullFundingSource.Click += buttonNullFundingSource_Click;
            cboFundingSource.SelectionChanged += cboFundingSource_SelectionChanged;
            buttonNullSpaceType.MouseEnter += buttonNullSpaceType_MouseEnter;
            buttonNullSpaceType.MouseLeave += buttonNullSpaceType_MouseLeave;
            buttonNullSpaceType.Click += buttonNullSpaceType_Click;
            cboSpaceType.SelectionChanged += cboSpaceType_SelectionChanged;

            buttonNullCustEmailFilter.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullCustEmailFilter.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullCustEmailFilter.Click += buttonNullCustEmailFilter_Click;
            // Only Checked is subscribed. A radio losing its check raises Unchecked, so that
            // change never reaches radioButtons_CheckedChanged.
            radioFilterCustEmailEnabled.Checked += radioButtons_CheckedChanged;
            radioFilterCustEmailIsDisabled.Checked += radioButtons_CheckedChanged;
            buttonNullCustTextFilter.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullCustTextFilter.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullCustTextFilter.Click += buttonNullCustTextFilter_Click;
            radioFilterCustTextEnabled.Checked += radioButtons_CheckedChanged;
            radioFilterCustTextIsDisabled.Checked += radioButtons_CheckedChanged;
            buttonNullCustVoiceFilter.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullCustVoiceFilter.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullCustVoiceFilter.Click += buttonNullCustVoiceFilter_Click;
            radioFilterCustVoiceEnabled.Checked += radioButtons_CheckedChanged;
            radioFilterCustVoiceIsDisabled.Checked += radioButtons_CheckedChanged;
            buttonNullCustOptoutFilter.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullCustOptoutFilter.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullCustOptoutFilter.Click += buttonNullCustOptoutFilter_Click;
            radioFilterCustOptoutEnabled.Checked += radioButtons_CheckedChanged;
            radioFilterCustOptoutIsDisabled.Checked += radioButtons_CheckedChanged;
            btnSearch.Click += btnSearch_Click;
            dgCustomers.SelectionChanged += dgCustomers_SelectionChanged;

            buttonProcessNotification.Click += buttonProcessNotification_Click;
            checkBoxUseDefaultTemplate.Checked += checkBoxUseDefault_Checked;
            checkBoxUseDefaultTemplate.Unchecked += checkBoxUseDefault_Unchecked;
            buttonNullSelectedLiveTemplate.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullSelectedLiveTemplate.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullSelectedLiveTemplate.Click += buttonNullSelectedLiveTemplate_Click;
            cboLiveProcessingSavedTemplates.SelectionChanged += cboLiveProcessingTemplate_SelectionChanged;

            buttonNullFundingSource2.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullFundingSource2.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullFundingSource2.Click += buttonNullFundingSourceLive_Click;
            cboFundingSourceLive.SelectionChanged += cboFundingSourceLive_SelectionChanged;

            buttonNullEmailFilter.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullEmailFilter.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullEmailFilter.Click += buttonNullEmailFilter_Click;
            // These Live filter radios reuse the same radioButtons_CheckedChanged as the customer
            // filters above, so that handler cannot tell the two filter sets apart except through
            // its sender.
            radioFilterEmailEnabled.Checked += radioButtons_CheckedChanged;
            radioFilterEmailIsDisabled.Checked += radioButtons_CheckedChanged;
            buttonNullTextFilter.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullTextFilter.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullTextFilter.Click += buttonNullTextFilter_Click;
            radioFilterTextEnabled.Checked += radioButtons_CheckedChanged;
            radioFilterTextIsDisabled.Checked += radioButtons_CheckedChanged;
            buttonNullVoiceFilter.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullVoiceFilter.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullVoiceFilter.Click += buttonNullVoiceFilter_Click;
            radioFilterVoiceEnabled.Checked += radioButtons_CheckedChanged;
            radioFilterVoiceIsDisabled.Checked += radioButtons_CheckedChanged;
            buttonNullOptoutFilter.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullOptoutFilter.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullOptoutFilter.Click += buttonNullOptoutFilter_Click;
            radioFilterOptoutEnabled.Checked += radioButtons_CheckedChanged;
            radioFilterOptoutIsDisabled.Checked += radioButtons_CheckedChanged;
            buttonNullSentFilter.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullSentFilter.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullSentFilter.Click += buttonNullSentFilter_Click;
            radioFilterSentEnabled.Checked += radioButtons_CheckedChanged;
            radioFilterSentIsDisabled.Checked += radioButtons_CheckedChanged;
            btnSearch2.Click += btnSearchLive_Click;

            datePickForLiveCustomers.SelectedDateChanged += datePickForLiveCustomers_SelectedDateChanged;
            btnRefreshLive.Click += btnRefreshLive_Click;
            btnRefreshLive.MouseEnter += btnWillCall_MouseEnter;
            btnRefreshLive.MouseLeave += btnWillCall_MouseLeave;

            // facilityTest uses separate Checked and Unchecked handlers, so each toggle calls
            // exactly one of them.
            facilityTest.Checked += facilityTest_Checked;
            facilityTest.Unchecked += facilityTest_Unchecked;
            txtFacilityEmailAddressTest.PreviewMouseDown += OtherTextBox_MouseDown;
            datePickForFacilityEmailCustomers.SelectedDateChanged += datePickForFacilityEmailCustomers_SelectedDateChanged;
            btnRefreshSendFacilityEmail.Click += btnRefreshFacilityEmail_Click;
            btnRefreshSendFacilityEmail.MouseEnter += btnWillCall_MouseEnter;
            btnRefreshSendFacilityEmail.MouseLeave += btnWillCall_MouseLeave;
            facilityCheckBoxUseDefaultTemplate.Checked += facilityCheckBoxUseDefault_Checked;
            facilityCheckBoxUseDefaultTemplate.Unchecked += faciltiyCheckBoxUseDefault_Unchecked;
            buttonNullSelectedFacilityTemplate.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullSelectedFacilityTemplate.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullSelectedFacilityTemplate.Click += buttonNullSelectedFacilityTemplate_Click;
            cboFacilitySavedTemplates.SelectionChanged += cboFacilityTemplate_SelectionChanged;
            btnSendFacilityEmail.Click += btnSendFaciltiyEmails_Click;
            // dgNotificationSendFacilityEmail and dgNotificationSavedSchedule both raise
            // DataGridSchedule_SelectionChanged, so the handler sees selections from either grid.
            dgNotificationSendFacilityEmail.SelectionChanged += DataGridSchedule_SelectionChanged;

            btnSaveNotificationSchedule.Click += btnSaveNotificationSchedule_Click;
            btnSaveNotificationSchedule.MouseEnter += btnWillCall_MouseEnter;
            btnSaveNotificationSchedule.MouseLeave += btnWillCall_MouseLeave;
            cboScheduleNotificationTemplate.SelectionChanged += cboSchTemplate_SelectionChanged;
            // The expire check box toggles through a Checked and an Unchecked handler.
            // dateSchedExpireDate itself has no handler.
            ckbxSchExpire.Checked += checkBoxSchExpire_Checked;
            ckbxSchExpire.Unchecked += checkBoxSchExpire_Unchecked;
            // All seven day boxes share this Checked/Unchecked pair, so changing the pair changes
            // the behaviour of every day.
            ckbxSchSunday.Checked += checkBoxSchDaySelected_Checked;
            ckbxSchSunday.Unchecked += checkBoxSchDaySelected_Unchecked;
            ckbxSchMonday.Checked += checkBoxSchDaySelected_Checked;
            ckbxSchMonday.Unchecked += checkBoxSchDaySelected_Unchecked;
            ckbxSchTuesday.Checked += checkBoxSchDaySelected_Checked;
            ckbxSchTuesday.Unchecked += checkBoxSchDaySelected_Unchecked;
            ckbxSchWednesday.Checked += checkBoxSchDaySelected_Checked;
            ckbxSchWednesday.Unchecked += checkBoxSchDaySelected_Unchecked;
            ckbxSchThursday.Checked += checkBoxSchDaySelected_Checked;
            ckbxSchThursday.Unchecked += checkBoxSchDaySelected_Unchecked;
            ckbxSchFriday.Checked += checkBoxSchDaySelected_Checked;
            ckbxSchFriday.Unchecked += checkBoxSchDaySelected_Unchecked;
            ckbxSchSaturday.Checked += checkBoxSchDaySelected_Checked;
            ckbxSchSaturday.Unchecked += checkBoxSchDaySelected_Unchecked;
            ckbxSchEnabled.Checked += checkBoxSchEnabled_Checked;
            ckbxSchEnabled.Unchecked += checkBoxSchEnabled_Unchecked;
            // cboSchFundingSource is a ListBox; its SelectionChanged is raised once per selection
            // change, and one change can add or remove several items.
            cboSchFundingSource.SelectionChanged += cboSchFundingSource_SelectionChanged;
            buttonNullSchFundingSource.MouseEnter += btnWillCall_MouseEnter;
            buttonNullSchFundingSource.MouseLeave += btnWillCall_MouseLeave;
            buttonNullSchFundingSource.Click += buttonNullSchFundingSource_Click;
            // Weekly is the only frequency radio with handlers, so only entering or leaving the
            // Weekly choice runs code from here.
            checkBoxSchWeekly.Checked += checkBoxSchWeekly_Checked;
            checkBoxSchWeekly.Unchecked += checkBoxSchWeekly_Unchecked;
            buttonNullSelectedScheduledNotification.MouseEnter += buttonNullFundingSource_MouseEnter;
            buttonNullSelectedScheduledNotification.MouseLeave += buttonNullFundingSource_MouseLeave;
            buttonNullSelectedScheduledNotification.Click += buttonNullSelectedScheduledNotification_Click;
            dgNotificationSavedSchedule.SelectionChanged += DataGridSchedule_SelectionChanged;

            btnRefreshNotificatonResults.Click += btnRefreshNotificatonResults_Click;
            btnRefreshNotificatonResults.MouseEnter += btnWillCall_MouseEnter;
            btnRefreshNotificatonResults.MouseLeave += btnWillCall_MouseLeave;

            // checkBoxShowAllHistory uses a Checked and an Unchecked handler. btnSearchHistory has
            // a Click handler.
            checkBoxShowAllHistory.Checked += checkBoxShowAllHistory_Checked;
            checkBoxShowAllHistory.Unchecked += checkBoxShowAllHistory_Unchecked;
            btnSearchHistory.Click += btnSearchHistory_Click;
        }

        /// <summary>
        /// Adds TextBlock_MouseRightButtonUp to the given TextBlock. Each call adds one more
        /// subscription, so calling it twice for the same TextBlock runs the handler twice per
        /// release, and a null argument throws NullReferenceException.
        /// </summary>
        private void AttachScheduleTextBlockHandler(TextBlock textBlock)
        {
            textBlock.MouseRightButtonUp += TextBlock_MouseRightButtonUp;
        }
    }
}
