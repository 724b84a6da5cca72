/*
 * Shows the login dialog. It prefills the last user name from settings, sends the name, password
 * and the app's host address to the service asynchronously, and routes the reply to one panel:
 * password reset, remote access code, login message, or straight acceptance. Each accepting path
 * stores the employee on App.User before setting DialogResult. This matters because the Closing
 * handler shuts the whole application down when App.User is still null, and otherwise saves the
 * typed user name. Storyboards fade the logo in after load and fade the login area in and out as
 * the password is typed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Utils;
using SVModel;

namespace CymeVel.PopupWindows {
    public partial class LoginWindow : Window {
        /// <summary>
        /// Employee returned by the service but held back until the user passes the access-code or
        /// login-message panel; btnContinue_Click and btnContinue1_Click copy it to App.User.
        /// </summary>
        NEmployee _returnedEmployee = null;

        /// <summary>
        /// Code sent back by the service that the user must type into the access-code panel;
        /// btnContinue_Click compares it by plain string equality.
        /// </summary>
        string _remoteAccessCode = String.Empty;
        bool _bAllowUserNameChange = true;
        /// <summary>
        /// True while the login fade-in has played and not yet been reversed, so each storyboard
        /// starts only once per crossing of the four-character mark.
        /// </summary>
        bool _didLoginFadein = false;

        private Storyboard LogoFade;
        private Storyboard LoginFade;
        private Storyboard LoginFadeOut;

        /// <summary>
        /// allowUserNameChange takes effect in LoginWindow_Loaded, which makes the user name box
        /// read-only when it is false.
        /// </summary>
        public LoginWindow(bool allowUserNameChange) {
            _bAllowUserNameChange = allowUserNameChange;

            // Starts disarmed, so a Return key-up that reaches the password box before any other
            // key-up only arms login (see pswdBox_KeyUp).
            this.pswdpres = false;

            InitializeComponent();
            this.Title = UtilTool.GetProductName();
            this.image.Source = ((Image)this.Resources["logo"]).Source;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The title ends up as the product name followed by a space and the app version.
            this.Title = this.Title + " " +   VersionObject.APP_VERSION;

            this.tbUserName.TextChanged += this.tbUserName_TextChanged;
            this.pswdBox.PasswordChanged += this.pswdBox_PasswordChanged;

            // Prefills the user name that SaveUsername stored on the last close with a logged-in
            // user.
            this.tbUserName.Text = this.RetrieveUsername();

            this.Loaded += this.LoginWindow_Loaded;
            this.Closing += this.LoginWindow_Closing;

            // The handlers below call Begin on these storyboards, so each resource key must exist
            // in the window's resources.
            LogoFade = ((Storyboard)(this.TryFindResource("LogoFade")));
            LoginFade = ((Storyboard)(this.TryFindResource("LoginFade")));
            LoginFadeOut = ((Storyboard)(this.TryFindResource("LoginFadeOut")));
            // The access-code panel stays hidden until the service returns an access code for a
            // valid password.
            this.gridEnterAccessCode.Visibility = Visibility.Collapsed;
        }

        private string RetrieveUsername() {
            return Properties.Settings.Default.PrevUsername;
        }

        void SaveUsername() {
            Properties.Settings.Default.PrevUsername = this.tbUserName.Text;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Closing is the single exit gate. With no App.User, no login succeeded in this window, so
        /// the whole application shuts down. Otherwise the user name that worked is kept for the
        /// next start.
        /// </summary>
        void LoginWindow_Closing(object sender, CancelEventArgs e) {
            if (((App)Application.Current).User == null) {
                Application.Current.Shutdown();
            } else {
                SaveUsername();
            }
        }

        /// <summary>
        /// Clearing App.User here means a user from an earlier session cannot satisfy the Closing
        /// check; only a login completed in this window counts.
        /// </summary>
        void LoginWindow_Loaded(object sender, RoutedEventArgs e) {
            ((App)Application.Current).User = null;
            ((App)Application.Current).LoginDialogDisplayed = true;

            tbUserName.IsReadOnly = !this._bAllowUserNameChange;

            LogoFade.BeginTime = TimeSpan.FromSeconds(2);
            LogoFade.Begin();

            // Focus goes to the password box when a remembered user name was prefilled, and to the
            // name box when it is empty.
            if (this.tbUserName.Text.Length == 0) {
                tbUserName.Focus();
            } else {
                pswdBox.Focus();
            }
        }

        void pswdBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Example: typing the fourth character plays LoginFade and further characters change
            // nothing. Deleting back to three plays LoginFadeOut and clears the flag, so reaching
            // four again replays the fade-in.
            if ( pswdBox.Password.Length == 4 && !_didLoginFadein ) {
                LoginFade.Begin();
                _didLoginFadein = true;
            } else if ( pswdBox.Password.Length < 4 && _didLoginFadein ) {
                _didLoginFadein = false;
                LoginFadeOut.Begin();
            }
        }

        private void tbUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        void ChildWindow_Closed(object sender, EventArgs e) {
            ((App)Application.Current).LoginDialogDisplayed = false;
            WindowAnimationTool.UntintWindows();
        }

        /// <summary>
        /// A Return key-up logs in only when the flag was armed by an earlier key-up in this box.
        /// Any other key-up, or a Return while disarmed, arms it. Logging in disarms it again, so
        /// the following Return only re-arms.
        /// </summary>
        private void pswdBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && pswdpres == true)
            {
                pswdpres = false;
                DoLogin();
            }
            else
            {
                pswdpres = true;
            }
        }

        SVModel.NEmployeeLoginResult lastLoginResult = null;
        bool pswdpres;

        private void btnLogin_Click(object sender, RoutedEventArgs e) {
            DoLogin();
        }

        void DoLogin()
        {
            // The wait cursor stays until Client_LoginV3Completed restores the arrow.
            this.Cursor = Cursors.Wait;

            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.LoginV3Completed += this.Client_LoginV3Completed;
            client.LoginV3Async(this.tbUserName.Text, this.pswdBox.Password, ((App)Application.Current).IPHostAddress);
        }

        /// <summary>
        /// Branch order matters: a required password reset is checked first, then the inactive
        /// marker, then password validity, then an access code, then a login message. Only when
        /// none of these apply is the employee accepted at once.
        /// </summary>
        private void Client_LoginV3Completed(object sender, LoginV3CompletedEventArgs e) {
            NEmployeeLoginResult returnedValue = null;
            this.Cursor = Cursors.Arrow;
            try {
                // Reading e.Result throws when the call failed, which lands in the catch below.
                returnedValue = e.Result;
                if (returnedValue != null && returnedValue.RequiresPasswordReset) {
                    lastLoginResult = returnedValue;
                    ShowPasswordResetScreen();
                } else if (returnedValue != null && (returnedValue.LoginMessage == null || !returnedValue.LoginMessage.Contains("!!!INACTIVE!!!"))) {
                    if (!returnedValue.IsValidPassword) {
                        // With an invalid password, "LOCKOUT" in AccessCode or "INACTIVE" in Email
                        // selects the reason shown.
                        if (returnedValue.AccessCode == "LOCKOUT") {
                            MessageBox.Show("Login failed: Invalid credentials.\n\nToo many login attempts. Your account has been temporarily locked. Please try again later.", "Login Result", MessageBoxButton.OK);
                        } else if (!String.IsNullOrEmpty(returnedValue.Email) && returnedValue.Email.Equals("INACTIVE")) {
                            MessageBox.Show("Login failed: user is marked inactive.", "Login Result", MessageBoxButton.OK);
                        } else {
                            MessageBox.Show("Login failed: Invalid credentials", "Login Result", MessageBoxButton.OK);
                        }
                    } else if (!String.IsNullOrEmpty(returnedValue.AccessCode)) {
                        _returnedEmployee = returnedValue;
                        _remoteAccessCode = returnedValue.AccessCode;

                        this.gridMain.Visibility = Visibility.Collapsed;
                        this.gridEnterAccessCode.Visibility = Visibility.Visible;
                    } else if (!String.IsNullOrEmpty(returnedValue.LoginMessage)) {
                        string strMessage = string.Empty;
                        // A message of the form "text|value" is split. For "Notice|x", "Notice" is
                        // shown and "x" becomes App.NotificationURL. Parts after the second are
                        // ignored.
                        if ( returnedValue.LoginMessage.Contains("|") ) {
                            string[] strAry = returnedValue.LoginMessage.Split('|');
                            ((App)(Application.Current)).NotificationURL = strAry[1];
                            strMessage = strAry[0];
                        } else {
                            strMessage = returnedValue.LoginMessage;
                        }
                        // If the text part is blank, as in "|x", there is nothing to show, so
                        // login proceeds directly while the URL is still recorded.
                        if (!String.IsNullOrWhiteSpace(strMessage)) {
                            this.textBlockLoginMessage.Text = strMessage;
                            this.gridMain.Visibility = Visibility.Collapsed;
                            this.gridLoginMessage.Visibility = Visibility.Visible;
                            _returnedEmployee = returnedValue;
                        } else {
                            ((App)Application.Current).User = returnedValue;
                            this.CarryOnWithLoginProcess();
                        }
                    } else {
                        ((App)Application.Current).User = returnedValue;
                        this.CarryOnWithLoginProcess();
                    }
                } else {
                    if (returnedValue == null) {
                        MessageBox.Show("Login failed: Invalid credentials", "Login Result", MessageBoxButton.OK);
                    } else {
                        MessageBox.Show("Login failed: The account '" + e.Result.SVClientName + "' is currently inactive.\r\nPlease contact GalbeVan for more information and to reactivate.", "Login Result", MessageBoxButton.OK);
                    }
                }
            } catch (Exception ex) {
                // Errors whose inner message starts with one of these connection phrases get a
                // short notice. All others show the message, the inner message and the stack
                // trace.
                if (ex.InnerException != null && !String.IsNullOrEmpty(ex.InnerException.Message)) {
                    if (ex.InnerException.Message.StartsWith("The underlying connection was closed") || ex.InnerException.Message.StartsWith("There was no endpoint listening")) {
                        
                        MessageBox.Show("Login failed: Internet connection issue");
                        return;
                    }
                }
                string errMsg = "Error Login:\n\n" + ex.Message;
                if (ex.InnerException != null)
                {
                    errMsg = errMsg + "\n\n" + ex.InnerException.Message;
                }
                errMsg += "\n\n" + ex.StackTrace;
                MessageBox.Show(errMsg);
            }
        }

        /// <summary>
        /// WPF throws InvalidOperationException when DialogResult is set on a window not opened
        /// with ShowDialog; swallowing it keeps this call from failing in that case.
        /// </summary>
        private void CarryOnWithLoginProcess() {
            try {
                this.DialogResult = true;
            } catch (System.InvalidOperationException) { }
        }




        /// <summary>
        /// Checks run before any service call. First both entries must match, then the regex needs
        /// a lowercase letter, an uppercase letter, a digit and one listed symbol in at least 8
        /// characters. "Abcdef1!" passes; "abcdef1!" fails for lack of an uppercase letter.
        /// </summary>
        private void BtnLoginWithPasswordReset_Click(object sender, RoutedEventArgs e) {
            if (this.txtNewPassword.Password != this.txtRepeatPassword.Password) {
                this.txtResetPasswordError.Text = "Passwords do not match";
                return;
            }
            if (!System.Text.RegularExpressions.Regex.IsMatch(this.txtNewPassword.Password, "^((?=.*[a-z]+)(?=.*[A-Z]+)(?=.*[\\d]+)(?=.*[~!@#$%^&*\\-=+\\]<>\\/,.?;'\\\"]+))(.){8,}$")) {
                this.txtResetPasswordError.Text = "Password is not complex enough";
                return;
            }
            Cursor = Cursors.Wait;
            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            // The inputs are disabled while the request is in flight, and the completion handler
            // re-enables them.
            this.txtNewPassword.IsEnabled = false;
            this.txtRepeatPassword.IsEnabled = false;
            this.btnLoginWithPasswordReset.IsEnabled = false;
            client.LoginWithPasswordResetCompleted += this.Client_LoginWithPasswordResetCompleted;
            // Uses the reset token and email from the login reply that demanded the reset.
            client.LoginWithPasswordResetAsync(this.lastLoginResult.PasswordResetToken.ToString(), this.lastLoginResult.Email, this.txtNewPassword.Password, ((App)Application.Current).IPHostAddress);

        }

        private void Client_LoginWithPasswordResetCompleted(object sender, LoginWithPasswordResetCompletedEventArgs e) {
            // A failed or cancelled call becomes a null result instead of reading e.Result, which
            // would throw.
            NEmployeeLoginResult result = (e.Error == null && !e.Cancelled) ? e.Result : null;
            this.txtNewPassword.IsEnabled = true;
            this.txtRepeatPassword.IsEnabled = true;
            this.btnLoginWithPasswordReset.IsEnabled = true;
            if (result == null || !result.IsValidPassword) {
                // On failure the service's LoginMessage is shown, or "Login failed" when no result
                // came back.
                this.txtResetPasswordError.Text = result == null ? "Login failed" : result.LoginMessage;
                return;
            }
            ((App)Application.Current).User = result;
            this.CarryOnWithLoginProcess();
        }

        private void ResetPassword_Changed(object sender, RoutedEventArgs e) {
            // The button needs both boxes to hold at least 6 characters; the stricter 8-character
            // rule is applied on click.
            this.btnLoginWithPasswordReset.IsEnabled = !String.IsNullOrEmpty(this.txtNewPassword.Password) && this.txtNewPassword.Password.Length > 5 && !String.IsNullOrEmpty(this.txtRepeatPassword.Password) && this.txtRepeatPassword.Password.Length > 5;
            this.txtResetPasswordError.Text = "";
        }

        private void btnContinue_Click(object sender, RoutedEventArgs e) {
            if ( this.passwordBoxRemoteAccessCode.Password == _remoteAccessCode ) {
                ((App)Application.Current).User = _returnedEmployee;
                
                try {
                    this.DialogResult = true;
                } catch(System.InvalidOperationException) { }
                
            } else {
                MessageBox.Show("Incorrect access code. Please try again or contact your system administrator.");
            }
        }

        /// <summary>
        /// Process.Start hands Config.ForgotPasswordLink to the shell, which opens it with its
        /// default handler.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e) {
            Process.Start(Config.ForgotPasswordLink);
        }

        private void LoginFade_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tints the other windows while this one is open; ChildWindow_Closed untints them.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            WindowAnimationTool.TintWindows();

        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Minimizing this dialog also minimizes the other windows through WindowAnimationTool.
            if ( this.WindowState == System.Windows.WindowState.Minimized ) {
                WindowAnimationTool.MinimizeWindows();
            }

        }

        /// <summary>
        /// Continue on the login-message panel accepts the held employee without further checks.
        /// </summary>
        private void btnContinue1_Click(object sender, RoutedEventArgs e)
        {
            ((App)Application.Current).User = _returnedEmployee;

            this.DialogResult = true;

        }

        private void pswdBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The Caps Lock hint refreshes on each key-down in the password box.
            tbCapsLock.Visibility = Keyboard.IsKeyToggled(Key.Capital)
                ? Visibility.Visible
                : Visibility.Hidden;
        }

        private void ShowPasswordResetScreen() {
            this.gridMain.Visibility = Visibility.Hidden;
            this.gridPasswordReset.Visibility = Visibility.Visible;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Ctrl+click on the logo opens the backup directory in Explorer, but only if it
            // exists.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (Directory.Exists(((App)Application.Current).BackupDirectory) == true)
                {
                    Process.Start(
                        new ProcessStartInfo
                        {
                            Arguments = ((App)Application.Current).BackupDirectory,
                            FileName = "explorer.exe"
                        });
                }
            }
        }
    }
}
