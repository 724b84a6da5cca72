/*
 * Sets up the Reports page and starts its first data loads, keeping the page's report, print and
 * billing state in fields shared across the class. The constructor builds the layout, hides tabs
 * according to app settings and the user's exclusion list, looks up the fade storyboards, and
 * ticks the radio button for the saved trip sheet style. Reports_Loaded then runs once: it shows
 * the progress overlay, requests funding sources from the SV service, adds the OTP report control,
 * and subscribes to the trip sheet definition tool. The tool's events lead into
 * TripSheetLoadComplete, which fills both custom report combo boxes on the UI thread and then
 * refreshes the trip and billing previews.
 */
using Microsoft.Win32;
using CymeVel.Controls;
using CymeVel.HICF;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.User_Controls;
using CymeVel.Utils;
using SVModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.ComponentModel;
using System.Data.Common;
using System.Dynamic;
using System.Linq;
using System.Resources;
using System.Runtime.Remoting.Lifetime;
using System.ServiceModel;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Microsoft.CSharp.RuntimeBinder;
using SchAlgoLib.Model;
using System.Windows.Input;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.Maps.MapControl.WPF;

namespace CymeVel.Views
{
    public partial class Reports
    {
        private AHCCCSPrintUtil _ahcccsPrintTool;
        private AHCCCS2PrintUtil _ahcccs2PrintTool;

        private Dictionary<int, Customer> _dictCustomer = new Dictionary<int, Customer>();
        private HICFDocCollection _curHICFDocs;
        private DriverStatTool _DriverStatTool;
        private NEMSISTool _NEMSISTool;

        private const string _screenName = "Reports1";

        private bool _routedDistanceUpdated;

        private List<int> _driversForTrips;
        private int _driverIdForPrint;

        private ObservableCollection<SchTrip> _allTripsGetSchDay = new ObservableCollection<SchTrip>();

        private List<TripAuthorization> _tripAuthList;

        private List<TripAuthReportItem> _tripAuthReportItemList;
        ObservableCollection<HICFAValues> _hicfValues;

        ObservableCollection<NRun> _runList;
        List<int> _fundingSourceRunIdList;
        int _fundingSourceRunIdx;

        ObservableCollection<FundingSourceBillingItem> _fundingSourceBillingItems;

        Dictionary<int, NEmployee> _dictEmp;
        Dictionary<int, Vehicle> _dictVehicle;

        ObservableCollection<EmployeeSelect> _allEmployees;
        ObservableCollection<FundingSourceSelect> _allFundingSources;
        ObservableCollection<VehicleSelect> _allVehicles;
        ObservableCollection<MDCDispatchMessageExt> _mdcDispatchMessages = new ObservableCollection<MDCDispatchMessageExt>();
        ObservableCollection<TemplateRunSelect> _templateRunList = new ObservableCollection<TemplateRunSelect>();
        List<EmployeeTrips> _employeeTriplist = new List<EmployeeTrips>();

        private int _curPingIdx;
        private List<GPSPingExt> _gpsPingsExt;

        private DateTime _curReportDate;

        private int _curPage;

        // When printing employee pay summary, this remembers the last employee index that was printed
        private int _lastPrintEmployeeIndex = 0;

        // index of the employee, in the current trip sheet, for whom printing is currently in progress. -1 if no printing in progress.
        private int _printEmployeeIndex;

        // index of the next trip, on the employee's trip shee, that just requested a print
        private int _printEmployeeTripIndex;

        // Contains a list of trips for the currently printing employee, sorted by pickup datetime
        private List<SchTrip> _curEmployeeTrips;

        // Last index of cust-history customer that was printed
        private int _lastPrintBillingCustomerIndex = -1;

        // For Trip Billing History - index of id of the customer for whom printing is currently in progress. -1 if no printing in progress.
        private int _printBillingCustomerIndex = -1;

        // For Trip Billing History - index of the next customer in their cust-history that just requested a print
        private int _printBillingCustomerTripIndex = -1;

        // valid to view audit trail events from this date onward
        private DateTime _culledDate = DateTime.Now.AddDays(-730d);

        // const string
        private const string NO_PRINT_MESSAGE = "The total number of trips (%numtrip%) is greater than the maximum allowed to for a printable version of the data. Because of memory limitations, the maximum allowed trips for a print-read version, that includes signatures, is 3500. The data is available for export from the data grid.";

        // const string
        private const string NUM_TRIP_REPLACE = "%numtrip%";

        // const int
        private const int MAX_TRIP_FOR_PRINT = 3500;
        private int FundingSourceId;

        private FundingSource _selFundingSource;

        /// <summary>
        /// Progress bar fade in/out controls
        /// </summary>

        Storyboard StoryboardProgressFadeIn;
        Storyboard StoryboardProgressFadeOut;
        Storyboard StoryboardRunChargeTypeFadeIn;
        Storyboard StoryboardStatusFadeIn;
        Storyboard StoryboardStatusFadeOut;
        Storyboard StoryboardRunChargeTypeFadeOut;

        ObservableCollection<SchTripCharge> _currentTripBillingHistory;

        // Runs that are used in funding source template rates (charges)
        ObservableCollection<RunCharge> _runChargeList;
        List<int> _selectedRunTemplateIdList;

        /// <summary>
        /// Filled in the constructor from the user's comma-separated ExcludeLinks: entries without
        /// a leading '*' go here, and entries with a '*' prefix go to _unEditableLinks with the
        /// star removed.
        /// </summary>
        string[] _unViewAbleLinks;
        string[] _unEditableLinks;

        private const string userSettingsFilename = "reportsettings.xml";
        private string _userSettingsPath = string.Empty;

        private TimeKeepingPrintUtil _timeKeepngPrintUtil;

        #region Page Constructor

        /// <summary>
        /// Steps run in this order because the layout calls need the components and resources that
        /// InitializeComponent creates, and the storyboard lookups and radio buttons further down
        /// depend on that same setup.
        /// </summary>
        public Reports()
        {
            InitializeComponent();
            // The XAML holds the resources; the controls are built and placed in code.
            InitializeLayout();
            ArrangeLayout();

            // The time keeping tab shows only when the application allows time keeping; otherwise
            // it is collapsed and takes no space.
            tabItemTimeKeeping.Visibility = (((App)Application.Current).AllowTimeKeeping ? Visibility.Visible : Visibility.Collapsed);

            Loaded += Reports_Loaded;

            // For example, ExcludeLinks "Revenue,*Billing" gives ["Revenue"] here and ["Billing"]
            // for _unEditableLinks. Entries are not trimmed, so " Revenue" with a leading space
            // stays distinct from "Revenue".
            _unViewAbleLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e=>!e.StartsWith("*")).ToArray();

            _unEditableLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => e.StartsWith("*")).Select(a=>a.Substring(1)).ToArray();

            // The case-insensitive match means "revenue" also hides the tab. A starred "*Revenue"
            // lands only in the uneditable list, so it leaves the tab visible.
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Revenue", StringComparison.InvariantCultureIgnoreCase)))
            {
                tabItemRevenue.Visibility = Visibility.Collapsed;
            }

            // TryFindResource returns null when the key is missing, and casting null to Storyboard
            // keeps it null instead of throwing. The Completed subscriptions at the end of the
            // constructor need both progress storyboards to exist.
            StoryboardProgressFadeIn = (Storyboard)TryFindResource("StoryboardProgressFadeIn");
            StoryboardProgressFadeOut = (Storyboard)TryFindResource("StoryboardProgressFadeOut");
            StoryboardRunChargeTypeFadeIn = (Storyboard)TryFindResource("StoryboardRunChargeTypeFadeIn");

            StoryboardStatusFadeIn = (Storyboard)TryFindResource("StoryboardStatusFadeIn");
            StoryboardStatusFadeOut = (Storyboard)TryFindResource("StoryboardStatusFadeOut");
            StoryboardRunChargeTypeFadeOut = (Storyboard)TryFindResource("StoryboardRunChargeTypeFadeOut");

            borderWait.Visibility = Visibility.Collapsed;

            // Logisticare trip sheets and Billing header settings
            switch (TripSheetDisplayOptions.LogisticareLogSheetStyle)
            {
                // Each saved style checks exactly one radio button. A style with no case here
                // leaves every radio button in its default state.
                case TripSheetDisplayOptions.LogisticareStyle.Standard:
                    radioLogistiCareStandard.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.Virginia:
                    radioLogistiCareVA.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.RhodeIsland:
                    radioLogistiCareRI.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.Maine:
                    radioLogistiCareMA.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.HICF1500:
                    radioHICF1500.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.FT296:
                    radio296.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.FT295:
                    radio295.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.Arizona:
                    radioLogistiCareAZ.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona:
                    radioAHCCCS.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona2:
                    radioAHCCCSNew.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.MTMTX:
                    radiMTMTX.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.SETRANS:
                    radioSETrans.IsChecked = true;
                    break;
                case TripSheetDisplayOptions.LogisticareStyle.ParatransitPTS:
                    radioParatransitPTS.IsChecked = true;
                    break;
            }

            stackPanelRunChargeType.Visibility = Visibility.Collapsed;

            tabControlBillingRuns.Visibility = Visibility.Collapsed;

            GetCheckboxLocalSettings();

            // The fade-in completion collapses the controls grid behind the progress overlay, so
            // hidden controls cannot take input during a load.
            StoryboardProgressFadeIn.Completed += StoryboardProgressFadeIn_Completed;
            StoryboardProgressFadeOut.Completed += StoryboardProgressFadeOut_Completed;
        }

        /// <summary>
        /// Collapsing the grid, rather than only fading its opacity, also removes it from layout
        /// and hit testing.
        /// </summary>
        void StoryboardProgressFadeIn_Completed(object sender, EventArgs e)
        {
            gridControls.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Page load event

        /// <summary>
        /// WPF raises Loaded again each time the page re-enters the visual tree, such as when
        /// navigating back. This flag keeps event subscriptions and service requests from being
        /// repeated.
        /// </summary>
        bool already_loaded = false;
        private MySettings userSettings { get; set; }

        private void Reports_Loaded(object sender, RoutedEventArgs e)
        {
            if (already_loaded)
                return;

            already_loaded = true;

            // The header object is shared and static. Any change to one of its properties clears
            // the current results through LogisticareStandardHeader_PropertyChanged.
            TripSheetDisplayOptions.LogisticareStandardHeader.PropertyChanged += LogisticareStandardHeader_PropertyChanged;

            // Starts with the progress overlay fully opaque and the controls hidden at zero
            // opacity, so the controls begin from the state a fade-in expects.
            gridProgress.Visibility = Visibility.Visible;
            gridProgress.Opacity = 1;
            gridControls.Visibility = Visibility.Collapsed;
            gridControls.Opacity = 0;

            progressBar2.Minimum = 0;
            progressBar2.Maximum = 4;

            SetSpaceTypeDropdown();

            // BeginInvoke queues the status text change, so it is applied after this handler
            // returns and not immediately.
            this.Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus, "Getting funding sources...");

            // The wait cursor set here is reset to Arrow by myOTPControl_OnDataLoadComplete.
            this.Cursor = Cursors.Wait;

            // The request is asynchronous: the funding sources arrive later in
            // getFundingSourceProxy_GetFundingSourcesCompleted, and this method carries on without
            // waiting.
            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetFundingSourcesCompleted += getFundingSourceProxy_GetFundingSourcesCompleted;
            client.GetFundingSourcesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);

            custLookupControl.OnCustomerSelected += new AutoCustLookup.CustomerSelected(custLookupControl_OnCustomerSelected);

            dataGridLoginLog.Visibility = Visibility.Collapsed;

            // The OTP control's loading events switch the page cursor between Wait and Arrow
            // through the two handlers at the end of the class.
            OPTReportControl1 myOTPControl = new OPTReportControl1();
            myOTPControl.OnLoadingData += myOTPControl_OnLoadingData;
            myOTPControl.OnDataLoadComplete += myOTPControl_OnDataLoadComplete;

            _gridOTPControl.Children.Add(myOTPControl);

            GetHeaderValues();

            // If the definitions were loaded before this page, the combo boxes are filled now.
            // Otherwise the OnInitialDataLoad subscription below fills them once the tool
            // finishes.
            if (TripSheetColDefTool.TripSheetDefs != null)
            {
                TripSheetLoadComplete();
            }

            TripSheetColDefTool.OnInitialDataLoad += TripSheetColDefTool_OnInitialDataLoad;
            TripSheetColDefTool.OnSaveReportDefComplete += TripSheetColDefTool_OnSaveReportDefComplete;
            RefreshTripSheetPreview();
            RefreshBillingSheetPreview();

            // The header control is visible only for the Standard style. Its DataContext is the
            // shared header object, so edits made here raise the PropertyChanged events that clear
            // the results.
            if (ucVallenexHeader != null)
            {
                ucVallenexHeader.Visibility = TripSheetDisplayOptions.LogisticareLogSheetStyle == TripSheetDisplayOptions.LogisticareStyle.Standard ? Visibility.Visible : Visibility.Collapsed;
                ucVallenexHeader.DataContext = TripSheetDisplayOptions.LogisticareStandardHeader;
            }

            // Use cached copy
            if (((App)Application.Current).User != null)
            {
                // Only runs while the combo box has no items. With no cached list, a second
                // GetFundingSourcesAsync is sent alongside the one above and is handled by
                // client_GetFundingSourcesCompleted; with a cached list, SetupFundingSource uses
                // it directly.
                if (cboFundingSource.ItemsSource == null)
                {
                    if (((App)Application.Current).FundingSourceList == null)
                    {
                        SVServiceReference.Service1Client client1 = ((App)Application.Current).GetSVServiceClient();
                        client1.GetFundingSourcesCompleted += client_GetFundingSourcesCompleted;
                        client1.GetFundingSourcesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                    }
                    else
                    {
                        SetupFundingSource();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// After a report definition is saved, the page is re-enabled and the combo boxes are
        /// reloaded. The results are then cleared so nothing built from the old definition remains,
        /// and both previews are rebuilt.
        /// </summary>
        private void TripSheetColDefTool_OnSaveReportDefComplete(object sender)
        {
            this.Dispatcher.Invoke(() => this.IsEnabled = true);
            TripSheetLoadComplete();
            ClearResults();
            RefreshTripSheetPreview();
            RefreshBillingSheetPreview();
        }

        /// <summary>
        /// This can be called from a non-UI thread through the tool's events, so IsEnabled and the
        /// combo box updates are run through Dispatcher.Invoke.
        /// </summary>
        private void TripSheetLoadComplete()
        {
            // Invoke is synchronous, so the combo boxes are filled before the preview refreshes
            // below run. Each ItemsSource is set before its SelectedItem, so the selected
            // definition is already in the list.
            this.Dispatcher.Invoke(
                     () =>
                     {
                         this.IsEnabled = true;
                         // Only definitions for this context are shown, sorted by Name. For
                         // example, definitions "Daily" and "Audit" appear as Audit, then Daily.
                         cboCustomReports.ItemsSource = TripSheetColDefTool.TripSheetDefs
                                                     .Where(x => x.Context == TripSheetDef.ReportContext.TripSheet)
                                                     .OrderBy(x => x.Name)
                                                     .ToObservableCollection();

                         // The saved id is matched by TripSheetId within the same context. If no
                         // definition matches, FirstOrDefault returns null and the selection is
                         // cleared.
                         if (TripSheetDisplayOptions.SelectedCustomTripSheetReportId != null)
                         {
                             cboCustomReports.SelectedItem = TripSheetColDefTool.TripSheetDefs
                                                     .Where(x => x.Context == TripSheetDef.ReportContext.TripSheet && x.TripSheetId == TripSheetDisplayOptions.SelectedCustomTripSheetReportId)
                                                     .FirstOrDefault();
                         }

                         // Uses the same sorting and selection rules as the trip sheet combo box,
                         // but with billing sheet definitions and the saved billing sheet id.
                         cboCustomReportsBilling.ItemsSource = TripSheetColDefTool.TripSheetDefs
                                                     .Where(x => x.Context == TripSheetDef.ReportContext.BillingSheet)
                                                     .OrderBy(x => x.Name)
                                                     .ToObservableCollection();

                         if (TripSheetDisplayOptions.SelectedCustomBillingSheetReportId != null)
                         {
                             cboCustomReportsBilling.SelectedItem = TripSheetColDefTool.TripSheetDefs
                                                     .Where(x => x.Context == TripSheetDef.ReportContext.BillingSheet && x.TripSheetId == TripSheetDisplayOptions.SelectedCustomBillingSheetReportId)
                                                     .FirstOrDefault();
                         }
                     });

            // These refreshes run on the calling thread after the dispatched UI work is finished.
            RefreshTripSheetPreview();
            RefreshBillingSheetPreview();
        }

        /// <summary>
        /// Clears results on any header property change, whatever property it is, so a report is
        /// never shown with a header that no longer matches.
        /// </summary>
        private void LogisticareStandardHeader_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ClearResults();
        }
        
        /// <summary>
        /// Raised when the definition tool finishes its first load. It covers the case where the
        /// definitions were not yet available when Reports_Loaded checked for them.
        /// </summary>
        private void TripSheetColDefTool_OnInitialDataLoad(object sender)
        {
            TripSheetLoadComplete();
        }


        /// <summary>
        /// Pairs with myOTPControl_OnLoadingData. This is also the handler that ends the wait
        /// cursor set in Reports_Loaded.
        /// </summary>
        private void myOTPControl_OnDataLoadComplete(object sender)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Shows the wait cursor while the OTP control is loading its data.
        /// </summary>
        private void myOTPControl_OnLoadingData(object sender)
        {
            this.Cursor = Cursors.Wait;
        }
    }
}
