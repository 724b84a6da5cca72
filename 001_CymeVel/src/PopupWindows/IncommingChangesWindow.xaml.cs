/*
 * Shows a dialog with counts of trips added or changed by others or through the API, and a count
 * of incoming API trip changes fetched from the service. The trip counts come from lists owned by
 * the TripsAddedUserControl the caller assigns. The constructor tints the window and starts the
 * async request. The completion handler untints the window, stores the count and refreshes the UI.
 * View buttons record a SelectedView and close with DialogResult true, and clear buttons empty the
 * matching shared list and refresh.
 */
namespace CymeVel.PopupWindows {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// IncommingChangesWindow
    /// </summary>
    public partial class IncommingChangesWindow : System.Windows.Window {
        
        /// <summary>
        /// Begin runs before the blur is set, so if it throws (for example on a storyboard resource
        /// that was not found) the exception is swallowed and no blur is applied.
        /// </summary>
        public void TintMe() {
            try {
                StoryboardFadeoutWindow.Begin();
                this.Effect = new System.Windows.Media.Effects.BlurEffect();
            }
            catch (Exception) {
            }
        }
        
        public void UntintMe() {
            StoryboardFadeinWindow.Begin();
            this.Effect = null;
        }
        
        /// <summary>
        /// Stays 0 when the service call returns an error, which leaves the API changes button
        /// disabled.
        /// </summary>
        private int apiTripChanges = 0;
        
        /// <summary>
        /// Set once the service call finishes, so that Loaded can tell whether a result has already
        /// arrived.
        /// </summary>
        private bool eventCompleted = false;
        
        private System.Windows.Media.Animation.Storyboard StoryboardFadeinWindow = null;
        
        private System.Windows.Media.Animation.Storyboard StoryboardFadeoutWindow = null;
        
        /// <summary>
        /// A field initializer, so the client is obtained from App before the constructor body
        /// runs.
        /// </summary>
        private SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
        
        public IncommingChangesWindow() {
            this.InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Loaded += IncommingChangesWindow_Loaded;
            Closed += IncommingChangesWindow_Closed;
            // TryFindResource returns null rather than throwing when the key is missing.
            StoryboardFadeinWindow = ((System.Windows.Media.Animation.Storyboard)(this.TryFindResource("StoryboardFadeinWindow")));
            StoryboardFadeoutWindow = ((System.Windows.Media.Animation.Storyboard)(this.TryFindResource("StoryboardFadeoutWindow")));
            TintMe();
            // The handler is subscribed before the request starts, and the request covers the
            // window from now to 30 days ahead.
            client.GetIncomingApiTripChangesCompleted += Client_GetIncomingApiTripChangesCompleted;
            client.GetIncomingApiTripChangesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, DateTime.Now, DateTime.Now.AddDays(30));
        }
        
        private void Client_GetIncomingApiTripChangesCompleted(object sender, SVServiceReference.GetIncomingApiTripChangesCompletedEventArgs e) {
            UntintMe();
            if(e.Error == null) {
                // On error the count keeps its previous value, but eventCompleted is still set
                // below so the UI is filled.
                apiTripChanges = e.Result.Count;
            }
            eventCompleted = true;
            SetUI();
        }
        
        /// <summary>
        /// Gets or sets the SelectedView property.
        /// </summary>
        public WhatToView SelectedView { get; set; }
        
        /// <summary>
        /// Gets or sets the TripsAddedUserControl property.
        /// </summary>
        public CymeVel.User_Controls.TripsAddedUserControl TripsAddedUserControl { get; internal set; }
        
        /// <summary>
        /// Reverses the TintWindows call made in Loaded.
        /// </summary>
        private void IncommingChangesWindow_Closed(object sender, EventArgs e) {
            CymeVel.Tools.WindowAnimationTool.UntintWindows();
        }
        
        private void IncommingChangesWindow_Loaded(object sender, RoutedEventArgs e) {
            CymeVel.Tools.WindowAnimationTool.TintWindows();
            // Loaded calls SetUI only if the result has arrived. If Loaded fires first, the
            // completion handler calls SetUI. If the result arrives first, SetUI runs in both
            // places.
            if(eventCompleted) {
                SetUI();
            }
        }
        
        /// <summary>
        /// TripsAddedUserControl must be assigned before this runs, since every list is read
        /// through it.
        /// </summary>
        private void SetUI() {
            // "N0" adds group separators and no decimals; for example, 1234 shows as "1,234" under
            // en-US culture.
            tbTripsAddedByOthers.Text = TripsAddedUserControl.TripsAddedByOthersList.Count.ToString("N0");
            tbTripsChangedByOthers.Text = TripsAddedUserControl.TripsChangedByOthersList.Count.ToString("N0");
            tbTripsAddedThroughAPI.Text = TripsAddedUserControl.TripsAddedThroughAPI.Count.ToString("N0");
            tbTripsChangedThroughAPI.Text = TripsAddedUserControl.TripsChangedThroughAPI.Count.ToString("N0");
            tbViewAllChangesFromAPI.Text = apiTripChanges.ToString("N0");
            // Each view and clear button pair is enabled only while its list is non-empty.
            btnClearTripsAddedByOthers.IsEnabled = btnViewTripsAddedByOthers.IsEnabled = (TripsAddedUserControl.TripsAddedByOthersList.Count > 0);
            btnViewTripsAddedThroughAPI.IsEnabled = btnClearTripsAddedThroughAPI.IsEnabled = (TripsAddedUserControl.TripsAddedThroughAPI.Count > 0);
            btnClearTripsChangedByOthers.IsEnabled = btnViewTripsChangedByOthers.IsEnabled = (TripsAddedUserControl.TripsChangedByOthersList.Count > 0);
            btnClearTripsChangedThroughAPI.IsEnabled = btnViewTripsChangedThroughAPI.IsEnabled = (TripsAddedUserControl.TripsChangedThroughAPI.Count > 0);
            btnViewAllChangesFromAPI.IsEnabled = apiTripChanges > 0;
        }
        
        private void BtnClose_Click(object sender, RoutedEventArgs e) {
            // Setting DialogResult closes a window shown with ShowDialog; false tells the caller
            // to ignore SelectedView.
            this.DialogResult = false;
        }
        
        private void BtnViewTripsChangedThroughAPI_Click(object sender, RoutedEventArgs e) {
            SelectedView = WhatToView.TripsChangedByAPI;
            this.DialogResult = true;
        }
        
        private void BtnViewTripsAddedThroughAPI_Click(object sender, RoutedEventArgs e) {
            SelectedView = WhatToView.TripsAddedByAPI;
            this.DialogResult = true;
        }
        
        private void BtnViewTripsChangedByOthers_Click(object sender, RoutedEventArgs e) {
            SelectedView = WhatToView.TripsChangedByOthers;
            this.DialogResult = true;
        }
        
        private void BtnViewTripsAddedByOthers_Click(object sender, RoutedEventArgs e) {
            SelectedView = WhatToView.TripsAddedByOthers;
            this.DialogResult = true;
        }
        
        private void btnViewAllChangesFromAPI_Click(object sender, RoutedEventArgs e) {
            // Opens a separate non-modal window, so this dialog stays open and SelectedView is
            // left unchanged.
            IncomingAPIChanges changes = new IncomingAPIChanges();
            changes.Show();
        }
        
        private void BtnClearTripsChangedThroughAPI_Click(object sender, RoutedEventArgs e) {
            // Empties the list owned by TripsAddedUserControl, so the caller sees it cleared;
            // SetUI then shows 0 and disables that pair of buttons.
            TripsAddedUserControl.TripsChangedThroughAPI.Clear();
            SetUI();
        }
        
        private void BtnClearTripsAddedThroughAPI_Click(object sender, RoutedEventArgs e) {
            TripsAddedUserControl.TripsAddedThroughAPI.Clear();
            SetUI();
        }
        
        private void BtnClearTripsChangedByOthers_Click(object sender, RoutedEventArgs e) {
            TripsAddedUserControl.TripsChangedByOthersList.Clear();
            SetUI();
        }
        
        private void BtnClearTripsAddedByOthers_Click(object sender, RoutedEventArgs e) {
            TripsAddedUserControl.TripsAddedByOthersList.Clear();
            SetUI();
        }
        
        /// <summary>
        /// Read by the caller after DialogResult true to choose which set of trips to show.
        /// </summary>
        public enum WhatToView
        {
            TripsAddedByOthers = 0,
            
            TripsChangedByOthers = 1,
            
            TripsAddedByAPI = 2,
            
            TripsChangedByAPI = 3,
            
            AllChangesFromAPI = 4,
            
            AllChangedTrips = 5,
        }
    }
}
