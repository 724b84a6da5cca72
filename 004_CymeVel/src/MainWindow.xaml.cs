/*
 * Runs the main application window and the secondary windows that each show one page. The
 * main-page constructor starts a two-hour inactivity timer that any key or mouse-button press
 * restarts; when it expires, the window logs out, shows a notice and shuts the application down.
 * After login, SetNavLinks reads the user's excluded links from the App object, prunes
 * App.NavigationDict, sets the admin, schedule-viewer and super-user flags and builds one link
 * button per remaining page. Driver-message popups are tracked by run id, so each run has at most
 * one open popup from this window. The initial data load disables the window while an MSI update
 * check runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.Tools;
using CymeVel.User_Controls;
using CymeVel.Utils;
using CymeVel.Views;
using Timer = System.Threading.Timer;

namespace CymeVel
{
    public partial class MainWindow : Window
    {
        private Storyboard StoryboardFadeinCompany;
        private Storyboard StoryboardFadeinWindow;
        private Storyboard StoryboardFadeoutWindow;
        /// <summary>
        /// The idle limit sets both the timer's first interval and each reset; 120 minutes means
        /// two hours without a key or mouse-button press.
        /// </summary>
        const double MAX_NO_ACTIVITY_MINUTES = 120;
        private DateTime _lastActivity = DateTime.Now;
        /// <summary>
        /// True only for a window built by the parameterless constructor. It decides whether
        /// loading registers with App and whether Logout acts here or forwards to App.MainPage.
        /// </summary>
        bool isMainPage;
        /// <summary>
        /// Shared by every MainWindow. Only the parameterless constructor creates it, so the main
        /// window must exist before a secondary window is added here. Logout closes and clears the
        /// windows listed.
        /// </summary>
        public static List<MainWindow> ChildWindows;

        /// <summary>
        /// Main-page constructor: starts the inactivity timer, prepares the tabs and all three
        /// storyboards, and sets a title with no client name until SetNavLinks adds it.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            Properties.Settings.Default.Upgrade();

            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(MAX_NO_ACTIVITY_MINUTES) };
            timer.Tick += delegate
            {
                // Stopped first so the expiry runs only once.
                timer.Stop();

                // Check to see if there's a login dialog displayed currently and if there is, do not logout
                if (!((App)Application.Current).LoginDialogDisplayed)
                {
                    Logout();
                }

                // The notice and the Shutdown below run even when a displayed login dialog kept
                // Logout from running.
                MessageBox.Show("Your GalbeVan session has expired due to inactivity. Clicking OK will close the application.",
                    "Logout", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                Application.Current.Shutdown();
            };
            timer.Start();

            InputManager.Current.PostProcessInput += delegate(object sender,
                ProcessInputEventArgs e)
            {

                // Only mouse-button and key input count as activity; pointer movement alone does
                // not. Setting Interval on a running DispatcherTimer restarts its countdown, so
                // each press gives a fresh 120 minutes.
                if (e.StagingItem.Input is MouseButtonEventArgs || e.StagingItem.Input is KeyEventArgs)
                {
                    timer.Interval = TimeSpan.FromMinutes(MAX_NO_ACTIVITY_MINUTES);
                }
            };

            TabNavigator.InitTabs();

            // TryFindResource yields null instead of throwing when a key is missing; TintMe and
            // UntintMe start the two window storyboards later.
            StoryboardFadeinCompany = (Storyboard)TryFindResource("StoryboardFadeinCompany");
            StoryboardFadeinWindow = (Storyboard)TryFindResource("StoryboardFadeinWindow");
            StoryboardFadeoutWindow = (Storyboard)TryFindResource("StoryboardFadeoutWindow");


            isMainPage = true;
            Title = UtilTool.GetProductName() + " " + VersionObject.APP_VERSION;
            // Created only once, so any later main window reuses the same list.
            if (ChildWindows == null)
            {
                ChildWindows = new List<MainWindow>();
            }
        }
        /// <summary>
        /// Secondary-window constructor for a single page: it opens the named tab, builds the link
        /// bar and starts no inactivity timer. App.User must already be set, because SetNavLinks
        /// reads it.
        /// </summary>
        public MainWindow(string tabname)
        {
            InitializeComponent();
            isMainPage = false;

            string navigationURL;
            ((App)Application.Current).NavigationDict.TryGetValue(tabname, out navigationURL);
            // If tabname is not a NavigationDict key, TryGetValue leaves navigationURL null, and
            // that null is passed on.
            TabNavigator.InitNavigate(tabname, tabname, navigationURL);
            // Only this storyboard is loaded here because SetNavLinks begins it; the window fade
            // storyboards stay unset in secondary windows.
            StoryboardFadeinCompany = (Storyboard)TryFindResource("StoryboardFadeinCompany");
            SetNavLinks();
            Loaded += NotMainPage_Loaded;
        }

        /// <summary>
        /// Run ids whose driver-message popup is open. An id is removed when its popup is
        /// acknowledged or closed, which lets the same run raise a popup again.
        /// </summary>
        private List<int> RunIdsDispatchMessagesDisplayed = new List<int>();
        /// <summary>
        /// Shows a topmost popup of pending driver messages for one run, but only while the
        /// dispatch tab is visible and no popup for that run id is listed.
        /// </summary>
        public void AddDispatchMessage(SchRun runWithPendingMessages, Dispatch1 dispatchView)
        {
            if (TabNavigator.DispatchTabVisible() && 
                RunIdsDispatchMessagesDisplayed.Where(x => x == runWithPendingMessages.RunId).Count() == 0)
            {
                // The popup is built through BeginInvoke, so this method can be called from a
                // thread other than the window's; the run id is recorded when the queued work
                // runs.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    RunIdsDispatchMessagesDisplayed.Add(runWithPendingMessages.RunId);

                    System.Windows.Window myWindow = new Window();
                    myWindow.Height = 350;
                    myWindow.Width = 470;
                    myWindow.ResizeMode = ResizeMode.NoResize;
                    myWindow.WindowStyle = WindowStyle.SingleBorderWindow;
                    myWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                    myWindow.HorizontalAlignment = HorizontalAlignment.Right;
                    myWindow.VerticalAlignment = VerticalAlignment.Bottom;
                    // The first popup sits at the bottom-right of the primary screen. On a 1920 by
                    // 1080 screen, Left is 1920 - 470 = 1450 and Top is 1080 - 350 = 730. Once a
                    // popup has been moved, later popups open at its last position.
                    myWindow.Top = _msgWindowTop.HasValue ? _msgWindowTop.Value : SystemParameters.PrimaryScreenHeight - 350;
                    myWindow.Left = _msgWindowLeft.HasValue ? _msgWindowLeft.Value : SystemParameters.PrimaryScreenWidth - 470;
                    myWindow.LocationChanged += myWindow_LocationChanged;
                    myWindow.Topmost = true;
                    // Closing a popup through its title bar goes through the acknowledge handler,
                    // so the run id is released either way.
                    myWindow.Closed += myWindow_Closed;
                    DriverMessageUserControl control = new DriverMessageUserControl();
                    control.OnAcknowlegeMessage += myControl_OnAcknowlegeMessage;
                    control.DataContext = runWithPendingMessages;
                    control.DispatchView = dispatchView;
                    myWindow.Content = control;
                    myWindow.Show();
                }));
            }
        }

        private double? _msgWindowTop = null;
        private double? _msgWindowLeft = null;
        /// <summary>
        /// Remembers the last popup position, which every later popup from this window reuses.
        /// </summary>
        private void myWindow_LocationChanged(object sender, EventArgs e)
        {
            _msgWindowTop = ((System.Windows.Window)sender).Top;
            _msgWindowLeft = ((System.Windows.Window)sender).Left;
        }
        private void myWindow_Closed(object sender, EventArgs e)
        {
            Window myWindow = (Window)sender;
            DriverMessageUserControl control = (DriverMessageUserControl)myWindow.Content;
            myControl_OnAcknowlegeMessage(control);
        }
        /// <summary>
        /// Removes the first matching run id, taken from the control's SchRun data context, then
        /// closes the window hosting the control. It runs both on acknowledgement and from
        /// myWindow_Closed.
        /// </summary>
        private void myControl_OnAcknowlegeMessage(object sender)
        {
            DriverMessageUserControl messagesGridControl = (DriverMessageUserControl)sender;
            for (int i = 0; i < RunIdsDispatchMessagesDisplayed.Count; i++)
            {
                if (RunIdsDispatchMessagesDisplayed[i] == ((SchRun)messagesGridControl.DataContext).RunId)
                {
                    RunIdsDispatchMessagesDisplayed.RemoveAt(i);
                    break;
                }
            }
            ((Window)messagesGridControl.Parent).Close();
        }
        private void NotMainPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Queues the change on the window's dispatcher, so callers on other threads can use it.
        /// </summary>
        public void SetLogisticareLoginVisibile(Visibility vis)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                textBlockLogisticareLogin.Visibility = vis;
            }));
        }
        /// <summary>
        /// Only the main page registers itself as App.MainPage, subscribes to the initial-load
        /// events and creates the backup directory; secondary windows do nothing here.
        /// </summary>
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (isMainPage)
            {
                SetLogisticareLoginVisibile(Visibility.Hidden);
                ((App)Application.Current).MainPage = this;
                ((App)Application.Current).OnInitialDataLoad += MainPage_OnInitialDataLoad;
                ((App)Application.Current).OnInitialDataLoadComplete += MainPage_OnInitialDataLoadComplete;
                ((App)Application.Current).BackupDirectory = AutomatedBackupTool.CreateBackupDirectory();
            }
        }

        private void MainPage_OnInitialDataLoadComplete(object sender)
        {
            IsEnabled = true;
        }

        /// <summary>
        /// Disables the whole window until MainPage_OnInitialDataLoadComplete re-enables it.
        /// CheckForUpdates runs inside this handler and can wait up to 10 seconds for the version
        /// request.
        /// </summary>
        private void MainPage_OnInitialDataLoad(object sender)
        {
            IsEnabled = false;

            CheckForUpdates();
        }

        public void SetCurrentTabName(string tabName)
        {
            TabNavigator.SetCurrentTabName(tabName);
        }

        /// <summary>
        /// Builds the link bar for App.User. The lowercased, comma-separated ExcludeLinks plus
        /// role-based entries form the exclusion list. That list fills App.ApplicationLinks, prunes
        /// App.NavigationDict, can clear IsAdmin and sets IsScheduleViewerOnly and IsSuperUser.
        /// </summary>
        public void SetNavLinks()
        {
            textBlockUserName.Text = textBlockChangePassword.Text = string.Empty;

            // Entries are matched exactly after lowercasing, so a space after a comma stays part
            // of the next entry. An empty ExcludeLinks yields one empty entry, which pruning
            // skips.
            string[] linksToDeny = ((App)Application.Current).User.ExcludeLinks.ToLower().Split(',');
            List<string> linkStrings = linksToDeny.ToList();

            var scheduleViewerOnlyLinks = new List<string>();
            scheduleViewerOnlyLinks.Add("schedules");
            scheduleViewerOnlyLinks.Add("dispatch");

            //Only a Brokerage user should be able to see the Assign Trips tab
            if (!((App)Application.Current).User.IsBrokerageUser)
            {
                linkStrings.Add("assign trips");
            }
            else
            {
                // Brokerage users lose the schedules and dispatch pages instead.
                linkStrings.Add("schedules");
                linkStrings.Add("dispatch");
            }

            stackPanelCompanyName.Opacity = 0;
            Title = UtilTool.GetProductName() + " " + VersionObject.APP_VERSION + " for " + ((App)Application.Current).User.SVClientName;

            textBlockUserName.Text = ((App)Application.Current).User.Email;
            textBlockChangePassword.Text = "Change password";
            // Fades in the company name panel, whose opacity was set to 0 above.
            StoryboardFadeinCompany.Begin();

            ((App)Application.Current).IsAdmin = true;
            ((App)Application.Current).InitNavigationDict();
            ((App)Application.Current).ApplicationLinks.Clear();
            // Adds one ApplicationLink per page name, flagged when an exclusion entry equals the
            // name exactly, case included. This runs before the dictionary is pruned, so excluded
            // pages are still listed.
            foreach (string pageName in ((App)Application.Current).NavigationDict.Keys)
            {
                ((App)Application.Current).ApplicationLinks.Add(new ApplicationLink { Exclude = linkStrings.Where(x => x == pageName).Count() > 0, LinkName = pageName });
            }
            ((App)Application.Current).IsScheduleViewerOnly = false;
            // Schedule-viewer-only means exactly two pages remain and they are schedules and
            // dispatch. Example: pages schedules, dispatch, admin and assign trips, with
            // ExcludeLinks "admin" for a non-brokerage user, leave schedules and dispatch, so the
            // flag is set. A brokerage user never qualifies, because both pages are excluded.
            if (((App)Application.Current).ApplicationLinks.Where(x => !x.Exclude).Count() == 2 && ((App)Application.Current).ApplicationLinks.Where(x => !x.Exclude && scheduleViewerOnlyLinks.Contains(x.LinkName)).Count() == 2)
            {
                ((App)Application.Current).IsScheduleViewerOnly = true;
            }

            // Removing excluded names from NavigationDict means later lookups for them, as in
            // NewTabBtn_Click or the secondary constructor, yield a null address. Any entry
            // containing admin clears IsAdmin, which was set true above.
            foreach (string link in linkStrings)
            {
                if (!string.IsNullOrEmpty(link))
                {
                    ((App)Application.Current).NavigationDict.Remove(link);
                    if ((link.ToLower().Contains("admin")))
                    {
                        ((App)Application.Current).IsAdmin = false;
                    }
                }
            }

            // Each button's text is the page name, which NewTabBtn_Click reads back to find the
            // address; Logout clears these buttons.
            foreach (KeyValuePair<string, string> viewInfo in ((App)Application.Current).NavigationDict)
            {
                Button btn = new Button();
                btn.Content = viewInfo.Key;
                btn.Click += NewTabBtn_Click;
                btn.Style = (Style)this.TryFindResource("LinkStyle");
                LinksStackPanel.Children.Add(btn);
            }

            //Only make help button visible
            btnHelp.Visibility = Visibility.Visible;

            // Check for the super user permission
            ((App)Application.Current).IsSuperUser = linksToDeny.Where(x => x == "super user").Count() == 1;
            // The super-user flag comes from the raw split list, so "super user" must appear
            // exactly once in ExcludeLinks. Only the main page shows the modal SuperUser dialog,
            // and closing it refreshes the title through suWindow_Closed.
            if (((App)Application.Current).IsSuperUser && isMainPage)
            {
                SuperUser controller = new SuperUser();
                controller.Closed += suWindow_Closed;
                controller.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the button's page in a new secondary window and records it in ChildWindows, so
        /// Logout closes it.
        /// </summary>
        private void btn_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow childWindow = new MainWindow((string)((Button)e.Source).Content);
            ChildWindows.Add(childWindow);
            childWindow.Show();
        }
        /// <summary>
        /// Adds a tab in this window for the clicked page, using the page's address from
        /// NavigationDict.
        /// </summary>
        private void NewTabBtn_Click(object sender, RoutedEventArgs e)
        {
            string name = (string)((Button)e.OriginalSource).Content;
            string navigationURL;
            ((App)Application.Current).NavigationDict.TryGetValue(name, out navigationURL);
            TabNavigator.AddTab(name, name, navigationURL);
        }

        public void UpdateCompanyName()
        {
            Title = UtilTool.GetProductName() + " " + VersionObject.APP_VERSION + " for " + ((App)Application.Current).User.SVClientName;
        }

        private void suWindow_Closed(object sender, EventArgs e)
        {
            UpdateCompanyName();
        }

        private void textBlockLogout_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void textBlockLogout_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void textBlockChangePassword_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
            textBlockChangePassword.TextDecorations = TextDecorations.Underline;
            textBlockChangePassword.FontWeight = FontWeights.Bold;
        }

        private void textBlockChangePassword_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
            textBlockChangePassword.TextDecorations = null;
            textBlockChangePassword.FontWeight = FontWeights.Normal;
        }

        private void textBlockChangePassword_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start(Config.ForgotPasswordLink);
        }

        private void textBlockLogout_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Logout();
        }

        /// <summary>
        /// On the main page, clears the user and cleans up the service bus. It also empties the
        /// user name, title suffix, link bar and tabs, then closes every child window while the
        /// main window stays open. A secondary window forwards to App.MainPage, so logging out from
        /// any window logs out the main page.
        /// </summary>
        private void Logout()
        {
            MainWindow currentPage = ((App)Application.Current).MainPage;
            if (isMainPage)
            {
                ((App)Application.Current).User = null;
                ((App)Application.Current).ServiceBusTool.Cleanup();
                textBlockUserName.Text = textBlockChangePassword.Text =
                                         string.Empty;
                Title = UtilTool.GetProductName() + " " + VersionObject.APP_VERSION;
                LinksStackPanel.Children.Clear();
                TabNavigator.LogOut();
                // Each Close fires that window's Window_Closed, which may create a backup; the
                // list is cleared only after the loop.
                foreach (MainWindow childWindow in ChildWindows)
                {
                    childWindow.Close();
                }
                ChildWindows.Clear();
            }
            else
            {
                currentPage.Logout();
            }
        }
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            HelpWindow2 hw = new HelpWindow2();
            hw.ShowDialog();
        }

        private void mouse_btn_cursor(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }
        private void mouse_btn_arrow(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Runs for main and secondary windows alike. A backup is made when the user may write
        /// backups and the close is not forced, and closing the main page shuts the application
        /// down.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) {
            var main = ((App)Application.Current).MainPage;
            if (((App)Application.Current).UserHasBackupWritePermission && !((App)Application.Current).isForcedClose) {
                AutomatedBackupTool.CreateBackup();
            }
            if (this == main)
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Fades and blurs the window, and UntintMe reverses both. Any exception here, such as from
        /// a storyboard that was not found, is swallowed.
        /// </summary>
        public void TintMe()
        {
            try
            {
                StoryboardFadeoutWindow.Begin();
                Effect = new System.Windows.Media.Effects.BlurEffect();
            }
            catch { }
        }

        public void UntintMe()
        {
            StoryboardFadeinWindow.Begin();
            Effect = null;
        }

        public void MinimizeMe()
        {
            WindowState = WindowState.Minimized;
        }

        public void RestoreMe()
        {
            WindowState = WindowState.Normal;
        }

        private void textBlockHelp_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
            textBlockHelp.TextDecorations = TextDecorations.Underline;
        }

        private void textBlockHelp_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
            textBlockHelp.TextDecorations = null;
        }

        /// <summary>
        /// Reuses the help button handler, which ignores its arguments, so passing nulls is enough.
        /// </summary>
        private void textBlockHelp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            btnHelp_Click(null, null);
        }

        private void textBlockLogisticareLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
            textBlockLogisticareLogin.TextDecorations = TextDecorations.Underline;
        }

        private void textBlockLogisticareLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
            textBlockLogisticareLogin.TextDecorations = null;
        }

        /// <summary>
        /// The login control is created on the first click and reused afterwards, and the main grid
        /// is hidden while it shows. Success and cancel both just swap the grids back.
        /// </summary>
        private void textBlockLogisticareLogin_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (gridLogisticareLogin.Children.Count == 0)
            {
                LogisticareLoginUserControl pwMapper = new LogisticareLoginUserControl();
                pwMapper.OnLoginSuccess += LlucTripCancel_OnLoginSuccess;
                pwMapper.OnLoginCancel += LlucTripCancel_OnLoginCancel;
                gridLogisticareLogin.Children.Add(pwMapper);
            }
            gridLogisticareLogin.Visibility = Visibility.Visible;
            gridMain.Visibility = Visibility.Hidden;
        }

        private void LlucTripCancel_OnLoginCancel(object sender)
        {
            gridLogisticareLogin.Visibility = Visibility.Hidden;
            gridMain.Visibility = Visibility.Visible;
        }

        private void LlucTripCancel_OnLoginSuccess(object sender)
        {
            gridLogisticareLogin.Visibility = Visibility.Hidden;
            gridMain.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Starts the updater only when the install has both MSI marker files and the remote
        /// version is newer. The check blocks until the server answers or the request times out.
        /// </summary>
        private void CheckForUpdates()
        {
            string rootPath = ((App)Application.Current).ApplicationDirectory;
            if (IsInstalledFromMSI(rootPath))
            {
                if (!IsOnLatestMSIVersion(rootPath))
                {
                    StartGalbeVanUpdater(rootPath);
                }
            }
        }

        /// <summary>
        /// True only when rootPath is non-empty and both the version marker file and the updater
        /// executable exist in it.
        /// </summary>
        private bool IsInstalledFromMSI(string rootPath)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(rootPath))
            {
                if (System.IO.File.Exists(System.IO.Path.Combine(rootPath, "msi_version_check.dat")) &&
                    System.IO.File.Exists(System.IO.Path.Combine(rootPath, "Galbevan.Installer.MSI.Updater.exe")))
                {
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Returns false only when VersionInfo.dat arrives with a success status and parses to a
        /// newer version. A timeout, a failure status, empty or unparseable content, or any
        /// exception counts as up to date, and exceptions are also shown to the user.
        /// </summary>
        private bool IsOnLatestMSIVersion(string rootPath)
        {           
            try
            {
                using (var httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(((App)Application.Current).MSIRemoteUrl);
                    using (var cts = new CancellationTokenSource())
                    {
                        cts.CancelAfter(TimeSpan.FromSeconds(10));
                        // The relative name resolves against BaseAddress by URI rules, so without
                        // a trailing slash the last path segment of MSIRemoteUrl is replaced. The
                        // request is cancelled after 10 seconds, and that cancellation surfaces as
                        // an exception caught below.
                        var response = httpClient.GetAsync("VersionInfo.dat", cts.Token).GetAwaiter().GetResult();
                        if (response.IsSuccessStatusCode)
                        {
                            var remoteVersionContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                            System.Version remoteVersion;
                            if (!string.IsNullOrEmpty(remoteVersionContent) && System.Version.TryParse(remoteVersionContent, out remoteVersion))
                            {
                                var localVersion = VersionObject.Version;
                                // Compares Major, then Minor, then the remote Build against the
                                // local Revision. Example: with a local Major, Minor and Revision
                                // of 2, 3 and 15, remote "2.3.16" gives 16 > 15, so an update is
                                // due, while remote "2.3.15" is not newer.
                                if ((remoteVersion.Major > localVersion.Major) || 
                                    ((remoteVersion.Major == localVersion.Major) && (remoteVersion.Minor > localVersion.Minor)) ||
                                    ((remoteVersion.Major == localVersion.Major) && (remoteVersion.Minor == localVersion.Minor) && (remoteVersion.Build > localVersion.Revision)))
                                {
                                    return false;
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error Checking for Updates.", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            
            return true;
        }

        /// <summary>
        /// Launches the updater from rootPath, passing this process id and the installer address as
        /// Base64 of its UTF-8 bytes. The Base64 form keeps spaces and other special characters out
        /// of the argument.
        /// </summary>
        private void StartGalbeVanUpdater(string rootPath)
        {
            try
            {                
                var parentProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;
                // Path.Combine inserts a backslash between the parts when the first lacks a
                // separator; Replace then turns every backslash into a forward slash to form a
                // URL.
                var updatePath = System.IO.Path.Combine(((App)Application.Current).MSIRemoteUrl, ((App)Application.Current).MSIRemoteFile).Replace("\\", "/");
                updatePath = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(updatePath));

                var pStartInfo = new System.Diagnostics.ProcessStartInfo()
                {
                    FileName = "Galbevan.Installer.MSI.Updater.exe",
                    Arguments = $"/galbevanpid:{parentProcessId} /updatepath:{updatePath}",
                    WorkingDirectory = rootPath
                };

                var p = new System.Diagnostics.Process() { StartInfo = pStartInfo };
                p.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error Checking for Updates.", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
