/*
 * Runs an OAuth authorization-code sign-in inside an embedded browser and stores the returned
 * tokens on the App. The constructor picks one of two grids by client id. Only the production path
 * wires the Loaded handler, which opens the authorize page, and the Navigating handler, which
 * watches for the redirect. When the redirect carries access_token, the tokens are parsed into the
 * App and OnLoginSuccess is raised. The other grid's button skips the browser: it fills the App's
 * reroute and cancellation reason lists with fixed entries and sets fixed token strings. The
 * cancel buttons raise OnLoginCancel.
 */
using CymeVel.Model.LogisticareAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for LogisticareLoginUserControl.xaml
    /// </summary>
    public partial class LogisticareLoginUserControl : UserControl
    {
        private const string APIURI = "https://api.logisticare.com";

        private const string MRAUTHURI = "https://sp.transit-portal.example";

        /// <summary>
        /// Sent as client_id in the authorize request built on Loaded.
        /// </summary>
        private const string CLIENT_ID = "YOUR_CLIENT_ID";

        public delegate void LoginSuccess(object sender);
        public event LoginSuccess OnLoginSuccess;
        public delegate void LoginCancel(object sender);
        public event LoginCancel OnLoginCancel;

        public LogisticareAPIScope.Scope CurScope { get; set; }

        public string AuthToken { get; set; }

        public LogisticareLoginUserControl()
        {
            InitializeComponent();

            // When the id equals 53, the test grid is shown and the constructor returns early, so
            // no browser handlers are attached and no authorize page loads.
            if(((App)Application.Current).User.SVClientId == 53)
            {
                gridProd.Visibility = Visibility.Hidden;
                gridTest.Visibility = Visibility.Visible;
                return;
            }
            else
            {
                gridProd.Visibility = Visibility.Visible;
                gridTest.Visibility = Visibility.Hidden;
            }

            // Attached only on the production path, so the redirect is caught before the browser
            // leaves for it.
            myBrowser.Navigating += new NavigatingCancelEventHandler(myBrowser_Navigating);

            this.Loaded += VallenexAPILoginPopup_Loaded;
        }

        private void VallenexAPILoginPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Scope names are separated by spaces, written URL-encoded as %20.
            string scopes = "atms%20trip_r%20trip_u%20trip_cancel%20trip_reroute%20driver_r%20driver_w%20vehicle_r";
            myBrowser.Navigate("https://api.logisticare.com/ext/auth/oauth/v2/authorize?response_type=code&client_id=" + CLIENT_ID + "&redirect_uri=https://sp.transit-portal.example/OAuth2/Logisticare&scope=" + scopes);
        }

        private void myBrowser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Contains is case-sensitive, so both spellings of the redirect path are checked.
            if (e.Uri.ToString().Contains("https://sp.transit-portal.example/OAuth2?access_token=") ||
                e.Uri.ToString().Contains("https://sp.transit-portal.example/Oauth2?access_token="))
            {

                this.Cursor = Cursors.Arrow;

                string responseString = e.Uri.ToString();

                // Parsing assumes access_token is the first query parameter and the refresh token
                // is the value of the last "=". With "...?access_token=A&x=B", code is "A" and
                // refreshToken is "B". With no "&", code runs to the end of the URL and
                // refreshToken holds the same value.
                int firstAmpersand = responseString.IndexOf('&');
                if (firstAmpersand < 0) firstAmpersand = responseString.Length;
                // The first '=' is assumed to belong to access_token, so the token starts right
                // after it.
                int firstEqual = responseString.IndexOf('=');
                int lastEqual = responseString.LastIndexOf('=');

                string code = responseString.Substring(firstEqual + 1, firstAmpersand - firstEqual - 1);
                string refreshToken = responseString.Substring(lastEqual + 1);
                
                ((App)Application.Current).LogisticCareAuthToken = code;
                ((App)Application.Current).LogisticCareRefreshToken = refreshToken;

                // ToUpper makes the brokerage match ignore case. The login is made visible again
                // only when more than one active funding source matches; with exactly one, nothing
                // changes.
                if(((App)Application.Current).ActiveFundingSourceList.Where(x => x.Brokerage.ToUpper().Equals("LOGISTICARE")).Count() > 1)
                {
                    ((App)Application.Current).MainPage.SetLogisticareLoginVisibile(Visibility.Visible);
                }
                    
                
                // Raised after both tokens are stored, so subscribers can read them from the App.
                if (OnLoginSuccess != null) OnLoginSuccess(this);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (OnLoginCancel != null) OnLoginCancel(this);
        }

        /// <summary>
        /// Replaces both reason objects and their lists on every click, so earlier entries are
        /// discarded, then raises the same success event as the browser redirect.
        /// </summary>
        private void btnFakeLogin_Click(object sender, RoutedEventArgs e)
        {
            ((App)Application.Current).LogisticareRerouteReasons = new ATMSGetRerouteReasons();
            ((App)Application.Current).LogisticareCancelReasons = new ATMSGetCancellationReasons();

            ((App)Application.Current).LogisticareRerouteReasons.RerouteReasons = new List<RerouteReason>();
            ((App)Application.Current).LogisticareCancelReasons.CancellationReasons = new List<CancelReasons>();

            ((App)Application.Current).LogisticareRerouteReasons.RerouteReasons.Add(new RerouteReason() { Description = "Out of service area", ReasonCode=1 });
            ((App)Application.Current).LogisticareRerouteReasons.RerouteReasons.Add(new RerouteReason() { Description = "Creeps me out", ReasonCode =2 });
            ((App)Application.Current).LogisticareRerouteReasons.RerouteReasons.Add(new RerouteReason() { Description = "Verbally abuses our drivers", ReasonCode =2 });
            ((App)Application.Current).LogisticareCancelReasons.CancellationReasons.Add(new CancelReasons() { Description = "Wrong day for appointment", ReasonCode =22 });
            ((App)Application.Current).LogisticareCancelReasons.CancellationReasons.Add(new CancelReasons() { Description = "Upset about climate change", ReasonCode =23 });
            ((App)Application.Current).LogisticareCancelReasons.CancellationReasons.Add(new CancelReasons() { Description = "Just really tired", ReasonCode =23 });

            ((App)Application.Current).LogisticCareAuthToken = "WTF";
            ((App)Application.Current).LogisticCareRefreshToken = "WTF1";

            if (OnLoginSuccess != null) OnLoginSuccess(this);
            
        }

        /// <summary>
        /// Does the same as btnCancel_Click for the test grid: restores the arrow cursor and raises
        /// OnLoginCancel.
        /// </summary>
        private void btnFakeLoginCancle_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (OnLoginCancel != null) OnLoginCancel(this);
        }
    }
}
