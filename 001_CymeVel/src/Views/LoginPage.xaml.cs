/*
 * Runs application startup after sign-in. The page shows a modal login dialog, and after a
 * successful login it starts a chain of service calls, each one started from the completion
 * handler of the call before it, which fills shared App.Current state. The order is fixed: server
 * date, startup info, notification settings, settings with messaging initialization, employees
 * only when the ShowDefaultDriver setting parses as true, and then funding sources. Each step
 * updates the loading text so the user can see progress. At the end the page either shows the
 * notification URL in an embedded browser and waits for Continue, or it moves straight to the
 * first available tab.
 */
using CymeVel.Controls;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.SVServiceReference2;
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using static SchAlgoLib.Model.NViolationSet;

namespace CymeVel.Views
{
    public partial class LoginPage : Page
    {
        /// <summary>
        /// Holds the local clock reading taken just before the server time request is sent.
        /// </summary>
        private DateTime _localNowTime;
        /// <summary>
        /// Set from the ShowDefaultDriver setting. When true, the employee list is loaded before
        /// funding sources; otherwise that step is skipped.
        /// </summary>
        private bool _showDriver;
        public LoginPage()
        {
            InitializeComponent();
            // Appends the product name to the text the XAML already provides, rather than
            // replacing it.
            this.textBlock.Text += UtilTool.GetProductName();
            // The wait overlay stays hidden until populateScreen starts loading data after login.
            this.borderWait1.Visibility = Visibility.Hidden;

        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // A pinned taskbar launch ends the application before the login dialog is ever shown.
            if (UtilTool.IsCurrentApplicationPinned())
            {
                System.Windows.MessageBox.Show("Starting GalbeVan from the Task Bar not allowed. Contact GalbeVan support.");
                Application.Current.Shutdown();
                return;
            }

            // The dialog is modal, so ShowDialog blocks here. All later work is driven by the
            // Closed handler and not by code after this call.
            LoginWindow window = new LoginWindow(allowUserNameChange: true);
            window.Closed += (liWindow_Closed);
            window.ShowDialog();
        }

        private void liWindow_Closed(object sender, EventArgs e)
        {
            // Only a true dialog result starts loading. A cancelled login leaves the page idle
            // with the overlay still hidden.
            if (((LoginWindow)sender).DialogResult.Value)
            {
                // Brings the main window back from the minimized state before activating it, so
                // the loading progress is visible.
                if (App.Current.MainPage.WindowState == WindowState.Minimized)
                {
                    App.Current.MainPage.WindowState = WindowState.Normal;
                }

                App.Current.MainPage.Activate();
                populateScreen();
            }
        }

        private void populateScreen()
        {
            // Raises the initial-load event before any service call is made.
            // FireOnInitialDataLoadComplete is its counterpart, called once funding sources are
            // processed.
            App.Current.FireOnInitialDataLoad();
            // Shows the spinner and the first status message. The same overlay text is overwritten
            // by every later step in the chain.
            this.Dispatcher.Invoke((Action)(() =>
            {
                borderWait1.Visibility = Visibility.Visible;
                indicatorWait1.Start();
                textBlockLoading1.Text = "Getting time info...";
            }));
            // The wait cursor stays on until client_GetFundingSourcesCompleted puts the arrow
            // back.
            this.Cursor = Cursors.Wait;
            Service1Client client = App.Current.GetSVServiceClient();

            _localNowTime = DateTime.Now;
            // The handler is attached before the async call is issued, so the completion cannot be
            // missed.
            client.GetNowForClientCompleted += (client_GetNowForClientCompleted);

            ((App)Application.Current).MainPage.SetNavLinks();
            // First link of the load chain. Its completion handler starts the startup-info
            // request.
            client.GetNowForClientAsync(App.Current.WCFToken, App.Current.User.SVClientId);
        }

        private void client_GetNowForClientCompleted(object sender, GetNowForClientCompletedEventArgs e)
        {
            try
            {
                // A null server time means the client has no time zone configured. The local date
                // is used instead, and loading still goes on.
                if (e.Result == null)
                {
                    MessageBox.Show("Time Zone Not Set! Contact support.");
                    App.Current.HomePageSelectedDate = DateTime.Today;
                }
                else
                {
                    // Keeps only the date part of the server's time. For example, an afternoon
                    // reading becomes midnight of that same day on the server's calendar, which
                    // can differ from the local date.
                    App.Current.HomePageSelectedDate = new DateTime(e.Result.Value.Year, e.Result.Value.Month, e.Result.Value.Day);
                }
                this.Dispatcher.Invoke((Action)(() => { textBlockLoading1.Text = "Getting startup info..."; }));
                // A new client is taken for the next request. Any exception before this point is
                // caught below, and then no further step runs.
                Service1Client client = App.Current.GetSVServiceClient();
                client.GetStartupInfoCompleted += client_GetStartupInfoCompleted;
                client.GetStartupInfoAsync(App.Current.WCFToken, App.Current.User.SVClientId);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error 1:" + ex.Message);
            }
        }

        private void client_GetStartupInfoCompleted(object sender, GetStartupInfoCompletedEventArgs e)
        {
            try
            {
                // Copies the startup payload into shared App state. Collections are rebuilt from
                // scratch on each load, so values from an earlier load are replaced, not merged.
                App.Current.ClientData = e.Result.ClientData;
                App.Current.ClientInfo = e.Result;
                App.Current.CalendarCreateDaysInAdvance = e.Result.CalendarMaintainDaysInAdvance;
                App.Current.CapacityTypeList = e.Result.CapacityTypes.ToObservableCollection();
                App.Current.SpaceTypes = new ObservableCollection<NSpaceType>();
                App.Current.SpaceTypeDictionary = new Dictionary<string, NSpaceType>();
                App.Current.DictLanguages = new Dictionary<string, TwilioLanguageCodes>();
                App.Current.SpaceTypeCountList = new ObservableCollection<NSpaceTypeCount>();
                // Sets up client time handling from the server's base offset and daylight-saving
                // flag before any other startup data is processed.
                UtilTool.InitClientTime(e.Result.BaseTimeZoneOffset, e.Result.IsDaylightSavingsTime);
                bool hasBrk = false;
                foreach(TwilioLanguageCodes t in e.Result.LanguageCodes)
                {
                    // Dictionary.Add throws on a duplicate language code. That exception jumps to
                    // the Error 2 handler and stops the load chain.
                    App.Current.DictLanguages.Add(t.Code, t);
                }

                foreach (NSpaceType spaceType in e.Result.SpaceTypes)
                {
                    // Records whether the "[BRK]" space type exists. Later, each capacity type
                    // gets an extra sequence for it.
                    if (spaceType.SpaceType == "[BRK]")
                    {
                        hasBrk = true;
                    }
                    // Each space type is copied into a new NSpaceType. The same copy is shared by
                    // the count list, the list and the dictionary.
                    NSpaceType nSpaceType = new NSpaceType
                    {
                        Description = spaceType.Description,
                        SpaceType = spaceType.SpaceType,
                        LoadTime = spaceType.LoadTime,
                        UnloadTime = spaceType.UnloadTime,
                        Inactive = spaceType.Inactive,
                        IsDefaultPrimitiveSpaceType = spaceType.IsDefaultPrimitiveSpaceType,
                        PrimitiveSpaceType = spaceType.PrimitiveSpaceType

                    };

                    App.Current.SpaceTypeCountList.Add(new NSpaceTypeCount
                    {
                        SpaceType = nSpaceType
                    });

                    App.Current.SpaceTypes.Add(nSpaceType);
                    // Throws on a duplicate SpaceType key, which ends startup processing through
                    // the Error 2 handler.
                    App.Current.SpaceTypeDictionary.Add(nSpaceType.SpaceType, nSpaceType);
                }

                //SpaceType Capacities
                App.Current.CapacityTypesDetail = CollectionUtils.ToObservableCollection<NCapacityTypeDetail>(e.Result.CapacityTypeDetail);
                // Rebuilds the shared capacity lookup used by the scheduling helper. It is keyed
                // by capacity type name.
                SchAlgoLibHelper._capacityTypeDictionary = new Dictionary<string, NCapcityType>();
                foreach (NCapcityType capType in e.Result.CapacityTypes)
                {
                    NCapcityType capacityType = new NCapcityType();
                    capacityType.CapacityType = capType.CapacityType;
                    capacityType.SpaceTypeCapcities = new List<NSpaceTypeCapacity>();

                    // Primitive detail rows are excluded. Only non-primitive rows define the
                    // sequences built below.
                    var capTypeDetails =
                        App.Current.CapacityTypesDetail.Where(
                            capDetail => capDetail.CapacityType == capType.CapacityType && !capDetail.IsPrimitiveCapacityTypeDetail);
                    // Builds one full row per distinct sequence, with an entry for every space
                    // type and 0 where no detail matches. For example, sequences 1 and 2 with
                    // space types X and Y give four entries: X/1, Y/1, X/2 and Y/2.
                    foreach (int seq in capTypeDetails.Select(x => x.Sequence).Distinct())
                    {
                        foreach (var spaceType in App.Current.SpaceTypes)
                        {
                            // FirstOrDefault takes the first matching detail, so if there are
                            // several rows for the same space type and sequence, only one capacity
                            // is used.
                            var capTypeDetail = capTypeDetails.Where(x => x.SapceType == spaceType.SpaceType && x.Sequence == seq).FirstOrDefault();
                            capacityType.SpaceTypeCapcities.Add(new NSpaceTypeCapacity
                            {
                                Capapcity = capTypeDetail == null ? 0 : capTypeDetail.Capacity,
                                Sequence = seq,
                                SpaceType = spaceType.SpaceType
                            });
                        }

                    }
                    if (hasBrk)
                    {
                        // The extra sequence is added only when the capacity type already has
                        // entries. A capacity type with no non-primitive details gets no "[BRK]"
                        // row.
                        if(capacityType.SpaceTypeCapcities.Select(x => x).Count() > 0)
                        {
                            // The new sequence is one past the highest existing one. With
                            // sequences 1 and 2 it is 3, holding "[BRK]" with capacity 1 and every
                            // other space type with capacity 0.
                            int newSeqNum = capacityType.SpaceTypeCapcities.Select(x => x.Sequence).Max() + 1;
                            var capTypeDetail = new NSpaceTypeCapacity
                            {
                                Capapcity = 1,
                                Sequence = newSeqNum,
                                SpaceType = "[BRK]"
                            };
                            capacityType.SpaceTypeCapcities.Add(capTypeDetail);
                            foreach (var spaceType in App.Current.SpaceTypes.Where(x => x.SpaceType != "[BRK]").ToList())
                            {
                                capacityType.SpaceTypeCapcities.Add(new NSpaceTypeCapacity
                                {
                                    Capapcity = 0,
                                    Sequence = newSeqNum,
                                    SpaceType = spaceType.SpaceType
                                });
                            }
                        }
                    }

                    // The first capacity type with a given name wins. Later duplicates are built
                    // but not stored.
                    if (!SchAlgoLibHelper._capacityTypeDictionary.ContainsKey(capType.CapacityType))
                    {
                        SchAlgoLibHelper._capacityTypeDictionary.Add(capType.CapacityType, capacityType);
                    }
                }

                foreach(KeyValuePair<string, NCapcityType> pair in SchAlgoLibHelper._capacityTypeDictionary.ToList())
                {
                    foreach(int seqNo in pair.Value.SpaceTypeCapcities.Select(x => x.Sequence).Distinct())
                    {
                        string capacityLine = pair.Value.CapacityType + "(" + seqNo.ToString() + ")\t";
                        var nSpaceTypeCapacity = pair.Value.SpaceTypeCapcities.Where(x => x.Sequence == seqNo);
                        
                        foreach (NSpaceTypeCapacity nSpace in nSpaceTypeCapacity)
                        {
                            capacityLine = capacityLine + nSpace.SpaceType + ":" + nSpace.Capapcity.ToString() + "\t";
                        }
                    }
                }

                //Speeds
                SchAlgoLibHelper._speedList = e.Result.Speeds;

                //Violation Sets
                App.Current.AllViolationSets = e.Result.ViolationSets;

                // A later set of the same type overwrites an earlier one. Types other than Batch,
                // Single and Force are kept only in AllViolationSets.
                foreach (NViolationSet violationSet in e.Result.ViolationSets)
                {
                    switch (violationSet.Type)
                    {
                        case SetType.Batch:
                            App.Current.VioSetBatch = violationSet;
                            break;
                        case SetType.Single:
                            App.Current.VioSetSingle = violationSet;
                            break;
                        case SetType.Force:
                            App.Current.VioSetForce = violationSet;
                            break;
                    }
                }

                // Copies each vehicle group into a new VehicleGroup with the four listed fields
                // before publishing the collection.
                ObservableCollection<VehicleGroup> vehicleGroups = new ObservableCollection<VehicleGroup>();
                foreach (var item in e.Result.VehicleGroups)
                {
                    vehicleGroups.Add(new VehicleGroup
                    {
                        Description = item.Description,
                        HexColor = item.HexColor,
                        Name = item.Name,
                        VehicleGroupId = item.VehicleGroupId
                    });
                }

                App.Current.VehicleGroups = vehicleGroups;

                App.Current.TripOtherList = e.Result.TripOther.ToObservableCollection();

                // Continues the chain inside the try block, so a failure anywhere above prevents
                // notification settings and everything after them from loading.
                GetNotificationSettings();

                App.Current.BrokerageCancelAndRerouteReasons = e.Result.BrokerageCancelAndRerouteReasons;
                App.Current.BrokerageSpaceTypes = e.Result.BrokerageSpaceTypes;
                // The distinct brokerage lists are assigned only when the source list is
                // non-empty. Otherwise these App properties keep whatever they held before.
                if (e.Result.BrokerageCancelAndRerouteReasons != null && e.Result.BrokerageCancelAndRerouteReasons.Count() > 0)
                {
                    // Collects each brokerage that has cancel or reroute reasons, with each
                    // brokerage listed once.
                    App.Current.BrokeragesWithCancelReasons = e.Result.BrokerageCancelAndRerouteReasons.Select(b => b.Brokerage).ToList().Distinct().ToList();
                }
                if (e.Result.BrokerageSpaceTypes != null && e.Result.BrokerageSpaceTypes.Count() > 0)
                {
                    App.Current.BrokeragesWithBrokerageSpaceTypes = e.Result.BrokerageSpaceTypes.Select(b => b.Brokerage).ToList().Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error 2:" + ex.Message);
            }
        }
        private void GetNotificationSettings()
        {
            // Updates the status text through the page dispatcher, so the change runs on the UI
            // thread.
            this.Dispatcher.Invoke((Action)(() => { textBlockLoading1.Text = "Getting notification settings..."; }));
            Service2Client proxy = App.Current.GetService2Proxy();
            // Uses the second service proxy, which is called with the client id only and no WCF
            // token.
            proxy.GetNotificationSettingsCompleted += (myProxy_GetNotificationSettingsCompleted);
            proxy.GetNotificationSettingsAsync(App.Current.User.SVClientId);
        }
        private void myProxy_GetNotificationSettingsCompleted(object sender, GetNotificationSettingsCompletedEventArgs e)
        {
            try
            {
                App.Current.NotificationSettings = e.Result;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error 41:" + ex.Message);
            }
            // Called outside the try block, so settings still load after a failed
            // notification-settings call.
            GetSettings();
        }
        private void GetSettings()
        {
            this.Dispatcher.Invoke((Action)(() => { textBlockLoading1.Text = "Getting settings..."; }));

            Service2Client proxy = App.Current.GetService2Proxy();
            proxy.GetSettings1Completed += (myProxy_GetSettings1Completed);
            proxy.GetSettings1Async(App.Current.User.SVClientId);
        }

        private async void myProxy_GetSettings1Completed(object sender, GetSettings1CompletedEventArgs e)
        {
            try
            {
                textBlockLoading1.Dispatcher.Invoke((Action)(() => { textBlockLoading1.Text = "Initializing messaging..."; }));
                // Single throws unless exactly one ShowDefaultDriver setting exists. That
                // exception shows Error 3 and stops the chain before messaging starts.
                Setting1 setting = e.Result.Where(x => x.Type == "ShowDefaultDriver").Single();
                _showDriver = false;
                // When the value does not parse, TryParse leaves _showDriver false, so the
                // employee step is skipped.
                bool.TryParse(setting.Value, out _showDriver);

                App.Current.Settings = e.Result;
                App.Current.ServiceBusTool = new ServiceBusTool(App.Current.User.SVClientId, 
                    App.Current.User.Email);
                // The tool reports initialization progress as a string passed in the sender
                // argument, which ServiceBusTool_OnInitStatusChange puts in the loading text.
                App.Current.ServiceBusTool.OnInitStatusChange += ServiceBusTool_OnInitStatusChange;
                // The handler is async void, so the next step is requested only after messaging
                // initialization finishes. If it throws, the error goes to the Error 3 handler and
                // the chain stops.
                await App.Current.ServiceBusTool.Initalize(App.Current.ClientData.ServiceBusConnectionString);

                // The two branches meet again at funding sources. The employee branch only adds
                // one request before that step.
                if (_showDriver)
                {
                    Service1Client employeeClient = App.Current.GetSVServiceClient();
                    this.Dispatcher.Invoke((Action)(() => { textBlockLoading1.Text = "Getting drivers..."; }));
                    employeeClient.GetEmployeesQuickCompleted += (getEmployeeProxy_GetEmployeesQuickCompleted);
                    employeeClient.GetEmployeesQuickAsync(App.Current.WCFToken, App.Current.User.SVClientId);
                }
                else
                {
                    this.Dispatcher.Invoke((Action)(() => { textBlockLoading1.Text = "Getting Funding Sources..."; }));
                    Service1Client client = App.Current.GetSVServiceClient();
                    client.GetFundingSourcesCompleted += (client_GetFundingSourcesCompleted);
                    client.GetFundingSourcesAsync(App.Current.WCFToken, App.Current.User.SVClientId);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error 3:" + ex.Message);
            }
        }

        private void ServiceBusTool_OnInitStatusChange(object sender)
        {
            // Casts the sender to string because the service bus tool passes its status text in
            // that argument.
            textBlockLoading1.Dispatcher.Invoke(() => { textBlockLoading1.Text = (string)sender; });
        }

        private void getEmployeeProxy_GetEmployeesQuickCompleted(object sender, GetEmployeesQuickCompletedEventArgs e)
        {
            try
            {
                // A failed employee call shows Error 4 but does not block loading, because the
                // funding source request below runs regardless.
                App.Current.EmployeeList = e.Result;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error 4:" + ex.Message);
            }
            this.Dispatcher.Invoke((Action)(() => { textBlockLoading1.Text = "Getting Funding Sources..."; }));
            Service1Client client = App.Current.GetSVServiceClient();
            client.GetFundingSourcesCompleted += (client_GetFundingSourcesCompleted);
            client.GetFundingSourcesAsync(App.Current.WCFToken, App.Current.User.SVClientId);
        }

        private void client_GetFundingSourcesCompleted(object sender, GetFundingSourcesCompletedEventArgs e)
        {
            try
            {
                // If the call fails, an empty list is used, so the steps below always run and the
                // load always finishes.
                App.Current.CompleteFundingSourceList = e.Result.ToList();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error 5:" + ex.Message);
                App.Current.CompleteFundingSourceList = new List<FundingSource>();
            }
            
            ObservableCollection<FundingSource> fundingSourceList = new ObservableCollection<FundingSource>();
            foreach (FundingSource fs in App.Current.CompleteFundingSourceList)
            {
                // Payees are filtered by the user's PayeeIds and other sources by
                // FundingSourceIds. An empty id list means no restriction. For example, with
                // PayeeIds {5}, payee 7 is dropped, while with no PayeeIds every payee is kept.
                if (fs.IsPayee && App.Current.User.PayeeIds.Count > 0
                    && !App.Current.User.PayeeIds.Contains(fs.FundingSourceId))
                    continue;

                if (!fs.IsPayee && App.Current.User.FundingSourceIds.Count > 0
                    && !App.Current.User.FundingSourceIds.Contains(fs.FundingSourceId))
                    continue;

                fundingSourceList.Add(fs);
            }

            App.Current.FundingSourceList = fundingSourceList;
            this.Cursor = Cursors.Arrow;

            // Marks the end of the load chain that populateScreen started, then enables the
            // inactivity timer.
            App.Current.FireOnInitialDataLoadComplete();
            App.Current.TimeoutTimerEnabled = true;
            // When a notification URL is set, navigation stays disabled until the user presses
            // Continue, which calls NavigateToFirstPage and turns it back on.
            if (!string.IsNullOrWhiteSpace(App.Current.NotificationURL))
            {
                App.Current.MainPage.NavigationGrid.IsEnabled = false;
                this.webBrowserAd.Navigating += WebBrowserAd_Navigating;
                this.webBrowserAd.Navigated += WebBrowserAd_Navigated;
                this.webBrowserAd.Navigate(App.Current.NotificationURL);
            }
            else
            {
                NavigateToFirstPage();
            }
        }

        private void WebBrowserAd_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // The resource can be missing. Then the ad grid is shown without the repeating
            // animation.
            Storyboard storyboardContinue = (Storyboard)TryFindResource("StoryboardContinue");
            gridAd.Visibility = Visibility.Visible;
            if (storyboardContinue != null)
            {
                storyboardContinue.RepeatBehavior = RepeatBehavior.Forever;
                storyboardContinue.Begin();
            }
        }

        private void WebBrowserAd_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            // Only updates the status text while the notification page loads; navigation is never
            // cancelled.
            this.Dispatcher.Invoke((Action)(() => { textBlockLoading1.Text = "Navigating to notification..."; }));
        }

        private void NavigateToFirstPage()
        {
            // Re-enables the navigation grid that may have been disabled while the notification
            // page was showing.
            App.Current.MainPage.NavigationGrid.IsEnabled = true;
            // Tabs are checked in this priority order, and the first one present in NavigationDict
            // becomes the current tab and the start page.
            string[] tabNames = { "Home", "Data", "Dispatch", "Reports", "Admin", "Where's My Ride" };
            string defaultPage = string.Empty;
            foreach (string tab in tabNames)
            {
                string navPage;
                if (App.Current.NavigationDict.TryGetValue(tab, out navPage))
                {
                    ((App)Application.Current).MainPage.SetCurrentTabName(tab);
                    defaultPage = navPage;
                    break;
                }
            }

            // Stops the spinner before leaving the page. Both UI updates go through the
            // dispatcher.
            this.Dispatcher.Invoke((Action)(() => { indicatorWait1.Stop();  }));
            this.Dispatcher.Invoke((Action)(() => { textBlockLoading1.Text = "Navigating to home..."; }));
            NavigationService.Navigate(new Uri(defaultPage, UriKind.Relative));
            // Drops the most recent entry from the navigation back history right after the
            // navigation is requested.
            NavigationService.RemoveBackEntry();
        }
        private void getEmployeeProxy_GetEmployeesCompleted(object sender, GetEmployeesCompletedEventArgs e)
        {
            // Stores the employee list and then requests funding sources, the same step the quick
            // employee handler ends with.
            App.Current.EmployeeList = e.Result;
            Service1Client client = App.Current.GetSVServiceClient();
            client.GetFundingSourcesCompleted += (client_GetFundingSourcesCompleted);
            client.GetFundingSourcesAsync(App.Current.WCFToken, App.Current.User.SVClientId);
        }       

        private void BtnContine_Click(object sender, RoutedEventArgs e)
        {
            // The Continue button in the notification overlay ends the wait and moves on to the
            // first available tab.
            NavigateToFirstPage();
        }
    }
}
