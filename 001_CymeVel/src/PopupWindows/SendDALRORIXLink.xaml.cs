using CymeVel.SVServiceReference;
using SVModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for SendDALRORIXLink.xaml
    /// </summary>
    public partial class SendDALRORIXLink : Window
    {
        readonly DateTime OPT_OUT_DATE = new DateTime(9999, 7, 1);
        bool EnableText = true;
        #region Private Variables
        private Guid TripGuid;
        private string SendTo;
        private string TextMessage;
        private int CustomerId;
        private string URL;
        private List<string> PhoneNumbers;
        private List<string> EmailAddresses;
        private string CreBy;
        private bool isText;
        private DateTime ExpirationDate;
        private DateTime ServiceDate;
        private Customer customer;
        private string PickupPhone;
        private string DropoffPhone;
        private string MessageType;
        private Storyboard StoryboardFadeinWindow;
        private Storyboard StoryboardFadeoutWindow;
        #endregion Private Variables

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SendDALRORIXLink"/> class.
        /// </summary>
        /// <param name="tripGuid">The trip unique identifier.</param>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="tripDate">The trip date.</param>
        public SendDALRORIXLink(Guid tripGuid, int customerId, DateTime tripDate)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Loaded += SendDALRORIXLink_Loaded;
            TripGuid = tripGuid;
            CustomerId = customerId;
            // The link stays valid until one day after the trip date, for example a 5 March trip
            // gives a 6 March expiry.
            ExpirationDate = tripDate.AddDays(1);
            ServiceDate = tripDate;
            CreBy = CreBy = ((App)Application.Current).User.Email;
        }
        #endregion

        #region Window Events
        /// <summary>
        /// Handles the Loaded event of the SendDALRORIXLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void SendDALRORIXLink_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDefaults();
            // This placeholder stays until the URL arrives. SetDefaultTextMessage then replaces it
            // and restores black text.
            txtMessage.Text = "Generating URL, please wait...";
            txtMessage.Foreground = new SolidColorBrush(Colors.Red);

            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetTripsForCustomerCompleted += Client_GetTripsForCustomerCompleted;
            StoryboardFadeinWindow = (Storyboard)TryFindResource("StoryboardFadeinWindow");
            StoryboardFadeoutWindow = (Storyboard)TryFindResource("StoryboardFadeoutWindow");
            // The window is dimmed and blurred while the trip lookup and URL generation run.
            // UntintMe reverses this once the URL call completes.
            TintMe();
            proxy.GetTripsForCustomerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, CustomerId, ServiceDate.ToShortDateString(), ServiceDate.ToShortDateString());
        }

        private void Client_GetTripsForCustomerCompleted(object sender, GetTripsForCustomerCompletedEventArgs e)
        {
            // This method returns all trips for a given customer id.  We need to filter this by the trip guid.
            try
            {
                PickupPhone = string.Empty;
                DropoffPhone = string.Empty;
                // GetTripsForCustomer returns every trip the customer has on the service date, so
                // the list is narrowed to the one trip whose GUID was passed in. If no trip
                // matches, both phones stay empty and no Pickup or Dropoff entries are offered.
                var trip = e.Result.Where<NSchTrip>(t => t.TripGUID == TripGuid).FirstOrDefault();
                if (trip != null)
                {
                    PickupPhone = trip.PickupEvent.Phone;
                    DropoffPhone = trip.DropoffEvent.Phone;
                }
            }
            catch
            {
                PickupPhone = string.Empty;
                DropoffPhone = string.Empty;
            }
            // This is a synchronous service call made inside an async completion handler.
            // LoadComboBoxes and SetDefaultTextMessage read customer, so it must be set before
            // either runs.
            customer = GetCustomerInformation();
            LoadComboBoxes();
            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GenerateUrlCompleted += Client_GenerateUrlCompleted;
            // The link is requested only after the trip lookup completes, so the combo boxes are
            // filled before the URL arrives. The link expires one day after the trip date.
            proxy.GenerateUrlAsync(((App)Application.Current).WCFToken, TripGuid, ExpirationDate, ((App)Application.Current).User.SVClientId);
        }

        private void Client_GenerateUrlCompleted(object sender, GenerateUrlCompletedEventArgs e)
        {
            UntintMe();
            if (e.Error == null)
            {
                URL = e.Result;
                hlDALRORIXLink.NavigateUri = new Uri(URL, UriKind.Absolute);
                txtDALRORIXLink.Text = URL;
                SetDefaultTextMessage();
            }
            else
            {
                MessageBox.Show("Unable to generate URL", "Error Generating URL", MessageBoxButton.OK, MessageBoxImage.Error);
                // Without a link there is nothing to send, so the dialog closes.
                DialogResult = false;
            }
        }
        #endregion

        #region Dialog Events
        /// <summary>
        /// Handles the SelectionChanged event of the cboTextNumber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void cboTextNumber_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 is the prompt row. Choosing a real number clears both free-text boxes and
            // resets the e-mail combo, so only one recipient is ever set.
            if (cboTextNumber.SelectedIndex != 0)
            {
                txtTextNumber.Text = string.Empty;
                txtEmail.Text = string.Empty;
                // Combo items have the form "number | label", for example "5551234567 | Mobile",
                // so only the part before the bar is kept.
                var phoneData = cboTextNumber.SelectedItem.ToString().Split('|');
                SendTo = phoneData[0].Trim();
                // Setting the other combo to index 0 raises its SelectionChanged handler, but the
                // handler's index check makes it do nothing.
                cboEmail.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cboEmail control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void cboEmail_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This mirrors the text-number handler. E-mail items carry no label, so the whole item
            // is the address.
            if (cboEmail.SelectedIndex != 0)
            {
                txtTextNumber.Text = string.Empty;
                txtEmail.Text = string.Empty;
                SendTo = cboEmail.SelectedItem.ToString();
                cboTextNumber.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the Checked event of the rdoTextNumber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void rdoTextNumber_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                cboTextNumber.IsEnabled = true;
                txtTextNumber.IsEnabled = true;
                txtTextNumber.Text = string.Empty;

                cboEmail.IsEnabled = false;
                txtEmail.IsEnabled = false;
                txtEmail.Text = string.Empty;

                // Text messages are limited to 160 characters. The e-mail handler raises the limit
                // to 500.
                txtMessage.MaxLength = 160;
                tbMessageHeader.Text = "Message - 160 Characters Max";
                SendTo = string.Empty;

                // Resetting both combos to the prompt row means a recipient chosen for the
                // previous channel is not carried over.
                cboTextNumber.SelectedIndex = 0;
                cboEmail.SelectedIndex = 0;
                isText = true;
            }
            catch
            { }
        }

        /// <summary>
        /// Handles the Checked event of the rdoEmail control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void rdoEmail_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                cboTextNumber.IsEnabled = false;
                txtTextNumber.IsEnabled = false;
                txtTextNumber.Text = string.Empty;

                cboEmail.IsEnabled = true;
                txtEmail.IsEnabled = true;
                txtEmail.Text = string.Empty;

                txtMessage.MaxLength = 500;
                tbMessageHeader.Text = "Message - 500 Characters Max";
                SendTo = string.Empty;

                cboTextNumber.SelectedIndex = 0;
                cboEmail.SelectedIndex = 0;
                isText = false;
            }
            catch
            { }
        }

        /// <summary>
        /// Handles the Click event of the btnSend control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // Validation runs in this order: recipient, then message, then link. The first check
            // that fails shows its own message and stops the send.
            GetNotificationType();
            if (!TestSendTo() || !TestTextMessage() || !TestTextForURL())
            { return; }
            txtMessage.Text = "Sending message, Please wait...";
            txtMessage.Foreground = new SolidColorBrush(Colors.Red);
            // Send is disabled until the SMS call completes, to prevent a second send. The
            // completion handler turns it back on whether the call succeeded or failed.
            btnSend.IsEnabled = false;
            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.SendSimpleSMSCompleted += Client_SendSimpleSMSCompleted;
            var from = "noreply@trips.example";
            // isText tells the same service call whether to send a text message or an e-mail to
            // SendTo.
            proxy.SendSimpleSMSAsync(((App)Application.Current).User.SVClientId, SendTo, TextMessage, isText, from, CustomerId, ServiceDate);
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Handles the Click event of the btnCopyToClipboard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(URL);
            txtDALRORIXLink.Background = Brushes.LemonChiffon;
        }

        /// <summary>
        /// Handles the RequestNavigate event of the hlDALRORIXLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Navigation.RequestNavigateEventArgs"/> instance containing the event data.</param>
        private void hlDALRORIXLink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // The link opens in the default browser through the shell. Marking the event handled
            // stops WPF from trying to navigate itself.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void txtTextNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Anything that is not a digit is stripped as the user types, so "555-123 4567"
            // becomes "5551234567". The caret is then moved to the end, because replacing Text
            // resets it.
            var cleanText = Regex.Replace(txtTextNumber.Text, "[^0-9]+", "");
            // Text is assigned only when it actually changed, since the assignment raises
            // TextChanged again. On the second pass the text is already clean and nothing happens.
            if (txtTextNumber.Text != cleanText)
            {
                txtTextNumber.Text = cleanText;
                txtTextNumber.Focus();
                txtTextNumber.SelectionStart = txtTextNumber.Text.Length;
            }
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Tints and blurs the background.
        /// </summary>
        private void TintMe()
        {
            try
            {
                StoryboardFadeoutWindow.Begin();
                Effect = new BlurEffect();
            }
            catch
            { }
        }

        /// <summary>
        /// Untints the background and removes the blur.
        /// </summary>
        private void UntintMe()
        {
            StoryboardFadeinWindow.Begin();
            Effect = null;
        }

        /// <summary>
        /// Loads the default values.
        /// </summary>
        private void LoadDefaults()
        {
            txtDALRORIXLink.Text = string.Empty;
            rdoTextNumber.IsChecked = true;
            isText = true;
            SendTo = string.Empty;
            // While today is before OPT_OUT_DATE, EnableText keeps its initial true value and the
            // client setting is never read. From that date on, the client's IsNotificationsEnabled
            // decides whether texting is allowed.
            if (DateTime.Now.Date >= OPT_OUT_DATE.Date)
            {
                EnableText = ((App)Application.Current).ClientData.IsNotificationsEnabled;
            }
            // When texting is off, e-mail is forced on and the text controls are disabled.
            // Checking rdoEmail raises rdoEmail_Checked, which sets the 500 character limit.
            if (!EnableText)
            {
                isText = false;
                rdoTextNumber.IsChecked = false;
                rdoEmail.IsChecked = true;
                rdoTextNumber.IsEnabled = false;
                cboTextNumber.IsEnabled = false;
            }
        }

        /// <summary>
        /// Loads the combo boxes.
        /// </summary>
        private void LoadComboBoxes()
        {
            PhoneNumbers = new List<string>();
            EmailAddresses = new List<string>();
            AddToList(PhoneNumbers, "Select a text number");

            // Phone entries are added in a fixed order: Home, Mobile, Pickup, Dropoff. A duplicate
            // number keeps the label of its earliest source.
            if (!string.IsNullOrEmpty(customer.Phone))
            {
                AddToList(PhoneNumbers, $"{ customer.Phone } | Home");
            }
            if (!string.IsNullOrEmpty(customer.MobilePhone))
            {
                AddToList(PhoneNumbers, $"{ customer.MobilePhone } | Mobile");
            }
            if (!string.IsNullOrEmpty(PickupPhone))
            {
                AddToList(PhoneNumbers, $"{ PickupPhone } | Pickup");
            }
            if (!string.IsNullOrEmpty(DropoffPhone))
            {
                AddToList(PhoneNumbers, $"{ DropoffPhone } | Dropoff");
            }

            AddToList(EmailAddresses, "Select an email address");
            AddToList(EmailAddresses, customer.Email);

            cboTextNumber.ItemsSource = PhoneNumbers;
            cboEmail.ItemsSource = EmailAddresses;
            // Both combos start on the prompt row, so SendTo stays empty until the user picks an
            // entry or types one.
            cboTextNumber.SelectedIndex = 0;
            cboEmail.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds to list.  Will not add blank or existing item to the passed in list.
        /// </summary>
        /// <param name="list">The list to add to.</param>
        /// <param name="item">The item to add to the list if it does not exist.</param>
        private void AddToList(List<string> list, string item)
        {
            if (string.IsNullOrEmpty(item))
            {
                return;
            }
            // Items are compared after trimming, so a home number that equals the mobile number
            // appears only once, under the first label added.
            if (!list.Contains(item.Trim()))
            {
                list.Add(item.Trim());
            }
        }

        /// <summary>
        /// Gets the information of this customer.
        /// </summary>
        private Customer GetCustomerInformation()
        {
            var proxy = ((App)Application.Current).GetReportServiceClient();
            customer = proxy.GetCustomerByCustomerId(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, CustomerId);
            return customer;
        }

        /// <summary>
        /// Sets the default text message.
        /// </summary>
        private void SetDefaultTextMessage()
        {
            // The default message ends with the URL on its own line. The send path later checks
            // that the URL is still present.
            TextMessage = $"Hello {customer.FirstName},{Environment.NewLine}" +
                $"This message is from {((App)Application.Current).User.SVClientName}{Environment.NewLine}" +
                $"Please click this link below to view your ride details.{Environment.NewLine}{URL}";

            txtMessage.Foreground = new SolidColorBrush(Colors.Black);
            txtMessage.Text = TextMessage;
        }

        /// <summary>
        /// Tests whether we have a send too for a text or email message.
        /// </summary>
        /// <returns>True if send to exists.</returns>
        private bool TestSendTo()
        {
            MessageType = "text number";
            if (!isText)
            {
                MessageType = "email address";
            }
            // A combo value can still carry its "| label" suffix, so it is cut at the bar here.
            if (SendTo.Contains("|"))
            {
                var textNumberData = SendTo.Split('|');
                SendTo = textNumberData[0].Trim();
            }
            // Dashes are removed only for text numbers. Typed numbers are already reduced to
            // digits, but combo entries keep their stored formatting.
            if (isText)
            {
                if (SendTo.Contains("-"))
                {
                    SendTo = SendTo.Replace("-", "");
                }
            }
            if (string.IsNullOrEmpty(SendTo))
            {
                MessageBox.Show($"The {MessageType} is missing for the notification.", "Incorrect Notification Type", MessageBoxButton.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tests to verify we updated the text field.
        /// </summary>
        /// <returns>True if message is updated.</returns>
        private bool TestTextMessage()
        {
            TextMessage = txtMessage.Text;
            if (string.IsNullOrEmpty(TextMessage))
            {
                MessageBox.Show("The message is missing for the notification", "Message is Missing", MessageBoxButton.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tests the text for URL.
        /// </summary>
        /// <returns>True if URL exists.</returns>
        private bool TestTextForURL()
        {
            // The user may edit the message, but it must still contain the generated link. The
            // check ignores case.
            if (TextMessage.IndexOf(URL, StringComparison.OrdinalIgnoreCase) < 0)
            {
                MessageBox.Show("The trip URL is missing in the notification message.", "URL is Missing", MessageBoxButton.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the type of the notification message.
        /// </summary>
        private void GetNotificationType()
        {
            if (isText)
            {
                SetSendTo(cboTextNumber, txtTextNumber);
            }
            else
            {
                SetSendTo(cboEmail, txtEmail);
            }
        }

        /// <summary>
        /// Sets the Send To variable from the text box and combo box.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        /// <param name="textBox">The text box.</param>
        private void SetSendTo(ComboBox comboBox, TextBox textBox)
        {
            // If the combo has nothing selected, only a warning is shown and SendTo keeps its
            // previous value. TestSendTo then decides from whatever SendTo already holds.
            if (string.IsNullOrEmpty(comboBox.SelectedValue?.ToString()))
            {
                MessageBox.Show($"The selected item in the combo box is blank", "No Item Selected", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            var sendTo = comboBox.SelectedValue.ToString();
            // A typed value in the text box takes priority over the combo selection and is used
            // exactly as entered. Any "|" or "-" it contains is handled later in TestSendTo.
            if (!string.IsNullOrEmpty(textBox.Text))
            {
                SendTo = textBox.Text;
                return;
            }
            if (sendTo.Contains("|"))
            {
                sendTo = sendTo.Split('|')[0].Trim();
            }
            // Index 0 is the "Select ..." prompt row, so choosing it yields an empty SendTo, which
            // TestSendTo then rejects.
            if (comboBox.SelectedIndex > 0)
            {
                SendTo = sendTo;
            }
            else
            {
                SendTo = string.Empty;
            }
        }
        #endregion 

        #region Web Send Complete Event
        /// <summary>
        /// Sends the completed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="AsyncCompletedEventArgs"/> instance containing the event data.</param>
        private void Client_SendSimpleSMSCompleted(object sender, AsyncCompletedEventArgs e)
        {
            MessageType = "Email";
            if (isText)
            {
                MessageType = "Text";
            }
            // The "Sending message" placeholder is replaced by the message that was actually sent.
            txtMessage.Text = TextMessage;
            txtMessage.Foreground = new SolidColorBrush(Colors.Black);
            btnSend.IsEnabled = true;
            if (e.Error == null)
            {
                var proxy = ((App)Application.Current).GetReportServiceClient();
                // The handler is removed and then added again, so repeated sends never leave it
                // attached twice, which would run it more than once per update.
                proxy.UpdateTripNotificationStatusCompleted -= ReportProxy_UpdateTripNotificationStatusCompleted;
                proxy.UpdateTripNotificationStatusCompleted += ReportProxy_UpdateTripNotificationStatusCompleted;
                // The trip is marked "Same Day Notified" only after the message itself went out
                // without error.
                proxy.UpdateTripNotificationStatusAsync(
                    ((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                    ServiceDate, CustomerId, "Same Day Notified", ((App)Application.Current).User.Email,
                    TripGuid);
            }
            else
            {
                MessageBox.Show($"{MessageType} message could not be sent.", "Error Sending Message", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Handles the UpdateTripNotificationStatusCompleted event of the ReportProxy control.
        /// This event is fired when the notification status update is completed. 
        /// </summary>
        private void ReportProxy_UpdateTripNotificationStatusCompleted(object sender, ReportService.UpdateTripNotificationStatusCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                MessageBox.Show($"{ MessageType} message successfully sent", "Message Sent", MessageBoxButton.OK);
                // The dialog reports false even after a successful send. Assigning DialogResult
                // closes a window that was opened with ShowDialog.
                DialogResult = false;
            }
            else
            {
                MessageBox.Show("The message was successfully sent, howeverwe were unable to update the notification status", "Error updating notification status", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion Web Send Complete Event
    }
}
