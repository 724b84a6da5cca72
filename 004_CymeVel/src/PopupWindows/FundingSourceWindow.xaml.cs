/*
 * Edits one funding source in a dialog: the passed object becomes the DataContext, and every
 * handler reads and writes that object in place. The constructor starts a chain of asynchronous
 * calls on getCompaniesProxy, where each completion handler subscribes and starts the next:
 * company values, time zones, provider ids, saved space-type mappings, space types, then the
 * brokerage list, which finally requests the selected broker's space types and draws one mapping
 * row per entry. The four mapping collections, currentBrokerage and deleteMappingsOnSave are
 * shared by these loaders, the brokerage combo and the Closing handler. OK validates and sets
 * DialogResult; Closing then saves the mappings.
 */
using BingMapsRESTToolkit;
using CymeVel.SVServiceReference;
using CymeVel.SVServiceReference2;
using CymeVel.Tools;
using SchAlgoLib.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Microsoft.Maps.MapControl.WPF;
using SVModel;
using SVModel.API.SpaceTypeMappings;
using SVModel.API.SpaceTypeMappings.Logisticare;
using SVModel.API.SpaceTypeMappings.MTM;
using SVModel.API.SpaceTypeMappings.Vectorcare;
using SVModel.Brokerage;
using SchAlgoLib;
using System.Windows.Input;
using SVModel.API.MTM;
using SVModel.API;
using CymeVel.Tools.MASAPI;
using System.Diagnostics;
using Application = System.Windows.Application;
using System.Windows.Navigation;
using MessageBox = System.Windows.MessageBox;
using Location = Microsoft.Maps.MapControl.WPF.Location;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using System.Windows.Threading;
using TextBox = System.Windows.Controls.TextBox;
using System.Net.Http;
using System.Windows.Documents;
using RestSharp.Extensions;



namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for FundingSourceWindow.xaml
    /// </summary>
    public partial class FundingSourceWindow : Window
    {

        /// <summary>
        /// Held for the window's lifetime so that the UpdateSettingCompleted handler, subscribed
        /// once in the constructor, receives the results of every UpdateSettingAsync call made from
        /// btnCirc_Click and UpdateRideReceiptSetting.
        /// </summary>
        private Service2Client service2Proxy = ((App)Application.Current).GetService2Proxy();
        /// <summary>
        /// Client that carries the whole load chain. Each completion handler adds the next event
        /// handler to this same instance and then starts the next call, so the steps always run one
        /// after another and never in parallel.
        /// </summary>
        private Service1Client getCompaniesProxy = ((App)Application.Current).GetSVServiceClient();
        /// <summary>
        /// Rows for the stackPanelLOgisticare brokerage. Saved mappings are loaded into it first,
        /// enum entries are then added for any types not yet present, and Closing reads it back
        /// when that brokerage is stored on the source.
        /// </summary>
        public ObservableCollection<SpaceTypeMapping> logisticareSpaceTypeMappings
            = new ObservableCollection<SpaceTypeMapping>();

        /// <summary>
        /// Rows for the MTM brokerage. Besides Closing, btnSyncData_Click reads it to send the
        /// current mappings along with the trip sync.
        /// </summary>
        public ObservableCollection<SpaceTypeMapping> mtmSpaceTypeMapping
            = new ObservableCollection<SpaceTypeMapping>();

        /// <summary>
        /// A single collection serves both SourceTypeMapping.KAISER and
        /// SourceTypeMapping.VECTORCARE. On save, the source value is chosen from the brokerage
        /// string, so rows loaded under one of them are saved under whichever is stored at close.
        /// </summary>
        public ObservableCollection<SpaceTypeMapping> vectorcareSpacetypeMapping
            = new ObservableCollection<SpaceTypeMapping>();

        /// <summary>
        /// Rows for any brokerage not handled by the three named collections. It is cleared in
        /// cboBrokerage_SelectionChanged whenever the brokerage changes, so that rows from the
        /// previous broker never mix with rows from the new one.
        /// </summary>
        public ObservableCollection<SpaceTypeMapping> brokerSpaceTypeMapping
            = new ObservableCollection<SpaceTypeMapping>();

        /// <summary>
        /// Starts empty and is replaced by the server's space-type list on the first GetSpaceTypes
        /// result. Its SpaceType names, with "N/A" prepended, become the choices offered in every
        /// mapping row's combo.
        /// </summary>
        public ObservableCollection<NSpaceType> galbeVanSpaceTypes
            = new ObservableCollection<NSpaceType>();

        /// <summary>
        /// Provider-id records loaded during the chain and used by OKButton_Click to check
        /// uniqueness. If the load fails, the list stays empty and that check is skipped entirely.
        /// </summary>
        private List<APIBrokerageClientMap> AllMTMProviderIds = new List<APIBrokerageClientMap>();
        /// <summary>
        /// Stays true unless the brokerage combo lands on MTM with UseATMSNewApi already 1.
        /// OKButton_Click shows the sync warning only while this is still true.
        /// </summary>
        private bool isOldMTM = true;
        /// <summary>
        /// Names the brokerage whose collection
        /// Proxy_GetBrokerageSpaceTypesForSelectedBrokerCompleted fills and binds. It is set in the
        /// constructor, and again in cboBrokerage_SelectionChanged when the brokerage changes
        /// (compared ignoring case).
        /// </summary>
        private string currentBrokerage = string.Empty;
        /// <summary>
        /// Written only by cboTimeZone_SelectionChanged and copied into the source's TimeZoneId by
        /// OKButton_Click. If no time-zone selection has happened, it is still the initial value
        /// when OK copies it.
        /// </summary>
        private string currentTimeZoneId = string.Empty;
        /// <summary>
        /// Replaced with the server's broker space-type list when that list is longer than the
        /// generic rows, and cleared when the loaded source has no brokerage.
        /// </summary>
        private List<BrokerageSpaceTypes> allBrokerageSpaceTypes = new List<BrokerageSpaceTypes>();
        /// <summary>
        /// Maps each brokerage name to its requires-ID-scan flag, as loaded with the brokerage
        /// list. The load handler and the combo handler copy the flag for the selected name into
        /// RequiresIdScan.
        /// </summary>
        private Dictionary<string, bool> dictRequiresIdScan = new Dictionary<string, bool>();

        /// <summary>
        /// Set to true when the loaded brokerage falls into the generic branch. It is set before
        /// that branch checks chkGrantAccess, so chkGrantAccess_Checked returns early and does not
        /// show its confirmation prompt for an agreement that is already signed.
        /// </summary>
        private bool brokerSelected = false;
        /// <summary>
        /// Set to true by btnSyncData_Click once a sync has been started. It suppresses the sync
        /// warning in OKButton_Click.
        /// </summary>
        private bool mtmSynced = false;
        /// <summary>
        /// Set to true when the combo switches away from the stored brokerage. Closing then deletes
        /// every saved mapping for the source before posting the new set, so rows saved for the old
        /// brokerage do not remain.
        /// </summary>
        private bool deleteMappingsOnSave = false;
        SVModel.FundingSource selectedFundingSource = null;
        private int spaceTypeMappingCount;

        /// <summary>
        /// Binds the passed funding source, hides the brokerage panels until the brokerage list
        /// arrives, and starts the first call of the load chain. The Loaded handler and the Closing
        /// handler are attached at the end of the constructor.
        /// </summary>
        public FundingSourceWindow(SVModel.FundingSource fundingSource)
        {
            InitializeComponent();
            // All handlers cast DataContext back to FundingSource, so the bindings and the code
            // edit the caller's own object directly.
            DataContext = fundingSource;
            selectedFundingSource = fundingSource;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            stackPanelMTM.Visibility = stackPanelLOgisticare.Visibility = stackPanelSoutheastrans.Visibility = Visibility.Collapsed;

            // Subscribed once for the whole window. Both the AllowWebhooks update and the
            // ride-receipt setting updates report back through this handler.
            service2Proxy.UpdateSettingCompleted += new EventHandler<SVServiceReference2.UpdateSettingCompletedEventArgs>(service2Proxy_UpdateSettingCompleted);
            getCompaniesProxy.GetHICFAValuesCompleted += new EventHandler<CymeVel.SVServiceReference.GetHICFAValuesCompletedEventArgs>(getCompaniesProxy_GetHICFAValuesCompleted);
            // First link of the load chain. Its completion handler,
            // getCompaniesProxy_GetHICFAValuesCompleted, starts the time-zone request.
            getCompaniesProxy.GetHICFAValuesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);

            if (!string.IsNullOrEmpty(fundingSource.Brokerage))
            {
                // Records the brokerage as stored at open. cboBrokerage_SelectionChanged compares
                // this value against the new selection to decide whether the generic rows must be
                // cleared.
                currentBrokerage = string.Copy(fundingSource.Brokerage);
            }

            Loaded += new RoutedEventHandler(FundingSourceWindow_Loaded);

            this.Closed += new EventHandler(FundingSourceWindow_Closed);
            // Closing performs the mapping save, but it acts only when DialogResult is true, which
            // only OKButton_Click sets.
            this.Closing += new CancelEventHandler(FundingSourceWindow_Closing);
        }

        /// <summary>
        /// Fills the company combo and then requests time zones. The request at the end sits
        /// outside the if/else, so the chain continues even when the company load fails.
        /// </summary>
        private void getCompaniesProxy_GetHICFAValuesCompleted(object sender, CymeVel.SVServiceReference.GetHICFAValuesCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Selecting an item below raises cboCompanySelection_SelectionChanged, which
                // writes that item's RowId back into AddlCoRowId.
                cboCompanySelection.ItemsSource = e.Result;
                SVModel.FundingSource fs = (SVModel.FundingSource)this.DataContext;
                // A missing or empty AddlCoRowId selects the first returned company. Otherwise,
                // Single requires exactly one result whose RowId matches the stored id.
                if (!fs.AddlCoRowId.HasValue || fs.AddlCoRowId.Value.Equals(Guid.Empty))
                    cboCompanySelection.SelectedItem = e.Result[0];
                else
                {
                    cboCompanySelection.SelectedItem = e.Result.Where(x => { return x.RowId.Equals(fs.AddlCoRowId.Value); }).Single();
                }
            }

            // Next link of the load chain: time zones.
            getCompaniesProxy.GetTimeZonesCompleted += new EventHandler<CymeVel.SVServiceReference.GetTimeZonesCompletedEventArgs>(GetCompaniesProxy_GetTimeZonesCompleted);
            getCompaniesProxy.GetTimeZonesAsync();
        }

        /// <summary>
        /// Selects the source's own time zone if one is stored. Otherwise it selects the client's
        /// default zone, and if neither is set it leaves the combo unselected. Each match uses
        /// Single, so exactly one entry with that Id must exist. A selection here raises
        /// cboTimeZone_SelectionChanged, which sets currentTimeZoneId.
        /// </summary>
        private void GetCompaniesProxy_GetTimeZonesCompleted(object sender, CymeVel.SVServiceReference.GetTimeZonesCompletedEventArgs e)
        {
            cboTimeZone.ItemsSource = e.Result;
            string clientTimeZone = ((App)Application.Current).ClientData.TimeZoneId;
            SVModel.FundingSource fs = this.DataContext as SVModel.FundingSource;
            if (!string.IsNullOrEmpty(fs.TimeZoneId))
            {
                cboTimeZone.SelectedItem = e.Result.Where(x => { return x.Id == fs.TimeZoneId; }).Single();
            }
            else if (!string.IsNullOrEmpty(clientTimeZone))
            {
                cboTimeZone.SelectedItem = e.Result.Where(x => { return x.Id == clientTimeZone; }).Single();
            }

            // Next link of the load chain: provider ids, requested for the current client.
            getCompaniesProxy.GetAllMTMProviderIdsCompleted += new EventHandler<CymeVel.SVServiceReference.GetAllMTMProviderIdsCompletedEventArgs>(GetCompaniesProxy_GetAllMTMProviderIdsCompleted);
            getCompaniesProxy.GetAllMTMProviderIdsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);

        }

        /// <summary>
        /// Keeps the provider-id list only when the call succeeds. On error, AllMTMProviderIds
        /// keeps its empty initial list and the chain still moves on to the saved mappings.
        /// </summary>
        private void GetCompaniesProxy_GetAllMTMProviderIdsCompleted(object sender, CymeVel.SVServiceReference.GetAllMTMProviderIdsCompletedEventArgs e)
        {

            if (e.Error == null)
            {
                AllMTMProviderIds = e.Result.ToList();
            }

            SVModel.FundingSource fs = (SVModel.FundingSource)this.DataContext;
            getCompaniesProxy.GetSpaceTypeMappingsCompleted += new EventHandler<CymeVel.SVServiceReference.GetSpaceTypeMappingsCompletedEventArgs>(GetCompaniesProxy_GetSpaceTypeMappingsCompleted);
            // Requests the mappings already saved for this funding source. A new source's
            // FundingSourceId is passed as it stands.
            getCompaniesProxy.GetSpaceTypeMappingsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fs.FundingSourceId);
        }

        /// <summary>
        /// Sorts the saved mappings into the four per-brokerage collections by BrokerageSource,
        /// then requests the space types. A null result returns before that request, so the chain
        /// stops here and the brokerage list is never loaded.
        /// </summary>
        private void GetCompaniesProxy_GetSpaceTypeMappingsCompleted(object sender, CymeVel.SVServiceReference.GetSpaceTypeMappingsCompletedEventArgs e)
        {
            var mappings = new List<SVModel.NSpaceTypeMapping>();
            if (e.Result == null)
            {
                return;
            }
            else
            {
                mappings = e.Result.ToList();
            }

            // Each flag starts true when its collection is empty. A collection that already has
            // rows is cleared once, at the first saved row for that source, and the flag is then
            // set so that later rows append. Example: if mtmSpaceTypeMapping holds 3 rows and 2
            // MTM rows arrive, the 3 are dropped and the 2 remain.
            bool logisticareBrokerExists = logisticareSpaceTypeMappings.Count == 0;
            bool mtmBrokerExists = mtmSpaceTypeMapping.Count == 0;
            bool vectorcareBrokerExists = vectorcareSpacetypeMapping.Count == 0;
            bool otherBrokerExists = brokerSpaceTypeMapping.Count == 0;

            foreach (var mapping in mappings)
            {
                if (mapping.BrokerageSource == SourceTypeMapping.MTM)
                {
                    //existing mtm spacetype mappings on window load, clear the collection and reload it off existing mappings in the database
                    if (!mtmBrokerExists)
                    {
                        mtmSpaceTypeMapping.Clear();
                        mtmBrokerExists = true;
                    }
                    mtmSpaceTypeMapping.Add(new SpaceTypeMapping()
                    {
                        BrokerageSpaceType = mapping.BrokerageSpaceType,
                        BrokerageSpaceTypeDisplay = mapping.BrokerageSpaceType,
                        GalbevanSpaceType = mapping.GalbevanSpaceType
                    });
                }
                else if (mapping.BrokerageSource == SourceTypeMapping.LOGISTICARE)
                {
                    //existing logisticare spacetype mappings on window load, clear the collection and reload it off existing mappings in the database
                    if (!logisticareBrokerExists)
                    {
                        logisticareSpaceTypeMappings.Clear();
                        logisticareBrokerExists = true;
                    }
                    logisticareSpaceTypeMappings.Add(new SpaceTypeMapping()
                    {
                        BrokerageSpaceType = mapping.BrokerageSpaceType,
                        BrokerageSpaceTypeDisplay = mapping.BrokerageSpaceType,
                        GalbevanSpaceType = mapping.GalbevanSpaceType
                    });
                }
                else if (mapping.BrokerageSource == SourceTypeMapping.KAISER || mapping.BrokerageSource == SourceTypeMapping.VECTORCARE)
                {
                    //existing vectorcare spacetype mappings on window load, clear the collection and reload it off existing mappings in the database
                    if (!vectorcareBrokerExists)
                    {
                        vectorcareSpacetypeMapping.Clear();
                        vectorcareBrokerExists = true;
                    }
                    vectorcareSpacetypeMapping.Add(new SpaceTypeMapping()
                    {
                        BrokerageSpaceType = mapping.BrokerageSpaceType,
                        BrokerageSpaceTypeDisplay = mapping.BrokerageSpaceType,
                        GalbevanSpaceType = mapping.GalbevanSpaceType
                    });
                }
                else // other brokerage selected
                {
                    //existing broker spacetype mappings on window load, clear the collection and reload it off existing mappings in the database
                    if (!otherBrokerExists)
                    {
                        brokerSpaceTypeMapping.Clear();
                        otherBrokerExists = true;
                    }
                    brokerSpaceTypeMapping.Add(new SpaceTypeMapping()
                    {
                        BrokerageSpaceType = mapping.BrokerageSpaceType,
                        BrokerageSpaceTypeDisplay = mapping.BrokerageSpaceType,
                        GalbevanSpaceType = mapping.GalbevanSpaceType
                    });
                }
            }

            // Next link of the load chain: the list of the client's own space types.
            getCompaniesProxy.GetSpaceTypesCompleted += new EventHandler<CymeVel.SVServiceReference.GetSpaceTypesCompletedEventArgs>(GetCompaniesProxy_GetSpaceTypesCompleted);
            getCompaniesProxy.GetSpaceTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Adds an unmapped row for each enum entry that has no saved row yet. Rows that already
        /// exist keep their saved GalbevanSpaceType and only get their display text refreshed from
        /// the enum description. Afterwards it requests the brokerage list.
        /// </summary>
        private void GetCompaniesProxy_GetSpaceTypesCompleted(object sender, CymeVel.SVServiceReference.GetSpaceTypesCompletedEventArgs e)
        {
            #region Logisticare Spacetype Mappings

            // For this enum, rows are keyed on the enum value's string, and the description key is
            // used only for display. New rows start as "N/A", which the broker space-type handler
            // later replaces with the fallback type.
            foreach (var enumItem in EnumUtility.ToEnumDescriptionDictionary<LogisticareSpaceType>())
            {

                if (!logisticareSpaceTypeMappings.Any(t => t.BrokerageSpaceType.Equals(enumItem.Value.ToString())))
                {
                    var logisticareSpacetype = new SpaceTypeMapping()
                    {
                        BrokerageSpaceType = enumItem.Value.ToString(),
                        BrokerageSpaceTypeDisplay = enumItem.Key,
                        GalbevanSpaceType = "N/A"
                    };
                    logisticareSpaceTypeMappings.Add(logisticareSpacetype);
                }
                else
                {
                    logisticareSpaceTypeMappings.First(t => t.BrokerageSpaceType.Equals(enumItem.Value.ToString()))
                        .BrokerageSpaceTypeDisplay = enumItem.Key;
                }

            }

            #endregion

            // The Galbevan space-type list is taken from the server only once, on the first load.
            if (galbeVanSpaceTypes == null || galbeVanSpaceTypes.Count == 0)
            {
                // Only the first non-empty result is kept; later results are ignored because the
                // collection then has entries.
                galbeVanSpaceTypes = e.Result;
            }

            #region MTM Spacetype Mappings

            // Unlike the first enum, these rows are keyed on the description itself, so
            // BrokerageSpaceType and BrokerageSpaceTypeDisplay hold the same text.
            foreach (var enumItem in EnumUtility.ToEnumDescriptionDictionary<MtmSpaceType>())
            {
                // MTM rows are matched ignoring case and spaces, both when checking for existence
                // and in the display update below.
                if (!mtmSpaceTypeMapping.Any(t => t.BrokerageSpaceType.ToUpper().Trim().Equals(enumItem.Key.ToString().ToUpper().Trim())))
                {
                    var spacetype = new SpaceTypeMapping()
                    {
                        BrokerageSpaceType = enumItem.Key.ToString(),
                        BrokerageSpaceTypeDisplay = enumItem.Key,
                    };
                    // The three checks run in sequence and set a default for new rows only.
                    // Example: "Cane" gets AMB, and "Wheelchair-Electric" matches the second list
                    // and gets WCH. A key that matches no list leaves GalbevanSpaceType null; the
                    // broker handler later fills that null with the fallback type.
                    if (enumItem.Key == "Ambulatory" || enumItem.Key == "Cane" || enumItem.Key == "Crutches" || enumItem.Key == "Walker")
                    {
                        spacetype.GalbevanSpaceType = "AMB";
                    }
                    if (enumItem.Key == "Wheel Chair" || enumItem.Key == "Geri Chair" || enumItem.Key == "Wheelchair-Electric" || enumItem.Key == "Scooter" || enumItem.Key.ToLower().Contains("wheelchair"))
                    {
                        spacetype.GalbevanSpaceType = "WCH";
                    }
                    if (enumItem.Key == "Stretcher" || enumItem.Key == "Ambulance")
                    {
                        spacetype.GalbevanSpaceType = "STR";
                    }
                    mtmSpaceTypeMapping.Add(spacetype);
                }
                else
                {
                    mtmSpaceTypeMapping.First(t => t.BrokerageSpaceType.ToUpper().Trim().Equals(enumItem.Key.ToString().ToUpper().Trim())).BrokerageSpaceTypeDisplay = enumItem.Key;
                }

            }

            #endregion

            #region Vectorcare/Kaiser Spacetype Mappings

            // Keyed on the description, with exact case when checking for an existing row. The
            // defaults compare upper-cased and trimmed text, so "Wheelchair" and "WC" both get
            // WCH.
            foreach (var enumItem in EnumUtility.ToEnumDescriptionDictionary<EnumVectorcareSpacetype>())
            {
                if (!vectorcareSpacetypeMapping.Any(t => t.BrokerageSpaceType.Equals(enumItem.Key.ToString())))
                {
                    var spacetype = new SpaceTypeMapping()
                    {
                        BrokerageSpaceType = enumItem.Key.ToString(),
                        BrokerageSpaceTypeDisplay = enumItem.Key
                    };
                    if (enumItem.Key.ToUpper().Trim() == "AMBULATORY VAN")
                    {
                        spacetype.GalbevanSpaceType = "AMB";
                    }
                    if (enumItem.Key.ToUpper().Trim() == "WC" || enumItem.Key.ToUpper().Trim() == "WHEELCHAIR")
                    {
                        spacetype.GalbevanSpaceType = "WCH";
                    }
                    vectorcareSpacetypeMapping.Add(spacetype);
                }
                else
                {
                    vectorcareSpacetypeMapping.First(t => t.BrokerageSpaceType.Equals(enumItem.Key.ToString()))
                        .BrokerageSpaceTypeDisplay = enumItem.Key;
                }
            }

            #endregion

            // Removing a handler that is not attached leaves the event unchanged. This keeps the
            // broker handler from being attached twice when the brokerage-list handler adds it
            // again.
            try
            {
                getCompaniesProxy.GetBrokerageSpaceTypesForSelectedBrokerCompleted -= new EventHandler<SVServiceReference.GetBrokerageSpaceTypesForSelectedBrokerCompletedEventArgs>(Proxy_GetBrokerageSpaceTypesForSelectedBrokerCompleted);
            }
            catch { }
            // Next link of the load chain: brokerage names together with their requires-ID-scan
            // flags.
            getCompaniesProxy.GetRequiresIdScanFromBrokeragesCompleted += new EventHandler<CymeVel.SVServiceReference.GetRequiresIdScanFromBrokeragesCompletedEventArgs>(GetCompaniesProxy_GetRequiresIdScanFromBrokeragesCompleted);
            getCompaniesProxy.GetRequiresIdScanFromBrokeragesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            

        }

        /// <summary>
        /// Rebuilds the brokerage combo with "(none selected)" at index 0, followed by one entry
        /// per server brokerage. It then restores the stored brokerage, shows that brokerage's
        /// panel, and requests its space types. If the source has no brokerage, it resets the
        /// brokerage-related state instead.
        /// </summary>
        private void GetCompaniesProxy_GetRequiresIdScanFromBrokeragesCompleted(object sender, CymeVel.SVServiceReference.GetRequiresIdScanFromBrokeragesCompletedEventArgs e)
        {
            var dictindex = new Dictionary<string, int>();
            var dictIdScan = new Dictionary<string, bool>();
            cboBrokerage.Items.Clear();
            // Index 0 is taken by "(none selected)", so the first server entry is numbered 1.
            var index = 1;
            var item = new ComboBoxItem()
            {
                Content = "(none selected)",
            };
            cboBrokerage.Items.Add(item);

            // If the call fails, only "(none selected)" is added, and dictRequiresIdScan becomes
            // an empty dictionary.
            if (e.Error == null)
            {
                foreach (var keyVal in e.Result)
                {
                    item = new ComboBoxItem()
                    {
                        Content = keyVal.Key
                    };

                    cboBrokerage.Items.Add(item);
                    // Dictionary.Add throws ArgumentException on a repeated key, so the server
                    // list is expected to hold each brokerage name once.
                    dictindex.Add(keyVal.Key, index++);
                    dictIdScan.Add(keyVal.Key, keyVal.Value);

                }
            }
            dictRequiresIdScan = dictIdScan;
            SVModel.FundingSource fs = (SVModel.FundingSource)this.DataContext;
            if (!string.IsNullOrEmpty(fs.Brokerage))
            {
                // Stored brokerages are looked up by their combo position. Index 0 is "(none
                // selected)", so the first server entry is at 1. A brokerage missing from the
                // server list leaves the selection as is.
                if (dictindex.TryGetValue(fs.Brokerage, out int brokerageIndex))
                    cboBrokerage.SelectedIndex = brokerageIndex;
                // The indexer throws KeyNotFoundException for a brokerage that is not in the list.
                // The empty catch then leaves RequiresIdScan as it was loaded.
                try
                {
                    fs.RequiresIdScan = dictRequiresIdScan[fs.Brokerage];
                }
                catch { }
                // All brokerage panels are hidden first, so that exactly one of the branches below
                // decides which panel is shown.
                stackPanelLOgisticare.Visibility = stackPanelSoutheastrans.Visibility =
                    stackPanelMTM.Visibility = stackPanelMAS.Visibility = stackPanelKaiser.Visibility =
                    stackPanelMediTrans.Visibility = stackPanelTrapeze.Visibility =
                    stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;
                // For this brokerage, UseATMSNewApi selects one of three radio buttons: 0 checks
                // btnOld, 1 checks btnNew, and 2 checks btnCirc. Only mode 2 enables
                // chkRideReceipt and reads its stored value. A value outside 0 to 2 leaves all
                // three radios as they were.
                if (fs.Brokerage.Equals("Logisticare"))
                {
                    stackPanelLOgisticare.Visibility = Visibility.Visible;
                    
                    chkRideReceipt.IsChecked = false;
                    chkRideReceipt.IsEnabled = false;

                    switch (fs.UseATMSNewApi)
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

                            chkRideReceipt.IsEnabled = true;
                            chkRideReceipt.IsChecked = CheckRideReceiptSetting();
                            break;
                    }
                    // The legacy panel appears only in mode 0. Example: mode 2 is greater than 0,
                    // so the panel is collapsed.
                    stackPanelLogisticareLegacy.Visibility = fs.UseATMSNewApi > 0 ? Visibility.Collapsed : Visibility.Visible;
                }
                else if (fs.Brokerage.Equals("Southeastrans"))
                {
                    stackPanelSoutheastrans.Visibility = Visibility.Visible;
                    // Brokerages without an API-mode choice are forced to mode 0.
                    fs.UseATMSNewApi = (byte)0;
                }

                else if (fs.Brokerage.Equals("MTM"))
                {
                    stackPanelMTM.Visibility = Visibility.Visible;
                    // Only modes 0 and 1 exist for MTM. Any other value leaves both radios
                    // untouched.
                    switch (fs.UseATMSNewApi)
                    {
                        case 0:
                            btnOldMtm.IsChecked = true;
                            btnNewMtm.IsChecked = false;
                            break;
                        case 1:
                            btnNewMtm.IsChecked = true;
                            btnOldMtm.IsChecked = false;
                            break;
                    }
                }
                else if (fs.Brokerage.Equals("MAS"))
                {
                    stackPanelMAS.Visibility = Visibility.Visible;
                    fs.UseATMSNewApi = (byte)0;
                }
                else if (fs.Brokerage.Equals("Kaiser", StringComparison.OrdinalIgnoreCase))
                {
                    txtKaiserAPISettings.Text = "KAISER API Settings";
                    stackPanelKaiser.Visibility = Visibility.Visible;
                    fs.UseATMSNewApi = (byte)0;
                }
                else if (fs.Brokerage.Equals("Vectorcare", StringComparison.OrdinalIgnoreCase))
                {
                    txtKaiserAPISettings.Text = "VECTORCARE API Settings";
                    stackPanelKaiser.Visibility = Visibility.Visible;
                    fs.UseATMSNewApi = (byte)0;
                }
                else if (fs.Brokerage.Equals("MediTransLA"))
                {
                    stackPanelMediTrans.Visibility = Visibility.Visible;
                    fs.UseATMSNewApi = (byte)0;
                }
                else if (fs.Brokerage.Equals("Trapeze"))
                {
                    stackPanelTrapeze.Visibility = Visibility.Visible;
                    fs.UseATMSNewApi = (byte)0;
                }
                else
                {
                    // Generic brokerage with a signed agreement: the loop finds the combo position
                    // by matching the item text. brokerSelected is set before chkGrantAccess is
                    // checked, so the Checked handler returns without prompting. Both the combo
                    // and the grant box are then locked.
                    string brokerName = "";
                    for (int i = 0; i < cboBrokerage.Items.Count; i++)
                    {
                        brokerName = ((ComboBoxItem)cboBrokerage.Items[i]).Content.ToString();
                        if (fs.Brokerage.Equals(brokerName))
                        {
                            cboBrokerage.SelectedIndex = i;
                            break;
                        }
                    }
                    brokerSelected = true;
                    stackPanelDataSharingAgreement.Visibility = Visibility.Visible;
                    chkGrantAccess.IsChecked = true;
                    chkGrantAccess.IsEnabled = false;
                    cboBrokerage.IsEnabled = false;
                    stackPanelActive.Visibility = Visibility.Visible;
                    // Rebuilds the grant message from the stored DsaSignedBy and DsaSignedDate
                    // values, not from the current user or the current time.
                    tbDSAMessage.Text = $"{fs.DsaSignedBy} granted API access to {fs.Brokerage} on {fs.DsaSignedDate.ToShortDateString()} {fs.DsaSignedDate.ToShortTimeString()}";
                }

                // Get Brokerage Space Types
                getCompaniesProxy.GetBrokerageSpaceTypesForSelectedBrokerCompleted += new EventHandler<SVServiceReference.GetBrokerageSpaceTypesForSelectedBrokerCompletedEventArgs>(Proxy_GetBrokerageSpaceTypesForSelectedBrokerCompleted);
                // Requests the stored brokerage's space types. The completion handler fills the
                // collection chosen by currentBrokerage and draws the rows.
                getCompaniesProxy.GetBrokerageSpaceTypesForSelectedBrokerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fs.Brokerage);
            }
            else
            {
                // Setting index 0 raises cboBrokerage_SelectionChanged with "(none selected)",
                // which clears Brokerage and also issues its own space-type request.
                cboBrokerage.SelectedIndex = 0;
                stackPanelLogisticareLegacy.Visibility = Visibility.Collapsed;
                btnNew.IsChecked = true;
                fs.UseATMSNewApi = (byte)0;
                brokerSelected = false;
                fs.RequiresIdScan = false;
                allBrokerageSpaceTypes.Clear();
            }
        }

        /// <summary>
        /// Chooses the collection to show from currentBrokerage, fills every row still unmapped
        /// with a fallback space type, and redraws the mapping panel. A failed call changes
        /// nothing, but the cursor is always reset.
        /// </summary>
        private void Proxy_GetBrokerageSpaceTypesForSelectedBrokerCompleted(object sender, CymeVel.SVServiceReference.GetBrokerageSpaceTypesForSelectedBrokerCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;

            // Fallback search order: first a space type named AMB, then one whose
            // PrimitiveSpaceType is AMB, and finally the first entry whose name is not "[BRK]".
            // All comparisons ignore case.
            NSpaceType AMBspaceType = ((App)Application.Current).SpaceTypes
                .Where(s => s.SpaceType.Equals("AMB", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();


            NSpaceType BrkSpaceTypes = ((App)Application.Current).SpaceTypes
                .Where(s => !s.SpaceType.Equals("[BRK]", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            if (AMBspaceType == null)
            {
                AMBspaceType = ((App)Application.Current).SpaceTypes.Where(s => s.PrimitiveSpaceType.Equals("AMB", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            }

            if (AMBspaceType == null)
            {
                AMBspaceType = BrkSpaceTypes;
            }

            if (e.Error != null)
            {

            }
            else
            {
                //First we get the collection binding to the UI.
                ObservableCollection<SpaceTypeMapping> spaceTypeMapping;
                // The comparison uses upper-cased, trimmed text. Example: "Vectorcare" becomes
                // "VECTORCARE" and selects the shared vectorcare collection.
                if (currentBrokerage.ToUpper().Trim().Equals("LOGISTICARE"))
                {
                    spaceTypeMapping = logisticareSpaceTypeMappings;
                }
                else if (currentBrokerage.ToUpper().Trim().Equals("MTM"))
                {
                    spaceTypeMapping = mtmSpaceTypeMapping;
                }
                else if (currentBrokerage.ToUpper().Trim().Equals("KAISER") || currentBrokerage.ToUpper().Trim().Equals("VECTORCARE"))
                {
                    spaceTypeMapping = vectorcareSpacetypeMapping;
                }
                else
                {
                    // The server list is merged in only when it is longer than the current generic
                    // rows. Example: with 2 saved rows and 5 server types, 3 rows are added and
                    // the 2 existing rows are relabelled. If the server returns 2 types or fewer,
                    // the existing rows are shown as they are.
                    if (brokerSpaceTypeMapping.Count < e.Result.Count()) //This is if a broker is selected and fully partners with a brokerage. We do not need to combine two existing collections.
                    {
                        allBrokerageSpaceTypes = e.Result.ToList();
                        foreach (var eachBroker in allBrokerageSpaceTypes)
                        {
                            if (!brokerSpaceTypeMapping.Any(t => t.BrokerageSpaceType.Equals(eachBroker.SpaceType.ToString())))
                            {
                                var spacetypeMapping = new SpaceTypeMapping()
                                {
                                    BrokerageSpaceType = eachBroker.SpaceType.ToString(),
                                    BrokerageSpaceTypeDisplay = eachBroker.SpaceType
                                };

                                brokerSpaceTypeMapping.Add(spacetypeMapping);
                            }
                            else
                            {
                                brokerSpaceTypeMapping.First(tabItemATMS => tabItemATMS.BrokerageSpaceType.Equals(eachBroker.SpaceType.ToString())).BrokerageSpaceTypeDisplay = eachBroker.SpaceType;
                            }
                        }
                        spaceTypeMapping = brokerSpaceTypeMapping;
                    }
                    else
                    {
                        spaceTypeMapping = brokerSpaceTypeMapping;
                    }
                }

                // Rows whose value is null, empty or "N/A" get the fallback name. As a result, no
                // row shows "N/A" after a load unless the user picks it afterwards.
                foreach (SpaceTypeMapping galbeVanProviderSpaceType in spaceTypeMapping)
                {
                    if (string.IsNullOrEmpty(galbeVanProviderSpaceType.GalbevanSpaceType) ||
                        galbeVanProviderSpaceType.GalbevanSpaceType
                            .Equals("N/A", StringComparison.InvariantCultureIgnoreCase))
                    {
                        galbeVanProviderSpaceType.GalbevanSpaceType = AMBspaceType.SpaceType;
                    }

                }

                // "N/A" is placed first in every combo so that a user can unmap a row; rows left
                // at "N/A" are skipped on save.
                var galbevanSpacetypes = galbeVanSpaceTypes.Select(t => t.SpaceType).ToList();
                galbevanSpacetypes.Insert(0, "N/A");
                BindSpaceTypeMappingControls(pnlSpaceTypeMappings, spaceTypeMapping, galbevanSpacetypes);
            }
        }

        /// <summary>
        /// Runs when the window closes, but acts only if OK set DialogResult to true. It copies the
        /// violation set and collects the mapped rows of the collection for the stored brokerage,
        /// leaving out "N/A" rows. For MTM, it registers or revokes the API key, and for an
        /// existing source it replaces the saved mappings on the server.
        /// </summary>
        private void FundingSourceWindow_Closing(object sender, CancelEventArgs e)
        {
            if (this.DialogResult.HasValue && this.DialogResult.Value)
            {

                FundingSource myFundingSource = (SVModel.FundingSource)this.DataContext;
                myFundingSource.ViolationSetId = ucViolationSet.SelectedViolationSetId;

                // Setting Cancel keeps the window open. The steps below still run during this same
                // Closing call.
                if (myFundingSource.ImportReturnTripDoNotAllowWillCall && !myFundingSource.ImportReturnTripTimeOffsetFromAppt.HasValue)
                {
                    MessageBox.Show("You must specify the return trip time from appointment if Will Calls are not allowed.");
                    e.Cancel = true;
                }

                //build collection
                var mappings = new ObservableCollection<NSpaceTypeMapping>();

                // The enum's ToString gives the member name, such as "LOGISTICARE", which is
                // compared with the upper-cased and trimmed brokerage.
                if (myFundingSource.Brokerage.ToUpper().Trim()
                    .Equals(SourceTypeMapping.LOGISTICARE.ToString()))
                {
                    foreach (var item in logisticareSpaceTypeMappings)
                    {
                        if (!item.GalbevanSpaceType.Equals("N/A"))
                        {
                            mappings.Add(new NSpaceTypeMapping()
                            {
                                BrokerageSource = SourceTypeMapping.LOGISTICARE,
                                OtherBrokerageSource = string.Empty,
                                BrokerageSpaceType = item.BrokerageSpaceType,
                                GalbevanSpaceType = item.GalbevanSpaceType,
                                FundingSourceId = myFundingSource.FundingSourceId
                            });
                        }
                    }
                }
                else if (myFundingSource.Brokerage.ToUpper().Trim()
                    .Equals(SourceTypeMapping.MTM.ToString()))
                {
                    foreach (var item in mtmSpaceTypeMapping)
                    {
                        // MTM rows also skip a null value, in addition to "N/A".
                        if (item.GalbevanSpaceType != null && !item.GalbevanSpaceType.Equals("N/A"))
                        {
                            mappings.Add(new NSpaceTypeMapping()
                            {
                                BrokerageSource = SourceTypeMapping.MTM,
                                OtherBrokerageSource = string.Empty,
                                BrokerageSpaceType = item.BrokerageSpaceType,
                                GalbevanSpaceType = item.GalbevanSpaceType,
                                FundingSourceId = myFundingSource.FundingSourceId
                            });
                        }
                    }
                }
                else if (myFundingSource.Brokerage.ToUpper().Trim().Equals(SourceTypeMapping.KAISER.ToString())
                         ||
                         myFundingSource.Brokerage.ToUpper().Trim()
                             .Equals(SourceTypeMapping.VECTORCARE.ToString()))
                {
                    foreach (var item in vectorcareSpacetypeMapping)
                    {
                        if (!item.GalbevanSpaceType.Equals("N/A"))
                        {
                            // The saved source follows the brokerage string at close: KAISER when
                            // it matches that name, VECTORCARE otherwise.
                            mappings.Add(new NSpaceTypeMapping()
                            {
                                BrokerageSource = myFundingSource.Brokerage.ToUpper().Trim()
                                    .Equals(SourceTypeMapping.KAISER.ToString())
                                    ? SourceTypeMapping.KAISER
                                    : SourceTypeMapping.VECTORCARE,
                                OtherBrokerageSource = string.Empty,
                                BrokerageSpaceType = item.BrokerageSpaceType,
                                GalbevanSpaceType = item.GalbevanSpaceType,
                                FundingSourceId = myFundingSource.FundingSourceId
                            });
                        }
                    }
                }
                else
                {
                    foreach (var item in brokerSpaceTypeMapping)
                    {
                        if (!item.GalbevanSpaceType.Equals("N/A"))
                        {
                            // Generic rows are saved as OTHER, with the brokerage name kept in
                            // OtherBrokerageSource so the rows can be told apart by broker.
                            mappings.Add(new NSpaceTypeMapping()
                            {
                                BrokerageSource = SourceTypeMapping.OTHER,
                                OtherBrokerageSource = myFundingSource.Brokerage,
                                BrokerageSpaceType = item.BrokerageSpaceType,
                                GalbevanSpaceType = item.GalbevanSpaceType,
                                FundingSourceId = myFundingSource.FundingSourceId
                            });
                        }
                    }
                }

                var svClient = ((App)Application.Current).GetSVServiceClient();
                // This comparison is exact and case-sensitive, unlike the upper-cased branch
                // selection above.
                if (myFundingSource.Brokerage == "MTM")
                {
                    if (myFundingSource.UseATMSNewApi == 1)
                    {
                        try
                        {
                            // For the MTM API mode, every MTM row needs a real space type.
                            // Closing is stopped so the rows can be mapped before saving.
                            if (mtmSpaceTypeMapping.Any(a => a.GalbevanSpaceType == "N/A"))
                            {
                                MessageBox.Show("Please map all Space Types");
                                e.Cancel = true;
                                return;
                            }
                            // Only rows whose chosen name exists in the application's SpaceTypes
                            // list are sent. The filtered list also replaces the one saved below.
                            var mtmMappings = new List<NSpaceTypeMapping>();
                            foreach (NSpaceTypeMapping mapping in mappings)
                            {
                                var check = ((App)Application.Current).SpaceTypes
                                    .Where(t => t.SpaceType.Equals(mapping.GalbevanSpaceType)).FirstOrDefault();
                                if (check != null)
                                {
                                    mtmMappings.Add(mapping);
                                }
                            }
                            mappings = CollectionUtils.ToObservableCollection(mtmMappings);
                            // Registers EDIProviderPayerId as the MTM API key for this source.
                            // Then it creates billing items for each distinct mapped type; for
                            // example, rows mapped to AMB, AMB and WCH yield two items.
                            svClient.AddUpdateMtmBrokerageApiKey(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, BrokerageType.MTM, myFundingSource.FundingSourceId, myFundingSource.EDIProviderPayerId);
                            svClient.AddApiImportAdjustmentFundingSourceBillingItems(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myFundingSource.FundingSourceId, mappings.Select(s => s.GalbevanSpaceType).Distinct().ToObservableCollection(), ((App)Application.Current).Username);
                        }
                        catch { }

                    }
                    else if (myFundingSource.UseATMSNewApi == 0)
                    {
                        // Mode 0 removes any MTM API key held for this source.
                        svClient.RevokeBrokerAPIKey(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, BrokerageType.MTM, myFundingSource.FundingSourceId);
                    }
                }

                // A FundingSourceId of 0 skips the save, so only sources that already have an id
                // get their mappings stored here.
                if (myFundingSource.FundingSourceId != 0)
                {
                    // The delete runs synchronously before the asynchronous update is started, so
                    // the old rows are removed before the new set is sent.
                    if (deleteMappingsOnSave)
                        svClient.DeleteAllSpaceTypeMappingsForFundingSource(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myFundingSource.FundingSourceId);
                    svClient.UpdateSpaceTypeMappingsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, mappings, myFundingSource.FundingSourceId);
                }

            }
        }


        /// <summary>
        /// Sets the controls that come from the stored values: the distance-charge radio, the
        /// import-time checkboxes, the violation set, the ModivCare panel, the start date, and the
        /// payee/brokerage state. It runs once the window is loaded, which can happen before the
        /// load chain has finished.
        /// </summary>
        private void FundingSourceWindow_Loaded(object sender, RoutedEventArgs e)
        {
            #region Distance Charge Code
            var fundingSource = (SVModel.FundingSource)this.DataContext;

            // Checking a radio raises its Checked handler, which writes the same mode back into
            // DistChargeCalcMode.
            switch (fundingSource.DistChargeCalcMode)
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

            // The Estimated radio is hidden unless it is the stored mode, so a source without that
            // mode cannot be switched to Estimated.
            if (!radioEstimated.IsChecked.GetValueOrDefault())
            {
                radioEstimated.Visibility = System.Windows.Visibility.Collapsed;
            }

            
            // An ImportPickupTimeOffset of -1 with ImportCalcPickupTime false means "use the file
            // time". Checking that box raises its Checked handler, which writes -1 again and
            // unchecks the calc-pickup box.
            if (fundingSource.ImportPickupTimeOffset == -1
                && fundingSource.ImportCalcPickupTime == false)
            {
                _checkBoxImportApptReqTimeUseFileTime.IsChecked = true;
                _textBoxImportOffset.IsEnabled = false;
            }
            else if (fundingSource.ImportCalcPickupTime == false)
            {
                _checkBoxImportApptReqTimeUseFileTime.IsChecked = false;
                _textBoxImportOffset.IsEnabled = true;
            }
            else
            {
                _textBoxImportOffset.IsEnabled = false;
            }

            #endregion

            ucViolationSet.SelectedViolationSetId = fundingSource.ViolationSetId;
            ucViolationSet.DspMode = User_Controls.UserControlViolationSet.DisplayMode.Dynamic;

            // Reads the mode-2 radio as it stands at load time. The shared ride-receipt checkbox
            // is shown only when the client's ride-receipt setting exists, and its tooltip is
            // taken from that setting's description.
            if (btnCirc.IsChecked.Value)
            {
                pnlModivCare.Visibility = Visibility.Visible;
                var setting = GetRideReceiptSetting();
                if (setting != null)
                {
                    chkRideReceipt.ToolTip = setting.Description;
                    chkRideReceipt.IsEnabled = true;
                    chkRideReceipt.IsChecked = CheckRideReceiptSetting();
                }
                else
                    chkRideReceipt.Visibility = Visibility.Collapsed;
            }

            // A date equal to DateTime.MinValue's date counts as "no stored start date", and in
            // that case the picker is left empty.
            if (((App)Application.Current).ModivCareStartDate.Date != DateTime.MinValue.Date)
            {
                dpCircStart.SelectedDate = ((App)Application.Current).ModivCareStartDate;
            }

            if (btnCirc.IsChecked.Value)
            {
                stackPanelLogisticareApiKey.Visibility = Visibility.Visible;
            }

            if (!((App)Application.Current).ClientData.IsProximityAlertsEnabled)
            {
                chkAllowProximityAlerts.Visibility = Visibility.Collapsed;
            }

            // A source cannot be both a payee and a brokerage. With a brokerage set, the payee
            // flag is cleared and locked; a payee without a brokerage hides the ATMS tab.
            if (fundingSource.IsPayee && !string.IsNullOrEmpty(fundingSource.Brokerage))
            {
                MessageBox.Show("The funding source cannot be both a payee and a brokerage.  Please select one or the other.",
                     "Funding Source Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else if (!string.IsNullOrEmpty(fundingSource.Brokerage))
            {
                this.chkIsPayee.IsChecked = false;
                fundingSource.IsPayee = false;
                this.chkIsPayee.IsEnabled = false;
            }
            else if (fundingSource.IsPayee)
            {
                this.chkIsPayee.IsChecked = true;
                tabItemATMS.Visibility = Visibility.Collapsed;
            }

            this.chkBarcodeScanRequiredForTrip.IsChecked = fundingSource.RequiresIdScan;

        }

        /// <summary>
        /// Clears the panel and adds the two header parts: a titled border, and a grid whose left
        /// and right stack panels act as the broker and Galbevan column headings.
        /// </summary>
        private void CreateBrokerageFundingSourceStackPanel(StackPanel panel)
        {
            panel.Children.Clear();

            var headerBorder = new System.Windows.Controls.Border
            {
                Background = Brushes.Gray,
                BorderThickness = new Thickness(1),
                Padding = new Thickness(5)
            };
            var titleTextblock = new TextBlock
            {
                Text = "Space Type Mapping",
                FontSize = 15,
                FontWeight = FontWeights.Medium,
                FontStyle = FontStyles.Italic,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            headerBorder.Child = titleTextblock;

            //left part
            var leftHeaderSp = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Left
            };

            var leftHeaderText = new TextBlock
            {
                Text = " Broker Space Type",
                Foreground = Brushes.Black,
                FontWeight = FontWeights.DemiBold
            };
            leftHeaderSp.Children.Add(leftHeaderText);

            //right part
            var rightHeaderSp = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right
            };

            var rightHeaderText = new TextBlock
            {
                Text = " Galbevan Space Type",
                Foreground = Brushes.Black,
                FontWeight = FontWeights.DemiBold
            };
            rightHeaderSp.Children.Add(rightHeaderText);

            var headerBodyBorder = new System.Windows.Controls.Border();
            // Both header stack panels sit in the same grid cell. Their left and right alignment
            // alone places them as two columns.
            var g = new System.Windows.Controls.Grid
            {
                Margin = new Thickness(5)
            };
            g.Children.Add(leftHeaderSp);
            g.Children.Add(rightHeaderSp);

            headerBodyBorder.Child = g;

            panel.Children.Add(headerBorder);
            panel.Children.Add(headerBodyBorder);
        }

        /// <summary>
        /// Rebuilds the whole mapping panel from scratch, adding one row per mapping. Each row's
        /// combo keeps its mapping in Tag, so Cbo_SelectionChanged writes the choice straight into
        /// the collection that Closing later reads.
        /// </summary>
        private void BindSpaceTypeMappingControls(StackPanel mappingParent, ObservableCollection<SpaceTypeMapping> spaceTypeMappings, IEnumerable<string> galbevanSpaceTypes)
        {
            spaceTypeMappingCount = spaceTypeMappings.Count;
            int counter = 0;

            //header
            CreateBrokerageFundingSourceStackPanel(mappingParent);

            foreach (var mapping in spaceTypeMappings)
            {
                // Rows alternate shades: counter 0 is DimGray, 1 is Gray, 2 is DimGray again, and
                // so on.
                var bgColor = (counter % 2 == 0) ? Brushes.DimGray : Brushes.Gray;
                var border = new System.Windows.Controls.Border { Background = bgColor };
                var grid = new Grid
                {
                    Margin = new Thickness(5)
                };
                border.Child = grid;


                //left part (Brokerage Spacetype)
                var leftSp = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    HorizontalAlignment = HorizontalAlignment.Left
                };
                grid.Children.Add(leftSp);

                var leftText = new TextBlock
                {
                    Foreground = Brushes.White,
                    FontWeight = FontWeights.DemiBold,
                    Text = mapping.BrokerageSpaceTypeDisplay
                };
                leftSp.Children.Add(leftText);

              

                //right part(Galbevan Spacetype)
                var rightSp = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    HorizontalAlignment = HorizontalAlignment.Right
                };
                grid.Children.Add(rightSp);

                var cbo = new ComboBox
                {
                    MinWidth = 100,
                };
                rightSp.Children.Add(cbo);

                cbo.ItemsSource = galbevanSpaceTypes;
                cbo.Tag = mapping;
                // The stored value is selected before the handler is attached, so this initial
                // selection does not trigger a write. A value that is not in the list shows an
                // empty combo.
                cbo.SelectedItem = mapping.GalbevanSpaceType;
                cbo.SelectionChanged += Cbo_SelectionChanged;

                mappingParent.Children.Add(border);

                counter++;
            }
        }

        /// <summary>
        /// Copies the newly selected name into the mapping held in the combo's Tag. That object is
        /// the same one held in the bound collection, so no separate save step is needed.
        /// </summary>
        private void Cbo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            var selectedItem = Convert.ToString(e.AddedItems[0]);
            var mapping = (SpaceTypeMapping)comboBox.Tag;
            mapping.GalbevanSpaceType = selectedItem;
        }

        private void FundingSourceWindow_Closed(object sender, EventArgs e)
        {
           
        }

        private void DisplayProviderIdErrorMessageBox(string providerId)
        {
            MessageBox.Show(string.Format("The selected provider Id '{0}' is not unique.", providerId), "Provider Id is not unique", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Blocks on StartSession's result and shows an error message when the key is rejected.
        /// OKButton_Click runs this on a pool thread through Task.Run and waits for it.
        /// </summary>
        private bool TestMASAPIKey(string apiKey)
        {
            MASAPITool tool = new MASAPITool();
            if (!tool.StartSession(apiKey).Result)
            {
                MessageBox.Show("Invalid MAS API Key.", "Error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the inputs in a fixed order, and each failure returns without setting
        /// DialogResult, so the window stays open. The checks cover: a blank or duplicate name,
        /// whether an in-use source may be marked inactive, the facility-id length, the MTM sync
        /// and provider id, the MAS key, and the payee/brokerage conflict. Only a pass through all
        /// of them sets DialogResult, which closes the window.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            SVModel.FundingSource myFundingSource = (SVModel.FundingSource)this.DataContext;

            // Trims the name in place on the bound object before any check. The selected time zone
            // is copied even if a later check fails.
            myFundingSource.Name = myFundingSource.Name.Trim();
            myFundingSource.TimeZoneId = this.currentTimeZoneId;
            if (String.IsNullOrWhiteSpace(myFundingSource.Name))
            {
                MessageBox.Show("The funding source name cannot be blank!", "Invalid Funding Source Name", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Compares the trimmed names ignoring case, excluding the source being edited.
            // Example: " Acme " clashes with a different source named "acme".
            if (((App)Application.Current).FundingSourceList.Where(f => f.Name.Trim().Equals(myFundingSource.Name.Trim(), StringComparison.InvariantCultureIgnoreCase) &&
                f.FundingSourceId != myFundingSource.FundingSourceId).FirstOrDefault() != null)
            {
                MessageBox.Show("The funding source name must be unique!", "Invalid Funding Source Name", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (this.chkInactive.IsChecked.HasValue)
            {
                if (this.chkInactive.IsChecked.Value == true)
                {
                    // A synchronous server call that returns a description of what still uses the
                    // source. Any non-empty text blocks the inactive flag and unchecks the box.
                    string connectedFields =
                        ((App)Application.Current).GetSVServiceClient()
                            .CheckIfFundingSourceIsBeingUsed(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                            myFundingSource.FundingSourceId);
                    if (!string.IsNullOrEmpty(connectedFields))
                    {
                        MessageBox.Show(string.Format("Unable to mark funding source as inactive.  {0}", connectedFields),
                            "Funding Source in Use",
                            MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        this.chkInactive.IsChecked = false;
                        return;
                    }
                }
            }

            if (!string.IsNullOrEmpty(this.txtVectorcareFacilityId.Text) && this.txtVectorcareFacilityId.Text.Length > 50)
            {
                MessageBox.Show("The Vectorcare Facility Id cannot exceed 50 characters", "Vectorcare Facility Id", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (myFundingSource.Brokerage.Equals("MTM", StringComparison.InvariantCultureIgnoreCase))
            {
                // The warning is shown only in API mode, while isOldMTM is still true, and before
                // any sync has started. Pressing Cancel returns; pressing OK carries on with the
                // remaining checks.
                if (myFundingSource.UseATMSNewApi == 1 && isOldMTM == true && mtmSynced == false)
                {
                    if (MessageBox.Show("You must click the \"Sync Data\" button to bring over existing trips for the MTM API.\r\n\r\nIf you have trips, press cancel and make sure you Sync your Trips to be certain the API is activated correctly.\r\n\r\nIf you do not have any trips, you can press OK and save the funding source.", "Sync Data", MessageBoxButton.OKCancel, MessageBoxImage.Warning).Equals(MessageBoxResult.Cancel))
                    {
                        return;
                    }
                }
                //Ensuring Provider Id is unique
                if (AllMTMProviderIds.Count > 0)
                {
                    var existingMapping = AllMTMProviderIds.Where(m => m.APIKey.Equals(this.txtMTMProviderId.Text, StringComparison.OrdinalIgnoreCase)).ToList();

                    if (existingMapping.Any())
                    {
                        foreach (var apiBrokerageMapping in existingMapping)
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
                    else if (((App)Application.Current).FundingSourceList.FirstOrDefault(f => f.EDIProviderPayerId.Equals(this.txtMTMProviderId.Text, StringComparison.OrdinalIgnoreCase) && f.FundingSourceId != myFundingSource.FundingSourceId) != null)
                    {
                        DisplayProviderIdErrorMessageBox(this.txtMTMProviderId.Text);
                        return;
                    }
                }
            }
            else if (myFundingSource.Brokerage.Equals("MAS", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(myFundingSource.ATMSAPIKey))
            {
                // The key test runs on a pool thread, and the UI thread blocks on Wait until it
                // finishes. A false result stops the save.
                var task = Task.Run(() => { return TestMASAPIKey(myFundingSource.ATMSAPIKey); });
                task.Wait();
                if (!task.Result)
                {
                    return;
                }
            }

            // An exact-name check that also reports whether the clashing source is active or
            // inactive.
            var msExisting = ((App)Application.Current).FundingSourceList.Where(f => f.Name == myFundingSource.Name && f.FundingSourceId != myFundingSource.FundingSourceId).FirstOrDefault();

            if (msExisting != null)
            {
                MessageBox.Show(string.Format("A funding source with the name '{0}' already exists and is set to {1}.  Unable to save.", msExisting.Name, msExisting.Inactive ? "Inactive" : "Active"), "Duplicate funding source",
                     MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (myFundingSource.IsPayee && !string.IsNullOrEmpty(myFundingSource.Brokerage))
            {
                MessageBox.Show("The funding source cannot be both a payee and a brokerage.  Please select one or the other.",
                    "Funding Source Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Setting DialogResult closes the window, which raises Closing with the value true and
            // starts the mapping save.
            this.DialogResult = true;
        }

        /// <summary>
        /// Cancel is also refused while the source is both a payee and a brokerage. Otherwise it
        /// sets DialogResult to false, so Closing saves nothing.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            SVModel.FundingSource myFundingSource = (SVModel.FundingSource)this.DataContext;

            if (myFundingSource.IsPayee && !string.IsNullOrEmpty(myFundingSource.Brokerage))
            {
                MessageBox.Show("The funding source cannot be both a payee and a brokerage.  Please select one or the other.",
                    "Funding Source Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            this.DialogResult = false;
        }

        #region Geo map functions

        private void btnFindAddress_Click_1(object sender, RoutedEventArgs e)
        {
            FindAddress();
        }

        /// <summary>
        /// Builds a single-line query from the address parts and sends it to the Bing Maps
        /// geocoder. If any part is null, its ToString throws, the catch returns, and nothing is
        /// geocoded.
        /// </summary>
        private void FindAddress()
        {
            FundingSource myFundingSource = (FundingSource)this.DataContext;

            //call the webservice that gets the lat/long for the address
            var addr = myFundingSource.AddressLocation;

            string query = string.Empty;
            try
            {
                string address = addr.Address.ToString();
                string city = addr.City.ToString();
                string state = addr.State.ToString();
                string zip = addr.Zip.ToString();

                // Commas are added only before non-empty parts. Example: address A, city C, state
                // S and zip Z give "A,C,S Z"; with the city empty, the result is "A,S Z".
                if (!string.IsNullOrEmpty(city))
                    city = "," + city;
                if (!string.IsNullOrEmpty(state))
                    state = "," + state;
                query = address + city + state + " " + zip;
                query = query.Trim();
            }
            catch
            {
                return;
            }

            // Uses the map control's session id as the key when there is one, and the application
            // key otherwise. Up to five results are requested, but only the first is used.
            GeocodeRequest geocodeRequest = new GeocodeRequest
            {
                Query = query,
                IncludeIso2 = true,
                IncludeNeighborhood = true,
                BingMapsKey = string.IsNullOrEmpty(myMapCust._mapSessionId) ? ((App)Application.Current).BingMapKey : myMapCust._mapSessionId,
                MaxResults = 5
            };

            ProcessGeoRequest(geocodeRequest);
        }

        /// <summary>
        /// Sends the request, then writes the first result's coordinates and upper-cased address
        /// parts into AddressLocation. It then redraws the pin and zooms the map to the result's
        /// bounding box.
        /// </summary>
        private async void ProcessGeoRequest(BaseRestRequest request)
        {
            FundingSource myFundingSource = (FundingSource)this.DataContext;
            var addr = myFundingSource.AddressLocation;

            try
            {
                // ConfigureAwait(true) resumes on the UI thread, which the control and
                // data-context updates below require.
                Response response = await ServiceManager.GetResponseAsync(request).ConfigureAwait(true);


                // Any status other than 200 falls through silently, and only an empty result set
                // shows "Address not found."
                if (response.StatusCode == 200)
                {
                    if (response.ResourceSets.Length > 0 && response.ResourceSets[0].Resources.Length > 0)
                    {


                        BingMapsRESTToolkit.Location lo = (BingMapsRESTToolkit.Location)response.ResourceSets[0].Resources[0];
                        //add lat lon to the "NAddressLocation" object
                        addr.Latitude = lo.Point.Coordinates[0];
                        addr.Longitude = lo.Point.Coordinates[1];
                        addr.Address = lo.Address.AddressLine.ToUpper().Trim();
                        // Address1 is not returned by the geocoder, so the existing value is only
                        // upper-cased and trimmed; a missing value becomes empty.
                        addr.Address1 = addr.Address1.HasValue() ? addr.Address1.ToUpper().Trim() : string.Empty;
                        addr.City = lo.Address.Locality.ToUpper().Trim();
                        addr.State = lo.Address.AdminDistrict.ToUpper().Trim();
                        addr.Zip = lo.Address.PostalCode;

                        LocationRect lr = new Microsoft.Maps.MapControl.WPF.LocationRect(new Microsoft.Maps.MapControl.WPF.Location { Latitude = lo.BoundingBox[0], Longitude = lo.BoundingBox[1] },
                                            new Microsoft.Maps.MapControl.WPF.Location { Latitude = lo.BoundingBox[2], Longitude = lo.BoundingBox[3] });

                        // Passing the rectangle makes DisplayMapAddress zoom to it instead of
                        // calling FindAddress again.
                        Button btn = DisplayMapAddress(myMapCust.mapMain, true, lr);

                        if (btn != null)
                        {
                            Border winAddressBorder = new Border
                            {
                                CornerRadius = new CornerRadius(5)
                            };

                            TextBlock tb = new TextBlock
                            {
                                Margin = new Thickness(4),
                                Text = lo.Address.FormattedAddress
                            };

                            winAddressBorder.Child = tb;

                            System.Windows.Controls.ToolTipService.SetToolTip(btn, winAddressBorder);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Address not found.", "Trip Edit", MessageBoxButton.OK);
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Geocode Error", MessageBoxButton.OK);
            }
        }

        private void cbMouseGeocode_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void cbMouseGeocode_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Builds a new credentials provider from the ApplicationId of the shared "MapCredentials"
        /// resource and assigns it to the map.
        /// </summary>
        private void myMap_Loaded(object sender, RoutedEventArgs e)
        {
            Microsoft.Maps.MapControl.WPF.ApplicationIdCredentialsProvider key = new Microsoft.Maps.MapControl.WPF.ApplicationIdCredentialsProvider(((Microsoft.Maps.MapControl.WPF.ApplicationIdCredentialsProvider)((App)Application.Current).Resources["MapCredentials"]).ApplicationId);
            ((User_Controls.NavigableMap)sender).mapMain.CredentialsProvider = key;
        }

        /// <summary>
        /// Treats the map's first child as the pin layer and clears it. A latitude of exactly 0.0
        /// counts as "not geocoded" and returns null with no pin drawn. With bMoveMap set and no
        /// rectangle, it starts a geocode, whose result calls back here with a rectangle.
        /// </summary>
        private Button DisplayMapAddress(Microsoft.Maps.MapControl.WPF.Map m, bool bMoveMap, LocationRect lr)
        {
            FundingSource myFundingSource = (FundingSource)this.DataContext;
            var addr = myFundingSource.AddressLocation;

            MapLayer ml = (MapLayer)m.Children[0];
            ml.Children.Clear();

            var dmpgCoord = new Microsoft.Maps.MapControl.WPF.Location(addr.Latitude, addr.Longitude);

            if (addr.Latitude != 0.0)
            {
                var winCent = new Button();
                winCent.Style = (Style)Application.Current.Resources["RoundButtonSmallBlue"];
                ml.AddChild(winCent, dmpgCoord, Microsoft.Maps.MapControl.WPF.PositionOrigin.Center);

                if (bMoveMap)
                {
                    if (lr == null)
                        FindAddress();
                    else
                    {
                        m.SetView(lr);
                    }
                }
                return winCent;
            }


            return null;
        }

        /// <summary>
        /// Tab index 2 shows the map. Selecting it draws the stored address pin with the address
        /// summary as its tooltip, and it also starts a fresh geocode through DisplayMapAddress.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((TabControl)sender).SelectedIndex == 2)
            {
                Button btn = DisplayMapAddress(this.myMapCust.mapMain, true, null);
                if (btn != null)
                {
                    var addr = ((FundingSource)DataContext).AddressLocation;
                    Border border = new Border
                    {
                        CornerRadius = new CornerRadius(5)
                    };

                    TextBlock tb = new TextBlock
                    {
                        Margin = new Thickness(4),
                        Text = addr.AddressSummary
                    };
                    border.Child = tb;

                    System.Windows.Controls.ToolTipService.SetToolTip(btn, border);
                }
            }
        }

        #endregion

        /// <summary>
        /// Each radio's Checked handler stores its own calculation mode, so the bound source always
        /// follows the checked radio.
        /// </summary>
        private void radioEstimated_Checked(object sender, RoutedEventArgs e)
        {
            FundingSource fundingSource = (FundingSource)this.DataContext;
            fundingSource.DistChargeCalcMode = FundingSource.DistanceChargeCalcMode.Estimated;
        }

        private void radioRouted_Checked(object sender, RoutedEventArgs e)
        {
            FundingSource fundingSource = (FundingSource)this.DataContext;
            fundingSource.DistChargeCalcMode = FundingSource.DistanceChargeCalcMode.Routed;
        }

        private void radioImported_Checked(object sender, RoutedEventArgs e)
        {
            FundingSource fundingSource = (FundingSource)this.DataContext;
            fundingSource.DistChargeCalcMode = FundingSource.DistanceChargeCalcMode.Imported;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The calc-pickup box and the file-time box exclude each other: checking calc sets the
        /// offset to "0" and locks it, and also unchecks file time.
        /// </summary>
        private void _checkBoxImportCalcPickup_Checked(object sender, RoutedEventArgs e)
        {
            this._textBoxImportOffset.Text = "0";
            this._textBoxImportOffset.IsEnabled = false;

            this._checkBoxImportApptReqTimeUseFileTime.IsChecked = false;
        }

        /// <summary>
        /// Unchecking calc pickup empties the offset and unlocks it so that a value can be typed.
        /// </summary>
        private void _checkBoxImportCalcPickup_Unchecked(object sender, RoutedEventArgs e)
        {
            this._textBoxImportOffset.Text = string.Empty;
            this._textBoxImportOffset.IsEnabled = true;

            this._checkBoxImportApptReqTimeUseFileTime.IsChecked = false;
        }

        private void _checkBoxUseNewFundingSource_Checked(object sender, RoutedEventArgs e)
        {
            this._textBoxImportOffset.Text = "0";
            this._textBoxImportOffset.IsEnabled = false;
            this._checkBoxImportApptReqTimeUseFileTime.IsChecked = false;

        }

        private void _checkBoxUseNewFundingSource_Unchecked(object sender, RoutedEventArgs e)
        {
            this._textBoxImportOffset.Text = string.Empty;
            this._textBoxImportOffset.IsEnabled = true;
            this._checkBoxImportApptReqTimeUseFileTime.IsChecked = false;
        }



        /// <summary>
        /// -1 is the stored marker for "use file time". Loaded checks for the same value.
        /// </summary>
        private void _checkBoxImportApptReqTimeUseFileTime_Checked(object sender, RoutedEventArgs e)
        {
            this._checkBoxImportCalcPickup.IsChecked = false;
            ((FundingSource)this.DataContext).ImportPickupTimeOffset = -1;
            this._textBoxImportOffset.IsEnabled = false;
        }

        private void _checkBoxImportApptReqTimeUseFileTime_Unchecked(object sender, RoutedEventArgs e)
        {
            // The offset box is unlocked again only when calc pickup is not checked as well.
            if (_checkBoxImportCalcPickup.IsChecked.HasValue == false || _checkBoxImportCalcPickup.IsChecked.Value == false)
            {
                this._textBoxImportOffset.Text = string.Empty;
                this._textBoxImportOffset.IsEnabled = true;
            }
        }

        /// <summary>
        /// When will calls are allowed, the return-offset panel is shown and the all-will-call box
        /// is hidden and cleared.
        /// </summary>
        private void _checkBoxAllowWillCall_Checked(object sender, RoutedEventArgs e)
        {
            this._checkBoxAllWillCall.Visibility = Visibility.Collapsed;
            this._stackPanelReturnMinAfterAppt.Visibility = Visibility.Visible;
            this._checkBoxAllWillCall.IsChecked = false;
        }

        /// <summary>
        /// Hiding the return-offset panel also clears the stored offset to null.
        /// </summary>
        private void _checkBoxAllowWillCall_Unchecked(object sender, RoutedEventArgs e)
        {
            this._checkBoxAllWillCall.Visibility = Visibility.Visible;
            ((FundingSource)this.DataContext).ImportReturnTripTimeOffsetFromAppt = null;
            this._stackPanelReturnMinAfterAppt.Visibility = Visibility.Collapsed;
        }

        private void cboCompanySelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Copies the chosen company's RowId into AddlCoRowId.
            SVModel.FundingSource myFundingSource = (SVModel.FundingSource)
            this.DataContext; HICFAValues hicfa = (HICFAValues)this.cboCompanySelection.SelectedItem; myFundingSource.AddlCoRowId = hicfa.RowId;
        }

        private void myMapCust_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Shows exactly one of the two token panels: the show-token panel when a key is stored for
        /// the stackPanelLOgisticare brokerage, and the generate panel otherwise, including when
        /// there is no data context.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();

            var fs = this.DataContext as SVModel.FundingSource;
            pnlLogisticareShowToken.Visibility = Visibility.Collapsed;
            pnlLogisticareGenerateToken.Visibility = Visibility.Collapsed;
            if (fs != null)
            {
                if (!string.IsNullOrEmpty(fs.BrokerageAPIKeys?.Logisticare))
                {
                    pnlLogisticareShowToken.Visibility = Visibility.Visible;
                    return;
                }
            }
            pnlLogisticareGenerateToken.Visibility = Visibility.Visible;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        /// <summary>
        /// Applies a new brokerage choice. It resets the panels and the ID-scan flag, finds
        /// existing credentials to reuse, clears the payee flag, sets Brokerage and UseATMSNewApi
        /// per case, and then requests the chosen broker's space types, which redraws the mapping
        /// rows. This also runs when the load code sets SelectedIndex.
        /// </summary>
        private void cboBrokerage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (cboBrokerage.SelectedValue == null)
                return;

            Service1Client svClientProxy = ((App)Application.Current).GetSVServiceClient();
            string brokerageSelected = ((ComboBoxItem)cboBrokerage.SelectedItem).Content.ToString();
            var fundingSource = (SVModel.FundingSource)this.DataContext;

            stackPanelSoutheastrans.Visibility = Visibility.Collapsed;
            stackPanelLOgisticare.Visibility = Visibility.Collapsed;
            stackPanelMTM.Visibility = Visibility.Collapsed;
            stackPanelMAS.Visibility = Visibility.Collapsed;
            stackPanelKaiser.Visibility = Visibility.Collapsed;
            stackPanelMediTrans.Visibility = Visibility.Collapsed;
            SVModel.FundingSource vectorcareFundingSource = null;

            try
            {
                // A name missing from the dictionary throws, and the empty catch then keeps the
                // current RequiresIdScan value.
                if (dictRequiresIdScan.Any())
                {
                    fundingSource.RequiresIdScan = dictRequiresIdScan[brokerageSelected];
                }
            }
            catch { }
            this.OKButton.IsEnabled = true;
            stackPanelNewMTMFundingSource.Visibility = Visibility.Collapsed;
            textBlockNewMTMFundingSource.Visibility = Visibility.Collapsed;
            // Looks for another source with the same brokerage that already has both a user name
            // and a key, so that those credentials can be shown read-only in the Vectorcare case
            // below.
            if (brokerageSelected.Equals("Vectorcare", StringComparison.InvariantCultureIgnoreCase))
            {
                var fs =
                ((App)Application.Current).FundingSourceList
                .Where(f => f.Brokerage.Equals(brokerageSelected)
                && !string.IsNullOrEmpty(f.ATMSUserName) && !string.IsNullOrEmpty(f.ATMSAPIKey)).FirstOrDefault();
                if (fs != null && fs.FundingSourceId != fundingSource.FundingSourceId)
                {
                    vectorcareFundingSource = fs;
                }
            }

            stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;
            stackPanelActive.Visibility = Visibility.Collapsed;
            chkGrantAccess.IsChecked = false;

            // A payee choosing "(none selected)" returns before the switch, so Brokerage, the
            // panels and the space-type rows stay as they were.
            if (fundingSource.IsPayee && brokerageSelected.Equals("(none selected)", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            if (chkIsPayee.IsChecked.GetValueOrDefault() == true)
            {
                this.chkIsPayee.IsChecked = false;
                this.chkIsPayee.IsEnabled = false;
                fundingSource.IsPayee = false;
            }

            // Switching away from a stored brokerage marks all saved space-type mappings for
            // this source to be deleted on the server when the dialog is saved with OK.
            if (!string.IsNullOrEmpty(fundingSource.Brokerage) && !fundingSource.Brokerage.Equals(brokerageSelected))
            {
                deleteMappingsOnSave = true;
            }

            // The warning appears for any real brokerage that differs from the one stored on the
            // source.
            if (!(brokerageSelected.Equals("(none selected)", StringComparison.InvariantCultureIgnoreCase) || fundingSource.Brokerage == brokerageSelected))
            {
                System.Windows.Forms.MessageBox.Show("Make sure that before saving the funding source, verify your space types are set properly within the Brokerage Space Types Tab.", "New Brokerage Selected", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            switch (brokerageSelected)
            {
                case "(none selected)":
                    fundingSource.Brokerage = string.Empty;
                    fundingSource.UseATMSNewApi = 0;
                    this.chkIsPayee.IsEnabled = true;
                    break;
                case "Logisticare":
                    // Choosing this brokerage fresh starts in mode 1. Re-selecting the brokerage
                    // already stored keeps its saved mode.
                    if(fundingSource.Brokerage != brokerageSelected)
                    {
                        fundingSource.UseATMSNewApi = 1;
                    }
                    fundingSource.Brokerage = brokerageSelected;
                    stackPanelLOgisticare.Visibility = Visibility.Visible;
                    this.chkIsPayee.IsEnabled = false;
                    fundingSource.IsPayee = false;
                    break;
                case "Kaiser":
                    fundingSource.Brokerage = brokerageSelected;
                    fundingSource.UseATMSNewApi = 0;
                    stackPanelKaiser.Visibility = Visibility.Visible;
                    txtKaiserAPISettings.Text = "KAISER API Settings";
                    txtKaiserATMSUserName.ToolTip = "KAISER Client ID";
                    txtKaiserATMSAPIKey.ToolTip = "KAISER Client Secret";
                    this.textBlockVectorcareFacilityId.Visibility = Visibility.Collapsed;
                    this.txtVectorcareBrokerageFacilityId.Visibility = Visibility.Collapsed;
                    this.stackPanelNewVectorcare.Visibility = Visibility.Visible;
                    this.stackPanelExistingVectorcare.Visibility = Visibility.Collapsed;

                    this.chkIsPayee.IsEnabled = false;
                    fundingSource.IsPayee = false;
                    stackPanelBrokerageAPIURL.Visibility = Visibility.Visible;
                    // The webhook address contains the FundingSourceId, so a source that has not
                    // been saved yet (id 0) shows a message in its place.
                    if (fundingSource.FundingSourceId != 0)
                    {
                        txtBrokerageAPIURL.Text = string.Format("api.transit-host.example/api/v1/webhook/Kaiser/svclientId/{0}/fundingSourceId/{1}", ((App)Application.Current).User.SVClientId, fundingSource.FundingSourceId);
                    }
                    else
                    {
                        stackPanelBrokerageAPIURL.Visibility = Visibility.Collapsed;
                        textBockAPIURLMessage.Visibility = Visibility.Visible;
                    }
                    break;
                case "Vectorcare":
                    fundingSource.Brokerage = brokerageSelected;
                    fundingSource.UseATMSNewApi = 0;
                    stackPanelKaiser.Visibility = Visibility.Visible;
                    txtKaiserAPISettings.Text = "VECTORCARE API Settings";
                    txtKaiserATMSUserName.ToolTip = "VECTORCARE Client ID";
                    txtKaiserATMSAPIKey.ToolTip = "VECTORCARE Client Secret";
                    this.textBlockVectorcareFacilityId.Visibility = Visibility.Visible;
                    this.txtVectorcareBrokerageFacilityId.Visibility = Visibility.Visible;
                    this.chkIsPayee.IsEnabled = false;
                    fundingSource.IsPayee = false;
                    this.stackPanelNewVectorcare.Visibility = Visibility.Visible;
                    this.stackPanelExistingVectorcare.Visibility = Visibility.Collapsed;
                    // When another source already holds the credentials, this source's own
                    // credentials are cleared and the other source's values are shown read-only.
                    if (vectorcareFundingSource != null)
                    {
                        fundingSource.ATMSUserName = string.Empty;
                        fundingSource.ATMSAPIKey = string.Empty;
                        this.stackPanelNewVectorcare.Visibility = Visibility.Collapsed;
                        this.stackPanelExistingVectorcare.Visibility = Visibility.Visible;
                        this.txtExistingVectorcareClientId.Text = vectorcareFundingSource.ATMSUserName;
                        this.txtExistingVectorcareAPIKey.Text = vectorcareFundingSource.ATMSAPIKey;
                    }
                    if (fundingSource.FundingSourceId != 0)
                    {
                        txtBrokerageAPIURL.Text = string.Format("api.transit-host.example/api/v1/webhook/Kaiser/svclientId/{0}/fundingSourceId/{1}", ((App)Application.Current).User.SVClientId, fundingSource.FundingSourceId);
                    }
                    else
                    {
                        stackPanelBrokerageAPIURL.Visibility = Visibility.Collapsed;
                        textBockAPIURLMessage.Visibility = Visibility.Visible;
                    }
                    break;
                case "MediTransLA":
                    fundingSource.Brokerage = brokerageSelected;
                    fundingSource.UseATMSNewApi = 0;
                    stackPanelMediTrans.Visibility = Visibility.Visible;
                    this.chkIsPayee.IsEnabled = false;
                    fundingSource.IsPayee = false;
                    break;
                case "Trapeze":
                    fundingSource.Brokerage = brokerageSelected;
                    fundingSource.UseATMSNewApi = 0;
                    stackPanelTrapeze.Visibility = Visibility.Visible;
                    this.chkIsPayee.IsEnabled = false;
                    fundingSource.IsPayee = false;
                    break;
                // Covers every brokerage without its own case, including MTM and any name from the
                // server. A change of brokerage resets the mode to 0, and any non-MTM brokerage is
                // kept at mode 0.
                default:
                    if (fundingSource.Brokerage != brokerageSelected)
                    {
                        fundingSource.Brokerage = brokerageSelected;
                        fundingSource.UseATMSNewApi = 0;

                    }

                    if (!fundingSource.Brokerage.Equals("MTM", StringComparison.InvariantCultureIgnoreCase) && fundingSource.UseATMSNewApi != 0)
                    {
                        fundingSource.UseATMSNewApi = 0;
                    }


                    // A new MTM source (id 0) cannot be saved from this window: OK is disabled and
                    // the new-source message is shown instead of the MTM panel.
                    if (fundingSource.Brokerage.Equals("MTM", StringComparison.InvariantCultureIgnoreCase) && fundingSource.FundingSourceId == 0)
                    {
                        stackPanelMTM.Visibility = Visibility.Collapsed;
                        stackPanelNewMTMFundingSource.Visibility = Visibility.Visible;
                        textBlockNewMTMFundingSource.Visibility = Visibility.Visible;
                        this.OKButton.IsEnabled = false;
                    }
                    else
                    {
                        // MTM in API mode enables the sync button and sets isOldMTM to false,
                        // which turns off the sync warning in OKButton_Click.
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
                        stackPanelDataSharingAgreement.Visibility = Visibility.Visible;
                        this.chkIsPayee.IsChecked = false;
                        fundingSource.IsPayee = false;
                    }
                    break;
            }
            
            try
            {
                svClientProxy.GetBrokerageSpaceTypesForSelectedBrokerCompleted -= new EventHandler<SVServiceReference.GetBrokerageSpaceTypesForSelectedBrokerCompletedEventArgs>(Proxy_GetBrokerageSpaceTypesForSelectedBrokerCompleted);
            }
            catch { }
            // Compared ignoring case and spaces. A real change clears the generic rows and updates
            // currentBrokerage before the request, so the completion handler picks the right
            // collection.
            if(!currentBrokerage.ToUpper().Trim().Equals(fundingSource.Brokerage.ToUpper().Trim()))
            {
                brokerSpaceTypeMapping.Clear();
                currentBrokerage = string.Copy(fundingSource.Brokerage);
            }
            // The wait cursor is reset by Proxy_GetBrokerageSpaceTypesForSelectedBrokerCompleted,
            // whether or not the call succeeds.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            svClientProxy.GetBrokerageSpaceTypesForSelectedBrokerCompleted += new EventHandler<SVServiceReference.GetBrokerageSpaceTypesForSelectedBrokerCompletedEventArgs>(Proxy_GetBrokerageSpaceTypesForSelectedBrokerCompleted);
            svClientProxy.GetBrokerageSpaceTypesForSelectedBrokerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fundingSource.Brokerage);

        }


        /// <summary>
        /// The legacy panel follows the stored mode instead of the checkbox itself: it is visible
        /// only in mode 0.
        /// </summary>
        private void checkBoxUseLogisticareNewAPI_Checked(object sender, RoutedEventArgs e)
        {
            stackPanelLogisticareLegacy.Visibility = ((FundingSource)this.DataContext).UseATMSNewApi == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void checkBoxUseLogisticareNewAPI_Unchecked(object sender, RoutedEventArgs e)
        {
            stackPanelLogisticareLegacy.Visibility = ((FundingSource)this.DataContext).UseATMSNewApi == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link with the system's default handler, and Handled keeps the window
            // itself from navigating.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        /// <summary>
        /// Asks twice, once in RevokeLogisticareKeyWindow and once in a Yes/No box, before
        /// requesting the revocation. The panels change only when the completion handler reports
        /// success.
        /// </summary>
        private void btnRevokeLogisticareToken_Click(object sender, RoutedEventArgs e)
        {
            RevokeLogisticareKeyWindow w = new RevokeLogisticareKeyWindow();
            var fundingSource = (FundingSource)this.DataContext;
            w.ShowDialog();

            if (w.DialogResult.GetValueOrDefault())
            {
                var result = MessageBox.Show("Revoking the brokerage API key will permanently delete access for this broker. " +
                                             "Regenerating a key later will produce a different API key that will need to be handed over to the brokerage. Are you sure that you want to revoke the API key?",
                                             "Important Notice", MessageBoxButton.YesNo, MessageBoxImage.Information);
                if (result == MessageBoxResult.Yes)
                {
                    var client = ((App)Application.Current).GetSVServiceClient();
                    client.RevokeBrokerAPIKeyCompleted += new EventHandler<AsyncCompletedEventArgs>(Srv_RevokeBrokerAPIKeyCompleted);
                    client.RevokeBrokerAPIKeyAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, BrokerageType.LogistiCare, fundingSource.FundingSourceId);

                    this.Cursor = Cursors.Wait;
                }
            }
        }

        private void btnNewLogisticareToken_Click(object sender, RoutedEventArgs e)
        {
            var fundingSource = (FundingSource)this.DataContext;

            var client = ((App)Application.Current).GetSVServiceClient();
            // A new handler is attached on each click, on the client returned by
            // GetSVServiceClient.
            client.GenerateBrokerAPIKeyCompleted += new EventHandler<GenerateBrokerAPIKeyCompletedEventArgs>(Srv_GenerateBrokerAPIKeyCompleted);
            client.GenerateBrokerAPIKeyAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, BrokerageType.LogistiCare, fundingSource.FundingSourceId);

            this.Cursor = Cursors.Wait;
        }

        private void Srv_GenerateBrokerAPIKeyCompleted(object sender, GenerateBrokerAPIKeyCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var fundingSource = (FundingSource)this.DataContext;
            // The key panels are swapped only on success. On error, the earlier state stays.
            // A source without a key holder gets one, so the new key is kept and shown.
            (fundingSource.BrokerageAPIKeys ?? (fundingSource.BrokerageAPIKeys = new BrokerageAPIKeys())).Logisticare = e.Result;

            pnlLogisticareShowToken.Visibility = Visibility.Visible;
            pnlLogisticareGenerateToken.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// On success, drops the stored key and swaps back to the generate panel. On error, it
        /// shows the message and leaves the state unchanged.
        /// </summary>
        private void Srv_RevokeBrokerAPIKeyCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var fundingSource = (FundingSource)this.DataContext;
            fundingSource.BrokerageAPIKeys.Logisticare = null;

            pnlLogisticareShowToken.Visibility = Visibility.Collapsed;
            pnlLogisticareGenerateToken.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Mode 0 shows the legacy panel, hides the API-key and ModivCare panels, and turns off and
        /// locks the ride-receipt box.
        /// </summary>
        private void btnOld_Click(object sender, RoutedEventArgs e)
        {
            stackPanelLogisticareLegacy.Visibility = Visibility.Visible;

            stackPanelLogisticareApiKey.Visibility = Visibility.Collapsed;
            pnlModivCare.Visibility = Visibility.Collapsed;

            ((FundingSource)this.DataContext).UseATMSNewApi = 0;

            chkRideReceipt.IsChecked = false;
            chkRideReceipt.IsEnabled = false;
        }

        /// <summary>
        /// Mode 1 hides all three panels and also turns off and locks the ride-receipt box.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            stackPanelLogisticareLegacy.Visibility = Visibility.Collapsed;
            stackPanelLogisticareApiKey.Visibility = Visibility.Collapsed;
            pnlModivCare.Visibility = Visibility.Collapsed;

            ((FundingSource)this.DataContext).UseATMSNewApi = 1;

            chkRideReceipt.IsChecked = false;
            chkRideReceipt.IsEnabled = false;
        }

        /// <summary>
        /// Mode 2 shows the API-key and ModivCare panels and enables the ride-receipt box with its
        /// stored value. It also sets the client's AllowWebhooks setting to "True" when that
        /// setting exists; the result comes back through service2Proxy_UpdateSettingCompleted.
        /// </summary>
        private void btnCirc_Click(object sender, RoutedEventArgs e)
        {
            stackPanelLogisticareLegacy.Visibility = Visibility.Collapsed;
            stackPanelLogisticareApiKey.Visibility = Visibility.Visible;
            pnlModivCare.Visibility = Visibility.Visible;
            ((FundingSource)this.DataContext).UseATMSNewApi = 2;


            chkRideReceipt.IsEnabled = true;
            chkRideReceipt.IsChecked = CheckRideReceiptSetting();

            //Turn on Allow Webhooks setting
            var setting = ((App)Application.Current).Settings.Where(s => s.Type.Equals("AllowWebhooks")).FirstOrDefault();
            if (setting != null)
            {
                var s = new Setting1()
                {
                    Type = setting.Type,
                    Value = "True"
                };
                service2Proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, s);
            }

        }

        /// <summary>
        /// On failure, shows the service's error text. On success, reloads all settings into the
        /// application, so CheckRideReceiptSetting and GetRideReceiptSetting read the updated
        /// values.
        /// </summary>
        private void service2Proxy_UpdateSettingCompleted(object sender, SVServiceReference2.UpdateSettingCompletedEventArgs e)
        {
            if (!e.Result)
            {
                MessageBox.Show(e.errorMsg);
            }
            else
            {
                Service2Client proxy = ((App)Application.Current).GetService2Proxy();
                proxy.GetSettings1Completed += new EventHandler<GetSettings1CompletedEventArgs>(myProxy_GetSettings1Completed);
                proxy.GetSettings1Async(((App)Application.Current).User.SVClientId);
                this.Cursor = System.Windows.Input.Cursors.Wait;
            }
        }

        private void myProxy_GetSettings1Completed(object sender, SVServiceReference2.GetSettings1CompletedEventArgs e)
        {
            ((App)Application.Current).Settings = e.Result;
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
        /// <summary>
        /// Ignores a cleared date or an unchanged day. Otherwise it stores the new date in the
        /// application before the server call, so Loaded and later comparisons already see it.
        /// </summary>
        private void dpCircStart_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DateTime? startDate = this.dpCircStart.SelectedDate;
            if (!startDate.HasValue)
                return;

            if (startDate.Value.Date == ((App)Application.Current).ModivCareStartDate.Date)
                return;

            ((App)Application.Current).ModivCareStartDate = startDate.Value;
            var svc = ((App)Application.Current).GetReportServiceClient();
            svc.SetModivCareStartDateCompleted += new EventHandler<AsyncCompletedEventArgs>(Svref_SetModivCareStartDateCompleted);
            svc.SetModivCareStartDateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, startDate.Value);
            this.Cursor = Cursors.Wait;
        }

        private void Svref_SetModivCareStartDateCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The cursor is reset whatever the result; errors are not reported.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// MTM mode 0 hides and disables the sync button; mode 1 below shows and enables it.
        /// </summary>
        private void btnMtmOld_Click(object sender, RoutedEventArgs e)
        {
            ((SVModel.FundingSource)DataContext).UseATMSNewApi = 0;
            btnSyncData.IsEnabled = false;
            btnSyncData.Visibility = Visibility.Collapsed;
        }

        private void btnMtmNew_Click(object sender, RoutedEventArgs e)
        {
            ((SVModel.FundingSource)DataContext).UseATMSNewApi = 1;
            btnSyncData.IsEnabled = true;
            btnSyncData.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Returns at once when the loaded source already has a signed agreement. For brokerages
        /// with their own panel, it shows that panel and mirrors the stored mode. For others, it
        /// asks for confirmation: Yes records the current user's name and the local time as the
        /// signer and locks the combo, while No unchecks the box.
        /// </summary>
        private void chkGrantAccess_Checked(object sender, RoutedEventArgs e)
        {
            SVModel.FundingSource fs = (SVModel.FundingSource)this.DataContext;
            if (brokerSelected)
                return;

            if (chkGrantAccess.IsChecked.HasValue)
            {
                if (chkGrantAccess.IsChecked.Value == true)
                {
                    switch (fs.Brokerage)
                    {
                        case "Southeastrans":
                            fs.UseATMSNewApi = (byte)0;
                            stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;
                            stackPanelSoutheastrans.Visibility = Visibility.Visible;
                            break;
                        case "MTM":
                            stackPanelMTM.Visibility = Visibility.Visible;
                            stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;
                            if (fs.UseATMSNewApi == 1)
                            {
                                btnOldMtm.IsChecked = false;
                                btnNewMtm.IsChecked = true;
                            }
                            else
                            {
                                btnOldMtm.IsChecked = true;
                                btnNewMtm.IsChecked = false;
                            }
                            break;
                        case "MAS":
                            fs.UseATMSNewApi = (byte)0;
                            stackPanelMAS.Visibility = Visibility.Visible;
                            stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;
                            break;
                        default:
                            var response = MessageBox.Show($"Are you sure you want to grant access to {((ComboBoxItem)cboBrokerage.SelectedItem).Content.ToString()}", "Grant API Access", MessageBoxButton.YesNo);
                            switch (response)
                            {
                                case MessageBoxResult.Yes:
                                    fs.UseATMSNewApi = (byte)0;
                                    cboBrokerage.IsEnabled = false;
                                    chkGrantAccess.IsEnabled = false;
                                    stackPanelActive.Visibility = Visibility.Visible;
                                    string fullname = $"{((App)Application.Current).User.FirstName} {((App)Application.Current).User.LastName}";
                                    DateTime timestamp = DateTime.Now;
                                    tbDSAMessage.Text = $"{fullname} granted API access to {((ComboBoxItem)cboBrokerage.SelectedItem).Content.ToString()} on {timestamp.ToShortDateString()} {timestamp.ToShortTimeString()}";
                                    fs.DsaSigned = true;
                                    fs.DsaSignedBy = fullname;
                                    fs.DsaSignedDate = timestamp;
                                    break;
                                case MessageBoxResult.No:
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
        /// Allowed only when there is no brokerage, in which case the ATMS tab is hidden. Otherwise
        /// it warns and unchecks the box, which raises Unchecked and shows the tab again.
        /// </summary>
        private void chkIsPayee_Checked(object sender, RoutedEventArgs e)
        {
            var fundingSource = (SVModel.FundingSource)DataContext;


            if (string.IsNullOrEmpty(fundingSource.Brokerage))
            {
                tabItemATMS.Visibility = Visibility.Collapsed;
                return;
            }

            MessageBox.Show("A brokerage exists for this funding source.  Please disable it if you want this funding source to be a payee", "Brokerage exists for funding source", MessageBoxButton.OK, MessageBoxImage.Warning);
            chkIsPayee.IsChecked = false;
        }

        private void chkIsPayee_Unchecked(object sender, RoutedEventArgs e)
        {
            tabItemATMS.Visibility = Visibility.Visible;

        }

       

        /// <summary>
        /// After a Yes, asks the server to revoke the data-sharing agreement for the stored
        /// brokerage, passing the user's email. The form changes only in the completion handler.
        /// </summary>
        private void btnRevokeAccess_Click(object sender, RoutedEventArgs e)
        {
            SVModel.FundingSource fs = (SVModel.FundingSource)this.DataContext;

            var response = MessageBox.Show($"Revoking the brokers access to your API will prevent {Environment.NewLine}any integrations currently in effect with {fs.Brokerage}.{Environment.NewLine}{Environment.NewLine}" +
                                            "Are you sure you want to revoke access?", "Revoke API Access", MessageBoxButton.YesNo);

            if (response != MessageBoxResult.Yes)
            {
                return;
            }

            Service1Client svClient = ((App)Application.Current).GetSVServiceClient();
            svClient.RevokeBrokerDSACompleted += new EventHandler<AsyncCompletedEventArgs>(Srv_RevokeBrokerDSACompleted);
            svClient.RevokeBrokerDSAAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fs.Brokerage, fs.FundingSourceId, ((App)Application.Current).User.Email);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// On success, clears the brokerage and agreement fields, unlocks the combo and disables
        /// Cancel. Setting index 0 raises cboBrokerage_SelectionChanged with "(none selected)".
        /// </summary>
        private void Srv_RevokeBrokerDSACompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            SVModel.FundingSource fs = (SVModel.FundingSource)this.DataContext;
            if (e.Error == null)
            {
                this.CancelButton.IsEnabled = false;
                fs.Brokerage = string.Empty;
                fs.DsaSigned = false;
                fs.DsaSignedBy = string.Empty;
                cboBrokerage.IsEnabled = true;
                cboBrokerage.SelectedIndex = 0;
                stackPanelDataSharingAgreement.Visibility = Visibility.Collapsed;
                stackPanelActive.Visibility = Visibility.Collapsed;
            }
            else
            {
                MessageBox.Show($"Unable to revoke API access for {fs.Brokerage}.", "Error Revoking Access", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //Logisticare
        private void chkRideReceipt_Checked(object sender, RoutedEventArgs e)
        {
            // Ride receipts belong only to ModivCare (mode 2) and need the client's ride-receipt
            // setting. In other modes, or without the setting, a check is undone.
            if (((FundingSource)this.DataContext).UseATMSNewApi != 2 || GetRideReceiptSetting() == null)
            {
                chkRideReceipt.IsChecked = false;
                return;
            }

            // The setting is written only when the stored value differs from the box, so
            // re-checking an already enabled setting sends nothing.
            if (CheckRideReceiptSetting() == false)
            {
                UpdateRideReceiptSetting(true);
            }
        }
        private void chkRideReceipt_Unchecked(object sender, RoutedEventArgs e)
        {
            // Outside mode 2, unchecking writes nothing. In mode 2, the setting is turned off only
            // if it is stored as true.
            if (((FundingSource)this.DataContext).UseATMSNewApi != 2)
            {
                return;
            }
            if (CheckRideReceiptSetting() == true)
            {
                UpdateRideReceiptSetting(false);
            }
        }

        /// <summary>
        /// Reads the stored ride-receipt value. bool.TryParse accepts "True" or "False" in any
        /// case; a missing setting or unparsable text gives false.
        /// </summary>
        private bool CheckRideReceiptSetting()
        {
            bool result = false;

            var setting = ((App)Application.Current).Settings.Where(r => r.Type == "EnableModivCareRideReceipt").FirstOrDefault();
            if (setting != null)
            {
                bool.TryParse(setting.Value, out result);
            }

            return result;
        }

        /// <summary>
        /// Callers reach this only when the setting exists: the Checked path tests
        /// GetRideReceiptSetting first, and the Unchecked path needs CheckRideReceiptSetting to be
        /// true, which requires the setting. The result returns through
        /// service2Proxy_UpdateSettingCompleted.
        /// </summary>
        private void UpdateRideReceiptSetting(bool settingEnabled)
        {
            var setting = GetRideReceiptSetting();
            var s = new Setting1()
            {
                Type = setting.Type,
                Value = settingEnabled.ToString()
            };
            service2Proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, s);
        }

        private Setting1 GetRideReceiptSetting()
        {
            return ((App)Application.Current).Settings.Where(s => s.Type.Equals("EnableModivCareRideReceipt")).FirstOrDefault();
        }



        /// <summary>
        /// Asks the server, synchronously, how many trips would be added or updated. Only when
        /// either count is above 0 does it show the counts, collect the mapped MTM rows, and start
        /// the sync on a pool thread. mtmSynced is set as soon as the sync starts, not when it
        /// ends.
        /// </summary>
        private void btnSyncData_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            var srv = ((App)Application.Current).GetSVServiceClient();

            var fs = (SVModel.FundingSource)this.DataContext;

            SyncingTripsModels syncingTrips = null;
            try
            {
                syncingTrips = srv.GetNumberOfTripsFromMTMMessage(((App)Application.Current).User.SVClientId, fs);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                return;
            }
            if (syncingTrips != null)
            {
                if (syncingTrips.NumberOfTripsToBeAdded > 0 || syncingTrips.NumberOftripsToBeUpdated > 0)
                {
                    // The "N0" format adds group separators; for example, 12345 is shown as 12,345
                    // in an English culture.
                    MessageBox.Show($"Number of trips to be added are: {syncingTrips.NumberOfTripsToBeAdded.ToString("N0")}." +
                                        $"\r\nNumber of trips to be updated are: {syncingTrips.NumberOftripsToBeUpdated.ToString("N0")}.\r\nThe trips for MTM for the next 30 days will sync in the background.",
                                        "Syncing MTM Trips",
                                        MessageBoxButton.OK);
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    var mappings = new ObservableCollection<SVModel.NSpaceTypeMapping>();

                    foreach (var spacetypeMapping in this.mtmSpaceTypeMapping)
                    {
                        if (!spacetypeMapping.GalbevanSpaceType.Equals("N/A"))
                        {
                            mappings.Add(new SVModel.NSpaceTypeMapping()
                            {
                                BrokerageSource = SVModel.API.SpaceTypeMappings.SourceTypeMapping.MTM,
                                BrokerageSpaceType = spacetypeMapping.BrokerageSpaceType,
                                GalbevanSpaceType = spacetypeMapping.GalbevanSpaceType,
                                FundingSourceId = fs.FundingSourceId
                            });
                        }
                    }

                    mtmSynced = true;
                    Task.Run(() =>
                    {
                        srv.SyncMTMTrips(((App)Application.Current).User.SVClientId, syncingTrips, fs, mappings);
                    })
                    .ContinueWith(t =>
                    {
                        if (t.IsFaulted)
                        {
                            //any errors, need to show the message and update the UI
                            this.Dispatcher.Invoke(() =>
                            {
                                MessageBox.Show(t.Exception.InnerException.Message);
                            });

                        }
                    });
                }
            }


        }

        private void btnCopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            // Copies the webhook address text shown for the selected brokerage.
            Clipboard.SetText(txtBrokerageAPIURL.Text);
        }

        private void cboTimeZone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stores the chosen zone's Id; OKButton_Click copies it into the source's TimeZoneId.
            var timezone = (SVTimeZoneInfo)cboTimeZone.SelectedItem;
            this.currentTimeZoneId = timezone.Id;
        }
    }
}
