/*
 * Hosts the application's main shell window and, through a second constructor, detached
 * single-page windows that share the static ChildWindows list. The parameterless constructor
 * starts a 120-minute inactivity timer that mouse clicks and key presses reset. On Loaded it hooks
 * the initial data load events that disable and re-enable the window. SetNavLinks turns the
 * signed-in user's comma-separated exclusion list into App.ApplicationLinks, App flags and one
 * link button per remaining page, and each button opens a tab through TabNavigator. Logout from a
 * child window is forwarded to the main page, which clears the user and closes the windows in
 * ChildWindows; closing the main page shuts the application down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CymeVel.Tools;
using System.Windows.Threading;
using CymeVel.Utils;

namespace CymeVel
{
    public partial class MainWindow : Window
    {
        private Storyboard StoryboardFadeinCompany;
        private DateTime _lastActivity = DateTime.Now;
        private Storyboard StoryboardFadeinWindow;
        private Storyboard StoryboardFadeoutWindow;
        /// <summary>
        /// False for windows built by the tab-name constructor; Logout and SetNavLinks use it to
        /// tell the main page from detached page windows.
        /// </summary>
        bool isMainPage = false;
        /// <summary>
        /// Static, so all instances share it: the main-page constructor creates it, opening a page
        /// in its own window adds to it, and the main page's Logout closes each entry and empties
        /// it.
        /// </summary>
        public static List<MainWindow> ChildWindows;

        private const double MAX_NO_ACTIVITY_MINUTES = 120;
        /// <summary>
        /// Run ids whose driver-message window is open; AddDispatchMessage skips any run already
        /// listed here.
        /// </summary>
        private List<int> RunIdsDispatchMessagesDisplayed = new List<int>();
        /// <summary>
        /// Last position a message window was dragged to; null until one moves, so new message
        /// windows open where the user last put one.
        /// </summary>
        private double? _msgWindowTop = null;
        private double? _msgWindowLeft = null;

        public MainWindow()
        {
            InitializeComponent();

            // ApplicationSettingsBase.Upgrade carries user settings over from the previous
            // application version's settings store; it runs on every start of the main window.
            CymeVel.Properties.Settings.Default.Upgrade();

            // Inactivity timer: after 120 minutes without a mouse click or key press it fires,
            // logs out and shuts the application down.
            System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Interval = TimeSpan.FromMinutes(MAX_NO_ACTIVITY_MINUTES);
            dispatcherTimer.Tick += (a, b) => {
                // Stopped first so the tick runs only once, even while the modal message box below
                // keeps the dispatcher pumping.
                dispatcherTimer.Stop();

                // Logout runs only when App reports no login dialog shown; the shutdown below
                // happens either way.
                if (!((App)Application.Current).LoginDialogDisplayed)
                {
                    Logout();
                }

                MessageBox.Show("Your GalbeVan session has expired due to inactivity. Clicking OK will close the application.", "Logout", MessageBoxButton.OK, MessageBoxImage.Asterisk,
                    MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

                // Shutdown follows however the box is dismissed, since it offers only OK.
                Application.Current.Shutdown();
            };
            
            dispatcherTimer.Start();

            // Runs after every input event in the application; only mouse-button and key events
            // count as activity, so moving the mouse or turning the wheel does not.
            InputManager.Current.PostProcessInput += delegate (object sender, ProcessInputEventArgs e)
            {
                if (e.StagingItem.Input is MouseButtonEventArgs || e.StagingItem.Input is KeyEventArgs)
                {
                    // Assigning Interval on the running timer restarts its countdown, pushing the
                    // expiry a full 120 minutes past this input.
                    dispatcherTimer.Interval = TimeSpan.FromMinutes(MAX_NO_ACTIVITY_MINUTES);
                }
            };

            TabNavigator.InitTabs();

            // TryFindResource gives null for a missing resource. Only this constructor loads the
            // window fade pair that TintMe and UntintMe start.
            StoryboardFadeinCompany = (Storyboard)this.TryFindResource("StoryboardFadeinCompany");
            StoryboardFadeinWindow = (Storyboard)this.TryFindResource("StoryboardFadeinWindow");
            StoryboardFadeoutWindow = (Storyboard)this.TryFindResource("StoryboardFadeoutWindow");

            isMainPage = true;

            // Title carries no client name until SetNavLinks or UpdateCompanyName appends it.
            Title = UtilTool.GetProductName() + " " + VersionObject.APP_VERSION;

            this.Loaded += new RoutedEventHandler(MainPage_Loaded);

            // Only the first main window creates the shared list; later ones keep it.
            if (ChildWindows == null)
            {
                ChildWindows = new List<MainWindow>();
            }
        }

        /// <summary>
        /// Opens a single page in its own window: the tab name is looked up in App.NavigationDict,
        /// where a missing name leaves the URL null, and opened as the only tab. Unlike the main
        /// window it starts no inactivity timer and builds its nav links at once, so App.User must
        /// already be set.
        /// </summary>
        public MainWindow(string tabname)
        {
            InitializeComponent();

            isMainPage = false;

            string navigationURL;
            ((App)Application.Current).NavigationDict.TryGetValue(tabname, out navigationURL);

            TabNavigator.InitNavigate(tabname, tabname, navigationURL);
           
            StoryboardFadeinCompany = (Storyboard)this.TryFindResource("StoryboardFadeinCompany");

            SetNavLinks();
            
            this.Loaded += new RoutedEventHandler(NotMainPage_Loaded);  
        }

        /// <summary>
        /// Shows a driver-message window for a run unless the dispatch tab is hidden or that run id
        /// is already listed. The id is recorded and the window built inside
        /// Dispatcher.BeginInvoke, so the call may come from another thread and the window appears
        /// later.
        /// </summary>
        public void AddDispatchMessage(Model.SchRun runWithPendingMessages, Views.Dispatch1 dispatchView)
        {
            if (TabNavigator.DispatchTabVisible() &&
                (from x in RunIdsDispatchMessagesDisplayed where x == runWithPendingMessages.RunId select x).Count() == 0)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    RunIdsDispatchMessagesDisplayed.Add(runWithPendingMessages.RunId);

                    Window myWindow = new Window();
                    myWindow.Height = 350;
                    myWindow.Width = 470;
                    myWindow.ResizeMode = ResizeMode.NoResize;
                    myWindow.WindowStyle = WindowStyle.SingleBorderWindow;
                    myWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                    myWindow.HorizontalAlignment = HorizontalAlignment.Right;
                    myWindow.VerticalAlignment = VerticalAlignment.Bottom;
                    // Defaults to the bottom-right corner of the primary screen, offset by the 470
                    // x 350 window size; on a 1920 x 1080 screen that gives Left 1450, Top 730.
                    // Once the user moves a message window, that spot is reused.
                    myWindow.Top = _msgWindowTop != null ? (double)_msgWindowTop : SystemParameters.PrimaryScreenHeight - 350;
                    myWindow.Left = _msgWindowLeft != null ? (double)_msgWindowLeft : SystemParameters.PrimaryScreenWidth - 470;
                    myWindow.LocationChanged += myWindow_LocationChanged;
                    myWindow.Topmost = true;
                    // Closing with the title bar goes through myWindow_Closed to the same
                    // acknowledge handler as the control's own event.
                    myWindow.Closed += myWindow_Closed;

                    User_Controls.DriverMessageUserControl control = new User_Controls.DriverMessageUserControl();
                    control.OnAcknowlegeMessage += myControl_OnAcknowlegeMessage;
                    // The run set as DataContext is where myControl_OnAcknowlegeMessage reads
                    // RunId; the control is the window's direct content, which it closes through
                    // Parent.
                    control.DataContext = runWithPendingMessages;
                    control.DispatchView = dispatchView;
                    myWindow.Content = control;

                    myWindow.Show();
                }));
            }
        }

        /// <summary>
        /// Shared by every message window this MainWindow opens, so the last one moved decides
        /// where the next opens.
        /// </summary>
        private void myWindow_LocationChanged(object sender, EventArgs e)
        {
            _msgWindowTop = ((Window)sender).Top;
            _msgWindowLeft = ((Window)sender).Left;
        }

        private void myWindow_Closed(object sender, EventArgs e)
        {
            User_Controls.DriverMessageUserControl control = (User_Controls.DriverMessageUserControl)((Window)sender).Content;

            myControl_OnAcknowlegeMessage(control);
        }

        /// <summary>
        /// Reached from the control's acknowledge event and from the window's Closed event; the
        /// sender must be the DriverMessageUserControl hosted directly as a Window's content, with
        /// a SchRun as DataContext.
        /// </summary>
        private void myControl_OnAcknowlegeMessage(object sender)
        {
            User_Controls.DriverMessageUserControl messagesGridControl = (User_Controls.DriverMessageUserControl)sender;

            for (int i = 0; i < RunIdsDispatchMessagesDisplayed.Count; i++)
            {
                if (RunIdsDispatchMessagesDisplayed[i] == ((Model.SchRun)messagesGridControl.DataContext).RunId)
                {
                    RunIdsDispatchMessagesDisplayed.RemoveAt(a);
                    break;
                }
            }

            ((Window)messagesGridControl.Parent).Close();
        }

        void NotMainPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (isMainPage)
            {
            }
        }

        /// <summary>
        /// Marshals to the UI thread with BeginInvoke, so callers on any thread may use it; the
        /// change is applied asynchronously.
        /// </summary>
        public void SetTalsarexLoginVisibile(Visibility vis)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                textBlockTalsarexLogin.Visibility = vis;
            }));
        }

        /// <summary>
        /// Main page only. App.MainPage set here is what Logout and Window_Closed in every window
        /// read to find the main window, so they rely on this having run. It also creates the
        /// backup directory stored on App.
        /// </summary>
        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (isMainPage)
            {
                SetTalsarexLoginVisibile(Visibility.Hidden);

                ((App)Application.Current).MainPage = this;
                ((App)Application.Current).OnInitialDataLoad += MainPage_OnInitialDataLoad;
                ((App)Application.Current).OnInitialDataLoadComplete += MainPage_OnInitialDataLoadComplete;

                ((App)Application.Current).BackupDirectory = CymeVel.Tools.AutomatedBackupTool.CreateBackupDirectory();
            }
        }

        private void MainPage_OnInitialDataLoadComplete(object sender)
        {
            this.IsEnabled = true;
        }

        /// <summary>
        /// Disables the whole window, blocking input to it, until OnInitialDataLoadComplete
        /// re-enables it.
        /// </summary>
        private void MainPage_OnInitialDataLoad(object sender)
        {
            this.IsEnabled = false;
        }

        public void SetCurrentTabName(string tabName)
        {
            TabNavigator.SetCurrentTabName(tabName);
        }

        public void SetNavLinks()
        {
            // Builds the nav bar from the user's rights; call it once per login, because the
            // buttons are appended, not replaced.
            textBlockUserName.Text = textBlockChangePassword.Text = string.Empty;
            // ExcludeLinks is lowercased and split on commas with no trimming, so entries must
            // match page names exactly; an empty string yields one empty token, which the removal
            // loop below skips.
            char[] exclLinks = new char[]{','};

            string[] tokens = ((App)Application.Current).User.ExcludeLinks.ToLower().Split(exclLinks);
            List<string> linkStrings = tokens.ToList();

            List<string> scheduleViewerOnlyLinks = new List<string>();
            scheduleViewerOnlyLinks.Add("schedules");
            scheduleViewerOnlyLinks.Add("dispatch");

            // Non-brokerage users always lose assign trips; brokerage users always lose schedules
            // and dispatch, on top of their own exclusions.
            if (!((App)Application.Current).User.IsBrokerageUser)
            {
                linkStrings.Add("assign trips");
            }
            else
            {
                linkStrings.Add("schedules");
                linkStrings.Add("dispatch");
            }

            stackPanelCompanyName.Opacity = 0.0;

            Title = UtilTool.GetProductName() + " " + VersionObject.APP_VERSION + " for " +
                ((App)Application.Current).User.SVClientName;

            textBlockUserName.Text = ((App)Application.Current).User.Email;
            textBlockChangePassword.Text = "Change password";

            StoryboardFadeinCompany.Begin();

            ((App)Application.Current).IsAdmin = true;

            ((App)Application.Current).InitNavigationDict();

            ((App)Application.Current).ApplicationLinks.Clear();
            // ApplicationLinks is rebuilt from every page in NavigationDict before any removal, so
            // it lists excluded pages too, with Exclude set by exact string match against the
            // exclusion list.
            using (var enumerator = ((App)Application.Current).NavigationDict.Keys.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var pageName = enumerator.Current;

                    ((App)Application.Current).ApplicationLinks.Add(new ApplicationLink
                    {
                        Exclude = (from x in linkStrings
                                   where x == pageName
                                   select x).Count() > 0,
                        LinkName = pageName
                    });
                }
            }

            ((App)Application.Current).IsScheduleViewerOnly = false;
            // Schedule-viewer-only means exactly two pages stay unexcluded and they are schedules
            // and dispatch. Example: for a non-brokerage user with pages schedules, dispatch,
            // admin and assign trips and exclusion text admin, only schedules and dispatch remain,
            // so the flag is set. Brokerage users exclude both, so for them it stays false.
            if ((from x in ((App)Application.Current).ApplicationLinks where !x.Exclude select x).Count() == 2 &&
                (from x in ((App)Application.Current).ApplicationLinks where !x.Exclude && scheduleViewerOnlyLinks.Contains(x.LinkName) select x).Count() == 2)
            {
                ((App)Application.Current).IsScheduleViewerOnly = true;
            }

            // Excluded pages are dropped from NavigationDict so no button is made for them; any
            // excluded name containing admin clears the IsAdmin flag set true above.
            foreach (string link in linkStrings)
            {
                if (!string.IsNullOrEmpty(link))
                {
                    ((App)Application.Current).NavigationDict.Remove(link);

                    if (link.ToLower().Contains("admin"))
                    {
                        ((App)Application.Current).IsAdmin = false;
                    }
                }
            }

            // One link button per remaining page; its Content is the page name, which
            // NewTabBtn_Click reads back to find the URL.
            foreach(KeyValuePair<string, string> viewInfo in ((App)Application.Current).NavigationDict)
            {
                Button btn = new Button();
                btn.Content = viewInfo.Key;
                btn.Click += new RoutedEventHandler(NewTabBtn_Click);
                btn.Style = (Style)this.TryFindResource("LinkStyle");
                LinksStackPanel.Children.Add(btn);
            }

            btnHelp.Visibility = Visibility.Visible;

            ((App)Application.Current).IsSuperUser = (from x in linkStrings where x == "super user" select x).Count() == 1;

            // IsSuperUser, set just above, is true only when super user appears exactly once in
            // the exclusion list. The modal SuperUser dialog opens only on the main page, and
            // closing it rereads the title's client name.
            if (((App)Application.Current).IsSuperUser && isMainPage)
            {
                PopupWindows.SuperUser suWindow = new PopupWindows.SuperUser();
                suWindow.Closed += suWindow_Closed;

                suWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the clicked link's page in a separate window and adds it to ChildWindows so the
        /// main page's Logout closes it.
        /// </summary>
        void btn_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var btnClicked = ((Button)e.Source);

            MainWindow currWindow = new MainWindow((string)btnClicked.Content);

            ChildWindows.Add(currWindow);
            currWindow.Show();
        }

        /// <summary>
        /// The button text is the NavigationDict key; a key no longer present leaves the URL null
        /// for TabNavigator.AddTab.
        /// </summary>
        void NewTabBtn_Click(object sender, RoutedEventArgs e)
        {
            string linkName = (string)((Button)e.OriginalSource).Content;

            string navigationURL;
            ((App)Application.Current).NavigationDict.TryGetValue(linkName, out navigationURL);

            TabNavigator.AddTab(linkName, linkName, navigationURL);
        }

        public void UpdateCompanyName()
        {
            Title = UtilTool.GetProductName() + " " + VersionObject.APP_VERSION + " for " +
            ((App)Application.Current).User.SVClientName;
        }

        void suWindow_Closed(object sender, EventArgs e)
        {
            UpdateCompanyName();
        }

        private void textBlockLogout_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void textBlockLogout_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void textBlockChangePassword_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;

            textBlockChangePassword.TextDecorations = TextDecorations.Underline;
            textBlockChangePassword.FontWeight = FontWeights.Bold;
        }

        private void textBlockChangePassword_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            textBlockChangePassword.TextDecorations = null;
            textBlockChangePassword.FontWeight = FontWeights.Normal;
        }

        /// <summary>
        /// Process.Start hands the configured link to the shell, which opens it with its default
        /// handler.
        /// </summary>
        private void textBlockChangePassword_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start(Config.ForgotPasswordLink);
        }

        private void textBlockLogout_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Logout();
        }

        /// <summary>
        /// Only the main page does the work; any other window forwards to App.MainPage. The main
        /// page drops the user and cleans up the service bus. It clears its labels, title suffix
        /// and nav buttons so the next SetNavLinks starts empty. Then it logs out of TabNavigator
        /// and closes and forgets each child window.
        /// </summary>
        private void Logout()
        {
            MainWindow mainWindow = (MainWindow)((App)Application.Current).MainPage;

            if (isMainPage)
            {
                ((App)Application.Current).User = null;
                ((App)Application.Current).ServiceBusTool.Cleanup();

                textBlockUserName.Text = textBlockChangePassword.Text = string.Empty;

                Title = UtilTool.GetProductName() + " " + VersionObject.APP_VERSION;

                LinksStackPanel.Children.Clear();

                TabNavigator.LogOut();

                foreach(var window in ChildWindows)
                {
                    window.Close();
                }

                ChildWindows.Clear();
            }
            else
            {
                mainWindow.Logout();
            }
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            PopupWindows.HelpWindow2 win = new PopupWindows.HelpWindow2();
            win.ShowDialog();
        }

        private void mouse_btn_cursor(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void mouse_btn_arrow(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Runs for every window, so each close writes a backup when the user has backup write
        /// permission; only closing the main page shuts the application down.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            MainWindow mainWindow = (MainWindow)((App)Application.Current).MainPage;

            if (((App)Application.Current).UserHasBackupWritePermission)
            {
                CymeVel.Tools.AutomatedBackupTool.CreateBackup();
            }

            if (this == mainWindow)
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Fades out and blurs the window; UntintMe reverses both. Any exception here is swallowed,
        /// so the call never fails for its caller.
        /// </summary>
        public void TintMe()
        {
            try
            {
                StoryboardFadeoutWindow.Begin();
                this.Effect = new System.Windows.Media.Effects.BlurEffect();
            }
            catch { }
        }

        public void UntintMe()
        {
            StoryboardFadeinWindow.Begin();
            this.Effect = null;
        }


        public void MinimizeMe()
        {
            this.WindowState = WindowState.Minimized;
        }

        public void RestoreMe()
        {
            this.WindowState = WindowState.Normal;
        }

        private void textBlockHelp_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            textBlockHelp.TextDecorations = TextDecorations.Underline;
        }

        private void textBlockHelp_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            textBlockHelp.TextDecorations = null;
        }

        private void textBlockHelp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Reuses the help button handler, which ignores its arguments.
            btnHelp_Click(null, null);
        }

        private void textBlockTalsarexLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            textBlockTalsarexLogin.TextDecorations = TextDecorations.Underline;
        }

        private void textBlockTalsarexLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            textBlockTalsarexLogin.TextDecorations = null;
        }

        /// <summary>
        /// The login control is created on the first click only and kept in gridTalsarexLogin for
        /// reuse; each click then swaps it in place of gridMain.
        /// </summary>
        private void textBlockTalsarexLogin_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (gridTalsarexLogin.Children.Count == 0)
            {
                User_Controls.TalsarexLoginUserControl llucTripCancel = new User_Controls.TalsarexLoginUserControl();
                llucTripCancel.OnLoginSuccess += LlucTripCancel_OnLoginSuccess;
                llucTripCancel.OnLoginCancel += LlucTripCancel_OnLoginCancel;
                gridTalsarexLogin.Children.Add(llucTripCancel);
            }

            gridTalsarexLogin.Visibility = Visibility.Visible;
            gridMain.Visibility = Visibility.Hidden;
        }

        private void LlucTripCancel_OnLoginCancel(object sender)
        {
            gridTalsarexLogin.Visibility = Visibility.Hidden;
            gridMain.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Success and cancel both just swap the main grid back in.
        /// </summary>
        private void LlucTripCancel_OnLoginSuccess(object sender)
        {
            gridTalsarexLogin.Visibility = Visibility.Hidden;
            gridMain.Visibility = Visibility.Visible;
        }
    }
}
