/*
 * Fetches a notifications redirect URL from the service and shows it as a link, plus a
 * documentation link derived from it. On Loaded the control subscribes to the completion event and
 * then starts the async call. The call carries the app's WCF token, the user's SVClientId and the
 * JWT token. The completion handler fills both hyperlinks, and a fixed default URI is used when
 * the call cannot start or returns nothing. Both hyperlinks open through the OS shell in the
 * default browser.
 */
using CymeVel.SVServiceReference;
using SVModel;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Web;

namespace CymeVel.User_Controls
{
    public partial class NotificationUserControl : UserControl
    {
        private const string DEFAULT_URI = "https://app.fleet-portal.example/#/login";
        /// <summary>
        /// Read once from the App instance when the control is constructed, not at each load.
        /// </summary>
        JwtTokenResource token = ((App)Application.Current).JwtToken;

        public NotificationUserControl()
        {
            InitializeComponent();
            this.Loaded += NotificationUserControl_Loaded;
        }

        private void NotificationUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Service1Client manager = ((App)Application.Current).GetSVServiceClient();
            // Subscribed before the async call starts, so the reply cannot arrive with no handler
            // attached.
            manager.GetRedirectUrlForNotificationsCompleted += Manager_GetRedirectUrlForNotificationsCompleted;
            try
            {
                manager.GetRedirectUrlForNotificationsAsync(((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId, token);
            }
            catch
            {
                // Only a synchronous failure to start the call lands here: the default link is
                // shown and documentation stays hidden.
                linkToNotifications.NavigateUri = new Uri(DEFAULT_URI);
                textBlockNavigate.Visibility = Visibility.Visible;
                textBlockDocumentation.Visibility = Visibility.Hidden;
            }
        }

        private void Manager_GetRedirectUrlForNotificationsCompleted(object sender, GetRedirectUrlForNotificationsCompletedEventArgs e)
        {
            try
            {
                string url = string.Empty;
                string documentationUrl = string.Empty;

                // On a service error e.Result is not read, url stays empty, and the default URI is
                // used below.
                if (e.Error == null)
                {
                    url = e.Result.ToString();

                    if (url.Contains("&"))
                    {
                        var tokenizedUrl = url.Split('&');
                        var documentation = HttpUtility.UrlEncode("documentation/web-documentation/notification-docs");
                        documentationUrl = tokenizedUrl[0] + "&redirect=" + documentation;
                        linkToDocumentation.NavigateUri = new Uri(documentationUrl);
                    }
                }

                if (string.IsNullOrEmpty(url))
                {
                    url = DEFAULT_URI;
                }

                // The documentation line appears only when a link was built, i.e. the service URL
                // contained '&'.
                if (!string.IsNullOrEmpty(documentationUrl))
                {
                    textBlockDocumentation.Visibility = Visibility.Visible;
                }

                // A malformed URL makes new Uri throw; the empty catch then leaves the navigate
                // line hidden.
                linkToNotifications.NavigateUri = new Uri(url);
                textBlockNavigate.Visibility = Visibility.Visible;
            }
            catch { }
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            NavigateToUri(e);
        }

        private void linkToDocumentation_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            NavigateToUri(e);
        }

        private void NavigateToUri(RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the OS open the URL with its default handler instead of
            // treating it as an executable path.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri)
            {
                UseShellExecute = true
            });
            // Marks the request handled so the Hyperlink does not try to navigate on its own.
            e.Handled = true;
        }
    }
}
