/*
 * Handles the notification settings, preview and test-send parts of the customer notification
 * screen, mostly as WPF event handlers that read controls and call the report and schedule
 * services. The global channel flags (voice, email, text, ATR) go two ways:
 * updateNotificationEnabledUI copies them from App.Current.ClientData into checkboxes, and the
 * update button writes changed checkboxes back to that local copy and the service. Previews and
 * test sends both build a list of GUIDs from _selectedCustomerTrips and start asynchronous service
 * calls; preview results come back through client_GetNotifyPreviewCompleted, which fills fixed
 * preview panes by position. The tab selection handlers record which channel tab is active in
 * activePreviewTab and activeTemplateTab, and the test send reads activePreviewTab. The remaining
 * handlers show or hide date pickers, weekday boxes and template selectors as checkboxes change.
 */
using CymeVel.Model;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl_orig.xaml
    /// </summary>
    public partial class NotificationUserControl_orig : UserControl
    {
        #region Notification Enabled UI and State Settings
        /// <summary>
        /// Pushes the stored global channel flags into the four checkboxes, only when notifications
        /// V2 is enabled. SetCurrentValue changes the shown value without replacing any binding or
        /// style on IsChecked.
        /// </summary>
        private void updateNotificationEnabledUI()
        {
            if (App.Current.ClientData.IsNotificationsV2Enabled)
            {
                //global enable/disable notification settings
                checkBoxPhoneEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, App.Current.ClientData.VoiceNotify);
                checkBoxTextEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, App.Current.ClientData.TextNotify);
                checkBoxEmailEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, App.Current.ClientData.EmailNotify);
                checkBoxAtrEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, App.Current.ClientData.AtrNotify);
            }
        }

        #endregion

        /// <summary>
        /// Sends each global channel flag whose checkbox differs from ClientData as its own
        /// UpdateNotifySettingAsync call, so unchanged channels cause no service traffic. Nothing
        /// is sent until isInitFinished is true.
        /// </summary>
        private void btnUpdateClientNotifySettings_Click(object sender, RoutedEventArgs e)
        {
            if (isInitFinished == true)
            {
                // One service client is shared by all four possible calls below, so every changed
                // channel goes through this instance.
                Service1Client client = App.Current.GetSVServiceClient();
                try
                {
                    //check enabled and update in local storage and db
                    if (checkBoxPhoneEnabled.IsChecked != App.Current.ClientData.VoiceNotify)
                    {
                        // The local ClientData copy is updated before the asynchronous call
                        // starts, so it reflects the checkbox at once, whatever the service later
                        // returns.
                        App.Current.ClientData.VoiceNotify = (bool)checkBoxPhoneEnabled.IsChecked;
                        // The completion handler is attached once for each changed channel on the
                        // same client instance.
                        client.UpdateNotifySettingCompleted += client_UpdateNotifySettingsCompleted;
                        client.UpdateNotifySettingAsync(App.Current.WCFToken, App.Current.ClientData.ScheduleViewerClientId, SVModel.SVClient.UpdateNotificationType.UpdateVoiceNotify, (bool)checkBoxPhoneEnabled.IsChecked);
                        // Records that at least one channel changed; the confirmation below
                        // depends on this flag.
                        _clientNotifySettingsChanged = true;
                    }
                    if (checkBoxEmailEnabled.IsChecked != App.Current.ClientData.EmailNotify)
                    {
                        App.Current.ClientData.EmailNotify = (bool)checkBoxEmailEnabled.IsChecked;
                        client.UpdateNotifySettingCompleted += client_UpdateNotifySettingsCompleted;
                        client.UpdateNotifySettingAsync(App.Current.WCFToken, App.Current.ClientData.ScheduleViewerClientId, SVModel.SVClient.UpdateNotificationType.UpdateEmailNotify, (bool)checkBoxEmailEnabled.IsChecked);
                        _clientNotifySettingsChanged = true;
                    }
                    if (checkBoxTextEnabled.IsChecked != App.Current.ClientData.TextNotify)
                    {
                        App.Current.ClientData.TextNotify = (bool)checkBoxTextEnabled.IsChecked;
                        client.UpdateNotifySettingCompleted += client_UpdateNotifySettingsCompleted;
                        client.UpdateNotifySettingAsync(App.Current.WCFToken, App.Current.ClientData.ScheduleViewerClientId, SVModel.SVClient.UpdateNotificationType.UpdateTextNotify, (bool)checkBoxTextEnabled.IsChecked);
                        _clientNotifySettingsChanged = true;
                    }
                    if (checkBoxAtrEnabled.IsChecked != App.Current.ClientData.AtrNotify)
                    {
                        App.Current.ClientData.AtrNotify = (bool)checkBoxAtrEnabled.IsChecked;
                        client.UpdateNotifySettingCompleted += client_UpdateNotifySettingsCompleted;
                        client.UpdateNotifySettingAsync(App.Current.WCFToken, App.Current.ClientData.ScheduleViewerClientId, SVModel.SVClient.UpdateNotificationType.UpdateAtrNotify, (bool)checkBoxAtrEnabled.IsChecked);
                        _clientNotifySettingsChanged = true;
                    }
                }
                catch
                {
                }
            }

            // The confirmation depends only on the flag, not on the service replies, which may
            // still be in progress.
            if (_clientNotifySettingsChanged)
            {
                MessageBox.Show("Updated the global notification settings.");
            }
        }

        /// <summary>
        /// Completion of a global setting update; the result is not inspected.
        /// </summary>
        void client_UpdateNotifySettingsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
        }

        /// <summary>
        /// A finished schedule update reloads the schedule list so the grid shows the server's
        /// state.
        /// </summary>
        void client_UpdateNotificationScheduleCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            BindNotificationSchedules();
        }

        void client_SendTestEmailNotificationCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            e.ToString();
        }

        void client_SendEmailNotificationCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            e.ToString();
        }

        void client_SendAllNotificationsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            e.ToString();
        }

        /// <summary>
        /// Maps the preview strings returned by the report service onto panes by position: 0 email
        /// subject, 1 email HTML body, 2 voice text, 3 SMS text, 4 facility email subject, 5
        /// facility email HTML body. Items beyond index 5 are ignored.
        /// </summary>
        void client_GetNotifyPreviewCompleted(object sender, CymeVel.ReportService.GetNotifyPreviewCompletedEventArgs e)
        {
            // The preview list is replaced with a new empty list on every reply, successful or
            // not.
            _allPreviewNotifications = new List<string>();
            int i = 0;
            // Panes are changed only when there is neither a transport error nor a service error
            // message; otherwise they keep their previous contents.
            if (e.Error == null && string.IsNullOrEmpty(e.errorMsg))
            {
                if (e.Result != null)
                {
                    foreach (string notice in e.Result)
                    {
                        if (i == 0)
                        {
                            txtNoteEmailSubjectPreview.Text = notice;
                        }
                        else if (i == 1)
                        {
                            // NavigateToString renders the returned string as HTML in the frame
                            // instead of as plain text.
                            emailFrame.NavigateToString(notice);
                        }
                        else if (i == 2)
                        {
                            txtNoteVoicePreview.Text = notice;
                        }
                        else if (i == 3)
                        {
                            txtNoteTextPreview.Text = notice;
                        }
                        else if (i == 4)
                        {
                            txtNoteFacilityEmailSubjectPreview.Text = notice;
                        }
                        else if (i == 5)
                        {
                            facilityEmailFrame.NavigateToString(notice);
                        }
                        // For example, a result of four strings fills the email subject, email
                        // body, voice and text panes and leaves the two facility panes as they
                        // were.
                        i++;
                    }
                }
            }
        }

        void client_SendTestVoiceNotificationCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            e.ToString();
        }

        void client_SendTestSMSNotificationCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            e.ToString();
        }

        /// <summary>
        /// Tracks which preview tab is active; btnNoteTest_Click later sends activePreviewTab to
        /// the service as the channel to test.
        /// </summary>
        private void tcNotificationsPreview_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event, so changes in nested selectors such as combo
            // boxes inside a tab also arrive here; only changes raised by the preview tab control
            // itself are handled.
            if (e.OriginalSource != tcNotificationPreview)
            {
                return;
            }
            var tabControl = (TabControl)sender;
            var selectedTab = ((TabItem)tabControl.SelectedItem).Header.ToString();
            // The tab header text picks the enum value; a header not listed leaves
            // activePreviewTab unchanged.
            switch (selectedTab)
            {
                case "Email":
                    activePreviewTab = setupNotificationTab.EmailTab;
                    break;
                case "Voice":
                    activePreviewTab = setupNotificationTab.VoiceTab;
                    break;
                case "Text":
                    activePreviewTab = setupNotificationTab.TextTab;
                    break;
                case "Facility Email":
                    activePreviewTab = setupNotificationTab.FacilityTab;
                    break;
            }
        }

        /// <summary>
        /// Requests rendered previews for every selected trip using the given template code; the
        /// reply is handled by client_GetNotifyPreviewCompleted.
        /// </summary>
        private void UpdatePreviewPanes(string usePreviewTemplate)
        {
            ObservableCollection<Guid> tripGuidList = new ObservableCollection<Guid>();
            var debugOptions = string.Empty;
            // With no selected trips the list is empty and the request is still sent.
            foreach (SchTrip trip in _selectedCustomerTrips)
            {
                tripGuidList.Add(trip.TripGUID);
            }

            ReportingServiceClient client = App.Current.GetReportServiceClient();
            client.GetNotifyPreviewCompleted += client_GetNotifyPreviewCompleted;
            client.GetNotifyPreviewAsync(App.Current.WCFToken, App.Current.ClientData.ScheduleViewerClientId, tripGuidList, usePreviewTemplate, debugOptions);
        }

        /// <summary>
        /// Checks the test contact for the active preview tab, works out the template code, then
        /// sends test notifications for all selected trips through the report service.
        /// </summary>
        private void btnNoteTest_Click(object sender, RoutedEventArgs e)
        {
            //Verify valid email and phone number for the above
            TabItem item = (TabItem)tcNotificationPreview.SelectedItem;
            // Validation depends on the header of the selected preview tab; "Facility Email" and
            // any other header skip both the email and phone checks.
            var itemHeader = item.Header.ToString();

            if (itemHeader.Equals("Email"))
            {
                if (!new EmailAddressAttribute().IsValid(txtNoteEmailAddressTest.Text))
                {
                    MessageBox.Show("Please, enter a valid email address.", "Message", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtNoteEmailAddressTest.Focus();
                    return;
                }
            }
            else if (itemHeader.Equals("Voice") || itemHeader.Equals("Text"))
            {
                // A number that starts with ten digits gets "+1" put in front of it in the text
                // box, e.g. 6021023456 becomes +16021023456; otherwise the text must already start
                // with +1 and ten digits.
                if (Regex.Match(txtNotePhoneNumberTest.Text, @"^((\d{10}?))").Success)
                {
                    txtNotePhoneNumberTest.Text = "+1" + txtNotePhoneNumberTest.Text;
                }
                else if (!Regex.Match(txtNotePhoneNumberTest.Text, @"^((\+1\d{10}?))").Success)
                {
                    MessageBox.Show("Please, enter a valid telephone number that matches format +16021023456.", "Message", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtNotePhoneNumberTest.Focus();
                    return;
                }
            }
            // Read after the phone check, so the value includes any "+1" added above.
            var phoneNumber = txtNotePhoneNumberTest.Text;
            var emailAddress = txtNoteEmailAddressTest.Text;
            var debugOptions = string.Empty;
            ObservableCollection<Guid> TripGUIDList = new ObservableCollection<Guid>();
            int CustomerId = 0;
            var previewTemplate = "Default";

            // Template code rules: the default checkbox gives "Default"; a saved template of type
            // "Default" with prefix "Den-US" gives an empty string; any other selected template
            // gives its PrefixCode; no selection gives "Default".
            if (checkBoxPreviewUseDefaultTemplate.IsChecked.Value == true)
            {
                previewTemplate = "Default";
            }
            else
            {
                // The combo box items are expected to be SVModel.NotificationTemplate objects; the
                // cast throws for any other item type.
                var selectedTemplate = (SVModel.NotificationTemplate)cboPreviewSavedTemplates.SelectedItem;
                if (selectedTemplate != null)
                {
                    if (selectedTemplate.TemplateType.Equals("Default"))
                    {
                        if (selectedTemplate.PrefixCode.Equals("Den-US"))
                        {
                            previewTemplate = "";
                        }
                        else
                        {
                            previewTemplate = selectedTemplate.PrefixCode;
                        }
                    }
                    else
                    {
                        previewTemplate = selectedTemplate.PrefixCode;
                    }
                }
                else
                {
                    previewTemplate = "Default";
                }
            }

            // The trip check comes after contact validation, so a bad address or number is
            // reported first.
            if (_selectedCustomerTrips.Count == 0)
            {
                MessageBox.Show("Please, select a trip.", "Message", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // Every trip GUID is sent, but CustomerId ends up as the customer of the last trip in
            // the list.
            foreach (SchTrip trip in _selectedCustomerTrips)
            {
                TripGUIDList.Add(trip.TripGUID);
                CustomerId = trip.CustomerId;
            }

            ReportingServiceClient client = App.Current.GetReportServiceClient();
            // The tab enum's name, e.g. "EmailTab", is sent as the channel string along with both
            // contact values.
            client.SendAllTestNotificationsCompleted += client_SendAllNotificationsCompleted;
            client.SendAllTestNotificationsAsync(App.Current.WCFToken, App.Current.ClientData.ScheduleViewerClientId, CustomerId, phoneNumber, emailAddress, TripGUIDList, this.activePreviewTab.ToString(), previewTemplate, debugOptions);
            // Turns the enum name into a word for the message, e.g. FacilityTab becomes
            // "facility". The message appears as soon as the call has started, not after the
            // service replies.
            var type = this.activePreviewTab.ToString().Replace("Tab", "").ToLower();
            MessageBox.Show("Completed processing your " + type + " notification");
        }

        #region History Expire & Weekly Scheduling Event Handlers
        /// <summary>
        /// Both checking and unchecking go to the same helper, which reads the box's current state.
        /// </summary>
        private void checkBoxShowAllHistory_Checked(object sender, RoutedEventArgs e)
        {
            ProcessHistoryCheckBox(sender as CheckBox);
        }

        private void checkBoxShowAllHistory_Unchecked(object sender, RoutedEventArgs e)
        {
            ProcessHistoryCheckBox(sender as CheckBox);
        }

        private void checkBoxSchDaySelected_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void checkBoxSchDaySelected_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The expiry date picker is shown only while the expire checkbox is checked.
        /// </summary>
        private void checkBoxSchExpire_Checked(object sender, RoutedEventArgs e)
        {
            ProcessExpireDateCheckBox(sender as CheckBox);
        }

        private void checkBoxSchExpire_Unchecked(object sender, RoutedEventArgs e)
        {
            ProcessExpireDateCheckBox(sender as CheckBox);
        }

        /// <summary>
        /// Enables and shows the expiry date picker when checked; when unchecked, hides it and
        /// clears its value so no expiry date is kept.
        /// </summary>
        private void ProcessExpireDateCheckBox(CheckBox checkBox)
        {
            if (checkBox.IsChecked.Value == true)
            {
                dateSchedExpireDate.IsEnabled = true;
                dateSchedExpireDate.Visibility = Visibility.Visible;
            }
            else
            {
                dateSchedExpireDate.IsEnabled = false;
                dateSchedExpireDate.Visibility = Visibility.Collapsed;
                dateSchedExpireDate.Value = null;
            }
        }

        private void checkBoxSchEnabled_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void checkBoxSchEnabled_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void checkBoxSchWeekly_Checked(object sender, RoutedEventArgs e)
        {
            ProcessWeeklyCheckBox(sender as RadioButton);
        }

        private void checkBoxSchWeekly_Unchecked(object sender, RoutedEventArgs e)
        {
            ProcessWeeklyCheckBox(sender as RadioButton);
        }

        /// <summary>
        /// Shows the seven weekday checkboxes while the weekly option is selected and hides them
        /// otherwise.
        /// </summary>
        private void ProcessWeeklyCheckBox(RadioButton radioButton)
        {
            if (radioButton.IsChecked.Value == true)
            {
                ckbxSchSunday.Visibility = Visibility.Visible;
                ckbxSchMonday.Visibility = Visibility.Visible;
                ckbxSchTuesday.Visibility = Visibility.Visible;
                ckbxSchWednesday.Visibility = Visibility.Visible;
                ckbxSchThursday.Visibility = Visibility.Visible;
                ckbxSchFriday.Visibility = Visibility.Visible;
                ckbxSchSaturday.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden, unlike Collapsed, keeps the space of the checkboxes so the layout does
                // not shift when weekly is toggled.
                ckbxSchSunday.Visibility = Visibility.Hidden;
                ckbxSchMonday.Visibility = Visibility.Hidden;
                ckbxSchTuesday.Visibility = Visibility.Hidden;
                ckbxSchWednesday.Visibility = Visibility.Hidden;
                ckbxSchThursday.Visibility = Visibility.Hidden;
                ckbxSchFriday.Visibility = Visibility.Hidden;
                ckbxSchSaturday.Visibility = Visibility.Hidden;
            }
        }

        private void checkBoxUseDefault_Checked(object sender, RoutedEventArgs e)
        {
            LiveProcessingCheckBox(sender as CheckBox);
        }

        private void checkBoxUseDefault_Unchecked(object sender, RoutedEventArgs e)
        {
            LiveProcessingCheckBox(sender as CheckBox);
        }

        /// <summary>
        /// Shows the live processing template selector, its info element and the saved template
        /// combo only while "use default" is unchecked.
        /// </summary>
        private void LiveProcessingCheckBox(CheckBox checkBox)
        {
            if (spSelectAnyLiveProcessingTemplate == null) //work around for some reason this is called on UI initialize even when the control doesnt exist yet
            {
                return;
            }
            // IsChecked.Value throws if the checkbox is in the indeterminate (null) state.
            var isDefaultChecked = checkBox.IsChecked.Value;
            try
            {
                if (isDefaultChecked)
                {
                    spSelectAnyLiveProcessingTemplate.Visibility = Visibility.Collapsed;
                    liveProcessingTemplateMoreInfo.Visibility = Visibility.Collapsed;
                    cboLiveProcessingSavedTemplates.Visibility = Visibility.Collapsed;
                }
                else
                {
                    spSelectAnyLiveProcessingTemplate.Visibility = Visibility.Visible;
                    liveProcessingTemplateMoreInfo.Visibility = Visibility.Visible;
                    cboLiveProcessingSavedTemplates.Visibility = Visibility.Visible;
                }
            }
            catch (Exception exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Tracks which template editing tab is active and adjusts the editor tools for that
        /// channel.
        /// </summary>
        private void tcNotificationsSetup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores SelectionChanged events bubbled up from nested selectors, as in the preview
            // tab handler.
            if (e.OriginalSource != tcNotificationSetup)
            {
                return;
            }
            var tcNotificationsSetup = (TabControl)sender;
            var selectedTab = (TabItem)tcNotificationsSetup.SelectedItem;
            if (selectedTab != null)
            {
                // Short URL insertion is enabled by default and switched off below for the two
                // voice tabs.
                btnNoteShortUrl.IsEnabled = true;
                var selectedTemplate = selectedTab.Header.ToString();
                switch (selectedTemplate)
                {
                    case "Email":
                        activeTemplateTab = setupNotificationTab.EmailTab;
                        spFacilityTableField.Visibility = Visibility.Collapsed;
                        break;
                    case "Voice":
                        activeTemplateTab = setupNotificationTab.VoiceTab;
                        spFacilityTableField.Visibility = Visibility.Collapsed;
                        btnNoteShortUrl.IsEnabled = false;
                        break;
                    case "Text":
                        activeTemplateTab = setupNotificationTab.TextTab;
                        spFacilityTableField.Visibility = Visibility.Collapsed;
                        break;
                    case "Facility Email":
                        activeTemplateTab = setupNotificationTab.FacilityTab;
                        // The facility table field panel is shown only for the Facility Email
                        // template; every other listed tab collapses it.
                        spFacilityTableField.Visibility = Visibility.Visible;
                        break;
                    case "Proximity Alert Text":
                        activeTemplateTab = setupNotificationTab.ProximityTextTab;
                        spFacilityTableField.Visibility = Visibility.Collapsed;
                        break;
                    case "Proximity Alert Voice":
                        activeTemplateTab = setupNotificationTab.ProximityVoiceTab;
                        spFacilityTableField.Visibility = Visibility.Collapsed;
                        btnNoteShortUrl.IsEnabled = false;
                        break;
                }
            }
        }

        private void previewCheckBoxUseDefault_Checked(object sender, RoutedEventArgs e)
        {
            PreviewUseDefaultTemplateCheckBox(sender as CheckBox);
        }

        private void previewCheckBoxUseDefault_Unchecked(object sender, RoutedEventArgs e)
        {
            PreviewUseDefaultTemplateCheckBox(sender as CheckBox);
        }

        /// <summary>
        /// Switches the preview between the default template and a chosen saved template,
        /// refreshing the preview panes when returning to the default.
        /// </summary>
        private void PreviewUseDefaultTemplateCheckBox(CheckBox checkBox)
        {
            if (spSelectAnyPreviewTemplate == null) //work around for some reason this is called on UI initialize even when the control doesnt exist yet
            {
                return;
            }
            var isDefaultChecked = checkBox.IsChecked.Value;
            try
            {
                if (isDefaultChecked)
                {
                    spSelectAnyPreviewTemplate.Visibility = Visibility.Collapsed;
                    buttonNullSelectedPreviewTemplate.Visibility = Visibility.Collapsed;
                    // Clearing the saved template selection makes the test send fall back to a
                    // default template code as well.
                    cboPreviewSavedTemplates.SelectedItem = null;

                    checkBoxPreviewUseDefaultTemplate.Content = "Use default template";
                    // The preview is requested again only when trips are selected, since it is
                    // built from those trips.
                    if (_selectedCustomerTrips.Count > 0)
                    {
                        UpdatePreviewPanes("Default");
                    }
                }
                else
                {
                    // Leaving default mode shows the template picker and clears the name and
                    // description fields but does not request a new preview.
                    spSelectAnyPreviewTemplate.Visibility = Visibility.Visible;
                    checkBoxPreviewUseDefaultTemplate.Content = "";
                    txtTemplateName.Text = "";
                    txtTemplateDescription.Text = "";
                }
            }
            catch (Exception Ex)
            {
                Ex.StackTrace.ToString();
            }
        }

        #region helper methods
        /// <summary>
        /// Checked "show all history" hides the from/to date pickers and their labels; unchecked
        /// shows them so a date range can be chosen.
        /// </summary>
        private void ProcessHistoryCheckBox(CheckBox checkBox)
        {
            if (checkBox.IsChecked.Value == true)
            {
                datePickFromDateHistory.Visibility = Visibility.Collapsed;
                datePickToDateHistory.Visibility = Visibility.Collapsed;
                historyFromLabel.Visibility = Visibility.Collapsed;
                historyToLabel.Visibility = Visibility.Collapsed;
            }
            else
            {
                datePickFromDateHistory.Visibility = Visibility.Visible;
                datePickToDateHistory.Visibility = Visibility.Visible;
                historyFromLabel.Visibility = Visibility.Visible;
                historyToLabel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Copies the customer fields one by one onto the object behind the first selected row, so
        /// the grid's own item is updated in place rather than replaced.
        /// </summary>
        protected void CopyUpdatedCustToGridCust(SVModel.Customer cust)
        {
            // At least one row must be selected in dgCustomers, and it must be an
            // SVModel.Customer; otherwise indexing or the cast throws.
            SVModel.Customer gridCust = (SVModel.Customer)dgCustomers.SelectedItems[0];
            gridCust.Address = cust.Address;
            gridCust.Address1 = cust.Address1;
            gridCust.AddressSummary = cust.AddressSummary;
            gridCust.AltContactFirstName = cust.AltContactFirstName;
            gridCust.AltContactLastName = cust.AltContactLastName;
            gridCust.AltContactMiddleName = cust.AltContactMiddleName;
            gridCust.AltContactSalutation = cust.AltContactSalutation;
            gridCust.City = cust.City;
            gridCust.CustomerName = cust.CustomerName;
            gridCust.DateOfBirth = cust.DateOfBirth;
            gridCust.Email = cust.Email;
            gridCust.Fax = cust.Fax;
            gridCust.FirstName = cust.FirstName;
            gridCust.FundingSourceId = cust.FundingSourceId;
            gridCust.LastName = cust.LastName;
            gridCust.Latitude = cust.Latitude;
            gridCust.Longitude = cust.Longitude;
            gridCust.MiddleName = cust.MiddleName;
            gridCust.MobilePhone = cust.MobilePhone;
            gridCust.NameSummary = cust.NameSummary;
            gridCust.Phone = cust.Phone;
            gridCust.PolicyNumber = cust.PolicyNumber;
            gridCust.Salutation = cust.Salutation;
            gridCust.SpaceType = cust.SpaceType;
            gridCust.State = cust.State;
            gridCust.Zip = cust.Zip;
            gridCust.FundingSourceName = cust.FundingSourceName;
            gridCust.EmailNotifyInactive = cust.EmailNotifyInactive;
            gridCust.VoiceNotifyInactive = cust.VoiceNotifyInactive;
            gridCust.TextNotifyInactive = cust.TextNotifyInactive;
            gridCust.SameDayATR = cust.SameDayATR;
        }
        #endregion
    }
}
