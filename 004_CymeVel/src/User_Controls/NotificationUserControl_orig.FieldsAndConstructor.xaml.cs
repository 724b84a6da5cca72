/*
 * Holds the working state of a notification screen: cached customers, templates, schedules, SMS
 * usage, live and prior-day notification lists, and a set of filter flags. The constructor builds
 * the initial view, and three mouse-down handlers record which template text box was clicked last.
 * The constructor loads and binds templates first and then resets the selected template, language
 * and displayed template to null. It fills the combo boxes from lists held by the application
 * object, copies the client's notification switches, sets the date filter to a seven-day window
 * and picks a default notification language.
 */
using CymeVel.Model;
using CymeVel.SVServiceReference2;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using SVInfrastructure.SvShared;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Net.Mime;
using System.Runtime.ExceptionServices;
using System.Security.Principal;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Visibility = System.Windows.Visibility;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl.xaml
    /// </summary>
    public partial class NotificationUserControl_orig : UserControl
    {
        private List<CymeVel.Model.SchTrip> _allTrips { get; set; }
        /// <summary>
        /// Created here, but the constructor sets it to null after binding the templates, so code
        /// running after construction must handle null.
        /// </summary>
        private NotificationTemplate _displayedTemplate = new NotificationTemplate();

        /// <summary>
        /// Set to zero again in the constructor before any loading starts.
        /// </summary>
        private int allThreeAreCompleted;

        private Dictionary<int, Customer> _dictCustomer = new Dictionary<int, Customer>();
        private Dictionary<int, Customer> _liveDictCustomer = new Dictionary<int, Customer>();
        /// <summary>
        /// Counts keyed by Guid rather than by the int customer keys used in the dictionaries
        /// above.
        /// </summary>
        private Dictionary<Guid, int> _facilityCounts = new Dictionary<Guid, int>();
        private Dictionary<int, Customer> _liveDictFaciltiyEmailCustomer = new Dictionary<int, Customer>();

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
        private NotificationSettingsType settingsType;

        private NotificationSchedule _selectedSavedSchedule = new NotificationSchedule();
        private ObservableCollection<Setting1> _notificationSettingsList = new ObservableCollection<Setting1>();

        private List<Model.SchTrip> _selectedCustomerTrips = new List<Model.SchTrip>();

        private string _displayedTemplatePrefix;

        private List<string> _allPreviewNotifications;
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
        private Customer _curCust;
        private ObservableCollection<Customer> _allCustomerList;

        private bool isNotSchDataLoaded;

        /// <summary>
        /// Both dates are taken when the instance is created, so the window always spans seven days
        /// from construction, e.g. a control built on the 3rd filters the 3rd to the 10th.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now.AddDays(7);


        private bool emailNotify;
        private bool voiceNotify;
        private bool textNotify;
        private bool atrNotify;

        /// <summary>
        /// Starts false and is set false again in the constructor.
        /// </summary>
        bool _clientNotifySettingsChanged;

        public string _spaceTypeId;
        public string _spaceTypeId2;
        public int? _fundingSourceId;
        public int? _schFundingSourceId;
        public int? _fundingSourceId2;

        int allCallsCompleted;

        /// <summary>
        /// Fallback language, used unless a usable DefaultNotificationLanguage setting is found in
        /// the constructor.
        /// </summary>
        private string defaultNotificationLanguage = "en-US";
        /// <summary>
        /// Only false while updateNotificationEnabledUI runs during construction, so anything that
        /// reads it in that call sees that setup has not finished.
        /// </summary>
        bool isInitFinished;

        private List<NotificationTypes> _notifyTypes;

        private setupNotificationTab activeTemplateTab;
        private setupNotificationTab activePreviewTab;

        private bool isEmailInactiveFilter;
        private bool isTextInactiveFilter;
        private bool isVoiceInactiveFilter;
        private bool isOptOutFilter;
        private bool isCustEmailInactiveFilter;
        private bool isCustTextInactiveFilter;
        private bool isCustVoiceInactiveFilter;
        private bool isCustOptOutFilter;
        private bool isNotificatonSentFilter;

        private string prefixNotificationSettings;
        private int notificationUpdateCounter;
        private activeField currentActiveField;



        public NotificationUserControl_orig()
        {
            // Must run first, because every named control used below (borderBlank, the combo
            // boxes, the date pickers) only exists after the XAML is loaded.
            this.InitializeComponent();
            allThreeAreCompleted = 0;
            // Templates are fetched and bound before the selection fields are nulled below, so a
            // selection made during binding does not survive construction.
            this.GetAllTemplates();
            this.BindNotificationTemplates();
            this.isNotSchDataLoaded = true;

            prefixNotificationSettings = "";
            this._selectedTemplate = null;
            this._templateLanguageSelected = null;
            this._displayedTemplate = null;
            // Starts with the blank panel shown and the customer info panel hidden, because no
            // customer is selected yet.
            borderBlank.Visibility = Visibility.Visible;
            borderCustInfo.Visibility = Visibility.Collapsed;

            // The three funding source combo boxes share the same application-level list as their
            // item source.
            this.cboFundingSource.ItemsSource = ((App)System.Windows.Application.Current).FundingSourceList;
            cboSchFundingSource.ItemsSource = ((App)System.Windows.Application.Current).FundingSourceList;
            cboSpaceType.ItemsSource = ((App)System.Windows.Application.Current).SpaceTypes;
            cboFundingSourceLive.ItemsSource = ((App)System.Windows.Application.Current).FundingSourceList;

            cboTemplateLanguage.ItemsSource = ((App)System.Windows.Application.Current).ClientInfo.LanguageCodes;

            // Only two template types are offered, Custom and Default, in that order.
            templateTypeList.Add(new NotificationTemplateType() { TemplateType = "Custom" });
            templateTypeList.Add(new NotificationTemplateType() { TemplateType = "Default" });
            this.cboTemplateType.ItemsSource = this.templateTypeList;

            this.listItems.Add("Option 1");
            this.listItems.Add("Option 2");

            _notifyTypes = new List<NotificationTypes>();
            // Copies the client's four channel switches into fields before the UI update that
            // follows reads them.
            emailNotify = App.Current.ClientData.EmailNotify;
            voiceNotify = App.Current.ClientData.VoiceNotify;
            textNotify = App.Current.ClientData.TextNotify;
            atrNotify = App.Current.ClientData.AtrNotify;
            this.isInitFinished = false;
            updateNotificationEnabledUI();
            this.isInitFinished = true;

            // Show the fields that can be searched...
            List<string> fieldsToSearch = new List<string>();
            fieldsToSearch.Add("Last Name,First Name");
            fieldsToSearch.Add("Client Code");
            fieldsToSearch.Add("Home Phone");

            _fundingSourceId = null;
            _clientNotifySettingsChanged = false;
            _selectedSavedSchedule = null;

            // When proximity alerts are off for the client, the radio button is disabled and both
            // proximity alert tabs (voice and text) are collapsed.
            if (!App.Current.ClientData.IsProximityAlertsEnabled)
            {
                this.radioProximityAlerts.IsEnabled = false; this.tiProximityAlertVoice.Visibility = Visibility.Collapsed; this.tiProximityAlertText.Visibility = Visibility.Collapsed;
            }
            // Show the dates in the filter
            dpFromDate.SelectedDate = fromDate;
            dpToDate.SelectedDate = toDate;


            // SingleOrDefault gives null when no setting has this type and throws if more than one
            // does.
            string defaultLanguage = App.Current.Settings.Where(x => x.Type == "DefaultNotificationLanguage").Select(x => x.Value).SingleOrDefault();

            // Null, empty or "N/A" all fall back to "en-US"; any other value, such as "es-MX", is
            // used as it stands.
            if (string.IsNullOrEmpty(defaultLanguage) || defaultLanguage.Equals("N/A"))
            {
                this.defaultNotificationLanguage = "en-US";
            }
            else
            {
                this.defaultNotificationLanguage = defaultLanguage;
            }
        }

        /// <summary>
        /// Wraps the enum member's name in braces, e.g. a member Name gives "{Name}".
        /// </summary>
        private string FieldText(notificationFields notifyField)
        {
            return "{" + notifyField.ToString() + "}";
        }

        // For Template UI

        private void SubjectTextBox_MouseDown(object sender, RoutedEventArgs e)
        {
            // Each handler overwrites currentActiveField, so only the text box clicked most
            // recently is recorded.
            currentActiveField = activeField.SubjectFieldIsActive;
        }

        private void BodyTextBox_MouseDown(object sender, RoutedEventArgs e)
        {
            // Records the email body as the active field; it replaces whatever field was stored
            // before.
            currentActiveField = activeField.EmailBodyIsActive;
        }

        private void FacilitySubjectTextBox_MouseDown(object sender, RoutedEventArgs e)
        {
            // Records the facility subject as the active field, kept apart from the subject field
            // set in SubjectTextBox_MouseDown.
            currentActiveField = activeField.FacilitySubjectFieldIsActive;
        }
    }
}
