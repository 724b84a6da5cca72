/*
 * Imports trips into the scheduling service, either from a brokerage file or from one of several
 * brokerage web APIs, and uploads the resulting funding sources, customers and trips one request
 * at a time. A file is matched to a TripImportTool subclass by its leading text, with custom
 * header definitions tried first. The API tabs instead fetch a list into _APIImportTrips and hand
 * it to a tool. Both paths meet in _importTool_OnFileLoadComplete, which starts a fixed chain of
 * async callbacks: funding sources and billing items, saved-location lookup, Bing Maps geocoding,
 * customer upserts, trip building and distance updates, then trip uploads. Each callback advances
 * a shared index field and starts the next request, and the chain ends by reloading startup data
 * and raising OnBack. The control also edits custom import definitions and offers to cancel
 * scheduled trips that are missing from a full API fetch.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO;
using System.Collections.ObjectModel;
using CymeVel.Tools;
using SVModel;
using CymeVel.Tools.LogisticareAPI;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using CymeVel.SVServiceReference;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Microsoft.Win32;
using Microsoft.Maps.MapControl.WPF;
using System.Linq;
using System.Text.RegularExpressions;
using CymeVel.Tools.MTMAPI;
using CymeVel.Tools.MASAPI;
using SchAlgoLib.Model;

namespace CymeVel.User_Controls
{
    public partial class LogisticareImportControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The tool for the import in progress. Every step of the upload chain reads and fills its
        /// lists, so replacing it mid-chain would make later callbacks work on a different tool's
        /// data.
        /// </summary>
        private TripImportTool _importTool = null;
        /// <summary>
        /// Position in whichever geocoding phase is running: LocationList during the saved-location
        /// lookup, then AddressList during address matching. Both phases advance it inside their
        /// completion callbacks, so they rely on running one after the other.
        /// </summary>
        private int _curAddressIdx = 0;
        /// <summary>
        /// Index into _importTool.CustomerList of the customer whose upsert is waiting for its
        /// reply.
        /// </summary>
        private int _curCustIdx = 0;
        /// <summary>
        /// Index into _importTool.TripList of the trip being uploaded; UpdateUI also reads it for
        /// the "n of m" text.
        /// </summary>
        private int _curTripIdx = 0;
        /// <summary>
        /// Index into _importTool.FundingSourceList. The funding-source upsert chain uses it first,
        /// then the billing-item chain reuses it after a reset to 0.
        /// </summary>
        private int _curFundingSourceIdx = 0;

        /// <summary>
        /// Raised once a finished or aborted import has reloaded startup info, so the host can
        /// leave this control.
        /// </summary>
        public delegate void Back(object sender);
        public event Back OnBack;

        private string _APILogisticareUserName = string.Empty;
        private string _APILogisticareAPIKey = string.Empty;
        private string _APILogisticareState = string.Empty;

        /// <summary>
        /// Trips from the most recent "Get Trips" click on any API tab. The matching import button
        /// hands this list to a new tool, so a fetch on another tab replaces it.
        /// </summary>
        private List<LogisticareImportTrip> _APIImportTrips = null;
        /// <summary>
        /// Scheduled trips that are absent from the latest full fetch, bound as-is to
        /// dataGridCancelTrips. It is cleared whenever the cancel panel closes, a new fetch starts,
        /// or the control returns to the host.
        /// </summary>
        private List<TripToCancel> _TripsToCancel = new List<TripToCancel>();
        private List<string> ImportErrorMessages = new List<string>();

        /// <summary>
        /// Deep copy of the definition being edited, so the grid's bound row stays untouched until
        /// the update reply reloads the list.
        /// </summary>
        private CustomImportDef _customImportDefEdit;

        /// <summary>
        /// Custom definitions from the server, with option suffixes already parsed out of MapFrom.
        /// It is null after a failed load, which makes file import refuse to continue.
        /// </summary>
        public List<CustomImportDef> ImportMappings { get; set; }
        /// <summary>
        /// Definitions whose Header begins the chosen file; rebuilt on every file import.
        /// </summary>
        public List<CustomImportDef> ImportMatchMappings { get; set; }


        /// <summary>
        /// Returns right after InitializeComponent in the designer, so no service or settings code
        /// runs there; the real setup waits for Loaded.
        /// </summary>
        public LogisticareImportControl()
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            // initially hide datagrid
            dataGridImportTrips.Visibility = Visibility.Hidden;

            // initially hide logisticare tab
            tabItemLogisticareImport.Visibility = Visibility.Hidden;

            this.Loaded += LogisticareImportControl_Loaded;
        }

        /// <summary>
        /// Starts a reload of the custom definitions. The completion handler puts the cursor back
        /// and rebuilds ImportMappings and the definitions grid.
        /// </summary>
        private void BindCustomImports()
        {
            this.Cursor = Cursors.Wait;

            ReportService.ReportingServiceClient repServClient = ((App)Application.Current).GetReportServiceClient();
            repServClient.GetCustomImportDefsCompleted += svref_GetCustomImportDefsCompleted;
            repServClient.GetCustomImportDefsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// User has logged in.  Set the start date for the new Modiv API.
        /// Trips for the selected date must be >= this date in order to use the new api.
        /// Customer client code does not use the prefix for new clients, but still uses it for old clients (less than this date).
        /// </summary>
        private void GetModivCareStartDate()
        {
            // DateTime.MinValue marks the date as not yet fetched, so the server is asked only
            // while the App still holds that value; later loads reuse the stored date.
            if (((App)Application.Current).ModivCareStartDate == DateTime.MinValue)
            {
                this.Cursor = Cursors.Wait;

                ReportService.ReportingServiceClient repServClient = ((App)Application.Current).GetReportServiceClient();
                repServClient.GetModivCareStartDateCompleted += Svref_GetModivCareStartDateCompleted;
                repServClient.GetModivCareStartDateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            }
        }

        /// <summary>
        /// Stores the start date on the App object, where DoInit compares it with today. If reading
        /// the result throws, the stored value stays as it was.
        /// </summary>
        private void Svref_GetModivCareStartDateCompleted(object sender, ReportService.GetModivCareStartDateCompletedEventArgs e)
        {
            try
            {
                ((App)Application.Current).ModivCareStartDate = e.Result;
            }
            catch
            {
            }
        }


        /// <summary>
        /// Runs on each load. It clears the download notification code, restores the saved
        /// address-matching choice, and starts the two server reads that DoInit and file import
        /// depend on.
        /// </summary>
        private void LogisticareImportControl_Loaded(object sender, RoutedEventArgs e)
        {
            ((App)Application.Current).LogisticareDownloadNotificationCode = 0;

            // get user setting for Address Match Rule
            string strAddressMatchSetting = Properties.Settings.Default.BrokerageImportAddressMatchingOption;
            // The values are what btnImportTrips_Click saves from the radio buttons' Content. The
            // third case also selects the medium rule, and an empty or unknown value leaves both
            // radios as the XAML sets them.
            switch (strAddressMatchSetting)
            {
                case "Medium":
                    _radioUseMediumRule.IsChecked = true;
                    break;
                case "High":
                    _radioUseHighRule.IsChecked = true;
                    break;
                case "Google":
                    _radioUseMediumRule.IsChecked = true;
                    break;
            };

            // read the custom import definitions from the database.
            // defines CSV import headers and Brokerage import type
            BindCustomImports();

            // If/when an ATMS New API trip import is selected to view, get the start date for the new customer client codes.
            // Starting June 23, 2024, the client code must be stripped of the brokerage prefix if GARLEREX.  Otherwise, the prefix
            // must be used for the ClientCode.
            GetModivCareStartDate();

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Restores the cursor and turns each special mapping's stored suffix into editable option
        /// properties before binding the definitions grid.
        /// </summary>
        private void svref_GetCustomImportDefsCompleted(object sender, ReportService.GetCustomImportDefsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            try
            {
                if (e.Error != null || !string.IsNullOrEmpty(e.errorMsg))
                {
                    // Setting this to null makes btnImportTrips_Click cancel the import,
                    // rather than silently importing with no custom definitions.
                    ImportMappings = null;
                    MessageBox.Show("Error reading custom import definitions:\n" + (e.Error != null ? e.Error.Message : e.errorMsg));
                    return;
                }

                // This is assigned before the option parsing, so an exception in the loop below
                // still leaves the list usable by file import, though the grid stays unbound.
                ImportMappings = e.Result.ToList();

                // Get the special options (if any) and set the appropriate flags and properties
                foreach (var def in ImportMappings)
                {
                    // Only the three MapTo targets below carry a suffix in MapFrom. Every other
                    // mapping has all option fields cleared and hidden, so the edit window shows
                    // no option for it.
                    foreach (var docMapping in def.FieldMapping)
                    {
                        if (docMapping.MapTo.Equals("NumPCA"))
                        {
                            SetIncludeCustomerOptions(docMapping);
                        }
                        else if (docMapping.MapTo.Equals("DropoffNoLaterThan"))
                        {
                            SetOneApptPerClientOptions(docMapping);
                        }
                        else if (docMapping.MapTo.Equals("PickupReqTime"))
                        {
                            SetPickupReqTimeOptions(docMapping);
                        }
                        else
                        {
                            docMapping.IncludeCustomer = null;
                            docMapping.ShowIncludeCustomer = false;
                            docMapping.OneApptPerClient = null;
                            docMapping.ShowOneApptPerClient = false;
                            docMapping.DefaultPickupReqTime = string.Empty;
                            docMapping.ShowDefaultPickupReqTime = false;
                        }
                    }
                }

                // Bind the DataGrid control to the list of imports
                dataGridCustomImports.ItemsSource = new ListCollectionView(ImportMappings);
            }
            catch 
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Splits a MapFrom of the form column:time into the column name and a default pickup time.
        /// Example: "Pickup Time:08:30" gives colon 11, time "08:30", MapFrom "Pickup Time", and
        /// the option shown. "Pickup Time:" loses its colon and shows an empty default; a name with
        /// no colon also shows an empty default; an empty MapFrom hides the option.
        /// </summary>
        private void SetPickupReqTimeOptions(CustomImportDefMapping m)
        {
            string time = string.Empty;
            int colon = -1;

            try
            {
                if (string.IsNullOrEmpty(m.MapFrom))
                {
                    m.ShowDefaultPickupReqTime = false;
                    m.DefaultPickupReqTime = string.Empty;
                }
                else
                {
                    // Only the first colon splits, so a time such as 08:30 keeps its own colon. A
                    // colon at position 0 counts as no split: ":08:30" keeps MapFrom unchanged and
                    // gets an empty default.
                    colon = m.MapFrom.IndexOf(":");
                    time = colon > 0 ? m.MapFrom.Substring(colon + 1) : string.Empty;

                    if (colon != -1 && time.Length > 0)
                    {
                        // Replace removes every occurrence of ":" plus the time, not only the
                        // trailing one.
                        m.MapFrom = m.MapFrom.Replace(":" + time, "");

                        m.DefaultPickupReqTime = time;
                        m.ShowDefaultPickupReqTime = true;
                    }
                    else
                    {
                        if (colon > 0)
                        {
                            m.MapFrom = m.MapFrom.Replace(":", "");
                        }

                        m.DefaultPickupReqTime = string.Empty;
                        m.ShowDefaultPickupReqTime = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads a ":True" or ":False" suffix on the appointment-time mapping into OneApptPerClient
        /// and strips it from MapFrom. The test is case-sensitive and ":True" anywhere wins. Any
        /// other non-empty MapFrom means false, so "Appt:true" stays as it is with the flag false.
        /// An empty MapFrom hides the option.
        /// </summary>
        private void SetOneApptPerClientOptions(CustomImportDefMapping m)
        {
            if (string.IsNullOrEmpty(m.MapFrom))
            {
                m.ShowOneApptPerClient = false;
                m.OneApptPerClient = null;
            }
            else
            {
                if (m.MapFrom.Contains(":True"))
                {
                    m.MapFrom = m.MapFrom.Replace(":True", "");
                    m.OneApptPerClient = true;
                    m.ShowOneApptPerClient = true;
                }
                else
                {
                    if (m.MapFrom.Contains(":False"))
                    {
                        m.MapFrom = m.MapFrom.Replace(":False", "");
                    }
                    m.OneApptPerClient = false;
                    m.ShowOneApptPerClient = true;
                }
            }
        }

        /// <summary>
        /// Same suffix parsing as SetOneApptPerClientOptions, applied to the NumPCA mapping's
        /// IncludeCustomer flag. ":True" gives true; any other non-empty text gives false with
        /// ":False" stripped; empty hides the option.
        /// </summary>
        private static void SetIncludeCustomerOptions(CustomImportDefMapping m)
        {
            if (string.IsNullOrEmpty(m.MapFrom))
            {
                m.ShowIncludeCustomer = false;
                m.IncludeCustomer = null;
            }
            else
            {
                if (m.MapFrom.Contains(":True"))
                {
                    m.MapFrom = m.MapFrom.Replace(":True", "");
                    m.IncludeCustomer = true;
                    m.ShowIncludeCustomer = true;
                }
                else
                {
                    if (m.MapFrom.Contains(":False"))
                    {
                        m.MapFrom = m.MapFrom.Replace(":False", "");
                    }

                    m.IncludeCustomer = false;
                    m.ShowIncludeCustomer = true;
                }
            }
        }

        /// <summary>
        /// Puts the file-import view back to its starting state and rebuilds every funding-source
        /// list. The file combo and each API tab filter ActiveFundingSourceList by Brokerage
        /// (compared upper-cased, so stored case does not matter), API credentials and
        /// UseATMSNewApi. A tab becomes visible only when its filter finds a source, and its date
        /// then defaults to tomorrow in client time.
        /// </summary>
        public void DoInit()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            textBlockImportType.Text = "Brokerage Import";
            buttonReturnFromImport.Visibility = btnImportTrips.Visibility = System.Windows.Visibility.Visible;
            stackPanelTripImportInfo.Visibility = System.Windows.Visibility.Hidden;
            tabItemOptions.IsEnabled = true;
            _textBlockHeading.Text = "Trip Import";
            textImportProgress.Text = "Select brokerage trip file to import (CSV format)...";
            progressBarImport.Visibility = mapImport.Visibility = Visibility.Hidden;
            dataGridImportTrips.ItemsSource = null;
            dataGridImportTrips.Visibility = Visibility.Hidden;

            // Hide all API Tabs
            // Then show appropriate tabs according to the funding sources.
            tabItemMASImport.Visibility = System.Windows.Visibility.Hidden;
            tabItemMTMImport.Visibility = System.Windows.Visibility.Hidden;
            tabItemTrapezeImport.Visibility = System.Windows.Visibility.Hidden;

            List<FundingSource> list = new List<FundingSource>();

            // While ModivCareStartDate still holds DateTime.MinValue, as it does before its fetch
            // returns, this test counts as passed. Once it has passed, sources with UseATMSNewApi
            // 2 are left out of the file-import combo.
            if (((App)Application.Current).ModivCareStartDate.Date <= DateTime.Now.Date)
            {
                list = ((App)Application.Current).ActiveFundingSourceList.Where(f => f.UseATMSNewApi != 2).ToList();
            }
            else
            {
                list = ((App)Application.Current).ActiveFundingSourceList;
            }

            // Sources of the brokerage tested here that have UseATMSNewApi 1 are removed from the
            // file combo whatever the date. The same value also keeps them off that brokerage's
            // own API tab, because listMTM below requires UseATMSNewApi other than 1.
            List<int> mtmAPIFundingSourceIds = list.Where(f => (f.Brokerage.ToUpper().Equals("MTM") && f.UseATMSNewApi == 1))
                .Select(f => f.FundingSourceId).ToList();

            list = list.Where(x => mtmAPIFundingSourceIds.Contains(x.FundingSourceId) == false).ToList();
            cboImportFundingSource.ItemsSource = list;

            // A source qualifies for the first API tab in one of two ways: its brokerage string
            // matches and all three ATMS credentials are non-empty, or its UseATMSNewApi is
            // non-zero, whatever its brokerage.
            List<FundingSource> listF = ((App)Application.Current).ActiveFundingSourceList.Where(x => 
                        (x.Brokerage.ToUpper().Equals("LOGISTICARE") 
                            && x.ATMSAPIKey != null && x.ATMSAPIKey.Length > 0 
                            && x.ATMSUserName != null && x.ATMSUserName.Length > 0 
                            && x.ATMSStateAbbr != null && x.ATMSStateAbbr.Length > 0)
                        || x.UseATMSNewApi != 0).ToList();

            if (listF.Count > 0)
            {
                cboLogisticareFundingSourceSelect.ItemsSource = listF;
                // The source picker appears only when there is a choice; the first source is
                // preselected either way.
                stackPanelVallenexFundingSourceSelect.Visibility = (listF.Count > 1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                cboLogisticareFundingSourceSelect.SelectedItem = listF.Select(x => x).FirstOrDefault();

                // show the ModivCare tab for users that are not GARLEREX or have not passed the start date.
                if (listF.Count(c => c.UseATMSNewApi == 2) == 0
                    || (((App)Application.Current).ModivCareStartDate.Date > DateTime.Now.Date))
                {
                    // The tab stays hidden once the start date has passed and any one qualifying
                    // source has UseATMSNewApi 2; a single such source hides it for all of them.
                    tabItemLogisticareImport.Visibility = System.Windows.Visibility.Visible;
                    // The import button stays hidden and disabled until a fetch reports trips.
                    datePickerLogisticareImport.SelectedDate = UtilTool.NowForClient().Date.AddDays(1);
                    btnLogisticareImportTrip.IsEnabled = false;
                    textBlockLogisticareAPIImportStatus.Text = string.Empty;
                    btnLogisticareImportTrip.Visibility = Visibility.Hidden;
                }
                else
                {
                    // no trips are available for viewing prior to each clients individual go-live date.
                    // meaning, the date for the first ModivCare schedule that has some trips.
                    tabItemLogisticareImport.Visibility = System.Windows.Visibility.Hidden;
                }
            }

            // Each remaining tab requires a non-empty ATMSAPIKey for its brokerage string and
            // follows the same pattern. The picker shows only for several sources, the first is
            // preselected, the tab is shown, the date is set to tomorrow, and the import button
            // stays hidden until a fetch.
            List<FundingSource> listM = ((App)Application.Current).ActiveFundingSourceList.Where(x => x.Brokerage.ToUpper().Equals("MAS")
                                                                                && x.ATMSAPIKey.Length > 0).ToList();

            if (listM.Count > 0)
            {
                cboMASFundingSourceSelect.ItemsSource = listM;
                stackPanelMASFundingSourceSelect.Visibility = (listM.Count > 1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                cboMASFundingSourceSelect.SelectedItem = listM.Select(x => x).FirstOrDefault();

                tabItemMASImport.Visibility = System.Windows.Visibility.Visible;
                datePickerMASImport.SelectedDate = UtilTool.NowForClient().Date.AddDays(1);
                btnMASImportTrip.IsEnabled = false;
                textBlockMASAPIImportStatus.Text = string.Empty;
                btnMASImportTrip.Visibility = Visibility.Hidden;
            }

            List<FundingSource> listMTM = ((App)Application.Current).ActiveFundingSourceList.Where(x => x.Brokerage.ToUpper().Equals("MTM")
                                                                                && x.ATMSAPIKey.Length > 0
                                                                                && x.UseATMSNewApi != 1).ToList();

            if (listMTM.Count > 0)
            {
                cboMTMFundingSourceSelect.ItemsSource = listMTM;
                stackPanelMTMFundingSourceSelect.Visibility = (listMTM.Count > 1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                cboMTMFundingSourceSelect.SelectedItem = listMTM.Select(x => x).FirstOrDefault();

                tabItemMTMImport.Visibility = System.Windows.Visibility.Visible;
                datePickerMTMImport.SelectedDate = UtilTool.NowForClient().Date.AddDays(1);
                btnMTMImportTrip.IsEnabled = false;
                textBlockMTMAPIImportStatus.Text = string.Empty;
                btnMTMImportTrip.Visibility = Visibility.Hidden;
            }

            List<FundingSource> listTrapeze = ((App)Application.Current).ActiveFundingSourceList.Where(x => x.Brokerage.ToUpper().Equals("TRAPEZE")
                                                                  && x.ATMSAPIKey.Length > 0).ToList();

            if (listTrapeze.Any())
            {
                cboTrapezeFundingSourceSelect.ItemsSource = listTrapeze;
                stackPanelTrapezeFundingSourceSelect.Visibility = (listTrapeze.Count > 1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                cboTrapezeFundingSourceSelect.SelectedItem = listTrapeze.First();

                tabItemTrapezeImport.Visibility = System.Windows.Visibility.Visible;
                datePickerTrapezeImport.SelectedDate = UtilTool.NowForClient().Date.AddDays(1);
                btnTrapezeImportTrip.IsEnabled = false;
                textBlockTrapezeAPIImportStatus.Text = string.Empty;
                btnTrapezeImportTrip.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Reads the chosen file, picks a parsing tool by the file's leading text and starts
        /// LoadFile; the rest of the import continues in _importTool_OnFileLoadComplete.
        /// </summary>
        private void btnImportTrips_Click(object sender, RoutedEventArgs e)
        {
            string addressRule = string.Empty;

            // set the user setting (save it)
            if (_radioUseHighRule.IsChecked == true)
            {
                // The radio's Content text is what gets saved, so the Loaded switch restores the
                // choice only while the labels read exactly as its case strings. With neither
                // radio checked, an empty value is saved.
                addressRule = _radioUseHighRule.Content.ToString();
            }
            else if (_radioUseMediumRule.IsChecked == true)
            {
                addressRule = _radioUseMediumRule.Content.ToString();
            }

            Properties.Settings.Default.BrokerageImportAddressMatchingOption = addressRule;
            Properties.Settings.Default.Save();

            // ask user for location of the template file
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "CSV files (*.csv)|*.csv|TXT files (*.txt)|*.txt";
            Nullable<bool> result = fileDialog.ShowDialog();

            // load the template file
            string fileContents = string.Empty;

            // A cancelled dialog re-enables the Options tab and ends the import here.
            if (result.HasValue && result.Value == true)
            {
                try
                {
                    FileInfo fInfo = new FileInfo(fileDialog.FileName);

                    using (StreamReader sr = fInfo.OpenText())
                    {
                        fileContents = sr.ReadToEnd();
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message + "\n\n" + exc.StackTrace);
                    return;
                }
            }
            else
            {
                tabItemOptions.IsEnabled = true;
                return;
            }

            // In the case of custom imports, there may be more than one definition that begins with the same header.
            // The following is used to find all the definitions that match based on the beginning of the first row (the header).
            // If there are multiple definitions defined, a dialog is displayed so the user can chose the correct definition.
            ImportMatchMappings = new List<CustomImportDef>();

            // This is checked after the file is read, so a failed definition load cancels the
            // import instead of falling through to the built-in formats.
            if (ImportMappings == null)
            {
                tabItemOptions.IsEnabled = true;
                MessageBox.Show("The custom import definitions are not loaded. Import canceled.");
                return;
            }

            for (int i = 0; i < ImportMappings.Count; i++)
            {
                // Custom definitions are matched first and ignore case, so a definition whose
                // Header begins a built-in format's file takes priority over that format.
                if (fileContents.StartsWith(ImportMappings.ElementAt(i).Header, StringComparison.CurrentCultureIgnoreCase))
                {
                    ImportMatchMappings.Add(ImportMappings.ElementAt(i));
                }
            }

            // Create the appropriate import tool
            string defName = string.Empty;

            if (ImportMatchMappings.Count > 0)
            {
                CustomTripImportTool t;

                // A single match is used directly. Several matches open
                // CustomImportDefResolutionWindow so the user picks one, and closing it without a
                // choice cancels.
                if (ImportMatchMappings.Count == 1)
                {
                    defName = "CUSTOM - " + ImportMatchMappings.ElementAt(0).Name;
                    t = new CustomTripImportTool(ImportMatchMappings.ElementAt(0), fileContents);
                }
                else
                {
                    PopupWindows.CustomImportDefResolutionWindow dResolution = new PopupWindows.CustomImportDefResolutionWindow(ImportMatchMappings);

                    if (dResolution.ShowDialog() == true)
                    {
                        defName = "CUSTOM - " + dResolution.selected.Name;
                        t = new CustomTripImportTool(dResolution.selected, fileContents);
                    }
                    else
                    {
                        tabItemOptions.IsEnabled = true;
                        MessageBox.Show("You must select a definition with which to import the file");
                        return;
                    }
                }

                // Custom tools need an explicitly selected funding source; this branch falls back
                // to no default.
                if (cboImportFundingSource.SelectedItem == null)
                {
                    tabItemOptions.IsEnabled = true;
                    MessageBox.Show("You must select a funding source from the \"Options\" tab");
                    return;
                }

                t.fSource = (FundingSource)cboImportFundingSource.SelectedItem;

                _importTool = t;
            }
            else if (fileContents.StartsWith("#,Member Name,Pickup Address,Pickup"))
            {
                // Built-in formats are tried in this order with case-sensitive prefixes, so the
                // order settles overlaps. A file beginning "Trip ID,Confirmation
                // Number,Passengers" goes to DispatchBotImportTool, while other "Trip ID" files
                // reach AmbianceTripImportTool further down. The bare "Client" and "Route"
                // prefixes catch any header that starts with those words.
                _importTool = new VeyoImportTool(fileContents);
            }
            else if (fileContents.StartsWith("Trip ID,Confirmation Number,Passengers"))
            {
                _importTool = new DispatchBotImportTool(fileContents);
            }
            else if (fileContents.StartsWith("Export ID\tRecord_Number"))
            {
                _importTool = new MASTripImportTool(fileContents);
            }
            else if (fileContents.StartsWith(",,,Prescheduled Transports"))
            {
                _importTool = new PelvoVoTool(fileContents);
            }
            else if (fileContents.StartsWith("Trip Number,Trip Date,Appointment Time,Name,Member Age,Pickup Address,Pickup "))
            {
                _importTool = new Access2CareTripTool(fileContents);
            }
            else if (fileContents.StartsWith("Business Unit Identifier"))
            {
                _importTool = new Access2CareTripToolNew(fileContents);
            }
            else if (fileContents.StartsWith("Operator,Client Name,Phone") || fileContents.StartsWith("\"From:") || fileContents.StartsWith("From:"))
            {
                _importTool = new TMSTripTool(fileContents);
            }
            else if (fileContents.StartsWith("Client"))
            {
                _importTool = new SoutheastTransTripTool(fileContents);
            }
            else if (fileContents.StartsWith("TripID"))
            {
                _importTool = new TotalTransitTripTool(fileContents);
            }
            else if (fileContents.StartsWith("Taxi Manifest"))
            {
                _importTool = new CARTTripTool(fileContents);
            }
            else if ((fileContents.StartsWith("ZalvoLia")) || (fileContents.StartsWith("GalbeVan")))
            {
                _importTool = new ZalvoLiaTripTool(fileContents);
            }
            else if (fileContents.StartsWith("Route"))
            {
                _importTool = new CARTTripTool2(fileContents);
            }
            else if (fileContents.Replace(@"""", string.Empty).StartsWith("Medicaid Number") || fileContents.StartsWith("Trip Status") ||
                    fileContents.StartsWith("Additional Passengers With Appointments"))
            {
                // Only the "Medicaid Number" test ignores double quotes, so a header with that
                // name in quotes still matches.
                _importTool = new MTMImportTool(fileContents);
            }
            else if (fileContents.StartsWith("Trip,Last,First,Mid.,Ambulatory,Mobility"))
            {
                _importTool = new OregonImportTool(fileContents);
            }
            else if (fileContents.StartsWith("Trips,,,,,,,"))
            {
                // This header is recognized only to be rejected.
                tabItemOptions.IsEnabled = true;
                MessageBox.Show("This file format is not supported. Import canceled.");
                return;
            }
            else if (fileContents.StartsWith("Trip ID"))
            {
                _importTool = new AmbianceTripImportTool(fileContents);
            }
            else if (fileContents.StartsWith("CustomerPhone"))
            {
                _importTool = new RouteMatchTripImportTool(fileContents);
            }
            else if (fileContents.StartsWith("Trip Schedule:"))
            {
                _importTool = new WAMedicaidImportTool(fileContents);
            }
            else if (fileContents.Contains("notesSummary,county,serviceTypeRequested"))
            {
                _importTool = new SecureTransImportTool(fileContents);
            }
            else if (fileContents.StartsWith("Provider Verification List"))
            {
                _importTool = new SecureMedImportTool(fileContents);
            }
            else if (fileContents.ToUpper().StartsWith("TEXTBOX"))
            {
                // The TEXTBOX test and both marker searches run on upper-cased text, so case is
                // ignored. The marker may appear anywhere in the file, and a file holding both
                // markers goes to the first tool.
                if (Regex.Matches(fileContents.ToUpper(), "Auth: ".ToUpper()).Count > 0)
                {
                    _importTool = new SelteroImportTool1(fileContents);
                }
                else if (Regex.Matches(fileContents.ToUpper(), "Book Id: ".ToUpper()).Count > 0)
                {
                    _importTool = new CTSImportTool(fileContents);
                }
                else
                {
                    tabItemOptions.IsEnabled = true;
                    MessageBox.Show("This file format is not supported. Import canceled.");
                    return;
                }
            }
            else
            {
                // Any unrecognized file is parsed by VallenexTripTool. A chosen funding source is
                // confirmed first; if none is chosen, one is taken from the sources whose
                // Brokerage matches the string below.
                if (cboImportFundingSource.SelectedItem != null)
                {
                    FundingSource selectedFundingSource = (FundingSource)cboImportFundingSource.SelectedItem;

                    if (MessageBox.Show("The selected Funding Source is '" + selectedFundingSource.Name + "'.\r\n\r\nContinue import?", "Funding Source Selection", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        return;
                    }
                }
                else
                {
                    // With no source chosen: no match asks whether to continue without one,
                    // exactly one match is selected silently, and several ask first and then
                    // select the first. Setting SelectedItem also fires
                    // cboImportFundingSource_SelectionChanged.
                    List<FundingSource> listLC = ((App)Application.Current).ActiveFundingSourceList.Where(f => f.Brokerage.ToUpper().Equals("LOGISTICARE")).ToList();

                    if (listLC.Count == 0)
                    {
                        if (MessageBox.Show("There is no Funding Source specified as 'Logisticare'. Use the Funding Source selection under the 'Options' tab to specify a Funding Source other than the default 'Logisticare'.\r\n\r\nContinue import?", "Funding Source Selection", MessageBoxButton.YesNo) == MessageBoxResult.No)
                        {
                            return;
                        }
                    }
                    else if (listLC.Count == 1)
                    {
                        // set the list box to the first funding source that is a logisticare option (NONE, etc) - there should only be one LC fs
                        cboImportFundingSource.SelectedItem = listLC[0];
                    }
                    else if (listLC.Count > 1)
                    {
                        if (MessageBox.Show("There is more than one 'Logisticare' Funding Source. Use the Funding Source selection under the 'Options' tab to specify a Funding Source other than the default 'Logisticare'.\r\n\r\nContinue import?", "Funding Source Selection", MessageBoxButton.YesNo) == MessageBoxResult.No)
                        {
                            return;
                        }
                        else
                        {
                            cboImportFundingSource.SelectedItem = listLC[0];
                        }
                    }
                }

                _importTool = new VallenexTripTool(fileContents);
            }

            // based on the standard/custom import tool that was instantiated and the selected Funding Source from the Options tab, 
            // set the funding source id and label/header accordingly
            if (cboImportFundingSource.SelectedItem != null)
            {
                // A selected source always overrides the tool's own funding source, both for the
                // id sent with the trips and for the heading.
                FundingSource selectedFundingSource = (FundingSource)cboImportFundingSource.SelectedItem;
                _importTool.FundingSourceId = selectedFundingSource.FundingSourceId;
                _textBlockHeading.Text = selectedFundingSource.Name + " Trip Import";
            }
            else if (cboImportFundingSource.SelectedItem != null)
            {
                FundingSource selectedFundingSource = (FundingSource)cboImportFundingSource.SelectedItem;
                _importTool.FundingSourceId = selectedFundingSource.FundingSourceId;
                _textBlockHeading.Text = selectedFundingSource.Name + " Trip Import";
            }
            else
            {
                // Without a selection, only a tool that recognized its own source
                // (SelFundingSource not Unknown) may continue, and the heading then uses that enum
                // name.
                if (_importTool.SelFundingSource == TripImportTool.SupportedFundingSource.Unknown)
                {
                    MessageBox.Show("The Funding Source is unknown. A Funding Source must be selected prior to import.", "Import Canceled", MessageBoxButton.OK);
                    tabItemOptions.IsEnabled = true;
                    return;
                }

                // else set the funding source id and header (from the Option tab) appropriately.
                _textBlockHeading.Text = _importTool.SelFundingSource.ToString() + " Trip Import";
            }

            // set the import type label on left bottom to whether a custom or standard import
            textBlockImportType.Text = string.IsNullOrEmpty(defName) ? "STANDARD - " + _importTool.GetName() : defName;

            // The handler is attached before LoadFile, so a completion raised during the call
            // still reaches it. The session timeout is suspended for the long-running import.
            _importTool.OnFileLoadComplete += _importTool_OnFileLoadComplete;
            ((App)Application.Current).TimeoutTimerEnabled = false;

            // Start importing with the currently instantiated import tool.
            _importTool.LoadFile();

            // An ErrorMessage left by LoadFile means the load failed. The handler is detached so
            // this tool can no longer start the upload chain.
            if (!string.IsNullOrEmpty(_importTool.ErrorMessage))
            {
                _importTool.OnFileLoadComplete -= _importTool_OnFileLoadComplete;
                MessageBox.Show(_importTool.ErrorMessage, "Import Canceled", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// First step after a tool has parsed its input, whether a file or an API list. Every
        /// customer's SpaceType must exist in App.SpaceTypes; otherwise the import stops here
        /// before anything is sent.
        /// </summary>
        private void _importTool_OnFileLoadComplete(object sender)
        {
            // Check that all space types were imported
            string missingSpaceTypes = string.Empty;
            int count = 0;
            // Each customer is checked separately, so a missing type is listed once per customer.
            // Example: types WC, XL, XL with only WC defined give count 2, the list 'XL','XL', and
            // the plural wording.
            foreach (var c in _importTool.CustomerList)
            {
                if (((App)Application.Current).SpaceTypes.Where(x => x.SpaceType == c.SpaceType).Count() == 0)
                {
                    count++;
                    missingSpaceTypes += string.IsNullOrEmpty(missingSpaceTypes) ? string.Empty : ",";
                    missingSpaceTypes += "'" + c.SpaceType + "'";
                }
            }
            if (!string.IsNullOrEmpty(missingSpaceTypes))
            {
                string message = string.Empty;
                if (count == 1)
                {
                    message = "The following Space Types is not defined:";
                }
                else
                {
                    message = "The following Space Types are not defined:";
                }

                MessageBox.Show(message + missingSpaceTypes + "\r\nImport canceled.");
                return;
            }

            // get the billing item list here and save it in the import tool
            textImportProgress.Text = "Importing data...";

            // An empty trip list ends the run and resets the prompt.
            if (_importTool.ImportTrips.Count > 0)
            {
                ImportTrips(_importTool.ImportTrips);
            }
            else
            {
                textImportProgress.Text = "Select brokerage trip file to import (CSV format)...";
                MessageBox.Show("No trips imported");
            }
        }

        /// <summary>
        /// Shows the parsed trips and starts the server phase. If the tool collected funding-source
        /// names, those are upserted first. Otherwise the billing items for the single
        /// FundingSourceId are fetched directly.
        /// </summary>
        private void ImportTrips(List<LogisticareImportTrip> list)
        {
            dataGridImportTrips.Visibility = Visibility.Visible;
            dataGridImportTrips.ItemsSource = list;

            // The first trip's service date sets the billing-item window from that day to the
            // next, which is why _importTool_OnFileLoadComplete only calls this with a non-empty
            // list.
            DateTime from = _importTool.ImportTrips[0].ServiceDate;
            // The return and import buttons stay hidden until the chain ends or fails, so a second
            // run cannot be started while the index fields are in use.
            buttonReturnFromImport.Visibility = btnImportTrips.Visibility = System.Windows.Visibility.Hidden;
            this.Cursor = Cursors.Wait;

            var client = ((App)Application.Current).GetSVServiceClient();

            if (_importTool.FundingSourceList.Count == 0)
            {
                client.GetFundingSourceBillingItemsCompleted += getBillinItemsProxy_GetFundingSourceBillingItemsCompleted;
                client.GetFundingSourceBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _importTool.FundingSourceId,
                    from.ToShortDateString(), from.AddDays(1).ToShortDateString());
            }
            else
            {
                textImportProgress.Text = "Uploading funding sources...";

                progressBarImport.Minimum = 0;
                progressBarImport.Maximum = _importTool.FundingSourceList.Count;
                progressBarImport.Value = 0;
                _curFundingSourceIdx = 0;
                GetFundingSource(_curFundingSourceIdx);
            }
        }

        /// <summary>
        /// Billing items are filed under the first item's FundingSourceId. An empty result
        /// therefore adds no dictionary entry, yet BillingItems is still set to that empty list
        /// before geocoding starts.
        /// </summary>
        private void getBillinItemsProxy_GetFundingSourceBillingItemsCompleted(object sender, GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            if (e.Result.Count > 0)
            {
                _importTool.BillingItemsByFundingSource.Add(e.Result[0].FundingSourceId, e.Result);
            }

            // kick off the geocoding process
            _importTool.BillingItems = e.Result;
            StartGeoCode();
        }

        /// <summary>
        /// Adds AddressList entries to the tool's _dictLocationNames, keyed by address and city
        /// upper-cased and trimmed; the first entry wins for a repeated key. Example: "12 Oak St"
        /// in "Springfield" gives "12 OAK ST, SPRINGFIELD", and an empty city gives "12 OAK ST,".
        /// The saved-location lookup runs next when LocationList has entries; otherwise address
        /// geocoding starts.
        /// </summary>
        private void StartGeoCode()
        {
            // build a dictionary of names
            foreach (var addr in _importTool.AddressList)
            {
                string addrKey = (addr.Address + ", " + addr.City).Trim().ToUpper();
                if (!_importTool._dictLocationNames.ContainsKey(addrKey))
                {
                    _importTool._dictLocationNames.Add(addrKey, addr);
                }
            }

            if (_importTool.LocationList.Count > 0)
            {
                textImportProgress.Text = "Matching " + _importTool.LocationList.Count.ToString() + " unique locations...";
                progressBarImport.Visibility = System.Windows.Visibility.Visible;

                progressBarImport.Minimum = 0;
                progressBarImport.Maximum = _importTool.LocationList.Count;

                GetLocation(0);
            }
            else
            {
                StartAddressGeocoding();
            }
        }
                
        /// <summary>
        /// Second geocoding phase. It walks AddressList from index 0, one address at a time,
        /// through LogImportAddressMatch and ProcessGeoRequest.
        /// </summary>
        private void StartAddressGeocoding()
        {
            // for each unique address, get a list of locations
            textImportProgress.Text = "Geocoding " + _importTool.AddressList.Count.ToString() + " unique addresses...";
            progressBarImport.Visibility = System.Windows.Visibility.Visible;

            progressBarImport.Minimum = 0;
            progressBarImport.Maximum = _importTool.AddressList.Count;

            LogImportAddressMatch(0);
        }

        /// <summary>
        /// Asks the server for saved locations, using a dictionary key as the hint. The key is
        /// taken by position from _dictLocationNames.Keys, while the reply updates LocationList at
        /// the same index, so the two collections are paired by position.
        /// </summary>
        private void GetLocation(int index)
        {
            progressBarImport.Value = index;
            _curAddressIdx = index;
            string addrKey = _importTool._dictLocationNames.Keys.ToArray()[_curAddressIdx];

            var client = ((App)Application.Current).GetSVServiceClient();
            client.GetLocationsWithHintCompleted += getLocProxy_GetLocationsWithHintCompleted;
            client.GetLocationsWithHintAsync(((App)Application.Current).WCFToken,((App)Application.Current).User.SVClientId, addrKey);
        }

        private void getLocProxy_GetLocationsWithHintCompleted(object sender, GetLocationsWithHintCompletedEventArgs e)
        {
            // convert NAddressLocation from webservice object to our object
            NAddressLocation curAddress = _importTool.LocationList[_curAddressIdx];

            // Coordinates are taken only when the server returns exactly one location whose
            // address equals this entry's, ignoring case and outer spaces. Zero or several results
            // leave the entry unchanged.
            if (e.Result.Count == 1 && e.Result[0].Address.ToUpper().Trim() == curAddress.Address.ToUpper().Trim())
            {
                curAddress.Latitude = e.Result[0].Latitude;
                curAddress.Longitude = e.Result[0].Longitude;
            }

            // After the last LocationList entry, address geocoding starts; otherwise the next
            // lookup is sent from this callback.
            if (++_curAddressIdx > _importTool.LocationList.Count() - 1)
            {
                StartAddressGeocoding();
                return;
            }
            GetLocation(_curAddressIdx);
        }

        /// <summary>
        /// Upserts one customer; the reply records its server id. Birth dates earlier than the
        /// floor built here, such as an unset DateTime.MinValue, are raised to that floor before
        /// sending.
        /// </summary>
        private void GetCustomerId(int idx)
        {
            progressBarImport.Value = idx;
            _curCustIdx = idx;
            Customer curCust = _importTool.CustomerList[_curCustIdx];

            if (curCust.DateOfBirth < new DateTime(1900, 1, 1)) curCust.DateOfBirth = new DateTime(1900, 1, 1);

            ReportService.ReportingServiceClient client = ((App)Application.Current).GetReportServiceClient();
            client.InsertOrUpdateLogisticareCustomerCompleted += getCustIdProxy_InsertOrUpdateLogisticareCustomerCompleted;
            client.InsertOrUpdateLogisticareCustomerAsync(((App)Application.Current).User.SVClientId, 
                curCust, ((App)Application.Current).User.Email);
        }
        /// <summary>
        /// Any error stops the customer chain with a message, and no later step of the import runs.
        /// </summary>
        private void getCustIdProxy_InsertOrUpdateLogisticareCustomerCompleted(object sender, ReportService.InsertOrUpdateLogisticareCustomerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }

            if (!string.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
                return;
            }

            Customer curCust = _importTool.CustomerList[_curCustIdx];
            curCust.CustomerId = e.Result.CustomerId;

            // update the import tool's list with the new customer id
            if (!(string.IsNullOrEmpty(e.Result.ClientCode.ToUpper().Trim())))
            {
                // The server's client code wins when it is non-empty and differs ignoring case.
                // ReplaceClientCode updates the tool's other references before the customer's own
                // code changes. Example: local "ABC" and server " abc " keep "ABC"; server "XYZ9"
                // replaces it.
                if (!(curCust.ClientCode.ToUpper().Equals(e.Result.ClientCode.ToUpper().Trim())))
                {
                    _importTool.ReplaceClientCode(curCust.ClientCode, e.Result.ClientCode);
                    curCust.ClientCode = e.Result.ClientCode;
                }
            }

            // try to import the next one
            if (++_curCustIdx > _importTool.CustomerList.Count() - 1)
            {
                this.Cursor = Cursors.Arrow;

                StartTripImport();
                return;
            }

            GetCustomerId(_curCustIdx);
        }

        /// <summary>
        /// Builds NSchTrip objects from the processed customers and addresses. It then either
        /// computes distances and charges through TripDistUpdateTool, or starts uploading directly
        /// when the funding source keeps imported distances or is missing from the client cache.
        /// </summary>
        private void StartTripImport()
        {
            this.Cursor = Cursors.Arrow;

            // add trips to the import tool's trip list
            _importTool.CreateTrips();

            _importTool.UpdateReturnTimes();

            // if the option to copy pickup phone to dropoff phone was selected...       
            if (_checkBoxCopyPickupPhone.IsChecked.HasValue)
            {
                if (_checkBoxCopyPickupPhone.IsChecked.Value)
                {
                    // For each pickup customer, the first trip with a dropoff NoLaterThan supplies
                    // the pickup phone, which is copied onto that customer's trips that have none.
                    // Example: customer 7's appointment trip has pickup phone 555-0100, so its
                    // return trip's pickup phone becomes 555-0100. A customer with no appointment
                    // trip keeps its phones.
                    List<int?> custList = _importTool.TripList.Select(x => x.PickupEvent.CustomerId).Distinct().ToList();

                    foreach(int? cust in custList)
                    {
                        // the customer's trip that has an appointment time
                        NSchTrip tr = _importTool.TripList.Where(x => x.PickupEvent.CustomerId.Equals(cust)
                                        && x.DropoffEvent.NoLaterThan != null).FirstOrDefault();

                        if (tr != null)
                        {
                            foreach (NSchTrip t in _importTool.TripList.Where(x => x.PickupEvent.CustomerId.Equals(cust)
                                                                                            && x.DropoffEvent.NoLaterThan == null).ToList())
                            {
                                t.PickupEvent.Phone = tr.PickupEvent.Phone;
                            }
                        }
                    }
                }
            }

            // get the funding source for the trips tools import...
            FundingSource fs = new FundingSource();

            // TryGetValue overwrites fs; a miss skips the distance update.
            bool fundingSourceFound = ((App)Application.Current).FundingSourceDict.TryGetValue(_importTool.FundingSourceId, out fs);

            if (fundingSourceFound && fs.DistChargeCalcMode != FundingSource.DistanceChargeCalcMode.Imported)
            {
                // use the cached control for distance calcs
                TripDistUpdateTool tdut = new TripDistUpdateTool(string.IsNullOrEmpty(mapImport._mapSessionId)
                                            ? ((App)Application.Current).BingMapKey : mapImport._mapSessionId);

                // Each trip's pickup and dropoff coordinates are queued;
                // tdut_OnDistanceUpdateComplete later looks them up by the same four values. The
                // map control's session id is preferred over the stored key when it has one.
                foreach (var trip in _importTool.TripList)
                {
                    tdut.AddFromToLoc(trip.PickupEvent.EventLocation.Latitude, trip.PickupEvent.EventLocation.Longitude,
                        trip.DropoffEvent.EventLocation.Latitude, trip.DropoffEvent.EventLocation.Longitude);
                }

                // The handlers are attached before UpdateDistances so no status or completion is
                // missed.
                tdut.OnStatusChanged += tdut_OnStatusChanged;
                tdut.OnDistanceUpdateComplete += tdut_OnDistanceUpdateComplete;
                tdut.UpdateDistances();
            }
            else
            {
                // Same upload start as tdut_OnDistanceUpdateComplete, but without recalculating
                // distances or charges.
                textImportProgress.Text = "Uploading trips...";

                progressBarImport.Minimum = 0;
                progressBarImport.Maximum = _importTool.TripList.Count;
                progressBarImport.Value = 0;
                _curTripIdx = 0;
                stackPanelTripImportInfo.Visibility = System.Windows.Visibility.Visible;

                // don't want to draw routes and markers on import map control.  time consuming and useless.
                mapImport.mapLayerAll.Children.Clear();
                textBlockCurTrip.Text = textBlockCurTrip1.Text = textBlockCurTrip2.Text = textBlockCurTrip3.Text = string.Empty;

                // start uploading the trips one by one
                UploadTrip(_curTripIdx);
            }
        }
        /// <summary>
        /// Upserts one funding source by name. The idx argument only moves the progress bar; the
        /// name comes from _curFundingSourceIdx, which callers keep equal to it.
        /// </summary>
        private void GetFundingSource(int idx)
        {
            progressBarImport.Value = idx;

            ReportService.ReportingServiceClient client = ((App)Application.Current).GetReportServiceClient();
            client.InsertOrUpdateFundingSourceCompleted += getFundingSourceProxy_InsertOrUpdateFundingSourceCompleted;
            client.InsertOrUpdateFundingSourceAsync(((App)Application.Current).User.SVClientId, _importTool.FundingSourceList[_curFundingSourceIdx],
                ((App)Application.Current).User.Email);
        }
        /// <summary>
        /// Fetches billing items for the funding source at _curFundingSourceIdx, using the id its
        /// upsert returned and the same date window as ImportTrips; idx is not read.
        /// </summary>
        private void GetFundingSourceBillingItems(int idx)
        {
            DateTime from = _importTool.ImportTrips[0].ServiceDate;
            var client = ((App)Application.Current).GetSVServiceClient();
            client.GetFundingSourceBillingItemsCompleted += getFundingSourceBillingItemsProxy_GetFundingSourceBillingItemsCompleted;
            int fundingSourceId = _importTool.DictFundingSource[_importTool.FundingSourceList[_curFundingSourceIdx]];

            client.GetFundingSourceBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fundingSourceId,
                from.ToShortDateString(), from.AddDays(1).ToShortDateString());
        }
        private void getFundingSourceBillingItemsProxy_GetFundingSourceBillingItemsCompleted(object sender, GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            // add onto the billing item dictionary in import tool
            int fsid = _importTool.DictFundingSource[_importTool.FundingSourceList[_curFundingSourceIdx]];
            // Billing items are stored under the upserted id. Once every source has its items,
            // geocoding starts.
            _importTool.BillingItemsByFundingSource.Add(fsid, e.Result);

            if (++_curFundingSourceIdx > _importTool.FundingSourceList.Count - 1)
            {
                // start geocoding
                StartGeoCode();
                return;
            }

            GetFundingSourceBillingItems(_curFundingSourceIdx);
        }

        /// <summary>
        /// A message or an id of 0 ends the chain, restores the cursor and timeout, and shows the
        /// return button. Otherwise the name-to-id map is updated, and the App caches either gain
        /// the source if it is new or clear its Inactive flag.
        /// </summary>
        private void getFundingSourceProxy_InsertOrUpdateFundingSourceCompleted(object sender, ReportService.InsertOrUpdateFundingSourceCompletedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(e.errorMsg) || e.Result == 0)
            {
                MessageBox.Show(!string.IsNullOrWhiteSpace(e.errorMsg) ? e.errorMsg : "Funding source id return 0");
                this.Cursor = Cursors.Arrow;
                ((App)Application.Current).TimeoutTimerEnabled = true;
                buttonReturnFromImport.Visibility = System.Windows.Visibility.Visible;
                return;
            }

            // add onto the dictionary in import tool
            _importTool.DictFundingSource[_importTool.FundingSourceList[_curFundingSourceIdx]] = e.Result;

            // add on to the client dictionary
            if (!((App)Application.Current).FundingSourceDict.ContainsKey(e.Result))
            {
                // A new cache entry carries only the name and id.
                FundingSource curFundingSource = new FundingSource();
                curFundingSource.Name = _importTool.FundingSourceList[_curFundingSourceIdx];
                curFundingSource.FundingSourceId = _importTool.DictFundingSource[_importTool.FundingSourceList[_curFundingSourceIdx]];

                ((App)Application.Current).FundingSourceDict.Add(curFundingSource.FundingSourceId, curFundingSource);
                ((App)Application.Current).FundingSourceList.Add(curFundingSource);
            }
            else
            {
                if (((App)Application.Current).FundingSourceDict[e.Result].Inactive == true)
                {
                    ((App)Application.Current).FundingSourceDict[e.Result].Inactive = false;
                }
            }

            // try to import the next one
            if (++_curFundingSourceIdx > _importTool.FundingSourceList.Count - 1)
            {
                // get the fs's billing items
                _curFundingSourceIdx = 0;
                // The index was reset to 0 so the billing-item chain walks the same names in the
                // same order.
                GetFundingSourceBillingItems(_curFundingSourceIdx);
                return;
            }

            GetFundingSource(_curFundingSourceIdx);
        }

        private void getFundingSourceBillinItemsProxy_GetFundingSourceBillingItemsCompleted(object sender, GetFundingSourceBillingItemsCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Sends one trip with its customer and the two option checkboxes, which are read fresh for
        /// every trip. The UI refresh is queued through the dispatcher, so it runs after this
        /// method returns and reads _curTripIdx at that time.
        /// </summary>
        private void UploadTrip(int tripIdx)
        {
            bool unSchScheduledTrips = false;
            if (_checkBoxUnschScheduledTrips.IsChecked.HasValue)
            {
                if (_checkBoxUnschScheduledTrips.IsChecked.Value)
                {
                    unSchScheduledTrips = true;
                }
            }

            bool allowUpdateOfPerformedTrips = false;
            if (_checkBoxAllowUpdateOfPerformedTrips.IsChecked.HasValue)
            {
                if (_checkBoxAllowUpdateOfPerformedTrips.IsChecked.Value)
                {
                    allowUpdateOfPerformedTrips = true;
                }
            }

            progressBarImport.Value = tripIdx;
            NSchTrip curTrip = _importTool.TripList[tripIdx];

            // update ui
            Dispatcher.BeginInvoke(new Action<NSchTrip>(UpdateUI), curTrip);

            ReportService.ReportingServiceClient repSvrclient = ((App)Application.Current).GetReportServiceClient();
            repSvrclient.UploadLogisticareTripCompleted += uploadTripProxy_UploadLogisticareTripCompleted;

            // Each reply continues in uploadTripProxy_UploadLogisticareTripCompleted, which sends
            // the next trip, so uploads never overlap.
            repSvrclient.UploadLogisticareTripAsync(((App)Application.Current).User.SVClientId, curTrip, curTrip.Customer, 
                ((App)Application.Current).User.Email, unSchScheduledTrips, allowUpdateOfPerformedTrips);
        }

        /// <summary>
        /// Shows "Importing n of m" with the customer's name and both addresses, and places pickup
        /// and dropoff markers at the trip's coordinates. Example: _curTripIdx 2 with 10 trips
        /// shows "Importing 3 of 10".
        /// </summary>
        private void UpdateUI(NSchTrip schTrip)
        {
            textImportProgress.Text = "Importing ";
            textBlockCurTrip.Text = (_curTripIdx + 1).ToString() + " of " + _importTool.TripList.Count.ToString();
            textImportProgress.Text += textBlockCurTrip.Text;
            textBlockCurTrip1.Text = schTrip.Customer.LastName + ", " + schTrip.Customer.FirstName + " " + schTrip.Customer.MiddleName;
            textBlockCurTrip2.Text = schTrip.PickupEvent.EventLocation.Address + ", " + schTrip.PickupEvent.EventLocation.City + " " + schTrip.PickupEvent.EventLocation.State;
            textBlockCurTrip3.Text = schTrip.DropoffEvent.EventLocation.Address + ", " + schTrip.DropoffEvent.EventLocation.City + " " + schTrip.DropoffEvent.EventLocation.State;

            // draw route map on map control (aesthetics)
            List<Location> waypoints = new List<Location>();
            waypoints.Add(new Location(schTrip.PickupEvent.EventLocation.Latitude, schTrip.PickupEvent.EventLocation.Longitude));
            waypoints.Add(new Location(schTrip.DropoffEvent.EventLocation.Latitude, schTrip.DropoffEvent.EventLocation.Longitude));
            // Clearing the layer first keeps only the current trip's two markers on it.
            mapImport.mapLayerImport.Children.Clear();

            // pickup and dropoff markers
            Button _pMarker = new Button();
            _pMarker.Style = (System.Windows.Style)((App)Application.Current).Resources["PickupButton"];

            Button _dMarker = new Button();
            _dMarker.Style = (System.Windows.Style)((App)Application.Current).Resources["DropoffButton"];

            mapImport.mapLayerImport.AddChild(_pMarker, waypoints[0]);
            mapImport.mapLayerImport.AddChild(_dMarker, waypoints[1]);
        }

        private void uploadTripProxy_UploadLogisticareTripCompleted(object sender, ReportService.UploadLogisticareTripCompletedEventArgs e)
        {
            try
            {
                // A server message ends the import at the current trip and returns to the host
                // just like a finished run.
                if (!string.IsNullOrEmpty(e.errorMsg))
                {
                    MessageBox.Show(e.errorMsg, "Import Error");

                    ((App)Application.Current).TimeoutTimerEnabled = true;
                    buttonReturnFromImport.Visibility = System.Windows.Visibility.Visible;
                    textImportProgress.Text = "All done!";
                    progressBarImport.Visibility = System.Windows.Visibility.Hidden;
                    buttonReturnFromImport_Click(this, null);

                    return;
                }

                // try to import the next one
                if (++_curTripIdx > _importTool.TripList.Count() - 1)
                {
                    // After the last trip, the timeout is restored and
                    // buttonReturnFromImport_Click reloads startup data before handing control
                    // back.
                    this.Cursor = Cursors.Arrow;

                    // go back to main menu
                    ((App)Application.Current).TimeoutTimerEnabled = true;
                    buttonReturnFromImport.Visibility = System.Windows.Visibility.Visible;
                    textImportProgress.Text = "All done!";
                    progressBarImport.Visibility = System.Windows.Visibility.Hidden;
                    buttonReturnFromImport_Click(this, null);
                }
                else
                {
                    // The next trip is sent from this callback, keeping uploads one at a time.
                    UploadTrip(_curTripIdx);
                }
            }
            catch (Exception exc)
            {
                // An exception while handling a completion ends the import, like a server error.
                MessageBox.Show(e.Error != null ? e.Error.Message : exc.Message, "Import Error");
                // Unlike the other two exits, this one stays on the import view instead of
                // returning to the host.
                this.Cursor = Cursors.Arrow;
                ((App)Application.Current).TimeoutTimerEnabled = true;
                buttonReturnFromImport.Visibility = System.Windows.Visibility.Visible;
                progressBarImport.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Resolves one AddressList entry, first by its location name, then by its address-and-city
        /// key in _dictLocationNames. Each hit is accepted only when the stored entry has a
        /// non-zero latitude and the same address text, ignoring case and outer spaces. A hit
        /// copies the coordinates and moves on with no network call; a miss builds a geocode query
        /// for ProcessGeoRequest, which moves on after the reply.
        /// </summary>
        public void LogImportAddressMatch(int idx)
        {
            progressBarImport.Value = idx;
            _curAddressIdx = idx;

            // Method 1: match via first line of full address.  if empty, match via first line of full address plus city.
            NAddressLocation curAddress = _importTool.AddressList[idx];
            // Built exactly like the keys in StartGeoCode. A latitude of 0 counts as not geocoded,
            // so such a stored entry never satisfies either match below.
            string addrKey = (curAddress.Address + ", " + curAddress.City).Trim().ToUpper();

            // Method 1A: Try to match on the location name first (if any). If name match, take it and done
            if (!string.IsNullOrEmpty(curAddress.LocationName) && _importTool._dictLocationNames.ContainsKey(curAddress.LocationName) && _importTool._dictLocationNames[curAddress.LocationName].Latitude != 0 &&  
                _importTool._dictLocationNames[curAddress.LocationName].Address.ToUpper().Trim() == curAddress.Address.ToUpper().Trim())
            {
                curAddress.Latitude = _importTool._dictLocationNames[curAddress.LocationName].Latitude;
                curAddress.Longitude = _importTool._dictLocationNames[curAddress.LocationName].Longitude;

                // get next one
                if (++_curAddressIdx > _importTool.AddressList.Count() - 1)
                {
                    DisplayLogAddresses();
                }
                else
                {
                    // A matched address moves on by calling this method again directly, so runs of
                    // matched addresses never wait on the network.
                    LogImportAddressMatch(_curAddressIdx);
                }

                return;
            }

            // Match on address and city
            if (_importTool._dictLocationNames.ContainsKey(addrKey) && _importTool._dictLocationNames[addrKey].Latitude != 0 && _importTool._dictLocationNames[addrKey].Address.ToUpper().Trim() == curAddress.Address.ToUpper().Trim())
            {
                // take geocodes of first in list
                curAddress.Latitude = _importTool._dictLocationNames[addrKey].Latitude;
                curAddress.Longitude = _importTool._dictLocationNames[addrKey].Longitude;

                // get next one
                if (++_curAddressIdx > _importTool.AddressList.Count() - 1)
                {
                    DisplayLogAddresses();
                }
                else
                {
                    LogImportAddressMatch(_curAddressIdx);
                }

                return;
            }

            // Method 3: Geocode
            // currently, there are three types of information to include for geocoding
            // 1. simple street address (may or may not include city, zip or state)
            // 2. poi or facility name and a street address (may or may not include city, zip or state)
            // 3. poi, facility name without an address?  Not available at this time.

            string geocodeAddress = curAddress.Address + (!string.IsNullOrEmpty(curAddress.City) ? "," + curAddress.City : string.Empty) 
                                    + (!string.IsNullOrEmpty(curAddress.State) ? "," + curAddress.State : string.Empty)
                                    + (!string.IsNullOrEmpty(curAddress.Zip) ? "," + curAddress.Zip : string.Empty);

            // The query joins the non-empty parts with commas and no spaces. Example: "12 Oak St",
            // "Springfield", an empty state and zip "12345" give "12 Oak St,Springfield,12345". Up
            // to five results are requested, but only the first is read.
            BingMapsRESTToolkit.GeocodeRequest geocodeRequest = new BingMapsRESTToolkit.GeocodeRequest()
            {
                Query = geocodeAddress,
                IncludeIso2 = true,
                IncludeNeighborhood = true,
                MaxResults = 5,
                BingMapsKey = string.IsNullOrEmpty(mapImport._mapSessionId) ? ((App)Application.Current).BingMapKey : mapImport._mapSessionId
            };

            ProcessGeoRequest(geocodeRequest);
        }
        /// <summary>
        /// Awaits the Bing Maps response, applies its first result under the confidence rule, and
        /// then moves to the next address. It is started from UI-thread callbacks, so the
        /// continuation after the await resumes on the UI thread and can update controls and call
        /// LogImportAddressMatch directly.
        /// </summary>
        private async void ProcessGeoRequest(BingMapsRESTToolkit.BaseRestRequest request)
        {
            NAddressLocation addr = null;

            try
            {
                // Make a request and get the response.
                BingMapsRESTToolkit.Response response = await BingMapsRESTToolkit.ServiceManager.GetResponseAsync(request);

                // A non-200 status or an empty result set leaves the address untouched, and the
                // walk continues.
                if (response.StatusCode == 200 && response.ResourceSets.Count() > 0 && response.ResourceSets[0].Resources.Count() > 0)
                {
                    BingMapsRESTToolkit.Location location = response.ResourceSets[0].Resources[0] as BingMapsRESTToolkit.Location;

                    // only accept geocodes from high and medium confidence, not low
                    // Readme for geocoding at: https://learn.microsoft.com/en-us/bingmaps/v8-web-control/service-request-urls/including-additional-properties-in-location-responses
                    // requires the request to include the key 'includeIso2', set to true
                    // requires the request to include the key 'includeNeighborhood', set to true

                    // confidence is an enum value with Low, Medium, High both for Street and City levels

                    // if option '_radioUseHighRule' is selected, only accept high confidence
                    if (location.Confidence.ToUpper() != "LOW" && (_radioUseHighRule.IsChecked != true || location.Confidence.ToUpper() == "HIGH"))
                    {
                        // Under the rule above, Low is always refused; with the high rule checked
                        // only High passes, otherwise Medium passes too. Example: a Medium result
                        // is taken under the medium rule and dropped under the high one.
                        bool isStateMatch = false, isCityMatch = false, isZipMatch = false;

                        // Empty State, City and Zip are filled from the result. Only when all
                        // three were empty and got filled is the street line replaced by the
                        // result's AddressLine, or emptied if it has none.
                        addr = _importTool.AddressList[_curAddressIdx];

                        if (string.IsNullOrEmpty(addr.State) && !string.IsNullOrEmpty(location.Address.AdminDistrict))
                        {
                            addr.State = location.Address.AdminDistrict;
                            isStateMatch = true;
                        }

                        if (string.IsNullOrEmpty(addr.City) && !string.IsNullOrEmpty(location.Address.Locality))
                        {
                            addr.City = location.Address.Locality;
                            isCityMatch = true;
                        }

                        if (string.IsNullOrEmpty(addr.Zip) && !string.IsNullOrEmpty(location.Address.PostalCode))
                        {
                            addr.Zip = location.Address.PostalCode;
                            isZipMatch = true;
                        }

                        if (isStateMatch && isCityMatch && isZipMatch)
                        {
                            addr.Address = string.IsNullOrEmpty(location.Address.AddressLine) ? string.Empty : location.Address.AddressLine;
                        }

                        // Coordinates[0] is latitude and Coordinates[1] is longitude.
                        addr.Latitude = location.Point.Coordinates[0];
                        addr.Longitude = location.Point.Coordinates[1];
                    }
                }
            }
            catch
            {
                // An exception after this entry was chosen zeroes its coordinates, marking it not
                // geocoded. An exception before that, such as a failed request, leaves the entry
                // as it was. Either way the walk continues below.
                if (addr != null)
                {
                    addr.Latitude = addr.Longitude = 0;
                }
            }

            // get next one
            if (++_curAddressIdx > _importTool.AddressList.Count() - 1)
            {
                DisplayLogAddresses();
            }
            else
            {
                LogImportAddressMatch(_curAddressIdx);
            }
        }

        /// <summary>
        /// Pins every AddressList entry with a non-zero latitude on mapLayerAll, reports the count,
        /// fits the map to the pins and moves on to customer processing. Example: 8 of 10 entries
        /// with coordinates shows "8 of 10 successfully geocoded".
        /// </summary>
        private void DisplayLogAddresses()
        {
            List<Location> locations = new List<Location>();
            int cnt = 0;

            foreach (var p in _importTool.AddressList)
            {
                if (p.Latitude != 0)
                {
                    cnt++;
                    Location pinLocation = new Location();
                    pinLocation.Latitude = p.Latitude;
                    pinLocation.Longitude = p.Longitude;

                    Button pMarker = new Button();
                    pMarker.ToolTip = p.LocationName + " " + p.Address + ", " + p.City;
                    pMarker.Style = (System.Windows.Style)((App)Application.Current).Resources["RoundButtonBlueSmall"];

                    mapImport.mapLayerAll.AddChild(pMarker, pinLocation);

                    locations.Add(pinLocation);
                }
            }

            textImportProgress.Text = cnt.ToString() + " of " + _importTool.AddressList.Count.ToString() + " successfully geocoded";

            mapImport.Visibility = System.Windows.Visibility.Visible;
            mapImport.SetView(new LocationRect(locations));
            btnImportTrips.Visibility = System.Windows.Visibility.Hidden;

            ProcessCustomers();
        }

        /// <summary>
        /// Copies each trip's computed distance, found by the four coordinates queued in
        /// StartTripImport, recalculates charges and starts uploading. A trip with no line keeps
        /// its existing distance fields but still gets its charges recalculated.
        /// </summary>
        private void tdut_OnDistanceUpdateComplete(object sender)
        {
            TripDistUpdateTool tdut = (TripDistUpdateTool)sender;            

            foreach (NSchTrip trip in _importTool.TripList)
            {
                LatLongLine distLine = tdut.GetLatLongLine(trip.PickupEvent.EventLocation.Latitude, trip.PickupEvent.EventLocation.Longitude,
                                            trip.DropoffEvent.EventLocation.Latitude, trip.DropoffEvent.EventLocation.Longitude);

                if (distLine != null)
                {
                    // Convert.ToInt32 rounds to the nearest integer with halves going to even, so
                    // 2.5 gives 2 and 3.5 gives 4. The unrounded value goes to the two double
                    // fields.
                    trip.ImportDistance = Convert.ToInt32(distLine.Distance);
                    trip.ImportDistanceDouble = distLine.Distance;
                    trip.Distance = distLine.Distance;
                }

                trip.TripCharges = _importTool.GetTripCharges1(trip, string.Empty, false);

                // Payee charges are computed only when the tool reports IsPFSMapped.
                if (_importTool.IsPFSMapped)
                {
                    trip.PayeeTripCharges = _importTool.GetTripCharges1(trip, string.Empty, true);
                }
            }

            textImportProgress.Text = "Uploading trips...";

            progressBarImport.Minimum = 0;
            progressBarImport.Maximum = _importTool.TripList.Count;
            progressBarImport.Value = 0;
            _curTripIdx = 0;
            stackPanelTripImportInfo.Visibility = System.Windows.Visibility.Visible;

            // don't want to draw routes and markers on import map control.  time consuming and useless.
            mapImport.mapLayerAll.Children.Clear();
            textBlockCurTrip.Text = textBlockCurTrip1.Text = textBlockCurTrip2.Text = textBlockCurTrip3.Text = string.Empty;
            UploadTrip(_curTripIdx);
        }

        /// <summary>
        /// The status text arrives as the sender and is posted to the dispatcher, so the text box
        /// is updated on the UI thread whichever thread raises the event.
        /// </summary>
        private void tdut_OnStatusChanged(object sender)
        {
            Dispatcher.BeginInvoke(new Action(()
              => textImportProgress.Text = (string)sender));
        }

        /// <summary>
        /// Sets each customer's funding-source id through the tool and copies address details and
        /// coordinates from the matching geocoded entry, except for the one SelFundingSource value
        /// tested below. It then starts the customer upsert chain.
        /// </summary>
        private void ProcessCustomers()
        {
            _importTool.UpdateCustomerFundingSourceId();

            // go through each trip's pickup and dropoffs, and assign the address/lat/lon based on the customer address entry
            // this is for logisticare since all four locations are the same for each customer

            if (_importTool.SelFundingSource != TripImportTool.SupportedFundingSource.Trapeze)
            {
                foreach (var cust in _importTool.CustomerList)
                {
                    if (!string.IsNullOrEmpty(cust.Address))
                    {
                        NAddressLocation locC = null;
                        string addrSummary = _importTool.CreateAddressSummary(cust.Address, cust.Address1, cust.City, cust.State, cust.Zip);
                        // The key comes from CreateAddressSummary, so it matches AddressDictionary
                        // only if the tool built its keys the same way. Customers with an empty
                        // Address are skipped and keep their own coordinates.
                        locC = _importTool.AddressDictionary[addrSummary];

                        bool Match1 = false, Match2 = false, Match3 = false;

                        // Same fill rule as ProcessGeoRequest: an empty City, State or Zip is
                        // filled from the geocoded entry, and the street line is replaced only
                        // when all three were filled here.
                        if (string.IsNullOrEmpty(cust.City) && !string.IsNullOrEmpty(locC.City))
                        {
                            cust.City = locC.City;
                            Match1 = true;
                        }

                        if (string.IsNullOrEmpty(cust.State) && !string.IsNullOrEmpty(locC.State))
                        {
                            cust.State = locC.State;
                            Match2 = true;
                        }

                        if (string.IsNullOrEmpty(cust.Zip) && !string.IsNullOrEmpty(locC.Zip))
                        {
                            cust.Zip = locC.Zip;
                            Match3 = true;
                        }

                        if (Match1 && Match2 && Match3)
                        {
                            cust.Address = locC.Address;
                        }

                        // Coordinates are copied even when they are 0, so a customer whose address
                        // failed geocoding is sent with zero coordinates.
                        cust.Latitude = locC.Latitude;
                        cust.Longitude = locC.Longitude;
                    }
                }
            }

            // start getting the customer ids
            progressBarImport.Value = 0;
            progressBarImport.Minimum = 0;
            progressBarImport.Maximum = _importTool.CustomerList.Count;
            textImportProgress.Text = "Processing " + _importTool.CustomerList.Count.ToString() + " unique customers...";

            GetCustomerId(0);
        }

        /// <summary>
        /// Also called directly at the end of an upload run, with e null. It clears the cancel list
        /// and reloads startup info; the completion rebuilds the App caches and raises OnBack.
        /// </summary>
        private void buttonReturnFromImport_Click(object sender, RoutedEventArgs e)
        {
            _TripsToCancel.Clear();

            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetStartupInfoCompleted += client_GetStartupInfoCompleted;
            client.GetStartupInfoAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Rebuilds the App's capacity, space type, violation set and trip-other caches from
        /// startup info, acknowledges pending downloads and raises OnBack. A failure inside the try
        /// skips the rest of the refresh, but the acknowledgement and OnBack still run.
        /// </summary>
        private void client_GetStartupInfoCompleted(object sender, GetStartupInfoCompletedEventArgs e)
        {
            string msg;

            try
            {
                ((App)Application.Current).CalendarCreateDaysInAdvance = e.Result.CalendarMaintainDaysInAdvance;
                ((App)Application.Current).CapacityTypeList = CollectionUtils.ToObservableCollection(e.Result.CapacityTypes);

                // the space types and the space type count collections need source objects distinct from one another so changes in count don't
                // cause changes in space
                ((App)Application.Current).SpaceTypes = new ObservableCollection<NSpaceType>();
                ((App)Application.Current).SpaceTypeDictionary = new Dictionary<string, NSpaceType>();
                ((App)Application.Current).SpaceTypeCountList = new ObservableCollection<NSpaceTypeCount>();

                // Each space type is copied into one new object shared by SpaceTypes,
                // SpaceTypeDictionary and one NSpaceTypeCount. A repeated SpaceType value makes
                // the dictionary Add throw, which ends the refresh at the catch with "Error 2".
                foreach (NSpaceType st in e.Result.SpaceTypes)
                {
                    NSpaceType newSpaceType = new NSpaceType()
                    {
                        Description = st.Description,
                        SpaceType = st.SpaceType,
                        LoadTime = st.LoadTime,
                        UnloadTime = st.UnloadTime,
                        Inactive = st.Inactive,
                        IsDefaultPrimitiveSpaceType = st.IsDefaultPrimitiveSpaceType,
                        PrimitiveSpaceType = st.PrimitiveSpaceType
                    };

                    ((App)Application.Current).SpaceTypeCountList.Add(new NSpaceTypeCount() { SpaceType = newSpaceType });
                    ((App)Application.Current).SpaceTypes.Add(newSpaceType);
                    ((App)Application.Current).SpaceTypeDictionary.Add(newSpaceType.SpaceType, newSpaceType);
                }

                ((App)Application.Current).CapacityTypesDetail = CollectionUtils.ToObservableCollection(e.Result.CapacityTypeDetail);

                // create our new object for the algo
                Tools.SchAlgoLibHelper._capacityTypeDictionary = new Dictionary<string, NCapcityType>();
                // Each capacity type gets one entry per distinct detail Sequence and known space
                // type, with capacity 0 where no detail row exists. Example: sequences 1 and 2
                // with three space types give six entries. A repeated capacity type keeps the
                // first entry built.
                foreach (NCapcityType typ in e.Result.CapacityTypes)
                {
                    NCapcityType newCapType = new NCapcityType();
                    newCapType.CapacityType = typ.CapacityType;
                    newCapType.SpaceTypeCapcities = new List<NSpaceTypeCapacity>();

                    IEnumerable<NCapacityTypeDetail> capDetails = ((App)Application.Current).CapacityTypesDetail.Where(capDetail => capDetail.CapacityType == typ.CapacityType);
                    foreach (int seq in capDetails.Select(x => x.Sequence).Distinct())
                    {
                        foreach (NSpaceType spaceType in ((App)Application.Current).SpaceTypes)
                        {
                            NCapacityTypeDetail det = capDetails.Where(x => (x.SapceType == spaceType.SpaceType) && (x.Sequence == seq)).FirstOrDefault();
                            newCapType.SpaceTypeCapcities.Add(new NSpaceTypeCapacity { 
                                Capapcity = det == null ? 0 : det.Capacity,
                                Sequence = seq,
                                SpaceType = spaceType.SpaceType
                            });
                        }
                    }

                    if (!Tools.SchAlgoLibHelper._capacityTypeDictionary.ContainsKey(typ.CapacityType))
                    { 
                        Tools.SchAlgoLibHelper._capacityTypeDictionary.Add(typ.CapacityType, newCapType); 
                    }
                }

                // vehicle speeds
                Tools.SchAlgoLibHelper._speedList = e.Result.Speeds;

                // A later set of the same type overwrites an earlier one, and types outside the
                // three cases are ignored.
                foreach (NViolationSet violationSet in e.Result.ViolationSets)
                {
                    switch (violationSet.Type)
                    {
                        case NViolationSet.SetType.Batch:
                            ((App)Application.Current).VioSetBatch = violationSet;
                            break;
                        case NViolationSet.SetType.SingleInsert:
                            ((App)Application.Current).VioSetSingle = violationSet;
                            break;
                        case NViolationSet.SetType.Force:
                            ((App)Application.Current).VioSetForce = violationSet;
                            break;
                    }
                }

                ((App)Application.Current).TripOtherList = CollectionUtils.ToObservableCollection(e.Result.TripOther);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error 2:" + exc.Message);
            }

            // ack the brokerage import downloads that don't require user intervention
            // ack done in function, nothing to do here
            if (!LogisticareAPITool.AckDownload(false, out msg))
            {
                MessageBox.Show(msg);
            }

            // return to main menu
            if (OnBack != null)
            {
                OnBack(this);
            }
        }


        #region Logisticare API Import
        /// <summary>
        /// Fetches trips for the chosen date from the funding source's brokerage API. UseATMSNewApi
        /// 0 calls the older WCF method with the source's user name, key and state, finishing in
        /// getLogisticareAPITripsProxy_LogisticareAPIGetTripsIncludeUpdateModeCompleted. Any other
        /// value uses LogisticareAPITool, which needs the App-wide auth token and asks for a login
        /// first when there is none.
        /// </summary>
        private async void btnLogisticareGetTrips_Click(object sender, RoutedEventArgs e)
        {
            _TripsToCancel.Clear();
            FundingSource fs = ((FundingSource)cboLogisticareFundingSourceSelect.SelectedItem);

            if (fs.UseATMSNewApi == 0)
            {
                // use the old api code
                SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.LogisticareAPIGetTripsIncludeUpdateModeCompleted += getLogisticareAPITripsProxy_LogisticareAPIGetTripsIncludeUpdateModeCompleted;
                client.LogisticareAPIGetTripsIncludeUpdateModeAsync(((App)Application.Current).User.SVClientId,
                        datePickerLogisticareImport.SelectedDate.Value.ToShortDateString(), ((FundingSource)cboLogisticareFundingSourceSelect.SelectedItem).ATMSUserName,
                        ((FundingSource)cboLogisticareFundingSourceSelect.SelectedItem).ATMSAPIKey, ((FundingSource)cboLogisticareFundingSourceSelect.SelectedItem).ATMSStateAbbr,
                        radioAPIUpdateModeFull.IsChecked == true ? ATMSUpdateMode.Full : ATMSUpdateMode.serviceOnlyUpdate);
                this.Cursor = Cursors.Wait;
            }
            else
            {
                // use the new api code

                // obtain auth token and store globally for the user

                if (string.IsNullOrEmpty(((App)Application.Current).LogisticCareAuthToken))
                {
                    // show login control if not already authenticated.
                    LogisticareLoginUserControl loginUC = new LogisticareLoginUserControl();
                    // Lluc_OnLoginSuccess repeats the fetch below once the login succeeds; grid0
                    // stays hidden while the login control is shown.
                    loginUC.OnLoginSuccess += Lluc_OnLoginSuccess;
                    loginUC.OnLoginCancel += Lluc_OnLoginCancel;
                    gridLogisticareLogin.Children.Add(loginUC);
                    gridLogisticareLogin.Visibility = System.Windows.Visibility.Visible;
                    grid0.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    this.Cursor = Cursors.Wait;

                    var fetchedTrips = await LogisticareAPITool.GetTrips(datePickerLogisticareImport.SelectedDate.Value,
                        radioAPIUpdateModeFull.IsChecked == true ? ATMSUpdateMode.Full : ATMSUpdateMode.serviceOnlyUpdate);
                    // A failed request is reported instead of showing an empty day.
                    if (fetchedTrips == null)
                    {
                        this.Cursor = Cursors.Arrow;
                        MessageBox.Show("There was a problem getting the Logisticare trips.");
                        return;
                    }
                    _APIImportTrips = fetchedTrips;

                    textBlockLogisticareAPIImportStatus.Text = _APIImportTrips.Count.ToString() + " trips fetched for the date of " + datePickerLogisticareImport.SelectedDate.Value.ToShortDateString() + ".";
                    textBlockLogisticareAPIImportStatus.Foreground = new SolidColorBrush(Colors.Black);
                    btnLogisticareImportTrip.Visibility = Visibility.Visible;

                    // The import button is shown even for an empty day, but enabled only when
                    // trips were fetched.
                    if (_APIImportTrips.Count > 0)
                    {
                        btnLogisticareImportTrip.IsEnabled = true;
                    }

                    this.Cursor = Cursors.Arrow;

                    // match if needed...
                    bool mode = radioAPIUpdateModeFull.IsChecked == true ? true : false;
                    // Only a full-mode fetch with UseATMSNewApi 1 checks the schedule for trips to
                    // cancel; other modes and values go straight to import.
                    if (_APIImportTrips.Count > 0 && mode && fs.UseATMSNewApi == 1)
                    {
                        MatchImportedTrips(datePickerLogisticareImport.SelectedDate.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the main grid when the user closes the login without signing in.
        /// </summary>
        private void Lluc_OnLoginCancel(object sender)
        {
            grid0.Visibility = System.Windows.Visibility.Visible;
            gridLogisticareLogin.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Same fetch, display and cancellation check as the new-API branch of
        /// btnLogisticareGetTrips_Click, run after a successful login.
        /// </summary>
        private async void Lluc_OnLoginSuccess(object sender)
        {
            grid0.Visibility = System.Windows.Visibility.Visible;
            gridLogisticareLogin.Visibility = System.Windows.Visibility.Hidden;
            this.Cursor = Cursors.Wait;

            var fetchedTrips = await LogisticareAPITool.GetTrips(datePickerLogisticareImport.SelectedDate.Value,
                radioAPIUpdateModeFull.IsChecked == true ? ATMSUpdateMode.Full : ATMSUpdateMode.serviceOnlyUpdate);

            this.Cursor = Cursors.Arrow;
            // A failed request is reported instead of showing an empty day.
            if (fetchedTrips == null)
            {
                MessageBox.Show("There was a problem getting the Logisticare trips.");
                return;
            }
            _APIImportTrips = fetchedTrips;

            textBlockLogisticareAPIImportStatus.Text = _APIImportTrips.Count.ToString() + " trips fetched for the date of " + datePickerLogisticareImport.SelectedDate.Value.ToShortDateString() + ".";
            textBlockLogisticareAPIImportStatus.Foreground = new SolidColorBrush(Colors.Black);
            btnLogisticareImportTrip.Visibility = Visibility.Visible;

            if (_APIImportTrips.Count > 0)
            {
                btnLogisticareImportTrip.IsEnabled = true;
            }

            // match if needed...
            bool mode = radioAPIUpdateModeFull.IsChecked == true ? true : false;
            FundingSource fs = (FundingSource)cboLogisticareFundingSourceSelect.SelectedItem;
            if (_APIImportTrips.Count > 0 && mode && fs.UseATMSNewApi == 1)
            {
                MatchImportedTrips(datePickerLogisticareImport.SelectedDate.Value);
            }
        }

        /// <summary>
        /// Requests the schedule for the single selected day; the reply is compared with
        /// _APIImportTrips.
        /// </summary>
        private void MatchImportedTrips(DateTime selectedDate)
        {
            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetSchTripsAsSchDayCompleted += client_GetSchTripsAsSchDayCompleted;
            client.GetSchTripsAsSchDayAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                selectedDate.ToShortDateString(), selectedDate.ToShortDateString(), ((App)Application.Current).ClientId, true);
        }

        /// <summary>
        /// Collects scheduled trips of the selected funding source whose AuthNo is not among the
        /// fetched trips and that are neither canceled nor dry runs. Example: scheduled A1, A2 and
        /// a canceled A3, with only A1 fetched, leaves A2. If any trips remain, they fill the
        /// cancel grid and import stays disabled until the user answers; if none remain, import is
        /// enabled at once.
        /// </summary>
        private void client_GetSchTripsAsSchDayCompleted(object sender, GetSchTripsAsSchDayCompletedEventArgs e)
        {
            List<NSchTrip> trips = e.Result.NSchTripList.ToList();

            // find the trips NOT on the import (so these trips should be canceled if GARLEREX ModivCare pool)
            List<NSchTrip> tripsTemp = new List<NSchTrip>();

            FundingSource selectedFundingSource = (FundingSource)cboLogisticareFundingSourceSelect.SelectedItem;
            int fsId = selectedFundingSource.FundingSourceId;

            foreach (NSchTrip schTrip in trips.Where(c => c.FundingSourceId == fsId).ToList())
            {
                if (_APIImportTrips.Where(i => i.AuthNo == schTrip.AuthNo).Count() == 0 && !schTrip.IsCanceled && !schTrip.IsDryRun)
                {
                    tripsTemp.Add(schTrip);
                }    
            }

            // for each, create a TripToCancel object (which only abstracts address/date)

            if (tripsTemp.Count > 0)
            {
                _TripsToCancel.Clear();

                foreach (NSchTrip t in tripsTemp)
                {
                    TripToCancel newTripToCancel = new TripToCancel();
                    newTripToCancel.TripGuid = t.TripGUID;
                    newTripToCancel.AuthNo = t.AuthNo;
                    newTripToCancel.FirstName = t.Customer.FirstName;
                    newTripToCancel.LastName = t.Customer.LastName;

                    // pickup address
                    string pickupAddress = string.Format("{0} {1}", t.PickupEvent.EventLocation.Address, t.PickupEvent.EventLocation.Address1);
                    // Address and Address1 are joined and trimmed, so an empty Address1 leaves no
                    // stray space. Example: "12 Oak St", "", "Springfield", "XX", "12345" gives
                    // "12 Oak St Springfield, XX 12345".
                    newTripToCancel.FullPickupAddress = string.Format("{0} {1}, {2} {3}", pickupAddress.Trim(), t.PickupEvent.EventLocation.City, t.PickupEvent.EventLocation.State, t.PickupEvent.EventLocation.Zip);
                    newTripToCancel.PickupAddress = pickupAddress.Trim();
                    newTripToCancel.PickupCity = t.PickupEvent.EventLocation.City;
                    newTripToCancel.PickupState = t.PickupEvent.EventLocation.State;
                    newTripToCancel.PickupZip = t.PickupEvent.EventLocation.Zip;

                    // dropoff address
                    string dropoffAddress = string.Format("{0} {1}", t.DropoffEvent.EventLocation.Address, t.DropoffEvent.EventLocation.Address1);
                    newTripToCancel.FullDropoffAddress = string.Format("{0} {1}, {2} {3}", dropoffAddress.Trim(), t.DropoffEvent.EventLocation.City, t.DropoffEvent.EventLocation.State, t.DropoffEvent.EventLocation.Zip);
                    newTripToCancel.DropoffAddress = dropoffAddress;
                    newTripToCancel.DropoffCity = t.DropoffEvent.EventLocation.City;
                    newTripToCancel.DropoffState = t.DropoffEvent.EventLocation.State;
                    newTripToCancel.DropoffZip = t.DropoffEvent.EventLocation.Zip;

                    // btnCancelYes_Click and the CSV export use this pickup request time as the
                    // trip date.
                    newTripToCancel.TripDate = t.PickupEvent.ReqTime;

                    _TripsToCancel.Add(newTripToCancel);
                }

                // show the datagrid (for previous ride trips, so they can be canceled)
                dataGridCancelTrips.ItemsSource = _TripsToCancel;

                // button highlight 'Get Trips' is false until new import is selected or program exits
                btnLogisticareImportTrip.IsEnabled = false;

                // The cancel panel replaces the import grid until the user answers.
                gridCancelTrips.Visibility = System.Windows.Visibility.Visible;
                dataGridCancelTrips.Visibility = System.Windows.Visibility.Visible;
                dataGridImportTrips.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                // button highlight 'Get Trips' is false until new import is selected or program exits
                btnLogisticareImportTrip.IsEnabled = true;
            }
        }

        /// <summary>
        /// Completion of the older API fetch. An error message is shown and nothing else changes;
        /// otherwise the trips replace _APIImportTrips. No cancellation check runs on this path.
        /// </summary>
        private void getLogisticareAPITripsProxy_LogisticareAPIGetTripsIncludeUpdateModeCompleted(object sender, LogisticareAPIGetTripsIncludeUpdateModeCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            try
            {
                if (!string.IsNullOrEmpty(e.errorMessage))
                {
                    MessageBox.Show(e.errorMessage);
                }
                else
                {
                    _APIImportTrips = e.Result.ToList();
                    textBlockLogisticareAPIImportStatus.Text = e.Result.Count.ToString() + " trips fetched for the date of " + datePickerLogisticareImport.SelectedDate.Value.ToShortDateString() + ".";
                    btnLogisticareImportTrip.Visibility = Visibility.Visible;

                    if (e.Result.Count > 0)
                    {
                        btnLogisticareImportTrip.IsEnabled = true;
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Switches to the main tab, acknowledges the download, and feeds _APIImportTrips into a
        /// VallenexTripTool built from empty file text, so fetched trips go through the same
        /// pipeline as a file. The handler and the timeout suspension are set before
        /// SetImportTripFromAPI, and a false return shows the tool's ErrorMessage.
        /// </summary>
        private void btnLogisticareImportTrip_Click(object sender, RoutedEventArgs e)
        {
            tabControlMain.SelectedIndex = 0;

            string msg;
            if (!LogisticareAPITool.AckDownload(true, out msg))
            {
                MessageBox.Show(msg);
            }

            // prep for psuedo import from Logisticare API
            FundingSource fs = (FundingSource)cboLogisticareFundingSourceSelect.SelectedItem;
            _importTool = new VallenexTripTool(string.Empty);
            _importTool.FundingSourceId = fs.FundingSourceId;
            _textBlockHeading.Text = fs.Name + " Trip Import";
            _importTool.OnFileLoadComplete += _importTool_OnFileLoadComplete;
            ((App)Application.Current).TimeoutTimerEnabled = false;

            if (!((VallenexTripTool)_importTool).SetImportTripFromAPI(_APIImportTrips))
            {
                MessageBox.Show(_importTool.ErrorMessage);
            }
        }

        #endregion


        #region custom import
        /// <summary>
        /// Opens the definition editor on a blank definition with an empty row id; saving happens
        /// in NewCtiWind_Closed.
        /// </summary>
        private void buttonCustomTripFileImport_Click(object sender, RoutedEventArgs e)
        {
            PopupWindows.CustomTripImportWindow ctiWind = new PopupWindows.CustomTripImportWindow();

            // Set a blank definition object
            ctiWind.DataContext = new CustomImportDef()
            {
                CustomImportRowId = Guid.Empty,
                FieldMapping = new List<CustomImportDefMapping>(),
                Header = string.Empty,
                Name = string.Empty
            };

            ctiWind.Closed += NewCtiWind_Closed;
            ctiWind.ShowDialog();
        }

        /// <summary>
        /// Only a dialog result of true saves. The window's tool builds the definition from the
        /// entered name, and the add reply reloads the grid.
        /// </summary>
        private void NewCtiWind_Closed(object sender, EventArgs e)
        {
            PopupWindows.CustomTripImportWindow ctiWind = (PopupWindows.CustomTripImportWindow)sender;
            if (ctiWind.DialogResult == true)
            {
                CustomImportDef data = (CustomImportDef)ctiWind.DataContext;

                CustomImportDef cidNew = ctiWind.ctiTool.GetMapping(data.Name);

                ReportService.ReportingServiceClient repServClient = ((App)Application.Current).GetReportServiceClient();
                repServClient.AddNewCustomTripSheetDefCompleted += svref_AddNewCustomTripSheetDefCompleted;
                repServClient.AddNewCustomTripSheetDefAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, cidNew);
                this.Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// On success the definitions are reloaded, which also restores the cursor. On error the
        /// message is shown and the list is left as it was.
        /// </summary>
        private void svref_AddNewCustomTripSheetDefCompleted(object sender, ReportService.AddNewCustomTripSheetDefCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.errorString))
            {
                MessageBox.Show("Error adding Custom Trip Sheet definition to database:\n" + e.errorString);
                return;
            }

            BindCustomImports();
        }

        private void svref_DeleteCustomImportDefCompleted(object sender, ReportService.DeleteCustomImportDefCompletedEventArgs e)
        {
            BindCustomImports();
        }

        private void svref_UpdateCustomTripSheetDefCompleted(object sender, ReportService.UpdateCustomTripSheetDefCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            if (!string.IsNullOrEmpty(e.errorString))
            {
                MessageBox.Show("Error modifying definition in database:\n" + e.errorString);
                return;
            }

            BindCustomImports();
        }

        /// <summary>
        /// The row's DataContext is the bound definition. Deletion uses its CustomImportRowId, and
        /// the list reloads afterwards whatever the outcome.
        /// </summary>
        private void btnDeleteCustomImport_Click(object sender, RoutedEventArgs e)
        {
            CustomImportDef cidCurr = (CustomImportDef)((Button)sender).DataContext;
            if (MessageBox.Show("Delete Custom Import:" + cidCurr.Name + "?", "Delete Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                ReportService.ReportingServiceClient repServClient = ((App)Application.Current).GetReportServiceClient();
                repServClient.DeleteCustomImportDefCompleted += svref_DeleteCustomImportDefCompleted;
                repServClient.DeleteCustomImportDefAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, cidCurr.CustomImportRowId);
            }
        }

        /// <summary>
        /// Edits a copy: the definition and each of its mappings are copied field by field, so
        /// cancelling the window leaves the bound row unchanged.
        /// </summary>
        private void btnEditCustomImport_Click(object sender, RoutedEventArgs e)
        {
            CustomImportDef cidCurr = (CustomImportDef)((Button)sender).DataContext;
            _customImportDefEdit = new CustomImportDef()
            {
                AutomaticallyCreateReturnTrip = cidCurr.AutomaticallyCreateReturnTrip,

                CustomImportRowId = cidCurr.CustomImportRowId,

                FieldMapping = new List<CustomImportDefMapping>(),

                Header = cidCurr.Header,

                Name = cidCurr.Name
            };

            foreach (CustomImportDefMapping mapping in cidCurr.FieldMapping)
            {
                _customImportDefEdit.FieldMapping.Add(new CustomImportDefMapping()
                {
                    MapFrom = mapping.MapFrom,
                    DefaultPickupReqTime = mapping.DefaultPickupReqTime,
                    IncludeCustomer = mapping.IncludeCustomer,
                    MapTo = mapping.MapTo,
                    OneApptPerClient = mapping.OneApptPerClient,
                    ShowDefaultPickupReqTime = mapping.ShowDefaultPickupReqTime,
                    ShowIncludeCustomer = mapping.ShowIncludeCustomer,
                    ShowOneApptPerClient = mapping.ShowOneApptPerClient
                });
            }

            PopupWindows.CustomTripImportWindow ctiWind = new PopupWindows.CustomTripImportWindow();
            ctiWind.DataContext = _customImportDefEdit;
            ctiWind.Closed += CtiWind_Closed;
            ctiWind.ShowDialog();
        }

        /// <summary>
        /// On save, the window's tool rebuilds the definition under the copy's Name, and the update
        /// reply reloads the list.
        /// </summary>
        private void CtiWind_Closed(object sender, EventArgs e)
        {
            PopupWindows.CustomTripImportWindow ctiWind = (PopupWindows.CustomTripImportWindow)sender;

            if (ctiWind.DialogResult == true)
            {
                _customImportDefEdit = ctiWind.ctiTool.GetMapping(_customImportDefEdit.Name);
                ReportService.ReportingServiceClient repServClient = ((App)Application.Current).GetReportServiceClient();
                repServClient.UpdateCustomTripSheetDefCompleted += svref_UpdateCustomTripSheetDefCompleted;
                repServClient.UpdateCustomTripSheetDefAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _customImportDefEdit);
                this.Cursor = Cursors.Wait;
            }
        }
        #endregion

        /// <summary>
        /// Any selection enables the file import button; clearing the selection does not disable
        /// it.
        /// </summary>
        private void cboImportFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cboImportFundingSource.SelectedItem != null)
                {
                    btnImportTrips.IsEnabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens an API session with the source's key, fetches trips for the date in the chosen
        /// update mode (3 for the entire schedule by default, 1 for new, 2 for new or changed),
        /// then ends the session. A failed session start reports and stops. The import button is
        /// enabled even for an empty day.
        /// </summary>
        private async void BtnMASGetTrips_Click(object sender, RoutedEventArgs e)
        {
            FundingSource fs = ((FundingSource)cboMASFundingSourceSelect.SelectedItem);
            if (fs != null)
            {
                this.Cursor = Cursors.Wait;
                MASAPITool tool = new MASAPITool();
                bool authuenticated = await tool.StartSession(fs.ATMSAPIKey);

                if (!authuenticated)
                {
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show("There was a problem starting the MAS API Session.");
                }

                if (authuenticated)
                {
                    int updateMode = 3;

                    // Entire Schedule
                    if (radioAPIMASUpdateModeAll.IsChecked == true)
                        updateMode = 3;
                    // New
                    else if (radioAPIMASUpdateModeNew.IsChecked == true)
                        updateMode = 1;
                    // New/Changed
                    else if (radioAPIMASUpdateModeNewChanged.IsChecked == true)
                        updateMode = 2;

                    _APIImportTrips = await tool.GetTrips(datePickerMASImport.SelectedDate.Value, updateMode);

                    textBlockMASAPIImportStatus.Text = _APIImportTrips.Count.ToString() + " trips fetched for the date of " + datePickerMASImport.SelectedDate.Value.ToShortDateString() + ".";
                    textBlockMASAPIImportStatus.Foreground = new SolidColorBrush(Colors.Black);
                    btnMASImportTrip.IsEnabled = true;
                    btnMASImportTrip.Visibility = Visibility.Visible;

                    await tool.EndSession();

                    this.Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// Same hand-off as btnLogisticareImportTrip_Click, using MASTripImportTool and without the
        /// download acknowledgement.
        /// </summary>
        private void BtnMASImportTrip_Click(object sender, RoutedEventArgs e)
        {
            // switch to app main tab
            tabControlMain.SelectedIndex = 0;

            // prep for psuedo import from MAS API
            FundingSource fs = (FundingSource)cboMASFundingSourceSelect.SelectedItem;
            _importTool = new MASTripImportTool(string.Empty);
            _importTool.FundingSourceId = fs.FundingSourceId;
            _textBlockHeading.Text = fs.Name + " Trip Import";
            _importTool.OnFileLoadComplete += _importTool_OnFileLoadComplete;
            ((App)Application.Current).TimeoutTimerEnabled = false;

            if (!((MASTripImportTool)_importTool).SetImportTripFromAPI(_APIImportTrips))
            {
                MessageBox.Show(_importTool.ErrorMessage);
            }
        }

        private void BtnMTMImportTrip_Click(object sender, RoutedEventArgs e)
        {
            FundingSource fs = ((FundingSource)cboMTMFundingSourceSelect.SelectedItem);
        }

        /// <summary>
        /// Any exception from the request ends the fetch with its message. Because the assignment
        /// never completes, _APIImportTrips keeps the previous list.
        /// </summary>
        private async void BtnMTMGetTrips_Click(object sender, RoutedEventArgs e)
        {
            FundingSource fs = ((FundingSource)cboMTMFundingSourceSelect.SelectedItem);

            if (fs != null)
            {
                this.Cursor = Cursors.Wait;
                MTMAPITool tool = new MTMAPITool();
                try
                {
                    _APIImportTrips = await tool.GetTrips(fs, datePickerMTMImport.SelectedDate.Value);
                }
                catch (Exception ex)
                {
                    // A failed token or trip request is reported instead of showing an empty day.
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show("There was a problem getting the MTM trips: " + ex.Message);
                    return;
                }

                textBlockMTMAPIImportStatus.Text = _APIImportTrips.Count.ToString() + " trips fetched for the date of " + datePickerMTMImport.SelectedDate.Value.ToShortDateString() + ".";
                textBlockMTMAPIImportStatus.Foreground = new SolidColorBrush(Colors.Black);
                btnMTMImportTrip.IsEnabled = true;
                btnMTMImportTrip.Visibility = Visibility.Visible;

                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Hands the fetched list to an MTMImportTool built from empty text, with the same event
        /// wiring and timeout suspension as the other API imports.
        /// </summary>
        private void BtnMTMImportTrip_Click_1(object sender, RoutedEventArgs e)
        {
            // switch to main app tab
            tabControlMain.SelectedIndex = 0;

            // prep for psuedo import from MTM API
            FundingSource fs = (FundingSource)cboMTMFundingSourceSelect.SelectedItem;
            _importTool = new MTMImportTool(string.Empty);
            _importTool.FundingSourceId = fs.FundingSourceId;
            _textBlockHeading.Text = fs.Name + " Trip Import";
            _importTool.OnFileLoadComplete += _importTool_OnFileLoadComplete;
            ((App)Application.Current).TimeoutTimerEnabled = false;

            if (!((MTMImportTool)_importTool).SetImportTripFromAPI(_APIImportTrips))
            {
                MessageBox.Show(_importTool.ErrorMessage);
            }
        }

        /// <summary>
        /// Fetches trips for the chosen source and date, then enables the import button even for an
        /// empty day.
        /// </summary>
        private async void BtnTrapezeGetTrips_Click(object sender, RoutedEventArgs e)
        {
            FundingSource fs = ((FundingSource)cboTrapezeFundingSourceSelect.SelectedItem);

            if (fs != null)
            {
                this.Cursor = Cursors.Wait;
                TrapezeAPITool tool = new TrapezeAPITool();
                _APIImportTrips = await tool.GetTrips(fs, datePickerTrapezeImport.SelectedDate.Value);

                textBlockTrapezeAPIImportStatus.Text = _APIImportTrips.Count.ToString() + " trips fetched for the date of " + datePickerTrapezeImport.SelectedDate.Value.ToShortDateString() + ".";
                textBlockTrapezeAPIImportStatus.Foreground = new SolidColorBrush(Colors.Black);
                btnTrapezeImportTrip.IsEnabled = true;
                btnTrapezeImportTrip.Visibility = Visibility.Visible;

                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Ends in _importTool_OnFileLoadComplete like the other API imports, using
        /// TrapezeImportTool built from empty text.
        /// </summary>
        private void BtnTrapezeImportTrip_Click_1(object sender, RoutedEventArgs e)
        {
            // switch to main app tab
            tabControlMain.SelectedIndex = 0;

            // prep for psuedo import from Trapeze API
            FundingSource fs = (FundingSource)cboTrapezeFundingSourceSelect.SelectedItem;
            _importTool = new TrapezeImportTool(string.Empty);
            _importTool.FundingSourceId = fs.FundingSourceId;
            _textBlockHeading.Text = fs.Name + " Trip Import";
            _importTool.OnFileLoadComplete += _importTool_OnFileLoadComplete;
            ((App)Application.Current).TimeoutTimerEnabled = false;

            if (!((TrapezeImportTool)_importTool).SetImportTripFromAPI(_APIImportTrips))
            {
                MessageBox.Show(_importTool.ErrorMessage);
            }
        }

        /// <summary>
        /// Disables the panel's buttons and cancels every listed trip in one call, tagged with the
        /// prefixed email. Example: 1234 trips show "Cancelling 1,234 trips.", and a single trip
        /// uses "trip".
        /// </summary>
        private void btnCancelYes_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            btnCancelYes.IsEnabled = false;
            btnCancelNo.IsEnabled = false;
            btnExcelExport.IsEnabled = false;
            tbCancelMessage.Text = string.Format("Cancelling {0} {1}.  Please Wait...", _TripsToCancel.Count.ToString("N0"), _TripsToCancel.Count == 1 ? "trip" : "trips");

            // for each trip to cancel, collect its guid for the wcf service call...
            ObservableCollection<Guid> tripGuids = new ObservableCollection<Guid>();
            // Starts at DateTime's default and takes each dated trip's TripDate in turn, so the
            // last dated trip decides the date sent; with no dated trips the default is sent.
            DateTime date = new DateTime();
            foreach (TripToCancel t in _TripsToCancel)
            {
                if (t.TripDate.HasValue)
                {
                    date = t.TripDate.Value;
                }

                tripGuids.Add(t.TripGuid);
            }

            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.CancelTripsCompleted += Client_CancelTripsCompleted;

            // the user's email is prefixed so the cancellation is marked as coming from the trip import.
            string serviceManagerEmail = ((App)Application.Current).User.Email;

            client.CancelTripsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                date.ToShortDateString(), tripGuids, string.Format("[ATMS Trip Import] {0}", serviceManagerEmail));
        }

        /// <summary>
        /// Restores the panel's text and buttons for next time, hides the panel, re-enables import
        /// and clears the list.
        /// </summary>
        private void Client_CancelTripsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            tbCancelMessage.Text = "The trips listed on the right were previously imported but are not on the current import.  Do you want to cancel these trips?";
            btnCancelYes.IsEnabled = true;
            btnCancelNo.IsEnabled = true;
            btnExcelExport.IsEnabled = true;
            btnLogisticareImportTrip.IsEnabled = true;
            gridCancelTrips.Visibility = System.Windows.Visibility.Hidden;
            dataGridCancelTrips.Visibility = System.Windows.Visibility.Hidden;

            _TripsToCancel.Clear();
        }

        /// <summary>
        /// Closes the panel without cancelling anything; the listed trips stay scheduled and import
        /// is enabled.
        /// </summary>
        private void btnCancelNo_Click(object sender, RoutedEventArgs e)
        {
            // button highlight 'Get Trips' is inactive until new import is selected or program exits
            btnLogisticareImportTrip.IsEnabled = true;
            gridCancelTrips.Visibility = System.Windows.Visibility.Hidden;
            dataGridCancelTrips.Visibility = System.Windows.Visibility.Hidden;
            _TripsToCancel.Clear();
        }

        /// <summary>
        /// Writes the cancel list as CSV to the chosen file and reports its name; an I/O error is
        /// shown instead.
        /// </summary>
        private void btnExcelExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();

            dialog.DefaultExt = "csv";
            dialog.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dialog.FilterIndex = 1;

            Nullable<bool> result = dialog.ShowDialog();

            if (result == true)
            {
                try
                {
                    using (Stream s = dialog.OpenFile())
                    {
                        using (StreamWriter w = new StreamWriter(s))
                        {
                            w.Write(CreateExcelExport(_TripsToCancel));
                            w.Close();
                        }

                        s.Close();

                    }

                    MessageBox.Show("File '" + dialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
        }

        /// <summary>
        /// Builds CSV text with a twelve-column header and one row per trip in list order, every
        /// line ended by CRLF. Dates use the current culture's short format, and values are joined
        /// with commas exactly as they are.
        /// </summary>
        private string CreateExcelExport(List<TripToCancel> trips)
        {
            List<string> header = new List<string>();
            header.Add("Trip Date");
            header.Add("Auth No");
            header.Add("First Name");
            header.Add("Last Name");
            header.Add("Pickup Address");
            header.Add("Pickup City");
            header.Add("Pickup State");
            header.Add("Pickup Zip");
            header.Add("Dropoff Address");
            header.Add("Dropoff City");
            header.Add("Dropoff State");
            header.Add("Dropoff Zip");

            StringBuilder builder = new StringBuilder();
            builder.Append(string.Join(",", header.ToArray())).Append("\r\n");

            foreach (TripToCancel t in trips)
            {
                List<string> strs = new List<string>();
                strs.Add(t.TripDate.Value.ToShortDateString());
                strs.Add(t.AuthNo);
                strs.Add(t.FirstName);
                strs.Add(t.LastName);
                strs.Add(t.PickupAddress);
                strs.Add(t.PickupCity);
                strs.Add(t.PickupState);
                strs.Add(t.PickupZip);
                strs.Add(t.DropoffAddress);
                strs.Add(t.DropoffCity);
                strs.Add(t.DropoffState);
                strs.Add(t.DropoffZip);

                builder.Append(string.Join(",", strs.ToArray())).Append("\r\n");
            }

            return builder.ToString();
        }
    }
}
