/*
 * Attaches the app's JWT access token as a bearer Authorization header to outgoing WCF client
 * requests whenever the App holds a token, and inspects fault replies. Before sending, an access
 * token whose expiry has passed is exchanged for a new one using the refresh token and stored back
 * on the App. If that exchange throws or returns null, the user is told and the application shuts
 * down. Fault replies are buffered so their reason can be read, and two authorization reasons also
 * trigger that shutdown.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Windows;

namespace CymeVel
{
    public class SimpleMessageInspector : IClientMessageInspector
    {

        public void AfterReceiveReply(ref Message reply, Object correlationState)
        {
            if (reply.IsFault)
            {
                // A Message can be read only once, so it is buffered here and a fresh message
                // built from the buffer replaces the reply afterwards.
                MessageBuffer buffer = reply.CreateBufferedCopy(Int32.MaxValue);
                using (Message messageCopy = buffer.CreateMessage())
                {
                    var fault = MessageFault.CreateFault(messageCopy, Int32.MaxValue);
                    var reason = fault.Reason.GetMatchingTranslation().Text;
                    if (reason == "Authorization header is missing" || reason == "Invalid or expired token")
                    {
                        LogoutUnauthorized();
                    }
                }

                reply = buffer.CreateMessage();
            }
        }

        public Object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            if (((App)Application.Current).JwtToken != null)
            {
                MessageHeader headerToGet;
                // ValidTo is the token's expiry in UTC, so a token is refreshed as soon as that
                // moment is reached, with no early margin.
                if (DateTimeOffset.UtcNow >= GetJwtTokenExpiration())
                {
                    try
                    {
                        var newToken = ((App)Application.Current).GetSVServiceClient()
                            .RefreshLoginUsingRefreshToken(((App)Application.Current).JwtToken.RefreshToken);
                        if (newToken == null)
                        {
                            throw new Exception("Null Token");
                        }
                        else
                        {
                            ((App)Application.Current).JwtToken = newToken;
                        }
                    }
                    catch (Exception)
                    {
                        LogoutUnauthorized();
                    }
                }
                var header = new MessageHeader<string>("bearer " + ((App)Application.Current).JwtToken.AccessToken);
                headerToGet = header.GetUntypedHeader("Authorization", "");
                request.Headers.Add(headerToGet);
            }
            return null;
        }

        private DateTime GetJwtTokenExpiration()
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var jwtSecurityToken = tokenHandler.ReadJwtToken(((App)Application.Current).JwtToken.AccessToken);
            return jwtSecurityToken.ValidTo;
        }

        private void LogoutUnauthorized()
        {
            // The inspector may run off the UI thread, so the flag, dialog and Shutdown are
            // marshalled onto the dispatcher, and Invoke blocks until the box is dismissed.
            Application.Current.Dispatcher.Invoke(() =>
            {
                ((App)Application.Current).isForcedClose = true;
                MessageBox.Show("There was an issue with your account. Please restart GalbeVan. If the problem continues, contact support", "Restart Required", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                Application.Current.Shutdown();
            });
        }
    }
}
