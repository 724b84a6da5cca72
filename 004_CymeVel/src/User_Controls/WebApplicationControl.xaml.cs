/*
 * Hosts a WebView2 browser on the web client configured as WebClientUrl and drives a
 * desktop-initiated login inside it. The constructor starts WebView2 setup when the app can render
 * web components. When setup completes, settings and handlers are attached, the page chosen by
 * GetUriFor is loaded, and OnInitilized is raised. Login progress survives page loads in a
 * "desktop-action" cookie: Login sets "login-requested", the next DOMContentLoaded fills and
 * submits the login form and reloads under "login-start", and the load after that checks
 * localStorage to raise OnLoginSuccess or OnLoginFailure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;
using System.Linq;
using SVModel;
using System.Windows.Threading;
using System.Timers;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for WebApplicationControl.xaml
    /// </summary>
    public partial class WebApplicationControl : UserControl
    {
	    /// <summary>
	    /// ExecuteScriptAsync returns the script result as JSON text, so "true" or "false" is
	    /// parsed here; any other text leaves the result false.
	    /// </summary>
	    public async Task<bool> IsLoggedInAsync()
        {
	        var isLoggedIn = false;
	        var js = await WebView?.CoreWebView2?.ExecuteScriptAsync(
		        "localStorage.getItem('aurelia_authentication') != null && localStorage.getItem('aurelia_authentication') != undefined");
	        Console.WriteLine(js);
	        bool.TryParse(js.ToString(), out isLoggedIn);
			return isLoggedIn;
        }

        /// <summary>
        /// Polls the login state once a second. If the token is cancelled before a login is seen,
        /// it throws TaskCanceledException. Because the delay itself ignores the token, the
        /// cancellation is noticed at the next loop check.
        /// </summary>
        async Task WaitForLogin(System.Threading.CancellationToken token)
        {
	        while (!token.IsCancellationRequested)
	        {
		        if (await IsLoggedInAsync())
		        {
			        break;
		        }
		        await Task.Delay(1000);
	        }

	        if (token.IsCancellationRequested)
	        {
		        throw new TaskCanceledException();
	        }
        }

	    public event EventHandler<EventArgs> OnInitilized;
		public event EventHandler<EventArgs> OnLoginSuccess;
        public event EventHandler<LoginResultEventArgs> OnLoginFailure;

        private string webClientUrl = ConfigurationManager.AppSettings["WebClientUrl"].ToString();
        private string defaultUri = ConfigurationManager.AppSettings["WebClientUrl"].ToString() + "/#/login";
        /// <summary>
        /// Bounds the wait from Login until the login page's DOMContentLoaded, which stops it.
        /// </summary>
        System.Timers.Timer loginTimeoutTimer = new System.Timers.Timer();

        /// <summary>
        /// Uses WebView.CoreWebView2, so it needs WebView2 setup to have finished, which
        /// OnInitilized signals. Removing then adding the Elapsed handler keeps exactly one
        /// subscription across repeated calls.
        /// </summary>
        public void Login()
        {
            if(App.Current.CanRenderWebComponent)
            {
                //  Web Component is available, try to login
                loginTimeoutTimer.Interval = 20000;
                loginTimeoutTimer.Elapsed -= LoginTimeoutTimer_Elapsed;
                loginTimeoutTimer.Elapsed += LoginTimeoutTimer_Elapsed;
                loginTimeoutTimer.Start();
                SetDesktopAction("login-requested");
				WebView.CoreWebView2.Navigate(defaultUri);
            }
            else
            {
                //  No Web Component, Login Fails
                OnLoginFailure?.Invoke(this, new LoginResultEventArgs { Message = "Web Component Unavailable" });
            }
        }

        /// <summary>
        /// With no SynchronizingObject set, System.Timers.Timer raises Elapsed on a thread-pool
        /// thread, so this OnLoginFailure call does not come on the UI thread.
        /// </summary>
        private void LoginTimeoutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            loginTimeoutTimer.Stop();
            OnLoginFailure?.Invoke(this, new LoginResultEventArgs { Message = $"Web Login Timeout." });
        }

        /// <summary>
        /// Chooses the start page in GetNavigationPath; the empty default falls through to the
        /// login page.
        /// </summary>
        public static readonly DependencyProperty GetUriForProperty =
            DependencyProperty.Register(nameof(GetUriFor), typeof(string), typeof(WebApplicationControl), new PropertyMetadata(string.Empty));
        
        private const string FLEET_PATH = "/embedded/admin/admin-fleet/vehicles";
        private const string EMPLOYEE_PATH = "/embedded/admin/admin-users";


        public string GetUriFor
        {
            get { return (string)GetValue(GetUriForProperty); }
            set { SetValue(GetUriForProperty, value); }
        }

        SVModel.JwtTokenResource token = App.Current.JwtToken;

        public WebApplicationControl()
        {
            InitializeComponent();

            if (App.Current.CanRenderWebComponent)
            {
                InitializeWebView();
            }

        }

        /// <summary>
        /// async void: exceptions here are not observed by the constructor; failures are caught
        /// here and reported the same way as in the initialization-completed handler.
        /// </summary>
        private async void InitializeWebView()
        {
            try
            {
                // The user data folder is created first so the WebView2 environment can be built
                // on it.
                var userAgent = App.Current.WebDirectory;
                Directory.CreateDirectory(userAgent);
                CoreWebView2Environment webEnv = await CoreWebView2Environment.CreateAsync(userDataFolder: userAgent);
                // Subscribed before EnsureCoreWebView2Async so the completion event is not missed.
                WebView.CoreWebView2InitializationCompleted += WebView_CoreWebView2InitializationCompleted;
                await WebView.EnsureCoreWebView2Async(webEnv);
            }
            catch (Exception)
            {
                tbPleaseWait.Text = "Error initializing Web View";
                loadError = true;
            }
        }

        private async void WebView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (e.IsSuccess && WebView.CoreWebView2 != null)
            {
	            try
	            {
		            WebView.CoreWebView2.Settings.IsScriptEnabled = true;
		            WebView.CoreWebView2.Settings.IsWebMessageEnabled = true;
		            WebView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
		            WebView.CoreWebView2.Settings.AreDevToolsEnabled = false;
		            WebView.CoreWebView2.Profile.PreferredTrackingPreventionLevel =
			            CoreWebView2TrackingPreventionLevel.Strict;
		            WebView.CoreWebView2.NavigationCompleted += CoreWebView2_NavigationCompleted;
		            WebView.CoreWebView2.ContextMenuRequested += CoreWebView2_ContextMenuRequested;
		            WebView.CoreWebView2.ProcessFailed += CoreWebView2_ProcessFailed;
		            WebView.CoreWebView2.DOMContentLoaded += CoreWebView2_DOMContentLoaded;
		            WebView.CoreWebView2.WebMessageReceived += CoreWebView2_WebMessageReceived;
		            // Navigation is requested before OnInitilized is raised, so subscribers see a
		            // ready CoreWebView2.
		            WebView.Source = new Uri(GetNavigationPath());
		            OnInitilized?.Invoke(this, new EventArgs());
	            }
	            catch (Exception ex)
	            {
		            tbPleaseWait.Text = "Error loading Web View";
		            loadError = true;
	            }
            }
            else
            {
	            tbPleaseWait.Text = "Error initializing Web View";
	            loadError = true;
            }
        }

        private void CoreWebView2_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
        }

        private async void CoreWebView2_DOMContentLoaded(object sender, CoreWebView2DOMContentLoadedEventArgs e)
        {
	        var coreWeb2View = (CoreWebView2)sender;
	        var desktopAction = await GetDesktopAction();

	        // Reaches the current login view model under the first router-view element, calls
	        // submitLogin(true), and then posts a "login" message carrying whether the
	        // authentication entry now exists in localStorage.
	        string javascript =
				@"document
	                        .getElementsByTagName('router-view')[0]
	                        .au
	                        .controller
	                        .viewModel
	                        .viewSlot
	                        .children[0]
	                        .controller
	                        .viewModel
	                        .submitLogin(true)
	                        .then(function(res) {
	                        	var isAuthenticated = localStorage.getItem('aurelia_authentication') != null && localStorage.getItem('aurelia_authentication') != undefined;
	                        	const message = {type: 'login', value: isAuthenticated};
	                        	window.chrome.webview.postMessage(message);
	                        });";

            // A missing cookie, "none" or any other value does nothing, so ordinary page loads
            // pass through.
            switch (desktopAction)
            {
                case "login-requested":
                    loginTimeoutTimer.Stop();
                    SetDesktopAction("login-start");
                    // Delay to let the app gain focus first.
                    await Task.Delay(500);
                    // Delay to let the app gain focus first
                    WebView.Focus();
                    // Both values are JavaScript-string encoded so quotes or backslashes in them
                    // cannot end the string literal.
                    await WebView.CoreWebView2.ExecuteScriptAsync("document.getElementsByTagName('router-view')[0].au.controller.viewModel.viewSlot.children[0].controller.viewModel.login = { grant_type: 'password', password: '" + System.Web.HttpUtility.JavaScriptStringEncode(App.Current.LoginPassword) + "', username: '" + System.Web.HttpUtility.JavaScriptStringEncode(App.Current.LoginId) + "' }");
                    await Task.Delay(500);
                    await WebView.CoreWebView2.ExecuteScriptAsync(javascript);
                    // Allows up to 10 seconds, about ten polls, for the authentication entry to
                    // appear.
                    var source = new System.Threading.CancellationTokenSource();
                    source.CancelAfter(10000);
                    try
                    {
	                    await WaitForLogin(source.Token);
	                    // The reload fires DOMContentLoaded again, now under "login-start", which
	                    // reports the outcome.
	                    WebView.Reload();
					}
                    catch (TaskCanceledException tce)
                    {
	                    // Resetting the cookie stops later page loads from repeating the login
	                    // attempt.
	                    SetDesktopAction("none");
	                    OnLoginFailure?.Invoke(this, new LoginResultEventArgs { Message = "Web Login Timed Out." });
                    }


					break;
                // Second load after a login attempt: reports the result once and clears the
                // cookie.
                case "login-start":
	                if (await IsLoggedInAsync())
	                {
		                //  Login Success
		                OnLoginSuccess?.Invoke(this, new EventArgs());
					}
	                else
	                {
		                //  Login Failure
		                OnLoginFailure?.Invoke(this, new LoginResultEventArgs { Message = "Web Login Failed." });
					}
	                SetDesktopAction("none");
	                break;
            }
        }

        private void CoreWebView2_ScriptDialogOpening(object sender, CoreWebView2ScriptDialogOpeningEventArgs e)
        {
            Console.WriteLine(e.ResultText);
        }

        private async Task<string> GetDesktopAction()
        {
	        var result = string.Empty;
	        var path = defaultUri.ToString().Split('/');
            var cookies = await WebView.CoreWebView2.CookieManager.GetCookiesAsync("");
            var cookie = cookies.FirstOrDefault(t => t.Name == "desktop-action" && t.Domain == path[2]);
            result = cookie?.Value;

            return result;
        }

        /// <summary>
        /// Deletes any existing cookie before adding the new one, so only one desktop-action value
        /// exists for the host; it lasts one day on path "/".
        /// </summary>
        private void SetDesktopAction(string action)
        {
	        var path = defaultUri.ToString().Split('/');
	        WebView.CoreWebView2.CookieManager.DeleteCookies("desktop-action", path[2]);
			var cookie = WebView.CoreWebView2.CookieManager.CreateCookie("desktop-action", action, path[2], "/");
            cookie.Expires = DateTime.Now.AddDays(1);
            WebView.CoreWebView2.CookieManager.AddOrUpdateCookie(cookie);
        }

        private void CoreWebView2_ProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e)
        {
            Console.WriteLine($"WebView2 process failed with reason: {e.ProcessFailedKind}");
            // Only a renderer exit triggers a reload; other failure kinds are just written to the
            // console.
            if (e.ProcessFailedKind == CoreWebView2ProcessFailedKind.RenderProcessExited)
            {
                WebView.CoreWebView2.Reload();
            }
        }

        private void CoreWebView2_ContextMenuRequested(object sender, CoreWebView2ContextMenuRequestedEventArgs e)
        {
            // Marking the request handled suppresses the page's context menu.
            e.Handled = true;
        }

        /// <summary>
        /// Set when WebView2 setup or loading fails; keeps the error text visible after navigation
        /// completes.
        /// </summary>
        bool loadError = false;

        private async void CoreWebView2_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // After a successful navigation the "please wait" text is hidden and its row collapses
            // to fit.
            if (loadError == false)
            {
                tbPleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                rowMessage.Height = new GridLength(0, GridUnitType.Auto);
            }
        }

        Queue<string> _javaScriptExecutionQueue = new Queue<string>();

        /// <summary>
        /// Runs queued scripts one at a time in arrival order, awaiting each before starting the
        /// next.
        /// </summary>
        async void DequeueJavaScript()
        {
            while (_javaScriptExecutionQueue.Count > 0)
            {
                string js = _javaScriptExecutionQueue.Dequeue();
                await WebView.CoreWebView2.ExecuteScriptAsync(js);
            }
        }

        private string GetNavigationPath()
        {
            // "Login" and any unrecognized value both go to the login page.
            switch (GetUriFor)
            {
	            case "Login":
		            return defaultUri;
	            case "Employees":
		            return $@"{webClientUrl}/#{EMPLOYEE_PATH}";
	            case "Fleet":
		            return $@"{webClientUrl}/#{FLEET_PATH}";
	            default:
		            return defaultUri;
            }
        }
        public void ExecuteJavaScript(string javaScript)
        {
            _javaScriptExecutionQueue.Enqueue(javaScript);
        }

        /// <summary>
        /// Appends the message to a fixed local file, and any failure while writing is ignored.
        /// </summary>
        static void WriteLog(string message)
        {
            try
            {

                using (StreamWriter sw = File.AppendText(@"c:\temp\WebLoginError.txt"))
                {
                    sw.WriteLine(message);
                }
            }
            catch
            {
            }

        }
    }

    /// <summary>
    /// Carries a readable reason for a failed login, such as a timeout or an unavailable web
    /// component.
    /// </summary>
    public class LoginResultEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
