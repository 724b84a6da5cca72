/*
 * Runs the sign-in dialog: DoLogin sends the user name and password to the service asynchronously,
 * and Client_LoginV4Completed sorts the reply into one outcome. Outcomes are a password-reset
 * screen, an access-code screen, a login-message screen, an error box or an immediate sign-in, and
 * each screen is shown by swapping which grid is visible. A sign-in stores the employee on
 * App.User and ends the dialog with DialogResult true, through CarryOnWithLoginProcess,
 * btnContinue_Click or btnContinue1_Click. Fields hold the reply and access code from the first
 * call so the follow-up screens can finish the login. Closing the window while App.User is still
 * null shuts the application down.
 */
using CymeVel.SVServiceReference;
using SVModel;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CymeVel.PopupWindows
{
	/// <summary>
	/// Interaction logic for LoginWindow.xaml
	/// </summary>
	public partial class LoginWindow : Window
	{
		/// <summary>
		/// Employee from the login reply, kept while the access-code or login-message screen waits
		/// for the user; btnContinue_Click and btnContinue1_Click copy it to App.User.
		/// </summary>
		private NEmployee _returnedEmployee;
		/// <summary>
		/// Code the user must type on the access-code screen, taken from the reply's AccessCode.
		/// </summary>
		private string _remoteAccessCode = string.Empty;
		/// <summary>
		/// Records whether LoginFade has played, so pswdBox_PasswordChanged fades in and out once
		/// per crossing of the four-character mark.
		/// </summary>
		private bool _didLoginFadein = false;
		private Storyboard LogoFade;
		private Storyboard LoginFade;
		private Storyboard LoginFadeOut;
		/// <summary>
		/// Set by a key release in the password boxes and cleared when Return submits, so Return
		/// only logs in when the flag was already set.
		/// </summary>
		private bool pswdpres;
        private bool _bAllowUserNameChange = true;
        /// <summary>
        /// True while the plain-text box is shown instead of the masked box; flipped by
        /// ShowPasswordButton_Click.
        /// </summary>
        private bool isPasswordVisible = false;

        /// <summary>
        /// Reply that asked for a password reset; BtnLoginWithPasswordReset_Click reads its reset
        /// token and email.
        /// </summary>
        private NEmployeeLoginResult lastLoginResult;

		/// <summary>
		/// Passing false makes the user-name box read-only once the window has loaded.
		/// </summary>
		public LoginWindow(bool allowUserNameChange)
		{
            _bAllowUserNameChange = allowUserNameChange;

            this.pswdpres = false;
			this.InitializeComponent();

			this.Title = Tools.UtilTool.GetProductName();

			// Copies the image from the window's "logo" resource into the image control.
			image.Source = ((Image)this.Resources["logo"]).Source;

			this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
						
			this.Title += " " + Utils.VersionObject.APP_VERSION;
            
            this.tbUserName.TextChanged += new TextChangedEventHandler(this.tbUserName_TextChanged);
			this.pswdBox.PasswordChanged += new RoutedEventHandler(this.pswdBox_PasswordChanged);
			this.Loaded += new RoutedEventHandler(this.LoginWindow_Loaded);
			this.Closing += new CancelEventHandler(LoginWindow_Closing);

			// The storyboards are looked up once here and started later by the Loaded and
			// password-changed handlers.
			LogoFade = (Storyboard)this.TryFindResource("LogoFade");
			LoginFade = (Storyboard)this.TryFindResource("LoginFade");
			LoginFadeOut = (Storyboard)this.TryFindResource("LoginFadeOut");
            // The access-code grid starts collapsed and is shown only when the login reply carries
            // an access code.
            this.gridEnterAccessCode.Visibility = Visibility.Collapsed;
        }

        private void LoginWindow_Closing(object sender, CancelEventArgs e)
        {
            // Closing without a signed-in user ends the whole application, e.g. after a failed
            // login. The sign-in paths set App.User before DialogResult closes the window, so a
            // successful login is not affected.
            if ((Application.Current as App).User == null)
            {                
                Application.Current.Shutdown();
            }
        }

        private void LoginWindow_Loaded(object sender, RoutedEventArgs e)
		{
			(Application.Current as App).User = null;
			(Application.Current as App).LoginDialogDisplayed = true;
            tbUserName.IsReadOnly = _bAllowUserNameChange ? false : true;
			// The logo fade waits two seconds before it starts.
			LogoFade.BeginTime = TimeSpan.FromSeconds(2);
			LogoFade.Begin();
            // prepopulate the user name box with the last
            // user signed in.
            if (!string.IsNullOrEmpty(Utils.GalbeVanSettings.Current.PrevUsername))
                tbUserName.Text = Utils.GalbeVanSettings.Current.PrevUsername;

            // Focus goes to the password box when a previous user name was filled in, otherwise to
            // the user-name box.
            if (tbUserName.Text.Length == 0)
                tbUserName.Focus();
            else
                pswdBox.Focus();
        }

		private void pswdBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			// The fade-in fires only when the length is exactly four. E.g. lengths 3→4 fade in,
			// 4→5 do nothing, and 5→3 fade out. A change that jumps straight past four, such as a
			// paste of six characters, does not fade in.
			if (pswdBox.Password.Length == 4 && _didLoginFadein == false)
			{
				LoginFade.Begin();
				_didLoginFadein = true;
			}

			if (pswdBox.Password.Length < 4 && _didLoginFadein == true)
			{
				_didLoginFadein = false;
				LoginFadeOut.Begin();
			}
		}

		private void tbUserName_TextChanged(object sender, TextChangedEventArgs e)
		{
		}

		/// <summary>
		/// Clears the App's dialog flag and removes the tint that Window_Loaded put on the other
		/// windows.
		/// </summary>
		private void ChildWindow_Closed(object sender, EventArgs e)
		{
			(Application.Current as App).LoginDialogDisplayed = false;
			Tools.WindowAnimationTool.UntintWindows();
		}

		private void pswdBox_KeyUp(object sender, KeyEventArgs e)
		{
			// The first Return after a submit only re-arms the flag; the next Return, or any other
			// key released first, is needed before Return submits again.
			if (e.Key == Key.Return && this.pswdpres == true)
			{
				this.pswdpres = false;
				DoLogin();
				return;
			}

            // Keeps the two password boxes in step. A release in the PasswordBox copies its value
            // to txtPassword, and a release in the other box copies the text back.
            if(sender.GetType() == typeof(PasswordBox))
                this.txtPassword.Text = ((PasswordBox)sender).Password;
            else
                this.pswdBox.Password = this.txtPassword.Text;

			this.pswdpres = true;
		}

        private void pswdBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The Caps Lock warning reflects the toggle state at each key press in the box.
            this.tbCapsLock.Visibility = System.Windows.Input.Keyboard.IsKeyToggled(Key.Capital) ? Visibility.Visible : Visibility.Hidden;
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
		{
			DoLogin();
		}

		private void DoLogin()
		{
			// The wait cursor is set back to the arrow in Client_LoginV4Completed.
			Cursor = Cursors.Wait;

			(Application.Current as App).LoginId = this.tbUserName.Text;
			(Application.Current as App).LoginPassword = this.txtPassword.Text;

            var version = Assembly.GetExecutingAssembly().GetName().Version;
            var hostAddress = (Application.Current as App).IPHostAddress;
            if (version !=  null)
            {
                hostAddress += "," + version.ToString();
            }

            Service1Client client = (Application.Current as App).GetSVServiceClient();
			// The handler is attached before the async call starts, so the reply reaches
			// Client_LoginV4Completed.
			client.LoginV4Completed += Client_LoginV4Completed;
			client.LoginV4Async(this.tbUserName.Text, this.pswdBox.Password, hostAddress);
        }

        private void Client_LoginV4Completed(object sender, LoginV4CompletedEventArgs e)
		{            
			// Reading e.Result throws if the call failed or was cancelled, with the service error
			// as the inner exception, so such failures land in the catch below.
			NEmployeeLoginResult result = null;
			Cursor = Cursors.Arrow;
			try
			{
                result = e.Result;
                // A returned JWT is stored on the App before the reply is checked any further,
                // including on the reset path.
                if(result != null && result.JwtToken != null)
                {
                    (Application.Current as App).JwtToken = result.JwtToken;
                }
                // The order of checks matters. A reset request comes first, then the
                // inactive-account marker in LoginMessage, then the password, then the access
                // code, then the login message.
                if (result != null && result.RequiresPasswordReset)
                {
                    lastLoginResult = result;
                    ShowPasswordResetScreen();
                } 
				else if (result != null && (result.LoginMessage == null || result.LoginMessage.Contains("!!!INACTIVE!!!") == false))
				{
					if (result.IsValidPassword == false)
					{
						// With a rejected password, AccessCode "LOCKOUT" and Email "INACTIVE" are
						// read as status markers that choose the message.
						if (result.AccessCode == "LOCKOUT")
						{
							MessageBox.Show("Login failed: Invalid credentials.\n\nToo many login attempts. Your account has been temporarily locked. Please try again later.", "Login Result", MessageBoxButton.OK);
						}
						else if(!string.IsNullOrEmpty(result.Email) && result.Email.Equals("INACTIVE"))
						{
							MessageBox.Show("Login failed: user is marked inactive.", "Login Result", MessageBoxButton.OK);
						}
						else { 
							MessageBox.Show("Login failed: Invalid credentials", "Login Result", MessageBoxButton.OK);
						}
					}
					else if (string.IsNullOrEmpty(result.AccessCode) == false)  // remote access code - required
					{
						this._returnedEmployee = result;
						this._remoteAccessCode = result.AccessCode;
						this.gridMain.Visibility = Visibility.Collapsed;
						this.gridEnterAccessCode.Visibility = Visibility.Visible;
					}
					else if (string.IsNullOrEmpty(result.LoginMessage) == false)
					{   // checking for optional login message from ATMS
			
						string loginMessageToDisplay = string.Empty;
						// A message of the form "text|url" splits into display text and a
						// notification URL, and the URL gets a "cb" query value holding a fresh
						// GUID. E.g. "Notice|<url>?a=1" shows "Notice" and stores
						// "<url>?a=1&cb=<guid>". Parts after the second are ignored.
						if (result.LoginMessage.Contains("|"))
						{
							string[] parts = result.LoginMessage.Split('|');
							UriBuilder builder = new UriBuilder(parts[1]);
							NameValueCollection query = HttpUtility.ParseQueryString(builder.Query);
							query.Add("cb", Guid.NewGuid().ToString());
							builder.Query = query.ToString();
							(Application.Current as App).NotificationURL = builder.ToString();
							loginMessageToDisplay = parts[0];
						}
						else
						{
							loginMessageToDisplay = result.LoginMessage;
						}

						// When there is text to show, sign-in waits for the message screen's
						// continue button, btnContinue1_Click. Blank text, such as a message that
						// was only "|url", signs in at once.
						if (!string.IsNullOrWhiteSpace(loginMessageToDisplay))
						{
							this.textBlockLoginMessage.Text = loginMessageToDisplay;
							this.gridMain.Visibility = Visibility.Collapsed;
							this.gridLoginMessage.Visibility = Visibility.Visible;
							this._returnedEmployee = result;
						}
						else
						{
							(Application.Current as App).User = result;
							CarryOnWithLoginProcess();
						}
					}
					else
					{
						(Application.Current as App).User = result;
						CarryOnWithLoginProcess();
					}
				}
				else if (result == null)
				{
					MessageBox.Show("Login failed: Invalid credentials", "Login Result", MessageBoxButton.OK);
				}
				else
				{
					// Reached when LoginMessage holds the inactive marker; the account name shown
					// comes from SVClientName.
					MessageBox.Show("Login failed: The account '" + e.Result.SVClientName + "' is currently inactive.\r\n"
                                    + "Please contact GalbeVan for more information and to reactivate.", "Login Result", MessageBoxButton.OK);
				}
			}
			catch (Exception erx)
			{
                // Connection failures are recognised by how the inner exception's message begins.
                // They get a short notice instead of the full error and stack trace.
                if((erx.InnerException != null) && (string.IsNullOrEmpty(erx.InnerException.Message) == false))
                {

                    if (erx.InnerException.Message.StartsWith("The underlying connection was closed")
                        || erx.InnerException.Message.StartsWith("There was no endpoint listening"))
                    {
                        MessageBox.Show("Login failed: Internet connection issue");
                        return;
                    }
                }

                string err = "Error Login:\n\n" + erx.Message;
				if (erx.InnerException != null)
				{
					err += "\n\n" + erx.InnerException.Message;
				}
				err += "\n\n" + erx.StackTrace;
				MessageBox.Show(err);
                
            }
		}

        /// <summary>
        /// Saves the entered user name so the next Loaded can prefill it, then ends the dialog with
        /// success.
        /// </summary>
        void CarryOnWithLoginProcess()
        {
            try
            {
                // Remember the username
                Utils.GalbeVanSettings.Current.PrevUsername = this.tbUserName.Text;
                Utils.GalbeVanSettings.Current.Save();
                
                // Setting DialogResult throws InvalidOperationException if the window was not
                // shown as a dialog. That exception, from here or from Save, is ignored and the
                // window stays open.
                this.DialogResult = true;
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void BtnLoginWithPasswordReset_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in order: the two entries must match, then the new password must fit the
            // pattern. The pattern needs eight or more characters with a lowercase letter, an
            // uppercase letter, a digit and one of the listed symbols. E.g. "Abcdef1!" passes,
            // while "abcdef1!" fails for lack of an uppercase letter.
            if (this.txtNewPassword.Password != this.txtRepeatPassword.Password)
            {
                this.txtResetPasswordError.Text = "Passwords do not match";
                return;
            }
            else if (!System.Text.RegularExpressions.Regex.IsMatch(this.txtNewPassword.Password, @"^((?=.*[a-z]+)(?=.*[A-Z]+)(?=.*[\d]+)(?=.*[~!@#$%^&*\-=+\]<>\/,.?;'\""]+))(.){8,}$"))
            {
                this.txtResetPasswordError.Text = "Password is not complex enough";
                return;
            }
            
            Cursor = Cursors.Wait;
            Service1Client client = (Application.Current as App).GetSVServiceClient();

            // The inputs stay disabled until Client_LoginWithPasswordResetCompleted re-enables
            // them, which blocks a second submit while waiting.
            txtNewPassword.IsEnabled = false;
            txtRepeatPassword.IsEnabled = false;
            btnLoginWithPasswordReset.IsEnabled = false;
            client.LoginWithPasswordResetCompleted += Client_LoginWithPasswordResetCompleted;
            // Sends the reset token and email from the reply that asked for the reset; this host
            // address carries no version suffix.
            client.LoginWithPasswordResetAsync(lastLoginResult.PasswordResetToken.ToString(), lastLoginResult.Email, txtNewPassword.Password, (Application.Current as App).IPHostAddress, true);
        }

        private void Client_LoginWithPasswordResetCompleted(object sender, LoginWithPasswordResetCompletedEventArgs e)
        {
            // Errors and cancellation are checked before e.Result is read, so a failed call
            // becomes a null result instead of an exception.
            NEmployeeLoginResult result = (e.Error == null && !e.Cancelled) ? e.Result : null;

            Cursor = Cursors.Arrow;
            txtNewPassword.IsEnabled = true;
            txtRepeatPassword.IsEnabled = true;     
            btnLoginWithPasswordReset.IsEnabled = true;

            if (result == null || result.IsValidPassword == false)
            {
                // A null result shows a generic failure, and a rejected password shows the
                // service's LoginMessage.
                this.txtResetPasswordError.Text = result == null ? "Login failed" : result.LoginMessage;
                return;
            }

            (Application.Current as App).User = result;
            CarryOnWithLoginProcess();
        }

        private void ResetPassword_Changed(object sender, RoutedEventArgs e)
        {
            // The button is enabled once both entries have six or more characters; the stricter
            // eight-character rule is checked on click.
            this.btnLoginWithPasswordReset.IsEnabled = (!string.IsNullOrEmpty(txtNewPassword.Password) && txtNewPassword.Password.Length > 5 && !string.IsNullOrEmpty(txtRepeatPassword.Password) && txtRepeatPassword.Password.Length > 5);
            this.txtResetPasswordError.Text = "";
        }
        
        private void btnContinue_Click(object sender, RoutedEventArgs e)
		{
			// The typed code is compared with the one from the login reply, and a match signs in
			// with the stored employee.
			if (passwordBoxRemoteAccessCode.Password == this._remoteAccessCode)
			{
				(Application.Current as App).User = this._returnedEmployee;
                try
                { 
                    this.DialogResult = true;
                }
                catch (InvalidOperationException)
                {

                }
			}
			else
			{
				MessageBox.Show("Incorrect access code. Please try again or contact your system administrator.");
			}
		}

		private void Hyperlink_Click(object sender, RoutedEventArgs e)
		{
			// Opens the configured forgot-password link through the shell's default handler.
			System.Diagnostics.Process.Start(Utils.Config.ForgotPasswordLink);
		}

		private void LoginFade_Completed(object sender, EventArgs e)
		{
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Tints the other windows while this dialog is open; ChildWindow_Closed removes the
			// tint.
			Tools.WindowAnimationTool.TintWindows();
		}

		private void Window_Deactivated(object sender, EventArgs e)
		{
			// Minimizing this dialog also minimizes the other windows.
			if (this.WindowState == WindowState.Minimized)
			{
				Tools.WindowAnimationTool.MinimizeWindows();
			}
		}

		/// <summary>
		/// The continue button on the login-message screen signs in with the employee from the
		/// reply; this path does not save the user name.
		/// </summary>
		private void btnContinue1_Click(object sender, RoutedEventArgs e)
		{
			(Application.Current as App).User = this._returnedEmployee;
			this.DialogResult = true;
		}

        private void ShowPasswordResetScreen()
        {
            // Hidden keeps the main grid's layout space, whereas the other screens use Collapsed.
            this.gridMain.Visibility = Visibility.Hidden;
            this.gridPasswordReset.Visibility = Visibility.Visible;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Ctrl+click on the logo opens the App's backup directory in Explorer, if that
            // directory exists.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (System.IO.Directory.Exists((Application.Current as App).BackupDirectory))
                {
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                    startInfo.Arguments = (Application.Current as App).BackupDirectory;
                    startInfo.FileName = "explorer.exe";

                    System.Diagnostics.Process.Start(startInfo);
                }
            }
        }

        private void ShowPasswordButton_Click(object sender, RoutedEventArgs e)
        {
            // Swaps between the masked box and the plain-text box, which hold the same password,
            // and swaps the eye icon and tooltip to match.
            isPasswordVisible = !isPasswordVisible;
            if (isPasswordVisible)
            {
                this.pswdBox.Visibility = Visibility.Collapsed;
                this.txtPassword.Visibility = Visibility.Visible;
                this.ShowPasswordImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Assets/eye-slash-sharp-solid.png"));
                this.ShowPasswordButton.ToolTip = "Hide Password";
            }
            else
            {
                this.pswdBox.Visibility = Visibility.Visible;
                this.txtPassword.Visibility = Visibility.Collapsed;
                this.ShowPasswordImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Assets/eye-sharp-solid.png"));
                this.ShowPasswordButton.ToolTip = "Show Password";
            }
        }
    }
}
