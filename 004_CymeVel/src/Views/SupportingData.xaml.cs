/*
 * A WPF page that hides or locks its tabs and controls according to the current user's excluded
 * links, application settings and funding sources, then fills combo boxes, violation-set controls
 * and date pickers once it is loaded. The constructor does the work that needs no visual tree: it
 * splits the exclusion list into a hidden set and a read-only set, and checkPermissions applies
 * both. It then adjusts the page for brokerage users, subscribes to the page, application and
 * service bus events, and starts the grid column manager. SupportingData_Loaded binds shared App
 * data, and two key handlers track whether Ctrl or Alt is held.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using SVModel;
using CymeVel.Tools;
using Visibility = System.Windows.Visibility;
using Point = System.Windows.Point;
using CymeVel.SVServiceReference2;
using SchAlgoLib;
using SchAlgoLib.Model;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using CymeVel.Model;
using System.Net.Http;
using WebState = SVModel.WebState;
using Newtonsoft.Json;
using System.Windows.Controls.Primitives;
using SchAlgoLib.Model;
using Customer = SVModel.Customer;
using DayOfWeek = System.DayOfWeek;
using FundingSourceRun = SvcUtilTypes.FundingSourceRun;
using CymeVel.SVServiceReference2;

namespace CymeVel.Views
{
    public partial class SupportingData : Page
    {
                #region Fields (25)


        /// <summary>
        /// Wraps the application-wide ServiceBusTool. It is built during field initialization,
        /// before the constructor body runs, so Application.Current must already be the App
        /// instance when the page is created.
        /// </summary>
        private readonly LocalServiceBusTool _localServiceBusTool =
            new LocalServiceBusTool(((App)Application.Current).ServiceBusTool);

        /// <summary>
        /// Passed with the grids from GetDataGridList to DataGridColumnManager, identifying this
        /// page's set of grids to it.
        /// </summary>
        private const string GRID_NAME = "SupportingData20111114";

        private bool _wasChargeChange;
        private bool _wasPaidChange;
        /// <summary>
        /// Set by SupportingData_KeyDown and cleared by SupportingData_KeyUp. Left and right Alt
        /// share this flag, so releasing either one clears it even while the other is still held.
        /// </summary>
        private bool _altDown;
        /// <summary>
        /// Tracks Ctrl in the same shared way: holding LeftCtrl, pressing RightCtrl and then
        /// releasing RightCtrl leaves this false.
        /// </summary>
        private bool _ctlDown;
        private int _updateCounter;
        private Customer _curCust;
        private ObservableCollection<Customer> _allCustomerList;
        private ObservableCollection<MDCMessage> _allMDCMessagess;
        private ObservableCollection<WorkerRoleTask> _allWorkRoleTasks;
        private ObservableCollection<SVClient> _allClients;
        private SaveFileDialog _dialog;
        private NCapcityType _lastCapType;
        private List<SVModel.Vehicle> _vehicleList;
        private bool _IgnoreComboboxSelChange;
        private List<ComboBox> _PreviousComboBoxes;
        private bool _ignoreVehicChange;
        private float prevSpeed;
        private string[] _unViewAbleLinks;
        private string[] _unEditableLinks;


        private bool SpaceTypeChangedBack;

        private int? _vehicleId;
        private string _mdcLogin;
        private NSpaceType _nSpaceType;


                #endregion Fields


                #region Constructors (1)

        public SupportingData()
        {
            InitializeComponent();

            // If the setting is missing or unparsable, TryParse leaves capSpaceTypes false and the capacity
            // detail tab stays collapsed. Both "True" and "true" enable it.
            var enableCapacitySpaceTypes = ((App)Application.Current).Settings.Where(s => s.Type == "EnableCapacitySpaceTypes").FirstOrDefault(); 
            bool capSpaceTypes = false;
            if (enableCapacitySpaceTypes != null)
            {
                bool.TryParse(enableCapacitySpaceTypes.Value, out capSpaceTypes);
            }
            tabItemPrimitiveCapDetail.Visibility = capSpaceTypes ? Visibility.Visible : Visibility.Collapsed;
            // The Logisticare match column is collapsed at construction whatever the settings say.
            dataGridColumnLogisticareMatch.Visibility = Visibility.Collapsed;

            _PreviousComboBoxes = new List<ComboBox>();


            _dialog = new SaveFileDialog();
           // ExcludeLinks is a comma-separated list. Entries without a leading "*" become sections
           // to hide, and entries with "*" lose the star and become sections to make read-only.
           // For example, "Customers,*Trips" gives hidden ["Customers"] and read-only ["Trips"].
           // Entries are not trimmed, so a space after a comma becomes part of the name and that
           // entry will not match.
           _unViewAbleLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e=>!e.StartsWith("*")).ToArray();
           _unEditableLinks =  ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => e.StartsWith("*")).Select(a=>a.Substring(1)).ToArray();

            // Must run after both exclusion arrays are filled, because every check reads them.
            checkPermissions();

            // Brokerage users see the trip-other tab relabelled "Providers", and its add panel is
            // hidden.
            if (((App)Application.Current).User.IsBrokerageUser)
            {
                tabItemTripOther.Header = "Providers";
                stackPanelAddTripOther.Visibility = Visibility.Collapsed;
                
                // Columns are hidden by position (first and third), so reordering dgTripOther's
                // columns in XAML changes which ones disappear.
                dgTripOther.Columns[0].Visibility = Visibility.Collapsed;
                dgTripOther.Columns[2].Visibility = Visibility.Collapsed;
                
            }
            

            // The Logisticare credentials grid is shown as soon as at least one active funding
            // source has a non-empty Logisticare key.
            if (((App)Application.Current).ActiveFundingSourceList.Any(t=>!string.IsNullOrEmpty(t.BrokerageAPIKeys.Logisticare)))
            {
                grdLogCred.Visibility = Visibility.Visible;
            }
            else
            {
                grdLogCred.Visibility = Visibility.Collapsed;
            }

            
            // Binding and data loading are deferred to Loaded, because they need the page to be in
            // the visual tree.
            Loaded += SupportingData_Loaded;
            ((App)Application.Current).Exit += SupportingData_Exit;
            _localServiceBusTool.OnCreateVehicle += _localServiceBusTool_OnCreateVehicle;
            _localServiceBusTool.OnUpdateVehicle += _localServiceBusTool_OnUpdateVehicle;
            _localServiceBusTool.OnDeleteVehicle += _localServiceBusTool_OnDeleteVehicle;
            _localServiceBusTool.OnCreateSpaceType += _localServiceBusTool_OnCreateSpaceType;
            _localServiceBusTool.OnUpdateSpaceType += _localServiceBusTool_OnUpdateSpaceType;
            _localServiceBusTool.OnDeleteSpaceType += _localServiceBusTool_OnDeleteSpaceType;

            // The page's grids are passed in so the manager can initialize their columns under
            // GRID_NAME.
            var manager = new DataGridColumnManager(GRID_NAME, GetDataGridList());
            // The completion handler is subscribed before InitalizeGrids, so it is attached even
            // if the manager raises completion during that call.
            manager.OnInitializeComplete += dgManager_OnInitializeComplete;
            manager.InitalizeGrids();
        }

        private void _localServiceBusTool_OnDeleteSpaceType(object sender)
        {
            
        }

        private void _localServiceBusTool_OnUpdateSpaceType(object sender)
        {
            
        }

        private void _localServiceBusTool_OnCreateSpaceType(object sender)
        {
            
        }

        private void _localServiceBusTool_OnDeleteVehicle(object sender)
        {
            
        }

        private void _localServiceBusTool_OnUpdateVehicle(object sender)
        {
            
        }

        private void _localServiceBusTool_OnCreateVehicle(object sender)
        {
            
        }

        /// <summary>
        /// Compares each section name case-insensitively with the invariant culture against the two
        /// exclusion arrays. A hidden section collapses its tab item and, where there is one, its
        /// content control. A read-only section disables inputs or sets grids to IsReadOnly. Hidden
        /// and read-only checks are independent, so one name can appear in both forms. "Vehicles"
        /// and "Vehicles(1)" are different names: the first collapses the outer vehicles tab, and
        /// the second collapses only the inner tiVehicles tab.
        /// </summary>
        private void checkPermissions()
        {
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Customers", StringComparison.InvariantCultureIgnoreCase)))
            {
                TabItemCustomers.Visibility = Visibility.Collapsed;
                tabControlCust.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Scheduling", StringComparison.InvariantCultureIgnoreCase)))
            {
                ti_Scheduling.Visibility = Visibility.Collapsed;
                tabControlRunsVehicles.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Runs", StringComparison.InvariantCultureIgnoreCase)))
            {
                TabItemRuns.Visibility = Visibility.Collapsed;
                runUserControl.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Vehicles", StringComparison.InvariantCultureIgnoreCase)))
            {
                tabItemVehicles.Visibility = Visibility.Collapsed;
                tabControlVehciles.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Violation Sets", StringComparison.InvariantCultureIgnoreCase)))
            {
                TabItemViolationSets.Visibility = Visibility.Collapsed;
                vioControlBatch.Visibility = Visibility.Collapsed;
                vioControlForce.Visibility = Visibility.Collapsed;
                vioControlSingle.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Locations", StringComparison.InvariantCultureIgnoreCase)))
            {
                TabItemLocations.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Other", StringComparison.InvariantCultureIgnoreCase)))
            {
                ti_Other.Visibility = Visibility.Collapsed;
                tabControlOther.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Settings", StringComparison.InvariantCultureIgnoreCase)))
            {
                tiSettings.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "List", StringComparison.InvariantCultureIgnoreCase)))
            {
                tabItemList.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Trips", StringComparison.InvariantCultureIgnoreCase)))
            {
                tiCustTrips.Visibility = Visibility.Collapsed;
            }

            // A read-only "List" also disables searching, merging and the inactive-customer
            // filter, not only editing in the customer grid.
            if (_unEditableLinks.Any(a => string.Equals(a, "List", StringComparison.InvariantCultureIgnoreCase)))
            {
                tbFirstName.IsEnabled = false;
                tbLastName.IsEnabled = false;
                tbHomePhone.IsEnabled = false;
                tbPolicy.IsEnabled = false;
                cboFundingSource.IsEnabled = false;
                checkBoxIncludeInactiveCustomers.IsEnabled = false;
                btnCustomerMerge.IsEnabled = false;
                btnSearch.IsEnabled = false;
                dgCustomers.IsReadOnly = true;
            }
            if (_unEditableLinks.Any(a => string.Equals(a, "Trips", StringComparison.InvariantCultureIgnoreCase)))
            {
                dgAllTrips.IsReadOnly = true;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Vehicles(1)", StringComparison.InvariantCultureIgnoreCase)))
            {
                tiVehicles.Visibility = Visibility.Collapsed;
            }
            // A read-only "Vehicles(1)" also disables the inactive and group filters.
            if (_unEditableLinks.Any(a => string.Equals(a, "Vehicles(1)", StringComparison.InvariantCultureIgnoreCase)))
            {

                _checkBoxVehicInactive.IsEnabled = false;
                cboVehicGroup.IsEnabled = false;
                dgVehicles.IsReadOnly = true;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Space Types", StringComparison.InvariantCultureIgnoreCase)))
            {
                tiSpaceTypes.Visibility = Visibility.Collapsed;
            }
            if (_unEditableLinks.Any(a => string.Equals(a, "Space Types", StringComparison.InvariantCultureIgnoreCase)))
            {

                dgSpaceTypes.IsReadOnly = true;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase)))
            {
                tiCapacities.Visibility = Visibility.Collapsed;
            }
            if (_unEditableLinks.Any(a => string.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase)))
            {

                dgCapacities.IsReadOnly = true;
                dgCapDetail.IsReadOnly = true;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Speeds", StringComparison.InvariantCultureIgnoreCase)))
            {
                tiSpeeds.Visibility = Visibility.Collapsed;
            }
            if (_unEditableLinks.Any(a => string.Equals(a, "Speeds", StringComparison.InvariantCultureIgnoreCase)))
            {
                cboDistance.IsEnabled = false;
                dgSpeeds.IsReadOnly = true;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Groups", StringComparison.InvariantCultureIgnoreCase)))
            {
                tiVehicleGroups.Visibility = Visibility.Collapsed;
            }
            if (_unEditableLinks.Any(a => string.Equals(a, "Groups", StringComparison.InvariantCultureIgnoreCase)))
            {

                dgVehicleGroups.IsReadOnly = true;
            }
            if (_unViewAbleLinks.Any(a => string.Equals(a, "API", StringComparison.InvariantCultureIgnoreCase)))
            {
                tiAPI.Visibility = Visibility.Collapsed;
            }
            // A read-only "API" locks both API vehicle grids together.
            if (_unEditableLinks.Any(a => string.Equals(a, "API", StringComparison.InvariantCultureIgnoreCase)))
            {
                dataGridBeldeLinVehicles.IsReadOnly = true;
                dataGridAPIVehicles.IsReadOnly = true;
            }


        }


        #endregion Constructors


        #region Methods

        private void dgManager_OnInitializeComplete(object sender)
        {

        }

        private void SupportingData_Exit(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Supplies the grids whose columns DataGridColumnManager handles. Only the customer grid
        /// and the all-trips grid are included.
        /// </summary>
        private List<DataGrid> GetDataGridList()
        {
            return new List<DataGrid>
            {
                dgCustomers,
                dgAllTrips
            };
        }

        /// <summary>
        /// Loaded can fire again if the page re-enters the visual tree. Each time it adds another
        /// KeyDown/KeyUp subscription. Because those handlers only set flags, the repeated calls
        /// give the same result. On later runs RemoveTabs finds nothing left to remove.
        /// </summary>
        private void SupportingData_Loaded(object sender, RoutedEventArgs e)
        {
            // The time zone list is built only when it is still null, so later loads reuse it.
            if (((App)Application.Current).TimeZoneList == null)
            {
                new TimeZoneProvider().Initalize();

            }

            cboFundingSource.ItemsSource = ((App)Application.Current).FundingSourceList;
            vioControlBatch.DataContext = ((App)Application.Current).VioSetBatch;
            vioControlForce.DataContext = ((App)Application.Current).VioSetForce;
            vioControlSingle.DataContext = ((App)Application.Current).VioSetSingle;
            // The force violation set is shown only to super users who are not excluded from
            // "Violation Sets". Because this is recomputed here, a non-super user loses the
            // control even though checkPermissions left it visible.
            vioControlForce.Visibility = ((App)Application.Current).IsSuperUser && !_unViewAbleLinks.Any(a => string.Equals(a, "Violation Sets", StringComparison.InvariantCultureIgnoreCase)) ? Visibility.Visible : Visibility.Collapsed;
            KeyDown += SupportingData_KeyDown;
            KeyUp += SupportingData_KeyUp;
            // The default trip date range covers 30 days before and 30 days after today's date.
            dpFromDate.SelectedDate = DateTime.Today.AddDays(-30);
            dpToDate.SelectedDate = DateTime.Today.AddDays(30);
            if (!((App) Application.Current).IsSuperUser)
            {
                // Tabs are matched by header text, so renaming the "Clients and Tasks" header in
                // XAML would stop them being removed.
                RemoveTabs(tcMain, new[] {"Clients and Tasks"});
            }

            GetTripOther();
            
            
            cboVehicGroup.ItemsSource = ((App)Application.Current).VehicleGroupsForDropDown;

            // MAS sources are those whose Brokerage, upper-cased, equals "MAS" and whose ATMS API
            // key is non-empty.
            List<SVModel.FundingSource> fundingSources = ((App)Application.Current).ActiveFundingSourceList
                .Where(x => x.Brokerage.ToUpper().Equals("MAS") && x.ATMSAPIKey.Length>0).ToList();
                
            if (fundingSources.Count > 0)
            {
                cboMASFundingSourceSelect.ItemsSource = fundingSources;

                // The selector panel appears only when there is more than one source. With exactly
                // one source, that source is still selected while the panel stays hidden, so
                // SelectedItem is set in either case.
                stackPanelMASFundingSourceSelect.Visibility = fundingSources.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
                cboMASFundingSourceSelect.SelectedItem = fundingSources.Select(x => x).FirstOrDefault();
            } else
            {
                stackPanelMASFundingSourceSelect.Visibility = Visibility.Collapsed;
            }

            // Driver no-show reasons are loaded last, after the funding source setup.
            GetDriverNoShowReasons();
        }

        /// <summary>
        /// Removes every tab whose header text is in headerNames. Each item must be a TabItem with
        /// a non-null Header, or the cast or ToString throws.
        /// </summary>
        private void RemoveTabs(TabControl tabControl, string[] headerNames)
        {
            for (int i = 0; i < tabControl.Items.Count; i++)
            {
                if (headerNames.Contains(((TabItem)tabControl.Items[i]).Header.ToString()))
                {
                    // Stepping i back after a removal makes the loop recheck the slot the next
                    // item has shifted into. For example, with headers [A, X, X, B] and X removed:
                    // at i=1 the first X goes, i drops to 0, the loop moves to 1 and finds the
                    // second X there.
                    tabControl.Items.Remove(tabControl.Items[i]);
                    i--;
                }
            }
        }
        /// <summary>
        /// Clears the modifier flags on release. Other keys leave them unchanged.
        /// </summary>
        void SupportingData_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.LeftCtrl:
                    _ctlDown = false;
                    break;
                case Key.LeftAlt:
                    _altDown = false;
                    break;
                case Key.RightCtrl:
                    _ctlDown = false;
                    break;
                case Key.RightAlt:
                    _altDown = false;
                    break;
            }
        }

        /// <summary>
        /// Restores the arrow cursor when the asynchronous daily task completes. It does this
        /// whether the task ended with an error or a cancellation, since the event arguments are
        /// not examined.
        /// </summary>
        void client_DoDailyTaskCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }




        /// <summary>
        /// Sets the modifier flags on press. Any key other than left or right Ctrl and Alt is
        /// ignored.
        /// </summary>
        void SupportingData_KeyDown(object sender, KeyEventArgs e)
        {
            switch(e.Key)
            {
                case Key.LeftCtrl:
                    _ctlDown = true;
                    break;
                case Key.LeftAlt:
                    _altDown = true;
                    break;
                case Key.RightAlt:
                    _altDown = true;
                    break;
                case Key.RightCtrl:
                    _ctlDown = true;
                    break;
            }
        }



        #endregion Methods
    }
}
