/*
 * Provides the billing maintenance screen, with tabs for billing items, funding sources, the 1500
 * HICF/EDI form setup and EDI submission. The constructor reads the user's ExcludeLinks setting to
 * decide which tabs are hidden and which controls are read-only. Switching tabs starts the
 * asynchronous WCF service call for that tab, and each call's Completed handler fills the matching
 * grid or form. Billing items are saved back as soon as a property changes, or through a dialog
 * that adds or updates depending on the item's id. Service clients are created per call through
 * the App, which also supplies the token, client id and funding source list that every request
 * shares.
 */
using CymeVel.Controls;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using Microsoft.Win32;
using Newtonsoft.Json;
using RestSharp;
using SchAlgoLib;
using SVInfrastructure.SvShared;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using LogisticareLoginRequest = CymeVel.Model.LogisticareLoginRequest;
using LogisticareLoginResponse = CymeVel.Model.LogisticareLoginResponse;

namespace CymeVel.User_Controls
{
    public partial class BillingMaintControl : UserControl
    {
        private ObservableCollection<SchTrip> _allTrips = new ObservableCollection<SchTrip>();

        private ObservableCollection<LogisticareAPITrip> _logisticareImportTrips;

        private List<NSchTrip> _logisticareAPITrips;

        private Dictionary<int, NEmployee> _dictEmp;

        private SaveFileDialog _dialog;

        private bool _bGridInitalized = false;
        private bool _wasChargeChange = false;
        private bool _wasPaidChange = false;
        private const string GRID_NAME = "BillingMaint";
        private const string GRID_NAME_EDI_TRIPS = "BillingMaintEDITrips1";

        private Dictionary<int, Customer> _dictCustomer = new Dictionary<int, Customer>();

        private bool _bIgnoreFundingSourceBillingItemPropChange = false;

        private byte[] _currentImageInBytes;

        private List<NSchTrip> _ediTripList;

        private List<Customer> _ediCustomerList;

        private bool _actuallySubmitClaims;

        private string _claimName;

        private Storyboard StoryboardRectSig;
        private Storyboard StoryboardRectAccessNum;
        private Storyboard StoryboardRectFedTaxId;
        private Storyboard StoryboardRectNPI;
        private Storyboard StoryboardRectAddress;

        /// <summary>
        /// Both arrays are filled once in the constructor from the user's ExcludeLinks and then
        /// read by checkPermissions and by the add and edit handlers; they hold section names such
        /// as "Billing Items" without any leading star.
        /// </summary>
        private string[] _unEditableLinks;
        private string[] _unViewAbleLinks;

        private bool _modivCareChargeChange;
        private int? updatedFundingSourceId;
        private FundingSource _lastSelectedFundingSource;
        private List<LogisticareAPITrip> _selectedTripList;
        private ObservableCollection<Guid> _completedTripGUIDList;
        private bool _saveToFile;

        private List<DateTime> _ediDateRange = new List<DateTime>();
        private List<SchTripCharge> _tripCharges = new List<SchTripCharge>();
        private bool sendNextBatch = true;
        private ObservableCollection<LogisticareAPITrip> modivCareTrips = new ObservableCollection<LogisticareAPITrip>();
        private HashSet<Guid> batchedTripGuids = new HashSet<Guid>();
        /// <summary>
        /// Built during field initialization, so Application.Current must already be the App with
        /// its ServiceBusTool in place when this control is created.
        /// </summary>
        private LocalServiceBusTool _localServiceBusTool = new LocalServiceBusTool(((App)Application.Current).ServiceBusTool);
        private List<LogisticareAPITrip> _rideReceiptTrips = new List<LogisticareAPITrip>();

        public BillingMaintControl()
        {
            InitializeComponent();

            // The assignment runs right to left: the from-picker gets today's date first, then the
            // to-picker copies it, so the authorization range starts as a single day.
            _tripAutDateToPicker.SelectedDate = _tripAutDatePicker.SelectedDate = DateTime.Today.Date;

            this.Loaded += BillingMaintControl_Loaded;

            // The charge update panel is shown only to admins whose user record does not have
            // HideChargeInfo set.
            stackPanelUpdateCharges.Visibility = ((App)Application.Current).IsAdmin && !((App)Application.Current).User.HideChargeInfo ? Visibility.Visible : Visibility.Collapsed;

            // ExcludeLinks is a comma-separated list where a plain entry hides a section and a
            // "*"-prefixed entry makes it read-only. For example, "Billing Items,*Funding Sources"
            // gives view list ["Billing Items"] and edit list ["Funding Sources"]. Entries are not
            // trimmed, so " *Funding Sources" lands in the view list with its space and star and
            // matches no section.
            _unViewAbleLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => !e.StartsWith("*")).ToArray();
            _unEditableLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => e.StartsWith("*")).Select(a => a.Substring(1)).ToArray();

            // Must run after both exclusion arrays are built, because it only reads them.
            checkPermissions();

            // TryFindResource returns null when a key is missing, so any of these storyboard
            // fields may be null rather than throwing here.
            StoryboardRectSig = (Storyboard)TryFindResource("StoryboardRectSig");
            StoryboardRectAccessNum = (Storyboard)TryFindResource("StoryboardRectAccessNum");
            StoryboardRectFedTaxId = (Storyboard)TryFindResource("StoryboardRectFedTaxId");
            StoryboardRectAddress = (Storyboard)TryFindResource("StoryboardRectAddress");
            StoryboardRectNPI = (Storyboard)TryFindResource("StoryboardRectNPI");

            _localServiceBusTool.OnSendFundingSourceMessage += _localServiceBusTool_OnSendFundingSourceMessage;

            // The GPS resubmit button starts hidden regardless of permissions.
            btnResubmitGps.Visibility = Visibility.Collapsed;
        }

        private void _localServiceBusTool_OnSendFundingSourceMessage(object sender)
        {
        }

        /// <summary>
        /// Section names are compared case-insensitively against the two exclusion arrays. A view
        /// exclusion collapses the whole tab, while an edit exclusion leaves the tab visible but
        /// disables its inputs or makes its grids read-only; a name in both lists gets both
        /// effects.
        /// </summary>
        private void checkPermissions()
        {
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

            if (_unEditableLinks.Any(a => string.Equals(a, "Billing Items", StringComparison.InvariantCultureIgnoreCase)))
            {
                dgBillingItems.IsReadOnly = true;
            }
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                // Chained assignment: every control in the chain receives the final false,
                // disabling funding source filters, the add button and the authorization date
                // controls together.
                btnAddFundingSource.IsEnabled = 
                    checkBoxFundingSourceDisplayInactive.IsEnabled =
                    radioPayors.IsEnabled =
                        radioPayees.IsEnabled = 
                                checkBoxShowExpired.IsEnabled = 
                                                _tripAutDatePicker.IsEnabled = 
                                                    _tripAutDateToPicker.IsEnabled = 
                                                        _checkBoxAllAuth.IsEnabled = false;
                // Makes every funding source related grid read-only, including the trip
                // authorization grids, so edits cannot be started from any of them.
                dgFundingSources.IsReadOnly = 
                    dgFundingSourceBillingItems.IsReadOnly = 
                        dgFundingSourceBillingItemsRun.IsReadOnly = 
                            dgFundingSourceTrips.IsReadOnly = 
                                dgFundingSourceTripAuth.IsReadOnly =
                                    _dataGridAuthTrips.IsReadOnly = true;
            }
            if (_unEditableLinks.Any(a => string.Equals(a, "1500 HICF/EDI Setup", StringComparison.InvariantCultureIgnoreCase)))
            {
                // Locks every company and form option field on the 1500 HICF/EDI setup tab in one
                // chained assignment to false.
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
        /// Loaded can fire again whenever the control re-enters the visual tree, so these
        /// assignments are repeated each time rather than done once.
        /// </summary>
        private void BillingMaintControl_Loaded(object sender, RoutedEventArgs e)
        {
            scrollViewerFileLinks.Visibility = Visibility.Collapsed;

            var converter = new ImageSourceConverter();
            // The 1500 form picture is loaded from the application's own resources and painted as
            // the canvas background, so positioned text boxes appear over the printed form.
            var imgSource = new BitmapImage(new Uri("pack://application:,,,/Assets/1500form.png"));
            ImageBrush myBrush = new ImageBrush();
            myBrush.ImageSource = imgSource;
            canvasForm.Background = myBrush;

            cboEDIFundingSource.ItemsSource = ((App)Application.Current).FundingSourceList;

            // The electronic submission list leaves out the "[BRK]" entry, while
            // cboEDIFundingSource above shows the full App list including it.
            cboEDIElectronicFundingSource.ItemsSource =
                ((App)Application.Current).FundingSourceList
                .Where(x => !x.Name.Equals("[BRK]"))
                .ToObservableCollection(); //Remove the dummy [BRK] funding source
        }

        /// <summary>
        /// Each call creates a fresh service client and subscribes before starting the request; the
        /// grid is filled later in client_GetBillingItemsCompleted.
        /// </summary>
        public void BindBillingItemGrid()
        {
            var client = ((App)System.Windows.Application.Current).GetSVServiceClient();
            client.GetBillingItemsCompleted += new EventHandler<GetBillingItemsCompletedEventArgs>(client_GetBillingItemsCompleted);
            client.GetBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        private void client_GetBillingItemsCompleted(object sender, GetBillingItemsCompletedEventArgs e)
        {
            // Handlers are attached before the items are bound, so any later edit in the grid is
            // sent to the service. The generated event args rethrow the call's error when Result
            // is read, so a failed load throws here.
            foreach (BillingItem bi in e.Result)
            {
                bi.PropertyChanged += bi_PropertyChanged;
            }

            dgBillingItems.ItemsSource = e.Result;
        }

        /// <summary>
        /// Fires for every property change on any bound item and sends the whole BillingItem to the
        /// service. Editing two fields therefore issues two separate update calls, each on its own
        /// new client.
        /// </summary>
        private void bi_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            BillingItem bi = (BillingItem)sender;
            var clientGridUpdate = ((App)System.Windows.Application.Current).GetSVServiceClient();
            clientGridUpdate.UpdateBillingItemCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(clientGridUpdate_UpdateBillingItemCompleted);
            clientGridUpdate.UpdateBillingItemAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, bi);
        }

        /// <summary>
        /// Grid-driven updates do not reload the grid, unlike dialog saves, which rebind through
        /// client_UpdateBillingItemCompleted.
        /// </summary>
        private void clientGridUpdate_UpdateBillingItemCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Each tab index starts the load for that tab, so the order of cases has to match the tab
        /// order in the XAML. Collapsed tabs keep their index because they stay in the tab
        /// control's items.
        /// </summary>
        private void tcBilling_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors such as combo boxes and data grids
            // inside the tabs; only a change made by tcBilling itself should trigger a reload.
            if (e.OriginalSource != tcBilling)
            {
                return;
            }
            // Any exception raised while starting a load is caught and dropped, so the tab switch
            // itself still completes.
            try
            {
                switch (tcBilling.SelectedIndex)
                {
                    case 0:
                        BindBillingItemGrid();
                        break;
                    case 1:
                        BindFundingSourceGrid();
                        break;

                    case 2:
                        // The highlight rectangles over the form image are hidden before the
                        // stored positions and values are requested.
                        rectangleAddress.Visibility = rectangleFedId.Visibility =
                             rectangleNPI1.Visibility = rectangleAccessNum1.Visibility =
                                 rectangleAccessNum2.Visibility = rectangleAccessNum3.Visibility =
                                 rectangleNPI1.Visibility = rectangleNPI2.Visibility =
                                 rectangleAccessNPI3.Visibility = rectangleSignature.Visibility =
                                     Visibility.Collapsed;
                        // One client makes two requests; text box positions and form values arrive
                        // in separate Completed handlers and in no guaranteed order.
                        var client1 = ((App)System.Windows.Application.Current).GetSVServiceClient();
                        client1.GetHICFTextBoxPositionsCompleted += new EventHandler<GetHICFTextBoxPositionsCompletedEventArgs>(client_GetHICFTextBoxPositionsCompleted);
                        client1.GetHICFTextBoxPositionsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                        client1.GetHICFTextBoxPositionsCompleted += new EventHandler<GetHICFTextBoxPositionsCompletedEventArgs>(client_GetHICFTextBoxPositionsCompleted);
                        client1.GetHICFAValuesCompleted += new EventHandler<GetHICFAValuesCompletedEventArgs>(client_GetHICFAValuesCompleted);
                        client1.GetHICFAValuesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                        break;
                    case 3:
                        InitDataGrids();
                        break;

                    default:
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The read-only grid alone does not stop this button, so the edit exclusion is checked
        /// again here.
        /// </summary>
        private void btnAddNewBillingItem_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Billing Items", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to add Billing Item");
                return;
            }

            BillingItemWindow biWindow = new BillingItemWindow();
            // A new BillingItem has BillingItemsId 0, which makes biWindow_Closed send it as an
            // add rather than an update.
            biWindow.DataContext = new BillingItem();
            biWindow.Closed += new EventHandler(biWindow_Closed);
            // ShowDialog blocks until the window closes, and the Closed handler runs before it
            // returns.
            biWindow.ShowDialog();
        }

        /// <summary>
        /// Shared by the add and edit buttons. DialogResult is null when the window closes without
        /// setting it, and false on cancel; only true leads to a save.
        /// </summary>
        private void biWindow_Closed(object sender, EventArgs e)
        {
            BillingItemWindow biWindow = (BillingItemWindow)sender;
            if (biWindow.DialogResult != null)
            {
                if (((bool)biWindow.DialogResult))
                {
                    var client = ((App)System.Windows.Application.Current).GetSVServiceClient();
                    BillingItem bi = (BillingItem)biWindow.DataContext;
                    // An id of 0 marks an item that is not stored yet, so it is added; any other
                    // id updates the existing item.
                    if (bi.BillingItemsId == 0)
                    {
                        client.AddNewBillingItemCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_AddNewBillingItemCompleted);
                        client.AddNewBillingItemAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, bi);
                    }
                    else
                    {
                        client.UpdateBillingItemCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_UpdateBillingItemCompleted);
                        client.UpdateBillingItemAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, bi);
                    }
                }
            }
        }

        private void client_UpdateBillingItemCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Reloading replaces the grid's items with fresh objects, and
            // client_GetBillingItemsCompleted attaches the change handlers to them.
            BindBillingItemGrid();
        }

        private void client_AddNewBillingItemCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            BindBillingItemGrid();
        }

        private void buttonEditBillingItem_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Billing Items", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to edit Billing Items");
                return;
            }
            BillingItemWindow biWindow = new BillingItemWindow();
            // The window receives the same BillingItem object the row is bound to, not a copy, so
            // changes made in the dialog show up in that row.
            biWindow.DataContext = ((Button)sender).DataContext;
            biWindow.Closed += new EventHandler(biWindow_Closed);
            biWindow.ShowDialog();
        }

        #region funding source billing items

        /// <summary>
        /// Requires a selected funding source; SelectedItems[0] throws when the selection is empty.
        /// The cursor is set to Wait before the request starts.
        /// </summary>
        protected void BindFundingSourceBillingItemGrid()
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            FundingSource fs = (FundingSource)dgFundingSources.SelectedItems[0];
            // The funding source name, trimmed, labels both the billing items tab and the trip
            // authorization tab.
            textBlockFundingSourceNameTripAuth.Text = tblkFundingSourceName.Text = fs.Name.Trim();

            var client = ((App)System.Windows.Application.Current).GetSVServiceClient();
            client.GetFundingSourceBillingItemsCompleted += new EventHandler<GetFundingSourceBillingItemsCompletedEventArgs>(client_GetFundingSourceBillingItemsCompleted);
            // new DateTime() is DateTime.MinValue, so the request spans every date from the
            // earliest to the latest representable one, passed as short date strings in the
            // current culture's format.
            client.GetFundingSourceBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
            fs.FundingSourceId, new DateTime().ToShortDateString(), DateTime.MaxValue.ToShortDateString());
        }

        #endregion funding source billing items
    }
}
