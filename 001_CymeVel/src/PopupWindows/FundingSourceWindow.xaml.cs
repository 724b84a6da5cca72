/*
 * Edits one FundingSource that is passed in as the DataContext. Handlers write their changes
 * straight into that object. The constructor starts several asynchronous service calls, and their
 * completion handlers fill the company combo, the brokerage combo and its panels, the MTM
 * provider-id list and the two space-type mapping lists. The mapping rows are built only after the
 * saved mappings arrive, because that handler starts the space-types call. UseATMSNewApi is a mode
 * number (0, 1 or 2) that the brokerage radio buttons, the load handlers and the save all read and
 * write. OKButton_Click validates and sets DialogResult to true, and the Closing handler then
 * sends the violation set, the space-type mappings and the MTM key calls to the service.
 */
using BingMapsRESTToolkit;
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.SVServiceReference2;
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;
using SVModel.API.MTM;
using SVModel.API.SpaceTypeMappings;
using SVModel.API.SpaceTypeMappings.Logisticare;
using SVModel.API.SpaceTypeMappings.MTM;
using SVModel.Brokerage;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for FundingSourceWindow.xaml
    /// </summary>
    public partial class FundingSourceWindow : Window
    {
        /// <summary>
        /// Rows are filled first from the saved mappings and then completed with every value of the
        /// enum. Each row is edited by one combo whose Tag points back to it. Closing reads the
        /// rows to build the saved list. A type of "N/A" means the row is unmapped and is dropped
        /// when saving.
        /// </summary>
        public ObservableCollection<SpaceTypeMapping> logisticareSpaceTypeMappings = new ObservableCollection<SpaceTypeMapping>();
        /// <summary>
        /// Works like the Logisticare list, but rows are keyed by the enum description text
        /// (item.Key) instead of the enum value. The list is also read by the "Please map all Space
        /// Types" check in Closing and by btnSyncData_Click.
        /// </summary>
        public ObservableCollection<SpaceTypeMapping> mtmSpaceTypeMapping = new ObservableCollection<SpaceTypeMapping>();
        /// <summary>
        /// Starts true and is set to false only in cboBrokerage_SelectionChanged when MTM is
        /// already in mode 1. While it stays true, OK demands a data sync before it saves in mode
        /// 1.
        /// </summary>
        private bool isOldMTM = true;
        /// <summary>
        /// One proxy for the window's lifetime. Its UpdateSettingCompleted handler is attached once
        /// in the constructor, and the btnCirc and ride receipt paths send setting updates through
        /// it.
        /// </summary>
        private Service2Client service2Proxy = ((App)Application.Current).GetService2Proxy();
        /// <summary>
        /// Stays empty until GetAllMTMProviderIds completes without error. While it is empty, OK
        /// skips the provider-id uniqueness check entirely.
        /// </summary>
        private List<APIBrokerageClientMap> AllMTMProviderIds = new List<APIBrokerageClientMap>();

        public FundingSourceWindow(FundingSource fundingSource)
        {
            // Must run before any named control is touched, since the lines below read and set
            // controls created from the XAML.
            InitializeComponent();

            // The handlers cast DataContext back to FundingSource and change it in place, so edits
            // made while the window is open stay on the caller's object whatever DialogResult
            // turns out to be.
            this.DataContext = fundingSource;

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // The brokerage panels stay hidden until the brokerages call returns and its handler
            // picks which one to show.
            stackPanelMTM.Visibility = stackPanelLOgisticare.Visibility = stackPanelSoutheastrans.Visibility = Visibility.Collapsed;
            // One client serves four calls. Each completion event is subscribed before its Async
            // call is started, so no result can arrive without a handler.
            Service1Client getCompaniesProxy = ((App)Application.Current).GetSVServiceClient();
            getCompaniesProxy.GetHICFAValuesCompleted += new EventHandler<GetHICFAValuesCompletedEventArgs>(getCompaniesProxy_GetHICFAValuesCompleted);
            getCompaniesProxy.GetHICFAValuesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);


            getCompaniesProxy.GetSpaceTypeMappingsCompleted += new EventHandler<GetSpaceTypeMappingsCompletedEventArgs>(GetCompaniesProxy_GetSpaceTypeMappingsCompleted);
            // Saved mappings for this funding source. Their handler starts the space-types call,
            // so the mapping rows are only built once the saved values are already in the two
            // lists.
            getCompaniesProxy.GetSpaceTypeMappingsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fundingSource.FundingSourceId);

            getCompaniesProxy.GetBrokeragesCompleted += new EventHandler<GetBrokeragesCompletedEventArgs>(GetCompaniesProxy_GetBrokeragesCompleted);
            // Its handler fills cboBrokerage and chooses the visible panel and mode buttons from
            // the saved Brokerage value.
            getCompaniesProxy.GetBrokeragesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);

            // This only subscribes. Updates are sent later by btnCirc_Click and
            // UpdateRideReceiptSetting, and this handler reloads the application settings after
            // each success.
            service2Proxy.UpdateSettingCompleted += new EventHandler<CymeVel.SVServiceReference2.UpdateSettingCompletedEventArgs>(service2Proxy_UpdateSettingCompleted);

            getCompaniesProxy.GetAllMTMProviderIdsCompleted += new EventHandler<GetAllMTMProviderIdsCompletedEventArgs>(GetCompaniesProxy_GetAllMTMProviderIdsCompleted);
            // The result feeds the MTM provider-id uniqueness check in OKButton_Click.
            getCompaniesProxy.GetAllMTMProviderIdsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);

            Loaded += new RoutedEventHandler(FundingSourceWindow_Loaded);
            // The Closed handler is empty. The saving work happens in the Closing handler, and
            // only when DialogResult is true.
            Closed += FundingSourceWindow_Closed;
            Closing += FundingSourceWindow_Closing;
        }

        private void GetCompaniesProxy_GetAllMTMProviderIdsCompleted(object sender, GetAllMTMProviderIdsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Only APIKey, ScheduleViewerClientId and FundingSourceId of these entries are
                // read later, in OKButton_Click.
                AllMTMProviderIds = e.Result.ToList();
            }
        }

        /// <summary>
        /// Fills cboBrokerage with "(none selected)" at index 0 and the server names from index 1
        /// on. The dictionary maps each name to its combo index, so a result of ["A","B"] gives A→1
        /// and B→2. The saved Brokerage then selects its entry and decides which brokerage panel
        /// and mode buttons are shown.
        /// </summary>
        private void GetCompaniesProxy_GetBrokeragesCompleted(object sender, GetBrokeragesCompletedEventArgs e)
        {
            Dictionary<string, int> indexOfEachFundingSource = new Dictionary<string, int>();
            cboBrokerage.Items.Clear();
            ComboBoxItem item = new ComboBoxItem();
            item.Content = "(none selected)";
            cboBrokerage.Items.Add(item);

            // On a failed call only the placeholder is added, so the saved brokerage is not found
            // in the dictionary and the selection is left alone.
            if (e.Error == null)
            {
                int i = 1;
                foreach (string s in e.Result)
                {
                    item = new ComboBoxItem();
                    item.Content = s;

                    cboBrokerage.Items.Add(item);
                    indexOfEachFundingSource.Add(s, i++);
                }
            }

            FundingSource myFs = (FundingSource)DataContext;

            // Setting SelectedIndex above has already raised cboBrokerage_SelectionChanged. The
            // branch below then sets the panels and buttons for the saved brokerage.
            if (!string.IsNullOrEmpty(myFs.Brokerage))
            {
                // If the saved brokerage is not in the server list, the selection is left as is.
                if (indexOfEachFundingSource.TryGetValue(myFs.Brokerage, out int brokerageIndex))
                    cboBrokerage.SelectedIndex = brokerageIndex;

                // Every brokerage panel is hidden first so that exactly the one chosen by the
                // switch below ends up visible.
                stackPanelLOgisticare.Visibility = stackPanelSoutheastrans.Visibility = stackPanelMTM.Visibility =
                    stackPanelMAS.Visibility = stackPanelKaiser.Visibility = stackPanelMediTrans.Visibility =
                stackPanelTrapeze.Visibility = Visibility.Collapsed;

                stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;

                // Known names show their own panel. Any other name falls to default, which treats
                // it as a broker that was granted data-sharing access and shows the stored grant
                // details locked.
                switch (myFs.Brokerage)
                {
                    case "Logisticare":
                        stackPanelLOgisticare.Visibility = Visibility.Visible;
                        chkRideReceipt.IsChecked = false;
                        chkRideReceipt.IsEnabled = false;
                        // Mode 0 checks btnOld, 1 checks btnNew and 2 checks btnCirc. Any other
                        // value leaves the three buttons as they were.
                        switch (myFs.UseATMSNewApi)
                        {
                            case 0:
                                btnOld.IsChecked = true;
                                btnNew.IsChecked = false;
                                btnCirc.IsChecked = false;
                                break;
                            case 1:
                                btnOld.IsChecked = false;
                                btnNew.IsChecked = true;
                                btnCirc.IsChecked = false;
                                break;
                            case 2:
                                btnOld.IsChecked = false;
                                btnNew.IsChecked = false;
                                btnCirc.IsChecked = true;
                                // The ride receipt box is usable only in mode 2, and its state is
                                // read from the application settings, not from the funding source.
                                chkRideReceipt.IsEnabled = true;
                                chkRideReceipt.IsChecked = CheckRideReceiptSetting();
                                break;
                        }

                        // The legacy panel is shown only in mode 0. For example, mode 2 gives 2 >
                        // 0, so the panel is collapsed.
                        stackPanelLogisticareLegacy.Visibility = myFs.UseATMSNewApi > 0 ? Visibility.Collapsed : Visibility.Visible;

                        break;
                    case "Southeastrans":
                        stackPanelSoutheastrans.Visibility = Visibility.Visible;
                        // These brokerages have no new-API choice, so their mode is forced to 0 on
                        // load.
                        myFs.UseATMSNewApi = 0;
                        break;
                    case "MTM":
                        stackPanelMTM.Visibility = Visibility.Visible;
                        // MTM supports modes 0 and 1. The mapping panel is visible only in mode 1,
                        // and Hidden keeps its layout space while it is not shown.
                        switch (myFs.UseATMSNewApi)
                        {
                            case 0:
                                btnOldMtm.IsChecked = true;
                                btnNewMtm.IsChecked = false;
                                pnlMTMSpaceTypeMappings.Visibility = Visibility.Hidden;
                                break;
                            case 1:
                                btnNewMtm.IsChecked = true;
                                btnOldMtm.IsChecked = false;
                                pnlMTMSpaceTypeMappings.Visibility = Visibility.Visible;
                                break;
                        }
                        break;
                    case "MAS":
                        stackPanelMAS.Visibility = Visibility.Visible;
                        myFs.UseATMSNewApi = 0;
                        break;
                    case "Kaiser":
                        stackPanelKaiser.Visibility = Visibility.Visible;
                        myFs.UseATMSNewApi = 0;
                        break;
                    case "MediTransLA":
                        stackPanelMediTrans.Visibility = Visibility.Visible;
                        myFs.UseATMSNewApi = 0;
                        break;
                    case "Trapeze":
                        stackPanelTrapeze.Visibility = Visibility.Visible;
                        myFs.UseATMSNewApi = 0;
                        break;
                    // Any brokerage name without its own case, for example one returned by the
                    // server and not listed above, is shown as an active data-sharing grant. The
                    // combo entry is selected, and the combo and grant box are locked.
                    default:
                        string currentBrokerage = string.Empty;
                        for (int i = 0; i < cboBrokerage.Items.Count; i++)
                        {
                            currentBrokerage = ((ComboBoxItem)cboBrokerage.Items[i]).Content.ToString();
                            if (myFs.Brokerage.Equals(currentBrokerage))
                            {
                                cboBrokerage.SelectedIndex = i;
                                break;
                            }
                        }

                        // Set before chkGrantAccess is checked on the next lines, so
                        // chkGrantAccess_Checked returns at once instead of asking for
                        // confirmation during load.
                        brokerSelected = true;
                        stackPanelDataSharingAgreement.Visibility = Visibility.Visible;
                        chkGrantAccess.IsChecked = true;
                        chkGrantAccess.IsEnabled = false;
                        cboBrokerage.IsEnabled = false;
                        stackPanelActive.Visibility = Visibility.Visible;
                        // Builds the grant line from the stored signer and date, for example
                        // "<signer> granted API access to <broker> on <date> <time>".
                        tbDSAMessage.Text = string.Format("{0} granted API access to {1} on {2} {3}",
                           myFs.DsaSignedBy,
                           myFs.Brokerage,
                           myFs.DsaSignedDate.ToShortDateString(), myFs.DsaSignedDate.ToShortTimeString());
                        break;
                }
            }
            else
            {
                // With no brokerage the placeholder is selected. That selection change runs the
                // "(none selected)" case of cboBrokerage_SelectionChanged, which clears Brokerage
                // and sets mode 0.
                cboBrokerage.SelectedIndex = 0;
                stackPanelLogisticareLegacy.Visibility = Visibility.Collapsed;
                btnNew.IsChecked = true;
                myFs.UseATMSNewApi = 0;
                // Cleared so that a later check of chkGrantAccess goes through the confirmation
                // path in chkGrantAccess_Checked.
                brokerSelected = false;
            }
        }

        /// <summary>
        /// Runs only after the saved mappings were loaded, because
        /// GetCompaniesProxy_GetSpaceTypeMappingsCompleted starts this call. It merges every enum
        /// space type into each list, keeping saved values and adding missing rows, then builds one
        /// combo row per mapping with the server's space types as the choices.
        /// </summary>
        private void GetCompaniesProxy_GetSpaceTypesCompleted(object sender, GetSpaceTypesCompletedEventArgs e)
        {
            //Logisticare
            foreach (var item in EnumUtility.ToEnumDescriptionDictionary<LogisticareSpaceType>())
            {
                // Logisticare rows are keyed by the enum value's string and shown with its
                // description. A new row defaults to "N/A", so it stays unmapped until a user
                // picks a type.
                if (!logisticareSpaceTypeMappings.Any(t => t.BrokerageSpaceType.Equals(item.Value.ToString())))
                {
                    logisticareSpaceTypeMappings.Add(new SpaceTypeMapping { BrokerageSpaceType = item.Value.ToString(), BrokerageSpaceTypeDisplay = item.Key, GalbevanSpaceType = "N/A" });
                }
                else
                {
                    // A saved row only lacks its display text, which is filled in here from the
                    // description.
                    logisticareSpaceTypeMappings.First(t => t.BrokerageSpaceType.Equals(item.Value.ToString())).BrokerageSpaceTypeDisplay = item.Key;
                }
            }
            // The choices are the server's space type names with "N/A" put at index 0. For example
            // ["AMB","WCH"] becomes ["N/A","AMB","WCH"].
            List<string> ourSpaceTypes = e.Result.Select(t => t.SpaceType).ToList();
            ourSpaceTypes.Insert(0, "N/A");
            BindSpaceTypeMappingControls(pnlLogisticareSpaceTypeMappings, logisticareSpaceTypeMappings, ourSpaceTypes);

            //MTM
            foreach (var item in EnumUtility.ToEnumDescriptionDictionary<MtmSpaceType>())
            {
                // MTM rows are matched and keyed by the description text item.Key, so a saved MTM
                // row must hold that text to be treated as already present.
                if (!mtmSpaceTypeMapping.Any(t => t.BrokerageSpaceType.Equals(item.Key.ToString())))
                {
                    // New MTM rows get a default Galbevan type from their name: walking aids map
                    // to AMB, chairs and scooters to WCH, and stretcher or ambulance to STR. Any
                    // other name stays null and is not "N/A".
                    var spaceTypeMapping = new SpaceTypeMapping { BrokerageSpaceType = item.Key.ToString(), BrokerageSpaceTypeDisplay = item.Key };
                    if (item.Key == "Ambulatory" || item.Key == "Cane" || item.Key == "Crutches" || item.Key == "Walker")
                    {
                        spaceTypeMapping.GalbevanSpaceType = "AMB";
                    }
                    if (item.Key == "Wheel Chair" || item.Key == "Geri Chair" || item.Key == "Wheelchair-Electric" || item.Key == "Scooter")
                    {
                        spaceTypeMapping.GalbevanSpaceType = "WCH";
                    }
                    if (item.Key == "Stretcher" || item.Key == "Ambulance")
                    {
                        spaceTypeMapping.GalbevanSpaceType = "STR";
                    }
                    mtmSpaceTypeMapping.Add(spaceTypeMapping);
                }
                else
                {
                    // For a saved MTM row only the display text is set, so its stored Galbevan
                    // type is kept.
                    mtmSpaceTypeMapping.First(t => t.BrokerageSpaceType.Equals(item.Key.ToString())).BrokerageSpaceTypeDisplay = item.Key;
                }
            }
            // A separate list with the same contents serves as the item source of the MTM combos.
            var mtmSpaceTypes = e.Result.Select(t => t.SpaceType).ToList();
            mtmSpaceTypes.Insert(0, "N/A");
            BindSpaceTypeMappingControls(pnlMTMSpaceTypeMappings, mtmSpaceTypeMapping, mtmSpaceTypes);
        }

        /// <summary>
        /// Sorts the saved mappings into the Logisticare and MTM lists by BrokerageSource and
        /// ignores any other source. The rows carry no display text yet, which the space-types
        /// handler adds. Starting the space-types call only from here keeps the order the merge in
        /// that handler needs.
        /// </summary>
        private void GetCompaniesProxy_GetSpaceTypeMappingsCompleted(object sender, GetSpaceTypeMappingsCompletedEventArgs e)
        {
            foreach (var t in e.Result)
            {
                if (t.BrokerageSource == SourceTypeMapping.Logisticare)
                {
                    logisticareSpaceTypeMappings.Add(new SpaceTypeMapping
                    {
                        BrokerageSpaceType = t.BrokerageSpaceType,
                        GalbevanSpaceType = t.GalbevanSpaceType
                    });
                }
                if (t.BrokerageSource == SourceTypeMapping.MTM)
                {
                    mtmSpaceTypeMapping.Add(new SpaceTypeMapping
                    {
                        BrokerageSpaceType = t.BrokerageSpaceType,
                        GalbevanSpaceType = t.GalbevanSpaceType
                    });
                }
            }
            // A fresh client is used for this call, and its completion is subscribed before the
            // call starts.
            Service1Client getSpaceTypesProxy = ((App)Application.Current).GetSVServiceClient();
            getSpaceTypesProxy.GetSpaceTypesCompleted += new EventHandler<GetSpaceTypesCompletedEventArgs>(GetCompaniesProxy_GetSpaceTypesCompleted);
            getSpaceTypesProxy.GetSpaceTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }


        /// <summary>
        /// Loads the company values into cboCompanySelection and selects the saved one. On an error
        /// the message is shown and the combo stays empty.
        /// </summary>
        private void getCompaniesProxy_GetHICFAValuesCompleted(object sender, GetHICFAValuesCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // ItemsSource must be set before SelectedItem, since the selection has to be one of
            // the listed items.
            cboCompanySelection.ItemsSource = e.Result;

            // Select the correct default value in the drop-down list
            FundingSource fs = (FundingSource)DataContext;
            // With no saved company, or Guid.Empty, the first item is chosen. That selection
            // raises cboCompanySelection_SelectionChanged, which writes that item's RowId back to
            // AddlCoRowId.
            if (!fs.AddlCoRowId.HasValue || fs.AddlCoRowId.Value.Equals(Guid.Empty))
            {
                cboCompanySelection.SelectedItem = e.Result[0];
            }
            else
            {
                // Single expects exactly one item with the saved RowId and throws when there is
                // none or more than one.
                cboCompanySelection.SelectedItem = e.Result.Where(x => x.RowId.Equals(fs.AddlCoRowId.Value)).Single();
            }
        }

        /// <summary>
        /// Does work only when DialogResult is true, which OKButton_Click sets after its checks
        /// pass. Cancel sets false and saves nothing here. This handler copies the violation set,
        /// collects the mapped space types, handles the MTM API key and billing items, and sends
        /// the mappings.
        /// </summary>
        private void FundingSourceWindow_Closing(object sender, CancelEventArgs e)
        {
            if (DialogResult == true)
            {
                // Assign the user-selected violation set id to the funding source
                FundingSource myFundingSource = (FundingSource)DataContext;

                // The violation set lives in a user control, so it is copied onto the funding
                // source here, when the window closes.
                myFundingSource.ViolationSetId = ucViolationSet.SelectedViolationSetId;

                // Disallowing will calls needs a return trip offset. Setting e.Cancel keeps the
                // window open.
                if (myFundingSource.ImportReturnTripDoNotAllowWillCall)
                {
                    if (myFundingSource.ImportReturnTripTimeOffsetFromAppt == null)
                    {
                        MessageBox.Show("You must specify the return trip time from appointment if Will Calls are not allowed.");
                        e.Cancel = true;
                    }
                }
                // Gathers every Logisticare and MTM row whose type is not "N/A", tagged with its
                // source and with this funding source's id. The same collection is sent to
                // UpdateSpaceTypeMappingsAsync, and for MTM in mode 1 its distinct Galbevan types
                // also go to the billing items call.
                var spaceTypes = new ObservableCollection<NSpaceTypeMapping>();
                foreach (var t in logisticareSpaceTypeMappings)
                {
                    // A row whose Galbevan type is null throws here. An MTM default with no
                    // matching name is null and is skipped in the MTM loop below.
                    if (!t.GalbevanSpaceType.Equals("N/A"))
                    {
                        spaceTypes.Add(new NSpaceTypeMapping
                        {
                            BrokerageSource = SourceTypeMapping.Logisticare,
                            BrokerageSpaceType = t.BrokerageSpaceType,
                            GalbevanSpaceType = t.GalbevanSpaceType,
                            FundingSourceId = myFundingSource.FundingSourceId
                        });
                    }
                }
                foreach (var t in mtmSpaceTypeMapping)
                {
                    if (t.GalbevanSpaceType != null && !t.GalbevanSpaceType.Equals("N/A"))
                    {
                        spaceTypes.Add(new NSpaceTypeMapping
                        {
                            BrokerageSource = SourceTypeMapping.MTM,
                            BrokerageSpaceType = t.BrokerageSpaceType,
                            GalbevanSpaceType = t.GalbevanSpaceType,
                            FundingSourceId = myFundingSource.FundingSourceId
                        });
                    }
                }
                Service1Client getCompaniesProxy = ((App)Application.Current).GetSVServiceClient();

                // The MTM key is registered in mode 1 and revoked in mode 0. Other brokerages skip
                // this block.
                if (myFundingSource.Brokerage == "MTM")
                {
                    if (myFundingSource.UseATMSNewApi == 1)
                    {
                        // Any MTM row still at "N/A" blocks saving in mode 1. A row with a null
                        // type does not count as "N/A" here.
                        if (mtmSpaceTypeMapping.Any(a => a.GalbevanSpaceType == "N/A"))
                        {
                            MessageBox.Show("Please map all Space Types");
                            // Closing is stopped so the rows can be mapped before saving.
                            e.Cancel = true;
                            return;
                        }
                        else
                        {
                            // These are synchronous service calls, so the UI waits for them. The
                            // provider payer id is registered as the MTM key for this funding
                            // source.
                            getCompaniesProxy.AddUpdateMtmBrokerageApiKey(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                                BrokerageType.MTM, myFundingSource.FundingSourceId, myFundingSource.EDIProviderPayerId);
                            // Distinct keeps one entry per type. For example AMB, AMB, WCH gives
                            // AMB, WCH.
                            getCompaniesProxy.AddApiImportAdjustmentFundingSourceBillingItems(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                                myFundingSource.FundingSourceId, spaceTypes.Select(s => s.GalbevanSpaceType).Distinct().ToObservableCollection(), ((App)Application.Current).Username);
                        }
                    }
                    else if (myFundingSource.UseATMSNewApi == 0)
                    {
                        // Going back to mode 0 removes the MTM API key for this funding source.
                        getCompaniesProxy.RevokeBrokerAPIKey(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                            BrokerageType.MTM, myFundingSource.FundingSourceId);
                    }
                }

                // Sent for every brokerage, even when spaceTypes is empty. No completion handler
                // is attached, so the result is not observed.
                getCompaniesProxy.UpdateSpaceTypeMappingsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, spaceTypes, myFundingSource.FundingSourceId);
            }
        }
        /// <summary>
        /// Sets the distance mode radio, the import timing controls, the violation set control, the
        /// ModivCare and ride receipt controls, and the payee box from the funding source. The
        /// brokerage combo itself is filled by the brokerages handler.
        /// </summary>
        private void FundingSourceWindow_Loaded(object sender, RoutedEventArgs e)
        {
            FundingSource myFundingSource = (FundingSource)DataContext;

            // Checking a radio raises its Checked handler, which writes the same mode back to the
            // funding source.
            switch (myFundingSource.DistChargeCalcMode)
            {
                case FundingSource.DistanceChargeCalcMode.Estimated:
                    radioEstimated.IsChecked = true;
                    break;
                case FundingSource.DistanceChargeCalcMode.Routed:
                    radioRouted.IsChecked = true;
                    break;
                case FundingSource.DistanceChargeCalcMode.Imported:
                    radioImported.IsChecked = true;
                    break;
            }
            // The Estimated choice is shown only when it is already the current mode, so it cannot
            // be picked fresh.
            if (radioEstimated.IsChecked != true)
                radioEstimated.Visibility = Visibility.Collapsed;


            // An offset of -1 with pickup calculation off means the file's time is used. This is
            // the value set by _checkBoxImportApptReqTimeUseFileTime_Checked. The offset box is
            // editable only when neither option is on.
            if (myFundingSource.ImportPickupTimeOffset == -1 && !myFundingSource.ImportCalcPickupTime)
            {
                _checkBoxImportApptReqTimeUseFileTime.IsChecked = true;
                _textBoxImportOffset.IsEnabled = false;
            }
            else if (!myFundingSource.ImportCalcPickupTime)
            {
                _checkBoxImportApptReqTimeUseFileTime.IsChecked = false;
                _textBoxImportOffset.IsEnabled = true;
            }
            else
            {
                _textBoxImportOffset.IsEnabled = false;
            }

            ucViolationSet.SelectedViolationSetId = myFundingSource.ViolationSetId;
            // The display mode is set after the selected id.
            ucViolationSet.DspMode = CymeVel.User_Controls.UserControlViolationSet.DisplayMode.Dynamic;

            // The ModivCare panel shows in mode 2. The ride receipt box appears only when the
            // settings hold EnableModivCareRideReceipt, and takes its tooltip from that setting's
            // description.
            if (btnCirc.IsChecked == true)
            {
                pnlModivCare.Visibility = Visibility.Visible;
                var rideReceiptSetting = GetRideReceiptSetting();
                if (rideReceiptSetting != null)
                {
                    chkRideReceipt.ToolTip = rideReceiptSetting.Description;
                    chkRideReceipt.IsEnabled = true;
                    chkRideReceipt.IsChecked = CheckRideReceiptSetting();
                }
                else
                {
                    chkRideReceipt.Visibility = Visibility.Collapsed;
                }
            }

            // DateTime.MinValue means no start date is stored, and the picker is left empty.
            // Setting a date raises dpCircStart_SelectedDateChanged, which returns because the
            // date equals the stored one.
            if (((App)Application.Current).ModivCareStartDate.Date != DateTime.MinValue.Date)
                dpCircStart.SelectedDate = ((App)Application.Current).ModivCareStartDate;

            if (btnCirc.IsChecked == true)
            {
                stackPanelLogisticareApiKey.Visibility = Visibility.Visible;
            }

            // The proximity alert option is hidden when the client has the feature turned off.
            if (((App)Application.Current).ClientData.IsProximityAlertsEnabled == false)
            {
                chkAllowProximityAlerts.Visibility = Visibility.Collapsed;
            }


            // A source cannot be both a payee and a brokerage. On that conflict the message is
            // shown and the payee box is left untouched.
            if (myFundingSource.IsPayee && !string.IsNullOrEmpty(myFundingSource.Brokerage))
            {
                MessageBox.Show("The funding source cannot be both a payee and a brokerage.  Please select one or the other.", "Funding Source Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Any brokerage forces payee off and locks the box. The return skips the payee branch
            // below.
            if (!string.IsNullOrEmpty(myFundingSource.Brokerage))
            {
                chkIsPayee.IsChecked = false;
                myFundingSource.IsPayee = false;
                chkIsPayee.IsEnabled = false;
                return;
            }

            // A payee hides the ATMS tab, matching what chkIsPayee_Checked does.
            if (myFundingSource.IsPayee)
            {
                chkIsPayee.IsChecked = true;
                tabItemATMS.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Builds one row per mapping: the broker label on the left and a combo of Galbevan types
        /// on the right, with alternating row colours. The combo's Tag holds the row it edits.
        /// </summary>
        private void BindSpaceTypeMappingControls(StackPanel mappingParent, ObservableCollection<SpaceTypeMapping> spaceTypeMappings, IEnumerable<string> galbevanSpaceTypes)
        {
            // A null list adds nothing. Row i gets DimGray when i is even and Gray when it is odd,
            // so rows 0, 1, 2 come out DimGray, Gray, DimGray. Both stack panels sit in the same
            // grid cell, aligned left and right.
            if (spaceTypeMappings != null)
            {
                int i = 0;
                foreach (var spaceTypeMapping in spaceTypeMappings)
                {
                    Border border = new Border { Background = i % 2 == 0 ? Brushes.DimGray : Brushes.Gray };
                    Grid grid = new Grid { Margin = new Thickness(5) };
                    border.Child = grid;
                    StackPanel leftSp = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Left };
                    grid.Children.Add(leftSp);
                    TextBlock leftText = new TextBlock { Foreground = Brushes.White, FontWeight = FontWeights.DemiBold, Text = spaceTypeMapping.BrokerageSpaceTypeDisplay };
                    leftSp.Children.Add(leftText);
                    StackPanel rightSp = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
                    grid.Children.Add(rightSp);
                    ComboBox cbo = new ComboBox { MinWidth = 100 };
                    rightSp.Children.Add(cbo);

                    // SelectedItem is set before SelectionChanged is subscribed, so the first
                    // selection does not write back. A stored type missing from the list leaves
                    // the combo blank, and the row keeps its value.
                    cbo.ItemsSource = galbevanSpaceTypes;
                    cbo.Tag = spaceTypeMapping;
                    cbo.SelectedItem = spaceTypeMapping.GalbevanSpaceType;
                    cbo.SelectionChanged += Cbo_SelectionChanged;

                    mappingParent.Children.Add(border);

                    i++;
                }
            }
        }

        /// <summary>
        /// Writes the newly chosen string into the row held in Tag. AddedItems[0] is the new
        /// choice, so the edit lands directly in the mapping list that Closing reads.
        /// </summary>
        private void Cbo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (((ComboBox)sender).Tag as SpaceTypeMapping).GalbevanSpaceType = Convert.ToString(e.AddedItems[0]);
        }

        private void FundingSourceWindow_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared by every provider-id failure in OKButton_Click, with the offending id shown in
        /// the message.
        /// </summary>
        private void DisplayProviderIdErrorMessageBox(string providerId)
        {
            MessageBox.Show(string.Format("The selected provider Id '{0}' is not unique.", providerId), "Provider Id is not unique", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Checks run in this order: the inactive flag against usage, MTM sync and provider-id
        /// uniqueness, a duplicate name, and payee against brokerage. Each failure shows a message
        /// and returns without setting DialogResult, so the window stays open.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            FundingSource myFundingSource = (FundingSource)this.DataContext;

            if (chkInactive.IsChecked.HasValue)
            {
                if (chkInactive.IsChecked.Value)
                {
                    // A synchronous server call. A non-empty answer describes where the source is
                    // used, is shown to the user, and the inactive box is unchecked.
                    string @using = ((App)Application.Current).GetSVServiceClient().CheckIfFundingSourceIsBeingUsed(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myFundingSource.FundingSourceId);
                    if (!string.IsNullOrEmpty(@using))
                    {
                        MessageBox.Show(string.Format("Unable to mark funding source as inactive.  {0}", @using), "Funding Source in Use", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        chkInactive.IsChecked = false;
                        return;
                    }
                }
            }
            // The MTM name is compared here without regard to case.
            if (myFundingSource.Brokerage.Equals("MTM", StringComparison.InvariantCultureIgnoreCase))
            {
                // A save in mode 1 needs a sync unless isOldMTM was cleared, which happens when
                // MTM was already in mode 1 when its combo entry was selected. mtmSynced is set by
                // btnSyncData_Click.
                if (myFundingSource.UseATMSNewApi == 1 && isOldMTM && !mtmSynced)
                {
                    MessageBox.Show("You must click the \"Sync Data\" button on the brokerage tab before you can save.", "Sync Data", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                // With an empty list the whole provider-id check is skipped, including the
                // fallback check against FundingSourceList.
                if (AllMTMProviderIds.Count > 0)
                {
                    // Entries whose APIKey equals the typed provider id, ignoring case.
                    var overlappingProviderIds = AllMTMProviderIds.Where(m => m.APIKey.Equals(this.txtMTMProviderId.Text, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (overlappingProviderIds.Any())
                    {
                        // A match passes only when it belongs to this client and to this same
                        // saved funding source. For this source with id 12, an entry for FS 12
                        // passes, while an entry for FS 15, a new source with id 0, or any other
                        // client fails.
                        foreach (var apiBrokerageMapping in overlappingProviderIds)
                        {
                            if (apiBrokerageMapping.ScheduleViewerClientId != ((App)Application.Current).User.SVClientId)
                            {
                                DisplayProviderIdErrorMessageBox(this.txtMTMProviderId.Text);
                                return;
                            }
                            else
                            {
                                if (myFundingSource.FundingSourceId == 0)
                                {
                                    DisplayProviderIdErrorMessageBox(this.txtMTMProviderId.Text);
                                    return;
                                }
                                else
                                {
                                    if (myFundingSource.FundingSourceId != apiBrokerageMapping.FundingSourceId)
                                    {
                                        DisplayProviderIdErrorMessageBox(this.txtMTMProviderId.Text);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // When no API key matches, the id is checked against the
                        // EDIProviderPayerId of every other funding source in FundingSourceList,
                        // ignoring case.
                        if (((App)Application.Current).FundingSourceList.Where(f => f.EDIProviderPayerId.Equals(this.txtMTMProviderId.Text, StringComparison.OrdinalIgnoreCase) && f.FundingSourceId != myFundingSource.FundingSourceId).FirstOrDefault() != null)
                        {
                            DisplayProviderIdErrorMessageBox(this.txtMTMProviderId.Text);
                            return;
                        }
                    }
                }
            }

            // Names are compared exactly and case-sensitively against every other funding source
            // id, whether active or inactive.
            FundingSource other = ((App)Application.Current).FundingSourceList.Where(f => f.Name == myFundingSource.Name && f.FundingSourceId != myFundingSource.FundingSourceId).FirstOrDefault();
            if (other != null)
            {
                MessageBox.Show(string.Format("A funding source with the name '{0}' already exists and is set to {1}.  Unable to save.", other.Name, other.Inactive ? "Inactive" : "Active"), "Duplicate funding source", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (myFundingSource.IsPayee && !string.IsNullOrEmpty(myFundingSource.Brokerage))
            {
                MessageBox.Show("The funding source cannot be both a payee and a brokerage.  Please select one or the other.", "Funding Source Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                // Setting DialogResult closes the dialog and runs FundingSourceWindow_Closing,
                // which performs the save.
                DialogResult = true;
            }
        }

        /// <summary>
        /// Cancel is also refused while the source is both a payee and a brokerage.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            FundingSource fs = (FundingSource)this.DataContext;
            if (fs.IsPayee && !string.IsNullOrEmpty(fs.Brokerage))
            {
                MessageBox.Show("The funding source cannot be both a payee and a brokerage.  Please select one or the other.", "Funding Source Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                // False closes the dialog. Closing then skips all saving work.
                DialogResult = false;
            }
        }

        private void btnFindAddress_Click_1(object sender, RoutedEventArgs e)
        {
            FindAddress();
        }

        /// <summary>
        /// Builds a geocoding query from the funding source address and hands it to
        /// ProcessGeoRequest. If building the text throws, for example because the address object
        /// is null, it returns silently.
        /// </summary>
        private void FindAddress()
        {
            NAddressLocation addr = ((FundingSource)this.DataContext).AddressLocation;
            string location = string.Empty;
            try
            {
                location = addr.Address + "," + addr.City + "," + addr.State;
                location += addr.Zip != null && addr.Zip.Length > 0 ? addr.Zip : string.Empty;
            }
            catch
            {
                return;
            }

            // At most five results are asked for, but only the first one is used.
            GeocodeRequest geocodeRequest = new GeocodeRequest()
            {
                Query = location,
                IncludeIso2 = true,
                IncludeNeighborhood = true,
                MaxResults = 5
            };
            // The map control's session id is preferred as the key. The application's Bing Maps
            // key is used when that id is empty.
            geocodeRequest.BingMapsKey = !string.IsNullOrEmpty(myMapCust._mapSessionId) ? myMapCust._mapSessionId : ((App)Application.Current).BingMapKey;

            // ProcessGeoRequest is async void and is not awaited, so this returns before the
            // result arrives.
            ProcessGeoRequest(geocodeRequest);
        }

        /// <summary>
        /// Sends the request and, on status 200 with a result, writes latitude, longitude and
        /// postal code from the first Location onto the funding source address. It then redraws the
        /// pin and zooms the map to the result's bounding box. A non-200 status does nothing, and
        /// exceptions are shown in a message box.
        /// </summary>
        private async void ProcessGeoRequest(BaseRestRequest request)
        {
            NAddressLocation addr = ((FundingSource)this.DataContext).AddressLocation;
            try
            {
                Response r = await ServiceManager.GetResponseAsync(request);
                if (r.StatusCode == 200)
                {
                    if (r.ResourceSets.Length != 0 && r.ResourceSets[0].Resources.Length != 0)
                    {
                        BingMapsRESTToolkit.Location resultLocation;
                        // The first resource is assumed to be a Location, as a geocode request
                        // returns.
                        resultLocation = (BingMapsRESTToolkit.Location)r.ResourceSets[0].Resources[0];

                        // Coordinates holds latitude at index 0 and longitude at index 1.
                        addr.Latitude = resultLocation.Point.Coordinates[0];
                        addr.Longitude = resultLocation.Point.Coordinates[1];
                        addr.Zip = resultLocation.Address.PostalCode;

                        // The bounding box array gives one corner as [0],[1] and the other as
                        // [2],[3].
                        Microsoft.Maps.MapControl.WPF.LocationRect area = new Microsoft.Maps.MapControl.WPF.LocationRect(
                            new Microsoft.Maps.MapControl.WPF.Location()
                            {
                                Latitude = resultLocation.BoundingBox[0],
                                Longitude = resultLocation.BoundingBox[1]
                            }, new Microsoft.Maps.MapControl.WPF.Location()
                            {
                                Latitude = resultLocation.BoundingBox[2],
                                Longitude = resultLocation.BoundingBox[3]
                            });
                        // Passing a rectangle makes DisplayMapAddress set the view instead of
                        // calling FindAddress again, which ends the geocode chain.
                        Button btnSticky = DisplayMapAddress(myMapCust.mapMain, true, area);
                        if (btnSticky != null)
                        {
                            Border border = new Border()
                            {
                                CornerRadius = new CornerRadius(5)
                            };
                            border.Child = new TextBlock() { Margin = new Thickness(4), Text = resultLocation.Address.FormattedAddress };
                            ToolTipService.SetToolTip(btnSticky, border);
                        }
                    }
                    else
                    {
                        // Reached when the service answered but found no match.
                        MessageBox.Show("Address not found.", "Trip Edit",
                          MessageBoxButton.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Geocode Error", MessageBoxButton.OK);
            }
        }

        private void cbMouseGeocode_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void cbMouseGeocode_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void myMap_Loaded(object sender, RoutedEventArgs e)
        {
            // Builds a new credentials provider with the ApplicationId from the application's
            // "MapCredentials" resource and gives it to the map inside the NavigableMap that
            // raised the event.
            Microsoft.Maps.MapControl.WPF.ApplicationIdCredentialsProvider app = new Microsoft.Maps.MapControl.WPF.ApplicationIdCredentialsProvider(((Microsoft.Maps.MapControl.WPF.ApplicationIdCredentialsProvider)((App)Application.Current).Resources["MapCredentials"]).ApplicationId);
            ((Microsoft.Maps.MapControl.WPF.MapCore)((CymeVel.User_Controls.NavigableMap)sender).mapMain).CredentialsProvider = app;
        }

        /// <summary>
        /// Clears the first child layer of the map, which is cast to a MapLayer, and adds a pin
        /// button at the stored coordinates. A latitude of 0 counts as no location and returns
        /// null. With bMoveMap and no rectangle it calls FindAddress, whose geocode result calls
        /// back here with a rectangle to set the view.
        /// </summary>
        private Button DisplayMapAddress(Microsoft.Maps.MapControl.WPF.Map m, bool bMoveMap, Microsoft.Maps.MapControl.WPF.LocationRect lr)
        {
            NAddressLocation addr = ((FundingSource)this.DataContext).AddressLocation;
            Microsoft.Maps.MapControl.WPF.MapLayer pinLayer = (Microsoft.Maps.MapControl.WPF.MapLayer)((Microsoft.Maps.MapControl.WPF.MapCore)m).Children[0];
            ((Panel)pinLayer).Children.Clear();
            if (addr.Latitude != 0)
            {
                var point = new Microsoft.Maps.MapControl.WPF.Location(addr.Latitude, addr.Longitude);
                Button btn = new Button() { Style = ((App)Application.Current).Resources["RoundButtonSmallBlue"] as Style };
                pinLayer.AddChild(btn, point, Microsoft.Maps.MapControl.WPF.PositionOrigin.Center);
                if (bMoveMap)
                {
                    if (lr == null)
                    {
                        FindAddress();
                    }
                    else
                    {
                        m.SetView(lr);
                    }
                }
                return btn;
            }
            return null;
        }

        /// <summary>
        /// Only runs when the tab at index 2 is selected. The pin is drawn from the stored
        /// coordinates, the address is geocoded again to move the map, and the address summary
        /// becomes the pin's tooltip.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((TabControl)sender).SelectedIndex == 2)
            {
                Button btn = DisplayMapAddress(myMapCust.mapMain, true, null);
                if (btn != null)
                {
                    NAddressLocation addr = ((FundingSource)this.DataContext).AddressLocation;
                    Border border = new Border()
                    {
                        CornerRadius = new CornerRadius(5)
                    };
                    border.Child = new TextBlock() { Margin = new Thickness(4), Text = addr.AddressSummary };
                    ToolTipService.SetToolTip(btn, border);
                }
            }
        }

        /// <summary>
        /// Each distance radio writes its mode to the funding source. Loaded's checking of a radio
        /// also passes through here.
        /// </summary>
        private void radioEstimated_Checked(object sender, RoutedEventArgs e)
        {
            ((FundingSource)this.DataContext).DistChargeCalcMode = FundingSource.DistanceChargeCalcMode.Estimated;
        }

        private void radioRouted_Checked(object sender, RoutedEventArgs e)
        {
            ((FundingSource)this.DataContext).DistChargeCalcMode = FundingSource.DistanceChargeCalcMode.Routed;
        }

        private void radioImported_Checked(object sender, RoutedEventArgs e)
        {
            ((FundingSource)this.DataContext).DistChargeCalcMode = FundingSource.DistanceChargeCalcMode.Imported;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Turning pickup calculation on fixes the offset text at "0", locks the box and clears the
        /// file-time option.
        /// </summary>
        private void _checkBoxImportCalcPickup_Checked(object sender, RoutedEventArgs e)
        {
            _textBoxImportOffset.Text = "0";
            _textBoxImportOffset.IsEnabled = false;
            _checkBoxImportApptReqTimeUseFileTime.IsChecked = false;
        }

        /// <summary>
        /// Turning pickup calculation off clears the offset text, unlocks it and clears the
        /// file-time option.
        /// </summary>
        private void _checkBoxImportCalcPickup_Unchecked(object sender, RoutedEventArgs e)
        {
            _textBoxImportOffset.Text = string.Empty;
            _textBoxImportOffset.IsEnabled = true;
            _checkBoxImportApptReqTimeUseFileTime.IsChecked = false;
        }

        /// <summary>
        /// Same steps as _checkBoxImportCalcPickup_Checked.
        /// </summary>
        private void _checkBoxUseNewFundingSource_Checked(object sender, RoutedEventArgs e)
        {
            _textBoxImportOffset.Text = "0";
            _textBoxImportOffset.IsEnabled = false;
            _checkBoxImportApptReqTimeUseFileTime.IsChecked = false;
        }

        private void _checkBoxUseNewFundingSource_Unchecked(object sender, RoutedEventArgs e)
        {
            _textBoxImportOffset.Text = string.Empty;
            _textBoxImportOffset.IsEnabled = true;
            _checkBoxImportApptReqTimeUseFileTime.IsChecked = false;
        }

        /// <summary>
        /// Turns pickup calculation off and stores -1, the offset that Loaded reads as "use file
        /// time".
        /// </summary>
        private void _checkBoxImportApptReqTimeUseFileTime_Checked(object sender, RoutedEventArgs e)
        {
            _checkBoxImportCalcPickup.IsChecked = false;
            ((FundingSource)this.DataContext).ImportPickupTimeOffset = -1;
            _textBoxImportOffset.IsEnabled = false;
        }

        private void _checkBoxImportApptReqTimeUseFileTime_Unchecked(object sender, RoutedEventArgs e)
        {
            // The offset box is unlocked only when pickup calculation is off, and a null check
            // state counts as off.
            if (_checkBoxImportCalcPickup.IsChecked == null || _checkBoxImportCalcPickup.IsChecked.Value == false)
            {
                _textBoxImportOffset.Text = string.Empty;
                _textBoxImportOffset.IsEnabled = true;
            }
        }


        /// <summary>
        /// Shows the return-minutes panel and hides and clears the all-will-call box.
        /// </summary>
        private void _checkBoxAllowWillCall_Checked(object sender, RoutedEventArgs e)
        {
            _checkBoxAllWillCall.Visibility = Visibility.Collapsed;
            _stackPanelReturnMinAfterAppt.Visibility = Visibility.Visible;
            _checkBoxAllWillCall.IsChecked = false;
        }

        /// <summary>
        /// Clears the stored return trip offset along with hiding its panel.
        /// </summary>
        private void _checkBoxAllowWillCall_Unchecked(object sender, RoutedEventArgs e)
        {
            _checkBoxAllWillCall.Visibility = Visibility.Visible;
            ((FundingSource)this.DataContext).ImportReturnTripTimeOffsetFromAppt = null;
            _stackPanelReturnMinAfterAppt.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Stores the chosen company's RowId. This also runs when the HICFA handler sets the
        /// default selection.
        /// </summary>
        private void cboCompanySelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FundingSource fs = (FundingSource)this.DataContext;

            HICFAValues h = (HICFAValues)cboCompanySelection.SelectedItem;
            fs.AddlCoRowId = h.RowId;
        }

        private void myMapCust_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Tints the other windows while this one is open. It shows the token panel when a
        /// Logisticare key is stored, and the generate panel otherwise, including when DataContext
        /// or BrokerageAPIKeys is null.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();

            FundingSource fundingSource = this.DataContext as FundingSource;
            pnlLogisticareShowToken.Visibility = Visibility.Collapsed;
            pnlLogisticareGenerateToken.Visibility = Visibility.Collapsed;

            if (fundingSource != null)
            {
                if (!string.IsNullOrEmpty(fundingSource.BrokerageAPIKeys?.Logisticare))
                {
                    pnlLogisticareShowToken.Visibility = Visibility.Visible;
                    return;
                }
            }

            pnlLogisticareGenerateToken.Visibility = Visibility.Visible;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Undoes the TintWindows call made in Window_Loaded.
            WindowAnimationTool.UntintWindows();
        }

        /// <summary>
        /// Applies a new brokerage choice to the funding source. A null selection, such as during
        /// Clear, is ignored. All panels are hidden, the grant box is cleared and payee is turned
        /// off, and then the case for the chosen name sets Brokerage, the mode and the visible
        /// panel.
        /// </summary>
        private void cboBrokerage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboBrokerage.SelectedValue == null)
            {
                return;
            }
            var currentBrokerage = ((ComboBoxItem)cboBrokerage.SelectedItem).Content.ToString();
            FundingSource fundingSource = (FundingSource)DataContext;

            stackPanelSoutheastrans.Visibility =
                stackPanelLOgisticare.Visibility =
                stackPanelMTM.Visibility =
                stackPanelMAS.Visibility =
                stackPanelKaiser.Visibility =
                stackPanelMediTrans.Visibility =
                stackPanelDataSharingAgreement.Visibility =
                stackPanelActive.Visibility = Visibility.Collapsed;

            chkGrantAccess.IsChecked = false;
            if (chkIsPayee.IsChecked.GetValueOrDefault())
            {
                chkIsPayee.IsChecked = false;
                chkIsPayee.IsEnabled = false;
                fundingSource.IsPayee = false;
            }

            // "(none selected)" clears the brokerage. Logisticare starts in mode 1 only when it is
            // newly chosen and keeps the mode when it is reselected. Kaiser, MediTransLA and
            // Trapeze use mode 0. Every other name, including MTM, Southeastrans and MAS, goes to
            // default, where chkGrantAccess_Checked later reveals its panel.
            switch (currentBrokerage)
            {
                case "(none selected)":
                    fundingSource.Brokerage = string.Empty;
                    fundingSource.UseATMSNewApi = 0;
                    chkIsPayee.IsEnabled = true;
                    break;
                case "Logisticare":
                    if (fundingSource.Brokerage != currentBrokerage)
                        fundingSource.UseATMSNewApi = 1;
                    fundingSource.Brokerage = currentBrokerage;
                    stackPanelLOgisticare.Visibility = Visibility.Visible;
                    chkIsPayee.IsEnabled = false;
                    fundingSource.IsPayee = false;
                    break;
                case "Kaiser":
                    fundingSource.Brokerage = currentBrokerage;
                    fundingSource.UseATMSNewApi = 0;
                    stackPanelKaiser.Visibility = Visibility.Visible;
                    chkIsPayee.IsEnabled = false;
                    fundingSource.IsPayee = false;
                    break;
                case "MediTransLA":
                    fundingSource.Brokerage = currentBrokerage;
                    fundingSource.UseATMSNewApi = 0;
                    stackPanelMediTrans.Visibility = Visibility.Visible;
                    chkIsPayee.IsEnabled = false;
                    fundingSource.IsPayee = false;
                    break;
                case "Trapeze":
                    fundingSource.Brokerage = currentBrokerage;
                    fundingSource.UseATMSNewApi = 0;
                    stackPanelTrapeze.Visibility = Visibility.Visible;
                    chkIsPayee.IsEnabled = false;
                    fundingSource.IsPayee = false;
                    break;
                default:
                    // Changing to a different brokerage resets the mode to 0. Reselecting the
                    // stored brokerage during load keeps its mode.
                    if (fundingSource.Brokerage != currentBrokerage)
                    {
                        fundingSource.Brokerage = currentBrokerage;
                        fundingSource.UseATMSNewApi = 0;
                    }

                    // Only MTM may keep a non-zero mode here.
                    if (!fundingSource.Brokerage.Equals("MTM", StringComparison.InvariantCultureIgnoreCase) && fundingSource.UseATMSNewApi != 0)
                    {
                        fundingSource.UseATMSNewApi = 0;
                    }

                    // This is reached when MTM was already the stored brokerage in mode 1, for
                    // example on load. Clearing isOldMTM then lets OK save without a new sync.
                    // Choosing mode 1 later with btnMtmNew leaves isOldMTM true, so a sync is then
                    // required.
                    if (fundingSource.Brokerage.Equals("MTM", StringComparison.InvariantCultureIgnoreCase) && fundingSource.UseATMSNewApi == 1)
                    {
                        isOldMTM = false;
                        btnSyncData.IsEnabled = true;
                        btnSyncData.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btnSyncData.IsEnabled = false;
                        btnSyncData.Visibility = Visibility.Collapsed;
                    }
                    // Every default brokerage first shows the data-sharing panel. Checking
                    // chkGrantAccess swaps in its own panel or asks for confirmation.
                    stackPanelDataSharingAgreement.Visibility = Visibility.Visible;
                    chkIsPayee.IsChecked = false;
                    fundingSource.IsPayee = false;
                    break;
            }

        }

        private void checkBoxUseLogisticareNewAPI_Checked(object sender, RoutedEventArgs e)
        {
            FundingSource myFs = (FundingSource)DataContext;

            // Mode 0 shows the legacy panel. Modes 1 and 2 hide it.
            this.stackPanelLogisticareLegacy.Visibility = myFs.UseATMSNewApi > 0 ? Visibility.Collapsed : Visibility.Visible;

        }

        private void checkBoxUseLogisticareNewAPI_Unchecked(object sender, RoutedEventArgs e)
        {
            FundingSource myFs = (FundingSource)DataContext;

            // Same rule as the Checked handler, so both states read the mode rather than the box.
            this.stackPanelLogisticareLegacy.Visibility = myFs.UseATMSNewApi > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Opens the link's URI as a process start. Marking the event handled stops the window from
        /// navigating itself.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            var psi = new ProcessStartInfo();
            psi.FileName = e.Uri.AbsoluteUri;
            Process.Start(psi);
            e.Handled = true;

        }
        /// <summary>
        /// Asks twice before revoking, first through RevokeLogisticareKeyWindow and then through a
        /// Yes/No box. Only after both does it start the asynchronous revoke and show the wait
        /// cursor until the completion handler resets it.
        /// </summary>
        private void btnRevokeLogisticareToken_Click(object sender, RoutedEventArgs e)
        {
            RevokeLogisticareKeyWindow windowOut = new RevokeLogisticareKeyWindow();
            FundingSource fundingSource = (FundingSource)DataContext;
            windowOut.ShowDialog();
            if (windowOut.DialogResult == true)
            {
                if (MessageBox.Show("Revoking the brokerage API key will permanently delete access for this broker. " +
                    "Regenerating a key later will produce a different API key that will need to be handed over to the brokerage. " +
                    "Are you sure that you want to revoke the API key?", "Important Notice", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                {
                    Service1Client revokeClient = ((App)Application.Current).GetSVServiceClient();
                    revokeClient.RevokeBrokerAPIKeyCompleted += Srv_RevokeBrokerAPIKeyCompleted;
                    revokeClient.RevokeBrokerAPIKeyAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, BrokerageType.Logisticare, fundingSource.FundingSourceId);
                    this.Cursor = Cursors.Wait;
                }
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// Requests a new Logisticare key for this funding source. The completion handler stores it
        /// and swaps the token panels.
        /// </summary>
        private void btnNewLogisticareToken_Click(object sender, RoutedEventArgs e)
        {
            FundingSource fundingSource = (FundingSource)DataContext;

            Service1Client getakeyClient = ((App)Application.Current).GetSVServiceClient();
            getakeyClient.GenerateBrokerAPIKeyCompleted += Srv_GenerateBrokerAPIKeyCompleted;
            getakeyClient.GenerateBrokerAPIKeyAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, BrokerageType.Logisticare, fundingSource.FundingSourceId);
            this.Cursor = Cursors.Wait;
        }
        private void Srv_GenerateBrokerAPIKeyCompleted(object sender, GenerateBrokerAPIKeyCompletedEventArgs e)
        {

            // The cursor is reset first so that it is restored on both success and failure.
            this.Cursor = Cursors.Arrow;

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                FundingSource fundingSource = (FundingSource)DataContext;
                // A source without a key holder gets one, so the new key is kept and shown.
                (fundingSource.BrokerageAPIKeys ?? (fundingSource.BrokerageAPIKeys = new BrokerageAPIKeys())).Logisticare = e.Result;
                // The token panel replaces the generate panel once a key exists.
                pnlLogisticareShowToken.Visibility = Visibility.Visible;
                pnlLogisticareGenerateToken.Visibility = Visibility.Collapsed;
            }
        }

        private void Srv_RevokeBrokerAPIKeyCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // As with generation, the cursor is restored before the result is checked.
            this.Cursor = Cursors.Arrow;

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                FundingSource fundingSource = (FundingSource)DataContext;
                // A successful revoke clears the stored key and brings back the generate panel.
                fundingSource.BrokerageAPIKeys.Logisticare = null;
                pnlLogisticareShowToken.Visibility = Visibility.Collapsed;
                pnlLogisticareGenerateToken.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Mode 0 shows the legacy panel, hides the API key and ModivCare panels, and unchecks and
        /// locks the ride receipt box.
        /// </summary>
        private void btnOld_Click(object sender, RoutedEventArgs e)
        {
            this.stackPanelLogisticareLegacy.Visibility = Visibility.Visible;
            this.stackPanelLogisticareApiKey.Visibility = Visibility.Collapsed;
            this.pnlModivCare.Visibility = Visibility.Collapsed;
            ((FundingSource)DataContext).UseATMSNewApi = 0;
            // The mode is already 0 when the box is unchecked, so chkRideReceipt_Unchecked returns
            // without changing the shared setting.
            chkRideReceipt.IsChecked = false;
            chkRideReceipt.IsEnabled = false;
        }

        /// <summary>
        /// Mode 1 hides the legacy, API key and ModivCare panels and turns ride receipts off.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            this.stackPanelLogisticareLegacy.Visibility = Visibility.Collapsed;
            this.stackPanelLogisticareApiKey.Visibility = Visibility.Collapsed;
            this.pnlModivCare.Visibility = Visibility.Collapsed;
            ((FundingSource)DataContext).UseATMSNewApi = 1;
            // As in btnOld_Click, the mode is set first, so unchecking the box leaves the shared
            // setting alone.
            chkRideReceipt.IsChecked = false;
            chkRideReceipt.IsEnabled = false;
        }

        /// <summary>
        /// Mode 2 shows the API key and ModivCare panels and takes the ride receipt state from the
        /// settings. It also turns on AllowWebhooks when that setting exists.
        /// </summary>
        private void btnCirc_Click(object sender, RoutedEventArgs e)
        {
            this.stackPanelLogisticareLegacy.Visibility = Visibility.Collapsed;
            this.stackPanelLogisticareApiKey.Visibility = Visibility.Visible;
            this.pnlModivCare.Visibility = Visibility.Visible;
            ((FundingSource)DataContext).UseATMSNewApi = 2;
            chkRideReceipt.IsEnabled = true;
            // The mode is already 2 here, so checking the box runs chkRideReceipt_Checked. That
            // handler sends no update when the setting is already true.
            chkRideReceipt.IsChecked = CheckRideReceiptSetting();

            // When no AllowWebhooks setting exists, nothing is sent.
            var setting = ((App)Application.Current).Settings.Where(s => s.Type.Equals("AllowWebhooks")).FirstOrDefault();
            if (setting != null)
            {
                var s = new CymeVel.SVServiceReference2.Setting1() { Type = setting.Type, Value = "True" };
                service2Proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, s);
            }
        }

        /// <summary>
        /// On failure the service's message is shown. On success all settings are fetched again
        /// into the application, so later reads such as CheckRideReceiptSetting see the new values.
        /// </summary>
        private void service2Proxy_UpdateSettingCompleted(object sender, CymeVel.SVServiceReference2.UpdateSettingCompletedEventArgs e)
        {
            if (!e.Result)
            {
                MessageBox.Show(e.errorMsg);
                return;
            }
            // This local proxy hides the field of the same name, so the reload goes through a
            // fresh client.
            CymeVel.SVServiceReference2.Service2Client service2Proxy = ((App)Application.Current).GetService2Proxy();
            service2Proxy.GetSettings1Completed += myProxy_GetSettings1Completed;
            service2Proxy.GetSettings1Async(((App)Application.Current).User.SVClientId);
            this.Cursor = Cursors.Wait;
        }

        private void myProxy_GetSettings1Completed(object sender, CymeVel.SVServiceReference2.GetSettings1CompletedEventArgs e)
        {
            ((App)Application.Current).Settings = e.Result;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Stores a new ModivCare start date in the application and sends it to the report service.
        /// A null date is ignored, and a date equal to the stored one is ignored too, which stops
        /// the call Loaded would otherwise cause when it sets the picker.
        /// </summary>
        private void dpCircStart_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dpCircStart.SelectedDate == null)
                return;

            if (((DateTime)dpCircStart.SelectedDate).Date == ((App)Application.Current).ModivCareStartDate.Date)
                return;

            ((App)Application.Current).ModivCareStartDate = (DateTime)dpCircStart.SelectedDate;

            ReportService.ReportingServiceClient reportServiceClient = ((App)Application.Current).GetReportServiceClient();
            reportServiceClient.SetModivCareStartDateCompleted += Svref_SetModivCareStartDateCompleted;
            reportServiceClient.SetModivCareStartDateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, (DateTime)dpCircStart.SelectedDate);
            this.Cursor = Cursors.Wait;
        }

        private void Svref_SetModivCareStartDateCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Only the wait cursor is restored. The call's result is not checked.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// MTM mode 0 hides the mapping panel and the sync button.
        /// </summary>
        private void btnMtmOld_Click(object sender, RoutedEventArgs e)
        {
            this.pnlMTMSpaceTypeMappings.Visibility = Visibility.Hidden;
            (DataContext as FundingSource).UseATMSNewApi = 0;

            btnSyncData.IsEnabled = false;
            btnSyncData.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// MTM mode 1 shows the mapping panel and the sync button. isOldMTM is not changed here, so
        /// OK demands a sync before saving.
        /// </summary>
        private void btnMtmNew_Click(object sender, RoutedEventArgs e)
        {
            this.pnlMTMSpaceTypeMappings.Visibility = Visibility.Visible;
            (DataContext as FundingSource).UseATMSNewApi = 1;

            btnSyncData.IsEnabled = true;
            btnSyncData.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Returns at once while brokerSelected is true, which is set when the brokerages handler
        /// found an already-granted broker. For Southeastrans, MTM and MAS, checking swaps the
        /// data-sharing panel for that brokerage's own panel. Any other broker is confirmed first.
        /// Yes records who granted access and when, and locks the choice. No unchecks the box.
        /// </summary>
        private void chkGrantAccess_Checked(object sender, RoutedEventArgs e)
        {

            var fundingSource = (FundingSource)DataContext;
            if (brokerSelected)
            {
                return;
            }

            if (chkGrantAccess.IsChecked.HasValue)
            {
                if (chkGrantAccess.IsChecked.Value)
                {
                    switch (fundingSource.Brokerage)
                    {
                        case "Southeastrans":
                            fundingSource.UseATMSNewApi = 0;
                            stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;
                            stackPanelSoutheastrans.Visibility = Visibility.Visible;
                            break;
                        case "MTM":
                            stackPanelMTM.Visibility = Visibility.Visible;
                            stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;
                            // MTM keeps its mode and shows the mapping panel only in mode 1.
                            if (fundingSource.UseATMSNewApi == 1)
                            {
                                btnOldMtm.IsChecked = false;
                                btnNewMtm.IsChecked = true;
                                pnlMTMSpaceTypeMappings.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                btnOldMtm.IsChecked = true;
                                btnNewMtm.IsChecked = false;
                                pnlMTMSpaceTypeMappings.Visibility = Visibility.Hidden;
                            }
                            break;
                        case "MAS":
                            fundingSource.UseATMSNewApi = 0;
                            stackPanelMAS.Visibility = Visibility.Visible;
                            stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;
                            break;
                        default:
                            // The broker name is taken from the selected combo item.
                            var result = MessageBox.Show(string.Format("Are you sure you want to grant access to {0}", ((ComboBoxItem)cboBrokerage.SelectedItem).Content.ToString()), "Grant API Access", MessageBoxButton.YesNo);
                            switch (result)
                            {
                                case MessageBoxResult.Yes:
                                    fundingSource.UseATMSNewApi = 0;
                                    cboBrokerage.IsEnabled = false;
                                    chkGrantAccess.IsEnabled = false;
                                    stackPanelActive.Visibility = Visibility.Visible;
                                    // The signer is stored as "First Last" from the current user.
                                    var userName = string.Format("{0} {1}", ((App)Application.Current).User.FirstName, ((App)Application.Current).User.LastName);
                                    var today = DateTime.Now;
                                    tbDSAMessage.Text = string.Format("{0} granted API access to {1} on {2} {3}", userName, ((ComboBoxItem)cboBrokerage.SelectedItem).Content.ToString(), today.ToShortDateString(), today.ToShortTimeString());
                                    fundingSource.DsaSigned = true;
                                    fundingSource.DsaSignedBy = userName;
                                    fundingSource.DsaSignedDate = today;
                                    break;
                                case MessageBoxResult.No:
                                    // Declining unchecks the box and unlocks the brokerage combo.
                                    chkGrantAccess.IsChecked = false;
                                    cboBrokerage.IsEnabled = true;
                                    stackPanelActive.Visibility = Visibility.Collapsed;
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Refuses payee while any brokerage is set and unchecks the box again. Otherwise the ATMS
        /// tab is hidden.
        /// </summary>
        private void chkIsPayee_Checked(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(((FundingSource)DataContext).Brokerage))
            {
                MessageBox.Show("A brokerage exists for this funding source.  Please disable it if you want this funding source to be a payee", "Brokerage exists for funding source", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                chkIsPayee.IsChecked = false;
                return;
            }

            tabItemATMS.Visibility = Visibility.Collapsed;
        }

        private void chkIsPayee_Unchecked(object sender, RoutedEventArgs e)
        {
            tabItemATMS.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Asks before revoking the broker's data-sharing access, then calls the service with the
        /// brokerage name, the funding source id and the user's email. The completion handler
        /// resets the form.
        /// </summary>
        private void btnRevokeAccess_Click(object sender, RoutedEventArgs e)
        {
            var fundingSource = (FundingSource)DataContext;
            var result = MessageBox.Show(string.Format("Revoking the brokers access to your API will prevent \r\nany integrations currently in effect with {0}.\r\n\r\nAre you sure you want to revoke access?", fundingSource.Brokerage), "Revoke API Access", MessageBoxButton.YesNo);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            Service1Client revokeClient = ((App)Application.Current).GetSVServiceClient();
            revokeClient.RevokeBrokerDSACompleted += Srv_RevokeBrokerDSACompleted;
            revokeClient.RevokeBrokerDSAAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fundingSource.Brokerage,
                fundingSource.FundingSourceId, ((App)Application.Current).User.Email);
            this.Cursor = Cursors.Wait;
        }

        private void Srv_RevokeBrokerDSACompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // The wait cursor is restored on both outcomes.
            this.Cursor = Cursors.Arrow;
            var fs = (FundingSource)DataContext;
            if (e.Error == null)
            {
                // After a revoke the Cancel button is disabled, and the brokerage and grant fields
                // are cleared.
                CancelButton.IsEnabled = false;
                fs.Brokerage = string.Empty;
                fs.DsaSigned = false;
                fs.DsaSignedBy = string.Empty;
                cboBrokerage.IsEnabled = true;
                // Selecting index 0 runs the "(none selected)" case of
                // cboBrokerage_SelectionChanged, which sets the mode to 0 and re-enables the payee
                // box.
                cboBrokerage.SelectedIndex = 0;
                stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;
                stackPanelActive.Visibility = Visibility.Collapsed;
            }
            else
            {
                MessageBox.Show(string.Format("Unable to revoke API access for {0}.", fs.Brokerage), "Error Revoking Access", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Ride receipts exist only in mode 2 and need the ride receipt setting. Otherwise the
        /// check is undone. The comparison with the current setting stops redundant updates when
        /// load sets the box.
        /// </summary>
        private void chkRideReceipt_Checked(object sender, RoutedEventArgs e)
        {
            if (((FundingSource)DataContext).UseATMSNewApi != 2 || GetRideReceiptSetting() == null)
            {
                chkRideReceipt.IsChecked = false;
                return;
            }

            if (CheckRideReceiptSetting() == false)
            {
                UpdateRideReceiptSetting(true);
            }
        }

        private void chkRideReceipt_Unchecked(object sender, RoutedEventArgs e)
        {
            // Outside mode 2 unchecking changes nothing, which btnOld_Click and btnNew_Click rely
            // on when they turn ride receipts off.
            if (((FundingSource)DataContext).UseATMSNewApi != 2)
            {
                return;
            };

            // The update is sent only when the stored setting is still true, so a setting that is
            // already false is not written again.
            if (CheckRideReceiptSetting() == true)
            {
                UpdateRideReceiptSetting(false);
            }
        }

        /// <summary>
        /// Returns false when the setting is missing or its value does not parse. bool.TryParse
        /// ignores case, so "True" and "true" give true, while "yes" gives false.
        /// </summary>
        private bool CheckRideReceiptSetting()
        {
            bool settingValue = false;
            Setting1 rideReceipt = ((App)Application.Current).Settings.Where(r => r.Type == "EnableModivCareRideReceipt").FirstOrDefault();
            if (rideReceipt != null)
            {
                bool.TryParse(rideReceipt.Value, out settingValue);
            }
            return settingValue;
        }

        /// <summary>
        /// Expects the setting to exist. Both callers ensure this, because the Checked path tests
        /// GetRideReceiptSetting and the Unchecked path calls this only when
        /// CheckRideReceiptSetting found a true value. The value is written as "True" or "False",
        /// and the completion handler reloads the settings.
        /// </summary>
        private void UpdateRideReceiptSetting(bool settingEnabled)
        {
            var setting = GetRideReceiptSetting();
            var settingUpdated = new Setting1()
            {
                Type = setting.Type,
                Value = settingEnabled.ToString()
            };
            service2Proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, settingUpdated);
        }

        private Setting1 GetRideReceiptSetting()
        {
            // Returns the first setting of that type, or null when none exists.
            return ((App)Application.Current).Settings.Where(s => s.Type.Equals("EnableModivCareRideReceipt")).FirstOrDefault();
        }

        /// <summary>
        /// Asks the service, synchronously, how many MTM trips a sync would add or update for this
        /// funding source. It shows the counts, then starts the sync in the background with the
        /// current mapped MTM space types. A failing count call shows its message and stops.
        /// Nothing more happens when both counts are zero.
        /// </summary>
        private void btnSyncData_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            var srv = ((App)Application.Current).GetSVServiceClient();
            var fs = (FundingSource)DataContext;

            SyncingTripsModels models = null;

            try
            {
                models = srv.GetNumberOfTripsFromMTMMessage(((App)Application.Current).User.SVClientId, fs);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            if (models != null)
            {
                if (models.NumberOfTripsToBeAdded > 0 || models.NumberOftripsToBeUpdated > 0)
                {
                    // N0 formats with group separators and no decimals, so 1234 is shown as
                    // "1,234" under a culture that uses commas.
                    MessageBox.Show(
                        $"Number of trips to be added are: {models.NumberOfTripsToBeAdded.ToString("N0")}.\r\nNumber of trips to be updated are: {models.NumberOftripsToBeUpdated.ToString("N0")}.\r\nThe trips for MTM for the next 30 days will sync in the background.",
                        "Syncing MTM Trips", MessageBoxButton.OK);
                    this.Cursor = Cursors.Arrow;

                    // Uses the same rule as Closing: only rows mapped to something other than
                    // "N/A" are sent.
                    var mappings = new ObservableCollection<NSpaceTypeMapping>();
                    foreach (var t in mtmSpaceTypeMapping)
                    {
                        if (!t.GalbevanSpaceType.Equals("N/A"))
                        {
                            mappings.Add(new NSpaceTypeMapping
                            {
                                BrokerageSource = SourceTypeMapping.MTM,
                                BrokerageSpaceType = t.BrokerageSpaceType,
                                GalbevanSpaceType = t.GalbevanSpaceType,
                                FundingSourceId = fs.FundingSourceId
                            });
                        }
                    }

                    // Set before the background sync runs, so OK accepts the save even while the
                    // sync is still in progress.
                    mtmSynced = true;

                    // The sync runs on a thread-pool thread so the window stays responsive. A
                    // fault is shown through Dispatcher.Invoke, because the continuation does not
                    // run on the UI thread.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        srv.SyncMTMTrips(((App)Application.Current).User.SVClientId, fs, mappings);
                    }).ContinueWith(t =>
                    {
                        if (t.IsFaulted)
                        {
                            this.Dispatcher.Invoke(() =>
                                  {
                                      MessageBox.Show(t.Exception.InnerException.Message);
                                  });
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Set to true by the brokerages handler's default case and to false when the source has no
        /// brokerage. While it is true, chkGrantAccess_Checked skips its confirmation.
        /// </summary>
        private bool brokerSelected;
        /// <summary>
        /// Becomes true only after btnSyncData_Click found trips to add or update. OKButton_Click
        /// reads it for MTM in mode 1.
        /// </summary>
        private bool mtmSynced;
    }
}
