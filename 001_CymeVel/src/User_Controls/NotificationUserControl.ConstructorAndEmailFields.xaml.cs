/*
 * Builds the notification control's starting state and holds the fields its other partial pieces
 * share. The constructor loads templates and fills the combo boxes from lists kept on the running
 * App. It also copies the client's per-channel notify switches into fields and hides the proximity
 * alert tabs when the client has that feature off. Mouse-down handlers on the template text boxes
 * record which box was clicked last in currentActiveField. FieldText turns a notificationFields
 * value into a braced placeholder of the same form as those in the default email body. The clear
 * and load-default buttons overwrite an email body box outright.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;
using CymeVel.SVServiceReference2;
using SVModel;
using static CymeVel.User_Controls.MaintenanceTemplates.UC_CompanyAddresses;
using System.Windows.Documents;

namespace CymeVel.User_Controls
{
    public partial class NotificationUserControl
    {
        #region

        public NotificationUserControl()
        {
            InitializeComponent();
            allThreeAreCompleted = 0;
            GetAllTemplates();
            BindNotificationTemplates();
            isNotSchDataLoaded = true;
            prefixNotificationSettings = "";
            // These three are cleared after GetAllTemplates and BindNotificationTemplates have
            // run, so anything those calls leave in them is discarded, and the new objects from
            // the field initializers are replaced by null.
            _selectedTemplate = null;
            _templateLanguageSelected = null;
            _displayedTemplate = null;

            // The blank panel shows and the customer info panel stays hidden until other code
            // switches them.
            borderBlank.Visibility = Visibility.Visible;
            borderCustInfo.Visibility = Visibility.Collapsed;

            // The three funding source combos are bound to the same list object held by the App,
            // not to separate copies.
            cboFundingSource.ItemsSource = ((App)Application.Current).FundingSourceList;

            cboSchFundingSource.ItemsSource = ((App)Application.Current).FundingSourceList;

            cboSpaceType.ItemsSource = ((App)Application.Current).SpaceTypes;

            cboFundingSourceLive.ItemsSource = ((App)Application.Current).FundingSourceList;

            cboTemplateLanguage.ItemsSource = ((App)Application.Current).ClientInfo.LanguageCodes;

            // The entries are added in the constructor, so each new control gets exactly these
            // two, Custom then Default, in that order.
            templateTypeList.Add(new NotificationTemplateType { TemplateType = "Custom" });
            templateTypeList.Add(new NotificationTemplateType { TemplateType = "Default" });

            cboTemplateType.ItemsSource = templateTypeList;

            listItems.Add("Option 1");
            listItems.Add("Option 2");

            _notifyTypes = new List<NotificationTypes>();

            // The four flags are bool values copied once here, so later changes to ClientData are
            // not seen through them.
            emailNotify = ((App) Application.Current).ClientData.EmailNotify;
            voiceNotify = ((App) Application.Current).ClientData.VoiceNotify;
            textNotify = ((App) Application.Current).ClientData.TextNotify;
            atrNotify = ((App) Application.Current).ClientData.AtrNotify;

            // isInitFinished is false only while updateNotificationEnabledUI runs, so code that
            // checks it during that call can tell that the change comes from setup.
            isInitFinished = false;

            updateNotificationEnabledUI();

            isInitFinished = true;

            _fundingSourceId = null;

            _clientNotifySettingsChanged = false;

            _selectedSavedSchedule = null;

            // When proximity alerts are off for the client, the option cannot be chosen and both
            // proximity template tabs are hidden. When they are on, nothing here changes those
            // controls.
            if (((App)Application.Current).ClientData.IsProximityAlertsEnabled == false)
            {
                radioProximityAlerts.IsEnabled = false;
                tiProximityAlertVoice.Visibility = Visibility.Collapsed;
                tiProximityAlertText.Visibility = Visibility.Collapsed;
            }

            // fromDate and toDate come from field initializers, which run before this body. The
            // pickers therefore open at the current time and seven days later: a control created
            // at 10:00 on a Monday shows 10:00 the following Monday.
            dpFromDate.SelectedDate = fromDate;
            dpToDate.SelectedDate = toDate;
        }



        #endregion

        #region Local Objects/variables

        private NotificationTemplate _displayedTemplate;
        private int allThreeAreCompleted;
        private Customer _curCust;
        private ObservableCollection<Customer> _allCustomerList;
        private int allCallsCompleted;

        private List<SchTrip> _allTrips { get; set; }

        private Dictionary<int, Customer> _dictCustomer = new Dictionary<int, Customer>();

        // used for Live Dialer
        private Dictionary<int, Customer> _liveDictCustomer = new Dictionary<int, Customer>();

        private Dictionary<Guid, int> _facilityCounts = new Dictionary<Guid, int>();

        // used for Facility Email
        private Dictionary<int, Customer> _liveDictFaciltiyEmailCustomer = new Dictionary<int, Customer>();

        private string _displayedTemplatePrefix;
        private List<NAddressLocationExt> _locList = new List<NAddressLocationExt>();
        private List<NotificationTemplateType> templateTypeList = new List<NotificationTemplateType>();
        private List<NotificationSchedule> _notificationScheduleList = new List<NotificationSchedule>();
        private List<NotificationTemplate> _savedNotifyTemplateList = new List<NotificationTemplate>();
        private NotificationTemplate _selectedTemplate = new NotificationTemplate();
        private NotificationTemplateType _selectedTemplateType = null;
        private List<TwilioPhoneNumbers> _twilioNumbersList = new List<TwilioPhoneNumbers>();
        private List<TwilioPhoneNumberView> _twilioNumbersListView = new List<TwilioPhoneNumberView>();
        private List<SmsDailyUsage> _smsUsageByClientList = new List<SmsDailyUsage>();
        private List<SmsPhoneUsage> _smsPhoneUsageList = new List<SmsPhoneUsage>();
        private TwilioLanguageCodes _templateLanguageSelected = new TwilioLanguageCodes();
        private NotificationSchedule _selectedSavedSchedule = new NotificationSchedule();

        private List<string> _allPreviewNotifications;
        private ObservableCollection<Setting1> _notificationSettingsList = new ObservableCollection<Setting1>();

        private List<SchTrip> _selectedCustomerTrips = new List<SchTrip>();
        private List<string> listItems = new List<string>();
        private List<int> _listLiveCustomersProcess = new List<int>();
        private List<PriorDayNotifications> _priorDayNotifyList = new List<PriorDayNotifications>();
        private List<PriorDayNotifications> _allPriorDayNotifyList = new List<PriorDayNotifications>();
        private List<TSNotificationLog> _tsNotificationLogList = new List<TSNotificationLog>();
        private List<Customer> notificationListCustomers = new List<Customer>();
        private List<NotificationLiveProcessView> _LiveList = new List<NotificationLiveProcessView>();
        private List<NotificationFacilityEmail> _FacilityEmailList = new List<NotificationFacilityEmail>();
        private List<NotificationLiveProcessView> _FilteredLiveList = new List<NotificationLiveProcessView>();
        private List<PriorDayNotifications> _LiveResultList = new List<PriorDayNotifications>();

        private bool isNotSchDataLoaded;
        private bool emailNotify = false;
        private bool voiceNotify = false;
        private bool textNotify = false;
        private bool atrNotify = false;
        private bool _clientNotifySettingsChanged;
        private bool isInitFinished;
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now.AddDays(7);

        public int? _fundingSourceId;
        public int? _schFundingSourceId;

        public string _spaceTypeId;
        public string _spaceTypeId2;
        public int? _fundingSourceId2;

        private List<NotificationTypes> _notifyTypes;

        /// <summary>
        /// Values are fixed at 0 to 5. activeTemplateTab and activePreviewTab start at Email, the
        /// zero value, until something assigns them.
        /// </summary>
        private enum setupNotificationTab
        {
            Email = 0,
            FacilityEmail = 1,
            Voice = 2,
            Text = 3,
            ProximityVoice = 4,
            ProximityText = 5
        }

        private setupNotificationTab activeTemplateTab;
        private setupNotificationTab activePreviewTab;

        private bool isEmailInactiveFilter = false;
        private bool isTextInactiveFilter = false;
        private bool isVoiceInactiveFilter = false;
        private bool isOptOutFilter = false;
        private bool isCustEmailInactiveFilter = false;
        private bool isCustTextInactiveFilter = false;
        private bool isCustVoiceInactiveFilter = false;
        private bool isCustOptOutFilter = false;
        private bool isNotificatonSentFilter = false;

        #region CollectionThree Setting Items

        private string prefixNotificationSettings;

        #endregion

        #endregion

        #region NotificatonTemplates

        private int notificationUpdateCounter = 0;

        private NotificationSettingsType settingsType;

        #endregion

        /// <summary>
        /// Leaves the body as an empty string, not null.
        /// </summary>
        private void btnNoteClearEmailBody_Click(object sender, RoutedEventArgs e)
        {
            txtNoteEmailBody.Text = "";
        }

        private void btnNoteClearFacilityEmailBody_Click(object sender, RoutedEventArgs e)
        {
            txtNoteFacilityEmailBody.Text = "";
        }

        private void btnNoteEmailBodyLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            // Replaces any text already in the body. The braced names use the same {Name} form
            // that FieldText builds, so they read as placeholders rather than literal text.
            txtNoteEmailBody.Text = "Hello,\n\nThis message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.\n\nPlease confirm your appointment by clicking the confirm appointment link or to request a cancellation click the request a cancellation link:\n\nThank you!\n{CompanyName}\n{CompanyAddress}\n{CompanyPhone}\n{CompanyEmail}\n";
        }

        #region

        #region Enum of notifications

        /// <summary>
        /// Tracks which text box was clicked last. Before any click, currentActiveField holds
        /// SubjectFieldIsActive, the zero value.
        /// </summary>
        private enum activeField
        {
            SubjectFieldIsActive,
            EmailBodyIsActive,
            FacilitySubjectFieldIsActive,
            FacilityEmailBodyIsActive,
            VoiceFieldIsActive,
            OtherFieldActive
        }

        private activeField currentActiveField;

        /// <summary>
        /// Each of these handlers only overwrites currentActiveField, so the most recent mouse-down
        /// decides the value.
        /// </summary>
        private void SubjectTextBox_MouseDown(object sender, RoutedEventArgs e)
        {
            currentActiveField = activeField.SubjectFieldIsActive;
        }

        private void BodyTextBox_MouseDown(object sender, RoutedEventArgs e)
        {
            currentActiveField = activeField.EmailBodyIsActive;
        }

        private void FacilitySubjectTextBox_MouseDown(object sender, RoutedEventArgs e)
        {
            currentActiveField = activeField.FacilitySubjectFieldIsActive;
        }

        private void FacilityBodyTextBox_MouseDown(object sender, RoutedEventArgs e)
        {
            currentActiveField = activeField.FacilityEmailBodyIsActive;
        }

        private void OtherTextBox_MouseDown(object sender, RoutedEventArgs e)
        {
            currentActiveField = activeField.OtherFieldActive;
        }

        #endregion

        #endregion

        /// <summary>
        /// Concatenation calls ToString on the enum, which gives the member name, so a member named
        /// CompanyPhone becomes {CompanyPhone}. A value with no named member yields its number
        /// inside the braces instead.
        /// </summary>
        private string FieldText(notificationFields notifyField)
        {
            return "{" + notifyField + "}";
        }
    }
}
