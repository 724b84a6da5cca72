/*
 * Billing-maintenance screen with tabs for billing items, funding sources, the 1500 claim-form
 * setup and EDI submission. The constructor splits the user's exclude-link list into tabs to hide
 * and areas to make read-only, and checkPermissions applies both before anything loads. Changing
 * tabs starts asynchronous service calls, each on a fresh client from the App, and their
 * completion handlers bind the result to the grids. Billing items fetched this way get a
 * PropertyChanged handler, so an edit made in the grid or in a BillingItemWindow is sent straight
 * back to the service. After each add or update from the dialog, the item grid is fetched again.
 */
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using CymeVel.Model;
using CymeVel.PopupWindows;
using SchAlgoLib;
using CymeVel.SVServiceReference;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Deployment.Application;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Xceed.Wpf.Toolkit.Primitives;
using BingMapsRESTToolkit;
using Xceed.Wpf.Toolkit;
using CymeVel.Controls;
using OxyPlot;
using RestSharp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp.Serialization.Json;
using Point = System.Windows.Point;
using MessageBox = System.Windows.MessageBox;
using CymeVel.Tools;
using System.Windows.Threading;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl : UserControl
    {
        ObservableCollection<LogisticareAPITrip> _logisticareImportTrips;
        private List<SVModel.NSchTrip> _logisticareAPITrips;
        private ObservableCollection<CymeVel.Model.SchTrip> _allTrips = new ObservableCollection<CymeVel.Model.SchTrip>();
        Dictionary<int, NEmployee> _dictEmp;
        SaveFileDialog _dialog;
        private bool _bGridInitalized;
        private bool _wasChargeChange = false;
        private bool _wasPaidChange = false;
        const string GRID_NAME = "BillingMaint";
        const string GRID_NAME_EDI_TRIPS = "BillingMaintEDITrips1";
        /// <summary>
        /// Set to true only while client_GetFundingSourceBillingItemsCompleted attaches handlers
        /// and rebinds the funding-source billing-item grids, and reset to false at its end.
        /// </summary>
        private bool _bIgnoreFundingSourceBillingItemPropChange = false;
        private Byte[] _currentImageInBytes;
        private Dictionary<Guid, string> rideReceiptResults = new Dictionary<Guid, string>();

        private List<NSchTrip> _ediTripList;

        private List<Customer> _ediCustomerList;

        private Dictionary<int, Customer> _dictCustomer = new Dictionary<int, Customer>();
        private List<DateTime> _ediDateRange = new List<DateTime>();
        private bool _actuallySubmitClaims = false;
        private string _claimName;

        Storyboard StoryboardRectSig;
        Storyboard StoryboardRectAccessNum;
        Storyboard StoryboardRectFedTaxId;
        Storyboard StoryboardRectNPI;
        Storyboard StoryboardRectAddress;

        /// <summary>
        /// Entries from the user's ExcludeLinks that began with "*", stored without the star;
        /// matching areas stay visible but cannot be edited.
        /// </summary>
        string[] _unEditableLinks;
        /// <summary>
        /// Entries from ExcludeLinks without a leading "*"; matching tabs are collapsed.
        /// </summary>
        string[] _unViewAbleLinks;

        bool _modivCareChargeChange = false;

        private List<SchTripCharge> _tripCharges = new List<SchTripCharge>();
        private FundingSource _lastSelectedFundingSource;
        private List<LogisticareAPITrip> _selectedTripList;
        private ObservableCollection<Guid> _completedTripGUIDList;
        private bool _saveToFile;
        private int? updatedFundingSourceId;
        private bool sendNextBatch = true;
        private ObservableCollection<LogisticareAPITrip> modivCareTrips = new ObservableCollection<LogisticareAPITrip>();
        private HashSet<Guid> batchedTripGuids = new HashSet<Guid>();
        /// <summary>
        /// Wraps the application-wide ServiceBusTool; the constructor subscribes to its
        /// funding-source message event.
        /// </summary>
        private LocalServiceBusTool _localServiceBusTool = new LocalServiceBusTool(((App)Application.Current).ServiceBusTool);
        private List<LogisticareAPITrip> _rideReceiptTrips = new List<LogisticareAPITrip>();

        public BillingMaintControl()
        {
            InitializeComponent();

            // The chained assignment sets both the "from" and "to" authorization date pickers to
            // today, so the initial range covers a single day.
            _tripAutDateToPicker.SelectedDate = _tripAutDatePicker.SelectedDate = DateTime.Today.Date;

            this.Loaded += BillingMaintControl_Loaded;

            // The charge-update panel appears only when the user is an admin and the user's
            // HideChargeInfo is false.
            stackPanelUpdateCharges.Visibility = ((App)Application.Current).IsAdmin && !((App)Application.Current).User.HideChargeInfo ? Visibility.Visible : Visibility.Collapsed;

            // ExcludeLinks is split on commas with no trimming, so each entry must match a tab
            // caption exactly apart from letter case. For example "Billing Items,*Funding Sources"
            // gives unviewable ["Billing Items"] and uneditable ["Funding Sources"].
            _unViewAbleLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => !e.StartsWith("*")).ToArray();
            _unEditableLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => e.StartsWith("*")).Select(a => a.Substring(1)).ToArray();

            // Must run after both arrays are filled, because checkPermissions reads only those
            // arrays.
            checkPermissions();

            // TryFindResource returns null when no resource has that key, and casting null gives
            // null, so any of these storyboard fields may be null.
            StoryboardRectSig = (Storyboard)TryFindResource("StoryboardRectSig");
            StoryboardRectAccessNum = (Storyboard)TryFindResource("StoryboardRectAccessNum");
            StoryboardRectFedTaxId = (Storyboard)TryFindResource("StoryboardRectFedTaxId");
            StoryboardRectAddress = (Storyboard)TryFindResource("StoryboardRectAddress");
            StoryboardRectNPI = (Storyboard)TryFindResource("StoryboardRectNPI");

            _localServiceBusTool.OnSendFundingSourceMessage += _localServiceBusTool_OnSendFundingSourceMessage;

            btnResubmitGps.Visibility = Visibility.Collapsed;
        }

        private void _localServiceBusTool_OnSendFundingSourceMessage(object sender)
        {
        }

        private void checkPermissions()
        {
            // A hidden tab keeps its position in tcBilling, so the tab indices used in
            // tcBilling_SelectionChanged do not shift.
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Billing Items", StringComparison.InvariantCultureIgnoreCase)))
            {
                TabItemBillingItems.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                TabItemFundingSources.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "1500 HICF/EDI Setup", StringComparison.InvariantCultureIgnoreCase)))
            {
                TabItem1500HICF.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "EDI Submission", StringComparison.InvariantCultureIgnoreCase)))
            {
                TabItemEDISubmission.Visibility = Visibility.Collapsed;
            }

            // Each check compares whole names case-insensitively. A name that is both hidden and
            // starred appears in both arrays, so its tab is hidden and its controls are also
            // locked.
            if (_unEditableLinks.Any(a => string.Equals(a, "Billing Items", StringComparison.InvariantCultureIgnoreCase)))
            {
                dgBillingItems.IsReadOnly = true;
            }
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                // Funding Sources in read-only mode disables the add button, the display filters
                // and the authorization date range. The grids below stay visible but reject edits.
                btnAddFundingSource.IsEnabled = 
                    checkBoxFundingSourceDisplayInactive.IsEnabled =
                    radioPayors.IsEnabled =
                        radioPayees.IsEnabled = 
                                checkBoxShowExpired.IsEnabled = 
                                                _tripAutDatePicker.IsEnabled = 
                                                    _tripAutDateToPicker.IsEnabled = 
                                                        _checkBoxAllAuth.IsEnabled = false;
                dgFundingSources.IsReadOnly = 
                    dgFundingSourceBillingItems.IsReadOnly = 
                        dgFundingSourceBillingItemsRun.IsReadOnly = 
                            dgFundingSourceTrips.IsReadOnly = 
                                dgFundingSourceTripAuth.IsReadOnly =
                                    _dataGridAuthTrips.IsReadOnly = true;
            }
            if (_unEditableLinks.Any(a => string.Equals(a, "1500 HICF/EDI Setup", StringComparison.InvariantCultureIgnoreCase)))
            {
                // Disables every company and 1500 form field, including the Iplexus credentials
                // and all the form checkboxes, so the setup can be viewed but not changed.
                cboCompanySelection.IsEnabled =
                    btnAddCompany.IsEnabled =
                        textBoxCoName.IsEnabled =
                            textBoxAddress.IsEnabled =
                                textBoxCity.IsEnabled =
                                    textBoxState.IsEnabled =
                                        textBoxPhone.IsEnabled =
                                            textAccessNumber.IsEnabled =
                                                textBoxNPI.IsEnabled =
                                                    textBoxFedTaxId.IsEnabled =
                                                        textBoxAddress1.IsEnabled =
                                                            textBoxIplexusUserName.IsEnabled =
                                                                textBoxIplexusPassword.IsEnabled = textBoxZip.IsEnabled =
                                                                    checkBoxOther.IsEnabled =
                                                                        checkBoxGender.IsEnabled =
                                                                            checkBoxPatientRelationship.IsEnabled =
                                                                                checkBoxEmployementNo.IsEnabled =
                                                                                    checkBoxAutoAccidentNo.IsEnabled =
                                                                                        checkBoxOtherAccidentNo.IsEnabled =
                                                                                            checkBoxEmployementYes.IsEnabled =
                                                                                                checkBoxAutoAccidentYes.IsEnabled =
                                                                                                    checkBoxOtherAccidentYes.IsEnabled =
                                                                                                        checkBoxPatientAccountNo.IsEnabled =
                                                                                                            checkBoxAcceptAssignment.IsEnabled =
                                                                                                                checkBoxAmountPaid0.IsEnabled =
                                                                                                                    checkBoxBallanceDue.IsEnabled =
                                                                                                                        checkBoxIncludeInsuranceOnLeft.IsEnabled =
                                                                                                                            checkBoxDateOfBirth2.IsEnabled =
                                                                                                                                false;
            }
        }

        /// <summary>
        /// Runs on every Loaded event, so the form background and the EDI combo sources are set
        /// again each time the control is put back into the visual tree.
        /// </summary>
        private void BillingMaintControl_Loaded(object sender, RoutedEventArgs e)
        {
            scrollViewerFileLinks.Visibility = Visibility.Collapsed;
            var ic = new ImageSourceConverter();
            // The pack URI points to an image compiled into the application's resources, which
            // becomes the 1500 form drawn behind the positioned text boxes.
            var image = new BitmapImage(new Uri("pack://application:,,,/Assets/1500form.png"));

            ImageBrush b = new ImageBrush();
            b.ImageSource = image;
            canvasForm.Background = b;

            cboEDIFundingSource.ItemsSource = App.Current.FundingSourceList;
            // The electronic-submission combo gets a filtered copy that leaves out any funding
            // source named exactly "[BRK]". The plain EDI combo is bound to the full shared list.
            cboEDIElectronicFundingSource.ItemsSource = CollectionUtils.ToObservableCollection(App.Current.FundingSourceList.Where(x => !x.Name.Equals("[BRK]")));
        }

        /// <summary>
        /// Each call creates a new client and adds a new completion handler to it, so each handler
        /// runs once for the one request made on that client.
        /// </summary>
        public void BindBillingItemGrid()
        {
            CymeVel.SVServiceReference.Service1Client client = App.Current.GetSVServiceClient();

            client.GetBillingItemsCompleted += new EventHandler<CymeVel.SVServiceReference.GetBillingItemsCompletedEventArgs>(client_GetBillingItemsCompleted);
            client.GetBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        void client_GetBillingItemsCompleted(object sender, CymeVel.SVServiceReference.GetBillingItemsCompletedEventArgs e)
        {
            // Every fetch returns new item objects, so handlers go only on the items about to be
            // shown. Items from an earlier fetch drop out with the old ItemsSource.
            foreach (SVModel.BillingItem bi in e.Result)
            {
                bi.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(bi_PropertyChanged);
            }
            dgBillingItems.ItemsSource = e.Result;
        }

        /// <summary>
        /// Any property change on a bound billing item sends the whole item to
        /// UpdateBillingItemAsync at once. Editing three cells therefore makes three separate
        /// service calls, each on its own client.
        /// </summary>
        void bi_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SVModel.BillingItem item = (SVModel.BillingItem)sender;
            CymeVel.SVServiceReference.Service1Client client = App.Current.GetSVServiceClient();

            client.UpdateBillingItemCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(clientGridUpdate_UpdateBillingItemCompleted);
            client.UpdateBillingItemAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, item);
        }

        /// <summary>
        /// The update result is neither checked nor followed by a rebind, so the grid keeps the
        /// values as the user typed them.
        /// </summary>
        void clientGridUpdate_UpdateBillingItemCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
        }

        private void tcBilling_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors such as data grids and combo boxes
            // inside the tabs. This check drops those, so only a real tab switch reloads data.
            if (e.OriginalSource != tcBilling)
            {
                return;
            }
            try
            {
                int nTab = tcBilling.SelectedIndex;
                // The cases depend on the tab order in the XAML. Moving a tab changes which loader
                // runs for it.
                switch (nTab)
                {
                    case (0):   // Billing Items
                        BindBillingItemGrid();
                        break;
                    case (1):   // Funding Source
                        BindFundingSourceGrid();
                        break;
                    // Hides the highlight rectangles from any earlier validation first. The form's
                    // text-box positions and saved values are then requested in two separate
                    // asynchronous calls.
                    case (2): // 1500 HICF Setup
                                // Hide all rectangles
                        rectangleAddress.Visibility = rectangleFedId.Visibility = rectangleNPI1.Visibility = rectangleAccessNum1.Visibility = 
                            rectangleAccessNum2.Visibility = rectangleAccessNum3.Visibility = rectangleNPI1.Visibility = rectangleNPI2.Visibility = 
                            rectangleAccessNPI3.Visibility = rectangleSignature.Visibility = Visibility.Collapsed;

                        CymeVel.SVServiceReference.Service1Client client = App.Current.GetSVServiceClient();
                        client.GetHICFTextBoxPositionsCompleted += new EventHandler<CymeVel.SVServiceReference.GetHICFTextBoxPositionsCompletedEventArgs>(client_GetHICFTextBoxPositionsCompleted);
                        client.GetHICFTextBoxPositionsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);

                        client.GetHICFTextBoxPositionsCompleted += new EventHandler<CymeVel.SVServiceReference.GetHICFTextBoxPositionsCompletedEventArgs>(client_GetHICFTextBoxPositionsCompleted);

                        client.GetHICFAValuesCompleted += new EventHandler<CymeVel.SVServiceReference.GetHICFAValuesCompletedEventArgs>(client_GetHICFAValuesCompleted);
                        client.GetHICFAValuesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);

                        break;
                    // Index 4, electronic submission, loads nothing on selection.
                    case (3):        // EDI submission
                        InitDataGrids();
                        break;
                    case (4):        //Electronic submission
                        break;
                }
            }
            catch { }
        }

        private void btnAddNewBillingItem_Click(object sender, RoutedEventArgs e)
        {
            // Repeats the read-only check from checkPermissions, because the add button itself is
            // not disabled for this area.
            if (_unEditableLinks.Any(a => a.Equals("Billing Items", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to add Billing Item");
                return;
            }
            // A new item has BillingItemsId 0, which biWindow_Closed uses to choose add over
            // update.
            SVModel.BillingItem item = new SVModel.BillingItem();
            BillingItemWindow biWindow = new BillingItemWindow()
            {
                DataContext = item
            };
            // Add and edit share this Closed handler, which reads the item back from the window's
            // DataContext.
            biWindow.Closed += new EventHandler(biWindow_Closed);
            biWindow.ShowDialog();
        }

        void biWindow_Closed(object sender, EventArgs e)
        {
            BillingItemWindow biWindow = (BillingItemWindow)sender;
            // A null or false DialogResult means the dialog was cancelled, so nothing is sent to
            // the service.
            if (biWindow.DialogResult.HasValue)
            {
                if (biWindow.DialogResult.Value == true)
                {
                    SVServiceReference.Service1Client client = App.Current.GetSVServiceClient();
                    SVModel.BillingItem item = (SVModel.BillingItem)biWindow.DataContext;
                    // Zero marks an item the service has not stored yet. Any other id is sent as
                    // an update to that existing record.
                    if (item.BillingItemsId == 0)
                    {
                        client.AddNewBillingItemCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_AddNewBillingItemCompleted);
                        client.AddNewBillingItemAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, item);
                        return;
                    }
                    else
                    {
                        client.UpdateBillingItemCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_UpdateBillingItemCompleted);
                        client.UpdateBillingItemAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, item);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Rebinds after a dialog update so the grid shows the item as the service now holds it.
        /// </summary>
        void client_UpdateBillingItemCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            BindBillingItemGrid();
        }

        /// <summary>
        /// Rebinds so the new item shows with the id the service assigned and gets its
        /// PropertyChanged handler.
        /// </summary>
        void client_AddNewBillingItemCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            BindBillingItemGrid();
        }

        private void buttonEditBillingItem_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => a.Equals("Billing Items", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to edit Billing Items");
                return;
            }
            // The window edits the same object the grid shows, and bi_PropertyChanged is already
            // attached to it. Any change notification it raises sends an update before the window
            // closes, and the Closed handler then sends one more.
            BillingItemWindow biWindow = new BillingItemWindow()
            {
                DataContext = ((Button)sender).DataContext
            };
            biWindow.Closed += new EventHandler(biWindow_Closed);
            biWindow.ShowDialog();
        }

        /// <summary>
        /// Needs at least one selected row in dgFundingSources, because SelectedItems[0] throws on
        /// an empty selection. The wait cursor set here is reset only in the completion handler.
        /// </summary>
        protected  void BindFundingSourceBillingItemGrid()
        {
            this.Cursor = Cursors.Wait;

            FundingSource fundingSource = ((FundingSource)dgFundingSources.SelectedItems[0]);

            // The trimmed funding-source name is shown as the heading on both the billing-items
            // and trip-authorization panels.
            textBlockFundingSourceNameTripAuth.Text =  tblkFundingSourceName.Text = fundingSource.Name.Trim();

            CymeVel.SVServiceReference.Service1Client client = App.Current.GetSVServiceClient();

            client.GetFundingSourceBillingItemsCompleted += new EventHandler<CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs>(client_GetFundingSourceBillingItemsCompleted);
            // MinValue and MaxValue are sent as culture-formatted short dates, for example
            // "1/1/0001" and "12/31/9999" under en-US, so the request covers every date.
            client.GetFundingSourceBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fundingSource.FundingSourceId, DateTime.MinValue.ToShortDateString(),
                                                        DateTime.MaxValue.ToShortDateString());
        }

        void client_GetFundingSourceBillingItemsCompleted(object sender, CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            // Raised before handlers are attached and the grids rebuilt, and lowered only after
            // the header is set.
            _bIgnoreFundingSourceBillingItemPropChange = true;

            foreach (SVModel.FundingSourceBillingItem fsbi in e.Result)
            {
                fsbi.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(fsbi_PropertyChanged);
            }
            // Trip grid: items whose ChargeContext is empty or "Trip" that are not expired. An
            // item counts as not expired when its ToDate is today or later, or when Show Expired
            // is checked. With today on the 10th, ToDate on the 9th is hidden and ToDate on the
            // 10th is shown.
            dgFundingSourceBillingItems.ItemsSource = new ListCollectionView(e.Result.Where(x => (string.IsNullOrEmpty(x.ChargeContext) || x.ChargeContext == "Trip") && ((checkBoxShowExpired.IsChecked == true || x.ToDate.Date >= DateTime.Today.Date))).ToList());
            // Run grid: only items with ChargeContext exactly "Run", using the same expiry rule.
            // Items with any other context appear in neither grid.
            dgFundingSourceBillingItemsRun.ItemsSource = new ListCollectionView(e.Result.Where(x => x.ChargeContext == "Run" && ((checkBoxShowExpired.IsChecked == true || x.ToDate.Date >= DateTime.Today.Date))).ToList());
            // The header count uses only the expiry rule, so it includes items of every context.
            // Three trip items, two run items and one with another context, none expired, give
            // "Billing Items (6)" while the grids show five rows.
            tiFundingSourceBillingItems.Header = "Billing Items (" + e.Result.Where(x => ((checkBoxShowExpired.IsChecked == true || x.ToDate.Date >= DateTime.Today.Date))).Count().ToString() + ")";
            _bIgnoreFundingSourceBillingItemPropChange = false;
            this.Cursor = Cursors.Arrow;
        }
    }
}
